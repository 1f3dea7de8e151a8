// Stand-in for the ASAM XIL framework interfaces (declarations only).
using System.Collections.Generic;
using ASAM.XIL.Interfaces.Framework.Configuration.Enum;

namespace ASAM.XIL.Interfaces.Framework.Configuration
{
    public interface IFrameworkConfig
    {
        string ConfigFileName { get; }

        IList<IMappingFileInfo> MappingFileNames { get; }

        IList<IPortDef> PortDefs { get; }

        IPortDef GetPortDef(string portName);
    }

    public interface IMappingFileInfo
    {
        string Path { get; }
    }

    public interface IPortDef
    {
        string PortInstanceName { get; }

        PortType PortType { get; }

        long InitOrder { get; }

        long ShutdownOrder { get; }

        string VendorName { get; }

        string ProductName { get; }

        string ProductVersion { get; }

        string PortConfigurationFile { get; }

        bool Equals(IPortDef other);
    }

    public interface IMAPortDef : IPortDef
    {
        ASAM.XIL.Interfaces.Testbench.MAPort.Enum.MAPortState TargetState { get; }
    }

    public interface IEESPortDef : IPortDef
    {
        ASAM.XIL.Interfaces.Testbench.EESPort.Enum.EESPortState TargetState { get; }
    }

    public interface IDiagPortDef : IPortDef
    {
        ASAM.XIL.Interfaces.Testbench.DiagPort.Enum.DiagPortState TargetState { get; }
    }

    public interface IECUCPortDef : IPortDef
    {
        ASAM.XIL.Interfaces.Testbench.ECUCPort.Enum.ECUCPortState TargetState { get; }
    }

    public interface IECUMPortDef : IPortDef
    {
        ASAM.XIL.Interfaces.Testbench.ECUMPort.Enum.ECUMPortState TargetState { get; }
    }

    public interface INetworkPortDef : IPortDef
    {
        ASAM.XIL.Interfaces.Testbench.NetworkPort.Enum.NPState TargetState { get; }
    }
}
