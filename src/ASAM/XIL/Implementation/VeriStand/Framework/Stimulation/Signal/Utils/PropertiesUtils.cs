using System;

using ASAM.XIL.Interfaces.Framework.Common.Symbol;
using ASAM.XIL.Interfaces.Framework.Common.Watcher;
using ASAM.XIL.Interfaces.Framework.Error;
using ASAM.XIL.Implementation.VeriStand.Framework.Error;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal.Utils
{
    internal static class PropertiesUtils
    {
        /// <summary>
        /// Checks if a parameter is null. If it is null an exception is raised.
        /// </summary>
        /// <param name="value">value to check</param>
        public static void CheckNullValue(Object value)
        {
            // The default exception wraps an ArgumentNullException with no parameter name, and it
            // is created on every call, even when the value is not null.
            CheckNullValue(value, AsamExceptionFactory.Create_eFW_OTHER_FAIL(new ArgumentNullException()));
        }

        /// <summary>
        /// Checks if a parameter is null. If it is null an exception is raised.
        /// </summary>
        /// <param name="value">value to check</param>
        /// <param name="exception">exception instance to raise</param>
        public static void CheckNullValue(Object value, System.Exception exception)
        {
            // A boxed value type is never null here, so value types always pass.
            if (value == null)
            {
                // The caller's instance is thrown as given.
                throw exception;
            }
        }
    }
}
