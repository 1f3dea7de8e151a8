/*
 * Creates stimulation objects: waveform segments, operation and segment signal descriptions, empty
 * or file-loaded description sets, and STI/STZ readers and writers. Each create method either
 * returns a default instance or fills properties from its arguments through an object initializer,
 * without validating them. Only the two signal description types receive the framework passed to
 * the constructor. Readers and writers only record a file name here. The file is touched when a
 * description set's Load or Save uses them.
 */
using ASAM.XIL.Interfaces.Framework;
using ASAM.XIL.Interfaces.Framework.Common.Symbol;
using ASAM.XIL.Interfaces.Framework.Common.Watcher;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal.Enum;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal
{
    internal class NIVSFWSignalFactory : IFWSignalFactory
    {
        /// <summary>
        /// Set once in the constructor and passed unchanged to every signal description this
        /// factory creates. It is not checked for null.
        /// </summary>
        private IFramework _activeFramework;

        internal NIVSFWSignalFactory(IFramework activeFramework)
        {
            _activeFramework = activeFramework;
        }

        /// <summary>
        /// Every argument is copied into a property of the same meaning, nulls included. No file
        /// access happens here.
        /// </summary>
        public IFWDataFileSegment CreateDataFileSegmentByParameters(string fileName, string timeVectorName, string dataVectorName, string channelSource, string channelPath, string groupName, string groupSource, string groupPath, IFWConstSymbol duration, FWInterpolationTypes interpolation, IFWConstSymbol start, IFWWatcher stopTrigger)
        {
            return new NIVSFWDataFileSegment
            {
                FileName = fileName,
                TimeVectorName = timeVectorName,
                DataVectorName = dataVectorName,
                ChannelSource = channelSource,
                ChannelPath = channelPath,
                GroupName = groupName,
                GroupSource = groupSource,
                GroupPath = groupPath,
                Duration = duration,
                Interpolation = interpolation,
                Start = start,
                StopTrigger = stopTrigger
            };
        }

        /// <summary>
        /// Only records the name. Whether the file exists is checked later, when
        /// NIVSFWSignalDescriptionSet.Load receives this reader, and a missing file raises
        /// eSTI_FILE_NOT_FOUND there.
        /// </summary>
        public IFWSignalDescriptionSetSTIReader CreateSignalDescriptionSetSTIReaderByFileName(string fileName)
        {
            return new NIVSFWSignalDescriptionSetSTIReader { FileName = fileName };
        }

        /// <summary>
        /// Nothing is written here. Writing happens when a set's Save calls writer.Save(this), and
        /// any failure there is rewrapped as eSTIMULUS_SAVE_ERROR.
        /// </summary>
        public IFWSignalDescriptionSetSTIWriter CreateSignalDescriptionSetSTIWriterByFileName(string fileName)
        {
             return new NIVSFWSignalDescriptionSetSTIWriter { FileName = fileName };
        }

        /// <summary>
        /// Load recognises this reader type by its interface and reads it through the STZ path,
        /// with the same file-existence check as for STI.
        /// </summary>
        public IFWSignalDescriptionSetSTZReader CreateSignalDescriptionSetSTZReaderByFileName(string fileName)
        {
             return new NIVSFWSignalDescriptionSetSTZReader { FileName = fileName };
        }

        public IFWSignalDescriptionSetSTZWriter CreateSignalDescriptionSetSTZWriterByFileName(string fileName)
        {
             return new NIVSFWSignalDescriptionSetSTZWriter { FileName = fileName };
        }

        /// <summary>
        /// The parameterless create methods leave every property at the segment's initial value,
        /// for callers to assign afterwards.
        /// </summary>
        public IFWSineSegment CreateSineSegment()
        {
            return new NIVSFWSineSegment();
        }

        /// <summary>
        /// Duration is a constant symbol, while the waveform parameters are general symbols. All
        /// six are assigned as given.
        /// </summary>
        public IFWSineSegment CreateSineSegmentBySymbols(IFWConstSymbol duration, IFWSymbol offset, IFWSymbol amplitude, IFWSymbol period, IFWSymbol phase, IFWWatcher stopTrigger)
        {
            return new NIVSFWSineSegment
            {
                Duration = duration,
                Offset = offset,
                Amplitude = amplitude,
                Period = period,
                Phase = phase,
                StopTrigger = stopTrigger,
            };
        }

        public IFWConstSegment CreateConstSegment()
        {
             return new NIVSFWConstSegment();
        }

        /// <summary>
        /// Neither operand is checked, so null or identical segments are stored as passed.
        /// </summary>
        public IFWOperationSegment CreateOperationSegmentBySignalSegmentsAndOperationTypes(IFWSignalSegment leftSegment, IFWSignalSegment rightSegment, FWOperationTypes operation)
        {
            return new NIVSFWOperationSegment
            {
                LeftSegment = leftSegment,
                RightSegment = rightSegment,
                Operation = operation
            };
        }

        public IFWDataFileSegment CreateDataFileSegment()
        {
            return new NIVSFWDataFileSegment();
        }

        /// <summary>
        /// Returns an empty set with empty configuration dictionaries. Its names become unique only
        /// as Add and Insert enforce them.
        /// </summary>
        public IFWSignalDescriptionSet CreateSignalDescriptionSet()
        {
            return new NIVSFWSignalDescriptionSet();
        }

        public IFWExpSegment CreateExpSegment()
        {
            return new NIVSFWExpSegment();
        }

        public IFWExpSegment CreateExpSegmentBySymbols(IFWConstSymbol duration, IFWSymbol start, IFWSymbol stop, IFWWatcher stopTrigger, IFWSymbol tau)
        {
            return new NIVSFWExpSegment
            {
                Duration = duration,
                Start = start,
                Stop = stop,
                StopTrigger = stopTrigger,
                Tau = tau
            };
        }

        public IFWIdleSegment CreateIdleSegment()
        {
             return new NIVSFWIdleSegment();
        }

        public IFWIdleSegment CreateIdleSegmentByDuration(IFWConstSymbol duration, IFWWatcher stopTrigger)
        {
            return new NIVSFWIdleSegment
            {
                Duration = duration,
                StopTrigger = stopTrigger
            };
        }

        public IFWLoopSegment CreateLoopSegment()
        {
            return new NIVSFWLoopSegment();
        }

        /// <summary>
        /// The count is stored unchanged, so zero is accepted here.
        /// </summary>
        public IFWLoopSegment CreateLoopSegmentByLoopCount(ulong loopCount)
        {
            return new NIVSFWLoopSegment
            {
                LoopCount = loopCount
            };
        }

        public IFWConstSegment CreateConstSegmentBySymbols(IFWConstSymbol duration, IFWWatcher stopTrigger, IFWSymbol value)
        {
            return new NIVSFWConstSegment
            {
                Duration = duration,
                StopTrigger = stopTrigger,
                Value = value
            };
        }

        public IFWRampSlopeSegment CreateRampSlopeSegment()
        {
            return new NIVSFWRampSlopeSegment();
        }

        /// <summary>
        /// The seed is a constant symbol, like the duration, unlike the mean and sigma, which are
        /// general symbols.
        /// </summary>
        public IFWNoiseSegment CreateNoiseSegmentBySymbols(IFWConstSymbol duration, IFWSymbol mean, IFWSymbol sigma, IFWConstSymbol seed, IFWWatcher stopTrigger)
        {
            return new NIVSFWNoiseSegment
            {
                Duration = duration,
                Mean = mean,
                Sigma = sigma,
                Seed = seed,
                StopTrigger   = stopTrigger
            };
        }

        public IFWOperationSegment CreateOperationSegment()
        {
            return new NIVSFWOperationSegment();
        }

        /// <summary>
        /// Signal descriptions, unlike segments, take the active framework in their constructor.
        /// </summary>
        public IFWOperationSignalDescription CreateOperationSignalDescription()
        {
            return new NIVSFWOperationSignalDescription(_activeFramework);
        }

        /// <summary>
        /// Name uniqueness is not checked here. It is enforced only when the description is added
        /// to a description set.
        /// </summary>
        public IFWOperationSignalDescription CreateOperationSignalDescriptionBySignalDescriptionAndOperationTypes(string name, IFWSignalDescription leftsignal, IFWSignalDescription rightsignal, FWOperationTypes operation)
        {
            return new NIVSFWOperationSignalDescription(_activeFramework)
            {
                Name = name,
                LeftSignal = leftsignal,
                RightSignal = rightsignal,
                Operation = operation
            };
        }

        public IFWPulseSegment CreatePulseSegment()
        {
            return new NIVSFWPulseSegment();
        }

        public IFWPulseSegment CreatePulseSegmentBySymbols(IFWConstSymbol duration, IFWSymbol offset, IFWSymbol amplitude, IFWSymbol period, IFWSymbol dutyCycle, IFWSymbol phase, IFWWatcher stopTrigger)
        {
            return new NIVSFWPulseSegment
            {
                Duration   = duration,
                Offset       = offset,
                Amplitude    = amplitude,
                Period       = period,
                DutyCycle    = dutyCycle,
                Phase        = phase,
                StopTrigger  = stopTrigger
            };
        }

        /// <summary>
        /// Unlike most of the BySymbols methods, this one takes no stop trigger, so StopTrigger
        /// keeps the segment's initial value.
        /// </summary>
        public IFWRampSegment CreateRampSegmentBySymbols(IFWConstSymbol duration, IFWSymbol start, IFWSymbol stop)
        {
            return new NIVSFWRampSegment
            {
                Duration = duration,
                Start = start,
                Stop = stop
            };
        }

        /// <summary>
        /// Errors from Load, such as a null reader, a missing file or a transform failure,
        /// propagate to the caller, and the partly filled set is not returned.
        /// </summary>
        public IFWSignalDescriptionSet CreateSignalDescriptionSetByReader(IFWSignalDescriptionSetReader reader)
        {
            NIVSFWSignalDescriptionSet descriptionSet = new NIVSFWSignalDescriptionSet();

            descriptionSet.Load(reader);

            return descriptionSet;
        }

        /// <summary>
        /// The slope is stored as given, with an offset and no separate end value.
        /// </summary>
        public IFWRampSlopeSegment CreateRampSlopeSegmentBySymbols(IFWConstSymbol duration, IFWSymbol offset, IFWSymbol slope, IFWWatcher stopTrigger)
        {
            return new NIVSFWRampSlopeSegment
            {
                Duration = duration,
                Offset = offset,
                Slope = slope,
                StopTrigger = stopTrigger
            };
        }

        public IFWSawSegment CreateSawSegment()
        {
            return new NIVSFWSawSegment();
        }

        public IFWSawSegment CreateSawSegmentBySymbols(IFWConstSymbol duration, IFWSymbol offset, IFWSymbol amplitude, IFWSymbol period, IFWSymbol dutyCycle, IFWSymbol phase, IFWWatcher stopTrigger)
        {
            return new NIVSFWSawSegment
            {
                Duration = duration,
                Offset = offset,
                Amplitude = amplitude,
                Period = period,
                DutyCycle = dutyCycle,
                Phase = phase,
                StopTrigger = stopTrigger
            };
        }

        public IFWSegmentSignalDescription CreateSegmentSignalDescription()
        {
             return new NIVSFWSegmentSignalDescription(_activeFramework);
        }

        /// <summary>
        /// Only the name is set; the description's other contents are assigned after creation.
        /// </summary>
        public IFWSegmentSignalDescription CreateSegmentSignalDescriptionByName(string name)
        {
            return new NIVSFWSegmentSignalDescription(_activeFramework)
            {
                Name = name
            };
        }

        public IFWNoiseSegment CreateNoiseSegment()
        {
            return new NIVSFWNoiseSegment();
        }

        public IFWRampSegment CreateRampSegment()
        {
            return new NIVSFWRampSegment();
        }
    }
}
