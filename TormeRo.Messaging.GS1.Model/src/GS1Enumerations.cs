namespace TormeRo.Messaging.GS1.Model
{
    /// <summary>
    /// Whether an amount is an allowance or a charge.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:shared:shared_common:xsd:3")]
    public enum AllowanceOrChargeEnumerationType
    {

        /// <remarks/>
        ALLOWANCE,

        /// <remarks/>
        CHARGE
    }

    /// <summary>
    /// Day of the week.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:shared:shared_common:xsd:3")]
    public enum DayOfTheWeekEnumerationType
    {

        /// <remarks/>
        MONDAY,

        /// <remarks/>
        TUESDAY,

        /// <remarks/>
        WEDNESDAY,

        /// <remarks/>
        THURSDAY,

        /// <remarks/>
        FRIDAY,

        /// <remarks/>
        SATURDAY,

        /// <remarks/>
        SUNDAY
    }

    /// <summary>
    /// Action the receiver takes on a document.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:shared:shared_common:xsd:3")]
    public enum DocumentActionEnumerationType
    {

        /// <remarks/>
        ADD,

        /// <remarks/>
        CHANGE_BY_REFRESH,

        /// <remarks/>
        DELETE
    }

    /// <summary>
    /// Status of a document.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:shared:shared_common:xsd:3")]
    public enum DocumentStatusEnumerationType
    {

        /// <remarks/>
        ADDITIONAL_TRANSMISSION,

        /// <remarks/>
        COPY,

        /// <remarks/>
        ORIGINAL
    }

    /// <summary>
    /// Type of an inventory report.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:inventory_report:xsd:3")]
    public enum InventoryReportTypeEnumerationType
    {

        /// <remarks/>
        ACTIVITY,

        /// <remarks/>
        ACTIVITY_AND_STATUS,

        /// <remarks/>
        STATUS
    }

    /// <summary>
    /// Type of a logistics inventory report.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:gs1:ecom:ecom_common:xsd:3")]
    public enum LogisticsInventoryReportTypeEnumerationType
    {

        /// <remarks/>
        ACTIVITY,

        /// <remarks/>
        ACTIVITY_AND_STATUS,

        /// <remarks/>
        STATUS
    }

    /// <summary>
    /// Whether a service transaction requests or responds.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.unece.org/cefact/namespaces/StandardBusinessDocumentHeader")]
    public enum TypeOfServiceTransaction
    {

        /// <remarks/>
        RequestingServiceTransaction,

        /// <remarks/>
        RespondingServiceTransaction
    }
}
