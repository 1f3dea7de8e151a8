// Stand-in for the ASAM XIL support library's mapping file enums (XML-serialisable, see Mapping.xsd).

namespace ASAM.XIL.Implementation.XILSupportLibrary.FullMappingAccess
{
    using System.Xml.Serialization;

    /// <summary>
    /// Type of a framework label. The order is fixed: 0-14 simple (scalar, vector, matrix),
    /// 15-22 curves, 23-38 maps; ConfigurationUtilities tells curves and maps by these ranges.
    /// </summary>
    [XmlType(Namespace = MappingNamespace.Uri)]
    public enum FrameworkVarType
    {
        [XmlEnum("BOOLEAN")] bOOLEAN = 0,
        [XmlEnum("FLOAT32")] fLOAT32,
        [XmlEnum("FLOAT64")] fLOAT64,
        [XmlEnum("INTEGER")] iNTEGER,
        [XmlEnum("STRING")] sTRING,
        [XmlEnum("BOOLEANVECTOR")] bOOLEANVECTOR,
        [XmlEnum("FLOAT32VECTOR")] fLOAT32VECTOR,
        [XmlEnum("FLOAT64VECTOR")] fLOAT64VECTOR,
        [XmlEnum("INTEGERVECTOR")] iNTEGERVECTOR,
        [XmlEnum("STRINGVECTOR")] sTRINGVECTOR,
        [XmlEnum("BOOLEANMATRIX")] bOOLEANMATRIX,
        [XmlEnum("FLOAT32MATRIX")] fLOAT32MATRIX,
        [XmlEnum("FLOAT64MATRIX")] fLOAT64MATRIX,
        [XmlEnum("INTEGERMATRIX")] iNTEGERMATRIX,
        [XmlEnum("STRINGMATRIX")] sTRINGMATRIX,
        [XmlEnum("FLOATINTCURVE")] fLOATINTCURVE = 15,
        [XmlEnum("FLOATFLOATCURVE")] fLOATFLOATCURVE,
        [XmlEnum("FLOATBOOLCURVE")] fLOATBOOLCURVE,
        [XmlEnum("FLOATSTRINGCURVE")] fLOATSTRINGCURVE,
        [XmlEnum("STRINGINTCURVE")] sTRINGINTCURVE,
        [XmlEnum("STRINGFLOATCURVE")] sTRINGFLOATCURVE,
        [XmlEnum("STRINGBOOLCURVE")] sTRINGBOOLCURVE,
        [XmlEnum("STRINGSTRINGCURVE")] sTRINGSTRINGCURVE,
        [XmlEnum("FLOATFLOATINTMAP")] fLOATFLOATINTMAP = 23,
        [XmlEnum("FLOATFLOATFLOATMAP")] fLOATFLOATFLOATMAP,
        [XmlEnum("FLOATFLOATBOOLMAP")] fLOATFLOATBOOLMAP,
        [XmlEnum("FLOATFLOATSTRINGMAP")] fLOATFLOATSTRINGMAP,
        [XmlEnum("FLOATSTRINGINTMAP")] fLOATSTRINGINTMAP,
        [XmlEnum("FLOATSTRINGFLOATMAP")] fLOATSTRINGFLOATMAP,
        [XmlEnum("FLOATSTRINGBOOLMAP")] fLOATSTRINGBOOLMAP,
        [XmlEnum("FLOATSTRINGSTRINGMAP")] fLOATSTRINGSTRINGMAP,
        [XmlEnum("STRINGFLOATINTMAP")] sTRINGFLOATINTMAP,
        [XmlEnum("STRINGFLOATFLOATMAP")] sTRINGFLOATFLOATMAP,
        [XmlEnum("STRINGFLOATBOOLMAP")] sTRINGFLOATBOOLMAP,
        [XmlEnum("STRINGFLOATSTRINGMAP")] sTRINGFLOATSTRINGMAP,
        [XmlEnum("STRINGSTRINGINTMAP")] sTRINGSTRINGINTMAP,
        [XmlEnum("STRINGSTRINGFLOATMAP")] sTRINGSTRINGFLOATMAP,
        [XmlEnum("STRINGSTRINGBOOLMAP")] sTRINGSTRINGBOOLMAP,
        [XmlEnum("STRINGSTRINGSTRINGMAP")] sTRINGSTRINGSTRINGMAP = 38,
    }

    /// <summary>
    /// Value type of a simple testbench label.
    /// </summary>
    [XmlType(Namespace = MappingNamespace.Uri)]
    public enum TestbenchValueType
    {
        BooleanType,
        FloatType,
        Float64Type,
        IntegerType,
        StringType,
        BooleanVectorType,
        FloatVectorType,
        Float64VectorType,
        IntegerVectorType,
        StringVectorType,
        BooleanMatrixType,
        FloatMatrixType,
        Float64MatrixType,
        IntegerMatrixType,
        StringMatrixType,
    }

    /// <summary>
    /// Axis of a testbench curve an element is taken from; FCN is the function values.
    /// </summary>
    [XmlType(Namespace = MappingNamespace.Uri)]
    public enum CurveAxisType
    {
        X,
        FCN,
    }

    /// <summary>
    /// Axis of a testbench map an element is taken from; FCNFAMILY is the function values.
    /// </summary>
    [XmlType(Namespace = MappingNamespace.Uri)]
    public enum MapAxisType
    {
        X,
        Y,
        FCNFAMILY,
    }

    internal static class MappingNamespace
    {
        internal const string Uri = "http://www.asam.net/XIL/Mapping/2.0";
    }
}
