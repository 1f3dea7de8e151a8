/*
 * Loads a signal description set by creating an empty set and having it fill itself from this
 * reader.
 */
using ASAM.XIL.Implementation.VeriStand.TestBench;
using ASAM.XIL.Interfaces.Framework.Common.DocumentHandling;
using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal
{
    /// <inheritdoc cref="IFWSignalDescriptionSetReader" />
    internal class NIVSFWSignalDescriptionSetReader : IFWSignalDescriptionSetReader
    {
        public void Load(out IFWSignalDescriptionSet signalDescriptionSet)
        {
            NIVSFWSignalDescriptionSet loadedSet = new NIVSFWSignalDescriptionSet();
            // The reader passes itself, and the out parameter is assigned only after Load returns.
            loadedSet.Load(this);
            signalDescriptionSet = loadedSet;
        }
    }
}
