/*
 * Saves a framework signal description set as an STI file. The set is converted to the test-bench
 * form by a transformer in save-to-file mode, and STIFileIO then writes the result to FileName.
 */
using ASAM.XIL.Implementation.VeriStand.Framework.Error;
using ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal.Utils;
using ASAM.XIL.Implementation.VeriStand.TestBench;
using ASAM.XIL.Implementation.VeriStand.TestBench.Common.Signal.STI;
using ASAM.XIL.Implementation.VeriStand.TestBench.Common.SignalGenerator;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;


namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal
{
    /// <inheritdoc cref="IFWSignalDescriptionSetSTIWriter" />
    internal class NIVSFWSignalDescriptionSetSTIWriter : IFWSignalDescriptionSetSTIWriter
    {
        #region Public Methods
        /// <inheritdoc cref="IFWSignalDescriptionSetWriter.Save(IFWSignalDescriptionSet)" />
        public void Save(IFWSignalDescriptionSet signalSet)
        {
            // A null set is rejected with the stimulus argument-null error before any conversion
            // or file access.
            if (null == signalSet)
            {
                throw AsamExceptionFactory.Create_eSTIMULUS_ARGUMENT_NULL("signalSet");
            }

            // A new transformer is created for each call. Its converted set is passed straight to
            // STIFileIO.Save together with the current FileName.
            FwToTbSignalTransformer transformer = new FwToTbSignalTransformer(FwToTbSignalTransformer.TransformationType.eForSaveToFile, null);
            STIFileIO.Save(transformer.FwToTbSignalDescriptionSet(signalSet), FileName);
        }
        #endregion

        #region Public Properties
        /// <inheritdoc cref="IFWSignalDescriptionSetSTIWriter.FileName" />
        public string FileName
        {
            get;
            set;
        }

        /// <inheritdoc cref="IFWSignalDescriptionSetWriter.Overwrite" />
        public bool Overwrite
        {
            get;
            set;
        }

        #endregion
    }
}
