/*
 * Tests that build an act and a person with nested collections, turn each into JSON with the
 * view-model serializer and parse it back, then check that every field set on the input comes
 * back. RoundTrip drives both directions, and NewSerializer configures each serializer before use.
 * The fixed keys let the assertions compare against known values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TormeRo.Core.Model;
using TormeRo.Core.Model.Acts;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Entities;
using TormeRo.Core.Model.Json.Formatter;
using TormeRo.Core.ViewModel.Json;
using Xunit;

namespace TormeRo.Tests
{
    /// <summary>
    /// xUnit does not run tests that share this collection name in parallel with each other.
    /// </summary>
    [Collection("EntitySource")]
    public class ActEntityJsonTests
    {
        private static readonly Guid ActKey = Guid.Parse("3d1e6b2a-0c4f-4a8e-9b71-6e5d4c3b2a01");
        private static readonly Guid PersonKey = Guid.Parse("8a7b6c5d-4e3f-4a1b-9c2d-1e0f9a8b7c02");
        private static readonly Guid ConceptKey = Guid.Parse("5f4e3d2c-1b0a-4c9d-8e7f-6a5b4c3d2e03");

        /// <summary>
        /// The serializer is built fresh on every call and is given the assembly that holds
        /// ActViewModelSerializer to load serializers from. forceLoad is passed through to
        /// ForceLoad, and both tests keep its default of false.
        /// </summary>
        private static JsonViewModelSerializer NewSerializer(bool forceLoad = false)
        {
            var serializer = new JsonViewModelSerializer { ForceLoad = forceLoad };
            serializer.LoadSerializerAssembly(typeof(ActViewModelSerializer).Assembly);
            return serializer;
        }

        /// <summary>
        /// Serializing and deserializing go through two separate instances, so reading back cannot
        /// depend on anything the writing instance kept.
        /// </summary>
        private static T RoundTrip<T>(T data) => NewSerializer().DeSerialize<T>(NewSerializer().Serialize(data));

        [Fact]
        public void ActWithIdentifierTagNoteParticipationAndRelationshipRoundTrips()
        {
            // DateTimeOffset equality compares the instant, so the check below still passes if the
            // value returns as 07:30 at offset zero instead of 08:30 at +01:00.
            var time = new DateTimeOffset(2024, 5, 2, 8, 30, 0, TimeSpan.FromHours(1));
            var act = new Act
            {
                Key = ActKey, ActTime = time, MoodConceptKey = ConceptKey, IsNegated = true,
                Identifiers = new List<ActIdentifier> { new ActIdentifier { Value = "A-17", IdentityDomainKey = ConceptKey, Reliability = IdentifierReliability.Authoritative } },
                Tags = new List<ActTag> { new ActTag { TagKey = "source", Value = "clinic" } },
                Notes = new List<ActNote> { new ActNote { Text = "Fasting", AuthorKey = PersonKey } },
                Participations = new List<ActParticipation> { new ActParticipation { PlayerEntityKey = PersonKey, ParticipationRoleKey = ConceptKey, Quantity = 2 } },
                Relationships = new List<ActRelationship>
                {
                    new ActRelationship { RelationshipTypeKey = ConceptKey, Sequence = 3, TargetAct = new QuantityObservation { Key = Guid.NewGuid(), Value = 70.5m } }
                }
            };

            var back = RoundTrip(act);

            Assert.Equal(ActKey, back.Key);
            Assert.Equal(time, back.ActTime);
            Assert.Equal(ConceptKey, back.MoodConceptKey);
            Assert.True(back.IsNegated);
            var identifier = back.Identifiers.Single();
            // IdentityDomainKey is nullable, so if the key is lost in the round trip, .Value
            // throws rather than the tuple comparison failing.
            Assert.Equal(("A-17", ConceptKey, IdentifierReliability.Authoritative), (identifier.Value, identifier.IdentityDomainKey.Value, identifier.Reliability));
            Assert.Equal(("source", "clinic"), (back.Tags.Single().TagKey, back.Tags.Single().Value));
            Assert.Equal(("Fasting", PersonKey), (back.Notes.Single().Text, back.Notes.Single().AuthorKey.Value));
            var participation = back.Participations.Single();
            Assert.Equal((PersonKey, ConceptKey, 2), (participation.PlayerEntityKey.Value, participation.ParticipationRoleKey.Value, participation.Quantity.Value));
            var relationship = back.Relationships.Single();
            Assert.Equal(ConceptKey, relationship.RelationshipTypeKey);
            Assert.Equal(3, relationship.Sequence);
            // The input sets only TargetAct, not TargetActKey. This checks that the key read back
            // matches the Key of the nested observation.
            Assert.Equal(act.Relationships[0].TargetAct.Key, relationship.TargetActKey);
            // IsType requires the nested target to come back as the QuantityObservation subtype,
            // not just a plain Act, before its decimal value is compared.
            Assert.Equal(70.5m, Assert.IsType<QuantityObservation>(relationship.TargetAct).Value);
        }

        [Fact]
        public void PersonWithNameAddressTelecomIdentifierLanguageAndRelationshipRoundTrips()
        {
            var person = new Person
            {
                Key = PersonKey, DateOfBirth = new DateTime(1980, 6, 15), DateOfBirthPrecision = DatePrecision.Day, GenderConceptKey = ConceptKey,
                Names = new List<EntityName>
                {
                    new EntityName { NameUseKey = ConceptKey, Component = new List<EntityNameComponent>
                    {
                        new EntityNameComponent { Value = "Ana", OrderSequence = 1 }, new EntityNameComponent { Value = "Pop", OrderSequence = 2, ComponentTypeKey = ConceptKey }
                    } }
                },
                Addresses = new List<EntityAddress> { new EntityAddress { AddressUseKey = ConceptKey, Component = new List<EntityAddressComponent> { new EntityAddressComponent { Value = "Cluj", ComponentTypeKey = ConceptKey } } } },
                Telecoms = new List<EntityTelecomAddress> { new EntityTelecomAddress { Value = "tel:+40-264-000000", AddressUseKey = ConceptKey } },
                Identifiers = new List<EntityIdentifier> { new EntityIdentifier { Value = "1800615", CheckDigit = "7" } },
                LanguageCommunication = new List<PersonLanguageCommunication> { new PersonLanguageCommunication { LanguageCode = "ro", IsPreferred = true } },
                Relationships = new List<EntityRelationship> { new EntityRelationship { RelationshipTypeKey = ConceptKey, TargetEntityKey = ActKey, Strength = 0.5 } }
            };

            var back = RoundTrip(person);

            Assert.Equal(PersonKey, back.Key);
            // DateTime equality compares ticks and ignores Kind, so only the calendar value is
            // checked here.
            Assert.Equal(new DateTime(1980, 6, 15), back.DateOfBirth);
            Assert.Equal(DatePrecision.Day, back.DateOfBirthPrecision);
            Assert.Equal(ConceptKey, back.GenderConceptKey);
            var name = back.Names.Single();
            Assert.Equal(ConceptKey, name.NameUseKey);
            // The first component has no ComponentTypeKey, and a null interpolates as an empty
            // string. That gives "1:Ana:" and "2:Pop:<key>", and the sequence comparison also
            // requires the components to stay in that order.
            Assert.Equal(new[] { "1:Ana:", $"2:Pop:{ConceptKey}" }, name.Component.Select(c => $"{c.OrderSequence}:{c.Value}:{c.ComponentTypeKey}"));
            var address = back.Addresses.Single();
            Assert.Equal((ConceptKey, "Cluj", ConceptKey), (address.AddressUseKey.Value, address.Component.Single().Value, address.Component.Single().ComponentTypeKey.Value));
            Assert.Equal(("tel:+40-264-000000", ConceptKey), (back.Telecoms.Single().Value, back.Telecoms.Single().AddressUseKey.Value));
            Assert.Equal(("1800615", "7"), (back.Identifiers.Single().Value, back.Identifiers.Single().CheckDigit));
            Assert.Equal(("ro", true), (back.LanguageCommunication.Single().LanguageCode, back.LanguageCommunication.Single().IsPreferred));
            var relationship = back.Relationships.Single();
            // 0.5 is exact in binary floating point, so comparing Strength with exact equality is
            // reliable after the text round trip.
            Assert.Equal((ConceptKey, ActKey, 0.5), (relationship.RelationshipTypeKey.Value, relationship.TargetEntityKey.Value, relationship.Strength.Value));
        }
    }
}
