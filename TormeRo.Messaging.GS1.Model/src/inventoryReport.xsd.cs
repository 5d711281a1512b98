namespace TormeRo.Messaging.GS1.Model {
    using System.Xml.Serialization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gs1:ecom:inventory_report:xsd:3")]
    public class InventoryReportType : EcomDocumentType {
        
        private EntityIdentificationType inventoryReportIdentificationField;
        
        private InventoryReportTypeEnumerationType inventoryReportTypeCodeField;
        
        private StructureTypeCodeType structureTypeCodeField;
        
        private TransactionalPartyType inventoryReportToPartyField;
        
        private TransactionalPartyType inventoryReportingPartyField;
        
        private DateTimeRangeType reportingPeriodField;
        
        private InventoryItemLocationInformationType[] inventoryItemLocationInformationField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EntityIdentificationType inventoryReportIdentification {
            get {
                return this.inventoryReportIdentificationField;
            }
            set {
                this.inventoryReportIdentificationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public InventoryReportTypeEnumerationType inventoryReportTypeCode {
            get {
                return this.inventoryReportTypeCodeField;
            }
            set {
                this.inventoryReportTypeCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public StructureTypeCodeType structureTypeCode {
            get {
                return this.structureTypeCodeField;
            }
            set {
                this.structureTypeCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalPartyType inventoryReportToParty {
            get {
                return this.inventoryReportToPartyField;
            }
            set {
                this.inventoryReportToPartyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalPartyType inventoryReportingParty {
            get {
                return this.inventoryReportingPartyField;
            }
            set {
                this.inventoryReportingPartyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DateTimeRangeType reportingPeriod {
            get {
                return this.reportingPeriodField;
            }
            set {
                this.reportingPeriodField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("inventoryItemLocationInformation", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public InventoryItemLocationInformationType[] inventoryItemLocationInformation {
            get {
                return this.inventoryItemLocationInformationField;
            }
            set {
                this.inventoryItemLocationInformationField = value;
            }
        }
    }
}
