// Stand-in for the testbench device: the testbench with its port factories, capturing, watcher and value factories.
using System;
using ASAM.XIL.Implementation.Testbench.Common.Error;
using ASAM.XIL.Implementation.VeriStand.TestBench.Common.Capturing;
using ASAM.XIL.Implementation.VeriStand.TestBench.Common.ValueContainer;
using ASAM.XIL.Implementation.VeriStand.TestBench.Ports;
using ASAM.XIL.Interfaces.Testbench;
using ASAM.XIL.Interfaces.Testbench.Common.Capturing;
using ASAM.XIL.Interfaces.Testbench.Common.Error;
using ASAM.XIL.Interfaces.Testbench.Common.ValueContainer;
using ASAM.XIL.Interfaces.Testbench.Common.WatcherHandling;
using ASAM.XIL.Interfaces.Testbench.DiagPort;
using ASAM.XIL.Interfaces.Testbench.ECUCPort;
using ASAM.XIL.Interfaces.Testbench.ECUMPort;
using ASAM.XIL.Interfaces.Testbench.EESPort;
using ASAM.XIL.Interfaces.Testbench.MAPort;
using ASAM.XIL.Interfaces.Testbench.NetworkPort;

namespace ASAM.XIL.Implementation.VeriStand.TestBench
{
    /// <summary>
    /// The in-memory testbench. Its ports keep their state and values for as long as they live.
    /// </summary>
    public class TestBench : ITestbench, IMAPortFactory, IECUMPortFactory, IECUCPortFactory, IDiagPortFactory, IEESPortFactory, INetworkPortFactory
    {
        public string VendorName => "Example Vendor";

        public string ProductName => "Example TestBench";

        public string ProductVersion => "1.0";

        public IMAPortFactory MAPortFactory => this;

        public IECUMPortFactory ECUMPortFactory => this;

        public IECUCPortFactory ECUCPortFactory => this;

        public IDiagPortFactory DiagPortFactory => this;

        public IEESPortFactory EESPortFactory => this;

        public INetworkPortFactory NetworkPortFactory => this;

        public ICapturingFactory CapturingFactory { get; } = new CapturingFactory();

        public IWatcherFactory WatcherFactory { get; } = new WatcherFactory();

        public IValueFactory ValueFactory { get; } = new ValueFactory();

        public IMAPort CreateMAPort(string name)
        {
            return new MAPort(name);
        }

        public IECUMPort CreateECUMPort(string name)
        {
            return new ECUMPort(name);
        }

        public IECUCPort CreateECUCPort(string name)
        {
            return new ECUCPort(name);
        }

        public IDiagPort CreateDiagPort(string name)
        {
            return new DiagPort(name);
        }

        public IEESPort CreateEESPort(string name)
        {
            return new EESPort(name);
        }

        public INetworkPort CreateNetworkPort(string name)
        {
            return new NetworkPort(name);
        }
    }

    /// <summary>
    /// A port known only by its name (framework variables built outside any testbench carry one).
    /// </summary>
    public class Port : IPort
    {
        public string Name { get; set; }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Binds a signal generator to the port whose variables it drives; a generator without one
    /// only carries a description set and assignments (to be saved or read).
    /// </summary>
    public class GatewayBindingManager
    {
        internal GatewayBindingManager(TestbenchPort port)
        {
            Port = port;
        }

        internal TestbenchPort Port { get; }
    }

    /// <summary>
    /// The testbench port errors this stand-in raises. Besides the standard illegal-state code it
    /// uses codes of its own, from 1100 up.
    /// </summary>
    internal static class Errors
    {
        public const ulong VariableNotFound = 1101;
        public const ulong FileNotFound = 1102;
        public const ulong InvalidConfiguration = 1103;
        public const ulong InvalidArgument = 1104;

        public static TestbenchPortException IllegalState(string what, object state)
        {
            return Create(ErrorCodes.eCOMMON_ILLEGAL_STATE, "Illegal state.", $"{what} is not possible in state {state}.");
        }

        public static TestbenchPortException Create(ulong code, string text, string reason, Exception inner = null)
        {
            return new TestbenchPortException_impl(inner, code, text, code, reason);
        }

        public static TestbenchPortException UnknownVariable(string portName, string label)
        {
            return Create(VariableNotFound, "Variable not found.", $"Port '{portName}' has no variable '{label}'.");
        }
    }
}
