/*
 * Converts a deserialized MA port definition into an IMAPortDef by translating its stored target
 * state into MAPortState. It compares definitions by that state before deferring to the base class
 * comparison.
 */
namespace ASAM.XIL.Implementation.VeriStand.Framework.Configuration
{
    using ASAM.XIL.Implementation.VeriStand.Framework.Properties;
    using ASAM.XIL.Interfaces.Framework.Configuration;
    using ASAM.XIL.Interfaces.Framework.Configuration.Enum;
    using ASAM.XIL.Interfaces.Testbench.MAPort.Enum;
    using NationalInstruments.VeriStand;

    internal class NIVSMAPortDef : ELNELIOPortDef, IMAPortDef
    {
        /// <summary>
        /// Each of the three MAPortStateType members, simulation running, simulation stopped and
        /// disconnected, maps to the MAPortState member of the same name. A numeric value outside
        /// them stops construction with a VeriStandException naming the value.
        /// </summary>
        internal NIVSMAPortDef(MAPortDefinitionType portDefType) : base(portDefType, PortType.eMA)
        {
            switch (portDefType.TargetState)
            {
                case MAPortStateType.eSIMULATION_RUNNING:
                    TargetState = MAPortState.eSIMULATION_RUNNING;
                    break;
                case MAPortStateType.eSIMULATION_STOPPED:
                    TargetState = MAPortState.eSIMULATION_STOPPED;
                    break;
                case MAPortStateType.eDISCONNECTED:
                    TargetState = MAPortState.eDISCONNECTED;
                    break;
                default:
                    throw new VeriStandException(ErrorCode.InvalidInputParameters, string.Format(Resources.UnexpectedTargetState, portDefType.TargetState, "MA port definition"));
            }
        }

        public MAPortState TargetState { get; }

        /// <summary>
        /// Definitions that do not implement IMAPortDef, or that have another target state, are
        /// unequal before the base comparison runs.
        /// </summary>
        public override bool Equals(IPortDef other)
        {
            if (!(other is IMAPortDef rhs))
            {
                return false;
            }

            if (TargetState != rhs.TargetState)
            {
                return false;
            }

            return base.Equals(other);
        }
    }
}
