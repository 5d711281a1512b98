/*
 * Converts EntityTag objects to and from JSON, handling properties one by one in a fixed order.
 * Serialize writes only the properties the context allows and omits null or unset values. It can
 * also load a missing related object by its key before writing it, and stores the loaded object
 * back on the tag. Deserialize walks the reader token by token, hands each value to the shared
 * JSON context's element reader, and may pass the rest of the object to another formatter when a
 * "$type" property names a different type. FromSimpleValue and GetSimpleValue map a tag to and
 * from its Value text alone.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.DataTypes;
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
    /// EntityTag View Model Serializer
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class EntityTagViewModelSerializer : IJsonViewModelTypeFormatter
    {
        // Type binder
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary>
        /// Handles type
        /// </summary>
        public Type HandlesType
        {
            get
            {
                // The exact EntityTag type; Deserialize compares a bound "$type" against this same
                // type to decide whether it handles the object itself.
                return typeof(EntityTag);
            }
        }

        /// <summary>
        /// Serialization method
        /// </summary>
        public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
        {
            // A null object is rejected up front, before the cast, so the caller gets an
            // ArgumentNullException rather than a failure further in.
            if (o == null)
            {
                throw new ArgumentNullException("o");
            }
            EntityTag instance = null;
            try
            {
                // A failed cast raises InvalidCastException, which is wrapped so the message names
                // both the type actually passed and EntityTag.
                instance = (EntityTag)o;
            }
            catch (Exception e)
            {
                throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(EntityTag)}", e);
            }
            // Serialize properties

                // "key"
                if (context.ShouldSerialize("key")) 
                {
                    // Each plain property below follows the same rule: it is written only when the
                    // context allows its name and it has a value, so a null or unset field is left
                    // out of the JSON entirely rather than written as null.
                    if (instance.TagKey == null)
                    {
                    }
                    else
                    {
                        context.JsonContext.WritePropertyUtil(w, "key", instance.TagKey, context, false);
                    }
                }

                // "value"
                if (context.ShouldSerialize("value")) 
                {
                    if (instance.Value == null)
                    {
                    }
                    else
                    {
                        context.JsonContext.WritePropertyUtil(w, "value", instance.Value, context, false);
                    }
                }

                // "source"
                if (context.ShouldSerialize("source")) 
                {
                    // SourceEntityKey is nullable, so HasValue rather than a null test decides
                    // whether "source" is written.
                    if (!instance.SourceEntityKey.HasValue)
                    {
                    }
                    else
                    {
                        context.JsonContext.WritePropertyUtil(w, "source", instance.SourceEntityKey, context, false);
                    }
                }

                // "sourceModel"
                if (context.ShouldSerialize("sourceModel")) 
                {
                    // When the related entity is not already present on the tag, it is loaded only
                    // if its key is set and the context asks for a forced load of "sourceModel"
                    // for this tag.
                    if (instance.SourceEntity == null)
                    {
                        if (instance.SourceEntityKey.HasValue && context.ShouldForceLoad("sourceModel", instance.Key))
                        {
                            // Unlike the provenance loads below, the loaded source entity also
                            // goes through ApplyPrivacyPolicies before it is used.
                            var loaded = instance.LoadProperty<TormeRo.Core.Model.Entities.Entity>("SourceEntity", false, null).ApplyPrivacyPolicies();
                            if (loaded != null)
                            {
                                // The loaded entity is assigned back to the tag, so serializing
                                // changes the object passed in, and a later read of SourceEntity
                                // returns it without loading again.
                                instance.SourceEntity = loaded;
                                context.JsonContext.WritePropertyUtil(w, "sourceModel", instance.SourceEntity, context, false);

                            }
                            else
                            {
                                // When the load finds nothing, nothing is written and the miss is
                                // recorded on the context against the tag's own key.
                                context.RegisterMissTarget("sourceModel", instance.Key.GetValueOrDefault());
                            }
                        }
                    }
                    else
                    {
                        // An entity already present is written as it is, with no key check and no
                        // load.
                        context.JsonContext.WritePropertyUtil(w, "sourceModel", instance.SourceEntity, context, false);
                    }
                }

                // "creationTimeModel"
                if (context.ShouldSerialize("creationTimeModel")) 
                {
                    // No null test here: the creation time is written whenever the context allows
                    // "creationTimeModel".
                    context.JsonContext.WritePropertyUtil(w, "creationTimeModel", instance.CreationTime, context, false);
                }

                // "creationTime"
                if (context.ShouldSerialize("creationTime")) 
                {
                    // The "creationTime" property carries the CreationTimeXml text, separate from
                    // the "creationTimeModel" value above, and may be written alongside it.
                    if (instance.CreationTimeXml == null)
                    {
                    }
                    else
                    {
                        context.JsonContext.WritePropertyUtil(w, "creationTime", instance.CreationTimeXml, context, false);
                    }
                }

                // "obsoletionTimeModel"
                if (context.ShouldSerialize("obsoletionTimeModel")) 
                {
                    // ObsoletionTime is nullable, so an unset value leaves "obsoletionTimeModel"
                    // out.
                    if (!instance.ObsoletionTime.HasValue)
                    {
                    }
                    else
                    {
                        context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", instance.ObsoletionTime, context, false);
                    }
                }

                // "obsoletionTime"
                if (context.ShouldSerialize("obsoletionTime")) 
                {
                    if (instance.ObsoletionTimeXml == null)
                    {
                    }
                    else
                    {
                        context.JsonContext.WritePropertyUtil(w, "obsoletionTime", instance.ObsoletionTimeXml, context, false);
                    }
                }

                // "createdByModel"
                if (context.ShouldSerialize("createdByModel")) 
                {
                    // Same lazy-load path as "sourceModel": a missing CreatedBy is loaded through
                    // CreatedByKey only when the key is set and the context forces it.
                    if (instance.CreatedBy == null)
                    {
                        if (instance.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", instance.Key))
                        {
                            // No privacy policy step is applied to the loaded provenance.
                            var loaded = instance.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("CreatedBy", false, null);
                            if (loaded != null)
                            {
                                // Stored on the tag before writing, as for the source entity.
                                instance.CreatedBy = loaded;
                                context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false);

                            }
                            else
                            {
                                // A failed load writes nothing and records the miss against the
                                // tag's key.
                                context.RegisterMissTarget("createdByModel", instance.Key.GetValueOrDefault());
                            }
                        }
                    }
                    else
                    {
                        context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false);
                    }
                }

                // "obsoletedByModel"
                if (context.ShouldSerialize("obsoletedByModel")) 
                {
                    // Same load, store and miss handling as "createdByModel", driven by
                    // ObsoletedByKey.
                    if (instance.ObsoletedBy == null)
                    {
                        if (instance.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", instance.Key))
                        {
                            var loaded = instance.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("ObsoletedBy", false, null);
                            if (loaded != null)
                            {
                                instance.ObsoletedBy = loaded;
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

                // "createdBy"
                if (context.ShouldSerialize("createdBy")) 
                {
                    // "createdBy" carries only the key; it can appear together with
                    // "createdByModel" when both are allowed.
                    if (!instance.CreatedByKey.HasValue)
                    {
                    }
                    else
                    {
                        context.JsonContext.WritePropertyUtil(w, "createdBy", instance.CreatedByKey, context, false);
                    }
                }

                // "obsoletedBy"
                if (context.ShouldSerialize("obsoletedBy")) 
                {
                    if (!instance.ObsoletedByKey.HasValue)
                    {
                    }
                    else
                    {
                        context.JsonContext.WritePropertyUtil(w, "obsoletedBy", instance.ObsoletedByKey, context, false);
                    }
                }

                // "id"
                if (context.ShouldSerialize("id")) 
                {
                    // The tag's own key is written as "id" only when it has a value.
                    if (!instance.Key.HasValue)
                    {
                    }
                    else
                    {
                        context.JsonContext.WritePropertyUtil(w, "id", instance.Key, context, false);
                    }
                }

                // "operation"
                if (context.ShouldSerialize("operation")) 
                {
                        // The batch operation has no null check and is written whenever the
                        // context allows it.
                        context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation, context, false);
                }
        }

        /// <summary>
        /// Deserializer
        /// </summary>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // A fresh tag whose properties keep their defaults unless a matching JSON property
            // sets them.
            EntityTag retVal = new EntityTag();
            // The loop below ends at the EndObject whose depth equals startDepth. When the reader
            // starts on StartObject that is its own depth; otherwise one is subtracted. For
            // example, a StartObject at depth 0 gives startDepth 0, its properties sit at depth 1,
            // and the closing EndObject at depth 0 returns the tag.
            int startDepth = r.Depth;
            if (r.TokenType != JsonToken.StartObject)
                startDepth--;
            // Reused by every case, each of which overwrites it before testing it.
            Object val = null;
            // Each pass reads one token; a property case then reads its value itself, so the next
            // pass lands on the next property name or the closing brace.
            while (r.Read()) // open element pointer
            {
                if (r.TokenType == JsonToken.PropertyName)
                {
                    switch (r.Value as string)
                    {
                        case "$type":
                            // The type name in the "$type" value is read as a string and resolved
                            // through the binder against the fixed model assembly name.
                            Type tType = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            if (tType != typeof(EntityTag))
                            {
                                        // A different bound type hands the reader, now just past
                                        // the "$type" value, to that type's formatter, and its
                                        // result is returned. Any properties already read into
                                        // this tag are dropped.
                                        return (EntityTag)context.JsonContext.GetFormatter(tType).Deserialize(r, tType, context);
                            }
                            break;

                        // Every known property follows the same steps: move onto the value, read
                        // it through the context as the declared type with a child context named
                        // after the property, and assign it only when the result is not null.
                        case "key":
                            r.Read();
                            // The child context carries the property name, the shared JSON
                            // context, the tag being built and the parent context.
                            val = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("key", context.JsonContext, retVal, context));
                            if (val != null)
                            {
                                retVal.TagKey = (string)val;
                            }
                            break;

                        case "value":
                            r.Read();
                            val = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("value", context.JsonContext, retVal, context));
                            if (val != null)
                            {
                                retVal.Value = (string)val;
                            }
                            break;

                        case "source":
                            r.Read();
                            // Keys such as "source", "createdBy", "obsoletedBy" and "id" are read
                            // as nullable Guids, and a null result leaves the property unset.
                            val = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("source", context.JsonContext, retVal, context));
                            if (val != null)
                            {
                                retVal.SourceEntityKey = (Guid?)val;
                            }
                            break;

                        case "sourceModel":
                            r.Read();
                            // A nested entity object is read by the context's element reader,
                            // which may in turn use the formatter registered for the entity type.
                            val = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Entities.Entity), new JsonSerializationContext("sourceModel", context.JsonContext, retVal, context));
                            if (val != null)
                            {
                                retVal.SourceEntity = (TormeRo.Core.Model.Entities.Entity)val;
                            }
                            break;

                        case "creationTimeModel":
                            r.Read();
                            // Read as a non-nullable DateTimeOffset; a null result keeps the
                            // default creation time from the new tag.
                            val = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
                            if (val != null)
                            {
                                retVal.CreationTime = (DateTimeOffset)val;
                            }
                            break;

                        case "creationTime":
                            r.Read();
                            // The XML-style text form is stored separately from the typed time
                            // above, so a JSON object with both properties sets both fields.
                            val = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
                            if (val != null)
                            {
                                retVal.CreationTimeXml = (string)val;
                            }
                            break;

                        case "obsoletionTimeModel":
                            r.Read();
                            val = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
                            if (val != null)
                            {
                                retVal.ObsoletionTime = (DateTimeOffset?)val;
                            }
                            break;

                        case "obsoletionTime":
                            r.Read();
                            val = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
                            if (val != null)
                            {
                                retVal.ObsoletionTimeXml = (string)val;
                            }
                            break;

                        case "createdByModel":
                            r.Read();
                            val = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
                            if (val != null)
                            {
                                retVal.CreatedBy = (TormeRo.Core.Model.Security.SecurityProvenance)val;
                            }
                            break;

                        case "obsoletedByModel":
                            r.Read();
                            val = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
                            if (val != null)
                            {
                                retVal.ObsoletedBy = (TormeRo.Core.Model.Security.SecurityProvenance)val;
                            }
                            break;

                        case "createdBy":
                            r.Read();
                            val = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
                            if (val != null)
                            {
                                retVal.CreatedByKey = (Guid?)val;
                            }
                            break;

                        case "obsoletedBy":
                            r.Read();
                            val = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
                            if (val != null)
                            {
                                retVal.ObsoletedByKey = (Guid?)val;
                            }
                            break;

                        case "id":
                            r.Read();
                            val = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
                            if (val != null)
                            {
                                retVal.Key = (Guid?)val;
                            }
                            break;

                        case "operation":
                            r.Read();
                            // The operation is read through the context as the enum type and cast
                            // directly.
                            val = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
                            if (val != null)
                            {
                                retVal.BatchOperation = (BatchOperationType)val;
                            }
                            break;
                        default:
                            // On a property name, Skip moves past that property's value, including
                            // any nested object or array, so unknown properties are ignored rather
                            // than rejected.
                            r.Skip();
                            break;
                    }
                }
                else if (r.TokenType == JsonToken.EndObject && r.Depth == startDepth)
                    return retVal;
                else
                    throw new JsonSerializationException("JSON in invalid state");
            }
            // Reached only if the reader runs out of tokens before the closing brace, in which
            // case the partly filled tag is returned.
            return retVal;
        }

        /// <summary>
        /// As simple value
        /// </summary>
        public object FromSimpleValue(object o)
        {
            string str = null;
            // A null input gives null rather than an empty tag.
            if (o == null)
            {
                return null;
            }
            try
            {
                // Any non-null value is turned into text; for example 42 becomes "42". A ToString
                // that throws makes the method return null.
                str = o.ToString();
            }
            catch (Exception)
            {
                return null;
            }
            // Only Value is set; the key, times and all other properties keep their defaults.
            EntityTag retVal = new EntityTag();
                retVal.Value = str;
            return retVal;
        }

        /// <summary>
        /// Get as string
        /// </summary>
        public object GetSimpleValue(object o)
        {
            // Null input gives null, matching FromSimpleValue.
            if (o == null)
            {
                return null;
            }
            EntityTag instance = null;
            try
            {
                // Unlike Serialize, a value of the wrong type gives null here instead of an
                // exception.
                instance = (EntityTag)o;
            }
            catch (Exception)
            {
                return null;
            }
            // Only the Value text is returned, so passing it through FromSimpleValue gives back a
            // tag with the same Value and no key.
            return instance.Value;
        }
    }
}
