// Stand-in for the testbench device's signal classes: segments, signal descriptions and their set as plain data objects, which can also sample themselves.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ASAM.XIL.Implementation.VeriStand.TestBench.Common.ValueContainer;
using ASAM.XIL.Interfaces.Testbench.Common.Signal;
using ASAM.XIL.Interfaces.Testbench.Common.Signal.Enum;
using ASAM.XIL.Interfaces.Testbench.Common.Symbol;
using ASAM.XIL.Interfaces.Testbench.Common.ValueContainer;
using ASAM.XIL.Interfaces.Testbench.Common.WatcherHandling;

namespace ASAM.XIL.Implementation.VeriStand.Testbench.Common.Signal
{
    /// <summary>
    /// Base of the segments. For sampling, a segment has a length in seconds and a value at a time
    /// from its beginning; parameters given as a signal symbol take that signal's value at the same
    /// time, variable symbols cannot be sampled. Phases and duty cycles are fractions of a period.
    /// </summary>
    public abstract class ELNELIOSignalSegment : ISignalSegment
    {
        public abstract SegmentTypes Type { get; }

        public string Comment { get; set; }

        public IDictionary<string, string> CustomProperties { get; set; } = new Dictionary<string, string>();

        internal abstract double Seconds { get; }

        /// <summary>The value t seconds into the segment, after a signal whose last value was <paramref name="last"/>.</summary>
        internal abstract double ValueAt(double t, double last);

        protected static double Eval(ISymbol symbol, double t)
        {
            switch (symbol)
            {
                case null:
                    return 0.0;
                case IConstSymbol constant:
                    return constant.Value;
                case ISignalSymbol signal when signal.Signal is ELNELIOSignalDescription description:
                    return description.ValueAt(t);
                default:
                    throw new NotSupportedException($"A {symbol.GetType().Name} cannot be sampled without a running testbench.");
            }
        }

        internal static double Combine(OperationTypes operation, double left, double right)
        {
            switch (operation)
            {
                case OperationTypes.eADD:
                    return left + right;
                case OperationTypes.eSUB:
                    return left - right;
                case OperationTypes.Multiply:
                    return left * right;
                default:
                    throw new ArgumentOutOfRangeException(nameof(operation));
            }
        }
    }

    /// <summary>A segment lasting a constant duration (or until its stop trigger fires on a testbench).</summary>
    public abstract class ELNELIOTimedSegment : ELNELIOSignalSegment
    {
        public IConstSymbol Duration { get; set; }

        public IWatcher StopTrigger { get; set; }

        internal override double Seconds => Duration?.Value ?? 0.0;
    }

    public class ELNELIOConstSegment : ELNELIOTimedSegment, IConstSegment
    {
        public override SegmentTypes Type => SegmentTypes.Const;

        public ISymbol Value { get; set; }

        internal override double ValueAt(double t, double last) => Eval(Value, t);
    }

    public class ELNELIOIdleSegment : ELNELIOTimedSegment, IIdleSegment
    {
        public override SegmentTypes Type => SegmentTypes.Idle;

        internal override double ValueAt(double t, double last) => last;
    }

    public class ELNELIORampSegment : ELNELIOTimedSegment, IRampSegment
    {
        public override SegmentTypes Type => SegmentTypes.Ramp;

        public ISymbol Start { get; set; }

        public ISymbol Stop { get; set; }

        internal override double ValueAt(double t, double last)
        {
            double start = Eval(Start, t);
            return start + (Eval(Stop, t) - start) * (Seconds > 0.0 ? t / Seconds : 1.0);
        }
    }

    public class ELNELIORampSlopeSegment : ELNELIOTimedSegment, IRampSlopeSegment
    {
        public override SegmentTypes Type => SegmentTypes.RampSlope;

        public ISymbol Offset { get; set; }

        public ISymbol Slope { get; set; }

        internal override double ValueAt(double t, double last) => Eval(Offset, t) + Eval(Slope, t) * t;
    }

    /// <summary>Base of the periodic segments.</summary>
    public abstract class ELNELIOPeriodicSegment : ELNELIOTimedSegment
    {
        public ISymbol Offset { get; set; }

        public ISymbol Phase { get; set; }

        public ISymbol Period { get; set; }

        public ISymbol Amplitude { get; set; }

        /// <summary>Where in its period the signal is at t, from 0 to 1.</summary>
        protected double Position(double t)
        {
            double period = Eval(Period, t);
            double x = (period > 0.0 ? t / period : 0.0) + Eval(Phase, t);
            return x - Math.Floor(x);
        }
    }

    public class ELNELIOSineSegment : ELNELIOPeriodicSegment, ISineSegment
    {
        public override SegmentTypes Type => SegmentTypes.Sine;

