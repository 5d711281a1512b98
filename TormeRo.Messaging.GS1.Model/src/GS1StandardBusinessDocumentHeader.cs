namespace TormeRo.Messaging.GS1.Model
{
    /// <summary>
    /// Standard Business Document Header: who sends the document to whom, and what it is.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.unece.org/cefact/namespaces/StandardBusinessDocumentHeader")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.unece.org/cefact/namespaces/StandardBusinessDocumentHeader", IsNullable = false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class StandardBusinessDocumentHeader
    {

        private string headerVersionField;

        private Partner[] senderField;

        private Partner[] receiverField;

        private DocumentIdentification documentIdentificationField;

        private Manifest manifestField;

        private Scope[] businessScopeField;

        /// <summary>
        /// The version of the header
        /// </summary>
        public string HeaderVersion
        {
            get
            {
                return this.headerVersionField;
            }
            set
            {
                this.headerVersionField = value;
            }
        }

        /// <summary>
        /// The senders of the document
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Sender")]
        public Partner[] Sender
        {
            get
            {
                return this.senderField;
            }
            set
            {
                this.senderField = value;
            }
        }

        /// <summary>
        /// The receivers of the document
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Receiver")]
        public Partner[] Receiver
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

        /// <summary>
        /// The identification of the document
        /// </summary>
        public DocumentIdentification DocumentIdentification
        {
            get
            {
                return this.documentIdentificationField;
            }
            set
            {
                this.documentIdentificationField = value;
            }
        }

        /// <summary>
        /// The manifest of the document
        /// </summary>
        public Manifest Manifest
        {
            get
            {
                return this.manifestField;
            }
            set
            {
                this.manifestField = value;
            }
        }

        /// <summary>
        /// The business scope of the document
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Scope", IsNullable = false)]
        public Scope[] BusinessScope
        {
            get
            {
                return this.businessScopeField;
            }
            set
            {
                this.businessScopeField = value;
            }
        }
    }

    /// <summary>
    /// A sender or receiver of a document.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.unece.org/cefact/namespaces/StandardBusinessDocumentHeader")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Partner
    {

        private PartnerIdentification identifierField;

        private ContactInformation[] contactInformationField;

        /// <summary>
        /// The identification of the partner
        /// </summary>
        public PartnerIdentification Identifier
        {
            get
            {
                return this.identifierField;
            }
            set
            {
                this.identifierField = value;
            }
        }

        /// <summary>
        /// The contacts of the partner
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ContactInformation")]
        public ContactInformation[] ContactInformation
        {
            get
            {
                return this.contactInformationField;
            }
            set
            {
                this.contactInformationField = value;
            }
        }
    }

    /// <summary>
    /// Identification of a partner, e.g. a GLN, with its authority.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.unece.org/cefact/namespaces/StandardBusinessDocumentHeader")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class PartnerIdentification
    {

        private string authorityField;

        private string valueField;

        /// <summary>
        /// The authority of the identifier, e.g. GS1
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Authority
        {
            get
            {
                return this.authorityField;
            }
            set
            {
                this.authorityField = value;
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
    /// Manifest of the items a document carries.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.unece.org/cefact/namespaces/StandardBusinessDocumentHeader")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class Manifest
    {

        private string numberOfItemsField;

        private ManifestItem[] manifestItemField;

        /// <summary>
        /// The number of items
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string NumberOfItems
        {
            get
            {
                return this.numberOfItemsField;
            }
            set
            {
                this.numberOfItemsField = value;
            }
        }

        /// <summary>
        /// The items
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ManifestItem")]
        public ManifestItem[] ManifestItem
        {
            get
            {
                return this.manifestItemField;
            }
            set
            {
                this.manifestItemField = value;
            }
        }
    }

    /// <summary>
    /// Business service of a scope.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.unece.org/cefact/namespaces/StandardBusinessDocumentHeader")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class BusinessService
    {

        private string businessServiceNameField;

        private ServiceTransaction serviceTransactionField;

        /// <summary>
        /// The name of the service
        /// </summary>
        public string BusinessServiceName
        {
            get
            {
                return this.businessServiceNameField;
            }
            set
            {
                this.businessServiceNameField = value;
            }
        }

        /// <summary>
        /// The service transaction
        /// </summary>
        public ServiceTransaction ServiceTransaction
        {
            get
            {
                return this.serviceTransactionField;
            }
            set
            {
                this.serviceTransactionField = value;
            }
        }
    }

    /// <summary>
    /// Correlation of a document with the one it answers.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.unece.org/cefact/namespaces/StandardBusinessDocumentHeader")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CorrelationInformation
    {

        private System.DateTime requestingDocumentCreationDateTimeField;

        private bool requestingDocumentCreationDateTimeFieldSpecified;

        private string requestingDocumentInstanceIdentifierField;

        private System.DateTime expectedResponseDateTimeField;

        private bool expectedResponseDateTimeFieldSpecified;

        /// <summary>
        /// The creation date / time of the requesting document
        /// </summary>
        public System.DateTime RequestingDocumentCreationDateTime
        {
            get
            {
                return this.requestingDocumentCreationDateTimeField;
            }
            set
            {
                this.requestingDocumentCreationDateTimeField = value;
            }
        }

        /// <summary>
        /// True if <see cref="RequestingDocumentCreationDateTime"/> is specified
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequestingDocumentCreationDateTimeSpecified
        {
            get
            {
                return this.requestingDocumentCreationDateTimeFieldSpecified;
            }
            set
            {
                this.requestingDocumentCreationDateTimeFieldSpecified = value;
            }
        }

        /// <summary>
        /// The identifier of the requesting document
        /// </summary>
        public string RequestingDocumentInstanceIdentifier
        {
            get
            {
                return this.requestingDocumentInstanceIdentifierField;
            }
            set
            {
                this.requestingDocumentInstanceIdentifierField = value;
            }
        }

        /// <summary>
        /// The date / time a response is expected
        /// </summary>
        public System.DateTime ExpectedResponseDateTime
        {
            get
            {
                return this.expectedResponseDateTimeField;
            }
            set
            {
                this.expectedResponseDateTimeField = value;
            }
        }

        /// <summary>
        /// True if <see cref="ExpectedResponseDateTime"/> is specified
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExpectedResponseDateTimeSpecified
        {
            get
            {
                return this.expectedResponseDateTimeFieldSpecified;
            }
            set
            {
                this.expectedResponseDateTimeFieldSpecified = value;
            }
        }
    }
}
