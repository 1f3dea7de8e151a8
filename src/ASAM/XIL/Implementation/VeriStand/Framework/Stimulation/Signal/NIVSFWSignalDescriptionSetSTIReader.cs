using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal
{
    /// <summary>
    /// Reads STI signal set from file.
    /// </summary>
    /// <seealso cref="NIVSFWSignalDescriptionSetReader" />
    /// <seealso cref="IFWSignalDescriptionSetSTIReader" />
    internal class NIVSFWSignalDescriptionSetSTIReader : NIVSFWSignalDescriptionSetReader, IFWSignalDescriptionSetSTIReader
    {
        #region Public Properties

        /// <inheritdoc cref="IFWSignalDescriptionSetSTIReader.FileName"/>
        public string FileName
        {
            // Holds the path of the STI file; loading itself is inherited from the base reader.
            get;
            set;
        }
        #endregion
    }
}
