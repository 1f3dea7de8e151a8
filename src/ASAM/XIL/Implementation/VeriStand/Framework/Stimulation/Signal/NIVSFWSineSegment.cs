/*
 * Describes a sine segment with amplitude, offset, period and phase symbols and reports eSinus.
 * Period and phase are range-checked, but only when the assigned symbol is a constant; null and
 * non-constant symbols are stored unchecked, as are amplitude and offset. Duration and stop
 * trigger come from the base class.
 */
using ASAM.XIL.Implementation.VeriStand.Framework.Error;
using ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal.Utils;
using ASAM.XIL.Interfaces.Framework.Common.Symbol;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal.Enum;


namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal
{
    /// <inheritdoc cref="IFWSineSegment" />
    internal class NIVSFWSineSegment : NIVSFWSignalSegmentWithDurationAndStopTrigger, IFWSineSegment
    {
        #region Public Properties
        /// <inheritdoc cref="IFWSineSegment.Amplitude" />
        public IFWSymbol Amplitude { get; set; }

        /// <inheritdoc cref="IFWSineSegment.Offset" />
        public IFWSymbol Offset { get; set; }

        /// <inheritdoc cref="IFWSineSegment.Period" />
        public IFWSymbol Period
        {
            get => period;

            set
            {
                // Period must be strictly positive: 0.0 or -2.0 throws, and 0.01 is stored.
                if (value is IFWConstSymbol s && s.Value <= 0.0)
                {
                    throw AsamExceptionFactory.Create_eSTIMULUS_ARGUMENT_OUT_OF_RANGE("Period", "(0, MAX(A_FLOAT64)]");
                }

                period = value;
            }
        }

        /// <inheritdoc cref="IFWSineSegment.Phase" />
        public IFWSymbol Phase
        {
            get => phase;

            set
            {
                // Phase is inclusive from -1.0 to +1.0: both ends are accepted, and 1.2 throws.
                if (value is IFWConstSymbol s)
                {
                    if (s.Value < -1.0 || s.Value > 1.0)
                    {
                        throw AsamExceptionFactory.Create_eSTIMULUS_ARGUMENT_OUT_OF_RANGE("Phase", "[-1.0, +1.0]");
                    }
                }
                phase = value;
            }
        }


        /// <inheritdoc cref="NIVSFWSignalSegment.Type" />
        public override FWSegmentTypes Type => FWSegmentTypes.eSinus;

        #endregion

        #region Private Fields
        /// <summary>
        /// Backing fields stay null until set; a rejected value leaves the previous one unchanged.
        /// </summary>
        private IFWSymbol period;
        private IFWSymbol phase;
        #endregion
    }
}
