/*
 * Holds only the file name that a player reader is given.
 */
using ASAM.XIL.Interfaces.Framework.Stimulation;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation
{
    internal class ELNELIOPlayerReader : IPlayerReader
    {
        public string FileName { get; set; }
    }
}
