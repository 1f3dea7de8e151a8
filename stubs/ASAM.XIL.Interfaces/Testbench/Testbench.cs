// Stand-in for the ASAM XIL testbench interfaces (declarations only).
using System;
using ASAM.XIL.Interfaces.Testbench.Common.Capturing;
using ASAM.XIL.Interfaces.Testbench.Common.ValueContainer;
using ASAM.XIL.Interfaces.Testbench.Common.WatcherHandling;
using ASAM.XIL.Interfaces.Testbench.DiagPort;
using ASAM.XIL.Interfaces.Testbench.ECUCPort;
using ASAM.XIL.Interfaces.Testbench.ECUMPort;
using ASAM.XIL.Interfaces.Testbench.EESPort;
using ASAM.XIL.Interfaces.Testbench.MAPort;
using ASAM.XIL.Interfaces.Testbench.NetworkPort;

namespace ASAM.XIL.Interfaces.Testbench
{
    /// <summary>Creates the testbench of a vendor, product and version.</summary>
    public interface ITestbenchFactory
    {
        ITestbench CreateVendorSpecificTestbench(string vendorName, string productName, string productVersion);
    }

    /// <summary>A testbench: the factories of its ports and helper objects.</summary>
    public interface ITestbench
    {
        IMAPortFactory MAPortFactory { get; }

        IECUMPortFactory ECUMPortFactory { get; }

        IECUCPortFactory ECUCPortFactory { get; }

        IDiagPortFactory DiagPortFactory { get; }

        IEESPortFactory EESPortFactory { get; }

        INetworkPortFactory NetworkPortFactory { get; }

        ICapturingFactory CapturingFactory { get; }

        IWatcherFactory WatcherFactory { get; }

        IValueFactory ValueFactory { get; }
    }

    /// <summary>Base of every testbench port.</summary>
    public interface IPort : IDisposable
    {
        string Name { get; }
    }

    /// <summary>Dimensions of a testbench variable.</summary>
    public interface IVariableInfo
    {
        ulong XSize { get; }

        ulong YSize { get; }
    }
}
