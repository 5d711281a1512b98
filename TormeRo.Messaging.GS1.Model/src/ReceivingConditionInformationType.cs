namespace TormeRo.Messaging.GS1.Model {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gs1:ecom:receiving_advice:xsd:3")]
    public class ReceivingConditionInformationType {
        
        private ReceivingConditionCodeType receivingConditionCodeField;
        
        private QuantityType receivingConditionQuantityField;
        
        private InventoryDispositionCodeType receivedGoodsDispositionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ReceivingConditionCodeType receivingConditionCode {
            get {
                return this.receivingConditionCodeField;
            }
            set {
                this.receivingConditionCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public QuantityType receivingConditionQuantity {
            get {
                return this.receivingConditionQuantityField;
            }
            set {
                this.receivingConditionQuantityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public InventoryDispositionCodeType receivedGoodsDisposition {
            get {
                return this.receivedGoodsDispositionField;
            }
            set {
                this.receivedGoodsDispositionField = value;
            }
        }
    }
}
