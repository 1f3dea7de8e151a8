// Stand-in for the testbench device's ports: in-memory ports whose state and variables are real, read from the project their configuration names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ASAM.XIL.Implementation.VeriStand.TestBench.Common.Capturing;
using ASAM.XIL.Implementation.VeriStand.TestBench.Common.SignalGenerator;
using ASAM.XIL.Implementation.VeriStand.TestBench.Common.ValueContainer;
using ASAM.XIL.Interfaces.Testbench;
using ASAM.XIL.Interfaces.Testbench.Common.Capturing;
using ASAM.XIL.Interfaces.Testbench.Common.SignalGenerator;
using ASAM.XIL.Interfaces.Testbench.Common.ValueContainer;
using ASAM.XIL.Interfaces.Testbench.DiagPort;
using ASAM.XIL.Interfaces.Testbench.DiagPort.Enum;
using ASAM.XIL.Interfaces.Testbench.ECUCPort;
using ASAM.XIL.Interfaces.Testbench.ECUCPort.Enum;
using ASAM.XIL.Interfaces.Testbench.ECUMPort;
using ASAM.XIL.Interfaces.Testbench.ECUMPort.Enum;
using ASAM.XIL.Interfaces.Testbench.EESPort;
using ASAM.XIL.Interfaces.Testbench.EESPort.Enum;
using ASAM.XIL.Interfaces.Testbench.MAPort;
using ASAM.XIL.Interfaces.Testbench.MAPort.Enum;
using ASAM.XIL.Interfaces.Testbench.NetworkPort;
using ASAM.XIL.Interfaces.Testbench.NetworkPort.Enum;
using NationalInstruments.VeriStand.SystemDefinitionAPI;
using NationalInstruments.VeriStand.SystemStorage;

namespace ASAM.XIL.Implementation.VeriStand.TestBench.Ports
{
    /// <summary>
    /// A port configuration file read: the project it names and that project's channels. Every
    /// port kind reads the same file format (the document an <c>ELNELIOPortConfigType</c>
    /// serialises to, as FrameworkConfigurationFromVeriStandProject writes it).
    /// </summary>
    public class PortConfiguration : IMAPortConfig, IECUMPortConfig, IECUCPortConfig, IDiagPortConfig, IEESPortConfig, INetworkPortConfig
    {
        private PortConfiguration(IList<KeyValuePair<string, ChannelType>> channels)
        {
            Channels = channels;
        }

        /// <summary>Testbench label (node path) and channel, aliases giving their target channel.</summary>
        public IList<KeyValuePair<string, ChannelType>> Channels { get; }

