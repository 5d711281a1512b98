namespace TormeRo.Messaging.GS1.Model {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gs1:ecom:logistics_inventory_report:xsd:3")]
    public partial class LogisticsInventoryReportType : EcomDocumentType {
        
        private Ecom_EntityIdentificationType logisticsInventoryReportIdentificationField;
        
        private StructureTypeCodeType structureTypeCodeField;
        
        private TypeOfServiceTransactionCodeType typeOfServiceTransactionField;
        
        private TransactionalPartyType inventoryReportingPartyField;
        
        private TransactionalPartyType inventoryReportToPartyField;
        
        private DateTimeRangeType reportingPeriodField;
        
        private Ecom_DocumentReferenceType logisticsInventoryReportRequestField;
        
        private LogisticsInventoryReportInventoryLocationType[] logisticsInventoryReportInventoryLocationField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_EntityIdentificationType logisticsInventoryReportIdentification {
            get {
                return this.logisticsInventoryReportIdentificationField;
            }
            set {
                this.logisticsInventoryReportIdentificationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public StructureTypeCodeType structureTypeCode {
            get {
                return this.structureTypeCodeField;
            }
            set {
                this.structureTypeCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TypeOfServiceTransactionCodeType typeOfServiceTransaction {
            get {
                return this.typeOfServiceTransactionField;
            }
            set {
                this.typeOfServiceTransactionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalPartyType inventoryReportingParty {
            get {
                return this.inventoryReportingPartyField;
            }
            set {
                this.inventoryReportingPartyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalPartyType inventoryReportToParty {
            get {
                return this.inventoryReportToPartyField;
            }
            set {
                this.inventoryReportToPartyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DateTimeRangeType reportingPeriod {
            get {
                return this.reportingPeriodField;
            }
            set {
                this.reportingPeriodField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType logisticsInventoryReportRequest {
            get {
                return this.logisticsInventoryReportRequestField;
            }
            set {
                this.logisticsInventoryReportRequestField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("logisticsInventoryReportInventoryLocation", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LogisticsInventoryReportInventoryLocationType[] logisticsInventoryReportInventoryLocation {
            get {
                return this.logisticsInventoryReportInventoryLocationField;
            }
            set {
                this.logisticsInventoryReportInventoryLocationField = value;
            }
        }
    }
}
