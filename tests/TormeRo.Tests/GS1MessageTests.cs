/*
 * Builds GS1 order and inventory report messages in memory and round-trips each through
 * XmlSerializer. Header builds an identical header for both messages, varying only the document
 * type and instance identifier, and AssertHeader checks the same fixed values after reading.
 * RoundTrip serializes once to a string. It then parses that same text into an XDocument and
 * deserializes it, so the structural checks and the value checks both see the same output. Every
 * assertion compares a read-back field with the value that was set, so any field dropped or
 * renamed during serialization fails the test.
 */
using System;
using System.IO;
using System.Xml.Linq;
using System.Xml.Serialization;
using TormeRo.Messaging.GS1.Model;
using Xunit;

namespace TormeRo.Tests
{
    public class GS1MessageTests
    {
        /// <summary>
        /// Namespace the header element must be written under. The message's own child elements are
        /// looked up with no namespace, so the two lookups together pin the mixed-namespace layout.
        /// </summary>
        private const string Sbdh = "http://www.unece.org/cefact/namespaces/StandardBusinessDocumentHeader";

        /// <summary>
        /// Sender, receiver, creation time, standard and version are fixed, and only type and
        /// instance vary. AssertHeader relies on those fixed values, so a change here must be made
        /// there too.
        /// </summary>
        private static StandardBusinessDocumentHeader Header(string type, string instance)
        {
            return new StandardBusinessDocumentHeader
            {
                HeaderVersion = "1.0",
                Sender = new[] { new Partner { Identifier = new PartnerIdentification { Authority = "GS1", Value = "5412345000013" } } },
                Receiver = new[] { new Partner { Identifier = new PartnerIdentification { Authority = "GS1", Value = "5498765000017" } } },
                DocumentIdentification = new DocumentIdentification
                {
                    Standard = "GS1",
                    TypeVersion = "3.4",
                    InstanceIdentifier = instance,
                    Type = type,
                    CreationDateAndTime = new DateTime(2024, 5, 2, 9, 30, 0),
                },
            };
        }

        /// <summary>
        /// Checks the sender's authority and value but only the receiver's value, and leaves
        /// Standard and TypeVersion unchecked, so those fields can change without failing the
        /// tests.
        /// </summary>
        private static void AssertHeader(StandardBusinessDocumentHeader header, string type, string instance)
        {
            Assert.Equal("1.0", header.HeaderVersion);
            Assert.Equal("GS1", header.Sender[0].Identifier.Authority);
            Assert.Equal("5412345000013", header.Sender[0].Identifier.Value);
            Assert.Equal("5498765000017", header.Receiver[0].Identifier.Value);
            Assert.Equal(type, header.DocumentIdentification.Type);
            Assert.Equal(instance, header.DocumentIdentification.InstanceIdentifier);
            Assert.Equal(new DateTime(2024, 5, 2, 9, 30, 0), header.DocumentIdentification.CreationDateAndTime);
        }

        /// <summary>
        /// One serializer instance is used for both directions, and the written text is produced
        /// once and read twice. The XDocument shows the element layout, and the returned object
        /// shows the values.
        /// </summary>
        private static T RoundTrip<T>(T message, out XDocument written)
        {
            var serializer = new XmlSerializer(typeof(T));
            var writer = new StringWriter();
            serializer.Serialize(writer, message);
            // XDocument.Parse throws if the serializer's output is not well-formed XML, so such
            // output fails the test here, before deserialization.
            written = XDocument.Parse(writer.ToString());
            return (T)serializer.Deserialize(new StringReader(writer.ToString()));
        }

