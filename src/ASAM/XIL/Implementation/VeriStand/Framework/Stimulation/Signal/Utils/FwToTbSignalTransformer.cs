/*
 * Converts framework-side stimulation data (players, signal description sets, segments, watchers
 * and symbols) into newly built testbench-side objects. Each public entry point hands off to
 * FwToTbSignalDescriptionCore, which dispatches on the description's type to the operation or
 * segment converter. Those converters then convert segments, watchers and symbols, and a signal
 * symbol recurses back into the core. A dictionary reset under a lock at each public description
 * conversion maps framework descriptions already converted to their testbench objects, so a
 * description reached twice in one call yields one shared object. The transformation type given at
 * construction decides whether variables appear as abstract identifiers or as testbench labels
 * resolved through the framework.
 */
using ASAM.XIL.Implementation.VeriStand.Framework.Error;
using ASAM.XIL.Implementation.VeriStand.Framework.Properties;
using ASAM.XIL.Implementation.VeriStand.Framework.Variables;
using ASAM.XIL.Implementation.VeriStand.Testbench.Common.Signal;
using ASAM.XIL.Implementation.VeriStand.TestBench.Common.SignalGenerator;
using ASAM.XIL.Implementation.VeriStand.TestBench.Common.Symbol;
using ASAM.XIL.Implementation.VeriStand.TestBench.Common.WatcherHandling;
using ASAM.XIL.Interfaces.Framework;
using ASAM.XIL.Interfaces.Framework.Common.Symbol;
using ASAM.XIL.Interfaces.Framework.Common.Watcher;
using ASAM.XIL.Interfaces.Framework.Stimulation;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal.Enum;
using ASAM.XIL.Interfaces.Framework.Variables;
using ASAM.XIL.Interfaces.Testbench.Common.Signal;
using ASAM.XIL.Interfaces.Testbench.Common.Signal.Enum;
using ASAM.XIL.Interfaces.Testbench.Common.SignalGenerator;
using ASAM.XIL.Interfaces.Testbench.Common.Symbol;
using ASAM.XIL.Interfaces.Testbench.Common.WatcherHandling;
using NationalInstruments.VeriStand.RealTimeSequenceDefinitionApiUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using ELNELIO = ASAM.XIL.Implementation.VeriStand;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal.Utils
{
    /// <summary>
    /// Holds the mode and framework for its whole lifetime. The lock serializes the public
    /// description conversions that share the cache field.
    /// </summary>
    class FwToTbSignalTransformer
    {
        #region Public definitions

        /// <summary>
        /// Selects how references to framework variables are written into the testbench objects.
        /// </summary>
        public enum TransformationType
        {
            /// <summary>
            /// Variables stay as abstract identifiers, and condition variables map to their own
            /// names; the framework is not consulted.
            /// </summary>
            eForSaveToFile,
            /// <summary>
            /// Variables are resolved to testbench labels, and condition watchers are rejected
            /// unless every variable they read maps to a scalar testbench variable.
            /// </summary>
            eForDeploy
        }

        #endregion

        #region private fields

        /// <summary>
        /// Guards transformedSignalDescriptions, which every public description conversion replaces
        /// and then fills.
        /// </summary>
        readonly object transformLock = new object();
        /// <summary>
        /// Per-call memo from framework description to its testbench counterpart. Only operation
        /// and segment descriptions are recorded, not segments, symbols or watchers. The private
        /// converters read it without a null check, so they must run inside a public entry that has
        /// just assigned it.
        /// </summary>
        private Dictionary<IFWSignalDescription, ISignalDescription> transformedSignalDescriptions;

        private TransformationType transformationType;
        private IFramework framework;
        #endregion

        #region constructor

        /// <summary>
        /// Stores both values without validation; the framework is used only by the deploy-mode
        /// label and mapping lookups.
        /// </summary>
        public FwToTbSignalTransformer(TransformationType transformationType, IFramework framework)
        {
            this.framework = framework;

            this.transformationType = transformationType;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Creates a generator, fills it from the player and returns it, so the caller owns it only
        /// when the conversion succeeds.
        /// </summary>
        public ISignalGenerator PlayerToSignalGenerator(IPlayer player)
        {
            ISignalGenerator signalGenerator = new ELNELIOSignalGenerator(null);

            try
            {
                PlayerToSignalGenerator(player, signalGenerator);
            }
            catch
            {
                // Releases the half-filled generator so a failed conversion does not leave an
                // undisposed object behind.
                signalGenerator.Dispose();

                // A bare rethrow keeps the original exception and its stack trace for the caller.
                throw;
            }

            return signalGenerator;
        }

        /// <summary>
        /// Uses the player's own assignments; the overload below accepts a different assignment
        /// map.
        /// </summary>
        public void PlayerToSignalGenerator(IPlayer player, ISignalGenerator signalGenerator)
        {
            PlayerToSignalGenerator(player, signalGenerator, player.Assignments);
        }

        /// <summary>
        /// Builds a map from signal description name to variable reference, then converts the
        /// player's description set and stores both on the generator. Two assignments whose signal
        /// descriptions share a name make ToDictionary throw ArgumentException. Example: VarA
        /// assigned to a description named "S1" becomes the pair "S1" -&gt; VarA's testbench label
        /// in deploy mode, or "S1" -&gt; VarA's abstract identifier when saving to file.
        /// </summary>
        public void PlayerToSignalGenerator(IPlayer player, ISignalGenerator signalGenerator, IDictionary<IScalarVariable, IFWSignalDescription> assignments)
        {
                
            IDictionary<string, string> assignmentsToDriveOver = assignments.ToDictionary(item => item.Value.Name,
                    item => transformationType == TransformationType.eForSaveToFile ? item.Key.AbstractIdentifier : item.Key.GetTestbenchLabel(framework));

            // Both values are computed before either property is set, so an exception here leaves
            // the generator's assignments and description set unchanged. A null player set gives a
            // null testbench set.
            ISignalDescriptionSet signalDescriptionSet = FwToTbSignalDescriptionSet(player.SignalDescriptionSet);

            signalGenerator.Assignments = assignmentsToDriveOver;
            signalGenerator.SignalDescriptionSet = signalDescriptionSet;
        }

        /// <summary>
        /// Returns null for null input; otherwise builds a new set with the same comment and an
        /// empty custom property dictionary.
        /// </summary>
        public ISignalDescriptionSet FwToTbSignalDescriptionSet(IFWSignalDescriptionSet fwSignalDescriptionSet)
        {
            if (fwSignalDescriptionSet == null)
            {
                return null;
            }
            ELNELIOSignalDescriptionSet signalDescriptionSet = new ELNELIOSignalDescriptionSet
            {
                Comment = fwSignalDescriptionSet.Comment,
                CustomProperties = new Dictionary<string, string>()
            };

            // The lock covers the cache reset and the whole loop, so a description reachable from
            // several members of the set is converted once and shared.
            lock (transformLock)
            {
                // A fresh dictionary per call keeps objects from one conversion out of the next.
                transformedSignalDescriptions =
                new Dictionary<IFWSignalDescription, ISignalDescription>();

                foreach (IFWSignalDescription fwSignalDescription in fwSignalDescriptionSet)
                {
                    // A null member converts to null and is passed to Add as is; members are added
                    // in enumeration order.
                    ISignalDescription signalDescription = FwToTbSignalDescriptionCore(fwSignalDescription);
                    signalDescriptionSet.Add(signalDescription);
                }
            }

            return signalDescriptionSet;
        }


        /// <summary>
        /// Converts one description with the same sharing rules, but the cache lives only for this
        /// call.
        /// </summary>
        public ISignalDescription FwToTbSignalDescription(IFWSignalDescription fwSignalDescription)
        {
            lock (transformLock)
            {
                transformedSignalDescriptions =
                    new Dictionary<IFWSignalDescription, ISignalDescription>();

                return FwToTbSignalDescriptionCore(fwSignalDescription);
            }
        }



        #endregion

        #region private methods

        /// <summary>
        /// Operation descriptions are tested first, so an object implementing both interfaces is
        /// treated as an operation. Any other non-null type throws UnexpectedErrorException.
        /// </summary>
        private ISignalDescription FwToTbSignalDescriptionCore(IFWSignalDescription fwSignalDescription)
        {
            // First the abstract types
            if (fwSignalDescription == null)
            {
                return null;
            }

            if (fwSignalDescription is IFWOperationSignalDescription fwOperationSignalDescription)
            {
                return FwToTbOperationSignalDescription(fwOperationSignalDescription);
            }

            if (fwSignalDescription is IFWSegmentSignalDescription fwSegmentSignalDescription)
            {
                return FwToTbSegmentSignalDescription(fwSegmentSignalDescription);
            }

            throw new NationalInstruments.VeriStand.UnexpectedErrorException();
        }


        /// <summary>
        /// Converts an operation description, reusing an earlier result from the same call when
        /// there is one.
        /// </summary>
        private IOperationSignalDescription FwToTbOperationSignalDescription(IFWOperationSignalDescription fwOperationSignalDescription)
        {
            if (fwOperationSignalDescription == null)
            {
                return null;
            }

            // A hit can also be an object still under construction, when the description is
            // reached again through its own operands.
            if (transformedSignalDescriptions.TryGetValue(fwOperationSignalDescription,
                    out ISignalDescription signalDescription))
            {
                return signalDescription as IOperationSignalDescription;
            }


            // Create the testbench signal description
            signalDescription = new ELNELIOOperationSignalDescription();

            // Registering before converting the operands means recursion back into this
            // description returns this object instead of recursing without end.
            transformedSignalDescriptions.Add(fwOperationSignalDescription, signalDescription);

            // Left and right signal
            ISignalDescription leftSignal = FwToTbSignalDescriptionCore(fwOperationSignalDescription.LeftSignal);
            // Left is converted before right; a null operand stays null.
            ISignalDescription rightSignal = FwToTbSignalDescriptionCore(fwOperationSignalDescription.RightSignal);

            OperationTypes operation;

            // Any other framework operation throws rather than being mapped to a default.
            switch (fwOperationSignalDescription.Operation)
            {
                case FWOperationTypes.eADD:
                    operation = OperationTypes.eADD;
                    break;
                case FWOperationTypes.eSUB:
                    operation = OperationTypes.eSUB;
                    break;
                case FWOperationTypes.Multiply:
                    operation = OperationTypes.Multiply;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Set the values
            IOperationSignalDescription operationSignalDescription = (IOperationSignalDescription)signalDescription;
            operationSignalDescription.LeftSignal = leftSignal;
            operationSignalDescription.RightSignal = rightSignal;
            operationSignalDescription.Operation = operation;

            operationSignalDescription.Name = fwOperationSignalDescription.Name;
            operationSignalDescription.Comment = fwOperationSignalDescription.Comment;

            return operationSignalDescription;
        }

        /// <summary>
        /// Converts a segment description, reusing an earlier result from the same call when there
        /// is one.
        /// </summary>
        private ISegmentSignalDescription FwToTbSegmentSignalDescription(
            IFWSegmentSignalDescription fwSegmentSignalDescription)
        {
            if (fwSegmentSignalDescription == null)
            {
                return null;
            }

            // already transformed?
            if (transformedSignalDescriptions.TryGetValue(fwSegmentSignalDescription,
                    out ISignalDescription signalDescription))
            {
                return signalDescription as ISegmentSignalDescription;
            }

            // create the testbench signal description
            signalDescription = new ELNELIOSegmentSignalDescription();

            // Registered before its segments are converted, because a segment symbol can refer
            // back to this description.
            transformedSignalDescriptions.Add(fwSegmentSignalDescription, signalDescription);

            // Common part
            ISegmentSignalDescription segmentSignalDescription = ((ISegmentSignalDescription)signalDescription);

            segmentSignalDescription.Name = fwSegmentSignalDescription.Name;
            segmentSignalDescription.Comment = fwSegmentSignalDescription.Comment;
            // LoopCount is copied unchanged, with no range check.
            segmentSignalDescription.LoopCount = fwSegmentSignalDescription.LoopCount;

            // Signal segments
            foreach (IFWSignalSegment fwSignalSegment in fwSegmentSignalDescription)
            {
                // Segments are converted one by one and appended in their original order.
                ISignalSegment signalSegment = FwToTbSignalSegment(fwSignalSegment);

                segmentSignalDescription.Add(signalSegment);
            }
            
            return segmentSignalDescription;
        }

        /// <summary>
        /// Dispatches on the Type property and casts to the matching interface; a segment whose
        /// Type disagrees with its interface fails with InvalidCastException. Unlisted types are
        /// accepted only if they implement the data file interface.
        /// </summary>
        private ISignalSegment FwToTbSignalSegment(IFWSignalSegment fwSignalSegment)
        {
            if (fwSignalSegment == null)
            {
                return null;
            }

            switch (fwSignalSegment.Type)
            {
                case FWSegmentTypes.eOperation:
                    return FwToTbOperationSegment((IFWOperationSegment)fwSignalSegment);

                case FWSegmentTypes.eSine:
                    return FwToTbSineSegment((IFWSineSegment)fwSignalSegment);

                case FWSegmentTypes.eExp:
                    return FwToTbExpSegment((IFWExpSegment)fwSignalSegment);

                case FWSegmentTypes.eNoise:
                    return FwToTbNoiseSegment((IFWNoiseSegment)fwSignalSegment);

                case FWSegmentTypes.eRamp:
                    return FwToTbRampSegment((IFWRampSegment)fwSignalSegment);

                case FWSegmentTypes.eRampSlope:
                    return FwToTbRampSlopeSegment((IFWRampSlopeSegment)fwSignalSegment);

                case FWSegmentTypes.eConst:
                    return FwToTbConstSegment((IFWConstSegment)fwSignalSegment);

                case FWSegmentTypes.eIdle:
                    return FwToTbIdleSegment((IFWIdleSegment)fwSignalSegment);

                case FWSegmentTypes.eSaw:
                    return FwToTbSawSegment((IFWSawSegment)fwSignalSegment);

                case FWSegmentTypes.ePulse:
                    return FwToTbPulseSegment((IFWPulseSegment)fwSignalSegment);

                case FWSegmentTypes.eLoop:
                    return FwToTbLoopSegment((IFWLoopSegment)fwSignalSegment);

                default:
                    if (fwSignalSegment is IFWDataFileSegment fwDataFileSegment)
                    {
                        return FwToTbDataFileSegment(fwDataFileSegment);
                    }
                    // Neither a listed type nor a data file segment.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Copies the loop count and converts each nested segment recursively in order, so loops
        /// can nest to any depth.
        /// </summary>
        private ILoopSegment FwToTbLoopSegment(IFWLoopSegment fwSegment)
        {
            if (fwSegment == null)
            {
                return null;
            }

            ELNELIOLoopSegment loopSegment = new ELNELIOLoopSegment
            {
                Comment = fwSegment.Comment,
                CustomProperties = new Dictionary<string, string>(),
                LoopCount = fwSegment.LoopCount
            };

            foreach (var signalSegment in fwSegment)
            {
                ISignalSegment tbSignalSegment = FwToTbSignalSegment(signalSegment);
                loopSegment.Add(tbSignalSegment);
            }

            return loopSegment;
        }
        /// <summary>
        /// Converts duration, stop trigger and the offset, phase, period, amplitude and duty cycle
        /// symbols into a new pulse segment. Duration is always a constant, while the other symbols
        /// may also be variables or signals.
        /// </summary>
        private IPulseSegment FwToTbPulseSegment(IFWPulseSegment fwSegment)
        {
            if (fwSegment == null)
            {
                return null;
            }

            IConstSymbol durationSymbol = FwToTbConstSymbol(fwSegment.Duration);
            IWatcher stopTrigger = FwToTbWatcher(fwSegment.StopTrigger);
            ISymbol offset = FwToTbSymbol(fwSegment.Offset);
            ISymbol phase = FwToTbSymbol(fwSegment.Phase);
            ISymbol period = FwToTbSymbol(fwSegment.Period);
            ISymbol amplitude = FwToTbSymbol(fwSegment.Amplitude);
            ISymbol dutyCycle = FwToTbSymbol(fwSegment.DutyCycle);


            ELNELIOPulseSegment pulseSegment = new ELNELIOPulseSegment
            {
                Duration = durationSymbol,
                StopTrigger = stopTrigger,
                Comment = fwSegment.Comment,
                CustomProperties = new Dictionary<string, string>(),
                Offset = offset,
                Phase = phase,
                Period = period,
                Amplitude = amplitude,
                DutyCycle = dutyCycle
            };



            return pulseSegment;
        }

        /// <summary>
        /// Built from the same set of fields as the pulse segment, duty cycle included, but
        /// produces a saw segment.
        /// </summary>
        private ISawSegment FwToTbSawSegment(IFWSawSegment fwSegment)
        {
            if (fwSegment == null)
            {
                return null;
            }

            IConstSymbol durationSymbol = FwToTbConstSymbol(fwSegment.Duration);
            IWatcher stopTrigger = FwToTbWatcher(fwSegment.StopTrigger);
            ISymbol offset = FwToTbSymbol(fwSegment.Offset);
            ISymbol phase = FwToTbSymbol(fwSegment.Phase);
            ISymbol period = FwToTbSymbol(fwSegment.Period);
            ISymbol amplitude = FwToTbSymbol(fwSegment.Amplitude);
            ISymbol dutyCycle = FwToTbSymbol(fwSegment.DutyCycle);


            ELNELIOSawSegment sawSegment = new ELNELIOSawSegment
            {
                Duration = durationSymbol,
                StopTrigger = stopTrigger,
                Comment = fwSegment.Comment,
                CustomProperties = new Dictionary<string, string>(),
                Offset = offset,
                Phase = phase,
                Period = period,
                Amplitude = amplitude,
                DutyCycle = dutyCycle
            };



            return sawSegment;
        }

        /// <summary>
        /// Carries only a constant duration and an optional stop trigger.
        /// </summary>
        private IIdleSegment FwToTbIdleSegment(IFWIdleSegment fwSegment)
        {
            if (fwSegment == null)
            {
                return null;
            }

            IConstSymbol durationSymbol = FwToTbConstSymbol(fwSegment.Duration);
            IWatcher stopTrigger = FwToTbWatcher(fwSegment.StopTrigger);


            ELNELIOIdleSegment idleSegment = new ELNELIOIdleSegment
            {
                Duration = durationSymbol,
                StopTrigger = stopTrigger,
                Comment = fwSegment.Comment,
                CustomProperties = new Dictionary<string, string>()
            };



            return idleSegment;
        }

        /// <summary>
        /// Holds one value symbol, which can be a constant, a variable reference or a nested
        /// signal.
        /// </summary>
        private IConstSegment FwToTbConstSegment(IFWConstSegment fwSegment)
        {
            if (fwSegment == null)
            {
                return null;
            }

            IConstSymbol durationSymbol = FwToTbConstSymbol(fwSegment.Duration);
            IWatcher stopTrigger = FwToTbWatcher(fwSegment.StopTrigger);
            ISymbol value = FwToTbSymbol(fwSegment.Value);

            ELNELIOConstSegment constSegment = new ELNELIOConstSegment
            {
                Duration = durationSymbol,
                StopTrigger = stopTrigger,
                Comment = fwSegment.Comment,
                CustomProperties = new Dictionary<string, string>(),
                Value = value
            };

            return constSegment;
        }

        /// <summary>
        /// Converts the offset and slope symbols together with duration and stop trigger.
        /// </summary>
        private IRampSlopeSegment FwToTbRampSlopeSegment(IFWRampSlopeSegment fwSegment)
        {
            if (fwSegment == null)
            {
                return null;
            }

            IConstSymbol durationSymbol = FwToTbConstSymbol(fwSegment.Duration);
            IWatcher stopTrigger = FwToTbWatcher(fwSegment.StopTrigger);
            ISymbol offset = FwToTbSymbol(fwSegment.Offset);
            ISymbol slope = FwToTbSymbol(fwSegment.Slope);

            ELNELIORampSlopeSegment rampSlopeSegment = new ELNELIORampSlopeSegment
            {
                Duration = durationSymbol,
                StopTrigger = stopTrigger,
                Comment = fwSegment.Comment,
                CustomProperties = new Dictionary<string, string>(),
                Offset = offset,
                Slope = slope,
            };

            return rampSlopeSegment;
        }

        /// <summary>
        /// Converts only the constant duration and the start and stop symbols; no watcher is read
        /// here.
        /// </summary>
        private IRampSegment FwToTbRampSegment(IFWRampSegment fwSegment)
        {
            if (fwSegment == null)
            {
                return null;
            }

            IConstSymbol durationSymbol = FwToTbConstSymbol(fwSegment.Duration);
            ISymbol start = FwToTbSymbol(fwSegment.Start);
            ISymbol stop = FwToTbSymbol(fwSegment.Stop);


            ELNELIORampSegment rampSegment = new ELNELIORampSegment
            {
                Duration = durationSymbol,
                Comment = fwSegment.Comment,
                CustomProperties = new Dictionary<string, string>(),
                Start = start,
                Stop = stop
            };



            return rampSegment;
        }

        /// <summary>
        /// Converts both operand segments recursively. Segments are not memoized, so the same
        /// framework segment used twice becomes two separate testbench segments.
        /// </summary>
        private IOperationSegment FwToTbOperationSegment(IFWOperationSegment fwOperationSegment)
        {
            if (fwOperationSegment == null)
            {
                return null;
            }

            ISignalSegment leftSegment = FwToTbSignalSegment(fwOperationSegment.LeftSegment);
            ISignalSegment rightSegment = FwToTbSignalSegment(fwOperationSegment.RightSegment);

            // Same mapping as for operation descriptions; any other framework operation throws
            // ArgumentOutOfRangeException.
            OperationTypes operation;

            switch (fwOperationSegment.Operation)
            {
                case FWOperationTypes.eADD:
                    operation = OperationTypes.eADD;
                    break;
                case FWOperationTypes.eSUB:
                    operation = OperationTypes.eSUB;
                    break;
                case FWOperationTypes.Multiply:
                    operation = OperationTypes.Multiply;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }


            ELNELIOOperationSegment operationSegment = new ELNELIOOperationSegment
            {
                Comment = fwOperationSegment.Comment,
                CustomProperties = new Dictionary<string, string>(),
                Operation = operation,
                RightSegment = rightSegment,
                LeftSegment = leftSegment
            };


            return operationSegment;
        }


        /// <summary>
        /// Duration and Start must both be constants. The file, group, channel and vector names are
        /// copied verbatim.
        /// </summary>
        private IDataFileSegment FwToTbDataFileSegment(IFWDataFileSegment fwDataFileSegment)
        {
            if (fwDataFileSegment == null)
            {
                return null;
            }

            IWatcher stopTrigger = FwToTbWatcher(fwDataFileSegment.StopTrigger);

            IConstSymbol durationSymbol = FwToTbConstSymbol(fwDataFileSegment.Duration);
            IConstSymbol startSymbol = FwToTbConstSymbol(fwDataFileSegment.Start);

            InterpolationTypes interpolation;

            // Maps each of the four framework interpolation kinds to its testbench counterpart;
            // any other value throws.
            switch (fwDataFileSegment.Interpolation)
            {

                case FWInterpolationTypes.eLinear:
                    interpolation = InterpolationTypes.eLinear;
                    break;
                case FWInterpolationTypes.eHold:
                    interpolation = InterpolationTypes.eHold;
                    break;
                case FWInterpolationTypes.eNearest:
                    interpolation = InterpolationTypes.eNearest;
                    break;
                case FWInterpolationTypes.Cubic:
                    interpolation = InterpolationTypes.Cubic;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }


            ELNELIODataFileSegment dataFileSegment = new ELNELIODataFileSegment
            {
                Comment = fwDataFileSegment.Comment,
                CustomProperties = new Dictionary<string, string>(),
                Duration = durationSymbol,
                StopTrigger = stopTrigger,
                Start = startSymbol,
                GroupName = fwDataFileSegment.GroupName,
                GroupSource = fwDataFileSegment.GroupSource,
                ChannelPath = fwDataFileSegment.ChannelPath,
                GroupPath = fwDataFileSegment.GroupPath,
                ChannelSource = fwDataFileSegment.ChannelSource,
                TimeVectorName = fwDataFileSegment.TimeVectorName,
                DataVectorName = fwDataFileSegment.DataVectorName,
                FileName = fwDataFileSegment.FileName,
                Interpolation = interpolation
            };



            return dataFileSegment;
        }

        /// <summary>
        /// Converts duration, stop trigger, offset, phase, period and amplitude into a sine
        /// segment.
        /// </summary>
        private ISineSegment FwToTbSineSegment(IFWSineSegment fwSegment)
        {
            if (fwSegment == null)
            {
                return null;
            }

            IConstSymbol durationSymbol = FwToTbConstSymbol(fwSegment.Duration);
            IWatcher stopTrigger = FwToTbWatcher(fwSegment.StopTrigger);
            ISymbol offset = FwToTbSymbol(fwSegment.Offset);
            ISymbol phase = FwToTbSymbol(fwSegment.Phase);
            ISymbol period = FwToTbSymbol(fwSegment.Period);
            ISymbol amplitude = FwToTbSymbol(fwSegment.Amplitude);

            ELNELIOSineSegment sineSegment = new ELNELIOSineSegment
            {
                Duration = durationSymbol,
                StopTrigger = stopTrigger,
                Comment = fwSegment.Comment,
                CustomProperties = new Dictionary<string, string>(),
                Offset = offset,
                Phase = phase,
                Period = period,
                Amplitude = amplitude
            };



            return sineSegment;
        }

        /// <summary>
        /// Converts the start, stop and tau symbols together with duration and stop trigger.
        /// </summary>
        private IExpSegment FwToTbExpSegment(IFWExpSegment fwSegment)
        {
            if (fwSegment == null)
            {
                return null;
            }

            IConstSymbol durationSymbol = FwToTbConstSymbol(fwSegment.Duration);
            IWatcher stopTrigger = FwToTbWatcher(fwSegment.StopTrigger);
            ISymbol start = FwToTbSymbol(fwSegment.Start);
            ISymbol stop = FwToTbSymbol(fwSegment.Stop);
            ISymbol tau = FwToTbSymbol(fwSegment.Tau);

            ELNELIOExpSegment expSegment = new ELNELIOExpSegment
            {
                Duration = durationSymbol,
                StopTrigger = stopTrigger,
                Comment = fwSegment.Comment,
                CustomProperties = new Dictionary<string, string>(),
                Start = start,
                Stop = stop,
                Tau = tau
            };



            return expSegment;
        }

        /// <summary>
        /// Seed has to be a constant symbol, while mean and sigma go through the general symbol
        /// converter.
        /// </summary>
        private INoiseSegment FwToTbNoiseSegment(IFWNoiseSegment fwSegment)
        {
            if (fwSegment == null)
            {
                return null;
            }

            IConstSymbol durationSymbol = FwToTbConstSymbol(fwSegment.Duration);
            IWatcher stopTrigger = FwToTbWatcher(fwSegment.StopTrigger);
            IConstSymbol seed = FwToTbConstSymbol(fwSegment.Seed);
            ISymbol mean = FwToTbSymbol(fwSegment.Mean);
            ISymbol sigma = FwToTbSymbol(fwSegment.Sigma);

            ELNELIONoiseSegment noiseSegment = new ELNELIONoiseSegment
            {
                Duration = durationSymbol,
                StopTrigger = stopTrigger,
                Comment = fwSegment.Comment,
                CustomProperties = new Dictionary<string, string>(),
                Seed = seed,
                Mean = mean,
                Sigma = sigma
            };



            return noiseSegment;
        }

        /// <summary>
        /// Duration watchers are checked before condition watchers; any other non-null type throws
        /// UnexpectedErrorException.
        /// </summary>
        private IWatcher FwToTbWatcher(IFWWatcher fwWatcher)
        {
            if (fwWatcher == null)
            {
                return null;
            }

            if (fwWatcher is IFWDurationWatcher fwDurationWatcher)
            {
                return FwToTbDurationWatcher(fwDurationWatcher);
            }

            if (fwWatcher is IFWConditionWatcher fwConditionWatcher)
            {
                return FwToTbConditionWatcher(fwConditionWatcher);
            }

            throw new NationalInstruments.VeriStand.UnexpectedErrorException();
        }

        /// <summary>
        /// Static because it needs no mode or framework: only the duration value is carried over.
        /// </summary>
        private static IDurationWatcher FwToTbDurationWatcher(IFWDurationWatcher fwDurationWatcher)
        {
            if (fwDurationWatcher == null)
            {
                return null;
            }

            return new ELNELIODurationWatcher(fwDurationWatcher.Duration);
        }



        /// <summary>
        /// Keeps the condition text and attaches a map from each variable name in it to the name
        /// the testbench should use.
        /// </summary>
        private IConditionWatcher FwToTbConditionWatcher(IFWConditionWatcher fwConditionWatcher)
        {
            if (fwConditionWatcher == null)
            {
                return null;
            }

            string conditionExpression = fwConditionWatcher.Condition;
            // if the condition expression reads variables from the Framework, we have to transform them
            Dictionary<string, string> variablesToDriveOver = new Dictionary<string, string>();
            if (transformationType == TransformationType.eForDeploy)
            {
                // The parser's own mapped flag is overwritten on the next line, so only the
                // per-name check below decides validity.
                string[] variableNames = ExpressionUtilities.GetVariableNames(fwConditionWatcher.Condition, out bool allVariablesMapped, out string _);
                allVariablesMapped = true;

                foreach (string variableName in variableNames)
                {
                    try
                    {
                        // An exception from the check counts as unmapped, the same as a false
                        // result, and the first failing name ends the loop.
                        if (!ELNELIO.Framework.Variables.Utils.IsMappedToScalarTestbenchVariable(variableName, framework))
                        {
                            throw new Exception();
                        }
                    }
                    catch
                    {
                        allVariablesMapped = false;
                        break;
                    }
                }

                if (!allVariablesMapped)
                {
                    // Raised before any mapping is built, so no watcher is produced for a
                    // condition that reads a variable not mapped to a scalar channel.
                    throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(Resources.NonScalarTestbenchChannelsInCondition);
                }
                // Each variable name maps to its testbench label; a name x becomes the pair x ->
                // x.GetTestbenchLabel(framework).
                variablesToDriveOver = variableNames.ToDictionary(item => item, item => item.GetTestbenchLabel(framework));
            }
            else if (transformationType == TransformationType.eForSaveToFile)
            {
                // Identity mapping: each name maps to itself, and mapping status is ignored.
                variablesToDriveOver = ExpressionUtilities.GetVariableNames(fwConditionWatcher.Condition, out bool _, out string _).ToDictionary(v => v, v => v);
            }

            // The expression is passed unchanged, and renaming is left to the dictionary; the
            // timeout is copied as is.
            return new ELNELIOConditionWatcher(conditionExpression, variablesToDriveOver)
            {
                TimeOut = fwConditionWatcher.TimeOut
            };
        }

        /// <summary>
        /// Tested in the order constant, scalar variable, signal; any other non-null symbol type
        /// throws UnexpectedErrorException.
        /// </summary>
        private ISymbol FwToTbSymbol(IFWSymbol fwSymbol)
        {
            if (fwSymbol == null)
            {
                return null;
            }

            if (fwSymbol is IFWConstSymbol fwConstSymbol)
            {
                return FwToTbConstSymbol(fwConstSymbol);
            }

            if (fwSymbol is IFWScalarVariableSymbol fwVariableSymbol)
            {
                return FwToTbStringSymbol(fwVariableSymbol);
            }

            if (fwSymbol is IFWSignalSymbol fwSignalSymbol)
            {
                return FwToTbSignalSymbol(fwSignalSymbol);
            }

            throw new NationalInstruments.VeriStand.UnexpectedErrorException();
        }

        /// <summary>
        /// Static because constants need no mode or framework; only Value is copied.
        /// </summary>
        private static IConstSymbol FwToTbConstSymbol(IFWConstSymbol fwConstSymbol)
        {
            if (fwConstSymbol == null)
            {
                return null;
            }

            return new ELNELIOConstSymbol
            { Value = fwConstSymbol.Value };
        }

        /// <summary>
        /// Turns a variable reference into a string: its abstract identifier when saving to file,
        /// otherwise its testbench label looked up through the framework.
        /// </summary>
        private IStringSymbol FwToTbStringSymbol(IFWScalarVariableSymbol fwScalarVariableSymbol)
        {
            if (fwScalarVariableSymbol == null)
            {
                return null;
            }

            string value = transformationType == TransformationType.eForSaveToFile ? fwScalarVariableSymbol.Value.AbstractIdentifier : fwScalarVariableSymbol.Value.GetTestbenchLabel(this.framework);

            return new ELNELIOStringSymbol
            {
                Value = value
            };
        }



        /// <summary>
        /// Recurses through the core converter, so the signal is memoized with the other
        /// descriptions of the current call. This needs the cache created by a public entry point;
        /// several symbols pointing at one description share one testbench object.
        /// </summary>
        private ISignalSymbol FwToTbSignalSymbol(IFWSignalSymbol fwSignalSymbol)
        {
            if (fwSignalSymbol == null)
            {
                return null;
            }
            var signalDescription = FwToTbSignalDescriptionCore(fwSignalSymbol.Signal);

            return new ELNELIOSignalSymbol
            {
                Signal = signalDescription
            };
        }
        #endregion
    }
}
