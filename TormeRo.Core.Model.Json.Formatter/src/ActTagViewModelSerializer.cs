/*
 * Converts ActTag objects to and from JSON, property by property, and also to and from a plain
 * string that holds only the tag value. Serialize writes each property in a fixed order when the
 * context allows it, skips unset values, and may load a missing linked object on demand before
 * writing it. Deserialize reads properties in any order until the object's closing brace. A
 * "$type" property naming another type hands the rest of the reading to that type's formatter.
 * FromSimpleValue and GetSimpleValue map between an ActTag and its Value string alone, so the key
 * and every other property are lost on that path.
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
    /// JSON Formatter for act tag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ActTagViewModelSerializer : IJsonViewModelTypeFormatter
    {
    
        /// <summary>
        /// Turns a "$type" name into a Type. Deserialize is the only place it is used.
        /// </summary>
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary>
        /// Gets the handles type.
        /// </summary>
        public Type HandlesType
        {
            // Always ActTag; Serialize and GetSimpleValue cast to this type.
            get
            {
                return typeof(TormeRo.Core.Model.DataTypes.ActTag);
            }
        }

        /// <summary>
        /// Serialize the specified o using the formatter
        /// </summary>
        public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
        {
            // A null object is rejected at once, before any property check, so nothing is written
            // for it.
            if (o == null)
                throw new ArgumentNullException(nameof(o));

            TormeRo.Core.Model.DataTypes.ActTag data = null;
            // A wrong runtime type makes the cast throw InvalidCastException. It is wrapped in an
            // ArgumentException that names both the given type and the expected type.
            try
            {
                data = (TormeRo.Core.Model.DataTypes.ActTag)o;
            }
            catch (Exception e)
            {
                throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(TormeRo.Core.Model.DataTypes.ActTag)}", e);
            }

            // Write the object
			if (context.ShouldSerialize("key"))
            {
                // A null key is left out of the output entirely rather than written as a JSON
                // null; the same holds for each null or unset property below.
                if (data.TagKey == null)
                    {
                    }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "key", data.TagKey, context, false);
                }
            }
			if (context.ShouldSerialize("value"))
            {
                if (data.Value == null)
                    {
                    }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "value", data.Value, context, false);
                }
            }
			if (context.ShouldSerialize("source"))
            {
                // "source" holds only the key of the linked act; "sourceModel" below holds the
                // full object.
                if (!data.SourceEntityKey.HasValue)
                    {
                    }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "source", data.SourceEntityKey, context, false);
                }
            }
			if (context.ShouldSerialize("sourceModel"))
            {
                // With no linked act in memory, a load is tried only when a source key exists and
                // the context asks for a forced load. Otherwise the property is left out without
                // being recorded as a miss.
                if (data.SourceEntity == null)
                {
                    if (data.SourceEntityKey.HasValue && context.ShouldForceLoad("sourceModel", data.Key))
                    {
                        // The loaded act goes through ApplyPrivacyPolicies before it is used; the
                        // createdBy and obsoletedBy loads further down do not do this.
                        var dataValue = data.LoadProperty<TormeRo.Core.Model.Acts.Act>("SourceEntity").ApplyPrivacyPolicies();
                        if (dataValue != null)
                        {
                            // The loaded value is stored back on the tag being serialized, so the
                            // caller's object is changed and later reads of it find the act
                            // already in place.
                            data.SourceEntity = dataValue;
                            context.JsonContext.WritePropertyUtil(w, "sourceModel", data.SourceEntity, context, false);
                        }
                        else
                            context.RegisterMissTarget("sourceModel", data.Key.GetValueOrDefault());
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "sourceModel", data.SourceEntity, context, false);
                }

            }
			// Unlike most properties here, there is no null or HasValue check, so this one is
			// written whenever the context allows it.
			if (context.ShouldSerialize("creationTimeModel"))
            {
                context.JsonContext.WritePropertyUtil(w, "creationTimeModel", data.CreationTime, context, false);
            }
			// "creationTime" and "creationTimeModel" are written from two separate properties of
			// the tag, CreationTimeXml and CreationTime. Each is governed by its own
			// ShouldSerialize check, so either one, both or neither can appear.
			if (context.ShouldSerialize("creationTime"))
            {
                if (data.CreationTimeXml == null)
                    {
                    }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "creationTime", data.CreationTimeXml, context, false);
                }
            }
			if (context.ShouldSerialize("obsoletionTimeModel"))
            {
                if (!data.ObsoletionTime.HasValue)
                    {
                    }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", data.ObsoletionTime, context, false);
                }
            }
			if (context.ShouldSerialize("obsoletionTime"))
            {
                if (data.ObsoletionTimeXml == null)
                    {
                    }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTime", data.ObsoletionTimeXml, context, false);
                }
            }
			if (context.ShouldSerialize("createdByModel"))
            {
                // Same on-demand pattern as sourceModel: load only if a creator key exists and a
                // forced load is allowed, store the result on the tag, or record a miss.
                if (data.CreatedBy == null)
                {
                    if (data.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", data.Key))
                    {
                        var dataValue = data.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("CreatedBy");
                        if (dataValue != null)
                        {
                            data.CreatedBy = dataValue;
                            context.JsonContext.WritePropertyUtil(w, "createdByModel", data.CreatedBy, context, false);
                        }
                        else
                            context.RegisterMissTarget("createdByModel", data.Key.GetValueOrDefault());
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "createdByModel", data.CreatedBy, context, false);
                }

            }
			if (context.ShouldSerialize("obsoletedByModel"))
            {
                // Same on-demand pattern again, keyed on ObsoletedByKey and recorded under
                // "obsoletedByModel" on a miss.
                if (data.ObsoletedBy == null)
                {
                    if (data.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", data.Key))
                    {
                        var dataValue = data.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("ObsoletedBy");
                        if (dataValue != null)
                        {
                            data.ObsoletedBy = dataValue;
                            context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", data.ObsoletedBy, context, false);
                        }
                        else
                            context.RegisterMissTarget("obsoletedByModel", data.Key.GetValueOrDefault());
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", data.ObsoletedBy, context, false);
                }

            }
			if (context.ShouldSerialize("createdBy"))
            {
                if (!data.CreatedByKey.HasValue)
                    {
                    }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "createdBy", data.CreatedByKey, context, false);
                }
            }
			if (context.ShouldSerialize("obsoletedBy"))
            {
                if (!data.ObsoletedByKey.HasValue)
                    {
                    }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletedBy", data.ObsoletedByKey, context, false);
                }
            }
			if (context.ShouldSerialize("id"))
            {
                if (!data.Key.HasValue)
                    {
                    }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "id", data.Key, context, false);
                }
            }
			// The batch operation is written with no check on its value, like creationTimeModel.
			if (context.ShouldSerialize("operation"))
            {
                context.JsonContext.WritePropertyUtil(w, "operation", data.BatchOperation, context, false);
            }
		}
        /// <summary>
        /// Deserialize the value using the provided formatter
        /// </summary>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {

            // A fresh tag is filled property by property. Properties absent from the JSON keep the
            // values the constructor gives them.
            TormeRo.Core.Model.DataTypes.ActTag retVal = new TormeRo.Core.Model.DataTypes.ActTag();
            // d is the depth of the closing brace that ends this object. If the reader sits on the
            // opening brace at depth 0, d is 0. If the caller already read into the object, for
            // example a "$type" value at depth 1, d becomes 1 - 1 = 0. In both cases the matching
            // EndObject is then found at depth 0.
            var d = r.Depth;
            if (r.TokenType != JsonToken.StartObject)
                d--;
            // Holds each value as it is read. A null result leaves the property at its current
            // value instead of setting it to null.
            object l = null;

            // Each pass begins on a property name or the closing brace, because the cases below
            // consume the whole value of each property.
            while (r.Read())
            {
                switch (r.TokenType)
                {
                    case JsonToken.PropertyName:
                        switch((string)r.Value)
                        {
                  	
                            // The binder is given a fixed assembly name together with the type
                            // name read from the JSON. If it yields any type other than ActTag,
                            // the rest of the object is read by that type's formatter from the
                            // current position. Its result is cast to ActTag, so it must be an
                            // ActTag or a subclass, or the cast throws.
                            case "$type":
                                Type deserializeType = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                                if (deserializeType != typeof(TormeRo.Core.Model.DataTypes.ActTag))
                                    return (TormeRo.Core.Model.DataTypes.ActTag)context.JsonContext.GetFormatter(deserializeType).Deserialize(r, deserializeType, context);
                                break;
                            case "key":
                                // Moves from the property name onto its value so that
                                // ReadElementUtil starts on the value token. Every case below does
                                // the same.
                                r.Read();
                                // Each value is read with a child context named after the
                                // property, with the tag being built as its parent. This tells the
                                // reading code where in the object graph it is.
                                l = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("key", context.JsonContext, retVal, context));
                                if (l != null)
                                {
                                    retVal.TagKey = (System.String)l;
                                }
                                break;
                            case "value":
                                r.Read();
                                l = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("value", context.JsonContext, retVal, context));
                                if (l != null)
                                {
                                    retVal.Value = (System.String)l;
                                }
                                break;
                            case "source":
                                r.Read();
                                // Keys are read as nullable Guids. A JSON null therefore gives l
                                // == null and leaves SourceEntityKey unset.
                                l = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("source", context.JsonContext, retVal, context));
                                if (l != null)
                                {
                                    retVal.SourceEntityKey = (System.Nullable<System.Guid>)l;
                                }
                                break;
                            case "sourceModel":
                                r.Read();
                                l = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Acts.Act), new JsonSerializationContext("sourceModel", context.JsonContext, retVal, context));
                                if (l != null)
                                {
                                    retVal.SourceEntity = (TormeRo.Core.Model.Acts.Act)l;
                                }
                                break;
                            case "creationTimeModel":
                                r.Read();
                                // The value is read as a non-nullable DateTimeOffset. The unboxing
                                // cast below only runs when l is not null.
                                l = context.JsonContext.ReadElementUtil(r, typeof(System.DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
                                if (l != null)
                                {
                                    retVal.CreationTime = (System.DateTimeOffset)l;
                                }
                                break;
                            case "creationTime":
                                r.Read();
                                l = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
                                if (l != null)
                                {
                                    retVal.CreationTimeXml = (System.String)l;
                                }
                                break;
                            case "obsoletionTimeModel":
                                r.Read();
                                l = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.DateTimeOffset>), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
                                if (l != null)
                                {
                                    retVal.ObsoletionTime = (System.Nullable<System.DateTimeOffset>)l;
                                }
                                break;
                            case "obsoletionTime":
                                r.Read();
                                l = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
                                if (l != null)
                                {
                                    retVal.ObsoletionTimeXml = (System.String)l;
                                }
                                break;
                            case "createdByModel":
                                r.Read();
                                l = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
                                if (l != null)
                                {
                                    retVal.CreatedBy = (TormeRo.Core.Model.Security.SecurityProvenance)l;
                                }
                                break;
                            case "obsoletedByModel":
                                r.Read();
                                l = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
                                if (l != null)
                                {
                                    retVal.ObsoletedBy = (TormeRo.Core.Model.Security.SecurityProvenance)l;
                                }
                                break;
                            case "createdBy":
                                r.Read();
                                l = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
                                if (l != null)
                                {
                                    retVal.CreatedByKey = (System.Nullable<System.Guid>)l;
                                }
                                break;
                            case "obsoletedBy":
                                r.Read();
                                l = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
                                if (l != null)
                                {
                                    retVal.ObsoletedByKey = (System.Nullable<System.Guid>)l;
                                }
                                break;
                            case "id":
                                r.Read();
                                l = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("id", context.JsonContext, retVal, context));
                                if (l != null)
                                {
                                    retVal.Key = (System.Nullable<System.Guid>)l;
                                }
                                break;
                            case "operation":
                                r.Read();
                                l = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
                                if (l != null)
                                {
                                    retVal.BatchOperation = (TormeRo.Core.Model.DataTypes.BatchOperationType)l;
                                }
                                break;
                            // For an unknown property name, Newtonsoft's Skip steps over the name
                            // and its whole value, including any nested object or array, so the
                            // next Read lands on the following property.
                            default:
                                r.Skip();
                                break;
                        }
                        // Ends the outer switch case, so control goes back to the read loop for
                        // the next token.
                        break;
                    case JsonToken.EndObject:
                        // Only the closing brace at the depth worked out before the loop ends the
                        // object. A closing brace at any other depth means the reader and this
                        // method have lost track of each other.
                        if (r.Depth == d)
                            return retVal;
                        throw new JsonSerializationException("JSON in invalid state");
                    // Any other token here, such as a bare value or an array, means the JSON does
                    // not match the shape this method expects, so it throws rather than guessing.
                    default:
                        throw new JsonSerializationException("JSON in invalid state");
                }
            }
            // Reached only if the input ends before the closing brace, in which case the tag is
            // returned with whatever properties were read so far.
            return retVal;
        }
        /// <summary>
        /// Convert from simple value
        /// </summary>
        public object FromSimpleValue(object o)
        {
            string s_actTag = null;
            // Null input gives null, not an empty tag.
            if (o == null)
                return null;

            // Any exception from ToString is swallowed and turned into a null result.
            try
            {
                s_actTag = o.ToString();
            }
            catch
            {
                return null;
            }

            // Only Value is set. The key, source and audit properties stay unset, so a simple
            // value can never bring back a full tag.
            return new TormeRo.Core.Model.DataTypes.ActTag()
            {
                Value = s_actTag
            };

        }
        /// <summary>
        /// Return the simple object value of <paramref name="o"/>
        /// </summary>
        public object GetSimpleValue(object o)
        {
            // Null gives null. A non-ActTag object also gives null, because its failed cast is
            // caught below.
            if (o == null)
                return null;
            TormeRo.Core.Model.DataTypes.ActTag data = null;

            try
            {
                data = (TormeRo.Core.Model.DataTypes.ActTag)o;
            }
            catch
            {
                return null;
            }

            // Only the tag's Value is returned. Its key and everything else are dropped, which
            // matches what FromSimpleValue can rebuild.
            return data.Value;
        }
    }
}
