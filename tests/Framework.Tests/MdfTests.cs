/*
 * Tests writing an acquisition to an MDF4 file and reading it back with the framework's recorder
 * result writer and reader, along with the checks these make on their settings. Record runs a
 * short acquisition of Distance and EngineSpeed under the configuration "Acq". When given a
 * writer, the recorder writes its result to that writer's file; without one, the result stays in
 * memory for a later Save. Writer, Read, Signal and Unit wrap building an MDF4 writer, loading a
 * file, and getting a variable's curve and unit from a result.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ASAM.XIL.Interfaces.Framework;
using ASAM.XIL.Interfaces.Framework.Error;
using ASAM.XIL.Interfaces.Framework.Measuring;
using ASAM.XIL.Interfaces.Framework.Variables;
using ASAM.XIL.Interfaces.Framework.Variables.Quantities.ComplexQuantityData;
using ASAM.XIL.Interfaces.Framework.Variables.Units;
using ASAM.XIL.Implementation.VeriStand.Framework.Measuring;
using ASAM.XIL.Interfaces.Framework.Measuring.Enum;
using NationalInstruments.VeriStand;
using Xunit;

namespace Framework.Tests
{
    public class MdfTests
    {
        /// <summary>
        /// Name of the acquisition configuration, which Signal and Unit also use to find variables
        /// in a result.
        /// </summary>
        private const string Acq = "Acq";

        /// <summary>
        /// Starts an acquisition of Distance (km over m) and EngineSpeed on the sample framework, writes
        /// three values to each while it runs and stops it. A null writer keeps the recorder's own.
        /// </summary>
        private static IAcquisition Record(IFramework framework, IRecorderResultWriter writer, out double startTime)
        {
            var distance = (IFloatVariable)framework.CreateVariable("Distance");
            var speed = (IFloatVariable)framework.CreateVariable("EngineSpeed");
            IAcquisition acq = framework.Acquisition;
            IAcquisitionConfiguration cfg = acq.CreateAcquisitionConfiguration();
            cfg.Name = Acq;
            cfg.TaskName = "Task";
            cfg.Variables = new List<IScalarVariable> { distance, speed };
            acq.Configurations = new List<IAcquisitionConfiguration> { cfg };
            acq.AcquisitionRecorder.Configuration.Variables = new List<IScalarVariable> { distance, speed };
            if (writer != null)
            {
                acq.AcquisitionRecorder.RecorderResultWriter = writer;
            }

            acq.Start();
            // Read right after Start; the first test later compares it with the start time stored
            // in the file, within 1 ms.
            startTime = acq.AcquisitionStartTime;
            foreach (double value in new[] { 1.5, 2.5, 3.5 })
            {
                distance.Write(framework.QuantityFactory.CreateFloatQuantity(value, framework.Mapping.GetUnitByName("km")));
                speed.Write(framework.QuantityFactory.CreateFloatQuantity(value * 1000, framework.Mapping.GetUnitByName("rpm")));
                // The 120 ms pause lets the clocked capture record each value before the next
                // write.
                Thread.Sleep(120);
            }

            acq.Stop();
            return acq;
        }

        /// <summary>
        /// Version "4.0.0" is accepted here, while Read expects the loaded file to report "4.0".
        /// Overwrite defaults to true, so an existing file of the same name is replaced.
        /// </summary>
        private static IRecorderResultWriter Writer(IAcquisition acq, string fileName, bool overwrite = true)
        {
            IRecorderResultWriter writer = acq.CreateRecorderResultWriter();
            writer.Type = "MDF4";
            writer.FileName = fileName;
            writer.Overwrite = overwrite;
            writer.Version = "4.0.0";
            return writer;
        }

        private static IRecorderResult Read(IAcquisition acq, string fileName)
        {
            IRecorderResultReader reader = acq.CreateRecorderResultReader();
            reader.FileName = fileName;
            // The type is given in lower case as "mdf4", yet Load succeeds, so the type is
            // accepted regardless of case.
            reader.Type = "mdf4";
            IRecorderResult result = reader.Load();
            Assert.Equal("4.0", reader.Version);
            return result;
        }

        private static IFloatFloatCurveData Signal(IRecorderResult result, string name)
        {
            return (IFloatFloatCurveData)result.GetSignalByAbstractIdentifier(Acq, name);
        }

        private static IUnit Unit(IRecorderResult result, string name)
        {
            // The unit comes from the variable's framework metadata as loaded, not from the
            // testbench's unit.
            return ((IFloatVariable)result.GetVariableByAbstractIdentifier(Acq, name)).FrameworkMetaData.Unit;
        }

        [Fact]
        public void RecordedAcquisitionReadsBackWithUnitsTimesAndValues()
        {
            IFramework framework = Sample.InitFramework();
            string file = Path.Combine(Sample.TempFolder(), "rec.mf4");
            IAcquisition acq = framework.Acquisition;
            Record(framework, Writer(acq, file), out double startTime);

            IRecorderResult result = Read(acq, file);

            Assert.Equal(new[] { "Distance", "EngineSpeed" }, result.Variables.Select(v => v.AbstractIdentifier));
            // The loaded result is an ELNELIORecorderResult, which also gives the single task
            // recorded and the port it came from.
            var tasks = (ELNELIORecorderResult)result;
            Assert.Equal(("Task", "MAPort"), (Assert.Single(tasks.GetTaskNames()), tasks.GetPortName("Task")));
            Assert.Equal(startTime, result.AcquisitionStartTime, 1e-3);
            IUnit km = Unit(result, "Distance");
            // The km unit is read back in full: factor 1000, offset 0, physical dimension "Length"
            // with a length exponent of 1.
            Assert.Equal(("km", 1000.0, 0.0, "Length", 1L), (km.Name, km.Factor, km.Offset, km.PhysicalDimension.Name, km.PhysicalDimension.Length));
            Assert.Equal("rpm", Unit(result, "EngineSpeed").Name);
            IFloatFloatCurveData distance = Signal(result, "Distance");
            IFloatFloatCurveData speed = Signal(result, "EngineSpeed");
            double[] times = distance.XValues.Select(x => x.Value).ToArray();
            // More than three samples, with strictly rising times; EngineSpeed must then share
            // exactly this time axis.
            Assert.True(times.Length > 3 && times.Zip(times.Skip(1), (a, b) => b > a).All(rising => rising));
            Assert.Equal(times, speed.XValues.Select(x => x.Value));
            Assert.Equal(times.Length, speed.FcnValues.Count);
            // Each value written appears in its channel's unit, in order (consecutive samples of one value collapse).
            Assert.Equal(new[] { 1.5, 2.5, 3.5 }, Distinct(distance.FcnValues.Select(v => v.Value)).TakeLast(3));
            // TakeLast(3) skips any earlier run, such as the value held before the first write.
            Assert.Equal(new[] { 1500.0, 2500.0, 3500.0 }, Distinct(speed.FcnValues.Select(v => v.Value)).TakeLast(3));

            // Units that the header comment gives no description read back all the same.
            const string desc = "&lt;DESC xml:lang=\"en\"&gt;ISABSOLUTE=TRUE&lt;/DESC&gt;";
            Assert.Contains(desc, File.ReadAllText(file));
            // The stub writes the file as XML text, so the escaped description can be found and
            // removed with plain string operations before the file is read again.
            File.WriteAllText(file, File.ReadAllText(file).Replace(desc, ""));
            Assert.Equal(1000.0, Unit(Read(acq, file), "Distance").Factor);
            framework.Shutdown(true);
        }

        /// <summary>
        /// Record is given no writer, so the result stays in memory; Save then writes it through an
        /// MDF4 writer and the file is compared with memory.
        /// </summary>
        [Fact]
        public void SavedRecorderResultReadsBackEqual()
        {
            IFramework framework = Sample.InitFramework();
            string file = Path.Combine(Sample.TempFolder(), "saved.mf4");
            IAcquisition acq = Record(framework, null, out _);
            IRecorderResult memory = acq.AcquisitionRecorder.RecorderResult;

            memory.Save(Writer(acq, file));
            IRecorderResult result = Read(acq, file);

            foreach (string name in new[] { "Distance", "EngineSpeed" })
            {
                IFloatFloatCurveData expected = Signal(memory, name);
                IFloatFloatCurveData actual = Signal(result, name);
                Assert.Equal(Unit(memory, name).Name, Unit(result, name).Name);
                Assert.Equal(expected.XValues.Select(x => x.Value), actual.XValues.Select(x => x.Value));
                Assert.Equal(expected.FcnValues.Count, actual.FcnValues.Count);
                // The same values, in the testbench's unit in memory and in the variable's unit in the file.
                Assert.All(expected.FcnValues.Zip(actual.FcnValues), p => Assert.Equal(p.First.Value * p.First.Unit.Factor, p.Second.Value * p.Second.Unit.Factor, 1e-3));
            }

            framework.Shutdown(true);
        }

        /// <summary>
        /// Each bad value throws eFW_OTHER_FAIL with a message containing the reason, and the
        /// writer keeps its defaults: type MEMORY, empty version and empty file name. For the empty
        /// file name the expected reason is "", so only the code and the unchanged defaults are
        /// checked there.
        /// </summary>
        [Theory]
        [InlineData("Type", "CSV", "supported types: MDF4, MEMORY")]
        [InlineData("Version", "4.0.0.0", "invalid format")]
        [InlineData("Version", "four", "invalid format")]
        [InlineData("Version", "4.1", "'4.1' is not supported")]
        [InlineData("FileName", "", "")]
        public void WriterRejectsUnknownTypeBadVersionAndEmptyFileName(string property, string value, string reason)
        {
            IRecorderResultWriter writer = Sample.InitFramework().Acquisition.CreateRecorderResultWriter();

            var exception = Assert.ThrowsAny<FrameworkException>(() =>
            {
                switch (property)
                {
                    case "Type": writer.Type = value; break;
                    case "Version": writer.Version = value; break;
                    default: writer.FileName = value; break;
                }
            });

            Assert.Equal((ulong)FrameworkErrorCodes.eFW_OTHER_FAIL, exception.Code);
            Assert.Contains(reason, exception.Message);
            Assert.Equal(("MEMORY", string.Empty, string.Empty), (writer.Type, writer.Version, writer.FileName));
        }

        [Fact]
        public void ReaderRejectsEmptyNameOtherTypeAndMissingFile()
        {
            IAcquisition acq = Sample.InitFramework().Acquisition;
            IRecorderResultReader reader = acq.CreateRecorderResultReader();
            string missing = Path.Combine(Sample.TempFolder(), "missing.mf4");

            // An empty file name gives eMEASURING_INVALID_FILENAME, and the type MEMORY is refused
            // by a reader with eFW_OTHER_FAIL.
            Assert.Equal((ulong)FrameworkErrorCodes.eMEASURING_INVALID_FILENAME, Assert.ThrowsAny<FrameworkException>(() => reader.FileName = "").Code);
            Assert.Equal((ulong)FrameworkErrorCodes.eFW_OTHER_FAIL, Assert.ThrowsAny<FrameworkException>(() => reader.Type = "MEMORY").Code);
            reader.FileName = missing;
            reader.Type = "MDF4";
            var notFound = Assert.ThrowsAny<FrameworkException>(() => reader.Load());
            Assert.Equal((ulong)FrameworkErrorCodes.eMEASURING_ACQ_LOADING_FAILED, notFound.Code);
            Assert.Contains("does not exist", notFound.Message);

            // A reader whose type was never set reads no file, even an existing one.
            File.WriteAllText(missing, "");
            IRecorderResultReader untyped = acq.CreateRecorderResultReader();
            untyped.FileName = missing;
            var noType = Assert.ThrowsAny<FrameworkException>(() => untyped.Load());
            Assert.Equal((ulong)FrameworkErrorCodes.eMEASURING_ACQ_LOADING_FAILED, noType.Code);
            Assert.Contains("format is not supported", noType.Message);
        }

        /// <summary>
        /// A file holding "kept" must survive every attempt. Saving with overwrite off fails with
        /// "already exists". A writer given only a file name keeps its default type MEMORY and also
        /// fails to save. Starting with a recorder writer that may not overwrite fails with
        /// eFW_OTHER_FAIL and leaves the acquisition Stopped.
        /// </summary>
        [Fact]
        public void ExistingFileIsKeptWithoutOverwriteAndSaveNeedsMdf4()
        {
            IFramework framework = Sample.InitFramework();
            string file = Path.Combine(Sample.TempFolder(), "kept.mf4");
            File.WriteAllText(file, "kept");
            IAcquisition acq = framework.Acquisition;
            IRecorderResult memory = Record(framework, null, out _).AcquisitionRecorder.RecorderResult;

            var save = Assert.ThrowsAny<FrameworkException>(() => memory.Save(Writer(acq, file, overwrite: false)));
            Assert.Equal((ulong)FrameworkErrorCodes.eMEASURING_ACQ_SAVING_FAILED, save.Code);
            Assert.Contains("already exists", save.Message);
            IRecorderResultWriter memoryWriter = acq.CreateRecorderResultWriter();
            memoryWriter.FileName = file;
            Assert.Equal((ulong)FrameworkErrorCodes.eMEASURING_ACQ_SAVING_FAILED, Assert.ThrowsAny<FrameworkException>(() => memory.Save(memoryWriter)).Code);

            acq.AcquisitionRecorder.RecorderResultWriter = Writer(acq, file, overwrite: false);
            var start = Assert.ThrowsAny<FrameworkException>(() => acq.Start());
            Assert.Equal((ulong)FrameworkErrorCodes.eFW_OTHER_FAIL, start.Code);
            Assert.Equal(AcquisitionState.Stopped, acq.State);
            Assert.Equal("kept", File.ReadAllText(file));
            framework.Shutdown(true);
        }

        /// <summary>
        /// A header comment whose only child is an empty UNIT-SPEC in the ASAM XML namespace does
        /// not match the schema, so validation throws VeriStandException.
        /// </summary>
        [Fact]
        public void HeaderCommentOfAnotherShapeFailsTheSchema()
        {
            Assert.Throws<VeriStandException>(() => MeasuringCommon.ValidateWithSchemaFiles(
                "<HDcomment xmlns=\"http://www.asam.net/mdf/v4\"><UNIT-SPEC xmlns=\"http://www.asam.net/xml\" /></HDcomment>"));
        }

        /// <summary>
        /// Yields a value only when it differs from the previous one; last starts as null, so the
        /// first value is always yielded. For example, 1.5, 1.5, 2.5 gives 1.5, 2.5.
        /// </summary>
        private static IEnumerable<double> Distinct(IEnumerable<double> values)
        {
            double? last = null;
            foreach (double value in values)
            {
                if (value != last)
                {
                    yield return value;
                }

                last = value;
            }
        }
    }
}
