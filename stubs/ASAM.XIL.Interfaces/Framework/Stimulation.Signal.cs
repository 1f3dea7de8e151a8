// Stand-in for the ASAM XIL framework interfaces (declarations only).
using System.Collections.Generic;
using ASAM.XIL.Interfaces.Framework.Common.Symbol;
using ASAM.XIL.Interfaces.Framework.Common.Watcher;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal.Enum;

namespace ASAM.XIL.Interfaces.Framework.Stimulation.Signal
{
    public interface IFWSignalSegment
    {
        string Comment { get; set; }

        FWSegmentTypes Type { get; }
    }

    public interface IFWConstSegment : IFWSignalSegment
    {
        IFWConstSymbol Duration { get; set; }

        IFWWatcher StopTrigger { get; set; }

        IFWSymbol Value { get; set; }
    }

    public interface IFWIdleSegment : IFWSignalSegment
    {
        IFWConstSymbol Duration { get; set; }

        IFWWatcher StopTrigger { get; set; }
    }

    public interface IFWRampSegment : IFWSignalSegment
    {
        IFWConstSymbol Duration { get; set; }

        IFWSymbol Start { get; set; }

        IFWSymbol Stop { get; set; }
    }

    public interface IFWRampSlopeSegment : IFWSignalSegment
    {
        IFWConstSymbol Duration { get; set; }

        IFWWatcher StopTrigger { get; set; }

        IFWSymbol Offset { get; set; }

        IFWSymbol Slope { get; set; }
    }

    public interface IFWExpSegment : IFWSignalSegment
    {
        IFWConstSymbol Duration { get; set; }

        IFWWatcher StopTrigger { get; set; }

        IFWSymbol Start { get; set; }

        IFWSymbol Stop { get; set; }

        IFWSymbol Tau { get; set; }
    }

    public interface IFWNoiseSegment : IFWSignalSegment
    {
        IFWConstSymbol Duration { get; set; }

        IFWWatcher StopTrigger { get; set; }

        IFWSymbol Mean { get; set; }

        IFWConstSymbol Seed { get; set; }

        IFWSymbol Sigma { get; set; }
    }

    public interface IFWSineSegment : IFWSignalSegment
    {
        IFWConstSymbol Duration { get; set; }

        IFWWatcher StopTrigger { get; set; }

        IFWSymbol Amplitude { get; set; }

        IFWSymbol Offset { get; set; }

        IFWSymbol Period { get; set; }

        IFWSymbol Phase { get; set; }
    }

    public interface IFWPulseSegment : IFWSignalSegment
    {
        IFWConstSymbol Duration { get; set; }

        IFWWatcher StopTrigger { get; set; }

        IFWSymbol Amplitude { get; set; }

        IFWSymbol DutyCycle { get; set; }

        IFWSymbol Offset { get; set; }

        IFWSymbol Period { get; set; }

        IFWSymbol Phase { get; set; }
    }

    public interface IFWSawSegment : IFWSignalSegment
    {
        IFWConstSymbol Duration { get; set; }

        IFWWatcher StopTrigger { get; set; }

        IFWSymbol Amplitude { get; set; }

        IFWSymbol DutyCycle { get; set; }

        IFWSymbol Offset { get; set; }

        IFWSymbol Period { get; set; }

        IFWSymbol Phase { get; set; }
    }

    public interface IFWDataFileSegment : IFWSignalSegment
    {
        IFWConstSymbol Duration { get; set; }

        IFWWatcher StopTrigger { get; set; }

        string ChannelPath { get; set; }

        string ChannelSource { get; set; }

        string DataVectorName { get; set; }

        string FileName { get; set; }

        string GroupName { get; set; }

        string GroupPath { get; set; }

        string GroupSource { get; set; }

        FWInterpolationTypes Interpolation { get; set; }

        IFWConstSymbol Start { get; set; }

        string TimeVectorName { get; set; }
    }

    public interface IFWOperationSegment : IFWSignalSegment
    {
        IFWSignalSegment LeftSegment { get; set; }

        FWOperationTypes Operation { get; set; }

        IFWSignalSegment RightSegment { get; set; }
    }

    public interface IFWLoopSegment : IFWSignalSegment, IEnumerable<IFWSignalSegment>
    {
        ulong Count { get; }

        ulong LoopCount { get; set; }

        void Add(IFWSignalSegment segment);

        IFWSignalSegment GetByIndex(ulong index);

        void Insert(IFWSignalSegment item, ulong index);

        void RemoveAll();

        IFWSignalSegment RemoveByIndex(ulong index);
    }

    public interface IFWSignalDescription
    {
        string Comment { get; set; }

        string Name { get; set; }
    }

    public interface IFWSegmentSignalDescription : IFWSignalDescription, IEnumerable<IFWSignalSegment>
    {
        ulong Count { get; }

        ulong LoopCount { get; set; }

        void Add(IFWSignalSegment segment);

        IFWSignalSegment GetByIndex(ulong index);

        void Insert(IFWSignalSegment item, ulong index);

        void RemoveAll();

        IFWSignalSegment RemoveByIndex(ulong index);
    }

    public interface IFWOperationSignalDescription : IFWSignalDescription
    {
        IFWSignalDescription LeftSignal { get; set; }

        FWOperationTypes Operation { get; set; }

        IFWSignalDescription RightSignal { get; set; }
    }

    public interface IFWSignalDescriptionSet : IEnumerable<IFWSignalDescription>
    {
        string Comment { get; set; }

        IDictionary<string, string> ConfigurationSettings { get; set; }

        IDictionary<string, string> ConfigurationSignalSettings { get; set; }

        ulong Count { get; }

        IList<string> Names { get; }

