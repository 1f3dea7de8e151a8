namespace ASAM.XIL.Implementation.VeriStand.Framework.Measuring.DataManager
{
    /// <summary>
    /// Receives the recorder results a producer hands on.
    /// </summary>
    internal interface IRecorderResultConsumer
    {
        /// <summary>
        /// Adds the data of the given recorder result.
        /// </summary>
        void AddData(ELNELIORecorderResult recorderResult);
    }
}
