/*
 * Converts SubscriptionDefinition objects to and from JSON using the same property-by-property
 * scheme as SecurityApplicationViewModelSerializer. On output, ShouldSerialize gates each name.
 * uuid, modifiedOn, order and operation are written whenever requested; name, definitions and id
 * only when present. On input, a token loop fills a new instance from the same names except
 * modifiedOn, skips anything unknown, and defers to another formatter when "$type" names a
 * different type.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.Model.Subscription;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace TormeRo.Core.Model.Json.Formatter
{

    /// <summary>
    /// JSON.NET view model serializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SubscriptionDefinitionViewModelSerializer : IJsonViewModelTypeFormatter
    {

        /// <summary>
        /// Gets the type that this formatter handles
        /// </summary>
        public Type HandlesType => typeof(SubscriptionDefinition);

        /// <summary>
        /// Serialize
        /// </summary>
        public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
        {
            if (o == null)
                throw new ArgumentNullException(nameof(o));
            SubscriptionDefinition obj = null;
            try
            {
                obj = (SubscriptionDefinition)o;
            }
            catch (Exception e)
            {

                // The InvalidCastException is wrapped so that the message names the actual and
                // expected types.
                throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(SubscriptionDefinition)}", e);
            }


            // uuid and modifiedOn have no presence check, so each is written whenever its name is
            // requested.
            if (context.ShouldSerialize("uuid"))
                context.JsonContext.WritePropertyUtil(w, "uuid", obj.Uuid, context, false);

            if (context.ShouldSerialize("modifiedOn"))
                context.JsonContext.WritePropertyUtil(w, "modifiedOn", obj.ModifiedOn, context, false);

            if (context.ShouldSerialize("name"))
            {
                if (obj.Name != null)
                    context.JsonContext.WritePropertyUtil(w, "name", obj.Name, context, false);
            }

            if (context.ShouldSerialize("order"))
                context.JsonContext.WritePropertyUtil(w, "order", obj.Order, context, false);

            if (context.ShouldSerialize("definitions"))
            {
                // An empty list is treated like null and omitted, so a definition with no client
                // definitions is written without "definitions". On read, that leaves
                // ClientDefinitions as the constructor sets it.
                if (obj.ClientDefinitions != null && obj.ClientDefinitions.Count != 0)
                    context.JsonContext.WritePropertyUtil(w, "definitions", obj.ClientDefinitions, context, false);
            }

            if (context.ShouldSerialize("id"))
            {
                if (obj.Key.HasValue)
                    context.JsonContext.WritePropertyUtil(w, "id", obj.Key, context, false);
            }

            // The operation is written with no check whenever requested.
            if (context.ShouldSerialize("operation"))
                context.JsonContext.WritePropertyUtil(w, "operation", obj.BatchOperation, context, false);
        }

        /// <summary>
        /// This binder resolves the "$type" name to a CLR type for this formatter instance.
        /// </summary>
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();
        /// <summary>
        /// Deserialize
        /// </summary>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // The object is filled in place. Properties absent from the JSON keep their
            // constructed values.
            SubscriptionDefinition subscriptionDefinition = new SubscriptionDefinition();
            // depth is the depth of the EndObject that closes this object. On StartObject that is
            // the current depth. Otherwise the reader is taken to be one level inside, so depth 2
            // gives 1.
            int depth = r.Depth;
            if (r.TokenType != JsonToken.StartObject)
                --depth;
            object obj = null;
            while (r.Read())
            {
                if (r.TokenType == JsonToken.PropertyName)
                {
                    // For PropertyName tokens r.Value holds the name as a string, so the switch
                    // can match string constants.
                    switch (r.Value as string)
                    {
                        case "$type":
                            // For a different bound type, that type's formatter reads the
                            // remainder starting from the "$type" value. Anything read into
                            // subscriptionDefinition before "$type" is discarded with it.
                            Type type = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            if (type != typeof(SubscriptionDefinition))
                                return (SubscriptionDefinition)context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
                            continue;
                        case "uuid":
                            r.Read();
                            // uuid is read as a non-nullable Guid. A null result leaves Uuid
                            // unchanged.
                            obj = context.JsonContext.ReadElementUtil(r, typeof(Guid), new JsonSerializationContext("uuid", context.JsonContext, subscriptionDefinition, context));
                            if (obj != null)
                            {
                                subscriptionDefinition.Uuid = (Guid)obj;
                                continue;
                            }
                            continue;
                        case "name":
                            r.Read();
                            obj = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("name", context.JsonContext, subscriptionDefinition, context));
                            if (obj != null)
                            {
                                subscriptionDefinition.Name = (string)obj;
                                continue;
                            }
                            continue;
                        case "order":
                            r.Read();
                            // order is read as a plain int, so a JSON null leaves Order as
                            // constructed.
                            obj = context.JsonContext.ReadElementUtil(r, typeof(int), new JsonSerializationContext("order", context.JsonContext, subscriptionDefinition, context));
                            if (obj != null)
                            {
                                subscriptionDefinition.Order = (int)obj;
                                continue;
                            }
                            continue;
                        case "definitions":
                            r.Read();
                            // The whole list is read at once and replaces ClientDefinitions
                            // outright instead of being appended to an existing list.
                            obj = context.JsonContext.ReadElementUtil(r, typeof(List<SubscriptionClientDefinition>), new JsonSerializationContext("definitions", context.JsonContext, subscriptionDefinition, context));
                            if (obj != null)
                            {
                                subscriptionDefinition.ClientDefinitions = (List<SubscriptionClientDefinition>)obj;
                                continue;
                            }
                            continue;
                        case "id":
                            r.Read();
                            obj = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, subscriptionDefinition, context));
                            if (obj != null)
                            {
                                subscriptionDefinition.Key = (Guid?)obj;
                                continue;
                            }
                            continue;
                        case "operation":
                            r.Read();
                            obj = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, subscriptionDefinition, context));
                            if (obj != null)
                            {
                                subscriptionDefinition.BatchOperation = (TormeRo.Core.Model.DataTypes.BatchOperationType)obj;
                                continue;
                            }
                            continue;
                        default:
                            // Unknown names are skipped along with their values. This includes
                            // modifiedOn, which Serialize writes but which has no case here, so
                            // ModifiedOn is never set from JSON.
                            r.Skip();
                            continue;
                    }
                }
                else
                {
                    // Only the EndObject at the recorded depth ends this object; any other
                    // non-property token throws.
                    if (r.TokenType == JsonToken.EndObject && r.Depth == depth)
                        return subscriptionDefinition;
                    throw new JsonSerializationException("JSON in invalid state");
                }
            }
            // If input runs out before the closing brace, the partly filled object is returned.
            return subscriptionDefinition;
        }
        public object FromSimpleValue(object o)
        {
            // This always returns null, so no SubscriptionDefinition is built from a plain value.
            return null;
        }

        public object GetSimpleValue(object o)
        {
            // This always returns null, so a SubscriptionDefinition is never reduced to a plain
            // value.
            return null;
        }
    }
}
