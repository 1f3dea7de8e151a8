namespace NationalInstruments.VeriStand.ASAM.XIL.Implementation.Framework
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    // Helper types of the generated classes beside this file (xsd output style, public fields).

    [GeneratedCode("xsd", "4.6.1055.0")]
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType=true, Namespace="http://www.asam.net/xml")]
    [XmlRoot("DESC", Namespace="http://www.asam.net/xml", IsNullable=false)]
    public class DESC
    {
        [XmlAttribute(Form=XmlSchemaForm.Qualified, Namespace="http://www.w3.org/XML/1998/namespace")]
        public string lang;

        [XmlText()]
        public string Value;
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType=true, Namespace="http://www.asam.net/xml")]
    [XmlRoot("LONG-NAME", Namespace="http://www.asam.net/xml", IsNullable=false)]
    public class LONGNAME
    {
        [XmlAttribute(Form=XmlSchemaForm.Qualified, Namespace="http://www.w3.org/XML/1998/namespace")]
        public string lang;

        [XmlText()]
        public string Value;
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType=true, Namespace="http://www.asam.net/xml")]
    [XmlRoot("UNIT-REF", Namespace="http://www.asam.net/xml", IsNullable=false)]
    public class UNITREF
    {
        [XmlAttribute("ID-REF")]
        public string IDREF;
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType=true, Namespace="http://www.asam.net/xml")]
    public class UNITSPECUNITPHYSICALDIMENSIONREF
    {
        [XmlAttribute("ID-REF")]
        public string IDREF;
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType=true, Namespace="http://www.asam.net/xml")]
    [XmlRoot("COMPANY-DATA-REF", Namespace="http://www.asam.net/xml", IsNullable=false)]
    public class COMPANYDATAREF
    {
        [XmlAttribute("ID-REF")]
        public string IDREF;
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType=true, Namespace="http://www.asam.net/xml")]
    public class REVISIONTYPETEAMMEMBERREF
    {
        [XmlAttribute("ID-REF")]
        public string IDREF;
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType=true, Namespace="http://www.asam.net/xml")]
    public class REVISIONTYPECOMPANYREVISIONINFOS
    {
        [XmlElement("COMPANY-REVISION-INFO")]
        public REVISIONTYPECOMPANYREVISIONINFOSCOMPANYREVISIONINFO[] COMPANYREVISIONINFO;
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType=true, Namespace="http://www.asam.net/xml")]
    public class REVISIONTYPEMODIFICATION
    {
        public string CHANGE;

        public string REASON;
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType=true, Namespace="http://www.asam.net/xml")]
    public class COMPUMETHODCOMPUINTERNALTOPHYSCOMPUDEFAULTVALUE
    {
        public double V;
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType=true, Namespace="http://www.asam.net/xml")]
    public class COMPUMETHODCOMPUINTERNALTOPHYSCOMPUSCALECOMPUCONST
    {
        public double V;
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [Serializable()]
    [XmlType(Namespace="http://www.asam.net/xml", IncludeInSchema=false)]
    public enum ItemsChoiceType
    {
        [XmlEnum("BIT-LENGTH")]
        BITLENGTH,
        [XmlEnum("MAX-LENGTH")]
        MAXLENGTH,
        [XmlEnum("MIN-LENGTH")]
        MINLENGTH,
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [Serializable()]
    [XmlType(AnonymousType=true, Namespace="http://www.asam.net/xml")]
    public enum CODEDTYPEBASEDATATYPE
    {
        A_INT32,
        A_UINT32,
        A_FLOAT32,
        A_FLOAT64,
        A_ASCIISTRING,
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [Serializable()]
    [XmlType(AnonymousType=true, Namespace="http://www.asam.net/xml")]
    public enum CODEDTYPECATEGORY
    {
        [XmlEnum("STANDARD-LENGTH-TYPE")]
        STANDARDLENGTHTYPE,
        [XmlEnum("MIN-MAX-LENGTH-TYPE")]
        MINMAXLENGTHTYPE,
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [Serializable()]
    [XmlType(AnonymousType=true, Namespace="http://www.asam.net/xml")]
    public enum CODEDTYPEENCODING
    {
        [XmlEnum("UTF-8")]
        UTF8,
        [XmlEnum("UCS-2")]
        UCS2,
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [Serializable()]
    [XmlType(AnonymousType=true, Namespace="http://www.asam.net/xml")]
    public enum CODEDTYPETERMINATION
    {
        NONE,
        ZERO,
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [Serializable()]
    [XmlType(AnonymousType=true, Namespace="http://www.asam.net/xml")]
    public enum COMPANIESDATACOMPANYDATAROLE
    {
        MANUFACTURER,
        SUPPLIER,
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [Serializable()]
    [XmlType(AnonymousType=true, Namespace="http://www.asam.net/xml")]
    public enum COMPUMETHODCATEGORY
    {
        IDENTICAL,
        LINEAR,
        [XmlEnum("RAT-FUNC")]
        RATFUNC,
        TEXTTABLE,
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [Serializable()]
    [XmlType(TypeName="INTERVAL-TYPEINTERVAL-TYPE", Namespace="http://www.asam.net/xml")]
    public enum INTERVALTYPEINTERVALTYPE
    {
        OPEN,
        CLOSED,
        INFINITE,
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [Serializable()]
    [XmlType(AnonymousType=true, Namespace="http://www.asam.net/xml")]
    public enum SCALECONSTRTYPESCALECONSTRVALIDITY
    {
        VALID,
        [XmlEnum("NOT-VALID")]
        NOTVALID,
        [XmlEnum("NOT-DEFINED")]
        NOTDEFINED,
    }

    [GeneratedCode("xsd", "4.6.1055.0")]
    [Serializable()]
    [XmlType(AnonymousType=true, Namespace="http://www.asam.net/xml")]
    public enum UNITSPECUNITGROUPCATEGORY
    {
        COUNTRY,
        [XmlEnum("EQUIV-UNITS")]
        EQUIVUNITS,
    }
}