        internal override double ValueAt(double t, double last) => Eval(Offset, t) + Eval(Amplitude, t) * Math.Sin(2.0 * Math.PI * Position(t));
    }

    /// <summary>Rises from offset to offset + amplitude during the duty cycle, falls back in the rest of the period.</summary>
    public class ELNELIOSawSegment : ELNELIOPeriodicSegment, ISawSegment
    {
        public override SegmentTypes Type => SegmentTypes.Saw;

        public ISymbol DutyCycle { get; set; }

        internal override double ValueAt(double t, double last)
        {
            double x = Position(t);
            double duty = Eval(DutyCycle, t);
            double rise = x < duty ? x / duty : duty >= 1.0 ? 1.0 : (1.0 - x) / (1.0 - duty);
            return Eval(Offset, t) + Eval(Amplitude, t) * rise;
        }
    }

    /// <summary>Offset + amplitude during the duty cycle, offset in the rest of the period.</summary>
    public class ELNELIOPulseSegment : ELNELIOPeriodicSegment, IPulseSegment
    {
        public override SegmentTypes Type => SegmentTypes.Pulse;

        public ISymbol DutyCycle { get; set; }

        internal override double ValueAt(double t, double last) => Eval(Offset, t) + (Position(t) < Eval(DutyCycle, t) ? Eval(Amplitude, t) : 0.0);
    }

    public class ELNELIOExpSegment : ELNELIOTimedSegment, IExpSegment
    {
        public override SegmentTypes Type => SegmentTypes.Exp;

        public ISymbol Start { get; set; }

        public ISymbol Stop { get; set; }

        public ISymbol Tau { get; set; }

        internal override double ValueAt(double t, double last)
        {
            double stop = Eval(Stop, t);
            return stop + (Eval(Start, t) - stop) * Math.Exp(-t / Eval(Tau, t));
        }
    }

    /// <summary>Gaussian noise; the same seed and time give the same value.</summary>
    public class ELNELIONoiseSegment : ELNELIOTimedSegment, INoiseSegment
    {
        public override SegmentTypes Type => SegmentTypes.Noise;

        public IConstSymbol Seed { get; set; }

        public ISymbol Mean { get; set; }

        public ISymbol Sigma { get; set; }

        internal override double ValueAt(double t, double last)
        {
            var random = new Random(HashCode.Combine(Seed?.Value ?? 0.0, t));
            double normal = Math.Sqrt(-2.0 * Math.Log(1.0 - random.NextDouble())) * Math.Cos(2.0 * Math.PI * random.NextDouble());
            return Eval(Mean, t) + Eval(Sigma, t) * normal;
        }
    }

    /// <summary>Plays a channel of a data file on a testbench; the stand-in does not sample it.</summary>
    public class ELNELIODataFileSegment : ELNELIOTimedSegment, IDataFileSegment
    {
        public override SegmentTypes Type => SegmentTypes.DataFile;

        public IConstSymbol Start { get; set; }

        public InterpolationTypes Interpolation { get; set; }

        public string FileName { get; set; }

        public string GroupName { get; set; }

        public string GroupPath { get; set; }

        public string GroupSource { get; set; }

        public string ChannelPath { get; set; }

        public string ChannelSource { get; set; }

        public string TimeVectorName { get; set; }

        public string DataVectorName { get; set; }

        internal override double ValueAt(double t, double last)
        {
            throw new NotSupportedException("The stand-in does not sample data file segments.");
        }
    }

    /// <summary>Combines two segments over the longer one's length.</summary>
    public class ELNELIOOperationSegment : ELNELIOSignalSegment, IOperationSegment
    {
        public override SegmentTypes Type => SegmentTypes.Operation;

        public ISignalSegment LeftSegment { get; set; }

        public ISignalSegment RightSegment { get; set; }

        public OperationTypes Operation { get; set; }

        internal override double Seconds => Math.Max(Length(LeftSegment), Length(RightSegment));

        internal override double ValueAt(double t, double last)
        {
            return Combine(Operation, Value(LeftSegment, t, last), Value(RightSegment, t, last));
        }

        private static double Length(ISignalSegment segment) => (segment as ELNELIOSignalSegment)?.Seconds ?? 0.0;

        private static double Value(ISignalSegment segment, double t, double last) => (segment as ELNELIOSignalSegment)?.ValueAt(t, last) ?? 0.0;
    }

    /// <summary>Holds segments in order (loops and segment signal descriptions).</summary>
    internal interface ISegmentList
    {
        void Add(ISignalSegment segment);
    }

    /// <summary>Plays its segments one after another, LoopCount times (at least once).</summary>
    internal static class SegmentPlayer
    {
        public static double Seconds(IEnumerable<ISignalSegment> segments, ulong loopCount)
        {
            return segments.OfType<ELNELIOSignalSegment>().Sum(segment => segment.Seconds) * Math.Max(1UL, loopCount);
        }

