namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation
{
    using ASAM.XIL.Interfaces.Framework;

    /// <summary>
    /// The stimulation members beyond the standard interface.
    /// </summary>
    internal interface INIVSStimulation
    {
        IFramework ActiveFramework { get; }
    }
}
