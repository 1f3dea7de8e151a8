/*
 * Builds the framework configuration either from another IFrameworkConfig or from a configuration
 * XML file, and serves its mapping, quantity factory, mapping file list and port definitions. Both
 * constructors read the listed mapping files into one mapping object, validate it, and derive a
 * single SmartAccess that the Mapping, QuantityFactory and SmartAccess members then share.
 * Relative paths are resolved against the directory of the configuration file through
 * GetAbsoluteFilePath. The file constructor also picks a port definition class for each
 * deserialized entry by its runtime type. All state is set in the constructors, and the two lists
 * are handed out only as copies.
 */
namespace ASAM.XIL.Implementation.VeriStand.Framework.Configuration
{
    using ASAM.XIL.Implementation.VeriStand.Framework.Error;
    using ASAM.XIL.Implementation.VeriStand.Framework.Properties;
    using ASAM.XIL.Implementation.XILSupportLibrary.Framework.MappingInfoAPI;
    using ASAM.XIL.Implementation.XILSupportLibrary.Framework.Variables.Quantities;
    using ASAM.XIL.Implementation.XILSupportLibrary.FullMappingAccess;
    using ASAM.XIL.Implementation.XILSupportLibrary.MappingObjectProvider;
    using ASAM.XIL.Implementation.XILSupportLibrary.Reader;
    using ASAM.XIL.Interfaces.Framework.Configuration;
    using ASAM.XIL.Interfaces.Framework.MappingInfoAPI;
    using ASAM.XIL.Interfaces.Framework.Variables.Quantities;
    using NationalInstruments.VeriStand;
    using NationalInstruments.VeriStand.Internal;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    internal class ELNELIOFrameworkConfig : INIVSFrameworkConfig
    {
        /// <summary>
        /// Resource path inside this assembly where TransformFiles looks for the mutation files.
        /// Their versions and paths are passed to the deserializer.
        /// </summary>
        private static readonly string _frameworkConfigMutationPath = "resources/mutationfiles/asam%20xil%20framework%20configuration%20mutation";
        /// <summary>
        /// Pack URI of the XSD schema that DeserializeFrom is given for the configuration file.
        /// </summary>
        private static readonly string _frameworkConfigSchemaFilePath = "pack://application:,,,/NationalInstruments.VeriStand.ASAM.XIL.Implementation.Framework;component/Resources/SchemaFiles/FrameworkConfiguration.xsd";
        /// <summary>
        /// One serializer instance is shared by every instance of this class.
        /// </summary>
        private static readonly XMLSerializerUtils<FrameworkConfiguration> _serializer = new XMLSerializerUtils<FrameworkConfiguration>();
        private readonly IList<IPortDef> _portDefinitions;
        private readonly IList<IMappingFileInfo> _mappingFileNames;

        internal ELNELIOFrameworkConfig(IFrameworkConfig frameworkConfig)
        {
            // Relative paths are resolved against the source configuration's file, as when it was
            // loaded; a configuration without a file keeps its paths as stored.
            var mappingFilePaths = frameworkConfig.MappingFileNames.Select(x => x.Path);
            // The Select is lazy. Wrapping it in a new List enumerates it once, so every path is
            // resolved before the mapping files are read.
            var mapping = ConfigurationUtilities.CreateMappingObjectFromXMLFiles(new List<string>(string.IsNullOrEmpty(frameworkConfig.ConfigFileName)
                ? mappingFilePaths : GetAbsoluteFilePaths(frameworkConfig.ConfigFileName, mappingFilePaths)));
            ConfigurationUtilities.ValidateMappingWithRules(mapping);

            var smartAccess = XMLMappingSource.GetSmartAccessFromMappingSource(mapping);

            // Entries are copied as the source holds them, so MappingFileNames may report relative
            // paths while the mapping itself was read from resolved ones.
            _mappingFileNames = new List<IMappingFileInfo>(frameworkConfig.MappingFileNames);
            ConfigFileName = frameworkConfig.ConfigFileName;
            Mapping = new FrameworkMapping(smartAccess);
            QuantityFactory = new QuantityFactory(smartAccess);
            SmartAccess = smartAccess;
            // The source's port definition list is copied into a new list, so later changes to
            // that list do not reach this one.
            _portDefinitions = new List<IPortDef>(frameworkConfig.PortDefs);
        }

        internal ELNELIOFrameworkConfig(string filePath)
        {
            ConfigFileName = filePath;

            TransformFiles transformFiles = new TransformFiles(Assembly.GetAssembly(typeof(ELNELIOFrameworkConfig)), _frameworkConfigMutationPath);

            // The file is read against the schema together with the mutation files' versions and
            // paths. On a false result, errorMessage becomes a VeriStandException and construction
            // stops with only ConfigFileName set.
            if (!_serializer.DeserializeFrom(filePath, _frameworkConfigSchemaFilePath, "Version", transformFiles.Versions,
                transformFiles.FilePaths, out bool _, false, out FrameworkConfiguration frameworkConfiguration, out string errorMessage))
            {
                throw new VeriStandException(ErrorCode.InvalidInputParameters, errorMessage);
            }

            // Mapping file paths are resolved against the configuration file's directory and
            // materialized with ToList before being read.
            var mapping = ConfigurationUtilities.CreateMappingObjectFromXMLFiles(GetAbsoluteFilePaths(ConfigFileName, frameworkConfiguration.MappingFileList.Select(f => f.Path)).ToList());
            ConfigurationUtilities.ValidateMappingWithRules(mapping);

            var smartAccess = XMLMappingSource.GetSmartAccessFromMappingSource(mapping);

            Mapping = new FrameworkMapping(smartAccess);
            QuantityFactory = new QuantityFactory(smartAccess);
            SmartAccess = smartAccess;
            _portDefinitions = new List<IPortDef>();

            foreach (var portDefType in frameworkConfiguration.PortDefinitionList.Items)
            {
                // The deserialized entry is rewritten in place with its resolved path before a
                // port definition class is built from it.
                portDefType.PortConfigurationFile = GetAbsoluteFilePath(ConfigFileName, portDefType.PortConfigurationFile);

                ELNELIOPortDef portDef;
                // Dispatch is by runtime type over the six element types the port definition list
                // deserializes to. Any other PortDefinitionType stops construction with
                // InvalidPortType.
                if (portDefType is DiagPortDefinitionType)
                {
                    portDef = new ELNELIODiagPortDef(portDefType as DiagPortDefinitionType);
                }
                else if (portDefType is ECUCPortDefinitionType)
                {
                    portDef = new NIVSECUCPortDef(portDefType as ECUCPortDefinitionType);
                }
                else if (portDefType is ECUMPortDefinitionType)
                {
                    portDef = new NIVSECUMPortDef(portDefType as ECUMPortDefinitionType);
                }
                else if (portDefType is EESPortDefinitionType)
                {
                    portDef = new NIVSEESPortDef(portDefType as EESPortDefinitionType);
                }
                else if (portDefType is MAPortDefinitionType)
                {
                    portDef = new NIVSMAPortDef(portDefType as MAPortDefinitionType);
                }
                else if (portDefType is NetworkPortDefinitionType)
                {
                    portDef = new ELNELIONetworkPortDef(portDefType as NetworkPortDefinitionType);
                }
                else
                {
                    throw new VeriStandException(ErrorCode.InvalidInputParameters, Resources.InvalidPortType);
                }

                // Definitions keep file order, which decides what GetPortDef returns when two
                // entries share an instance name.
                _portDefinitions.Add(portDef);
            }

            // Entries are kept as written, so their Path values stay unresolved even though the
            // mapping was loaded from resolved paths.
            _mappingFileNames = new List<IMappingFileInfo>(frameworkConfiguration.MappingFileList);
        }

        public string ConfigFileName { get; }

        public IFrameworkMapping Mapping { get; }

        /// <summary>
        /// Each read returns a new list, so callers can add or remove entries without touching the
        /// stored one.
        /// </summary>
        public IList<IMappingFileInfo> MappingFileNames => new List<IMappingFileInfo>(_mappingFileNames);

        public IList<IPortDef> PortDefs => new List<IPortDef>(_portDefinitions);

        public IQuantityFactory QuantityFactory { get; }

        public SmartAccess SmartAccess { get; }

        /// <summary>
        /// Performs a linear search using ordinal, case-sensitive string equality. The first
        /// definition whose PortInstanceName matches is returned, and no match throws the
        /// unknown-port-name exception.
        /// </summary>
        public IPortDef GetPortDef(string portName)
        {
            foreach (var portDef in _portDefinitions)
            {
                if (portName == portDef.PortInstanceName)
                {
                    return portDef;
                }
            }

            throw AsamExceptionFactory.Create_eCONTROL_UNKNOWN_PORT_NAME(portName);
        }

        /// <summary>
        /// Checks for each of filePaths if it is a relative file path (relative to referencedFromFilePath and straights it out).
        /// Absolute file paths are returned back
        /// </summary>
        /// <param name="referencedFromFilePath">Path to the file which contains reference</param>
        /// <param name="filePaths">Paths to files referenced by referencedFromFilePath</param>
        /// <returns>Absolute file paths</returns>
        private static IEnumerable<string> GetAbsoluteFilePaths(string referencedFromFilePath, IEnumerable<string> filePaths)
        {
            // The result is lazy: each path is resolved only when it is enumerated.
            return filePaths.Select(filePath => GetAbsoluteFilePath(referencedFromFilePath, filePath));
        }

        /// <summary>
        /// Checks if referencedFilePath is a relative file path (relative to referencedFromFilePath and straights it out).
        /// If filePath is an absolute file path, it is returned back
        /// </summary>
        /// <param name="referencedFromFilePath">Path to the file which contains reference</param>
        /// <param name="filePath">Path to referenced file by referencedFromFilePath</param>
        /// <returns>Absolute file path</returns>
        private static string GetAbsoluteFilePath(string referencedFromFilePath, string filePath)
        {
            // Only the referencing path is trimmed; filePath is used as given.
            referencedFromFilePath = referencedFromFilePath.Trim();

            // A rooted path is returned unchanged. A relative one is joined to the directory of
            // the referencing file after GetFullPath expands that file against the current
            // directory, so C:\cfg\fw.xml with maps\a.xml gives C:\cfg\maps\a.xml.
            if (!Path.IsPathRooted(filePath))
            {
                filePath = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(referencedFromFilePath)), filePath);
            }

            return filePath;
        }
    }
}
