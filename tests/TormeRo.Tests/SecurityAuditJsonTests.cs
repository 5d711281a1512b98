/*
 * Round-trips security, audit, bundle, patch and subscription objects through
 * JsonViewModelSerializer and checks every field that was set. RoundTrip writes with one
 * serializer and reads with a fresh one, so nothing cached during writing can stand in for what
 * was actually written. Fixed keys let assertions compare exact values. Offsets, nested objects,
 * enum values and list order must all survive for the tests to pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using TormeRo.Core.Model;
using TormeRo.Core.Model.Audit;
using TormeRo.Core.Model.Collection;
using TormeRo.Core.Model.EntityLoader;
using TormeRo.Core.Model.Json.Formatter;
using TormeRo.Core.Model.Patch;
using TormeRo.Core.Model.Security;
using TormeRo.Core.Model.Subscription;
using TormeRo.Core.ViewModel.Json;
using TormeRo.Stubs;
using Xunit;

namespace TormeRo.Tests
{
    /// <summary>
    /// Shares the EntitySource collection with ViewModelJsonTests, which replaces the static
    /// EntitySource.Current.Provider. xUnit runs the classes in one collection one after another,
    /// not in parallel.
    /// </summary>
    [Collection("EntitySource")]
    public class SecurityAuditJsonTests
    {
        /// <summary>
        /// Fixed keys, so that the read-back Key, PolicyKey, AppliesTo.Key and FocalObjects can be
        /// compared with exact expected values.
        /// </summary>
        private static readonly Guid UserKey = Guid.Parse("3f1c9a2b-5d7e-4a61-8b2c-9e0d1f2a3b04");
        private static readonly Guid PolicyKey = Guid.Parse("8a7b6c5d-4e3f-4a2b-9c1d-0e1f2a3b4c05");

        /// <summary>
        /// ForceLoad defaults to false, so the round trips write only the values that were set and
        /// never ask a provider for related objects.
        /// </summary>
        private static JsonViewModelSerializer NewSerializer(bool forceLoad = false)
        {
            var serializer = new JsonViewModelSerializer { ForceLoad = forceLoad };
            // Loads the assembly that contains SecurityUserViewModelSerializer into the
            // serializer, making the formatters defined there available to this instance.
            serializer.LoadSerializerAssembly(typeof(SecurityUserViewModelSerializer).Assembly);
            return serializer;
        }

        /// <summary>
        /// Two separate serializer instances, one to write and one to read. The type parameter is
        /// limited to IdentifiedData because that is what the serializer accepts.
        /// </summary>
        private static T RoundTrip<T>(T data) where T : IdentifiedData => NewSerializer().DeSerialize<T>(NewSerializer().Serialize(data));

        [Fact]
        public void SecurityUserAndPolicyInstanceRoundTrip()
        {
            // A non-zero offset, so that a conversion to UTC or to local time during the round
            // trip can be detected.
            var lockout = new DateTimeOffset(2025, 6, 30, 23, 0, 0, TimeSpan.FromHours(-5));
            var user = RoundTrip(new SecurityUser { Key = UserKey, UserName = "jdoe", Email = "jdoe@example.org", Lockout = lockout });

            Assert.Equal(UserKey, user.Key);
            Assert.Equal("jdoe", user.UserName);
            Assert.Equal("jdoe@example.org", user.Email);
            Assert.Equal(lockout, user.Lockout);
            // DateTimeOffset equality compares only the instant, so the assertion above would pass
            // even if the offset changed. This line checks that the -5 hour offset itself was
            // kept.
            Assert.Equal(lockout.Offset, user.Lockout.Value.Offset);

            // Only Policy is set, not PolicyKey. The assertion on PolicyKey below therefore
            // requires the key to be taken from the nested policy during writing or reading.
            var instance = RoundTrip(new SecurityPolicyInstance
            {
                Policy = new SecurityPolicy { Key = PolicyKey, Name = "Login", Oid = "1.3.6.1.4.1.33349.3.1.5.9.2.1" },
                GrantType = PolicyGrantType.Elevate
            });

            Assert.Equal(PolicyKey, instance.PolicyKey);
            Assert.Equal("Login", instance.Policy.Name);
            Assert.Equal("1.3.6.1.4.1.33349.3.1.5.9.2.1", instance.Policy.Oid);
            Assert.Equal(PolicyGrantType.Elevate, instance.GrantType);
        }

        [Fact]
        public void AuditWithActorObjectAndMetadataRoundTrips()
        {
            // A zero offset, the case opposite to the negative offset used for the user's lockout.
            var timestamp = new DateTimeOffset(2024, 11, 5, 8, 30, 15, TimeSpan.Zero);
            var audit = RoundTrip(new AuditEventData
            {
                ActionCode = ActionType.Read,
                EventIdentifier = EventIdentifierType.Query,
                Outcome = OutcomeIndicator.MinorFail,
                Timestamp = timestamp,
                EventTypeCode = new AuditCode { Code = "SecurityAuditCode-AuditPolicyChanged", CodeSystem = "SecurityAuditCode" },
                Actors = new List<AuditActorData>
                {
                    new AuditActorData
                    {
                        // Sets four plain fields on the actor. The assertion below compares them
                        // as one array in this same order.
                        UserName = "jdoe", UserIdentifier = UserKey.ToString(), UserIsRequestor = true, NetworkAccessPointId = "10.0.0.7",
                        ActorRoleCode = new List<AuditCode> { new AuditCode { Code = "110153", DisplayName = "Source" } }
                    }
                },
                AuditableObjects = new List<AuditableObject> { new AuditableObject { ObjectId = "Patient/42", Type = AuditableObjectType.Person, QueryData = "name=Doe" } },
                Metadata = new List<AuditMetadata> { new AuditMetadata { Key = AuditMetadataKey.RemoteHost, Value = "10.0.0.7" } }
            });

            Assert.Equal(ActionType.Read, audit.ActionCode);
            Assert.Equal(EventIdentifierType.Query, audit.EventIdentifier);
            Assert.Equal(OutcomeIndicator.MinorFail, audit.Outcome);
            Assert.Equal(timestamp, audit.Timestamp);
            Assert.Equal("SecurityAuditCode-AuditPolicyChanged", audit.EventTypeCode.Code);
            Assert.Equal("SecurityAuditCode", audit.EventTypeCode.CodeSystem);
            var actor = audit.Actors.Single();
            // Assert.Equal compares the two arrays element by element, so all four actor fields
            // are checked in one assertion, and the order of the fields matters.
            Assert.Equal(new object[] { "jdoe", UserKey.ToString(), true, "10.0.0.7" }, new object[] { actor.UserName, actor.UserIdentifier, actor.UserIsRequestor, actor.NetworkAccessPointId });
            // Joins code and display name so that both fields of the single role code are checked
            // in one comparison.
            Assert.Equal("110153:Source", $"{actor.ActorRoleCode.Single().Code}:{actor.ActorRoleCode.Single().DisplayName}");
            var obj = audit.AuditableObjects.Single();
            Assert.Equal(new object[] { "Patient/42", AuditableObjectType.Person, "name=Doe" }, new object[] { obj.ObjectId, obj.Type, obj.QueryData });
            // The enum key is formatted by its name, so a key that comes back as a different enum
            // value changes the text and fails.
            Assert.Equal("RemoteHost=10.0.0.7", $"{audit.Metadata.Single().Key}={audit.Metadata.Single().Value}");
        }

        [Fact]
        public void BundleOfTwoTypesReadsEachItemAsItsOwnType()
        {
            // The items are declared as the base IdentifiedData, so the writer must record each
            // item's concrete type for the reader to rebuild it.
            var bundle = RoundTrip(new Bundle
            {
                Item = new List<IdentifiedData> { new SecurityUser { Key = UserKey, UserName = "jdoe" }, new SecurityPolicy { Key = PolicyKey, Name = "Login" } },
                FocalObjects = new List<Guid> { UserKey },
                Count = 2
            });

            // Assert.IsType requires the exact type, not a base type, and returns the cast item
            // for the field check.
            Assert.Equal("jdoe", Assert.IsType<SecurityUser>(bundle.Item[0]).UserName);
            Assert.Equal("Login", Assert.IsType<SecurityPolicy>(bundle.Item[1]).Name);
            // Compares the focal key list element by element, so the list must come back with the
            // same single key.
            Assert.Equal(new[] { UserKey }, bundle.FocalObjects);
            Assert.Equal(2, bundle.Count);
        }

        [Fact]
        public void PatchAndSubscriptionCarryTheirPlainObjects()
        {
            // The patch key is random because no assertion reads it back.
            var patch = RoundTrip(new Patch
            {
                Key = Guid.NewGuid(),
                Version = "1.0",
                AppliesTo = new PatchTarget { TypeName = "SecurityUser", Key = UserKey },
                Operation = new List<PatchOperation>
                {
                    new PatchOperation { OperationType = PatchOperationType.Test, Path = "userName", Value = "jdoe" },
                    new PatchOperation { OperationType = PatchOperationType.Replace, Path = "email", Value = "j.doe@example.org" }
                }
            });

            Assert.Equal("1.0", patch.Version);
            Assert.Equal("SecurityUser", patch.AppliesTo.TypeName);
            Assert.Equal(UserKey, patch.AppliesTo.Key);
            // Compares the formatted operations in sequence, so the operations must come back in
            // the order written. Each OperationType is formatted by its enum name.
            Assert.Equal(new[] { "Test userName jdoe", "Replace email j.doe@example.org" }, patch.Operation.Select(o => $"{o.OperationType} {o.Path} {o.Value}"));

            var uuid = Guid.NewGuid();
            // Uses its own Uuid property rather than Key. Order is set to 3 so that the test can
            // tell a written value from an unset default.
            var subscription = RoundTrip(new SubscriptionDefinition
            {
                Uuid = uuid,
                Name = "Users",
                Order = 3,
                ClientDefinitions = new List<SubscriptionClientDefinition> { new SubscriptionClientDefinition { Name = "All users", Resource = "SecurityUser" } }
            });

            Assert.Equal(uuid, subscription.Uuid);
            Assert.Equal("Users", subscription.Name);
            Assert.Equal(3, subscription.Order);
            // Single fails unless exactly one client definition comes back.
            Assert.Equal("All users:SecurityUser", subscription.ClientDefinitions.Select(c => $"{c.Name}:{c.Resource}").Single());
        }
    }
}
