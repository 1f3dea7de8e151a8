using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using ASAM.XIL.Implementation.VeriStand.TestBench;
using ASAM.XIL.Implementation.XILSupportLibrary.FullMappingAccess;
using ASAM.XIL.Implementation.XILSupportLibrary.Framework.MappingInfoAPI;
using ASAM.XIL.Implementation.XILSupportLibrary.Framework.Variables.Quantities;
using ASAM.XIL.Implementation.XILSupportLibrary.MappingObjectProvider;
using ASAM.XIL.Implementation.XILSupportLibrary.Reader;
using ASAM.XIL.Interfaces.Framework.Configuration;
using ASAM.XIL.Interfaces.Framework.Configuration.Enum;
using ASAM.XIL.Interfaces.Framework.MappingInfoAPI;
using ASAM.XIL.Interfaces.Framework.Variables.Quantities;
using ASAM.XIL.Interfaces.Testbench.EESPort.Enum;
using NationalInstruments.VeriStand;
using NationalInstruments.VeriStand.SystemDefinitionAPI;
using NationalInstruments.VeriStand.SystemStorage;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Configuration
{
    /// <summary>
    /// The FrameworkConfigurationFromVeriStandProject is used to configure the framework.
    /// In this case the configuration is derived from a VeriStand project.
    /// </summary>
    public class FrameworkConfigurationFromVeriStandProject : INIVSFrameworkConfig
    {
        private const String ParameterGuid = "03D3B9A5-1485-13A6-56C6D6209A7E7998";
        private const String MaportName = "MA Port";
        private const String EESPortName = "EES Port";
        private const String NeutralPhysDimId = "ELNELIO_NO_DIM";

        private static readonly XmlSerializer _portConfigurationSerializer = new XmlSerializer(typeof(ELNELIOPortConfigType));
        private static readonly XmlSerializer _mappingSerializer = new XmlSerializer(typeof(Mapping));
        private static readonly XmlSerializer _frameworkSerializer = new XmlSerializer(typeof(FrameworkConfiguration));

        private MaportDef _maportDef;
        private EESPortDef _eesPortDef;
        private Mapping _mapping;
        private String _projectPath;
        private String _frameworkConfigFilePath;
        private String _mappingFilePath;

        /// <summary>
        /// C'tor.
        /// </summary>
        /// <param name="projectPath">The VeriStand project file path.</param>
        public FrameworkConfigurationFromVeriStandProject(String projectPath)
        {
            Initialize(projectPath, null, null, null, null);
        }

        /// <summary>
        /// C'tor.
        /// </summary>
        /// <param name="projectPath">The VeriStand project file path.</param>
        /// <param name="frameworkConfigFilePath">The framework config file path.</param>
        /// <param name="mappingFilePath">The mapping file path.</param>
        /// <param name="maportConfigurationFilePath">The MA port configuration file path.</param>
        /// <param name="eesportConfigurationFilePath">The EES port configuration file path.</param>
        public FrameworkConfigurationFromVeriStandProject(String projectPath, String frameworkConfigFilePath,
            String mappingFilePath, String maportConfigurationFilePath, String eesportConfigurationFilePath)
        {
            Initialize(projectPath, frameworkConfigFilePath, mappingFilePath, maportConfigurationFilePath,
                eesportConfigurationFilePath);
        }

        /// <summary>
        /// Get the path of the framework configuration file.
        /// </summary>
        public String ConfigFileName { get; private set; }

        /// <summary>
        /// Gets the list of mapping descriptions which are written during serialization.
        /// </summary>
        public IList<IMappingFileInfo> MappingFileNames { get; private set; }

        /// <summary>
        /// Gets the <see cref="IFrameworkMapping"/> organized from read XML mapping file.
        /// </summary>
        public IFrameworkMapping Mapping { get; private set; }

        /// <summary>
        /// Gets the user-provided <see cref="IPortDef"/>s in the configuration.
        /// </summary>
        public IList<IPortDef> PortDefs
        {
            get
            {
                List<IPortDef> portDefs = new List<IPortDef>();
                // The MA port is always present and always first. The EES port is added only when
                // it was configured.
                portDefs.Add(_maportDef);
                if (_eesPortDef != null)
                    portDefs.Add(_eesPortDef);

                return portDefs;
            }
        }

        /// <summary>
        /// Gets the <see cref="IQuantityFactory"/> for this configuration.
        /// </summary>
        public IQuantityFactory QuantityFactory { get; private set; }

        /// <summary>
        /// Gets the <see cref="SmartAccess"/> object for accessing given XML mapping file.
        /// </summary>
        public SmartAccess SmartAccess { get; private set; }

        /// <summary>
        /// Gets the IPortDef from PortDefs list for given port instance name.
        /// </summary>
        /// <param name="portName">port instance name</param>
        /// <returns>IPortDef as reference</returns>
        public IPortDef GetPortDef(String portName)
        {
            // Returns null when no port has the given instance name. Names are compared by exact,
            // case-sensitive match.
            return PortDefs.FirstOrDefault(item => item.PortInstanceName == portName);
        }

        /// <summary>
        /// Serializes this instance.
        /// Uses temp files for nonexistent config files.
        /// </summary>
        public void Serialize()
        {
            // The mapping file's Name is the project path and its Value is the file path. A new
            // temporary file is created on every call when no mapping path was given.
            FrameworkConfigurationMappingFile mappingFile =
                new FrameworkConfigurationMappingFile {Value = GetFilePath(_mappingFilePath), Name = _projectPath};
            // The list is replaced on every call, so it holds only the mapping file of the latest
            // serialization.
            MappingFileNames = new List<IMappingFileInfo> {mappingFile};

            // serialize mapping configuration
            Serialize(_mappingSerializer, mappingFile.Path, _mapping);

            // generate framework configuration
            FrameworkConfiguration frameworkConfiguration = new FrameworkConfiguration
            {
                MappingFileList = new[] {mappingFile},
                PortDefinitionList = new FrameworkConfigurationPortDefinitionList
                {
                    Items = new PortDefinitionType[]
                    {
                        new MAPortDefinitionType
                        {
                            PortConfigurationFile = _maportDef.PortConfigurationFile,
                            ProductName = _maportDef.ProductName,
                            InitOrder = (UInt32) _maportDef.InitOrder,
                            ProductVersion = _maportDef.ProductVersion,
                            VendorName = _maportDef.VendorName,
                            ShutdownOrder = (UInt32) _maportDef.ShutdownOrder,
                            InstanceName = _maportDef.PortInstanceName,
                            TargetState = _maportDef.TargetStateType
                        }
                    }
                }
            };
            if (_eesPortDef != null)
            {
                // The EES port definition is appended after the MA port, which matches the order
                // used by PortDefs.
                frameworkConfiguration.PortDefinitionList.Items = frameworkConfiguration.PortDefinitionList.Items.Concat(
                    new PortDefinitionType[]
                    {
                        new EESPortDefinitionType
                        {
                            PortConfigurationFile = _eesPortDef.PortConfigurationFile,
                            ProductName = _eesPortDef.ProductName,
                            InitOrder = (UInt32) _eesPortDef.InitOrder,
                            ProductVersion = _eesPortDef.ProductVersion,
                            VendorName = _eesPortDef.VendorName,
                            ShutdownOrder = (UInt32) _eesPortDef.ShutdownOrder,
                            InstanceName = _eesPortDef.PortInstanceName,
                            TargetState = _eesPortDef.TargetStateType
                        }
                    }).ToArray();
            }
            // ConfigFileName points to the file written on this call. Without a configured path,
            // each call produces a different temporary file.
            ConfigFileName = GetFilePath(_frameworkConfigFilePath);

            // serialize framework configuration
            Serialize(_frameworkSerializer, ConfigFileName, frameworkConfiguration);
        }

        /// <summary>
        /// Return the full path of the file path if not null or empty otherwise a new unique file path.
        /// </summary>
        /// <param name="filePath">file path</param>
        /// <returns>file path not null or empty</returns>
        private static String GetFilePath(String filePath)
        {
            if (!String.IsNullOrEmpty(filePath))
                return Path.GetFullPath(filePath);

            // Path.GetTempFileName creates an empty zero-byte file on disk and returns its path.
            // Serialize later overwrites that file.
            return Path.GetTempFileName();
        }

        /// <summary>
        /// Create the MA port configuration object.
        /// </summary>
        /// <param name="projectPath">VeriStand project path</param>
        /// <returns>MA port configuration object</returns>
        private static ELNELIOPortConfigType CreatePortConfiguration(String projectPath)
        {
            // ShowWorkspaceSpecified must be true, or the serializer leaves ShowWorkspace out of
            // the XML.
            return new ELNELIOPortConfigType
            {
                Version = VeriStandConfiguration.Version,
                Project = projectPath,
                ShowWorkspace = true,
                ShowWorkspaceSpecified = true
            };
        }

        /// <summary>
        /// Serialize given object with given serializer to given path.
        /// </summary>
        /// <typeparam name="T">object type</typeparam>
        /// <param name="serializer">XML serializer</param>
        /// <param name="filePath">file path</param>
        /// <param name="node">object to serialize</param>
        private static void Serialize<T>(XmlSerializer serializer, String filePath, T node)
        {
            var fileInfo = new FileInfo(filePath);
            FileStream fs = null;
            try
            {
                // FileMode.Create truncates an existing file, so rerunning Serialize overwrites
                // earlier output rather than appending to it.
                fs = fileInfo.Open(FileMode.Create, FileAccess.Write);
                // CheckCharacters is false, so characters that are invalid in XML are written as
                // they are instead of raising an error. Output uses UTF-8 with tab indentation and
                // "\n" line endings on every platform.
                XmlWriterSettings settings = new XmlWriterSettings
                {
                    Encoding = Encoding.UTF8,
                    NewLineChars = "\n",
                    Indent = true,
                    IndentChars = "\t",
                    CloseOutput = true,
                    CheckCharacters = false
                };
                XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
                // Only the xsi prefix is declared, so the default xsd namespace declaration does
                // not appear on the root element.
                namespaces.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");
                using (XmlWriter writer = XmlWriter.Create(fs, settings))
                {
                    // Clearing fs hands ownership of the stream to the XmlWriter, which closes it
                    // because CloseOutput is true. The finally block then only disposes the stream
                    // when XmlWriter.Create failed, so the stream is closed exactly once on every
                    // path.
                    fs = null;
                    serializer.Serialize(writer, node, namespaces);
                }
            }
            finally
            {
                if (fs != null)
                    fs.Dispose();
            }
        }

        /// <summary>
        /// Creates the XIL framework mapping object for the given mapping access object.
        /// </summary>
        /// <param name="smartAccess">smart access</param>
        /// <returns>XIL framework mapping object</returns>
        private static IFrameworkMapping CreateFrameworkMapping(SmartAccess smartAccess)
        {
            return new FrameworkMapping(smartAccess);
        }

        /// <summary>
        /// Create a full mapping from the given project.
        /// </summary>
        /// <param name="projectPath">project path</param>
        /// <returns>full mapping</returns>
        private static Mapping GetMappingFromProject(String projectPath)
        {
            IList<BaseNodeType> channelNodes = GetChannelNodesFromProject(projectPath);

            // Both label arrays are built from the same channelNodes list, which keeps entry i of
            // each array describing the same channel. GetLabelMappings depends on that pairing.
            var frameworkLabels = GetFrameworkLabels(channelNodes).ToArray();
            var testbenchLabels = GetTestbenchLabels(channelNodes).ToArray();
            MappingMappingTableLabelMapping[] labelMappings = GetLabelMappings(frameworkLabels, testbenchLabels);
            var units = GetUnits(channelNodes).ToArray();
            var physicalDimensions = GetPhysicalDimensions().ToArray();

            return new Mapping
            {
                FrameworkLabelList = new MappingFrameworkLabelList[]
                {
                    new MappingFrameworkLabelList
                    {
                        FrameworkLabel = frameworkLabels
                    }
                },
                TestbenchLabelList = new MappingTestbenchLabelList[]
                {
                    new MappingTestbenchLabelList
                    {
                        TestbenchLabel = testbenchLabels,
                        PortId = MaportName
                    }
                },
                MappingTable = new MappingMappingTable[]
                {
                    new MappingMappingTable
                    {
                        LabelMappingList = labelMappings
                    }
                },
                UnitList = new MappingUnitList[]
                {
                    new MappingUnitList
                    {
                        Unit = units,
                        PhysicalDimension = physicalDimensions
                    }
                }
            };
        }

        /// <summary>
        /// Get known physical dimensions.
        /// </summary>
        /// <returns>Physical Dimensions</returns>
        private static IEnumerable<MappingUnitListPhysicalDimension> GetPhysicalDimensions()
        {
            return new List<MappingUnitListPhysicalDimension>
            {
                new MappingUnitListPhysicalDimension
                {
                    // This id must match the PhysicalDimensionId that GetUnits assigns to every
                    // unit.
                    Id = NeutralPhysDimId,
                }
            };
        }

        /// <summary>
        /// Create a list of units from the given IBaseNodes.
        /// </summary>
        /// <param name="baseNodes">IBaseNodes</param>
        /// <returns>Units</returns>
        private static IEnumerable<MappingUnitListUnit> GetUnits(IEnumerable<BaseNodeType> baseNodes)
        {
            // Every unit gets the single neutral physical dimension defined in
            // GetPhysicalDimensions, with factor 1 and offset 0. For example, the value 5 in this
            // unit stays 5 after conversion.
            return GetUnitNames(baseNodes).Select(unitName => CreateUnit(unitName, NeutralPhysDimId));
        }

        /// <summary>
        /// Access VeriStand Labels (Units).
        /// </summary>
        /// <param name="baseNodes">IBaseNodes</param>
        /// <returns>List of units</returns>
        private static IEnumerable<String> GetUnitNames(IEnumerable<BaseNodeType> baseNodes)
        {
            HashSet<String> unitSet = new HashSet<String>();
            foreach (BaseNodeType baseNode in baseNodes)
            {
                var channel = GetChannelType(baseNode);
                // The neutral unit is left out of the unit list, and the set removes duplicate
                // unit names. Labels still reference the channel's unit id even when it is the
                // neutral unit.
                if (!channel.Units.Equals(SmartAccess.NEUTRAL_UNIT_NAME))
                    unitSet.Add(channel.Units);
            }

            return unitSet;
        }

        /// <summary>
        /// Creates a xil framework mapping unit from name and physical dimension name.
        /// </summary>
        /// <param name="name">name</param>
        /// <param name="physDimName">physical dimension name</param>
        /// <returns>xil framework mapping unit</returns>
        private static MappingUnitListUnit CreateUnit(String name, String physDimName)
        {
            return new MappingUnitListUnit
            {
                Description = String.Empty,
                DisplayName = name,
                Id = name,
                Factor = 1.0,
                Offset = 0.0,
                IsAbsolute = true,
                FactorSpecified = true,
                OffsetSpecified = true,
                PhysicalDimensionId = physDimName
            };
        }

        /// <summary>
        /// Create a label mappings from the given framework and testbench labels.
        /// </summary>
        /// <param name="frameworkLabels">framework labels</param>
        /// <param name="testbenchLabels">testbench labels</param>
        /// <returns>labels mappings</returns>
        private static MappingMappingTableLabelMapping[] GetLabelMappings(
            MappingFrameworkLabelListFrameworkLabel[] frameworkLabels,
            MappingTestbenchLabelListTestbenchLabel[] testbenchLabels)
        {
            // Label mappings are paired by index, so the two arrays must come from the same node
            // list in the same order. The testbench array must hold at least as many entries as
            // the framework array, or the loop throws.
            MappingMappingTableLabelMapping[] labelMappings =
                new MappingMappingTableLabelMapping[frameworkLabels.Length];
            for (int i = 0; i < frameworkLabels.Length; i++)
                labelMappings[i] = GetLabelMapping(frameworkLabels[i], testbenchLabels[i]);
            return labelMappings;
        }

        /// <summary>
        /// Create a label mapping from given labels.
        /// </summary>
        /// <param name="frameworkLabel">framework label</param>
        /// <param name="testbenchLabel">testbench label</param>
        /// <returns>label mapping</returns>
        private static MappingMappingTableLabelMapping GetLabelMapping(
            MappingFrameworkLabelListFrameworkLabel frameworkLabel,
            MappingTestbenchLabelListTestbenchLabel testbenchLabel)
        {
            return new MappingMappingTableLabelMapping
            {
                TestbenchLabelReference = new MappingMappingTableLabelMappingTestbenchLabelReference
                {
                    LabelId = testbenchLabel.Id,
                    PortId = MaportName,
                    Item = new ElementExtractionInfo
                    {
                        Item = new ElementExtractionInfoOneToOne()
                    }
                },
                FrameworkLabelReference = new MappingMappingTableLabelMappingFrameworkLabelReference
                {
                    LabelId = frameworkLabel.Id
                }
            };
        }

        /// <summary>
        /// Create a list of testbench labels from the given IBaseNodes.
        /// </summary>
        /// <param name="baseNodes">IBaseNodes</param>
        /// <returns>testbench labels</returns>
        private static IEnumerable<MappingTestbenchLabelListTestbenchLabel> GetTestbenchLabels(IEnumerable<BaseNodeType> baseNodes)
        {
            return baseNodes.Select(GetTestbenchLabel);
        }

        /// <summary>
        /// Create a testbench label from the given IBaseNode.
        /// </summary>
        /// <param name="baseNode">IBaseNode</param>
        /// <returns>testbench label</returns>
        private static MappingTestbenchLabelListTestbenchLabel GetTestbenchLabel(BaseNodeType baseNode)
        {
            var channel = GetChannelType(baseNode);
            return new MappingTestbenchLabelListTestbenchLabel
            {
                Id = baseNode.NodePath,
                Item =
                    new MappingTestbenchLabelListTestbenchLabelTestbenchSimpleType
                    {
                        Type = GetTestbenchValueType(channel),
                        Metadata = new TestbenchMetadata
                        {
                            IsReadable = channel.IsReadable,
                            IsWritable = channel.TypeGUID == ParameterGuid || channel.IsWritable
                        }
                    },
                UnitId = channel.Units,
            };
        }

        /// <summary>
        /// Determines testbench value type of given channel.
        /// </summary>
        /// <param name="channel">channel</param>
        /// <returns>testbench value type</returns>
        private static TestbenchValueType GetTestbenchValueType(ChannelType channel)
        {
            // For example, 1x1 is a scalar, 1xN or Nx1 is a vector, and 3x4 is a matrix.
            // GetFrameworkVariableType must classify shapes the same way.
            if (channel.RowDim == 1 && channel.ColDim == 1) return TestbenchValueType.Float64Type;
            if (channel.RowDim == 1 || channel.ColDim == 1) return TestbenchValueType.Float64VectorType;
            return TestbenchValueType.Float64MatrixType;
        }

        /// <summary>
        /// Create a list of XIL framework labels from given IBaseNodes.
        /// </summary>
        /// <param name="baseNodes">IBaseNodes</param>
        /// <returns>XIL framework labels</returns>
        private static IEnumerable<MappingFrameworkLabelListFrameworkLabel> GetFrameworkLabels(IEnumerable<BaseNodeType> baseNodes)
        {
            return baseNodes.Select(baseNode => GetFrameworkLabel(baseNode));
        }

        /// <summary>
        /// Create a framework label from the given base node.
        /// </summary>
        /// <param name="baseNode">IBaseNode</param>
        /// <returns> VeriStand label</returns>
        private static MappingFrameworkLabelListFrameworkLabel GetFrameworkLabel(BaseNodeType baseNode)
        {
            var channel = GetChannelType(baseNode);
            return new MappingFrameworkLabelListFrameworkLabel
            {
                Id = String.Join("\\", baseNode.NodePathArray),
                Type = GetFrameworkVariableType(channel),
                Metadata =
                    new FrameworkMetadata
                    {
                        IsReadable = channel.IsReadable,
                        IsWritable = channel.TypeGUID == ParameterGuid || channel.IsWritable,
                    },
                UnitId = channel.Units,
            };
        }

        /// <summary>
        /// Returns the ChannelType for the given base node.
        /// </summary>
        /// <param name="baseNode">base node</param>
        /// <returns>channel type</returns>
        private static ChannelType GetChannelType(BaseNodeType baseNode)
        {
            // Aliases are resolved to the channel they reference. Only aliases with a non-null
            // reference are collected, so the reference is set here. A reference that is not a
            // ChannelType throws InvalidCastException, and a node that is neither a channel nor an
            // alias throws NullReferenceException.
            return baseNode as ChannelType ?? (ChannelType) ((AliasType) baseNode).ResolveAliasReference;
        }

        private static FrameworkVarType GetFrameworkVariableType(ChannelType channel)
        {
            // This must stay in step with GetTestbenchValueType so that the framework and testbench
            // types of a mapped pair match.
            if (channel.RowDim == 1 && channel.ColDim == 1) return FrameworkVarType.fLOAT64;
            if (channel.RowDim == 1 || channel.ColDim == 1) return FrameworkVarType.fLOAT64VECTOR;
            return FrameworkVarType.fLOAT64MATRIX;
        }

        /// <summary>
        /// List of all channels and resolvable aliases in the given project.
        /// </summary>
        /// <param name="projectPath">project path</param>
        /// <returns>list of channel nodes</returns>
        private static IList<BaseNodeType> GetChannelNodesFromProject(String projectPath)
        {
            return GetChannelNodesFromSystemDefinition(DocumentType.GetSystemDefinitionFilePath(projectPath));
        }

        /// <summary>
        /// List of all channels and resolvable aliases in the given systemdefinition.
        /// </summary>
        /// <param name="systemDefinitionPath">systemdefinition path</param>
        /// <returns>list of channel nodes</returns>
        private static IList<BaseNodeType> GetChannelNodesFromSystemDefinition(String systemDefinitionPath)
        {
            return GetChannelNodesFromSystemDefinition(new SystemDefinition(systemDefinitionPath));
        }

        /// <summary>
        /// List of all channels and resolvable aliases from given SystemDefinition
        /// </summary>
        /// <param name="systemDefinition">system definition</param>
        /// <returns>list of BaseNodeType</returns>
        private static IList<BaseNodeType> GetChannelNodesFromSystemDefinition(SystemDefinition systemDefinition)
        {
            List<BaseNodeType> channels = new List<BaseNodeType>();
            // Only the direct children of the root are examined. Nested nodes are not visited.
            foreach (object item in systemDefinition.Root.BaseNodeType)
            {
                ChannelType channel = item as ChannelType;
                if (channel != null)
                    channels.Add(channel);

                AliasType alias = item as AliasType;
                // Aliases whose reference cannot be resolved are skipped entirely. Every node in
                // the returned list can therefore be passed to GetChannelType.
                if (alias != null && alias.ResolveAliasReference != null)
                    channels.Add(alias);
            }

            return channels;
        }

        /// <summary>
        /// Initializes the instance with the given parameters.
        /// </summary>
        /// <param name="projectPath">The VeriStand project file path.</param>
        /// <param name="frameworkConfigFilePath">The framework config file path.</param>
        /// <param name="mappingFilePath">The mapping file path.</param>
        /// <param name="maportConfigurationFilePath">The MA port configuration file path.</param>
        /// <param name="eesportConfigurationFilePath">The EES port configuration file path.</param>
        private void Initialize(String projectPath, String frameworkConfigFilePath, String mappingFilePath,
            String maportConfigurationFilePath, String eesportConfigurationFilePath)
        {
            // The MA port and the EES port cannot share a configuration file, because each port
            // writes its own file and one would overwrite the other. Two empty paths are allowed,
            // since each then gets its own temporary file.
            if (!String.IsNullOrEmpty(maportConfigurationFilePath) && maportConfigurationFilePath.Equals(eesportConfigurationFilePath))
            {
                throw new VeriStandException((ErrorCode)(-307650),  // unsupported configuration
                    Properties.Resources.UnsupportedPortConfigurationFiles);
            }
            _projectPath = projectPath;

            _maportDef = new MaportDef(projectPath, maportConfigurationFilePath);
            // The port configuration is written during construction. This resolves
            // PortConfigurationFile to a real path before PortDefs or Serialize read it.
            _maportDef.Serialize();
            // The EES port exists only when a path for its configuration file is given. Otherwise
            // PortDefs and Serialize leave it out.
            if (!String.IsNullOrEmpty(eesportConfigurationFilePath))
            {
                _eesPortDef = new EESPortDef(projectPath, eesportConfigurationFilePath);
                _eesPortDef.Serialize();
            }
            // SmartAccess, QuantityFactory and Mapping all derive from this in-memory mapping and
            // are available before Serialize writes any file.
            _mapping = GetMappingFromProject(projectPath);
            SmartAccess = XMLMappingSource.GetSmartAccessFromMappingSource(_mapping);
            QuantityFactory = new QuantityFactory(SmartAccess);
            Mapping = CreateFrameworkMapping(SmartAccess);
            // These stay empty until Serialize runs and fills them with the written paths.
            ConfigFileName = String.Empty;
            MappingFileNames = new List<IMappingFileInfo>();
            _frameworkConfigFilePath = frameworkConfigFilePath;
            _mappingFilePath = mappingFilePath;
        }

        /// <summary>
        /// MA port definition
        /// </summary>
        private class MaportDef : IMAPortDef
        {
            private ELNELIOPortConfigType _portConfiguration;

            public MaportDef(String projectPath)
            {
                Initialize(projectPath, null);
            }

            public MaportDef(String projectPath, String portConfigurationFilePath)
            {
                Initialize(projectPath, portConfigurationFilePath);
            }

            public String PortInstanceName
            {
                get { return MaportName; }
            }

            public PortType PortType { get { return PortType.MAPort; } }

            public Int64 InitOrder
            {
                // The MA port is initialized before the EES port, whose InitOrder is 2, and also
                // shut down before it.
                get { return 1L; }
            }

            public Int64 ShutdownOrder
            {
                get { return 1L; }
            }

            /// <summary>
            /// Gets vendor name of MA port.
            /// </summary>
            public String VendorName { get; private set; }

            /// <summary>
            /// Gets product name of MA port.
            /// </summary>
            public String ProductName { get; private set; }

            /// <summary>
            /// Gets product version of MA port.
            /// </summary>
            public String ProductVersion { get; private set; }

            /// <summary>
            /// Gets the file to store the port configuration.
            /// </summary>
            public String PortConfigurationFile { get; private set; }

            /// <summary>
            /// Gets the serialized target port state.
            /// </summary>
            public MAPortStateType TargetStateType => MaportStateToMaportStateType(TargetState);

            /// <summary>
            /// The framework targets a running simulation on the MA port.
            /// </summary>
            public ASAM.XIL.Interfaces.Testbench.MAPort.Enum.MAPortState TargetState =>
                ASAM.XIL.Interfaces.Testbench.MAPort.Enum.MAPortState.eSIMULATION_RUNNING;

            /// <summary>
            /// Checks that this IPortDef is equal to given IPortDef.
            /// </summary>
            /// <param name="other">the other IPortDef</param>
            /// <returns>the equal result</returns>
            public bool Equals(IPortDef other)
            {
                if (other == null)
                    return false;
                // TargetState and PortConfigurationFile are not compared, so two definitions that
                // differ only in these are considered equal.
                return other.PortType == PortType
                    && other.PortInstanceName == PortInstanceName
                    && other.VendorName == VendorName
                    && other.ProductName == ProductName
                    && other.ProductVersion == ProductVersion
                    && other.InitOrder == InitOrder
                    && other.ShutdownOrder == ShutdownOrder;
            }

            public void Serialize()
            {
                var configurationFile = GetFilePath(PortConfigurationFile);

                // serialize port configuration
                FrameworkConfigurationFromVeriStandProject.Serialize(FrameworkConfigurationFromVeriStandProject._portConfigurationSerializer, configurationFile,
                    _portConfiguration);
                // PortConfigurationFile is assigned only after writing succeeds. If writing fails,
                // the previous value, possibly null, is kept.
                PortConfigurationFile = configurationFile;
            }

            /// <summary>
            /// Interpret the MAPortState.
            /// </summary>
            /// <param name="maportState">MAPortState</param>
            /// <returns>MAPortStateType</returns>
            private static MAPortStateType MaportStateToMaportStateType(ASAM.XIL.Interfaces.Testbench.MAPort.Enum.MAPortState maportState)
            {
                switch (maportState)
                {
                    case ASAM.XIL.Interfaces.Testbench.MAPort.Enum.MAPortState.eDISCONNECTED:
                        return MAPortStateType.eDISCONNECTED;
                    case ASAM.XIL.Interfaces.Testbench.MAPort.Enum.MAPortState.eSIMULATION_STOPPED:
                        return MAPortStateType.eSIMULATION_STOPPED;
                    case ASAM.XIL.Interfaces.Testbench.MAPort.Enum.MAPortState.eSIMULATION_RUNNING:
                        return MAPortStateType.eSIMULATION_RUNNING;
                    default:
                        // Any state other than the three listed throws. TargetState always returns
                        // one of them.
                        throw new ArgumentOutOfRangeException(nameof(maportState));

                }
            }

            /// <summary>
            /// Initializes the instance with the given parameters.
            /// </summary>
            /// <param name="projectPath">The VeriStand project file path.</param>
            /// <param name="portConfigurationFilePath">The path to the port configuration file.</param>
            private void Initialize(String projectPath, String portConfigurationFilePath)
            {
                // Vendor, product and version are read from the test bench, so equality between
                // port definitions depends on those values.
                TestBench.TestBench testBench = new TestBench.TestBench();
                VendorName = testBench.VendorName;
                ProductName = testBench.ProductName;
                ProductVersion = testBench.ProductVersion;
                PortConfigurationFile = portConfigurationFilePath;
                // The configuration object is built here, but it is written only when Serialize is
                // called.
                _portConfiguration = CreatePortConfiguration(projectPath);
            }
        }

        /// <summary>
        /// EES port definition
        /// </summary>
        private class EESPortDef : IEESPortDef
        {
            private ELNELIOPortConfigType _portConfiguration;
            public EESPortDef(String projectPath)
            {
                Initialize(projectPath, null);
            }

            public EESPortDef(String projectPath, String portConfigurationFilePath)
            {
                Initialize(projectPath, portConfigurationFilePath);
            }

            public Int64 InitOrder
            {
                // InitOrder and ShutdownOrder are both 2, so the EES port comes after the MA port
                // in both orders.
                get { return 2L; }
            }

            public String PortInstanceName
            {
                get { return EESPortName; }
            }

            public PortType PortType { get { return PortType.EESPort; } }

            /// <summary>
            /// Gets vendor name of EES port.
            /// </summary>
            public String VendorName { get; private set; }

            /// <summary>
            /// Gets product name of EES port.
            /// </summary>
            public String ProductName { get; private set; }

            /// <summary>
            /// Gets product version of EES port.
            /// </summary>
            public String ProductVersion { get; private set; }

            /// <summary>
            /// Gets the file to store the port configuration.
            /// </summary>
            public String PortConfigurationFile { get; private set; }

            public Int64 ShutdownOrder
            {
                get { return 2L; }
            }

            /// <summary>
            /// The EES port targets the disconnected state.
            /// </summary>
            public EESPortState TargetState => EESPortState.eDISCONNECTED;

            /// <summary>
            /// Gets the serialized target port state.
            /// </summary>
            public EESPortStateType TargetStateType => EESPortStateToEESPortStateType(TargetState);

            /// <summary>
            /// Checks that this IPortDef is equal to given IPortDef.
            /// </summary>
            /// <param name="other">the other IPortDef</param>
            /// <returns>the equal result</returns>
            public bool Equals(IPortDef other)
            {
                if (other == null)
                    return false;
                return other.PortType == PortType
                    && other.PortInstanceName == PortInstanceName
                    && other.VendorName == VendorName
                    && other.ProductName == ProductName
                    && other.ProductVersion == ProductVersion
                    && other.InitOrder == InitOrder
                    && other.ShutdownOrder == ShutdownOrder;
            }

            public void Serialize()
            {
                var configurationFile = GetFilePath(PortConfigurationFile);

                // serialize port configuration
                FrameworkConfigurationFromVeriStandProject.Serialize(FrameworkConfigurationFromVeriStandProject._portConfigurationSerializer, configurationFile,
                    _portConfiguration);
                // PortConfigurationFile is assigned only after writing succeeds, the same as for
                // the MA port.
                PortConfigurationFile = configurationFile;
            }

            /// <summary>
            /// Interpret the EESPortState
            /// </summary>
            /// <param name="eesPortState">EESPortState</param>
            /// <returns>EESPortStateType</returns>
            private static EESPortStateType EESPortStateToEESPortStateType(EESPortState eesPortState)
            {
                switch (eesPortState)
                {
                    case EESPortState.eACTIVATED:
                        return EESPortStateType.eACTIVATED;
                    case EESPortState.eCONNECTED:
                        return EESPortStateType.eCONNECTED;
                    case EESPortState.eDISCONNECTED:
                        return EESPortStateType.eDISCONNECTED;
                    case EESPortState.eDOWNLOADED:
                        return EESPortStateType.eDOWNLOADED;
                    default:
                        // Any state other than the four listed throws. TargetState always returns
                        // eDISCONNECTED.
                        throw new ArgumentOutOfRangeException(nameof(eesPortState));
                }
            }

            /// <summary>
            /// Initializes the instance with the given parameters.
            /// </summary>
            /// <param name="projectPath">The VeriStand project file path.</param>
            /// <param name="portConfigurationFilePath">The path to the port configuration file.</param>
            private void Initialize(String projectPath, String portConfigurationFilePath)
            {
                // Vendor, product and version come from the test bench, the same as for the MA
                // port.
                TestBench.TestBench testBench = new TestBench.TestBench();
                VendorName = testBench.VendorName;
                ProductName = testBench.ProductName;
                ProductVersion = testBench.ProductVersion;
                PortConfigurationFile = portConfigurationFilePath;
                _portConfiguration = CreatePortConfiguration(projectPath);
            }
        }
    }
}
