// Stand-in for the ASAM XIL framework interfaces (declarations only).

namespace ASAM.XIL.Interfaces.Framework.Common.Watcher
{
    public interface IFWWatcher
    {
    }

    public interface IFWConditionWatcher : IFWWatcher
    {
        string Condition { get; set; }

        double TimeOut { get; set; }
    }

    public interface IFWDurationWatcher : IFWWatcher
    {
        double Duration { get; set; }
    }

    public interface IFWWatcherFactory
    {
        IFWConditionWatcher CreateConditionWatcher(string condition);

        IFWDurationWatcher CreateDurationWatcher(double duration);
    }
}
