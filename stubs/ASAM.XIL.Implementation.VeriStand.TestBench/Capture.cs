// Stand-in for the testbench device's capturing: captures sampling a port's variables on a clock, gated by their start and stop
// triggers (Retriggering unused), their results, writers and the watcher factory.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using ASAM.XIL.Implementation.VeriStand.TestBench.Common.ValueContainer;
using ASAM.XIL.Implementation.VeriStand.TestBench.Common.WatcherHandling;
using ASAM.XIL.Implementation.VeriStand.TestBench.Ports;
using ASAM.XIL.Interfaces.Testbench.Common.CaptureResult;
using ASAM.XIL.Interfaces.Testbench.Common.Capturing;
using ASAM.XIL.Interfaces.Testbench.Common.ValueContainer;
using ASAM.XIL.Interfaces.Testbench.Common.WatcherHandling;

namespace ASAM.XIL.Implementation.VeriStand.TestBench.Common.Capturing
{
    /// <summary>Keeps capture results in memory (the only kind of writer the stand-in has).</summary>
    public class CaptureResultMemoryWriter : ICaptureResultWriter
    {
    }

    public class CapturingFactory : ICapturingFactory
    {
        public const string MemoryWriterName = "MemoryWriter";
        public const string ReadOnceMemoryWriterName = "NationalInstruments.VeriStand.ReadOnceMemoryWriter";

        public ICaptureResultWriter CreateCaptureResultWriterByName(string name)
        {
            if (name != MemoryWriterName && name != ReadOnceMemoryWriterName)
            {
                throw Errors.Create(Errors.InvalidArgument, "Unknown capture result writer.", $"There is no writer named '{name}'.");
            }
            return new CaptureResultMemoryWriter();
        }

        public ICaptureResultWriter CreateCaptureResultMemoryWriter()
        {
            return new CaptureResultMemoryWriter();
        }
    }

    public class WatcherFactory : IWatcherFactory
    {
        public IConditionWatcher CreateConditionWatcher(string condition, IDictionary<string, string> variables)
        {
            return new ELNELIOConditionWatcher(condition, variables);
        }

        public IDurationWatcher CreateDurationWatcher(double duration)
        {
            return new ELNELIODurationWatcher(duration);
        }
    }

    /// <summary>Signal groups by name; a capture's result has one, named after its task.</summary>
    public class CaptureResult : ICaptureResult
    {
        private readonly Dictionary<string, ISignalGroupValue> groups = new Dictionary<string, ISignalGroupValue>();

        public IList<string> SignalGroupNames { get; } = new List<string>();

        public void Add(string name, ISignalGroupValue group)
        {
            groups.Add(name, group);
            SignalGroupNames.Add(name);
        }

        public ISignalGroupValue GetSignalGroupValue(string signalGroupName)
        {
            if (signalGroupName == null || !groups.TryGetValue(signalGroupName, out ISignalGroupValue group))
            {
                throw Errors.Create(Errors.InvalidArgument, "Unknown signal group.", $"The result holds no signal group '{signalGroupName}'.");
            }
            return group;
        }
    }

    /// <summary>
    /// Samples the current values of its variables on its port: once at Start, every
    /// <see cref="ClockMilliseconds"/> ms and once at Stop; time is in seconds from Start, each
    /// value vector carries its channel's unit. Of these samples every Downsampling-th is kept. A
    /// condition start trigger is evaluated on each sample (with NCalc, over the port's current
    /// values of the labels its Variables name): no sample is kept before it holds plus the start
    /// delay. A stop trigger ends sampling after its duration, or once its condition (evaluated from
    /// the start trigger on) holds, plus the stop delay. A condition that cannot be evaluated ends
    /// sampling. Retriggering is kept but unused: the capture triggers once.
    /// </summary>
    public class Capture : ICapture
    {
        public const int ClockMilliseconds = 10;

        private enum CaptureState
        {
            Configuration,
            Running,
            Finished
        }

        private readonly object sync = new object();
        private readonly TestbenchPort port;
        private readonly List<double> times = new List<double>();
        private readonly ManualResetEventSlim finished = new ManualResetEventSlim(false);
        private CaptureState state = CaptureState.Configuration;
        private List<IBaseValue>[] columns = new List<IBaseValue>[0];
        private IBaseValue[] kinds = new IBaseValue[0];
        private string[] units = new string[0];
        private IList<string> variables = new List<string>();
        private ELNELIOConditionWatcher startTrigger;
        private double startDelay;
        private double? startAt;
        private double stopAt;
        private ulong downsampling = 1;
        private long retriggering;
        private ulong sampleCount;
        private int fetched;
        private Stopwatch clock;
        private Thread sampler;

        internal Capture(TestbenchPort port, string taskName)
        {
            this.port = port;
            TaskName = taskName;
        }

        public string TaskName { get; }

        public IWatcher StopTrigger { get; private set; }

        public double StopDelay { get; private set; }

        public ulong Downsampling
        {
            get => downsampling;
            set
            {
                if (value == 0)
                {
                    throw Errors.Create(Errors.InvalidArgument, "Invalid downsampling.", "Downsampling must be at least 1.");
                }
                Configure(() => downsampling = value);
            }
        }

        public long Retriggering
        {
            get => retriggering;
            set => Configure(() => retriggering = value);
        }

