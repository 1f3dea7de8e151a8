// Stand-in for the testbench device's signal generator: a state machine over a description set and its assignments that plays
// each assigned description's value onto its variable while running.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using ASAM.XIL.Implementation.VeriStand.Testbench.Common.Signal;
using ASAM.XIL.Implementation.VeriStand.TestBench.Common.ValueContainer;
using ASAM.XIL.Interfaces.Testbench.Common.Signal;
using ASAM.XIL.Interfaces.Testbench.Common.SignalGenerator;
using ASAM.XIL.Interfaces.Testbench.Common.SignalGenerator.Enum;

namespace ASAM.XIL.Implementation.VeriStand.TestBench.Common.SignalGenerator
{
    /// <summary>
    /// STOPPED → (LoadToTarget) LOADED → (Start) RUNNING ⇄ (Pause/Start) PAUSED → (Stop) STOPPED;
    /// DestroyOnTarget returns to STOPPED from any state. Other transitions throw the testbench
    /// exception with the illegal-state code. ElapsedTime counts the seconds spent running since
    /// the last load. A generator without a binding (a container for files) cannot be loaded.
    /// While RUNNING, every <see cref="ClockMilliseconds"/> ms each assigned variable on the bound
    /// port takes its description's value at ElapsedTime, written as a float value as deployed (no
    /// unit conversion). Values hold while PAUSED and the last value stays after Stop; a variable
    /// whose description cannot be sampled here keeps its value.
    /// </summary>
    public class ELNELIOSignalGenerator : ISignalGenerator
    {
        public const int ClockMilliseconds = 10;

        private readonly object sync = new object();
        private Thread player;
        private readonly Stopwatch running = new Stopwatch();
        private IDictionary<string, string> assignments = new Dictionary<string, string>();
        private ISignalDescriptionSet signalDescriptionSet;

        public ELNELIOSignalGenerator(GatewayBindingManager bindingManager)
        {
            BindingManager = bindingManager;
        }

        public GatewayBindingManager BindingManager { get; private set; }

        public SignalGeneratorState State { get; private set; } = SignalGeneratorState.STOPPED;

        public double ElapsedTime
        {
            get
            {
                lock (sync)
                {
                    return running.Elapsed.TotalSeconds;
                }
            }
        }

        /// <summary>Signal name → variable; settable while stopped.</summary>
        public IDictionary<string, string> Assignments
        {
            get => assignments;
            set
            {
                lock (sync)
                {
                    Expect("Setting the assignments", SignalGeneratorState.STOPPED);
                    assignments = value == null ? new Dictionary<string, string>() : new Dictionary<string, string>(value);
                }
            }
        }

        public ISignalDescriptionSet SignalDescriptionSet
        {
            get => signalDescriptionSet;
            set
            {
                lock (sync)
                {
                    Expect("Setting the signal description set", SignalGeneratorState.STOPPED);
                    signalDescriptionSet = value;
                }
            }
        }

        /// <summary>Checks every assigned description is in the set and every variable is on the port.</summary>
        public void LoadToTarget()
        {
            lock (sync)
            {
                Expect("Loading", SignalGeneratorState.STOPPED);
                if (BindingManager?.Port == null)
                {
                    throw Errors.Create(Errors.InvalidArgument, "Load failed.", "The signal generator is bound to no port.");
                }
                var names = new HashSet<string>((signalDescriptionSet ?? Enumerable.Empty<ISignalDescription>()).Where(d => d != null).Select(d => d.Name));
                foreach (var assignment in assignments)
                {
                    if (!names.Contains(assignment.Key))
                    {
                        throw Errors.Create(Errors.InvalidArgument, "Load failed.", $"Signal '{assignment.Key}' is not in the signal description set.");
                    }
                    if (!BindingManager.Port.HasVariable(assignment.Value))
                    {
                        throw Errors.UnknownVariable(BindingManager.Port.Name, assignment.Value);
                    }
                }
                running.Reset();
                State = SignalGeneratorState.LOADED;
            }
        }

        public void Start() => Step("Starting", SignalGeneratorState.RUNNING, SignalGeneratorState.LOADED, SignalGeneratorState.PAUSED);

        public void Pause() => Step("Pausing", SignalGeneratorState.PAUSED, SignalGeneratorState.RUNNING);

        public void Stop() => Step("Stopping", SignalGeneratorState.STOPPED, SignalGeneratorState.RUNNING, SignalGeneratorState.PAUSED);

        public void DestroyOnTarget() => Step(null, SignalGeneratorState.STOPPED);

        public void Dispose()
        {
            DestroyOnTarget();
            BindingManager = null;
        }

        /// <summary>Moves to <paramref name="to"/> from one of the states <paramref name="from"/> (from any when none are given).</summary>
        private void Step(string what, SignalGeneratorState to, params SignalGeneratorState[] from)
        {
            lock (sync)
            {
                if (from.Length > 0)
                {
                    Expect(what, from);
                }
                if (to == SignalGeneratorState.RUNNING)
                {
                    running.Start();
                    Play();
                    if (player == null)
                    {
                        // Its own clock thread, as the capture has; it ends when the generator stops.
                        player = new Thread(PlayOnClock) { IsBackground = true };
                        player.Start();
                    }
                }
                else
                {
                    running.Stop();
                }
                State = to;
            }
        }

        /// <summary>Plays every ClockMilliseconds ms until the generator stops.</summary>
        private void PlayOnClock()
        {
            while (true)
            {
                Thread.Sleep(ClockMilliseconds);
                lock (sync)
                {
                    if (State == SignalGeneratorState.STOPPED)
                    {
                        player = null;
                        return;
                    }
                    if (State == SignalGeneratorState.RUNNING)
                    {
                        Play();
                    }
                }
            }
        }

        /// <summary>Writes each assigned description's value at the elapsed time to its variable.</summary>
        private void Play()
        {
            double time = running.Elapsed.TotalSeconds;
            foreach (var assignment in assignments)
            {
                var description = signalDescriptionSet?.FirstOrDefault(d => d?.Name == assignment.Key) as ELNELIOSignalDescription;
                try
                {
                    BindingManager.Port.WriteValue(assignment.Value, new FloatValue(description.ValueAt(time)));
                }
                catch (Exception)
                {
                    // It cannot be sampled here, or the port went away: the variable keeps its value.
                }
            }
        }

        private void Expect(string what, params SignalGeneratorState[] allowed)
        {
            if (!allowed.Contains(State))
            {
                throw Errors.IllegalState(what, State);
            }
        }
    }
}
