namespace TormeRo.Messaging.GS1.Model {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gs1:ecom:order:xsd:3")]
    public partial class OrderType : EcomDocumentType {
        
        private Ecom_EntityIdentificationType orderIdentificationField;
        
        private OrderTypeCodeType orderTypeCodeField;
        
        private bool isApplicationReceiptAcknowledgementRequiredField;
        
        private bool isApplicationReceiptAcknowledgementRequiredFieldSpecified;
        
        private OrderInstructionCodeType[] orderInstructionCodeField;
        
        private Description1000Type[] additionalOrderInstructionField;
        
        private bool isOrderFreeOfExciseTaxDutyField;
        
        private bool isOrderFreeOfExciseTaxDutyFieldSpecified;
        
        private AmountType totalMonetaryAmountExcludingTaxesField;
        
        private AmountType totalMonetaryAmountIncludingTaxesField;
        
        private AmountType totalTaxAmountField;
        
        private OrderEntryTypeCodeType orderEntryTypeField;
        
        private string orderPriorityField;
        
        private Description500Type noteField;
        
        private TransactionalPartyType buyerField;
        
        private TransactionalPartyType sellerField;
        
        private TransactionalPartyType billToField;
        
        private TransactionalPartyType pickupFromField;
        
        private OrderLogisticalInformationType orderLogisticalInformationField;
        
        private PaymentTermsType[] paymentTermsField;
        
        private AllowanceChargeType[] allowanceChargeField;
        
        private ReferencedOrderType[] referencedOrderField;
        
        private AdministrativeUnitType[] administrativeUnitField;
        
        private Ecom_DocumentReferenceType tradeAgreementField;
        
        private Ecom_DocumentReferenceType promotionalDealField;
        
        private Ecom_DocumentReferenceType quoteNumberField;
        
        private Ecom_DocumentReferenceType contractField;
        
        private Ecom_DocumentReferenceType customerDocumentReferenceField;
        
        private CurrencyExchangeRateInformationType currencyExchangeRateInformationField;
        
        private DeliveryTermsType deliveryTermsField;
        
        private TransactionalGenericReferenceType[] transactionalGenericReferenceField;
        
        private DateOptionalTimeType deliveryDateAccordingToScheduleField;
        
        private DateOptionalTimeType latestDeliveryDateField;
        
        private OrderLineItemType[] orderLineItemField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_EntityIdentificationType orderIdentification {
            get {
                return this.orderIdentificationField;
            }
            set {
                this.orderIdentificationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public OrderTypeCodeType orderTypeCode {
            get {
                return this.orderTypeCodeField;
            }
            set {
                this.orderTypeCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool isApplicationReceiptAcknowledgementRequired {
            get {
                return this.isApplicationReceiptAcknowledgementRequiredField;
            }
            set {
                this.isApplicationReceiptAcknowledgementRequiredField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isApplicationReceiptAcknowledgementRequiredSpecified {
            get {
                return this.isApplicationReceiptAcknowledgementRequiredFieldSpecified;
            }
            set {
                this.isApplicationReceiptAcknowledgementRequiredFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("orderInstructionCode", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public OrderInstructionCodeType[] orderInstructionCode {
            get {
                return this.orderInstructionCodeField;
            }
            set {
                this.orderInstructionCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("additionalOrderInstruction", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Description1000Type[] additionalOrderInstruction {
            get {
                return this.additionalOrderInstructionField;
            }
            set {
                this.additionalOrderInstructionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool isOrderFreeOfExciseTaxDuty {
            get {
                return this.isOrderFreeOfExciseTaxDutyField;
            }
            set {
                this.isOrderFreeOfExciseTaxDutyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isOrderFreeOfExciseTaxDutySpecified {
            get {
                return this.isOrderFreeOfExciseTaxDutyFieldSpecified;
            }
            set {
                this.isOrderFreeOfExciseTaxDutyFieldSpecified = value;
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
        public OrderEntryTypeCodeType orderEntryType {
            get {
                return this.orderEntryTypeField;
            }
            set {
                this.orderEntryTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string orderPriority {
            get {
                return this.orderPriorityField;
            }
            set {
                this.orderPriorityField = value;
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
        public TransactionalPartyType pickupFrom {
            get {
                return this.pickupFromField;
            }
            set {
                this.pickupFromField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public OrderLogisticalInformationType orderLogisticalInformation {
            get {
                return this.orderLogisticalInformationField;
            }
            set {
                this.orderLogisticalInformationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("paymentTerms", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PaymentTermsType[] paymentTerms {
            get {
                return this.paymentTermsField;
            }
            set {
                this.paymentTermsField = value;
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
        [System.Xml.Serialization.XmlElementAttribute("referencedOrder", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ReferencedOrderType[] referencedOrder {
            get {
                return this.referencedOrderField;
            }
            set {
                this.referencedOrderField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("administrativeUnit", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AdministrativeUnitType[] administrativeUnit {
            get {
                return this.administrativeUnitField;
            }
            set {
                this.administrativeUnitField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType tradeAgreement {
            get {
                return this.tradeAgreementField;
            }
            set {
                this.tradeAgreementField = value;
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
        public Ecom_DocumentReferenceType quoteNumber {
            get {
                return this.quoteNumberField;
            }
            set {
                this.quoteNumberField = value;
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
        public Ecom_DocumentReferenceType customerDocumentReference {
            get {
                return this.customerDocumentReferenceField;
            }
            set {
                this.customerDocumentReferenceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CurrencyExchangeRateInformationType currencyExchangeRateInformation {
            get {
                return this.currencyExchangeRateInformationField;
            }
            set {
                this.currencyExchangeRateInformationField = value;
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
        [System.Xml.Serialization.XmlElementAttribute("transactionalGenericReference", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalGenericReferenceType[] transactionalGenericReference {
            get {
                return this.transactionalGenericReferenceField;
            }
            set {
                this.transactionalGenericReferenceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DateOptionalTimeType deliveryDateAccordingToSchedule {
            get {
                return this.deliveryDateAccordingToScheduleField;
            }
            set {
                this.deliveryDateAccordingToScheduleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DateOptionalTimeType latestDeliveryDate {
            get {
                return this.latestDeliveryDateField;
            }
            set {
                this.latestDeliveryDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("orderLineItem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public OrderLineItemType[] orderLineItem {
            get {
                return this.orderLineItemField;
            }
            set {
                this.orderLineItemField = value;
            }
        }
    }
}
