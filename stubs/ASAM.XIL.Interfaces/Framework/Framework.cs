// Stand-in for the ASAM XIL framework interfaces (declarations only).
using System.Collections.Generic;
using ASAM.XIL.Interfaces.Framework.Common.Symbol;
using ASAM.XIL.Interfaces.Framework.Common.Watcher;
using ASAM.XIL.Interfaces.Framework.Configuration;
using ASAM.XIL.Interfaces.Framework.MappingInfoAPI;
using ASAM.XIL.Interfaces.Framework.Measuring;
using ASAM.XIL.Interfaces.Framework.Stimulation;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;
using ASAM.XIL.Interfaces.Framework.Variables;
using ASAM.XIL.Interfaces.Framework.Variables.Quantities;
using ASAM.XIL.Interfaces.Testbench;

namespace ASAM.XIL.Interfaces.Framework
{
    public interface IFramework
    {
        IAcquisition Acquisition { get; }

        string BuildNumber { get; }

        IFrameworkConfig Configuration { get; }

        ulong MajorNumber { get; }

        ulong MinorNumber { get; }

        ulong RevisionNumber { get; }

        IFrameworkMapping Mapping { get; }

        IList<IPort> Ports { get; }

        string ProductVersion { get; }

        string VendorName { get; }

        IQuantityFactory QuantityFactory { get; }

        IFWSignalFactory SignalFactory { get; }

        IStimulation Stimulation { get; }

        IFWSymbolFactory SymbolFactory { get; }

        IFWWatcherFactory WatcherFactory { get; }

        IFrameworkVariable CreateVariable(string abstractidentifier);

        IPort GetPort(string name);

        void Init(IFrameworkConfig config);

        IFrameworkConfig LoadConfiguration(string filename);

        void Shutdown(bool force);
    }
}
