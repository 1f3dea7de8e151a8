// Stand-in for the ASAM XIL support library's mapping file classes (XML-serialisable, see Mapping.xsd).

namespace ASAM.XIL.Implementation.XILSupportLibrary.FullMappingAccess
{
    using System.ComponentModel;
    using System.Xml.Serialization;

    /// <summary>
    /// A mapping file: framework labels, testbench labels per port, the mapping between them,
    /// units and conversion tables.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = MappingNamespace.Uri)]
    [XmlRoot(Namespace = MappingNamespace.Uri, IsNullable = false)]
    public class Mapping
    {
        [XmlElement("FrameworkLabelList")]
        public MappingFrameworkLabelList[] FrameworkLabelList { get; set; }

        [XmlElement("TestbenchLabelList")]
        public MappingTestbenchLabelList[] TestbenchLabelList { get; set; }

        [XmlElement("MappingTable")]
        public MappingMappingTable[] MappingTable { get; set; }

        [XmlElement("UnitList")]
        public MappingUnitList[] UnitList { get; set; }

        [XmlElement("ConversionTableList")]
        public MappingConversionTableList[] ConversionTableList { get; set; }

        [XmlElement("ComputationTableList")]
        public MappingComputationTableList[] ComputationTableList { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MappingNamespace.Uri)]
    public class MappingFrameworkLabelList
    {
        [XmlElement("FrameworkLabel")]
        public MappingFrameworkLabelListFrameworkLabel[] FrameworkLabel { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MappingNamespace.Uri)]
    public class MappingFrameworkLabelListFrameworkLabel
    {
        public FrameworkMetadata Metadata { get; set; }

        [XmlAttribute]
        public string Id { get; set; }

        [XmlAttribute]
        public FrameworkVarType Type { get; set; }

        [XmlAttribute]
        public string UnitId { get; set; }

        [XmlAttribute]
        public string XAxisUnitId { get; set; }

        [XmlAttribute]
        public string YAxisUnitId { get; set; }
    }

    /// <summary>
    /// Access rights of a label (or one of its axes); both default to true.
    /// </summary>
    [XmlType(Namespace = MappingNamespace.Uri)]
    public abstract class AccessMetadata
    {
        [XmlAttribute, DefaultValue(true)]
        public bool IsReadable { get; set; } = true;

        [XmlAttribute, DefaultValue(true)]
        public bool IsWritable { get; set; } = true;
    }

    [XmlType(Namespace = MappingNamespace.Uri)]
    public class FrameworkMetadata : AccessMetadata
    {
    }

    [XmlType(AnonymousType = true, Namespace = MappingNamespace.Uri)]
    public class MappingTestbenchLabelList
    {
        [XmlElement("TestbenchLabel")]
        public MappingTestbenchLabelListTestbenchLabel[] TestbenchLabel { get; set; }

        [XmlAttribute]
        public string PortId { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MappingNamespace.Uri)]
    public class MappingTestbenchLabelListTestbenchLabel
    {
        /// <summary>
        /// One of the simple, curve or map label shapes.
        /// </summary>
        [XmlElement("TestbenchSimpleType", typeof(MappingTestbenchLabelListTestbenchLabelTestbenchSimpleType))]
        [XmlElement("TestbenchCurveType", typeof(MappingTestbenchLabelListTestbenchLabelTestbenchCurveType))]
        [XmlElement("TestbenchMapType", typeof(MappingTestbenchLabelListTestbenchLabelTestbenchMapType))]
        public object Item { get; set; }

        [XmlAttribute]
        public string Id { get; set; }

        [XmlAttribute]
        public string UnitId { get; set; }

        [XmlAttribute]
        public string XAxisUnitId { get; set; }

        [XmlAttribute]
        public string YAxisUnitId { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MappingNamespace.Uri)]
    public class MappingTestbenchLabelListTestbenchLabelTestbenchSimpleType
    {
        public TestbenchMetadata Metadata { get; set; }

        [XmlAttribute]
        public TestbenchValueType Type { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MappingNamespace.Uri)]
    public class MappingTestbenchLabelListTestbenchLabelTestbenchCurveType
    {
        public TestbenchMetadata FcnAxisMetadata { get; set; }

        public TestbenchMetadata XAxisMetadata { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MappingNamespace.Uri)]
    public class MappingTestbenchLabelListTestbenchLabelTestbenchMapType
    {
        public TestbenchMetadata FcnAxisMetadata { get; set; }

