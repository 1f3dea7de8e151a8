namespace NationalInstruments.VeriStand.ASAM.XIL.Implementation.Framework {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.asam.net/xml")]
    [System.Xml.Serialization.XmlRootAttribute("CODED-TYPE", Namespace="http://www.asam.net/xml", IsNullable=false)]
    public partial class CODEDTYPE {
        
        private uint[] itemsField;
        
        private ItemsChoiceType[] itemsElementNameField;
        
        private CODEDTYPEBASEDATATYPE bASEDATATYPEField;
        
        private bool bASEDATATYPEFieldSpecified;
        
        private CODEDTYPECATEGORY cATEGORYField;
        
        private CODEDTYPEENCODING eNCODINGField;
        
        private bool eNCODINGFieldSpecified;
        
        private CODEDTYPETERMINATION tERMINATIONField;
        
        private bool tERMINATIONFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute("BIT-LENGTH", typeof(uint))]
        [System.Xml.Serialization.XmlElementAttribute("MAX-LENGTH", typeof(uint))]
        [System.Xml.Serialization.XmlElementAttribute("MIN-LENGTH", typeof(uint))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public uint[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType[] ItemsElementName {
            get {
                return this.itemsElementNameField;
            }
            set {
                this.itemsElementNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("BASE-DATA-TYPE", Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        public CODEDTYPEBASEDATATYPE BASEDATATYPE {
            get {
                return this.bASEDATATYPEField;
            }
            set {
                this.bASEDATATYPEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BASEDATATYPESpecified {
            get {
                return this.bASEDATATYPEFieldSpecified;
            }
            set {
                this.bASEDATATYPEFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CODEDTYPECATEGORY CATEGORY {
            get {
                return this.cATEGORYField;
            }
            set {
                this.cATEGORYField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CODEDTYPEENCODING ENCODING {
            get {
                return this.eNCODINGField;
            }
            set {
                this.eNCODINGField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ENCODINGSpecified {
            get {
                return this.eNCODINGFieldSpecified;
            }
            set {
                this.eNCODINGFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CODEDTYPETERMINATION TERMINATION {
            get {
                return this.tERMINATIONField;
            }
            set {
                this.tERMINATIONField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TERMINATIONSpecified {
            get {
                return this.tERMINATIONFieldSpecified;
            }
            set {
                this.tERMINATIONFieldSpecified = value;
            }
        }
    }
}
