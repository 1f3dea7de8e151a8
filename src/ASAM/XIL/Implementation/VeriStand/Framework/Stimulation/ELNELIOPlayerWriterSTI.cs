/*
 * Adds nothing to the base writer except the STI writer interface.
 */
using ASAM.XIL.Interfaces.Framework.Stimulation;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation
{
    internal class ELNELIOPlayerWriterSTI : ELNELIOPlayerWriter, IPlayerWriterSTI
    {
    }
}
