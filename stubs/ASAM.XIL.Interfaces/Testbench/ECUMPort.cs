// Stand-in for the ASAM XIL testbench interfaces (declarations only).
using ASAM.XIL.Interfaces.Testbench.Common.Capturing;
using ASAM.XIL.Interfaces.Testbench.Common.ValueContainer;
using ASAM.XIL.Interfaces.Testbench.ECUMPort.Enum;

namespace ASAM.XIL.Interfaces.Testbench.ECUMPort
{
    public interface IECUMPortFactory
    {
        IECUMPort CreateECUMPort(string name);
    }

    public interface IECUMPortConfig
    {
    }

    /// <summary>ECU measurement port.</summary>
    public interface IECUMPort : IPort
    {
        ECUMPortState State { get; }

        IECUMPortConfig LoadConfiguration(string filePath);

        void Configure(IECUMPortConfig config);

        void StartMeasurement();

        void Disconnect();

        IBaseValue Read(string variableName);

        IVariableInfo GetVariableInfo(string variableName);

        ICapture CreateCapture(string taskName);
    }
}

namespace ASAM.XIL.Interfaces.Testbench.ECUMPort.Enum
{
    public enum ECUMPortState
    {
        Disconnected = 0,
        eDISCONNECTED = Disconnected,
        Stopped = 1,
        eMEASUREMENT_STOPPED = Stopped,
        Running = 2,
        eMEASUREMENT_RUNNING = Running
    }
}
