namespace NationalInstruments.VeriStand.ASAM.XIL.Implementation.Framework
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType=true, Namespace="http://www.asam.net/xml")]
    public class COMPUMETHODCOMPUINTERNALTOPHYS
    {

        private COMPUMETHODCOMPUINTERNALTOPHYSCOMPUSCALE[] cOMPUSCALESField;

        private COMPUMETHODCOMPUINTERNALTOPHYSCOMPUDEFAULTVALUE cOMPUDEFAULTVALUEField;

        [System.Xml.Serialization.XmlArray("COMPU-SCALES")]
        [System.Xml.Serialization.XmlArrayItem("COMPU-SCALE", IsNullable = false)]
        public COMPUMETHODCOMPUINTERNALTOPHYSCOMPUSCALE[] COMPUSCALES
        {
            get
            {
                return this.cOMPUSCALESField;
            }
            set
            {
                this.cOMPUSCALESField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("COMPU-DEFAULT-VALUE")]
        public COMPUMETHODCOMPUINTERNALTOPHYSCOMPUDEFAULTVALUE COMPUDEFAULTVALUE
        {
            get
            {
                return this.cOMPUDEFAULTVALUEField;
            }
            set
            {
                this.cOMPUDEFAULTVALUEField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType=true, Namespace="http://www.asam.net/xml")]
    public class COMPUMETHODCOMPUINTERNALTOPHYSCOMPUSCALE
    {

        private DESC[] dESCField;

        private INTERVALTYPE lOWERLIMITField;

        private INTERVALTYPE uPPERLIMITField;

        private object itemField;

        [System.Xml.Serialization.XmlElementAttribute("DESC")]
        public DESC[] DESC
        {
            get
            {
                return this.dESCField;
            }
            set
            {
                this.dESCField = value;
            }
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

        [System.Xml.Serialization.XmlElementAttribute("COMPU-CONST", typeof(COMPUMETHODCOMPUINTERNALTOPHYSCOMPUSCALECOMPUCONST))]
        [System.Xml.Serialization.XmlElementAttribute("COMPU-GENERIC-MATH", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("COMPU-RATIONAL-COEFFS", typeof(COMPUMETHODCOMPUINTERNALTOPHYSCOMPUSCALECOMPURATIONALCOEFFS))]
        public object Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }
    }
}
