// Stand-in for the host API's XML file loading: schema validation, version transforms, deserialisation.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.Xsl;

namespace NationalInstruments.VeriStand.Internal
{
    /// <summary>
    /// Loads XML files of type <typeparamref name="T"/>: upgrades them with the given transform files,
    /// validates them against a schema and deserialises them with <see cref="XmlSerializer"/>.
    /// </summary>
    public class XMLSerializerUtils<T> where T : class
    {
        private static readonly XmlSerializer _serializer = new XmlSerializer(typeof(T));

        /// <summary>
        /// Reads <paramref name="filePath"/>. While the root's <paramref name="versionAttributeName"/> attribute
        /// equals one of <paramref name="knownVersions"/>, the XSLT at the same index of
        /// <paramref name="transformFilePaths"/> is applied (it must change the version). The result is
        /// validated against the schema at <paramref name="schemaUri"/> (a pack URI naming an embedded
        /// resource, or a file path) and deserialised. When <paramref name="saveTransformed"/> is set, a
        /// transformed document is written back to the file. Returns false with a message on any failure.
        /// </summary>
        public bool DeserializeFrom(string filePath, string schemaUri, string versionAttributeName,
            IList<string> knownVersions, IList<string> transformFilePaths, out bool hasBeenTransformed,
            bool saveTransformed, out T result, out string errorMessage)
        {
            hasBeenTransformed = false;
            result = null;
            errorMessage = null;
            try
            {
                XDocument document = XDocument.Load(filePath);
                string version = GetVersion(document, versionAttributeName);
                knownVersions = knownVersions ?? new string[0];
                for (int index = knownVersions.IndexOf(version); index >= 0; index = knownVersions.IndexOf(version))
                {
                    document = Transform(document, transformFilePaths[index]);
                    string newVersion = GetVersion(document, versionAttributeName);
                    if (newVersion == version)
                    {
                        errorMessage = $"The transform '{transformFilePaths[index]}' did not change version '{version}' of '{filePath}'.";
                        return false;
                    }

                    version = newVersion;
                    hasBeenTransformed = true;
                }

                if (hasBeenTransformed && saveTransformed)
                {
                    document.Save(filePath);
                }

                XmlSchemaSet schemas = LoadSchema(schemaUri);
                XName rootName = document.Root.Name;
                if (!schemas.GlobalElements.Contains(new XmlQualifiedName(rootName.LocalName, rootName.NamespaceName)))
                {
                    errorMessage = $"'{filePath}': the root element '{rootName}' is not declared by the schema '{schemaUri}'.";
                    return false;
                }

                var errors = new List<string>();
                var settings = new XmlReaderSettings { ValidationType = ValidationType.Schema, Schemas = schemas };
                settings.ValidationEventHandler += (sender, e) =>
                {
                    if (e.Severity == XmlSeverityType.Error)
                    {
                        errors.Add($"{e.Message} (line {e.Exception?.LineNumber}, position {e.Exception?.LinePosition})");
                    }
                };

                T value = null;
                Exception serializerError = null;
                using (XmlReader reader = hasBeenTransformed
                    ? XmlReader.Create(new StringReader(document.ToString()), settings)
                    : XmlReader.Create(filePath, settings))
                {
                    try
                    {
                        value = (T)_serializer.Deserialize(reader);
                    }
                    catch (InvalidOperationException ex)
                    {
                        serializerError = ex;
                    }
                }

                if (errors.Count > 0)
                {
                    errorMessage = $"'{filePath}' does not match the schema '{schemaUri}': " + string.Join("; ", errors);
                    return false;
                }

                if (serializerError != null)
                {
                    errorMessage = $"'{filePath}' could not be read: {serializerError.Message} {serializerError.InnerException?.Message}".TrimEnd();
                    return false;
                }

                result = value;
                return true;
            }
            catch (Exception ex)
            {
                errorMessage = $"'{filePath}' could not be read: {ex.Message}";
                return false;
            }
        }

