namespace TormeRo.Messaging.GS1.Model {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gs1:ecom:receiving_advice:xsd:3")]
    public partial class ReceivingAdviceType : EcomDocumentType {
        
        private Ecom_EntityIdentificationType receivingAdviceIdentificationField;
        
        private System.DateTime receivingDateTimeField;
        
        private GoodsReceiptReportingCodeType reportingCodeField;
        
        private System.DateTime despatchAdviceDeliveryDateTimeField;
        
        private bool despatchAdviceDeliveryDateTimeFieldSpecified;
        
        private AmountType totalDepositAmountField;
        
        private System.DateTime paymentDateTimeField;
        
        private bool paymentDateTimeFieldSpecified;
        
        private Description500Type noteField;
        
        private TransactionalPartyType shipperField;
        
        private TransactionalPartyType receiverField;
        
        private TransactionalPartyType buyerField;
        
        private TransactionalPartyType sellerField;
        
        private TransactionalPartyType shipToField;
        
        private TransactionalPartyType shipFromField;
        
        private TransactionalPartyType inventoryLocationField;
        
        private TransactionalPartyType carrierField;
        
        private ReceivingAdviceTransportInformationType receivingAdviceTransportInformationField;
        
        private Ecom_DocumentReferenceType billOfLadingNumberField;
        
        private Ecom_DocumentReferenceType despatchAdviceField;
        
        private Ecom_DocumentReferenceType purchaseOrderField;
        
        private Ecom_DocumentReferenceType deliveryNoteField;
        
        private Ecom_ShipmentIdentificationType shipmentIdentificationField;
        
        private Ecom_ConsignmentIdentificationType consignmentIdentificationField;
        
        private ReceivingAdviceLogisticUnitType[] receivingAdviceLogisticUnitField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_EntityIdentificationType receivingAdviceIdentification {
            get {
                return this.receivingAdviceIdentificationField;
            }
            set {
                this.receivingAdviceIdentificationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime receivingDateTime {
            get {
                return this.receivingDateTimeField;
            }
            set {
                this.receivingDateTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GoodsReceiptReportingCodeType reportingCode {
            get {
                return this.reportingCodeField;
            }
            set {
                this.reportingCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime despatchAdviceDeliveryDateTime {
            get {
                return this.despatchAdviceDeliveryDateTimeField;
            }
            set {
                this.despatchAdviceDeliveryDateTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool despatchAdviceDeliveryDateTimeSpecified {
            get {
                return this.despatchAdviceDeliveryDateTimeFieldSpecified;
            }
            set {
                this.despatchAdviceDeliveryDateTimeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AmountType totalDepositAmount {
            get {
                return this.totalDepositAmountField;
            }
            set {
                this.totalDepositAmountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime paymentDateTime {
            get {
                return this.paymentDateTimeField;
            }
            set {
                this.paymentDateTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool paymentDateTimeSpecified {
            get {
                return this.paymentDateTimeFieldSpecified;
            }
            set {
                this.paymentDateTimeFieldSpecified = value;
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
        public TransactionalPartyType shipper {
            get {
                return this.shipperField;
            }
            set {
                this.shipperField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalPartyType receiver {
            get {
                return this.receiverField;
            }
            set {
                this.receiverField = value;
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
        public TransactionalPartyType shipFrom {
            get {
                return this.shipFromField;
            }
            set {
                this.shipFromField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalPartyType inventoryLocation {
            get {
                return this.inventoryLocationField;
            }
            set {
                this.inventoryLocationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalPartyType carrier {
            get {
                return this.carrierField;
            }
            set {
                this.carrierField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ReceivingAdviceTransportInformationType receivingAdviceTransportInformation {
            get {
                return this.receivingAdviceTransportInformationField;
            }
            set {
                this.receivingAdviceTransportInformationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType billOfLadingNumber {
            get {
                return this.billOfLadingNumberField;
            }
            set {
                this.billOfLadingNumberField = value;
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
        public Ecom_ShipmentIdentificationType shipmentIdentification {
            get {
                return this.shipmentIdentificationField;
            }
            set {
                this.shipmentIdentificationField = value;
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
        [System.Xml.Serialization.XmlElementAttribute("receivingAdviceLogisticUnit", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ReceivingAdviceLogisticUnitType[] receivingAdviceLogisticUnit {
            get {
                return this.receivingAdviceLogisticUnitField;
            }
            set {
                this.receivingAdviceLogisticUnitField = value;
            }
        }
    }
}
