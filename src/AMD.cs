using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;
using NationalInstruments.VeriStand.ASAM.XIL.Implementation.Framework;

[GeneratedCode("xsd", "4.6.1055.0")]
[DebuggerStepThrough()]
[DesignerCategory("code")]
[XmlType(Namespace="http://www.asam.net/mdf/v4")]
[Serializable()]
public class variable_type
{
    private System.Xml.XmlAttribute[] anyAttrField;

    private string cnField;

    private string csField;

    private string cpField;

    private string gnField;

    private string gsField;

    private string gpField;

    private ulong idxField;

    private bool idxFieldSpecified;

    private bool rawField;

    private string valueField;

    public variable_type()
    {
        this.rawField = false;
    }

    [XmlAnyAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr
    {
        get
        {
            return this.anyAttrField;
        }
        set
        {
            this.anyAttrField = value;
        }
    }

    [XmlAttribute()]
    public string cn
    {
        get
        {
            return this.cnField;
        }
        set
        {
            this.cnField = value;
        }
    }

    [XmlAttribute()]
    public string cs
    {
        get
        {
            return this.csField;
        }
        set
        {
            this.csField = value;
        }
    }

    [XmlAttribute()]
    public string cp
    {
        get
        {
            return this.cpField;
        }
        set
        {
            this.cpField = value;
        }
    }

    [XmlAttribute()]
    public string gn
    {
        get
        {
            return this.gnField;
        }
        set
        {
            this.gnField = value;
        }
    }

    [XmlAttribute()]
    public string gs
    {
        get
        {
            return this.gsField;
        }
        set
        {
            this.gsField = value;
        }
    }

    [XmlAttribute()]
    public string gp
    {
        get
        {
            return this.gpField;
        }
        set
        {
            this.gpField = value;
        }
    }

    [XmlAttribute()]
    public ulong idx
    {
        get
        {
            return this.idxField;
        }
        set
        {
            this.idxField = value;
        }
    }

    [XmlIgnore()]
    public bool idxSpecified
    {
        get
        {
            return this.idxFieldSpecified;
        }
        set
        {
            this.idxFieldSpecified = value;
        }
    }

    [XmlAttribute()]
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool raw
    {
        get
        {
            return this.rawField;
        }
        set
        {
            this.rawField = value;
        }
    }

    [XmlText()]
    public string Value
    {
        get
        {
            return this.valueField;
        }
        set
        {
            this.valueField = value;
        }
    }
}

[GeneratedCode("xsd", "4.6.1055.0")]
[DebuggerStepThrough()]
[DesignerCategory("code")]
[XmlType(TypeName="common_properties_type", Namespace="http://www.asam.net/mdf/v4")]
[XmlRoot("common_properties", Namespace="http://www.asam.net/mdf/v4", IsNullable=false)]
[Serializable()]
public class common_properties_type1
{
    private object[] itemsField;

    public common_properties_type1()
    {
    }

    [XmlElement("e", typeof(common_properties_typeE))]
    [XmlElement("elist", typeof(common_properties_typeElist))]
    [XmlElement("list", typeof(common_properties_typeList))]
    [XmlElement("tree", typeof(common_properties_typeTree))]
    public object[] Items
    {
        get
        {
            return this.itemsField;
        }
        set
        {
            this.itemsField = value;
        }
    }
}

[GeneratedCode("xsd", "4.6.1055.0")]
[DebuggerStepThrough()]
[DesignerCategory("code")]
[XmlType(Namespace="http://www.asam.net/mdf/v4")]
[Serializable()]
public class common_properties_type
{
    private object[] itemsField;

    public common_properties_type()
    {
    }

    [XmlElement("e", typeof(common_properties_typeE))]
    [XmlElement("elist", typeof(common_properties_typeElist))]
    [XmlElement("list", typeof(common_properties_typeList))]
    [XmlElement("tree", typeof(common_properties_typeTree))]
    public object[] Items
    {
        get
        {
            return this.itemsField;
        }
        set
        {
            this.itemsField = value;
        }
    }
}

[GeneratedCode("xsd", "4.6.1055.0")]
[DebuggerStepThrough()]
[DesignerCategory("code")]
[XmlType(Namespace="http://www.asam.net/mdf/v4")]
[XmlInclude(typeof(names_with_default_type))]
[XmlRoot("names", Namespace="http://www.asam.net/mdf/v4", IsNullable=false)]
[Serializable()]
public class names_type
{
    private name_type[] nameField;

    private description_type[] displayField;

    private description_type[] vendorField;

    private description_type[] descriptionField;

    private System.Xml.XmlAttribute[] anyAttrField;

    public names_type()
    {
    }

    [XmlElement("name")]
    public name_type[] name
    {
        get
        {
            return this.nameField;
        }
        set
        {
            this.nameField = value;
        }
    }

    [XmlElement("display")]
    public description_type[] display
    {
        get
        {
            return this.displayField;
        }
        set
        {
            this.displayField = value;
        }
    }

    [XmlElement("vendor")]
    public description_type[] vendor
    {
        get
        {
            return this.vendorField;
        }
        set
        {
            this.vendorField = value;
        }
    }

    [XmlElement("description")]
    public description_type[] description
    {
        get
        {
            return this.descriptionField;
        }
        set
        {
            this.descriptionField = value;
        }
    }