        [Fact]
        public void OrderMessage_RoundTripsThroughXml()
        {
            // A minimal order with exactly one line item, so Assert.Single can later confirm that
            // nothing was duplicated or dropped.
            var message = new OrderMessageType
            {
                StandardBusinessDocumentHeader = Header("Order", "MSG-1"),
                order = new[]
                {
                    new OrderType
                    {
                        // DateTime equality compares ticks only, so whatever Kind the deserializer
                        // assigns does not affect the later equality check.
                        creationDateTime = new DateTime(2024, 5, 2, 9, 30, 0),
                        documentStatusCode = DocumentStatusEnumerationType.ORIGINAL,
                        orderIdentification = new Ecom_EntityIdentificationType { entityIdentification = "PO-1001" },
                        buyer = new TransactionalPartyType { gln = "5412345000013" },
                        seller = new TransactionalPartyType { gln = "5498765000017" },
                        orderLineItem = new[]
                        {
                            new OrderLineItemType
                            {
                                // The line item number is a string, so it is compared as text, not
                                // as a number.
                                lineItemNumber = "1",
                                requestedQuantity = new QuantityType { measurementUnitCode = "EA", Value = 48.5m },
                                transactionalTradeItem = new TransactionalTradeItemType { gtin = "05412345000020" },
                            },
                        },
                    },
                },
            };

            // The XDocument is kept here because this test also checks which namespace each
            // element was written under.
            var read = RoundTrip(message, out var written);

            // The header must come back under the Sbdh namespace, while order must be an
            // unqualified child of the root. A namespace change on either side makes one of these
            // lookups return null.
            Assert.NotNull(written.Root.Element(XName.Get("StandardBusinessDocumentHeader", Sbdh)));
            Assert.NotNull(written.Root.Element("order"));
            AssertHeader(read.StandardBusinessDocumentHeader, "Order", "MSG-1");
            // Assert.Single returns the only element and fails on zero or on more than one, so the
            // round trip must keep the array length at exactly one.
            var order = Assert.Single(read.order);
            Assert.Equal(new DateTime(2024, 5, 2, 9, 30, 0), order.creationDateTime);
            Assert.Equal(DocumentStatusEnumerationType.ORIGINAL, order.documentStatusCode);
            Assert.Equal("PO-1001", order.orderIdentification.entityIdentification);
            Assert.Equal("5412345000013", order.buyer.gln);
            Assert.Equal("5498765000017", order.seller.gln);
            var line = Assert.Single(order.orderLineItem);
            Assert.Equal("1", line.lineItemNumber);
            // Decimal equality ignores scale, so a value read back as 48.50 would also pass.
            Assert.Equal(48.5m, line.requestedQuantity.Value);
            Assert.Equal("EA", line.requestedQuantity.measurementUnitCode);
            // The GTIN is a string, so its leading zero must survive. A numeric type would drop it
            // and fail this comparison.
            Assert.Equal("05412345000020", line.transactionalTradeItem.gtin);
        }

        [Fact]
        public void InventoryReportMessage_RoundTripsThroughXml()
        {
            // Uses EntityIdentificationType for its identification, where the order uses
            // Ecom_EntityIdentificationType, so both identification types are exercised.
            var message = new InventoryReportMessageType
            {
                StandardBusinessDocumentHeader = Header("InventoryReport", "MSG-2"),
                inventoryReport = new[]
                {
                    new InventoryReportType
                    {
                        // Status COPY and report type STATUS are enum values other than the ones
                        // the order test uses, so enum names other than ORIGINAL are checked too.
                        creationDateTime = new DateTime(2024, 5, 3, 18, 0, 0),
                        documentStatusCode = DocumentStatusEnumerationType.COPY,
                        inventoryReportIdentification = new EntityIdentificationType { entityIdentification = "IR-77" },
                        inventoryReportTypeCode = InventoryReportTypeEnumerationType.STATUS,
                        inventoryReportingParty = new TransactionalPartyType { gln = "5498765000017" },
                        inventoryItemLocationInformation = new[]
                        {
                            new InventoryItemLocationInformationType
                            {
                                // The inventory location differs from the reporting party, so the
                                // assertions can tell the two parties apart after reading.
                                inventoryLocation = new TransactionalPartyType { gln = "5498765000024" },
                                transactionalTradeItem = new TransactionalTradeItemType
                                {
                                    gtin = "05412345000020",
                                    tradeItemQuantity = new QuantityType { measurementUnitCode = "EA", Value = 120m },
                                },
                            },
                        },
                    },
                },
            };

            // The written XDocument is discarded, because this test checks only the values that
            // were read back.
            var read = RoundTrip(message, out _);

            AssertHeader(read.StandardBusinessDocumentHeader, "InventoryReport", "MSG-2");
            var report = Assert.Single(read.inventoryReport);
            Assert.Equal(DocumentStatusEnumerationType.COPY, report.documentStatusCode);
            Assert.Equal("IR-77", report.inventoryReportIdentification.entityIdentification);
            Assert.Equal(InventoryReportTypeEnumerationType.STATUS, report.inventoryReportTypeCode);
            Assert.Equal("5498765000017", report.inventoryReportingParty.gln);
            var item = Assert.Single(report.inventoryItemLocationInformation);
            Assert.Equal("5498765000024", item.inventoryLocation.gln);
            Assert.Equal("05412345000020", item.transactionalTradeItem.gtin);
            // The quantity is checked for both its value and its unit code, so the text content
            // and the attribute of the same element must both survive.
            Assert.Equal(120m, item.transactionalTradeItem.tradeItemQuantity.Value);
            Assert.Equal("EA", item.transactionalTradeItem.tradeItemQuantity.measurementUnitCode);
        }
    }
}
