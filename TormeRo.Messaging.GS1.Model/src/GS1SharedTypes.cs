namespace TormeRo.Messaging.GS1.Model
{
    /// <summary>
    /// Monetary amount and its currency.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:shared:shared_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class AmountType
    {

        private string currencyCodeField;

        private decimal valueField;

        /// <summary>
        /// The ISO 4217 currency of the amount
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string currencyCode
        {
            get
            {
                return this.currencyCodeField;
            }
            set
            {
                this.currencyCodeField = value;
            }
        }

        /// <summary>
        /// The amount
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public decimal Value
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
    /// Quantity and its unit of measure.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:shared:shared_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class QuantityType
    {

        private string measurementUnitCodeField;

        private decimal valueField;

        /// <summary>
        /// The unit of measure
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string measurementUnitCode
        {
            get
            {
                return this.measurementUnitCodeField;
            }
            set
            {
                this.measurementUnitCodeField = value;
            }
        }

        /// <summary>
        /// The quantity
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public decimal Value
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
    /// Measurement and its unit of measure.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:shared:shared_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class MeasurementType
    {

        private string measurementUnitCodeField;

        private decimal valueField;

        /// <summary>
        /// The unit of measure
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string measurementUnitCode
        {
            get
            {
                return this.measurementUnitCodeField;
            }
            set
            {
                this.measurementUnitCodeField = value;
            }
        }

        /// <summary>
        /// The measurement
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public decimal Value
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
    /// Date with an optional time.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:shared:shared_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class DateOptionalTimeType
    {

        private System.DateTime dateField;

        private System.DateTime timeField;

        private bool timeFieldSpecified;

        /// <summary>
        /// The date
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "date")]
        public System.DateTime date
        {
            get
            {
                return this.dateField;
            }
            set
            {
                this.dateField = value;
            }
        }

        /// <summary>
        /// The time
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "time")]
        public System.DateTime time
        {
            get
            {
                return this.timeField;
            }
            set
            {
                this.timeField = value;
            }
        }

        /// <summary>
        /// True if <see cref="time"/> is specified
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool timeSpecified
        {
            get
            {
                return this.timeFieldSpecified;
            }
            set
            {
                this.timeFieldSpecified = value;
            }
        }
    }

    /// <summary>
    /// Range of dates, each with an optional time.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:shared:shared_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class DateTimeRangeType
    {

        private System.DateTime beginDateField;

        private System.DateTime beginTimeField;

        private bool beginTimeFieldSpecified;

        private System.DateTime endDateField;

        private bool endDateFieldSpecified;

        private System.DateTime endTimeField;

        private bool endTimeFieldSpecified;

        /// <summary>
        /// The first date of the range
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "date")]
        public System.DateTime beginDate
        {
            get
            {
                return this.beginDateField;
            }
            set
            {
                this.beginDateField = value;
            }
        }

        /// <summary>
        /// The time of the first date
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "time")]
        public System.DateTime beginTime
        {
            get
            {
                return this.beginTimeField;
            }
            set
            {
                this.beginTimeField = value;
            }
        }

        /// <summary>
        /// True if <see cref="beginTime"/> is specified
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool beginTimeSpecified
        {
            get
            {
                return this.beginTimeFieldSpecified;
            }
            set
            {
                this.beginTimeFieldSpecified = value;
            }
        }

        /// <summary>
        /// The last date of the range
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "date")]
        public System.DateTime endDate
        {
            get
            {
                return this.endDateField;
            }
            set
            {
                this.endDateField = value;
            }
        }

        /// <summary>
        /// True if <see cref="endDate"/> is specified
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool endDateSpecified
        {
            get
            {
                return this.endDateFieldSpecified;
            }
            set
            {
                this.endDateFieldSpecified = value;
            }
        }

        /// <summary>
        /// The time of the last date
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "time")]
        public System.DateTime endTime
        {
            get
            {
                return this.endTimeField;
            }
            set
            {
                this.endTimeField = value;
            }
        }

        /// <summary>
        /// True if <see cref="endTime"/> is specified
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool endTimeSpecified
        {
            get
            {
                return this.endTimeFieldSpecified;
            }
            set
            {
                this.endTimeFieldSpecified = value;
            }
        }
    }

    /// <summary>
    /// Text of at most 70 characters and its language.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:shared:shared_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Description70Type
    {

        private string languageCodeField;

        private string valueField;

        /// <summary>
        /// The language of the text
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string languageCode
        {
            get
            {
                return this.languageCodeField;
            }
            set
            {
                this.languageCodeField = value;
            }
        }

        /// <summary>
        /// The text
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
    /// Text of at most 80 characters and its language.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:shared:shared_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Description80Type
    {

        private string languageCodeField;

        private string valueField;

        /// <summary>
        /// The language of the text
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string languageCode
        {
            get
            {
                return this.languageCodeField;
            }
            set
            {
                this.languageCodeField = value;
            }
        }

        /// <summary>
        /// The text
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
    /// Text of at most 200 characters and its language.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:shared:shared_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Description200Type
    {

        private string languageCodeField;

        private string valueField;

        /// <summary>
        /// The language of the text
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string languageCode
        {
            get
            {
                return this.languageCodeField;
            }
            set
            {
                this.languageCodeField = value;
            }
        }

        /// <summary>
        /// The text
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
    /// Text of at most 500 characters and its language.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:shared:shared_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Description500Type
    {

        private string languageCodeField;

        private string valueField;

        /// <summary>
        /// The language of the text
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string languageCode
        {
            get
            {
                return this.languageCodeField;
            }
            set
            {
                this.languageCodeField = value;
            }
        }

        /// <summary>
        /// The text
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
    /// Text of at most 1000 characters and its language.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:shared:shared_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Description1000Type
    {

        private string languageCodeField;

        private string valueField;

        /// <summary>
        /// The language of the text
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string languageCode
        {
            get
            {
                return this.languageCodeField;
            }
            set
            {
                this.languageCodeField = value;
            }
        }

        /// <summary>
        /// The text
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
    /// Identifier and the scheme and agency that issue it.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:shared:shared_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class IdentifierType
    {

        private string identificationSchemeAgencyNameField;

        private string identificationSchemeNameField;

        private string valueField;

        /// <summary>
        /// The agency that issues the identifier
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string identificationSchemeAgencyName
        {
            get
            {
                return this.identificationSchemeAgencyNameField;
            }
            set
            {
                this.identificationSchemeAgencyNameField = value;
            }
        }

        /// <summary>
        /// The scheme of the identifier
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string identificationSchemeName
        {
            get
            {
                return this.identificationSchemeNameField;
            }
            set
            {
                this.identificationSchemeNameField = value;
            }
        }

        /// <summary>
        /// The identifier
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
    /// Identification of an entity and its owner.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:shared:shared_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class EntityIdentificationType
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
    /// Additional identification of a logistic unit and its type.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:shared:shared_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class AdditionalLogisticUnitIdentificationType
    {

        private string additionalLogisticUnitIdentificationTypeCodeField;

        private string codeListVersionField;

        private string valueField;

        /// <summary>
        /// The type of the identification
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string additionalLogisticUnitIdentificationTypeCode
        {
            get
            {
                return this.additionalLogisticUnitIdentificationTypeCodeField;
            }
            set
            {
                this.additionalLogisticUnitIdentificationTypeCodeField = value;
            }
        }

        /// <summary>
        /// The version of the code list
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string codeListVersion
        {
            get
            {
                return this.codeListVersionField;
            }
            set
            {
                this.codeListVersionField = value;
            }
        }

        /// <summary>
        /// The identifier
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
    /// Extension elements of a document.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:shared:shared_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ExtensionType
    {

        private System.Xml.XmlElement[] anyField;

        /// <summary>
        /// The extension elements
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }
    }

    /// <summary>
    /// Postal address.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:shared:shared_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class AddressType
    {

        private string cityField;

        private CountryCodeType countryCodeField;

        private string nameField;

        private string postalCodeField;

        private string stateField;

        private string streetAddressOneField;

        private string streetAddressTwoField;

        /// <summary>
        /// The city
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string city
        {
            get
            {
                return this.cityField;
            }
            set
            {
                this.cityField = value;
            }
        }

        /// <summary>
        /// The country
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CountryCodeType countryCode
        {
            get
            {
                return this.countryCodeField;
            }
            set
            {
                this.countryCodeField = value;
            }
        }

        /// <summary>
        /// The name of the addressee
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <summary>
        /// The postal code
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string postalCode
        {
            get
            {
                return this.postalCodeField;
            }
            set
            {
                this.postalCodeField = value;
            }
        }

        /// <summary>
        /// The state
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string state
        {
            get
            {
                return this.stateField;
            }
            set
            {
                this.stateField = value;
            }
        }

        /// <summary>
        /// The first street line
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string streetAddressOne
        {
            get
            {
                return this.streetAddressOneField;
            }
            set
            {
                this.streetAddressOneField = value;
            }
        }

        /// <summary>
        /// The second street line
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string streetAddressTwo
        {
            get
            {
                return this.streetAddressTwoField;
            }
            set
            {
                this.streetAddressTwoField = value;
            }
        }
    }

    /// <summary>
    /// Contact person or department.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:shared:shared_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ContactType
    {

        private string personNameField;

        private string departmentNameField;

        /// <summary>
        /// The name of the person
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string personName
        {
            get
            {
                return this.personNameField;
            }
            set
            {
                this.personNameField = value;
            }
        }

        /// <summary>
        /// The name of the department
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string departmentName
        {
            get
            {
                return this.departmentNameField;
            }
            set
            {
                this.departmentNameField = value;
            }
        }
    }

    /// <summary>
    /// Person and identification.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:shared:shared_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class PersonType
    {

        private string personNameField;

        private IdentifierType personIdentificationField;

        /// <summary>
        /// The name of the person
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string personName
        {
            get
            {
                return this.personNameField;
            }
            set
            {
                this.personNameField = value;
            }
        }

        /// <summary>
        /// The identification of the person
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IdentifierType personIdentification
        {
            get
            {
                return this.personIdentificationField;
            }
            set
            {
                this.personIdentificationField = value;
            }
        }
    }

    /// <summary>
    /// Exchange rate between two currencies.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:shared:shared_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CurrencyExchangeRateInformationType
    {

        private CurrencyCodeType currencyConversionFromCodeField;

        private CurrencyCodeType currencyConversionToCodeField;

        private decimal exchangeRateField;

        private System.DateTime exchangeRateDateTimeField;

        private bool exchangeRateDateTimeFieldSpecified;

        /// <summary>
        /// The currency converted from
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CurrencyCodeType currencyConversionFromCode
        {
            get
            {
                return this.currencyConversionFromCodeField;
            }
            set
            {
                this.currencyConversionFromCodeField = value;
            }
        }

        /// <summary>
        /// The currency converted to
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CurrencyCodeType currencyConversionToCode
        {
            get
            {
                return this.currencyConversionToCodeField;
            }
            set
            {
                this.currencyConversionToCodeField = value;
            }
        }

        /// <summary>
        /// The rate
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal exchangeRate
        {
            get
            {
                return this.exchangeRateField;
            }
            set
            {
                this.exchangeRateField = value;
            }
        }

        /// <summary>
        /// The date / time of the rate
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime exchangeRateDateTime
        {
            get
            {
                return this.exchangeRateDateTimeField;
            }
            set
            {
                this.exchangeRateDateTimeField = value;
            }
        }

        /// <summary>
        /// True if <see cref="exchangeRateDateTime"/> is specified
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool exchangeRateDateTimeSpecified
        {
            get
            {
                return this.exchangeRateDateTimeFieldSpecified;
            }
            set
            {
                this.exchangeRateDateTimeFieldSpecified = value;
            }
        }
    }

    /// <summary>
    /// Colour of a trade item.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:shared:shared_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ColourType
    {

        private Description70Type colourDescriptionField;

        /// <summary>
        /// The description of the colour
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Description70Type colourDescription
        {
            get
            {
                return this.colourDescriptionField;
            }
            set
            {
                this.colourDescriptionField = value;
            }
        }
    }

    /// <summary>
    /// Size of a trade item.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:shared:shared_common:xsd:3")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SizeType
    {

        private Description80Type descriptiveSizeField;

        /// <summary>
        /// The description of the size
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Description80Type descriptiveSize
        {
            get
            {
                return this.descriptiveSizeField;
            }
            set
            {
                this.descriptiveSizeField = value;
            }
        }
    }
}
