/*
 * Describes a white-noise segment with mean and sigma symbols and an optional constant seed, and
 * reports eWhiteNoise. The seed setter is the only validation, and it requires the value to fit in
 * a 32-bit int.
 */
using ASAM.XIL.Implementation.VeriStand.Framework.Error;
using ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal.Utils;
using ASAM.XIL.Interfaces.Framework.Common.Symbol;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal.Enum;


namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal
{
    /// <inheritdoc cref="IFWNoiseSegment" />
    internal class NIVSFWNoiseSegment : NIVSFWSignalSegmentWithDurationAndStopTrigger, IFWNoiseSegment
    {
        #region Public Properties
        /// <inheritdoc cref="IFWNoiseSegment.Mean" />
        public IFWSymbol Mean { get; set; }

        /// <inheritdoc cref="IFWNoiseSegment.Seed" />
        public IFWConstSymbol Seed
        {
            get => seed;

            set
            {
                // Null is accepted and clears the seed, skipping the range check.
                if (value != null)
                {
                    // The comparison is done in double, so a fraction inside the range such as 3.7
                    // passes, while 2147483648 (one above int.MaxValue) throws. The range text in
                    // the error is built from int.MinValue and int.MaxValue.
                    if (value.Value < int.MinValue || value.Value > int.MaxValue)
                    {
                        throw AsamExceptionFactory.Create_eSTIMULUS_ARGUMENT_OUT_OF_RANGE("Seed", string.Format("[{0}, {1}]", int.MinValue, int.MaxValue));
                    }
                }
                seed = value;
            }
        }

        /// <inheritdoc cref="IFWNoiseSegment.Sigma" />
        public IFWSymbol Sigma { get; set; }

        /// <inheritdoc cref="NIVSFWSignalSegment.Type" />
        public override FWSegmentTypes Type => FWSegmentTypes.eWhiteNoise;
        #endregion

        #region Private Fields
        private IFWConstSymbol seed;
        #endregion
    }
}
