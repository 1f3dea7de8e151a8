namespace NationalInstruments.VeriStand.ASAM.XIL.Implementation.Framework
{
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType=true, Namespace="http://www.asam.net/xml")]
    public class SCALECONSTRTYPESCALECONSTR
    {

        private INTERVALTYPE lOWERLIMITField;

        private INTERVALTYPE uPPERLIMITField;

        private SCALECONSTRTYPESCALECONSTRVALIDITY vALIDITYField;

        public SCALECONSTRTYPESCALECONSTR()
        {
            this.vALIDITYField = SCALECONSTRTYPESCALECONSTRVALIDITY.VALID;
        }

        [System.Xml.Serialization.XmlElementAttribute("LOWER-LIMIT")]
        public INTERVALTYPE LOWERLIMIT
        {
            get
            {
                return this.lOWERLIMITField;
            }
            set
            {
                this.lOWERLIMITField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("UPPER-LIMIT")]
        public INTERVALTYPE UPPERLIMIT
        {
            get
            {
                return this.uPPERLIMITField;
            }
            set
            {
                this.uPPERLIMITField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(SCALECONSTRTYPESCALECONSTRVALIDITY.VALID)]
        public SCALECONSTRTYPESCALECONSTRVALIDITY VALIDITY
        {
            get
            {
                return this.vALIDITYField;
            }
            set
            {
                this.vALIDITYField = value;
            }
        }
    }
}
