using System;
using System.Collections.Generic;
using System.IO;
using ASAM.XIL.Implementation.VeriStand.TestBench.Ports;
using ASAM.XIL.Interfaces.Framework;
using ASAM.XIL.Interfaces.Framework.Configuration;
using ASAM.XIL.Interfaces.Framework.Configuration.Enum;
using ASAM.XIL.Interfaces.Framework.Error;
using ASAM.XIL.Interfaces.Testbench.ECUMPort;
using ASAM.XIL.Interfaces.Testbench.ECUMPort.Enum;
using ASAM.XIL.Interfaces.Testbench.MAPort;
using ASAM.XIL.Interfaces.Testbench.MAPort.Enum;
using Xunit;
using FrameworkImpl = ASAM.XIL.Implementation.VeriStand.Framework.Framework;

namespace Framework.Tests
{
    public class ConfigurationTests
    {
        [Fact]
        public void LoadInitUseAndShutDown()
        {
            IFramework framework = new FrameworkImpl();
            IFrameworkConfig config = framework.LoadConfiguration(Sample.ConfigPath);
            framework.Init(config);

            Assert.Same(config, framework.Configuration);
            var ma = Assert.IsAssignableFrom<IMAPort>(framework.GetPort("MAPort"));
            var ecum = Assert.IsAssignableFrom<IECUMPort>(framework.GetPort("ECUMPort"));
            Assert.Equal(2, framework.Ports.Count);
            Assert.Contains(ma, framework.Ports);
            Assert.Contains(ecum, framework.Ports);
            Assert.Equal(MAPortState.Running, ma.State);
            Assert.Equal(ECUMPortState.Stopped, ecum.State);

            var maDef = Assert.IsAssignableFrom<IMAPortDef>(config.GetPortDef("MAPort"));
            Assert.Equal(PortType.MeasurementAndAcquisition, maDef.PortType);
            Assert.Equal(MAPortState.Running, maDef.TargetState);
            Assert.Equal(Path.Combine(Sample.Folder, "MAPortConfig.xml"), maDef.PortConfigurationFile);
            var ecumDef = Assert.IsAssignableFrom<IECUMPortDef>(config.GetPortDef("ECUMPort"));
            Assert.Equal(PortType.ECUMeasurementCalibrationPort, ecumDef.PortType);
            Assert.Equal(ECUMPortState.Stopped, ecumDef.TargetState);

            framework.Shutdown(false);

            Assert.Equal(MAPortState.Disconnected, ma.State);
            Assert.Equal(ECUMPortState.Disconnected, ecum.State);
            Assert.True(((TestbenchPort)ma).IsDisposed && ((TestbenchPort)ecum).IsDisposed);
            Assert.Empty(framework.Ports);
            Assert.Null(framework.Configuration);
            Assert.Equal(12006UL, Assert.ThrowsAny<FrameworkException>(() => framework.GetPort("MAPort")).Code);
        }

        /// <summary>
        /// A host's own configuration over a loaded one is copied at Init: its relative mapping
        /// path is taken from the configuration file's folder, not the working folder.
        /// </summary>
        [Fact]
        public void InitCopiesAHostConfigurationWithItsRelativeMappingPath()
        {
            IFramework framework = new FrameworkImpl();
            var config = new HostConfig(framework.LoadConfiguration(Sample.ConfigPath));
            Assert.Equal("Mapping.xml", config.MappingFileNames[0].Path);
            Assert.NotEqual(Sample.Folder, Directory.GetCurrentDirectory());

            framework.Init(config);

            Assert.NotSame(config, framework.Configuration);
            Assert.NotNull(framework.CreateVariable("Distance"));
            framework.Shutdown(false);
        }

        [Fact]
        public void UnknownPortNameThrowsUnknownPortName()
        {
            IFramework framework = Sample.InitFramework();

            // Port names are case-sensitive.
            Assert.Equal(12006UL, Assert.ThrowsAny<FrameworkException>(() => framework.GetPort("maport")).Code);
            Assert.Equal(12006UL, Assert.ThrowsAny<FrameworkException>(() => framework.Configuration.GetPortDef("maport")).Code);
        }

