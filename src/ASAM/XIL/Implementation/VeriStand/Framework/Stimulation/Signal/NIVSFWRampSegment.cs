/*
 * Describes a ramp from Start to Stop over a Duration and reports eRamp. It derives directly from
 * NIVSFWSignalSegment rather than the duration and stop-trigger base. Duration is therefore its
 * own property, typed as a constant symbol.
 */
using ASAM.XIL.Implementation.VeriStand.Framework.Error;
using ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal.Utils;
using ASAM.XIL.Interfaces.Framework.Common.Symbol;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal.Enum;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal
{
    /// <inheritdoc cref="IFWRampSegment" />
    internal class NIVSFWRampSegment : NIVSFWSignalSegment, IFWRampSegment
    {
        #region Public Properties
        /// <inheritdoc cref="IFWRampSegment.Duration" />
        public IFWConstSymbol Duration
        {
            get => duration;
            set
            {
                // Null is accepted. Zero or a negative value throws the invalid-duration error
                // rather than an out-of-range error; for example, 0.5 is stored and 0.0 throws.
                if (value != null && value.Value <= 0.0)
                {
                    throw AsamExceptionFactory.Create_eSTIMULUS_INVALID_DURATION();
                }

                duration = value;
            }
        }

        /// <inheritdoc cref="IFWRampSegment.Start" />
        public IFWSymbol Start { get; set; }

        /// <inheritdoc cref="IFWRampSegment.Stop" />
        public IFWSymbol Stop { get; set; }

        /// <inheritdoc cref="NIVSFWSignalSegment.Type" />
        public override FWSegmentTypes Type => FWSegmentTypes.eRamp;
        #endregion

        #region Private Fields
        private IFWConstSymbol duration;
        #endregion
    }
}
