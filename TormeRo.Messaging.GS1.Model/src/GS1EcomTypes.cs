namespace TormeRo.Messaging.GS1.Model
{
    /// <summary>
    /// Identification of a party by its GLN.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:ecom_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Ecom_PartyIdentificationType
    {

        private string glnField;

        /// <summary>
        /// The GLN of the party
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string gln
        {
            get
            {
                return this.glnField;
            }
            set
            {
                this.glnField = value;
            }
        }
    }

    /// <summary>
    /// Party of a transaction: its GLN, address and contacts.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:shared:shared_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TransactionalPartyType
    {

        private string glnField;

        private AddressType addressField;

        private ContactType[] contactField;

        /// <summary>
        /// The GLN of the party
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string gln
        {
            get
            {
                return this.glnField;
            }
            set
            {
                this.glnField = value;
            }
        }

        /// <summary>
        /// The address of the party
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AddressType address
        {
            get
            {
                return this.addressField;
            }
            set
            {
                this.addressField = value;
            }
        }

        /// <summary>
        /// The contacts of the party
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("contact", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ContactType[] contact
        {
            get
            {
                return this.contactField;
            }
            set
            {
                this.contactField = value;
            }
        }
    }

    /// <summary>
    /// Identification of a document and its owner.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:ecom_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Ecom_EntityIdentificationType
    {

        private string entityIdentificationField;

        private Ecom_PartyIdentificationType contentOwnerField;

        /// <summary>
        /// The identifier
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string entityIdentification
        {
            get
            {
                return this.entityIdentificationField;
            }
            set
            {
                this.entityIdentificationField = value;
            }
        }

        /// <summary>
        /// The party that owns the identifier
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_PartyIdentificationType contentOwner
        {
            get
            {
                return this.contentOwnerField;
            }
            set
            {
                this.contentOwnerField = value;
            }
        }
    }

    /// <summary>
    /// Reference to a document.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:ecom_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Ecom_DocumentReferenceType
    {

        private System.DateTime creationDateTimeField;

        private bool creationDateTimeFieldSpecified;

        private string entityIdentificationField;

        private Ecom_PartyIdentificationType contentOwnerField;

        /// <summary>
        /// The creation date / time of the referenced document
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime creationDateTime
        {
            get
            {
                return this.creationDateTimeField;
            }
            set
            {
                this.creationDateTimeField = value;
            }
        }

        /// <summary>
        /// True if <see cref="creationDateTime"/> is specified
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool creationDateTimeSpecified
        {
            get
            {
                return this.creationDateTimeFieldSpecified;
            }
            set
            {
                this.creationDateTimeFieldSpecified = value;
            }
        }

        /// <summary>
        /// The identifier of the referenced document
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string entityIdentification
        {
            get
            {
                return this.entityIdentificationField;
            }
            set
            {
                this.entityIdentificationField = value;
            }
        }

        /// <summary>
        /// The party that owns the identifier
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_PartyIdentificationType contentOwner
        {
            get
            {
                return this.contentOwnerField;
            }
            set
            {
                this.contentOwnerField = value;
            }
        }
    }

    /// <summary>
    /// Reference to a document of a given type.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:ecom_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TransactionalGenericReferenceType
    {

        private System.DateTime creationDateTimeField;

        private bool creationDateTimeFieldSpecified;

        private string entityIdentificationField;

        private CodeType transactionalReferenceTypeCodeField;

        /// <summary>
        /// The creation date / time of the referenced document
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime creationDateTime
        {
            get
            {
                return this.creationDateTimeField;
            }
            set
            {
                this.creationDateTimeField = value;
            }
        }

        /// <summary>
        /// True if <see cref="creationDateTime"/> is specified
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool creationDateTimeSpecified
        {
            get
            {
                return this.creationDateTimeFieldSpecified;
            }
            set
            {
                this.creationDateTimeFieldSpecified = value;
            }
        }

        /// <summary>
        /// The identifier of the referenced document
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string entityIdentification
        {
            get
            {
                return this.entityIdentificationField;
            }
            set
            {
                this.entityIdentificationField = value;
            }
        }

        /// <summary>
        /// The type of the referenced document
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CodeType transactionalReferenceTypeCode
        {
            get
            {
                return this.transactionalReferenceTypeCodeField;
            }
            set
            {
                this.transactionalReferenceTypeCodeField = value;
            }
        }
    }

    /// <summary>
    /// Identification of a trade item by its GTIN.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TransactionalTradeItemType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TradeItemInventoryStatusType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TradeItemInventoryEventType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:ecom_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Ecom_TradeItemIdentificationType
    {

        private string gtinField;

        /// <summary>
        /// The GTIN of the trade item
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string gtin
        {
            get
            {
                return this.gtinField;
            }
            set
            {
                this.gtinField = value;
            }
        }
    }

    /// <summary>
    /// Identification of an individual asset by its GIAI.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:ecom_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Ecom_IndividualAssetIdentificationType
    {

        private string giaiField;

        /// <summary>
        /// The GIAI of the asset
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string giai
        {
            get
            {
                return this.giaiField;
            }
            set
            {
                this.giaiField = value;
            }
        }
    }

    /// <summary>
    /// Logistic unit and the quantity of trade items it holds.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:logistics_inventory_report:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class LogisticUnitReferenceType : Ecom_LogisticUnitIdentificationType
    {

        private QuantityType tradeItemQuantityField;

        /// <summary>
        /// The quantity of trade items in the logistic unit
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public QuantityType tradeItemQuantity
        {
            get
            {
                return this.tradeItemQuantityField;
            }
            set
            {
                this.tradeItemQuantityField = value;
            }
        }
    }

    /// <summary>
    /// Value of a named attribute.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:ecom_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class EcomStringAttributeValuePairListType
    {

        private string attributeNameField;

        private string valueField;

        /// <summary>
        /// The name of the attribute
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string attributeName
        {
            get
            {
                return this.attributeNameField;
            }
            set
            {
                this.attributeNameField = value;
            }
        }

        /// <summary>
        /// The value
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <summary>
    /// Classification of a trade item.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:ecom_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TradeItemClassificationType
    {

        private string gpcCategoryCodeField;

        /// <summary>
        /// The GPC brick of the trade item
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string gpcCategoryCode
        {
            get
            {
                return this.gpcCategoryCodeField;
            }
            set
            {
                this.gpcCategoryCodeField = value;
            }
        }
    }

    /// <summary>
    /// Identification key of a trade item instance and its data carrier.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:ecom_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TransactionalItemDataCarrierAndIdentificationType
    {

        private string gs1TransactionalItemIdentificationKeyField;

        private CodeType dataCarrierField;

        /// <summary>
        /// The identification key
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string gs1TransactionalItemIdentificationKey
        {
            get
            {
                return this.gs1TransactionalItemIdentificationKeyField;
            }
            set
            {
                this.gs1TransactionalItemIdentificationKeyField = value;
            }
        }

        /// <summary>
        /// The data carrier of the key
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CodeType dataCarrier
        {
            get
            {
                return this.dataCarrierField;
            }
            set
            {
                this.dataCarrierField = value;
            }
        }
    }

    /// <summary>
    /// Organic information of a trade item.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:ecom_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TransactionalItemOrganicInformationType
    {

        private bool isTradeItemOrganicField;

        /// <summary>
        /// Whether the trade item is organic
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool isTradeItemOrganic
        {
            get
            {
                return this.isTradeItemOrganicField;
            }
            set
            {
                this.isTradeItemOrganicField = value;
            }
        }
    }

    /// <summary>
    /// Waste of a trade item.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:ecom_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class WasteDetailsType
    {

        private string wasteIdentificationField;

        /// <summary>
        /// The identification of the waste
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string wasteIdentification
        {
            get
            {
                return this.wasteIdentificationField;
            }
            set
            {
                this.wasteIdentificationField = value;
            }
        }
    }

    /// <summary>
    /// Terms of payment.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:ecom_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class PaymentTermsType
    {

        private CodeType paymentTermsEventCodeField;

        private CodeType paymentTermsTypeCodeField;

        /// <summary>
        /// The event the payment terms start from
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CodeType paymentTermsEventCode
        {
            get
            {
                return this.paymentTermsEventCodeField;
            }
            set
            {
                this.paymentTermsEventCodeField = value;
            }
        }

        /// <summary>
        /// The type of the payment terms
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CodeType paymentTermsTypeCode
        {
            get
            {
                return this.paymentTermsTypeCodeField;
            }
            set
            {
                this.paymentTermsTypeCodeField = value;
            }
        }
    }

    /// <summary>
    /// Requested dates of an order.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:ecom_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class OrderLogisticalDateInformationType
    {

        private DateOptionalTimeType requestedDeliveryDateTimeField;

        private DateOptionalTimeType requestedShipDateTimeField;

        /// <summary>
        /// The requested delivery date
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DateOptionalTimeType requestedDeliveryDateTime
        {
            get
            {
                return this.requestedDeliveryDateTimeField;
            }
            set
            {
                this.requestedDeliveryDateTimeField = value;
            }
        }

        /// <summary>
        /// The requested ship date
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DateOptionalTimeType requestedShipDateTime
        {
            get
            {
                return this.requestedShipDateTimeField;
            }
            set
            {
                this.requestedShipDateTimeField = value;
            }
        }
    }

    /// <summary>
    /// Where and when an order ships.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:ecom_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class OrderLogisticalInformationType
    {

        private TransactionalPartyType shipFromField;

        private TransactionalPartyType shipToField;

        private OrderLogisticalDateInformationType orderLogisticalDateInformationField;

        /// <summary>
        /// The party the goods ship from
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalPartyType shipFrom
        {
            get
            {
                return this.shipFromField;
            }
            set
            {
                this.shipFromField = value;
            }
        }

        /// <summary>
        /// The party the goods ship to
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalPartyType shipTo
        {
            get
            {
                return this.shipToField;
            }
            set
            {
                this.shipToField = value;
            }
        }

        /// <summary>
        /// The requested dates
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public OrderLogisticalDateInformationType orderLogisticalDateInformation
        {
            get
            {
                return this.orderLogisticalDateInformationField;
            }
            set
            {
                this.orderLogisticalDateInformationField = value;
            }
        }
    }

    /// <summary>
    /// Transport of a shipment.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:ecom_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ShipmentTransportationInformationType
    {

        private TransactionalPartyType carrierField;

        private TransactionalPartyType freightForwarderField;

        /// <summary>
        /// The carrier
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalPartyType carrier
        {
            get
            {
                return this.carrierField;
            }
            set
            {
                this.carrierField = value;
            }
        }

        /// <summary>
        /// The freight forwarder
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalPartyType freightForwarder
        {
            get
            {
                return this.freightForwarderField;
            }
            set
            {
                this.freightForwarderField = value;
            }
        }
    }

    /// <summary>
    /// End customer of an order line.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:ecom_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class EndCustomerRelatedDetailsType
    {

        private string endCustomerNameField;

        /// <summary>
        /// The name of the end customer
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string endCustomerName
        {
            get
            {
                return this.endCustomerNameField;
            }
            set
            {
                this.endCustomerNameField = value;
            }
        }
    }

    /// <summary>
    /// Duty, fee or tax status of inventory.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:ecom_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class InventoryDutyFeeTaxStatusType
    {

        private DutyFeeTaxTypeCodeType dutyFeeTaxTypeCodeField;

        private string dutyFeeTaxAgencyNameField;

        /// <summary>
        /// The type of the duty, fee or tax
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DutyFeeTaxTypeCodeType dutyFeeTaxTypeCode
        {
            get
            {
                return this.dutyFeeTaxTypeCodeField;
            }
            set
            {
                this.dutyFeeTaxTypeCodeField = value;
            }
        }

        /// <summary>
        /// The agency of the duty, fee or tax
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dutyFeeTaxAgencyName
        {
            get
            {
                return this.dutyFeeTaxAgencyNameField;
            }
            set
            {
                this.dutyFeeTaxAgencyNameField = value;
            }
        }
    }

    /// <summary>
    /// Number and gross weight of the packages of one type.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:ecom_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class PackageTotalType
    {

        private PackageTypeCodeType packageTypeCodeField;

        private string totalPackageQuantityField;

        private MeasurementType totalGrossWeightField;

        /// <summary>
        /// The type of package
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PackageTypeCodeType packageTypeCode
        {
            get
            {
                return this.packageTypeCodeField;
            }
            set
            {
                this.packageTypeCodeField = value;
            }
        }

        /// <summary>
        /// The number of packages
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "nonNegativeInteger")]
        public string totalPackageQuantity
        {
            get
            {
                return this.totalPackageQuantityField;
            }
            set
            {
                this.totalPackageQuantityField = value;
            }
        }

        /// <summary>
        /// The gross weight of the packages
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MeasurementType totalGrossWeight
        {
            get
            {
                return this.totalGrossWeightField;
            }
            set
            {
                this.totalGrossWeightField = value;
            }
        }
    }

    /// <summary>
    /// Marking of packaging.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:ecom_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class PackagingMarkingType
    {

        private bool isPackagingMarkedReturnableField;

        private bool isPackagingMarkedReturnableFieldSpecified;

        /// <summary>
        /// Whether the packaging is marked returnable
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool isPackagingMarkedReturnable
        {
            get
            {
                return this.isPackagingMarkedReturnableField;
            }
            set
            {
                this.isPackagingMarkedReturnableField = value;
            }
        }

        /// <summary>
        /// True if <see cref="isPackagingMarkedReturnable"/> is specified
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isPackagingMarkedReturnableSpecified
        {
            get
            {
                return this.isPackagingMarkedReturnableFieldSpecified;
            }
            set
            {
                this.isPackagingMarkedReturnableFieldSpecified = value;
            }
        }
    }

    /// <summary>
    /// Returnable packaging and its quantity.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:ecom_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ReturnablePackagingType
    {

        private QuantityType packagingQuantityField;

        /// <summary>
        /// The quantity of returnable packaging
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public QuantityType packagingQuantity
        {
            get
            {
                return this.packagingQuantityField;
            }
            set
            {
                this.packagingQuantityField = value;
            }
        }
    }
}
