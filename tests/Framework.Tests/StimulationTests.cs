/*
 * Drives stimulation players on an initialised sample framework: configuring a player with a set
 * and assignments, then running, pausing, resuming, stopping, saving and loading it. It also
 * covers the failures for calls in the wrong state, descriptions missing from the set, ports
 * without signal generators and bad files. Configure gives each test the same two-description set,
 * Grown checks from the player's elapsed time that playback advances, and Code turns a thrown
 * framework or test bench exception into its error code. The stimulation's Start and the player's
 * Start may come in either order, but a running player refuses changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ASAM.XIL.Interfaces.Framework;
using ASAM.XIL.Interfaces.Framework.Error;
using ASAM.XIL.Interfaces.Framework.Stimulation;
using ASAM.XIL.Interfaces.Framework.Stimulation.Enum;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;
using ASAM.XIL.Interfaces.Framework.Variables;
using ASAM.XIL.Implementation.VeriStand.TestBench.Common.ValueContainer;
using ASAM.XIL.Interfaces.Testbench.Common.Error;
using ASAM.XIL.Interfaces.Testbench.Common.ValueContainer;
using ASAM.XIL.Interfaces.Testbench.MAPort;
using Xunit;

namespace Framework.Tests
{
    public class StimulationTests
    {
        /// <summary>
        /// Error codes expected from the framework and from the test bench port.
        /// </summary>
        private const ulong OtherFail = 13999, FileNotFound = 15005, InvalidFileFormat = 15006, DescriptionNotFound = 15008, StartFailed = 1002;

        /// <summary>
        /// A set with a ramp and a sine description, "Speed" assigned to EngineSpeed and "Way" to Distance.
        /// </summary>
        private static IPlayer Configure(IFramework framework, IPlayer player)
        {
            // Each call creates new variable objects, new descriptions and a new set; the ramp
            // goes from 0 to 3000 over ten seconds.
            var signals = framework.SignalFactory;
            var symbols = framework.SymbolFactory;
            var ramp = signals.CreateSegmentSignalDescriptionByName("Speed");
            ramp.Add(signals.CreateRampSegmentBySymbols(symbols.CreateConstSymbolByValue(10), symbols.CreateConstSymbolByValue(0), symbols.CreateConstSymbolByValue(3000)));
            var sine = signals.CreateSegmentSignalDescriptionByName("Way");
            sine.Add(signals.CreateSineSegmentBySymbols(symbols.CreateConstSymbolByValue(10), symbols.CreateConstSymbolByValue(1),
                symbols.CreateConstSymbolByValue(2), symbols.CreateConstSymbolByValue(4), symbols.CreateConstSymbolByValue(0), null));
            var set = signals.CreateSignalDescriptionSet();
            set.Add(ramp);
            set.Add(sine);
            player.SignalDescriptionSet = set;
            // Keys are framework variables and each value is a description from the set; a
            // description outside the set makes Start fail, as a later test shows.
            player.Assignments = new Dictionary<IScalarVariable, IFWSignalDescription>
            {
                { (IScalarVariable)framework.CreateVariable("EngineSpeed"), ramp },
                { (IScalarVariable)framework.CreateVariable("Distance"), sine },
            };
            return player;
        }

        /// <summary>
        /// Sleeps 20 ms, asserts that the elapsed time has moved past before, and returns the new
        /// value so calls can chain: Grown(player, Grown(player, 0)) checks two successive
        /// increases.
        /// </summary>
        private static double Grown(IPlayer player, double before)
        {
            Thread.Sleep(20);
            double now = player.ElapsedTime;
            Assert.True(now > before, $"elapsed {now} after {before}");
            return now;
        }

        /// <summary>
        /// Runs the action, expecting an exception, and returns its code. An exception of any type
        /// other than the two handled here fails the cast and so fails the test.
        /// </summary>
        private static ulong Code(Action action)
        {
            Exception e = Assert.ThrowsAny<Exception>(action);
            return e is FrameworkException f ? f.Code : ((TestbenchPortException)e).Code;
        }

        [Fact]
        public void PlayerRunsPausesResumesAndStopsOnTheMAPort()
        {
            IFramework framework = Sample.InitFramework();
            IStimulation stim = framework.Stimulation;
            IPlayer player = Configure(framework, stim.AddNewPlayer());

            // Player first: it waits for the stimulation.
            player.Start();
            Assert.Equal(StimulationState.STATE_STARTED, player.State);
            // Started but still waiting, the player has no elapsed time yet.
            Assert.Equal(0, player.ElapsedTime);
            // Seconds since the Unix epoch, taken before and after Start, bracket the start time
            // the stimulation reports.
            double before = (DateTime.UtcNow - DateTime.UnixEpoch).TotalSeconds;
            stim.Start();
            Assert.Equal(StimulationState.eRunning, stim.State);
            Assert.InRange(stim.StimulationStartTime, before, (DateTime.UtcNow - DateTime.UnixEpoch).TotalSeconds);

            Grown(player, Grown(player, 0));
            player.Pause();
            double paused = player.ElapsedTime;
            Thread.Sleep(20);
            // While paused, the elapsed time stays fixed.
            Assert.Equal(paused, player.ElapsedTime);
            player.Start();
            Assert.Equal(StimulationState.STATE_STARTED, player.State);
            // Resuming continues from the paused time instead of restarting at zero.
            Assert.True(player.ElapsedTime >= paused);
            Grown(player, paused);
            player.Stop();
            Assert.Equal(StimulationState.STATE_STOPPED, player.State);
            // A stopped player reports -1 as its elapsed time.
            Assert.Equal(-1, player.ElapsedTime);

            // Stimulation first: the player starts at once, reloaded from zero.
            player.Start();
            // A start after Stop plays from zero, so the elapsed time is below the earlier paused
            // value.
            Assert.True(player.ElapsedTime < paused);
            Grown(player, 0);
            stim.StopAllPlayers();
            // StopAllPlayers leaves the player stopped, just as Stop does.
            Assert.Equal(-1, player.ElapsedTime);
            player.Start();
            // Stopping the stimulation returns it to the definition state and stops its running
            // player.
            stim.Stop();
            Assert.Equal(StimulationState.eDefinition, stim.State);
            Assert.Equal(StimulationState.STATE_STOPPED, player.State);

            // Removal works once the player is stopped; while it runs, removal fails, as tested
            // below.
            stim.RemovePlayer(player);
            Assert.Empty(stim.Players);
            framework.Shutdown(false);
        }

        [Fact]
        public void RunningPlayerPlaysItsDescriptionOnTheVariable()
        {
            IFramework framework = Sample.InitFramework();
            var signals = framework.SignalFactory;
            var symbols = framework.SymbolFactory;
            var speed = (IFloatVariable)framework.CreateVariable("EngineSpeed");
            var ramp = signals.CreateSegmentSignalDescriptionByName("Speed");
            ramp.Add(signals.CreateRampSegmentBySymbols(symbols.CreateConstSymbolByValue(1), symbols.CreateConstSymbolByValue(0), symbols.CreateConstSymbolByValue(3000)));
            ramp.Add(signals.CreateConstSegmentBySymbols(symbols.CreateConstSymbolByValue(10), null, symbols.CreateConstSymbolByValue(3000)));
            var set = signals.CreateSignalDescriptionSet();
            set.Add(ramp);
            IPlayer player = framework.Stimulation.AddNewPlayer();
            player.SignalDescriptionSet = set;
            player.Assignments = new Dictionary<IScalarVariable, IFWSignalDescription> { { speed, ramp } };
            framework.Stimulation.Start();
            player.Start();

            // The ramp reaches 3000 after one second, and the const segment then holds that value
            // for ten seconds. At 500 ms the value lies strictly between the two ends.
            Thread.Sleep(500);
            double halfway = speed.Read().Value;
            Assert.True(halfway > 0 && halfway < 3000, $"read {halfway}");
            player.Pause();
            double paused = speed.Read().Value;
            Thread.Sleep(200);
            // While the player is paused, the variable is no longer written.
            Assert.Equal(paused, speed.Read().Value);
            player.Start();
            // About two seconds of play have passed by now, beyond the end of the ramp, so the
            // const segment's 3000 is read.
            Thread.Sleep(1500);
            Assert.Equal(3000.0, speed.Read().Value);
            player.Stop();
            // Stopping leaves the last played value on the variable.
            Assert.Equal(3000.0, speed.Read().Value);
            framework.Shutdown(true);
        }

        /// <summary>
        /// After ClearConfiguration, what is added through the getters plays at the next start.
        /// </summary>
        [Fact]
        public void ClearedPlayerPlaysWhatIsAddedAfterwards()
        {
            IFramework framework = Sample.InitFramework();
            IStimulation stim = framework.Stimulation;
            IPlayer player = Configure(framework, stim.AddNewPlayer());
            stim.Start();
            player.Start();
            // Once stopped, the player can be reconfigured.
            player.Stop();
            var set = player.SignalDescriptionSet;
            // ToList copies the pairs into a new list before ClearConfiguration runs.
            var assignments = player.Assignments.ToList();

            player.ClearConfiguration();
            player.SignalDescriptionSet = set;
            // Entries are added to the collection the getter returns, not assigned through the
            // setter.
            assignments.ForEach(player.Assignments.Add);
            player.Start();

            // The elapsed time growing shows that the re-added configuration plays.
            Grown(player, 0);
            stim.Stop();
            framework.Shutdown(false);
        }

        /// <summary>
        /// A player over two MA ports, its own framework's and another's, whose second generator
        /// fails to load once that port lost its variables: the first, already started, is
        /// stopped again and keeps off its variable.
        /// </summary>
        [Fact]
        public void FailedStartLeavesNoGeneratorRunning()
        {
            IFramework framework = Sample.InitFramework();
            IFramework other = Sample.InitFramework();
            IStimulation stim = framework.Stimulation;
            IPlayer player = Configure(framework, stim.AddNewPlayer());
            var speed = player.Assignments.Keys.First();
            // Distance now comes from the other framework, so the player drives the MA ports of
            // two frameworks.
            player.Assignments = new Dictionary<IScalarVariable, IFWSignalDescription>
            {
                { speed, player.Assignments[speed] },
                { (IScalarVariable)other.CreateVariable("Distance"), player.SignalDescriptionSet.GetByName("Way") },
            };
            stim.Start();
            player.Start();
            // A first start and stop show that both generators load while both ports are
            // connected.
            player.Stop();
            ((IMAPort)other.GetPort("MAPort")).Disconnect();

            // With the other port disconnected, loading its generator fails, and Start reports
            // StartFailed.
            Assert.Equal(StartFailed, Code(player.Start));

            Assert.Equal(StimulationState.STATE_STOPPED, player.State);
            var port = (IMAPort)framework.GetPort("MAPort");
            // A direct write of -1 that stays in place for 100 ms shows that no generator is still
            // writing EngineSpeed.
            port.Write("EngineSpeed", new ValueFactory().CreateFloatValue(-1));
            Thread.Sleep(100);
            Assert.Equal(-1, ((IFloatValue)port.Read("EngineSpeed")).Value);
            stim.Stop();
            framework.Shutdown(false);
            other.Shutdown(true);
        }

        [Theory]
        [InlineData("sti")]
        [InlineData("stz")]
        public void SavedPlayerLoadsIntoANewPlayerWithTheSameSetAndAssignments(string format)
        {
            IFramework framework = Sample.InitFramework();
            IStimulation stim = framework.Stimulation;
            IPlayer player = Configure(framework, stim.AddNewPlayer());
            IPlayerWriter writer = format == "sti" ? stim.CreatePlayerWriterSTI() : stim.CreatePlayerWriterSTZ();
            // Writer and reader take the file through FileName, which is set before Save or Load.
            writer.FileName = Path.Combine(Sample.TempFolder(), "player." + format);
            player.Save(writer);
            IPlayerReader reader = format == "sti" ? stim.CreatePlayerReaderSTI() : stim.CreatePlayerReaderSTZ();
            reader.FileName = writer.FileName;

            // A fresh player from the same stimulation receives the loaded configuration.
            IPlayer loaded = stim.AddNewPlayer();
            loaded.Load(reader);

            Assert.Equal(new[] { "Speed", "Way" }, loaded.SignalDescriptionSet.Names);
            var ramp = (IFWSegmentSignalDescription)loaded.SignalDescriptionSet.GetByName("Speed");
            Assert.IsAssignableFrom<IFWRampSegment>(Assert.Single(ramp));
            Assert.IsAssignableFrom<IFWSineSegment>(Assert.Single((IFWSegmentSignalDescription)loaded.SignalDescriptionSet.GetByName("Way")));
            // Assignments are compared by variable identifier and description name, since the
            // loaded objects are new ones.
            Assert.Equal(
                player.Assignments.ToDictionary(a => a.Key.AbstractIdentifier, a => a.Value.Name),
                loaded.Assignments.ToDictionary(a => a.Key.AbstractIdentifier, a => a.Value.Name));
            // Each assigned description is the instance held by the loaded set.
            Assert.All(loaded.Assignments.Values, d => Assert.Same(d, loaded.SignalDescriptionSet.GetByName(d.Name)));

            // The loaded variables are the framework's own: the player starts on the MA port.
            Assert.All(loaded.Assignments.Keys, v => Assert.IsAssignableFrom<IFloatVariable>(v));
            stim.Start();
            loaded.Start();
            Grown(loaded, 0);
            stim.Stop();
            framework.Shutdown(false);
        }

        [Fact]
        public void CallsInTheWrongStateThrowOtherFail()
        {
            IFramework framework = Sample.InitFramework();
            IStimulation stim = framework.Stimulation;
            IPlayer player = Configure(framework, stim.AddNewPlayer());
            // The stimulation has no start time before it starts; the discard turns the property
            // read into a statement that fits an Action.
            Assert.Equal(OtherFail, Code(() => _ = stim.StimulationStartTime));
            Assert.Equal(OtherFail, Code(stim.Stop));
            // A player that was never started can neither pause nor stop.
            Assert.Equal(OtherFail, Code(player.Pause));
            Assert.Equal(OtherFail, Code(player.Stop));

            stim.Start();
            player.Start();
            // While running, the stimulation cannot start again, and a running player can be
            // neither removed, restarted, reconfigured, saved nor loaded.
            Assert.Equal(OtherFail, Code(stim.Start));
            Assert.Equal(OtherFail, Code(() => stim.RemovePlayer(player)));
            Assert.Equal(OtherFail, Code(player.Start));
            Assert.Equal(OtherFail, Code(() => player.SignalDescriptionSet = null));
            Assert.Equal(OtherFail, Code(() => player.Assignments = null));
            Assert.Equal(OtherFail, Code(() => player.Save(stim.CreatePlayerWriterSTI())));
            Assert.Equal(OtherFail, Code(() => player.Load(stim.CreatePlayerReaderSTI())));
            stim.Stop();
            framework.Shutdown(false);
        }

        [Fact]
        public void StartFailsForADescriptionNotInTheSetAndAPortWithoutSignalGenerators()
        {
            // A copy of the sample where EngineSpeed is mapped to the ECUM port.
            string folder = Sample.TempFolder();
            // The sample files are copied so the mapping can be edited without touching the shared
            // sample.
            foreach (string file in Directory.GetFiles(Sample.Folder))
            {
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            }
            string mapping = Path.Combine(folder, "Mapping.xml");
            // EngineSpeed is remapped to the ECUM port, and a test bench label list declaring it
            // as a Float64 label on that port is put before the mapping table.
            File.WriteAllText(mapping, File.ReadAllText(mapping)
                .Replace("PortId=\"MAPort\" LabelId=\"EngineSpeed\"", "PortId=\"ECUMPort\" LabelId=\"EngineSpeed\"")
                .Replace("<MappingTable>", "<TestbenchLabelList PortId=\"ECUMPort\"><TestbenchLabel Id=\"EngineSpeed\" UnitId=\"rpm\"><TestbenchSimpleType Type=\"Float64Type\" /></TestbenchLabel></TestbenchLabelList><MappingTable>"));
            IFramework framework = new ASAM.XIL.Implementation.VeriStand.Framework.Framework();
            framework.Init(framework.LoadConfiguration(Path.Combine(folder, "FrameworkConfiguration.xml")));
            IStimulation stim = framework.Stimulation;
            // The stimulation is already running, so each player Start below tries to play at
            // once.
            stim.Start();

            IPlayer ecum = Configure(framework, stim.AddNewPlayer());
            // The port-level error wraps the framework's reason: the ECUM port offers no signal
            // generator.
            var ex = Assert.ThrowsAny<TestbenchPortException>(ecum.Start);
            Assert.Equal(StartFailed, ex.Code);
            var inner = Assert.IsAssignableFrom<FrameworkException>(ex.InnerException);
            Assert.Equal(OtherFail, inner.Code);
            Assert.Contains("signal generator", inner.Message);

            IPlayer missing = stim.AddNewPlayer();
            var other = framework.SignalFactory.CreateSegmentSignalDescriptionByName("Other");
            // The set is empty, while the assignment points at a description outside it.
            missing.SignalDescriptionSet = framework.SignalFactory.CreateSignalDescriptionSet();
            missing.Assignments = new Dictionary<IScalarVariable, IFWSignalDescription> { { (IScalarVariable)framework.CreateVariable("Distance"), other } };
            ex = Assert.ThrowsAny<TestbenchPortException>(missing.Start);
            Assert.Equal(StartFailed, ex.Code);
            inner = Assert.IsAssignableFrom<FrameworkException>(ex.InnerException);
            Assert.Equal(DescriptionNotFound, inner.Code);
            Assert.Contains("Other", inner.Message);
            // The failed start leaves the player stopped.
            Assert.Equal(StimulationState.STATE_STOPPED, missing.State);
            stim.Stop();
            framework.Shutdown(false);
        }

        [Fact]
        public void LoadOfAMissingOrMalformedFileThrows()
        {
            IFramework framework = Sample.InitFramework();
            IStimulation stim = framework.Stimulation;
            IPlayer player = stim.AddNewPlayer();
            IPlayerReader reader = stim.CreatePlayerReaderSTI();
            // none.sti is not created before the first load, so the reader finds no file.
            reader.FileName = Path.Combine(Sample.TempFolder(), "none.sti");
            Assert.Equal(FileNotFound, Code(() => player.Load(reader)));

            // The file now exists but holds plain text.
            File.WriteAllText(reader.FileName, "not a player");
            Assert.Equal(InvalidFileFormat, Code(() => player.Load(reader)));
            // The failed load leaves the player without a set.
            Assert.Null(player.SignalDescriptionSet);
            framework.Shutdown(false);
        }
    }
}
