namespace ASAM.XIL.Implementation.VeriStand.Framework.Measuring.DataManager
{
    using System;

    /// <summary>
    /// Stores the data of a recorder result, in memory or in a file.
    /// </summary>
    internal interface IDataLogger : IDisposable
    {
        /// <summary>
        /// Gets the recorder result the logger writes.
        /// </summary>
        ELNELIORecorderResult RecorderResult { get; }

        /// <summary>
        /// Adds the data of the given recorder result.
        /// </summary>
        void AddData(ELNELIORecorderResult recorderResult);

        /// <summary>
        /// Ends logging.
        /// </summary>
        void StopLogging();
    }
}
