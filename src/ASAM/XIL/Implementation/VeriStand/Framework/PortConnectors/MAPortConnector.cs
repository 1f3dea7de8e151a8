/*
 * Creates an MA port through the testbench, drives it to the target state named in its port
 * definition, then forwards reads, writes and size queries to it. Connect picks one of four
 * builders; each one past Disconnected loads the configuration file and configures the port, and
 * the running and paused builders then step the simulation forward. The created port is stored in
 * PortInstance, which every other member casts back to IMAPort, so Connect must succeed before
 * they are called. Disconnect disconnects the port until it reports Disconnected, then disposes
 * it.
 */
using ASAM.XIL.Implementation.XILSupportLibrary.Resolver;
using ASAM.XIL.Interfaces.Framework.Configuration;
using ASAM.XIL.Interfaces.Testbench;
using ASAM.XIL.Interfaces.Testbench.Common.ValueContainer;
using ASAM.XIL.Interfaces.Testbench.MAPort;
using ASAM.XIL.Interfaces.Testbench.MAPort.Enum;
using NationalInstruments.VeriStand;
using System;

namespace ASAM.XIL.Implementation.VeriStand.Framework.PortConnectors
{
    internal class MAPortConnector : ELNELIOPortConnector
    {
        public MAPortConnector(ITestbench testbench) : base(testbench)
        {
        }
        public override void Connect(IPortDef portDefinition)
        {
            var maPortDef = portDefinition as IMAPortDef;
            // Any definition that is not an IMAPortDef, including null, is rejected here.
            if (maPortDef == null)
            {
                throw new UnexpectedErrorException();
            }
            IMAPort maPort;
            switch (maPortDef.TargetState)
            {
                case MAPortState.Disconnected:
                    maPort = GetMaPortDisconnected(maPortDef);
                    break;
                case MAPortState.Stopped:
                    maPort = GetMaPortStopped(maPortDef);
                    break;
                case MAPortState.Running:
                    maPort = GetMaPortRunning(maPortDef);
                    break;
                case MAPortState.Paused:
                    maPort = GetMaPortPaused(maPortDef);
                    break;
                default:
                    // Only the four MAPortState values above are handled; any other value throws
                    // before PortInstance is set.
                    throw new ArgumentOutOfRangeException();
            }
            PortInstance = maPort;
        }

        public override void Disconnect()
        {
            ShutdownMaPort((IMAPort)PortInstance);
        }

        public override IBaseValue Read(string testbenchLabel)
        {
            return ((IMAPort)PortInstance).Read(testbenchLabel);
        }

        public override void Write(string testbenchLabel, IBaseValue inValue)
        {
            ((IMAPort)PortInstance).Write(testbenchLabel, inValue);
        }

        public override ulong GetXSize(string testbenchLabel)
        {
            return ((IMAPort)PortInstance).GetVariableInfo(testbenchLabel).XSize;
        }

        public override ulong GetYSize(string testbenchLabel)
        {
            return ((IMAPort)PortInstance).GetVariableInfo(testbenchLabel).YSize;
        }


        private IMAPort GetMaPortDisconnected(IPortDef maportDef)
        {
            // Only creates the port under its instance name; no configuration is loaded.
            return Testbench.MAPortFactory.CreateMAPort(maportDef.PortInstanceName);
        }

        private IMAPort GetMaPortStopped(IPortDef maportDef)
        {
            var maPort = GetMaPortDisconnected(maportDef);
            var config = maPort.LoadConfiguration(maportDef.PortConfigurationFile);
            // The Stopped builder always passes true as the second Configure argument, unlike the
            // running and paused builders, which try false first.
            maPort.Configure(config, true);
            return maPort;
        }

        private IMAPort GetMaPortRunning(IPortDef maportDef)
        {
            var maPort = GetMaPortDisconnected(maportDef);
            var config = maPort.LoadConfiguration(maportDef.PortConfigurationFile);
            // Configure with false is tried first; if it throws for any reason, the call is
            // repeated with true.
            try
            {
                maPort.Configure(config, false);
            }
            catch
            {
                maPort.Configure(config, true);
            }

            // StartSimulation is skipped when configuring already left the port running.
            if (maPort.State != MAPortState.Running)
            {
                maPort.StartSimulation();
            }
            return maPort;
        }

        private IMAPort GetMaPortPaused(IPortDef maportDef)
        {
            var maPort = GetMaPortDisconnected(maportDef);
            var config = maPort.LoadConfiguration(maportDef.PortConfigurationFile);
            try
            {
                maPort.Configure(config, false);
            }
            catch
            {
                maPort.Configure(config, true);
            }

            // Steps the port towards Paused: a Stopped port is started and becomes Running, and a
            // Running port is then paused; a port already Paused passes both checks untouched.
            if (maPort.State == MAPortState.Stopped)
            {
                maPort.StartSimulation();
            }
            if (maPort.State == MAPortState.Running)
            {
                maPort.PauseSimulation();
            }
            return maPort;
        }


        private void ShutdownMaPort(IMAPort maport)
        {
            // Disconnect is called once per pass while the port reports Stopped, Running or
            // Paused; an unknown state throws and leaves the port undisposed.
            while (maport.State != MAPortState.Disconnected)
            {
                switch (maport.State)
                {
                    case MAPortState.Stopped:
                    case MAPortState.Running:
                    case MAPortState.Paused:
                        maport.Disconnect();
                        break;
                    case MAPortState.Disconnected:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            maport.Dispose();
        }
    }
}
