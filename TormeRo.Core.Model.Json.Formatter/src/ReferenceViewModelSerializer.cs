/*
 * Converts IdentifiedDataReference objects to and from JSON, handling only the referenced type
 * text, the key and the batch operation. Serialize writes each property the context allows,
 * leaving out null ones. Deserialize reads tokens until this object's closing brace and uses the
 * binder to hand a differing $type to another formatter. The simple-value methods offer no scalar
 * form.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// Represents a view model serializer that can handle <see cref="IdentifiedDataReference"/>
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ReferenceViewModelSerializer : IJsonViewModelTypeFormatter
    {

        /// <summary>
        /// Model serialization binder
        /// </summary>
		private ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary>
        /// Gets the type that this handles
        /// </summary>
        public Type HandlesType => typeof(IdentifiedDataReference);

        /// <summary>
        /// Serialize the object
        /// </summary>
        public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
        {
            if (o == null)
                throw new ArgumentNullException(nameof(o));
            
            IdentifiedDataReference instance = null;
            // A null argument throws first; a value that fails the cast becomes an
            // ArgumentException naming both types, with the cast failure kept as the inner
            // exception.
            try {instance = (IdentifiedDataReference)(o);} catch(Exception e) { throw new ArgumentException(String.Format("Invalid type {0} provided, expected {1}", o.GetType(), typeof(IdentifiedDataReference)), e);}

            // refType and id are left out when null; operation has no null check and is written
            // whenever the context allows it.
            if(context.ShouldSerialize("refType") && instance.ReferencedTypeXml != null)
                context.JsonContext.WritePropertyUtil(w, "refType", instance.ReferencedTypeXml, context, false);

            if(context.ShouldSerialize("id") && instance.Key != null)
                context.JsonContext.WritePropertyUtil(w, "id", instance.Key, context, false);

            if(context.ShouldSerialize("operation"))
                context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation, context, false);

        }

        /// <summary>
        /// Reads the specified type
        /// </summary>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            IdentifiedDataReference instance = new IdentifiedDataReference();
            int depth = r.Depth;
            // Depth is set to that of the closing EndObject. When the reader is already inside the
            // object, as after a $type redirect from another formatter, stepping back one level
            // makes the enclosing brace match.
            if (r.TokenType != JsonToken.StartObject) depth--;
            object tValue = null;
            while (r.Read())
            {
                if (r.TokenType == JsonToken.PropertyName)
                    switch (r.Value as string)
                    {
                        case "$type":
                            // A $type naming another type sends the remaining tokens to that
                            // type's formatter; its result is cast to IdentifiedDataReference, so
                            // the bound type must be assignable to it.
                            var type = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            if (type != typeof(IdentifiedDataReference))
                                return (IdentifiedDataReference)context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
                            break;
                        case "refType":
                            // Each case moves onto the value before reading it; a null result
                            // leaves the property at its default.
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("refType", context.JsonContext, instance, context));
                            if (tValue != null)
                                instance.ReferencedTypeXml = (System.String)tValue;
                            break;
                        case "id":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, instance, context));
                            if (tValue != null)
                                instance.Key = (Guid?)tValue;
                            break;
                        case "operation":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, instance, context));
                            if (tValue != null)
                                instance.BatchOperation = (BatchOperationType)tValue;
                            break;
                        default:
                            // Unknown names are skipped together with their values.
                            r.Skip();
                            break;
                    }
                else if (r.TokenType == JsonToken.EndObject && r.Depth == depth)
                    return instance;
                else
                    throw new JsonSerializationException("JSON in invalid state");
            }
            // Reached only when the tokens end before the closing brace; the partly filled
            // instance is returned.
            return instance;

        }

        /// <summary>
        /// Create from a simple value
        /// </summary>
        public object FromSimpleValue(object o)
        {
            // Returns null for every input.
            return null;
        }

        /// <summary>
        /// Gets the simple value
        /// </summary>
        public object GetSimpleValue(object o)
        {
            // Returns null for every input, so there is no scalar form of a reference.
            return null;
        }
    }
}
