/*
 * Tests framework variables created by label name, checking that reads and writes pass through the
 * label mapping to a test bench port and convert between the quantity's unit and the port's unit.
 * Each test builds a framework from the shared sample configuration or from InitVariant.
 * InitVariant copies that configuration to a temporary folder and splices extra channels, ports,
 * labels, mappings and units into the XML as text. Raw port values are checked through MaPort, so
 * both sides of each conversion are observed.
 */
using System.IO;
using ASAM.XIL.Implementation.VeriStand.TestBench.Common.ValueContainer;
using ASAM.XIL.Interfaces.Framework;
using ASAM.XIL.Interfaces.Framework.Error;
using ASAM.XIL.Interfaces.Framework.Variables;
using ASAM.XIL.Interfaces.Framework.Variables.Quantities;
using ASAM.XIL.Interfaces.Testbench.Common.ValueContainer;
using ASAM.XIL.Interfaces.Testbench.MAPort;
using Xunit;

namespace Framework.Tests
{
    public class VariableTests
    {
        /// <summary>
        /// Writing 10 km must reach the port as 10 * 1000 = 10000. Reading converts back, so the
        /// quantity returns 10 with unit km.
        /// </summary>
        [Fact]
        public void WriteInKilometresStoresMetresOnThePortAndReadsBack()
        {
            IFramework framework = Sample.InitFramework();
            var distance = (IFloatVariable)framework.CreateVariable("Distance");

            distance.Write(framework.QuantityFactory.CreateFloatQuantity(10, framework.Mapping.GetUnitByName("km")));

            Assert.Equal(10000, ((IFloatValue)MaPort(framework).Read("Distance")).Value, 9);
            var read = distance.Read();
            Assert.Equal(10, read.Value, 9);
            Assert.Equal("km", read.Unit.Name);
            framework.Shutdown(false);
        }

        /// <summary>
        /// A raw port value of 2500 reads as 2500 / 1000 = 2.5 km. A write uses the quantity's own
        /// unit rather than the variable's, so 500 m lands as 500 and reads back as 0.5 km.
        /// </summary>
        [Fact]
        public void ReadConvertsFromThePortAndWriteFromTheQuantitysOwnUnit()
        {
            IFramework framework = Sample.InitFramework();
            var distance = (IFloatVariable)framework.CreateVariable("Distance");

            MaPort(framework).Write("Distance", new ValueFactory().CreateFloatValue(2500));
            Assert.Equal(2.5, distance.Read().Value, 9);

            distance.Write(framework.QuantityFactory.CreateFloatQuantity(500, framework.Mapping.GetUnitByName("m")));
            Assert.Equal(500, ((IFloatValue)MaPort(framework).Read("Distance")).Value, 9);
            Assert.Equal(0.5, distance.Read().Value, 9);
            framework.Shutdown(false);
        }

        /// <summary>
        /// The int quantity takes the neutral unit, while the bool and string quantities are
        /// created without a unit.
        /// </summary>
        [Fact]
        public void IntBoolAndStringVariablesWriteTheirValueKindAndReadItBack()
        {
            IFramework framework = Sample.InitFramework();
            IQuantityFactory quantities = framework.QuantityFactory;
            var gear = (IIntVariable)framework.CreateVariable("Gear");
            var ignition = (IBoolVariable)framework.CreateVariable("IgnitionOn");
            var mode = (IStringVariable)framework.CreateVariable("OperatingMode");

            gear.Write(quantities.CreateIntQuantity(3, quantities.NeutralUnit));
            ignition.Write(quantities.CreateBoolQuantity(true));
            mode.Write(quantities.CreateStringQuantity("Sport"));

            IMAPort port = MaPort(framework);
            Assert.Equal(3, ((IIntValue)port.Read("Gear")).Value);
            Assert.True(((IBooleanValue)port.Read("IgnitionOn")).Value);
            Assert.Equal("Sport", ((IStringValue)port.Read("OperatingMode")).Value);
            Assert.Equal(3, gear.Read().Value);
            Assert.True(ignition.Read().Value);
            Assert.Equal("Sport", mode.Read().Value);
            // The variable's PortInstance must be the same object that GetPort returns.
            Assert.Same(port, gear.PortInstance);
            framework.Shutdown(false);
        }

        /// <summary>
        /// The port stores kelvin and the variable shows degC, whose offset is 273.15. So 25 degC
        /// becomes 25 + 273.15 = 298.15 K, and 300 K reads back as 300 - 273.15 = 26.85 degC.
        /// </summary>
        [Fact]
        public void UnitWithOffsetConvertsBothWays()
        {
            IFramework framework = InitVariant();
            var temperature = (IFloatVariable)framework.CreateVariable("Temperature");

            temperature.Write(framework.QuantityFactory.CreateFloatQuantity(25, framework.Mapping.GetUnitByName("degC")));
            Assert.Equal(298.15, ((IFloatValue)MaPort(framework).Read("Temperature")).Value, 9);

            MaPort(framework).Write("Temperature", new ValueFactory().CreateFloatValue(300));
            Assert.Equal(26.85, temperature.Read().Value, 9);
            framework.Shutdown(false);
        }

