/*
 * Converts a deserialized network port definition into an INetworkPortDef by translating its
 * stored target state into NPState. It compares definitions by that state before deferring to the
 * base class comparison.
 */
namespace ASAM.XIL.Implementation.VeriStand.Framework.Configuration
{
    using ASAM.XIL.Implementation.VeriStand.Framework.Properties;
    using ASAM.XIL.Interfaces.Framework.Configuration;
    using ASAM.XIL.Interfaces.Framework.Configuration.Enum;
    using ASAM.XIL.Interfaces.Testbench.NetworkPort.Enum;
    using NationalInstruments.VeriStand;

    internal class ELNELIONetworkPortDef : ELNELIOPortDef, INetworkPortDef
    {
        /// <summary>
        /// The stored eSTOPPED maps to NPState.eSTOP, which has a different name. Any numeric value
        /// outside the two named members stops construction with a VeriStandException.
        /// </summary>
        internal ELNELIONetworkPortDef(NetworkPortDefinitionType portDefType) : base(portDefType, PortType.eNETWORK)
        {
            switch (portDefType.TargetState)
            {
                case NetworkPortStateType.eRUNNING:
                    TargetState = NPState.eRUNNING;
                    break;
                case NetworkPortStateType.eSTOPPED:
                    TargetState = NPState.eSTOP;
                    break;
                default:
                    throw new VeriStandException(ErrorCode.InvalidInputParameters, string.Format(Resources.UnexpectedTargetState, portDefType.TargetState, "Network port definition"));
            }
        }

        public NPState TargetState { get; }

        /// <summary>
        /// Returns false for any definition that does not implement INetworkPortDef or has another
        /// target state, so the base comparison only sees network definitions with equal states.
        /// </summary>
        public override bool Equals(IPortDef other)
        {
            if (!(other is INetworkPortDef rhs))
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
