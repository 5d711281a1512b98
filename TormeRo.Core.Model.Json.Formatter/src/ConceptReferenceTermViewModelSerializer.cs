/*
 * Converts ConceptReferenceTerm objects to and from JSON through the shared
 * JsonSerializationContext helpers. Serialize writes each property the context allows, in a fixed
 * order. It writes keys only when they are set. For a related object that is not loaded, it asks
 * the context whether to load it by key, and caches any object it loads back onto the term.
 * Deserialize walks the properties of one JSON object and reads each known one through
 * ReadElementUtil with a child context. It skips unknown properties and hands off to another
 * formatter when "$type" names a different type. The two simple-value conversions return null.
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
    /// Represents a JSON.NET serializer which can serialize and deserialize a <see cref="ConceptReferenceTerm"/>
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ConceptReferenceTermViewModelSerializer : IJsonViewModelTypeFormatter
    {

        // Binder
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary>
        /// Gets the handles type.
        /// </summary>
        public Type HandlesType
        {
            // Only ConceptReferenceTerm itself is reported here. Subtypes named by "$type" are
            // passed to their own formatter in Deserialize.
            get
            {
                return typeof(ConceptReferenceTerm);
            }
        }

        /// <summary>
        /// Serialize the specified object
        /// </summary>
        public void Serialize(Newtonsoft.Json.JsonWriter w, object o, JsonSerializationContext context)
        {

            // A null object throws here instead of producing an empty JSON object.
            if (o == null)
            {
                throw new ArgumentNullException("o");
            }

            ConceptReferenceTerm obj = null;
            // The cast is wrapped so that an object of the wrong type surfaces as an
            // ArgumentException naming both types, with the cast failure kept as the inner
            // exception.
            try
            {
                obj = (ConceptReferenceTerm)o;
            }
            catch (Exception ex)
            {
                throw new ArgumentException(string.Format("Invalid type {0} provided, expected {1}", o.GetType(), typeof(ConceptReferenceTerm)), ex);
            }

            // write property "term"
            if (context.ShouldSerialize("term"))
            {
                // A null key writes nothing, so "term" is absent from the output rather than
                // written as null; "relationshipType", "source" and "id" follow the same rule.
                if(obj.ReferenceTermKey == null) { }
				else context.JsonContext.WritePropertyUtil(w, "term", obj.ReferenceTermKey, context, false);
            }

            // Serialize property "termModel"
            if (context.ShouldSerialize("termModel"))
            {
                // A related object already present is written as is. When it is absent, something
                // is written only if a key exists and the context asks for a forced load for this
                // property and this object's key.
                if ( obj.ReferenceTerm == null)
                {
                    if (obj.ReferenceTermKey != null && context.ShouldForceLoad("termModel", obj.Key))
                    {
						// A loaded object is stored on the term being serialized, so serializing
						// changes obj and later reads of ReferenceTerm see it. When nothing loads,
						// the miss is recorded with the context and no property is written.
						var val = obj.LoadProperty<ReferenceTerm>("ReferenceTerm", false, null);
						if(val != null)
						{
						    obj.ReferenceTerm = val;
						    context.JsonContext.WritePropertyUtil(w, "termModel", obj.ReferenceTerm, context, false);

						}
						else
							context.RegisterMissTarget("termModel", obj.Key.GetValueOrDefault());
                    }
                }
                else context.JsonContext.WritePropertyUtil(w, "termModel", obj.ReferenceTerm, context, false);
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
                // Same load-or-record-miss sequence as for "termModel", applied to the
                // relationship type.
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
				// Written whenever the context allows it, with no null check, unlike the key
				// properties.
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
                // Same sequence again; the source entity is loaded as a Concept.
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
				// Like modifiedOn, the batch operation is written without any null check.
				context.JsonContext.WritePropertyUtil(w, "operation", obj.BatchOperation, context, false);
            }

        }

        /// <summary>
        /// Deserialize the specified object
        /// </summary>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // Properties are filled on this fresh instance as they are read; any property missing
            // from the JSON keeps the value the constructor gave it.
            ConceptReferenceTerm retVal = new ConceptReferenceTerm();

            // dpth is the depth at which this object's closing EndObject will appear. If the
            // reader sits on StartObject at depth 0, the closing EndObject is also at depth 0. If
            // a caller has already moved past StartObject, for example onto a property name at
            // depth 1, the decrement gives 0 again, so the loop still stops at the right brace.
            int dpth = r.Depth;

            if (r.TokenType != JsonToken.StartObject)
                dpth--; // Don't read the first element

            // Reused by every case; each case overwrites it before testing it.
            object itm = null;

            // Each case leaves the reader on the last token of the value it consumed, so the next
            // Read lands on the next property name or on a closing brace. Any other token,
            // including an EndObject at a different depth, throws.
            while (r.Read())
            {
                if (r.TokenType == JsonToken.PropertyName)
                {
                    switch ((string)r.Value)
                    {
                        case "$type":
                            // m_binder resolves the type name against a fixed assembly name. When
                            // the name is another type, that type's formatter continues from the
                            // same reader position and its result replaces retVal. Any properties
                            // already read are dropped, and the cast throws if the result is not a
                            // ConceptReferenceTerm.
                            var binderType = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            if (binderType != typeof(ConceptReferenceTerm))
                                return (ConceptReferenceTerm)context.JsonContext.GetFormatter(binderType).Deserialize(r, binderType, context);
                            break;
                        case "term":
                            // r.Read moves from the property name onto its value. The child
                            // context carries the property name and retVal as its parent. A null
                            // result leaves the key untouched. Every case below follows this
                            // pattern.
                            r.Read(); itm = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("term", context.JsonContext, retVal, context));
                            if (itm != null)
                                retVal.ReferenceTermKey = (Guid?)itm;
                            break;
                        case "termModel":
                            r.Read(); itm = context.JsonContext.ReadElementUtil(r, typeof(ReferenceTerm), new JsonSerializationContext("termModel", context.JsonContext, retVal, context));
                            if (itm != null)
                                retVal.ReferenceTerm = (ReferenceTerm)itm;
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
                            // The boxed value is unboxed to the enum; a null result keeps the
                            // default BatchOperation.
                            r.Read(); itm = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
                            if (itm != null)
                                retVal.BatchOperation = (BatchOperationType)itm;
                            break;
                        default:
                            // Skip on a property name moves past its whole value, including nested
                            // objects or arrays, so unknown properties are ignored without
                            // upsetting the depth check.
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
            // Reached only if the reader runs out of tokens before the closing brace; the partly
            // filled object is returned and no error is raised.
            return retVal;
        }

        /// <summary>
        /// Convert from what it is in the model to what we should serialize in Xml
        /// </summary>
        public object FromSimpleValue(object o)
        {
            // Both simple-value conversions return null for any input, so this formatter gives
            // ConceptReferenceTerm no simple-value form.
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
