using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace TormeRo.Messaging.GS1.Model
{
    /// <summary>
    /// Represents an XML document
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "urn:gs1:ecom:logistics_inventory_report_request:xsd:3")]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class LogisticsInventoryReportRequestType : EcomDocumentType
    {
        private Ecom_EntityIdentificationType logisticsInventoryReportRequestIdentificationField;
        private LogisticsInventoryReportTypeEnumerationType logisticsInventoryReportTypeCodeField;
        private InventoryDispositionCodeType[] inventoryDispositionCodeField;
        private TransactionalPartyType inventoryReportingPartyField;
        private TransactionalPartyType inventoryReportToPartyField;
        private DateTimeRangeType reportingPeriodField;
        private TransactionalTradeItemType[] transactionalTradeItemField;
        private InventoryDutyFeeTaxStatusType[] inventoryDutyFeeTaxStatusField;
        private LogisticsInventoryRequestLocationType[] logisticsInventoryRequestLocationField;

        /// <summary>
        /// The identification of the report request
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Ecom_EntityIdentificationType logisticsInventoryReportRequestIdentification
        {
            get
            {
                return this.logisticsInventoryReportRequestIdentificationField;
            }
            set
            {
                this.logisticsInventoryReportRequestIdentificationField = value;
            }
        }

        /// <summary>
        /// The type of report that is being requested
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public LogisticsInventoryReportTypeEnumerationType logisticsInventoryReportTypeCode
        {
            get
            {
                return this.logisticsInventoryReportTypeCodeField;
            }
            set
            {
                this.logisticsInventoryReportTypeCodeField = value;
            }
        }

        /// <summary>
        /// The inventory disposition
        /// </summary>
        [XmlElement("inventoryDispositionCode", Form = XmlSchemaForm.Unqualified)]
        public InventoryDispositionCodeType[] inventoryDispositionCode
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
        /// Identifies the inventory report producing entity
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public TransactionalPartyType inventoryReportingParty
        {
            get
            {
                return this.inventoryReportingPartyField;
            }
            set
            {
                this.inventoryReportingPartyField = value;
            }
        }

        /// <summary>
        /// Identifies the recipient of the report
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public TransactionalPartyType inventoryReportToParty
        {
            get
            {
                return this.inventoryReportToPartyField;
            }
            set
            {
                this.inventoryReportToPartyField = value;
            }
        }

        /// <summary>
        /// The reporting period of the report
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public DateTimeRangeType reportingPeriod
        {
            get
            {
                return this.reportingPeriodField;
            }
            set
            {
                this.reportingPeriodField = value;
            }
        }

        /// <summary>
        /// The trade item
        /// </summary>
        [XmlElement("transactionalTradeItem", Form = XmlSchemaForm.Unqualified)]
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

        /// <summary>
        /// The duty fee
        /// </summary>
        [XmlElement("inventoryDutyFeeTaxStatus", Form = XmlSchemaForm.Unqualified)]
        public InventoryDutyFeeTaxStatusType[] inventoryDutyFeeTaxStatus
        {
            get
            {
                return this.inventoryDutyFeeTaxStatusField;
            }
            set
            {
                this.inventoryDutyFeeTaxStatusField = value;
            }
        }

        /// <summary>
        /// Identifies the location of the inventory report request
        /// </summary>
        [XmlElement("logisticsInventoryRequestLocation", Form = XmlSchemaForm.Unqualified)]
        public LogisticsInventoryRequestLocationType[] logisticsInventoryRequestLocation
        {
            get
            {
                return this.logisticsInventoryRequestLocationField;
            }
            set
            {
                this.logisticsInventoryRequestLocationField = value;
            }
        }
    }
}
