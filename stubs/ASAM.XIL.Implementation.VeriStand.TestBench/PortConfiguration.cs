// Stand-in for the testbench's port configuration file class: the XML document naming the project a port works on.
namespace ASAM.XIL.Implementation.VeriStand.TestBench
{
    /// <summary>
    /// The version written into new port configuration files.
    /// </summary>
    public static class VeriStandConfiguration
    {
        public const string Version = "1.0";
    }

    /// <summary>
    /// A port configuration file: its version, the project path and whether to show the workspace.
    /// </summary>
    public class ELNELIOPortConfigType
    {
        public string Version { get; set; }

        public string Project { get; set; }

        public bool ShowWorkspace { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public bool ShowWorkspaceSpecified { get; set; }
    }
}
