/*
 * Saves a framework signal description set as an STZ file. It converts the set the same way the
 * STI writer does, places the result in a signal generator, and has StzFileIO write that generator
 * to FileName.
 */
using ASAM.XIL.Implementation.VeriStand.Framework.Error;
using ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal.Utils;
using ASAM.XIL.Implementation.VeriStand.TestBench;
using ASAM.XIL.Implementation.VeriStand.TestBench.Common.Signal.STI;
using ASAM.XIL.Implementation.VeriStand.TestBench.Common.SignalGenerator;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;
using ASAM.XIL.Interfaces.Testbench.Common.Signal;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal
{
    internal class NIVSFWSignalDescriptionSetSTZWriter : IFWSignalDescriptionSetSTZWriter
    {
        #region Public Methods
        /// <inheritdoc cref="IFWSignalDescriptionSetWriter.Save(IFWSignalDescriptionSet)" />
        public void Save(IFWSignalDescriptionSet signalSet)
        {
            // A null set is rejected with the stimulus argument-null error before conversion.
            if (null == signalSet)
            {
                throw AsamExceptionFactory.Create_eSTIMULUS_ARGUMENT_NULL("signalSet");
            }

            FwToTbSignalTransformer transformer = new FwToTbSignalTransformer(FwToTbSignalTransformer.TransformationType.eForSaveToFile, null);
            ISignalDescriptionSet tbSignalDescriptionSet = transformer.FwToTbSignalDescriptionSet(signalSet);
            // The cast selects the generator constructor that takes a GatewayBindingManager. The
            // using block disposes the generator even if Save throws.
            using (ELNELIOSignalGenerator gen = new ELNELIOSignalGenerator((GatewayBindingManager)null))
            {
                // The converted set must be assigned before Save, because the generator, not the
                // set, is what gets written.
                gen.SignalDescriptionSet = tbSignalDescriptionSet;
                StzFileIO.Save(FileName, gen);
            }
        }
        #endregion

        #region Public Properties
        /// <inheritdoc cref="IFWSignalDescriptionSetSTZWriter.FileName" />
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
