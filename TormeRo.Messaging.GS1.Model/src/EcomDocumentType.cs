using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace TormeRo.Messaging.GS1.Model
{
    /// <summary>
    /// Represents an eCom document type
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "urn:gs1:ecom:ecom_common:xsd:3")]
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
    public class EcomDocumentType : DocumentType
    {
        private EcomStringAttributeValuePairListType[] avpListField;

        [XmlArray(Form = XmlSchemaForm.Unqualified)]
        [XmlArrayItem("eComStringAttributeValuePairList", Form = XmlSchemaForm.Unqualified, IsNullable = false)]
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
}
