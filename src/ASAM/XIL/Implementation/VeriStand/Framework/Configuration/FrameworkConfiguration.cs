namespace ASAM.XIL.Implementation.VeriStand.Framework.Configuration {
    using System.Xml.Serialization;
    using System.Diagnostics;
    using System;
    using System.Xml.Schema;
    using System.ComponentModel;
    using System.CodeDom.Compiler;
    
    
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://www.asam.net/XIL/FrameworkConfiguration/2.0")]
    [XmlRootAttribute(Namespace="http://www.asam.net/XIL/FrameworkConfiguration/2.0", IsNullable=false)]
    public partial class FrameworkConfiguration {
        
        private FrameworkConfigurationMappingFile[] mappingFileListField;
        
        private FrameworkConfigurationPortDefinitionList portDefinitionListField;
        
        /// <remarks/>
        [XmlArrayItemAttribute("MappingFile", IsNullable=false)]
        public FrameworkConfigurationMappingFile[] MappingFileList {
            get {
                return this.mappingFileListField;
            }
            set {
                this.mappingFileListField = value;
            }
        }
        
        /// <remarks/>
        public FrameworkConfigurationPortDefinitionList PortDefinitionList {
            get {
                return this.portDefinitionListField;
            }
            set {
                this.portDefinitionListField = value;
            }
        }
    }
    
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://www.asam.net/XIL/FrameworkConfiguration/2.0")]
    public partial class FrameworkConfigurationPortDefinitionList {
        
        private PortDefinitionType[] itemsField;
        
        /// <remarks/>
        [XmlElementAttribute("DiagPortDefinition", typeof(DiagPortDefinitionType))]
        [XmlElementAttribute("ECUCPortDefinition", typeof(ECUCPortDefinitionType))]
        [XmlElementAttribute("ECUMPortDefinition", typeof(ECUMPortDefinitionType))]
        [XmlElementAttribute("EESPortDefinition", typeof(EESPortDefinitionType))]
        [XmlElementAttribute("MAPortDefinition", typeof(MAPortDefinitionType))]
        [XmlElementAttribute("NetworkPortDefinition", typeof(NetworkPortDefinitionType))]
        public PortDefinitionType[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }
    
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlIncludeAttribute(typeof(NetworkPortDefinitionType))]
    [XmlIncludeAttribute(typeof(ECUMPortDefinitionType))]
    [XmlIncludeAttribute(typeof(ECUCPortDefinitionType))]
    [XmlIncludeAttribute(typeof(EESPortDefinitionType))]
    [XmlIncludeAttribute(typeof(DiagPortDefinitionType))]
    [XmlIncludeAttribute(typeof(MAPortDefinitionType))]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.asam.net/XIL/FrameworkConfiguration/2.0")]
    public partial class PortDefinitionType {
        
        private string vendorNameField;
        
        private string productNameField;
        
        private string productVersionField;
        
        private string portConfigurationFileField;
        
        private string instanceNameField;
        
        private uint initOrderField;
        
        private uint shutdownOrderField;
        
        /// <remarks/>
        public string VendorName {
            get {
                return this.vendorNameField;
            }
            set {
                this.vendorNameField = value;
            }
        }
        
        /// <remarks/>
        public string ProductName {
            get {
                return this.productNameField;
            }
            set {
                this.productNameField = value;
            }
        }
        
        /// <remarks/>
        public string ProductVersion {
            get {
                return this.productVersionField;
            }
            set {
                this.productVersionField = value;
            }
        }
        
        /// <remarks/>
        public string PortConfigurationFile {
            get {
                return this.portConfigurationFileField;
            }
            set {
                this.portConfigurationFileField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string InstanceName {
            get {
                return this.instanceNameField;
            }
            set {
                this.instanceNameField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public uint InitOrder {
            get {
                return this.initOrderField;
            }
            set {
                this.initOrderField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public uint ShutdownOrder {
            get {
                return this.shutdownOrderField;
            }
            set {
                this.shutdownOrderField = value;
            }
        }
    }
    
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://www.asam.net/XIL/FrameworkConfiguration/2.0")]
    public partial class FrameworkConfigurationMappingFile : global::ASAM.XIL.Interfaces.Framework.Configuration.IMappingFileInfo {
        
        private string nameField;
        
        private string valueField;
        
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        /// <summary>The mapping file path, as written in the configuration.</summary>
        [XmlIgnoreAttribute()]
        public string Path {
            get {
                return this.Value;
            }
        }
    }
    
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.asam.net/XIL/FrameworkConfiguration/2.0")]
    public partial class MAPortDefinitionType : PortDefinitionType {
        
        private MAPortStateType targetStateField;
        
        /// <remarks/>
        public MAPortStateType TargetState {
            get {
                return this.targetStateField;
            }
            set {
                this.targetStateField = value;
            }
        }
    }
    
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace="http://www.asam.net/XIL/FrameworkConfiguration/2.0")]
    public enum MAPortStateType {
        
        /// <remarks/>
        eSIMULATION_RUNNING,
        
        /// <remarks/>
        eSIMULATION_STOPPED,
        
        /// <remarks/>
        eDISCONNECTED,
    }
    
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.asam.net/XIL/FrameworkConfiguration/2.0")]
    public partial class ECUMPortDefinitionType : PortDefinitionType {
        
        private ECUMPortStateType targetStateField;
        
        /// <remarks/>
        public ECUMPortStateType TargetState {
            get {
                return this.targetStateField;
            }
            set {
                this.targetStateField = value;
            }
        }
    }
    
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace="http://www.asam.net/XIL/FrameworkConfiguration/2.0")]
    public enum ECUMPortStateType {
        
        /// <remarks/>
        eMEASUREMENT_RUNNING,
        
        /// <remarks/>
        eMEASUREMENT_STOPPED,
        
        /// <remarks/>
        eDISCONNECTED,
    }
    
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.asam.net/XIL/FrameworkConfiguration/2.0")]
    public partial class ECUCPortDefinitionType : PortDefinitionType {
        
        private ECUCPortStateType targetStateField;
        
        /// <remarks/>
        public ECUCPortStateType TargetState {
            get {
                return this.targetStateField;
            }
            set {
                this.targetStateField = value;
            }
        }
    }
    
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace="http://www.asam.net/XIL/FrameworkConfiguration/2.0")]
    public enum ECUCPortStateType {
        
        /// <remarks/>
        eONLINE,
        
        /// <remarks/>
        eOFFLINE,
        
        /// <remarks/>
        eDISCONNECTED,
    }
    
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.asam.net/XIL/FrameworkConfiguration/2.0")]
    public partial class DiagPortDefinitionType : PortDefinitionType {
        
        private DiagPortStateType targetStateField;
        
        /// <remarks/>
        public DiagPortStateType TargetState {
            get {
                return this.targetStateField;
            }
            set {
                this.targetStateField = value;
            }
        }
    }
    
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace="http://www.asam.net/XIL/FrameworkConfiguration/2.0")]
    public enum DiagPortStateType {
        
        /// <remarks/>
        eCONNECTED,
        
        /// <remarks/>
        eDISCONNECTED,
    }
    
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.asam.net/XIL/FrameworkConfiguration/2.0")]
    public partial class EESPortDefinitionType : PortDefinitionType {
        
        private EESPortStateType targetStateField;
        
        /// <remarks/>
        public EESPortStateType TargetState {
            get {
                return this.targetStateField;
            }
            set {
                this.targetStateField = value;
            }
        }
    }
    
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace="http://www.asam.net/XIL/FrameworkConfiguration/2.0")]
    public enum EESPortStateType {
        
        /// <remarks/>
        eCONNECTED,
        
        /// <remarks/>
        eDOWNLOADED,
        
        /// <remarks/>
        eACTIVATED,
        
        /// <remarks/>
        eDISCONNECTED,
    }
    
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.asam.net/XIL/FrameworkConfiguration/2.0")]
    public partial class NetworkPortDefinitionType : PortDefinitionType {
        
        private NetworkPortStateType targetStateField;
        
        /// <remarks/>
        public NetworkPortStateType TargetState {
            get {
                return this.targetStateField;
            }
            set {
                this.targetStateField = value;
            }
        }
    }
    
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace="http://www.asam.net/XIL/FrameworkConfiguration/2.0")]
    public enum NetworkPortStateType {
        
        /// <remarks/>
        eRUNNING,
        
        /// <remarks/>
        eSTOPPED,
    }
}
