/*
 * Wraps an EES port for the testbench framework; this connector offers lifecycle control only and
 * no data access. Connect raises a newly created port through a chain of helpers for Disconnected,
 * Connected, Downloaded and Activated, where each helper calls the previous one and adds a single
 * step, and stores the result in PortInstance. Disconnect undoes one step per observed state until
 * the port reports Disconnected, then disposes it. Read, Write and both size queries always throw
 * the not-supported error.
 */
using System;
using ASAM.XIL.Implementation.VeriStand.Framework.Error;
using ASAM.XIL.Implementation.VeriStand.Framework.Properties;
using ASAM.XIL.Interfaces.Framework.Configuration;
using ASAM.XIL.Interfaces.Testbench;
using ASAM.XIL.Interfaces.Testbench.Common.ValueContainer;
using ASAM.XIL.Interfaces.Testbench.EESPort;
using ASAM.XIL.Interfaces.Testbench.EESPort.Enum;
using NationalInstruments.VeriStand;

namespace ASAM.XIL.Implementation.VeriStand.Framework.PortConnectors
{
    /// <summary>
    ///     This class provides the functionality for using EES ports.
    /// </summary>
    internal class EESPortConnector : ELNELIOPortConnector
    {
        /// <summary>
        ///     Creates an instance of class EESPortConnector.
        /// </summary>
        /// <param name="testbench">The parent testbench.</param>
        public EESPortConnector(ITestbench testbench)
            : base(testbench)
        {
        }

        /// <inheritdoc />
        public override void Connect(IPortDef portDefinition)
        {
            // Only an EES definition is accepted; any other definition type is reported as an
            // unexpected error.
            if (!(portDefinition is IEESPortDef eesPortDef))
            {
                throw new UnexpectedErrorException();
            }

            IEESPort eesPort;

            // The cases are listed out of chain order, but each helper rebuilds the full chain
            // from creation. For example, Downloaded means create, load configuration, configure
            // and Download; an unlisted state throws ArgumentOutOfRangeException.
            switch (eesPortDef.TargetState)
            {
                case EESPortState.Activated:
                    eesPort = GetEesPortActivated(eesPortDef);
                    break;

                case EESPortState.Connected:
                    eesPort = GetEesPortConnected(eesPortDef);
                    break;

                case EESPortState.Disconnected:
                    eesPort = GetEesPortDisconnected(eesPortDef);
                    break;

                case EESPortState.Downloaded:
                    eesPort = GetEesPortDownloaded(eesPortDef);
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            // PortInstance is set only once the whole chain for the target succeeded, so a failing
            // step leaves the earlier value in place.
            PortInstance = eesPort;
        }

        /// <inheritdoc />
        public override void Disconnect()
        {
            ShutdownEesPort((IEESPort) PortInstance);
        }

        /// <inheritdoc />
        public override IBaseValue Read(string testbenchLabel)
        {
            // Each data operation fails with the other-fail error, whose message is
            // NotSupportedOperation filled with the operation name and IEESPort.
            throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(
                string.Format(Resources.NotSupportedOperation, nameof(Read), nameof(IEESPort)));
        }

        /// <inheritdoc />
        public override void Write(string testbenchLabel, IBaseValue inValue)
        {
            throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(
                string.Format(Resources.NotSupportedOperation, nameof(Write), nameof(IEESPort)));
        }

        /// <inheritdoc />
        public override ulong GetXSize(string testbenchLabel)
        {
            throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(
                string.Format(Resources.NotSupportedOperation, nameof(GetXSize), nameof(IEESPort)));
        }

        /// <inheritdoc />
        public override ulong GetYSize(string testbenchLabel)
        {
            throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(
                string.Format(Resources.NotSupportedOperation, nameof(GetYSize), nameof(IEESPort)));
        }

        private IEESPort GetEesPortDisconnected(IPortDef eesPortDef)
        {
            return Testbench.EESPortFactory.CreateEESPort(eesPortDef.PortInstanceName);
        }

        /// <summary>
        /// Connected is reached here by having the port load its configuration file and then
        /// applying that configuration, with no separate connect call.
        /// </summary>
        private IEESPort GetEesPortConnected(IPortDef eesPortDef)
        {
            var eesPort = GetEesPortDisconnected(eesPortDef);
            var eesConfig = eesPort.LoadConfiguration(eesPortDef.PortConfigurationFile);
            eesPort.Configure(eesConfig);
            return eesPort;
        }

        /// <summary>
        /// Download is called only on a port that GetEesPortConnected has already created and
        /// configured.
        /// </summary>
        private IEESPort GetEesPortDownloaded(IPortDef eesPortDef)
        {
            var eesPort = GetEesPortConnected(eesPortDef);
            eesPort.Download();
            return eesPort;
        }

        private IEESPort GetEesPortActivated(IPortDef eesPortDef)
        {
            // Activation runs on top of the Downloaded chain, so an Activated target performs
            // create, load, configure, Download and Activate.
            var eesPort = GetEesPortDownloaded(eesPortDef);
            eesPort.Activate();
            return eesPort;
        }

        private void ShutdownEesPort(IEESPort eesPort)
        {
            // Each pass undoes the step that matches the current State: Deactivate for Activated,
            // Unload for Downloaded and Disconnect for Connected. For an Activated port the loop
            // therefore calls Deactivate first and then handles whatever state the port reports
            // next.
            while (eesPort.State != EESPortState.Disconnected)
                switch (eesPort.State)
                {
                    case EESPortState.Activated:
                        eesPort.Deactivate();
                        break;

                    case EESPortState.Connected:
                        eesPort.Disconnect();
                        break;

                    case EESPortState.Downloaded:
                        eesPort.Unload();
                        break;

                    default:
                        // An unrecognised state throws here, so the Dispose call below is not
                        // reached.
                        throw new ArgumentOutOfRangeException();
                }

            eesPort.Dispose();
        }
    }
}
