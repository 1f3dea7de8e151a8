namespace NationalInstruments.VeriStand.ASAM.XIL.Implementation.Framework {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.asam.net/xml")]
    [System.Xml.Serialization.XmlRootAttribute("ADMIN-DATA", Namespace="http://www.asam.net/xml", IsNullable=false)]
    public partial class ADMINDATA {
        
        private REVISIONTYPE[] dOCREVISIONSField;
        
        [System.Xml.Serialization.XmlArrayAttribute("DOC-REVISIONS")]
        [System.Xml.Serialization.XmlArrayItemAttribute("DOC-REVISION", IsNullable=false)]
        public REVISIONTYPE[] DOCREVISIONS {
            get {
                return this.dOCREVISIONSField;
            }
            set {
                this.dOCREVISIONSField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="REVISION-TYPE", Namespace="http://www.asam.net/xml")]
    public partial class REVISIONTYPE {
        
        private REVISIONTYPETEAMMEMBERREF tEAMMEMBERREFField;
        
        private string rEVISIONLABELField;
        
        private string sTATEField;
        
        private System.DateTime dATEField;
        
        private bool dATEFieldSpecified;
        
        private REVISIONTYPECOMPANYREVISIONINFOS cOMPANYREVISIONINFOSField;
        
        private REVISIONTYPEMODIFICATION[] mODIFICATIONSField;
        
        [System.Xml.Serialization.XmlElementAttribute("TEAM-MEMBER-REF")]
        public REVISIONTYPETEAMMEMBERREF TEAMMEMBERREF {
            get {
                return this.tEAMMEMBERREFField;
            }
            set {
                this.tEAMMEMBERREFField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("REVISION-LABEL")]
        public string REVISIONLABEL {
            get {
                return this.rEVISIONLABELField;
            }
            set {
                this.rEVISIONLABELField = value;
            }
        }
        
        public string STATE {
            get {
                return this.sTATEField;
            }
            set {
                this.sTATEField = value;
            }
        }
        
        public System.DateTime DATE {
            get {
                return this.dATEField;
            }
            set {
                this.dATEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DATESpecified {
            get {
                return this.dATEFieldSpecified;
            }
            set {
                this.dATEFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("COMPANY-REVISION-INFOS")]
        public REVISIONTYPECOMPANYREVISIONINFOS COMPANYREVISIONINFOS {
            get {
                return this.cOMPANYREVISIONINFOSField;
            }
            set {
                this.cOMPANYREVISIONINFOSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("MODIFICATION", IsNullable=false)]
        public REVISIONTYPEMODIFICATION[] MODIFICATIONS {
            get {
                return this.mODIFICATIONSField;
            }
            set {
                this.mODIFICATIONSField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.asam.net/xml")]
    public partial class REVISIONTYPECOMPANYREVISIONINFOSCOMPANYREVISIONINFO {
        
        private COMPANYDATAREF cOMPANYDATAREFField;
        
        private string rEVISIONLABELField;
        
        private string sTATEField;
        
        [System.Xml.Serialization.XmlElementAttribute("COMPANY-DATA-REF")]
        public COMPANYDATAREF COMPANYDATAREF {
            get {
                return this.cOMPANYDATAREFField;
            }
            set {
                this.cOMPANYDATAREFField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("REVISION-LABEL")]
        public string REVISIONLABEL {
            get {
                return this.rEVISIONLABELField;
            }
            set {
                this.rEVISIONLABELField = value;
            }
        }
        
        public string STATE {
            get {
                return this.sTATEField;
            }
            set {
                this.sTATEField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.asam.net/xml")]
    public partial class UNITSPECPHYSICALDIMENSION {
        
        private string sHORTNAMEField;
        
        private LONGNAME[] lONGNAMEField;
        
        private DESC[] dESCField;
        
        private double lENGTHEXPField;
        
        private bool lENGTHEXPFieldSpecified;
        
        private double mASSEXPField;
        
        private bool mASSEXPFieldSpecified;
        
        private double tIMEEXPField;
        
        private bool tIMEEXPFieldSpecified;
        
        private double cURRENTEXPField;
        
        private bool cURRENTEXPFieldSpecified;
        
        private double tEMPERATUREEXPField;
        
        private bool tEMPERATUREEXPFieldSpecified;
        
        private double mOLARAMOUNTEXPField;
        
        private bool mOLARAMOUNTEXPFieldSpecified;
        
        private double lUMINOUSINTENSITYEXPField;
        
        private bool lUMINOUSINTENSITYEXPFieldSpecified;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute("LENGTH-EXP")]
        public double LENGTHEXP {
            get {
                return this.lENGTHEXPField;
            }
            set {
                this.lENGTHEXPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LENGTHEXPSpecified {
            get {
                return this.lENGTHEXPFieldSpecified;
            }
            set {
                this.lENGTHEXPFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("MASS-EXP")]
        public double MASSEXP {
            get {
                return this.mASSEXPField;
            }
            set {
                this.mASSEXPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MASSEXPSpecified {
            get {
                return this.mASSEXPFieldSpecified;
            }
            set {
                this.mASSEXPFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TIME-EXP")]
        public double TIMEEXP {
            get {
                return this.tIMEEXPField;
            }
            set {
                this.tIMEEXPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TIMEEXPSpecified {
            get {
                return this.tIMEEXPFieldSpecified;
            }
            set {
                this.tIMEEXPFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CURRENT-EXP")]
        public double CURRENTEXP {
            get {
                return this.cURRENTEXPField;
            }
            set {
                this.cURRENTEXPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CURRENTEXPSpecified {
            get {
                return this.cURRENTEXPFieldSpecified;
            }
            set {
                this.cURRENTEXPFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TEMPERATURE-EXP")]
        public double TEMPERATUREEXP {
            get {
                return this.tEMPERATUREEXPField;
            }
            set {
                this.tEMPERATUREEXPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TEMPERATUREEXPSpecified {
            get {
                return this.tEMPERATUREEXPFieldSpecified;
            }
            set {
                this.tEMPERATUREEXPFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("MOLAR-AMOUNT-EXP")]
        public double MOLARAMOUNTEXP {
            get {
                return this.mOLARAMOUNTEXPField;
            }
            set {
                this.mOLARAMOUNTEXPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MOLARAMOUNTEXPSpecified {
            get {
                return this.mOLARAMOUNTEXPFieldSpecified;
            }
            set {
                this.mOLARAMOUNTEXPFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LUMINOUS-INTENSITY-EXP")]
        public double LUMINOUSINTENSITYEXP {
            get {
                return this.lUMINOUSINTENSITYEXPField;
            }
            set {
                this.lUMINOUSINTENSITYEXPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LUMINOUSINTENSITYEXPSpecified {
            get {
                return this.lUMINOUSINTENSITYEXPFieldSpecified;
            }
            set {
                this.lUMINOUSINTENSITYEXPFieldSpecified = value;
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.asam.net/xml")]
    public partial class UNITSPECUNITGROUP {
        
        private string sHORTNAMEField;
        
        private LONGNAME[] lONGNAMEField;
        
        private DESC[] dESCField;
        
        private UNITSPECUNITGROUPCATEGORY cATEGORYField;
        
        private UNITREF[] uNITREFSField;
        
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
        
        public UNITSPECUNITGROUPCATEGORY CATEGORY {
            get {
                return this.cATEGORYField;
            }
            set {
                this.cATEGORYField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute("UNIT-REFS")]
        [System.Xml.Serialization.XmlArrayItemAttribute("UNIT-REF", IsNullable=false)]
        public UNITREF[] UNITREFS {
            get {
                return this.uNITREFSField;
            }
            set {
                this.uNITREFSField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.asam.net/xml")]
    public partial class UNITSPECUNIT {
        
        private string sHORTNAMEField;
        
        private LONGNAME[] lONGNAMEField;
        
        private DESC[] dESCField;
        
        private string dISPLAYNAMEField;
        
        private double fACTORSITOUNITField;
        
        private bool fACTORSITOUNITFieldSpecified;
        
        private double oFFSETSITOUNITField;
        
        private bool oFFSETSITOUNITFieldSpecified;
        
        private UNITSPECUNITPHYSICALDIMENSIONREF pHYSICALDIMENSIONREFField;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute("DISPLAY-NAME", DataType="token")]
        public string DISPLAYNAME {
            get {
                return this.dISPLAYNAMEField;
            }
            set {
                this.dISPLAYNAMEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("FACTOR-SI-TO-UNIT")]
        public double FACTORSITOUNIT {
            get {
                return this.fACTORSITOUNITField;
            }
            set {
                this.fACTORSITOUNITField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FACTORSITOUNITSpecified {
            get {
                return this.fACTORSITOUNITFieldSpecified;
            }
            set {
                this.fACTORSITOUNITFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OFFSET-SI-TO-UNIT")]
        public double OFFSETSITOUNIT {
            get {
                return this.oFFSETSITOUNITField;
            }
            set {
                this.oFFSETSITOUNITField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OFFSETSITOUNITSpecified {
            get {
                return this.oFFSETSITOUNITFieldSpecified;
            }
            set {
                this.oFFSETSITOUNITFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PHYSICAL-DIMENSION-REF")]
        public UNITSPECUNITPHYSICALDIMENSIONREF PHYSICALDIMENSIONREF {
            get {
                return this.pHYSICALDIMENSIONREFField;
            }
            set {
                this.pHYSICALDIMENSIONREFField = value;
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
