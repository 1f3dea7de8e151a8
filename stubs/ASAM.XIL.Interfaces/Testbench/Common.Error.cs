// Stand-in for the ASAM XIL testbench interfaces (declarations only).
using System;

namespace ASAM.XIL.Interfaces.Testbench.Common.Error
{
    /// <summary>Codes of the testbench port errors, to compare with <see cref="TestbenchPortException.Code"/>.</summary>
    public static class ErrorCodes
    {
        public const ulong eCOMMON_ILLEGAL_STATE = 1001, eCOMMON_START_FAILED = 1002, eCOMMON_STOP_FAILED = 1003, eCOMMON_PAUSE_FAILED = 1004;
    }

    /// <summary>Base of the testbench port exceptions: a standard code with its description and a vendor code with its description.</summary>
    public class TestbenchPortException : Exception
    {
        public TestbenchPortException(Exception innerException, ulong code, string codeDescription, ulong vendorCode, string vendorCodeDescription)
            : base(string.IsNullOrEmpty(vendorCodeDescription) ? codeDescription : codeDescription + " " + vendorCodeDescription, innerException)
        {
            Code = code;
            CodeDescription = codeDescription;
            VendorCode = vendorCode;
            VendorCodeDescription = vendorCodeDescription;
        }

        public ulong Code { get; }

        public string CodeDescription { get; }

        public ulong VendorCode { get; }

        public string VendorCodeDescription { get; }
    }
}
