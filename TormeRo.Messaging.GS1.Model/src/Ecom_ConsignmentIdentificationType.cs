namespace TormeRo.Messaging.GS1.Model {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gs1:ecom:ecom_common:xsd:3")]
    public class Ecom_ConsignmentIdentificationType {
        
        private string gincField;
        
        private AdditionalConsignmentIdentificationType[] additionalConsignmentIdentificationField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ginc {
            get {
                return this.gincField;
            }
            set {
                this.gincField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("additionalConsignmentIdentification", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AdditionalConsignmentIdentificationType[] additionalConsignmentIdentification {
            get {
                return this.additionalConsignmentIdentificationField;
            }
            set {
                this.additionalConsignmentIdentificationField = value;
            }
        }
    }
}
