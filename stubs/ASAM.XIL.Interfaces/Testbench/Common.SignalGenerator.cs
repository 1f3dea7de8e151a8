// Stand-in for the ASAM XIL testbench interfaces (declarations only).
using System;
using System.Collections.Generic;
using ASAM.XIL.Interfaces.Testbench.Common.Signal;
using ASAM.XIL.Interfaces.Testbench.Common.SignalGenerator.Enum;

namespace ASAM.XIL.Interfaces.Testbench.Common.SignalGenerator
{
    /// <summary>Plays a signal description set on the variables it is assigned to.</summary>
    public interface ISignalGenerator : IDisposable
    {
        /// <summary>Signal names to variable names.</summary>
        IDictionary<string, string> Assignments { get; set; }

        ISignalDescriptionSet SignalDescriptionSet { get; set; }

        SignalGeneratorState State { get; }

        double ElapsedTime { get; }

        void LoadToTarget();

        void Start();

        void Pause();

        void Stop();

        void DestroyOnTarget();
    }
}

namespace ASAM.XIL.Interfaces.Testbench.Common.SignalGenerator.Enum
{
    public enum SignalGeneratorState
    {
        NONE = 0,
        STOPPED = 1,
        LOADED = 2,
        RUNNING = 3,
        PAUSED = 4,
        FINISHED = 5
    }
}
