namespace TormeRo.Messaging.GS1.Model {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gs1:ecom:receiving_advice:xsd:3")]
    public class ReceivingAdviceLineItemType {
        
        private string lineItemNumberField;
        
        private QuantityType quantityReceivedField;
        
        private QuantityType quantityAcceptedField;
        
        private QuantityType quantityDespatchedField;
        
        private ExtensionType extensionField;
        
        private string parentLineItemNumberField;
        
        private Description500Type noteField;
        
        private TransactionalTradeItemType transactionalTradeItemField;
        
        private Ecom_TradeItemIdentificationType requestedItemIdentificationField;
        
        private Ecom_DocumentReferenceType despatchAdviceField;
        
        private Ecom_DocumentReferenceType productCertificationField;
        
        private Ecom_DocumentReferenceType promotionalDealField;
        
        private Ecom_DocumentReferenceType customerReferenceField;
        
        private Ecom_DocumentReferenceType specificationField;
        
        private Ecom_DocumentReferenceType deliveryNoteField;
        
        private Ecom_DocumentReferenceType contractField;
        
        private Ecom_DocumentReferenceType purchaseOrderField;
        
        private Ecom_DocumentReferenceType purchaseConditionsField;
        
        private Ecom_ConsignmentIdentificationType consignmentIdentificationField;
        
        private ReceivingConditionInformationType[] receivingConditionInformationField;
        
        private EcomStringAttributeValuePairListType[] avpListField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="positiveInteger")]
        public string lineItemNumber {
            get {
                return this.lineItemNumberField;
            }
            set {
                this.lineItemNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public QuantityType quantityReceived {
            get {
                return this.quantityReceivedField;
            }
            set {
                this.quantityReceivedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public QuantityType quantityAccepted {
            get {
                return this.quantityAcceptedField;
            }
            set {
                this.quantityAcceptedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public QuantityType quantityDespatched {
            get {
                return this.quantityDespatchedField;
            }
            set {
                this.quantityDespatchedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ExtensionType extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="positiveInteger")]
        public string parentLineItemNumber {
            get {
                return this.parentLineItemNumberField;
            }
            set {
                this.parentLineItemNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Description500Type note {
            get {
                return this.noteField;
            }
            set {
                this.noteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalTradeItemType transactionalTradeItem {
            get {
                return this.transactionalTradeItemField;
            }
            set {
                this.transactionalTradeItemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_TradeItemIdentificationType requestedItemIdentification {
            get {
                return this.requestedItemIdentificationField;
            }
            set {
                this.requestedItemIdentificationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType despatchAdvice {
            get {
                return this.despatchAdviceField;
            }
            set {
                this.despatchAdviceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType productCertification {
            get {
                return this.productCertificationField;
            }
            set {
                this.productCertificationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType promotionalDeal {
            get {
                return this.promotionalDealField;
            }
            set {
                this.promotionalDealField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType customerReference {
            get {
                return this.customerReferenceField;
            }
            set {
                this.customerReferenceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType specification {
            get {
                return this.specificationField;
            }
            set {
                this.specificationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType deliveryNote {
            get {
                return this.deliveryNoteField;
            }
            set {
                this.deliveryNoteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType contract {
            get {
                return this.contractField;
            }
            set {
                this.contractField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType purchaseOrder {
            get {
                return this.purchaseOrderField;
            }
            set {
                this.purchaseOrderField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType purchaseConditions {
            get {
                return this.purchaseConditionsField;
            }
            set {
                this.purchaseConditionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_ConsignmentIdentificationType consignmentIdentification {
            get {
                return this.consignmentIdentificationField;
            }
            set {
                this.consignmentIdentificationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("receivingConditionInformation", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ReceivingConditionInformationType[] receivingConditionInformation {
            get {
                return this.receivingConditionInformationField;
            }
            set {
                this.receivingConditionInformationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("eComStringAttributeValuePairList", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public EcomStringAttributeValuePairListType[] avpList {
            get {
                return this.avpListField;
            }
            set {
                this.avpListField = value;
            }
        }
    }
}
