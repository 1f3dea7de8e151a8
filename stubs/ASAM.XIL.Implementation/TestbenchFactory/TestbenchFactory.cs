// Stand-in for ASAM's testbench factory: hands out the in-memory testbench stand-in for the vendor, product and version it serves.

namespace ASAM.XIL.Implementation.TestbenchFactory.Testbench
{
    using System;
    using ASAM.XIL.Interfaces.Testbench;
    using TestBench = global::ASAM.XIL.Implementation.VeriStand.TestBench.TestBench;

    public class TestbenchFactory : ITestbenchFactory
    {
        /// <summary>
        /// The manifest folder names where testbench implementations are registered; the
        /// stand-in testbench needs none.
        /// </summary>
        public TestbenchFactory(string manifestFolder = null)
        {
        }

        /// <summary>
        /// A new testbench when the stand-in serves the vendor, product and version (names
        /// compared without case); any other combination fails.
        /// </summary>
        public ITestbench CreateVendorSpecificTestbench(string vendorName, string productName, string productVersion)
        {
            var testbench = new TestBench();
            if (!Same(vendorName, testbench.VendorName) || !Same(productName, testbench.ProductName) ||
                !Same(productVersion, testbench.ProductVersion))
            {
                throw new ArgumentException(string.Format(
                    "No testbench is available for vendor '{0}', product '{1}', version '{2}'; available: '{3}', '{4}', '{5}'.",
                    vendorName, productName, productVersion, testbench.VendorName, testbench.ProductName, testbench.ProductVersion));
            }
            return testbench;
        }

        private static bool Same(string requested, string served)
        {
            return string.Equals(requested?.Trim(), served, StringComparison.OrdinalIgnoreCase);
        }
    }
}
