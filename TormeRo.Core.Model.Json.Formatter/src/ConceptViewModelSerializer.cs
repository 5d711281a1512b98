/*
 * Converts Concept objects to and from JSON, one property at a time. Serialize writes each
 * property only when context.ShouldSerialize approves its JSON name. If a linked object or
 * collection is not in memory, it can load it through LoadProperty or LoadCollection, store it on
 * the instance and write it, or log a miss with RegisterMissTarget. Deserialize reads the tokens
 * of one JSON object and sends each known property name to JsonContext.ReadElementUtil with a
 * child context. It hands the rest of the object to another formatter when "$type" names a
 * different type. The binder field is used only to resolve "$type"; the simple-value conversions
 * return null.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Roles;
using TormeRo.Core.Model.Serialization;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using TormeRo.Core.ViewModel.Json;
using TormeRo.Core.ViewModel;
using TormeRo;
using TormeRo.Core;
namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// Concept view model serializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ConceptViewModelSerializer : IJsonViewModelTypeFormatter
    {

        /// <summary>
        /// Binder
        /// </summary>
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary>
        /// Gets the type that this formatter handles
        /// </summary>
        public Type HandlesType
        {
            // The getter is fixed, so this formatter always reports Concept as its type, whatever
            // the runtime type of the objects it is later given.
            get
            {
                // Deserialize looks up formatters by type through GetFormatter, which matches a
                // type to the formatter that reports it here.
                return typeof(Concept);
            }
        }

        /// <summary>
        /// Serialize the object
        /// </summary>
        public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
        {
            // A null object is rejected before the cast, so the ArgumentException below can safely
            // call o.GetType().
            if (o == null)
            {
                throw new System.ArgumentNullException(nameof(o));
            }

            // The variable is declared outside the try block so that the cast result is still in
            // scope for every property step below.
            Concept instance = null;
            try
            {
                // A direct cast accepts Concept and any subclass; for any other type it throws
                // InvalidCastException, which is wrapped below.
                instance = (Concept)o;
            }
            catch (Exception ex)
            {
                // The message names both the received type and the expected type, and the
                // InvalidCastException is kept as the inner exception.
                throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(Concept)}", ex);
            }

            // Each property is written only if the context's filter allows its JSON name. The
            // steps run in a fixed order, so the order of the output properties follows this
            // method and not the class.
            if (context.ShouldSerialize("mnemonic"))
            {
                // A null mnemonic is left out, so the JSON has no "mnemonic" property rather than
                // one set to null.
                if (instance.Mnemonic == null) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "mnemonic", instance.Mnemonic, context, false);
                }
            }

            // The key form "statusConcept" and the object form "statusConceptModel" are checked
            // separately, so the output can hold both, either or neither.
            if (context.ShouldSerialize("statusConcept"))
            {
                if (instance.StatusConceptKey == null) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "statusConcept", instance.StatusConceptKey, context, false);
                }
            }

            if (context.ShouldSerialize("statusConceptModel"))
            {
                // The linked object is loaded only if it is not already in memory, a key exists to
                // load it by, and the context asks for it to be loaded for this instance.
                if (instance.StatusConcept == null)
                {
                    if (instance.StatusConceptKey.HasValue && context.ShouldForceLoad("statusConceptModel", instance.Key))
                    {
                        // LoadProperty is given the .NET property name "StatusConcept", not the
                        // JSON name, so the two spellings must stay in step if either changes.
                        Concept val = instance.LoadProperty<Concept>("StatusConcept", false, null);
                        if (val != null)
                        {
                            // The loaded object is stored on the instance being serialized, so the
                            // caller's Concept is changed by serializing it, and later use of it
                            // will not load again.
                            instance.StatusConcept = val;
                            context.JsonContext.WritePropertyUtil(w, "statusConceptModel", instance.StatusConcept, context, false);
                        }
                        else
                        {
                            // When loading finds nothing, the miss is recorded against this
                            // instance's key under the JSON property name, and nothing is written
                            // for that property.
                            context.RegisterMissTarget("statusConceptModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    // A status concept already in memory is written as it is, without calling
                    // ShouldForceLoad.
                    context.JsonContext.WritePropertyUtil(w, "statusConceptModel", instance.StatusConcept, context, false);
                }
            }

            // Collections follow the same pattern as linked objects, except that an empty list
            // counts as absent. It then triggers the load check, and the load needs the instance's
            // own Key, not a separate foreign key.
            if (context.ShouldSerialize("relationship"))
            {
                if (instance.Relationships == null || instance.Relationships.Count == 0)
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("relationship", instance.Key.Value))
                    {
                        // ToList turns the loaded sequence into a list, which gives the Count
                        // check below and a value of the right type for the Relationships
                        // property.
                        List<ConceptRelationship> val = instance.LoadCollection<ConceptRelationship>("Relationships", false, null).ToList();
                        // An empty load result counts as a miss. For example, a concept with no
                        // stored relationships writes no "relationship" property and is recorded
                        // with RegisterMissTarget.
                        if (val.Count > 0)
                        {
                            instance.Relationships = val;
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

            // The class key is written only when it is set; its object form "conceptClassModel"
            // follows the same load-or-miss steps as the status concept.
            if (context.ShouldSerialize("conceptClass"))
            {
                if (instance.ClassKey == null) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "conceptClass", instance.ClassKey, context, false);
                }
            }

            if (context.ShouldSerialize("conceptClassModel"))
            {
                if (instance.Class == null)
                {
                    if (instance.ClassKey.HasValue && context.ShouldForceLoad("conceptClassModel", instance.Key))
                    {
                        // The class is loaded by its property name "Class", and the result is kept
                        // on the instance before it is written.
                        ConceptClass val = instance.LoadProperty<ConceptClass>("Class", false, null);
                        if (val != null)
                        {
                            instance.Class = val;
                            context.JsonContext.WritePropertyUtil(w, "conceptClassModel", instance.Class, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("conceptClassModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "conceptClassModel", instance.Class, context, false);
                }
            }

            // Reference terms follow the collection pattern: an empty or null list is loaded by
            // this concept's Key, stored back and written, or recorded as a miss when the load
            // returns nothing.
            if (context.ShouldSerialize("referenceTerm"))
            {
                if (instance.ReferenceTerms == null || instance.ReferenceTerms.Count == 0)
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("referenceTerm", instance.Key.Value))
                    {
                        List<ConceptReferenceTerm> val = instance.LoadCollection<ConceptReferenceTerm>("ReferenceTerms", false, null).ToList();
                        if (val.Count > 0)
                        {
                            instance.ReferenceTerms = val;
                            context.JsonContext.WritePropertyUtil(w, "referenceTerm", instance.ReferenceTerms, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("referenceTerm", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "referenceTerm", instance.ReferenceTerms, context, false);
                }
            }

            // Names are written under the JSON name "name" but loaded by the .NET property name
            // "ConceptNames"; the two spellings differ and must not be swapped.
            if (context.ShouldSerialize("name"))
            {
                if (instance.ConceptNames == null || instance.ConceptNames.Count == 0)
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("name", instance.Key.Value))
                    {
                        List<ConceptName> val = instance.LoadCollection<ConceptName>("ConceptNames", false, null).ToList();
                        if (val.Count > 0)
                        {
                            instance.ConceptNames = val;
                            context.JsonContext.WritePropertyUtil(w, "name", instance.ConceptNames, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("name", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "name", instance.ConceptNames, context, false);
                }
            }

            // "conceptSet" carries the set identifiers from ConceptSetsXml. It is left out when
            // that list is null or empty, and no load is attempted for it.
            if (context.ShouldSerialize("conceptSet"))
            {
                if (instance.ConceptSetsXml == null || instance.ConceptSetsXml.Count == 0) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "conceptSet", instance.ConceptSetsXml, context, false);
                }
            }

            // For "conceptSetModel", output only happens when ConceptSets already has entries; the
            // branch for an empty list loads nothing and writes nothing.
            if (context.ShouldSerialize("conceptSetModel"))
            {
                if (instance.ConceptSets == null || instance.ConceptSets.Count == 0)
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("conceptSetModel", instance.Key.Value))
                    {
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "conceptSetModel", instance.ConceptSets, context, false);
                }
            }

            // Tags use the standard collection steps: write the existing list, or load by Key when
            // it is empty and allowed, then write it or record a miss.
            if (context.ShouldSerialize("tag"))
            {
                if (instance.Tags == null || instance.Tags.Count == 0)
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("tag", instance.Key.Value))
                    {
                        List<ConceptTag> val = instance.LoadCollection<ConceptTag>("Tags", false, null).ToList();
                        if (val.Count > 0)
                        {
                            instance.Tags = val;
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

            // Extensions follow the same collection steps. The loaded list replaces the null or
            // empty Extensions property on the instance before it is written.
            if (context.ShouldSerialize("extension"))
            {
                if (instance.Extensions == null || instance.Extensions.Count == 0)
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("extension", instance.Key.Value))
                    {
                        List<ConceptExtension> val = instance.LoadCollection<ConceptExtension>("Extensions", false, null).ToList();
                        if (val.Count > 0)
                        {
                            instance.Extensions = val;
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

            // The previous-version, version and sequence values are written only when they are not
            // null; nothing is loaded for them.
            if (context.ShouldSerialize("previousVersion"))
            {
                if (instance.PreviousVersionKey == null) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "previousVersion", instance.PreviousVersionKey, context, false);
                }
            }

            if (context.ShouldSerialize("version"))
            {
                if (instance.VersionKey == null) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "version", instance.VersionKey, context, false);
                }
            }

            if (context.ShouldSerialize("sequence"))
            {
                if (instance.VersionSequence == null) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "sequence", instance.VersionSequence, context, false);
                }
            }

            // creationTimeModel has no null check, so whenever the filter allows it, the value of
            // CreationTime is written.
            if (context.ShouldSerialize("creationTimeModel"))
            {
                context.JsonContext.WritePropertyUtil(w, "creationTimeModel", instance.CreationTime, context, false);
            }

            // "creationTime" is taken from CreationTimeXml, a separate property from the
            // CreationTime value written as "creationTimeModel" above. The filter decides whether
            // one, both or neither form appears.
            if (context.ShouldSerialize("creationTime"))
            {
                if (instance.CreationTimeXml == null) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "creationTime", instance.CreationTimeXml, context, false);
                }
            }

            // Obsoletion time is optional in both forms; each is left out when its value is null.
            if (context.ShouldSerialize("obsoletionTimeModel"))
            {
                if (instance.ObsoletionTime == null) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", instance.ObsoletionTime, context, false);
                }
            }

            if (context.ShouldSerialize("obsoletionTime"))
            {
                if (instance.ObsoletionTimeXml == null) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTime", instance.ObsoletionTimeXml, context, false);
                }
            }

            // The creator's provenance is loaded only when CreatedByKey has a value. The value
            // passed to ShouldForceLoad is this concept's Key, not the creator's key.
            if (context.ShouldSerialize("createdByModel"))
            {
                if (instance.CreatedBy == null)
                {
                    if (instance.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", instance.Key))
                    {
                        // The loaded provenance is stored in CreatedBy, so later serializations of
                        // the same instance write it without loading again.
                        Security.SecurityProvenance val = instance.LoadProperty<Security.SecurityProvenance>("CreatedBy", false, null);
                        if (val != null)
                        {
                            instance.CreatedBy = val;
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

            // The obsoleting provenance mirrors the creator steps, using ObsoletedByKey as the
            // condition for loading and "ObsoletedBy" as the property loaded.
            if (context.ShouldSerialize("obsoletedByModel"))
            {
                if (instance.ObsoletedBy == null)
                {
                    if (instance.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", instance.Key))
                    {
                        Security.SecurityProvenance val = instance.LoadProperty<Security.SecurityProvenance>("ObsoletedBy", false, null);
                        if (val != null)
                        {
                            instance.ObsoletedBy = val;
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

            // The plain "createdBy" and "obsoletedBy" properties carry only the keys and are
            // written independently of the loaded provenance objects.
            if (context.ShouldSerialize("createdBy"))
            {
                if (instance.CreatedByKey == null) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "createdBy", instance.CreatedByKey, context, false);
                }
            }

            if (context.ShouldSerialize("obsoletedBy"))
            {
                if (instance.ObsoletedByKey == null) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletedBy", instance.ObsoletedByKey, context, false);
                }
            }

            // The instance key is written as "id" and is left out when null; Deserialize maps "id"
            // back onto Key.
            if (context.ShouldSerialize("id"))
            {
                if (instance.Key == null) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "id", instance.Key, context, false);
                }
            }

            // The batch operation has no null check and is written whenever the filter allows
            // "operation".
            if (context.ShouldSerialize("operation"))
            {
                context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation, context, false);
            }

        }

        /// <summary>
        /// Deserialize the value of the object type
        /// </summary>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // A new Concept starts with default values; only the properties found in the JSON
            // overwrite them.
            Concept instance = new Concept();
            // The reader's depth is used to find the EndObject that closes this object and not one
            // that closes a nested value. If the reader is on StartObject, the closing EndObject
            // has the same depth.
            var parentDepth = r.Depth;
            // When the reader is already inside the object, its depth is one level deeper than the
            // closing EndObject. The value is lowered by one; for example, a reader at depth 2
            // gives parentDepth 1.
            if (r.TokenType != JsonToken.StartObject)
            {
                parentDepth--;
            }
            // One shared variable holds each value read; it is overwritten for every property and
            // checked for null before it is assigned.
            object val = null;

            // Each read moves to the next property name or to the end of the object. Values are
            // consumed inside the switch, so the loop should only meet those two kinds of token.
            while (r.Read())
            {
                if (r.TokenType == JsonToken.PropertyName)
                {
                    switch (r.Value as string)
                    {
                        case "$type":
                            // ReadAsString consumes the "$type" value, and the binder resolves it
                            // against the fixed assembly name given here.
                            var type = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            // When the JSON names a different type, the rest of this object is
                            // read by that type's formatter. Properties read into this instance
                            // before "$type" are dropped.
                            if (type != typeof(Concept))
                            {
                                // The delegated result is cast to Concept, so the named type must
                                // be Concept or a subclass of it, or the cast throws.
                                return (Concept)context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
                            }
                            break;
                        case "mnemonic":
                            // This Read moves from the property name onto its value token, which
                            // ReadElementUtil then consumes, leaving the reader ready for the next
                            // property.
                            r.Read();
                            // Each element gets its own context, which holds the property name,
                            // the shared JsonContext, this instance as parent, and the current
                            // context.
                            val = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("mnemonic", context.JsonContext, instance, context));
                            // A null result leaves the property unchanged, so an explicit JSON
                            // null has the same effect as a missing property.
                            if (val != null)
                            {
                                instance.Mnemonic = (String)val;
                            }

                            break;
                        case "statusConcept":
                            r.Read();
                            // Keys are read as nullable Guids, so a key value in the JSON must be
                            // in a format ReadElementUtil can turn into a Guid.
                            val = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("statusConcept", context.JsonContext, instance, context));
                            if (val != null)
                            {
                                instance.StatusConceptKey = (Guid?)val;
                            }

                            break;
                        case "statusConceptModel":
                            r.Read();
                            // The linked status concept is read with typeof(Concept), so it is
                            // handled recursively by the formatter registered for Concept.
                            val = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("statusConceptModel", context.JsonContext, instance, context));
                            if (val != null)
                            {
                                instance.StatusConcept = (Concept)val;
                            }

                            break;
                        case "relationship":
                            r.Read();
                            // Collections are read as List types and cast directly, so
                            // ReadElementUtil must return exactly that list type for the cast to
                            // succeed.
                            val = context.JsonContext.ReadElementUtil(r, typeof(List<ConceptRelationship>), new JsonSerializationContext("relationship", context.JsonContext, instance, context));
                            if (val != null)
                            {
                                instance.Relationships = (List<ConceptRelationship>)val;
                            }

                            break;
                        case "conceptClass":
                            r.Read();
                            val = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("conceptClass", context.JsonContext, instance, context));
                            if (val != null)
                            {
                                instance.ClassKey = (Guid?)val;
                            }

                            break;
                        case "conceptClassModel":
                            r.Read();
                            val = context.JsonContext.ReadElementUtil(r, typeof(ConceptClass), new JsonSerializationContext("conceptClassModel", context.JsonContext, instance, context));
                            if (val != null)
                            {
                                instance.Class = (ConceptClass)val;
                            }

                            break;
                        case "referenceTerm":
                            r.Read();
                            val = context.JsonContext.ReadElementUtil(r, typeof(List<ConceptReferenceTerm>), new JsonSerializationContext("referenceTerm", context.JsonContext, instance, context));
                            if (val != null)
                            {
                                instance.ReferenceTerms = (List<ConceptReferenceTerm>)val;
                            }

                            break;
                        case "name":
                            r.Read();
                            val = context.JsonContext.ReadElementUtil(r, typeof(List<ConceptName>), new JsonSerializationContext("name", context.JsonContext, instance, context));
                            if (val != null)
                            {
                                instance.ConceptNames = (List<ConceptName>)val;
                            }

                            break;
                        case "conceptSet":
                            r.Read();
                            // "conceptSet" is read as a list of Guid identifiers into
                            // ConceptSetsXml, which matches what Serialize writes.
                            val = context.JsonContext.ReadElementUtil(r, typeof(List<Guid>), new JsonSerializationContext("conceptSet", context.JsonContext, instance, context));
                            if (val != null)
                            {
                                instance.ConceptSetsXml = (List<Guid>)val;
                            }

                            break;
                        case "conceptSetModel":
                            r.Read();
                            // "conceptSetModel" is read as full ConceptSet objects into
                            // ConceptSets.
                            val = context.JsonContext.ReadElementUtil(r, typeof(List<ConceptSet>), new JsonSerializationContext("conceptSetModel", context.JsonContext, instance, context));
                            if (val != null)
                            {
                                instance.ConceptSets = (List<ConceptSet>)val;
                            }

                            break;
                        case "tag":
                            r.Read();
                            val = context.JsonContext.ReadElementUtil(r, typeof(List<ConceptTag>), new JsonSerializationContext("tag", context.JsonContext, instance, context));
                            if (val != null)
                            {
                                instance.Tags = (List<ConceptTag>)val;
                            }

                            break;
                        case "extension":
                            r.Read();
                            val = context.JsonContext.ReadElementUtil(r, typeof(List<ConceptExtension>), new JsonSerializationContext("extension", context.JsonContext, instance, context));
                            if (val != null)
                            {
                                instance.Extensions = (List<ConceptExtension>)val;
                            }

                            break;
                        case "previousVersion":
                            r.Read();
                            val = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("previousVersion", context.JsonContext, instance, context));
                            if (val != null)
                            {
                                instance.PreviousVersionKey = (Guid?)val;
                            }

                            break;
                        case "version":
                            r.Read();
                            val = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("version", context.JsonContext, instance, context));
                            if (val != null)
                            {
                                instance.VersionKey = (Guid?)val;
                            }

                            break;
                        case "sequence":
                            r.Read();
                            // The sequence is read as a nullable long, matching the Int64?
                            // property it is assigned to.
                            val = context.JsonContext.ReadElementUtil(r, typeof(long?), new JsonSerializationContext("sequence", context.JsonContext, instance, context));
                            if (val != null)
                            {
                                instance.VersionSequence = (Int64?)val;
                            }

                            break;
                        case "creationTimeModel":
                            r.Read();
                            // creationTimeModel is read as a non-nullable DateTimeOffset, while
                            // obsoletionTimeModel below is nullable, matching how Serialize treats
                            // them.
                            val = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, instance, context));
                            if (val != null)
                            {
                                instance.CreationTime = (DateTimeOffset)val;
                            }

                            break;
                        case "creationTime":
                            r.Read();
                            // The text form of the creation time goes into CreationTimeXml,
                            // separate from the CreationTime value above.
                            val = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("creationTime", context.JsonContext, instance, context));
                            if (val != null)
                            {
                                instance.CreationTimeXml = (String)val;
                            }

                            break;
                        case "obsoletionTimeModel":
                            r.Read();
                            val = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, instance, context));
                            if (val != null)
                            {
                                instance.ObsoletionTime = (DateTimeOffset?)val;
                            }

                            break;
                        case "obsoletionTime":
                            r.Read();
                            val = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("obsoletionTime", context.JsonContext, instance, context));
                            if (val != null)
                            {
                                instance.ObsoletionTimeXml = (String)val;
                            }

                            break;
                        case "createdByModel":
                            r.Read();
                            // Both provenance objects are read as full SecurityProvenance objects;
                            // their keys arrive separately under "createdBy" and "obsoletedBy".
                            val = context.JsonContext.ReadElementUtil(r, typeof(Security.SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, instance, context));
                            if (val != null)
                            {
                                instance.CreatedBy = (Security.SecurityProvenance)val;
                            }

                            break;
                        case "obsoletedByModel":
                            r.Read();
                            val = context.JsonContext.ReadElementUtil(r, typeof(Security.SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, instance, context));
                            if (val != null)
                            {
                                instance.ObsoletedBy = (Security.SecurityProvenance)val;
                            }

                            break;
                        case "createdBy":
                            r.Read();
                            val = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("createdBy", context.JsonContext, instance, context));
                            if (val != null)
                            {
                                instance.CreatedByKey = (Guid?)val;
                            }

                            break;
                        case "obsoletedBy":
                            r.Read();
                            val = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, instance, context));
                            if (val != null)
                            {
                                instance.ObsoletedByKey = (Guid?)val;
                            }

                            break;
                        case "id":
                            r.Read();
                            // The "id" value becomes the instance Key, the same key Serialize
                            // writes under "id".
                            val = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, instance, context));
                            if (val != null)
                            {
                                instance.Key = (Guid?)val;
                            }

                            break;
                        case "operation":
                            r.Read();
                            // The operation is read as the BatchOperationType enum and assigned by
                            // a direct cast.
                            val = context.JsonContext.ReadElementUtil(r, typeof(DataTypes.BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, instance, context));
                            if (val != null)
                            {
                                instance.BatchOperation = (DataTypes.BatchOperationType)val;
                            }

                            break;
                        default:
                            // Skip on a property name reads past that property's whole value,
                            // including nested objects or arrays, so unknown properties are
                            // ignored.
                            r.Skip();
                            break;
                    }
                }
                else if (r.TokenType == JsonToken.EndObject && r.Depth == parentDepth)
                {
                    // Only the EndObject at the depth found above ends this object; an EndObject
                    // that closes a nested value has a different depth.
                    return instance;
                }
                else
                {
                    // Any other token, such as an EndObject at the wrong depth, means the reader
                    // has left the expected property/value sequence.
                    throw new JsonSerializationException("JSON in invalid state");
                }
            }
            // If the input ends before the closing EndObject, the instance is returned with
            // whatever properties were read.
            return instance;
        }

        /// <summary>
        /// Create from a simple value
        /// </summary>
        public object FromSimpleValue(object o)
        {
            // Concept has no simple-value form here, so this method always returns null whatever
            // it is given.
            return null;
        }

        /// <summary>
        /// Get a simple value
        /// </summary>
        public object GetSimpleValue(object o)
        {
            // There is no simple value to produce either, so null is always returned, even for a
            // valid Concept.
            return null;
        }
    }
}
