using System.Xml.Serialization;

namespace TormeRo.BI.Model
{
    /// <summary>
    /// Test XML class
    /// </summary>
    [XmlType(nameof(TestXML), Namespace = "http://analytics.example/bi")]
    public class TestXML
    {
    }
}
