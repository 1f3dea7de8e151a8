/*
 * Wraps an ECU calibration port for the testbench framework and builds it up to the target state
 * named in its definition. Disconnected only creates it, Offline also loads and applies the
 * configuration file, and Online additionally starts online calibration with the default loading
 * type. The built port is kept in PortInstance, through which Read, Write and the X and Y size
 * queries are forwarded unchanged. Disconnect walks the port back to Disconnected and disposes it.
 */
using System;
using ASAM.XIL.Implementation.VeriStand.Framework.Error;
using ASAM.XIL.Implementation.VeriStand.Framework.Properties;
using ASAM.XIL.Interfaces.Framework.Configuration;
using ASAM.XIL.Interfaces.Testbench;
using ASAM.XIL.Interfaces.Testbench.Common.ValueContainer;
using ASAM.XIL.Interfaces.Testbench.ECUCPort;
using ASAM.XIL.Interfaces.Testbench.ECUCPort.Enum;
using NationalInstruments.VeriStand;

namespace ASAM.XIL.Implementation.VeriStand.Framework.PortConnectors
{
    /// <summary>
    ///     This class provides the functionality for using ECUC ports.
    /// </summary>
    internal class ECUCPortConnector : ELNELIOPortConnector
    {
        /// <summary>
        ///     Creates an instance of class ECUCPortConnector.
        /// </summary>
        /// <param name="testbench">The parent testbench.</param>
        public ECUCPortConnector(ITestbench testbench)
            : base(testbench)
        {
        }

        /// <inheritdoc />
        public override void Connect(IPortDef portDefinition)
        {
            // Only an ECUC definition carries calibration target states; any other definition type
            // is reported as an unexpected error.
            if (!(portDefinition is IECUCPortDef ecucPortDef))
            {
                throw new UnexpectedErrorException();
            }

            IECUCPort ecucPort;

            // Each case builds on the helper below it. For example, Online runs create, load
            // configuration, configure and then StartOnlineCalibration. An unlisted state throws
            // ArgumentOutOfRangeException before PortInstance is touched.
            switch (ecucPortDef.TargetState)
            {
                case ECUCPortState.Disconnected:
                    ecucPort = GetEcucPortDisconnected(ecucPortDef);
                    break;

                case ECUCPortState.Offline:
                    ecucPort = GetEcucPortOffline(ecucPortDef);
                    break;

                case ECUCPortState.Online:
                    ecucPort = GetEcucPortOnline(ecucPortDef);
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            PortInstance = ecucPort;
        }

        /// <inheritdoc />
        public override void Disconnect()
        {
            ShutdownEcucPort((IECUCPort) PortInstance);
        }

        /// <inheritdoc />
        public override IBaseValue Read(string testbenchLabel)
        {
            // Reads go straight to the stored port by testbench label; this connector adds no
            // state check of its own.
            return ((IECUCPort) PortInstance).Read(testbenchLabel);
        }

        /// <inheritdoc />
        public override void Write(string testbenchLabel, IBaseValue inValue)
        {
            ((IECUCPort) PortInstance).Write(testbenchLabel, inValue);
        }

        /// <inheritdoc />
        public override ulong GetXSize(string testbenchLabel)
        {
            // Both size queries fetch the label's variable info from the port on every call and
            // return one dimension of it.
            return ((IECUCPort) PortInstance).GetVariableInfo(testbenchLabel).XSize;
        }

        /// <inheritdoc />
        public override ulong GetYSize(string testbenchLabel)
        {
            return ((IECUCPort) PortInstance).GetVariableInfo(testbenchLabel).YSize;
        }

        private IECUCPort GetEcucPortDisconnected(IPortDef ecucPortDef)
        {
            return Testbench.ECUCPortFactory.CreateECUCPort(ecucPortDef.PortInstanceName);
        }

        private IECUCPort GetEcucPortOffline(IPortDef ecucPortDef)
        {
            var ecucPort = GetEcucPortDisconnected(ecucPortDef);
            var ecucConfig = ecucPort.LoadConfiguration(ecucPortDef.PortConfigurationFile);
            ecucPort.Configure(ecucConfig);
            return ecucPort;
        }

        private IECUCPort GetEcucPortOnline(IPortDef ecucPortDef)
        {
            var ecucPort = GetEcucPortOffline(ecucPortDef);
            // Online calibration is started on a port that GetEcucPortOffline has already created
            // and configured, using the default loading type.
            ecucPort.StartOnlineCalibration(LoadingType.Default);
            return ecucPort;
        }

        private void ShutdownEcucPort(IECUCPort ecucPort)
        {
            // Online and Offline are each left with a single Disconnect call, and State is re-read
            // on every pass. Any other non-Disconnected state throws, so Dispose is then not
            // reached.
            while (ecucPort.State != ECUCPortState.Disconnected)
                switch (ecucPort.State)
                {
                    case ECUCPortState.Online:
                    case ECUCPortState.Offline:
                        ecucPort.Disconnect();
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }

            ecucPort.Dispose();
        }
    }
}
