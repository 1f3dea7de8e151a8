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
        private PortConfiguration(string filePath, string projectPath, IList<KeyValuePair<string, ChannelType>> channels)
        {
            FilePath = filePath;
            ProjectPath = projectPath;
            Channels = channels;
        }

        public string FilePath { get; }

        public string ProjectPath { get; }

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
                return new PortConfiguration(Path.GetFullPath(filePath), project, channels);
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

        internal IList<string> VariableNames
        {
            get
            {
                lock (valueLock)
                {
                    return cells.Keys.ToList();
                }
            }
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

    /// <summary>Model access port: Disconnected → (Configure) Stopped → (StartSimulation) Running ⇄ Paused; Disconnect from any.</summary>
    public class MAPort : TestbenchPort, IMAPort
    {
        public MAPort(string name) : base(name)
        {
        }

        public MAPortState State { get; private set; } = MAPortState.Disconnected;

        protected override bool IsConfigured => State != MAPortState.Disconnected;

        protected override object CurrentState => State;

        public IMAPortConfig LoadConfiguration(string filePath)
        {
            return Load(filePath);
        }

        /// <summary>A running or paused simulation is only reconfigured when forced; it is stopped then.</summary>
        public void Configure(IMAPortConfig config, bool forceConfig)
        {
            if ((State == MAPortState.Running || State == MAPortState.Paused) && !forceConfig)
            {
                throw Errors.IllegalState("Configuring without force", State);
            }
            Apply(config);
            State = MAPortState.Stopped;
        }

        public void StartSimulation()
        {
            CheckNotDisposed();
            if (State != MAPortState.Stopped && State != MAPortState.Paused)
            {
                throw Errors.IllegalState("Starting the simulation", State);
            }
            State = MAPortState.Running;
        }

        public void PauseSimulation()
        {
            CheckNotDisposed();
            if (State != MAPortState.Running)
            {
                throw Errors.IllegalState("Pausing the simulation", State);
            }
            State = MAPortState.Paused;
        }

        public void Disconnect()
        {
            CheckNotDisposed();
            OnDisconnect();
            State = MAPortState.Disconnected;
        }

        public IBaseValue Read(string variableName) => ReadValue(variableName);

        public void Write(string variableName, IBaseValue value) => WriteValue(variableName, value);

        public IVariableInfo GetVariableInfo(string variableName) => VariableInfo(variableName);

        public ICapture CreateCapture(string taskName) => NewCapture(taskName);

        public ISignalGenerator CreateSignalGenerator() => NewSignalGenerator();
    }

    /// <summary>ECU measurement port, read only: Disconnected → (Configure) Stopped → (StartMeasurement) Running.</summary>
    public class ECUMPort : TestbenchPort, IECUMPort
    {
        public ECUMPort(string name) : base(name)
        {
        }

        public ECUMPortState State { get; private set; } = ECUMPortState.Disconnected;

        protected override bool IsConfigured => State != ECUMPortState.Disconnected;

        protected override object CurrentState => State;

        public IECUMPortConfig LoadConfiguration(string filePath) => Load(filePath);

        public void Configure(IECUMPortConfig config)
        {
            if (State != ECUMPortState.Disconnected)
            {
                throw Errors.IllegalState("Configuring", State);
            }
            Apply(config);
            State = ECUMPortState.Stopped;
        }

        public void StartMeasurement()
        {
            CheckNotDisposed();
            if (State != ECUMPortState.Stopped)
            {
                throw Errors.IllegalState("Starting the measurement", State);
            }
            State = ECUMPortState.Running;
        }

        public void Disconnect()
        {
            CheckNotDisposed();
            OnDisconnect();
            State = ECUMPortState.Disconnected;
        }

        public IBaseValue Read(string variableName) => ReadValue(variableName);

        public IVariableInfo GetVariableInfo(string variableName) => VariableInfo(variableName);

        public ICapture CreateCapture(string taskName) => NewCapture(taskName);
    }

    /// <summary>ECU calibration port: Disconnected → (Configure) Offline → (StartOnlineCalibration) Online.</summary>
    public class ECUCPort : TestbenchPort, IECUCPort
    {
        public ECUCPort(string name) : base(name)
        {
        }

        public ECUCPortState State { get; private set; } = ECUCPortState.Disconnected;

        protected override bool IsConfigured => State != ECUCPortState.Disconnected;

        protected override object CurrentState => State;

        public IECUCPortConfig LoadConfiguration(string filePath) => Load(filePath);

        public void Configure(IECUCPortConfig config)
        {
            if (State != ECUCPortState.Disconnected)
            {
                throw Errors.IllegalState("Configuring", State);
            }
            Apply(config);
            State = ECUCPortState.Offline;
        }

        public void StartOnlineCalibration(LoadingType loadingType)
        {
            CheckNotDisposed();
            if (State != ECUCPortState.Offline)
            {
                throw Errors.IllegalState("Starting online calibration", State);
            }
            State = ECUCPortState.Online;
        }

        public void Disconnect()
        {
            CheckNotDisposed();
            OnDisconnect();
            State = ECUCPortState.Disconnected;
        }

        public IBaseValue Read(string variableName) => ReadValue(variableName);

        public void Write(string variableName, IBaseValue value) => WriteValue(variableName, value);

        public IVariableInfo GetVariableInfo(string variableName) => VariableInfo(variableName);

        public ISignalGenerator CreateSignalGenerator() => NewSignalGenerator();
    }

    /// <summary>Network port: Disconnected → (Configure) Stopped → (Start) Running.</summary>
    public class NetworkPort : TestbenchPort, INetworkPort
    {
        public NetworkPort(string name) : base(name)
        {
        }

        public NPState State { get; private set; } = NPState.Disconnected;

        protected override bool IsConfigured => State != NPState.Disconnected;

        protected override object CurrentState => State;

        public INetworkPortConfig LoadConfiguration(string filePath) => Load(filePath);

        public void Configure(INetworkPortConfig config)
        {
            if (State != NPState.Disconnected)
            {
                throw Errors.IllegalState("Configuring", State);
            }
            Apply(config);
            State = NPState.Stopped;
        }

        public void Start()
        {
            CheckNotDisposed();
            if (State != NPState.Stopped)
            {
                throw Errors.IllegalState("Starting", State);
            }
            State = NPState.Running;
        }

        public void Disconnect()
        {
            CheckNotDisposed();
            OnDisconnect();
            State = NPState.Disconnected;
        }

        public IBaseValue Read(string variableName) => ReadValue(variableName);

        public void Write(string variableName, IBaseValue value) => WriteValue(variableName, value);

        public ISignalGenerator CreateSignalGenerator() => NewSignalGenerator();
    }

    /// <summary>Diagnostics port: Disconnected → (Configure) Connected → (Disconnect) Disconnected.</summary>
    public class DiagPort : TestbenchPort, IDiagPort
    {
        public DiagPort(string name) : base(name)
        {
        }

        public DiagPortState State { get; private set; } = DiagPortState.Disconnected;

        protected override bool IsConfigured => State != DiagPortState.Disconnected;

        protected override object CurrentState => State;

        public IDiagPortConfig LoadConfiguration(string filePath) => Load(filePath);

        public void Configure(IDiagPortConfig config)
        {
            if (State != DiagPortState.Disconnected)
            {
                throw Errors.IllegalState("Configuring", State);
            }
            Apply(config);
            State = DiagPortState.Connected;
        }

        public void Disconnect()
        {
            CheckNotDisposed();
            OnDisconnect();
            State = DiagPortState.Disconnected;
        }
    }

    /// <summary>
    /// Electrical error simulation port: Disconnected → (Configure) Connected → (Download)
    /// Downloaded → (Activate) Activated, and back by Deactivate, Unload, Disconnect.
    /// </summary>
    public class EESPort : TestbenchPort, IEESPort
    {
        public EESPort(string name) : base(name)
        {
        }

        public EESPortState State { get; private set; } = EESPortState.Disconnected;

        protected override bool IsConfigured => State != EESPortState.Disconnected;

        protected override object CurrentState => State;

        public IEESPortConfig LoadConfiguration(string filePath) => Load(filePath);

        public void Configure(IEESPortConfig config)
        {
            if (State != EESPortState.Disconnected)
            {
                throw Errors.IllegalState("Configuring", State);
            }
            Apply(config);
            State = EESPortState.Connected;
        }

        public void Download() => Step("Downloading", EESPortState.Connected, EESPortState.Downloaded);

        public void Activate() => Step("Activating", EESPortState.Downloaded, EESPortState.Activated);

        public void Deactivate() => Step("Deactivating", EESPortState.Activated, EESPortState.Downloaded);

        public void Unload() => Step("Unloading", EESPortState.Downloaded, EESPortState.Connected);

        public void Disconnect()
        {
            Step("Disconnecting", EESPortState.Connected, EESPortState.Disconnected);
            OnDisconnect();
        }

        private void Step(string what, EESPortState from, EESPortState to)
        {
            CheckNotDisposed();
            if (State != from)
            {
                throw Errors.IllegalState(what, State);
            }
            State = to;
        }
    }
}
