// Stand-in for the ASAM XIL framework interfaces (declarations only).
using System;

namespace ASAM.XIL.Interfaces.Framework.Error
{
    /// <summary>
    /// Framework error codes. Names raised under one spelling and looked up under another share one value.
    /// </summary>
    public enum FrameworkErrorCodes
    {
        eMEASURING_NO_AVAILABLE_PORT = 9001,
        ERROR_STARTING_MEASUREMENT = eMEASURING_NO_AVAILABLE_PORT,
        eMEASURING_NOT_CONFIGURED = 9002,
        NO_ACQUISITION_CONFIG_DEFINED = eMEASURING_NOT_CONFIGURED,
        eMEASURING_INVALID_VARIABLES = 9005,
        eMEASURING_MISSING_NAME = eMEASURING_INVALID_VARIABLES,
        NO_ACQUISITION_VAR = eMEASURING_INVALID_VARIABLES,
        eMEASURING_INVALID_DOWNSAMPLING = 9006,
        eMEASURING_INVALID_SAMPLING_FACTOR = eMEASURING_INVALID_DOWNSAMPLING,
        INVALID_DOWNSAMPLING = eMEASURING_INVALID_DOWNSAMPLING,
        eMEASURING_INVALID_RECORDED_VARIABLE = 9008,
        TRIGGER_CONDITION_CONTAINS_UNMEASURED_VARIABLES = eMEASURING_INVALID_RECORDED_VARIABLE,
        eMEASURING_NAME_NOT_FOUND = 9009,
        RecorderResultDoesNotContainVariableAbstractIdentifier = eMEASURING_NAME_NOT_FOUND,
        eMEASURING_CONFIGURATION_NOT_FOUND = 9010,
        RecorderResultDoesNotContainAcquisitionConfiguration = eMEASURING_CONFIGURATION_NOT_FOUND,
        eMEASURING_INVALID_FILENAME = 9011,
        ModelFileNotFound = eMEASURING_INVALID_FILENAME,
        eMEASURING_ACQ_LOADING_FAILED = 9012,
        ModelLoadingFailed = eMEASURING_ACQ_LOADING_FAILED,
        eMEASURING_ACQ_SAVING_FAILED = 9013,
        RecorderResultSave_TargetException = eMEASURING_ACQ_SAVING_FAILED,

        eARGUMENT_NULL = 13000,
        FW_NULL_POINTER = eARGUMENT_NULL,
        NULL_POINTER = eARGUMENT_NULL,
        eFW_EXPRESSION_RECEIVED_MISSING_VARIABLE = 13001,
        eFW_OTHER_FAIL = 13999,

        eSTIMULUS_ARGUMENT_OUT_OF_RANGE = 15000,
        eSTIMULUS_ARGUMENT_NULL = 15002,
        eSTIMULUS_FILE_NOT_FOUND = 15005,
        eSTI_FILE_NOT_FOUND = eSTIMULUS_FILE_NOT_FOUND,
        eIO_FILE_NOT_FOUND = eSTIMULUS_FILE_NOT_FOUND,
        eSTIMULUS_GENERATOR_LOAD_FAILED = 15006,
        eFW_INVALID_FILE_FORMAT = eSTIMULUS_GENERATOR_LOAD_FAILED,
        eSTIMULUS_UNEXPECTED_ERROR = eSTIMULUS_GENERATOR_LOAD_FAILED,
        eSTIMULUS_GENERATOR_SAVE_FAILED = 15007,
        eFW_IO_FAILED = eSTIMULUS_GENERATOR_SAVE_FAILED,
        eSTIMULUS_SAVE_ERROR = eSTIMULUS_GENERATOR_SAVE_FAILED,
        eSIGNAL_DESCRIPTION_NOT_FOUND = 15008
    }

    /// <summary>
    /// Base of the framework exceptions: a standard code with its description and a vendor code with its description.
    /// </summary>
    public class FrameworkException : Exception
    {
        /// <summary>
        /// In this stub the vendor code argument is dropped, and the code description survives only
        /// inside the message text. The ASAM XIL exceptions instead keep the code, code
        /// description, vendor code and vendor code description as separate properties.
        /// </summary>
        public FrameworkException(Exception innerException, ulong code, string codeDescription, ulong vendorCode, string vendorCodeDescription)
            : base(string.IsNullOrEmpty(vendorCodeDescription) ? codeDescription : codeDescription + " " + vendorCodeDescription, innerException)
        {
            Code = code;
            VendorCodeDescription = vendorCodeDescription;
        }

        public ulong Code { get; }

        public string VendorCodeDescription { get; }
    }
}
