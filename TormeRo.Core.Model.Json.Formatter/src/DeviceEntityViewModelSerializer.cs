/*
 * Converts DeviceEntity objects to and from JSON through a JsonSerializationContext, one named
 * property at a time. Serialize walks a fixed sequence of JSON property names and asks the context
 * whether each is wanted. It writes keys, scalar values and attached objects directly. For an
 * unattached reference or an empty collection it may lazy-load the value through LoadProperty or
 * LoadCollection, store the result back on the entity and write it, or record a miss with the
 * context. Deserialize reads one JSON object token by token, maps each known name to a typed
 * ReadElementUtil call, skips unknown names, and hands off to another formatter when $type binds
 * to a different type.
 */
using Newtonsoft.Json;
using TormeRo;
using TormeRo.Core.Model;
using TormeRo.Core.Model.Acts;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Entities;
using TormeRo.Core.Model.Security;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// Device entity view model serializer.
    /// </summary>
    /// <seealso cref="TormeRo.Core.ViewModel.Json.IJsonViewModelTypeFormatter" />
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class DeviceEntityViewModelSerializer : IJsonViewModelTypeFormatter
    {

        // Model binder for correct type loading
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();
        /// <summary>
        /// Gets the handles type.
        /// </summary>
        /// <returns>Type.</returns>
        public Type HandlesType
        {
            get
            {
                // Returns exactly typeof(DeviceEntity). Any other type named in the JSON $type
                // property is handed on to the formatter that GetFormatter returns for it.
                return typeof(DeviceEntity);
            }
        }
        /// <summary>
        /// Serialize
        /// </summary>
        public void Serialize(JsonWriter w, Object o, JsonSerializationContext context)
        {
            // A null argument is rejected before the cast. A cast of null to a reference type
            // succeeds, so without this check instance would stay null and the first property
            // access below would fail.
            if (o == null)
                throw new ArgumentNullException(nameof(o));
            DeviceEntity instance = null;
            try
            {
                // The explicit cast succeeds for DeviceEntity and its subtypes. For anything else
                // it throws InvalidCastException, which is caught and rethrown as
                // ArgumentException naming both the actual and the expected type, with the cast
                // failure kept as the inner exception.
                instance = (DeviceEntity)o;
            }
            catch (Exception e)
            {
                throw new ArgumentException(string.Format("Invalid type {0} provided, expected {1}", o.GetType(), typeof(DeviceEntity)), e);
            }
            // Each block below is gated by context.ShouldSerialize with the JSON property name, so
            // the context decides which fields appear. The order of the blocks is the order in
            // which the properties are written. No start-object or end-object token is written in
            // this method.
            if (context.ShouldSerialize("manufacturerModelName"))
            {
                // String values are written only when non-null, so a null ManufacturerModelName
                // leaves the property out instead of emitting JSON null.
                if (instance.ManufacturerModelName != null)
                {
                    context.JsonContext.WritePropertyUtil(w, "manufacturerModelName", instance.ManufacturerModelName, context, false);
                }
            }
            // OperatingSystemName follows the same rule: it is written when present and omitted
            // when null, and it is never loaded.
            if (context.ShouldSerialize("operatingSystemName"))
            {
                if (instance.OperatingSystemName != null)
                {
                    context.JsonContext.WritePropertyUtil(w, "operatingSystemName", instance.OperatingSystemName, context, false);
                }
            }
            // Reference properties come as a pair. The name ending in Model carries the full
            // related object, and the bare name carries only its Guid key. The two are decided
            // independently, so a request can ask for either one, both or neither.
            if (context.ShouldSerialize("securityDeviceModel"))
            {
                // A null SecurityDevice means the related object is not attached. It is only
                // fetched when the foreign key exists and the context agrees; otherwise nothing is
                // written and no miss is recorded.
                if (instance.SecurityDevice == null)
                {
                    // ShouldForceLoad receives instance.Key as a nullable value here. The
                    // collection blocks instead pass Key.Value after checking Key.HasValue.
                    if (instance.SecurityDeviceKey.HasValue && context.ShouldForceLoad("securityDeviceModel", instance.Key))
                    {
                        // LoadProperty fetches the related object by property name. The fetched
                        // object is then assigned to instance, so serializing mutates the entity,
                        // and later readers of SecurityDevice see the loaded object.
                        var valueToSerialize = instance.LoadProperty<SecurityDevice>("SecurityDevice", false, null);
                        // A null load result is the only failure case handled. Any exception
                        // thrown by LoadProperty is not caught here and ends the whole Serialize
                        // call.
                        if (valueToSerialize != null)
                        {
                            instance.SecurityDevice = valueToSerialize;
                            context.JsonContext.WritePropertyUtil(w, "securityDeviceModel", instance.SecurityDevice, context, false);
                        }
                        else
                        {
                            // A failed load writes nothing and records the miss against the
                            // entity's own key. GetValueOrDefault turns a null entity key into
                            // Guid.Empty; that case is possible here because only
                            // SecurityDeviceKey was checked before loading.
                            context.RegisterMissTarget("securityDeviceModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    // An object already attached at entry is written as it is. ShouldForceLoad is
                    // not consulted, and the object is not compared with SecurityDeviceKey.
                    context.JsonContext.WritePropertyUtil(w, "securityDeviceModel", instance.SecurityDevice, context, false);
                }
            }
            if (context.ShouldSerialize("securityDevice"))
            {
                // The empty branch means a null key writes no property at all rather than a JSON
                // null. Only a key with a value reaches the else branch.
                if (instance.SecurityDeviceKey == null)
                {
                }
                else
                {
                    // The key is written even when securityDeviceModel was also written above, so
                    // both forms can appear side by side in one object.
                    context.JsonContext.WritePropertyUtil(w, "securityDevice", instance.SecurityDeviceKey, context, false);
                }
            }
            // Collections treat null and empty alike: either one triggers a load attempt. The
            // guard here is the entity's own Key, not a foreign key, because the related rows
            // belong to this entity.
            if (context.ShouldSerialize("address"))
            {
                if (instance.Addresses == null || instance.Addresses.Count == 0)
                {
                    // Without an entity key no load is tried and no miss is recorded. For example,
                    // a new DeviceEntity with Key null and Addresses null produces no address
                    // property at all.
                    if (instance.Key.HasValue && context.ShouldForceLoad("address", instance.Key.Value))
                    {
                        // ToList materializes the loaded sequence so that its Count can be tested
                        // and the list can be stored on the entity. This enumerates the whole
                        // result before anything is written.
                        var valueToSerialize = instance.LoadCollection<EntityAddress>("Addresses", false, null).ToList();
                        // An empty load result counts as a miss. So an entity that truly has no
                        // addresses writes no address property rather than an empty array, and its
                        // key is registered as a miss.
                        if (valueToSerialize.Count > 0)
                        {
                            // Storing the loaded list replaces the null or empty collection that
                            // was on the entity before, so a second Serialize call finds a
                            // non-empty list and writes it directly.
                            instance.Addresses = valueToSerialize;
                            context.JsonContext.WritePropertyUtil(w, "address", instance.Addresses, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("address", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    // A non-empty collection already on the entity is written without consulting
                    // ShouldForceLoad or loading again.
                    context.JsonContext.WritePropertyUtil(w, "address", instance.Addresses, context, false);
                }
            }
            if (context.ShouldSerialize("classConceptModel"))
            {
                if (instance.ClassConcept == null)
                {
                    // ClassConceptKey guards this load. For example, with ClassConcept null,
                    // ClassConceptKey set and ShouldForceLoad true, a successful load sets
                    // ClassConcept and writes classConceptModel; a null result writes nothing and
                    // registers classConceptModel as a miss.
                    if (instance.ClassConceptKey.HasValue && context.ShouldForceLoad("classConceptModel", instance.Key))
                    {
                        var valueToSerialize = instance.LoadProperty<Concept>("ClassConcept", false, null);
                        if (valueToSerialize != null)
                        {
                            instance.ClassConcept = valueToSerialize;
                            context.JsonContext.WritePropertyUtil(w, "classConceptModel", instance.ClassConcept, context, false);
                        }
                        else
                        {
                            // The miss is filed under the JSON name classConceptModel, not the CLR
                            // property name ClassConcept, matching the name passed to
                            // ShouldForceLoad.
                            context.RegisterMissTarget("classConceptModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "classConceptModel", instance.ClassConcept, context, false);
                }
            }
            if (context.ShouldSerialize("classConcept"))
            {
                // classConcept reflects only ClassConceptKey. A loaded or attached ClassConcept
                // object has no effect on whether this key is written.
                if (instance.ClassConceptKey == null)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "classConcept", instance.ClassConceptKey, context, false);
                }
            }
            if (context.ShouldSerialize("creationActModel"))
            {
                if (instance.CreationAct == null)
                {
                    // CreationActKey guards the load, and the loaded value is an Act rather than a
                    // Concept.
                    if (instance.CreationActKey.HasValue && context.ShouldForceLoad("creationActModel", instance.Key))
                    {
                        // Unlike the other reference loads, the fetched Act is passed through
                        // ApplyPrivacyPolicies before the null check. The value stored in
                        // CreationAct and written out is that method's return value, while an Act
                        // already attached at entry skips this step.
                        var valueToSerialize = instance.LoadProperty<Act>("CreationAct", false, null).ApplyPrivacyPolicies();
                        if (valueToSerialize != null)
                        {
                            instance.CreationAct = valueToSerialize;
                            context.JsonContext.WritePropertyUtil(w, "creationActModel", instance.CreationAct, context, false);
                        }
                        else
                        {
                            // A null return from the privacy step is treated the same as a failed
                            // load and is registered as a miss for creationActModel.
                            context.RegisterMissTarget("creationActModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "creationActModel", instance.CreationAct, context, false);
                }
            }
            if (context.ShouldSerialize("creationAct"))
            {
                // The creationAct key is written from CreationActKey whether or not
                // creationActModel was loaded or filtered above.
                if (instance.CreationActKey == null)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "creationAct", instance.CreationActKey, context, false);
                }
            }
            if (context.ShouldSerialize("determinerConceptModel"))
            {
                // DeterminerConcept uses the same load-or-miss sequence, guarded by
                // DeterminerConceptKey.
                if (instance.DeterminerConcept == null)
                {
                    if (instance.DeterminerConceptKey.HasValue && context.ShouldForceLoad("determinerConceptModel", instance.Key))
                    {
                        // Concept is the requested type, and the string DeterminerConcept names
                        // the property that LoadProperty resolves.
                        var valueToSerialize = instance.LoadProperty<Concept>("DeterminerConcept", false, null);
                        if (valueToSerialize != null)
                        {
                            instance.DeterminerConcept = valueToSerialize;
                            context.JsonContext.WritePropertyUtil(w, "determinerConceptModel", instance.DeterminerConcept, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("determinerConceptModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "determinerConceptModel", instance.DeterminerConcept, context, false);
                }
            }
            if (context.ShouldSerialize("determinerConcept"))
            {
                if (instance.DeterminerConceptKey == null)
                {
                }
                else
                {
                    // When both determinerConceptModel and determinerConcept are requested and the
                    // key is set, the object is written first and the Guid second, because the
                    // blocks run in that order.
                    context.JsonContext.WritePropertyUtil(w, "determinerConcept", instance.DeterminerConceptKey, context, false);
                }
            }
            if (context.ShouldSerialize("extension"))
            {
                // Extensions uses the collection pattern: null or zero items triggers a load keyed
                // by the entity's own Key.
                if (instance.Extensions == null || instance.Extensions.Count == 0)
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("extension", instance.Key.Value))
                    {
                        // EntityExtension items are loaded under the property name Extensions and
                        // materialized so they can be counted and stored.
                        var valueToSerialize = instance.LoadCollection<EntityExtension>("Extensions", false, null).ToList();
                        if (valueToSerialize.Count > 0)
                        {
                            instance.Extensions = valueToSerialize;
                            context.JsonContext.WritePropertyUtil(w, "extension", instance.Extensions, context, false);
                        }
                        else
                        {
                            // An entity that has no extensions anywhere registers an extension
                            // miss on every serialization that asks for the property.
                            context.RegisterMissTarget("extension", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "extension", instance.Extensions, context, false);
                }
            }
            if (context.ShouldSerialize("identifier"))
            {
                // Identifiers follows the collection pattern. For example, an entity holding two
                // identifiers writes both directly, with no load and no ShouldForceLoad call.
                if (instance.Identifiers == null || instance.Identifiers.Count == 0)
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("identifier", instance.Key.Value))
                    {
                        // EntityIdentifier items are loaded only when none were attached, and a
                        // non-empty result replaces the Identifiers list on the entity.
                        var valueToSerialize = instance.LoadCollection<EntityIdentifier>("Identifiers", false, null).ToList();
                        if (valueToSerialize.Count > 0)
                        {
                            instance.Identifiers = valueToSerialize;
                            context.JsonContext.WritePropertyUtil(w, "identifier", instance.Identifiers, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("identifier", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "identifier", instance.Identifiers, context, false);
                }
            }
            if (context.ShouldSerialize("name"))
            {
                // Names follows the collection pattern with EntityName items. A list that is
                // present but empty is treated exactly as a missing one.
                if (instance.Names == null || instance.Names.Count == 0)
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("name", instance.Key.Value))
                    {
                        var valueToSerialize = instance.LoadCollection<EntityName>("Names", false, null).ToList();
                        if (valueToSerialize.Count > 0)
                        {
                            instance.Names = valueToSerialize;
                            context.JsonContext.WritePropertyUtil(w, "name", instance.Names, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("name", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "name", instance.Names, context, false);
                }
            }
            if (context.ShouldSerialize("note"))
            {
                // Notes follows the collection pattern with EntityNote items loaded under the
                // property name Notes.
                if (instance.Notes == null || instance.Notes.Count == 0)
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("note", instance.Key.Value))
                    {
                        var valueToSerialize = instance.LoadCollection<EntityNote>("Notes", false, null).ToList();
                        if (valueToSerialize.Count > 0)
                        {
                            instance.Notes = valueToSerialize;
                            context.JsonContext.WritePropertyUtil(w, "note", instance.Notes, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("note", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "note", instance.Notes, context, false);
                }
            }
            if (context.ShouldSerialize("participation"))
            {
                // Participations holds ActParticipation items rather than an Entity-prefixed type,
                // but it loads, stores and registers misses in the same way as the other
                // collections.
                if (instance.Participations == null || instance.Participations.Count == 0)
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("participation", instance.Key.Value))
                    {
                        var valueToSerialize = instance.LoadCollection<ActParticipation>("Participations", false, null).ToList();
                        if (valueToSerialize.Count > 0)
                        {
                            instance.Participations = valueToSerialize;
                            context.JsonContext.WritePropertyUtil(w, "participation", instance.Participations, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("participation", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "participation", instance.Participations, context, false);
                }
            }
            if (context.ShouldSerialize("relationship"))
            {
                // Relationships loads EntityRelationship items keyed by this entity. The loaded
                // list is kept on the entity for later use.
                if (instance.Relationships == null || instance.Relationships.Count == 0)
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("relationship", instance.Key.Value))
                    {
                        var valueToSerialize = instance.LoadCollection<EntityRelationship>("Relationships", false, null).ToList();
                        if (valueToSerialize.Count > 0)
                        {
                            instance.Relationships = valueToSerialize;
                            context.JsonContext.WritePropertyUtil(w, "relationship", instance.Relationships, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("relationship", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "relationship", instance.Relationships, context, false);
                }
            }
            if (context.ShouldSerialize("statusConceptModel"))
            {
                // StatusConcept is loaded only when StatusConceptKey has a value and the context
                // approves the force load.
                if (instance.StatusConcept == null)
                {
                    if (instance.StatusConceptKey.HasValue && context.ShouldForceLoad("statusConceptModel", instance.Key))
                    {
                        var valueToSerialize = instance.LoadProperty<Concept>("StatusConcept", false, null);
                        if (valueToSerialize != null)
                        {
                            instance.StatusConcept = valueToSerialize;
                            context.JsonContext.WritePropertyUtil(w, "statusConceptModel", instance.StatusConcept, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("statusConceptModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "statusConceptModel", instance.StatusConcept, context, false);
                }
            }
            // statusConcept writes the Guid key. A null key leaves the property out entirely.
            if (context.ShouldSerialize("statusConcept"))
            {
                if (instance.StatusConceptKey == null)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "statusConcept", instance.StatusConceptKey, context, false);
                }
            }
            if (context.ShouldSerialize("tag"))
            {
                // Tags follows the collection pattern with EntityTag items. An empty load
                // registers a tag miss.
                if (instance.Tags == null || instance.Tags.Count == 0)
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("tag", instance.Key.Value))
                    {
                        var valueToSerialize = instance.LoadCollection<EntityTag>("Tags", false, null).ToList();
                        if (valueToSerialize.Count > 0)
                        {
                            instance.Tags = valueToSerialize;
                            context.JsonContext.WritePropertyUtil(w, "tag", instance.Tags, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("tag", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "tag", instance.Tags, context, false);
                }
            }
            if (context.ShouldSerialize("telecom"))
            {
                // Telecoms loads EntityTelecomAddress items under the property name Telecoms and
                // writes them under the JSON name telecom.
                if (instance.Telecoms == null || instance.Telecoms.Count == 0)
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("telecom", instance.Key.Value))
                    {
                        var valueToSerialize = instance.LoadCollection<EntityTelecomAddress>("Telecoms", false, null).ToList();
                        if (valueToSerialize.Count > 0)
                        {
                            instance.Telecoms = valueToSerialize;
                            context.JsonContext.WritePropertyUtil(w, "telecom", instance.Telecoms, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("telecom", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "telecom", instance.Telecoms, context, false);
                }
            }
            // Here the key form, template, is written before templateModel. This is the reverse of
            // the other reference pairs, so in the output the Guid comes before the object.
            if (context.ShouldSerialize("template"))
            {
                if (instance.TemplateKey == null)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "template", instance.TemplateKey, context, false);
                }
            }
            if (context.ShouldSerialize("templateModel"))
            {
                if (instance.Template == null)
                {
                    // TemplateKey guards the load, and the loaded value is a TemplateDefinition.
                    if (instance.TemplateKey.HasValue && context.ShouldForceLoad("templateModel", instance.Key))
                    {
                        var valueToSerialize = instance.LoadProperty<TemplateDefinition>("Template", false, null);
                        if (valueToSerialize != null)
                        {
                            instance.Template = valueToSerialize;
                            context.JsonContext.WritePropertyUtil(w, "templateModel", instance.Template, context, false);
                        }
                        else
                        {
                            // As with the other references, a failed template load is recorded
                            // against the entity's key, or against Guid.Empty if the entity has no
                            // key.
                            context.RegisterMissTarget("templateModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "templateModel", instance.Template, context, false);
                }
            }
            if (context.ShouldSerialize("typeConceptModel"))
            {
                if (instance.TypeConcept == null)
                {
                    // TypeConcept is fetched only when TypeConceptKey has a value. With no key,
                    // typeConceptModel is simply absent.
                    if (instance.TypeConceptKey.HasValue && context.ShouldForceLoad("typeConceptModel", instance.Key))
                    {
                        var valueToSerialize = instance.LoadProperty<Concept>("TypeConcept", false, null);
                        if (valueToSerialize != null)
                        {
                            instance.TypeConcept = valueToSerialize;
                            context.JsonContext.WritePropertyUtil(w, "typeConceptModel", instance.TypeConcept, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("typeConceptModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "typeConceptModel", instance.TypeConcept, context, false);
                }
            }
            // typeConcept carries TypeConceptKey and is written after typeConceptModel when both
            // are requested.
            if (context.ShouldSerialize("typeConcept"))
            {
                if (instance.TypeConceptKey == null)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "typeConcept", instance.TypeConceptKey, context, false);
                }
            }
            if (context.ShouldSerialize("policy"))
            {
                // Policies loads SecurityPolicyInstance items. As with other collections, no
                // policy property is written when loading yields nothing.
                if (instance.Policies == null || instance.Policies.Count == 0)
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("policy", instance.Key.Value))
                    {
                        var valueToSerialize = instance.LoadCollection<SecurityPolicyInstance>("Policies", false, null).ToList();
                        if (valueToSerialize.Count > 0)
                        {
                            instance.Policies = valueToSerialize;
                            context.JsonContext.WritePropertyUtil(w, "policy", instance.Policies, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("policy", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "policy", instance.Policies, context, false);
                }
            }
            if (context.ShouldSerialize("geo"))
            {
                // GeoTag has no key and no load path. It is written only if it is already present
                // on the entity.
                if (instance.GeoTag == null)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "geo", instance.GeoTag, context, false);
                }
            }
            if (context.ShouldSerialize("previousVersion"))
            {
                // The version fields previousVersion, version and sequence are written only when
                // non-null, and they are never loaded.
                if (instance.PreviousVersionKey == null)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "previousVersion", instance.PreviousVersionKey, context, false);
                }
            }
            if (context.ShouldSerialize("version"))
            {
                if (instance.VersionKey == null)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "version", instance.VersionKey, context, false);
                }
            }
            if (context.ShouldSerialize("sequence"))
            {
                // VersionSequence is compared with null, so a sequence of 0 is still written; only
                // a missing value leaves the property out.
                if (instance.VersionSequence == null)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "sequence", instance.VersionSequence, context, false);
                }
            }
            if (context.ShouldSerialize("creationTimeModel"))
            {
                // creationTimeModel is written with no null check whenever it is requested, unlike
                // obsoletionTimeModel below.
                context.JsonContext.WritePropertyUtil(w, "creationTimeModel", instance.CreationTime, context, false);
            }
            if (context.ShouldSerialize("creationTime"))
            {
                // creationTime carries CreationTimeXml, a string, and is written separately from
                // the creationTimeModel value. It is omitted when that string is null.
                if (instance.CreationTimeXml == null)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "creationTime", instance.CreationTimeXml, context, false);
                }
            }
            if (context.ShouldSerialize("obsoletionTimeModel"))
            {
                // ObsoletionTime is checked for null, so entities that have not been obsoleted
                // write no obsoletionTimeModel property.
                if (instance.ObsoletionTime == null)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", instance.ObsoletionTime, context, false);
                }
            }
            if (context.ShouldSerialize("obsoletionTime"))
            {
                // obsoletionTime is the string counterpart, taken from ObsoletionTimeXml and
                // omitted when that string is null.
                if (instance.ObsoletionTimeXml == null)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTime", instance.ObsoletionTimeXml, context, false);
                }
            }
            if (context.ShouldSerialize("createdByModel"))
            {
                if (instance.CreatedBy == null)
                {
                    // CreatedBy is loaded as SecurityProvenance when CreatedByKey is set and the
                    // context approves the force load.
                    if (instance.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", instance.Key))
                    {
                        var valueToSerialize = instance.LoadProperty<SecurityProvenance>("CreatedBy", false, null);
                        if (valueToSerialize != null)
                        {
                            // The loaded provenance is stored on the entity before writing, just
                            // as the concept references are.
                            instance.CreatedBy = valueToSerialize;
                            context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("createdByModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false);
                }
            }
            if (context.ShouldSerialize("obsoletedByModel"))
            {
                if (instance.ObsoletedBy == null)
                {
                    // ObsoletedBy loads SecurityProvenance only when ObsoletedByKey has a value.
                    // Entities without that key never attempt this load.
                    if (instance.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", instance.Key))
                    {
                        var valueToSerialize = instance.LoadProperty<SecurityProvenance>("ObsoletedBy", false, null);
                        if (valueToSerialize != null)
                        {
                            instance.ObsoletedBy = valueToSerialize;
                            context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("obsoletedByModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false);
                }
            }
            if (context.ShouldSerialize("createdBy"))
            {
                // Both provenance keys are written after both provenance objects, so in the output
                // createdBy follows obsoletedByModel.
                if (instance.CreatedByKey == null)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "createdBy", instance.CreatedByKey, context, false);
                }
            }
            if (context.ShouldSerialize("obsoletedBy"))
            {
                if (instance.ObsoletedByKey == null)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletedBy", instance.ObsoletedByKey, context, false);
                }
            }
            if (context.ShouldSerialize("id"))
            {
                // id writes the entity's own Key. A null key means no id property, even though
                // earlier misses may have been registered under Guid.Empty.
                if (instance.Key == null)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "id", instance.Key, context, false);
                }
            }
            if (context.ShouldSerialize("operation"))
            {
                // operation writes BatchOperation with no null check, so it is emitted whenever it
                // is requested.
                context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation, context, false);
            }
        }

        /// <summary>
        /// Deserialize
        /// </summary>
        public Object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // nExistingLevel is the depth at which this object's EndObject will appear. If the
            // reader is on the object's StartObject, that depth is the current one. If the reader
            // is already inside the object, for example on the value just read for $type, its
            // depth is one greater, so one is subtracted.
            var nExistingLevel = r.Depth;
            if (r.TokenType != JsonToken.StartObject)
                nExistingLevel--;
            // A fresh DeviceEntity collects the values. Properties absent from the JSON keep
            // whatever the DeviceEntity constructor gives them.
            var instance = new DeviceEntity();
            // tValue is reused to hold each property's read result before it is cast and assigned.
            Object tValue = null;
            // Each pass must land on a property name or on this object's closing token; anything
            // else falls through to the exception below.
            while (r.Read())
            {
                // Property name that we care about
                if (r.TokenType == JsonToken.PropertyName)
                    switch (r.Value)
                    {
                        case "$type":
                            // $type names the concrete type. ReadAsString advances to and reads
                            // the type string, and the binder resolves it against the fixed model
                            // assembly name.
                            var type = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            // A different bound type hands the rest of this reader to that type's
                            // formatter, and its result is cast to DeviceEntity. Values already
                            // read into instance are dropped, and a type that is not a
                            // DeviceEntity makes the cast throw InvalidCastException.
                            if (type != typeof(DeviceEntity)) return (DeviceEntity)context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
                            // When $type names DeviceEntity itself, reading continues in this loop
                            // with the same instance.
                            break;
                        case "manufacturerModelName":
                            // Each known property first advances from its name to its value token,
                            // then ReadElementUtil converts that value. A child context carries
                            // the property name, the instance being built as parent, and the outer
                            // context.
                            r.Read();
                            // A null result from ReadElementUtil leaves the property at its
                            // current value, so only non-null reads are assigned.
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("manufacturerModelName", context.JsonContext, instance, context))) != null) instance.ManufacturerModelName = (String)tValue;
                            break;
                        case "operatingSystemName":
                            r.Read();
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("operatingSystemName", context.JsonContext, instance, context))) != null) instance.OperatingSystemName = (String)tValue;
                            break;
                        case "securityDeviceModel":
                            r.Read();
                            // The nested SecurityDevice is read as a full object, and its presence
                            // does not set or check SecurityDeviceKey.
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityDevice), new JsonSerializationContext("securityDeviceModel", context.JsonContext, instance, context))) != null) instance.SecurityDevice = (SecurityDevice)tValue;
                            break;
                        case "securityDevice":
                            r.Read();
                            // Keys are requested as Guid? and stored only when the read yields a
                            // value.
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("securityDevice", context.JsonContext, instance, context))) != null) instance.SecurityDeviceKey = (Guid?)tValue;
                            break;
                        case "address":
                            r.Read();
                            // Collections are read as a concrete List<T>. The result replaces any
                            // list already on the instance rather than merging into it.
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(List<EntityAddress>), new JsonSerializationContext("address", context.JsonContext, instance, context))) != null) instance.Addresses = (List<EntityAddress>)tValue;
                            break;
                        case "classConceptModel":
                            r.Read();
                            // Concept references are read as whole objects and assigned as read;
                            // the matching key property is filled only if its own JSON name
                            // appears.
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("classConceptModel", context.JsonContext, instance, context))) != null) instance.ClassConcept = (Concept)tValue;
                            break;
                        case "classConcept":
                            r.Read();
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("classConcept", context.JsonContext, instance, context))) != null) instance.ClassConceptKey = (Guid?)tValue;
                            break;
                        case "creationActModel":
                            r.Read();
                            // No ApplyPrivacyPolicies call is made on this path. The Act is stored
                            // exactly as ReadElementUtil returns it.
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(Act), new JsonSerializationContext("creationActModel", context.JsonContext, instance, context))) != null) instance.CreationAct = (Act)tValue;
                            break;
                        case "creationAct":
                            r.Read();
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("creationAct", context.JsonContext, instance, context))) != null) instance.CreationActKey = (Guid?)tValue;
                            break;
                        case "determinerConceptModel":
                            r.Read();
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("determinerConceptModel", context.JsonContext, instance, context))) != null) instance.DeterminerConcept = (Concept)tValue;
                            break;
                        case "determinerConcept":
                            r.Read();
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("determinerConcept", context.JsonContext, instance, context))) != null) instance.DeterminerConceptKey = (Guid?)tValue;
                            break;
                        case "extension":
                            r.Read();
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(List<EntityExtension>), new JsonSerializationContext("extension", context.JsonContext, instance, context))) != null) instance.Extensions = (List<EntityExtension>)tValue;
                            break;
                        case "identifier":
                            r.Read();
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(List<EntityIdentifier>), new JsonSerializationContext("identifier", context.JsonContext, instance, context))) != null) instance.Identifiers = (List<EntityIdentifier>)tValue;
                            break;
                        case "name":
                            r.Read();
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(List<EntityName>), new JsonSerializationContext("name", context.JsonContext, instance, context))) != null) instance.Names = (List<EntityName>)tValue;
                            break;
                        case "note":
                            r.Read();
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(List<EntityNote>), new JsonSerializationContext("note", context.JsonContext, instance, context))) != null) instance.Notes = (List<EntityNote>)tValue;
                            break;
                        case "participation":
                            r.Read();
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActParticipation>), new JsonSerializationContext("participation", context.JsonContext, instance, context))) != null) instance.Participations = (List<ActParticipation>)tValue;
                            break;
                        case "relationship":
                            r.Read();
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(List<EntityRelationship>), new JsonSerializationContext("relationship", context.JsonContext, instance, context))) != null) instance.Relationships = (List<EntityRelationship>)tValue;
                            break;
                        case "statusConceptModel":
                            r.Read();
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("statusConceptModel", context.JsonContext, instance, context))) != null) instance.StatusConcept = (Concept)tValue;
                            break;
                        case "statusConcept":
                            r.Read();
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("statusConcept", context.JsonContext, instance, context))) != null) instance.StatusConceptKey = (Guid?)tValue;
                            break;
                        case "tag":
                            r.Read();
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(List<EntityTag>), new JsonSerializationContext("tag", context.JsonContext, instance, context))) != null) instance.Tags = (List<EntityTag>)tValue;
                            break;
                        case "telecom":
                            r.Read();
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(List<EntityTelecomAddress>), new JsonSerializationContext("telecom", context.JsonContext, instance, context))) != null) instance.Telecoms = (List<EntityTelecomAddress>)tValue;
                            break;
                        case "template":
                            r.Read();
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("template", context.JsonContext, instance, context))) != null) instance.TemplateKey = (Guid?)tValue;
                            break;
                        case "templateModel":
                            r.Read();
                            // templateModel is read as a TemplateDefinition, and template is read
                            // separately into TemplateKey.
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(TemplateDefinition), new JsonSerializationContext("templateModel", context.JsonContext, instance, context))) != null) instance.Template = (TemplateDefinition)tValue;
                            break;
                        case "typeConceptModel":
                            r.Read();
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("typeConceptModel", context.JsonContext, instance, context))) != null) instance.TypeConcept = (Concept)tValue;
                            break;
                        case "typeConcept":
                            r.Read();
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("typeConcept", context.JsonContext, instance, context))) != null) instance.TypeConceptKey = (Guid?)tValue;
                            break;
                        case "policy":
                            r.Read();
                            // Policies are read into a List<SecurityPolicyInstance> that replaces
                            // the entity's list when the read is non-null.
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(List<SecurityPolicyInstance>), new JsonSerializationContext("policy", context.JsonContext, instance, context))) != null) instance.Policies = (List<SecurityPolicyInstance>)tValue;
                            break;
                        case "geo":
                            r.Read();
                            // GeoTag is read as an object; unlike Serialize, this path has no
                            // special handling for it beyond the null check.
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(GeoTag), new JsonSerializationContext("geo", context.JsonContext, instance, context))) != null) instance.GeoTag = (GeoTag)tValue;
                            break;
                        case "previousVersion":
                            r.Read();
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("previousVersion", context.JsonContext, instance, context))) != null) instance.PreviousVersionKey = (Guid?)tValue;
                            break;
                        case "version":
                            r.Read();
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("version", context.JsonContext, instance, context))) != null) instance.VersionKey = (Guid?)tValue;
                            break;
                        case "sequence":
                            r.Read();
                            // sequence is requested as long? and assigned only when a value is
                            // returned.
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(long?), new JsonSerializationContext("sequence", context.JsonContext, instance, context))) != null) instance.VersionSequence = (long?)tValue;
                            break;
                        case "creationTimeModel":
                            r.Read();
                            // creationTimeModel is requested as a non-nullable DateTimeOffset and
                            // unboxed directly from tValue.
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, instance, context))) != null) instance.CreationTime = (DateTimeOffset)tValue;
                            break;
                        case "creationTime":
                            r.Read();
                            // creationTime and creationTimeModel are assigned independently. When
                            // both appear, the assignments happen in the order the properties
                            // occur in the JSON.
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("creationTime", context.JsonContext, instance, context))) != null) instance.CreationTimeXml = (String)tValue;
                            break;
                        case "obsoletionTimeModel":
                            r.Read();
                            // obsoletionTimeModel is requested as DateTimeOffset? and is left
                            // unset when no value is read.
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, instance, context))) != null) instance.ObsoletionTime = (DateTimeOffset?)tValue;
                            break;
                        case "obsoletionTime":
                            r.Read();
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("obsoletionTime", context.JsonContext, instance, context))) != null) instance.ObsoletionTimeXml = (String)tValue;
                            break;
                        case "createdByModel":
                            r.Read();
                            // Provenance objects are read as SecurityProvenance. Their keys come
                            // only from the separate createdBy and obsoletedBy properties.
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, instance, context))) != null) instance.CreatedBy = (SecurityProvenance)tValue;
                            break;
                        case "obsoletedByModel":
                            r.Read();
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, instance, context))) != null) instance.ObsoletedBy = (SecurityProvenance)tValue;
                            break;
                        case "createdBy":
                            r.Read();
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("createdBy", context.JsonContext, instance, context))) != null) instance.CreatedByKey = (Guid?)tValue;
                            break;
                        case "obsoletedBy":
                            r.Read();
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, instance, context))) != null) instance.ObsoletedByKey = (Guid?)tValue;
                            break;
                        case "id":
                            r.Read();
                            // id sets the entity's own Key, which Serialize also uses to guard
                            // collection loads and to file misses.
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, instance, context))) != null) instance.Key = (Guid?)tValue;
                            break;
                        case "operation":
                            r.Read();
                            // operation is read as the BatchOperationType enum and unboxed into
                            // BatchOperation.
                            if ((tValue = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, instance, context))) != null) instance.BatchOperation = (BatchOperationType)tValue;
                            break;
                        default:
                            // Skip on a property-name token moves past that property's whole
                            // value, including nested objects or arrays, so unknown fields are
                            // ignored without breaking the depth tracking.
                            r.Skip();
                            break;
                    }
                // Exit loop
                else if (r.TokenType == JsonToken.EndObject && r.Depth == nExistingLevel)
                    return instance;
                else
                    throw new JsonSerializationException("JSON in invalid state");
            }
            // This line is reached only when the input ends before the matching EndObject, and the
            // partly filled instance is returned. The matching EndObject returns inside the loop,
            // and any other unexpected token throws JsonSerializationException.
            return instance;
        }
        
        /// <summary>
        /// Get simple value
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public Object FromSimpleValue(Object o)
        {
            // Returns null for every input, including null, so this formatter offers no
            // simple-value conversion back into a DeviceEntity.
            return null;
        }

        /// <summary>
        /// To simple value
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public Object GetSimpleValue(Object o)
        {
            // Returns null for every input, so a DeviceEntity never has a simple-value form from
            // this formatter.
            return null;
        }
    }
}
