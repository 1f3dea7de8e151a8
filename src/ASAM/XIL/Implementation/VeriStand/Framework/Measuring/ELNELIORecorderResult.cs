/*
 * Collects the result of a recording as a tree of tasks, acquisition configurations and variables,
 * and serves it through the recorder result and consumer interfaces. ResetRecorderResult rebuilds
 * an empty tree from the recorder's variables, placing each one under the task and acquisition
 * configuration that lists it. The consumer methods AddTask, AddTimeData, AddVariable and
 * AddVariableData then fill it with time stamps per task and function values per variable, and
 * AddData merges another result into it. A private RecordedData object owns three dictionaries:
 * tasks by name, acquisition configurations by name, and variable data by abstract identifier.
 * Each typed variable data object hands its task's time list and its own value list to the
 * variable's signal, and Save streams the whole result through a data logger to an MDF4 writer.
 */
using ASAM.XIL.Implementation.XILSupportLibrary;
using MappingObjectProvider = ASAM.XIL.Implementation.XILSupportLibrary.MappingObjectProvider;
using ASAM.XIL.Interfaces.Framework.Error;
using ASAM.XIL.Interfaces.Framework.Measuring;
using ASAM.XIL.Interfaces.Framework.Variables;
using ASAM.XIL.Interfaces.Framework.Variables.Quantities;
using ASAM.XIL.Interfaces.Framework.Variables.Quantities.ComplexQuantityData;
using ASAM.XIL.Interfaces.Framework.Variables.Units;
using ASAM.XIL.Implementation.VeriStand.Framework.Error;
using ASAM.XIL.Implementation.VeriStand.Framework.Measuring.DataManager;
using ASAM.XIL.Implementation.VeriStand.Framework.Properties;
using NI.USI;
using NationalInstruments.VeriStand;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Measuring
{
    /// <summary>
    /// The recorder result.
    /// </summary>
    class ELNELIORecorderResult : IRecorderResult, IRecorderResultConsumer
    {
        /// <summary>
        /// Replaced as a whole by ResetRecorderResult; every query and consumer method delegates to
        /// the object this field holds at the moment of the call.
        /// </summary>
        private RecordedData recordedData;

        /// <summary>
        /// Initializes a new instance of the <see cref="ELNELIORecorderResult"/> class.
        /// </summary>
        public ELNELIORecorderResult()
        {
            // Stays -1 until ResetRecorderResult or the public setter assigns a value.
            AcquisitionStartTime = -1;
            // Starts empty, so name queries return empty lists, type and unit queries return their
            // fallbacks, and abstract identifier lookups throw until something is added.
            recordedData = new RecordedData();
        }

        /// <summary>
        /// Gets or sets the acquisition start time.
        /// </summary>
        public double AcquisitionStartTime { get; set; }

        /// <summary>
        /// Gets all variables.
        /// </summary>
        public IList<IScalarVariable> Variables => recordedData.Variables.ToList();

        /// <summary>
        /// Gets all task names.
        /// </summary>
        /// <returns>List of tasknames.</returns>
        public IList<string> GetTaskNames()
        {
            // The names come from the task dictionary's keys, copied into a new list, so changing
            // the returned list does not change the recorded tasks.
            return recordedData.GetTaskNames();
        }

        /// <summary>
        /// Gets the port name of the task with the respective name.<br />
        /// Returns empty string if there is no task with the respective name.
        /// </summary>
        /// <param name="taskName">The task name.</param>
        /// <returns>The port name.</returns>
        public string GetPortName(string taskName)
        {
            // An unknown task gives an empty string, not an error.
            return recordedData.GetPortName(taskName);
        }

        /// <summary>
        /// Gets all acquisition configuration names for the respective task.<br />
        /// Returns empty list if there is no task with the respective name.
        /// </summary>
        /// <param name="taskName">The task name.</param>
        /// <returns>List of acquisition configuration names.</returns>
        public IList<string> GetAcquisitionConfigurationNames(string taskName)
        {
            // Returns a new list of the configuration names registered under that task; an unknown
            // task gives an empty list.
            return recordedData.GetAcquisitionConfigurationNames(taskName);
        }

        /// <summary>
        /// Gets all variable names for the respective task and acquisition configuration.<br />
        /// Returns empty list if there is no task with the respective name or no acquisition configuration with the respective name.
        /// </summary>
        /// <param name="taskName">The task name.</param>
        /// <param name="acquisitionConfigurationName">The acquisition configuration name.</param>
        /// <returns>List of variable names.</returns>
        public IList<string> GetVariableNames(string taskName, string acquisitionConfigurationName)
        {
            // The returned names are the abstract identifiers that the variables are keyed by
            // inside their acquisition configuration.
            return recordedData.GetVariableNames(taskName, acquisitionConfigurationName);
        }

        /// <summary>
        /// Gets the USI type of the respective variable for the respective task and acquisition configuration.<br />
        /// Returns <see cref="tUsiType.eINVALID_TYPE"/> if there is no task with the respective name or no acquisition configuration with the respective name and variable name.
        /// </summary>
        /// <param name="taskName">The task name.</param>
        /// <param name="acquisitionConfigurationName">The acquisition configuration name.</param>
        /// <param name="variableName">The variable name.</param>
        /// <returns>USI type of the variable.</returns>
        public tUsiType GetVariableUsiType(string taskName, string acquisitionConfigurationName, string variableName)
        {
            // Resolves the task first, then the configuration within that task, then the variable
            // by abstract identifier; a miss at any level yields the invalid type.
            return recordedData.GetVariableUsiType(taskName, acquisitionConfigurationName, variableName);
        }

        /// <summary>
        /// Gets the unit of the respective variable for the respective task and acquisition configuration.<br />
        /// Returns <see cref="MappingObjectProvider.SmartAccess.NeutralUnit"/> if there is no task with the respective name or no acquisition configuration with the respective name and variable name.
        /// </summary>
        /// <param name="taskName">The task name.</param>
        /// <param name="acquisitionConfigurationName">The acquisition configuration name.</param>
        /// <param name="variableName">The variable name.</param>
        /// <returns>The variable's unit.</returns>
        public IUnit GetVariableUnit(string taskName, string acquisitionConfigurationName, string variableName)
        {
            // Uses the same three-level lookup as the type query; a miss at any level, or a float
            // or integer variable without a unit, yields the neutral unit.
            return recordedData.GetVariableUnit(taskName, acquisitionConfigurationName, variableName);
        }

        /// <summary>
        /// Resets the recorder result and creates new contents from the respective acquisition configurations, acquisition recorder configuration and acquisition start time.
        /// </summary>
        /// <param name="acquisitionConfigurations">The acquisition configurations.</param>
        /// <param name="acquisitionRecorderConfiguration">The acquisition recorder configuration.</param>
        /// <param name="acquisitionStartTime">
        /// The acquisition start time.<br />
        /// It must not be smaller than 0 or infinite if equal to -1.
        /// </param>
        public void ResetRecorderResult(IList<IAcquisitionConfiguration> acquisitionConfigurations, IAcquisitionRecorderConfiguration acquisitionRecorderConfiguration, double acquisitionStartTime)
        {
            // The start time is stored before the rebuild, so it keeps the new value even if the
            // loop below throws.
            AcquisitionStartTime = acquisitionStartTime;

            // The new data is built on the side and swapped in only at the end, so a failure part
            // way leaves the previous contents in place.
            var newRecordedData = new RecordedData();

            // for the recorded data, the variables from the acquisition recorder configuration need to be used. Gets those in their updated state.
            foreach (IScalarVariable recorderConfVar in acquisitionRecorderConfiguration.Variables)
            {
                // The first acquisition configuration whose variables contain the same abstract
                // identifier wins; later configurations that list the same variable are ignored.
                IAcquisitionConfiguration foundAcqCfg = acquisitionConfigurations.FirstOrDefault(acqCfg => acqCfg.Variables.Any(variable => variable.AbstractIdentifier == recorderConfVar.AbstractIdentifier));

                // Every recorder variable must belong to one of the given acquisition
                // configurations, otherwise the whole reset fails.
                if (foundAcqCfg == null)
                {
                    throw new UnexpectedErrorException();
                }

                // A variable without a port instance records its task with an empty port name.
                var portName = string.Empty;

                if (recorderConfVar.PortInstance != null)
                {
                    portName = recorderConfVar.PortInstance.Name;
                }

                // TryAddTask ignores a task that already exists, so the port name of the first
                // variable seen for a task is kept. Example: variable a on port P and then
                // variable b on port Q, both in task T, give task T with port P.
                newRecordedData.TryAddTask(foundAcqCfg.TaskName, portName);
                // Throws if the abstract identifier is already present, and creates the
                // acquisition configuration under this task on first use; the task starts with an
                // empty time list that AddTimeData or AddData fill later.
                newRecordedData.AddVariable(foundAcqCfg.TaskName, foundAcqCfg.Name, recorderConfVar);
            }

            // Tasks and variables that are not in the recorder configuration do not carry over
            // from the previous contents.
            recordedData = newRecordedData;
        }

        /// <summary>
        /// Gets the signal by abstract identifier.
        /// </summary>
        /// <param name="acquisitionConfigurationName">Name of the acquisition configuration.</param>
        /// <param name="abstractIdentifier">The abstract identifier.</param>
        /// <returns>The signal.</returns>
        public ICurveData GetSignalByAbstractIdentifier(string acquisitionConfigurationName, string abstractIdentifier)
        {
            // GetVariableByAbstractIdentifier throws when nothing is found, so Signal is never
            // read from null.
            return GetVariableByAbstractIdentifier(acquisitionConfigurationName, abstractIdentifier).Signal;
        }

        /// <summary>
        /// Gets the variable by abstract identifier.
        /// </summary>
        /// <param name="acquisitionConfigurationName">Name of the acquisition configuration.</param>
        /// <param name="abstractIdentifier">The abstract identifier.</param>
        /// <returns>The variable.</returns>
        public IScalarVariable GetVariableByAbstractIdentifier(string acquisitionConfigurationName, string abstractIdentifier)
        {
            // Null here means that either the configuration name or the abstract identifier within
            // it is unknown; both cases end in the same error.
            var foundVar = recordedData.GetVariableByAbstractIdentifier(acquisitionConfigurationName, abstractIdentifier);            

            if (foundVar == null)
            {
                throw AsamExceptionFactory.CreateError(FrameworkErrorCodes.RecorderResultDoesNotContainVariableAbstractIdentifier, abstractIdentifier);
            }

            return foundVar;
        }

        /// <summary>
        /// Gets the variables by acquisition configuration name.
        /// </summary>
        /// <param name="acquisitionConfigurationName">Name of the acquisition configuration.</param>
        /// <returns>The list of variables.</returns>
        public IList<IScalarVariable> GetVariablesByAcquisitionConfigurationName(string acquisitionConfigurationName)
        {
            // Null only when the acquisition configuration name is unknown; a known configuration
            // without variables gives an empty sequence and no error.
            var foundVars = recordedData.GetVariablesByAcquisitionConfigurationName(acquisitionConfigurationName);

            if (foundVars == null)
            {
                throw AsamExceptionFactory.CreateError(FrameworkErrorCodes.RecorderResultDoesNotContainAcquisitionConfiguration, acquisitionConfigurationName);
            }

            // Copies the lazy projection into a new list, so callers get a snapshot rather than a
            // view onto the dictionary.
            return foundVars.ToList();
        }

        /// <summary>
        /// Saves the recorder result to a file using the respective <paramref name="writer"/>.
        /// </summary>
        /// <param name="writer">The <see cref="IRecorderResultWriter"/>.</param>
        public void Save(IRecorderResultWriter writer)
        {
            try
            {
                // Only the MDF4 writer type is accepted; any other type raises a VeriStand error
                // that the catch below wraps again.
                if (writer.Type != MeasuringCommon.Mdf4FileType)
                {
                    throw new VeriStandException(ErrorCode.RecorderResultWriterTypeNotFound, string.Format(Resources.UnsupportedType, MeasuringCommon.Mdf4FileType));
                }

                // The data logger is built from this result and the writer, is given the whole
                // result once, and is disposed when the block ends, also on an exception.
                using (IDataLogger dataLogger = DataLoggerFactory.CreateDataLogger(this, writer))
                {
                    dataLogger.AddData(this);
                }
            }
            catch (Exception ex)
            {
                // Every failure, the type check included, surfaces as one ASAM save error that
                // carries the writer's file name and the inner message.
                throw AsamExceptionFactory.CreateError(FrameworkErrorCodes.RecorderResultSave_TargetException, writer.FileName, ex.Message);
            }
        }

        /// <summary>
        /// Adds the task with the respective name, port name and time data.
        /// </summary>
        /// <param name="taskName">The task name.</param>
        /// <param name="portName">The port name.</param>
        /// <param name="timeData">The initial time data.</param>
        public void AddTask(string taskName, string portName, List<IFloatQuantity> timeData)
        {
            // Throws if the task name exists; the given list itself becomes the task's time list,
            // so later appends through AddTimeData also grow the caller's list.
            recordedData.AddTask(taskName, portName, timeData);
        }

        /// <summary>
        /// Adds the respective time data for a task with the respective name.
        /// </summary>
        /// <param name="taskName">The task name.</param>
        /// <param name="timeData">The time data.</param>
        public void AddTimeData(string taskName, IList<IFloatQuantity> timeData)
        {
            // The task must exist; the values are appended after those already held, in the given
            // order.
            recordedData.AddTimeValues(taskName, timeData);
        }

        /// <summary>
        /// Adds the respective variable to a task with the respective name and an acquisition configuration with the respective name.
        /// </summary>
        /// <param name="taskName">The task name.</param>
        /// <param name="acquisitionConfigurationName">The acquisition configuration name.</param>
        /// <param name="variable">The variable</param>
        public void AddVariable(string taskName, string acquisitionConfigurationName, IScalarVariable variable)
        {
            // The same rules apply as during a reset: the task must already exist, the abstract
            // identifier must be new, and the configuration is created on first use.
            recordedData.AddVariable(taskName, acquisitionConfigurationName, variable);
        }

        /// <summary>
        /// Adds the respective boolean data for a variable with the respective abstract identifier.
        /// </summary>
        /// <param name="abstractIdentifier">The abstract identifier.</param>
        /// <param name="variableData">The variable data as a list of boolean quantities.</param>
        public void AddVariableData(string abstractIdentifier, IList<IBoolQuantity> variableData)
        {
            // The variable must exist; boolean values are converted when the variable holds floats
            // or integers, and a string variable throws NotSupportedException.
            recordedData.AddFcnValues(abstractIdentifier, variableData);
        }

        /// <summary>
        /// Adds the respective float data for a variable with the respective abstract identifier.
        /// </summary>
        /// <param name="abstractIdentifier">The abstract identifier.</param>
        /// <param name="variableData">The variable data as a list of float quantities.</param>
        public void AddVariableData(string abstractIdentifier, IList<IFloatQuantity> variableData)
        {
            // Float values are stored as they are for float variables, converted for boolean and
            // integer variables, and rejected by string variables.
            recordedData.AddFcnValues(abstractIdentifier, variableData);
        }

        /// <summary>
        /// Adds the respective integer data for a variable with the respective abstract identifier.
        /// </summary>
        /// <param name="abstractIdentifier">The abstract identifier.</param>
        /// <param name="variableData">The variable data as a list of integer quantities.</param>
        public void AddVariableData(string abstractIdentifier, IList<IIntQuantity> variableData)
        {
            // Integer values are stored as they are for integer variables, converted for float and
            // boolean variables, and rejected by string variables.
            recordedData.AddFcnValues(abstractIdentifier, variableData);
        }

        /// <summary>
        /// Adds the respective string data for a variable with the respective abstract identifier.
        /// </summary>
        /// <param name="abstractIdentifier">The abstract identifier.</param>
        /// <param name="variableData">The variable data as a list of string quantities.</param>
        public void AddVariableData(string abstractIdentifier, IList<IStringQuantity> variableData)
        {
            // Only string variables accept string values; every other variable type throws
            // NotSupportedException.
            recordedData.AddFcnValues(abstractIdentifier, variableData);
        }

        /// <summary>
        /// Takes over the recorded data from a differently recorded recorded result.
        /// </summary>
        /// <param name="recorderResult">The other recorder result.</param>
        public void AddData(ELNELIORecorderResult recorderResult)
        {
            // Only tasks and variables present in both results are merged; entries that exist only
            // in the other result are dropped.
            recordedData.AddValues(recorderResult.recordedData);
        }

        /// <summary>
        /// Root of the tree: tasks own their configurations, while the two other dictionaries give
        /// direct access to configurations and variables without going through a task.
        /// </summary>
        private class RecordedData
        {
            /// <summary>
            /// Keyed by task name.
            /// </summary>
            private Dictionary<string, TaskData> tasks;
            /// <summary>
            /// Keyed by configuration name alone, across all tasks, so a configuration name can be
            /// registered under only one task.
            /// </summary>
            private Dictionary<string, AcquisitionConfigurationData> acquisitionConfigurations;
            /// <summary>
            /// Keyed by abstract identifier across all tasks and configurations; this dictionary is
            /// what makes an identifier unique in the whole result.
            /// </summary>
            private Dictionary<string, VariableData> variables;

            public RecordedData()
            {
                tasks = new Dictionary<string, TaskData>();
                acquisitionConfigurations = new Dictionary<string, AcquisitionConfigurationData>();
                variables = new Dictionary<string, VariableData>();
            }

            /// <summary>
            /// A lazy projection over the dictionary; callers that need a stable list copy it, as
            /// the outer Variables property does.
            /// </summary>
            public IEnumerable<IScalarVariable> Variables => variables.Values.Select(vd => vd.ScalarVariable);

            public IList<string> GetTaskNames()
            {
                return tasks.Keys.ToList();
            }

            public string GetPortName(string taskName)
            {
                // Each task-based query starts with this lookup and returns its own fallback on a
                // miss instead of throwing.
                if (!tasks.TryGetValue(taskName, out TaskData taskData))
                {
                    return string.Empty;
                }

                return taskData.PortName;
            }

            public IList<string> GetAcquisitionConfigurationNames(string taskName)
            {
                if (!tasks.TryGetValue(taskName, out TaskData taskData))
                {
                    return new List<string>();
                }

                return taskData.GetAcquisitionConfigurationNames();
            }

            public IList<string> GetVariableNames(string taskName, string acquisitionConfigurationName)
            {
                if (!tasks.TryGetValue(taskName, out TaskData taskData))
                {
                    return new List<string>();
                }

                return taskData.GetVariableNames(acquisitionConfigurationName);
            }

            public tUsiType GetVariableUsiType(string taskName, string acquisitionConfigurationName, string variableName)
            {
                if (!tasks.TryGetValue(taskName, out TaskData taskData))
                {
                    return tUsiType.eINVALID_TYPE;
                }

                return taskData.GetVariableUsiType(acquisitionConfigurationName, variableName);
            }

            public IUnit GetVariableUnit(string taskName, string acquisitionConfigurationName, string variableName)
            {
                if (!tasks.TryGetValue(taskName, out TaskData taskData))
                {
                    return MappingObjectProvider.SmartAccess.NeutralUnit;
                }

                return taskData.GetVariableUnit(acquisitionConfigurationName, variableName);
            }

            /// <summary>
            /// Skips the task level because a configuration name is unique on its own.
            /// </summary>
            public IScalarVariable GetVariableByAbstractIdentifier(string acquisitionConfigurationName, string abstractIdentifier)
            {
                if (!acquisitionConfigurations.TryGetValue(acquisitionConfigurationName, out AcquisitionConfigurationData acqCfgData))
                {
                    return null;
                }

                return acqCfgData.GetVariableByAbstractIdentifier(abstractIdentifier);
            }

            public IEnumerable<IScalarVariable> GetVariablesByAcquisitionConfigurationName(string acquisitionConfigurationName)
            {
                if (!acquisitionConfigurations.TryGetValue(acquisitionConfigurationName, out AcquisitionConfigurationData acqCfgData))
                {
                    return null;
                }

                return acqCfgData.Variables;
            }

            public bool HasTask(string taskName)
            {
                return tasks.ContainsKey(taskName);
            }

            /// <summary>
            /// Throws on a duplicate name, unlike TryAddTask, which reports it through its return
            /// value.
            /// </summary>
            public void AddTask(string taskName, string portName, List<IFloatQuantity> timeValues)
            {
                if (HasTask(taskName))
                {
                    throw new UnexpectedErrorException();
                }

                tasks.Add(taskName, new TaskData(taskName, portName, timeValues));
            }

            /// <summary>
            /// Returns false and leaves the existing task, including its port name, untouched when
            /// the name is already taken.
            /// </summary>
            public bool TryAddTask(string taskName, string portName)
            {
                if (HasTask(taskName))
                {
                    return false;
                }

                tasks.Add(taskName, new TaskData(taskName, portName));

                return true;
            }

            public void AddTimeValues(string taskName, IList<IFloatQuantity> timeValues)
            {
                if (!tasks.TryGetValue(taskName, out TaskData taskData))
                {
                    throw new UnexpectedErrorException();
                }

                taskData.AddTimeValues(timeValues);
            }

            /// <summary>
            /// The rules, in order: the task must exist, the abstract identifier must be new across
            /// the whole result, and the configuration is looked up by name or created under this
            /// task.
            /// </summary>
            public void AddVariable(string taskName, string acquisitionConfigurationName, IScalarVariable variable)
            {
                if (!tasks.TryGetValue(taskName, out TaskData taskData))
                {
                    throw new UnexpectedErrorException();
                }

                if (variables.TryGetValue(variable.AbstractIdentifier, out VariableData varData))
                {
                    throw new UnexpectedErrorException();
                }

                // An existing configuration is reused even when it was created under another task;
                // the task name then serves only the existence check above.
                bool acqCfgDataFound = acquisitionConfigurations.TryGetValue(acquisitionConfigurationName, out AcquisitionConfigurationData acqCfgData);

                if (!acqCfgDataFound)
                {
                    // The constructor registers the new configuration with its task right away.
                    acqCfgData = new AcquisitionConfigurationData(acquisitionConfigurationName, taskData);
                }

                // The typed data constructor registers the data in the configuration's own
                // dictionary and passes the task's time list to the variable's signal.
                varData = CreateVariableDataForVariable(variable, acqCfgData);

                // Null means the variable is none of float, integer, boolean or string.
                if (varData == null)
                {
                    throw new UnexpectedErrorException();
                }

                variables.Add(variable.AbstractIdentifier, varData);

                // The configuration enters the name dictionary only after its first variable has
                // been created.
                if (!acqCfgDataFound)
                {
                    acquisitionConfigurations.Add(acquisitionConfigurationName, acqCfgData);
                }
            }

            /// <summary>
            /// The four overloads share one rule, that the abstract identifier must be known; the
            /// conversion is left to the typed variable data.
            /// </summary>
            public void AddFcnValues(string abstractIdentifier, IList<IBoolQuantity> values)
            {
                if (!variables.TryGetValue(abstractIdentifier, out VariableData varData))
                {
                    throw new UnexpectedErrorException();
                }

                varData.AddFcnValues(values);
            }

            public void AddFcnValues(string abstractIdentifier, IList<IFloatQuantity> values)
            {
                if (!variables.TryGetValue(abstractIdentifier, out VariableData varData))
                {
                    throw new UnexpectedErrorException();
                }

                varData.AddFcnValues(values);
            }

            public void AddFcnValues(string abstractIdentifier, IList<IIntQuantity> values)
            {
                if (!variables.TryGetValue(abstractIdentifier, out VariableData varData))
                {
                    throw new UnexpectedErrorException();
                }

                varData.AddFcnValues(values);
            }

            public void AddFcnValues(string abstractIdentifier, IList<IStringQuantity> values)
            {
                if (!variables.TryGetValue(abstractIdentifier, out VariableData varData))
                {
                    throw new UnexpectedErrorException();
                }

                varData.AddFcnValues(values);
            }

            public void AddValues(RecordedData otherRecordedData)
            {
                // Time values are appended per task name, so each task grows by the other result's
                // time stamps for that same task.
                foreach (var task in tasks)
                {
                    if (otherRecordedData.tasks.TryGetValue(task.Value.Name, out TaskData otherTask))
                    {
                        task.Value.AddTimeValues(otherTask.TimeValues);
                    }
                }

                // Function values are appended per abstract identifier; the switch reads the other
                // side's typed list and passes it to the overload that matches its type.
                foreach (var varData in variables.Values)
                {
                    if (otherRecordedData.variables.TryGetValue(varData.ScalarVariable.AbstractIdentifier, out VariableData otherVar))
                    {
                        // The casts hold because each subclass reports its own enum value.
                        switch (otherVar.VariableDataType)
                        {
                            case VariableData.Type.eBool:
                                varData.AddFcnValues(((BooleanVariableData)otherVar).FcnValues);
                                break;
                            case VariableData.Type.eFloat:
                                varData.AddFcnValues(((FloatVariableData)otherVar).FcnValues);
                                break;
                            case VariableData.Type.eInt:
                                varData.AddFcnValues(((IntVariableData)otherVar).FcnValues);
                                break;
                            case VariableData.Type.eString:
                                varData.AddFcnValues(((StringVariableData)otherVar).FcnValues);
                                break;
                            default:
                                // Cannot be reached with the four current subclasses; a new Type
                                // value needs a case here.
                                throw new ArgumentOutOfRangeException();
                        }
                    }
                }
            }

            /// <summary>
            /// Tests the interfaces in the order float, integer, boolean, string; the first match
            /// picks the subclass, and a variable that matches none gives null.
            /// </summary>
            private static VariableData CreateVariableDataForVariable(IScalarVariable variable, AcquisitionConfigurationData acqCfgData)
            {
                if (variable is IFloatVariable floatVar)
                {
                    return new FloatVariableData(floatVar, acqCfgData);
                }

                if (variable is IIntVariable intVar)
                {
                    return new IntVariableData(intVar, acqCfgData);
                }

                if (variable is IBoolVariable boolVar)
                {
                    return new BooleanVariableData(boolVar, acqCfgData);
                }

                if (variable is IStringVariable stringVar)
                {
                    return new StringVariableData(stringVar, acqCfgData);
                }

                return null;
            }
        }

        /// <summary>
        /// Holds one task's time stamps, which all variables of the task use as x values, and the
        /// acquisition configurations registered under it.
        /// </summary>
        private class TaskData
        {
            /// <summary>
            /// Not copied: it is the list passed to the constructor, or a new empty one from the
            /// short constructor.
            /// </summary>
            private readonly List<IFloatQuantity> timeValues;
            private IDictionary<string, AcquisitionConfigurationData> acquisitionConfigurations;

            public TaskData(string taskName, string portName)
                : this(taskName, portName, new List<IFloatQuantity>())
            {
            }

            public TaskData(string taskName, string portName, List<IFloatQuantity> initialTimeValues)
            {
                Name = taskName;
                PortName = portName;
                timeValues = initialTimeValues;
                acquisitionConfigurations = new Dictionary<string, AcquisitionConfigurationData>();
            }

            public string Name { get; }

            public string PortName { get; }

            /// <summary>
            /// Returns the live list, not a copy; the variable data constructors hand it to their
            /// signals.
            /// </summary>
            public IList<IFloatQuantity> TimeValues => timeValues;

            public IList<string> GetAcquisitionConfigurationNames()
            {
                return acquisitionConfigurations.Keys.ToList();
            }

            public IList<string> GetVariableNames(string acquisitionConfigurationName)
            {
                if (!acquisitionConfigurations.TryGetValue(acquisitionConfigurationName, out AcquisitionConfigurationData acqCfgData))
                {
                    return new List<string>();
                }

                return acqCfgData.GetVariableNames();
            }

            public tUsiType GetVariableUsiType(string acquisitionConfigurationName, string variableName)
            {
                if (!acquisitionConfigurations.TryGetValue(acquisitionConfigurationName, out AcquisitionConfigurationData acqCfgData))
                {
                    return tUsiType.eINVALID_TYPE;
                }

                return acqCfgData.GetVariableUsiType(variableName);
            }

            public IUnit GetVariableUnit(string acquisitionConfigurationName, string variableName)
            {
                if (!acquisitionConfigurations.TryGetValue(acquisitionConfigurationName, out AcquisitionConfigurationData acqCfgData))
                {
                    return MappingObjectProvider.SmartAccess.NeutralUnit;
                }

                return acqCfgData.GetVariableUnit(variableName);
            }

            /// <summary>
            /// Appends at the end; an empty input changes nothing.
            /// </summary>
            public void AddTimeValues(IList<IFloatQuantity> otherTimeData)
            {
                timeValues.AddRange(otherTimeData);
            }

            /// <summary>
            /// Called only from the AcquisitionConfigurationData constructor; a second
            /// configuration with the same name under one task throws.
            /// </summary>
            public void AddAcquisitionConfigurationData(AcquisitionConfigurationData acquisitionConfigurationData)
            {
                if (acquisitionConfigurations.ContainsKey(acquisitionConfigurationData.Name))
                {
                    throw new UnexpectedErrorException();
                }

                acquisitionConfigurations.Add(acquisitionConfigurationData.Name, acquisitionConfigurationData);
            }
        }

        /// <summary>
        /// One acquisition configuration: its name, its owning task, and its variable data keyed by
        /// abstract identifier.
        /// </summary>
        private class AcquisitionConfigurationData
        {
            private Dictionary<string, VariableData> variables;

            public AcquisitionConfigurationData(string name, TaskData taskData)
            {
                Name = name;
                ParentTask = taskData;
                // Registering in the constructor means creating the object is enough to attach it
                // to the task.
                taskData.AddAcquisitionConfigurationData(this);
                variables = new Dictionary<string, VariableData>();
            }

            public string Name { get; }

            public IEnumerable<IScalarVariable> Variables => variables.Values.Select(varData => varData.ScalarVariable);

            public TaskData ParentTask { get; }

            public IList<string> GetVariableNames()
            {
                return variables.Keys.ToList();
            }

            /// <summary>
            /// Maps data types to USI types: float to eSGL, integer to eS32, string to eSTR;
            /// boolean data and unknown names both give eINVALID_TYPE.
            /// </summary>
            public tUsiType GetVariableUsiType(string variableName)
            {
                if (!variables.TryGetValue(variableName, out VariableData varData))
                {
                    return tUsiType.eINVALID_TYPE;
                }

                tUsiType result;

                switch (varData.VariableDataType)
                {
                    case VariableData.Type.eFloat:
                        result = tUsiType.eSGL;
                        break;
                    case VariableData.Type.eInt:
                        result = tUsiType.eS32;
                        break;
                    case VariableData.Type.eString:
                        result = tUsiType.eSTR;
                        break;
                    case VariableData.Type.eBool:
                    default:
                        result = tUsiType.eINVALID_TYPE;
                        break;
                }

                return result;
            }

            public IUnit GetVariableUnit(string variableName)
            {
                if (!variables.TryGetValue(variableName, out VariableData varData))
                {
                    return MappingObjectProvider.SmartAccess.NeutralUnit;
                }

                // Float and integer data return their own unit or the neutral one; boolean and
                // string data always return the neutral unit from the base class.
                return varData.GetVariableUnit();
            }

            public IScalarVariable GetVariableByAbstractIdentifier(string abstractIdentifier)
            {
                if (!variables.TryGetValue(abstractIdentifier, out VariableData varData))
                {
                    return null;
                }

                return varData.ScalarVariable;
            }

            /// <summary>
            /// Called from the VariableData base constructor; duplicates throw here as well,
            /// although RecordedData already rejects them across the whole result.
            /// </summary>
            public void AddVariableData(VariableData variableData)
            {
                string absId = variableData.ScalarVariable.AbstractIdentifier;

                if (variables.ContainsKey(absId))
                {
                    throw new UnexpectedErrorException();
                }

                variables.Add(absId, variableData);
            }
        }

        /// <summary>
        /// Base for the four typed value stores; each subclass overrides the AddFcnValues overloads
        /// it accepts, and the rest throw NotSupportedException.
        /// </summary>
        private abstract class VariableData
        {
            public VariableData(IScalarVariable scalarVariable, AcquisitionConfigurationData acquisitionConfigurationData)
            {
                // ScalarVariable must be set before the self-registration below, because
                // AddVariableData reads its abstract identifier; the subclass fields are still
                // unset then and are not read during registration.
                ScalarVariable = scalarVariable;
                AcquisitionConfigurationData = acquisitionConfigurationData;
                acquisitionConfigurationData.AddVariableData(this);
            }

            public IScalarVariable ScalarVariable { get; }
            
            /// <summary>
            /// Tag used by the switches in AddValues and GetVariableUsiType to pick the typed list
            /// or the USI type without type tests.
            /// </summary>
            public enum Type
            {
                eBool,
                eFloat,
                eInt,
                eString,
            }

            public AcquisitionConfigurationData AcquisitionConfigurationData { get; }

            public abstract Type VariableDataType { get; }

            /// <summary>
            /// Default for data types that carry no unit, which here are boolean and string.
            /// </summary>
            public virtual IUnit GetVariableUnit()
            {
                return MappingObjectProvider.SmartAccess.NeutralUnit;
            }

            /// <summary>
            /// An input type that the subclass cannot store throws; each subclass overrides only
            /// the overloads it supports.
            /// </summary>
            public virtual void AddFcnValues(IList<IBoolQuantity> data)
            {
                throw new NotSupportedException();
            }

            public virtual void AddFcnValues(IList<IFloatQuantity> data)
            {
                throw new NotSupportedException();
            }

            public virtual void AddFcnValues(IList<IIntQuantity> data)
            {
                throw new NotSupportedException();
            }

            public virtual void AddFcnValues(IList<IStringQuantity> data)
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Stores float function values and converts boolean and integer input with ConvertToFloat.
        /// </summary>
        private class FloatVariableData : VariableData
        {
            IFloatVariable floatVariable;
            List<IFloatQuantity> fcnValues;

            public FloatVariableData(IFloatVariable floatVariable, AcquisitionConfigurationData acquisitionConfigurationData)
                : base(floatVariable, acquisitionConfigurationData)
            {
                this.floatVariable = floatVariable;
                // A new list for each variable; the signal is then given this list as its function
                // values and the task's time list as its x values.
                fcnValues = new List<IFloatQuantity>();

                ((IFloatFloatCurveData)floatVariable.Signal).XValues = acquisitionConfigurationData.ParentTask.TimeValues;
                ((IFloatFloatCurveData)floatVariable.Signal).FcnValues = fcnValues;
            }

            public override Type VariableDataType => Type.eFloat;

            public List<IFloatQuantity> FcnValues => fcnValues;

            public override IUnit GetVariableUnit()
            {
                // A null unit in the metadata falls back to the neutral unit.
                IUnit result = floatVariable.FrameworkMetaData.Unit;

                if (result != null)
                {
                    return result;
                }

                return MappingObjectProvider.SmartAccess.NeutralUnit;
            }

            public override void AddFcnValues(IList<IBoolQuantity> data)
            {
                // Converts item by item into a new list and appends it through the float overload,
                // so all stored values go through one path.
                List<IFloatQuantity> dataToAdd = data.Select(item => item.ConvertToFloat()).ToList();
                AddFcnValues(dataToAdd);
            }

            public override void AddFcnValues(IList<IFloatQuantity> data)
            {
                fcnValues.AddRange(data);
            }

            public override void AddFcnValues(IList<IIntQuantity> data)
            {
                List<IFloatQuantity> dataToAdd = data.Select(item => item.ConvertToFloat()).ToList();
                AddFcnValues(dataToAdd);
            }
        }

        /// <summary>
        /// Stores boolean function values and converts float and integer input with ConvertToBool.
        /// </summary>
        private class BooleanVariableData : VariableData
        {
            IBoolVariable _booleanVariable;
            List<IBoolQuantity> fcnValues;

            public BooleanVariableData(IBoolVariable booleanVariable, AcquisitionConfigurationData acquisitionConfigurationData)
                : base(booleanVariable, acquisitionConfigurationData)
            {
                _booleanVariable = booleanVariable;
                // Wired to the signal in the same way as the float data, with the task's time list
                // as x values.
                fcnValues = new List<IBoolQuantity>();

                ((IFloatBoolCurveData)booleanVariable.Signal).XValues = acquisitionConfigurationData.ParentTask.TimeValues;
                ((IFloatBoolCurveData)booleanVariable.Signal).FcnValues = fcnValues;
            }

            public override Type VariableDataType => Type.eBool;

            public List<IBoolQuantity> FcnValues => fcnValues;

            public override void AddFcnValues(IList<IBoolQuantity> data)
            {
                fcnValues.AddRange(data);
            }

            public override void AddFcnValues(IList<IFloatQuantity> data)
            {
                // Converts float input item by item before appending, so the stored list holds
                // only boolean quantities.
                List<IBoolQuantity> dataToAdd = data.Select(item => item.ConvertToBool()).ToList();
                AddFcnValues(dataToAdd);
            }

            public override void AddFcnValues(IList<IIntQuantity> data)
            {
                List<IBoolQuantity> dataToAdd = data.Select(item => item.ConvertToBool()).ToList();
                AddFcnValues(dataToAdd);
            }
        }

        /// <summary>
        /// Stores integer function values and converts boolean and float input with ConvertToInt.
        /// </summary>
        private class IntVariableData : VariableData
        {
            IIntVariable intVariable;
            List<IIntQuantity> fcnValues;

            public IntVariableData(IIntVariable intVariable, AcquisitionConfigurationData acquisitionConfigurationData)
                : base(intVariable, acquisitionConfigurationData)
            {
                this.intVariable = intVariable;
                // Wired to the signal in the same way as the float data, with the task's time list
                // as x values.
                fcnValues = new List<IIntQuantity>();

                ((IFloatIntCurveData)intVariable.Signal).XValues = acquisitionConfigurationData.ParentTask.TimeValues;
                ((IFloatIntCurveData)intVariable.Signal).FcnValues = fcnValues;
            }

            public override Type VariableDataType => Type.eInt;

            public List<IIntQuantity> FcnValues => fcnValues;

            public override IUnit GetVariableUnit()
            {
                // A null unit in the metadata falls back to the neutral unit, as for float data.
                IUnit result = intVariable.FrameworkMetaData.Unit;

                if (result != null)
                {
                    return result;
                }

                return MappingObjectProvider.SmartAccess.NeutralUnit;
            }

            public override void AddFcnValues(IList<IBoolQuantity> data)
            {
                List<IIntQuantity> dataToAdd = data.Select(item => item.ConvertToInt()).ToList();
                AddFcnValues(dataToAdd);
            }

            public override void AddFcnValues(IList<IFloatQuantity> data)
            {
                // Float input is converted with ConvertToInt; the handling of fractional parts is
                // left to that method.
                List<IIntQuantity> dataToAdd = data.Select(item => item.ConvertToInt()).ToList();
                AddFcnValues(dataToAdd);
            }

            public override void AddFcnValues(IList<IIntQuantity> data)
            {
                fcnValues.AddRange(data);
            }
        }

        /// <summary>
        /// Accepts only string values; the inherited overloads throw for boolean, float and integer
        /// input.
        /// </summary>
        private class StringVariableData : VariableData
        {
            IStringVariable stringVariable;
            List<IStringQuantity> fcnValues;

            public StringVariableData(IStringVariable stringVariable, AcquisitionConfigurationData acquisitionConfigurationData)
                : base(stringVariable, acquisitionConfigurationData)
            {
                this.stringVariable = stringVariable;
                // Wired to the signal in the same way as the other types, with the task's time
                // list as x values.
                fcnValues = new List<IStringQuantity>();

                ((IFloatStringCurveData)stringVariable.Signal).XValues = acquisitionConfigurationData.ParentTask.TimeValues;
                ((IFloatStringCurveData)stringVariable.Signal).FcnValues = fcnValues;
            }

            public override Type VariableDataType => Type.eString;

            public List<IStringQuantity> FcnValues => fcnValues;

            public override void AddFcnValues(IList<IStringQuantity> data)
            {
                // Appends in the given order after the values already held.
                fcnValues.AddRange(data);
            }
        }
    }
}
