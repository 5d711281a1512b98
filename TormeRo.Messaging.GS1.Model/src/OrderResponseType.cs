namespace TormeRo.Messaging.GS1.Model {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gs1:ecom:order_response:xsd:3")]
    public partial class OrderResponseType : EcomDocumentType {
        
        private Ecom_EntityIdentificationType orderResponseIdentificationField;
        
        private ResponseStatusCodeType responseStatusCodeField;
        
        private ErrorOrWarningCodeType[] orderResponseReasonCodeField;
        
        private AmountType totalMonetaryAmountExcludingTaxesField;
        
        private AmountType totalMonetaryAmountIncludingTaxesField;
        
        private AmountType totalTaxAmountField;
        
        private Description500Type noteField;
        
        private TransactionalPartyType buyerField;
        
        private TransactionalPartyType sellerField;
        
        private TransactionalPartyType billToField;
        
        private TransactionalPartyType shipToField;
        
        private OrderLogisticalDateInformationType amendedDateTimeValueField;
        
        private AllowanceChargeType[] allowanceChargeField;
        
        private Ecom_DocumentReferenceType originalOrderField;
        
        private Ecom_DocumentReferenceType salesOrderField;
        
        private DeliveryTermsType deliveryTermsField;
        
        private OrderResponseLineItemType[] orderResponseLineItemField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_EntityIdentificationType orderResponseIdentification {
            get {
                return this.orderResponseIdentificationField;
            }
            set {
                this.orderResponseIdentificationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ResponseStatusCodeType responseStatusCode {
            get {
                return this.responseStatusCodeField;
            }
            set {
                this.responseStatusCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("orderResponseReasonCode", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ErrorOrWarningCodeType[] orderResponseReasonCode {
            get {
                return this.orderResponseReasonCodeField;
            }
            set {
                this.orderResponseReasonCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AmountType totalMonetaryAmountExcludingTaxes {
            get {
                return this.totalMonetaryAmountExcludingTaxesField;
            }
            set {
                this.totalMonetaryAmountExcludingTaxesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AmountType totalMonetaryAmountIncludingTaxes {
            get {
                return this.totalMonetaryAmountIncludingTaxesField;
            }
            set {
                this.totalMonetaryAmountIncludingTaxesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AmountType totalTaxAmount {
            get {
                return this.totalTaxAmountField;
            }
            set {
                this.totalTaxAmountField = value;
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
        public TransactionalPartyType buyer {
            get {
                return this.buyerField;
            }
            set {
                this.buyerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalPartyType seller {
            get {
                return this.sellerField;
            }
            set {
                this.sellerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalPartyType billTo {
            get {
                return this.billToField;
            }
            set {
                this.billToField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalPartyType shipTo {
            get {
                return this.shipToField;
            }
            set {
                this.shipToField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public OrderLogisticalDateInformationType amendedDateTimeValue {
            get {
                return this.amendedDateTimeValueField;
            }
            set {
                this.amendedDateTimeValueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("allowanceCharge", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AllowanceChargeType[] allowanceCharge {
            get {
                return this.allowanceChargeField;
            }
            set {
                this.allowanceChargeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType originalOrder {
            get {
                return this.originalOrderField;
            }
            set {
                this.originalOrderField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType salesOrder {
            get {
                return this.salesOrderField;
            }
            set {
                this.salesOrderField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DeliveryTermsType deliveryTerms {
            get {
                return this.deliveryTermsField;
            }
            set {
                this.deliveryTermsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("orderResponseLineItem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public OrderResponseLineItemType[] orderResponseLineItem {
            get {
                return this.orderResponseLineItemField;
            }
            set {
                this.orderResponseLineItemField = value;
            }
        }
    }
}
