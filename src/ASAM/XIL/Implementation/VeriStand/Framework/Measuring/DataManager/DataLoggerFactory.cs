/*
 * Chooses the data logger for a recorder result from the writer's storage type. It returns an
 * in-memory logger, or an MDF4 file logger that will not replace an existing file unless the
 * writer allows overwriting.
 */
using System.IO;

using ASAM.XIL.Implementation.VeriStand.Framework.Properties;
using ASAM.XIL.Interfaces.Framework.Measuring;
using NationalInstruments.VeriStand;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Measuring.DataManager
{
    /// <summary>
    ///  DataLoggerFactory
    /// </summary>
    internal static class DataLoggerFactory
    {
        /// <summary>
        /// CreateDataLogger
        /// </summary>
        /// <returns></returns>
        public static IDataLogger CreateDataLogger(ELNELIORecorderResult recorderResult, IRecorderResultWriter recorderResultWriter)
        {
            // A null writer gives a null logger instead of an exception, so callers must check for
            // null.
            if (recorderResultWriter == null)
            {
                return null;
            }

            // ELNELIO writers are swapped for their copy, so Type, FileName and Overwrite below
            // are read from the copy and not from the caller's object.
            if (recorderResultWriter is ELNELIORecorderResultWriter elnelioRecorderResultWriter)
            {
                recorderResultWriter = elnelioRecorderResultWriter.Copy();

            }

            if (recorderResultWriter.Type == MeasuringCommon.MemoryStorage)
            {
                return new MemoryDataLogger(recorderResult);
            }

            if (recorderResultWriter.Type == MeasuringCommon.Mdf4FileType)
            {
                string fileName = Path.GetFullPath(recorderResultWriter.FileName);
                // The existence check uses the path resolved against the current directory; with
                // Overwrite false, an existing file raises before any logger is created.
                if (!recorderResultWriter.Overwrite && File.Exists(fileName))
                {
                    throw new VeriStandException(ErrorCode.UnableToSaveToModelFile, string.Format(Properties.Resources.CannotOverwriteFile, recorderResultWriter.FileName));
                }

                return new MdfDataLogger(recorderResult, recorderResultWriter.FileName);
            }

            // Types are matched with exact, case-sensitive string equality, so any other spelling
            // or casing ends here.
            throw new VeriStandException(ErrorCode.UnableToSaveToModelFile,
                string.Format(Properties.Resources.UnsupportedType,
                    $"{MeasuringCommon.MemoryStorage}, {MeasuringCommon.Mdf4FileType}"));
        }
    }
}
