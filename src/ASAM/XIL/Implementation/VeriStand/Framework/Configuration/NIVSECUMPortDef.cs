/*
 * Converts a deserialized ECUM port definition into an IECUMPortDef by translating its stored
 * target state into ECUMPortState. It compares definitions by that state before deferring to the
 * base class comparison.
 */
namespace ASAM.XIL.Implementation.VeriStand.Framework.Configuration
{
    using ASAM.XIL.Implementation.VeriStand.Framework.Properties;
    using ASAM.XIL.Interfaces.Framework.Configuration;
    using ASAM.XIL.Interfaces.Framework.Configuration.Enum;
    using ASAM.XIL.Interfaces.Testbench.ECUMPort.Enum;
    using NationalInstruments.VeriStand;

    internal class NIVSECUMPortDef : ELNELIOPortDef, IECUMPortDef
    {
        /// <summary>
        /// Each of the three ECUMPortStateType members, running, stopped and disconnected, maps to
        /// the ECUMPortState member of the same name. A numeric value outside them stops
        /// construction with a VeriStandException naming the value.
        /// </summary>
        internal NIVSECUMPortDef(ECUMPortDefinitionType portDefType) : base(portDefType, PortType.eECUM)
        {
            switch (portDefType.TargetState)
            {
                case ECUMPortStateType.eMEASUREMENT_RUNNING:
                    TargetState = ECUMPortState.eMEASUREMENT_RUNNING;
                    break;
                case ECUMPortStateType.eMEASUREMENT_STOPPED:
                    TargetState = ECUMPortState.eMEASUREMENT_STOPPED;
                    break;
                case ECUMPortStateType.eDISCONNECTED:
                    TargetState = ECUMPortState.eDISCONNECTED;
                    break;
                default:
                    throw new VeriStandException(ErrorCode.InvalidInputParameters, string.Format(Resources.UnexpectedTargetState, portDefType.TargetState, "ECUM port definition"));
            }
        }

        public ECUMPortState TargetState { get; }

        /// <summary>
        /// Definitions that do not implement IECUMPortDef, or that have another target state, are
        /// unequal before the base comparison runs.
        /// </summary>
        public override bool Equals(IPortDef other)
        {
            if (!(other is IECUMPortDef rhs))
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
