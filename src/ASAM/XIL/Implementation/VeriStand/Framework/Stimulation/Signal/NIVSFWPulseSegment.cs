/*
 * Describes a pulse segment with amplitude, offset, period, duty cycle and phase symbols, and
 * reports ePulse. The duty cycle, period and phase setters check ranges only when given a constant
 * symbol; null and non-constant symbols are stored unchecked, as are amplitude and offset.
 */
using ASAM.XIL.Implementation.VeriStand.Framework.Error;
using ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal.Utils;
using ASAM.XIL.Interfaces.Framework.Common.Symbol;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal.Enum;


namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal
{
    /// <inheritdoc cref="IFWPulseSegment" />
    internal class NIVSFWPulseSegment : NIVSFWSignalSegmentWithDurationAndStopTrigger, IFWPulseSegment
    {
        #region Public Properties
        /// <inheritdoc cref="IFWPulseSegment.Amplitude" />
        public IFWSymbol Amplitude { get; set; }

        /// <inheritdoc cref="IFWPulseSegment.DutyCycle" />
        public IFWSymbol DutyCycle
        {
            get => dutyCycle;
            set
            {
                // Duty cycle is inclusive at both ends: 0.0 and 1.0 are accepted, while 1.01 or
                // -0.1 throws.
                if (value is IFWConstSymbol s)
                {
                    if (s.Value < 0.0 || s.Value > 1.0)
                    {
                        throw AsamExceptionFactory.Create_eSTIMULUS_ARGUMENT_OUT_OF_RANGE("DutyCycle", "[0.0, 1.0]");
                    }
                }
                dutyCycle = value;
            }
        }

        /// <inheritdoc cref="IFWPulseSegment.Offset" />
        public IFWSymbol Offset { get; set; }

        /// <inheritdoc cref="IFWPulseSegment.Period" />
        public IFWSymbol Period
        {
            get => period;

            set
            {
                // Period must be strictly positive: 0.0 throws and 0.5 is stored.
                if (value is IFWConstSymbol s && s.Value <= 0.0)
                {
                    throw AsamExceptionFactory.Create_eSTIMULUS_ARGUMENT_OUT_OF_RANGE("Period", "(0, MAX(A_FLOAT64)]");
                }

                period = value;
            }
        }

        /// <inheritdoc cref="IFWPulseSegment.Phase" />
        public IFWSymbol Phase
        {
            get => phase;

            set
            {
                // Phase is inclusive from -1.0 to +1.0: -1.0 is accepted and 1.5 throws.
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
        public override FWSegmentTypes Type => FWSegmentTypes.ePulse;
        #endregion

        #region Private Fields
        /// <summary>
        /// Backing fields stay null until set; a failed check leaves the earlier value in place.
        /// </summary>
        private IFWSymbol dutyCycle;
        private IFWSymbol period;
        private IFWSymbol phase;
        #endregion
    }
}
