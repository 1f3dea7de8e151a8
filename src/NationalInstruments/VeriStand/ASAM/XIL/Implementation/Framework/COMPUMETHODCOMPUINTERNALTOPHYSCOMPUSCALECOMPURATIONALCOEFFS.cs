namespace NationalInstruments.VeriStand.ASAM.XIL.Implementation.Framework
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType=true, Namespace="http://www.asam.net/xml")]
    public class COMPUMETHODCOMPUINTERNALTOPHYSCOMPUSCALECOMPURATIONALCOEFFS
    {

        private double[] cOMPUNUMERATORField;

        private double[] cOMPUDENOMINATORField;

        [System.Xml.Serialization.XmlArray("COMPU-NUMERATOR")]
        [System.Xml.Serialization.XmlArrayItem("V", IsNullable = false)]
        public double[] COMPUNUMERATOR
        {
            get
            {
                return this.cOMPUNUMERATORField;
            }
            set
            {
                this.cOMPUNUMERATORField = value;
            }
        }

        [System.Xml.Serialization.XmlArray("COMPU-DENOMINATOR")]
        [System.Xml.Serialization.XmlArrayItem("V", IsNullable = false)]
        public double[] COMPUDENOMINATOR
        {
            get
            {
                return this.cOMPUDENOMINATORField;
            }
            set
            {
                this.cOMPUDENOMINATORField = value;
            }
        }
    }
}
