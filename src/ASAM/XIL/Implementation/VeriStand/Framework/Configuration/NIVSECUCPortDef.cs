/*
 * Converts a deserialized ECUC port definition into an IECUCPortDef by translating its stored
 * target state into ECUCPortState. It compares definitions by that state before deferring to the
 * base class comparison.
 */
namespace ASAM.XIL.Implementation.VeriStand.Framework.Configuration
{
    using ASAM.XIL.Implementation.VeriStand.Framework.Properties;
    using ASAM.XIL.Interfaces.Framework.Configuration;
    using ASAM.XIL.Interfaces.Framework.Configuration.Enum;
    using ASAM.XIL.Interfaces.Testbench.ECUCPort.Enum;
    using NationalInstruments.VeriStand;

    internal class NIVSECUCPortDef : ELNELIOPortDef, IECUCPortDef
    {
        /// <summary>
        /// Each of the three ECUCPortStateType members maps to the ECUCPortState member of the same
        /// name. Only a numeric value outside them reaches the default branch, which stops
        /// construction with a VeriStandException naming the value.
        /// </summary>
        internal NIVSECUCPortDef(ECUCPortDefinitionType portDefType) : base(portDefType, PortType.eECUC)
        {
            switch (portDefType.TargetState)
            {
                case ECUCPortStateType.eONLINE:
                    TargetState = ECUCPortState.eONLINE;
                    break;
                case ECUCPortStateType.eOFFLINE:
                    TargetState = ECUCPortState.eOFFLINE;
                    break;
                case ECUCPortStateType.eDISCONNECTED:
                    TargetState = ECUCPortState.eDISCONNECTED;
                    break;
                default:
                    throw new VeriStandException(ErrorCode.InvalidInputParameters, string.Format(Resources.UnexpectedTargetState, portDefType.TargetState, "ECUC port definition"));
            }
        }

        public ECUCPortState TargetState { get; }

        /// <summary>
        /// Definitions that do not implement IECUCPortDef, or that have another target state, are
        /// unequal before the base comparison runs.
        /// </summary>
        public override bool Equals(IPortDef other)
        {
            if (!(other is IECUCPortDef rhs))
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
