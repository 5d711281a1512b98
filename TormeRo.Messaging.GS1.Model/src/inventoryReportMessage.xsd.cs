namespace TormeRo.Messaging.GS1.Model {
    using System.Xml.Serialization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gs1:ecom:inventory_report:xsd:3")]
    [System.Xml.Serialization.XmlRootAttribute("inventoryReportMessage", Namespace="urn:gs1:ecom:inventory_report:xsd:3", IsNullable=false)]
    public class InventoryReportMessageType {
        
        private StandardBusinessDocumentHeader standardBusinessDocumentHeaderField;
        
        private InventoryReportType[] inventoryReportField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.unece.org/cefact/namespaces/StandardBusinessDocumentHeader")]
        public StandardBusinessDocumentHeader StandardBusinessDocumentHeader {
            get {
                return this.standardBusinessDocumentHeaderField;
            }
            set {
                this.standardBusinessDocumentHeaderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("inventoryReport", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public InventoryReportType[] inventoryReport {
            get {
                return this.inventoryReportField;
            }
            set {
                this.inventoryReportField = value;
            }
        }
    }
}
