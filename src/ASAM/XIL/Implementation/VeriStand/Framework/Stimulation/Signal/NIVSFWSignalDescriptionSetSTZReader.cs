/*
 * Reads signal description sets from STZ files. It adds only FileName to the base reader, whose
 * Load creates a set and hands this reader to it.
 */
using ASAM.XIL.Implementation.VeriStand.Framework.Error;
using ASAM.XIL.Implementation.VeriStand.TestBench;
using ASAM.XIL.Implementation.VeriStand.TestBench.Common.Signal.STI;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal
{
    /// <summary>
    /// Reads STZ signal set from file.
    /// </summary>
    /// <seealso cref="NIVSFWSignalDescriptionSetReader" />
    /// <seealso cref="IFWSignalDescriptionSetSTZReader" />
    internal class NIVSFWSignalDescriptionSetSTZReader : NIVSFWSignalDescriptionSetReader, IFWSignalDescriptionSetSTZReader
    {
        #region Public Properties

        /// <inheritdoc cref="IFWSignalDescriptionSetSTZReader.FileName"/>
        public string FileName
        {
            // An auto-property that stays null until assigned; the value set here is what this
            // reader carries into the base Load.
            get;
            set;
        }
        #endregion
    }
}
