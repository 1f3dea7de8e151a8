// Stand-in for the testbench device's stimulus files: STI (this stand-in's own XML) and STZ (a zip holding the STI) for description sets and signal generators.
//
// The STI document: a root <Stimulus> holding an optional <SignalDescriptionSet Comment=".."> and an
// optional <Assignments> of <Assignment Signal=".." Variable=".."/>. The set holds <CustomProperties>
// of <Entry Key=".." Value=".."/> and one element per signal description, named after its class without
// the ELNELIO prefix, with an Id; a description only referenced from another one (operation operand,
// signal symbol) carries Member="false". Every object is written as an element named after its class:
// its scalar properties as attributes, a referenced description as the attribute holding its Id, and
// its symbols, watchers, segments and dictionaries as child elements named after the property; the
// segments of a loop or segment description are the children of <Segments> (<Null/> for none).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using ASAM.XIL.Implementation.VeriStand.TestBench.Common.Symbol;
using ASAM.XIL.Implementation.VeriStand.TestBench.Common.WatcherHandling;
using ASAM.XIL.Implementation.VeriStand.Testbench.Common.Signal;
using ASAM.XIL.Interfaces.Testbench.Common.Signal;
using ASAM.XIL.Interfaces.Testbench.Common.SignalGenerator;

namespace ASAM.XIL.Implementation.VeriStand.TestBench.Common.Signal.STI
{
    public static class STIFileIO
    {
        public static void Save(ISignalDescriptionSet signalDescriptionSet, string fileName)
        {
            StimulusXml.Write(signalDescriptionSet, null).Save(fileName);
        }

        /// <summary>Saves the generator's set and assignments.</summary>
        public static void Save(ISignalGenerator signalGenerator, string fileName)
        {
            StimulusXml.Write(signalGenerator.SignalDescriptionSet, signalGenerator.Assignments).Save(fileName);
        }

        /// <summary>Adds the file's signal descriptions to the set.</summary>
        public static void Read(string fileName, ELNELIOSignalDescriptionSet signalDescriptionSet)
        {
            StimulusXml.ReadSet(XDocument.Load(fileName), signalDescriptionSet);
        }

        /// <summary>Gives the generator the file's set and assignments.</summary>
        public static void Read(string fileName, ISignalGenerator signalGenerator)
        {
            StimulusXml.ReadGenerator(XDocument.Load(fileName), signalGenerator);
        }
    }

    public static class StzFileIO
    {
        public const string EntryName = "Stimulus.sti";

