// Stand-in for the data-storage library behind MDF files: a small replacement keeping channel groups,
// channels, properties, timestamp and data in a file of its own XML format:
//     <UsiFile Type="MDF4" Timestamp="3786825600">
//       <Property Name="hd_md_comment">...</Property>
//       <ChannelGroup Name="Task">
//         <Property Name="si_tx_path">MA Port</Property>
//         <Channel Name="Time" Type="11" Unit="s"><V>0</V><V>0.01</V></Channel>   (Type: tUsiType value)
//       </ChannelGroup>
//     </UsiFile>
// Changes reach the file at each CommitTransaction (and at Close); Dispose without Close drops the rest.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using NI.USI;

namespace NI.USI
{
    /// <summary>
    /// Data types of channels.
    /// </summary>
    public enum tUsiType
    {
        eINVALID_TYPE = 0,
        eInt8 = 1,
        eInt16 = 2,
        eInt32 = 3,
        eFloat32 = 10,
        eFloat64 = 11,
        eZeroTerminatedString = 20,
        eS32 = eInt32,
        eSGL = eFloat32,
        USI_TYPE_FLOAT64 = eFloat64,
        eSTR = eZeroTerminatedString
    }

    /// <summary>
    /// How a file is opened.
    /// </summary>
    public enum tUsiOpenMode
    {
        /// <summary>Read an existing file; nothing can be committed.</summary>
        USI_OPEN_MODE_READ = 0,
        /// <summary>Create the file, replacing an existing one.</summary>
        USI_OPEN_MODE_CREATE = 2
    }
}

namespace NationalInstruments.CBSCommon.UsiDotNetApi
{
    /// <summary>
    /// Something carrying named string properties.
    /// </summary>
    public abstract class UsiPropertyHolder
    {
        private readonly Dictionary<string, string> _properties = new Dictionary<string, string>();

        public void SetStringProperty(string name, string value)
        {
            _properties[Key(name)] = value;
        }

        public bool TryGetPropertyValue(string name, out string value)
        {
            return _properties.TryGetValue(Key(name), out value);
        }

        /// <summary>The property's value, or null when it is not set.</summary>
        public string GetPropertyValue(string name)
        {
            return TryGetPropertyValue(name, out string value) ? value : null;
        }

        /// <summary>The name a property is kept under.</summary>
        protected virtual string Key(string name)
        {
            return name;
        }

        internal void WriteProperties(XElement element)
        {
            element.Add(_properties.Select(p => new XElement("Property", new XAttribute("Name", p.Key), p.Value)));
        }

        internal void ReadProperties(XElement element)
        {
            foreach (XElement property in element.Elements("Property"))
            {
                _properties[(string)property.Attribute("Name")] = property.Value;
            }
        }
    }

    /// <summary>
    /// A data file holding channel groups.
    /// </summary>
    public class UsiFile : UsiPropertyHolder, IDisposable
    {
        private readonly tUsiOpenMode _mode;
        private UsiChannelGroup[] _groups = new UsiChannelGroup[0];

        /// <summary>Opens an existing file for reading.</summary>
        public UsiFile(string fileName, string fileType)
            : this(fileName, fileType, tUsiOpenMode.USI_OPEN_MODE_READ)
        {
        }

        public UsiFile(string fileName, string fileType, tUsiOpenMode mode)
        {
            FileName = Path.GetFullPath(fileName);
            FileType = fileType;
            _mode = mode;
            if (mode == tUsiOpenMode.USI_OPEN_MODE_CREATE)
            {
                Write();
            }
            else
            {
                Read();
            }

            IsOpen = true;
        }

        public string FileName { get; }

        public string FileType { get; }

        public bool IsOpen { get; private set; }

        /// <summary>Seconds since 1904-01-01.</summary>
        public double FileTimestamp { get; set; }

        public void SetChannelGroups(UsiChannelGroup[] groups)
        {
            _groups = groups.ToArray();
        }

        public UsiChannelGroup[] GetChannelGroups()
        {
            return _groups.ToArray();
        }

        /// <summary>Writes every change made so far to the file.</summary>
        public void CommitTransaction()
        {
            if (!IsOpen || _mode == tUsiOpenMode.USI_OPEN_MODE_READ)
            {
                throw new InvalidOperationException($"'{FileName}' is not open for writing.");
            }

            Write();
        }

        /// <summary>Commits (when writable) and closes the file.</summary>
        public void Close()
        {
            if (IsOpen && _mode != tUsiOpenMode.USI_OPEN_MODE_READ)
            {
                Write();
            }

            IsOpen = false;
        }

        /// <summary>Closes the file without committing.</summary>
        public void Dispose()
        {
            IsOpen = false;
        }

        /// <summary>The file's description is its header comment.</summary>
        protected override string Key(string name)
        {
            return name == "description" ? "hd_md_comment" : name;
        }

