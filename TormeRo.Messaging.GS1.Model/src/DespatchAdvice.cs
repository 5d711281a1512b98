namespace TormeRo.Messaging.GS1.Model {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Despatch Advice Line Item contains all information relating to the ordered trade item. Some trade items have materials or products inside them that are specifically identified by the supplier. This information will also be present at line level.
    /// The following key elements are available below:
    /// requestedItemIdentification
    /// orderedQuantity
    /// pickUpDateTime
    /// numberOfDespatchUnits
    /// transactionalTradeItem
    /// dangerousGoodsInformation
    /// packagingMarking
    /// relevant location details
    /// relevant document reference(s)
    /// financial details
    /// returnable packaging
    /// POI/TPR/batch number
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gs1:ecom:despatch_advice:xsd:3")]
    public partial class DespatchAdviceLineItemType {
        
        private string lineItemNumberField;
        
        private QuantityType despatchedQuantityField;
        
        private CountryCodeType countryOfLastProcessingField;
        
        private CountryCodeType countryOfOriginField;
        
        private ExtensionType extensionField;
        
        private QuantityType freeGoodsQuantityField;
        
        private HandlingInstructionCodeType[] handlingInstructionCodeField;
        
        private string parentLineItemNumberField;
        
        private Description500Type noteField;
        
        private QuantityType requestedQuantityField;
        
        private System.DateTime pickUpDateTimeField;
        
        private bool pickUpDateTimeFieldSpecified;

        private TransactionalTradeItemType transactionalTradeItemField;
        
        private Ecom_TradeItemIdentificationType requestedItemIdentificationField;
        
        private DespatchAdviceQuantityVarianceType[] despatchAdviceQuantityVarianceField;
                
        private DangerousGoodsInformationType dangerousGoodsInformationField;
        
        private LocationInformationType locationOfOriginField;
        
        private LocationInformationType locationOfLastProcessingField;
        
        private Ecom_ConsignmentIdentificationType referencedConsignmentField;
        
        private Ecom_DocumentReferenceType productCertificationField;
        
        private Ecom_DocumentReferenceType promotionalDealField;
        
        private Ecom_DocumentReferenceType customerReferenceField;
        
        private Ecom_DocumentReferenceType specificationField;
        
        private Ecom_DocumentReferenceType deliveryNoteField;
        
        private Ecom_DocumentReferenceType contractField;
        
        private Ecom_DocumentReferenceType purchaseOrderField;
                
        private Ecom_DocumentReferenceType purchaseConditionsField;
        
        private Ecom_DocumentReferenceType customerDocumentReferenceField;
        
        private AmountType totalLineAmountField;
        
        private Ecom_PartyIdentificationType customerField;
        
        private ContactType[] costAccountingContactField;
        
        private TransactionalGenericReferenceType[] transactionalGenericReferenceField;
        
        private PackagingMarkingType[] packagingMarkingField;
        
        private EcomStringAttributeValuePairListType[] avpListField;

        /// <summary>
        /// Order line number, must start at 1 and unique for the entire document.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="positiveInteger")]
        public string lineItemNumber {
            get {
                return this.lineItemNumberField;
            }
            set {
                this.lineItemNumberField = value;
            }
        }
        
        /// <summary>
        /// Despatched quantity and unit of measurement.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public QuantityType despatchedQuantity {
            get {
                return this.despatchedQuantityField;
            }
            set {
                this.despatchedQuantityField = value;
            }
        }
        
        /// <summary>
        /// Alpha-2 representation of a country.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CountryCodeType countryOfLastProcessing {
            get {
                return this.countryOfLastProcessingField;
            }
            set {
                this.countryOfLastProcessingField = value;
            }
        }
        
        /// <summary>
        /// Alpha-2 representation of a country.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CountryCodeType countryOfOrigin {
            get {
                return this.countryOfOriginField;
            }
            set {
                this.countryOfOriginField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ExtensionType extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
        /// <summary>
        /// Free goods or bonus quantity and unit of measurement.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public QuantityType freeGoodsQuantity {
            get {
                return this.freeGoodsQuantityField;
            }
            set {
                this.freeGoodsQuantityField = value;
            }
        }
        
        /// <summary>
        /// Coded handling information that applies to this order line.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("handlingInstructionCode", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public HandlingInstructionCodeType[] handlingInstructionCode {
            get {
                return this.handlingInstructionCodeField;
            }
            set {
                this.handlingInstructionCodeField = value;
            }
        }
        
        /// <summary>
        /// Line item number of the parent or hierarcical item, must start at 1 and unique for the entire document.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="positiveInteger")]
        public string parentLineItemNumber {
            get {
                return this.parentLineItemNumberField;
            }
            set {
                this.parentLineItemNumberField = value;
            }
        }
        
        /// <summary>
        /// Free form note for additional information, maximum length 500 characters.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Description500Type note {
            get {
                return this.noteField;
            }
            set {
                this.noteField = value;
            }
        }
        
        /// <summary>
        /// Requested quantity and unit of measurement, CU/TU level.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public QuantityType requestedQuantity {
            get {
                return this.requestedQuantityField;
            }
            set {
                this.requestedQuantityField = value;
            }
        }
        
        /// <summary>
        /// The date that this item is scheduled to be loaded.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime pickUpDateTime {
            get {
                return this.pickUpDateTimeField;
            }
            set {
                this.pickUpDateTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool pickUpDateTimeSpecified {
            get {
                return this.pickUpDateTimeFieldSpecified;
            }
            set {
                this.pickUpDateTimeFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// A package, case or pallet of trade items containing the ordered trade item.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalTradeItemType transactionalTradeItem {
            get {
                return this.transactionalTradeItemField;
            }
            set {
                this.transactionalTradeItemField = value;
            }
        }
        
        /// <summary>
        /// GTIN identification.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_TradeItemIdentificationType requestedItemIdentification {
            get {
                return this.requestedItemIdentificationField;
            }
            set {
                this.requestedItemIdentificationField = value;
            }
        }
        
        /// <summary>
        /// Element used where quantity variances exist on a despatch advice line item.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("despatchAdviceQuantityVariance", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DespatchAdviceQuantityVarianceType[] despatchAdviceQuantityVariance {
            get {
                return this.despatchAdviceQuantityVarianceField;
            }
            set {
                this.despatchAdviceQuantityVarianceField = value;
            }
        }
        
        /// <summary>
        /// Optional field to specify dangerous goods classification details. When this item is included in the document, it is assumed all dangerous goods should be specified at line level in this section.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DangerousGoodsInformationType dangerousGoodsInformation {
            get {
                return this.dangerousGoodsInformationField;
            }
            set {
                this.dangerousGoodsInformationField = value;
            }
        }
        
        /// <summary>
        /// Location or address of origin.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LocationInformationType locationOfOrigin {
            get {
                return this.locationOfOriginField;
            }
            set {
                this.locationOfOriginField = value;
            }
        }
        
        /// <summary>
        /// Location or address of last processing/operational ‘seat of product transformation’.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LocationInformationType locationOfLastProcessing {
            get {
                return this.locationOfLastProcessingField;
            }
            set {
                this.locationOfLastProcessingField = value;
            }
        }
        
        /// <summary>
        /// Consignment reference and other details.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_ConsignmentIdentificationType referencedConsignment {
            get {
                return this.referencedConsignmentField;
            }
            set {
                this.referencedConsignmentField = value;
            }
        }
        
        /// <summary>
        /// Details on certification identification.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType productCertification {
            get {
                return this.productCertificationField;
            }
            set {
                this.productCertificationField = value;
            }
        }
        
        /// <summary>
        /// Promotional deal or price agreement identification.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType promotionalDeal {
            get {
                return this.promotionalDealField;
            }
            set {
                this.promotionalDealField = value;
            }
        }
        
        /// <summary>
        /// Customer reference identification.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType customerReference {
            get {
                return this.customerReferenceField;
            }
            set {
                this.customerReferenceField = value;
            }
        }
        
        /// <summary>
        /// Document reference for specification.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType specification {
            get {
                return this.specificationField;
            }
            set {
                this.specificationField = value;
            }
        }
        
        /// <summary>
        /// Document reference for delivery note.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType deliveryNote {
            get {
                return this.deliveryNoteField;
            }
            set {
                this.deliveryNoteField = value;
            }
        }
        
        /// <summary>
        /// Document reference for contract identifier.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType contract {
            get {
                return this.contractField;
            }
            set {
                this.contractField = value;
            }
        }
        
        /// <summary>
        /// Document reference for purchase order at line level.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType purchaseOrder {
            get {
                return this.purchaseOrderField;
            }
            set {
                this.purchaseOrderField = value;
            }
        }
        
        /// <summary>
        /// Document reference for purchase conditions to identify deals struck between the supplier and customer.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType purchaseConditions {
            get {
                return this.purchaseConditionsField;
            }
            set {
                this.purchaseConditionsField = value;
            }
        }
        
        /// <summary>
        /// Customer Document reference for purchase order at line level.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType customerDocumentReference {
            get {
                return this.customerDocumentReferenceField;
            }
            set {
                this.customerDocumentReferenceField = value;
            }
        }
        
        /// <summary>
        /// Total order line amount requested, this amount is an amount payable.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AmountType totalLineAmount {
            get {
                return this.totalLineAmountField;
            }
            set {
                this.totalLineAmountField = value;
            }
        }
        
        /// <summary>
        /// Despatched goods destination customer. If the customer is different to the buyer, the customer GLN can be provided at line level. The customer should otherwise match the buyer as provided in the Despatch Advice header section.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_PartyIdentificationType customer {
            get {
                return this.customerField;
            }
            set {
                this.customerField = value;
            }
        }
        
        /// <summary>
        /// The contact of a department of a party having the responsibility of maintaining an expense ledger for the operation of the party.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("costAccountingContact", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ContactType[] costAccountingContact {
            get {
                return this.costAccountingContactField;
            }
            set {
                this.costAccountingContactField = value;
            }
        }
        
        /// <summary>
        /// One or more references that apply to this Despatch Advice Line Item e.g. Product Instance Number (PIN) number and graphic.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("transactionalGenericReference", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalGenericReferenceType[] transactionalGenericReference {
            get {
                return this.transactionalGenericReferenceField;
            }
            set {
                this.transactionalGenericReferenceField = value;
            }
        }
        
        /// <summary>
        /// Collection of effective marking instructions for packaging.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("packagingMarking", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PackagingMarkingType[] packagingMarking {
            get {
                return this.packagingMarkingField;
            }
            set {
                this.packagingMarkingField = value;
            }
        }
        
        /// <summary>
        /// Numbers avp list field to support well known avp type and value pair information.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("eComStringAttributeValuePairList", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public EcomStringAttributeValuePairListType[] avpList {
            get {
                return this.avpListField;
            }
            set {
                this.avpListField = value;
            }
        }
    }

    /// <summary>
    /// Measurements of a logistic unit: its dimensions and further unit measurements.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gs1:ecom:ecom_common:xsd:3")]
    public partial class LogisticUnitMeasurementType {
        
        private DimensionType dimensionField;
        
        private UnitMeasurementType[] unitMeasurementField;

        /// <summary>
        /// Height, Width and Depth of logistic unit, with unit of measure code value.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DimensionType dimension {
            get {
                return this.dimensionField;
            }
            set {
                this.dimensionField = value;
            }
        }
        
        /// <summary>
        /// Unit of measurement element consisting of a value and unit of measure code value.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("unitMeasurement", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public UnitMeasurementType[] unitMeasurement {
            get {
                return this.unitMeasurementField;
            }
            set {
                this.unitMeasurementField = value;
            }
        }
    }
    
    /// <summary>
    /// Common logistic units group applicable for dispatch advice logistic unit, receiving advice and warehouse advices.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gs1:ecom:ecom_common:xsd:3")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReceivingAdviceLogisticUnitType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DespatchAdviceLogisticUnitType))]
    public partial class LogisticUnitsType {
        
        private string levelIdentificationField;
        
        private string parentLevelIdentificationField;
        
        private PackageTypeCodeType packageTypeCodeField;
        
        private string quantityOfLogisticUnitsField;
        
        private PackageTypeCodeType childPackageTypeCodeField;
        
        private string quantityOfChildrenField;
        
        private Ecom_LogisticUnitIdentificationType logisticUnitIdentificationField;
        
        private LogisticUnitMeasurementType logisticUnitMeasurementField;
        
        private ReturnablePackagingType[] returnablePackagingField;
        
        private Ecom_IndividualAssetIdentificationType[] individualAssetIdentificationField;
        
        private CarrierTrackAndTraceInformationType carrierTrackAndTraceInformationField;
        
        private EcomStringAttributeValuePairListType[] avpListField;

        /// <summary>
        /// Unique identifier which allows the identification of the os, olu element within the hierarchical structure. Must start at 1 and increment sequentially.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="positiveInteger")]
        public string levelIdentification {
            get {
                return this.levelIdentificationField;
            }
            set {
                this.levelIdentificationField = value;
            }
        }
        
        /// <summary>
        /// Unique identifier which allows the identification of the parent element within the hierarchical structure. This hierarchical reference allows multiple levels of packaging. For example, parent objects might be a pallet or a roll cage. Whereas a child object could be ‘packets’ or a collection of ‘cases’. The child object is identified as a collection of items or packing unit. The field should correspond the levelIdentification of the parent level.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="positiveInteger")]
        public string parentLevelIdentification {
            get {
                return this.parentLevelIdentificationField;
            }
            set {
                this.parentLevelIdentificationField = value;
            }
        }
        
        /// <summary>
        /// The type of container used to package goods, i.e. a case, box or carton. Codelist UNECE 7065.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PackageTypeCodeType packageTypeCode {
            get {
                return this.packageTypeCodeField;
            }
            set {
                this.packageTypeCodeField = value;
            }
        }
        
        /// <summary>
        /// The number of items of this grouping. Quantity one is typically assumed if this element is omitted.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="positiveInteger")]
        public string quantityOfLogisticUnits {
            get {
                return this.quantityOfLogisticUnitsField;
            }
            set {
                this.quantityOfLogisticUnitsField = value;
            }
        }
        
        /// <summary>
        /// The type of container used to package the child elements. i.e. if this object is the parent and this element (childPackageTypeCode) contains DP (Display Pack), the child objects in the hierarchy will be ProductItemMST objects. The value could be PK (packet or bag) indicates the child objects will be the ProductItemBST objects. Codelist UNECE 7065.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PackageTypeCodeType childPackageTypeCode {
            get {
                return this.childPackageTypeCodeField;
            }
            set {
                this.childPackageTypeCodeField = value;
            }
        }
        
        /// <summary>
        /// The number of child objects in this grouping as specified in childPackageTypeCode. For example, if this object is a case and the childPackageTypeCode is DP (Display Pack), the quantityOfChildren would be the number of DPs in the case. Quantity one is typically assumed if this element is omitted.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="positiveInteger")]
        public string quantityOfChildren {
            get {
                return this.quantityOfChildrenField;
            }
            set {
                this.quantityOfChildrenField = value;
            }
        }
        
        /// <summary>
        /// Logistic unit specific identifier details.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_LogisticUnitIdentificationType logisticUnitIdentification {
            get {
                return this.logisticUnitIdentificationField;
            }
            set {
                this.logisticUnitIdentificationField = value;
            }
        }
        
        /// <summary>
        /// All information relevant to a logistic unit to which the Despatch Advice Line Items are assigned.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LogisticUnitMeasurementType logisticUnitMeasurement {
            get {
                return this.logisticUnitMeasurementField;
            }
            set {
                this.logisticUnitMeasurementField = value;
            }
        }
        
        /// <summary>
        /// Information for returnable packaging.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("returnablePackaging", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ReturnablePackagingType[] returnablePackaging {
            get {
                return this.returnablePackagingField;
            }
            set {
                this.returnablePackagingField = value;
            }
        }
        
        /// <summary>
        /// Identification of individually serialized aggregated assets.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("individualAssetIdentification", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_IndividualAssetIdentificationType[] individualAssetIdentification {
            get {
                return this.individualAssetIdentificationField;
            }
            set {
                this.individualAssetIdentificationField = value;
            }
        }
        
        /// <summary>
        /// Carrier track and trace information including the track and trace URL and references.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CarrierTrackAndTraceInformationType carrierTrackAndTraceInformation {
            get {
                return this.carrierTrackAndTraceInformationField;
            }
            set {
                this.carrierTrackAndTraceInformationField = value;
            }
        }
        
        /// <summary>
        /// Numbers avp list field to support well known avp type and value pair information.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("eComStringAttributeValuePairList", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public EcomStringAttributeValuePairListType[] avpList {
            get {
                return this.avpListField;
            }
            set {
                this.avpListField = value;
            }
        }
    }
    
    /// <summary>
    /// Carrier track and trace information.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gs1:ecom:ecom_common:xsd:3")]
    public partial class CarrierTrackAndTraceInformationType {
        
        private string carrierTrackAndTraceURLField;
        
        private string packageTrackingNumberField;

        /// <summary>
        /// Track and trace URL provided by carrier.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="anyURI")]
        public string carrierTrackAndTraceURL {
            get {
                return this.carrierTrackAndTraceURLField;
            }
            set {
                this.carrierTrackAndTraceURLField = value;
            }
        }
        
        /// <summary>
        /// Package tracking number provided by carrier.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string packageTrackingNumber {
            get {
                return this.packageTrackingNumberField;
            }
            set {
                this.packageTrackingNumberField = value;
            }
        }
    }

    /// <summary>
    /// All information relevant to a logistic unit to which the items on the Receiving Advice are assigned.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gs1:ecom:receiving_advice:xsd:3")]
    public partial class ReceivingAdviceLogisticUnitType : LogisticUnitsType {
        
        private ReceivingAdviceLineItemType[] receivingAdviceLineItemField;

        /// <summary>
        /// Receiving advice Line Item information relating to the ordered trade item.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("receivingAdviceLineItem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ReceivingAdviceLineItemType[] receivingAdviceLineItem {
            get {
                return this.receivingAdviceLineItemField;
            }
            set {
                this.receivingAdviceLineItemField = value;
            }
        }
    }

    /// <summary>
    /// All information relevant to a logistic unit to which the items on the Despatch Advice are packaged.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gs1:ecom:despatch_advice:xsd:3")]
    public partial class DespatchAdviceLogisticUnitType : LogisticUnitsType {
        
        private System.DateTime estimatedDeliveryDateTimeAtUltimateConsigneeField;
        
        private bool estimatedDeliveryDateTimeAtUltimateConsigneeFieldSpecified;
        
        private TransactionalPartyType ultimateConsigneeField;
        
        private DespatchAdviceLineItemType[] despatchAdviceLineItemField;

        /// <summary>
        /// A transactional date time field to allow the supplier to provide an estimated time of arrival.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime estimatedDeliveryDateTimeAtUltimateConsignee {
            get {
                return this.estimatedDeliveryDateTimeAtUltimateConsigneeField;
            }
            set {
                this.estimatedDeliveryDateTimeAtUltimateConsigneeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool estimatedDeliveryDateTimeAtUltimateConsigneeSpecified {
            get {
                return this.estimatedDeliveryDateTimeAtUltimateConsigneeFieldSpecified;
            }
            set {
                this.estimatedDeliveryDateTimeAtUltimateConsigneeFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// The transactional party for the ultimate consignee of the goods. If this field is not included, the delivery party mentioned in the header of the despatch advice should be assumed.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalPartyType ultimateConsignee {
            get {
                return this.ultimateConsigneeField;
            }
            set {
                this.ultimateConsigneeField = value;
            }
        }
        
        /// <summary>
        /// Despatch Advice Line Item information relating to the ordered trade item.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("despatchAdviceLineItem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DespatchAdviceLineItemType[] despatchAdviceLineItem {
            get {
                return this.despatchAdviceLineItemField;
            }
            set {
                this.despatchAdviceLineItemField = value;
            }
        }
    }

    /// <summary>
    /// Type defining the referenced identifier or consignment and an optional free form comment.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gs1:ecom:despatch_advice:xsd:3")]
    public partial class SplitDeliveryReferenceType {
        
        private string totalNumberOfCorrespondingDespatchAdvicesField;
        
        private Ecom_DocumentReferenceType[] correspondingDespatchAdviceField;

        /// <summary>
        /// Total number of Despatch Advice within the entire series, including this one.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="positiveInteger")]
        public string totalNumberOfCorrespondingDespatchAdvices {
            get {
                return this.totalNumberOfCorrespondingDespatchAdvicesField;
            }
            set {
                this.totalNumberOfCorrespondingDespatchAdvicesField = value;
            }
        }
        
        /// <summary>
        /// Reference to corresponding Despatch Advice for split deliveries.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("correspondingDespatchAdvice", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType[] correspondingDespatchAdvice {
            get {
                return this.correspondingDespatchAdviceField;
            }
            set {
                this.correspondingDespatchAdviceField = value;
            }
        }
    }

    /// <summary>
    /// Aggregate Despatch Advice Line Item information
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gs1:ecom:despatch_advice:xsd:3")]
    public partial class DespatchAdviceItemTotalType {
        
        private UnitMeasurementType[] unitMeasurementField;
        
        private Ecom_TradeItemIdentificationType tradeItemIdentificationField;

        /// <summary>
        /// Unit measurements for despatch advice line item total value and unit code for supplier totals.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("unitMeasurement", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public UnitMeasurementType[] unitMeasurement {
            get {
                return this.unitMeasurementField;
            }
            set {
                this.unitMeasurementField = value;
            }
        }
        
        /// <summary>
        /// Aggregation of the product identification values where no variation or choice was available for value e.g. Supplier GTIN, other product identification.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_TradeItemIdentificationType tradeItemIdentification {
            get {
                return this.tradeItemIdentificationField;
            }
            set {
                this.tradeItemIdentificationField = value;
            }
        }
    }

    /// <summary>
    /// Aggregate details relevant to the entire Despatch Advice.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gs1:ecom:despatch_advice:xsd:3")]
    public partial class DespatchAdviceTotalsType {
        
        private PackageTotalType[] packageTotalField;
        
        private UnitMeasurementType[] unitMeasurementField;
        
        private DespatchAdviceItemTotalType[] despatchAdviceItemTotalField;

        /// <summary>
        /// Package type, quantity and gross weight value and unit code for each type of package on the despatch advice.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("packageTotal", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PackageTotalType[] packageTotal {
            get {
                return this.packageTotalField;
            }
            set {
                this.packageTotalField = value;
            }
        }
        
        /// <summary>
        /// Total unit of measurements for despatch advice value and unit code for supplier totals.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("unitMeasurement", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public UnitMeasurementType[] unitMeasurement {
            get {
                return this.unitMeasurementField;
            }
            set {
                this.unitMeasurementField = value;
            }
        }
        
        /// <summary>
        /// Aggregate Despatch Advice Line Item information
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("despatchAdviceItemTotal", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DespatchAdviceItemTotalType[] despatchAdviceItemTotal {
            get {
                return this.despatchAdviceItemTotalField;
            }
            set {
                this.despatchAdviceItemTotalField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gs1:ecom:ecom_common:xsd:3")]
    public partial class TransportSealType {
        
        private IdentifierType sealIdentificationField;
        
        private SealTypeCodeType sealTypeCodeField;
        
        private TransportPartyRoleCodeType sealAffixingPartyRoleField;
        
        private SealConditionCodeType sealConditionCodeField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IdentifierType sealIdentification {
            get {
                return this.sealIdentificationField;
            }
            set {
                this.sealIdentificationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SealTypeCodeType sealTypeCode {
            get {
                return this.sealTypeCodeField;
            }
            set {
                this.sealTypeCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransportPartyRoleCodeType sealAffixingPartyRole {
            get {
                return this.sealAffixingPartyRoleField;
            }
            set {
                this.sealAffixingPartyRoleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SealConditionCodeType sealConditionCode {
            get {
                return this.sealConditionCodeField;
            }
            set {
                this.sealConditionCodeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gs1:ecom:ecom_common:xsd:3")]
    public partial class SpecialOperatingHoursType {
        
        private bool isOperationalField;
        
        private System.DateTime specialDateField;
        
        private System.DateTime closingTimeField;
        
        private bool closingTimeFieldSpecified;
        
        private System.DateTime openingTimeField;
        
        private bool openingTimeFieldSpecified;
        
        private Description80Type specialDateNameField;
        
        /// <summary>
        /// Indicates if operational on the specified special date.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool isOperational {
            get {
                return this.isOperationalField;
            }
            set {
                this.isOperationalField = value;
            }
        }
        
        /// <summary>
        /// Adhoc (exception) date for special operating hours.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="date")]
        public System.DateTime specialDate {
            get {
                return this.specialDateField;
            }
            set {
                this.specialDateField = value;
            }
        }
        
        /// <summary>
        /// Closing time.
        /// Yields the actual datatype xsd:time.
        /// </summary>
        /// <remarks>
        /// Technical note: The 12:00:00 standard value is related to days, and the used format is
        /// 12:00:00 in this case. The time zone can be added if needed in a form of 12:00:00+12:00 or
        /// 12:00:00-12:00.
        /// </remarks>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="time")]
        public System.DateTime closingTime {
            get {
                return this.closingTimeField;
            }
            set {
                this.closingTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool closingTimeSpecified {
            get {
                return this.closingTimeFieldSpecified;
            }
            set {
                this.closingTimeFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Opening time.
        /// Yields the actual datatype xsd:time.
        /// </summary>
        /// <remarks>
        /// Technical note: The 12:00:00 standard value is related to days, and the used format is
        /// 12:00:00 in this case. The time zone can be added if needed in a form of 12:00:00+12:00 or
        /// 12:00:00-12:00.
        /// </remarks>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="time")]
        public System.DateTime openingTime {
            get {
                return this.openingTimeField;
            }
            set {
                this.openingTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool openingTimeSpecified {
            get {
                return this.openingTimeFieldSpecified;
            }
            set {
                this.openingTimeFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Name describing special date, e.g. Easter Monday.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Description80Type specialDateName {
            get {
                return this.specialDateNameField;
            }
            set {
                this.specialDateNameField = value;
            }
        }
    }
}
