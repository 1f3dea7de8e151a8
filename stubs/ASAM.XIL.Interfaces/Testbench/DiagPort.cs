// Stand-in for the ASAM XIL testbench interfaces (declarations only).
using ASAM.XIL.Interfaces.Testbench.DiagPort.Enum;

namespace ASAM.XIL.Interfaces.Testbench.DiagPort
{
    public interface IDiagPortFactory
    {
        IDiagPort CreateDiagPort(string name);
    }

    public interface IDiagPortConfig
    {
    }

    /// <summary>Diagnostics port.</summary>
    public interface IDiagPort : IPort
    {
        DiagPortState State { get; }

        IDiagPortConfig LoadConfiguration(string filePath);

        void Configure(IDiagPortConfig config);

        void Disconnect();
    }
}

namespace ASAM.XIL.Interfaces.Testbench.DiagPort.Enum
{
    public enum DiagPortState
    {
        Disconnected = 0,
        eDISCONNECTED = Disconnected,
        Connected = 1,
        eCONNECTED = Connected
    }
}
