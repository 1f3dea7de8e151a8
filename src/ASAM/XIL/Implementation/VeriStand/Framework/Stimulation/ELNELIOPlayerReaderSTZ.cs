/*
 * Adds nothing to the base reader except the STZ reader interface.
 */
using ASAM.XIL.Interfaces.Framework.Stimulation;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation
{
    internal class ELNELIOPlayerReaderSTZ : ELNELIOPlayerReader, IPlayerReaderSTZ
    {
    }
}
