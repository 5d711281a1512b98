/*
 * Converts ConceptTag objects to and from JSON with Newtonsoft's streaming JsonWriter and
 * JsonReader, one property at a time, using the context's JsonContext helpers to write and read
 * each value. Serialize writes a property only when the JsonSerializationContext asks for it and
 * the value is present. It can lazy-load linked source and provenance objects, and it stores them
 * back on the instance it was given. Deserialize walks the tokens of one JSON object and maps
 * known property names onto a new ConceptTag, skipping unknown ones and handing off to another
 * formatter when "$type" names a different type. FromSimpleValue and GetSimpleValue map a tag to
 * and from its Value alone.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Entities;
using TormeRo.Core.Model.Security;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using System;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// Represents a JSON serializer for concept tags
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class ConceptTagViewModelSerializer : IJsonViewModelTypeFormatter
    {
        /// <summary>
        /// Resolves "$type" names to CLR types in Deserialize, which is this field's only use; it
        /// is created once per formatter instance.
        /// </summary>
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();
        /// <summary>
        /// The type which this formatter handles
        /// </summary>
        public Type HandlesType
        {
            get
            {
                // Deserialize compares a bound "$type" against this same type to decide whether to
                // hand off to another formatter.
                return typeof(ConceptTag);
            }
        }
        /// <summary>
        /// Serialize the specified object
        /// </summary>
        public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
        {
            if (o == null) throw new ArgumentNullException(nameof(o));
            ConceptTag instance = null;
            // A wrong-typed object makes the cast throw, and that error is rewrapped as an
            // ArgumentException naming both the given and the expected type.
            try { instance = (ConceptTag)o; }
            catch (Exception e){ throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(ConceptTag)}", e); }

            // Each block below follows one pattern: the context decides by JSON name whether the
            // property is wanted, and a null or missing value writes nothing at all rather than a
            // JSON null, so readers must treat absent properties as unset.
            if(context.ShouldSerialize("key")) {
                if (instance.TagKey == null)
                {
                }
                else context.JsonContext.WritePropertyUtil(w, "key", instance.TagKey, context, false);
            }
            if(context.ShouldSerialize("value")) {
                if (instance.Value == null)
                {
                }
                else context.JsonContext.WritePropertyUtil(w, "value", instance.Value, context, false);
            }
            // Plain names such as "source" carry a Guid key, while the matching "...Model" name
            // carries the full object; both may appear in the same output.
            if(context.ShouldSerialize("source")) {
                if (!instance.SourceEntityKey.HasValue)
                {
                }
                else context.JsonContext.WritePropertyUtil(w, "source", instance.SourceEntityKey, context, false);
            }
            if(context.ShouldSerialize("sourceModel")) {
                if (instance.SourceEntity == null)
                {
                    // When the linked entity is not in memory, it is loaded only if its key is
                    // known and the context asks for a forced load for this tag's Key; otherwise
                    // the property is silently left out.
                    if (instance.SourceEntityKey.HasValue && context.ShouldForceLoad("sourceModel", instance.Key))
                    {
                        // The loaded entity passes through ApplyPrivacyPolicies before use, and a
                        // null result from that chain counts as a failed load.
                        var prop = instance.LoadProperty<Entity>("SourceEntity").ApplyPrivacyPolicies();
                        // A failed load is recorded with RegisterMissTarget under this tag's Key,
                        // or under Guid.Empty when the tag has no key.
                        if (prop != null)
                        {
                            // Storing the loaded entity back on the instance changes the caller's
                            // object, and a later pass will find it in memory instead of loading
                            // it again.
                            instance.SourceEntity = prop;
                            context.JsonContext.WritePropertyUtil(w, "sourceModel", instance.SourceEntity, context, false);
                        }
                        else
                            context.RegisterMissTarget("sourceModel", instance.Key ?? Guid.Empty);
                    }
                }
                else context.JsonContext.WritePropertyUtil(w, "sourceModel", instance.SourceEntity, context, false);
            }
            // CreationTime is written whenever it is requested, with no presence check, unlike the
            // nullable ObsoletionTime below.
            if(context.ShouldSerialize("creationTimeModel")) {
                    context.JsonContext.WritePropertyUtil(w, "creationTimeModel", instance.CreationTime, context, false);
            }
            // The "...Model" names carry DateTimeOffset values, while the plain names carry the
            // string forms held in CreationTimeXml and ObsoletionTimeXml.
            if(context.ShouldSerialize("creationTime")) {
                if (instance.CreationTimeXml == null)
                {
                }
                else context.JsonContext.WritePropertyUtil(w, "creationTime", instance.CreationTimeXml, context, false);
            }
            if(context.ShouldSerialize("obsoletionTimeModel")) {
                if (!instance.ObsoletionTime.HasValue)
                {
                }
                else context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", instance.ObsoletionTime, context, false);
            }
            if(context.ShouldSerialize("obsoletionTime")) {
                if (instance.ObsoletionTimeXml == null)
                {
                }
                else context.JsonContext.WritePropertyUtil(w, "obsoletionTime", instance.ObsoletionTimeXml, context, false);
            }
            if(context.ShouldSerialize("createdByModel")) {
                if (instance.CreatedBy == null)
                {
                    // Same lazy-load scheme as the source entity, loading a SecurityProvenance
                    // through LoadProperty and setting CreatedBy on the instance before writing
                    // it.
                    if (instance.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", instance.Key))
                    {
                        var prop = instance.LoadProperty<SecurityProvenance>("CreatedBy");
                        if (prop != null)
                        {
                            instance.CreatedBy = prop;
                            context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false);
                        }
                        else
                            context.RegisterMissTarget("createdByModel", instance.Key ?? Guid.Empty);
                    }
                }
                else context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false);
            }
            if(context.ShouldSerialize("obsoletedByModel")) {
                if (instance.ObsoletedBy == null)
                {
                    // Mirrors the createdByModel branch for the obsoleting provenance, keyed by
                    // ObsoletedByKey.
                    if (instance.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", instance.Key))
                    {
                        var prop = instance.LoadProperty<SecurityProvenance>("ObsoletedBy");
                        if (prop != null)
                        {
                            instance.ObsoletedBy = prop;
                            context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false);
                        }
                        else
                            context.RegisterMissTarget("obsoletedByModel", instance.Key ?? Guid.Empty);
                    }
                }
                else context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false);
            }
            if(context.ShouldSerialize("createdBy")) {
                if (!instance.CreatedByKey.HasValue)
                {
                }
                else context.JsonContext.WritePropertyUtil(w, "createdBy", instance.CreatedByKey, context, false);
            }
            if(context.ShouldSerialize("obsoletedBy")) {
                if (!instance.ObsoletedByKey.HasValue)
                {
                }
                else context.JsonContext.WritePropertyUtil(w, "obsoletedBy", instance.ObsoletedByKey, context, false);
            }
            if(context.ShouldSerialize("id")) {
                if (!instance.Key.HasValue)
                {
                }
                else context.JsonContext.WritePropertyUtil(w, "id", instance.Key, context, false);
            }
            // BatchOperation is written whenever it is requested, with no presence check.
            if(context.ShouldSerialize("operation")) {
                    context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation, context, false);
            }
        }
        /// <summary>
        /// Deserializes the object from the specified type
        /// </summary>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // Properties absent from the JSON keep whatever defaults a new ConceptTag has.
            ConceptTag retVal = new ConceptTag();
            // startDepth becomes the depth of the EndObject that closes this object. On a
            // StartObject at depth 0 the closing EndObject is also at depth 0. If the reader is
            // already inside the object, for example on a property name at depth 1, the decrement
            // below gives 0 as well.
            var startDepth = r.Depth;
            if (r.TokenType != JsonToken.StartObject) startDepth--;
            object tpValue = null;
            while(r.Read()) {
                // Between values only a property name or this object's closing EndObject is
                // expected; any other token raises a JsonSerializationException.
                if (r.TokenType == JsonToken.PropertyName)
                {
                    switch(r.Value as string)
                    {
                        case "$type":
                            // When "$type" names another type, that type's formatter reads the
                            // rest of the object from the current reader position, and its result
                            // is returned directly. The result is cast to ConceptTag, so the named
                            // type must be ConceptTag or derive from it.
                            var type = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            if(type != typeof(ConceptTag)) return (ConceptTag)context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
                            break;
                        case "key":
                            // Each case first calls Read to move from the property name onto its
                            // value token. It then reads the value with a child context named for
                            // the property and owning retVal.
                            r.Read();
                            tpValue = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("key", context.JsonContext, retVal, context));
                            // A null result, including a JSON null, leaves the property at its
                            // default instead of clearing it; the same holds in every case below.
                            if(tpValue != null)
                                retVal.TagKey = (System.String)tpValue;
                            break;
                        case "value":
                            r.Read();
                            tpValue = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("value", context.JsonContext, retVal, context));
                            if(tpValue != null)
                                retVal.Value = (System.String)tpValue;
                            break;
                        case "source":
                            r.Read();
                            tpValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<Guid>), new JsonSerializationContext("source", context.JsonContext, retVal, context));
                            if(tpValue != null)
                                retVal.SourceEntityKey = (System.Nullable<Guid>)tpValue;
                            break;
                        case "sourceModel":
                            r.Read();
                            tpValue = context.JsonContext.ReadElementUtil(r, typeof(Entity), new JsonSerializationContext("sourceModel", context.JsonContext, retVal, context));
                            if(tpValue != null)
                                retVal.SourceEntity = (Entity)tpValue;
                            break;
                        case "creationTimeModel":
                            r.Read();
                            tpValue = context.JsonContext.ReadElementUtil(r, typeof(System.DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
                            if(tpValue != null)
                                retVal.CreationTime = (System.DateTimeOffset)tpValue;
                            break;
                        case "creationTime":
                            r.Read();
                            tpValue = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
                            if(tpValue != null)
                                retVal.CreationTimeXml = (System.String)tpValue;
                            break;
                        case "obsoletionTimeModel":
                            r.Read();
                            tpValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<DateTimeOffset>), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
                            if(tpValue != null)
                                retVal.ObsoletionTime = (System.Nullable<DateTimeOffset>)tpValue;
                            break;
                        case "obsoletionTime":
                            r.Read();
                            tpValue = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
                            if(tpValue != null)
                                retVal.ObsoletionTimeXml = (System.String)tpValue;
                            break;
                        case "createdByModel":
                            r.Read();
                            tpValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
                            if(tpValue != null)
                                retVal.CreatedBy = (SecurityProvenance)tpValue;
                            break;
                        case "obsoletedByModel":
                            r.Read();
                            tpValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
                            if(tpValue != null)
                                retVal.ObsoletedBy = (SecurityProvenance)tpValue;
                            break;
                        case "createdBy":
                            r.Read();
                            tpValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<Guid>), new JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
                            if(tpValue != null)
                                retVal.CreatedByKey = (System.Nullable<Guid>)tpValue;
                            break;
                        case "obsoletedBy":
                            r.Read();
                            tpValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<Guid>), new JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
                            if(tpValue != null)
                                retVal.ObsoletedByKey = (System.Nullable<Guid>)tpValue;
                            break;
                        case "id":
                            r.Read();
                            tpValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<Guid>), new JsonSerializationContext("id", context.JsonContext, retVal, context));
                            if(tpValue != null)
                                retVal.Key = (System.Nullable<Guid>)tpValue;
                            break;
                        case "operation":
                            r.Read();
                            tpValue = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
                            if(tpValue != null)
                                retVal.BatchOperation = (BatchOperationType)tpValue;
                            break;
                        default:
                            // Skip on a property name consumes that property's value, including a
                            // nested object or array, so unknown properties are ignored without
                            // breaking the token walk.
                            r.Skip();break;
                    }
                }
                else if (r.TokenType == JsonToken.EndObject && r.Depth == startDepth) return retVal;
                else throw new JsonSerializationException("JSON in invalid state");
            }
            // Reached only if the reader runs out of tokens before the closing EndObject; the
            // partly filled object is returned as it stands.
            return retVal;
        }

        /// <summary>
        /// Convert from a simple value to the object instance
        /// </summary>
        public object FromSimpleValue(object o)
        {
            string str = null;
            // A null input gives null, and a ToString that throws also gives null instead of an
            // exception.
            if (o == null) return null;
            try { str = o.ToString(); }
            catch { return null; }

            // Only Value is set; for example, the input 42 yields a tag with Value "42" and no
            // TagKey, key or timestamps.
            var retVal = new ConceptTag();
            retVal.Value = str;
            return retVal;
        }

        /// <summary>
        /// Get the simple value from the specified complex instance
        /// </summary>
        public object GetSimpleValue(object o)
        {
            if (o == null) return null;
            ConceptTag instance = null;
            try
            {
                // An input that is not a ConceptTag makes the cast throw, and the catch turns that
                // into a null result.
                instance = (ConceptTag)o;
            }
            catch { return null; }
            // Only Value is returned, so passing a tag through GetSimpleValue and then
            // FromSimpleValue keeps its Value but drops TagKey and every other property.
            return instance.Value;
        }
    }
}
