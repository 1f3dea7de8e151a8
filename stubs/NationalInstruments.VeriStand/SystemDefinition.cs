// Stand-in for the host API's project file and system definition readers, over this stand-in's own XML.
//
// Project file: a root <Project> whose SystemDefinition attribute names the system definition file,
// relative to the project file's folder (or absolute):
//     <Project Name="Demo" SystemDefinition="Demo.sysdef.xml" />
//
// System definition file: a root <SystemDefinition> holding a tree of
//     <Node Name="..">      a folder of further nodes,
//     <Channel Name=".." Unit="rpm" Readable="true" Writable="false" Rows="1" Columns="1" Value="0" />
//                           a channel (defaults: Unit "", Readable true, Writable false, Rows 1, Columns 1,
//                           Value 0; Rows x Columns: 1x1 scalar, 1xN or Nx1 vector, else matrix),
//     <Alias Name=".." Target="Targets/Controller/Speed" />   a second name for the node at Target.
// Every node may carry a TypeGUID attribute. Names are unique among siblings and hold no '/'.
// A node's path is the names from the root's child down to the node, joined by '/' (the root not included).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace NationalInstruments.VeriStand.SystemStorage
{
    /// <summary>
    /// Reads project files.
    /// </summary>
    public static class DocumentType
    {
        /// <summary>
        /// Returns the full path of the system definition file that the project file names.
        /// </summary>
        public static string GetSystemDefinitionFilePath(string projectPath)
        {
            XElement root = XDocument.Load(projectPath).Root;
            string systemDefinition = root.Name.LocalName == "Project" ? (string)root.Attribute("SystemDefinition") : null;
            if (string.IsNullOrEmpty(systemDefinition))
            {
                throw new VeriStandException(ErrorCode.UnableToReadFile,
                    $"'{projectPath}' is no project file: a <Project SystemDefinition=\"...\"/> root is expected.");
            }

            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(projectPath)), systemDefinition));
        }
    }
}

namespace NationalInstruments.VeriStand.SystemDefinitionAPI
{
    /// <summary>
    /// A system definition file read into a tree of nodes.
    /// </summary>
    public class SystemDefinition
    {
        public SystemDefinition(string filePath)
        {
            FilePath = Path.GetFullPath(filePath);
            XElement root = XDocument.Load(FilePath).Root;
            if (root.Name.LocalName != "SystemDefinition")
            {
                throw Error($"the root element is <{root.Name.LocalName}>, not <SystemDefinition>");
            }

            Root = new RootNodeType { Name = (string)root.Attribute("Name") ?? string.Empty };
            ReadChildren(root, Root);
        }

        public string FilePath { get; }

        public RootNodeType Root { get; }

        private void ReadChildren(XElement element, BaseNodeType parent)
        {
            foreach (XElement child in element.Elements())
            {
                BaseNodeType node;
                switch (child.Name.LocalName)
                {
                    case "Node":
                        node = new BaseNodeType();
                        break;
                    case "Channel":
                        node = new ChannelType
                        {
                            Units = (string)child.Attribute("Unit") ?? string.Empty,
                            IsReadable = (bool?)child.Attribute("Readable") ?? true,
                            IsWritable = (bool?)child.Attribute("Writable") ?? false,
                            RowDim = (int?)child.Attribute("Rows") ?? 1,
                            ColDim = (int?)child.Attribute("Columns") ?? 1,
                            DefaultValue = (double?)child.Attribute("Value") ?? 0.0
                        };
                        break;
                    case "Alias":
                        node = new AliasType { AliasReference = (string)child.Attribute("Target") ?? string.Empty };
                        break;
                    default:
                        throw Error($"unknown element <{child.Name.LocalName}>");
                }

                node.Name = (string)child.Attribute("Name");
                node.TypeGUID = (string)child.Attribute("TypeGUID") ?? string.Empty;
                if (string.IsNullOrEmpty(node.Name) || node.Name.Contains('/'))
                {
                    throw Error($"<{child.Name.LocalName}> under '{parent.NodePath}' needs a Name without '/'");
                }

                if (parent.Children.Any(sibling => sibling.Name == node.Name))
                {
                    throw Error($"'{node.Name}' appears twice under '{parent.NodePath}'");
                }

                parent.Add(node);
                ReadChildren(child, node);
            }
        }

        private VeriStandException Error(string reason)
        {
            return new VeriStandException(ErrorCode.UnableToReadFile, $"'{FilePath}' is no valid system definition: {reason}.");
        }
    }

    /// <summary>
    /// A node of the system definition tree.
    /// </summary>
    public class BaseNodeType
    {
        private readonly List<BaseNodeType> _children = new List<BaseNodeType>();

        public string Name { get; internal set; }

        public string TypeGUID { get; internal set; }

        public BaseNodeType Parent { get; private set; }

        public IList<BaseNodeType> Children => _children.AsReadOnly();

        /// <summary>The names from the root's child down to this node.</summary>
        public string[] NodePathArray
        {
            get
            {
                var names = new List<string>();
                for (BaseNodeType node = this; node.Parent != null; node = node.Parent)
                {
                    names.Insert(0, node.Name);
                }

                return names.ToArray();
            }
        }

        /// <summary>The node path, names joined by '/'.</summary>
        public string NodePath => string.Join("/", NodePathArray);

        /// <summary>All nodes below this one, depth first in document order.</summary>
        public IEnumerable<BaseNodeType> Descendants()
        {
            return _children.SelectMany(child => new[] { child }.Concat(child.Descendants()));
        }

        /// <summary>The node at the given path below this node, or null.</summary>
        public BaseNodeType FindNode(string path)
        {
            BaseNodeType node = this;
            foreach (string name in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                node = node?._children.FirstOrDefault(child => child.Name == name);
            }

            return node;
        }

        internal void Add(BaseNodeType child)
        {
            child.Parent = this;
            _children.Add(child);
        }
    }

    /// <summary>
    /// The root of a system definition.
    /// </summary>
    public class RootNodeType : BaseNodeType
    {
        /// <summary>The root's direct children.</summary>
        public BaseNodeType[] BaseNodeType => Children.ToArray();
    }

    /// <summary>
    /// A channel: a value with unit, access and dimensions.
    /// </summary>
    public class ChannelType : BaseNodeType
    {
        public string Units { get; internal set; }

        public bool IsReadable { get; internal set; }

        public bool IsWritable { get; internal set; }

        public int RowDim { get; internal set; }

        public int ColDim { get; internal set; }

        /// <summary>The initial value of every element.</summary>
        public double DefaultValue { get; internal set; }
    }

    /// <summary>
    /// A second name for another node.
    /// </summary>
    public class AliasType : BaseNodeType
    {
        /// <summary>The path of the node this alias refers to.</summary>
        public string AliasReference { get; internal set; }

        /// <summary>The node the alias refers to, following aliases of aliases; null when there is none.</summary>
        public BaseNodeType ResolveAliasReference
        {
            get
            {
                BaseNodeType root = this;
                while (root.Parent != null)
                {
                    root = root.Parent;
                }

                BaseNodeType node = this;
                for (int hops = 0; node is AliasType alias && hops < 32; hops++)
                {
                    node = string.IsNullOrEmpty(alias.AliasReference) ? null : root.FindNode(alias.AliasReference);
                }

                return node is AliasType ? null : node;
            }
        }
    }
}
