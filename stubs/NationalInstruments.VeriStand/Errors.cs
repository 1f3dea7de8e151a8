// Stand-in for the host API's error codes, exceptions and version information.
using System;

namespace NationalInstruments.VeriStand
{
    /// <summary>
    /// Error codes the framework raises through <see cref="VeriStandException"/>.
    /// </summary>
    public enum ErrorCode
    {
        UnexpectedError = -307600,
        InvalidInputParameters = -307601,
        UnableToReadFile = -307602,
        UnableToSaveToModelFile = -307603,
        RecorderResultWriterTypeNotFound = -307604,
        XIL_API_MeasuringFail = -307605,
        XilApiDataNotInitialized = -307606,
        PlayerSignalGeneratorValueSegmentNotSupported = -307607
    }

    /// <summary>
    /// An error of the host API, carrying an <see cref="ErrorCode"/>.
    /// </summary>
    public class VeriStandException : Exception
    {
        public VeriStandException(ErrorCode error, string message)
            : this(error, message, null)
        {
        }

        public VeriStandException(ErrorCode error, string message, Exception innerException)
            : base(message, innerException)
        {
            HResult = (int)error;
        }
    }

    /// <summary>
    /// Raised where a state was reached that the code does not expect.
    /// </summary>
    public class UnexpectedErrorException : VeriStandException
    {
        public UnexpectedErrorException()
            : base(ErrorCode.UnexpectedError, "An unexpected error occurred.")
        {
        }
    }

    /// <summary>
    /// Version of the host API stand-in.
    /// </summary>
    public static class VersionInformation
    {
        /// <summary>Major and minor version.</summary>
        public const string MajorString = "1.0";
    }
}