        public static PortConfiguration Read(string filePath)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                throw Errors.Create(Errors.FileNotFound, "Port configuration file not found.", $"'{filePath}' does not exist.");
            }
            try
            {
                // The document an ELNELIOPortConfigType serialises to; only its Project (element or attribute) is used.
                XElement root = XDocument.Load(filePath).Root;
                string named = (string)root.Elements().FirstOrDefault(e => e.Name.LocalName == "Project")
                    ?? (string)root.Attributes().FirstOrDefault(a => a.Name.LocalName == "Project");
                if (string.IsNullOrEmpty(named))
                {
                    throw new InvalidDataException("it names no project");
                }
                // A relative project path is taken from the configuration file's folder, else from the working folder.
                string project = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(filePath)), named));
                if (!File.Exists(project) && File.Exists(named))
                {
                    project = Path.GetFullPath(named);
                }
                var systemDefinition = new SystemDefinition(DocumentType.GetSystemDefinitionFilePath(project));
                var channels = new List<KeyValuePair<string, ChannelType>>();
                foreach (BaseNodeType node in systemDefinition.Root.Descendants())
                {
                    var channel = node as ChannelType ?? (node as AliasType)?.ResolveAliasReference as ChannelType;
                    if (channel != null)
                    {
                        channels.Add(new KeyValuePair<string, ChannelType>(node.NodePath, channel));
                    }
                }
                return new PortConfiguration(channels);
            }
            catch (Exception e)
            {
                throw Errors.Create(Errors.InvalidConfiguration, "Invalid port configuration.", $"'{filePath}': {e.Message}", e);
            }
        }
    }

    public class VariableInfo : IVariableInfo
    {
        public ulong XSize { get; set; }

        public ulong YSize { get; set; }
    }

    /// <summary>
    /// What the port kinds share: name, configuration, the variables with their values, the
    /// captures sampling them. An alias and its channel share one value.
    /// </summary>
    public abstract class TestbenchPort : IPort
    {
        private class Cell
        {
            public ChannelType Channel;
            public IBaseValue Value;
        }

        private readonly object valueLock = new object();
        private Dictionary<string, Cell> cells = new Dictionary<string, Cell>();
        private readonly List<Capture> captures = new List<Capture>();

        protected TestbenchPort(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public bool IsDisposed { get; private set; }

        /// <summary>Whether the port holds a configuration (its variables can be used).</summary>
        protected abstract bool IsConfigured { get; }

        protected abstract object CurrentState { get; }

        public void Dispose()
        {
            if (!IsDisposed)
            {
                OnDisconnect();
                IsDisposed = true;
            }
        }

        public override string ToString()
        {
            return $"{GetType().Name} '{Name}' ({CurrentState})";
        }

        internal bool HasVariable(string label)
        {
            lock (valueLock)
            {
                return label != null && cells.ContainsKey(label);
            }
        }

        /// <summary>Reads a port configuration file; the port's state does not change.</summary>
        protected PortConfiguration Load(string filePath)
        {
            CheckNotDisposed();
            return PortConfiguration.Read(filePath);
        }

        /// <summary>Takes the variables of a configuration, each at its channel's initial value.</summary>
        protected void Apply(object config)
        {
            CheckNotDisposed();
            if (!(config is PortConfiguration configuration))
            {
                throw Errors.Create(Errors.InvalidArgument, "Invalid port configuration.", "The configuration was not loaded by a port of this testbench.");
            }
            var byChannel = new Dictionary<ChannelType, Cell>();
            var newCells = new Dictionary<string, Cell>();
            foreach (var pair in configuration.Channels)
            {
                if (!byChannel.TryGetValue(pair.Value, out Cell cell))
                {
                    cell = new Cell { Channel = pair.Value, Value = InitialValue(pair.Value) };
                    byChannel.Add(pair.Value, cell);
                }
                newCells[pair.Key] = cell;
            }
            lock (valueLock)
            {
                cells = newCells;
            }
        }

        /// <summary>Leaves the port disconnected: captures stop and variables are dropped.</summary>
        protected virtual void OnDisconnect()
        {
            ActiveCaptures().ForEach(capture => capture.Stop());
            lock (valueLock)
            {
                cells = new Dictionary<string, Cell>();
            }
        }

        protected void CheckNotDisposed()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(Name);
            }
        }

        protected void CheckConfigured(string what)
        {
            CheckNotDisposed();
            if (!IsConfigured)
            {
                throw Errors.IllegalState(what, CurrentState);
            }
        }

        /// <summary>
        /// In this stub every value lives only in the port's memory, starting from its channel's
        /// default value, unlike the VeriStand port, which reads and writes the channels of the
        /// running VeriStand system.
        /// </summary>
        internal IBaseValue ReadValue(string label)
        {
            CheckConfigured("Reading");
            lock (valueLock)
            {
                return Find(label).Value;
            }
        }

        internal void WriteValue(string label, IBaseValue value)
        {
            CheckConfigured("Writing");
            if (value == null)
            {
                throw Errors.Create(Errors.InvalidArgument, "Invalid value.", $"No value given for '{label}'.");
            }
            lock (valueLock)
            {
                Find(label).Value = value;
            }
        }

        /// <summary>The unit of the channel behind a label.</summary>
        internal string UnitOf(string label)
        {
            lock (valueLock)
            {
                return Find(label).Channel.Units;
            }
        }

        internal IVariableInfo VariableInfo(string label)
        {
            CheckConfigured("Getting variable information");
            lock (valueLock)
            {
                ChannelType channel = Find(label).Channel;
                return new VariableInfo { XSize = (ulong)channel.ColDim, YSize = (ulong)channel.RowDim };
            }
        }

        internal ICapture NewCapture(string taskName)
        {
            CheckConfigured("Creating a capture");
            return new Capture(this, taskName);
        }

        internal ISignalGenerator NewSignalGenerator()
        {
            CheckConfigured("Creating a signal generator");
            return new ELNELIOSignalGenerator(new GatewayBindingManager(this));
        }

        internal void Register(Capture capture, bool active)
        {
            lock (captures)
            {
                captures.Remove(capture);
                if (active)
                {
                    captures.Add(capture);
                }
            }
        }

        private List<Capture> ActiveCaptures()
        {
            lock (captures)
            {
                return captures.ToList();
            }
        }

        private Cell Find(string label)
        {
            if (label == null || !cells.TryGetValue(label, out Cell cell))
            {
                throw Errors.UnknownVariable(Name, label);
            }
            return cell;
        }

        private static IBaseValue InitialValue(ChannelType channel)
        {
            int count = Math.Max(1, channel.RowDim) * Math.Max(1, channel.ColDim);
            return count == 1 ? (IBaseValue)new FloatValue(channel.DefaultValue) : new FloatVectorValue(Enumerable.Repeat(channel.DefaultValue, count));
        }
    }

    /// <summary>
    /// A port kind with its state machine over <typeparamref name="TState"/>, whose default
    /// (value 0) is Disconnected.
    /// </summary>
    public abstract class TestbenchPort<TState> : TestbenchPort where TState : struct, Enum
    {
        protected TestbenchPort(string name) : base(name)
        {
        }

        public TState State { get; private set; }

        protected override bool IsConfigured => !State.Equals(default(TState));

        protected override object CurrentState => State;

        /// <summary>Takes the configuration's variables if allowed (by default: only when disconnected).</summary>
        protected void Connect(object config, TState to, bool? allowed = null)
        {
            if (!(allowed ?? !IsConfigured))
            {
                throw Errors.IllegalState("Configuring", State);
            }
            Apply(config);
            State = to;
        }

        /// <summary>Moves to <paramref name="to"/> from one of the states <paramref name="from"/>.</summary>
        protected void Step(string what, TState to, params TState[] from)
        {
            CheckNotDisposed();
            if (Array.IndexOf(from, State) < 0)
            {
                throw Errors.IllegalState(what, State);
            }
            State = to;
        }

        public virtual void Disconnect()
        {
            CheckNotDisposed();
            OnDisconnect();
            State = default(TState);
        }
    }

    /// <summary>Model access port: Disconnected → (Configure) Stopped → (StartSimulation) Running ⇄ Paused; Disconnect from any.</summary>
    public class MAPort : TestbenchPort<MAPortState>, IMAPort
    {
        public MAPort(string name) : base(name)
        {
        }

        public IMAPortConfig LoadConfiguration(string filePath) => Load(filePath);

        /// <summary>A running or paused simulation is only reconfigured when forced; it is stopped then.</summary>
        public void Configure(IMAPortConfig config, bool forceConfig)
        {
            Connect(config, MAPortState.Stopped, forceConfig || (State != MAPortState.Running && State != MAPortState.Paused));
        }

        public void StartSimulation() => Step("Starting the simulation", MAPortState.Running, MAPortState.Stopped, MAPortState.Paused);

        public void PauseSimulation() => Step("Pausing the simulation", MAPortState.Paused, MAPortState.Running);

        public IBaseValue Read(string variableName) => ReadValue(variableName);

        public void Write(string variableName, IBaseValue value) => WriteValue(variableName, value);

        public IVariableInfo GetVariableInfo(string variableName) => VariableInfo(variableName);

        public ICapture CreateCapture(string taskName) => NewCapture(taskName);

        public ISignalGenerator CreateSignalGenerator() => NewSignalGenerator();
    }

    /// <summary>ECU measurement port, read only: Disconnected → (Configure) Stopped → (StartMeasurement) Running.</summary>
    public class ECUMPort : TestbenchPort<ECUMPortState>, IECUMPort
    {
        public ECUMPort(string name) : base(name)
        {
        }

        public IECUMPortConfig LoadConfiguration(string filePath) => Load(filePath);

        public void Configure(IECUMPortConfig config) => Connect(config, ECUMPortState.Stopped);

        public void StartMeasurement() => Step("Starting the measurement", ECUMPortState.Running, ECUMPortState.Stopped);

        public IBaseValue Read(string variableName) => ReadValue(variableName);

        public IVariableInfo GetVariableInfo(string variableName) => VariableInfo(variableName);

        public ICapture CreateCapture(string taskName) => NewCapture(taskName);
    }

    /// <summary>ECU calibration port: Disconnected → (Configure) Offline → (StartOnlineCalibration) Online.</summary>
    public class ECUCPort : TestbenchPort<ECUCPortState>, IECUCPort
    {
        public ECUCPort(string name) : base(name)
        {
        }

        public IECUCPortConfig LoadConfiguration(string filePath) => Load(filePath);

        public void Configure(IECUCPortConfig config) => Connect(config, ECUCPortState.Offline);

        public void StartOnlineCalibration(LoadingType loadingType) => Step("Starting online calibration", ECUCPortState.Online, ECUCPortState.Offline);

        public IBaseValue Read(string variableName) => ReadValue(variableName);

        public void Write(string variableName, IBaseValue value) => WriteValue(variableName, value);

        public IVariableInfo GetVariableInfo(string variableName) => VariableInfo(variableName);

        public ISignalGenerator CreateSignalGenerator() => NewSignalGenerator();
    }

    /// <summary>Network port: Disconnected → (Configure) Stopped → (Start) Running.</summary>
    public class NetworkPort : TestbenchPort<NPState>, INetworkPort
    {
        public NetworkPort(string name) : base(name)
        {
        }

        public INetworkPortConfig LoadConfiguration(string filePath) => Load(filePath);

        public void Configure(INetworkPortConfig config) => Connect(config, NPState.Stopped);

        public void Start() => Step("Starting", NPState.Running, NPState.Stopped);

        public IBaseValue Read(string variableName) => ReadValue(variableName);

        public void Write(string variableName, IBaseValue value) => WriteValue(variableName, value);

        public ISignalGenerator CreateSignalGenerator() => NewSignalGenerator();
    }

    /// <summary>Diagnostics port: Disconnected → (Configure) Connected → (Disconnect) Disconnected.</summary>
    public class DiagPort : TestbenchPort<DiagPortState>, IDiagPort
    {
        public DiagPort(string name) : base(name)
        {
        }

        public IDiagPortConfig LoadConfiguration(string filePath) => Load(filePath);

        public void Configure(IDiagPortConfig config) => Connect(config, DiagPortState.Connected);
    }

    /// <summary>
    /// Electrical error simulation port: Disconnected → (Configure) Connected → (Download)
    /// Downloaded → (Activate) Activated, and back by Deactivate, Unload, Disconnect.
    /// </summary>
    public class EESPort : TestbenchPort<EESPortState>, IEESPort
    {
        public EESPort(string name) : base(name)
        {
        }

        public IEESPortConfig LoadConfiguration(string filePath) => Load(filePath);

        public void Configure(IEESPortConfig config) => Connect(config, EESPortState.Connected);

        public void Download() => Step("Downloading", EESPortState.Downloaded, EESPortState.Connected);

        public void Activate() => Step("Activating", EESPortState.Activated, EESPortState.Downloaded);

        public void Deactivate() => Step("Deactivating", EESPortState.Downloaded, EESPortState.Activated);

        public void Unload() => Step("Unloading", EESPortState.Connected, EESPortState.Downloaded);

        public override void Disconnect()
        {
            Step("Disconnecting", EESPortState.Disconnected, EESPortState.Connected);
            OnDisconnect();
        }
    }
}
