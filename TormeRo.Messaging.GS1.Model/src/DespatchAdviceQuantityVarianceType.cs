namespace TormeRo.Messaging.GS1.Model {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gs1:ecom:despatch_advice:xsd:3")]
    public class DespatchAdviceQuantityVarianceType {
        
        private VarianceReasonCodeType varianceReasonCodeField;
        
        private QuantityType varianceQuantityField;
        
        private System.DateTime deliveryDateVarianceField;
        
        private bool deliveryDateVarianceFieldSpecified;
        
        private RemainingQuantityStatusCodeType remainingQuantityStatusCodeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public VarianceReasonCodeType varianceReasonCode {
            get {
                return this.varianceReasonCodeField;
            }
            set {
                this.varianceReasonCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public QuantityType varianceQuantity {
            get {
                return this.varianceQuantityField;
            }
            set {
                this.varianceQuantityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="date")]
        public System.DateTime deliveryDateVariance {
            get {
                return this.deliveryDateVarianceField;
            }
            set {
                this.deliveryDateVarianceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool deliveryDateVarianceSpecified {
            get {
                return this.deliveryDateVarianceFieldSpecified;
            }
            set {
                this.deliveryDateVarianceFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RemainingQuantityStatusCodeType remainingQuantityStatusCode {
            get {
                return this.remainingQuantityStatusCodeField;
            }
            set {
                this.remainingQuantityStatusCodeField = value;
            }
        }
    }
}
