// Stand-in for the ASAM XIL framework interfaces (declarations only).
using System.Collections.Generic;
using ASAM.XIL.Interfaces.Framework.Common.DocumentHandling;
using ASAM.XIL.Interfaces.Framework.Common.Watcher;
using ASAM.XIL.Interfaces.Framework.Measuring.Enum;
using ASAM.XIL.Interfaces.Framework.Variables;
using ASAM.XIL.Interfaces.Framework.Variables.Quantities.ComplexQuantityData;

namespace ASAM.XIL.Interfaces.Framework.Measuring
{
    public interface IAcquisition
    {
        IAcquisitionRecorder AcquisitionRecorder { get; }

        double AcquisitionStartTime { get; }

        IList<IAcquisitionConfiguration> Configurations { get; set; }

        IList<IRecorder> Recorders { get; }

        ulong Resynchronization { get; set; }

        AcquisitionState State { get; }

        IRecorder AddNewRecorder();

        void ClearConfiguration();

        IAcquisitionConfiguration CreateAcquisitionConfiguration();

        IRecorderResultReader CreateRecorderResultReader();

        IRecorderResultWriter CreateRecorderResultWriter();

        void RemoveRecorder(IRecorder recorder);

        void Start();

        void StartAllRecorders();

        void Stop();

        void StopAllRecorders();
    }

    public interface IAcquisitionConfiguration
    {
        ulong Downsampling { get; set; }

        bool EnforceNonRealtimeTriggerException { get; set; }

        bool EnforceResynchronization { get; set; }

        string Name { get; set; }

        long Retriggering { get; set; }

        double StartDelay { get; set; }

        IFWWatcher StartWatcher { get; set; }

        double StopDelay { get; set; }

        IFWWatcher StopWatcher { get; set; }

        string TaskName { get; set; }

        IList<IScalarVariable> Variables { get; set; }
    }

    public interface IAcquisitionRecorder
    {
        IAcquisitionRecorderConfiguration Configuration { get; }

        IRecorderResult RecorderResult { get; }

        IRecorderResultWriter RecorderResultWriter { get; set; }
    }

    public interface IAcquisitionRecorderConfiguration
    {
        long Downsampling { get; set; }

        IList<IScalarVariable> Variables { get; set; }
    }

    public interface IRecorder
    {
    }

    public interface IRecorderResult
    {
        double AcquisitionStartTime { get; }

        IList<IScalarVariable> Variables { get; }

        ICurveData GetSignalByAbstractIdentifier(string acquisitionConfigurationName, string abstractIdentifier);

        IScalarVariable GetVariableByAbstractIdentifier(string acquisitionConfigurationName, string abstractIdentifier);

        IList<IScalarVariable> GetVariablesByAcquisitionConfigurationName(string acquisitionConfigurationName);

        void Save(IRecorderResultWriter writer);
    }

    public interface IRecorderResultReader : IFrameworkDocumentManager
    {
        IRecorderResult Load();
    }

    public interface IRecorderResultWriter : IFrameworkDocumentManager
    {
        bool Overwrite { get; set; }

        new string Version { get; set; }
    }
}
