namespace ASAM.XIL.Implementation.VeriStand.Framework.Stimulation.Signal
{
    using ASAM.XIL.Interfaces.Framework.Stimulation.Signal;
    using ASAM.XIL.Interfaces.Framework.Variables.Quantities.ComplexQuantityData;

    /// <summary>
    /// A signal description that is told when it joins or leaves a set and can be sampled.
    /// </summary>
    internal interface INIFWSignalDescription
    {
        ICurveData CreateCurveData(double sampleRate);

        void AtAdd(IFWSignalDescriptionSet signalDescriptionSet);

        void AtRemove(IFWSignalDescriptionSet signalDescriptionSet);
    }
}
