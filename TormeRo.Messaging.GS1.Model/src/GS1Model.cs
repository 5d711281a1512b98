using System;
using System.Xml.Serialization;

namespace TormeRo.Messaging.GS1.Model
{
    /// <summary>
    /// Administrative unit type.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:ecom_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class AdministrativeUnitType
    {

        private AdministrativeUnitTypeCodeType administrativeUnitTypeCodeField;

        private string glnField;

        private string internalAdministrativeUnitIdentificationField;

        /// <summary>
        /// Elemento para o código do tipo da unidade administrativa
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AdministrativeUnitTypeCodeType administrativeUnitTypeCode
        {
            get
            {
                return this.administrativeUnitTypeCodeField;
            }
            set
            {
                this.administrativeUnitTypeCodeField = value;
            }
        }

        /// <summary>
        /// Elemento da GLN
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
        /// Elemento da identificação interna da unidade administrativa
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string internalAdministrativeUnitIdentification
        {
            get
            {
                return this.internalAdministrativeUnitIdentificationField;
            }
            set
            {
                this.internalAdministrativeUnitIdentificationField = value;
            }
        }
    }

    /// <summary>
    /// Unidade logística.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LogisticUnitReferenceType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:ecom_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Ecom_LogisticUnitIdentificationType
    {

        private string ssccField;

        private AdditionalLogisticUnitIdentificationType[] additionalLogisticUnitIdentificationField;

        /// <summary>
        /// Elemento do SSCC
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sscc
        {
            get
            {
                return this.ssccField;
            }
            set
            {
                this.ssccField = value;
            }
        }

        /// <summary>
        /// Elemento de identificação identificação adicional de unidade logística.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("additionalLogisticUnitIdentification", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AdditionalLogisticUnitIdentificationType[] additionalLogisticUnitIdentification
        {
            get
            {
                return this.additionalLogisticUnitIdentificationField;
            }
            set
            {
                this.additionalLogisticUnitIdentificationField = value;
            }
        }
    }

