// Stand-in for the ASAM XIL testbench interfaces (declarations only).
using ASAM.XIL.Interfaces.Testbench.Common.SignalGenerator;
using ASAM.XIL.Interfaces.Testbench.Common.ValueContainer;
using ASAM.XIL.Interfaces.Testbench.ECUCPort.Enum;

namespace ASAM.XIL.Interfaces.Testbench.ECUCPort
{
    public interface IECUCPortFactory
    {
        IECUCPort CreateECUCPort(string name);
    }

    public interface IECUCPortConfig
    {
    }

    /// <summary>ECU calibration port.</summary>
    public interface IECUCPort : IPort
    {
        ECUCPortState State { get; }

        IECUCPortConfig LoadConfiguration(string filePath);

        void Configure(IECUCPortConfig config);

        void StartOnlineCalibration(LoadingType loadingType);

        void Disconnect();

        IBaseValue Read(string variableName);

        void Write(string variableName, IBaseValue value);

        IVariableInfo GetVariableInfo(string variableName);

        ISignalGenerator CreateSignalGenerator();
    }
}

namespace ASAM.XIL.Interfaces.Testbench.ECUCPort.Enum
{
    public enum ECUCPortState
    {
        Disconnected = 0,
        eDISCONNECTED = Disconnected,
        Offline = 1,
        eOFFLINE = Offline,
        Online = 2,
        eONLINE = Online
    }

    public enum LoadingType
    {
        Default = 0
    }
}
