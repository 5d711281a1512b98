namespace TormeRo.Messaging.GS1.Model {
    using System.Xml.Serialization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.unece.org/cefact/namespaces/StandardBusinessDocumentHeader")]
    public class ServiceTransaction {
        
        private TypeOfServiceTransaction typeOfServiceTransactionField;

        private bool typeOfServiceTransactionFieldSpecified;
        
        private string isNonRepudiationRequiredField;
        
        private string isAuthenticationRequiredField;
        
        private string isNonRepudiationOfReceiptRequiredField;
        
        private string isIntegrityCheckRequiredField;
        
        private string isApplicationErrorResponseRequestedField;
        
        private string timeToAcknowledgeReceiptField;
        
        private string timeToAcknowledgeAcceptanceField;
        
        private string timeToPerformField;
        
        private string recurrenceField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TypeOfServiceTransaction TypeOfServiceTransaction {
            get {
                return this.typeOfServiceTransactionField;
            }
            set {
                this.typeOfServiceTransactionField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeOfServiceTransactionSpecified {
            get {
                return this.typeOfServiceTransactionFieldSpecified;
            }
            set {
                this.typeOfServiceTransactionFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string IsNonRepudiationRequired {
            get {
                return this.isNonRepudiationRequiredField;
            }
            set {
                this.isNonRepudiationRequiredField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string IsAuthenticationRequired {
            get {
                return this.isAuthenticationRequiredField;
            }
            set {
                this.isAuthenticationRequiredField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string IsNonRepudiationOfReceiptRequired {
            get {
                return this.isNonRepudiationOfReceiptRequiredField;
            }
            set {
                this.isNonRepudiationOfReceiptRequiredField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string IsIntegrityCheckRequired {
            get {
                return this.isIntegrityCheckRequiredField;
            }
            set {
                this.isIntegrityCheckRequiredField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string IsApplicationErrorResponseRequested {
            get {
                return this.isApplicationErrorResponseRequestedField;
            }
            set {
                this.isApplicationErrorResponseRequestedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TimeToAcknowledgeReceipt {
            get {
                return this.timeToAcknowledgeReceiptField;
            }
            set {
                this.timeToAcknowledgeReceiptField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TimeToAcknowledgeAcceptance {
            get {
                return this.timeToAcknowledgeAcceptanceField;
            }
            set {
                this.timeToAcknowledgeAcceptanceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TimeToPerform {
            get {
                return this.timeToPerformField;
            }
            set {
                this.timeToPerformField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Recurrence {
            get {
                return this.recurrenceField;
            }
            set {
                this.recurrenceField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.unece.org/cefact/namespaces/StandardBusinessDocumentHeader")]
    public class Scope {
        
        private string typeField;
        
        private string instanceIdentifierField;
        
        private string identifierField;
        
        private object[] itemsField;
        
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public string InstanceIdentifier {
            get {
                return this.instanceIdentifierField;
            }
            set {
                this.instanceIdentifierField = value;
            }
        }
        
        public string Identifier {
            get {
                return this.identifierField;
            }
            set {
                this.identifierField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("BusinessService", typeof(BusinessService))]
        [System.Xml.Serialization.XmlElementAttribute("CorrelationInformation", typeof(CorrelationInformation))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.unece.org/cefact/namespaces/StandardBusinessDocumentHeader")]
    public class ManifestItem {
        
        private string mimeTypeQualifierCodeField;
        
        private string uniformResourceIdentifierField;
        
        private string descriptionField;
        
        private string languageCodeField;
        
        public string MimeTypeQualifierCode {
            get {
                return this.mimeTypeQualifierCodeField;
            }
            set {
                this.mimeTypeQualifierCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI")]
        public string UniformResourceIdentifier {
            get {
                return this.uniformResourceIdentifierField;
            }
            set {
                this.uniformResourceIdentifierField = value;
            }
        }
        
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public string LanguageCode {
            get {
                return this.languageCodeField;
            }
            set {
                this.languageCodeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.unece.org/cefact/namespaces/StandardBusinessDocumentHeader")]
    public class DocumentIdentification {
        
        private string standardField;
        
        private string typeVersionField;
        
        private string instanceIdentifierField;
        
        private string typeField;
        
        private bool multipleTypeField;

        private bool multipleTypeFieldSpecified;
        
        private System.DateTime creationDateAndTimeField;
        
        public string Standard {
            get {
                return this.standardField;
            }
            set {
                this.standardField = value;
            }
        }
        
        public string TypeVersion {
            get {
                return this.typeVersionField;
            }
            set {
                this.typeVersionField = value;
            }
        }
        
        public string InstanceIdentifier {
            get {
                return this.instanceIdentifierField;
            }
            set {
                this.instanceIdentifierField = value;
            }
        }
        
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public bool MultipleType {
            get {
                return this.multipleTypeField;
            }
            set {
                this.multipleTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MultipleTypeSpecified {
            get {
                return this.multipleTypeFieldSpecified;
            }
            set {
                this.multipleTypeFieldSpecified = value;
            }
        }
        
        public System.DateTime CreationDateAndTime {
            get {
                return this.creationDateAndTimeField;
            }
            set {
                this.creationDateAndTimeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.unece.org/cefact/namespaces/StandardBusinessDocumentHeader")]
    public class ContactInformation {
        
        private string contactField;
        
        private string emailAddressField;
        
        private string faxNumberField;
        
        private string telephoneNumberField;
        
        private string contactTypeIdentifierField;
        
        public string Contact {
            get {
                return this.contactField;
            }
            set {
                this.contactField = value;
            }
        }
        
        public string EmailAddress {
            get {
                return this.emailAddressField;
            }
            set {
                this.emailAddressField = value;
            }
        }
        
        public string FaxNumber {
            get {
                return this.faxNumberField;
            }
            set {
                this.faxNumberField = value;
            }
        }
        
        public string TelephoneNumber {
            get {
                return this.telephoneNumberField;
            }
            set {
                this.telephoneNumberField = value;
            }
        }
        
        public string ContactTypeIdentifier {
            get {
                return this.contactTypeIdentifierField;
            }
            set {
                this.contactTypeIdentifierField = value;
            }
        }
    }
}
