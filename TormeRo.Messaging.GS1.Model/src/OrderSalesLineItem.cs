namespace TormeRo.Messaging.GS1.Model {
    using System;
    using System.Diagnostics;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gs1:ecom:order:xsd:3")]
    public partial class OrderPackagingInstructionsType {
        
        private AmountType itemPriceForLabellingField;
        
        private Description1000Type[] additionalLabelTextField;
        
        private bool isArticleSurvaillanceEquipmentRequiredField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AmountType itemPriceForLabelling {
            get {
                return this.itemPriceForLabellingField;
            }
            set {
                this.itemPriceForLabellingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("additionalLabelText", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Description1000Type[] additionalLabelText {
            get {
                return this.additionalLabelTextField;
            }
            set {
                this.additionalLabelTextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool isArticleSurvaillanceEquipmentRequired {
            get {
                return this.isArticleSurvaillanceEquipmentRequiredField;
            }
            set {
                this.isArticleSurvaillanceEquipmentRequiredField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gs1:ecom:ecom_common:xsd:3")]
    public partial class LeviedDutyFeeTaxType {
        
        private CurrencyCodeType dutyFeeTaxAccountingCurrencyField;
        
        private string dutyFeeTaxAgencyNameField;
        
        private AmountType dutyFeeTaxAmountField;
        
        private AmountType dutyFeeTaxAmountInAccountingCurrencyField;
        
        private AmountType dutyFeeTaxBasisAmountField;
        
        private AmountType dutyFeeTaxBasisAmountInAccountingCurrencyField;
        
        private TaxCategoryCodeType dutyFeeTaxCategoryCodeField;
        
        private Description80Type dutyFeeTaxDescriptionField;
        
        private Description80Type dutyFeeTaxExemptionDescriptionField;
        
        private DutyFeeTaxExemptionReasonCodeType dutyFeeTaxExemptionReasonField;
        
        private float dutyFeeTaxPercentageField;
        
        private bool dutyFeeTaxPercentageFieldSpecified;
        
        private System.DateTime dutyFeeTaxPointDateField;
        
        private bool dutyFeeTaxPointDateFieldSpecified;
        
        private DutyFeeTaxTypeCodeType dutyFeeTaxTypeCodeField;
        
        private ExtensionType extensionField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CurrencyCodeType dutyFeeTaxAccountingCurrency {
            get {
                return this.dutyFeeTaxAccountingCurrencyField;
            }
            set {
                this.dutyFeeTaxAccountingCurrencyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dutyFeeTaxAgencyName {
            get {
                return this.dutyFeeTaxAgencyNameField;
            }
            set {
                this.dutyFeeTaxAgencyNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AmountType dutyFeeTaxAmount {
            get {
                return this.dutyFeeTaxAmountField;
            }
            set {
                this.dutyFeeTaxAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AmountType dutyFeeTaxAmountInAccountingCurrency {
            get {
                return this.dutyFeeTaxAmountInAccountingCurrencyField;
            }
            set {
                this.dutyFeeTaxAmountInAccountingCurrencyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AmountType dutyFeeTaxBasisAmount {
            get {
                return this.dutyFeeTaxBasisAmountField;
            }
            set {
                this.dutyFeeTaxBasisAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AmountType dutyFeeTaxBasisAmountInAccountingCurrency {
            get {
                return this.dutyFeeTaxBasisAmountInAccountingCurrencyField;
            }
            set {
                this.dutyFeeTaxBasisAmountInAccountingCurrencyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TaxCategoryCodeType dutyFeeTaxCategoryCode {
            get {
                return this.dutyFeeTaxCategoryCodeField;
            }
            set {
                this.dutyFeeTaxCategoryCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Description80Type dutyFeeTaxDescription {
            get {
                return this.dutyFeeTaxDescriptionField;
            }
            set {
                this.dutyFeeTaxDescriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Description80Type dutyFeeTaxExemptionDescription {
            get {
                return this.dutyFeeTaxExemptionDescriptionField;
            }
            set {
                this.dutyFeeTaxExemptionDescriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DutyFeeTaxExemptionReasonCodeType dutyFeeTaxExemptionReason {
            get {
                return this.dutyFeeTaxExemptionReasonField;
            }
            set {
                this.dutyFeeTaxExemptionReasonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float dutyFeeTaxPercentage {
            get {
                return this.dutyFeeTaxPercentageField;
            }
            set {
                this.dutyFeeTaxPercentageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dutyFeeTaxPercentageSpecified {
            get {
                return this.dutyFeeTaxPercentageFieldSpecified;
            }
            set {
                this.dutyFeeTaxPercentageFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="date")]
        public System.DateTime dutyFeeTaxPointDate {
            get {
                return this.dutyFeeTaxPointDateField;
            }
            set {
                this.dutyFeeTaxPointDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dutyFeeTaxPointDateSpecified {
            get {
                return this.dutyFeeTaxPointDateFieldSpecified;
            }
            set {
                this.dutyFeeTaxPointDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DutyFeeTaxTypeCodeType dutyFeeTaxTypeCode {
            get {
                return this.dutyFeeTaxTypeCodeField;
            }
            set {
                this.dutyFeeTaxTypeCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ExtensionType extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gs1:ecom:ecom_common:xsd:3")]
    public partial class AllowanceChargeType {
        
        private AllowanceChargeTypeCodeType allowanceChargeTypeField;
        
        private AllowanceOrChargeEnumerationType allowanceOrChargeTypeField;
        
        private SettlementTypeCodeType settlementTypeField;
        
        private AmountType allowanceChargeAmountField;
        
        private float allowanceChargePercentageField;
        
        private bool allowanceChargePercentageFieldSpecified;
        
        private AmountType amountPerUnitField;
        
        private AmountType baseAmountField;
        
        private MeasurementType baseNumberOfUnitsField;
        
        private string bracketIdentifierField;
        
        private EffectiveDateTypeCodeType effectiveDateTypeField;
        
        private string sequenceNumberField;
        
        private SpecialServiceTypeCodeType specialServiceTypeField;
        
        private Description70Type[] allowanceChargeDescriptionField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AllowanceChargeTypeCodeType allowanceChargeType {
            get {
                return this.allowanceChargeTypeField;
            }
            set {
                this.allowanceChargeTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AllowanceOrChargeEnumerationType allowanceOrChargeType {
            get {
                return this.allowanceOrChargeTypeField;
            }
            set {
                this.allowanceOrChargeTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SettlementTypeCodeType settlementType {
            get {
                return this.settlementTypeField;
            }
            set {
                this.settlementTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AmountType allowanceChargeAmount {
            get {
                return this.allowanceChargeAmountField;
            }
            set {
                this.allowanceChargeAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float allowanceChargePercentage {
            get {
                return this.allowanceChargePercentageField;
            }
            set {
                this.allowanceChargePercentageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool allowanceChargePercentageSpecified {
            get {
                return this.allowanceChargePercentageFieldSpecified;
            }
            set {
                this.allowanceChargePercentageFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AmountType amountPerUnit {
            get {
                return this.amountPerUnitField;
            }
            set {
                this.amountPerUnitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AmountType baseAmount {
            get {
                return this.baseAmountField;
            }
            set {
                this.baseAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MeasurementType baseNumberOfUnits {
            get {
                return this.baseNumberOfUnitsField;
            }
            set {
                this.baseNumberOfUnitsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string bracketIdentifier {
            get {
                return this.bracketIdentifierField;
            }
            set {
                this.bracketIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EffectiveDateTypeCodeType effectiveDateType {
            get {
                return this.effectiveDateTypeField;
            }
            set {
                this.effectiveDateTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="nonNegativeInteger")]
        public string sequenceNumber {
            get {
                return this.sequenceNumberField;
            }
            set {
                this.sequenceNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SpecialServiceTypeCodeType specialServiceType {
            get {
                return this.specialServiceTypeField;
            }
            set {
                this.specialServiceTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("description", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public Description70Type[] allowanceChargeDescription {
            get {
                return this.allowanceChargeDescriptionField;
            }
            set {
                this.allowanceChargeDescriptionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gs1:ecom:order:xsd:3")]
    public partial class OrderLineItemDetailType {
        
        private QuantityType requestedQuantityField;
        
        private OrderLogisticalInformationType orderLogisticalInformationField;
        
        private Ecom_DocumentReferenceType purchaseConditionsField;
        
        private EcomStringAttributeValuePairListType[] avpListField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public QuantityType requestedQuantity {
            get {
                return this.requestedQuantityField;
            }
            set {
                this.requestedQuantityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public OrderLogisticalInformationType orderLogisticalInformation {
            get {
                return this.orderLogisticalInformationField;
            }
            set {
                this.orderLogisticalInformationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType purchaseConditions {
            get {
                return this.purchaseConditionsField;
            }
            set {
                this.purchaseConditionsField = value;
            }
        }
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:gs1:ecom:order:xsd:3")]
    public partial class OrderLineItemType {
        
        private string lineItemNumberField;
        
        private QuantityType requestedQuantityField;
        
        private LineItemActionCodeType lineItemActionCodeField;
        
        private Description200Type[] additionalOrderLineInstructionField;
        
        private AmountType netAmountField;
        
        private AmountType netPriceField;
        
        private AmountType listPriceField;
        
        private AmountType monetaryAmountExcludingTaxesField;
        
        private AmountType monetaryAmountIncludingTaxesField;
        
        private QuantityType itemPriceBaseQuantityField;
        
        private string parentLineItemNumberField;
        
        private AmountType recommendedRetailPriceField;
        
        private OrderInstructionCodeType orderLineItemInstructionCodeField;
        
        private string orderLineItemPriorityField;
        
        private QuantityType freeGoodsQuantityField;
        
        private Description500Type noteField;
        
        private TransactionalTradeItemType transactionalTradeItemField;
        
        private AllowanceChargeType[] allowanceChargeField;
        
        private ShipmentTransportationInformationType shipmentTransportationInformationField;
        
        private TransactionalPartyType preferredManufacturerField;
        
        private EndCustomerRelatedDetailsType endCustomerRelatedDetailsField;
        
        private DateOptionalTimeType deliveryDateAccordingToScheduleField;
        
        private DateOptionalTimeType latestDeliveryDateField;
        
        private OrderPackagingInstructionsType orderPackagingInstructionsField;
        
        private AdministrativeUnitType[] administrativeUnitField;
        
        private Ecom_DocumentReferenceType promotionalDealField;
        
        private Ecom_DocumentReferenceType purchaseConditionsField;
        
        private Ecom_DocumentReferenceType materialSpecificationField;
        
        private Ecom_DocumentReferenceType contractField;
        
        private Ecom_DocumentReferenceType despatchAdviceField;
        
        private Ecom_DocumentReferenceType customerDocumentReferenceField;
        
        private LeviedDutyFeeTaxType leviedDutyFeeTaxField;
        
        private ContactType[] orderLineItemContactField;
        
        private TransactionalGenericReferenceType[] transactionalGenericReferenceField;
        
        private OrderLineItemDetailType[] orderLineItemDetailField;
        
        private EcomStringAttributeValuePairListType[] avpListField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="positiveInteger")]
        public string lineItemNumber {
            get {
                return this.lineItemNumberField;
            }
            set {
                this.lineItemNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public QuantityType requestedQuantity {
            get {
                return this.requestedQuantityField;
            }
            set {
                this.requestedQuantityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LineItemActionCodeType lineItemActionCode {
            get {
                return this.lineItemActionCodeField;
            }
            set {
                this.lineItemActionCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("additionalOrderLineInstruction", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Description200Type[] additionalOrderLineInstruction {
            get {
                return this.additionalOrderLineInstructionField;
            }
            set {
                this.additionalOrderLineInstructionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AmountType netAmount {
            get {
                return this.netAmountField;
            }
            set {
                this.netAmountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AmountType netPrice {
            get {
                return this.netPriceField;
            }
            set {
                this.netPriceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AmountType listPrice {
            get {
                return this.listPriceField;
            }
            set {
                this.listPriceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AmountType monetaryAmountExcludingTaxes {
            get {
                return this.monetaryAmountExcludingTaxesField;
            }
            set {
                this.monetaryAmountExcludingTaxesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AmountType monetaryAmountIncludingTaxes {
            get {
                return this.monetaryAmountIncludingTaxesField;
            }
            set {
                this.monetaryAmountIncludingTaxesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public QuantityType itemPriceBaseQuantity {
            get {
                return this.itemPriceBaseQuantityField;
            }
            set {
                this.itemPriceBaseQuantityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="positiveInteger")]
        public string parentLineItemNumber {
            get {
                return this.parentLineItemNumberField;
            }
            set {
                this.parentLineItemNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AmountType recommendedRetailPrice {
            get {
                return this.recommendedRetailPriceField;
            }
            set {
                this.recommendedRetailPriceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public OrderInstructionCodeType orderLineItemInstructionCode {
            get {
                return this.orderLineItemInstructionCodeField;
            }
            set {
                this.orderLineItemInstructionCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string orderLineItemPriority {
            get {
                return this.orderLineItemPriorityField;
            }
            set {
                this.orderLineItemPriorityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public QuantityType freeGoodsQuantity {
            get {
                return this.freeGoodsQuantityField;
            }
            set {
                this.freeGoodsQuantityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Description500Type note {
            get {
                return this.noteField;
            }
            set {
                this.noteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalTradeItemType transactionalTradeItem {
            get {
                return this.transactionalTradeItemField;
            }
            set {
                this.transactionalTradeItemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("allowanceCharge", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AllowanceChargeType[] allowanceCharge {
            get {
                return this.allowanceChargeField;
            }
            set {
                this.allowanceChargeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ShipmentTransportationInformationType shipmentTransportationInformation {
            get {
                return this.shipmentTransportationInformationField;
            }
            set {
                this.shipmentTransportationInformationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalPartyType preferredManufacturer {
            get {
                return this.preferredManufacturerField;
            }
            set {
                this.preferredManufacturerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EndCustomerRelatedDetailsType endCustomerRelatedDetails {
            get {
                return this.endCustomerRelatedDetailsField;
            }
            set {
                this.endCustomerRelatedDetailsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DateOptionalTimeType deliveryDateAccordingToSchedule {
            get {
                return this.deliveryDateAccordingToScheduleField;
            }
            set {
                this.deliveryDateAccordingToScheduleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DateOptionalTimeType latestDeliveryDate {
            get {
                return this.latestDeliveryDateField;
            }
            set {
                this.latestDeliveryDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public OrderPackagingInstructionsType orderPackagingInstructions {
            get {
                return this.orderPackagingInstructionsField;
            }
            set {
                this.orderPackagingInstructionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("administrativeUnit", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AdministrativeUnitType[] administrativeUnit {
            get {
                return this.administrativeUnitField;
            }
            set {
                this.administrativeUnitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType promotionalDeal {
            get {
                return this.promotionalDealField;
            }
            set {
                this.promotionalDealField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType purchaseConditions {
            get {
                return this.purchaseConditionsField;
            }
            set {
                this.purchaseConditionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType materialSpecification {
            get {
                return this.materialSpecificationField;
            }
            set {
                this.materialSpecificationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType contract {
            get {
                return this.contractField;
            }
            set {
                this.contractField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType despatchAdvice {
            get {
                return this.despatchAdviceField;
            }
            set {
                this.despatchAdviceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType customerDocumentReference {
            get {
                return this.customerDocumentReferenceField;
            }
            set {
                this.customerDocumentReferenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LeviedDutyFeeTaxType leviedDutyFeeTax {
            get {
                return this.leviedDutyFeeTaxField;
            }
            set {
                this.leviedDutyFeeTaxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("orderLineItemContact", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ContactType[] orderLineItemContact {
            get {
                return this.orderLineItemContactField;
            }
            set {
                this.orderLineItemContactField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("transactionalGenericReference", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalGenericReferenceType[] transactionalGenericReference {
            get {
                return this.transactionalGenericReferenceField;
            }
            set {
                this.transactionalGenericReferenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("orderLineItemDetail", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public OrderLineItemDetailType[] orderLineItemDetail {
            get {
                return this.orderLineItemDetailField;
            }
            set {
                this.orderLineItemDetailField = value;
            }
        }
        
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
}
