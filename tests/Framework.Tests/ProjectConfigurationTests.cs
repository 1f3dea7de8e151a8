/*
 * Checks that a framework configuration built from a VeriStand project sets up the framework:
 * ports come up in the expected states, and the project's channels and aliases become labels that
 * can be written and read back. Each test builds the configuration and may serialize it to XML and
 * load it again. It then calls Init, exercises labels through the WriteAndRead helper, and calls
 * Shutdown in a finally block so a failed assertion still releases the framework. One test writes
 * its own small project and system definition to show which channels become labels, and another
 * checks that a conflicting pair of port files is rejected before any file is written.
 */
using System.IO;
using ASAM.XIL.Implementation.VeriStand.Framework.Configuration;
using ASAM.XIL.Interfaces.Framework;
using ASAM.XIL.Interfaces.Framework.Configuration;
using ASAM.XIL.Interfaces.Framework.Error;
using ASAM.XIL.Interfaces.Framework.MappingInfoAPI.Enum;
using ASAM.XIL.Interfaces.Framework.Variables;
using ASAM.XIL.Interfaces.Testbench.Common.ValueContainer;
using ASAM.XIL.Interfaces.Testbench.EESPort;
using ASAM.XIL.Interfaces.Testbench.EESPort.Enum;
using ASAM.XIL.Interfaces.Testbench.MAPort;
using ASAM.XIL.Interfaces.Testbench.MAPort.Enum;
using NationalInstruments.VeriStand;
using Xunit;
using Resources = ASAM.XIL.Implementation.VeriStand.Framework.Properties.Resources;

namespace Framework.Tests
{
    public class ProjectConfigurationTests
    {
        /// <summary>
        /// The sample project used by the tests that do not write their own, found under the folder
        /// the Sample helper provides.
        /// </summary>
        private static string ProjectPath => Path.Combine(Sample.Folder, "Project.xml");

        /// <summary>
        /// Round-trips one value through a label and returns what is read back, so callers compare
        /// it with what they wrote. The cast requires the label to be a float variable, and the
        /// quantity is created in the variable's own unit from its metadata. For example,
        /// WriteAndRead(framework, "Gear", 42.0) yields 42.0 when the write reaches the port.
        /// </summary>
        private static double WriteAndRead(IFramework framework, string label, double value)
        {
            var variable = (IFloatVariable)framework.CreateVariable(label);
            variable.Write(framework.QuantityFactory.CreateFloatQuantity(value, variable.FrameworkMetaData.Unit));
            return variable.Read().Value;
        }

        [Fact]
        public void ProjectConfigurationInitialisesMAPortWhoseChannelsAreVariables()
        {
            IFramework framework = new ASAM.XIL.Implementation.VeriStand.Framework.Framework();
            // Init takes the configuration object directly, with nothing serialized, so this test
            // covers the in-memory path.
            framework.Init(new FrameworkConfigurationFromVeriStandProject(ProjectPath));
            try
            {
                // GetPort finds the port by the name given in the project, and Init must already
                // have started the simulation.
                Assert.Equal(MAPortState.eSIMULATION_RUNNING, ((IMAPort)framework.GetPort("MA Port")).State);
                Assert.Equal(3500.0, WriteAndRead(framework, "EngineSpeed", 3500.0));
                // The alias is a label of its own that shares its channel's value on the port.
                Assert.Equal(1200.0, WriteAndRead(framework, "Speed", 1200.0));
                // A fresh variable on EngineSpeed reads 1200 rather than the 3500 written before,
                // which shows that the write through Speed reached the same channel.
                Assert.Equal(1200.0, ((IFloatVariable)framework.CreateVariable("EngineSpeed")).Read().Value);
            }
            finally
            {
                // Shutdown runs even when an assertion fails, so the framework is released in
                // every case.
                framework.Shutdown(true);
            }
        }

