/*
 * Holds the settings of one port definition. The constructor copies them once from a parsed
 * PortDefinitionType, and they are exposed read-only through IPortDef, with equality defined over
 * those settings. Subclasses supply the PortType.
 */
namespace ASAM.XIL.Implementation.VeriStand.Framework.Configuration
{
    using ASAM.XIL.Interfaces.Framework.Configuration;
    using ASAM.XIL.Interfaces.Framework.Configuration.Enum;

    /// <summary>
    /// Base of the port definitions read from a framework configuration file.
    /// </summary>
    internal abstract class ELNELIOPortDef : IPortDef
    {
        /// <summary>
        /// Every value is copied here, so later changes to portDefType do not reach this object.
        /// portDefType must not be null, since its members are read without a check.
        /// </summary>
        protected ELNELIOPortDef(PortDefinitionType portDefType, PortType portType)
        {
            PortType = portType;
            PortInstanceName = portDefType.InstanceName;
            VendorName = portDefType.VendorName;
            ProductName = portDefType.ProductName;
            ProductVersion = portDefType.ProductVersion;
            PortConfigurationFile = portDefType.PortConfigurationFile;
            InitOrder = portDefType.InitOrder;
            ShutdownOrder = portDefType.ShutdownOrder;
        }

        public string PortInstanceName { get; }

        public PortType PortType { get; }

        public long InitOrder { get; }

        public long ShutdownOrder { get; }

        public string VendorName { get; }

        public string ProductName { get; }

        public string ProductVersion { get; }

        public string PortConfigurationFile { get; }

        /// <summary>
        /// Equal to another definition of the same kind, name, vendor, product, version and orders.
        /// </summary>
        public virtual bool Equals(IPortDef other)
        {
            if (other == null)
            {
                return false;
            }

            // PortConfigurationFile is not compared, so two definitions that differ only in that
            // file count as equal. String comparison here is ordinal and case-sensitive.
            return other.PortType == PortType
                && other.PortInstanceName == PortInstanceName
                && other.VendorName == VendorName
                && other.ProductName == ProductName
                && other.ProductVersion == ProductVersion
                && other.InitOrder == InitOrder
                && other.ShutdownOrder == ShutdownOrder;
        }
    }
}