        /// <summary>
        /// Setting IsWritable or IsReadable to false in the metadata blocks only that direction,
        /// with code 13999.
        /// </summary>
        [Fact]
        public void MetadataFromTheMappingForbidsWritingOrReading()
        {
            IFramework framework = InitVariant();
            IQuantityFactory quantities = framework.QuantityFactory;
            var readOnly = (IIntVariable)framework.CreateVariable("ReadOnlyGear");
            var writeOnly = (IIntVariable)framework.CreateVariable("WriteOnlyGear");

            Assert.False(readOnly.FrameworkMetaData.IsWriteable);
            Assert.False(writeOnly.FrameworkMetaData.IsReadable);
            Assert.Equal(13999UL, Assert.ThrowsAny<FrameworkException>(() => readOnly.Write(quantities.CreateIntQuantity(4, quantities.NeutralUnit))).Code);
            Assert.Equal(13999UL, Assert.ThrowsAny<FrameworkException>(() => (object)writeOnly.Read()).Code);

            // Both labels map to MAPort's Gear, so a value written through the write-only variable
            // is what the read-only one reads.
            writeOnly.Write(quantities.CreateIntQuantity(5, quantities.NeutralUnit));
            Assert.Equal(5, readOnly.Read().Value);
            framework.Shutdown(false);
        }

        /// <summary>
        /// The ECUM port serves reads but refuses Write. The refusal surfaces as code 13999, with
        /// the port's message in VendorCodeDescription.
        /// </summary>
        [Fact]
        public void EcumPortVariableReadsButDoesNotWrite()
        {
            IFramework framework = InitVariant();
            var speed = (IFloatVariable)framework.CreateVariable("EcuSpeed");

            Assert.Equal(0, speed.Read().Value);
            var exception = Assert.ThrowsAny<FrameworkException>(() => speed.Write(framework.QuantityFactory.CreateFloatQuantity(1, null)));

            Assert.Equal(13999UL, exception.Code);
            Assert.Equal("The operation 'Write' is not supported by IECUMPort.", exception.VendorCodeDescription);
            framework.Shutdown(false);
        }

        /// <summary>
        /// CreateVariable fails with 12004 both on an instance that was never initialised and on
        /// one that has already been shut down.
        /// </summary>
        [Fact]
        public void CreateVariableWithoutConfigurationFails()
        {
            IFramework framework = new ASAM.XIL.Implementation.VeriStand.Framework.Framework();
            Assert.Equal(12004UL, Assert.ThrowsAny<FrameworkException>(() => framework.CreateVariable("Distance")).Code);

            framework = Sample.InitFramework();
            framework.Shutdown(false);
            Assert.Equal(12004UL, Assert.ThrowsAny<FrameworkException>(() => framework.CreateVariable("Distance")).Code);
        }

        /// <summary>
        /// Every case fails with 13999. A null reason marks a label absent from the mapping, whose
        /// detail sits in the inner exception. Otherwise the description must match exactly,
        /// covering an undefined port and the EES and Diag ports.
        /// </summary>
        [Theory]
        [InlineData("NoSuchLabel", null)]
        [InlineData("Orphan", "The port 'MissingPort' was not found.")]
        [InlineData("EesLabel", "The port does not support variables.")]
        [InlineData("DiagLabel", "The port does not support variables.")]
        public void CreateVariableOfUnusableLabelFails(string label, string reason)
        {
            IFramework framework = InitVariant();

            var exception = Assert.ThrowsAny<FrameworkException>(() => framework.CreateVariable(label));

            Assert.Equal(13999UL, exception.Code);
            if (reason == null)
            {
                Assert.Contains(label, exception.InnerException.Message);
            }
            else
            {
                Assert.Equal(reason, exception.VendorCodeDescription);
            }
            framework.Shutdown(false);
        }

        /// <summary>
        /// Returns the port registered as MAPort, whose values are raw and unconverted.
        /// </summary>
        private static IMAPort MaPort(IFramework framework)
        {
            return (IMAPort)framework.GetPort("MAPort");
        }

