/*
 * Serializes a default TestXML instance with XmlSerializer, checks the root element name in the
 * output, then reads the same text back and checks it yields a TestXML.
 */
using System.IO;
using System.Xml.Serialization;
using TormeRo.BI.Model;
using Xunit;

namespace TormeRo.Tests
{
    public class BIModelTests
    {
        [Fact]
        public void TestXmlRoundTrips()
        {
            var serializer = new XmlSerializer(typeof(TestXML));
            var writer = new StringWriter();
            serializer.Serialize(writer, new TestXML());
            // Only the element's opening is matched, so attributes or namespace declarations
            // written on the root do not affect this check.
            Assert.Contains("<TestXML", writer.ToString());
            Assert.IsType<TestXML>(serializer.Deserialize(new StringReader(writer.ToString())));
        }
    }
}
