namespace NationalInstruments.VeriStand.ASAM.XIL.Implementation.Framework
{
    using System.Diagnostics;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("COMPU-METHOD", Namespace="http://www.asam.net/xml", IsNullable=false)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType=true, Namespace="http://www.asam.net/xml")]
    public class COMPUMETHOD
    {

        private string sHORTNAMEField;

        private LONGNAME[] lONGNAMEField;

        private DESC[] dESCField;

        private COMPUMETHODCATEGORY cATEGORYField;

        private UNITREF uNITREFField;

        private SCALECONSTRTYPESCALECONSTR[] pHYSCONSTRSField;

        private SCALECONSTRTYPESCALECONSTR[] iNTERNALCONSTRSField;

        private COMPUMETHODCOMPUINTERNALTOPHYS cOMPUINTERNALTOPHYSField;

        [System.Xml.Serialization.XmlElementAttribute("SHORT-NAME")]
        public string SHORTNAME
        {
            get
            {
                return this.sHORTNAMEField;
            }
            set
            {
                this.sHORTNAMEField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("LONG-NAME")]
        public LONGNAME[] LONGNAME
        {
            get
            {
                return this.lONGNAMEField;
            }
            set
            {
                this.lONGNAMEField = value;
            }
        }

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

        public COMPUMETHODCATEGORY CATEGORY
        {
            get
            {
                return this.cATEGORYField;
            }
            set
            {
                this.cATEGORYField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("UNIT-REF")]
        public UNITREF UNITREF
        {
            get
            {
                return this.uNITREFField;
            }
            set
            {
                this.uNITREFField = value;
            }
        }

        [System.Xml.Serialization.XmlArray("PHYS-CONSTRS")]
        [System.Xml.Serialization.XmlArrayItem("SCALE-CONSTR", IsNullable = false)]
        public SCALECONSTRTYPESCALECONSTR[] PHYSCONSTRS
        {
            get
            {
                return this.pHYSCONSTRSField;
            }
            set
            {
                this.pHYSCONSTRSField = value;
            }
        }

        [System.Xml.Serialization.XmlArray("INTERNAL-CONSTRS")]
        [System.Xml.Serialization.XmlArrayItem("SCALE-CONSTR", IsNullable = false)]
        public SCALECONSTRTYPESCALECONSTR[] INTERNALCONSTRS
        {
            get
            {
                return this.iNTERNALCONSTRSField;
            }
            set
            {
                this.iNTERNALCONSTRSField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("COMPU-INTERNAL-TO-PHYS")]
        public COMPUMETHODCOMPUINTERNALTOPHYS COMPUINTERNALTOPHYS
        {
            get
            {
                return this.cOMPUINTERNALTOPHYSField;
            }
            set
            {
                this.cOMPUINTERNALTOPHYSField = value;
            }
        }
    }
}
