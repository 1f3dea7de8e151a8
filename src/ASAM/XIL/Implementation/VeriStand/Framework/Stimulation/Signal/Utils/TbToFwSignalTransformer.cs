/*
 * Converts testbench-side signal generator data into framework-side player, signal description,
 * segment, watcher and symbol objects for the VeriStand implementation. SignalGeneratorToPlayer
 * builds a descriptive player, fills its description set through TbToFwSignalDescriptionSet, and
 * then binds each name assignment to a variable. Conversion is recursive: descriptions dispatch to
 * operation or segment descriptions, segments dispatch by type to per-segment converters that
 * convert their durations, stop triggers and symbols, and signal symbols call back into
 * description conversion. A per-call map of already converted descriptions, guarded by a lock,
 * makes repeated or cyclic description references resolve to one framework object. Unsupported
 * kinds or enum values throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ASAM.XIL.Implementation.VeriStand.Framework.Common.Symbol;
using ASAM.XIL.Implementation.VeriStand.Framework.Common.Watcher;
using ASAM.XIL.Implementation.VeriStand.Framework.Properties;
using ASAM.XIL.Implementation.VeriStand.Framework.Stimulation;
using ASAM.XIL.Implementation.VeriStand.Framework.Variables;
using ASAM.XIL.Interfaces.Framework;
using ASAM.XIL.Interfaces.Framework.Common.Symbol;
using ASAM.XIL.Interfaces.Framework.Common.Watcher;
using ASAM.XIL.Interfaces.Framework.Stimulation;
using ASAM.XIL.Interfaces.Framework.Stimulation.Enum;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal.Enum;
using ASAM.XIL.Interfaces.Framework.Variables;
using ASAM.XIL.Interfaces.Testbench.Common.Signal;
using ASAM.XIL.Interfaces.Testbench.Common.Signal.Enum;
using ASAM.XIL.Interfaces.Testbench.Common.SignalGenerator;
using ASAM.XIL.Interfaces.Testbench.Common.Symbol;
using ASAM.XIL.Interfaces.Testbench.Common.WatcherHandling;
using VSE = NationalInstruments.VeriStand;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal.Utils
{
    internal class TbToFwSignalTransformer
    {
        /// <summary>
        /// Serializes set conversions, because each one replaces and then fills the shared
        /// transformedSignalDescriptions map.
        /// </summary>
        private readonly object transformLock = new object();

        /// <summary>
        /// Maps each testbench description to the framework description created for it during the
        /// current set conversion. It is null until the first TbToFwSignalDescriptionSet call and
        /// is replaced at the start of each call. Entries are added before children are converted,
        /// so a description reached again gets the same instance, which may still be only partly
        /// filled.
        /// </summary>
        private Dictionary<ISignalDescription, IFWSignalDescription> transformedSignalDescriptions;

        /// <summary>
        /// Used only to create assignment variables. It may be null; CreateVariable then throws a
        /// NullReferenceException, which the bare catch in SignalGeneratorToPlayer turns into the
        /// fallback variable.
        /// </summary>
        private readonly IFramework framework;

        /// <summary>
        /// With no framework, every assignment in SignalGeneratorToPlayer ends up with the fallback
        /// ELNELIOScalarVariable.
        /// </summary>
        public TbToFwSignalTransformer() : this(null)
        {                        
        }

        public TbToFwSignalTransformer(IFramework framework)
        {
            this.framework = framework;
        }

        /// <summary>
        /// Builds a player in Descriptive state whose set holds the converted descriptions, then
        /// maps variables to descriptions. Each assignment key is a description name and each value
        /// a variable name. For example, the pair ("Sig1", "Model/x") maps the variable for
        /// "Model/x" to the converted description named "Sig1". Dictionary.Add throws if two
        /// assignments produce equal variable keys.
        /// </summary>
        public IPlayer SignalGeneratorToPlayer(ISignalGenerator signalGenerator)
        {
            var player = new ELNELIOPlayer(null, StimulationState.Descriptive)
            {
                SignalDescriptionSet = new NIVSFWSignalDescriptionSet()
            };

            // Must run before the assignment loop, because GetByName searches the player's set. If
            // the generator's set is null, nothing is added and the set stays empty.
            TbToFwSignalDescriptionSet(signalGenerator.SignalDescriptionSet, player.SignalDescriptionSet);
            player.Assignments = new Dictionary<IScalarVariable, IFWSignalDescription>();
            foreach (KeyValuePair<string, string> nameAssignment in signalGenerator.Assignments)
            {
                // Lookup by the assignment key; there is no check whether a description with
                // that name exists.
                var signalDesc = player.SignalDescriptionSet.GetByName(nameAssignment.Key);
                IScalarVariable signalVariable;
                try
                {
                    // Both a failing CreateVariable and a result that is not an IScalarVariable
                    // (InvalidCastException) fall through to the catch below.
                    signalVariable = (IScalarVariable)framework.CreateVariable(nameAssignment.Value);
                }
                catch
                {
                    // The fallback variable is built from the variable name alone.
                    signalVariable = new ELNELIOScalarVariable(nameAssignment.Value);
                }
                                                            
                player.Assignments.Add(signalVariable, signalDesc);
            }

            return player;
        }

        /// <summary>
        /// Appends converted descriptions to the target set in source order, without clearing what
        /// the target already holds. It then copies Comment and gives the target new, empty
        /// settings dictionaries; no settings are copied from the source. A null source returns at
        /// once and leaves the target untouched, Comment included.
        /// </summary>
        public void TbToFwSignalDescriptionSet(ISignalDescriptionSet tbSignalDescriptionSet,
            IFWSignalDescriptionSet fwSignalDescriptionSet)
        {
            if (tbSignalDescriptionSet == null)
                return;

            lock (transformLock)
            {
                // A fresh map per call means references are shared only within one set conversion,
                // never across calls.
                transformedSignalDescriptions = new Dictionary<ISignalDescription, IFWSignalDescription>();
                // Select is lazy, so each conversion runs inside the lock during iteration. A
                // description already converted as a child of an earlier one is added as that same
                // instance, and null elements are added as null.
                foreach (var fwSignalDescription in tbSignalDescriptionSet.Select(TbToFwSignalDescription))
                {
                    fwSignalDescriptionSet.Add(fwSignalDescription);
                }
                fwSignalDescriptionSet.Comment = tbSignalDescriptionSet.Comment;
                fwSignalDescriptionSet.ConfigurationSettings = new Dictionary<string, string>();
                fwSignalDescriptionSet.ConfigurationSignalSettings = new Dictionary<string, string>();
            }
        }

        /// <summary>
        /// Returns null for null input. The operation check comes first, so an object implementing
        /// both interfaces is treated as an operation. Any other kind throws
        /// UnexpectedErrorException.
        /// </summary>
        private IFWSignalDescription TbToFwSignalDescription(ISignalDescription tbSignalDescription)
        {
            if (tbSignalDescription == null)
                return null;

            var tbOperSignalDesc = tbSignalDescription as IOperationSignalDescription;
            if (tbOperSignalDesc != null)
                return TbToFwOperationSignalDescription(tbOperSignalDesc);

            var tbSegmentSignalDesc = tbSignalDescription as ISegmentSignalDescription;
            if (tbSegmentSignalDesc != null)
                return TbToFwSegmentSignalDescription(tbSegmentSignalDesc);

            throw new VSE.UnexpectedErrorException();
        }

        /// <summary>
        /// Returns the cached instance if this description was already converted in the current set
        /// conversion. Otherwise it builds a new operation description from its two converted
        /// operands and the mapped operation.
        /// </summary>
        private IFWOperationSignalDescription TbToFwOperationSignalDescription(
            IOperationSignalDescription tbOperationSignalDescription)
        {
            if (tbOperationSignalDescription == null)
                return null;

            IFWSignalDescription fwOperationSignalDescription;
            if (transformedSignalDescriptions.TryGetValue(tbOperationSignalDescription,
                out fwOperationSignalDescription))
            {
                return (IFWOperationSignalDescription)fwOperationSignalDescription;
            }

            var fwResult = new NIVSFWOperationSignalDescription(null);
            // Registered before the operands are converted, so an operand chain that leads back to
            // this description returns fwResult instead of recursing without end. At that point
            // its operands and operation are still unset.
            transformedSignalDescriptions.Add(tbOperationSignalDescription, fwResult);

            // Operands go through the general dispatcher, so each may be an operation or a segment
            // description, and a null operand stays null.
            var fwLeftSignalDescription = TbToFwSignalDescription(tbOperationSignalDescription.LeftSignal);
            var fwRightSignalDescription = TbToFwSignalDescription(tbOperationSignalDescription.RightSignal);

            FWOperationTypes operationType;
            switch (tbOperationSignalDescription.Operation)
            {
                case OperationTypes.Add:
                    operationType = FWOperationTypes.Add;
                    break;
                case OperationTypes.Multiply:
                    operationType = FWOperationTypes.Multiply;
                    break;
                case OperationTypes.eSUB:
                    operationType = FWOperationTypes.eSUB;
                    break;
                default:
                    // Any other operation aborts the conversion.
                    throw new ArgumentOutOfRangeException();
            }

            fwResult.LeftSignal = fwLeftSignalDescription;
            fwResult.RightSignal = fwRightSignalDescription;
            fwResult.Operation = operationType;

            // Name and comment are copied only after the operation mapping succeeds.
            fwResult.Name = tbOperationSignalDescription.Name;
            fwResult.Comment = tbOperationSignalDescription.Comment;

            return fwResult;
        }

        /// <summary>
        /// Like the operation case, it caches first and then fills in. Name, comment and loop count
        /// are set before the segments are converted, so a signal symbol inside a segment that
        /// refers back to this description gets this instance with those fields already present.
        /// </summary>
        private IFWSegmentSignalDescription TbToFwSegmentSignalDescription(
            ISegmentSignalDescription tbSegmentSignalDescription)
        {
            if (tbSegmentSignalDescription == null)
                return null;

            IFWSignalDescription fwSegmentSignalDescription;
            if (transformedSignalDescriptions.TryGetValue(tbSegmentSignalDescription, out fwSegmentSignalDescription))
            {
                return (IFWSegmentSignalDescription)fwSegmentSignalDescription;
            }

            var fwResult = new NIVSFWSegmentSignalDescription(null);
            transformedSignalDescriptions.Add(tbSegmentSignalDescription, fwResult);

            fwResult.Name = tbSegmentSignalDescription.Name;
            fwResult.Comment = tbSegmentSignalDescription.Comment;
            fwResult.LoopCount = tbSegmentSignalDescription.LoopCount;

            // Segments keep their source order; a null segment is added as null.
            foreach (var tbSignalSegment in tbSegmentSignalDescription)
            {
                var fwSegment = TbToFwSignalSegment(tbSignalSegment);
                fwResult.Add(fwSegment);
            }
            
            return fwResult;
        }

        /// <summary>
        /// Chooses the converter from the Type property and then casts. If Type disagrees with the
        /// object's actual interface, the cast throws InvalidCastException. Segments are not
        /// cached, so one segment object reached twice becomes two separate framework copies.
        /// </summary>
        private IFWSignalSegment TbToFwSignalSegment(ISignalSegment tbSignalSegment)
        {
            if (tbSignalSegment == null)
                return null;

            switch (tbSignalSegment.Type)
            {
                case SegmentTypes.Operation:
                    return TbToFwOperationSegment((IOperationSegment)tbSignalSegment);
                case SegmentTypes.Sine:
                    return TbToFwSineSegment((ISineSegment)tbSignalSegment);
                case SegmentTypes.Exp:
                    return TbToFwExpSegment((IExpSegment)tbSignalSegment);
                case SegmentTypes.Noise:
                    return TbToFwNoiseSegment((INoiseSegment)tbSignalSegment);
                case SegmentTypes.Ramp:
                    return TbToFwRampSegment((IRampSegment)tbSignalSegment);
                case SegmentTypes.RampSlope:
                    return TbToFwRampSlopeSegment((IRampSlopeSegment)tbSignalSegment);
                case SegmentTypes.Const:
                    return TbToFwConstSegment((IConstSegment)tbSignalSegment);
                case SegmentTypes.Idle:
                    return TbToFwIdleSegment((IIdleSegment)tbSignalSegment);
                case SegmentTypes.Saw:
                    return TbToFwSawSegment((ISawSegment)tbSignalSegment);
                case SegmentTypes.Pulse:
                    return TbToFwPulseSegment((IPulseSegment)tbSignalSegment);
                case SegmentTypes.Loop:
                    return TbToFwLoopSegment((ILoopSegment)tbSignalSegment);
                case SegmentTypes.DataFile:
                    return TbToFwDataFileSegment((IDataFileSegment)tbSignalSegment);
                case SegmentTypes.Value:
                    // Value segments are rejected with a specific VeriStand error code and
                    // resource message instead of the generic out-of-range exception.
                    throw new VSE.VeriStandException(VSE.ErrorCode.PlayerSignalGeneratorValueSegmentNotSupported,
                        Resources.UnsupportedSignalValueSegment);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Copies comment and loop count, then converts the children recursively in order, so loops
        /// may nest loops or any other segment type.
        /// </summary>
        private IFWLoopSegment TbToFwLoopSegment(ILoopSegment tbSegment)
        {
            if (tbSegment == null)
                return null;

            var fwSegment = new NIVSFWLoopSegment
            {
                Comment = tbSegment.Comment,
                LoopCount = tbSegment.LoopCount,
            };

            foreach (var child in tbSegment)
            {
                var fwChild = TbToFwSignalSegment(child);
                fwSegment.Add(fwChild);
            }

            return fwSegment;
        }

        /// <summary>
        /// Duration must be a constant symbol, while offset, phase, period, amplitude and duty
        /// cycle go through TbToFwSymbol and may be constants, variable-name symbols or signal
        /// symbols. A null stop trigger or parameter stays null.
        /// </summary>
        private IFWPulseSegment TbToFwPulseSegment(IPulseSegment tbSegment)
        {
            if (tbSegment == null)
                return null;

            var fwDuration = TbToFwConstSymbol(tbSegment.Duration);
            var fwStopTrigger = TbToFwWatcher(tbSegment.StopTrigger);
            var fwOffset = TbToFwSymbol(tbSegment.Offset);
            var fwPhase = TbToFwSymbol(tbSegment.Phase);
            var fwPeriod = TbToFwSymbol(tbSegment.Period);
            var fwAmplitude = TbToFwSymbol(tbSegment.Amplitude);
            var fwDutyCycle = TbToFwSymbol(tbSegment.DutyCycle);

            var fwSegment = new NIVSFWPulseSegment
            {
                Duration = fwDuration,
                StopTrigger = fwStopTrigger,
                Comment = tbSegment.Comment,
                Offset = fwOffset,
                Phase = fwPhase,
                Period = fwPeriod,
                Amplitude = fwAmplitude,
                DutyCycle = fwDutyCycle
            };

            return fwSegment;
        }

        /// <summary>
        /// Converts the same fields as the pulse segment, in the same way.
        /// </summary>
        private IFWSawSegment TbToFwSawSegment(ISawSegment tbSegment)
        {
            if (tbSegment == null)
                return null;

            var fwDuration = TbToFwConstSymbol(tbSegment.Duration);
            var fwStopTrigger = TbToFwWatcher(tbSegment.StopTrigger);
            var fwOffset = TbToFwSymbol(tbSegment.Offset);
            var fwPhase = TbToFwSymbol(tbSegment.Phase);
            var fwPeriod = TbToFwSymbol(tbSegment.Period);
            var fwAmplitude = TbToFwSymbol(tbSegment.Amplitude);
            var fwDutyCycle = TbToFwSymbol(tbSegment.DutyCycle);

            var fwSegment = new NIVSFWSawSegment
            {
                Duration = fwDuration,
                StopTrigger = fwStopTrigger,
                Comment = tbSegment.Comment,
                Offset = fwOffset,
                Phase = fwPhase,
                Period = fwPeriod,
                Amplitude = fwAmplitude,
                DutyCycle = fwDutyCycle
            };

            return fwSegment;
        }

        /// <summary>
        /// Static because it only calls the static constant and watcher converters; it carries just
        /// duration, stop trigger and comment.
        /// </summary>
        private static IFWIdleSegment TbToFwIdleSegment(IIdleSegment tbSegment)
        {
            if (tbSegment == null)
                return null;

            var fwDuration = TbToFwConstSymbol(tbSegment.Duration);
            var fwStopTrigger = TbToFwWatcher(tbSegment.StopTrigger);

            var fwSegment = new NIVSFWIdleSegment
            {
                Duration = fwDuration,
                StopTrigger = fwStopTrigger,
                Comment = tbSegment.Comment,
            };

            return fwSegment;
        }

        /// <summary>
        /// The value may be any symbol kind; duration must be constant.
        /// </summary>
        private IFWConstSegment TbToFwConstSegment(IConstSegment tbSegment)
        {
            if (tbSegment == null)
                return null;

            var fwDuration = TbToFwConstSymbol(tbSegment.Duration);
            var fwStopTrigger = TbToFwWatcher(tbSegment.StopTrigger);
            var fwValue = TbToFwSymbol(tbSegment.Value);

            var fwSegment = new NIVSFWConstSegment
            {
                Duration = fwDuration,
                StopTrigger = fwStopTrigger,
                Value = fwValue,
                Comment = tbSegment.Comment
            };

            return fwSegment;
        }

        /// <summary>
        /// Offset and slope may be any symbol kind; duration must be constant.
        /// </summary>
        private IFWRampSlopeSegment TbToFwRampSlopeSegment(IRampSlopeSegment tbSegment)
        {
            if (tbSegment == null)
                return null;

            var fwDuration = TbToFwConstSymbol(tbSegment.Duration);
            var fwStopTrigger = TbToFwWatcher(tbSegment.StopTrigger);
            var fwOffset = TbToFwSymbol(tbSegment.Offset);
            var fwSlope = TbToFwSymbol(tbSegment.Slope);

            var fwSegment = new NIVSFWRampSlopeSegment
            {
                Duration = fwDuration,
                StopTrigger = fwStopTrigger,
                Comment = tbSegment.Comment,
                Offset = fwOffset,
                Slope = fwSlope
            };

            return fwSegment;
        }

        /// <summary>
        /// Copies only duration, start, stop and comment.
        /// </summary>
        private IFWRampSegment TbToFwRampSegment(IRampSegment tbSegment)
        {
            if (tbSegment == null)
                return null;

            var fwDuration = TbToFwConstSymbol(tbSegment.Duration);
            var fwStart = TbToFwSymbol(tbSegment.Start);
            var fwStop = TbToFwSymbol(tbSegment.Stop);

            var fwSegment = new NIVSFWRampSegment
            {
                Duration = fwDuration,
                Comment = tbSegment.Comment,
                Start = fwStart,
                Stop = fwStop
            };

            return fwSegment;
        }

        /// <summary>
        /// Both operands are converted through the segment dispatcher, so operation segments can
        /// nest to any depth. The operation enum is mapped the same way as for operation
        /// descriptions.
        /// </summary>
        private IFWOperationSegment TbToFwOperationSegment(IOperationSegment tbOperationSegment)
        {
            if (tbOperationSegment == null)
                return null;

            var fwLeftSegment = TbToFwSignalSegment(tbOperationSegment.LeftSegment);
            var fwRightSegment = TbToFwSignalSegment(tbOperationSegment.RightSegment);

            FWOperationTypes operationType;
            switch (tbOperationSegment.Operation)
            {
                case OperationTypes.Add:
                    operationType = FWOperationTypes.Add;
                    break;
                case OperationTypes.Multiply:
                    operationType = FWOperationTypes.Multiply;
                    break;
                case OperationTypes.eSUB:
                    operationType = FWOperationTypes.eSUB;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            IFWOperationSegment fwResult = new NIVSFWOperationSegment
            {
                Comment = tbOperationSegment.Comment,
                Operation = operationType,
                RightSegment = fwRightSegment,
                LeftSegment = fwLeftSegment
            };

            return fwResult;
        }

        /// <summary>
        /// Duration and start must be constant symbols. The file, group, channel and vector name
        /// strings are copied verbatim.
        /// </summary>
        private static IFWDataFileSegment TbToFwDataFileSegment(IDataFileSegment tbDataFileSegment)
        {
            if (tbDataFileSegment == null)
                return null;

            var fwStopTrigger = TbToFwWatcher(tbDataFileSegment.StopTrigger);
            var fwDuration = TbToFwConstSymbol(tbDataFileSegment.Duration);
            var fwStart = TbToFwConstSymbol(tbDataFileSegment.Start);

            // Any other interpolation value throws.
            FWInterpolationTypes interpolationType;
            switch (tbDataFileSegment.Interpolation)
            {
                case InterpolationTypes.Cubic:
                    interpolationType = FWInterpolationTypes.Cubic;
                    break;
                case InterpolationTypes.Linear:
                    interpolationType = FWInterpolationTypes.Linear;
                    break;
                case InterpolationTypes.Zoh:
                    interpolationType = FWInterpolationTypes.Zoh;
                    break;
                case InterpolationTypes.eNearest:
                    interpolationType = FWInterpolationTypes.eNearest;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            var fwResult = new NIVSFWDataFileSegment
            {
                Duration = fwDuration,
                StopTrigger = fwStopTrigger,
                Start = fwStart,
                Interpolation = interpolationType,
                Comment = tbDataFileSegment.Comment,
                GroupName = tbDataFileSegment.GroupName,
                GroupSource = tbDataFileSegment.GroupSource,
                ChannelPath = tbDataFileSegment.ChannelPath,
                GroupPath = tbDataFileSegment.GroupPath,
                ChannelSource = tbDataFileSegment.ChannelSource,
                TimeVectorName = tbDataFileSegment.TimeVectorName,
                DataVectorName = tbDataFileSegment.DataVectorName,
                FileName = tbDataFileSegment.FileName
            };

            return fwResult;
        }

        /// <summary>
        /// Offset, phase, period and amplitude may be any symbol kind; duration must be constant.
        /// </summary>
        private IFWSineSegment TbToFwSineSegment(ISineSegment tbSegment)
        {
            if (tbSegment == null)
                return null;

            var fwDuration = TbToFwConstSymbol(tbSegment.Duration);
            var fwStopTrigger = TbToFwWatcher(tbSegment.StopTrigger);
            var fwOffset = TbToFwSymbol(tbSegment.Offset);
            var fwPhase = TbToFwSymbol(tbSegment.Phase);
            var fwPeriod = TbToFwSymbol(tbSegment.Period);
            var fwAmplitude = TbToFwSymbol(tbSegment.Amplitude);

            var fwSegment = new NIVSFWSineSegment
            {
                Duration = fwDuration,
                StopTrigger = fwStopTrigger,
                Offset = fwOffset,
                Comment = tbSegment.Comment,
                Phase = fwPhase,
                Period = fwPeriod,
                Amplitude = fwAmplitude
            };

            return fwSegment;
        }

        /// <summary>
        /// Start, stop and tau may be any symbol kind; duration must be constant.
        /// </summary>
        private IFWExpSegment TbToFwExpSegment(IExpSegment tbSegment)
        {
            if (tbSegment == null)
                return null;

            var fwDuration = TbToFwConstSymbol(tbSegment.Duration);
            var fwStopTrigger = TbToFwWatcher(tbSegment.StopTrigger);
            var fwStart = TbToFwSymbol(tbSegment.Start);
            var fwStop = TbToFwSymbol(tbSegment.Stop);
            var fwTau = TbToFwSymbol(tbSegment.Tau);

            var fwResult = new NIVSFWExpSegment
            {
                Duration = fwDuration,
                StopTrigger = fwStopTrigger,
                Comment = tbSegment.Comment,
                Start = fwStart,
                Stop = fwStop,
                Tau = fwTau
            };

            return fwResult;
        }

        /// <summary>
        /// Seed, like duration, must be a constant symbol, while mean and sigma may be any symbol
        /// kind.
        /// </summary>
        private IFWNoiseSegment TbToFwNoiseSegment(INoiseSegment tbSegment)
        {
            if (tbSegment == null)
                return null;

            var fwDuration = TbToFwConstSymbol(tbSegment.Duration);
            var fwStopTrigger = TbToFwWatcher(tbSegment.StopTrigger);
            var fwSeed = TbToFwConstSymbol(tbSegment.Seed);
            var fwMean = TbToFwSymbol(tbSegment.Mean);
            var fwSigma = TbToFwSymbol(tbSegment.Sigma);

            var fwResult = new NIVSFWNoiseSegment
            {
                Duration = fwDuration,
                StopTrigger = fwStopTrigger,
                Comment = tbSegment.Comment,
                Seed = fwSeed,
                Mean = fwMean,
                Sigma = fwSigma
            };

            return fwResult;
        }

        /// <summary>
        /// Null stays null. The duration check comes before the condition check; any other watcher
        /// kind throws UnexpectedErrorException.
        /// </summary>
        private static IFWWatcher TbToFwWatcher(IWatcher tbWatcher)
        {
            if (tbWatcher == null)
                return null;

            var durationWatcher = tbWatcher as IDurationWatcher;
            if (durationWatcher != null)
                return TbToFwDurationWatcher(durationWatcher);

            var conditionWatcher = tbWatcher as IConditionWatcher;
            if (conditionWatcher != null)
                return TbToFwConditionWatcher(conditionWatcher);

            throw new VSE.UnexpectedErrorException();
        }

        private static IFWDurationWatcher TbToFwDurationWatcher(IDurationWatcher tbDurationWatcher)
        {
            if (tbDurationWatcher == null)
                return null;

            // Only the duration value is passed on.
            return new NIVSFWDurationWatcher(tbDurationWatcher.Duration);
        }

        private static IFWConditionWatcher TbToFwConditionWatcher(IConditionWatcher tbConditionWatcher)
        {
            if (tbConditionWatcher == null)
                return null;

            // The condition is passed to the constructor and the timeout is copied afterwards.
            return new NIVSFWConditionWatcher(tbConditionWatcher.Condition)
            {
                TimeOut = tbConditionWatcher.TimeOut
            };
        }

        /// <summary>
        /// Dispatches in the order constant, string, signal, so an object implementing several of
        /// these interfaces takes the first match. A string symbol becomes a scalar variable symbol
        /// built from its string Value. Any other kind throws.
        /// </summary>
        private IFWSymbol TbToFwSymbol(ISymbol tbSymbol)
        {
            if (tbSymbol == null)
                return null;

            var tbConstSymbol = tbSymbol as IConstSymbol;
            if (tbConstSymbol != null)
                return TbToFwConstSymbol(tbConstSymbol);

            var tbScalarVarSymbol = tbSymbol as IStringSymbol;
            if (tbScalarVarSymbol != null)
                return TbToFwScalarVariableSymbol(tbScalarVarSymbol);

            var tbSignalSymbol = tbSymbol as ISignalSymbol;
            if (tbSignalSymbol != null)
                return TbToFwSignalSymbol(tbSignalSymbol);

            throw new VSE.UnexpectedErrorException();
        }

        /// <summary>
        /// Builds a new symbol holding the same Value.
        /// </summary>
        private static IFWConstSymbol TbToFwConstSymbol(IConstSymbol tbConstSymbol)
        {
            if (tbConstSymbol == null)
                return null;

            return new NIVSFWConstSymbol
            {
                Value = tbConstSymbol.Value
            };
        }

        private static IFWScalarVariableSymbol TbToFwScalarVariableSymbol(IStringSymbol tbScalarVariableSymbol)
        {
            if (tbScalarVariableSymbol == null)
                return null;
            return new NIVSFWScalarVariableSymbol(tbScalarVariableSymbol.Value);
        }

        /// <summary>
        /// Conversion goes through TbToFwSignalDescription and so uses the shared map, which means
        /// a referenced description is converted once per set conversion. A referenced description
        /// that is not itself in the source set is still converted and cached, but it is not added
        /// to the target set.
        /// </summary>
        private IFWSignalSymbol TbToFwSignalSymbol(ISignalSymbol tbSignalSymbol)
        {
            if (tbSignalSymbol == null)
                return null;

            var fwSignalDescription = TbToFwSignalDescription(tbSignalSymbol.Signal);

            return new NIVSFWSignalSymbol
            {
                Signal = fwSignalDescription
            };
        }
    }
}
