/*
 * Tests JsonViewModelSerializer on concepts, acts, bundles and notes. Each test uses its own
 * serializer instance. The first tests cover plain round trips, subtype dispatch through "$type",
 * skipping of unknown properties and nulls, and errors on input that breaks off. The remaining
 * tests replace the static EntitySource.Current.Provider with an in-memory or counting provider
 * and serialize with ForceLoad. These tests check that referenced objects are loaded by key as
 * extra "...Model" properties, that a miss is remembered only within one Serialize call, that
 * loading stops at a self-reference, and that the static PrivacyFilter can hide a loaded object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TormeRo.Core.Model;
using TormeRo.Core.Model.Acts;
using TormeRo.Core.Model.Collection;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Entities;
using TormeRo.Core.Model.EntityLoader;
using TormeRo.Core.Model.Json.Formatter;
using TormeRo.Core.ViewModel.Json;
using TormeRo.Stubs;
using Xunit;

namespace TormeRo.Tests
{
    /// <summary>
    /// Several tests replace the static EntitySource.Current.Provider, so this class shares a
    /// collection with other users of that static, and xUnit runs them one after another.
    /// </summary>
    [Collection("EntitySource")]
    public class ViewModelJsonTests
    {
        /// <summary>
        /// Fixed keys, so that bundle JSON can cross-reference items and the provider can return
        /// objects by known keys.
        /// </summary>
        private static readonly Guid ConceptKey = Guid.Parse("6c4a2a1e-7d63-4c55-9e4b-2f0a8d1c3b01");
        private static readonly Guid ClassKey = Guid.Parse("0b2f5c7d-1a9e-4e3b-8c6d-5f4a3b2c1d02");
        private static readonly Guid TargetKey = Guid.Parse("9e8d7c6b-5a4f-4e3d-8c2b-1a0f9e8d7c03");

        /// <summary>
        /// Passing true makes the serializer load referenced objects through EntitySource during
        /// writing. The default false writes only what is set on the object.
        /// </summary>
        private static JsonViewModelSerializer NewSerializer(bool forceLoad = false)
        {
            var serializer = new JsonViewModelSerializer { ForceLoad = forceLoad };
            serializer.LoadSerializerAssembly(typeof(ConceptViewModelSerializer).Assembly);
            return serializer;
        }

        /// <summary>
        /// ClassKey is optional. With a value, the concept refers to a class by key only, which
        /// ForceLoad then tries to load.
        /// </summary>
        private static Concept NewConcept(Guid? classKey = null) => new Concept { Key = ConceptKey, Mnemonic = "BodyWeight", ClassKey = classKey };

        [Fact]
        public void ConceptWithNamesClassAndReferenceTermRoundTrips()
        {
            // A +2 hour offset, so the separate offset assertion below can catch a conversion to
            // another offset, which equality alone would miss.
            var created = new DateTimeOffset(2024, 3, 1, 10, 15, 0, TimeSpan.FromHours(2));
            var concept = NewConcept();
            concept.VersionSequence = 7;
            concept.CreationTime = created;
            concept.BatchOperation = BatchOperationType.Update;
            concept.Class = new ConceptClass { Key = ClassKey, Mnemonic = "VitalSign", Name = "Vital sign" };
            concept.ConceptNames = new List<ConceptName>
            {
                new ConceptName { Language = "en", Name = "Body weight" },
                new ConceptName { Language = "fr", Name = "Poids corporel" }
            };
            concept.ReferenceTerms = new List<ConceptReferenceTerm>
            {
                new ConceptReferenceTerm { ReferenceTerm = new ReferenceTerm { Key = Guid.NewGuid(), Mnemonic = "29463-7" } }
            };
            // A random key, compared afterwards only as a list against the original.
            concept.ConceptSetsXml = new List<Guid> { Guid.NewGuid() };

            var json = NewSerializer().Serialize(concept);
            // The test requires "$type" to be the first property written, so the writer must emit
            // it before any data properties.
            Assert.Equal("$type", JObject.Parse(json).Properties().First().Name);
            // Read with a fresh serializer, so the values come only from the JSON text.
            var back = NewSerializer().DeSerialize<Concept>(json);

            Assert.Equal(ConceptKey, back.Key);
            Assert.Equal("BodyWeight", back.Mnemonic);
            Assert.Equal(7, back.VersionSequence);
            Assert.Equal(created, back.CreationTime);
            Assert.Equal(TimeSpan.FromHours(2), back.CreationTime.Offset);
            Assert.Equal(BatchOperationType.Update, back.BatchOperation);
            // ClassKey was never set directly; only Class was given. So the key must be carried
            // over from the nested class object.
            Assert.Equal(ClassKey, back.ClassKey);
            Assert.Equal("Vital sign", back.Class.Name);
            Assert.Equal(new[] { "en:Body weight", "fr:Poids corporel" }, back.ConceptNames.Select(n => $"{n.Language}:{n.Name}"));
            Assert.Equal("29463-7", back.ReferenceTerms.Single().ReferenceTerm.Mnemonic);
            // Compares the derived ReferenceTermKey of the original with the one read back, so
            // both sides must derive the same key from the nested reference term.
            Assert.Equal(concept.ReferenceTerms[0].ReferenceTermKey, back.ReferenceTerms.Single().ReferenceTermKey);
            Assert.Equal(concept.ConceptSetsXml, back.ConceptSetsXml);
        }

        [Fact]
        public void TypeNamingASubtypeHandsOverToItsFormatter()
        {
            // Asks for the base type Act, but "$type" names a subtype. The result must be that
            // subtype, filled by the subtype's own formatter.
            var act = NewSerializer().DeSerialize<Act>("{\"$type\":\"QuantityObservation\",\"value\":12.5,\"isNegated\":true}");

            var observation = Assert.IsType<QuantityObservation>(act);
            // The JSON number 12.5 must come back as decimal 12.5.
            Assert.Equal(12.5m, observation.Value);
            Assert.True(observation.IsNegated);
        }

        [Fact]
        public void UnknownPropertyIsSkipped()
        {
            // The unknown property holds nested objects and arrays, and the whole value, including
            // every nesting level, must be skipped. Otherwise the reader would stop before
            // "mnemonic", which follows it.
            var conceptClass = NewSerializer().DeSerialize<ConceptClass>("{\"$type\":\"ConceptClass\",\"future\":{\"a\":[1,{\"b\":[]}]},\"mnemonic\":\"VitalSign\"}");

            Assert.Equal("VitalSign", conceptClass.Mnemonic);
        }

        [Fact]
        public void NullValueOfAValueTypePropertyIsSkipped()
        {
            // A null for the bool isNegated is skipped rather than failing, so the property keeps
            // its default of false. The value after it is still read.
            var observation = NewSerializer().DeSerialize<UriObservation>("{\"$type\":\"UriObservation\",\"isNegated\":null,\"value\":\"http://example.org/x\"}");

            Assert.False(observation.IsNegated);
            Assert.Equal("http://example.org/x", observation.Value);
        }

        [Theory]
        [InlineData("{\"$type\":\"Concept\",\"mnemonic\":\"BodyWeight\"")]
        [InlineData("{\"$type\":\"Concept\",\"name\":[{\"$type\":\"ConceptName\",\"value\":\"Body weight\"}")]
        public void ObjectBreakingOffRaisesSerializationException(string json)
        {
            // Either input breaks off before it closes, the first in the top object and the second
            // inside the nested name array. Both must raise JsonSerializationException instead of
            // returning a partly filled object.
            Assert.Throws<JsonSerializationException>(() => NewSerializer().DeSerialize<Concept>(json));
        }

        [Fact]
        public void TextWhereAConceptNameIsExpectedGoesToFromSimpleValue()
        {
            // A bare string where a ConceptName object is expected is turned into a name whose
            // Name is that string.
            var concept = NewSerializer().DeSerialize<Concept>("{\"$type\":\"Concept\",\"name\":[\"Fever\"]}");

            Assert.Equal("Fever", concept.ConceptNames.Single().Name);
        }

        [Fact]
        public void ForceLoadLoadsTheClassOfABundlesConceptByItsKey()
        {
            // The concept refers to its class and to two relationship targets by key only. The
            // first target is a random key found nowhere, and the second is the concept placed
            // later in the bundle.
            var bundleJson = "{\"$type\":\"Bundle\",\"resource\":["
                + $"{{\"$type\":\"Concept\",\"id\":\"{ConceptKey}\",\"conceptClass\":\"{ClassKey}\",\"relationship\":["
                + $"{{\"$type\":\"ConceptRelationship\",\"targetConcept\":\"{Guid.NewGuid()}\"}},{{\"$type\":\"ConceptRelationship\",\"targetConcept\":\"{TargetKey}\"}}]}},"
                + $"{{\"$type\":\"ConceptClass\",\"id\":\"{ClassKey}\",\"mnemonic\":\"VitalSign\"}},"
                + $"{{\"$type\":\"Concept\",\"id\":\"{TargetKey}\",\"mnemonic\":\"Obesity\"}}]}}";
            // The as cast yields null if the result is not a Bundle, and the next lines would then
            // throw.
            var bundle = NewSerializer().DeSerialize<IdentifiedData>(bundleJson) as Bundle;
            var provider = new InMemoryEntitySourceProvider();
            // The provider is filled with the bundle's own items, so ForceLoad can resolve the
            // class and the second target by key.
            bundle.Item.ForEach(provider.Add);
            EntitySource.Current.Provider = provider;

            // Without ForceLoad nothing is loaded, so no model property is written even though the
            // provider could supply it.
            Assert.DoesNotContain("conceptClassModel", NewSerializer().Serialize(bundle));
            // With ForceLoad, the class and each resolvable target appear as model properties next
            // to their keys.
            var written = JObject.Parse(NewSerializer(forceLoad: true).Serialize(bundle));

            Assert.Equal("VitalSign", (string)written["resource"][0]["conceptClassModel"]["mnemonic"]);
            // the first keyless relationship's miss does not stop the second's load
            Assert.Equal("Obesity", (string)written["resource"][0]["relationship"][1]["targetConceptModel"]["mnemonic"]);
        }

        [Fact]
        public void MissIsNotTriedAgainInTheSameRun()
        {
            // A provider that returns null for every key, so every lookup is a miss, and Gets
            // counts the lookups.
            var provider = new CountingProvider();
            EntitySource.Current.Provider = provider;
            // Two concepts with the same class key, which give two chances to look up one key.
            var bundle = new Bundle { Item = new List<IdentifiedData> { NewConcept(ClassKey), NewConcept(ClassKey) } };
            var serializer = NewSerializer(forceLoad: true);

            serializer.Serialize(bundle);
            // Only one lookup for the two concepts, so a miss is remembered for the rest of one
            // Serialize call.
            Assert.Equal(1, provider.Gets);
            serializer.Serialize(bundle);
            // The second call looks the key up again, so the memory of misses lasts one Serialize
            // call, not the whole life of the serializer.
            Assert.Equal(2, provider.Gets);
        }

        [Fact]
        public void ForceLoadStopsAtACycle()
        {
            var concept = NewConcept();
            // The concept's status points at itself, so each load would lead back to the same key.
            concept.StatusConceptKey = ConceptKey;
            var provider = new InMemoryEntitySourceProvider();
            provider.Add(concept);
            EntitySource.Current.Provider = provider;

            var back = NewSerializer().DeSerialize<Concept>(NewSerializer(forceLoad: true).Serialize(concept));

            // One level of the cycle is loaded and written, but the status of the loaded status is
            // not, so the self-reference does not recurse endlessly.
            Assert.Equal(ConceptKey, back.StatusConcept.Key);
            Assert.Null(back.StatusConcept.StatusConcept);
        }

        [Fact]
        public void IdentifierTypeBindsItsTypeUnderTheOlderModelVersion()
        {
            // The property name "typeConcept" must bind to TypeConceptKey for this type.
            var back = NewSerializer().DeSerialize<IdentifierType>($"{{\"$type\":\"IdentifierType\",\"typeConcept\":\"{ConceptKey}\"}}");

            Assert.Equal(ConceptKey, back.TypeConceptKey);
        }

        [Fact]
        public void PrivacyFilterHidesALoadedObject()
        {
            // Only an Entity is stored under ClassKey, so the note's author can be loaded by that
            // key.
            var provider = new InMemoryEntitySourceProvider();
            provider.Add(new Entity { Key = ClassKey });
            EntitySource.Current.Provider = provider;
            var note = new ActNote { Key = ConceptKey, AuthorKey = ClassKey, Text = "seen" };
            // PrivacyFilter is static and shared. The filter maps any Entity to null, and every
            // other object passes through unchanged.
            TormeRo.Core.ExtensionMethods.PrivacyFilter = o => o is Entity ? null : o;
            try
            {
                Assert.DoesNotContain("authorModel", NewSerializer(forceLoad: true).Serialize(note));
                // Serialized a second time with a new serializer, which must still hide the author
                // while the filter is set.
                Assert.DoesNotContain("authorModel", NewSerializer(forceLoad: true).Serialize(note));
            }
            finally
            {
                // Cleared in finally, so that a failed assertion cannot leave the filter set for
                // later tests.
                TormeRo.Core.ExtensionMethods.PrivacyFilter = null;
            }
            // With the filter cleared, the same author is written, which shows that only the
            // filter hid it above.
            Assert.Contains("authorModel", NewSerializer(forceLoad: true).Serialize(new ActNote { Key = ConceptKey, AuthorKey = ClassKey }));
        }

        /// <summary>
        /// A persistence that holds nothing and counts the loads by key
        /// </summary>
        private class CountingProvider : IEntitySourceProvider
        {
            /// <summary>
            /// Counts calls to Get across all Serialize calls that use this provider.
            /// </summary>
            public int Gets { get; private set; }

            /// <summary>
            /// Counts every call and always returns null, whatever the key or type.
            /// </summary>
            public TObject Get<TObject>(Guid? key) where TObject : IdentifiedData
            {
                Gets++;
                return null;
            }

            /// <summary>
            /// Returns no relations for any key.
            /// </summary>
            public IEnumerable<TObject> GetRelations<TObject>(Guid? sourceKey) where TObject : IdentifiedData => Enumerable.Empty<TObject>();
        }
    }
}
