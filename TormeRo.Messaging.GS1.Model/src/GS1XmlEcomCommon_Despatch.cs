using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace TormeRo.Messaging.GS1.Model
{
    /// <summary>
    /// XML type for operating hours
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "urn:gs1:ecom:ecom_common:xsd:3")]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class OperatingHoursType
    {
        private DayOfTheWeekEnumerationType dayOfTheWeekCodeField;
        private bool isOperationalField;
        private System.DateTime closingTimeField;
        private bool closingTimeFieldSpecified;
        private System.DateTime openingTimeField;
        private bool openingTimeFieldSpecified;

        /// <summary>
        /// The day of the week
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public DayOfTheWeekEnumerationType dayOfTheWeekCode
        {
            get
            {
                return this.dayOfTheWeekCodeField;
            }
            set
            {
                this.dayOfTheWeekCodeField = value;
            }
        }

        /// <summary>
        /// Determine if the hours were a normal business
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public bool isOperational
        {
            get
            {
                return this.isOperationalField;
            }
            set
            {
                this.isOperationalField = value;
            }
        }

        /// <summary>
        /// The closing time for the business
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified, DataType = "time")]
        public System.DateTime closingTime
        {
            get
            {
                return this.closingTimeField;
            }
            set
            {
                this.closingTimeField = value;
            }
        }

        /// <summary>
        /// True if closing time specified
        /// </summary>
        [XmlIgnore]
        public bool closingTimeSpecified
        {
            get
            {
                return this.closingTimeFieldSpecified;
            }
            set
            {
                this.closingTimeFieldSpecified = value;
            }
        }

        /// <summary>
        /// The opening time for the business
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified, DataType = "time")]
        public System.DateTime openingTime
        {
            get
            {
                return this.openingTimeField;
            }
            set
            {
                this.openingTimeField = value;
            }
        }

        /// <summary>
        /// True if the opening time is specified
        /// </summary>
        [XmlIgnore]
        public bool openingTimeSpecified
        {
            get
            {
                return this.openingTimeFieldSpecified;
            }
            set
            {
                this.openingTimeFieldSpecified = value;
            }
        }
    }

    /// <summary>
    /// XML type for location
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "urn:gs1:ecom:ecom_common:xsd:3")]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class LogisticLocationType
    {
        private UNLocationCodeType unLocationCodeField;
        private string glnField;
        private IdentifierType[] additionalLocationIdentificationField;
        private string sublocationIdentificationField;
        private string locationNameField;
        private Description200Type locationSpecificInstructionsField;
        private float utcOffsetField;
        private bool utcOffsetFieldSpecified;
        private AddressType addressField;
        private ContactType[] contactField;
        private OperatingHoursType[] regularOperatingHoursField;
        private SpecialOperatingHoursType[] specialOperatingHoursField;

        /// <summary>
        /// UN/LOCODE
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public UNLocationCodeType unLocationCode
        {
            get
            {
                return this.unLocationCodeField;
            }
            set
            {
                this.unLocationCodeField = value;
            }
        }

        /// <summary>
        /// The location's GLN
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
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
        /// Identifies any additional identifiers assigned by the sender / receiver
        /// </summary>
        [XmlElement("additionalLocationIdentification", Form = XmlSchemaForm.Unqualified)]
        public IdentifierType[] additionalLocationIdentification
        {
            get
            {
                return this.additionalLocationIdentificationField;
            }
            set
            {
                this.additionalLocationIdentificationField = value;
            }
        }

        /// <summary>
        /// References a sub-location of the location identified in the <see cref="gln"/> element.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string sublocationIdentification
        {
            get
            {
                return this.sublocationIdentificationField;
            }
            set
            {
                this.sublocationIdentificationField = value;
            }
        }

        /// <summary>
        /// The display name of the location
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string locationName
        {
            get
            {
                return this.locationNameField;
            }
            set
            {
                this.locationNameField = value;
            }
        }

        /// <summary>
        /// Specifies location specific instructions
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Description200Type locationSpecificInstructions
        {
            get
            {
                return this.locationSpecificInstructionsField;
            }
            set
            {
                this.locationSpecificInstructionsField = value;
            }
        }

        /// <summary>
        /// The UTC offset
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public float utcOffset
        {
            get
            {
                return this.utcOffsetField;
            }
            set
            {
                this.utcOffsetField = value;
            }
        }

        /// <summary>
        /// True if <see cref="utcOffset"/> specified
        /// </summary>
        [XmlIgnore]
        public bool utcOffsetSpecified
        {
            get
            {
                return this.utcOffsetFieldSpecified;
            }
            set
            {
                this.utcOffsetFieldSpecified = value;
            }
        }

        /// <summary>
        /// The address of the geographic location
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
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
        /// Identifies a contact
        /// </summary>
        [XmlElement("contact", Form = XmlSchemaForm.Unqualified)]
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

        /// <summary>
        /// Regular operating hour's fur the location
        /// </summary>
        [XmlElement("regularOperatingHours", Form = XmlSchemaForm.Unqualified)]
        public OperatingHoursType[] regularOperatingHours
        {
            get
            {
                return this.regularOperatingHoursField;
            }
            set
            {
                this.regularOperatingHoursField = value;
            }
        }

        /// <summary>
        /// Specific opening hours
        /// </summary>
        [XmlElement("specialOperatingHours", Form = XmlSchemaForm.Unqualified)]
        public SpecialOperatingHoursType[] specialOperatingHours
        {
            get
            {
                return this.specialOperatingHoursField;
            }
            set
            {
                this.specialOperatingHoursField = value;
            }
        }
    }

    /// <summary>
    /// XML type for delivery terms
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "urn:gs1:ecom:ecom_common:xsd:3")]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class DeliveryTermsType
    {
        private IncotermsCodeType incotermsCodeField;
        private CodeType alternateDeliveryTermsCodeField;
        private Description500Type deliveryInstructionsField;
        private TransportChargesPaymentMethodCodeType deliveryCostPaymentField;
        private LogisticLocationType deliveryTermsLocationField;

        /// <summary>
        /// Gets or sets the Incoterms codes
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public IncotermsCodeType incotermsCode
        {
            get
            {
                return this.incotermsCodeField;
            }
            set
            {
                this.incotermsCodeField = value;
            }
        }

        /// <summary>
        /// The alternative codes
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public CodeType alternateDeliveryTermsCode
        {
            get
            {
                return this.alternateDeliveryTermsCodeField;
            }
            set
            {
                this.alternateDeliveryTermsCodeField = value;
            }
        }

        /// <summary>
        /// Gets or sets the delivery instructions
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Description500Type deliveryInstructions
        {
            get
            {
                return this.deliveryInstructionsField;
            }
            set
            {
                this.deliveryInstructionsField = value;
            }
        }

        /// <summary>
        /// The method of payment
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public TransportChargesPaymentMethodCodeType deliveryCostPayment
        {
            get
            {
                return this.deliveryCostPaymentField;
            }
            set
            {
                this.deliveryCostPaymentField = value;
            }
        }

        /// <summary>
        /// The delivery location
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public LogisticLocationType deliveryTermsLocation
        {
            get
            {
                return this.deliveryTermsLocationField;
            }
            set
            {
                this.deliveryTermsLocationField = value;
            }
        }
    }

    /// <summary>
    /// Identifies an additional shipment identification type
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "urn:gs1:shared:shared_common:xsd:3")]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class AdditionalShipmentIdentificationType
    {
        private string additionalShipmentIdentificationTypeCodeField;
        private string codeListVersionField;
        private string valueField;

        /// <summary>
        /// The shipment identification type code
        /// </summary>
        [XmlAttribute]
        public string additionalShipmentIdentificationTypeCode
        {
            get
            {
                return this.additionalShipmentIdentificationTypeCodeField;
            }
            set
            {
                this.additionalShipmentIdentificationTypeCodeField = value;
            }
        }

        /// <summary>
        /// The version of the shipment identification type 
        /// </summary>
        [XmlAttribute]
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
        /// The value of the shipment identifier type
        /// </summary>
        [XmlText]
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
    /// Identifies the electronic commerce shipment identification type
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "urn:gs1:ecom:ecom_common:xsd:3")]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class Ecom_ShipmentIdentificationType
    {
        private string gsinField;
        private AdditionalShipmentIdentificationType[] additionalShipmentIdentificationField;

        /// <summary>
        /// The primary shipment identification
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string gsin
        {
            get
            {
                return this.gsinField;
            }
            set
            {
                this.gsinField = value;
            }
        }

        /// <summary>
        /// Identifies additional shipment identification
        /// </summary>
        [XmlElement("additionalShipmentIdentification", Form = XmlSchemaForm.Unqualified)]
        public AdditionalShipmentIdentificationType[] additionalShipmentIdentification
        {
            get
            {
                return this.additionalShipmentIdentificationField;
            }
            set
            {
                this.additionalShipmentIdentificationField = value;
            }
        }

    }

    /// <summary>
    /// Represents the despatch advice transport information type
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "urn:gs1:ecom:despatch_advice:xsd:3")]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class DespatchAdviceTransportInformationType
    {
        private IdentifierType transportMeansIDField;
        private string transportMeansNameField;
        private TransportModeCodeType transportModeCodeField;
        private IdentifierType routeIDField;
        private Ecom_DocumentReferenceType billOfLadingNumberField;
        private Ecom_ConsignmentIdentificationType consignmentIdentificationField;
        private Ecom_ShipmentIdentificationType shipmentIdentificationField;
        private DeliveryTermsType deliveryTermsField;
        private CarrierTrackAndTraceInformationType carrierTrackAndTraceInformationField;
        private ContactType driverField;
        private ContactType receiverField;
        private PersonType driverIDField;
        private PersonType receiverIDField;
        private TransportSealType transportSealField;

        /// <summary>
        /// Identifies the transport means used to move goods from the logistic unit being referenced to the final delivery location. The entity identified is associated with the tractor (in case of a tractor-trailer)
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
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
        /// Specifies the name or brand of the transportation (e.g ‘Klippin Kloucky). Some parcel delivery companies have brandings for their vehicles these can be specified here
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string transportMeansName
        {
            get
            {
                return this.transportMeansNameField;
            }
            set
            {
                this.transportMeansNameField = value;
            }
        }

        /// <summary>
        /// Identifies the mode of transport. E.g. by road, air, etc
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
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
        /// Specifies the route of the transportation.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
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

        /// <summary>
        /// Specifies the Bill Of Lading number which refers to the document issued by the carrier for goods being sent to a specified person or place. It must be sufficient to allow the recipient to claim damages or losses suffered in transit, and to determine whether the carrier has been negligent
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Ecom_DocumentReferenceType billOfLadingNumber
        {
            get
            {
                return this.billOfLadingNumberField;
            }
            set
            {
                this.billOfLadingNumberField = value;
            }
        }

        /// <summary>
        /// A reference, for example, Bill Of Lading number, Manifest number, etc. which can be used by either the shipper (to track the delivery, or for any support), consignee (as supplied to the shipper) or the carrier(needed by the driver to know which products are to be delivered)
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Ecom_ConsignmentIdentificationType consignmentIdentification
        {
            get
            {
                return this.consignmentIdentificationField;
            }
            set
            {
                this.consignmentIdentificationField = value;
            }
        }
        /// <summary>
        /// Specifies the shipment identification, which identifies the load as a whole. In cases where despatched information is provided via an advice note, this number should be stated on the advice note
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Ecom_ShipmentIdentificationType shipmentIdentification
        {
            get
            {
                return this.shipmentIdentificationField;
            }
            set
            {
                this.shipmentIdentificationField = value;
            }
        }
        /// <summary>
        /// Specifies Incoterms and delivery instructions
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public DeliveryTermsType deliveryTerms
        {
            get
            {
                return this.deliveryTermsField;
            }
            set
            {
                this.deliveryTermsField = value;
            }
        }
        /// <summary>
        /// Contains carrier information used to track and audit the progress of the shipment
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public CarrierTrackAndTraceInformationType carrierTrackAndTraceInformation
        {
            get
            {
                return this.carrierTrackAndTraceInformationField;
            }
            set
            {
                this.carrierTrackAndTraceInformationField = value;
            }
        }
        /// <summary>
        /// Identifies the driver of the mode of transport. This can be the person driving the tractor, container vessel, railway car, or aircraft
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public ContactType driver
        {
            get
            {
                return this.driverField;
            }
            set
            {
                this.driverField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public ContactType receiver
        {
            get
            {
                return this.receiverField;
            }
            set
            {
                this.receiverField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public PersonType driverID
        {
            get
            {
                return this.driverIDField;
            }
            set
            {
                this.driverIDField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public PersonType receiverID
        {
            get
            {
                return this.receiverIDField;
            }
            set
            {
                this.receiverIDField = value;
            }
        }
        /// <summary>
        /// Specifies the seal used on the transportation container of the logistic unit being shipped. In cases where goods from more than one consolidated delivery or production order are combined into a single truck or container, this segment will occur more than once with a different logistic unit being specified each time
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public TransportSealType transportSeal
        {
            get
            {
                return this.transportSealField;
            }
            set
            {
                this.transportSealField = value;
            }
        }
    }

    /// <summary>
    /// Represents the despatch information type
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "urn:gs1:ecom:ecom_common:xsd:3")]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class DespatchInformationType
    {
        private System.DateTime actualShipDateTimeField;
        private bool actualShipDateTimeFieldSpecified;
        private System.DateTime despatchDateTimeField;
        private bool despatchDateTimeFieldSpecified;
        private System.DateTime estimatedDeliveryDateTimeField;
        private bool estimatedDeliveryDateTimeFieldSpecified;
        private System.DateTime estimatedDeliveryDateTimeAtUltimateConsigneeField;
        private bool estimatedDeliveryDateTimeAtUltimateConsigneeFieldSpecified;
        private System.DateTime loadingDateTimeField;
        private bool loadingDateTimeFieldSpecified;
        private System.DateTime pickUpDateTimeField;
        private bool pickUpDateTimeFieldSpecified;
        private System.DateTime releaseDateTimeOfSupplierField;
        private bool releaseDateTimeOfSupplierFieldSpecified;
        private DateTimeRangeType estimatedDeliveryPeriodField;

        /// <summary>
        /// The date/time the shipment was loaded
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public System.DateTime actualShipDateTime
        {
            get
            {
                return this.actualShipDateTimeField;
            }
            set
            {
                this.actualShipDateTimeField = value;
            }
        }

        /// <summary>
        /// True if the value is specified
        /// </summary>
        [XmlIgnore]
        public bool actualShipDateTimeSpecified
        {
            get
            {
                return this.actualShipDateTimeFieldSpecified;
            }
            set
            {
                this.actualShipDateTimeFieldSpecified = value;
            }
        }

        /// <summary>
        /// Gets or sets the day/time the shipment was despatched
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public System.DateTime despatchDateTime
        {
            get
            {
                return this.despatchDateTimeField;
            }
            set
            {
                this.despatchDateTimeField = value;
            }
        }

        /// <summary>
        /// True if specified
        /// </summary>
        [XmlIgnore]
        public bool despatchDateTimeSpecified
        {
            get
            {
                return this.despatchDateTimeFieldSpecified;
            }
            set
            {
                this.despatchDateTimeFieldSpecified = value;
            }
        }

        /// <summary>
        /// The estimated delivery date/time
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public System.DateTime estimatedDeliveryDateTime
        {
            get
            {
                return this.estimatedDeliveryDateTimeField;
            }
            set
            {
                this.estimatedDeliveryDateTimeField = value;
            }
        }

        /// <summary>
        /// True if specified 
        /// </summary>
        [XmlIgnore]
        public bool estimatedDeliveryDateTimeSpecified
        {
            get
            {
                return this.estimatedDeliveryDateTimeFieldSpecified;
            }
            set
            {
                this.estimatedDeliveryDateTimeFieldSpecified = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public System.DateTime estimatedDeliveryDateTimeAtUltimateConsignee
        {
            get
            {
                return this.estimatedDeliveryDateTimeAtUltimateConsigneeField;
            }
            set
            {
                this.estimatedDeliveryDateTimeAtUltimateConsigneeField = value;
            }
        }

        [XmlIgnore]
        public bool estimatedDeliveryDateTimeAtUltimateConsigneeSpecified
        {
            get
            {
                return this.estimatedDeliveryDateTimeAtUltimateConsigneeFieldSpecified;
            }
            set
            {
                this.estimatedDeliveryDateTimeAtUltimateConsigneeFieldSpecified = value;
            }
        }
        
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public System.DateTime loadingDateTime
        {
            get
            {
                return this.loadingDateTimeField;
            }
            set
            {
                this.loadingDateTimeField = value;
            }
        }

        [XmlIgnore]
        public bool loadingDateTimeSpecified
        {
            get
            {
                return this.loadingDateTimeFieldSpecified;
            }
            set
            {
                this.loadingDateTimeFieldSpecified = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public System.DateTime pickUpDateTime
        {
            get
            {
                return this.pickUpDateTimeField;
            }
            set
            {
                this.pickUpDateTimeField = value;
            }
        }

        [XmlIgnore]
        public bool pickUpDateTimeSpecified
        {
            get
            {
                return this.pickUpDateTimeFieldSpecified;
            }
            set
            {
                this.pickUpDateTimeFieldSpecified = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public System.DateTime releaseDateTimeOfSupplier
        {
            get
            {
                return this.releaseDateTimeOfSupplierField;
            }
            set
            {
                this.releaseDateTimeOfSupplierField = value;
            }
        }

        [XmlIgnore]
        public bool releaseDateTimeOfSupplierSpecified
        {
            get
            {
                return this.releaseDateTimeOfSupplierFieldSpecified;
            }
            set
            {
                this.releaseDateTimeOfSupplierFieldSpecified = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public DateTimeRangeType estimatedDeliveryPeriod
        {
            get
            {
                return this.estimatedDeliveryPeriodField;
            }
            set
            {
                this.estimatedDeliveryPeriodField = value;
            }
        }
    }
}
