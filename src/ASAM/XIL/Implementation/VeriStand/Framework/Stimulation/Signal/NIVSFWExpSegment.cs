/*
 * Describes an exponential segment using start, stop and time-constant symbols and reports
 * eExponential. Only Tau is validated; Start and Stop are stored as given.
 */
using ASAM.XIL.Implementation.VeriStand.Framework.Error;
using ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal.Utils;
using ASAM.XIL.Interfaces.Framework.Common.Symbol;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal.Enum;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal
{
    /// <inheritdoc cref="IFWExpSegment" />
    internal class NIVSFWExpSegment : NIVSFWSignalSegmentWithDurationAndStopTrigger, IFWExpSegment
    {
        #region Public Properties
        /// <inheritdoc cref="IFWExpSegment.Start" />
        public IFWSymbol Start { get; set; }

        /// <inheritdoc cref="IFWExpSegment.Stop" />
        public IFWSymbol Stop { get; set; }

        /// <inheritdoc cref="IFWExpSegment.Tau" />
        public IFWSymbol Tau
        {
            get => tau;
            set
            {
                // Only a constant symbol has a value that can be checked here; null and
                // non-constant symbols are stored unchecked. Tau must be strictly positive, so 0.0
                // or -1.0 throws and 0.001 is accepted.
                if (value is IFWConstSymbol s && s.Value <= 0.0)
                {
                    throw AsamExceptionFactory.Create_eSTIMULUS_ARGUMENT_OUT_OF_RANGE("Tau", "(0, MAX(A_FLOAT64)]");
                }

                tau = value;
            }
        }

        /// <inheritdoc cref="NIVSFWSignalSegment.Type" />
        public override FWSegmentTypes Type => FWSegmentTypes.eExponential;
        #endregion

        #region Private Fields
        private IFWSymbol tau;
        #endregion
    }
}
