namespace ASAM.XIL.Implementation.VeriStand.Framework.Measuring.DataManager
{
    using ASAM.XIL.Interfaces.Testbench.Common.CaptureResult;

    /// <summary>
    /// Receives the capture results a producer fetches.
    /// </summary>
    internal interface ICaptureResultConsumer
    {
        /// <summary>
        /// Adds the data of the given capture result.
        /// </summary>
        void AddData(ICaptureResult captureResult);
    }
}
