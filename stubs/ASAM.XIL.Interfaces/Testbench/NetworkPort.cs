// Stand-in for the ASAM XIL testbench interfaces (declarations only).
using ASAM.XIL.Interfaces.Testbench.Common.SignalGenerator;
using ASAM.XIL.Interfaces.Testbench.Common.ValueContainer;
using ASAM.XIL.Interfaces.Testbench.NetworkPort.Enum;

namespace ASAM.XIL.Interfaces.Testbench.NetworkPort
{
    public interface INetworkPortFactory
    {
        INetworkPort CreateNetworkPort(string name);
    }

    public interface INetworkPortConfig
    {
    }

    /// <summary>Network port.</summary>
    public interface INetworkPort : IPort
    {
        NPState State { get; }

        INetworkPortConfig LoadConfiguration(string filePath);

        void Configure(INetworkPortConfig config);

        void Start();

        void Disconnect();

        IBaseValue Read(string variableName);

        void Write(string variableName, IBaseValue value);

        ISignalGenerator CreateSignalGenerator();
    }
}

namespace ASAM.XIL.Interfaces.Testbench.NetworkPort.Enum
{
    public enum NPState
    {
        Disconnected = 0,
        Stopped = 1,
        eSTOP = Stopped,
        Running = 2,
        eRUNNING = Running
    }
}
