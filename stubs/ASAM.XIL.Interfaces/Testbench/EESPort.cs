// Stand-in for the ASAM XIL testbench interfaces (declarations only).
using ASAM.XIL.Interfaces.Testbench.EESPort.Enum;

namespace ASAM.XIL.Interfaces.Testbench.EESPort
{
    public interface IEESPortFactory
    {
        IEESPort CreateEESPort(string name);
    }

    public interface IEESPortConfig
    {
    }

    /// <summary>Electrical error simulation port.</summary>
    public interface IEESPort : IPort
    {
        EESPortState State { get; }

        IEESPortConfig LoadConfiguration(string filePath);

        void Configure(IEESPortConfig config);

        void Download();

        void Activate();

        void Deactivate();

        void Unload();

        void Disconnect();
    }
}

namespace ASAM.XIL.Interfaces.Testbench.EESPort.Enum
{
    public enum EESPortState
    {
        Disconnected = 0,
        eDISCONNECTED = Disconnected,
        Connected = 1,
        eCONNECTED = Connected,
        Downloaded = 2,
        eDOWNLOADED = Downloaded,
        Activated = 3,
        eACTIVATED = Activated
    }
}
