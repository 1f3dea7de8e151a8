// Stand-in for the ASAM XIL support library: base of the port connectors that variables read and write through.

namespace ASAM.XIL.Implementation.XILSupportLibrary.Resolver
{
    using ASAM.XIL.Interfaces.Framework.Configuration;
    using ASAM.XIL.Interfaces.Testbench;
    using ASAM.XIL.Interfaces.Testbench.Common.ValueContainer;

    /// <summary>
    /// Connects one port of a port definition and gives access to its testbench labels.
    /// </summary>
    public abstract class PortConnector
    {
        /// <summary>
        /// The connected port; null until Connect succeeded.
        /// </summary>
        public IPort PortInstance { get; protected set; }

        public abstract void Connect(IPortDef portDefinition);

        public abstract void Disconnect();

        public abstract IBaseValue Read(string testbenchLabel);

        public abstract void Write(string testbenchLabel, IBaseValue inValue);

        public abstract ulong GetXSize(string testbenchLabel);

        public abstract ulong GetYSize(string testbenchLabel);
    }
}
