namespace ASAM.XIL.Implementation.VeriStand.Framework.Measuring.DataManager
{
    /// <summary>
    /// Hands capture results on to its registered consumers.
    /// </summary>
    internal interface ICaptureResultProducer
    {
        /// <summary>
        /// Registers a consumer.
        /// </summary>
        void RegisterConsumer(ICaptureResultConsumer captureResultConsumer);

        /// <summary>
        /// Unregisters a consumer.
        /// </summary>
        void UnregisterConsumer(ICaptureResultConsumer captureResultConsumer);
    }
}
