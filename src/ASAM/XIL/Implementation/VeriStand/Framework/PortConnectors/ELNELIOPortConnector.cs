/*
 * Abstract base for port connectors that keeps the testbench given at construction, from which the
 * MA and network connectors get their port factories.
 */
using ASAM.XIL.Implementation.XILSupportLibrary.Resolver;
using ASAM.XIL.Interfaces.Testbench;

namespace ASAM.XIL.Implementation.VeriStand.Framework.PortConnectors
{
    internal abstract class ELNELIOPortConnector : PortConnector
    {
        public ELNELIOPortConnector(ITestbench testbench)
        {
            Testbench = testbench;
        }
        internal ITestbench Testbench { get; }
    }
}
