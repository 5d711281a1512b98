namespace TormeRo.Messaging.GS1.Model
{
    /// <summary>
    /// Order an order refers to.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:order:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ReferencedOrderType
    {

        private CodeType orderRelationshipField;

        private Ecom_DocumentReferenceType documentReferenceField;

        /// <summary>
        /// The relation of the referenced order
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CodeType orderRelationship
        {
            get
            {
                return this.orderRelationshipField;
            }
            set
            {
                this.orderRelationshipField = value;
            }
        }

        /// <summary>
        /// The referenced order
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType documentReference
        {
            get
            {
                return this.documentReferenceField;
            }
            set
            {
                this.documentReferenceField = value;
            }
        }
    }

    /// <summary>
    /// Line of an order response.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:order_response:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class OrderResponseLineItemType
    {

        private string lineItemNumberField;

        private LineItemActionCodeType lineItemActionCodeField;

        private QuantityType confirmedQuantityField;

        private string originalOrderLineItemNumberField;

        private TransactionalTradeItemType transactionalTradeItemField;

        /// <summary>
        /// The number of the line
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "positiveInteger")]
        public string lineItemNumber
        {
            get
            {
                return this.lineItemNumberField;
            }
            set
            {
                this.lineItemNumberField = value;
            }
        }

        /// <summary>
        /// The action on the line
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LineItemActionCodeType lineItemActionCode
        {
            get
            {
                return this.lineItemActionCodeField;
            }
            set
            {
                this.lineItemActionCodeField = value;
            }
        }

        /// <summary>
        /// The confirmed quantity
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public QuantityType confirmedQuantity
        {
            get
            {
                return this.confirmedQuantityField;
            }
            set
            {
                this.confirmedQuantityField = value;
            }
        }

        /// <summary>
        /// The number of the order line answered
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "positiveInteger")]
        public string originalOrderLineItemNumber
        {
            get
            {
                return this.originalOrderLineItemNumberField;
            }
            set
            {
                this.originalOrderLineItemNumberField = value;
            }
        }

        /// <summary>
        /// The trade item
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalTradeItemType transactionalTradeItem
        {
            get
            {
                return this.transactionalTradeItemField;
            }
            set
            {
                this.transactionalTradeItemField = value;
            }
        }
    }

    /// <summary>
    /// Transport that delivered the goods received.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:receiving_advice:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ReceivingAdviceTransportInformationType
    {

        private IdentifierType transportMeansIDField;

        private TransportModeCodeType transportModeCodeField;

        private IdentifierType routeIDField;

        /// <summary>
        /// The identification of the means of transport
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IdentifierType transportMeansID
        {
            get
            {
                return this.transportMeansIDField;
            }
            set
            {
                this.transportMeansIDField = value;
            }
        }

        /// <summary>
        /// The mode of transport
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransportModeCodeType transportModeCode
        {
            get
            {
                return this.transportModeCodeField;
            }
            set
            {
                this.transportModeCodeField = value;
            }
        }

        /// <summary>
        /// The route of the transport
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IdentifierType routeID
        {
            get
            {
                return this.routeIDField;
            }
            set
            {
                this.routeIDField = value;
            }
        }
    }

    /// <summary>
    /// Trade item held at an inventory location.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:inventory_report:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class InventoryItemLocationInformationType
    {

        private TransactionalPartyType inventoryLocationField;

        private TransactionalTradeItemType transactionalTradeItemField;

        /// <summary>
        /// The inventory location
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalPartyType inventoryLocation
        {
            get
            {
                return this.inventoryLocationField;
            }
            set
            {
                this.inventoryLocationField = value;
            }
        }

        /// <summary>
        /// The trade item and its quantity
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalTradeItemType transactionalTradeItem
        {
            get
            {
                return this.transactionalTradeItemField;
            }
            set
            {
                this.transactionalTradeItemField = value;
            }
        }
    }

    /// <summary>
    /// Inventory status and events at a location.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:logistics_inventory_report:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class LogisticsInventoryReportInventoryLocationType
    {

        private TransactionalPartyType inventoryLocationField;

        private TradeItemInventoryStatusType[] tradeItemInventoryStatusField;

        private TradeItemInventoryEventType[] tradeItemInventoryEventField;

        /// <summary>
        /// The inventory location
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalPartyType inventoryLocation
        {
            get
            {
                return this.inventoryLocationField;
            }
            set
            {
                this.inventoryLocationField = value;
            }
        }

        /// <summary>
        /// The status of the trade items
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("tradeItemInventoryStatus", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TradeItemInventoryStatusType[] tradeItemInventoryStatus
        {
            get
            {
                return this.tradeItemInventoryStatusField;
            }
            set
            {
                this.tradeItemInventoryStatusField = value;
            }
        }

        /// <summary>
        /// The events of the trade items
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("tradeItemInventoryEvent", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TradeItemInventoryEventType[] tradeItemInventoryEvent
        {
            get
            {
                return this.tradeItemInventoryEventField;
            }
            set
            {
                this.tradeItemInventoryEventField = value;
            }
        }
    }

    /// <summary>
    /// Status of a trade item in inventory.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:logistics_inventory_report:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TradeItemInventoryStatusType : TransactionalTradeItemType
    {

        private InventoryDispositionCodeType inventoryDispositionCodeField;

        private LogisticUnitReferenceType[] logisticUnitReferenceField;

        /// <summary>
        /// The disposition of the inventory
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public InventoryDispositionCodeType inventoryDispositionCode
        {
            get
            {
                return this.inventoryDispositionCodeField;
            }
            set
            {
                this.inventoryDispositionCodeField = value;
            }
        }

        /// <summary>
        /// The logistic units holding the trade item
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("logisticUnitReference", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LogisticUnitReferenceType[] logisticUnitReference
        {
            get
            {
                return this.logisticUnitReferenceField;
            }
            set
            {
                this.logisticUnitReferenceField = value;
            }
        }
    }

    /// <summary>
    /// Event on a trade item in inventory.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:logistics_inventory_report:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TradeItemInventoryEventType : TransactionalTradeItemType
    {

        private System.DateTime eventDateTimeField;

        private InventoryDispositionCodeType inventoryDispositionCodeField;

        private LogisticUnitReferenceType[] logisticUnitReferenceField;

        /// <summary>
        /// The date / time of the event
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime eventDateTime
        {
            get
            {
                return this.eventDateTimeField;
            }
            set
            {
                this.eventDateTimeField = value;
            }
        }

        /// <summary>
        /// The disposition of the inventory
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public InventoryDispositionCodeType inventoryDispositionCode
        {
            get
            {
                return this.inventoryDispositionCodeField;
            }
            set
            {
                this.inventoryDispositionCodeField = value;
            }
        }

        /// <summary>
        /// The logistic units holding the trade item
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("logisticUnitReference", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LogisticUnitReferenceType[] logisticUnitReference
        {
            get
            {
                return this.logisticUnitReferenceField;
            }
            set
            {
                this.logisticUnitReferenceField = value;
            }
        }
    }

    /// <summary>
    /// Location an inventory report is requested for.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:logistics_inventory_report_request:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class LogisticsInventoryRequestLocationType
    {

        private TransactionalPartyType inventoryLocationField;

        private TransactionalTradeItemType[] transactionalTradeItemField;

        /// <summary>
        /// The inventory location
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalPartyType inventoryLocation
        {
            get
            {
                return this.inventoryLocationField;
            }
            set
            {
                this.inventoryLocationField = value;
            }
        }

        /// <summary>
        /// The trade items requested
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("transactionalTradeItem", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalTradeItemType[] transactionalTradeItem
        {
            get
            {
                return this.transactionalTradeItemField;
            }
            set
            {
                this.transactionalTradeItemField = value;
            }
        }
    }
}
