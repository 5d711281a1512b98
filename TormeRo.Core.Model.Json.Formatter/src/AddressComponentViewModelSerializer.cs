/*
 * Converts EntityAddressComponent objects to and from JSON view-model form, using a fixed set of
 * property names. Serialize writes each property only when the context's ShouldSerialize allows
 * it. It leaves out unset keys and a null value. When the context asks to force-load them, it can
 * also load the linked type concept and source address through LoadProperty, and records a miss
 * when nothing comes back. Deserialize walks the reader token by token, filling a new object from
 * each known property name, and hands off to another formatter when $type names a different type.
 * FromSimpleValue and GetSimpleValue map a component to and from its Value text.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Entities;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary> 
    /// Address Component Serializer.
    /// An address component serializer that preserves the structure of the EntityAddressComponent bean - This 
    /// formatter does not take the polymorphism into mind, rather if you desire a polymorphic formatter for the bean 
    /// then you should use the formatter maintained in the TormeRo.Core.Model library.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class AddressComponentViewModelSerializer : IJsonViewModelTypeFormatter
    {
        /// <summary>
        /// Handlestype
        /// </summary>
        public Type HandlesType
        {
            get
            {
                // The type this formatter reports it serializes; Deserialize still hands off to
                // another formatter when the incoming $type differs from it.
                return typeof(EntityAddressComponent);
            }
        }
        /// <summary>
        /// Serializes to the specified JSON stream the object / value provided.
        /// </summary>
        public void Serialize(JsonWriter w, Object o, JsonSerializationContext context)
        {
            // A null object cannot be written, so it is rejected before the cast rather than
            // producing an empty JSON body.
            if (o == null) throw new ArgumentNullException(nameof(o));
            EntityAddressComponent me = null;
            try
            {
                // An explicit cast throws InvalidCastException for any other type, which the catch
                // below rewraps as an ArgumentException naming both types.
                me = (EntityAddressComponent)o;
            }
            catch (Exception e)
            {
                throw new ArgumentException(String.Format("Invalid type {0} provided, expected {1}", o.GetType(), typeof(EntityAddressComponent)), e);
            }


            // Serializer for ComponentType
            if (context.ShouldSerialize("type"))
            {
                // A component with no type key gets no "type" property at all, rather than a JSON
                // null.
                if (!me.ComponentTypeKey.HasValue) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "type", me.ComponentTypeKey, context, false);
                }
            }
            // Serializer for Sequence
            if (context.ShouldSerialize("sequence"))
            {
                // Sequence is written whenever it is selected, with no default check, so a
                // sequence of 0 still appears in the output.
                context.JsonContext.WritePropertyUtil(w, "sequence", me.OrderSequence, context, false);
            }
            // Translate componentType.
            if (context.ShouldSerialize("typeModel"))
            {
                if (me.ComponentType == null)
                {
                    if (me.ComponentTypeKey.HasValue)
                    {

                        // The concept is fetched only when the object is not yet populated, a key
                        // exists to load it by, and the context says this property should be
                        // force-loaded for this object's key.
                        if (context.ShouldForceLoad("typeModel", me.Key))
                        {
                            var resolve = me.LoadProperty<Concept>("ComponentType");
                            // When loading yields nothing, the miss is recorded against the
                            // object's key; a component with no key is recorded under Guid.Empty
                            // through GetValueOrDefault.
                            if (resolve != null)
                            {
                                // The loaded concept is stored back on the input object, so the
                                // caller's instance is changed by serializing it and later reads
                                // of ComponentType see the loaded value.
                                me.ComponentType = resolve;
                                context.JsonContext.WritePropertyUtil(w, "typeModel", me.ComponentType, context, false);
                            }
                            else context.RegisterMissTarget("typeModel", me.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    // An already-populated ComponentType is written as is, with no force-load
                    // check.
                    context.JsonContext.WritePropertyUtil(w, "typeModel", me.ComponentType, context, false);
                }
            }
            // Serializer for Value
            if (context.ShouldSerialize("value"))
            {
                // default(string) is null, so only a null value is left out; an empty string is
                // still written.
                if (me.Value == default(string)) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "value", me.Value, context, false);
                }
            }
            // Serializer for ModifiedOn
            if (context.ShouldSerialize("modifiedOn"))
            {
                // ModifiedOn and operation are written unconditionally once selected, unlike the
                // nullable keys that are left out when unset.
                context.JsonContext.WritePropertyUtil(w, "modifiedOn", me.ModifiedOn, context, false);
            }
            // Serializer for Source
            if (context.ShouldSerialize("source"))
            {
                if (!me.SourceEntityKey.HasValue) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "source", me.SourceEntityKey, context, false);
                }
            }
            // Translate SourceEntity.
            if (context.ShouldSerialize("sourceModel"))
            {
                if (me.SourceEntity == null)
                {
                    if (me.SourceEntityKey.HasValue)
                    {

                        // Follows the same load-on-demand rule as typeModel, but resolves the
                        // source as an EntityAddress.
                        if (context.ShouldForceLoad("sourceModel", me.Key))
                        {
                            var resolve = me.LoadProperty<EntityAddress>("SourceEntity");
                            if (resolve != null)
                            {
                                me.SourceEntity = resolve;
                                context.JsonContext.WritePropertyUtil(w, "sourceModel", me.SourceEntity, context, false);
                            }
                            else context.RegisterMissTarget("sourceModel", me.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "sourceModel", me.SourceEntity, context, false);
                }
            }
            // Serializer for Key
            if (context.ShouldSerialize("id"))
            {
                // An object without a key is written with no "id" property.
                if (!me.Key.HasValue) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "id", me.Key, context, false);
                }
            }
            // Serializer for BatchOperation
            if (context.ShouldSerialize("operation"))
            {
                context.JsonContext.WritePropertyUtil(w, "operation", me.BatchOperation, context, false);
            }
        }

        //Binder
        readonly ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary>
        /// Deserialize the specified JSON
        /// </summary>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // Create the object only if in the correct root
            EntityAddressComponent retVal = new EntityAddressComponent();
            // Records the depth at which the object's closing brace will appear. If the reader is
            // on the StartObject token, that token's depth already matches its EndObject.
            // Otherwise the reader is assumed to sit one level inside the object. For example,
            // after a $type value at depth 1 in a root object, startDepth becomes 0, the depth of
            // the closing brace.
            var startDepth = r.Depth;
            if (r.TokenType != JsonToken.StartObject)
                startDepth -= 1;
            // Read and on the current property name we want to set the appropriate value
            object o = null;
            // Each case below moves onto the value with r.Read() before calling ReadElementUtil.
            // The loop therefore depends on every branch leaving the reader on the last token of
            // its value, so that the next Read lands on a property name or the closing brace.
            while (r.Read())
            {
                // Only property names and the object's own closing brace are expected here; any
                // other token reaching this point makes the loop throw.
                if (r.TokenType == JsonToken.PropertyName)
                    switch (r.Value as string)
                    {
                        case "$type":
                            // The $type text is resolved against a fixed assembly name. If it
                            // names a different type, the rest of the object is read by that
                            // type's formatter. Its result is cast to EntityAddressComponent, so a
                            // type not derived from it throws InvalidCastException.
                            var type = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            // Properties already read into retVal before $type are dropped when
                            // control passes to the other formatter, because that formatter builds
                            // its own object.
                            if (type != typeof(EntityAddressComponent))
                                return (EntityAddressComponent)context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
                            break;
                        case "type":
                            // Every case reads in the same order: advance to the value, read it
                            // with a child context named after the property and parented on
                            // retVal, then assign it only when non-null, so a JSON null leaves the
                            // property at its default.
                            r.Read();
                            o = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("type", context.JsonContext, retVal, context));
                            if (o != null)
                                retVal.ComponentTypeKey = (Guid?)o;
                            break;
                        case "sequence":
                            r.Read();
                            o = context.JsonContext.ReadElementUtil(r, typeof(long), new JsonSerializationContext("sequence", context.JsonContext, retVal, context));
                            if (o != null)
                                retVal.OrderSequence = (long)o;
                            break;
                        case "typeModel":
                            r.Read();
                            o = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("typeModel", context.JsonContext, retVal, context));
                            if (o != null)
                                retVal.ComponentType = (Concept)o;
                            break;
                        case "value":
                            r.Read();
                            o = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("value", context.JsonContext, retVal, context));
                            if (o != null)
                                retVal.Value = (string)o;
                            break;
                        case "source":
                            r.Read();
                            o = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("source", context.JsonContext, retVal, context));
                            if (o != null)
                                retVal.SourceEntityKey = (Guid?)o;
                            break;
                        case "sourceModel":
                            r.Read();
                            o = context.JsonContext.ReadElementUtil(r, typeof(EntityAddress), new JsonSerializationContext("sourceModel", context.JsonContext, retVal, context));
                            if (o != null)
                                retVal.SourceEntity = (EntityAddress)o;
                            break;
                        case "id":
                            r.Read();
                            o = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
                            if (o != null)
                                retVal.Key = (Guid?)o;
                            break;
                        case "operation":
                            r.Read();
                            o = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
                            if (o != null)
                                retVal.BatchOperation = (BatchOperationType)o;
                            break;
                        default:
                            // Unknown property names are skipped together with their whole value,
                            // so added fields in the input do not break reading.
                            r.Skip();
                            break;
                    }
                else if (r.TokenType == JsonToken.EndObject && r.Depth == startDepth)
                    return retVal;
                else throw new JsonSerializationException("JSON in invalid state");
            }
            // Reached only when the reader runs out of tokens before the closing brace; the partly
            // filled object is returned rather than an error raised.
            return retVal;

        }
        /// <summary>
        /// Convert from a simple to complex object
        /// </summary>
        public object FromSimpleValue(object o)
        {
            String simple = null;
            // A null input gives null rather than an empty component.
            if (o == null)
                return null;
            try
            {
                // The object's ToString text becomes the component's Value. For example, an input
                // of 42 gives a component whose Value is "42"; if ToString throws, the result is
                // null.
                simple = o.ToString();
            }
            catch
            {
                return null;
            }

            var complex = new EntityAddressComponent();
            complex.Value = simple;
            return complex;
        }

        /// <summary>
        /// Retrieve the simple value
        /// </summary>
        public object GetSimpleValue(object o)
        {
            if (o == null)
                return null;
            EntityAddressComponent complex = null;
            try
            {
                // A cast to the wrong type throws, and the catch turns that into a null result
                // instead of an exception.
                complex = (EntityAddressComponent)o;
            }
            catch
            {
                return null;
            }
            return complex.Value;
        }

    }

}