    /// <summary>
    /// Item de troca comercial.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TradeItemInventoryStatusType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TradeItemInventoryEventType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:ecom_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TransactionalTradeItemType : Ecom_TradeItemIdentificationType
    {

        private QuantityType tradeItemQuantityField;

        private Description200Type tradeItemDescriptionField;

        private string productVariantIdentifierField;

        private ItemTypeCodeType itemTypeCodeField;

        private TradeItemDataOwnerCodeType tradeItemDataOwnerField;

        private string butterFatReferenceField;

        private TransactionalItemDataType[] transactionalItemDataField;

        private ColourType[] colourField;

        private SizeType[] sizeField;

        private TradeItemClassificationType tradeItemClassificationField;

        private EcomStringAttributeValuePairListType[] avpListField;

        /// <summary>
        ///  Elemento de quantidade da unidade comercial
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

        /// <summary>
        /// Elemento de descrição do item comercial
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Description200Type tradeItemDescription
        {
            get
            {
                return this.tradeItemDescriptionField;
            }
            set
            {
                this.tradeItemDescriptionField = value;
            }
        }

        /// <summary>
        /// Elemento do identificador do produto variante
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string productVariantIdentifier
        {
            get
            {
                return this.productVariantIdentifierField;
            }
            set
            {
                this.productVariantIdentifierField = value;
            }
        }

        /// <summary>
        /// Elemento do código do tipo de item
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ItemTypeCodeType itemTypeCode
        {
            get
            {
                return this.itemTypeCodeField;
            }
            set
            {
                this.itemTypeCodeField = value;
            }
        }

        /// <summary>
        /// Elemento do proprietario dos dados da unidade comercial
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TradeItemDataOwnerCodeType tradeItemDataOwner
        {
            get
            {
                return this.tradeItemDataOwnerField;
            }
            set
            {
                this.tradeItemDataOwnerField = value;
            }
        }

        /// <summary>
        ///  Elemento da butter fat referenciada
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string butterFatReference
        {
            get
            {
                return this.butterFatReferenceField;
            }
            set
            {
                this.butterFatReferenceField = value;
            }
        }

        /// <summary>
        /// Elemento dos dados de transação da unidade comercial
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("transactionalItemData", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalItemDataType[] transactionalItemData
        {
            get
            {
                return this.transactionalItemDataField;
            }
            set
            {
                this.transactionalItemDataField = value;
            }
        }

        /// <summary>
        /// Elemento da cor do item comercial
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("colour", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ColourType[] colour
        {
            get
            {
                return this.colourField;
            }
            set
            {
                this.colourField = value;
            }
        }

        /// <summary>
        /// Elemento do tamanho do item comercial
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("size", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SizeType[] size
        {
            get
            {
                return this.sizeField;
            }
            set
            {
                this.sizeField = value;
            }
        }

        /// <summary>
        /// Elemento da classificação de item comercial
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TradeItemClassificationType tradeItemClassification
        {
            get
            {
                return this.tradeItemClassificationField;
            }
            set
            {
                this.tradeItemClassificationField = value;
            }
        }

        /// <summary>
        /// Elemento da lista de pares de valores de atributo
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("eComStringAttributeValuePairList", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public EcomStringAttributeValuePairListType[] avpList
        {
            get
            {
                return this.avpListField;
            }
            set
            {
                this.avpListField = value;
            }
        }
    }


    /// <summary>
    /// Item de dados transacionais.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:ecom_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TransactionalItemDataType
    {

        private System.DateTime availableForSaleDateField;

        private bool availableForSaleDateFieldSpecified;

        private string batchNumberField;

        private System.DateTime bestBeforeDateField;

        private bool bestBeforeDateFieldSpecified;

        private CountryCodeType countryOfOriginField;

        private System.DateTime itemExpirationDateField;

        private bool itemExpirationDateFieldSpecified;

        private string lotNumberField;

        private System.DateTime packagingDateField;

        private bool packagingDateFieldSpecified;

        private System.DateTime productionDateField;

        private bool productionDateFieldSpecified;

        private QuantityType productQualityIndicationField;

        private System.DateTime sellByDateField;

        private bool sellByDateFieldSpecified;

        private string[] serialNumberField;

        private string shelfLifeField;

        private QuantityType tradeItemQuantityField;

        private bool itemInContactWithFoodProductField;

        private bool itemInContactWithFoodProductFieldSpecified;

        private UnitMeasurementType[] transactionalItemWeightField;

        private UnitMeasurementType[] transactionalItemVolumeField;

        private StringRangeType[] serialNumberRangeField;

        private DimensionType[] transactionalItemDimensionsField;

        private TransactionalItemLogisticUnitInformationType transactionalItemLogisticUnitInformationField;

        private TransactionalItemDataCarrierAndIdentificationType transactionalItemDataCarrierAndIdentificationField;

        private WasteDetailsType[] tradeItemWasteField;

        private TransactionalItemOrganicInformationType transactionalItemOrganicInformationField;

        private EcomStringAttributeValuePairListType[] avpListField;

        /// <summary>
        /// Elemento da data de disponibilidade para venda
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "date")]
        public System.DateTime availableForSaleDate
        {
            get
            {
                return this.availableForSaleDateField;
            }
            set
            {
                this.availableForSaleDateField = value;
            }
        }

        /// <summary>
        ///  Gets ou Sets se a data de disponibilidade para venda foi especificada
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool availableForSaleDateSpecified
        {
            get
            {
                return this.availableForSaleDateFieldSpecified;
            }
            set
            {
                this.availableForSaleDateFieldSpecified = value;
            }
        }

        /// <summary>
        ///  Elemento do número do lote
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string batchNumber
        {
            get
            {
                return this.batchNumberField;
            }
            set
            {
                this.batchNumberField = value;
            }
        }

        /// <summary>
        /// Elemento da melhor data de antes
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "date")]
        public System.DateTime bestBeforeDate
        {
            get
            {
                return this.bestBeforeDateField;
            }
            set
            {
                this.bestBeforeDateField = value;
            }
        }

        /// <summary>
        /// Gets ou Sets se a melhor data de antes foi especificada
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool bestBeforeDateSpecified
        {
            get
            {
                return this.bestBeforeDateFieldSpecified;
            }
            set
            {
                this.bestBeforeDateFieldSpecified = value;
            }
        }

        /// <summary>
        /// Elemento do país de origem
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CountryCodeType countryOfOrigin
        {
            get
            {
                return this.countryOfOriginField;
            }
            set
            {
                this.countryOfOriginField = value;
            }
        }

        /// <summary>
        /// Elemento da data de expiração do item
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "date")]
        public System.DateTime itemExpirationDate
        {
            get
            {
                return this.itemExpirationDateField;
            }
            set
            {
                this.itemExpirationDateField = value;
            }
        }

        /// <summary>
        /// Gets ou Sets se a data de expiração do item foi especificada
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool itemExpirationDateSpecified
        {
            get
            {
                return this.itemExpirationDateFieldSpecified;
            }
            set
            {
                this.itemExpirationDateFieldSpecified = value;
            }
        }

        /// <summary>
        ///  Elemento do número do lote.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string lotNumber
        {
            get
            {
                return this.lotNumberField;
            }
            set
            {
                this.lotNumberField = value;
            }
        }

        /// <summary>
        /// Elemento da data de empacotamento
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "date")]
        public System.DateTime packagingDate
        {
            get
            {
                return this.packagingDateField;
            }
            set
            {
                this.packagingDateField = value;
            }
        }

        /// <summary>
        /// Gets ou Sets se a data de empacotamento foi especificada
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool packagingDateSpecified
        {
            get
            {
                return this.packagingDateFieldSpecified;
            }
            set
            {
                this.packagingDateFieldSpecified = value;
            }
        }

        /// <summary>
        /// Elemento da data de produção
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "date")]
        public System.DateTime productionDate
        {
            get
            {
                return this.productionDateField;
            }
            set
            {
                this.productionDateField = value;
            }
        }

        /// <summary>
        /// Gets ou Sets se a data de produção foi especificada
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool productionDateSpecified
        {
            get
            {
                return this.productionDateFieldSpecified;
            }
            set
            {
                this.productionDateFieldSpecified = value;
            }
        }

        /// <summary>
        /// Elemento de indicação de qualidade do produto
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public QuantityType productQualityIndication
        {
            get
            {
                return this.productQualityIndicationField;
            }
            set
            {
                this.productQualityIndicationField = value;
            }
        }

        /// <summary>
        /// Elemento da data de venda
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "date")]
        public System.DateTime sellByDate
        {
            get
            {
                return this.sellByDateField;
            }
            set
            {
                this.sellByDateField = value;
            }
        }

        /// <summary>
        /// Gets ou Sets se a data de venda foi especificada
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sellByDateSpecified
        {
            get
            {
                return this.sellByDateFieldSpecified;
            }
            set
            {
                this.sellByDateFieldSpecified = value;
            }
        }

        /// <summary>
        /// Elemento do número de série
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("serialNumber", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string[] serialNumber
        {
            get
            {
                return this.serialNumberField;
            }
            set
            {
                this.serialNumberField = value;
            }
        }

        /// <summary>
        /// Elemento da vida útil
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shelfLife
        {
            get
            {
                return this.shelfLifeField;
            }
            set
            {
                this.shelfLifeField = value;
            }
        }

        /// <summary>
        /// Elemento da quantidade do item comercial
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

        /// <summary>
        /// Elemento do item em contato com alimento
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool itemInContactWithFoodProduct
        {
            get
            {
                return this.itemInContactWithFoodProductField;
            }
            set
            {
                this.itemInContactWithFoodProductField = value;
            }
        }

        /// <summary>
        /// Gets ou sets se item em contato com alimento foi especificado
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool itemInContactWithFoodProductSpecified
        {
            get
            {
                return this.itemInContactWithFoodProductFieldSpecified;
            }
            set
            {
                this.itemInContactWithFoodProductFieldSpecified = value;
            }
        }

        /// <summary>
        /// Elemento do peso da unidade comercial da transacão
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("transactionalItemWeight", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public UnitMeasurementType[] transactionalItemWeight
        {
            get
            {
                return this.transactionalItemWeightField;
            }
            set
            {
                this.transactionalItemWeightField = value;
            }
        }

        /// <summary>
        /// Elemento do volume de unidade comercial da transacão
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("transactionalItemVolume", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public UnitMeasurementType[] transactionalItemVolume
        {
            get
            {
                return this.transactionalItemVolumeField;
            }
            set
            {
                this.transactionalItemVolumeField = value;
            }
        }

        /// <summary>
        /// Elemento do intervalo de número de série
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("serialNumberRange", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public StringRangeType[] serialNumberRange
        {
            get
            {
                return this.serialNumberRangeField;
            }
            set
            {
                this.serialNumberRangeField = value;
            }
        }

        /// <summary>
        /// Elemento das dimensões da  unidade comercial da transacão
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("transactionalItemDimensions", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DimensionType[] transactionalItemDimensions
        {
            get
            {
                return this.transactionalItemDimensionsField;
            }
            set
            {
                this.transactionalItemDimensionsField = value;
            }
        }

        /// <summary>
        /// Elemento das informações de unidade logística da  unidade comercial da transacão
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalItemLogisticUnitInformationType transactionalItemLogisticUnitInformation
        {
            get
            {
                return this.transactionalItemLogisticUnitInformationField;
            }
            set
            {
                this.transactionalItemLogisticUnitInformationField = value;
            }
        }

        /// <summary>
        /// Elemento das informações de identificação e portador de dados da  unidade comercial da transacão
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalItemDataCarrierAndIdentificationType transactionalItemDataCarrierAndIdentification
        {
            get
            {
                return this.transactionalItemDataCarrierAndIdentificationField;
            }
            set
            {
                this.transactionalItemDataCarrierAndIdentificationField = value;
            }
        }

        /// <summary>
        /// Elemento dos detalhes de descarte de unidade comercial da transacão
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("tradeItemWaste", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public WasteDetailsType[] tradeItemWaste
        {
            get
            {
                return this.tradeItemWasteField;
            }
            set
            {
                this.tradeItemWasteField = value;
            }
        }

        /// <summary>
        /// Elemento das informações orgânicas de unidade comercial da transacão
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransactionalItemOrganicInformationType transactionalItemOrganicInformation
        {
            get
            {
                return this.transactionalItemOrganicInformationField;
            }
            set
            {
                this.transactionalItemOrganicInformationField = value;
            }
        }

        /// <summary>
        /// Elemento da lista de pares de valores de atributo
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("eComStringAttributeValuePairList", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public EcomStringAttributeValuePairListType[] avpList
        {
            get
            {
                return this.avpListField;
            }
            set
            {
                this.avpListField = value;
            }
        }
    }

    /// <summary>
    /// Tipo de Unidade de Medição
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:ecom_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class UnitMeasurementType
    {

        private MeasurementTypeCodeType measurementTypeField;

        private MeasurementType measurementValueField;

        /// <summary>
        /// Elemento do tipo de medição
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MeasurementTypeCodeType measurementType
        {
            get
            {
                return this.measurementTypeField;
            }
            set
            {
                this.measurementTypeField = value;
            }
        }

        /// <summary>
        /// Elemento do Valor da medição
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MeasurementType measurementValue
        {
            get
            {
                return this.measurementValueField;
            }
            set
            {
                this.measurementValueField = value;
            }
        }
    }

    /// <summary>
    /// Tipo de intervalo de string
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:shared:shared_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class StringRangeType
    {

        private string maximumValueField;

        private string minimumValueField;

        /// <summary>
        /// Valor máximo
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string maximumValue
        {
            get
            {
                return this.maximumValueField;
            }
            set
            {
                this.maximumValueField = value;
            }
        }

        /// <summary>
        /// Valor Minimo
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string minimumValue
        {
            get
            {
                return this.minimumValueField;
            }
            set
            {
                this.minimumValueField = value;
            }
        }
    }

    /// <summary>
    /// Tipo de dimensão
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:shared:shared_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class DimensionType
    {

        private MeasurementType depthField;

        private MeasurementType heightField;

        private MeasurementType widthField;

        /// <summary>
        /// Profundidade.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MeasurementType depth
        {
            get
            {
                return this.depthField;
            }
            set
            {
                this.depthField = value;
            }
        }

        /// <summary>
        /// Altura
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MeasurementType height
        {
            get
            {
                return this.heightField;
            }
            set
            {
                this.heightField = value;
            }
        }

        /// <summary>
        /// Largura
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MeasurementType width
        {
            get
            {
                return this.widthField;
            }
            set
            {
                this.widthField = value;
            }
        }
    }

    /// <summary>
    /// Informações de unidade logística do item comercial da transação.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:ecom_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TransactionalItemLogisticUnitInformationType
    {

        private string numberOfLayersField;

        private string numberOfUnitsPerLayerField;

        private string numberOfUnitsPerPalletField;

        private PackagingTermsAndConditionsCode packagingTermsField;

        private PackageTypeCodeType packageTypeCodeField;

        private string maximumStackingFactorField;

        private TransportChargesPaymentMethodCodeType returnablePackageTransportCostPaymentField;

        private DimensionType[] dimensionsOfLogisticUnitField;

        /// <summary>
        /// Número de camadas
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "positiveInteger")]
        public string numberOfLayers
        {
            get
            {
                return this.numberOfLayersField;
            }
            set
            {
                this.numberOfLayersField = value;
            }
        }

        /// <summary>
        /// Número de unidades por camada
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "positiveInteger")]
        public string numberOfUnitsPerLayer
        {
            get
            {
                return this.numberOfUnitsPerLayerField;
            }
            set
            {
                this.numberOfUnitsPerLayerField = value;
            }
        }

        /// <summary>
        /// Número de unidades por pallet
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "positiveInteger")]
        public string numberOfUnitsPerPallet
        {
            get
            {
                return this.numberOfUnitsPerPalletField;
            }
            set
            {
                this.numberOfUnitsPerPalletField = value;
            }
        }

        /// <summary>
        /// Código dos termos e condições de embalagem
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PackagingTermsAndConditionsCode packagingTerms
        {
            get
            {
                return this.packagingTermsField;
            }
            set
            {
                this.packagingTermsField = value;
            }
        }

        /// <summary>
        /// Código do tipo de embalagem.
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
        /// Número máximo de empilhamento
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "nonNegativeInteger")]
        public string maximumStackingFactor
        {
            get
            {
                return this.maximumStackingFactorField;
            }
            set
            {
                this.maximumStackingFactorField = value;
            }
        }

        /// <summary>
        /// Métodos de pagamento das taxas de transporte
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransportChargesPaymentMethodCodeType returnablePackageTransportCostPayment
        {
            get
            {
                return this.returnablePackageTransportCostPaymentField;
            }
            set
            {
                this.returnablePackageTransportCostPaymentField = value;
            }
        }

        /// <summary>
        /// Elemento das dimensões da  unidade logística da transacão
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("dimensionsOfLogisticUnit", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DimensionType[] dimensionsOfLogisticUnit
        {
            get
            {
                return this.dimensionsOfLogisticUnitField;
            }
            set
            {
                this.dimensionsOfLogisticUnitField = value;
            }
        }
    }
}
