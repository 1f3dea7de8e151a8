namespace ASAM.XIL.Implementation.VeriStand.Framework.Measuring.DataManager
{
    /// <summary>
    /// Hands recorder results on to its registered consumers.
    /// </summary>
    internal interface IRecorderResultProducer
    {
        /// <summary>
        /// Registers a consumer.
        /// </summary>
        void RegisterConsumer(IRecorderResultConsumer recorderResultConsumer);

        /// <summary>
        /// Unregisters a consumer.
        /// </summary>
        void UnregisterConsumer(IRecorderResultConsumer recorderResultConsumer);
    }
}
