/*
 * Converts Organization objects to and from JSON through Newtonsoft's reader and writer. A
 * JsonSerializationContext decides which properties are emitted and whether missing related data
 * may be loaded. Serialize walks a fixed sequence of property names. For each related object or
 * collection it writes what the instance already holds, or else loads it with LoadProperty or
 * LoadCollection, stores it back on the instance and writes it, or records a miss on the context.
 * Deserialize reads property names one at a time into a new Organization and hands each value to
 * the context's JsonContext; it can pass the rest of the object to another formatter when a
 * "$type" property names a different type.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.Entities;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// Represents the View Model Serializer for OrganizationViewModelSerializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class OrganizationViewModelSerializer : IJsonViewModelTypeFormatter
{
        /// <summary>
        /// Binder used only by Deserialize, to turn the "$type" string into a CLR type. One
        /// instance is created per formatter and reused for every call.
        /// </summary>
        private TormeRo.Core.Model.Serialization.ModelSerializationBinder m_binder = new TormeRo.Core.Model.Serialization.ModelSerializationBinder();

        /// <summary>
        /// Gets the handles type.
        /// </summary>
        public Type HandlesType
        {
            get
            {
                // Organization is the type whose JSON this formatter writes and builds.
                // Deserialize compares a bound "$type" against this same type to decide whether to
                // hand the object off.
                return typeof(Organization);
            }
        }

        /// <summary>
        /// Serialize using the JSON serializer
        /// </summary>
        public void Serialize(JsonWriter w, Object o, JsonSerializationContext context)
        {
            // A null object is rejected before the cast, so the ArgumentException path below only
            // ever reports objects of the wrong type.
            if (o == null) throw new ArgumentNullException(nameof(o));

            Organization instance = null;
            try {
                // Any object assignable to Organization passes this cast, derived types included,
                // but only the Organization properties listed below are written for it. Any other
                // type raises InvalidCastException, which is wrapped with the actual and expected
                // type names and the original exception as inner exception.
                instance = (Organization)o;
            } catch (Exception e) {
                throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(Organization)}", e);
            }

            // Each "...Model" block follows one pattern. If the related object is already on the
            // instance, it is written as it is. If it is absent, its key is set and
            // ShouldForceLoad agrees, it is fetched with LoadProperty, stored on the instance and
            // written. A fetch that returns null is recorded with RegisterMissTarget under the
            // JSON name and the instance key. When the key is unset or force-loading is declined,
            // the property is left out of the output and no miss is recorded.
            if (context.ShouldSerialize("industryConceptModel"))
                if (instance.IndustryConcept == null)
                {
                    // ShouldForceLoad receives the nullable Key here. The collection blocks
                    // instead require Key.HasValue and pass Key.Value.
                    if (instance.IndustryConceptKey.HasValue && context.ShouldForceLoad("industryConceptModel", instance.Key))
                    {
                        // The string passed to LoadProperty is the entity's property name,
                        // IndustryConcept, not the JSON name industryConceptModel.
                        var val = instance.LoadProperty<Core.Model.DataTypes.Concept>("IndustryConcept");
                        if (val != null)
                        {
                            // Assigning the loaded concept changes the caller's object, so
                            // serializing has the side effect of filling in this property for
                            // later readers of the same instance.
                            instance.IndustryConcept = val;
                            context.JsonContext.WritePropertyUtil(w, "industryConceptModel", instance.IndustryConcept, context, false);
                        }
                        else
                            context.RegisterMissTarget("industryConceptModel", instance.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "industryConceptModel", instance.IndustryConcept, context, false);

            // The bare key is written only when it has a value, so a missing key produces no
            // property at all rather than a JSON null. The key and its Model form are decided
            // independently and can both appear in one output.
            if (context.ShouldSerialize("industryConcept"))
                if (instance.IndustryConceptKey.HasValue)
                    context.JsonContext.WritePropertyUtil(w, "industryConcept", instance.IndustryConceptKey, context, false);

            // Collections use a different trigger from single objects: a null or an empty list
            // both count as not loaded. As a result, an empty address list that is not reloaded is
            // never written as an empty array. Loading needs the instance's own Key rather than a
            // separate foreign key.
            if (context.ShouldSerialize("address"))
                if ((instance.Addresses == null || instance.Addresses.Count == 0))
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("address", instance.Key.Value))
                    {
                        // ToList materializes the loaded sequence once, so the Count check and the
                        // assignment see the same items. An empty result is treated like a failed
                        // load and registered as a miss, not written.
                        var val = instance.LoadCollection<Core.Model.Entities.EntityAddress>("Addresses").ToList();
                        if (val.Count > 0)
                        {
                            // The loaded list replaces Addresses on the instance, so it stays
                            // there after serialization.
                            instance.Addresses = val;
                            context.JsonContext.WritePropertyUtil(w, "address", instance.Addresses, context, false);
                        }
                        else
                            context.RegisterMissTarget("address", instance.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "address", instance.Addresses, context, false);

            // Same pattern as the industry concept, gated by ClassConceptKey. For example, if
            // ClassConcept is null, the key is set and ShouldForceLoad returns false, nothing is
            // written here, yet classConcept below is still written from the key.
            if (context.ShouldSerialize("classConceptModel"))
                if (instance.ClassConcept == null)
                {
                    if (instance.ClassConceptKey.HasValue && context.ShouldForceLoad("classConceptModel", instance.Key))
                    {
                        var val = instance.LoadProperty<Core.Model.DataTypes.Concept>("ClassConcept");
                        if (val != null)
                        {
                            instance.ClassConcept = val;
                            context.JsonContext.WritePropertyUtil(w, "classConceptModel", instance.ClassConcept, context, false);
                        }
                        else
                            context.RegisterMissTarget("classConceptModel", instance.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "classConceptModel", instance.ClassConcept, context, false);

            // Written from ClassConceptKey alone, whether or not the concept object itself was
            // written above.
            if (context.ShouldSerialize("classConcept"))
                if (instance.ClassConceptKey.HasValue)
                    context.JsonContext.WritePropertyUtil(w, "classConcept", instance.ClassConceptKey, context, false);

            // The creation act is gated by CreationActKey, and its loader returns an Act rather
            // than a Concept.
            if (context.ShouldSerialize("creationActModel"))
                if (instance.CreationAct == null)
                {
                    if (instance.CreationActKey.HasValue && context.ShouldForceLoad("creationActModel", instance.Key))
                    {
                        // This is the only loaded relation in this file that passes through
                        // ApplyPrivacyPolicies. The result of that call is what is null-checked,
                        // stored on the instance and written.
                        var val = instance.LoadProperty<Core.Model.Acts.Act>("CreationAct").ApplyPrivacyPolicies();
                        if (val != null)
                        {
                            instance.CreationAct = val;
                            context.JsonContext.WritePropertyUtil(w, "creationActModel", instance.CreationAct, context, false);
                        }
                        else
                            context.RegisterMissTarget("creationActModel", instance.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "creationActModel", instance.CreationAct, context, false);

            // Only the key of the creation act is written here, whether or not the act itself was
            // loaded.
            if (context.ShouldSerialize("creationAct"))
                if (instance.CreationActKey.HasValue)
                    context.JsonContext.WritePropertyUtil(w, "creationAct", instance.CreationActKey, context, false);

            // Determiner concept follows the concept pattern, gated by DeterminerConceptKey.
            if (context.ShouldSerialize("determinerConceptModel"))
                if (instance.DeterminerConcept == null)
                {
                    if (instance.DeterminerConceptKey.HasValue && context.ShouldForceLoad("determinerConceptModel", instance.Key))
                    {
                        var val = instance.LoadProperty<Core.Model.DataTypes.Concept>("DeterminerConcept");
                        if (val != null)
                        {
                            instance.DeterminerConcept = val;
                            context.JsonContext.WritePropertyUtil(w, "determinerConceptModel", instance.DeterminerConcept, context, false);
                        }
                        else
                            context.RegisterMissTarget("determinerConceptModel", instance.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "determinerConceptModel", instance.DeterminerConcept, context, false);

            // The determiner key is emitted when set, independently of the block above.
            if (context.ShouldSerialize("determinerConcept"))
                if (instance.DeterminerConceptKey.HasValue)
                    context.JsonContext.WritePropertyUtil(w, "determinerConcept", instance.DeterminerConceptKey, context, false);

            // Extensions use the collection pattern: a null or empty list with a keyed instance
            // may be loaded, and a non-empty one is written directly.
            if (context.ShouldSerialize("extension"))
                if ((instance.Extensions == null || instance.Extensions.Count == 0))
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("extension", instance.Key.Value))
                    {
                        // Loaded as EntityExtension items under the entity property name
                        // "Extensions", while the JSON name is the singular "extension".
                        var val = instance.LoadCollection<Core.Model.DataTypes.EntityExtension>("Extensions").ToList();
                        if (val.Count > 0)
                        {
                            instance.Extensions = val;
                            context.JsonContext.WritePropertyUtil(w, "extension", instance.Extensions, context, false);
                        }
                        else
                            context.RegisterMissTarget("extension", instance.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "extension", instance.Extensions, context, false);

            // Identifiers use the collection pattern. A load that returns no rows registers
            // "identifier" as a miss for this instance's key.
            if (context.ShouldSerialize("identifier"))
                if ((instance.Identifiers == null || instance.Identifiers.Count == 0))
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("identifier", instance.Key.Value))
                    {
                        var val = instance.LoadCollection<Core.Model.DataTypes.EntityIdentifier>("Identifiers").ToList();
                        if (val.Count > 0)
                        {
                            instance.Identifiers = val;
                            context.JsonContext.WritePropertyUtil(w, "identifier", instance.Identifiers, context, false);
                        }
                        else
                            context.RegisterMissTarget("identifier", instance.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "identifier", instance.Identifiers, context, false);

            // Names follow the collection pattern. As with the other collections, a present,
            // non-empty list is written without any call to ShouldForceLoad.
            if (context.ShouldSerialize("name"))
                if ((instance.Names == null || instance.Names.Count == 0))
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("name", instance.Key.Value))
                    {
                        var val = instance.LoadCollection<Core.Model.Entities.EntityName>("Names").ToList();
                        if (val.Count > 0)
                        {
                            instance.Names = val;
                            context.JsonContext.WritePropertyUtil(w, "name", instance.Names, context, false);
                        }
                        else
                            context.RegisterMissTarget("name", instance.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "name", instance.Names, context, false);

            // Notes follow the collection pattern and are loaded as EntityNote items.
            if (context.ShouldSerialize("note"))
                if ((instance.Notes == null || instance.Notes.Count == 0))
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("note", instance.Key.Value))
                    {
                        var val = instance.LoadCollection<Core.Model.DataTypes.EntityNote>("Notes").ToList();
                        if (val.Count > 0)
                        {
                            instance.Notes = val;
                            context.JsonContext.WritePropertyUtil(w, "note", instance.Notes, context, false);
                        }
                        else
                            context.RegisterMissTarget("note", instance.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "note", instance.Notes, context, false);

            // Participations are loaded as ActParticipation items from the Acts namespace, but
            // through the same entity-keyed collection path as the others.
            if (context.ShouldSerialize("participation"))
                if ((instance.Participations == null || instance.Participations.Count == 0))
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("participation", instance.Key.Value))
                    {
                        var val = instance.LoadCollection<Core.Model.Acts.ActParticipation>("Participations").ToList();
                        if (val.Count > 0)
                        {
                            instance.Participations = val;
                            context.JsonContext.WritePropertyUtil(w, "participation", instance.Participations, context, false);
                        }
                        else
                            context.RegisterMissTarget("participation", instance.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "participation", instance.Participations, context, false);

            // Relationships follow the collection pattern, and the loaded list is kept on the
            // instance after writing.
            if (context.ShouldSerialize("relationship"))
                if ((instance.Relationships == null || instance.Relationships.Count == 0))
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("relationship", instance.Key.Value))
                    {
                        var val = instance.LoadCollection<Core.Model.Entities.EntityRelationship>("Relationships").ToList();
                        if (val.Count > 0)
                        {
                            instance.Relationships = val;
                            context.JsonContext.WritePropertyUtil(w, "relationship", instance.Relationships, context, false);
                        }
                        else
                            context.RegisterMissTarget("relationship", instance.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "relationship", instance.Relationships, context, false);

            // Status concept follows the concept pattern, gated by StatusConceptKey.
            if (context.ShouldSerialize("statusConceptModel"))
                if (instance.StatusConcept == null)
                {
                    if (instance.StatusConceptKey.HasValue && context.ShouldForceLoad("statusConceptModel", instance.Key))
                    {
                        var val = instance.LoadProperty<Core.Model.DataTypes.Concept>("StatusConcept");
                        if (val != null)
                        {
                            instance.StatusConcept = val;
                            context.JsonContext.WritePropertyUtil(w, "statusConceptModel", instance.StatusConcept, context, false);
                        }
                        else
                            context.RegisterMissTarget("statusConceptModel", instance.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "statusConceptModel", instance.StatusConcept, context, false);

            // The status key is written on its own whenever it has a value.
            if (context.ShouldSerialize("statusConcept"))
                if (instance.StatusConceptKey.HasValue)
                    context.JsonContext.WritePropertyUtil(w, "statusConcept", instance.StatusConceptKey, context, false);

            // Tags follow the collection pattern, loaded as EntityTag items.
            if (context.ShouldSerialize("tag"))
                if ((instance.Tags == null || instance.Tags.Count == 0))
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("tag", instance.Key.Value))
                    {
                        var val = instance.LoadCollection<Core.Model.DataTypes.EntityTag>("Tags").ToList();
                        if (val.Count > 0)
                        {
                            instance.Tags = val;
                            context.JsonContext.WritePropertyUtil(w, "tag", instance.Tags, context, false);
                        }
                        else
                            context.RegisterMissTarget("tag", instance.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "tag", instance.Tags, context, false);

            // Telecom addresses follow the collection pattern, loaded as EntityTelecomAddress
            // items.
            if (context.ShouldSerialize("telecom"))
                if ((instance.Telecoms == null || instance.Telecoms.Count == 0))
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("telecom", instance.Key.Value))
                    {
                        var val = instance.LoadCollection<Core.Model.Entities.EntityTelecomAddress>("Telecoms").ToList();
                        if (val.Count > 0)
                        {
                            instance.Telecoms = val;
                            context.JsonContext.WritePropertyUtil(w, "telecom", instance.Telecoms, context, false);
                        }
                        else
                            context.RegisterMissTarget("telecom", instance.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "telecom", instance.Telecoms, context, false);

            // Here the key is written before its Model form, the reverse of the other pairs.
            // Property order in the output follows the order of these blocks, and Deserialize
            // accepts any order because it switches on each name.
            if (context.ShouldSerialize("template"))
                if (instance.TemplateKey.HasValue)
                    context.JsonContext.WritePropertyUtil(w, "template", instance.TemplateKey, context, false);

            // The template is loaded as a TemplateDefinition when TemplateKey is set and
            // force-loading is allowed.
            if (context.ShouldSerialize("templateModel"))
                if (instance.Template == null)
                {
                    if (instance.TemplateKey.HasValue && context.ShouldForceLoad("templateModel", instance.Key))
                    {
                        var val = instance.LoadProperty<Core.Model.DataTypes.TemplateDefinition>("Template");
                        if (val != null)
                        {
                            instance.Template = val;
                            context.JsonContext.WritePropertyUtil(w, "templateModel", instance.Template, context, false);
                        }
                        else
                            context.RegisterMissTarget("templateModel", instance.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "templateModel", instance.Template, context, false);

            // Type concept follows the concept pattern, gated by TypeConceptKey.
            if (context.ShouldSerialize("typeConceptModel"))
                if (instance.TypeConcept == null)
                {
                    if (instance.TypeConceptKey.HasValue && context.ShouldForceLoad("typeConceptModel", instance.Key))
                    {
                        var val = instance.LoadProperty<Core.Model.DataTypes.Concept>("TypeConcept");
                        if (val != null)
                        {
                            instance.TypeConcept = val;
                            context.JsonContext.WritePropertyUtil(w, "typeConceptModel", instance.TypeConcept, context, false);
                        }
                        else
                            context.RegisterMissTarget("typeConceptModel", instance.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "typeConceptModel", instance.TypeConcept, context, false);

            // The type key is written on its own whenever it has a value.
            if (context.ShouldSerialize("typeConcept"))
                if (instance.TypeConceptKey.HasValue)
                    context.JsonContext.WritePropertyUtil(w, "typeConcept", instance.TypeConceptKey, context, false);

            // Policies follow the collection pattern, loaded as SecurityPolicyInstance items for
            // this entity's key.
            if (context.ShouldSerialize("policy"))
                if ((instance.Policies == null || instance.Policies.Count == 0))
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("policy", instance.Key.Value))
                    {
                        var val = instance.LoadCollection<Core.Model.Security.SecurityPolicyInstance>("Policies").ToList();
                        if (val.Count > 0)
                        {
                            instance.Policies = val;
                            context.JsonContext.WritePropertyUtil(w, "policy", instance.Policies, context, false);
                        }
                        else
                            context.RegisterMissTarget("policy", instance.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "policy", instance.Policies, context, false);

            // GeoTag has no key and no loader here. It is written only when already present, and
            // is never fetched or reported as a miss.
            if (context.ShouldSerialize("geo"))
                if (instance.GeoTag != null)
                    context.JsonContext.WritePropertyUtil(w, "geo", instance.GeoTag, context, false);

            // Material properties on instance
            if (context.ShouldSerialize("previousVersion"))
                if (instance.PreviousVersionKey.HasValue)
                context.JsonContext.WritePropertyUtil(w, "previousVersion", instance.PreviousVersionKey, context, false);
            // Version fields are plain values with no Model form. Each is copied only when it has
            // a value, and previousVersion above follows the same rule.
            if (context.ShouldSerialize("version"))
                if (instance.VersionKey.HasValue)
                context.JsonContext.WritePropertyUtil(w, "version", instance.VersionKey, context, false);
            // VersionSequence is nullable, so an unset sequence is omitted rather than written as
            // null.
            if (context.ShouldSerialize("sequence"))
                if (instance.VersionSequence.HasValue)
                context.JsonContext.WritePropertyUtil(w, "sequence", instance.VersionSequence, context, false);
            // creationTimeModel has no presence check, so it is written whenever requested.
            // obsoletionTimeModel, by contrast, is skipped while ObsoletionTime has no value.
            if (context.ShouldSerialize("creationTimeModel"))
                context.JsonContext.WritePropertyUtil(w, "creationTimeModel", instance.CreationTime, context, false);
            // The Xml time forms are strings and are written only when not null. The typed time
            // and its string form may both appear in the output.
            if (context.ShouldSerialize("creationTime"))
                if (instance.CreationTimeXml != null)
                context.JsonContext.WritePropertyUtil(w, "creationTime", instance.CreationTimeXml, context, false);
            // Obsoletion time is optional, and only a set value is written.
            if (context.ShouldSerialize("obsoletionTimeModel"))
                if (instance.ObsoletionTime.HasValue)
                context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", instance.ObsoletionTime, context, false);
            // String form of the obsoletion time, written only when not null.
            if (context.ShouldSerialize("obsoletionTime"))
                if (instance.ObsoletionTimeXml != null)
                context.JsonContext.WritePropertyUtil(w, "obsoletionTime", instance.ObsoletionTimeXml, context, false);

            // Creator provenance follows the single-object pattern, loaded as SecurityProvenance
            // when CreatedByKey is set.
            if (context.ShouldSerialize("createdByModel"))
                if (instance.CreatedBy == null)
                {
                    if (instance.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", instance.Key))
                    {
                        var val = instance.LoadProperty<Core.Model.Security.SecurityProvenance>("CreatedBy");
                        if (val != null)
                        {
                            instance.CreatedBy = val;
                            context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false);
                        }
                        else
                            context.RegisterMissTarget("createdByModel", instance.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false);

            // Obsoleting provenance follows the same pattern, gated by ObsoletedByKey, and a null
            // load registers "obsoletedByModel" as a miss.
            if (context.ShouldSerialize("obsoletedByModel"))
                if (instance.ObsoletedBy == null)
                {
                    if (instance.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", instance.Key))
                    {
                        var val = instance.LoadProperty<Core.Model.Security.SecurityProvenance>("ObsoletedBy");
                        if (val != null)
                        {
                            instance.ObsoletedBy = val;
                            context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false);
                        }
                        else
                            context.RegisterMissTarget("obsoletedByModel", instance.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false);

            // The provenance keys are written after both provenance objects rather than next to
            // them, and each only when set.
            if (context.ShouldSerialize("createdBy"))
                if (instance.CreatedByKey.HasValue)
                context.JsonContext.WritePropertyUtil(w, "createdBy", instance.CreatedByKey, context, false);
            if (context.ShouldSerialize("obsoletedBy"))
                if (instance.ObsoletedByKey.HasValue)
                context.JsonContext.WritePropertyUtil(w, "obsoletedBy", instance.ObsoletedByKey, context, false);

            // Material properties on instance
            if (context.ShouldSerialize("id"))
                if (instance.Key.HasValue)
                context.JsonContext.WritePropertyUtil(w, "id", instance.Key, context, false);
            // BatchOperation is written whenever requested, with no presence check, so its default
            // value is emitted too.
            if (context.ShouldSerialize("operation"))
                context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation, context, false);

        }

        /// <summary>
        /// Deserialize the reader using the JSON serializer
        /// </summary>
        public Object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // Properties are set on this fresh instance as they are read. Any property absent from
            // the JSON keeps whatever the Organization constructor gives it.
            Organization retVal = new Organization();
            // ancestorDepth is the depth that this object's closing EndObject will have. Called on
            // a StartObject at depth 0, it stays 0. Called after a handoff, where the reader sits
            // on the "$type" value inside the object at depth 1, it is lowered to 0, so the same
            // closing brace is matched either way.
            int ancestorDepth = r.Depth;
            if (r.TokenType != JsonToken.StartObject)
                ancestorDepth--;
            // Holds each value as it is read. A null result leaves the target property untouched,
            // so a JSON null never clears a value set by the constructor or earlier in the stream.
            Object tValue = null;
            // Each pass expects the reader on either a property name of this object or its closing
            // brace. The loop relies on Skip and the value reads leaving the reader on the last
            // token of each value. Any other token at this level raises
            // JsonSerializationException.
            while (r.Read())
            {
                if(r.TokenType == JsonToken.PropertyName)
                    switch(r.Value as string) {
                        case "$type":
                            // The binder is called with a fixed assembly name and the string value
                            // of "$type".
                            var subType = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            // If the bound type is not exactly Organization, the rest of the
                            // object goes to that type's formatter, and its result is cast to
                            // Organization, so the bound type must derive from it. Properties
                            // already read into retVal before "$type" are dropped in that handoff.
                            if (subType != typeof(Organization))
                                return (Organization)context.JsonContext.GetFormatter(subType).Deserialize(r, subType, context);
                            // When "$type" names Organization itself, reading simply continues
                            // into retVal.
                            break;
                        case "industryConceptModel":
                            // Each case first advances from the property name to its value token
                            // before handing that token to ReadElementUtil.
                            r.Read();
                            // The child context carries the JSON property name, the object being
                            // built as parent, and the outer context.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.DataTypes.Concept), new JsonSerializationContext("industryConceptModel", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.IndustryConcept = (Core.Model.DataTypes.Concept)tValue;
                            break;
                        case "industryConcept":
                            r.Read();
                            // Keys are read as Guid?, which matches the nullable key properties
                            // they are cast back to.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("industryConcept", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.IndustryConceptKey = (Guid?)tValue;
                            break;
                        case "address":
                            r.Read();
                            // Collection values are read as a List of the element type and replace
                            // the whole collection instead of adding to it.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<Core.Model.Entities.EntityAddress>), new JsonSerializationContext("address", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.Addresses = (System.Collections.Generic.List<Core.Model.Entities.EntityAddress>)tValue;
                            break;
                        case "classConceptModel":
                            r.Read();
                            // A class concept object sent in JSON is stored directly. Nothing ties
                            // it to classConcept, so the two may disagree.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.DataTypes.Concept), new JsonSerializationContext("classConceptModel", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.ClassConcept = (Core.Model.DataTypes.Concept)tValue;
                            break;
                        case "classConcept":
                            r.Read();
                            // The class key is read separately from classConceptModel; whichever
                            // of the two is read last leaves its own value.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("classConcept", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.ClassConceptKey = (Guid?)tValue;
                            break;
                        case "creationActModel":
                            r.Read();
                            // The creation act is assigned exactly as read, and no policy step is
                            // applied on this path.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.Acts.Act), new JsonSerializationContext("creationActModel", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.CreationAct = (Core.Model.Acts.Act)tValue;
                            break;
                        case "creationAct":
                            r.Read();
                            // The creation act key is stored as read, independent of any act
                            // object in the same JSON.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("creationAct", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.CreationActKey = (Guid?)tValue;
                            break;
                        case "determinerConceptModel":
                            r.Read();
                            // Determiner concept object, read as a Concept.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.DataTypes.Concept), new JsonSerializationContext("determinerConceptModel", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.DeterminerConcept = (Core.Model.DataTypes.Concept)tValue;
                            break;
                        case "determinerConcept":
                            r.Read();
                            // Determiner key, read as Guid?.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("determinerConcept", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.DeterminerConceptKey = (Guid?)tValue;
                            break;
                        case "extension":
                            r.Read();
                            // Extensions arrive as a list of EntityExtension and replace any
                            // existing list.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<Core.Model.DataTypes.EntityExtension>), new JsonSerializationContext("extension", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.Extensions = (System.Collections.Generic.List<Core.Model.DataTypes.EntityExtension>)tValue;
                            break;
                        case "identifier":
                            r.Read();
                            // Identifiers arrive as a list of EntityIdentifier.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<Core.Model.DataTypes.EntityIdentifier>), new JsonSerializationContext("identifier", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.Identifiers = (System.Collections.Generic.List<Core.Model.DataTypes.EntityIdentifier>)tValue;
                            break;
                        case "name":
                            r.Read();
                            // Names arrive as a list of EntityName.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<Core.Model.Entities.EntityName>), new JsonSerializationContext("name", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.Names = (System.Collections.Generic.List<Core.Model.Entities.EntityName>)tValue;
                            break;
                        case "note":
                            r.Read();
                            // Notes arrive as a list of EntityNote.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<Core.Model.DataTypes.EntityNote>), new JsonSerializationContext("note", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.Notes = (System.Collections.Generic.List<Core.Model.DataTypes.EntityNote>)tValue;
                            break;
                        case "participation":
                            r.Read();
                            // Participations arrive as a list of ActParticipation.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<Core.Model.Acts.ActParticipation>), new JsonSerializationContext("participation", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.Participations = (System.Collections.Generic.List<Core.Model.Acts.ActParticipation>)tValue;
                            break;
                        case "relationship":
                            r.Read();
                            // Relationships arrive as a list of EntityRelationship.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<Core.Model.Entities.EntityRelationship>), new JsonSerializationContext("relationship", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.Relationships = (System.Collections.Generic.List<Core.Model.Entities.EntityRelationship>)tValue;
                            break;
                        case "statusConceptModel":
                            r.Read();
                            // Status concept object, read as a Concept.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.DataTypes.Concept), new JsonSerializationContext("statusConceptModel", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.StatusConcept = (Core.Model.DataTypes.Concept)tValue;
                            break;
                        case "statusConcept":
                            r.Read();
                            // Status key, read as Guid?.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("statusConcept", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.StatusConceptKey = (Guid?)tValue;
                            break;
                        case "tag":
                            r.Read();
                            // Tags arrive as a list of EntityTag.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<Core.Model.DataTypes.EntityTag>), new JsonSerializationContext("tag", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.Tags = (System.Collections.Generic.List<Core.Model.DataTypes.EntityTag>)tValue;
                            break;
                        case "telecom":
                            r.Read();
                            // Telecom addresses arrive as a list of EntityTelecomAddress.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<Core.Model.Entities.EntityTelecomAddress>), new JsonSerializationContext("telecom", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.Telecoms = (System.Collections.Generic.List<Core.Model.Entities.EntityTelecomAddress>)tValue;
                            break;
                        case "template":
                            r.Read();
                            // The template key is read here whether or not templateModel appears
                            // before or after it.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("template", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.TemplateKey = (Guid?)tValue;
                            break;
                        case "templateModel":
                            r.Read();
                            // Template object, read as TemplateDefinition.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.DataTypes.TemplateDefinition), new JsonSerializationContext("templateModel", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.Template = (Core.Model.DataTypes.TemplateDefinition)tValue;
                            break;
                        case "typeConceptModel":
                            r.Read();
                            // Type concept object, read as a Concept.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.DataTypes.Concept), new JsonSerializationContext("typeConceptModel", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.TypeConcept = (Core.Model.DataTypes.Concept)tValue;
                            break;
                        case "typeConcept":
                            r.Read();
                            // Type key, read as Guid?.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("typeConcept", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.TypeConceptKey = (Guid?)tValue;
                            break;
                        case "policy":
                            r.Read();
                            // Policies arrive as a list of SecurityPolicyInstance.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<Core.Model.Security.SecurityPolicyInstance>), new JsonSerializationContext("policy", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.Policies = (System.Collections.Generic.List<Core.Model.Security.SecurityPolicyInstance>)tValue;
                            break;
                        case "geo":
                            r.Read();
                            // GeoTag is read as an object and stored only when non-null.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.DataTypes.GeoTag), new JsonSerializationContext("geo", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.GeoTag = (Core.Model.DataTypes.GeoTag)tValue;
                            break;
                        case "previousVersion":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("previousVersion", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.PreviousVersionKey = (Guid?)tValue;
                            break;
                        case "version":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("version", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.VersionKey = (Guid?)tValue;
                            break;
                        case "sequence":
                            r.Read();
                            // The sequence is read as long? and unboxed back to the nullable
                            // property.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(long?), new JsonSerializationContext("sequence", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.VersionSequence = (long?)tValue;
                            break;
                        case "creationTimeModel":
                            r.Read();
                            // DateTimeOffset is a value type, so this cast unboxes the returned
                            // object. A non-null result must therefore be a boxed DateTimeOffset.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.CreationTime = (DateTimeOffset)tValue;
                            break;
                        case "creationTime":
                            r.Read();
                            // String form of the creation time, stored as read.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.CreationTimeXml = (String)tValue;
                            break;
                        case "obsoletionTimeModel":
                            r.Read();
                            // Obsoletion time is read as DateTimeOffset?, so a missing value can
                            // stay unset.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.ObsoletionTime = (DateTimeOffset?)tValue;
                            break;
                        case "obsoletionTime":
                            r.Read();
                            // String form of the obsoletion time, stored as read.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.ObsoletionTimeXml = (String)tValue;
                            break;
                        case "createdByModel":
                            r.Read();
                            // Creator provenance object, read as SecurityProvenance.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.Security.SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.CreatedBy = (Core.Model.Security.SecurityProvenance)tValue;
                            break;
                        case "obsoletedByModel":
                            r.Read();
                            // Obsoleting provenance object, read as SecurityProvenance.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.Security.SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.ObsoletedBy = (Core.Model.Security.SecurityProvenance)tValue;
                            break;
                        case "createdBy":
                            r.Read();
                            // Creator key, read as Guid?.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.CreatedByKey = (Guid?)tValue;
                            break;
                        case "obsoletedBy":
                            r.Read();
                            // Obsoleting key, read as Guid?.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.ObsoletedByKey = (Guid?)tValue;
                            break;
                        case "id":
                            r.Read();
                            // The JSON "id" fills the entity's Key, the same value Serialize
                            // writes under "id".
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.Key = (Guid?)tValue;
                            break;
                        case "operation":
                            r.Read();
                            // BatchOperationType is unboxed from the returned object, so a
                            // non-null result must be of that exact enum type.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.DataTypes.BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.BatchOperation = (Core.Model.DataTypes.BatchOperationType)tValue;
                            break;
                        default:
                            // Unknown property names are skipped together with their whole value,
                            // nested objects and arrays included, so extra fields do not stop the
                            // read.
                            r.Skip();
                            break;
                    }
                else if (r.TokenType == JsonToken.EndObject && r.Depth == ancestorDepth)
                    return retVal;
                else
                    throw new JsonSerializationException("JSON in invalid state");
            }
            // Reached only if the reader runs out of tokens before this object's EndObject. The
            // partly filled instance is then returned without error.
            return retVal;
        }

        /// <summary>
        /// Convert the object to a simple value
        /// </summary>
        public Object FromSimpleValue(Object o)
        {
            // No simple-value form exists for Organization here, and null is returned for any
            // input.
            return null;
        }

        /// <summary>
        /// Converts the object to a simple value
        /// </summary>
        public Object GetSimpleValue(Object o)
        {
            // Like FromSimpleValue, this returns null whatever object is passed.
            return null;
        }

    }
}