        void Add(IFWSignalDescription signal);

        bool Contains(string name);

        IFWSignalDescription GetByIndex(ulong index);

        IFWSignalDescription GetByName(string name);

        void Insert(IFWSignalDescription item, ulong index);

        void Load(IFWSignalDescriptionSetReader reader);

        void RemoveAll();

        IFWSignalDescription RemoveByIndex(ulong index);

        IFWSignalDescription RemoveByName(string name);

        void Save(IFWSignalDescriptionSetWriter writer);
    }

    public interface IFWSignalDescriptionSetReader
    {
        void Load(out IFWSignalDescriptionSet signalDescriptionSet);
    }

    public interface IFWSignalDescriptionSetSTIReader : IFWSignalDescriptionSetReader
    {
        string FileName { get; set; }
    }

    public interface IFWSignalDescriptionSetSTZReader : IFWSignalDescriptionSetReader
    {
        string FileName { get; set; }
    }

    public interface IFWSignalDescriptionSetWriter
    {
        bool Overwrite { get; set; }

        void Save(IFWSignalDescriptionSet signalSet);
    }

    public interface IFWSignalDescriptionSetSTIWriter : IFWSignalDescriptionSetWriter
    {
        string FileName { get; set; }
    }

    public interface IFWSignalDescriptionSetSTZWriter : IFWSignalDescriptionSetWriter
    {
        string FileName { get; set; }
    }

    public interface IFWSignalFactory
    {
        IFWConstSegment CreateConstSegment();

        IFWConstSegment CreateConstSegmentBySymbols(IFWConstSymbol duration, IFWWatcher stopTrigger, IFWSymbol value);

        IFWDataFileSegment CreateDataFileSegment();

        IFWDataFileSegment CreateDataFileSegmentByParameters(string fileName, string timeVectorName, string dataVectorName, string channelSource, string channelPath, string groupName, string groupSource, string groupPath, IFWConstSymbol duration, FWInterpolationTypes interpolation, IFWConstSymbol start, IFWWatcher stopTrigger);

        IFWExpSegment CreateExpSegment();

        IFWExpSegment CreateExpSegmentBySymbols(IFWConstSymbol duration, IFWSymbol start, IFWSymbol stop, IFWWatcher stopTrigger, IFWSymbol tau);

        IFWIdleSegment CreateIdleSegment();

        IFWIdleSegment CreateIdleSegmentByDuration(IFWConstSymbol duration, IFWWatcher stopTrigger);

        IFWLoopSegment CreateLoopSegment();

        IFWLoopSegment CreateLoopSegmentByLoopCount(ulong loopCount);

        IFWNoiseSegment CreateNoiseSegment();

        IFWNoiseSegment CreateNoiseSegmentBySymbols(IFWConstSymbol duration, IFWSymbol mean, IFWSymbol sigma, IFWConstSymbol seed, IFWWatcher stopTrigger);

        IFWOperationSegment CreateOperationSegment();

        IFWOperationSegment CreateOperationSegmentBySignalSegmentsAndOperationTypes(IFWSignalSegment leftSegment, IFWSignalSegment rightSegment, FWOperationTypes operation);

        IFWOperationSignalDescription CreateOperationSignalDescription();

        IFWOperationSignalDescription CreateOperationSignalDescriptionBySignalDescriptionAndOperationTypes(string name, IFWSignalDescription leftsignal, IFWSignalDescription rightsignal, FWOperationTypes operation);

        IFWPulseSegment CreatePulseSegment();

        IFWPulseSegment CreatePulseSegmentBySymbols(IFWConstSymbol duration, IFWSymbol offset, IFWSymbol amplitude, IFWSymbol period, IFWSymbol dutyCycle, IFWSymbol phase, IFWWatcher stopTrigger);

        IFWRampSegment CreateRampSegment();

        IFWRampSegment CreateRampSegmentBySymbols(IFWConstSymbol duration, IFWSymbol start, IFWSymbol stop);

        IFWRampSlopeSegment CreateRampSlopeSegment();

        IFWRampSlopeSegment CreateRampSlopeSegmentBySymbols(IFWConstSymbol duration, IFWSymbol offset, IFWSymbol slope, IFWWatcher stopTrigger);

        IFWSawSegment CreateSawSegment();

        IFWSawSegment CreateSawSegmentBySymbols(IFWConstSymbol duration, IFWSymbol offset, IFWSymbol amplitude, IFWSymbol period, IFWSymbol dutyCycle, IFWSymbol phase, IFWWatcher stopTrigger);

        IFWSegmentSignalDescription CreateSegmentSignalDescription();

        IFWSegmentSignalDescription CreateSegmentSignalDescriptionByName(string name);

        IFWSignalDescriptionSet CreateSignalDescriptionSet();

        IFWSignalDescriptionSet CreateSignalDescriptionSetByReader(IFWSignalDescriptionSetReader reader);

        IFWSignalDescriptionSetSTIReader CreateSignalDescriptionSetSTIReaderByFileName(string fileName);

        IFWSignalDescriptionSetSTIWriter CreateSignalDescriptionSetSTIWriterByFileName(string fileName);

        IFWSignalDescriptionSetSTZReader CreateSignalDescriptionSetSTZReaderByFileName(string fileName);

        IFWSignalDescriptionSetSTZWriter CreateSignalDescriptionSetSTZWriterByFileName(string fileName);

        IFWSineSegment CreateSineSegment();

        IFWSineSegment CreateSineSegmentBySymbols(IFWConstSymbol duration, IFWSymbol offset, IFWSymbol amplitude, IFWSymbol period, IFWSymbol phase, IFWWatcher stopTrigger);
    }
}
