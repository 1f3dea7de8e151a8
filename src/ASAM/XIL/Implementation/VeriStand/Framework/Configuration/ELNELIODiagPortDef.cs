/*
 * Converts a deserialized diagnostic port definition into an IDiagPortDef by translating its
 * stored target state into the testbench's DiagPortState. It compares port definitions by that
 * state first and then hands off to the base class comparison.
 */
namespace ASAM.XIL.Implementation.VeriStand.Framework.Configuration
{
    using ASAM.XIL.Implementation.VeriStand.Framework.Properties;
    using ASAM.XIL.Interfaces.Framework.Configuration;
    using ASAM.XIL.Interfaces.Framework.Configuration.Enum;
    using ASAM.XIL.Interfaces.Testbench.DiagPort.Enum;
    using NationalInstruments.VeriStand;

    internal class ELNELIODiagPortDef : ELNELIOPortDef, IDiagPortDef
    {
        /// <summary>
        /// Both DiagPortStateType members map to the DiagPortState member of the same name. Only a
        /// numeric value outside them reaches the default branch, which stops construction with a
        /// VeriStandException naming the value.
        /// </summary>
        internal ELNELIODiagPortDef(DiagPortDefinitionType portDefType) : base(portDefType, PortType.eDIAG)
        {
            switch (portDefType.TargetState)
            {
                case DiagPortStateType.eCONNECTED:
                    TargetState = DiagPortState.eCONNECTED;
                    break;
                case DiagPortStateType.eDISCONNECTED:
                    TargetState = DiagPortState.eDISCONNECTED;
                    break;
                default:
                    throw new VeriStandException(ErrorCode.InvalidInputParameters, string.Format(Resources.UnexpectedTargetState, portDefType.TargetState, "Diag port definition"));
            }
        }

        public DiagPortState TargetState { get; }

        /// <summary>
        /// A definition that does not implement IDiagPortDef is unequal at once, so the base
        /// comparison only ever sees diagnostic definitions whose target states already match.
        /// </summary>
        public override bool Equals(IPortDef other)
        {
            if (!(other is IDiagPortDef rhs))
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