        [Theory]
        [InlineData("FrameworkConfiguration.xml", null, null, "FrameworkConfiguration.xml")]
        [InlineData("FrameworkConfiguration.xml", "VendorName>", "VendorNme>", "VendorNme")]
        [InlineData("Mapping.xml", null, null, "Mapping.xml")]
        [InlineData("Mapping.xml", "Factor=\"1000\" Offset=\"0\" IsAbsolute=\"true\"", "Factor=\"1000\" Offset=\"0\" IsAbsolute=\"false\"", "absolute unit cannot be mapped to a relative unit")]
        public void LoadConfigurationFailsWithTheReason(string file, string from, string to, string reason)
        {
            string path = Variant(file, from, to);

            var exception = Assert.ThrowsAny<FrameworkException>(() => new FrameworkImpl().LoadConfiguration(path));

            Assert.Equal(12001UL, exception.Code);
            Assert.Contains(reason, exception.Message);
        }

        /// <summary>
        /// Both port configuration files are missing, so the first port to connect fails: the
        /// vendor is checked before the file, and ports connect by ascending InitOrder, a later
        /// definition of equal order first. A failed Init leaves the previous ports shut down.
        /// </summary>
        [Theory]
        [InlineData("<ProductName>Example TestBench", "<ProductName>Other TestBench", "Other TestBench")]
        [InlineData("InitOrder=\"1\"", "InitOrder=\"1\"", "MAPortConfig.xml")]
        [InlineData("InitOrder=\"1\"", "InitOrder=\"2\"", "ECUMPortConfig.xml")]
        public void InitFailsAtTheFirstPortThatCannotConnect(string from, string to, string reason)
        {
            string path = Variant("FrameworkConfiguration.xml", from, to);
            File.Delete(Path.Combine(Path.GetDirectoryName(path), "MAPortConfig.xml"));
            File.Delete(Path.Combine(Path.GetDirectoryName(path), "ECUMPortConfig.xml"));
            IFramework framework = Sample.InitFramework();
            var previous = (IMAPort)framework.GetPort("MAPort");

            var exception = Assert.ThrowsAny<FrameworkException>(() => framework.Init(framework.LoadConfiguration(path)));

            Assert.Equal(12002UL, exception.Code);
            Assert.Contains(reason, exception.Message);
            Assert.Equal(MAPortState.Disconnected, previous.State);
            Assert.Empty(framework.Ports);
            Assert.Null(framework.Configuration);
        }

        /// <summary>
        /// A disposed MA port fails to disconnect. It shuts down first (ShutdownOrder 2 before 1),
        /// and the ECUM port is disconnected after it all the same: without force the failure is
        /// then thrown, with force it is swallowed.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ShutdownOfAPortThatFailsToDisconnect(bool force)
        {
            IFramework framework = Sample.InitFramework();
            var ecum = (IECUMPort)framework.GetPort("ECUMPort");
            framework.GetPort("MAPort").Dispose();

            if (force)
            {
                framework.Shutdown(true);
            }
            else
            {
                Assert.Equal(12003UL, Assert.ThrowsAny<FrameworkException>(() => framework.Shutdown(false)).Code);
            }
            Assert.Equal(ECUMPortState.Disconnected, ecum.State);
            Assert.Empty(framework.Ports);
        }

        /// <summary>
        /// A copy of the sample configuration in a new folder with one change: in file, from
        /// replaced by to, or the file deleted when from is null. Returns the framework configuration path.
        /// </summary>
        private static string Variant(string file, string from, string to)
        {
            string folder = Sample.TempFolder();
            foreach (string source in Directory.GetFiles(Sample.Folder))
            {
                File.Copy(source, Path.Combine(folder, Path.GetFileName(source)));
            }
            string path = Path.Combine(folder, file);
            if (from == null)
            {
                File.Delete(path);
            }
            else
            {
                string text = File.ReadAllText(path);
                Assert.Contains(from, text);
                File.WriteAllText(path, text.Replace(from, to));
            }
            return Path.Combine(folder, "FrameworkConfiguration.xml");
        }

        /// <summary>
        /// A host's own configuration, handing on to one it loaded.
        /// </summary>
        private class HostConfig : IFrameworkConfig
        {
            private readonly IFrameworkConfig loaded;

            public HostConfig(IFrameworkConfig loaded)
            {
                this.loaded = loaded;
            }

            public string ConfigFileName => loaded.ConfigFileName;

            public IList<IMappingFileInfo> MappingFileNames => loaded.MappingFileNames;

            public IList<IPortDef> PortDefs => loaded.PortDefs;

            public IPortDef GetPortDef(string portName) => loaded.GetPortDef(portName);
        }
    }
}
