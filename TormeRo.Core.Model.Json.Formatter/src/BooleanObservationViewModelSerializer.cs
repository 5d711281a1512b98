/*
 * Converts BooleanObservation objects to and from JSON one property at a time, as the formatter a
 * shared JSON context uses for that type. Serialize goes through a fixed list of JSON names and
 * asks the serialization context about each one. It leaves out most scalar values when they are
 * null. For related objects or collections that are not in memory, it may load them through the
 * instance and write them, or record a miss on the context when nothing comes back. Deserialize
 * reads property names until the closing brace of the object it started in, hands each value to
 * the context's ReadElementUtil with the expected .NET type, and assigns non-null results. A $type
 * naming another type passes the rest of the object to that type's formatter, and the two
 * simple-value methods return null.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.Acts;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Security;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel.Json;
using TormeRo.Core.ViewModel;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// Instance serializer for the type BooleanObservation
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class BooleanObservationViewModelSerializer : IJsonViewModelTypeFormatter
    {
        /// <summary>
        /// Binder
        /// </summary>
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary>
        /// Gets the type that this is responsible for serialization
        /// </summary>
        public Type HandlesType => typeof(BooleanObservation);
        /// <summary>
        /// Serialize the specified object on the writer
        /// </summary>
        public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
        {
            // A null reference would pass the cast below, because casting null to a reference type
            // succeeds, so without this check the first property access would fail with a
            // NullReferenceException instead of this argument error.
            if (o == null) throw new ArgumentNullException(nameof(o));

            BooleanObservation instance = null;
            try
            {
                // Casting an object of the wrong type throws InvalidCastException; the catch turns
                // it into an ArgumentException that names both the supplied and the expected type
                // and keeps the cast failure as its inner exception. Subclasses of
                // BooleanObservation pass the cast.
                instance = (BooleanObservation)o;
            }
            catch (Exception e)
            {
                throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(BooleanObservation)}", e);
            }

            // Every block in this method is gated by ShouldSerialize with its JSON name, so the
            // context decides which names may appear at all. Properties are written in the order
            // of these blocks, and the gate is checked before any default or null test.
            if (context.ShouldSerialize("valueType"))
            {
                // Comparing with default(String) is a null check, so only a null ValueType is left
                // out. The property is then missing from the output entirely rather than written
                // as a JSON null.
                if (instance.ValueType == default(String))
                {
                    // Skip;
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "valueType", instance.ValueType, context, false);
                }
            }
            if (context.ShouldSerialize("value"))
            {
                // default(Boolean?) is null, so this skips only an unset value. Value = false
                // differs from null and still produces a "value" property, while Value = null
                // produces none.
                if (instance.Value == default(Boolean?))
                {
                    // Skip;
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "value", instance.Value, context, false);
                }
            }
            if (context.ShouldSerialize("interpretationConcept"))
            {
                // Foreign keys are nullable Guids written under the plain JSON name. A null
                // InterpretationConceptKey leaves out "interpretationConcept" here, and the model
                // block below will not try to load the concept either, because it requires this
                // key to have a value.
                if (instance.InterpretationConceptKey == default(Guid?))
                {
                    // Skip;
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "interpretationConcept", instance.InterpretationConceptKey, context, false);
                }
            }
            if (context.ShouldSerialize("interpretationConceptModel"))
            {
                // Model blocks write the related object itself rather than its key. An object
                // already on the instance is written as it is. Otherwise it is fetched only when a
                // load is allowed, and in every other case nothing is written under this name.
                if (instance.InterpretationConcept == null)
                {
                    // Both conditions must hold. With no InterpretationConceptKey there is nothing
                    // to look up, and when ShouldForceLoad refuses for this name and instance Key,
                    // the property is silently left out and no miss is registered.
                    if (instance.InterpretationConceptKey.HasValue && context.ShouldForceLoad("interpretationConceptModel", instance.Key))
                    {
                        Concept result = null;
                        // The string passed to LoadProperty is the CLR property name
                        // InterpretationConcept, not the JSON name interpretationConceptModel. The
                        // two names are kept separately in this block.
                        result = instance.LoadProperty<Concept>("InterpretationConcept", false);

                        if (result != null)
                        {
                            // The loaded concept is stored back on the object being serialized, so
                            // serializing changes it. A second serialization of the same instance
                            // finds InterpretationConcept set and takes the direct-write branch
                            // without loading again.
                            instance.InterpretationConcept = result;
                            context.JsonContext.WritePropertyUtil(w, "interpretationConceptModel", instance.InterpretationConcept, context, false);
                        }
                        else
                        {
                            // When the load yields nothing, the context is told of a miss under
                            // the JSON name and the instance key, and no property is written.
                            // GetValueOrDefault keeps this call from throwing when the instance
                            // itself has no Key.
                            context.RegisterMissTarget("interpretationConceptModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    // A concept already in memory is written whether or not ShouldForceLoad would
                    // allow a load. Forced loading only matters for related objects that are still
                    // missing.
                    context.JsonContext.WritePropertyUtil(w, "interpretationConceptModel", instance.InterpretationConcept, context, false);
                }
            }
            if (context.ShouldSerialize("isNegated"))
            {
                // IsNegated is written without any default test, so whenever the context allows it
                // "isNegated" appears, false included.
                context.JsonContext.WritePropertyUtil(w, "isNegated", instance.IsNegated, context, false);
            }
            if (context.ShouldSerialize("template"))
            {
                // TemplateKey follows the same rule as the concept keys: a null key omits
                // "template" and also stops the templateModel block below from loading anything.
                if (instance.TemplateKey == default(Guid?))
                {
                    // Skip;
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
                    if (instance.TemplateKey.HasValue && context.ShouldForceLoad("templateModel", instance.Key))
                    {
                        TemplateDefinition result = null;
                        // The template is loaded as a TemplateDefinition through the property name
                        // Template. Apart from that type it uses the same load, store back and
                        // miss steps as the concept models.
                        result = instance.LoadProperty<TemplateDefinition>("Template", false);

                        if (result != null)
                        {
                            instance.Template = result;
                            context.JsonContext.WritePropertyUtil(w, "templateModel", instance.Template, context, false);
                        }
                        else
                        {
                            // A failed template load is recorded under templateModel, the JSON
                            // name, so misses are keyed by the names the context gates on, not by
                            // CLR names.
                            context.RegisterMissTarget("templateModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "templateModel", instance.Template, context, false);
                }
            }
            if (context.ShouldSerialize("actTime"))
            {
                // The act times are written from their ...Xml string forms, not from date values.
                // A null string leaves the property out.
                if (instance.ActTimeXml == default(String))
                {
                    // Skip;
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "actTime", instance.ActTimeXml, context, false);
                }
            }
            if (context.ShouldSerialize("startTime"))
            {
                if (instance.StartTimeXml == default(String))
                {
                    // Skip;
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "startTime", instance.StartTimeXml, context, false);
                }
            }
            if (context.ShouldSerialize("stopTime"))
            {
                // actTime, startTime and stopTime are tested separately, so any subset of the
                // three may appear. For example, only a start time gives a "startTime" property
                // and neither of the others.
                if (instance.StopTimeXml == default(String))
                {
                    // Skip;
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "stopTime", instance.StopTimeXml, context, false);
                }
            }
            // The six concept keys that follow are each written only when non-null. Their six
            // Model counterparts come afterwards as one group, so for these concepts every key in
            // the output comes before every model.
            if (context.ShouldSerialize("classConcept"))
            {
                if (instance.ClassConceptKey == default(Guid?))
                {
                    // Skip;
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "classConcept", instance.ClassConceptKey, context, false);
                }
            }
            if (context.ShouldSerialize("moodConcept"))
            {
                if (instance.MoodConceptKey == default(Guid?))
                {
                    // Skip;
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "moodConcept", instance.MoodConceptKey, context, false);
                }
            }
            if (context.ShouldSerialize("reasonConcept"))
            {
                if (instance.ReasonConceptKey == default(Guid?))
                {
                    // Skip;
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "reasonConcept", instance.ReasonConceptKey, context, false);
                }
            }
            if (context.ShouldSerialize("obsoletionReason"))
            {
                // The JSON name obsoletionReason maps to ObsoletionReasonKey. Names here are not
                // formed mechanically from the CLR properties, so each one must match the case
                // with the same string in Deserialize.
                if (instance.ObsoletionReasonKey == default(Guid?))
                {
                    // Skip;
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletionReason", instance.ObsoletionReasonKey, context, false);
                }
            }
            if (context.ShouldSerialize("statusConcept"))
            {
                if (instance.StatusConceptKey == default(Guid?))
                {
                    // Skip;
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "statusConcept", instance.StatusConceptKey, context, false);
                }
            }
            if (context.ShouldSerialize("typeConcept"))
            {
                if (instance.TypeConceptKey == default(Guid?))
                {
                    // Skip;
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "typeConcept", instance.TypeConceptKey, context, false);
                }
            }
            if (context.ShouldSerialize("classConceptModel"))
            {
                if (instance.ClassConcept == null)
                {
                    // For single related objects, ShouldForceLoad receives the nullable instance
                    // Key as it is, and only the related key is required to have a value. The
                    // collection blocks further down instead require the instance Key itself.
                    if (instance.ClassConceptKey.HasValue && context.ShouldForceLoad("classConceptModel", instance.Key))
                    {
                        Concept result = null;
                        result = instance.LoadProperty<Concept>("ClassConcept", false);

                        if (result != null)
                        {
                            // The class concept is assigned to the instance before the write, so
                            // the property written and the property left on the object are the
                            // same Concept.
                            instance.ClassConcept = result;
                            context.JsonContext.WritePropertyUtil(w, "classConceptModel", instance.ClassConcept, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("classConceptModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "classConceptModel", instance.ClassConcept, context, false);
                }
            }
            if (context.ShouldSerialize("moodConceptModel"))
            {
                if (instance.MoodConcept == null)
                {
                    if (instance.MoodConceptKey.HasValue && context.ShouldForceLoad("moodConceptModel", instance.Key))
                    {
                        Concept result = null;
                        // The mood concept is loaded by the CLR name MoodConcept and, if found,
                        // kept on the instance just as the class concept is.
                        result = instance.LoadProperty<Concept>("MoodConcept", false);

                        if (result != null)
                        {
                            instance.MoodConcept = result;
                            context.JsonContext.WritePropertyUtil(w, "moodConceptModel", instance.MoodConcept, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("moodConceptModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "moodConceptModel", instance.MoodConcept, context, false);
                }
            }
            if (context.ShouldSerialize("reasonConceptModel"))
            {
                if (instance.ReasonConcept == null)
                {
                    if (instance.ReasonConceptKey.HasValue && context.ShouldForceLoad("reasonConceptModel", instance.Key))
                    {
                        Concept result = null;
                        // ReasonConcept is loaded only when ReasonConceptKey has a value. A null
                        // reason key means neither "reasonConcept" nor "reasonConceptModel" is
                        // written unless the concept object was already set.
                        result = instance.LoadProperty<Concept>("ReasonConcept", false);

                        if (result != null)
                        {
                            instance.ReasonConcept = result;
                            context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", instance.ReasonConcept, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("reasonConceptModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", instance.ReasonConcept, context, false);
                }
            }
            if (context.ShouldSerialize("obsoletionReasonModel"))
            {
                if (instance.ObsoletionReasonConcept == null)
                {
                    if (instance.ObsoletionReasonKey.HasValue && context.ShouldForceLoad("obsoletionReasonModel", instance.Key))
                    {
                        Concept result = null;
                        // The obsoletion reason is loaded through the property named
                        // ObsoletionReasonConcept, while its JSON name is obsoletionReasonModel
                        // and its key is ObsoletionReasonKey, so three different names belong to
                        // this one relation.
                        result = instance.LoadProperty<Concept>("ObsoletionReasonConcept", false);

                        if (result != null)
                        {
                            instance.ObsoletionReasonConcept = result;
                            context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", instance.ObsoletionReasonConcept, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("obsoletionReasonModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", instance.ObsoletionReasonConcept, context, false);
                }
            }
            if (context.ShouldSerialize("statusConceptModel"))
            {
                if (instance.StatusConcept == null)
                {
                    if (instance.StatusConceptKey.HasValue && context.ShouldForceLoad("statusConceptModel", instance.Key))
                    {
                        Concept result = null;
                        // The status concept uses the same load-or-miss steps; a miss here is
                        // registered under statusConceptModel.
                        result = instance.LoadProperty<Concept>("StatusConcept", false);

                        if (result != null)
                        {
                            instance.StatusConcept = result;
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
            if (context.ShouldSerialize("typeConceptModel"))
            {
                if (instance.TypeConcept == null)
                {
                    if (instance.TypeConceptKey.HasValue && context.ShouldForceLoad("typeConceptModel", instance.Key))
                    {
                        Concept result = null;
                        result = instance.LoadProperty<Concept>("TypeConcept", false);

                        if (result != null)
                        {
                            instance.TypeConcept = result;
                            context.JsonContext.WritePropertyUtil(w, "typeConceptModel", instance.TypeConcept, context, false);
                        }
                        else
                        {
                            // typeConceptModel is the last of the single concept models; after it,
                            // the code handles collections and tests the instance's own Key
                            // instead of a foreign key.
                            context.RegisterMissTarget("typeConceptModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "typeConceptModel", instance.TypeConcept, context, false);
                }
            }
            if (context.ShouldSerialize("identifier"))
            {
                // Collections treat null and empty alike. An empty list in memory is never written
                // as an empty JSON array: it is either replaced by a non-empty loaded list or left
                // out.
                if (instance.Identifiers == null || instance.Identifiers.Count == 0)
                {
                    // Here the instance's own Key must have a value, since the collection is found
                    // by its owner rather than by a foreign key. ShouldForceLoad receives
                    // Key.Value, which the HasValue test makes safe to read.
                    if (instance.Key.HasValue && context.ShouldForceLoad("identifier", instance.Key.Value))
                    {
                        List<ActIdentifier> result = null;
                        // ToList materializes the loaded sequence so that its Count can be tested
                        // and the same list assigned and written. LoadCollection is given the CLR
                        // property name Identifiers.
                        result = instance.LoadCollection<ActIdentifier>("Identifiers").ToList();

                        // Traced case: Identifiers empty, Key set, and the forced load returns
                        // zero items. Count is 0, no "identifier" property appears and a miss is
                        // registered. With two loaded items, both are stored on the instance and
                        // written.
                        if (result.Count > 0)
                        {
                            instance.Identifiers = result;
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
            if (context.ShouldSerialize("relationship"))
            {
                if (instance.Relationships == null || instance.Relationships.Count == 0)
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("relationship", instance.Key.Value))
                    {
                        List<ActRelationship> result = null;
                        // Relationships are loaded the same way and, when any exist, replace the
                        // empty Relationships value on the instance before being written.
                        result = instance.LoadCollection<ActRelationship>("Relationships").ToList();

                        if (result.Count > 0)
                        {
                            instance.Relationships = result;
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
            if (context.ShouldSerialize("policy"))
            {
                if (instance.Policies == null || instance.Policies.Count == 0)
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("policy", instance.Key.Value))
                    {
                        List<SecurityPolicyInstance> result = null;
                        // Security policy instances follow the same rule. A policy list already
                        // holding items is written directly and never reloaded.
                        result = instance.LoadCollection<SecurityPolicyInstance>("Policies").ToList();

                        if (result.Count > 0)
                        {
                            instance.Policies = result;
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
            if (context.ShouldSerialize("extension"))
            {
                if (instance.Extensions == null || instance.Extensions.Count == 0)
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("extension", instance.Key.Value))
                    {
                        List<ActExtension> result = null;
                        // Extensions are loaded only for a keyed instance. An instance with no Key
                        // and no extensions simply has no "extension" property and no miss is
                        // recorded.
                        result = instance.LoadCollection<ActExtension>("Extensions").ToList();

                        if (result.Count > 0)
                        {
                            instance.Extensions = result;
                            context.JsonContext.WritePropertyUtil(w, "extension", instance.Extensions, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("extension", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "extension", instance.Extensions, context, false);
                }
            }
            if (context.ShouldSerialize("note"))
            {
                if (instance.Notes == null || instance.Notes.Count == 0)
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("note", instance.Key.Value))
                    {
                        List<ActNote> result = null;
                        // Notes use the CLR name Notes for loading and the JSON name note for
                        // output and misses.
                        result = instance.LoadCollection<ActNote>("Notes").ToList();

                        if (result.Count > 0)
                        {
                            instance.Notes = result;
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
            if (context.ShouldSerialize("tag"))
            {
                if (instance.Tags == null || instance.Tags.Count == 0)
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("tag", instance.Key.Value))
                    {
                        List<ActTag> result = null;
                        // Tags follow the same load, store and write steps; an empty result
                        // registers a miss under tag.
                        result = instance.LoadCollection<ActTag>("Tags").ToList();

                        if (result.Count > 0)
                        {
                            instance.Tags = result;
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
            if (context.ShouldSerialize("protocol"))
            {
                if (instance.Protocols == null || instance.Protocols.Count == 0)
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("protocol", instance.Key.Value))
                    {
                        List<ActProtocol> result = null;
                        // Protocols loaded here are kept on the instance, so after Serialize
                        // returns the object holds the same list that was written.
                        result = instance.LoadCollection<ActProtocol>("Protocols").ToList();

                        if (result.Count > 0)
                        {
                            instance.Protocols = result;
                            context.JsonContext.WritePropertyUtil(w, "protocol", instance.Protocols, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("protocol", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "protocol", instance.Protocols, context, false);
                }
            }
            if (context.ShouldSerialize("participation"))
            {
                if (instance.Participations == null || instance.Participations.Count == 0)
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("participation", instance.Key.Value))
                    {
                        List<ActParticipation> result = null;
                        // participation is the last collection. After it come the geo tag and then
                        // the version and audit fields.
                        result = instance.LoadCollection<ActParticipation>("Participations").ToList();

                        if (result.Count > 0)
                        {
                            instance.Participations = result;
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
            if (context.ShouldSerialize("geo"))
            {
                // GeoTag is left out when it equals default(GeoTag); otherwise the whole tag
                // object is passed to WritePropertyUtil.
                if (instance.GeoTag == default(GeoTag))
                {
                    // Skip;
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "geo", instance.GeoTag, context, false);
                }
            }
            if (context.ShouldSerialize("previousVersion"))
            {
                // PreviousVersionKey and VersionKey are written as plain Guids under
                // previousVersion and version, each only when non-null.
                if (instance.PreviousVersionKey == default(Guid?))
                {
                    // Skip;
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "previousVersion", instance.PreviousVersionKey, context, false);
                }
            }
            if (context.ShouldSerialize("version"))
            {
                if (instance.VersionKey == default(Guid?))
                {
                    // Skip;
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "version", instance.VersionKey, context, false);
                }
            }
            if (context.ShouldSerialize("sequence"))
            {
                // VersionSequence is a nullable Int64, so only an unset sequence is omitted. A
                // sequence of 0 is not null and is written.
                if (instance.VersionSequence == default(Int64?))
                {
                    // Skip;
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "sequence", instance.VersionSequence, context, false);
                }
            }
            if (context.ShouldSerialize("creationTimeModel"))
            {
                // CreationTime has no default test, so "creationTimeModel" is written whenever the
                // context allows it, even for an unset time. Deserialize reads it back as a
                // non-nullable DateTimeOffset.
                context.JsonContext.WritePropertyUtil(w, "creationTimeModel", instance.CreationTime, context, false);
            }
            if (context.ShouldSerialize("creationTime"))
            {
                // creationTime carries the string from CreationTimeXml, so the value above and
                // this string form can both appear in one object.
                if (instance.CreationTimeXml == default(String))
                {
                    // Skip;
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "creationTime", instance.CreationTimeXml, context, false);
                }
            }
            if (context.ShouldSerialize("obsoletionTimeModel"))
            {
                // Unlike CreationTime, ObsoletionTime is nullable and omitted when null, and
                // Deserialize reads it back as DateTimeOffset?.
                if (instance.ObsoletionTime == default(DateTimeOffset?))
                {
                    // Skip;
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", instance.ObsoletionTime, context, false);
                }
            }
            if (context.ShouldSerialize("obsoletionTime"))
            {
                if (instance.ObsoletionTimeXml == default(String))
                {
                    // Skip;
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTime", instance.ObsoletionTimeXml, context, false);
                }
            }
            // The provenance models come before their keys createdBy and obsoletedBy, the reverse
            // of the key-then-model order used for concepts. Deserialize accepts properties in any
            // order.
            if (context.ShouldSerialize("createdByModel"))
            {
                if (instance.CreatedBy == null)
                {
                    if (instance.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", instance.Key))
                    {
                        SecurityProvenance result = null;
                        // CreatedBy is loaded as a SecurityProvenance through the property name
                        // CreatedBy, and only when CreatedByKey has a value.
                        result = instance.LoadProperty<SecurityProvenance>("CreatedBy", false);

                        if (result != null)
                        {
                            instance.CreatedBy = result;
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
                    if (instance.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", instance.Key))
                    {
                        SecurityProvenance result = null;
                        // ObsoletedBy is loaded only when ObsoletedByKey is set, so an instance
                        // that was never obsoleted writes neither the model nor the key.
                        result = instance.LoadProperty<SecurityProvenance>("ObsoletedBy", false);

                        if (result != null)
                        {
                            instance.ObsoletedBy = result;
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
                // The creator key is written separately from the model above. A populated
                // CreatedBy with a null CreatedByKey writes createdByModel but no createdBy.
                if (instance.CreatedByKey == default(Guid?))
                {
                    // Skip;
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "createdBy", instance.CreatedByKey, context, false);
                }
            }
            if (context.ShouldSerialize("obsoletedBy"))
            {
                if (instance.ObsoletedByKey == default(Guid?))
                {
                    // Skip;
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletedBy", instance.ObsoletedByKey, context, false);
                }
            }
            if (context.ShouldSerialize("id"))
            {
                // The instance's own Key goes out as "id" near the end. A null Key omits it, and
                // in that case none of the collection blocks above could have loaded anything.
                if (instance.Key == default(Guid?))
                {
                    // Skip;
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "id", instance.Key, context, false);
                }
            }
            if (context.ShouldSerialize("operation"))
            {
                // BatchOperation is written without a default test, so "operation" appears
                // whenever allowed, whatever its value.
                context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation, context, false);
            }
            // Only properties are written here. The method never calls WriteStartObject or
            // WriteEndObject, so opening and closing the JSON object is left to whatever calls
            // Serialize.
            return;
        }

        /// <summary>
        /// Deserialize object
        /// </summary>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // Values are collected into a new BooleanObservation. Properties absent from the JSON
            // keep whatever the constructor gives them.
            var retVal = new BooleanObservation();



            // Iterate
            int rootDepth = r.TokenType == JsonToken.StartObject ? r.Depth : r.Depth - 1;



            // tValue is shared by all cases and overwritten by each read, so a value from one
            // property never carries over to the next.
            Object tValue = null;

            // rootDepth, computed above, is the depth of this object's own StartObject. When
            // called on the StartObject token it is that token's depth. When called one token
            // inside, such as on a value at depth 1 of an object opened at depth 0, it is 1 - 1 =
            // 0. The loop ends only on the EndObject at that depth.
            while (r.Read())
            {
                // Each pass must begin on a property name or the root's closing brace; any other
                // token falls to the throw below. Each case therefore has to leave the reader on
                // the last token of its value.
                if (r.TokenType == JsonToken.PropertyName)
                {
                    // The string switch matches names exactly and with case, so "Value" or "ID"
                    // would fall to the default branch and be skipped.
                    switch (r.Value as String)
                    {
                        case "$type":
                            // ReadAsString moves the reader onto the value of $type, and m_binder
                            // resolves that name against the fixed model assembly name given here.
                            var type = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            if (type != typeof(BooleanObservation))
                            {
                                // When $type names another type, that type's formatter reads the
                                // rest of this object and its result replaces retVal. Anything
                                // already read into retVal is discarded. The reader sits on the
                                // type value, one level inside the object, so a delegate computing
                                // Depth - 1 finds this same object. The cast succeeds only for
                                // BooleanObservation or a subtype.
                                return (BooleanObservation)context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
                            }
                            // When $type names BooleanObservation itself, parsing simply goes on
                            // here; the next Read moves past the type value to the following
                            // property name.
                            break;
                        case "valueType":
                            // Each value case first calls Read to land on the value. It then asks
                            // ReadElementUtil for the listed type, passing a child
                            // JsonSerializationContext named after the property with retVal as the
                            // owner and the current context as parent.
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("valueType", context.JsonContext, retVal, context));



                            // A null result leaves the property untouched instead of assigning
                            // null, so a JSON null and a missing property have the same effect on
                            // retVal.
                            if (tValue != null) {
                                retVal.ValueType = (String)tValue;
                            }

                            break;
                        case "value":
                            // The value is requested as Boolean? and cast back with that same
                            // type, so a JSON true or false sets Value and a null leaves it unset.
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(Boolean?), new JsonSerializationContext("value", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.Value = (Boolean?)tValue;
                            }

                            break;
                        case "interpretationConcept":
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("interpretationConcept", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.InterpretationConceptKey = (Guid?)tValue;
                            }

                            break;
                        case "interpretationConceptModel":
                            // Key and model are assigned independently. The JSON may carry both,
                            // either or neither, and nothing here checks that a Concept's identity
                            // matches InterpretationConceptKey.
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("interpretationConceptModel", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.InterpretationConcept = (Concept)tValue;
                            }

                            break;
                        case "isNegated":
                            // isNegated is requested as a non-nullable Boolean. The null test
                            // still applies because ReadElementUtil returns object, and a null
                            // result keeps the constructor's value.
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(Boolean), new JsonSerializationContext("isNegated", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.IsNegated = (Boolean)tValue;
                            }

                            break;
                        case "template":
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("template", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.TemplateKey = (Guid?)tValue;
                            }

                            break;
                        case "templateModel":
                            // The template model is read as a TemplateDefinition and stored in
                            // Template, independently of any "template" key read earlier or later.
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(TemplateDefinition), new JsonSerializationContext("templateModel", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.Template = (TemplateDefinition)tValue;
                            }

                            break;
                        case "actTime":
                            // The time properties are read as strings into the ...Xml properties,
                            // matching how Serialize writes them.
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("actTime", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.ActTimeXml = (String)tValue;
                            }

                            break;
                        case "startTime":
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("startTime", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.StartTimeXml = (String)tValue;
                            }

                            break;
                        case "stopTime":
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("stopTime", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.StopTimeXml = (String)tValue;
                            }

                            break;
                        case "classConcept":
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("classConcept", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.ClassConceptKey = (Guid?)tValue;
                            }

                            break;
                        case "moodConcept":
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("moodConcept", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.MoodConceptKey = (Guid?)tValue;
                            }

                            break;
                        case "reasonConcept":
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("reasonConcept", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.ReasonConceptKey = (Guid?)tValue;
                            }

                            break;
                        case "obsoletionReason":
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletionReason", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.ObsoletionReasonKey = (Guid?)tValue;
                            }

                            break;
                        case "statusConcept":
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("statusConcept", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.StatusConceptKey = (Guid?)tValue;
                            }

                            break;
                        case "typeConcept":
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("typeConcept", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.TypeConceptKey = (Guid?)tValue;
                            }

                            break;
                        case "classConceptModel":
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("classConceptModel", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.ClassConcept = (Concept)tValue;
                            }

                            break;
                        case "moodConceptModel":
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("moodConceptModel", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.MoodConcept = (Concept)tValue;
                            }

                            break;
                        case "reasonConceptModel":
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("reasonConceptModel", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.ReasonConcept = (Concept)tValue;
                            }

                            break;
                        case "obsoletionReasonModel":
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("obsoletionReasonModel", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.ObsoletionReasonConcept = (Concept)tValue;
                            }

                            break;
                        case "statusConceptModel":
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("statusConceptModel", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.StatusConcept = (Concept)tValue;
                            }

                            break;
                        case "typeConceptModel":
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("typeConceptModel", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.TypeConcept = (Concept)tValue;
                            }

                            break;
                        case "identifier":
                            // Collections are requested as List<T> of the element type and
                            // assigned as a whole list, so the last occurrence of a repeated name
                            // is the one kept.
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActIdentifier>), new JsonSerializationContext("identifier", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.Identifiers = (List<ActIdentifier>)tValue;
                            }

                            break;
                        case "relationship":
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActRelationship>), new JsonSerializationContext("relationship", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.Relationships = (List<ActRelationship>)tValue;
                            }

                            break;
                        case "policy":
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(List<SecurityPolicyInstance>), new JsonSerializationContext("policy", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.Policies = (List<SecurityPolicyInstance>)tValue;
                            }

                            break;
                        case "extension":
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActExtension>), new JsonSerializationContext("extension", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.Extensions = (List<ActExtension>)tValue;
                            }

                            break;
                        case "note":
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActNote>), new JsonSerializationContext("note", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.Notes = (List<ActNote>)tValue;
                            }

                            break;
                        case "tag":
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActTag>), new JsonSerializationContext("tag", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.Tags = (List<ActTag>)tValue;
                            }

                            break;
                        case "protocol":
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActProtocol>), new JsonSerializationContext("protocol", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.Protocols = (List<ActProtocol>)tValue;
                            }

                            break;
                        case "participation":
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActParticipation>), new JsonSerializationContext("participation", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.Participations = (List<ActParticipation>)tValue;
                            }

                            break;
                        case "geo":
                            // The geo tag is read as a GeoTag object and assigned only when the
                            // reader produced one.
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(GeoTag), new JsonSerializationContext("geo", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.GeoTag = (GeoTag)tValue;
                            }

                            break;
                        case "previousVersion":
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("previousVersion", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.PreviousVersionKey = (Guid?)tValue;
                            }

                            break;
                        case "version":
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("version", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.VersionKey = (Guid?)tValue;
                            }

                            break;
                        case "sequence":
                            // The sequence is read as a nullable Int64, so a JSON number sets
                            // VersionSequence and a null leaves it as it was.
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(Int64?), new JsonSerializationContext("sequence", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.VersionSequence = (Int64?)tValue;
                            }

                            break;
                        case "creationTimeModel":
                            // creationTimeModel is read as a non-nullable DateTimeOffset and
                            // creationTime as a string. When both are present, both setters run in
                            // the order the properties appear in the JSON.
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.CreationTime = (DateTimeOffset)tValue;
                            }

                            break;
                        case "creationTime":
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("creationTime", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.CreationTimeXml = (String)tValue;
                            }

                            break;
                        case "obsoletionTimeModel":
                            // obsoletionTimeModel is read as DateTimeOffset?, matching the
                            // nullable ObsoletionTime that Serialize omits when unset.
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.ObsoletionTime = (DateTimeOffset?)tValue;
                            }

                            break;
                        case "obsoletionTime":
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.ObsoletionTimeXml = (String)tValue;
                            }

                            break;
                        case "createdByModel":
                            // Provenance models are read as SecurityProvenance and set on
                            // CreatedBy and ObsoletedBy, separately from the createdBy and
                            // obsoletedBy keys.
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.CreatedBy = (SecurityProvenance)tValue;
                            }

                            break;
                        case "obsoletedByModel":
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.ObsoletedBy = (SecurityProvenance)tValue;
                            }

                            break;
                        case "createdBy":
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("createdBy", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.CreatedByKey = (Guid?)tValue;
                            }

                            break;
                        case "obsoletedBy":
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.ObsoletedByKey = (Guid?)tValue;
                            }

                            break;
                        case "id":
                            // "id" sets the instance's own Key, which Serialize relies on for
                            // loading collections and reporting misses.
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.Key = (Guid?)tValue;
                            }

                            break;
                        case "operation":
                            // operation is read as BatchOperationType and assigned to
                            // BatchOperation when present.
                            r.Read();tValue = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));



                            if (tValue != null) {
                                retVal.BatchOperation = (BatchOperationType)tValue;
                            }

                            break;
                        // Unknown property names are skipped. Skip, called on a property name,
                        // moves past its whole value, nested objects and arrays included, so extra
                        // fields in the JSON are ignored.
                        default:
                            // skip
                            r.Skip();
                            break;
                    }
                }
                else if (r.TokenType == JsonToken.EndObject && r.Depth == rootDepth)
                {
                    // Only the closing brace at rootDepth ends the object, so braces of nested
                    // values cannot end the loop early.
                    return retVal;
                }
                else
                {
                    // Any other token at the top of the loop, such as a stray value or array
                    // bracket, stops parsing with an exception.
                    throw new JsonSerializationException("JSON in invalid state");
                }
            }

            // If the reader runs out before the closing brace, the partly filled object is
            // returned rather than an error being raised.
            return retVal;
        }

        /// <summary>
        /// Not markup related
        /// </summary>
        public object FromSimpleValue(object o)
        {
            // Always null for any input: this formatter defines no single-value form for
            // BooleanObservation.
            return null;
        }

        /// <summary>
        /// Not markup
        /// </summary>
        public object GetSimpleValue(object o)
        {
            // Likewise null for every input, so a BooleanObservation has no simple-value
            // representation through this formatter.
            return null;
        }


    }
}
