namespace NationalInstruments.VeriStand.ASAM.XIL.Implementation.Framework
{
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("LOWER-LIMIT", Namespace="http://www.asam.net/xml", IsNullable=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(TypeName="INTERVAL-TYPE", Namespace="http://www.asam.net/xml")]
    public class INTERVALTYPE
    {

        private INTERVALTYPEINTERVALTYPE iNTERVALTYPE1Field;

        private double valueField;

        public INTERVALTYPE()
        {
            this.iNTERVALTYPE1Field = INTERVALTYPEINTERVALTYPE.CLOSED;
        }

        [System.Xml.Serialization.XmlAttributeAttribute("INTERVAL-TYPE")]
        [System.ComponentModel.DefaultValueAttribute(INTERVALTYPEINTERVALTYPE.CLOSED)]
        public INTERVALTYPEINTERVALTYPE INTERVALTYPE1
        {
            get
            {
                return this.iNTERVALTYPE1Field;
            }
            set
            {
                this.iNTERVALTYPE1Field = value;
            }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public double Value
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
}
