// Stand-in for the ASAM XIL support library: the exception implementations and the factories for the framework control and testbench port errors.

namespace ASAM.XIL.Implementation.Framework.Error
{
    using System;
    using ASAM.XIL.Interfaces.Framework.Error;

    public class FrameworkException_impl : FrameworkException
    {
        public FrameworkException_impl(Exception innerException, ulong code, string codeDescription, ulong vendorCode, string vendorCodeDescription)
            : base(innerException, code, codeDescription, vendorCode, vendorCodeDescription)
        {
        }
    }

    /// <summary>
    /// Errors of loading, initialising and shutting down the framework. The cause's message is
    /// the vendor description, the cause itself the inner exception.
    /// </summary>
    public static class ControlExceptionFactory
    {
        public static FrameworkException Create_eCONTROL_LOAD_CONFIGURATION_FAILED(Exception cause)
        {
            return Create(cause, 12001, "Loading the framework configuration failed.");
        }

        public static FrameworkException Create_eCONTROL_INIT_FAILED(Exception cause)
        {
            return Create(cause, 12002, "Initialising the framework failed.");
        }

        public static FrameworkException Create_eCONTROL_SHUTDOWN_FAILED(Exception cause)
        {
            return Create(cause, 12003, "Shutting down the framework failed.");
        }

        public static FrameworkException Create_eCONTROL_NO_CONFIGURATION()
        {
            return Create(null, 12004, "The framework has no configuration: call Init first.");
        }

        private static FrameworkException Create(Exception cause, ulong code, string text)
        {
            return new FrameworkException_impl(cause, code, text, 0UL, cause == null ? string.Empty : "Reason: " + cause.Message);
        }
    }
}

namespace ASAM.XIL.Implementation.Testbench.Common.Error
{
    using System;
    using ASAM.XIL.Interfaces.Testbench.Common.Error;

    public class TestbenchPortException_impl : TestbenchPortException
    {
        public TestbenchPortException_impl(Exception innerException, ulong code, string codeDescription, ulong vendorCode, string vendorCodeDescription)
            : base(innerException, code, codeDescription, vendorCode, vendorCodeDescription)
        {
        }
    }

    /// <summary>
    /// Errors of starting, pausing and stopping on a testbench port; the message given is the
    /// vendor description.
    /// </summary>
    public static class TestbenchPortExceptionFactory
    {
        public static TestbenchPortException Create_eCOMMON_START_FAILED(string message)
        {
            return Create(ErrorCodes.eCOMMON_START_FAILED, "Start failed.", message);
        }

        public static TestbenchPortException Create_eCOMMON_PAUSE_FAILED(string message)
        {
            return Create(ErrorCodes.eCOMMON_PAUSE_FAILED, "Pause failed.", message);
        }

        public static TestbenchPortException Create_eCOMMON_STOP_FAILED(string message)
        {
            return Create(ErrorCodes.eCOMMON_STOP_FAILED, "Stop failed.", message);
        }

        private static TestbenchPortException Create(ulong code, string text, string message)
        {
            return new TestbenchPortException_impl(null, code, text, 0UL, message ?? string.Empty);
        }
    }
}