        /// <summary>
        /// "full" passes absolute file paths, "relative" passes the same locations relative to the
        /// working folder, and null passes no paths at all.
        /// </summary>
        [Theory]
        [InlineData("full")]
        [InlineData("relative")]
        [InlineData(null)]
        public void SerializedConfigurationLoadsAndInitialises(string paths)
        {
            string folder = Sample.TempFolder();
            bool withPaths = paths != null;
            // Relative paths are relative to the working folder; the files are written at their full paths.
            string InFolder(string name) => paths == "full" ? Path.Combine(folder, name)
                : paths == "relative" ? Path.GetRelativePath(Directory.GetCurrentDirectory(), Path.Combine(folder, name)) : null;
            // The paths are given in the order framework, mapping, MA port and EES port; in the
            // null case all four are null.
            var config = new FrameworkConfigurationFromVeriStandProject(ProjectPath, InFolder("Framework.xml"),
                InFolder("Mapping.xml"), InFolder("MAPort.xml"), InFolder("EESPort.xml"));
            // Serialize writes the configuration files so that the framework below can load them
            // from ConfigFileName.
            config.Serialize();
            // Without paths every file is a temporary file of its own.
            string mappingPath = Assert.Single(config.MappingFileNames).Path;
            // With paths, even relative ones, the mapping file must sit at its full path inside
            // the folder. Without paths, mappingPath is compared with itself, so only
            // Assert.Single does any checking.
            Assert.Equal(withPaths ? Path.Combine(folder, "Mapping.xml") : mappingPath, mappingPath);
            // The mapping file and the MA port file must each be distinct from the framework
            // configuration file.
            Assert.NotEqual(mappingPath, config.ConfigFileName);
            Assert.NotEqual(config.GetPortDef("MA Port").PortConfigurationFile, config.ConfigFileName);

            IFramework framework = new ASAM.XIL.Implementation.VeriStand.Framework.Framework();
            // Loading from disk must give back the same mapping file path.
            IFrameworkConfig loaded = framework.LoadConfiguration(config.ConfigFileName);
            Assert.Equal(mappingPath, Assert.Single(loaded.MappingFileNames).Path);
            // Without paths no EES port file is given, and only the MA port definition comes back,
            // so the count is 1 instead of 2.
            Assert.Equal(withPaths ? 2 : 1, loaded.PortDefs.Count);
            framework.Init(loaded);
            try
            {
                Assert.Equal(MAPortState.eSIMULATION_RUNNING, ((IMAPort)framework.GetPort("MA Port")).State);
                if (withPaths)
                {
                    // Init creates the EES port but leaves it disconnected.
                    Assert.Equal(EESPortState.eDISCONNECTED, ((IEESPort)framework.GetPort("EES Port")).State);
                }
                Assert.Equal(42.0, WriteAndRead(framework, "Distance", 42.0));
                Assert.Equal(42.0, WriteAndRead(framework, "Gear", 42.0));
            }
            finally
            {
                framework.Shutdown(true);
            }
        }

        [Fact]
        public void ProjectRulesDecideWhichChannelsBecomeLabelsAndHowTheyAreWritten()
        {
            // Root channels and resolvable root aliases become labels; nested nodes and broken aliases do not.
            string folder = Sample.TempFolder();
            // The project only names its system definition file, which is written next to it.
            File.WriteAllText(Path.Combine(folder, "Project.xml"), "<Project SystemDefinition=\"Sd.xml\" />");
            File.WriteAllText(Path.Combine(folder, "Sd.xml"), @"<SystemDefinition>
  <Channel Name=""Sensor"" />
  <Channel Name=""Gain"" TypeGUID=""03D3B9A5-1485-13A6-56C6D6209A7E7998"" />
  <Channel Name=""Table"" Rows=""1"" Columns=""4"" Writable=""true"" />
  <Node Name=""Folder""><Channel Name=""Nested"" Writable=""true"" /></Node>
  <Alias Name=""Deep"" Target=""Folder/Nested"" />
  <Alias Name=""Broken"" Target=""Nowhere"" />
</SystemDefinition>");
            var config = new FrameworkConfigurationFromVeriStandProject(Path.Combine(folder, "Project.xml"));
            config.Serialize();
            IFramework framework = new ASAM.XIL.Implementation.VeriStand.Framework.Framework();
            // The serialized file must load without error; Init then uses the configuration object
            // built above.
            framework.LoadConfiguration(config.ConfigFileName);
            framework.Init(config);
            try
            {
                var sensor = (IFloatVariable)framework.CreateVariable("Sensor");
                // Sensor carries no Writable attribute, so its label is read-only and a write
                // throws.
                Assert.False(sensor.FrameworkMetaData.IsWriteable);
                Assert.ThrowsAny<FrameworkException>(() => sensor.Write(framework.QuantityFactory.CreateFloatQuantity(1.0, sensor.FrameworkMetaData.Unit)));
                // A parameter is writable whatever its channel says.
                Assert.Equal(2.5, WriteAndRead(framework, "Gain", 2.5));
                // A channel with one row and four columns maps to a float vector label, not a
                // scalar.
                Assert.Equal(FrameworkVariableType.FloatVector, framework.Mapping.GetFrameworkMappingInfoByLabelName("Table").Type);
                // Deep is a root alias, so it becomes a label even though its target is nested.
                Assert.Equal(7.0, WriteAndRead(framework, "Deep", 7.0));
                var port = (IMAPort)framework.GetPort("MA Port");
                // The port addresses the target channel by its slash path, and the channel holds
                // the 7 written through the alias.
                Assert.Equal(7.0, ((IFloatValue)port.Read("Folder/Nested")).Value);
                // A nested channel is no label under its own name or under either path spelling,
                // and an alias whose target does not exist gives no label.
                foreach (string label in new[] { "Nested", "Folder\\Nested", "Folder/Nested", "Broken" })
                {
                    Assert.ThrowsAny<FrameworkException>(() => framework.CreateVariable(label));
                }
            }
            finally
            {
                framework.Shutdown(true);
            }
        }

        [Fact]
        public void SamePortConfigurationFileForMAAndEESPortFails()
        {
            string path = Path.Combine(Sample.TempFolder(), "Port.xml");

            // Using the same file for the MA and the EES port configuration is rejected in the
            // constructor.
            var exception = Assert.Throws<VeriStandException>(() =>
                new FrameworkConfigurationFromVeriStandProject(ProjectPath, null, null, path, path));

            Assert.Equal(Resources.UnsupportedPortConfigurationFiles, exception.Message);
            // Nothing appears at that path, so the check happens before any file is produced.
            Assert.False(File.Exists(path));
        }
    }
}
