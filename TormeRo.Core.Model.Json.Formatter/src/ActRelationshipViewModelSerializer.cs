/*
 * Converts ActRelationship instances to and from JSON view-model objects, and the JsonContext
 * picks this formatter through HandlesType. Serialize writes each property only when the context
 * selects its JSON name and skips null values. The related classification, relationship type,
 * target act and source act are written from what v already holds or, when the context asks,
 * loaded through their keys first. Loaded models are stored back on v. Deserialize reads one JSON
 * object property by property into a new ActRelationship and skips unknown names. A "$type" that
 * names another type passes the rest of the object to that type's formatter.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model;
using TormeRo.Core.Model.Acts;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Interfaces;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// View model serializer for the ActRelationship class
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ActRelationshipViewModelSerializer : IJsonViewModelTypeFormatter
    {
        /// <summary>
        /// Used only by Deserialize, to resolve "$type" values against a fixed assembly-qualified
        /// name.
        /// </summary>
        private readonly ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary>
        /// Handles the type
        /// </summary>
        public Type HandlesType => typeof(ActRelationship);	

        /// <summary>
        /// Serialize 
        /// </summary>
        public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
        {
            // Without this check a null would pass the cast and then fail on the first property
            // access, so it is rejected here with the argument's name.
            if (o == null) throw new ArgumentNullException(nameof(o));
            ActRelationship v = null;
            // ActRelationship and its subclasses pass the cast. Any other type becomes an
            // ArgumentException that names both types and wraps the InvalidCastException.
            try { v = (ActRelationship)o; }
            catch (Exception e) { throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(ActRelationship)}", e); }

            // Properties are written in this fixed order. Here classificationModel comes before
            // its key "classification", unlike the target, relationship type and source pairs,
            // where the key is written first.
            if (context.ShouldSerialize("classificationModel"))
            {
                // A load is attempted only if nothing is held, ClassificationKey has a value and
                // ShouldForceLoad agrees for this relationship's Key. A model that is already held
                // is written without any load.
                if (v.Classification == null && v.ClassificationKey.HasValue && context.ShouldForceLoad("classificationModel", v.Key))
                {
                    var loaded = v.LoadProperty<Concept>(nameof(ActRelationship.Classification));
                    // A null load writes nothing and registers the miss under v.Key, or under
                    // Guid's default value when v has no key.
                    if (loaded != null)
                    {
                        // Storing the loaded Concept on v changes the caller's instance, so later
                        // use of v sees the model without another load.
                        v.Classification = loaded;
                        context.JsonContext.WritePropertyUtil(w, "classificationModel", v.Classification, context);
                    }
                    else
                        context.RegisterMissTarget("classificationModel", v.Key.GetValueOrDefault());
                }
                else if (v.Classification != null)
                    context.JsonContext.WritePropertyUtil(w, "classificationModel", v.Classification, context);
            }
            // NegationIndicator is written only when it has a value. Deserialize reads it back as
            // Boolean?, so an absent value stays absent rather than becoming false.
            if (context.ShouldSerialize("negationInd"))
            {
                if (v.NegationIndicator != null)
                    context.JsonContext.WritePropertyUtil(w, "negationInd", v.NegationIndicator, context);
            }
            if (context.ShouldSerialize("externId"))
            {
                if (v.ExternalKey != null)
                    context.JsonContext.WritePropertyUtil(w, "externId", v.ExternalKey, context);
            }
            if (context.ShouldSerialize("classification"))
            {
                if (v.ClassificationKey != null)
                    context.JsonContext.WritePropertyUtil(w, "classification", v.ClassificationKey, context);
            }
            if (context.ShouldSerialize("target"))
            {
                if (v.TargetActKey != null)
                    context.JsonContext.WritePropertyUtil(w, "target", v.TargetActKey, context);
            }
            if (context.ShouldSerialize("targetModel"))
            {
                if (v.TargetAct == null && v.TargetActKey.HasValue && context.ShouldForceLoad("targetModel", v.Key))
                {
                    // The loaded target Act goes through ApplyPrivacyPolicies before the null
                    // test, and that result is what is stored and written. The Concept loads for
                    // classification and relationship type have no such step.
                    var loaded = v.LoadProperty<Act>(nameof(ActRelationship.TargetAct)).ApplyPrivacyPolicies();
                    if (loaded != null)
                    {
                        v.TargetAct = loaded;
                        context.JsonContext.WritePropertyUtil(w, "targetModel", v.TargetAct, context);
                    }
                    else
                        context.RegisterMissTarget("targetModel", v.Key.GetValueOrDefault());
                }
                else if (v.TargetAct != null)
                    context.JsonContext.WritePropertyUtil(w, "targetModel", v.TargetAct, context);
            }
            if (context.ShouldSerialize("relationshipType"))
            {
                if (v.RelationshipTypeKey != null)
                    context.JsonContext.WritePropertyUtil(w, "relationshipType", v.RelationshipTypeKey, context);
            }
            if (context.ShouldSerialize("relationshipTypeModel"))
            {
                // Same three-way choice as for classificationModel: write what is held, load by
                // RelationshipTypeKey when allowed, or register a miss.
                if (v.RelationshipType == null && v.RelationshipTypeKey.HasValue && context.ShouldForceLoad("relationshipTypeModel", v.Key))
                {
                    var loaded = v.LoadProperty<Concept>(nameof(ActRelationship.RelationshipType));
                    if (loaded != null)
                    {
                        v.RelationshipType = loaded;
                        context.JsonContext.WritePropertyUtil(w, "relationshipTypeModel", v.RelationshipType, context);
                    }
                    else
                        context.RegisterMissTarget("relationshipTypeModel", v.Key.GetValueOrDefault());
                }
                else if (v.RelationshipType != null)
                    context.JsonContext.WritePropertyUtil(w, "relationshipTypeModel", v.RelationshipType, context);
            }
            // Sequence here is null-tested and read back as Int64?, so a relationship without a
            // sequence omits the property entirely.
            if (context.ShouldSerialize("sequence"))
            {
                if (v.Sequence != null)
                    context.JsonContext.WritePropertyUtil(w, "sequence", v.Sequence, context);
            }
            // ModifiedOn, and BatchOperation further down, have no null test and appear whenever
            // they are selected.
            if (context.ShouldSerialize("modifiedOn"))
            {
                context.JsonContext.WritePropertyUtil(w, "modifiedOn", v.ModifiedOn, context);
            }
            if (context.ShouldSerialize("source"))
            {
                if (v.SourceEntityKey != null)
                    context.JsonContext.WritePropertyUtil(w, "source", v.SourceEntityKey, context);
            }
            if (context.ShouldSerialize("sourceModel"))
            {
                if (v.SourceEntity == null && v.SourceEntityKey.HasValue && context.ShouldForceLoad("sourceModel", v.Key))
                {
                    // The source Act follows the same path as the target: load,
                    // ApplyPrivacyPolicies, then store and write, or register a miss if the result
                    // is null.
                    var loaded = v.LoadProperty<Act>(nameof(ActRelationship.SourceEntity)).ApplyPrivacyPolicies();
                    if (loaded != null)
                    {
                        v.SourceEntity = loaded;
                        context.JsonContext.WritePropertyUtil(w, "sourceModel", v.SourceEntity, context);
                    }
                    else
                        context.RegisterMissTarget("sourceModel", v.Key.GetValueOrDefault());
                }
                else if (v.SourceEntity != null)
                    context.JsonContext.WritePropertyUtil(w, "sourceModel", v.SourceEntity, context);
            }
            // id is written only when Key has a value. The same Key also tags every miss
            // registered above.
            if (context.ShouldSerialize("id"))
            {
                if (v.Key != null)
                    context.JsonContext.WritePropertyUtil(w, "id", v.Key, context);
            }
            if (context.ShouldSerialize("operation"))
            {
                context.JsonContext.WritePropertyUtil(w, "operation", v.BatchOperation, context);
            }
        }

        /// <summary>
        /// Deserialize from JSON
        /// </summary>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {

		    // Deserialize always returns a new ActRelationship, or another type's result when
		    // "$type" redirects. Properties that are missing or null keep the starting value of
		    // the new instance.
		    var retVal = new ActRelationship();
            // depth should match the depth of the object's EndObject. On StartObject at depth d
            // that is d. If the reader is already one level inside the object, the decrement below
            // brings it back to d. For example, a reader on a property name at depth 3 gives depth
            // 2.
            var depth = r.Depth;
            if(r.TokenType != JsonToken.StartObject) depth--;
            Object value = null;
            // Only property names and this object's own EndObject are allowed here. Any other
            // token throws JsonSerializationException. If the reader runs out before EndObject,
            // the partly filled object is returned.
            while (r.Read()) {
                if(r.TokenType == JsonToken.PropertyName)
                    switch (r.Value as string) {
                        // The "$type" value is read with ReadAsString and bound. If it names a
                        // type other than ActRelationship, that type's formatter continues from
                        // the current position, and properties already read into retVal are lost.
                        case "$type":
                            var type = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            if(type != typeof(ActRelationship))
                                return context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
                            break;

                        case "classificationModel":
                            // Each case steps onto the property's value, then reads it as the
                            // listed type under a child context that carries the property name and
                            // retVal as parent.
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("classificationModel", context.JsonContext, retVal, context));
                            // A null result is skipped rather than assigned, so
                            // "classificationModel": null leaves Classification as it was.
                            if (value != null)
                                retVal.Classification = (Concept)value;
                            break;

                        case "negationInd":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Boolean?), new JsonSerializationContext("negationInd", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.NegationIndicator = (Boolean?)value;
                            break;

                        case "externId":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("externId", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.ExternalKey = (String)value;
                            break;

                        case "classification":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("classification", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.ClassificationKey = (Guid?)value;
                            break;

                        case "target":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("target", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.TargetActKey = (Guid?)value;
                            break;

                        case "targetModel":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Act), new JsonSerializationContext("targetModel", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.TargetAct = (Act)value;
                            break;

                        case "relationshipType":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("relationshipType", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.RelationshipTypeKey = (Guid?)value;
                            break;

                        case "relationshipTypeModel":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("relationshipTypeModel", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.RelationshipType = (Concept)value;
                            break;

                        case "sequence":
                            r.Read();
                            // Both the read type and the cast are Int64?, so a JSON integer lands
                            // in Sequence and a JSON null leaves it unset.
                            value = context.JsonContext.ReadElementUtil(r, typeof(Int64?), new JsonSerializationContext("sequence", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.Sequence = (Int64?)value;
                            break;

                        case "source":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("source", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.SourceEntityKey = (Guid?)value;
                            break;

                        case "sourceModel":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Act), new JsonSerializationContext("sourceModel", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.SourceEntity = (Act)value;
                            break;

                        case "id":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.Key = (Guid?)value;
                            break;

                        case "operation":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.BatchOperation = (BatchOperationType)value;
                            break;

                        default:
                            // Skip on a property name consumes the entire value, nested objects
                            // and arrays included, so unknown properties are ignored and reading
                            // resumes at the next name.
                            r.Skip();
                            break;
					}
                else if(r.TokenType == JsonToken.EndObject && r.Depth == depth) return retVal;
				else throw new JsonSerializationException("JSON in invalid state");
			}
			return retVal;
        }

        /// <summary>
        /// Converts <paramref name="o"/> from simple format into complex
        /// </summary>
        public object FromSimpleValue(object o)
        {
            // No simple-value conversion exists for this type: null is returned for any o.
            return null;
        }

        /// <summary>
        /// Converts <paramref name="o"/> to simple representation
        /// </summary>
        public object GetSimpleValue(object o)
        {
            // Null is returned for every input, matching FromSimpleValue.
            return null;
        }
    }
}