        public static double ValueAt(IList<ISignalSegment> segments, ulong loopCount, double t, double last)
        {
            double start = 0.0;
            for (ulong round = 0; round < Math.Max(1UL, loopCount); round++)
            {
                foreach (var segment in segments.OfType<ELNELIOSignalSegment>())
                {
                    if (t < start + segment.Seconds)
                    {
                        return segment.ValueAt(t - start, last);
                    }
                    last = segment.ValueAt(segment.Seconds, last);
                    start += segment.Seconds;
                }
            }
            return last;
        }
    }

    public class ELNELIOLoopSegment : ELNELIOSignalSegment, ILoopSegment, ISegmentList
    {
        private readonly List<ISignalSegment> segments = new List<ISignalSegment>();

        public override SegmentTypes Type => SegmentTypes.Loop;

        public ulong LoopCount { get; set; }

        internal override double Seconds => SegmentPlayer.Seconds(segments, LoopCount);

        public void Add(ISignalSegment segment)
        {
            segments.Add(segment);
        }

        internal override double ValueAt(double t, double last) => SegmentPlayer.ValueAt(segments, LoopCount, t, last);

        public IEnumerator<ISignalSegment> GetEnumerator() => segments.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>Base of the signal descriptions: sampled from time 0 over their length.</summary>
    public abstract class ELNELIOSignalDescription : ISignalDescription
    {
        [ThreadStatic]
        private static int depth;

        public string Name { get; set; }

        public string Comment { get; set; }

        internal abstract double Seconds { get; }

        internal abstract double Evaluate(double t);

        /// <summary>The value at time t; a signal that refers back to itself ends in an error.</summary>
        internal double ValueAt(double t)
        {
            if (++depth > 64)
            {
                depth = 0;
                throw new InvalidOperationException($"Signal '{Name}' refers to itself.");
            }
            try
            {
                return Evaluate(t);
            }
            finally
            {
                depth = Math.Max(0, depth - 1);
            }
        }

        /// <summary>Samples at the given rate (samples per second) from 0 up to the signal's length.</summary>
        public ISignalValue CreateSignalValue(double sampleRate)
        {
            if (!(sampleRate > 0.0))
            {
                throw new ArgumentOutOfRangeException(nameof(sampleRate));
            }
            long count = (long)Math.Floor(Seconds * sampleRate + 1e-9) + 1;
            var times = Enumerable.Range(0, (int)Math.Min(count, int.MaxValue)).Select(i => i / sampleRate).ToList();
            return new SignalValue(new FloatVectorValue(times), new FloatVectorValue(times.Select(ValueAt).ToList()));
        }
    }

    public class ELNELIOSegmentSignalDescription : ELNELIOSignalDescription, ISegmentSignalDescription, ISegmentList
    {
        private readonly List<ISignalSegment> segments = new List<ISignalSegment>();

        public ulong LoopCount { get; set; } = 1;

        internal override double Seconds => SegmentPlayer.Seconds(segments, LoopCount);

        public void Add(ISignalSegment segment)
        {
            segments.Add(segment);
        }

        internal override double Evaluate(double t) => SegmentPlayer.ValueAt(segments, LoopCount, t, 0.0);

        public IEnumerator<ISignalSegment> GetEnumerator() => segments.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ELNELIOOperationSignalDescription : ELNELIOSignalDescription, IOperationSignalDescription
    {
        public ISignalDescription LeftSignal { get; set; }

        public ISignalDescription RightSignal { get; set; }

        public OperationTypes Operation { get; set; }

        internal override double Seconds => Math.Max(Length(LeftSignal), Length(RightSignal));

        internal override double Evaluate(double t)
        {
            return ELNELIOSignalSegment.Combine(Operation, Value(LeftSignal, t), Value(RightSignal, t));
        }

        private static double Length(ISignalDescription signal) => (signal as ELNELIOSignalDescription)?.Seconds ?? 0.0;

        private static double Value(ISignalDescription signal, double t) => (signal as ELNELIOSignalDescription)?.ValueAt(t) ?? 0.0;
    }

    /// <summary>Signal descriptions in the order they were added.</summary>
    public class ELNELIOSignalDescriptionSet : ISignalDescriptionSet
    {
        private readonly List<ISignalDescription> descriptions = new List<ISignalDescription>();

        public string Comment { get; set; }

        public IDictionary<string, string> CustomProperties { get; set; } = new Dictionary<string, string>();

        public void Add(ISignalDescription description)
        {
            descriptions.Add(description);
        }

        public IEnumerator<ISignalDescription> GetEnumerator() => descriptions.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
