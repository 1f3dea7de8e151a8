// Stand-in for the ASAM XIL testbench interfaces (declarations only).
using System.Collections.Generic;
using ASAM.XIL.Interfaces.Testbench.Common.Signal.Enum;
using ASAM.XIL.Interfaces.Testbench.Common.Symbol;
using ASAM.XIL.Interfaces.Testbench.Common.ValueContainer;
using ASAM.XIL.Interfaces.Testbench.Common.WatcherHandling;

namespace ASAM.XIL.Interfaces.Testbench.Common.Signal
{
    public interface ISignalDescriptionSet : IEnumerable<ISignalDescription>
    {
        string Comment { get; }
    }

    public interface ISignalDescription
    {
        string Name { get; set; }

        string Comment { get; set; }

        /// <summary>Samples the signal at the given rate.</summary>
        ISignalValue CreateSignalValue(double sampleRate);
    }

    /// <summary>A signal made of segments played one after another.</summary>
    public interface ISegmentSignalDescription : ISignalDescription, IEnumerable<ISignalSegment>
    {
        ulong LoopCount { get; set; }

        void Add(ISignalSegment segment);
    }

    /// <summary>A signal combining two signals.</summary>
    public interface IOperationSignalDescription : ISignalDescription
    {
        ISignalDescription LeftSignal { get; set; }

        ISignalDescription RightSignal { get; set; }

        OperationTypes Operation { get; set; }
    }

    public interface ISignalSegment
    {
        SegmentTypes Type { get; }

        string Comment { get; }
    }

    public interface IConstSegment : ISignalSegment
    {
        IConstSymbol Duration { get; }

        IWatcher StopTrigger { get; }

        ISymbol Value { get; }
    }

    public interface IIdleSegment : ISignalSegment
    {
        IConstSymbol Duration { get; }

        IWatcher StopTrigger { get; }
    }

    public interface IRampSegment : ISignalSegment
    {
        IConstSymbol Duration { get; }

        ISymbol Start { get; }

        ISymbol Stop { get; }
    }

    public interface IRampSlopeSegment : ISignalSegment
    {
        IConstSymbol Duration { get; }

        IWatcher StopTrigger { get; }

        ISymbol Offset { get; }

        ISymbol Slope { get; }
    }

    public interface ISineSegment : ISignalSegment
    {
        IConstSymbol Duration { get; }

        IWatcher StopTrigger { get; }

        ISymbol Offset { get; }

        ISymbol Phase { get; }

        ISymbol Period { get; }

        ISymbol Amplitude { get; }
    }

    public interface ISawSegment : ISignalSegment
    {
        IConstSymbol Duration { get; }

        IWatcher StopTrigger { get; }

        ISymbol Offset { get; }

        ISymbol Phase { get; }

        ISymbol Period { get; }

        ISymbol Amplitude { get; }

        ISymbol DutyCycle { get; }
    }

    public interface IPulseSegment : ISignalSegment
    {
        IConstSymbol Duration { get; }

        IWatcher StopTrigger { get; }

        ISymbol Offset { get; }

        ISymbol Phase { get; }

        ISymbol Period { get; }

        ISymbol Amplitude { get; }

        ISymbol DutyCycle { get; }
    }

    public interface IExpSegment : ISignalSegment
    {
        IConstSymbol Duration { get; }

        IWatcher StopTrigger { get; }

        ISymbol Start { get; }

        ISymbol Stop { get; }

        ISymbol Tau { get; }
    }

    public interface INoiseSegment : ISignalSegment
    {
        IConstSymbol Duration { get; }

        IWatcher StopTrigger { get; }

        IConstSymbol Seed { get; }

        ISymbol Mean { get; }

        ISymbol Sigma { get; }
    }

    /// <summary>Plays a channel of a data file.</summary>
    public interface IDataFileSegment : ISignalSegment
    {
        IConstSymbol Duration { get; }

        IWatcher StopTrigger { get; }

        IConstSymbol Start { get; }

        InterpolationTypes Interpolation { get; }

        string FileName { get; }

        string GroupName { get; }

        string GroupPath { get; }

        string GroupSource { get; }

        string ChannelPath { get; }

        string ChannelSource { get; }

        string TimeVectorName { get; }

        string DataVectorName { get; }
    }

    public interface IOperationSegment : ISignalSegment
    {
        ISignalSegment LeftSegment { get; }

        ISignalSegment RightSegment { get; }

        OperationTypes Operation { get; }
    }

    /// <summary>Repeats its segments LoopCount times.</summary>
    public interface ILoopSegment : ISignalSegment, IEnumerable<ISignalSegment>
    {
        ulong LoopCount { get; }
    }
}

namespace ASAM.XIL.Interfaces.Testbench.Common.Signal.Enum
{
    public enum SegmentTypes
    {
        Const,
        Idle,
        Ramp,
        RampSlope,
        Sine,
        Saw,
        Pulse,
        Exp,
        Noise,
        DataFile,
        Operation,
        Loop,
        Value
    }

    public enum OperationTypes
    {
        eADD = 0,
        Add = eADD,
        eSUB = 1,
        Multiply = 2
    }

    public enum InterpolationTypes
    {
        eLinear = 0,
        Linear = eLinear,
        eHold = 1,
        Zoh = eHold,
        eNearest = 2,
        Cubic = 3
    }
}
