// Stand-in for the testbench device's symbol and watcher classes: plain data objects.
using System.Collections.Generic;
using ASAM.XIL.Interfaces.Testbench.Common.Signal;
using ASAM.XIL.Interfaces.Testbench.Common.Symbol;
using ASAM.XIL.Interfaces.Testbench.Common.WatcherHandling;

namespace ASAM.XIL.Implementation.VeriStand.TestBench.Common.Symbol
{
    public class ELNELIOConstSymbol : IConstSymbol
    {
        public double Value { get; set; }
    }

    /// <summary>Names a variable (a testbench label, or a framework label in files).</summary>
    public class ELNELIOStringSymbol : IStringSymbol
    {
        public string Value { get; set; }
    }

    public class ELNELIOSignalSymbol : ISignalSymbol
    {
        public ISignalDescription Signal { get; set; }
    }
}

namespace ASAM.XIL.Implementation.VeriStand.TestBench.Common.WatcherHandling
{
    /// <summary>Fires after its duration in seconds.</summary>
    public class ELNELIODurationWatcher : IDurationWatcher
    {
        private ELNELIODurationWatcher()
        {
        }

        public ELNELIODurationWatcher(double duration)
        {
            Duration = duration;
        }

        public double Duration { get; private set; }
    }

    /// <summary>
    /// Fires when its condition holds; Variables maps the names the condition uses to testbench
    /// labels.
    /// </summary>
    public class ELNELIOConditionWatcher : IConditionWatcher
    {
        private ELNELIOConditionWatcher()
        {
        }

        public ELNELIOConditionWatcher(string condition, IDictionary<string, string> variables)
        {
            Condition = condition;
            Variables = new Dictionary<string, string>(variables ?? new Dictionary<string, string>());
        }

        public string Condition { get; private set; }

        public IDictionary<string, string> Variables { get; private set; } = new Dictionary<string, string>();

        public double TimeOut { get; set; }
    }
}
