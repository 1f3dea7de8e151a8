// Stand-in for the ASAM XIL framework interfaces (declarations only).
using System.Collections.Generic;
using ASAM.XIL.Interfaces.Framework.Stimulation.Enum;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;
using ASAM.XIL.Interfaces.Framework.Variables;

namespace ASAM.XIL.Interfaces.Framework.Stimulation
{
    public interface IStimulation
    {
        IList<IPlayer> Players { get; }

        StimulationState State { get; }

        double StimulationStartTime { get; }

        IPlayer AddNewPlayer();

        IPlayerReaderSTI CreatePlayerReaderSTI();

        IPlayerReaderSTZ CreatePlayerReaderSTZ();

        IPlayerWriterSTI CreatePlayerWriterSTI();

        IPlayerWriterSTZ CreatePlayerWriterSTZ();

        void RemovePlayer(IPlayer player);

        void Start();

        void StartAllPlayers();

        void Stop();

        void StopAllPlayers();
    }

    public interface IPlayer
    {
        IDictionary<IScalarVariable, IFWSignalDescription> Assignments { get; set; }

        double ElapsedTime { get; }

        IFWSignalDescriptionSet SignalDescriptionSet { get; set; }

        StimulationState State { get; }

        void ClearConfiguration();

        void Load(IPlayerReader reader);

        void Pause();

        void Save(IPlayerWriter writer);

        void Start();

        void Stop();
    }

    public interface IPlayerReader
    {
        string FileName { get; set; }
    }

    public interface IPlayerReaderSTI : IPlayerReader
    {
    }

    public interface IPlayerReaderSTZ : IPlayerReader
    {
    }

    public interface IPlayerWriter
    {
        string FileName { get; set; }

        bool Overwrite { get; set; }
    }

    public interface IPlayerWriterSTI : IPlayerWriter
    {
    }

    public interface IPlayerWriterSTZ : IPlayerWriter
    {
    }
}