        /// <summary>
        /// The sample world plus EES and Diag ports, a Temperature channel in kelvin shown in
        /// degrees Celsius, two Gear labels with restricting metadata, and labels on the ECUM, EES,
        /// Diag and an unconfigured port.
        /// </summary>
        private static IFramework InitVariant()
        {
            // Works on a copy in a fresh temporary folder, so the edits never change the shared
            // sample files.
            string folder = Sample.TempFolder();
            foreach (string file in Directory.GetFiles(Sample.Folder))
            {
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            }
            Edit(folder, "SystemDefinition.xml", "<Alias", "<Channel Name=\"Temperature\" Unit=\"K\" Writable=\"true\" />");
            // Adds EES and Diag ports with init and shutdown orders 3 and 4.
            Edit(folder, "FrameworkConfiguration.xml", "</PortDefinitionList>", PortDef("EES", 3) + PortDef("Diag", 4));
            // The insert ends with a new MAPort label list holding Temperature, followed by the
            // original MAPort list. Replace makes one pass, so the marker copied inside the insert
            // is not matched again. MissingPort is left undefined, as the Orphan case expects.
            Edit(folder, "Mapping.xml", "<TestbenchLabelList PortId=\"MAPort\">",
                "<FrameworkLabelList><FrameworkLabel Id=\"Temperature\" Type=\"FLOAT64\" UnitId=\"degC\" />"
                + "<FrameworkLabel Id=\"ReadOnlyGear\" Type=\"INTEGER\"><Metadata IsWritable=\"false\" /></FrameworkLabel>"
                + "<FrameworkLabel Id=\"WriteOnlyGear\" Type=\"INTEGER\"><Metadata IsReadable=\"false\" /></FrameworkLabel>"
                + "<FrameworkLabel Id=\"EcuSpeed\" Type=\"FLOAT64\" /><FrameworkLabel Id=\"EesLabel\" Type=\"FLOAT64\" />"
                + "<FrameworkLabel Id=\"DiagLabel\" Type=\"FLOAT64\" /><FrameworkLabel Id=\"Orphan\" Type=\"FLOAT64\" /></FrameworkLabelList>"
                + "<TestbenchLabelList PortId=\"MAPort\"><TestbenchLabel Id=\"Temperature\" UnitId=\"K\"><TestbenchSimpleType Type=\"Float64Type\" /></TestbenchLabel></TestbenchLabelList>"
                + SpeedLabel("ECUMPort") + SpeedLabel("EESPort") + SpeedLabel("DiagPort") + SpeedLabel("MissingPort"));
            // The three speed labels share the EngineSpeed name, but each maps to a different
            // port.
            Edit(folder, "Mapping.xml", "</LabelMappingList>", Map("Temperature", "MAPort", "Temperature") + Map("ReadOnlyGear", "MAPort", "Gear")
                + Map("WriteOnlyGear", "MAPort", "Gear") + Map("EcuSpeed", "ECUMPort", "EngineSpeed") + Map("EesLabel", "EESPort", "EngineSpeed")
                + Map("DiagLabel", "DiagPort", "EngineSpeed") + Map("Orphan", "MissingPort", "EngineSpeed"));
            // Both units share the Temperature dimension with factor 1, and only degC carries an
            // offset.
            Edit(folder, "Mapping.xml", "</Mapping>", "<UnitList><PhysicalDimension Id=\"Temperature\" TemperatureExp=\"1\" />"
                + "<Unit Id=\"K\" PhysicalDimensionId=\"Temperature\" Factor=\"1\" IsAbsolute=\"true\" />"
                + "<Unit Id=\"degC\" PhysicalDimensionId=\"Temperature\" Factor=\"1\" Offset=\"273.15\" IsAbsolute=\"true\" /></UnitList>");

            IFramework framework = new ASAM.XIL.Implementation.VeriStand.Framework.Framework();
            // The framework loads the edited configuration from the temporary folder, not the
            // sample folder.
            framework.Init(framework.LoadConfiguration(Path.Combine(folder, "FrameworkConfiguration.xml")));
            return framework;
        }

        /// <summary>
        /// String.Replace inserts before every occurrence of the marker. If the marker is absent,
        /// the file stays unchanged and no error is raised.
        /// </summary>
        private static void Edit(string folder, string file, string before, string insert)
        {
            string path = Path.Combine(folder, file);
            File.WriteAllText(path, File.ReadAllText(path).Replace(before, insert + before));
        }

        /// <summary>
        /// All added ports reuse ECUMPortConfig.xml as their configuration file and target
        /// eCONNECTED.
        /// </summary>
        private static string PortDef(string kind, int order)
        {
            return $"<{kind}PortDefinition InstanceName=\"{kind}Port\" InitOrder=\"{order}\" ShutdownOrder=\"{order}\"><VendorName>Example Vendor</VendorName>"
                + "<ProductName>Example TestBench</ProductName><ProductVersion>1.0</ProductVersion>"
                + $"<PortConfigurationFile>ECUMPortConfig.xml</PortConfigurationFile><TargetState>eCONNECTED</TargetState></{kind}PortDefinition>";
        }

        private static string SpeedLabel(string port)
        {
            return $"<TestbenchLabelList PortId=\"{port}\"><TestbenchLabel Id=\"EngineSpeed\"><TestbenchSimpleType Type=\"Float64Type\" /></TestbenchLabel></TestbenchLabelList>";
        }

        private static string Map(string label, string port, string testbenchLabel)
        {
            return $"<LabelMapping><FrameworkLabelReference LabelId=\"{label}\" /><TestbenchLabelReference PortId=\"{port}\" LabelId=\"{testbenchLabel}\">"
                + "<ElementExtraction><OneToOne /></ElementExtraction></TestbenchLabelReference></LabelMapping>";
        }
    }
}
