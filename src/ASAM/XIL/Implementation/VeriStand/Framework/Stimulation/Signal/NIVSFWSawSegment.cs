/*
 * Holds the parameters of a sawtooth stimulus segment as symbols, on top of the duration and stop
 * trigger it inherits. The DutyCycle, Period and Phase setters check only symbols that are
 * constants. Any other symbol kind, including null, is stored as given. Amplitude and Offset
 * accept any value. A rejected value throws before the backing field is written, so the previous
 * value stays in place.
 */
using ASAM.XIL.Implementation.VeriStand.Framework.Error;
using ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal.Utils;
using ASAM.XIL.Interfaces.Framework.Common.Symbol;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal.Enum;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal
{
    internal class NIVSFWSawSegment : NIVSFWSignalSegmentWithDurationAndStopTrigger, IFWSawSegment
    {
        private IFWSymbol dutyCycle;

        public override FWSegmentTypes Type => FWSegmentTypes.eSAW_SEGMENT;
        public IFWSymbol Amplitude { get; set; }

        public IFWSymbol DutyCycle
        {
            get
            {
                return dutyCycle;
            }
            set
            {
                // Both bounds are inclusive, so constants of 0.0 and 1.0 are accepted while -0.1
                // or 1.5 throw an out-of-range error naming DutyCycle.
                if (value is IFWConstSymbol fWConstSymbol)
                {
                    if ((fWConstSymbol.Value < 0) || (fWConstSymbol.Value > 1))
                    {
                        throw AsamExceptionFactory.Create_eSTIMULUS_ARGUMENT_OUT_OF_RANGE("DutyCycle", "[0.0, 1.0]");
                    }
                }

                dutyCycle = value;
            }
        }

        public IFWSymbol Offset { get; set; }

        private IFWSymbol period;

        public IFWSymbol Period
        {
            get
            {
                return period;
            }
            set
            {
                // The period must be strictly positive: a constant 0.0 or -2.0 throws, while 0.001
                // is stored; there is no upper check beyond what a double can hold.
                if (value is IFWConstSymbol fWConstSymbol && (fWConstSymbol.Value <= 0.0))
                {
                    throw AsamExceptionFactory.Create_eSTIMULUS_ARGUMENT_OUT_OF_RANGE("Period", "(0, MAX(A_FLOAT64)]");
                }

                period = value;
            }
        }

        private IFWSymbol phase;

        public IFWSymbol Phase
        {
            get
            {
                return phase;
            }
            set
            {
                // The phase is bounded inclusively to [-1, 1], so -1.0 passes and -1.01 throws; a
                // null value does not match the constant pattern and is stored unchecked.
                if (value is IFWConstSymbol fWConstSymbol)
                {
                    if ((fWConstSymbol.Value < -1) || (fWConstSymbol.Value > 1))
                    {
                        throw AsamExceptionFactory.Create_eSTIMULUS_ARGUMENT_OUT_OF_RANGE("Phase", "[-1.0, +1.0]");
                    }
                }

                phase = value;
            }
        }
    }
}
