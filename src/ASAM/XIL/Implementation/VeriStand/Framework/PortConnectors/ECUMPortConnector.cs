/*
 * Wraps an ECU measurement port for the testbench framework. Connect creates it from the
 * testbench's ECUM factory and raises it to the definition's target state. Stopped means
 * configured from the port configuration file, and Running means configured with measurement
 * started. The port is kept in PortInstance, which answers Read and the variable size queries,
 * while Write always throws. Disconnect walks the port back to Disconnected and disposes it.
 */
using System;
using ASAM.XIL.Implementation.VeriStand.Framework.Error;
using ASAM.XIL.Implementation.VeriStand.Framework.Properties;
using ASAM.XIL.Interfaces.Framework.Configuration;
using ASAM.XIL.Interfaces.Testbench;
using ASAM.XIL.Interfaces.Testbench.Common.ValueContainer;
using ASAM.XIL.Interfaces.Testbench.ECUMPort;
using ASAM.XIL.Interfaces.Testbench.ECUMPort.Enum;
using NationalInstruments.VeriStand;

namespace ASAM.XIL.Implementation.VeriStand.Framework.PortConnectors
{
    /// <summary>
    ///     This class provides the functionality for using ECUM ports.
    /// </summary>
    internal class ECUMPortConnector : ELNELIOPortConnector
    {
        /// <summary>
        ///     Creates an instance of class ECUMPortConnector.
        /// </summary>
        /// <param name="testbench">The parent testbench.</param>
        public ECUMPortConnector(ITestbench testbench)
            : base(testbench)
        {
        }

        /// <inheritdoc />
        public override void Connect(IPortDef portDefinition)
        {
            // Only an ECUM definition is accepted; any other definition type is reported as an
            // unexpected error rather than a state problem.
            if (!(portDefinition is IECUMPortDef ecumPortDef))
            {
                throw new UnexpectedErrorException();
            }

            IECUMPort ecumPort;

            // Running reuses the Stopped path, which reuses the Disconnected path, so a Running
            // target means create, load configuration, configure and StartMeasurement, in that
            // order; an unlisted state throws.
            switch (ecumPortDef.TargetState)
            {
                case ECUMPortState.Disconnected:
                    ecumPort = GetEcumPortDisconnected(ecumPortDef);
                    break;

                case ECUMPortState.Stopped:
                    ecumPort = GetEcumPortStopped(ecumPortDef);
                    break;

                case ECUMPortState.Running:
                    ecumPort = GetEcumPortRunning(ecumPortDef);
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            // The port is stored only after every step of its chain succeeded, so a throw part-way
            // leaves PortInstance as it was.
            PortInstance = ecumPort;
        }

        /// <inheritdoc />
        public override void Disconnect()
        {
            ShutdownEcumPort((IECUMPort) PortInstance);
        }

        /// <inheritdoc />
        public override IBaseValue Read(string testbenchLabel)
        {
            // Reads are forwarded to the stored port by testbench label; this connector makes no
            // state check first.
            return ((IECUMPort) PortInstance).Read(testbenchLabel);
        }

        /// <inheritdoc />
        public override void Write(string testbenchLabel, IBaseValue inValue)
        {
            // Writing to a measurement port is refused with the other-fail error, whose message is
            // NotSupportedOperation filled with Write and IECUMPort.
            throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(
                string.Format(Resources.NotSupportedOperation, nameof(Write), nameof(IECUMPort)));
        }

        /// <inheritdoc />
        public override ulong GetXSize(string testbenchLabel)
        {
            // X and Y sizes are looked up from the port's variable info for the label each time
            // they are asked for.
            return ((IECUMPort) PortInstance).GetVariableInfo(testbenchLabel).XSize;
        }

        /// <inheritdoc />
        public override ulong GetYSize(string testbenchLabel)
        {
            return ((IECUMPort) PortInstance).GetVariableInfo(testbenchLabel).YSize;
        }

        private IECUMPort GetEcumPortDisconnected(IPortDef ecumPortDef)
        {
            return Testbench.ECUMPortFactory.CreateECUMPort(ecumPortDef.PortInstanceName);
        }

        private IECUMPort GetEcumPortStopped(IPortDef ecumPortDef)
        {
            var ecumPort = GetEcumPortDisconnected(ecumPortDef);
            var ecumConfig = ecumPort.LoadConfiguration(ecumPortDef.PortConfigurationFile);
            ecumPort.Configure(ecumConfig);
            return ecumPort;
        }

        private IECUMPort GetEcumPortRunning(IPortDef ecumPortDef)
        {
            var ecumPort = GetEcumPortStopped(ecumPortDef);
            // Measurement is started only on a port that GetEcumPortStopped has already loaded and
            // configured.
            ecumPort.StartMeasurement();
            return ecumPort;
        }

        private void ShutdownEcumPort(IECUMPort ecumPort)
        {
            // Running and Stopped are both handled by one Disconnect call. The loop re-reads State
            // and ends only on Disconnected, while an unknown state throws without disposing the
            // port.
            while (ecumPort.State != ECUMPortState.Disconnected)
                switch (ecumPort.State)
                {
                    case ECUMPortState.Running:
                    case ECUMPortState.Stopped:
                        ecumPort.Disconnect();
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }

            ecumPort.Dispose();
        }
    }
}
