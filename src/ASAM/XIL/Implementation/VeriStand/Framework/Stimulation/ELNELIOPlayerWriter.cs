/*
 * Stores the target file name and an overwrite flag as plain settable properties.
 */
using ASAM.XIL.Interfaces.Framework.Stimulation;

namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation
{
    internal class ELNELIOPlayerWriter : IPlayerWriter
    {
        public string FileName { get; set; }

        public bool Overwrite { get; set; }
    }
}
