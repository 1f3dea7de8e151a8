namespace NationalInstruments.VeriStand.ASAM.XIL.Implementation.Framework {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.asam.net/xml")]
    public partial class COMPANIESDATACOMPANYDATA {
        
        private string sHORTNAMEField;
        
        private LONGNAME[] lONGNAMEField;
        
        private DESC[] dESCField;
        
        private COMPANIESDATACOMPANYDATATEAMMEMBER[] tEAMMEMBERSField;
        
        private string idField;
        
        private COMPANIESDATACOMPANYDATAROLE rOLEField;
        
        [System.Xml.Serialization.XmlElementAttribute("SHORT-NAME")]
        public string SHORTNAME {
            get {
                return this.sHORTNAMEField;
            }
            set {
                this.sHORTNAMEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LONG-NAME")]
        public LONGNAME[] LONGNAME {
            get {
                return this.lONGNAMEField;
            }
            set {
                this.lONGNAMEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DESC")]
        public DESC[] DESC {
            get {
                return this.dESCField;
            }
            set {
                this.dESCField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute("TEAM-MEMBERS")]
        [System.Xml.Serialization.XmlArrayItemAttribute("TEAM-MEMBER", IsNullable=false)]
        public COMPANIESDATACOMPANYDATATEAMMEMBER[] TEAMMEMBERS {
            get {
                return this.tEAMMEMBERSField;
            }
            set {
                this.tEAMMEMBERSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="ID")]
        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public COMPANIESDATACOMPANYDATAROLE ROLE {
            get {
                return this.rOLEField;
            }
            set {
                this.rOLEField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.asam.net/xml")]
    public partial class COMPANIESDATACOMPANYDATATEAMMEMBER {
        
        private string sHORTNAMEField;
        
        private LONGNAME[] lONGNAMEField;
        
        private DESC[] dESCField;
        
        private string[] rOLESField;
        
        private string dEPARTMENTField;
        
        private string aDDRESSField;
        
        private string zIPField;
        
        private string cITYField;
        
        private string pHONEField;
        
        private string fAXField;
        
        private string eMAILField;
        
        private string hOMEPAGEField;
        
        private string idField;
        
        [System.Xml.Serialization.XmlElementAttribute("SHORT-NAME")]
        public string SHORTNAME {
            get {
                return this.sHORTNAMEField;
            }
            set {
                this.sHORTNAMEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LONG-NAME")]
        public LONGNAME[] LONGNAME {
            get {
                return this.lONGNAMEField;
            }
            set {
                this.lONGNAMEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DESC")]
        public DESC[] DESC {
            get {
                return this.dESCField;
            }
            set {
                this.dESCField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("ROLE", IsNullable=false)]
        public string[] ROLES {
            get {
                return this.rOLESField;
            }
            set {
                this.rOLESField = value;
            }
        }
        
        public string DEPARTMENT {
            get {
                return this.dEPARTMENTField;
            }
            set {
                this.dEPARTMENTField = value;
            }
        }
        
        public string ADDRESS {
            get {
                return this.aDDRESSField;
            }
            set {
                this.aDDRESSField = value;
            }
        }
        
        public string ZIP {
            get {
                return this.zIPField;
            }
            set {
                this.zIPField = value;
            }
        }
        
        public string CITY {
            get {
                return this.cITYField;
            }
            set {
                this.cITYField = value;
            }
        }
        
        public string PHONE {
            get {
                return this.pHONEField;
            }
            set {
                this.pHONEField = value;
            }
        }
        
        public string FAX {
            get {
                return this.fAXField;
            }
            set {
                this.fAXField = value;
            }
        }
        
        public string EMAIL {
            get {
                return this.eMAILField;
            }
            set {
                this.eMAILField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI")]
        public string HOMEPAGE {
            get {
                return this.hOMEPAGEField;
            }
            set {
                this.hOMEPAGEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="ID")]
        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
}
