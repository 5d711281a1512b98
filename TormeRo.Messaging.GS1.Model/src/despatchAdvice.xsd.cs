namespace TormeRo.Messaging.GS1.Model {
    using System.Xml.Serialization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gs1:ecom:despatch_advice:xsd:3")]
    public class DespatchAdviceType : EcomDocumentType {
        
        private Ecom_EntityIdentificationType despatchAdviceIdentificationField;
        
        private DeliveryTypeCodeType deliveryTypeCodeField;
        
        private string[] rackIDAtPickUpLocationField;
        
        private AmountType totalDepositAmountField;
        
        private Description500Type noteField;
        
        private TransactionalPartyType receiverField;
        
        private TransactionalPartyType shipperField;
        
        private TransactionalPartyType buyerField;
        
        private TransactionalPartyType sellerField;
        
        private TransactionalPartyType shipToField;
        
        private TransactionalPartyType inventoryLocationField;
        
        private TransactionalPartyType shipFromField;
        
        private TransactionalPartyType pickUpLocationField;
        
        private TransactionalPartyType carrierField;
        
        private TransactionalPartyType ultimateConsigneeField;
        
        private TransactionalPartyType freightForwarderField;
        
        private TransactionalPartyType invoiceeField;
        
        private TransactionalPartyType logisticServiceProviderField;
        
        private DespatchInformationType despatchInformationField;
        
        private DespatchAdviceTransportInformationType despatchAdviceTransportInformationField;
        
        private EndCustomerRelatedDetailsType endCustomerRelatedDetailsField;
        
        private DespatchAdviceTotalsType despatchAdviceTotalsField;
        
        private Ecom_DocumentReferenceType deliveryNoteField;
        
        private Ecom_DocumentReferenceType purchaseOrderField;
        
        private Ecom_DocumentReferenceType contractField;
        
        private Ecom_DocumentReferenceType declarantsCustomsIdentityField;
        
        private Ecom_DocumentReferenceType productCertificationField;
        
        private Ecom_DocumentReferenceType specificationField;
        
        private Ecom_DocumentReferenceType purchaseConditionsField;
        
        private Ecom_DocumentReferenceType blanketOrderField;
        
        private Ecom_DocumentReferenceType orderResponseField;
        
        private Ecom_DocumentReferenceType promotionalDealField;
        
        private Ecom_DocumentReferenceType deliveryScheduleField;
        
        private Ecom_DocumentReferenceType transportInstructionField;
        
        private Ecom_DocumentReferenceType returnsInstructionField;
        
        private Ecom_DocumentReferenceType invoiceField;
        
        private Ecom_DocumentReferenceType customerDocumentReferenceField;
        
        private SplitDeliveryReferenceType splitDeliveryReferenceField;
        
        private TransactionalGenericReferenceType[] transactionalGenericReferenceField;
        
        private DespatchAdviceLogisticUnitType[] despatchAdviceLogisticUnitField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_EntityIdentificationType despatchAdviceIdentification {
            get {
                return this.despatchAdviceIdentificationField;
            }
            set {
                this.despatchAdviceIdentificationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DeliveryTypeCodeType deliveryTypeCode {
            get {
                return this.deliveryTypeCodeField;
            }
            set {
                this.deliveryTypeCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("rackIDAtPickUpLocation", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string[] rackIDAtPickUpLocation {
            get {
                return this.rackIDAtPickUpLocationField;
            }
            set {
                this.rackIDAtPickUpLocationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AmountType totalDepositAmount {
            get {
                return this.totalDepositAmountField;
            }
            set {
                this.totalDepositAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Description500Type note {
            get {
                return this.noteField;
            }
            set {
                this.noteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalPartyType receiver {
            get {
                return this.receiverField;
            }
            set {
                this.receiverField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalPartyType shipper {
            get {
                return this.shipperField;
            }
            set {
                this.shipperField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalPartyType buyer {
            get {
                return this.buyerField;
            }
            set {
                this.buyerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalPartyType seller {
            get {
                return this.sellerField;
            }
            set {
                this.sellerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalPartyType shipTo {
            get {
                return this.shipToField;
            }
            set {
                this.shipToField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalPartyType inventoryLocation {
            get {
                return this.inventoryLocationField;
            }
            set {
                this.inventoryLocationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalPartyType shipFrom {
            get {
                return this.shipFromField;
            }
            set {
                this.shipFromField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalPartyType pickUpLocation {
            get {
                return this.pickUpLocationField;
            }
            set {
                this.pickUpLocationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalPartyType carrier {
            get {
                return this.carrierField;
            }
            set {
                this.carrierField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalPartyType ultimateConsignee {
            get {
                return this.ultimateConsigneeField;
            }
            set {
                this.ultimateConsigneeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalPartyType freightForwarder {
            get {
                return this.freightForwarderField;
            }
            set {
                this.freightForwarderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalPartyType invoicee {
            get {
                return this.invoiceeField;
            }
            set {
                this.invoiceeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalPartyType logisticServiceProvider {
            get {
                return this.logisticServiceProviderField;
            }
            set {
                this.logisticServiceProviderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DespatchInformationType despatchInformation {
            get {
                return this.despatchInformationField;
            }
            set {
                this.despatchInformationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DespatchAdviceTransportInformationType despatchAdviceTransportInformation {
            get {
                return this.despatchAdviceTransportInformationField;
            }
            set {
                this.despatchAdviceTransportInformationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EndCustomerRelatedDetailsType endCustomerRelatedDetails {
            get {
                return this.endCustomerRelatedDetailsField;
            }
            set {
                this.endCustomerRelatedDetailsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DespatchAdviceTotalsType despatchAdviceTotals {
            get {
                return this.despatchAdviceTotalsField;
            }
            set {
                this.despatchAdviceTotalsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType deliveryNote {
            get {
                return this.deliveryNoteField;
            }
            set {
                this.deliveryNoteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType purchaseOrder {
            get {
                return this.purchaseOrderField;
            }
            set {
                this.purchaseOrderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType contract {
            get {
                return this.contractField;
            }
            set {
                this.contractField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType declarantsCustomsIdentity {
            get {
                return this.declarantsCustomsIdentityField;
            }
            set {
                this.declarantsCustomsIdentityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType productCertification {
            get {
                return this.productCertificationField;
            }
            set {
                this.productCertificationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType specification {
            get {
                return this.specificationField;
            }
            set {
                this.specificationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType purchaseConditions {
            get {
                return this.purchaseConditionsField;
            }
            set {
                this.purchaseConditionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType blanketOrder {
            get {
                return this.blanketOrderField;
            }
            set {
                this.blanketOrderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType orderResponse {
            get {
                return this.orderResponseField;
            }
            set {
                this.orderResponseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType promotionalDeal {
            get {
                return this.promotionalDealField;
            }
            set {
                this.promotionalDealField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType deliverySchedule {
            get {
                return this.deliveryScheduleField;
            }
            set {
                this.deliveryScheduleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType transportInstruction {
            get {
                return this.transportInstructionField;
            }
            set {
                this.transportInstructionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType returnsInstruction {
            get {
                return this.returnsInstructionField;
            }
            set {
                this.returnsInstructionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType invoice {
            get {
                return this.invoiceField;
            }
            set {
                this.invoiceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType customerDocumentReference {
            get {
                return this.customerDocumentReferenceField;
            }
            set {
                this.customerDocumentReferenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SplitDeliveryReferenceType splitDeliveryReference {
            get {
                return this.splitDeliveryReferenceField;
            }
            set {
                this.splitDeliveryReferenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("transactionalGenericReference", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalGenericReferenceType[] transactionalGenericReference {
            get {
                return this.transactionalGenericReferenceField;
            }
            set {
                this.transactionalGenericReferenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("despatchAdviceLogisticUnit", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DespatchAdviceLogisticUnitType[] despatchAdviceLogisticUnit {
            get {
                return this.despatchAdviceLogisticUnitField;
            }
            set {
                this.despatchAdviceLogisticUnitField = value;
            }
        }
    }
}
