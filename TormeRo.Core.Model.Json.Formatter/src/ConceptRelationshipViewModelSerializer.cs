/*
 * Converts ConceptRelationship objects to and from JSON, using the same context helpers and
 * property pattern as the reference-term formatter. Serialize emits the target concept,
 * relationship type, modification time, source, id and batch operation in that order. Key
 * properties are omitted when null. Related objects are either written, force-loaded by key and
 * cached onto the relationship, or recorded as misses on the context. Deserialize reads one JSON
 * object property by property, ignores unknown names, and hands the rest of the reader to another
 * formatter when "$type" binds to a different type.
 */
namespace TormeRo.Core.Model.Json.Formatter
{
    using System.Diagnostics.CodeAnalysis;
    using System;
    using TormeRo.Core.Model.Serialization;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using System.Linq;
    using System.Reflection;
    using TormeRo.Core.Model.DataTypes;
    using TormeRo.Core.ViewModel;
    using TormeRo.Core.ViewModel.Json;
    using TormeRo.Core.Model;
	using TormeRo.Core.Model.Attributes;

    /// <summary>
    /// Represents a JSON.NET serializer which can serialize and deserialize a <see cref="ConceptRelationship"/>
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ConceptRelationshipViewModelSerializer : IJsonViewModelTypeFormatter
    {

        // Binder
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary>
        /// Gets the handles type.
        /// </summary>
        public Type HandlesType
        {
            get
            {
                // Only the exact ConceptRelationship type is reported; other types named by
                // "$type" are routed through GetFormatter during Deserialize.
                return typeof(ConceptRelationship);
            }
        }

        /// <summary>
        /// Serialize the specified object
        /// </summary>
        public void Serialize(Newtonsoft.Json.JsonWriter w, object o, JsonSerializationContext context)
        {

            // Null input is rejected before the cast.
            if (o == null)
            {
                throw new ArgumentNullException("o");
            }

            ConceptRelationship obj = null;
            // A wrong runtime type becomes an ArgumentException that keeps the failed cast as its
            // inner exception.
            try
            {
                obj = (ConceptRelationship)o;
            }
            catch (Exception ex)
            {
                throw new ArgumentException(string.Format("Invalid type {0} provided, expected {1}", o.GetType(), typeof(ConceptRelationship)), ex);
            }

            // write property "targetConcept"
            if (context.ShouldSerialize("targetConcept"))
            {
                // Nothing is written for a missing target key; the property is left out of the
                // JSON entirely.
                if(obj.TargetConceptKey == null) { }
				else context.JsonContext.WritePropertyUtil(w, "targetConcept", obj.TargetConceptKey, context, false);
            }

            // Serialize property "targetConceptModel"
            if (context.ShouldSerialize("targetConceptModel"))
            {
                // If TargetConcept is not loaded, it is fetched only when a key exists and
                // ShouldForceLoad agrees for this property and object key; otherwise the property
                // is skipped.
                if ( obj.TargetConcept == null)
                {
                    if (obj.TargetConceptKey != null && context.ShouldForceLoad("targetConceptModel", obj.Key))
                    {
						// On success the loaded Concept is assigned to obj, so the relationship
						// passed in is modified by serializing it. On failure the context records
						// a miss, and no "targetConceptModel" is written.
						var val = obj.LoadProperty<Concept>("TargetConcept", false, null);
						if(val != null)
						{
						    obj.TargetConcept = val;
						    context.JsonContext.WritePropertyUtil(w, "targetConceptModel", obj.TargetConcept, context, false);

						}
						else
							context.RegisterMissTarget("targetConceptModel", obj.Key.GetValueOrDefault());
                    }
                }
                else context.JsonContext.WritePropertyUtil(w, "targetConceptModel", obj.TargetConcept, context, false);
            }

            // write property "relationshipType"
            if (context.ShouldSerialize("relationshipType"))
            {
                if(obj.RelationshipTypeKey == null) { }
				else context.JsonContext.WritePropertyUtil(w, "relationshipType", obj.RelationshipTypeKey, context, false);
            }

            // Serialize property "relationshipTypeModel"
            if (context.ShouldSerialize("relationshipTypeModel"))
            {
                // Same fetch, cache or record-miss steps as for the target concept, with
                // ConceptRelationshipType as the loaded type.
                if ( obj.RelationshipType == null)
                {
                    if (obj.RelationshipTypeKey != null && context.ShouldForceLoad("relationshipTypeModel", obj.Key))
                    {
						var val = obj.LoadProperty<ConceptRelationshipType>("RelationshipType", false, null);
						if(val != null)
						{
						    obj.RelationshipType = val;
						    context.JsonContext.WritePropertyUtil(w, "relationshipTypeModel", obj.RelationshipType, context, false);

						}
						else
							context.RegisterMissTarget("relationshipTypeModel", obj.Key.GetValueOrDefault());
                    }
                }
                else context.JsonContext.WritePropertyUtil(w, "relationshipTypeModel", obj.RelationshipType, context, false);
            }

            // write property "modifiedOn"
            if (context.ShouldSerialize("modifiedOn"))
            {
				// modifiedOn is written unconditionally once allowed; there is no null test here.
				context.JsonContext.WritePropertyUtil(w, "modifiedOn", obj.ModifiedOn, context, false);
            }

            // write property "source"
            if (context.ShouldSerialize("source"))
            {
				if(obj.SourceEntityKey == null) { }
				else context.JsonContext.WritePropertyUtil(w, "source", obj.SourceEntityKey, context, false);
            }

            // Serialize property "sourceModel"
            if (context.ShouldSerialize("sourceModel"))
            {
                // The source side repeats the pattern and loads a Concept by SourceEntityKey.
                if ( obj.SourceEntity == null)
                {
                    if (obj.SourceEntityKey != null && context.ShouldForceLoad("sourceModel", obj.Key))
                    {
						var val = obj.LoadProperty<Concept>("SourceEntity", false, null);
						if(val != null)
						{
						    obj.SourceEntity = val;
						    context.JsonContext.WritePropertyUtil(w, "sourceModel", obj.SourceEntity, context, false);

						}
						else
							context.RegisterMissTarget("sourceModel", obj.Key.GetValueOrDefault());
                    }
                }
                else context.JsonContext.WritePropertyUtil(w, "sourceModel", obj.SourceEntity, context, false);
            }

            // write property "id"
            if (context.ShouldSerialize("id"))
            {
                if(obj.Key == null) { }
				else context.JsonContext.WritePropertyUtil(w, "id", obj.Key, context, false);
            }

            // write property "operation"
            if (context.ShouldSerialize("operation"))
            {
				// The batch operation is written whenever allowed, whatever its value.
				context.JsonContext.WritePropertyUtil(w, "operation", obj.BatchOperation, context, false);
            }

        }

        /// <summary>
        /// Deserialize the specified object
        /// </summary>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // Values read from the JSON are assigned onto this new instance; fields not present
            // keep the constructor's defaults.
            ConceptRelationship retVal = new ConceptRelationship();

            // The loop ends on the EndObject whose depth equals dpth. Starting on StartObject at
            // depth 2, the closing brace is at depth 2. Starting on a property name at depth 3,
            // dpth is lowered to 2 so the same brace still matches.
            int dpth = r.Depth;

            if (r.TokenType != JsonToken.StartObject)
                dpth--; // Don't read the first element

            object itm = null;

            // After each case the reader rests on the end of the consumed value, so the next token
            // must be a property name or the matching EndObject; anything else raises
            // JsonSerializationException.
            while (r.Read())
            {
                if (r.TokenType == JsonToken.PropertyName)
                {
                    switch ((string)r.Value)
                    {
                        case "$type":
                            // The type name read here is bound with a fixed assembly name. A
                            // different type hands the reader to that type's formatter and returns
                            // its result instead of retVal, discarding earlier properties. A
                            // result that is not a ConceptRelationship fails the cast.
                            var binderType = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            if (binderType != typeof(ConceptRelationship))
                                return (ConceptRelationship)context.JsonContext.GetFormatter(binderType).Deserialize(r, binderType, context);
                            break;
                        case "targetConcept":
                            // Each case first steps onto the value, then reads it as the expected
                            // type under a child context named for the property with retVal as
                            // parent. A null result leaves the target field unchanged.
                            r.Read(); itm = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("targetConcept", context.JsonContext, retVal, context));
                            if (itm != null)
                                retVal.TargetConceptKey = (Guid?)itm;
                            break;
                        case "targetConceptModel":
                            r.Read(); itm = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("targetConceptModel", context.JsonContext, retVal, context));
                            if (itm != null)
                                retVal.TargetConcept = (Concept)itm;
                            break;
                        case "relationshipType":
                            r.Read(); itm = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("relationshipType", context.JsonContext, retVal, context));
                            if (itm != null)
                                retVal.RelationshipTypeKey = (Guid?)itm;
                            break;
                        case "relationshipTypeModel":
                            r.Read(); itm = context.JsonContext.ReadElementUtil(r, typeof(ConceptRelationshipType), new JsonSerializationContext("relationshipTypeModel", context.JsonContext, retVal, context));
                            if (itm != null)
                                retVal.RelationshipType = (ConceptRelationshipType)itm;
                            break;
                        case "source":
                            r.Read(); itm = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("source", context.JsonContext, retVal, context));
                            if (itm != null)
                                retVal.SourceEntityKey = (Guid?)itm;
                            break;
                        case "sourceModel":
                            r.Read(); itm = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("sourceModel", context.JsonContext, retVal, context));
                            if (itm != null)
                                retVal.SourceEntity = (Concept)itm;
                            break;
                        case "id":
                            r.Read(); itm = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
                            if (itm != null)
                                retVal.Key = (Guid?)itm;
                            break;
                        case "operation":
                            // A null result keeps the default batch operation; otherwise the boxed
                            // value is unboxed to BatchOperationType.
                            r.Read(); itm = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
                            if (itm != null)
                                retVal.BatchOperation = (BatchOperationType)itm;
                            break;
                        default:
                            // Unrecognised properties are skipped together with their full value,
                            // nested content included.
                            r.Skip();
                            break;
                    }
                }
                else if (r.TokenType == JsonToken.EndObject && r.Depth == dpth)
                {
                    return retVal;
                }
                else
                {
                    throw new JsonSerializationException("JSON in invalid state");
                }
            }
            // Only reached when the input ends before the object's closing brace, in which case
            // the fields read so far are returned.
            return retVal;
        }

        /// <summary>
        /// Convert from what it is in the model to what we should serialize in Xml
        /// </summary>
        public object FromSimpleValue(object o)
        {
            // Returns null for any input; GetSimpleValue below does the same, so no simple value
            // is produced for a ConceptRelationship.
            return null;
        }
        /// <summary>
        /// Get a simple value from the specified complex object
        /// </summary>
        public object GetSimpleValue(object o)
        {
            return null;
        }
    }
}
