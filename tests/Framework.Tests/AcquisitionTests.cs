/*
 * Tests the framework's acquisition: it configures one acquisition configuration and the recorder,
 * starts and stops them, and checks the recorded signals, time axes and error codes. Each test
 * runs inside With, which shuts the framework down even when an assertion throws. Helpers create
 * float variables, write quantities in a named unit, build the configuration "Config" with task
 * "Task", and read a variable's signal back as a float curve. The capture samples on a clock, so
 * tests wait or poll and then compare runs of values (repeats collapsed) rather than exact sample
 * counts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using ASAM.XIL.Implementation.VeriStand.Framework.Properties;
using ASAM.XIL.Interfaces.Framework;
using ASAM.XIL.Interfaces.Framework.Error;
using ASAM.XIL.Interfaces.Framework.Measuring;
using ASAM.XIL.Interfaces.Framework.Measuring.Enum;
using ASAM.XIL.Interfaces.Framework.Variables;
using ASAM.XIL.Interfaces.Framework.Variables.Quantities.ComplexQuantityData;
using Xunit;

namespace Framework.Tests
{
    public class AcquisitionTests
    {
        /// <summary>
        /// Records both variables under a start condition that holds at once and a stop condition
        /// that never holds, so only Stop ends the recording. It then checks the start time, the
        /// variable order, the rising time axis, the runs of values, and the error codes for an
        /// unknown identifier and an unknown configuration name.
        /// </summary>
        [Fact]
        public void RecordsTheValuesWrittenWhileStarted() => With(Sample.InitFramework(), framework =>
        {
            var speed = Float(framework, "EngineSpeed");
            var distance = Float(framework, "Distance");
            IAcquisition acquisition = framework.Acquisition;
            var configuration = Configure(framework, speed, distance);
            configuration.Downsampling = 2;
            configuration.Retriggering = -1;
            // The start condition holds at once; the stop condition never does.
            configuration.StartWatcher = framework.WatcherFactory.CreateConditionWatcher("EngineSpeed >= 0");
            configuration.StartDelay = 0;
            configuration.StopWatcher = framework.WatcherFactory.CreateConditionWatcher("Distance < 0");
            configuration.StopDelay = 0.01;
            // Taken before Start, so the recorded start time (seconds since the Unix epoch, as
            // UnixNow gives) must lie between this and the time read after Stop.
            double before = UnixNow();
            acquisition.Start();
            Assert.Equal(AcquisitionState.Started, acquisition.State);
            foreach (double value in new[] { 1.5, 2.5, 3.5 })
            {
                Write(framework, speed, value * 100, "rpm");
                Write(framework, distance, value, "km");
                // The capture samples on a clock: wait until a sample holding the value is recorded.
                var watch = Stopwatch.StartNew();
                // Polls Distance rather than sleeping for a fixed time. It compares against value
                // * 1000 because the recorder holds distance in metres: 1.5 km shows up as 1500.
                // LastOrDefault gives null while nothing is recorded, which never matches, and
                // each wait fails the test after 5 seconds.
                while (Signal(acquisition.AcquisitionRecorder.RecorderResult, "Distance").FcnValues.LastOrDefault()?.Value != value * 1000)
                {
                    Assert.True(watch.Elapsed.TotalSeconds < 5);
                    Thread.Sleep(10);
                }
            }
            acquisition.Stop();
            Assert.Equal(AcquisitionState.Stopped, acquisition.State);

            var result = acquisition.AcquisitionRecorder.RecorderResult;
            Assert.InRange(result.AcquisitionStartTime, before, UnixNow());
            var names = new[] { "EngineSpeed", "Distance" };
            // Variables come back in the order they were given to Configure, both overall and for
            // the configuration "Config".
            Assert.Equal(names, result.Variables.Select(v => v.AbstractIdentifier));
            Assert.Equal(names, result.GetVariablesByAcquisitionConfigurationName("Config").Select(v => v.AbstractIdentifier));
            var speeds = Signal(result, "EngineSpeed");
            var distances = Signal(result, "Distance");
            Assert.Equal(speeds.XValues.Count, speeds.FcnValues.Count);
            // Zip with Skip(1) pairs each time with the next one, so every sample time must be
            // strictly greater than the one before.
            Assert.All(speeds.XValues.Zip(speeds.XValues.Skip(1)), pair => Assert.True(pair.First.Value < pair.Second.Value));
            // Speed reads 0 before the first write, then 1.5, 2.5 and 3.5 times 100 give 150, 250
            // and 350 rpm; Runs drops the repeated samples between writes.
            Assert.Equal(new[] { 0.0, 150, 250, 350 }, Runs(speeds.FcnValues.Select(q => q.Value)));
            // Values come as the testbench holds them, in its label's unit: 1.5 km is 1500 m.
            Assert.Equal(new[] { 0.0, 1500, 2500, 3500 }, Runs(distances.FcnValues.Select(q => q.Value)));
            Assert.Equal("m", distances.FcnValues.Last().Unit.Name);
            // "Gear" was never added to the configuration, which gives code 9009; an unused
            // configuration name gives 9010.
            Code(9009, () => result.GetVariableByAbstractIdentifier("Config", "Gear"));
            Code(9010, () => result.GetVariablesByAcquisitionConfigurationName("Other"));
        });

        /// <summary>
        /// The start condition (&gt; 1000) is false at 500 when Start is called, becomes true at
        /// 1500, and the stop condition (&gt; 3000) fires at 3500. So 500 and the later 2000 are
        /// never recorded, while the sample that fires the stop is kept.
        /// </summary>
        [Fact]
        public void StartAndStopConditionsBoundTheRecordedSamples() => With(Sample.InitFramework(), framework =>
        {
            var speed = Float(framework, "EngineSpeed");
            var configuration = Configure(framework, speed, Float(framework, "Distance"));
            configuration.StartWatcher = framework.WatcherFactory.CreateConditionWatcher("EngineSpeed > 1000");
            configuration.StopWatcher = framework.WatcherFactory.CreateConditionWatcher("EngineSpeed > 3000");
            Write(framework, speed, 500, "rpm");
            framework.Acquisition.Start();
            foreach (double value in new[] { 1500, 3500, 2000 })
            {
                // The 300 ms pauses give the clocked capture time to sample each value before it
                // changes.
                Thread.Sleep(300);
                Write(framework, speed, value, "rpm");
            }
            Thread.Sleep(300);
            framework.Acquisition.Stop();

            Assert.Equal(new[] { 1500.0, 3500 }, Runs(Signal(framework.Acquisition.AcquisitionRecorder.RecorderResult, "EngineSpeed").FcnValues.Select(q => q.Value)));
        });

        /// <summary>
        /// With thinned, recorder downsampling of 1000000 keeps only the first sample. Otherwise a
        /// 0.05 s duration watcher plus a 0.05 s stop delay ends the recording near 0.1 s, well
        /// before the write of 7 at about 200 ms. Either way no sample can hold 7.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void RecorderDownsamplingOrADurationStopTriggerLeavesOnlyTheFirstSamples(bool thinned) => With(Sample.InitFramework(), framework =>
        {
            var speed = Float(framework, "EngineSpeed");
            var configuration = Configure(framework, speed);
            IAcquisition acquisition = framework.Acquisition;
            if (thinned)
            {
                acquisition.AcquisitionRecorder.Configuration.Downsampling = 1000000;
            }
            else
            {
                configuration.StopWatcher = framework.WatcherFactory.CreateDurationWatcher(0.05);
                configuration.StopDelay = 0.05;
            }
            acquisition.Start();
            Thread.Sleep(200);
            Write(framework, speed, 7, "rpm");
            Thread.Sleep(200);
            acquisition.Stop();

            // Thinned, only the sample taken at start is kept; else none after the duration and delay.
            var signal = Signal(acquisition.AcquisitionRecorder.RecorderResult, "EngineSpeed");
            Assert.InRange(signal.XValues.Count, 1, thinned ? 1 : int.MaxValue);
            // Sample times count from the acquisition start, so every kept time lies within the
            // 0.05 + 0.05 = 0.1 s window.
            Assert.All(signal.XValues, time => Assert.InRange(time.Value, 0, 0.1));
            Assert.All(signal.FcnValues, value => Assert.Equal(0.0, value.Value));
        });

        /// <summary>
        /// Checks the codes for bad setters and for calls made in the wrong state. 9006 is a
        /// downsampling of 0, 9004 an empty or null name, 9005 an empty variable list, and 9003 a
        /// null or empty configuration list or two configurations with the same name. 9015 is Stop
        /// while stopped, Start while started, replacing Configurations while started, and a second
        /// Stop.
        /// </summary>
        [Fact]
        public void SettersAndStateChangesAreChecked() => With(Sample.InitFramework(), framework =>
        {
            IAcquisition acquisition = framework.Acquisition;
            var configuration = acquisition.CreateAcquisitionConfiguration();
            var recorder = acquisition.AcquisitionRecorder.Configuration;
            Code(9006, () => configuration.Downsampling = 0);
            Code(9006, () => recorder.Downsampling = 0);
            Code(9004, () => configuration.Name = "");
            Code(9004, () => configuration.Name = null);
            Code(9005, () => configuration.Variables = new List<IScalarVariable>());
            Code(9005, () => recorder.Variables = new List<IScalarVariable>());
            Code(9015, acquisition.Stop);
            Code(9003, () => acquisition.Configurations = null);
            Code(9003, () => acquisition.Configurations = new List<IAcquisitionConfiguration>());
            Code(9003, () => acquisition.Configurations = new[] { Named(acquisition, "A"), Named(acquisition, "A") });
            configuration = Configure(framework, Float(framework, "EngineSpeed"));
            // Configure is called only after the failing setters above, because it gives the
            // acquisition the valid configuration it needs to start.
            acquisition.Start();
            Code(9015, () => acquisition.Configurations = new[] { configuration });
            var signal = configuration.Variables[0].Signal;
            Code(9015, acquisition.Start);
            // The running acquisition keeps its variables' signals.
            Assert.Same(signal, configuration.Variables[0].Signal);
            acquisition.Stop();
            Code(9015, acquisition.Stop);
        });

        /// <summary>
        /// Each case breaks one rule. Start must then throw the given code, and for code 13999 the
        /// vendor description must equal the named resource string. The acquisition must stay
        /// Stopped.
        /// </summary>
        [Theory]
        [InlineData("no configuration", 9002UL, null)]
        [InlineData("not initialised", 13999UL, nameof(Resources.FrameworkNotInitializedForAcquisition))]
        [InlineData("two configurations", 13999UL, nameof(Resources.MultipleAcquisitionConfigurationIsNotSupported))]
        [InlineData("duplicate variables", 13999UL, nameof(Resources.NonUniqueVariablesInAcquisition))]
        [InlineData("no variables", 13999UL, nameof(Resources.NoAcquisitionVariablesWereSet))]
        [InlineData("two ports", 13999UL, nameof(Resources.VariablesFromMultiplePorts))]
        [InlineData("non-scalar", 13999UL, nameof(Resources.NonScalarTbVariablesInAcquisition))]
        [InlineData("unmeasured trigger variable", 9008UL, null)]
        [InlineData("recorder variable not acquired", 13999UL, nameof(Resources.InvalidAcquisitionRecorderConfigurationVariables))]
        public void StartRejectsAnUnusableConfiguration(string fault, ulong code, string message)
        {
            // "not initialised" uses a new Framework on which Init is never called, and
            // "non-scalar" uses a framework with the extra vector-element label "Wheels"; all
            // other cases use the sample framework.
            IFramework framework = fault == "not initialised" ? new ASAM.XIL.Implementation.VeriStand.Framework.Framework()
                : fault == "non-scalar" ? InitWithVectorLabel() : Sample.InitFramework();
            // Only for "two ports" is the second variable created on a second framework, so the
            // two variables do not share one port.
            IFramework other = fault == "two ports" ? Sample.InitFramework() : framework;
            // Both frameworks are passed through With so each is shut down even when the test
            // fails.
            With(framework, _ => With(other, __ =>
            {
                IAcquisition acquisition = framework.Acquisition;
                if (fault != "no configuration")
                {
                    // "no configuration" leaves Configurations unset, which gives code 9002; every
                    // other case starts from one empty configuration named "Config".
                    acquisition.Configurations = new[] { Named(acquisition, "Config") };
                }
                // The uninitialised framework has no Configuration to create variables from, and
                // "no variables" must keep its configuration empty, so both skip the variable
                // setup.
                if (framework.Configuration != null && fault != "no configuration" && fault != "no variables")
                {
                    var speed = Float(framework, "EngineSpeed");
                    var configuration = Configure(framework, speed);
                    // The second variable is "Wheels" for the vector case, EngineSpeed again for
                    // the duplicate case, and otherwise Distance.
                    string label = fault == "non-scalar" ? "Wheels" : fault == "duplicate variables" ? "EngineSpeed" : "Distance";
                    var variables = new IScalarVariable[] { speed, Float(other, label) };
                    if (fault == "two configurations")
                    {
                        var second = Named(acquisition, "Second");
                        second.Variables = variables.Skip(1).ToList();
                        acquisition.Configurations = new[] { configuration, second };
                    }
                    else if (fault == "unmeasured trigger variable")
                    {
                        // The start condition reads Distance, which is not among the
                        // configuration's variables (only EngineSpeed is), giving code 9008.
                        configuration.StartWatcher = framework.WatcherFactory.CreateConditionWatcher("Distance > 1");
                    }
                    else if (fault == "recorder variable not acquired")
                    {
                        // The recorder is given EngineSpeed and Distance while the configuration
                        // acquires only EngineSpeed.
                        acquisition.AcquisitionRecorder.Configuration.Variables = variables;
                    }
                    else
                    {
                        configuration.Variables = variables;
                    }
                }
                var exception = Code(code, acquisition.Start);
                if (message != null)
                {
                    Assert.Equal(Resources.ResourceManager.GetString(message), exception.VendorCodeDescription);
                }
                Assert.Equal(AcquisitionState.Stopped, acquisition.State);
            }));
        }

        /// <summary>
        /// Shutdown(true) sits in finally so the framework is shut down whether the test passes or
        /// throws.
        /// </summary>
        private static void With(IFramework framework, Action<IFramework> test)
        {
            try
            {
                test(framework);
            }
            finally
            {
                framework.Shutdown(true);
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException when the label does not create a float variable.
        /// </summary>
        private static IFloatVariable Float(IFramework framework, string label) => (IFloatVariable)framework.CreateVariable(label);

        /// <summary>
        /// The unit is looked up by name in the framework's mapping, so the same number means
        /// different things in "km" and "m".
        /// </summary>
        private static void Write(IFramework framework, IFloatVariable variable, double value, string unit) =>
            variable.Write(framework.QuantityFactory.CreateFloatQuantity(value, framework.Mapping.GetUnitByName(unit)));

        /// <summary>
        /// Sets only the name and the task "Task"; variables, watchers and delays stay at their
        /// defaults.
        /// </summary>
        private static IAcquisitionConfiguration Named(IAcquisition acquisition, string name)
        {
            var configuration = acquisition.CreateAcquisitionConfiguration();
            configuration.Name = name;
            configuration.TaskName = "Task";
            return configuration;
        }

        /// <summary>The one configuration "Config", its variables all recorded.</summary>
        private static IAcquisitionConfiguration Configure(IFramework framework, params IScalarVariable[] variables)
        {
            var configuration = Named(framework.Acquisition, "Config");
            configuration.Variables = variables;
            framework.Acquisition.Configurations = new[] { configuration };
            framework.Acquisition.AcquisitionRecorder.Configuration.Variables = variables;
            return configuration;
        }

        /// <summary>The sample framework with a label "Wheels" mapped to an element of a vector testbench label.</summary>
        private static IFramework InitWithVectorLabel()
        {
            // The sample files are copied to a temporary folder so that editing Mapping.xml leaves
            // the shared sample untouched.
            string folder = Sample.TempFolder();
            Array.ForEach(Directory.GetFiles(Sample.Folder), file => File.Copy(file, Path.Combine(folder, Path.GetFileName(file))));
            string mapping = Path.Combine(folder, "Mapping.xml");
            // Each Replace inserts new XML before the closing tag of its list: a FLOAT64 framework
            // label "Wheels", a Float64VectorType testbench label "Wheels", and a mapping that
            // extracts element 0 of MAPort's "Wheels".
            File.WriteAllText(mapping, File.ReadAllText(mapping)
                .Replace("</FrameworkLabelList>", "<FrameworkLabel Id='Wheels' Type='FLOAT64' /></FrameworkLabelList>")
                .Replace("</TestbenchLabelList>", "<TestbenchLabel Id='Wheels'><TestbenchSimpleType Type='Float64VectorType' /></TestbenchLabel></TestbenchLabelList>")
                .Replace("</LabelMappingList>", "<LabelMapping><FrameworkLabelReference LabelId='Wheels' /><TestbenchLabelReference PortId='MAPort' LabelId='Wheels'>"
                    + "<ElementExtraction><ElemOfArray Index='0' /></ElementExtraction></TestbenchLabelReference></LabelMapping></LabelMappingList>"));
            IFramework framework = new ASAM.XIL.Implementation.VeriStand.Framework.Framework();
            // Loads the copied configuration file from the temporary folder rather than the
            // original.
            framework.Init(framework.LoadConfiguration(Path.Combine(folder, Path.GetFileName(Sample.ConfigPath))));
            return framework;
        }

        /// <summary>
        /// Looks the variable up in configuration "Config". X values are the sample times and
        /// function values the recorded quantities.
        /// </summary>
        private static IFloatFloatCurveData Signal(IRecorderResult result, string identifier) =>
            (IFloatFloatCurveData)result.GetVariableByAbstractIdentifier("Config", identifier).Signal;

        /// <summary>The values with repeats in a row dropped.</summary>
        private static double[] Runs(IEnumerable<double> values) => values.Where((value, i) => i == 0 || values.ElementAt(i - 1) != value).ToArray();

        private static double UnixNow() => (DateTime.UtcNow - DateTime.UnixEpoch).TotalSeconds;

        /// <summary>
        /// ThrowsAny also accepts types derived from FrameworkException. The exception is returned
        /// so callers can check its vendor description.
        /// </summary>
        private static FrameworkException Code(ulong code, Action action)
        {
            var exception = Assert.ThrowsAny<FrameworkException>(action);
            Assert.Equal(code, exception.Code);
            return exception;
        }
    }
}
