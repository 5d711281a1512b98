/*
 * Converts Bundle objects to and from JSON view-model properties. Serialize asks the context,
 * through ShouldSerialize, which properties are wanted. It writes each of those through the shared
 * JsonContext, leaving out null values, a missing key and empty lists. Deserialize starts at the
 * reader's current object and fills a new Bundle from the property names it knows. It skips names
 * it does not know, and hands the rest of the object to another formatter when a $type names a
 * different type. FromSimpleValue and GetSimpleValue return null for every input.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.Collection;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Json.Formatter;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Diagnostics.CodeAnalysis;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// JSON VIEW MODEL Serializer for Bundle
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class BundleViewModelSerializer : IJsonViewModelTypeFormatter
    {
        /// <summary>
        /// Used only when a $type property is read, to turn the type name found in the JSON into a
        /// Type so Deserialize can decide whether to delegate.
        /// </summary>
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary>
        /// Gets the handles type.
        /// </summary>
        /// <value>The handles type.</value>
        public Type HandlesType
        {
            get
            {
                // Bundle is the type this formatter reads and writes.
                return typeof(Bundle);
            }
        }

        /// <summary>
        /// Serialize the specified object
        /// </summary>
        public void Serialize(JsonWriter w, Object o, JsonSerializationContext context)
        {
            // Rejecting null here gives an error that names the parameter, before the cast or any
            // member access.
            if (o == null)
            {
                throw new ArgumentNullException(nameof(o));
            }

            Bundle instance = null;
            // An object of another type makes the cast throw. That exception is wrapped as an
            // ArgumentException naming the actual and expected types, with the original kept as
            // the inner exception.
            try
            {
                instance = (Bundle)o;
            }
            catch (Exception ex)
            {
                 throw new ArgumentException(String.Format("Invalid type {0} provided, expected {1}", o.GetType(), typeof(Bundle)), ex);
            }

            // Write properties
            if(context.ShouldSerialize("modifiedOn")) {
                // ModifiedOn is written whenever the context selects it, with no check for a
                // value, unlike the optional properties that follow.
                context.JsonContext.WritePropertyUtil(w, "modifiedOn", instance.ModifiedOn, context);
            }

            // Each optional block first asks the context whether the property is wanted, then
            // leaves it out when it has no value. An absent property in the output can therefore
            // mean either filtered out or null.
            if(context.ShouldSerialize("correlationSeq")) {
                if(instance.CorrelationSequence == null)
                    {} // no-op
                else
                    context.JsonContext.WritePropertyUtil(w, "correlationSeq", instance.CorrelationSequence, context);

            }

            if(context.ShouldSerialize("correlationId")) {
                if(instance.CorrelationKey == null)
                    {} // no-op
                else
                    context.JsonContext.WritePropertyUtil(w, "correlationId", instance.CorrelationKey, context);

            }

            if(context.ShouldSerialize("resource")) {
                // An empty list is treated like null. A Bundle whose Item holds zero entries
                // writes no resource property at all, so a reader sees the same JSON for empty and
                // for null.
                if(instance.Item == null || instance.Item.Count == 0)
                    {} // no-op
                else
                    context.JsonContext.WritePropertyUtil(w, "resource", instance.Item, context);

            }

            if(context.ShouldSerialize("focal")) {
                if(instance.FocalObjects == null || instance.FocalObjects.Count == 0)
                    {} // no-op
                else
                    context.JsonContext.WritePropertyUtil(w, "focal", instance.FocalObjects, context);

            }

            // Offset and Count are non-nullable, so when selected they are always written,
            // including a value of 0.
            if(context.ShouldSerialize("offset")) {
                context.JsonContext.WritePropertyUtil(w, "offset", instance.Offset, context);
            }

            if(context.ShouldSerialize("count")) {
                context.JsonContext.WritePropertyUtil(w, "count", instance.Count, context);
            }

            if(context.ShouldSerialize("totalResults")) {
                if(instance.TotalResults == null)
                    {} // no-op
                else
                    context.JsonContext.WritePropertyUtil(w, "totalResults", instance.TotalResults, context);

            }

            // Key is a nullable Guid; the id property appears only when it holds a value.
            if(context.ShouldSerialize("id")) {
                if(!instance.Key.HasValue)
                    {} // no-op
                else
                    context.JsonContext.WritePropertyUtil(w, "id", instance.Key, context);

            }

            if(context.ShouldSerialize("operation")) {
                context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation, context);
            }

        }

        /// <summary>
        /// De-serialize the specified JSON object
        /// </summary>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // De-serialize

            var toReturn = new Bundle();
            // Records the depth at which this object's closing brace is expected. If the reader is
            // not on StartObject, it is already inside the object, for example on a $type value
            // read by another formatter before it handed off. That token sits one level deeper
            // than the object's EndObject, so the target is lowered by one.
            var finalDepth = r.Depth;

            if (r.TokenType != JsonToken.StartObject)
                finalDepth--;

            // Reused by every case below; each case assigns it before testing it.
            object tValue = null;
            // Each case reads its own value in full, so the next Read lands on the next property
            // name or on a closing brace. Any other token at this level is rejected as invalid
            // JSON.
            while (r.Read())
            {
                if (r.TokenType == JsonToken.PropertyName)
                    switch ((String)r.Value)
                    {
                        case "$type":
                            // $type lets the JSON name a more specific type. If the bound type is
                            // not Bundle, the formatter for that type continues from the current
                            // reader position, and its result replaces the Bundle built so far,
                            // dropping any properties already read.
                            var type = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            if(type != typeof(Bundle))
                                return context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
                            break;
                        case "correlationSeq":
                            // Moves from the property name onto its value. The child context names
                            // the property and carries the Bundle under construction as its
                            // parent.
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Int64?), new JsonSerializationContext("correlationSeq", context.JsonContext, toReturn, context));
                            // A null result leaves the Bundle's existing value untouched, so an
                            // explicit JSON null does not clear CorrelationSequence.
                            if (tValue != null)
                                toReturn.CorrelationSequence = (Int64?)tValue;
                            break;
                        case "correlationId":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("correlationId", context.JsonContext, toReturn, context));
                            if (tValue != null)
                                toReturn.CorrelationKey = (Guid?)tValue;
                            break;
                        case "resource":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(List<IdentifiedData>), new JsonSerializationContext("resource", context.JsonContext, toReturn, context));
                            if (tValue != null)
                                toReturn.Item = (List<IdentifiedData>)tValue;
                            break;
                        case "focal":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(List<Guid>), new JsonSerializationContext("focal", context.JsonContext, toReturn, context));
                            if (tValue != null)
                                toReturn.FocalObjects = (List<Guid>)tValue;
                            break;
                        case "offset":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Int32), new JsonSerializationContext("offset", context.JsonContext, toReturn, context));
                            // Offset is an Int32, so the cast unboxes the value returned for
                            // typeof(Int32).
                            if (tValue != null)
                                toReturn.Offset = (Int32)tValue;
                            break;
                        case "count":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Int32), new JsonSerializationContext("count", context.JsonContext, toReturn, context));
                            if (tValue != null)
                                toReturn.Count = (Int32)tValue;
                            break;
                        case "totalResults":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Int32?), new JsonSerializationContext("totalResults", context.JsonContext, toReturn, context));
                            if (tValue != null)
                                toReturn.TotalResults = (Int32?)tValue;
                            break;
                        case "id":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, toReturn, context));
                            if (tValue != null)
                                toReturn.Key = (Guid?)tValue;
                            break;
                        case "operation":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, toReturn, context));
                            if (tValue != null)
                                toReturn.BatchOperation = (BatchOperationType)tValue;
                            break;
                        default:
                            // Skip on a property name also consumes its whole value, nested
                            // objects and arrays included, so unknown properties are ignored
                            // without upsetting the depth tracking.
                            r.Skip();
                            break;
                    }
                else if (r.TokenType == JsonToken.EndObject && r.Depth == finalDepth)
                    return toReturn;
                else
                    throw new JsonSerializationException("JSON in invalid state");
            }

            // Reached only when the reader runs out of tokens before the expected closing brace;
            // the partly filled Bundle is returned rather than an error.
            return toReturn;
        }

        /// <summary>
        /// Creates a simple basic view model type representation
        /// </summary>
        /// <returns>The simple value.</returns>
        /// <param name="o">O.</param>
        public object FromSimpleValue(object o)
        {
            
            // Returns null for any input.
            return null;
        }

        /// <summary>
        /// Gets the simple value.
        /// </summary>
        /// <returns>The simple value.</returns>
        /// <param name="o">O.</param>
        public object GetSimpleValue(object o)
        {
            // Returns null for any input.
            return null;
        }
    }
}
