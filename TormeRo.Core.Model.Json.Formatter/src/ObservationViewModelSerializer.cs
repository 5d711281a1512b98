/*
 * Converts Observation objects to and from JSON with Newtonsoft's streaming JsonWriter and
 * JsonReader, one property at a time. Serialize walks a fixed sequence of properties and asks the
 * context whether each one is wanted. It skips values that are absent, and for related entities
 * and collections not yet in memory it may ask the object to load them. A loaded value is stored
 * on the object; a failed load is registered as a miss with the context. Deserialize reads
 * property names in a loop, reads each value through the JSON context with a child serialization
 * context, and assigns non-null results to a new Observation; a "$type" naming another type hands
 * the rest of the object to that type's formatter. The actual value writing and reading is done by
 * WritePropertyUtil and ReadElementUtil on context.JsonContext, and the only state the formatter
 * keeps is a binder for type names.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.Acts;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Security;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// Represents a JSON view model model serializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ObservationViewModelSerializer : IJsonViewModelTypeFormatter
    {
        /// <summary>
        /// Resolves the type name found in a "$type" property into a Type during Deserialize. It is
        /// created once per formatter instance and is the only state the formatter keeps; Serialize
        /// does not use it.
        /// </summary>
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary>
        /// Gets the type which this formatter handles.
        /// </summary>
        public Type HandlesType
        {
            // Returns typeof(Observation) on every call. This is the type whose properties
            // Serialize writes and Deserialize builds, and it is also the type Deserialize
            // compares a bound "$type" against before handing off to another formatter.
            get
            {
                return typeof(Observation);
            }
        }

        /// <summary>
        /// Serialize the object to the JSON stream.
        /// </summary>
        /// <param name="w">The JSON writer to which the object should be serialized.</param>
        /// <param name="o">The object which is to be serialized.</param>
        /// <param name="context">The context for the JSON serialization.</param>
        public void Serialize(JsonWriter w, Object o, JsonSerializationContext context)
        {
            // A null object is rejected before the cast, which also lets the catch block below
            // call o.GetType() when it builds its message.
            if (o == null) throw new System.ArgumentNullException(nameof(o));
            Observation obj = null;
            try
            {
                // This is an explicit cast, not "as": an object of an unrelated type raises
                // InvalidCastException, which the catch turns into an ArgumentException naming
                // both the given and the expected type, with the original exception kept as the
                // inner exception.
                obj = (Observation)o;
            } catch(Exception e)
            {
                // For example, passing a String yields a message naming System.String as the
                // invalid type and the Observation type as the expected one.
                throw new System.ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(Observation)}", e);
            }
			
            // Every property below passes through the same gate: ShouldSerialize decides from the
            // context whether the named JSON property is wanted, and only then is the value
            // inspected. The blocks run in a fixed order, so JSON properties come out in this
            // order; moving a block moves its property in the output.
            if (context.ShouldSerialize("interpretationConcept"))
            {
                // Key-only properties such as this one are written only when the nullable Guid
                // holds a value. An empty key writes nothing, not a JSON null, and no load is
                // attempted.
                if (!obj.InterpretationConceptKey.HasValue)
                {
                }
                else
                {
                    // The trailing false is passed the same way to every WritePropertyUtil call in
                    // this method; only the property name and the value change from call to call.
                    context.JsonContext.WritePropertyUtil(w, "interpretationConcept", obj.InterpretationConceptKey, context, false);
                }
            }
            // ValueType is a string reference, so absence is tested with a null check rather than
            // HasValue. An empty string is not null and is still written.
            if (context.ShouldSerialize("valueType"))
            {
                if (obj.ValueType == null)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "valueType", obj.ValueType, context, false);
                }
            }
            // Related-entity properties ending in "Model" have three outcomes. If the entity is
            // already on the object, it is written directly. If it is not, but its key is set and
            // the context agrees to force-load it for this object's key, it is loaded; otherwise
            // nothing is written for the property.
            if (context.ShouldSerialize("interpretationConceptModel"))
            {
                if (obj.InterpretationConcept == null)
                {
                    // Both conditions must hold: without a key there is nothing to load.
                    // ShouldForceLoad receives the JSON property name together with obj.Key,
                    // passed here as the nullable value, unlike the collection blocks, which check
                    // Key.HasValue first.
                    if (obj.InterpretationConceptKey.HasValue && context.ShouldForceLoad("interpretationConceptModel", obj.Key))
                    {
                        // The string names the C# property on Observation, while the context calls
                        // use the JSON name. The two differ in spelling and case, so renaming
                        // either one means changing both places.
                        var val = obj.LoadProperty<Concept>("InterpretationConcept");
                        if (val != null)
                        {
                            // The loaded entity is stored back on the object being serialized, so
                            // serialization changes its input. A later pass over the same object
                            // finds the entity already present and writes it without loading.
                            obj.InterpretationConcept = val;
                            context.JsonContext.WritePropertyUtil(w, "interpretationConceptModel", obj.InterpretationConcept, context, false);
                        }
                        else
                        {
                            // When loading yields null, nothing is written for this property and
                            // the context is told which property missed for which object.
                            // GetValueOrDefault is used because obj.Key is nullable and this
                            // branch did not check it.
                            context.RegisterMissTarget("interpretationConceptModel", obj.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "interpretationConceptModel", obj.InterpretationConcept, context, false);
                }
            }
            // IsNegated has no absence check, so when selected it is written whatever its value,
            // false included.
            if (context.ShouldSerialize("isNegated"))
            {
                context.JsonContext.WritePropertyUtil(w, "isNegated", obj.IsNegated, context, false);
            }
            // The template pair follows the same split as the concepts: "template" carries only
            // the TemplateKey Guid, while "templateModel" below carries the full
            // TemplateDefinition and may force-load it.
            if (context.ShouldSerialize("template"))
            {
                if (!obj.TemplateKey.HasValue)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "template", obj.TemplateKey, context, false);
                }
            }
            // templateModel loads a TemplateDefinition rather than a Concept, but otherwise
            // follows the interpretationConceptModel pattern: write it if present, else load it
            // when TemplateKey is set and the context allows, else register a miss.
            if (context.ShouldSerialize("templateModel"))
            {
                if (obj.Template == null)
                {
                    if (obj.TemplateKey.HasValue && context.ShouldForceLoad("templateModel", obj.Key))
                    {
                        var val = obj.LoadProperty<TemplateDefinition>("Template");
                        if (val != null)
                        {
                            obj.Template = val;
                            context.JsonContext.WritePropertyUtil(w, "templateModel", obj.Template, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("templateModel", obj.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "templateModel", obj.Template, context, false);
                }
            }
            // The three time properties write the string forms ActTimeXml, StartTimeXml and
            // StopTimeXml, each skipped when null. Deserialize reads them back as strings into the
            // same properties.
            if (context.ShouldSerialize("actTime"))
            {
                if (obj.ActTimeXml == null)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "actTime", obj.ActTimeXml, context, false);
                }
            }
            if (context.ShouldSerialize("startTime"))
            {
                if (obj.StartTimeXml == null)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "startTime", obj.StartTimeXml, context, false);
                }
            }
            if (context.ShouldSerialize("stopTime"))
            {
                if (obj.StopTimeXml == null)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "stopTime", obj.StopTimeXml, context, false);
                }
            }
            // The six key-only concept properties from here through typeConcept are written before
            // any of their "Model" counterparts, so the keys come first in the output.
            if (context.ShouldSerialize("classConcept"))
            {
                if (!obj.ClassConceptKey.HasValue)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "classConcept", obj.ClassConceptKey, context, false);
                }
            }
            if (context.ShouldSerialize("moodConcept"))
            {
                if (!obj.MoodConceptKey.HasValue)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "moodConcept", obj.MoodConceptKey, context, false);
                }
            }
            if (context.ShouldSerialize("reasonConcept"))
            {
                if (!obj.ReasonConceptKey.HasValue)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "reasonConcept", obj.ReasonConceptKey, context, false);
                }
            }
            if (context.ShouldSerialize("obsoletionReason"))
            {
                if (!obj.ObsoletionReasonKey.HasValue)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletionReason", obj.ObsoletionReasonKey, context, false);
                }
            }
            if (context.ShouldSerialize("statusConcept"))
            {
                if (!obj.StatusConceptKey.HasValue)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "statusConcept", obj.StatusConceptKey, context, false);
                }
            }
            if (context.ShouldSerialize("typeConcept"))
            {
                if (!obj.TypeConceptKey.HasValue)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "typeConcept", obj.TypeConceptKey, context, false);
                }
            }
            // Each block from classConceptModel through typeConceptModel repeats the load-or-miss
            // pattern of interpretationConceptModel. Each is gated by its own *Key property and
            // loads into the matching Concept property.
            if (context.ShouldSerialize("classConceptModel"))
            {
                if (obj.ClassConcept == null)
                {
                    if (obj.ClassConceptKey.HasValue && context.ShouldForceLoad("classConceptModel", obj.Key))
                    {
                        var val = obj.LoadProperty<Concept>("ClassConcept");
                        if (val != null)
                        {
                            obj.ClassConcept = val;
                            context.JsonContext.WritePropertyUtil(w, "classConceptModel", obj.ClassConcept, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("classConceptModel", obj.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "classConceptModel", obj.ClassConcept, context, false);
                }
            }
            if (context.ShouldSerialize("moodConceptModel"))
            {
                if (obj.MoodConcept == null)
                {
                    if (obj.MoodConceptKey.HasValue && context.ShouldForceLoad("moodConceptModel", obj.Key))
                    {
                        var val = obj.LoadProperty<Concept>("MoodConcept");
                        if (val != null)
                        {
                            obj.MoodConcept = val;
                            context.JsonContext.WritePropertyUtil(w, "moodConceptModel", obj.MoodConcept, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("moodConceptModel", obj.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "moodConceptModel", obj.MoodConcept, context, false);
                }
            }
            if (context.ShouldSerialize("reasonConceptModel"))
            {
                if (obj.ReasonConcept == null)
                {
                    if (obj.ReasonConceptKey.HasValue && context.ShouldForceLoad("reasonConceptModel", obj.Key))
                    {
                        var val = obj.LoadProperty<Concept>("ReasonConcept");
                        if (val != null)
                        {
                            obj.ReasonConcept = val;
                            context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", obj.ReasonConcept, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("reasonConceptModel", obj.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", obj.ReasonConcept, context, false);
                }
            }
            // The JSON name obsoletionReasonModel maps to the C# property ObsoletionReasonConcept,
            // which is the name LoadProperty receives; the gating key is ObsoletionReasonKey.
            if (context.ShouldSerialize("obsoletionReasonModel"))
            {
                if (obj.ObsoletionReasonConcept == null)
                {
                    if (obj.ObsoletionReasonKey.HasValue && context.ShouldForceLoad("obsoletionReasonModel", obj.Key))
                    {
                        var val = obj.LoadProperty<Concept>("ObsoletionReasonConcept");
                        if (val != null)
                        {
                            obj.ObsoletionReasonConcept = val;
                            context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", obj.ObsoletionReasonConcept, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("obsoletionReasonModel", obj.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", obj.ObsoletionReasonConcept, context, false);
                }
            }
            if (context.ShouldSerialize("statusConceptModel"))
            {
                if (obj.StatusConcept == null)
                {
                    if (obj.StatusConceptKey.HasValue && context.ShouldForceLoad("statusConceptModel", obj.Key))
                    {
                        var val = obj.LoadProperty<Concept>("StatusConcept");
                        if (val != null)
                        {
                            obj.StatusConcept = val;
                            context.JsonContext.WritePropertyUtil(w, "statusConceptModel", obj.StatusConcept, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("statusConceptModel", obj.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "statusConceptModel", obj.StatusConcept, context, false);
                }
            }
            if (context.ShouldSerialize("typeConceptModel"))
            {
                if (obj.TypeConcept == null)
                {
                    if (obj.TypeConceptKey.HasValue && context.ShouldForceLoad("typeConceptModel", obj.Key))
                    {
                        var val = obj.LoadProperty<Concept>("TypeConcept");
                        if (val != null)
                        {
                            obj.TypeConcept = val;
                            context.JsonContext.WritePropertyUtil(w, "typeConceptModel", obj.TypeConcept, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("typeConceptModel", obj.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "typeConceptModel", obj.TypeConcept, context, false);
                }
            }
            // Collection properties use a different test: an empty list counts as absent, the same
            // as null, and loading is gated by the object's own Key rather than by a relation key.
            if (context.ShouldSerialize("identifier"))
            {
                // For example, Identifiers holding two entries is written as is. Identifiers set
                // to an empty list falls into the load branch and, if nothing loads, produces no
                // property at all rather than an empty array.
                if (obj.Identifiers == null || obj.Identifiers.Count == 0)
                {
                    // Key.HasValue is checked first, so ShouldForceLoad and RegisterMissTarget
                    // below receive Key.Value. With no key, the property is left out without a
                    // miss being registered.
                    if (obj.Key.HasValue && context.ShouldForceLoad("identifier", obj.Key.Value))
                    {
                        // ToList materializes whatever LoadCollection returns, so the count can be
                        // tested and the same list can be assigned and written without enumerating
                        // the source twice.
                        var val = obj.LoadCollection<ActIdentifier>("Identifiers").ToList();
                        if (val.Count > 0)
                        {
                            // The loaded list replaces the null or empty collection on the object,
                            // with the same effect on later passes as in the single-entity case.
                            obj.Identifiers = val;
                            context.JsonContext.WritePropertyUtil(w, "identifier", obj.Identifiers, context, false);
                        }
                        else
                        {
                            // An empty load result is treated as a miss, the same way a null
                            // entity is treated above.
                            context.RegisterMissTarget("identifier", obj.Key.Value);
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "identifier", obj.Identifiers, context, false);
                }
            }
            // The blocks for relationship, policy, extension, note, tag, protocol and
            // participation repeat the identifier pattern. Each passes its own item type to
            // LoadCollection and the C# collection name as the string argument.
            if (context.ShouldSerialize("relationship"))
            {
                if (obj.Relationships == null || obj.Relationships.Count == 0)
                {
                    if (obj.Key.HasValue && context.ShouldForceLoad("relationship", obj.Key.Value))
                    {
                        var val = obj.LoadCollection<ActRelationship>("Relationships").ToList();
                        if (val.Count > 0)
                        {
                            obj.Relationships = val;
                            context.JsonContext.WritePropertyUtil(w, "relationship", obj.Relationships, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("relationship", obj.Key.Value);
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "relationship", obj.Relationships, context, false);
                }
            }
            // Policies load SecurityPolicyInstance items, a type from the Security namespace,
            // while the other collections here use Acts types.
            if (context.ShouldSerialize("policy"))
            {
                if (obj.Policies == null || obj.Policies.Count == 0)
                {
                    if (obj.Key.HasValue && context.ShouldForceLoad("policy", obj.Key.Value))
                    {
                        var val = obj.LoadCollection<SecurityPolicyInstance>("Policies").ToList();
                        if (val.Count > 0)
                        {
                            obj.Policies = val;
                            context.JsonContext.WritePropertyUtil(w, "policy", obj.Policies, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("policy", obj.Key.Value);
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "policy", obj.Policies, context, false);
                }
            }
            if (context.ShouldSerialize("extension"))
            {
                if (obj.Extensions == null || obj.Extensions.Count == 0)
                {
                    if (obj.Key.HasValue && context.ShouldForceLoad("extension", obj.Key.Value))
                    {
                        var val = obj.LoadCollection<ActExtension>("Extensions").ToList();
                        if (val.Count > 0)
                        {
                            obj.Extensions = val;
                            context.JsonContext.WritePropertyUtil(w, "extension", obj.Extensions, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("extension", obj.Key.Value);
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "extension", obj.Extensions, context, false);
                }
            }
            if (context.ShouldSerialize("note"))
            {
                if (obj.Notes == null || obj.Notes.Count == 0)
                {
                    if (obj.Key.HasValue && context.ShouldForceLoad("note", obj.Key.Value))
                    {
                        var val = obj.LoadCollection<ActNote>("Notes").ToList();
                        if (val.Count > 0)
                        {
                            obj.Notes = val;
                            context.JsonContext.WritePropertyUtil(w, "note", obj.Notes, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("note", obj.Key.Value);
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "note", obj.Notes, context, false);
                }
            }
            if (context.ShouldSerialize("tag"))
            {
                if (obj.Tags == null || obj.Tags.Count == 0)
                {
                    if (obj.Key.HasValue && context.ShouldForceLoad("tag", obj.Key.Value))
                    {
                        var val = obj.LoadCollection<ActTag>("Tags").ToList();
                        if (val.Count > 0)
                        {
                            obj.Tags = val;
                            context.JsonContext.WritePropertyUtil(w, "tag", obj.Tags, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("tag", obj.Key.Value);
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "tag", obj.Tags, context, false);
                }
            }
            if (context.ShouldSerialize("protocol"))
            {
                if (obj.Protocols == null || obj.Protocols.Count == 0)
                {
                    if (obj.Key.HasValue && context.ShouldForceLoad("protocol", obj.Key.Value))
                    {
                        var val = obj.LoadCollection<ActProtocol>("Protocols").ToList();
                        if (val.Count > 0)
                        {
                            obj.Protocols = val;
                            context.JsonContext.WritePropertyUtil(w, "protocol", obj.Protocols, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("protocol", obj.Key.Value);
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "protocol", obj.Protocols, context, false);
                }
            }
            // participation is the last collection. After it, only scalar, key and provenance
            // properties remain, and of those only the two provenance models can trigger a load.
            if (context.ShouldSerialize("participation"))
            {
                if (obj.Participations == null || obj.Participations.Count == 0)
                {
                    if (obj.Key.HasValue && context.ShouldForceLoad("participation", obj.Key.Value))
                    {
                        var val = obj.LoadCollection<ActParticipation>("Participations").ToList();
                        if (val.Count > 0)
                        {
                            obj.Participations = val;
                            context.JsonContext.WritePropertyUtil(w, "participation", obj.Participations, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("participation", obj.Key.Value);
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "participation", obj.Participations, context, false);
                }
            }
            // GeoTag is a reference that is checked for null and written as one object; it is
            // never force-loaded.
            if (context.ShouldSerialize("geo"))
            {
                if (obj.GeoTag == null)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "geo", obj.GeoTag, context, false);
                }
            }
            // previousVersion, version and sequence carry the version identity. Each is left out
            // when its nullable value is empty, so an object with no VersionSequence produces no
            // sequence property.
            if (context.ShouldSerialize("previousVersion"))
            {
                if (!obj.PreviousVersionKey.HasValue)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "previousVersion", obj.PreviousVersionKey, context, false);
                }
            }
            if (context.ShouldSerialize("version"))
            {
                if (!obj.VersionKey.HasValue)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "version", obj.VersionKey, context, false);
                }
            }
            if (context.ShouldSerialize("sequence"))
            {
                if (!obj.VersionSequence.HasValue)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "sequence", obj.VersionSequence, context, false);
                }
            }
            // The time properties come in pairs: the "Model" forms carry the typed values, while
            // creationTime and obsoletionTime carry the Xml string forms. Both forms can be
            // written in one pass if the context selects both.
            if (context.ShouldSerialize("creationTimeModel"))
            {
                // CreationTime has no absence check, so it is written whenever selected, whatever
                // value it holds.
                context.JsonContext.WritePropertyUtil(w, "creationTimeModel", obj.CreationTime, context, false);
            }
            if (context.ShouldSerialize("creationTime"))
            {
                if (obj.CreationTimeXml == null)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "creationTime", obj.CreationTimeXml, context, false);
                }
            }
            // ObsoletionTime is nullable and is written only when set, unlike CreationTime above.
            if (context.ShouldSerialize("obsoletionTimeModel"))
            {
                if (!obj.ObsoletionTime.HasValue)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", obj.ObsoletionTime, context, false);
                }
            }
            // obsoletionTime is the Xml string form and is checked for null separately from
            // ObsoletionTime, so either can be written without the other.
            if (context.ShouldSerialize("obsoletionTime"))
            {
                if (obj.ObsoletionTimeXml == null)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTime", obj.ObsoletionTimeXml, context, false);
                }
            }
            // The provenance models use the same load-or-miss pattern as the concepts, but they
            // load SecurityProvenance and are gated by CreatedByKey and ObsoletedByKey. Here the
            // model blocks come before their key blocks, the reverse of the concept order.
            if (context.ShouldSerialize("createdByModel"))
            {
                if (obj.CreatedBy == null)
                {
                    if (obj.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", obj.Key))
                    {
                        var val = obj.LoadProperty<SecurityProvenance>("CreatedBy");
                        if (val != null)
                        {
                            obj.CreatedBy = val;
                            context.JsonContext.WritePropertyUtil(w, "createdByModel", obj.CreatedBy, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("createdByModel", obj.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "createdByModel", obj.CreatedBy, context, false);
                }
            }
            // obsoletedByModel is gated by ObsoletedByKey, so an object with no ObsoletedByKey
            // never triggers a load for it.
            if (context.ShouldSerialize("obsoletedByModel"))
            {
                if (obj.ObsoletedBy == null)
                {
                    if (obj.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", obj.Key))
                    {
                        var val = obj.LoadProperty<SecurityProvenance>("ObsoletedBy");
                        if (val != null)
                        {
                            obj.ObsoletedBy = val;
                            context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", obj.ObsoletedBy, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("obsoletedByModel", obj.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", obj.ObsoletedBy, context, false);
                }
            }
            // createdBy and obsoletedBy write only the provenance keys and, coming after the
            // models, follow them in the output.
            if (context.ShouldSerialize("createdBy"))
            {
                if (!obj.CreatedByKey.HasValue)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "createdBy", obj.CreatedByKey, context, false);
                }
            }
            if (context.ShouldSerialize("obsoletedBy"))
            {
                if (!obj.ObsoletedByKey.HasValue)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletedBy", obj.ObsoletedByKey, context, false);
                }
            }
            // id writes obj.Key, the same nullable Guid that gates the collection loads above. It
            // comes near the end of the output, not first.
            if (context.ShouldSerialize("id"))
            {
                if (!obj.Key.HasValue)
                {
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "id", obj.Key, context, false);
                }
            }
            // BatchOperation has no absence check and, when selected, is written as the last
            // property.
            if (context.ShouldSerialize("operation"))
            {
                context.JsonContext.WritePropertyUtil(w, "operation", obj.BatchOperation, context, false);
            }
        }

        /// <summary>
        /// Deserialize the object
        /// </summary>
        /// <param name="r">The reader from which to deserialize</param>
        /// <param name="asType">The type of object to create</param>
        /// <param name="context">The context of the serialization</param>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // A fresh Observation is filled as properties arrive; any property absent from the
            // JSON keeps the value the Observation constructor gives it.
            Observation retVal = new Observation();
            // initialDepth records the depth at which this object's closing EndObject will appear,
            // so that only that EndObject ends the loop normally.
            var initialDepth = r.Depth;
            // Newtonsoft reports a StartObject and its matching EndObject at the same depth, with
            // the properties one level deeper. For example, when called on the root StartObject,
            // Depth is 0 and the EndObject is at 0; when called with the reader already on a
            // property at Depth 1, the decrement gives 0, which again matches the EndObject.
            if (r.TokenType != JsonToken.StartObject) initialDepth--;

            // tValue is shared by all cases and overwritten by each read. It only carries a value
            // from ReadElementUtil to the assignment in the same case.
            object tValue = null;
            // Each pass of the loop expects the reader on a property name or on the closing
            // EndObject. Value tokens are consumed inside the cases, so the next Read lands on the
            // following property.
            while (r.Read())
            {
                // Any other token, such as an EndObject at a different depth or a stray value
                // token, throws JsonSerializationException with a fixed message; the matching
                // EndObject returns the built object.
                if (r.TokenType == JsonToken.PropertyName)
                {
                    // The switch matches property names exactly and case-sensitively, so a name
                    // that differs only in case falls to the default case and is skipped.
                    switch (r.Value as string)
                    {
						case "$type":
                            // ReadAsString advances to the value of "$type" and returns it as a
                            // string, which the binder resolves together with the fixed assembly
                            // name string passed as the first argument.
                            var type = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            // When the bound type is Observation itself, reading continues in this
                            // loop. Otherwise the same reader and context go to the other type's
                            // formatter, which continues from the current position. retVal and
                            // anything already read into it are dropped, and the result is cast to
                            // Observation, which throws InvalidCastException if that formatter
                            // returns something of an unrelated type.
                            if (type != typeof(Observation))
                                return (Observation)context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
                            break;
						// Every named case has the same three steps. Read moves from the property
						// name onto its value. ReadElementUtil reads a value of the stated type
						// using a new child JsonSerializationContext built from the property name,
						// retVal and the outer context. A non-null result is then cast and
						// assigned.
						case "interpretationConcept":
							// Without this Read, the reader would still sit on the property name,
							// and ReadElementUtil would receive the name instead of the value.
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("interpretationConcept", context.JsonContext, retVal, context));
							// Whenever ReadElementUtil returns null, the property keeps its
							// current value, so this assignment can never set a key back to empty.
							if(tValue != null) retVal.InterpretationConceptKey = (Guid?)tValue;
							break;
						case "valueType":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("valueType", context.JsonContext, retVal, context));
							if(tValue != null) retVal.ValueType = (String)tValue;
							break;
						// Model properties are read as whole Concept objects and assigned
						// directly; this method does not itself copy the concept's key into
						// InterpretationConceptKey.
						case "interpretationConceptModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("interpretationConceptModel", context.JsonContext, retVal, context));
							if(tValue != null) retVal.InterpretationConcept = (Concept)tValue;
							break;
						case "isNegated":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Boolean), new JsonSerializationContext("isNegated", context.JsonContext, retVal, context));
							// The cast unboxes to Boolean, so ReadElementUtil must return a boxed
							// bool here; any other boxed type throws InvalidCastException at this
							// line.
							if(tValue != null) retVal.IsNegated = (Boolean)tValue;
							break;
						case "template":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("template", context.JsonContext, retVal, context));
							if(tValue != null) retVal.TemplateKey = (Guid?)tValue;
							break;
						case "templateModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(TemplateDefinition), new JsonSerializationContext("templateModel", context.JsonContext, retVal, context));
							if(tValue != null) retVal.Template = (TemplateDefinition)tValue;
							break;
						case "actTime":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("actTime", context.JsonContext, retVal, context));
							if(tValue != null) retVal.ActTimeXml = (String)tValue;
							break;
						case "startTime":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("startTime", context.JsonContext, retVal, context));
							if(tValue != null) retVal.StartTimeXml = (String)tValue;
							break;
						case "stopTime":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("stopTime", context.JsonContext, retVal, context));
							if(tValue != null) retVal.StopTimeXml = (String)tValue;
							break;
						case "classConcept":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("classConcept", context.JsonContext, retVal, context));
							if(tValue != null) retVal.ClassConceptKey = (Guid?)tValue;
							break;
						case "moodConcept":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("moodConcept", context.JsonContext, retVal, context));
							if(tValue != null) retVal.MoodConceptKey = (Guid?)tValue;
							break;
						case "reasonConcept":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("reasonConcept", context.JsonContext, retVal, context));
							if(tValue != null) retVal.ReasonConceptKey = (Guid?)tValue;
							break;
						case "obsoletionReason":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletionReason", context.JsonContext, retVal, context));
							if(tValue != null) retVal.ObsoletionReasonKey = (Guid?)tValue;
							break;
						case "statusConcept":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("statusConcept", context.JsonContext, retVal, context));
							if(tValue != null) retVal.StatusConceptKey = (Guid?)tValue;
							break;
						case "typeConcept":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("typeConcept", context.JsonContext, retVal, context));
							if(tValue != null) retVal.TypeConceptKey = (Guid?)tValue;
							break;
						case "classConceptModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("classConceptModel", context.JsonContext, retVal, context));
							if(tValue != null) retVal.ClassConcept = (Concept)tValue;
							break;
						case "moodConceptModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("moodConceptModel", context.JsonContext, retVal, context));
							if(tValue != null) retVal.MoodConcept = (Concept)tValue;
							break;
						case "reasonConceptModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("reasonConceptModel", context.JsonContext, retVal, context));
							if(tValue != null) retVal.ReasonConcept = (Concept)tValue;
							break;
						case "obsoletionReasonModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("obsoletionReasonModel", context.JsonContext, retVal, context));
							if(tValue != null) retVal.ObsoletionReasonConcept = (Concept)tValue;
							break;
						case "statusConceptModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("statusConceptModel", context.JsonContext, retVal, context));
							if(tValue != null) retVal.StatusConcept = (Concept)tValue;
							break;
						case "typeConceptModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("typeConceptModel", context.JsonContext, retVal, context));
							if(tValue != null) retVal.TypeConcept = (Concept)tValue;
							break;
						// Collections are read as List<T> and replace the object's collection
						// outright rather than being merged with it.
						case "identifier":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActIdentifier>), new JsonSerializationContext("identifier", context.JsonContext, retVal, context));
							if(tValue != null) retVal.Identifiers = (List<ActIdentifier>)tValue;
							break;
						case "relationship":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActRelationship>), new JsonSerializationContext("relationship", context.JsonContext, retVal, context));
							if(tValue != null) retVal.Relationships = (List<ActRelationship>)tValue;
							break;
						case "policy":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(List<SecurityPolicyInstance>), new JsonSerializationContext("policy", context.JsonContext, retVal, context));
							if(tValue != null) retVal.Policies = (List<SecurityPolicyInstance>)tValue;
							break;
						case "extension":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActExtension>), new JsonSerializationContext("extension", context.JsonContext, retVal, context));
							if(tValue != null) retVal.Extensions = (List<ActExtension>)tValue;
							break;
						case "note":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActNote>), new JsonSerializationContext("note", context.JsonContext, retVal, context));
							if(tValue != null) retVal.Notes = (List<ActNote>)tValue;
							break;
						case "tag":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActTag>), new JsonSerializationContext("tag", context.JsonContext, retVal, context));
							if(tValue != null) retVal.Tags = (List<ActTag>)tValue;
							break;
						case "protocol":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActProtocol>), new JsonSerializationContext("protocol", context.JsonContext, retVal, context));
							if(tValue != null) retVal.Protocols = (List<ActProtocol>)tValue;
							break;
						case "participation":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActParticipation>), new JsonSerializationContext("participation", context.JsonContext, retVal, context));
							if(tValue != null) retVal.Participations = (List<ActParticipation>)tValue;
							break;
						// geo is read as a single GeoTag object, mirroring Serialize, which writes
						// it without any force-load.
						case "geo":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(GeoTag), new JsonSerializationContext("geo", context.JsonContext, retVal, context));
							if(tValue != null) retVal.GeoTag = (GeoTag)tValue;
							break;
						case "previousVersion":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("previousVersion", context.JsonContext, retVal, context));
							if(tValue != null) retVal.PreviousVersionKey = (Guid?)tValue;
							break;
						case "version":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("version", context.JsonContext, retVal, context));
							if(tValue != null) retVal.VersionKey = (Guid?)tValue;
							break;
						// sequence must come back as a boxed Int64 or null. Unboxing a boxed Int32
						// such as 5 into Int64? throws InvalidCastException.
						case "sequence":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Int64?), new JsonSerializationContext("sequence", context.JsonContext, retVal, context));
							if(tValue != null) retVal.VersionSequence = (Int64?)tValue;
							break;
						// creationTimeModel and creationTime are assigned to separate properties,
						// CreationTime and CreationTimeXml, in the order they appear in the JSON.
						case "creationTimeModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
							if(tValue != null) retVal.CreationTime = (DateTimeOffset)tValue;
							break;
						case "creationTime":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
							if(tValue != null) retVal.CreationTimeXml = (String)tValue;
							break;
						// obsoletionTimeModel is read as DateTimeOffset?, unlike
						// creationTimeModel, matching the nullable ObsoletionTime that Serialize
						// writes only when it is set.
						case "obsoletionTimeModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
							if(tValue != null) retVal.ObsoletionTime = (DateTimeOffset?)tValue;
							break;
						case "obsoletionTime":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
							if(tValue != null) retVal.ObsoletionTimeXml = (String)tValue;
							break;
						case "createdByModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
							if(tValue != null) retVal.CreatedBy = (SecurityProvenance)tValue;
							break;
						case "obsoletedByModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
							if(tValue != null) retVal.ObsoletedBy = (SecurityProvenance)tValue;
							break;
						case "createdBy":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
							if(tValue != null) retVal.CreatedByKey = (Guid?)tValue;
							break;
						case "obsoletedBy":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
							if(tValue != null) retVal.ObsoletedByKey = (Guid?)tValue;
							break;
						// id fills Key, which Serialize uses both as the "id" value and as the
						// object key for force-loading and miss registration.
						case "id":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
							if(tValue != null) retVal.Key = (Guid?)tValue;
							break;
						// operation is read as BatchOperationType and unboxed to that exact type
						// before assignment.
						case "operation":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
							if(tValue != null) retVal.BatchOperation = (BatchOperationType)tValue;
							break;
                            // Unknown property names are not an error; their values are passed
                            // over.
                            default:
                            // Newtonsoft's Skip on a property name moves onto its value and, if
                            // that value is an object or array, past its end, so the next Read
                            // lands on the following property or on the closing EndObject.
                            r.Skip();
                            break;
                    }
                }
                else if (r.TokenType == JsonToken.EndObject && r.Depth == initialDepth)
                    return retVal;
                else
                    throw new JsonSerializationException("JSON in invalid state");
            }
            // Reached only when the reader runs out of tokens before the matching EndObject; the
            // partly filled object is returned rather than an error raised.
            return retVal;
        }

        /// <summary>
        /// Gets the simple value of the object
        /// </summary>
        public object GetSimpleValue(object o)
        {
            // Returns null for every input, so this formatter produces no simple-value form for an
            // Observation.
            return null;
        }

        /// <summary>
        /// Call-back to populate simple value
        /// </summary>
        public object FromSimpleValue(object o)
        {
            // Returns null for every input and ignores o, so no Observation is ever built from a
            // simple value here.
            return null;
        }
    }
}
