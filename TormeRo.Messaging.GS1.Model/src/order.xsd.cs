namespace TormeRo.Messaging.GS1.Model {
    using System.Xml.Serialization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gs1:ecom:order:xsd:3")]
    [System.Xml.Serialization.XmlRootAttribute("orderMessage", Namespace="urn:gs1:ecom:order:xsd:3", IsNullable=false)]
    public class OrderMessageType {
        
        private StandardBusinessDocumentHeader standardBusinessDocumentHeaderField;
        
        private OrderType[] orderField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.unece.org/cefact/namespaces/StandardBusinessDocumentHeader")]
        public StandardBusinessDocumentHeader StandardBusinessDocumentHeader {
            get {
                return this.standardBusinessDocumentHeaderField;
            }
            set {
                this.standardBusinessDocumentHeaderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("order", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public OrderType[] order {
            get {
                return this.orderField;
            }
            set {
                this.orderField = value;
            }
        }
    }
}