        public IList<string> Variables
        {
            get => variables;
            set => Configure(() => variables = new List<string>(value ?? new List<string>()));
        }

        public void SetStartTriggerCondition(IWatcher watcher, double delay)
        {
            Configure(() =>
            {
                startTrigger = watcher as ELNELIOConditionWatcher;
                startDelay = delay;
            });
        }

        public void SetStopTriggerCondition(IWatcher watcher, double delay)
        {
            Configure(() =>
            {
                StopTrigger = watcher;
                StopDelay = delay;
            });
        }

        /// <summary>Starts sampling; the variables must be scalar variables of the port.</summary>
        public void Start(ICaptureResultWriter writer)
        {
            lock (sync)
            {
                if (state == CaptureState.Running)
                {
                    throw Errors.IllegalState("Starting a capture", state);
                }
                // Each variable's samples keep the kind of value it holds now.
                kinds = variables.Select(port.ReadValue).ToArray();
                units = variables.Select(port.UnitOf).ToArray();
                for (int i = 0; i < kinds.Length; i++)
                {
                    if (!Values.IsScalar(kinds[i]))
                    {
                        throw Errors.Create(Errors.InvalidArgument, "Invalid capture variable.", $"'{variables[i]}' is no scalar variable.");
                    }
                }
                times.Clear();
                columns = variables.Select(_ => new List<IBaseValue>()).ToArray();
                sampleCount = 0;
                fetched = 0;
                startAt = startTrigger == null ? 0.0 : (double?)null;
                stopAt = double.PositiveInfinity;
                finished.Reset();
                clock = Stopwatch.StartNew();
                state = CaptureState.Running;
                Sample();
                // Its own clock thread: timer callbacks on the thread pool can starve while callers block.
                sampler = new Thread(SampleOnClock) { IsBackground = true };
                sampler.Start();
            }
            port.Register(this, true);
        }

        /// <summary>Takes a last sample and ends sampling; the samples stay to be fetched.</summary>
        public void Stop()
        {
            lock (sync)
            {
                if (state == CaptureState.Running)
                {
                    Sample();
                    Finish();
                }
            }
            port.Register(this, false);
        }

        /// <summary>Returns the samples not yet returned; with whenFinished, waits until sampling has ended.</summary>
        public ICaptureResult Fetch(bool whenFinished)
        {
            if (whenFinished)
            {
                finished.Wait();
            }
            lock (sync)
            {
                int count = times.Count - fetched;
                var xVector = new FloatVectorValue(times.Skip(fetched).Take(count));
                var yVectors = columns.Select((column, i) => WithUnit(Values.ToVector(kinds[i], column.Skip(fetched).Take(count).ToList()), units[i])).ToList();
                fetched += count;
                var result = new CaptureResult();
                result.Add(TaskName ?? string.Empty, new SignalGroupValue(xVector, variables.ToList(), yVectors));
                return result;
            }
        }

        private static IVectorValue WithUnit(IVectorValue vector, string unit)
        {
            ((ValueAttributes)vector.Attributes).Unit = unit ?? string.Empty;
            return vector;
        }

        /// <summary>Takes a sample now if the capture is running.</summary>
        private void SampleNow()
        {
            lock (sync)
            {
                if (state == CaptureState.Running)
                {
                    Sample();
                }
            }
        }

        /// <summary>Samples every ClockMilliseconds ms until sampling ends or a newer run takes over.</summary>
        private void SampleOnClock()
        {
            while (!finished.Wait(ClockMilliseconds) && sampler == Thread.CurrentThread)
            {
                SampleNow();
            }
        }

        private void Sample()
        {
            double time = clock.Elapsed.TotalSeconds;
            if (StopTrigger is IDurationWatcher duration && time > duration.Duration + StopDelay || time > stopAt)
            {
                Finish();
                return;
            }
            IBaseValue[] values;
            try
            {
                if (startAt == null && Holds(startTrigger))
                {
                    startAt = time + startDelay;
                }
                if (startAt != null && double.IsPositiveInfinity(stopAt) && StopTrigger is ELNELIOConditionWatcher stop && Holds(stop))
                {
                    stopAt = time + StopDelay;
                }
                values = variables.Select(port.ReadValue).ToArray();
            }
            catch (Exception)
            {
                // The port went away (disconnected or disposed) or a condition cannot be evaluated: sampling ends.
                Finish();
                return;
            }
            if (!(time >= startAt) || sampleCount++ % downsampling != 0)
            {
                return;
            }
            times.Add(time);
            for (int i = 0; i < values.Length; i++)
            {
                columns[i].Add(values[i]);
            }
        }

        /// <summary>Whether the condition holds over the port's current values of the labels it names.</summary>
        private bool Holds(ELNELIOConditionWatcher watcher)
        {
            var expression = new NCalc.Expression(watcher.Condition);
            foreach (var variable in watcher.Variables)
            {
                expression.Parameters[variable.Key] = Values.ToDouble(port.ReadValue(variable.Value));
            }
            return Convert.ToBoolean(expression.Evaluate());
        }

        private void Finish()
        {
            state = CaptureState.Finished;
            finished.Set();
        }

        private void Configure(Action change)
        {
            lock (sync)
            {
                if (state == CaptureState.Running)
                {
                    throw Errors.IllegalState("Changing a capture's configuration", state);
                }
                change();
            }
        }
    }
}
