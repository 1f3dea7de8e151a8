/*
 * Runs one measurement acquisition against a testbench port. Configurations are set while the
 * acquisition is Stopped. Start validates them, creates a capture on the port of the first
 * variable, starts it with a result writer, and chains a DataFetcher into a CapturedDataManager
 * that feeds the shared ELNELIOAcquisitionRecorder. Stop shuts down the fetcher, then the capture,
 * then the recorder, and reports the last error it collected. Every state change runs under
 * theLock and checks State: the configuration setter, ClearConfiguration and Start need Stopped,
 * and Stop needs Started. Start accepts only one configuration, and all of its variables must come
 * from one measuring port.
 */
using ASAM.XIL.Implementation.VeriStand.Framework.Error;
using ASAM.XIL.Implementation.VeriStand.Framework.Measuring.DataManager;
using ASAM.XIL.Implementation.VeriStand.Framework.Properties;
using ASAM.XIL.Interfaces.Framework;
using ASAM.XIL.Interfaces.Framework.Common.Watcher;
using ASAM.XIL.Interfaces.Framework.Configuration;
using ASAM.XIL.Interfaces.Framework.Error;
using ASAM.XIL.Interfaces.Framework.Measuring;
using ASAM.XIL.Interfaces.Framework.Measuring.Enum;
using ASAM.XIL.Interfaces.Framework.Variables;
using ASAM.XIL.Interfaces.Testbench;
using ASAM.XIL.Interfaces.Testbench.Common.Capturing;
using ASAM.XIL.Interfaces.Testbench.Common.Error;
using ASAM.XIL.Interfaces.Testbench.Common.WatcherHandling;
using ASAM.XIL.Interfaces.Testbench.ECUMPort;
using ASAM.XIL.Interfaces.Testbench.MAPort;
using ASAM.XIL.Interfaces.Testbench.NetworkPort;
using NationalInstruments.VeriStand;
using NationalInstruments.VeriStand.RealTimeSequenceDefinitionApiUtilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Measuring {
    internal class ELNELIOAcquisition : IAcquisition {
        /// <summary>
        /// The recorder is created once and reused across runs, so its configuration survives
        /// between Start calls. A start time of -1 means no run is active.
        /// </summary>
        public ELNELIOAcquisition(IFramework activeFramework) {
            theLock = new object();
            this.activeFramework = activeFramework;
            configurations = null;
            State = AcquisitionState.Stopped;
            acquisitionStartTime = -1;
            acquisitionRecorder = new ELNELIOAcquisitionRecorder();
            allMeasuredVariables = new List<IScalarVariable>();
        }

        public IAcquisitionRecorder AcquisitionRecorder => acquisitionRecorder;

        public double AcquisitionStartTime => acquisitionStartTime;

        /// <summary>
        /// The getter returns a new list on each call, so changes a caller makes to it never reach
        /// the stored configurations. A null store gives an empty list rather than null.
        /// </summary>
        public IList<IAcquisitionConfiguration> Configurations {
            get {
                lock (theLock) {
                    return configurations == null
                        ? new List<IAcquisitionConfiguration>()
                        : new List<IAcquisitionConfiguration>(configurations);
                }
            }
            set {
                lock (theLock) {
                    CheckState(AcquisitionState.Stopped);

                    if (value == null || value.Count == 0) {
                        throw AsamExceptionFactory.Create_eMEASURING_INVALID_CONFIGURATIONS();
                    }

                    // Any stops at the first name that HashSet.Add rejects. For names "A", "B",
                    // "A", the third entry fails and the whole list is refused.
                    var configurationNames = new HashSet<string>();
                    if (value.Any(acquisitionConfiguration => !configurationNames.Add(acquisitionConfiguration.Name))) {
                        throw AsamExceptionFactory.Create_eMEASURING_INVALID_CONFIGURATIONS();
                    }
                    // The list is copied, so later changes to the caller's list have no effect
                    // here. The configuration objects themselves are shared, not copied.
                    configurations = new List<IAcquisitionConfiguration>(value);
                }
            }
        }

        public IList<IRecorder> Recorders => throw new NotImplementedException();

        public ulong Resynchronization {
            get => throw new NotImplementedException();
            set => throw new NotImplementedException();
        }

        public AcquisitionState State { get; private set; }

        public IRecorder AddNewRecorder() {
            throw new NotImplementedException();
        }

        /// <summary>
        /// After this call, Start fails with NO_ACQUISITION_CONFIG_DEFINED until configurations are
        /// set again.
        /// </summary>
        public void ClearConfiguration() {
            lock (theLock) {
                CheckState(AcquisitionState.Stopped);
                configurations = null;
            }
        }

        /// <summary>
        /// These factory methods neither read nor change acquisition state, so they take no lock
        /// and work in any state.
        /// </summary>
        public IAcquisitionConfiguration CreateAcquisitionConfiguration() {
            return new ELNELIOAcquisitionConfiguration();
        }

        public IRecorderResultReader CreateRecorderResultReader() {
            return new ELNELIORecorderResultReader();
        }

        public IRecorderResultWriter CreateRecorderResultWriter() {
            return new ELNELIORecorderResultWriter();
        }

        public void RemoveRecorder(IRecorder recorder) {
            throw new NotImplementedException();
        }

        public void Start() {
            lock (theLock) {
                // The state is checked first, so a running acquisition keeps its variables. The
                // variables from the previous run are cleared before the checks below, so this
                // happens even if they then throw.
                CheckState(AcquisitionState.Stopped);
                // allMeasuredVariables holds the variables from the last successful Start. Their
                // signals are cleared here so that values from the previous run do not carry over
                // into this one.
                foreach (var variable in allMeasuredVariables) {
                    try {
                        variable.ClearSignal();
                    } catch (NullReferenceException) {
                        // The variable will be cleared on a running capture,
                        // so consuming the exception is fine.
                    }
                }

                allMeasuredVariables.Clear();

                // Validation runs in this order: acquisition-level checks, then the single
                // configuration, then the recorder variables. configurations[0] is safe only
                // because ValidateAcquisition has rejected null and the setter has rejected empty
                // lists.
                ValidateAcquisition();

                var configuration = configurations[0];
                ValidateConfiguration(configuration);
                ValidateAcquisitionRecorderConfiguration(configuration);

                ICapture capture = null;
                try {
                    // Taking the port from the first variable is enough, because
                    // ValidateConfiguration has already required every variable to share it.
                    var port = configuration.Variables[0].PortInstance;
                    var testbench = GetTestbench(port.Name);

                    capture = CreateCapture(configuration, port, testbench);

                    // The writer must be created inside the try block since it may throw a TestbenchPortException
                    ICaptureResultWriter captureResultWriter = null;

                    try {
                        // The named writer is tried first, and any exception it throws is
                        // swallowed. A null result, either returned or left after a failure, falls
                        // back to the plain memory writer.
                        captureResultWriter = testbench.CapturingFactory.CreateCaptureResultWriterByName("NationalInstruments.VeriStand.ReadOnceMemoryWriter");
                    }
                    catch { }

                    if (captureResultWriter == null) {
                        captureResultWriter = testbench.CapturingFactory.CreateCaptureResultMemoryWriter();
                    }

                    capture.Start(captureResultWriter);
                } catch (TestbenchPortException e) {
                    // The finally block throws the wrapped start error even if capture.Stop
                    // throws, so the stop failure is replaced by ERROR_STARTING_MEASUREMENT.
                    // Exceptions that are not TestbenchPortException pass through without stopping
                    // the capture.
                    try {
                        capture?.Stop();
                    } finally {
                        throw AsamExceptionFactory.CreateError(FrameworkErrorCodes.ERROR_STARTING_MEASUREMENT, e);
                    }
                }

                try {
                    // The start time is the fractional number of seconds between
                    // Utils.UnixEpochTime and now in UTC. The same value is passed to the recorder
                    // below.
                    acquisitionStartTime = (DateTime.UtcNow - Utils.UnixEpochTime).TotalSeconds;
                    activeCapture = capture;

                    fetcher = new DataFetcher(activeCapture);
                    // Configurations[0] goes through the getter and takes theLock again. Monitor
                    // locks are reentrant, so the same thread does not block itself here.
                    dataManager = new CapturedDataManager(activeFramework, Configurations[0], acquisitionRecorder);

                    // Data flows from fetcher to dataManager to acquisitionRecorder. The chain is
                    // wired before fetcher.Start so that no fetched data arrives without a
                    // consumer.
                    fetcher.RegisterConsumer(dataManager);
                    dataManager.RegisterConsumer(acquisitionRecorder);

                    // The variables are collected so that the next Start can clear their signals,
                    // even after this run has stopped.
                    foreach (var acqconfiguration in configurations) {
                        foreach (var v in acqconfiguration.Variables) {
                            allMeasuredVariables.Add(v);
                        }
                    }

                    // The recorder's data logger is rebuilt before the fetcher starts, so data
                    // delivered from the first fetch has somewhere to go.
                    acquisitionRecorder.ResetRecorderResult(configurations, acquisitionStartTime);

                    fetcher.Start();
                } catch {
                    // The capture started above is stopped again, so a failed start leaves none
                    // running.
                    activeCapture = null;
                    try {
                        // capture is non-null here, because capture.Start returned without error
                        // before this block was reached.
                        capture.Stop();
                    } catch {
                        // The failure to start is the one reported.
                    }
                    throw;
                }

                // State becomes Started only after everything above has succeeded. Any exception
                // leaves the acquisition in Stopped, with no capture running.
                State = AcquisitionState.Started;
            }
        }

        public void StartAllRecorders() {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Stop does not end early on a failure. Each teardown step runs even if an earlier one
        /// fails, and the acquisition always ends in Stopped, so a failed Stop still allows a new
        /// Start.
        /// </summary>
        public void Stop() {
            lock (theLock) {
                CheckState(AcquisitionState.Started);

                var currentCapture = activeCapture;
                // activeCapture is cleared before the teardown steps, so it never points to a
                // capture that may be half stopped.
                activeCapture = null;

                // Only the last error is reported, in this priority: a recorder stop failure beats
                // fetcher.ErrorOut, which beats a capture stop failure, which beats a fetcher stop
                // failure.
                Exception lastException = null;
                try {
                    fetcher.Stop();
                }
                catch (Exception ex) {
                    lastException = ex;
                }

                try {
                    currentCapture.Stop();
                }
                catch (Exception ex) {
                    lastException = ex;
                }

                // ErrorOut carries an error the fetcher recorded during the run. It is reported
                // here even when every stop call succeeded.
                if (fetcher.ErrorOut != null) {
                    lastException = fetcher.ErrorOut;
                }

                try {
                    acquisitionRecorder.Stop();
                } catch(Exception ex) {
                    lastException = ex;
                }

                acquisitionStartTime = -1;
                State = AcquisitionState.Stopped;

                if (lastException != null) {
                    throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(lastException);
                }
            }
        }

        public void StopAllRecorders() {
            throw new NotImplementedException();
        }

        /// <summary>
        /// variableNames maps each abstract identifier to its testbench label. The capture measures
        /// the labels, and the watcher factory uses the map to resolve the names used in trigger
        /// conditions.
        /// </summary>
        private static void ConfigureCapture(
            ITestbench testbench,
            ICapture capture,
            IAcquisitionConfiguration configuration,
            IDictionary<string, string> variableNames)
        {
            capture.Downsampling = configuration.Downsampling;
            capture.Retriggering = configuration.Retriggering;
            capture.Variables = variableNames.Values.ToList();

            if (configuration.StartWatcher != null) {
                // This cast cannot fail here, because ValidateConfiguration has already required
                // the start watcher to be an IFWConditionWatcher.
                var condition = ((IFWConditionWatcher) configuration.StartWatcher).Condition;
                var startTriggerWatcher = testbench.WatcherFactory
                    .CreateConditionWatcher(condition, variableNames);
                capture.SetStartTriggerCondition(startTriggerWatcher, configuration.StartDelay);
            }

            if (configuration.StopWatcher != null) {
                IWatcher stopTriggerWatcher;
                // A stop watcher that is not a condition watcher is treated as a duration watcher.
                // Any other watcher type fails at the cast with InvalidCastException.
                if (configuration.StopWatcher is IFWConditionWatcher watcher) {
                    var condition = watcher.Condition;
                    stopTriggerWatcher = testbench.WatcherFactory
                        .CreateConditionWatcher(condition, variableNames);
                } else {
                    stopTriggerWatcher = testbench.WatcherFactory
                        .CreateDurationWatcher(((IFWDurationWatcher) configuration.StopWatcher).Duration);
                }
                capture.SetStopTriggerCondition(stopTriggerWatcher, configuration.StopDelay);
            }
        }

        private static void ValidateVariablesAreFromTheSamePort(IAcquisitionConfiguration configuration, IPort port)
        {
            // Validate that the variables are from the same port
            foreach (var variable in configuration.Variables) {
                // Ports are compared with Equals on PortInstance. With one variable, the check
                // compares the port with itself and passes.
                if (!variable.PortInstance.Equals(port)) {
                    throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(Resources.VariablesFromMultiplePorts);
                }
            }
        }

        private static void ValidateTriggerVariables(string condition, List<string> acquisitionVariables)
        {
            // Every variable name parsed from the condition must be among the measured abstract
            // identifiers. For example, the condition "x > y" with only "x" measured throws
            // TRIGGER_CONDITION_CONTAINS_UNMEASURED_VARIABLES.
            var usedVariables = ExpressionUtilities.GetVariableNames(condition, out _, out _);
            foreach (var usedVariable in usedVariables) {
                if (!acquisitionVariables.Contains(usedVariable)) {
                    throw AsamExceptionFactory.CreateError(FrameworkErrorCodes.TRIGGER_CONDITION_CONTAINS_UNMEASURED_VARIABLES);
                }
            }
        }

        /// <summary>
        /// The current State must be one of allowedStates, or eMEASURING_INVALID_ACQUISITIONSTATE
        /// is thrown. Callers in this class each pass a single state.
        /// </summary>
        private void CheckState(params AcquisitionState[] allowedStates) {
            if (!allowedStates.Contains(State)) {
                throw AsamExceptionFactory.Create_eMEASURING_INVALID_ACQUISITIONSTATE();
            }
        }

        /// <summary>
        /// The checks run in this order: no configurations, framework not configured, more than one
        /// configuration, then duplicate variables. The first failing check decides the error.
        /// </summary>
        private void ValidateAcquisition() {
            if (configurations == null) {
                throw AsamExceptionFactory.CreateError(FrameworkErrorCodes.NO_ACQUISITION_CONFIG_DEFINED);
            }

            if (activeFramework.Configuration == null) {
                throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(Resources.FrameworkNotInitializedForAcquisition);
            }

            if (configurations.Count > 1) {
                throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(Resources.MultipleAcquisitionConfigurationIsNotSupported);
            }

            if (AcquisitionContainsDuplicatedVariables()) {
                throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(Resources.NonUniqueVariablesInAcquisition);
            }
        }

        /// <summary>
        /// Duplicates are found by AbstractIdentifier across every configuration, not by object
        /// identity. Configurations whose Variables are null are skipped, and the method returns at
        /// the first repeat.
        /// </summary>
        private bool AcquisitionContainsDuplicatedVariables()
        {
            var uniqueVariables = new HashSet<string>();
            
            foreach (var config in configurations) {
                if (config.Variables == null) {
                    continue;
                }

                foreach(var v in config.Variables) { 
                    if (!uniqueVariables.Add(v.AbstractIdentifier)) {
                        return true;
                    }
                }
            }
            return false;
        } 

        /// <summary>
        /// Start calls this method only after ValidateAcquisition, so configuration here is the
        /// single accepted one.
        /// </summary>
        private void ValidateConfiguration(IAcquisitionConfiguration configuration) {
            if (configuration.Variables == null || configuration.Variables.Count == 0) {
                throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(Resources.NoAcquisitionVariablesWereSet);
            }

            IPort port;
            try {
                // Any exception thrown while reading PortInstance is wrapped as eFW_OTHER_FAIL.
                port = configuration.Variables[0].PortInstance;
            } catch(Exception e) {
                throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(e);
            }

            // Only MA, ECUM and network ports pass this check. Other port kinds are rejected with
            // PortDoesNotSupportMeasuring.
            if (!(port is IMAPort) && !(port is IECUMPort) && !(port is INetworkPort)) {
                throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(Resources.PortDoesNotSupportMeasuring);
            }

            ValidateVariablesAreFromTheSamePort(configuration, port);
            ValidateVariablesDataTypes(configuration.Variables);

            var acquisitionVariables = configuration.Variables.Select(x => x.AbstractIdentifier).ToList();

            // A start watcher must be a condition watcher. A stop watcher can be of another kind,
            // and only condition stop watchers have their variables checked.
            if (configuration.StartWatcher != null) {
                if (!(configuration.StartWatcher is IFWConditionWatcher startConditionWatcher)) {
                    throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(Resources.ConditionWatcherExpectedAsStartTrigger);
                }

                ValidateTriggerVariables(startConditionWatcher.Condition, acquisitionVariables);
            }

            if (configuration.StopWatcher is IFWConditionWatcher stopConditionWatcher) {
                ValidateTriggerVariables(stopConditionWatcher.Condition, acquisitionVariables);
            }
        }

        /// <summary>
        /// Validates that the configuration variables exist in the acquisition recorder configuration.
        /// </summary>
        /// <param name="configuration"></param>
        private void ValidateAcquisitionRecorderConfiguration(IAcquisitionConfiguration configuration) {
            IList<IScalarVariable> acquisitionRecorderVariables;
            try {
                // Any failure while reading the recorder's variables is reported as
                // UnexpectedErrorException, not as the original error.
                acquisitionRecorderVariables = AcquisitionRecorder.Configuration.Variables;
            } catch {
                throw new UnexpectedErrorException();
            }

            ValidateRecorderConfigurationVariables(configuration, acquisitionRecorderVariables, true);
        }

        /// <summary>
        /// Validates that the configuration variables exist in the recorder configuration variables.
        /// </summary>
        /// <param name="configuration"></param>
        /// <param name="recorderConfigVariables"></param>
        /// <param name="isAcquisitionRecorder"></param>
        private void ValidateRecorderConfigurationVariables(
            IAcquisitionConfiguration configuration,
            IList<IScalarVariable> recorderConfigVariables,
            bool isAcquisitionRecorder = false)
        {
            // Each recorder variable must appear in the configuration's variables, matched through
            // the list's Contains. The recorder may hold a subset, and an empty recorder list
            // passes both checks.
            if (recorderConfigVariables.Any(v => !configuration.Variables.Contains(v))) {
                if (isAcquisitionRecorder) {
                    throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(Resources.InvalidAcquisitionRecorderConfigurationVariables);
                }
                throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(Resources.InvalidRecorderConfigurationVariables);
            }

            // The duplicate check compares the variable objects through Distinct. For example, the
            // same object listed twice fails with NonUniqueVariablesInRecorder.
            if (recorderConfigVariables.Distinct().Count() != recorderConfigVariables.Count) {
                throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(Resources.NonUniqueVariablesInRecorder);
            }
        }

        /// <summary>
        /// The loop stops at the first variable that is not mapped to a scalar testbench variable.
        /// An exception from the lookup is wrapped and rethrown at once.
        /// </summary>
        private void ValidateVariablesDataTypes(IList<IScalarVariable> variables)
        {
            var variablesAreValid = true;

            foreach (var variable in variables) {
                try {
                    if (!Variables.Utils.IsMappedToScalarTestbenchVariable(variable.AbstractIdentifier, activeFramework)) {
                        variablesAreValid = false;
                        break;
                    }
                } catch(Exception e) {
                    throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(e);
                }
            }

            if (!variablesAreValid) {
                throw AsamExceptionFactory.Create_eFW_OTHER_FAIL(Resources.NonScalarTbVariablesInAcquisition);
            }
        }

        private ITestbench GetTestbench(string portName) {
            ITestbenchFactory testbenchFactory;
            // A new factory is created on each call. The manifest folder is used only when
            // activeFramework is a Framework whose folder is non-empty.
            if (activeFramework is Framework framework && !String.IsNullOrEmpty(framework.TestbenchImplementationManifestFolder)) {
                testbenchFactory = new TestbenchFactory.Testbench.TestbenchFactory(framework.TestbenchImplementationManifestFolder);
            }
            else {
                testbenchFactory = new TestbenchFactory.Testbench.TestbenchFactory();
            }

            // The port definition is looked up by port name in the framework configuration. Its
            // vendor name, product name and product version select the testbench implementation.
            IPortDef portDef = activeFramework.Configuration.GetPortDef(portName);
            return testbenchFactory.CreateVendorSpecificTestbench(portDef.VendorName, portDef.ProductName, portDef.ProductVersion);
        }

        private ICapture CreateCapture(IAcquisitionConfiguration configuration, IPort port, ITestbench testbench) {
            // The ECUM port is checked before the MA port. Port kinds other than these and network
            // ports cannot reach this method, because ValidateConfiguration rejects them earlier.
            var ecumPort = port as IECUMPort;
            var maPort = port as IMAPort;
            var networkPort = port as INetworkPort;

            ICapture capture;
            // Labels are resolved before the capture is created, so a label lookup failure happens
            // before any capture exists.
            var variableDictionary = CreateVariableDictionary(configuration.Variables);
            if (ecumPort != null) {
                capture = ecumPort.CreateCapture(configuration.TaskName);
            }
            else if (maPort != null) {
                capture = maPort.CreateCapture(configuration.TaskName);
            }
            else if (networkPort != null) {
                throw new NotImplementedException();
            }
            else {
                throw new ArgumentOutOfRangeException();
            }

            ConfigureCapture(testbench, capture, configuration, variableDictionary);

            return capture;
        }

        private IDictionary<string, string> CreateVariableDictionary(IList<IScalarVariable> variables) {
            var dictionary = new Dictionary<string, string>();
            foreach (var variable in variables) {
                var label = Variables.Utils.GetTestbenchLabel(variable, activeFramework);
                // Dictionary.Add throws on a repeated identifier. ValidateAcquisition has already
                // rejected repeated identifiers before this point.
                dictionary.Add(variable.AbstractIdentifier, label);
            }

            return dictionary;
        }

        private double acquisitionStartTime;
        private IFramework activeFramework;
        private IList<IAcquisitionConfiguration> configurations;
        private ICapture activeCapture;
        private DataFetcher fetcher;
        private ELNELIOAcquisitionRecorder acquisitionRecorder;
        private CapturedDataManager dataManager;
        /// <summary>
        /// theLock guards configurations, State, activeCapture and the run objects. The public
        /// methods that read or change them take it.
        /// </summary>
        private object theLock;

        private IList<IScalarVariable> allMeasuredVariables;
    }
}
