using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

// Helper types of the MDF header comment classes in AMD.cs (xsd output style, public fields).

[GeneratedCode("xsd", "4.6.1055.0")]
[DesignerCategory("code")]
[XmlType(AnonymousType=true, Namespace="http://www.asam.net/mdf/v4")]
[Serializable()]
public class TX
{
    [XmlText()]
    public string Value;
}

[GeneratedCode("xsd", "4.6.1055.0")]
[DesignerCategory("code")]
[XmlType(Namespace="http://www.asam.net/mdf/v4")]
[Serializable()]
public class base_name
{
    [XmlAnyAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr;

    [XmlText()]
    public string Value;
}

[GeneratedCode("xsd", "4.6.1055.0")]
[DesignerCategory("code")]
[XmlType(AnonymousType=true, Namespace="http://www.asam.net/mdf/v4")]
[Serializable()]
public class HDcommentConstants
{
    [XmlElement("const")]
    public HDcommentConstantsConst[] @const;
}

[GeneratedCode("xsd", "4.6.1055.0")]
[DesignerCategory("code")]
[XmlType(AnonymousType=true, Namespace="http://www.asam.net/mdf/v4")]
[Serializable()]
public class HDcommentConstantsConst
{
    [XmlAttribute()]
    public string name;

    [XmlText()]
    public string Value;
}

[GeneratedCode("xsd", "4.6.1055.0")]
[DesignerCategory("code")]
[XmlType(AnonymousType=true, Namespace="http://www.asam.net/mdf/v4")]
[Serializable()]
public class extensions_typeExtension
{
    [XmlAnyElement()]
    public XmlElement[] Any;
}

[GeneratedCode("xsd", "4.6.1055.0")]
[DesignerCategory("code")]
[XmlType(AnonymousType=true, Namespace="http://www.asam.net/mdf/v4")]
[Serializable()]
public class common_properties_typeE
{
    [XmlAttribute()]
    public string name;

    [XmlAttribute()]
    public string type;

    [XmlAttribute()]
    public string unit;

    [XmlText()]
    public string Value;
}

[GeneratedCode("xsd", "4.6.1055.0")]
[DesignerCategory("code")]
[XmlType(AnonymousType=true, Namespace="http://www.asam.net/mdf/v4")]
[Serializable()]
public class common_properties_typeElist
{
    [XmlElement("eli")]
    public string[] eli;

    [XmlAttribute()]
    public string name;
}

[GeneratedCode("xsd", "4.6.1055.0")]
[DesignerCategory("code")]
[XmlType(AnonymousType=true, Namespace="http://www.asam.net/mdf/v4")]
[Serializable()]
public class common_properties_typeList
{
    [XmlElement("tree")]
    public common_properties_typeTree[] tree;

    [XmlAttribute()]
    public string name;
}

[GeneratedCode("xsd", "4.6.1055.0")]
[DesignerCategory("code")]
[XmlType(AnonymousType=true, Namespace="http://www.asam.net/mdf/v4")]
[Serializable()]
public class common_properties_typeTree
{
    [XmlElement("e", typeof(common_properties_typeE))]
    [XmlElement("elist", typeof(common_properties_typeElist))]
    [XmlElement("list", typeof(common_properties_typeList))]
    [XmlElement("tree", typeof(common_properties_typeTree))]
    public object[] Items;

    [XmlAttribute()]
    public string name;
}

[GeneratedCode("xsd", "4.6.1055.0")]
[DesignerCategory("code")]
[XmlType(Namespace="http://www.asam.net/mdf/v4")]
[Serializable()]
public class name_type
{
    [XmlAttribute(Form=XmlSchemaForm.Qualified, Namespace="http://www.w3.org/XML/1998/namespace")]
    public string lang;

    [XmlText()]
    public string Value;
}

[GeneratedCode("xsd", "4.6.1055.0")]
[DesignerCategory("code")]
[XmlType(Namespace="http://www.asam.net/mdf/v4")]
[Serializable()]
public class description_type
{
    [XmlAttribute(Form=XmlSchemaForm.Qualified, Namespace="http://www.w3.org/XML/1998/namespace")]
    public string lang;

    [XmlText()]
    public string Value;
}

[GeneratedCode("xsd", "4.6.1055.0")]
[DesignerCategory("code")]
[XmlType(Namespace="http://www.asam.net/mdf/v4")]
[Serializable()]
public class names_with_default_type : names_type
{
}

[GeneratedCode("xsd", "4.6.1055.0")]
[DesignerCategory("code")]
[XmlType(AnonymousType=true, Namespace="http://www.asam.net/mdf/v4")]
[Serializable()]
public class formula_typeSyntax
{
    [XmlText()]
    public string Value;
}

[GeneratedCode("xsd", "4.6.1055.0")]
[DesignerCategory("code")]
[XmlType(Namespace="http://www.asam.net/mdf/v4")]
[Serializable()]
public class custom_syntax_type
{
    [XmlAttribute()]
    public string source;

    [XmlText()]
    public string Value;
}

[GeneratedCode("xsd", "4.6.1055.0")]
[DesignerCategory("code")]
[XmlType(AnonymousType=true, Namespace="http://www.asam.net/mdf/v4")]
[Serializable()]
public class formula_typeVariables
{
    [XmlElement("var")]
    public variable_type[] var;
}
