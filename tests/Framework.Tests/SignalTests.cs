/*
 * Exercises the signal description model through the framework's factories: building symbols,
 * watchers, segments, descriptions and sets, keeping their order and unique names, saving a set in
 * both file formats and loading it back, and the error codes for invalid input. Most tests use a
 * framework that is never initialised, because the factories work without Init. Only the save and
 * load test initialises one, since a variable symbol needs a real label. Loaded sets are compared
 * with the originals through Dump, which renders every description and segment as text built from
 * its public properties in name order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ASAM.XIL.Interfaces.Framework;
using ASAM.XIL.Interfaces.Framework.Common.Symbol;
using ASAM.XIL.Interfaces.Framework.Error;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal.Enum;
using ASAM.XIL.Interfaces.Framework.Variables;
using Xunit;

namespace Framework.Tests
{
    public class SignalTests
    {
        /// <summary>
        /// xUnit creates a new instance of the test class for each test, so each test gets a
        /// framework of its own.
        /// </summary>
        private readonly IFramework fw = new ASAM.XIL.Implementation.VeriStand.Framework.Framework();

        /// <summary>
        /// A shorthand for a constant symbol, used wherever a segment parameter needs a number.
        /// </summary>
        private IFWConstSymbol C(double value) => fw.SymbolFactory.CreateConstSymbolByValue(value);

        [Fact]
        public void FactoriesBuildSymbolsAndWatchers()
        {
            var description = fw.SignalFactory.CreateSegmentSignalDescriptionByName("S");
            // The signal symbol holds the very description that was passed in.
            Assert.Same(description, fw.SymbolFactory.CreateSignalSymbolBySignalDescription(description).Signal);
            // A zero duration is accepted and kept as given.
            Assert.Equal(0.0, fw.WatcherFactory.CreateDurationWatcher(0.0).Duration);
            // No time limit (-1) until one is set.
            Assert.Equal(-1.0, fw.WatcherFactory.CreateConditionWatcher("[Model\\Speed] > 3 && Gear == 2").TimeOut);
        }

        [Fact]
        public void SegmentDescriptionAndLoopKeepSegmentsInOrder()
        {
            var f = fw.SignalFactory;
            var description = f.CreateSegmentSignalDescriptionByName("S");
            // The same idle and ramp instances are later added to a loop as well.
            IFWSignalSegment idle = f.CreateIdleSegmentByDuration(C(1), null), ramp = f.CreateRampSegmentBySymbols(C(2), C(0), C(5));
            description.Add(idle);
            description.Insert(ramp, 0);
            // Index 2 equals the current count, so this insert appends. Ramp went in before idle,
            // which makes the order ramp, idle, const.
            description.Insert(f.CreateConstSegment(), 2);
            Assert.Equal(new[] { FWSegmentTypes.eRamp, FWSegmentTypes.eIdle, FWSegmentTypes.eConst }, description.Select(s => s.Type));
            // RemoveByIndex returns the segment it removed, and with idle gone the ramp stays
            // first.
            Assert.Same(idle, description.RemoveByIndex(1));
            Assert.Same(ramp, description.GetByIndex(0));

            var loop = f.CreateLoopSegmentByLoopCount(3);
            // The loop accepts segments that still belong to the description, since only idle was
            // removed from it.
            loop.Add(idle);
            loop.Insert(ramp, 0);
            Assert.Equal(new[] { ramp, idle }, loop.ToArray());
            Assert.Same(ramp, loop.RemoveByIndex(0));
            Assert.Same(idle, loop.GetByIndex(0));
            loop.RemoveAll();
            description.RemoveAll();
            // Count is unsigned, so one sum checks that both containers are empty.
            Assert.Equal(0UL, loop.Count + description.Count);
        }

        [Fact]
        public void SetKeepsOrderAndUniqueNames()
        {
            var f = fw.SignalFactory;
            // A new set starts with no configuration settings.
            var set = f.CreateSignalDescriptionSet();
            Assert.Empty(set.ConfigurationSettings);
            Assert.Empty(set.ConfigurationSignalSettings);
            IFWSignalDescription a = f.CreateSegmentSignalDescriptionByName("A"), b = f.CreateSegmentSignalDescriptionByName("B");
            set.Add(b);
            set.Insert(a, 0);
            // The operation description C refers to A and B and goes in at index 2, after both of
            // them.
            set.Insert(f.CreateOperationSignalDescriptionBySignalDescriptionAndOperationTypes("C", a, b, FWOperationTypes.Add), 2);
            Assert.Equal(new[] { "A", "B", "C" }, set.Names);
            Assert.Equal(set.Names, set.Select(d => d.Name));
            // Name lookup is case-sensitive.
            Assert.True(set.Contains("B") && !set.Contains("b"));
            Assert.Same(b, set.GetByName("B"));
            Assert.Same(b, set.GetByIndex(1));

            // A member cannot take a name the set holds; once removed it can.
            Assert.ThrowsAny<FrameworkException>(() => b.Name = "A");
            // RemoveByName returns the member, after which its name no longer collides.
            Assert.Same(b, set.RemoveByName("B"));
            b.Name = "A";
            // With B removed the set holds A and C, so index 1 is C.
            Assert.Equal("C", set.RemoveByIndex(1).Name);
            set.RemoveAll();
            Assert.Equal(0UL, set.Count);
        }

        /// <summary>
        /// The test runs once for an STI file and once for an STZ file.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SetWithEverySegmentKindSavesAndLoadsBack(bool stz)
        {
            // The framework is initialised because the variable symbol below needs a real
            // EngineSpeed label.
            IFramework framework = Sample.InitFramework();
            try
            {
                var f = framework.SignalFactory;
                var s = framework.SymbolFactory;
                var w = framework.WatcherFactory;
                var variable = s.CreateScalarVariableSymbol();
                variable.Value = (IScalarVariable)framework.CreateVariable("EngineSpeed");
                var onCondition = w.CreateConditionWatcher("EngineSpeed > 100");
                // The time-out is set to something other than the default of -1, so the round trip
                // has to carry a real value.
                onCondition.TimeOut = 2.5;

                var ramp = f.CreateSegmentSignalDescriptionByName("Ramp");
                ramp.Add(f.CreateRampSegmentBySymbols(C(2), C(0), C(10)));
                var all = f.CreateSegmentSignalDescriptionByName("All");
                all.Comment = "every kind";
                all.LoopCount = 2;
                all.Add(f.CreateConstSegmentBySymbols(C(1), w.CreateDurationWatcher(0.5), variable));
                all.Add(f.CreateIdleSegmentByDuration(C(0.5), onCondition));
                // This ramp's last parameter is a signal symbol on the Ramp description, and it is
                // the reference checked at index 2 after loading.
                all.Add(f.CreateRampSegmentBySymbols(C(1), C(-1), s.CreateSignalSymbolBySignalDescription(ramp)));
                all.Add(f.CreateRampSlopeSegmentBySymbols(C(1), C(2), C(3), null));
                all.Add(f.CreateSineSegmentBySymbols(C(1), C(0), C(4), C(0.25), C(-0.5), null));
                all.Add(f.CreatePulseSegmentBySymbols(C(1), C(1), C(2), C(0.5), C(0.3), C(0.1), null));
                all.Add(f.CreateSawSegmentBySymbols(C(1), C(0), C(3), C(0.4), C(1), C(-1), null));
                all.Add(f.CreateExpSegmentBySymbols(C(1), C(0), C(1), null, C(0.2)));
                all.Add(f.CreateNoiseSegmentBySymbols(C(1), C(0), C(0.1), C(42), null));
                // One data file segment is added for each interpolation kind.
                foreach (var interpolation in new[] { FWInterpolationTypes.Linear, FWInterpolationTypes.Zoh, FWInterpolationTypes.eNearest, FWInterpolationTypes.Cubic })
                {
                    all.Add(f.CreateDataFileSegmentByParameters("d.tdms", "t", "v", "cs", "cp", "g", "gs", "gp", C(3), interpolation, C(0.5), null));
                }
                // One operation segment is added for each operation kind, each combining an idle
                // and a ramp segment.
                foreach (var operation in new[] { FWOperationTypes.Add, FWOperationTypes.eSUB, FWOperationTypes.Multiply })
                {
                    all.Add(f.CreateOperationSegmentBySignalSegmentsAndOperationTypes(f.CreateIdleSegmentByDuration(C(1), null), f.CreateRampSegmentBySymbols(C(1), C(0), C(1)), operation));
                }
                var loop = f.CreateLoopSegmentByLoopCount(3);
                loop.Add(f.CreateConstSegmentBySymbols(C(0.1), null, C(7)));
                // A new loop runs once.
                loop.Add(f.CreateLoopSegment());
                all.Add(loop);
                foreach (var segment in all)
                {
                    // Every segment gets its type name as its comment, so comments must also
                    // survive the round trip.
                    segment.Comment = segment.Type.ToString();
                }

                var set = f.CreateSignalDescriptionSet();
                set.Comment = "set";
                set.Add(all);
                set.Add(ramp);
                // The operation descriptions reference Ramp and All, which are both already in the
                // set.
                set.Add(f.CreateOperationSignalDescriptionBySignalDescriptionAndOperationTypes("Sum", ramp, all, FWOperationTypes.Add));
                set.Add(f.CreateOperationSignalDescriptionBySignalDescriptionAndOperationTypes("Difference", ramp, all, FWOperationTypes.eSUB));
                set.Add(f.CreateOperationSignalDescriptionBySignalDescriptionAndOperationTypes("Product", ramp, all, FWOperationTypes.Multiply));

                string file = Path.Combine(Sample.TempFolder(), stz ? "set.stz" : "set.sti");
                set.Save(stz ? f.CreateSignalDescriptionSetSTZWriterByFileName(file) : f.CreateSignalDescriptionSetSTIWriterByFileName(file));
                // One reader serves both loads below, so it must work a second time.
                IFWSignalDescriptionSetReader reader = stz ? f.CreateSignalDescriptionSetSTZReaderByFileName(file) : f.CreateSignalDescriptionSetSTIReaderByFileName(file);
                var loaded = f.CreateSignalDescriptionSetByReader(reader);
                var again = f.CreateSignalDescriptionSet();
                again.Load(reader);

                // Both ways of loading must reproduce the set exactly as Dump renders it.
                Assert.Equal(Dump(set), Dump(loaded));
                Assert.Equal(Dump(set), Dump(again));
                // References between descriptions come back as the set's own members.
                var sum = (IFWOperationSignalDescription)loaded.GetByName("Sum");
                Assert.Same(loaded.GetByName("Ramp"), sum.LeftSignal);
                Assert.Same(loaded.GetByName("All"), sum.RightSignal);
                // Index 2 of All is the ramp whose Stop is the signal symbol on Ramp.
                var rampStop = ((IFWRampSegment)((IFWSegmentSignalDescription)loaded.GetByName("All")).GetByIndex(2)).Stop;
                Assert.Same(loaded.GetByName("Ramp"), ((IFWSignalSymbol)rampStop).Signal);
                if (!stz)
                {
                    // Only the STI file is checked to parse as XML.
                    Assert.NotNull(XDocument.Load(file).Root);
                }
            }
            finally
            {
                framework.Shutdown(true);
            }
        }

        // The set's descriptions with their kinds, parameters and segments in order.
        private static string Dump(IFWSignalDescriptionSet set)
        {
            // The set's comment comes first, then each description rendered with top set, so that
            // the description itself is expanded and not shortened to its name.
            return set.Comment + ":" + string.Join("\n", set.Select(d => Dump(d, true)));
        }

        /// <summary>
        /// Renders a value as text. Symbols get short forms, and a description referenced from
        /// inside another item gets its name only. Anything else is rendered recursively from its
        /// public properties and the segments it contains.
        /// </summary>
        private static string Dump(object item, bool top = false)
        {
            switch (item)
            {
                case null:
                    return "-";
                // For example, C(0.5) renders as C0.5 and C(-1) as C-1.
                case IFWConstSymbol c:
                    return "C" + c.Value.ToString(CultureInfo.InvariantCulture);
                case IFWScalarVariableSymbol v:
                    return "V" + v.Value.AbstractIdentifier;
                case IFWSignalSymbol s:
                    return "S" + s.Signal.Name;
                // A description met inside another item, such as an operation description's left
                // or right signal, renders as D plus its name, so the descriptions it references
                // are not expanded again. The top flag lets the set's own members expand.
                case IFWSignalDescription d when !top:
                    return "D" + d.Name;
                // Strings, numbers, booleans and enums are printed with the invariant culture, so
                // the text does not depend on the machine's locale.
                case IConvertible _:
                    return Convert.ToString(item, CultureInfo.InvariantCulture);
            }
            // Properties are sorted by name, so their order does not depend on reflection, and
            // each value goes through Dump again. Items that enumerate segments, such as segment
            // descriptions and loops, then append their segments in order.
            var parts = item.GetType().GetProperties().OrderBy(p => p.Name).Select(p => p.Name + "=" + Dump(p.GetValue(item)))
                .Concat((item as IEnumerable<IFWSignalSegment> ?? new IFWSignalSegment[0]).Select(segment => Dump(segment)));
            // The concrete type name comes first, so a loaded item of a different class would not
            // compare equal.
            return item.GetType().Name + "{" + string.Join(",", parts) + "}";
        }

        /// <summary>
        /// Each case gives a fault key, the expected error code and a fragment of the expected
        /// message.
        /// </summary>
        [Theory]
        [InlineData("sine duration", 15004UL, "Duration has to be a positive")]
        [InlineData("ramp duration", 15004UL, "Duration has to be a positive")]
        [InlineData("sine period", 15000UL, "argument Period is out of range. Valid values are: (0, MAX(A_FLOAT64)].")]
        [InlineData("pulse phase", 15000UL, "argument Phase is out of range. Valid values are: [-1.0, +1.0].")]
        [InlineData("saw duty cycle", 15000UL, "argument DutyCycle is out of range. Valid values are: [0.0, 1.0].")]
        [InlineData("exp tau", 15000UL, "argument Tau is out of range.")]
        [InlineData("noise seed", 15000UL, "argument Seed is out of range. Valid values are: [-2147483648, 2147483647].")]
        [InlineData("loop count", 15000UL, "argument LoopCount is out of range.")]
        [InlineData("description loop count", 15000UL, "argument LoopCount is out of range.")]
        [InlineData("loop null", 13000UL, "The argument segment must not be null.")]
        [InlineData("description null", 13000UL, "The argument segment must not be null.")]
        [InlineData("signal symbol null", 13000UL, "The argument Signal must not be null.")]
        [InlineData("set null", 15002UL, "The argument signal must not be null.")]
        [InlineData("duplicate name", 13999UL, "A signal description named 'A' already exists.")]
        [InlineData("unknown name", 15008UL, "name Nope is not found.")]
        [InlineData("missing sti", 15005UL, "set.sti is not found.")]
        [InlineData("missing stz", 15005UL, "set.sti is not found.")]
        [InlineData("wrong format", 15006UL, "An error occurred in loading")]
        [InlineData("save failing", 15007UL, "An error occurred in saving")]
        [InlineData("invalid condition", 1023UL, "Syntax error in trigger condition a >.")]
        [InlineData("negative timeout", 13999UL, "The timeout must be zero or positive")]
        [InlineData("negative duration watcher", 1013UL, "Duration has to be a positive")]
        public void InvalidInputGivesFrameworkException(string fault, ulong code, string message)
        {
            var f = fw.SignalFactory;
            // The path lies in a newly named folder that is never created, so reading it finds no
            // file and saving to it fails.
            string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "set.sti");
            var set = f.CreateSignalDescriptionSet();
            // The set already holds A, which the duplicate name case relies on.
            set.Add(f.CreateSegmentSignalDescriptionByName("A"));
            // Every action is built, but only the one named by fault runs. The noise seed is one
            // above the largest int, and the duty cycle is just above 1. The missing stz case uses
            // the STZ reader on the same path, so its message still names set.sti. The wrong
            // format case reads the test assembly file, which exists but is not a signal set.
            var actions = new Dictionary<string, Action>
            {
                ["sine duration"] = () => f.CreateSineSegment().Duration = C(0),
                ["ramp duration"] = () => f.CreateRampSegment().Duration = C(-1),
                ["sine period"] = () => f.CreateSineSegment().Period = C(0),
                ["pulse phase"] = () => f.CreatePulseSegment().Phase = C(1.5),
                ["saw duty cycle"] = () => f.CreateSawSegment().DutyCycle = C(1.01),
                ["exp tau"] = () => f.CreateExpSegment().Tau = C(0),
                ["noise seed"] = () => f.CreateNoiseSegment().Seed = C(2147483648.0),
                ["loop count"] = () => f.CreateLoopSegmentByLoopCount(0),
                ["description loop count"] = () => f.CreateSegmentSignalDescription().LoopCount = 0,
                ["loop null"] = () => f.CreateLoopSegment().Add(null),
                ["description null"] = () => f.CreateSegmentSignalDescription().Add(null),
                ["signal symbol null"] = () => fw.SymbolFactory.CreateSignalSymbolBySignalDescription(null),
                ["set null"] = () => set.Add(null),
                ["duplicate name"] = () => set.Add(f.CreateSegmentSignalDescriptionByName("A")),
                ["unknown name"] = () => set.GetByName("Nope"),
                ["missing sti"] = () => f.CreateSignalDescriptionSetByReader(f.CreateSignalDescriptionSetSTIReaderByFileName(missing)),
                ["missing stz"] = () => set.Load(f.CreateSignalDescriptionSetSTZReaderByFileName(missing)),
                ["wrong format"] = () => set.Load(f.CreateSignalDescriptionSetSTIReaderByFileName(typeof(SignalTests).Assembly.Location)),
                ["save failing"] = () => set.Save(f.CreateSignalDescriptionSetSTIWriterByFileName(missing)),
                ["invalid condition"] = () => fw.WatcherFactory.CreateConditionWatcher("a >"),
                ["negative timeout"] = () => fw.WatcherFactory.CreateConditionWatcher("a > 1").TimeOut = -2,
                ["negative duration watcher"] = () => fw.WatcherFactory.CreateDurationWatcher(-0.1),
            };

            // ThrowsAny also accepts types derived from FrameworkException.
            var exception = Assert.ThrowsAny<FrameworkException>(actions[fault]);

            Assert.Equal(code, exception.Code);
            // Only a fragment is compared; for the missing file, for example, the message must
            // contain set.sti whatever folder precedes it.
            Assert.Contains(message, exception.Message);
        }
    }
}