        private void Write()
        {
            // The whole file is rebuilt from the in-memory groups, channels and properties on
            // every write and saved as XML, not as MDF, the binary format the real library
            // produces. FileType only fills the Type attribute; it does not change the layout.
            var root = new XElement("UsiFile", new XAttribute("Type", FileType ?? string.Empty),
                new XAttribute("Timestamp", FileTimestamp.ToString("R", CultureInfo.InvariantCulture)));
            WriteProperties(root);
            foreach (UsiChannelGroup group in _groups)
            {
                var groupElement = new XElement("ChannelGroup", new XAttribute("Name", group.Name));
                group.WriteProperties(groupElement);
                foreach (UsiChannel channel in group.GetChannels())
                {
                    groupElement.Add(channel.ToXml());
                }

                root.Add(groupElement);
            }

            // The document is saved next to the target first and then moved over it. The old file
            // is replaced only once the new one is complete, and a .tmp file left by a failed save
            // is overwritten on the next write.
            string temporary = FileName + ".tmp";
            new XDocument(root).Save(temporary);
            File.Move(temporary, FileName, true);
        }

        private void Read()
        {
            XElement root = XDocument.Load(FileName).Root;
            if (root.Name != "UsiFile")
            {
                throw new InvalidDataException($"'{FileName}' is not a data file of this library.");
            }

            if (!string.Equals((string)root.Attribute("Type"), FileType, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidDataException($"'{FileName}' is of type '{(string)root.Attribute("Type")}', not '{FileType}'.");
            }

            FileTimestamp = double.Parse((string)root.Attribute("Timestamp"), CultureInfo.InvariantCulture);
            ReadProperties(root);
            _groups = root.Elements("ChannelGroup").Select(groupElement =>
            {
                var group = new UsiChannelGroup((string)groupElement.Attribute("Name"));
                group.ReadProperties(groupElement);
                group.SetChannels(groupElement.Elements("Channel").Select(UsiChannel.FromXml).ToArray());
                return group;
            }).ToArray();
        }
    }

    /// <summary>
    /// A named, ordered set of channels.
    /// </summary>
    public class UsiChannelGroup : UsiPropertyHolder
    {
        private UsiChannel[] _channels = new UsiChannel[0];

        public UsiChannelGroup(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public void SetChannels(UsiChannel[] channels)
        {
            _channels = channels.ToArray();
        }

        public UsiChannel[] GetChannels()
        {
            return _channels.ToArray();
        }
    }

    /// <summary>
    /// A typed series of values with a unit.
    /// </summary>
    public class UsiChannel : UsiPropertyHolder
    {
        private readonly List<object> _data = new List<object>();

        public UsiChannel(string name, tUsiType dataType, string unit)
        {
            Name = name;
            UsiDataType = dataType;
            UnitString = unit ?? string.Empty;
        }

        public string Name { get; }

        public tUsiType UsiDataType { get; }

        public string UnitString { get; }

        public int DataCount => _data.Count;

        public void AppendDoubleData(double[] values)
        {
            Append(values.Cast<object>());
        }

        public void AppendLongData(long[] values)
        {
            Append(values.Cast<object>());
        }

        public void AppendStringData(string[] values)
        {
            if (UsiDataType != tUsiType.eZeroTerminatedString)
            {
                throw new InvalidOperationException($"Channel '{Name}' holds numbers.");
            }

            Append(values);
        }

        public double[] GetDataAsDouble(int start, int count)
        {
            if (UsiDataType == tUsiType.eZeroTerminatedString)
            {
                throw new InvalidOperationException($"Channel '{Name}' holds strings.");
            }

            return GetData<double>(start, count);
        }

        public T[] GetData<T>(int start, int count)
        {
            return _data.GetRange(start, count).Select(value => (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture)).ToArray();
        }

        internal XElement ToXml()
        {
            var element = new XElement("Channel", new XAttribute("Name", Name), new XAttribute("Type", (int)UsiDataType),
                new XAttribute("Unit", UnitString));
            WriteProperties(element);
            // Doubles are written in the round-trip format "R", so a reloaded value equals the
            // stored one. Longs and strings go through Convert.ToString with the invariant
            // culture.
            element.Add(_data.Select(value => new XElement("V",
                value is double number ? number.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture))));
            return element;
        }

        internal static UsiChannel FromXml(XElement element)
        {
            var channel = new UsiChannel((string)element.Attribute("Name"), (tUsiType)(int)element.Attribute("Type"),
                (string)element.Attribute("Unit"));
            channel.ReadProperties(element);
            // Values come back as element text and pass through ToChannelType with the invariant
            // culture. A numeric channel is therefore parsed back to long or double: an eInt16
            // channel's "12" becomes 12L, and a text that does not fit the type throws while the
            // file is opened.
            channel.Append(element.Elements("V").Select(value => value.Value));
            return channel;
        }

        private void Append(IEnumerable<object> values)
        {
            _data.AddRange(values.Select(ToChannelType).ToList());
        }

        /// <summary>Converts a value (a number, or text as stored in the file) to the channel's type.</summary>
        private object ToChannelType(object value)
        {
            if (UsiDataType == tUsiType.eZeroTerminatedString)
            {
                return value as string ?? throw new InvalidOperationException($"Channel '{Name}' holds strings.");
            }

            CultureInfo invariant = CultureInfo.InvariantCulture;
            switch (UsiDataType)
            {
                case tUsiType.eInt8: return (long)Convert.ToSByte(value, invariant);
                case tUsiType.eInt16: return (long)Convert.ToInt16(value, invariant);
                case tUsiType.eInt32: return (long)Convert.ToInt32(value, invariant);
                case tUsiType.eFloat32: return (double)Convert.ToSingle(value, invariant);
                case tUsiType.eFloat64: return Convert.ToDouble(value, invariant);
                default: throw new InvalidOperationException($"Channel '{Name}' has no valid type.");
            }
        }
    }
}
