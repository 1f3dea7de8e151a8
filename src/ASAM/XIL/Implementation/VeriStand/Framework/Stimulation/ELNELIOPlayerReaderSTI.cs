/*
 * Adds nothing to the base reader except the STI reader interface.
 */
using ASAM.XIL.Interfaces.Framework.Stimulation;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation
{
    internal class ELNELIOPlayerReaderSTI : ELNELIOPlayerReader, IPlayerReaderSTI
    {
    }
}
