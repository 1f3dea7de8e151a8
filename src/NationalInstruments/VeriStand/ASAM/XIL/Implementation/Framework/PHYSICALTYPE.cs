namespace NationalInstruments.VeriStand.ASAM.XIL.Implementation.Framework
{
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType=true, Namespace="http://www.asam.net/xml")]
    [XmlRoot("PHYSICAL-TYPE", Namespace="http://www.asam.net/xml", IsNullable = false)]
    public class PHYSICALTYPE
    {

        private double pRECISIONField;

        private bool pRECISIONFieldSpecified;

        private CODEDTYPEBASEDATATYPE bASEDATATYPEField;

        private bool bASEDATATYPEFieldSpecified;

        public double PRECISION
        {
            get
            {
                return this.pRECISIONField;
            }
            set
            {
                this.pRECISIONField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PRECISIONSpecified
        {
            get
            {
                return this.pRECISIONFieldSpecified;
            }
            set
            {
                this.pRECISIONFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("BASE-DATA-TYPE", Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        public CODEDTYPEBASEDATATYPE BASEDATATYPE
        {
            get
            {
                return this.bASEDATATYPEField;
            }
            set
            {
                this.bASEDATATYPEField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BASEDATATYPESpecified
        {
            get
            {
                return this.bASEDATATYPEFieldSpecified;
            }
            set
            {
                this.bASEDATATYPEFieldSpecified = value;
            }
        }
    }
}
