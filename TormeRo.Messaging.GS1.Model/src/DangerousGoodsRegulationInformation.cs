namespace TormeRo.Messaging.GS1.Model {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gs1:ecom:ecom_common:xsd:3")]
    public class DangerousGoodsAttributeType {
        
        private DangerousGoodsAttributeTypeCodeType dangerousGoodsAttributeTypeCodeField;
        
        private string dangerousGoodsAttributeTextField;
        
        private MeasurementType dangerousGoodsAttributeMeasurementField;
        
        private bool dangerousGoodsAttributeIndicatorField;
        
        private bool dangerousGoodsAttributeIndicatorFieldSpecified;
        
        private System.DateTime dangerousGoodsAttributeDateTimeField;
        
        private bool dangerousGoodsAttributeDateTimeFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DangerousGoodsAttributeTypeCodeType dangerousGoodsAttributeTypeCode {
            get {
                return this.dangerousGoodsAttributeTypeCodeField;
            }
            set {
                this.dangerousGoodsAttributeTypeCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dangerousGoodsAttributeText {
            get {
                return this.dangerousGoodsAttributeTextField;
            }
            set {
                this.dangerousGoodsAttributeTextField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MeasurementType dangerousGoodsAttributeMeasurement {
            get {
                return this.dangerousGoodsAttributeMeasurementField;
            }
            set {
                this.dangerousGoodsAttributeMeasurementField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool dangerousGoodsAttributeIndicator {
            get {
                return this.dangerousGoodsAttributeIndicatorField;
            }
            set {
                this.dangerousGoodsAttributeIndicatorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dangerousGoodsAttributeIndicatorSpecified {
            get {
                return this.dangerousGoodsAttributeIndicatorFieldSpecified;
            }
            set {
                this.dangerousGoodsAttributeIndicatorFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime dangerousGoodsAttributeDateTime {
            get {
                return this.dangerousGoodsAttributeDateTimeField;
            }
            set {
                this.dangerousGoodsAttributeDateTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dangerousGoodsAttributeDateTimeSpecified {
            get {
                return this.dangerousGoodsAttributeDateTimeFieldSpecified;
            }
            set {
                this.dangerousGoodsAttributeDateTimeFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gs1:ecom:ecom_common:xsd:3")]
    public class DangerousGoodsRegulationInformationType {
        
        private DangerousGoodsRegulationCodeType dangerousGoodsRegulationCodeField;
        
        private string dangerousGoodsRegulationNameField;
        
        private string dangerousGoodsHazardClassField;
        
        private string dangerousGoodsPackingGroupField;
        
        private DangerousGoodsAttributeType[] dangerousGoodsAttributeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DangerousGoodsRegulationCodeType dangerousGoodsRegulationCode {
            get {
                return this.dangerousGoodsRegulationCodeField;
            }
            set {
                this.dangerousGoodsRegulationCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dangerousGoodsRegulationName {
            get {
                return this.dangerousGoodsRegulationNameField;
            }
            set {
                this.dangerousGoodsRegulationNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dangerousGoodsHazardClass {
            get {
                return this.dangerousGoodsHazardClassField;
            }
            set {
                this.dangerousGoodsHazardClassField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dangerousGoodsPackingGroup {
            get {
                return this.dangerousGoodsPackingGroupField;
            }
            set {
                this.dangerousGoodsPackingGroupField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dangerousGoodsAttribute", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DangerousGoodsAttributeType[] dangerousGoodsAttribute {
            get {
                return this.dangerousGoodsAttributeField;
            }
            set {
                this.dangerousGoodsAttributeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gs1:ecom:ecom_common:xsd:3")]
    public class DangerousGoodsInformationType {
        
        private IdentifierType dangerousGoodsUNIdentifierField;
        
        private Description200Type dangerousGoodsShippingNameField;
        
        private Description200Type dangerousGoodsTechnicalNameField;
        
        private Description1000Type dangerousGoodsDescriptionField;
        
        private ContactType[] contactField;
        
        private DangerousGoodsRegulationInformationType[] dangerousGoodsRegulationInformationField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IdentifierType dangerousGoodsUNIdentifier {
            get {
                return this.dangerousGoodsUNIdentifierField;
            }
            set {
                this.dangerousGoodsUNIdentifierField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Description200Type dangerousGoodsShippingName {
            get {
                return this.dangerousGoodsShippingNameField;
            }
            set {
                this.dangerousGoodsShippingNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Description200Type dangerousGoodsTechnicalName {
            get {
                return this.dangerousGoodsTechnicalNameField;
            }
            set {
                this.dangerousGoodsTechnicalNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Description1000Type dangerousGoodsDescription {
            get {
                return this.dangerousGoodsDescriptionField;
            }
            set {
                this.dangerousGoodsDescriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("contact", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ContactType[] contact {
            get {
                return this.contactField;
            }
            set {
                this.contactField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dangerousGoodsRegulationInformation", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DangerousGoodsRegulationInformationType[] dangerousGoodsRegulationInformation {
            get {
                return this.dangerousGoodsRegulationInformationField;
            }
            set {
                this.dangerousGoodsRegulationInformationField = value;
            }
        }
    }
}
