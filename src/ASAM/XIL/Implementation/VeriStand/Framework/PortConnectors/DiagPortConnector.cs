/*
 * Adapts a diagnostic port to the connector interface used by the testbench framework. Connect
 * creates the port through the testbench's DiagPort factory and, for a Connected target, also
 * loads and applies its configuration file, then stores it in PortInstance. Disconnect casts
 * PortInstance back to IDiagPort, so it relies on Connect having stored a port, and walks that
 * port down to Disconnected before disposing it. Read, Write and both size queries always throw.
 */
using System;
using ASAM.XIL.Implementation.VeriStand.Framework.Error;
using ASAM.XIL.Implementation.VeriStand.Framework.Properties;
using ASAM.XIL.Interfaces.Framework.Configuration;
using ASAM.XIL.Interfaces.Testbench;
using ASAM.XIL.Interfaces.Testbench.Common.ValueContainer;
using ASAM.XIL.Interfaces.Testbench.DiagPort;
using ASAM.XIL.Interfaces.Testbench.DiagPort.Enum;
using NationalInstruments.VeriStand;

namespace ASAM.XIL.Implementation.VeriStand.Framework.PortConnectors
{
    /// <summary>
    ///     This class provides the functionality for using DIAG ports.
    /// </summary>
    internal class DiagPortConnector : ELNELIOPortConnector
    {
        /// <summary>
        ///     Creates an instance of class DiagPortConnector.
        /// </summary>
        /// <param name="testbench">The parent testbench.</param>
        public DiagPortConnector(ITestbench testbench)
            : base(testbench)
        {
        }

        /// <inheritdoc />
        public override void Connect(IPortDef portDefinition)
        {
            // A definition of any other port kind cannot be handled here and is reported as an
            // unexpected error, not as a state problem.
            if (!(portDefinition is IDiagPortDef diagPortDef))
            {
                throw new UnexpectedErrorException();
            }

            IDiagPort diagPort;

            // Only the two states below are built; any other target value ends in
            // ArgumentOutOfRangeException before PortInstance is touched.
            switch (diagPortDef.TargetState)
            {
                case DiagPortState.Connected:
                    diagPort = GetDiagPortConnected(diagPortDef);
                    break;

                case DiagPortState.Disconnected:
                    diagPort = GetDiagPortDisconnected(diagPortDef);
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            // PortInstance is assigned only after the port reached its target, so a throw during
            // creation or configuration leaves the previous value in place.
            PortInstance = diagPort;
        }

        /// <inheritdoc />
        public override void Disconnect()
        {
            ShutdownDiagPort((IDiagPort) PortInstance);
        }

        /// <inheritdoc />
        public override IBaseValue Read(string testbenchLabel)
        {
            // Every data access on a diagnostic port fails with the framework's other-fail error,
            // whose message is the NotSupportedOperation text filled with the operation and
            // interface names, here Read and IDiagPort.
            throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(
                string.Format(Resources.NotSupportedOperation, nameof(Read), nameof(IDiagPort)));
        }

        /// <inheritdoc />
        public override void Write(string testbenchLabel, IBaseValue inValue)
        {
            throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(
                string.Format(Resources.NotSupportedOperation, nameof(Write), nameof(IDiagPort)));
        }

        /// <inheritdoc />
        public override ulong GetXSize(string testbenchLabel)
        {
            throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(
                string.Format(Resources.NotSupportedOperation, nameof(GetXSize), nameof(IDiagPort)));
        }

        /// <inheritdoc />
        public override ulong GetYSize(string testbenchLabel)
        {
            throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(
                string.Format(Resources.NotSupportedOperation, nameof(GetYSize), nameof(IDiagPort)));
        }

        private IDiagPort GetDiagPortDisconnected(IPortDef diagPortDef)
        {
            return Testbench.DiagPortFactory.CreateDiagPort(diagPortDef.PortInstanceName);
        }

        /// <summary>
        /// Builds on the bare port: the port itself loads the definition's PortConfigurationFile
        /// and then applies it, which is all this connector does to reach the Connected target.
        /// </summary>
        private IDiagPort GetDiagPortConnected(IPortDef diagPortDef)
        {
            var diagPort = GetDiagPortDisconnected(diagPortDef);
            var diagPortConfig = diagPort.LoadConfiguration(diagPortDef.PortConfigurationFile);
            diagPort.Configure(diagPortConfig);
            return diagPort;
        }

        private void ShutdownDiagPort(IDiagPort diagPort)
        {
            // State is read again on each pass, so a Connected port gets one Disconnect call and
            // is checked again; a state this loop does not know throws, and Dispose is then not
            // reached.
            while (diagPort.State != DiagPortState.Disconnected)
                switch (diagPort.State)
                {
                    case DiagPortState.Connected:
                        diagPort.Disconnect();
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }

            diagPort.Dispose();
        }
    }
}
