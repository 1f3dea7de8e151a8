namespace ASAM.XIL.Implementation.VeriStand.Framework.Measuring.DataManager
{
    /// <summary>
    /// in memory data logger
    /// </summary>
    internal class MemoryDataLogger : IDataLogger
    {
        /// <summary>
        /// Creates and initializes MemoryDataLogger along with the recorder result.
        /// </summary>
        /// <param name="recorderResult">captured result</param>
        public MemoryDataLogger(ELNELIORecorderResult recorderResult)
        {
            // The captured data accumulates in this same object, which is returned as the result.
            RecorderResult = recorderResult;
        }

        /// <inheritdoc/>
        public ELNELIORecorderResult RecorderResult { get; }

        /// <inheritdoc/>
        public void StopLogging()
        {
        }

        /// <inheritdoc/>
        public void AddData(ELNELIORecorderResult recorderResult)
        {
            // Each call merges the new chunk into the held result, so memory grows for the whole
            // measurement.
            RecorderResult.AddData(recorderResult);
        }

        /// <inheritdoc/>
        public void Dispose()
        {
        }
    }
}
