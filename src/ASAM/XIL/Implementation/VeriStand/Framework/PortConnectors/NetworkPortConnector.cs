/*
 * Creates a network port through the testbench's network port factory, brings it to a
 * Disconnected, Stopped or Running target state, and forwards reads and writes to it. The builders
 * stack, so the Running builder configures the port through the Stopped builder and then calls
 * Start. PortInstance holds the created port and is cast back to INetworkPort by the other
 * members, so Connect must run first. Size queries are not supported and always throw.
 */
using ASAM.XIL.Implementation.VeriStand.Framework.Error;
using ASAM.XIL.Implementation.XILSupportLibrary.Resolver;
using ASAM.XIL.Interfaces.Framework.Configuration;
using ASAM.XIL.Interfaces.Testbench;
using ASAM.XIL.Interfaces.Testbench.Common.ValueContainer;
using ASAM.XIL.Interfaces.Testbench.NetworkPort;
using ASAM.XIL.Interfaces.Testbench.NetworkPort.Enum;
using NationalInstruments.VeriStand;
using System;

namespace ASAM.XIL.Implementation.VeriStand.Framework.PortConnectors
{
    internal class NetworkPortConnector : ELNELIOPortConnector
    {
        public NetworkPortConnector(ITestbench testbench) : base(testbench)
        {
        }
        public override void Connect(IPortDef portDefinition)
        {
            var networkPortDef = portDefinition as INetworkPortDef;
            // A definition that is not an INetworkPortDef, or is null, throws here.
            if (networkPortDef == null)
            {
                throw new UnexpectedErrorException();
            }
            INetworkPort networkPort;
            switch (networkPortDef.TargetState)
            {
                case NPState.Disconnected:
                    networkPort = GetNetworkPortDisconnected(networkPortDef);
                    break;
                case NPState.Stopped:
                    networkPort = GetNetworkPortStopped(networkPortDef);
                    break;
                case NPState.Running:
                    networkPort = GetNetworkPortRunning(networkPortDef);
                    break;
                default:
                    // Network ports have no Paused target; any value other than the three above
                    // throws.
                    throw new ArgumentOutOfRangeException();
            }
            PortInstance = networkPort;
        }

        public override void Disconnect()
        {
            ShutdownNetworkPort((INetworkPort)PortInstance);
        }

        public override IBaseValue Read(string testbenchLabel)
        {
            return ((INetworkPort)PortInstance).Read(testbenchLabel);
        }

       public override void Write(string testbenchLabel, IBaseValue inValue)
        {
            ((INetworkPort)PortInstance).Write(testbenchLabel, inValue);
        }

        public override ulong GetXSize(string testbenchLabel)
        {
            // Always throws an OTHER_FAIL ASAM exception whose message names the method and
            // INetworkPort; GetYSize below does the same.
            throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(string.Format(Properties.Resources.NotSupportedOperation, "GetXSize", "INetworkPort"));
        }

        public override ulong GetYSize(string testbenchLabel)
        {
            throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(string.Format(Properties.Resources.NotSupportedOperation, "GetYSize", "INetworkPort"));
        }

        private INetworkPort GetNetworkPortDisconnected(IPortDef portDef)
        {
            return Testbench.NetworkPortFactory.CreateNetworkPort(portDef.PortInstanceName);
        }

        private INetworkPort GetNetworkPortStopped(IPortDef portDef)
        {
            var networkPort = GetNetworkPortDisconnected(portDef);
            var config = networkPort.LoadConfiguration(portDef.PortConfigurationFile);
            // Unlike the MA port, Configure takes only the configuration, and there is no fallback
            // retry.
            networkPort.Configure(config);
            return networkPort;
        }

        private INetworkPort GetNetworkPortRunning(IPortDef portDef)
        {
            // Reuses the Stopped builder, so the port is created, loaded and configured before
            // Start is called.
            var networkPort = GetNetworkPortStopped(portDef);
            networkPort.Start();
            return networkPort;
        }

        private void ShutdownNetworkPort(INetworkPort networkPort)
        {
            // Calls Disconnect on each pass while the port is Stopped or Running, then disposes it
            // once it reports Disconnected; an unknown state throws without disposing.
            while (networkPort.State != NPState.Disconnected)
            {
                switch (networkPort.State)
                {
                    case NPState.Disconnected:
                        break;
                    case NPState.Stopped:
                    case NPState.Running:
                        networkPort.Disconnect();
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            networkPort.Dispose();
        }
    }
}
