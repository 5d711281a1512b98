using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace TormeRo.Messaging.GS1.Model
{
    /// <summary>
    /// Base XML document
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "urn:gs1:shared:shared_common:xsd:3")]
    [XmlInclude(typeof(EcomDocumentType))]
    [XmlInclude(typeof(LogisticsInventoryReportRequestType))]
    [XmlInclude(typeof(LogisticsInventoryReportType))]
    [XmlInclude(typeof(ReceivingAdviceType))]
    [XmlInclude(typeof(OrderResponseType))]
    [XmlInclude(typeof(OrderType))]
    [XmlInclude(typeof(InventoryReportType))]
    [XmlInclude(typeof(DespatchAdviceType))]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public abstract class DocumentType
    {
        private System.DateTime creationDateTimeField;
        private DocumentStatusEnumerationType documentStatusCodeField;
        private DocumentActionEnumerationType documentActionCodeField;
        private bool documentActionCodeFieldSpecified;
        private string documentStructureVersionField;
        private System.DateTime lastUpdateDateTimeField;
        private bool lastUpdateDateTimeFieldSpecified;
        private string revisionNumberField;
        private ExtensionType extensionField;
        private DateOptionalTimeType documentEffectiveDateField;

        /// <summary>
        /// The document creation date / time
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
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
        /// The document status
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public DocumentStatusEnumerationType documentStatusCode
        {
            get
            {
                return this.documentStatusCodeField;
            }
            set
            {
                this.documentStatusCodeField = value;
            }
        }

        /// <summary>
        /// The document action code
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public DocumentActionEnumerationType documentActionCode
        {
            get
            {
                return this.documentActionCodeField;
            }
            set
            {
                this.documentActionCodeField = value;
            }
        }

        /// <summary>
        /// True if <see cref="documentActionCode"/> specified
        /// </summary>
        [XmlIgnore]
        public bool documentActionCodeSpecified
        {
            get
            {
                return this.documentActionCodeFieldSpecified;
            }
            set
            {
                this.documentActionCodeFieldSpecified = value;
            }
        }

        /// <summary>
        /// The structure version
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string documentStructureVersion
        {
            get
            {
                return this.documentStructureVersionField;
            }
            set
            {
                this.documentStructureVersionField = value;
            }
        }

        /// <summary>
        /// The last update date/time
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public System.DateTime lastUpdateDateTime
        {
            get
            {
                return this.lastUpdateDateTimeField;
            }
            set
            {
                this.lastUpdateDateTimeField = value;
            }
        }

        /// <summary>
        /// True if <see cref="lastUpdateDateTime"/> specified
        /// </summary>
        [XmlIgnore]
        public bool lastUpdateDateTimeSpecified
        {
            get
            {
                return this.lastUpdateDateTimeFieldSpecified;
            }
            set
            {
                this.lastUpdateDateTimeFieldSpecified = value;
            }
        }

        /// <summary>
        /// The document revision number
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified, DataType = "positiveInteger")]
        public string revisionNumber
        {
            get
            {
                return this.revisionNumberField;
            }
            set
            {
                this.revisionNumberField = value;
            }
        }

        /// <summary>
        /// Additional document extensions
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public ExtensionType extension
        {
            get
            {
                return this.extensionField;
            }
            set
            {
                this.extensionField = value;
            }
        }

        /// <summary>
        /// The effective date of the document
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public DateOptionalTimeType documentEffectiveDate
        {
            get
            {
                return this.documentEffectiveDateField;
            }
            set
            {
                this.documentEffectiveDateField = value;
            }
        }
    }
}