        public static void Save(string fileName, ISignalGenerator signalGenerator)
        {
            XDocument document = StimulusXml.Write(signalGenerator.SignalDescriptionSet, signalGenerator.Assignments);
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create))
            using (var entry = zip.CreateEntry(EntryName).Open())
            {
                document.Save(entry);
            }
        }

        public static void Read(string fileName, ELNELIOSignalDescriptionSet signalDescriptionSet)
        {
            StimulusXml.ReadSet(Load(fileName), signalDescriptionSet);
        }

        public static void Read(string fileName, ISignalGenerator signalGenerator)
        {
            StimulusXml.ReadGenerator(Load(fileName), signalGenerator);
        }

        private static XDocument Load(string fileName)
        {
            using (var zip = ZipFile.OpenRead(fileName))
            {
                ZipArchiveEntry entry = zip.GetEntry(EntryName) ?? throw new InvalidDataException($"'{fileName}' holds no {EntryName}.");
                using (var stream = entry.Open())
                {
                    return XDocument.Load(stream);
                }
            }
        }
    }

    internal static class StimulusXml
    {
        private const string Prefix = "ELNELIO";

        private static readonly Dictionary<string, Type> Known = new[]
        {
            typeof(ELNELIOConstSegment), typeof(ELNELIOIdleSegment), typeof(ELNELIORampSegment), typeof(ELNELIORampSlopeSegment),
            typeof(ELNELIOSineSegment), typeof(ELNELIOSawSegment), typeof(ELNELIOPulseSegment), typeof(ELNELIOExpSegment),
            typeof(ELNELIONoiseSegment), typeof(ELNELIODataFileSegment), typeof(ELNELIOOperationSegment), typeof(ELNELIOLoopSegment),
            typeof(ELNELIOSegmentSignalDescription), typeof(ELNELIOOperationSignalDescription),
            typeof(ELNELIOConstSymbol), typeof(ELNELIOStringSymbol), typeof(ELNELIOSignalSymbol),
            typeof(ELNELIODurationWatcher), typeof(ELNELIOConditionWatcher)
        }.ToDictionary(type => type.Name.Substring(Prefix.Length));

        public static XDocument Write(ISignalDescriptionSet set, IDictionary<string, string> assignments)
        {
            var root = new XElement("Stimulus", new XAttribute("Version", 1));
            if (set != null)
            {
                root.Add(new Writer().Write(set));
            }
            if (assignments != null)
            {
                root.Add(new XElement("Assignments", assignments.Select(a =>
                    new XElement("Assignment", new XAttribute("Signal", a.Key), new XAttribute("Variable", a.Value ?? string.Empty)))));
            }
            return new XDocument(root);
        }

        public static void ReadSet(XDocument document, ELNELIOSignalDescriptionSet set)
        {
            XElement element = Root(document).Element("SignalDescriptionSet");
            if (element != null)
            {
                new Reader().Read(element, set);
            }
        }

        public static void ReadGenerator(XDocument document, ISignalGenerator generator)
        {
            XElement root = Root(document);
            XElement setElement = root.Element("SignalDescriptionSet");
            if (setElement != null)
            {
                var set = new ELNELIOSignalDescriptionSet();
                new Reader().Read(setElement, set);
                generator.SignalDescriptionSet = set;
            }
            generator.Assignments = (root.Element("Assignments")?.Elements("Assignment") ?? Enumerable.Empty<XElement>())
                .ToDictionary(a => Required(a, "Signal"), a => Required(a, "Variable"));
        }

        private static XElement Root(XDocument document)
        {
            if (document.Root?.Name != "Stimulus")
            {
                throw new InvalidDataException($"A <Stimulus> document is expected, not <{document.Root?.Name}>.");
            }
            return document.Root;
        }

        private static string Required(XElement element, string name)
        {
            return (string)element.Attribute(name) ?? throw new InvalidDataException($"<{element.Name}> lacks {name}.");
        }

        /// <summary>Public properties with a setter (of any access), in declaration order.</summary>
        private static IEnumerable<PropertyInfo> Properties(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetSetMethod(true) != null && p.GetIndexParameters().Length == 0);
        }

        private static XElement Dictionary(string name, IDictionary<string, string> map)
        {
            return new XElement(name, map.Select(pair => new XElement("Entry", new XAttribute("Key", pair.Key), new XAttribute("Value", pair.Value ?? string.Empty))));
        }

        private static Dictionary<string, string> Dictionary(XElement element)
        {
            return element.Elements("Entry").ToDictionary(e => Required(e, "Key"), e => Required(e, "Value"));
        }

        private class Writer
        {
            private readonly Dictionary<ISignalDescription, int> ids = new Dictionary<ISignalDescription, int>(ReferenceEqualityComparer.Instance);
            private readonly List<ISignalDescription> descriptions = new List<ISignalDescription>();

            public XElement Write(ISignalDescriptionSet set)
            {
                var element = new XElement("SignalDescriptionSet");
                if (set.Comment != null)
                {
                    element.Add(new XAttribute("Comment", set.Comment));
                }
                if (set is ELNELIOSignalDescriptionSet own && own.CustomProperties != null)
                {
                    element.Add(Dictionary("CustomProperties", own.CustomProperties));
                }
                var members = new HashSet<ISignalDescription>(set.Where(d => d != null), ReferenceEqualityComparer.Instance);
                foreach (ISignalDescription description in set.Where(d => d != null))
                {
                    Id(description);
                }
                // Writing a description may reference further ones, which are appended and written in turn.
                for (int i = 0; i < descriptions.Count; i++)
                {
                    XElement written = Write(descriptions[i], i + 1);
                    if (!members.Contains(descriptions[i]))
                    {
                        written.Add(new XAttribute("Member", false));
                    }
                    element.Add(written);
                }
                return element;
            }

            private int Id(ISignalDescription description)
            {
                if (!ids.TryGetValue(description, out int id))
                {
                    ids.Add(description, id = ids.Count + 1);
                    descriptions.Add(description);
                }
                return id;
            }

            private XElement Write(object item, int id = 0)
            {
                Type type = item.GetType();
                if (!Known.TryGetValue(type.Name.Substring(Math.Min(Prefix.Length, type.Name.Length)), out Type known) || known != type)
                {
                    throw new NotSupportedException($"{type.Name} cannot be saved.");
                }
                var element = new XElement(type.Name.Substring(Prefix.Length));
                if (id > 0)
                {
                    element.Add(new XAttribute("Id", id));
                }
                foreach (PropertyInfo property in Properties(type))
                {
                    object value = property.GetValue(item);
                    switch (value)
                    {
                        case null:
                            break;
                        case ISignalDescription description:
                            element.Add(new XAttribute(property.Name, Id(description)));
                            break;
                        case IDictionary<string, string> map:
                            element.Add(Dictionary(property.Name, map));
                            break;
                        case string _:
                        case Enum _:
                        case IConvertible _:
                            element.Add(new XAttribute(property.Name, value));
                            break;
                        default:
                            element.Add(new XElement(property.Name, Write(value)));
                            break;
                    }
                }
                if (item is IEnumerable<ISignalSegment> segments)
                {
                    element.Add(new XElement("Segments", segments.Select(s => s == null ? new XElement("Null") : Write(s))));
                }
                return element;
            }
        }

        private class Reader
        {
            private readonly Dictionary<string, ISignalDescription> byId = new Dictionary<string, ISignalDescription>();

            public void Read(XElement element, ELNELIOSignalDescriptionSet set)
            {
                set.Comment = (string)element.Attribute("Comment");
                XElement properties = element.Element("CustomProperties");
                if (properties != null)
                {
                    set.CustomProperties = Dictionary(properties);
                }
                var described = element.Elements().Where(e => e.Name != "CustomProperties").ToList();
                // All descriptions exist before any is filled, so references between them resolve.
                foreach (XElement e in described)
                {
                    byId.Add(Required(e, "Id"), Create(e) as ISignalDescription ?? throw new InvalidDataException($"<{e.Name}> is no signal description."));
                }
                foreach (XElement e in described)
                {
                    Fill(byId[(string)e.Attribute("Id")], e);
                }
                foreach (XElement e in described.Where(e => (bool?)e.Attribute("Member") ?? true))
                {
                    set.Add(byId[(string)e.Attribute("Id")]);
                }
            }

            private static object Create(XElement element)
            {
                if (!Known.TryGetValue(element.Name.LocalName, out Type type))
                {
                    throw new InvalidDataException($"Unknown element <{element.Name}>.");
                }
                return Activator.CreateInstance(type, true);
            }

            private object Read(XElement element)
            {
                object item = Create(element);
                Fill(item, element);
                return item;
            }

            private void Fill(object item, XElement element)
            {
                var properties = Properties(item.GetType()).ToDictionary(p => p.Name);
                foreach (XAttribute attribute in element.Attributes().Where(a => a.Name != "Id" && a.Name != "Member"))
                {
                    PropertyInfo property = Property(properties, attribute.Name, element);
                    property.SetValue(item, typeof(ISignalDescription).IsAssignableFrom(property.PropertyType)
                        ? (byId.TryGetValue(attribute.Value, out ISignalDescription d) ? d : throw new InvalidDataException($"No signal description has Id {attribute.Value}."))
                        : Parse(attribute.Value, property.PropertyType));
                }
                foreach (XElement child in element.Elements())
                {
                    if (child.Name == "Segments" && item is ISegmentList list)
                    {
                        foreach (XElement segment in child.Elements())
                        {
                            list.Add(segment.Name == "Null" ? null : (ISignalSegment)Read(segment));
                        }
                        continue;
                    }
                    PropertyInfo property = Property(properties, child.Name, element);
                    property.SetValue(item, property.PropertyType == typeof(IDictionary<string, string>)
                        ? Dictionary(child)
                        : Read(child.Elements().SingleOrDefault() ?? throw new InvalidDataException($"<{child.Name}> is empty.")));
                }
            }

            private static PropertyInfo Property(Dictionary<string, PropertyInfo> properties, XName name, XElement element)
            {
                return properties.TryGetValue(name.LocalName, out PropertyInfo property)
                    ? property
                    : throw new InvalidDataException($"<{element.Name}> has no {name}.");
            }

            private static object Parse(string text, Type type)
            {
                if (type.IsEnum)
                {
                    return Enum.Parse(type, text);
                }
                if (type == typeof(double))
                {
                    return XmlConvert.ToDouble(text);
                }
                if (type == typeof(bool))
                {
                    return XmlConvert.ToBoolean(text);
                }
                return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }
        }
    }
}
