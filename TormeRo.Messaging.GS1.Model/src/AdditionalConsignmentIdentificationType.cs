namespace TormeRo.Messaging.GS1.Model {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gs1:shared:shared_common:xsd:3")]
    public class AdditionalConsignmentIdentificationType {
        
        private string additionalConsignmentIdentificationTypeCodeField;
        
        private string codeListVersionField;
        
        private string valueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string additionalConsignmentIdentificationTypeCode {
            get {
                return this.additionalConsignmentIdentificationTypeCodeField;
            }
            set {
                this.additionalConsignmentIdentificationTypeCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string codeListVersion {
            get {
                return this.codeListVersionField;
            }
            set {
                this.codeListVersionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}
