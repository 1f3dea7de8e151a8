namespace ASAM.XIL.Implementation.VeriStand.Framework.Configuration
{
    using ASAM.XIL.Implementation.XILSupportLibrary.MappingObjectProvider;
    using ASAM.XIL.Interfaces.Framework.Configuration;
    using ASAM.XIL.Interfaces.Framework.MappingInfoAPI;
    using ASAM.XIL.Interfaces.Framework.Variables.Quantities;

    /// <summary>
    /// A framework configuration together with the objects built from its mapping.
    /// </summary>
    internal interface INIVSFrameworkConfig : IFrameworkConfig
    {
        IFrameworkMapping Mapping { get; }

        IQuantityFactory QuantityFactory { get; }

        SmartAccess SmartAccess { get; }
    }
}