        public TestbenchMetadata XAxisMetadata { get; set; }

        public TestbenchMetadata YAxisMetadata { get; set; }
    }

    [XmlType(Namespace = MappingNamespace.Uri)]
    public class TestbenchMetadata : AccessMetadata
    {
    }

    [XmlType(AnonymousType = true, Namespace = MappingNamespace.Uri)]
    public class MappingMappingTable
    {
        [XmlArrayItem("LabelMapping", IsNullable = false)]
        public MappingMappingTableLabelMapping[] LabelMappingList { get; set; }

        [XmlArrayItem("RasterMapping", IsNullable = false)]
        public MappingMappingTableRasterMapping[] RasterMappingList { get; set; }

        [XmlArrayItem("StringMappingGroup", IsNullable = false)]
        public MappingMappingTableStringMappingGroup[] StringMappingList { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MappingNamespace.Uri)]
    public class MappingMappingTableLabelMapping
    {
        public MappingMappingTableLabelMappingFrameworkLabelReference FrameworkLabelReference { get; set; }

        public MappingMappingTableLabelMappingTestbenchLabelReference TestbenchLabelReference { get; set; }

        public MappingMappingTableLabelMappingConversionReference ConversionReference { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MappingNamespace.Uri)]
    public class MappingMappingTableLabelMappingFrameworkLabelReference
    {
        [XmlAttribute]
        public string LabelId { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MappingNamespace.Uri)]
    public class MappingMappingTableLabelMappingTestbenchLabelReference
    {
        /// <summary>
        /// How the value is taken from the testbench label: an ElementExtractionInfo for simple
        /// labels, FromCurve or FromMap for curves and maps.
        /// </summary>
        [XmlElement("ElementExtraction", typeof(ElementExtractionInfo))]
        [XmlElement("FromCurve", typeof(MappingMappingTableLabelMappingTestbenchLabelReferenceFromCurve))]
        [XmlElement("FromMap", typeof(MappingMappingTableLabelMappingTestbenchLabelReferenceFromMap))]
        public ElementExtractionInfo Item { get; set; }

        [XmlAttribute]
        public string PortId { get; set; }

        [XmlAttribute]
        public string LabelId { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MappingNamespace.Uri)]
    public class MappingMappingTableLabelMappingConversionReference
    {
        [XmlAttribute]
        public string ConversionId { get; set; }
    }

    /// <summary>
    /// Takes the whole label (OneToOne), one element of a vector (ElemOfArray) or one element of a
    /// matrix (ElemOfMatrix).
    /// </summary>
    [XmlType(Namespace = MappingNamespace.Uri)]
    public class ElementExtractionInfo
    {
        [XmlElement("OneToOne", typeof(ElementExtractionInfoOneToOne))]
        [XmlElement("ElemOfArray", typeof(ElementExtractionInfoElemOfArray))]
        [XmlElement("ElemOfMatrix", typeof(ElementExtractionInfoElemOfMatrix))]
        public object Item { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MappingNamespace.Uri)]
    public class ElementExtractionInfoOneToOne
    {
    }

    [XmlType(AnonymousType = true, Namespace = MappingNamespace.Uri)]
    public class ElementExtractionInfoElemOfArray
    {
        [XmlAttribute]
        public uint Index { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MappingNamespace.Uri)]
    public class ElementExtractionInfoElemOfMatrix
    {
        [XmlAttribute]
        public uint Row { get; set; }

        [XmlAttribute]
        public uint Column { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MappingNamespace.Uri)]
    public class MappingMappingTableLabelMappingTestbenchLabelReferenceFromCurve : ElementExtractionInfo
    {
        [XmlAttribute]
        public CurveAxisType Axis { get; set; }

        [XmlIgnore]
        public bool AxisSpecified { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MappingNamespace.Uri)]
    public class MappingMappingTableLabelMappingTestbenchLabelReferenceFromMap : ElementExtractionInfo
    {
        [XmlAttribute]
        public MapAxisType Axis { get; set; }

        [XmlIgnore]
        public bool AxisSpecified { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MappingNamespace.Uri)]
    public class MappingMappingTableRasterMapping
    {
        [XmlAttribute]
        public string PortId { get; set; }

        [XmlAttribute]
        public string FrameworkRasterName { get; set; }

