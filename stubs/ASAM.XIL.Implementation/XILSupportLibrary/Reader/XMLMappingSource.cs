// Stand-in for the ASAM XIL support library: turns a mapping read from XML into its lookup object.

namespace ASAM.XIL.Implementation.XILSupportLibrary.Reader
{
    using ASAM.XIL.Implementation.XILSupportLibrary.FullMappingAccess;
    using ASAM.XIL.Implementation.XILSupportLibrary.MappingObjectProvider;

    public static class XMLMappingSource
    {
        /// <summary>
        /// Builds the label, unit and mapping lookups over the (merged, validated) mapping.
        /// </summary>
        public static SmartAccess GetSmartAccessFromMappingSource(Mapping mapping)
        {
            return new SmartAccess(mapping);
        }
    }
}