        private static string GetVersion(XDocument document, string versionAttributeName)
        {
            return string.IsNullOrEmpty(versionAttributeName) ? null : document.Root?.Attribute(versionAttributeName)?.Value;
        }

        private static XDocument Transform(XDocument document, string transformUri)
        {
            var xslt = new XslCompiledTransform();
            using (Stream stream = PackUri.Open(transformUri))
            using (XmlReader reader = XmlReader.Create(stream))
            {
                xslt.Load(reader);
            }

            var output = new XDocument();
            using (XmlReader input = document.CreateReader())
            using (XmlWriter writer = output.CreateWriter())
            {
                xslt.Transform(input, writer);
            }

            return output;
        }

        private static XmlSchemaSet LoadSchema(string schemaUri)
        {
            var schemas = new XmlSchemaSet();
            using (Stream stream = PackUri.Open(schemaUri))
            using (XmlReader reader = XmlReader.Create(stream))
            {
                schemas.Add(null, reader);
            }

            schemas.Compile();
            return schemas;
        }
    }

    /// <summary>
    /// Lists the transform (XSLT) files embedded in an assembly under a folder: one per version it upgrades
    /// from, named "&lt;version&gt;.xsl" or "&lt;version&gt;.xslt". None ship, so the lists are normally empty.
    /// </summary>
    public class TransformFiles
    {
        public TransformFiles(Assembly assembly, string path)
        {
            string folder = Uri.UnescapeDataString(path ?? string.Empty).Replace('\\', '/').TrimEnd('/') + "/";
            var files = assembly.GetManifestResourceNames()
                .Where(name => name.Replace('\\', '/').StartsWith(folder, StringComparison.OrdinalIgnoreCase)
                    && (name.EndsWith(".xsl", StringComparison.OrdinalIgnoreCase) || name.EndsWith(".xslt", StringComparison.OrdinalIgnoreCase)))
                .OrderBy(name => name, StringComparer.OrdinalIgnoreCase)
                .ToList();
            Versions = files.Select(name => Path.GetFileNameWithoutExtension(name.Substring(folder.Length))).ToList();
            FilePaths = files.Select(name => PackUri.Create(assembly, name)).ToList();
        }

        /// <summary>The version each transform file upgrades from.</summary>
        public IList<string> Versions { get; }

        /// <summary>The pack URIs of the transform files, in the order of <see cref="Versions"/>.</summary>
        public IList<string> FilePaths { get; }
    }

    /// <summary>
    /// Resolves "pack://application:,,,/&lt;AssemblyName&gt;;component/&lt;path&gt;" to the embedded resource
    /// whose manifest name is &lt;path&gt; in that assembly. Other strings are opened as file paths.
    /// </summary>
    internal static class PackUri
    {
        private const string Prefix = "pack://application:,,,/";
        private const string Component = ";component/";

        public static string Create(Assembly assembly, string resourceName)
        {
            return Prefix + assembly.GetName().Name + Component + resourceName;
        }

        public static Stream Open(string uri)
        {
            if (!uri.StartsWith(Prefix, StringComparison.OrdinalIgnoreCase))
            {
                return File.OpenRead(uri);
            }

            string rest = uri.Substring(Prefix.Length);
            int split = rest.IndexOf(Component, StringComparison.OrdinalIgnoreCase);
            if (split < 0)
            {
                throw new ArgumentException($"'{uri}' names no component.");
            }

            string assemblyName = rest.Substring(0, split);
            string path = Uri.UnescapeDataString(rest.Substring(split + Component.Length));
            Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assemblyName)
                ?? Assembly.Load(assemblyName);
            string name = assembly.GetManifestResourceNames()
                .FirstOrDefault(n => string.Equals(n.Replace('\\', '/'), path, StringComparison.OrdinalIgnoreCase));
            if (name == null)
            {
                throw new FileNotFoundException($"The assembly '{assemblyName}' has no resource '{path}'.");
            }

            return assembly.GetManifestResourceStream(name);
        }
    }
}