        [XmlAttribute]
        public string TestbenchRasterName { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MappingNamespace.Uri)]
    public class MappingMappingTableStringMappingGroup
    {
        [XmlElement("StringMapping")]
        public StringMappingType[] StringMapping { get; set; }
    }

    /// <summary>
    /// One framework string and the testbench string it stands for.
    /// </summary>
    [XmlType(Namespace = MappingNamespace.Uri)]
    public class StringMappingType
    {
        [XmlAttribute]
        public string FrameworkString { get; set; }

        [XmlAttribute]
        public string TestbenchString { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MappingNamespace.Uri)]
    public class MappingUnitList
    {
        [XmlElement("PhysicalDimension")]
        public MappingUnitListPhysicalDimension[] PhysicalDimension { get; set; }

        [XmlElement("Unit")]
        public MappingUnitListUnit[] Unit { get; set; }
    }

    /// <summary>
    /// SI base exponents of a physical dimension; an exponent left out is 0.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = MappingNamespace.Uri)]
    public class MappingUnitListPhysicalDimension
    {
        [XmlAttribute]
        public string Id { get; set; }

        [XmlAttribute]
        public int LengthExp { get; set; }

        [XmlIgnore]
        public bool LengthExpSpecified { get; set; }

        [XmlAttribute]
        public int MassExp { get; set; }

        [XmlIgnore]
        public bool MassExpSpecified { get; set; }

        [XmlAttribute]
        public int TimeExp { get; set; }

        [XmlIgnore]
        public bool TimeExpSpecified { get; set; }

        [XmlAttribute]
        public int CurrentExp { get; set; }

        [XmlIgnore]
        public bool CurrentExpSpecified { get; set; }

        [XmlAttribute]
        public int TemperatureExp { get; set; }

        [XmlIgnore]
        public bool TemperatureExpSpecified { get; set; }

        [XmlAttribute]
        public int MolarAmountExp { get; set; }

        [XmlIgnore]
        public bool MolarAmountExpSpecified { get; set; }

        [XmlAttribute]
        public int LuminousIntensityExp { get; set; }

        [XmlIgnore]
        public bool LuminousIntensityExpSpecified { get; set; }

        [XmlAttribute]
        public int AngleExp { get; set; }

        [XmlIgnore]
        public bool AngleExpSpecified { get; set; }
    }

    /// <summary>
    /// A unit: value in SI = value in this unit * Factor + Offset (a kilo unit has Factor 1000).
    /// Factor is 1 and Offset 0 when the file leaves them out.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = MappingNamespace.Uri)]
    public class MappingUnitListUnit
    {
        public MappingUnitListUnit()
        {
            Factor = 1.0d;
        }

        [XmlAttribute]
        public string Id { get; set; }

        [XmlAttribute]
        public string DisplayName { get; set; }

        [XmlAttribute]
        public string PhysicalDimensionId { get; set; }

        [XmlAttribute]
        public double Factor { get; set; }

        [XmlIgnore]
        public bool FactorSpecified { get; set; }

        [XmlAttribute]
        public double Offset { get; set; }

        [XmlIgnore]
        public bool OffsetSpecified { get; set; }

        [XmlAttribute]
        public bool IsAbsolute { get; set; }

        [XmlAttribute]
        public string Description { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MappingNamespace.Uri)]
    public class MappingConversionTableList
    {
        [XmlElement("ConversionTable")]
        public MappingConversionTableListConversionTable[] ConversionTable { get; set; }
    }

    /// <summary>
    /// Text table between framework and testbench strings, named by a label mapping's
    /// ConversionReference.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = MappingNamespace.Uri)]
    public class MappingConversionTableListConversionTable
    {
        [XmlElement("StringMapping")]
        public StringMappingType[] StringMapping { get; set; }

        [XmlAttribute]
        public string Id { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MappingNamespace.Uri)]
    public class MappingComputationTableList
    {
        [XmlElement("ComputationTable")]
        public MappingComputationTableListComputationTable[] ComputationTable { get; set; }
    }

    /// <summary>
    /// States that Factor1/Quotient times Factor2/Divisor gives Product/Dividend, by physical
    /// dimension.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = MappingNamespace.Uri)]
    public class MappingComputationTableListComputationTable
    {
        [XmlAttribute]
        public string Factor1QuotientPhysicalDimensionId { get; set; }

        [XmlAttribute]
        public string Factor2DivisorPhysicalDimensionId { get; set; }

        [XmlAttribute]
        public string ProductDividendPhysicalDimensionId { get; set; }
    }
}
