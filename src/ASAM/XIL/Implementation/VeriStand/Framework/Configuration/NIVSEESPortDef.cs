/*
 * Converts a deserialized EES port definition into an IEESPortDef by translating its stored target
 * state into EESPortState. It compares definitions by that state before deferring to the base
 * class comparison.
 */
namespace ASAM.XIL.Implementation.VeriStand.Framework.Configuration
{
    using ASAM.XIL.Implementation.VeriStand.Framework.Properties;
    using ASAM.XIL.Interfaces.Framework.Configuration;
    using ASAM.XIL.Interfaces.Framework.Configuration.Enum;
    using ASAM.XIL.Interfaces.Testbench.EESPort.Enum;
    using NationalInstruments.VeriStand;

    internal class NIVSEESPortDef : ELNELIOPortDef, IEESPortDef
    {
        /// <summary>
        /// All four EESPortStateType members, connected, downloaded, activated and disconnected,
        /// map to the EESPortState member of the same name. Only a numeric value outside them
        /// reaches the default branch, which stops construction with a VeriStandException naming
        /// the value.
        /// </summary>
        internal NIVSEESPortDef(EESPortDefinitionType portDefType) : base(portDefType, PortType.eEES)
        {
            switch (portDefType.TargetState)
            {
                case EESPortStateType.eCONNECTED:
                    TargetState = EESPortState.eCONNECTED;
                    break;
                case EESPortStateType.eDOWNLOADED:
                    TargetState = EESPortState.eDOWNLOADED;
                    break;
                case EESPortStateType.eACTIVATED:
                    TargetState = EESPortState.eACTIVATED;
                    break;
                case EESPortStateType.eDISCONNECTED:
                    TargetState = EESPortState.eDISCONNECTED;
                    break;
                default:
                    throw new VeriStandException(ErrorCode.InvalidInputParameters, string.Format(Resources.UnexpectedTargetState, portDefType.TargetState, "EES port definition"));
            }
        }

        public EESPortState TargetState { get; }

        /// <summary>
        /// Definitions that do not implement IEESPortDef, or that have another target state, are
        /// unequal before the base comparison runs.
        /// </summary>
        public override bool Equals(IPortDef other)
        {
            if (!(other is IEESPortDef rhs))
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