    [XmlAnyAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr
    {
        get
        {
            return this.anyAttrField;
        }
        set
        {
            this.anyAttrField = value;
        }
    }
}

[GeneratedCode("xsd", "4.6.1055.0")]
[DebuggerStepThrough()]
[DesignerCategory("code")]
[XmlType(Namespace="http://www.asam.net/mdf/v4")]
[XmlRoot("formula", Namespace="http://www.asam.net/mdf/v4", IsNullable=false)]
[Serializable()]
public class formula_type
{
    private formula_typeSyntax syntaxField;

    private custom_syntax_type[] custom_syntaxField;

    private formula_typeVariables variablesField;

    private System.Xml.XmlAttribute[] anyAttrField;

    public formula_type()
    {
    }

    public formula_typeSyntax syntax
    {
        get
        {
            return this.syntaxField;
        }
        set
        {
            this.syntaxField = value;
        }
    }

    [XmlElement("custom_syntax")]
    public custom_syntax_type[] custom_syntax
    {
        get
        {
            return this.custom_syntaxField;
        }
        set
        {
            this.custom_syntaxField = value;
        }
    }

    public formula_typeVariables variables
    {
        get
        {
            return this.variablesField;
        }
        set
        {
            this.variablesField = value;
        }
    }

    [XmlAnyAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr
    {
        get
        {
            return this.anyAttrField;
        }
        set
        {
            this.anyAttrField = value;
        }
    }
}

[GeneratedCode("xsd", "4.6.1055.0")]
[DebuggerStepThrough()]
[DesignerCategory("code")]
[XmlType(AnonymousType=true, Namespace="http://www.asam.net/mdf/v4")]
[XmlRoot(Namespace="http://www.asam.net/mdf/v4", IsNullable=false)]
[Serializable()]
public class HDcomment
{
    private TX txField;

    private base_name time_sourceField;

    private HDcommentConstants constantsField;

    private UNITSPEC uNITSPECField;

    private object[] common_propertiesField;

    private extensions_typeExtension[] extensionsField;

    private System.Xml.XmlAttribute[] anyAttrField;

    public HDcomment()
    {
    }

    public TX TX
    {
        get
        {
            return this.txField;
        }
        set
        {
            this.txField = value;
        }
    }

    public base_name time_source
    {
        get
        {
            return this.time_sourceField;
        }
        set
        {
            this.time_sourceField = value;
        }
    }

    public HDcommentConstants constants
    {
        get
        {
            return this.constantsField;
        }
        set
        {
            this.constantsField = value;
        }
    }

    [XmlElement("UNIT-SPEC", Namespace="http://www.asam.net/xml")]
    public UNITSPEC UNITSPEC
    {
        get
        {
            return this.uNITSPECField;
        }
        set
        {
            this.uNITSPECField = value;
        }
    }

    [XmlArrayItem("e", typeof(common_properties_typeE), IsNullable=false)]
    [XmlArrayItem("elist", typeof(common_properties_typeElist), IsNullable=false)]
    [XmlArrayItem("list", typeof(common_properties_typeList), IsNullable=false)]
    [XmlArrayItem("tree", typeof(common_properties_typeTree), IsNullable=false)]
    public object[] common_properties
    {
        get
        {
            return this.common_propertiesField;
        }
        set
        {
            this.common_propertiesField = value;
        }
    }

    [XmlArrayItem("extension", IsNullable=false)]
    public extensions_typeExtension[] extensions
    {
        get
        {
            return this.extensionsField;
        }
        set
        {
            this.extensionsField = value;
        }
    }

    [XmlAnyAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr
    {
        get
        {
            return this.anyAttrField;
        }
        set
        {
            this.anyAttrField = value;
        }
    }
}

[GeneratedCode("xsd", "4.6.1055.0")]
[DebuggerStepThrough()]
[DesignerCategory("code")]
[XmlType(AnonymousType=true, Namespace="http://www.asam.net/xml")]
[XmlRoot("UNIT-SPEC", Namespace="http://www.asam.net/xml", IsNullable=false)]
[Serializable()]
public class UNITSPEC
{
    private ADMINDATA aDMINDATAField;

    private UNITSPECPHYSICALDIMENSION[] pHYSICALDIMENSIONSField;

    private UNITSPECUNITGROUP[] uNITGROUPSField;

    private UNITSPECUNIT[] uNITSField;

    public UNITSPEC()
    {
    }

    [XmlElement("ADMIN-DATA")]
    public ADMINDATA ADMINDATA
    {
        get
        {
            return this.aDMINDATAField;
        }
        set
        {
            this.aDMINDATAField = value;
        }
    }

    [XmlArray("PHYSICAL-DIMENSIONS")]
    [XmlArrayItem("PHYSICAL-DIMENSION", IsNullable=false)]
    public UNITSPECPHYSICALDIMENSION[] PHYSICALDIMENSIONS
    {
        get
        {
            return this.pHYSICALDIMENSIONSField;
        }
        set
        {
            this.pHYSICALDIMENSIONSField = value;
        }
    }

    [XmlArrayItem("UNITGROUP", IsNullable=false)]
    public UNITSPECUNITGROUP[] UNITGROUPS
    {
        get
        {
            return this.uNITGROUPSField;
        }
        set
        {
            this.uNITGROUPSField = value;
        }
    }

    [XmlArrayItem("UNIT", IsNullable=false)]
    public UNITSPECUNIT[] UNITS
    {
        get
        {
            return this.uNITSField;
        }
        set
        {
            this.uNITSField = value;
        }
    }
}
