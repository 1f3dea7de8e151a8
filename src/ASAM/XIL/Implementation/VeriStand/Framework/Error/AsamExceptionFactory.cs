/*
 * Builds the FrameworkException objects thrown by the VeriStand framework layer. Each Create_
 * method fixes a numeric error code and a description, written inline or taken from the private
 * _errorMessages template table, and wraps them in FrameworkException_impl with vendor code 0 and,
 * unless one is given, an empty vendor description. The generic CreateError overloads look up a
 * template by FrameworkErrorCodes and fill its placeholders with the caller's strings, so they
 * only work for codes present in the table. GetExceptionWithInner rebuilds a
 * TestbenchPortException so that an inner exception can be attached.
 */
using System;
using System.Collections.Generic;

using ASAM.XIL.Implementation.Framework.Error;
using ASAM.XIL.Implementation.Testbench.Common.Error;

using ASAM.XIL.Interfaces.Framework.Error;
using ASAM.XIL.Interfaces.Testbench.Common.Error;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Error
{
    internal class AsamExceptionFactory
    {
        public static Dictionary<FrameworkErrorCodes, string> ErrorMessages
        {
            get
            {
                // Returns a new copy of the table on each call. Callers can change the result
                // without affecting the templates CreateError reads, but every call allocates a
                // new dictionary.
                return new Dictionary<FrameworkErrorCodes, string>(_errorMessages);
            }
        }

        public static FrameworkException Create_eCOMMON_INVALID_DURATION()
        {
            // The text is the same as in Create_eSTIMULUS_INVALID_DURATION, but the code differs:
            // 1013 here and 15004 there.
            string codeDescription = "Invalid duration value. Duration has to be a positive floating point number.";
            // The arguments are, in order: inner exception (none here), numeric code, code
            // description, vendor code 0 and an empty vendor description. The other methods use
            // the same layout, as GetExceptionWithInner shows by copying VendorCode and
            // VendorCodeDescription into the last two positions.
            return new FrameworkException_impl(null, 1013UL, codeDescription, 0UL, string.Empty);
        }

        public static FrameworkException Create_eCOMMON_TRIGGER_SYNTAX_ERROR(string triggerCondition)
        {
            // The condition is inserted verbatim. A null condition is formatted as empty text,
            // giving "Syntax error in trigger condition ."
            string codeDescription = string.Format("Syntax error in trigger condition {0}.", triggerCondition);
            return new FrameworkException_impl(null, 1023UL, codeDescription, 0UL, string.Empty);
        }

        public static FrameworkException Create_eFW_OTHER_FAIL(Exception exception)
        {
            // The description is the fixed generic template. The cause is carried only as the
            // inner exception.
            string codeDescription = _errorMessages[FrameworkErrorCodes.eFW_OTHER_FAIL];
            return new FrameworkException_impl(exception, (ulong)FrameworkErrorCodes.eFW_OTHER_FAIL, codeDescription, 0UL, string.Empty);
        }

        public static FrameworkException Create_eFW_OTHER_FAIL(Exception exception, string errorMessage)
        {
            // A null message is replaced with an empty string, so the vendor description passed on
            // is never null.
            if (errorMessage == null)
            {
                errorMessage = string.Empty;
            }

            string codeDescription = _errorMessages[FrameworkErrorCodes.eFW_OTHER_FAIL];
            // The caller's message goes into the vendor description slot, and the code description
            // stays the generic template text.
            return new FrameworkException_impl(exception, (ulong)FrameworkErrorCodes.eFW_OTHER_FAIL, codeDescription, 0UL, errorMessage);
        }

        /// <summary>
        /// Calling this with no argument gives the generic failure with an empty vendor description
        /// and no inner exception.
        /// </summary>
        public static FrameworkException Create_eFW_OTHER_FAIL(string errorMessage = null)
        {
            if (errorMessage == null)
            {
                errorMessage = string.Empty;
            }

            string codeDescription = _errorMessages[FrameworkErrorCodes.eFW_OTHER_FAIL];
            return new FrameworkException_impl(null, (ulong)FrameworkErrorCodes.eFW_OTHER_FAIL, codeDescription, 0UL, errorMessage);
        }

        public static FrameworkException Create_eCONTROL_UNKNOWN_PORT_NAME(string name)
        {
            // The trailing space inside the format string stays part of the description.
            string codeDescription = string.Format("Port name {0} not found. ", name);
            return new FrameworkException_impl(null, 12006UL, codeDescription, 0UL, string.Empty);
        }
        
        public static FrameworkException Create_eMEASURING_INVALID_DELAY()
        {
            string codeDescription = "Stop delay must be a non-negative number.";
            return new FrameworkException_impl(null, 9014UL, codeDescription, 0UL, string.Empty);
        }

        public static FrameworkException Create_eMEASURING_INVALID_CONFIGURATIONS()
        {
            string codeDescription = "The specified list of configurations must not be null or empty.";
            return new FrameworkException_impl(null, 9003UL, codeDescription, 0UL, string.Empty);
        }

        public static FrameworkException Create_eMEASURING_INVALID_RETRIGGERING()
        {
            string codeDescription = "Retriggering must be a non-negative integer or -1.";
            return new FrameworkException_impl(null, 9007UL, codeDescription, 0UL, string.Empty);
        }

        public static FrameworkException Create_eMEASURING_INVALID_CONFIG_NAME()
        {
            string codeDescription = "The name of a configuration must not be an empty string. The name of a configuration must be unique among all configurations in the Acquisition.";
            return new FrameworkException_impl(null, 9004UL, codeDescription, 0UL, string.Empty);
        }

        public static FrameworkException Create_eMEASURING_INVALID_ACQUISITIONSTATE()
        {
            string codeDescription = "The Acquisition is in wrong state.";
            return new FrameworkException_impl(null, 9015UL, codeDescription, 0UL, string.Empty);
        }
        
        public static FrameworkException Create_eSTIMULUS_INVALID_DURATION()
        {
            string codeDescription = "Invalid duration value. Duration has to be a positive floating point number.";
            return new FrameworkException_impl(null, 15004UL, codeDescription, 0UL, string.Empty);
        }

        public static FrameworkException Create_eSTIMULUS_ARGUMENT_OUT_OF_RANGE(string argument, string validValues)
        {
            // The template has two placeholders. For example, argument "Mode" with validValues "0,
            // 1" gives "The argument Mode is out of range. Valid values are: 0, 1."
            string codeDescription = string.Format(_errorMessages[FrameworkErrorCodes.eSTIMULUS_ARGUMENT_OUT_OF_RANGE], argument, validValues);
            return new FrameworkException_impl(null, (ulong)FrameworkErrorCodes.eSTIMULUS_ARGUMENT_OUT_OF_RANGE, codeDescription, 0UL, string.Empty);
        }

        public static FrameworkException Create_eSTIMULUS_ARGUMENT_NULL(string argument)
        {
            // The inline text equals the table entry for this code, but it is formatted here
            // rather than looked up.
            string codeDescription = string.Format("The argument {0} must not be null.", argument);
            return new FrameworkException_impl(null, (ulong)FrameworkErrorCodes.eSTIMULUS_ARGUMENT_NULL, codeDescription, 0UL, string.Empty);
        }

        public static FrameworkException Create_eSTIMULUS_INDEX_OUT_OF_RANGE(string index, int maxIndex)
        {
            // The index arrives as a string and is shown as given. For example, ("7", 3) gives
            // "The element with index 7 is not accessible. Index range is: 0 .. 3".
            string codeDescription = string.Format("The element with index {0} is not accessible. Index range is: 0 .. {1}", index, maxIndex);
            return new FrameworkException_impl(null, 15003UL, codeDescription, 0UL, string.Empty);
        }

        public static FrameworkException CreateError(FrameworkErrorCodes errorCode, params string[] args)
        {
            // The dictionary indexer throws KeyNotFoundException for a code missing from
            // _errorMessages, for example eCOMMON_INVALID_DURATION, which only has its own Create_
            // method.
            string messageTemplate = _errorMessages[errorCode];
            // string.Format throws FormatException if args has fewer entries than the template has
            // placeholders, and it ignores extra entries. For example, eARGUMENT_NULL with
            // "Signal" gives "The argument Signal must not be null.", and a template without
            // placeholders ignores args entirely.
            string codeDescription = string.Format(messageTemplate, args);
            return new FrameworkException_impl(null, (ulong)errorCode, codeDescription, 0UL, string.Empty);
        }

        public static FrameworkException CreateError(FrameworkErrorCodes errorCode, Exception exception, params string[] args)
        {
            string messageTemplate = _errorMessages[errorCode];
            string codeDescription = string.Format(messageTemplate, args);
            // Same lookup and formatting as the overload above, with the given exception attached
            // as the inner exception. A missing code or too few args fails the same way.
            return new FrameworkException_impl(exception, (ulong)errorCode, codeDescription, 0UL, string.Empty);
        }
        
        public static TestbenchPortException GetExceptionWithInner(TestbenchPortException exception, Exception innerException)
        {
            // Copies code, description, vendor code and vendor description into a new
            // TestbenchPortException_impl that carries innerException. The passed exception is not
            // returned, so callers must throw the result to keep the inner exception.
            return new TestbenchPortException_impl(innerException, exception.Code, exception.CodeDescription, exception.VendorCode, exception.VendorCodeDescription);
        }

        /// <summary>
        /// Message templates keyed by error code. CreateError and ErrorMessages can only handle
        /// codes listed here, and the {n} placeholders decide how many arguments a caller must
        /// pass.
        /// </summary>
        private static Dictionary<FrameworkErrorCodes, string> _errorMessages = new Dictionary<FrameworkErrorCodes, string>
        {
            {
                FrameworkErrorCodes.eARGUMENT_NULL,
                "The argument {0} must not be null."
            },
            {
                FrameworkErrorCodes.eFW_OTHER_FAIL,
                "In case the given error is not defined in this version of the XIL Standard, this error code should be used."
            },
            {
                FrameworkErrorCodes.eFW_EXPRESSION_RECEIVED_MISSING_VARIABLE,
                "Name {0} not found."
            },
            {
                FrameworkErrorCodes.eSTIMULUS_ARGUMENT_OUT_OF_RANGE,
                "The argument {0} is out of range. Valid values are: {1}."
            },
            {
                FrameworkErrorCodes.eSTIMULUS_ARGUMENT_NULL,
                "The argument {0} must not be null."
            },
            {
                FrameworkErrorCodes.eSTIMULUS_FILE_NOT_FOUND,
                "A file with the name {0} is not found."
            },
            {
                FrameworkErrorCodes.eSTIMULUS_GENERATOR_LOAD_FAILED,
                "An error occurred in loading the signal generator. Reason: {0}."
            },
            {
                FrameworkErrorCodes.eSTIMULUS_GENERATOR_SAVE_FAILED,
                "An error occurred in saving the signal generator. Reason: {0}."
            },
            {
                FrameworkErrorCodes.eSIGNAL_DESCRIPTION_NOT_FOUND,
                "A signal description with the name {0} is not found."
            },
            {
                FrameworkErrorCodes.eMEASURING_INVALID_RECORDED_VARIABLE,
                "Used Framework Variable inside condition is not part of acquisition."
            },
            {
                FrameworkErrorCodes.eMEASURING_NO_AVAILABLE_PORT,
                "One or more of the ports configured for Acquisition is not available."
            },
            {
                FrameworkErrorCodes.eMEASURING_NOT_CONFIGURED,
                "To start the Acquisition, it must have been configured via the method SetConfigurations."
            },
            {
                FrameworkErrorCodes.eMEASURING_INVALID_FILENAME,
                "The file name must not be empty or null."
            },
            {
                FrameworkErrorCodes.eMEASURING_ACQ_LOADING_FAILED,
                "Could not load the RecorderResult from file {0}. Reason: {1}."
            },
            {
                FrameworkErrorCodes.eMEASURING_CONFIGURATION_NOT_FOUND,
                "A configuration named {0} could not be found."
            },
            {
                FrameworkErrorCodes.eMEASURING_NAME_NOT_FOUND,
                "A variable with the abstract identifier '{0}' could not be found."
            },
            {
                FrameworkErrorCodes.eMEASURING_INVALID_DOWNSAMPLING,
                "The downsampling must be a positive integer."
            },
            {
                FrameworkErrorCodes.eMEASURING_INVALID_VARIABLES,
                "The list of variable objects must not be empty."
            },
            {
                FrameworkErrorCodes.eMEASURING_ACQ_SAVING_FAILED,
                "Could not save the RecorderResult to file {0}. Reason: {1}"
            }
        };
    }
}
