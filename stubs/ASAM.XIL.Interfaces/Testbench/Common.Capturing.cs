// Stand-in for the ASAM XIL testbench interfaces (declarations only).
using System.Collections.Generic;
using ASAM.XIL.Interfaces.Testbench.Common.CaptureResult;
using ASAM.XIL.Interfaces.Testbench.Common.WatcherHandling;

namespace ASAM.XIL.Interfaces.Testbench.Common.Capturing
{
    /// <summary>Where a capture stores what it samples.</summary>
    public interface ICaptureResultWriter
    {
    }

    public interface ICapturingFactory
    {
        ICaptureResultWriter CreateCaptureResultWriterByName(string name);

        ICaptureResultWriter CreateCaptureResultMemoryWriter();
    }

    /// <summary>Samples variables of a port on a task.</summary>
    public interface ICapture
    {
        ulong Downsampling { get; set; }

        long Retriggering { get; set; }

        IList<string> Variables { get; set; }

        void SetStartTriggerCondition(IWatcher watcher, double delay);

        void SetStopTriggerCondition(IWatcher watcher, double delay);

        void Start(ICaptureResultWriter writer);

        void Stop();

        /// <summary>Returns the samples not yet fetched.</summary>
        ICaptureResult Fetch(bool whenFinished);
    }
}

namespace ASAM.XIL.Interfaces.Testbench.Common.CaptureResult
{
    using ASAM.XIL.Interfaces.Testbench.Common.ValueContainer;

    public interface ICaptureResult
    {
        IList<string> SignalGroupNames { get; }

        ISignalGroupValue GetSignalGroupValue(string signalGroupName);
    }
}
