// Stand-in for the ASAM XIL testbench interfaces (declarations only).
using System.Collections.Generic;

namespace ASAM.XIL.Interfaces.Testbench.Common.WatcherHandling
{
    public interface IWatcher
    {
    }

    /// <summary>Fires when its condition over testbench variables holds.</summary>
    public interface IConditionWatcher : IWatcher
    {
        string Condition { get; }

        double TimeOut { get; }
    }

    /// <summary>Fires after a duration in seconds.</summary>
    public interface IDurationWatcher : IWatcher
    {
        double Duration { get; }
    }

    public interface IWatcherFactory
    {
        /// <summary>The dictionary maps the names used in the condition to testbench labels.</summary>
        IConditionWatcher CreateConditionWatcher(string condition, IDictionary<string, string> variables);

        IDurationWatcher CreateDurationWatcher(double duration);
    }
}
