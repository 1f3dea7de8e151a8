// Stand-in for the ASAM XIL testbench interfaces (declarations only).
using ASAM.XIL.Interfaces.Testbench.Common.Capturing;
using ASAM.XIL.Interfaces.Testbench.Common.SignalGenerator;
using ASAM.XIL.Interfaces.Testbench.Common.ValueContainer;
using ASAM.XIL.Interfaces.Testbench.MAPort.Enum;

namespace ASAM.XIL.Interfaces.Testbench.MAPort
{
    public interface IMAPortFactory
    {
        IMAPort CreateMAPort(string name);
    }

    public interface IMAPortConfig
    {
    }

    /// <summary>Model access port.</summary>
    public interface IMAPort : IPort
    {
        MAPortState State { get; }

        IMAPortConfig LoadConfiguration(string filePath);

        void Configure(IMAPortConfig config, bool forceConfig);

        void StartSimulation();

        void PauseSimulation();

        void Disconnect();

        IBaseValue Read(string variableName);

        void Write(string variableName, IBaseValue value);

        IVariableInfo GetVariableInfo(string variableName);

        ICapture CreateCapture(string taskName);

        ISignalGenerator CreateSignalGenerator();
    }
}

namespace ASAM.XIL.Interfaces.Testbench.MAPort.Enum
{
    public enum MAPortState
    {
        Disconnected = 0,
        eDISCONNECTED = Disconnected,
        Stopped = 1,
        eSIMULATION_STOPPED = Stopped,
        Running = 2,
        eSIMULATION_RUNNING = Running,
        Paused = 3
    }
}
