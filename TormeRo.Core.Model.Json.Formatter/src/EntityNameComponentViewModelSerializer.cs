/*
 * Converts an entity name component to and from JSON, and to and from a bare value, for the
 * view-model JSON layer. Serialize writes each property the context selects, in a fixed order. For
 * the type concept and the source name, it loads a missing value from storage when the context
 * asks for a forced load, and notes a miss when that load returns nothing. Deserialize reads the
 * properties of one JSON object into a new component, and hands off to another formatter when a
 * "$type" entry binds to a different type. FromSimpleValue and GetSimpleValue map between a
 * component and its Value string.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Diagnostics.CodeAnalysis;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// Entity Name Component View Model Serializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class EntityNameComponentViewModelSerializer : IJsonViewModelTypeFormatter
    {
        /// <summary>
        /// Handles the type
        /// </summary>
        public Type HandlesType => typeof(Model.Entities.EntityNameComponent);

        // Model binder
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary>
        /// Returns a value from the simple value
        /// </summary>
        public object FromSimpleValue(object o)
        {
            // Any non-null input becomes its ToString text, so the number 42 yields a component
            // whose Value is "42". Null input, or a ToString that throws, yields null instead of a
            // component.
            string value = null;
            if (o == null) return null;
            try
            {
                value = o.ToString();
            } catch 
            {
                return null;
            }
            // Only Value is set; key, type and the other properties keep the defaults of a new
            // component.
            var candidate = new Model.Entities.EntityNameComponent();
            candidate.Value = value;
            return candidate;
        }

        /// <summary>
        /// Serializes the specified object.
        /// </summary>
        public void Serialize(JsonWriter w, Object o, JsonSerializationContext context)
        {
            if (o == null)
                throw new ArgumentNullException(nameof(o));
            TormeRo.Core.Model.Entities.EntityNameComponent instance = null;
            // An explicit cast to the wrong type throws InvalidCastException, which is rewrapped
            // as an ArgumentException naming the given and the expected type.
            try
            {
                instance = (Model.Entities.EntityNameComponent)o;
            }
            catch (Exception e)
            {
                throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(Model.Entities.EntityNameComponent)}", e);
            }

            // Every block is gated by ShouldSerialize, so the context decides which JSON
            // properties appear, and the chosen ones come out in this block order. Null keys and
            // null Value are left out rather than written as null.
            if (context.ShouldSerialize("type"))
            {
                if (instance.ComponentTypeKey == null) { }
                else
                    context.JsonContext.WritePropertyUtil(w, "type", instance.ComponentTypeKey, context);
            }
            // Sequence, modifiedOn and operation have no null check and are written whenever
            // selected.
            if (context.ShouldSerialize("sequence"))
            {
                context.JsonContext.WritePropertyUtil(w, "sequence", instance.OrderSequence, context);
            }

            if (context.ShouldSerialize("typeModel"))
            {
                // A concept that is not attached is fetched only if there is a type key and the
                // context asks to force-load typeModel for this component's key. A found concept
                // is stored on the instance before it is written, so later reads see it. A null
                // result is registered as a miss under the component's key, or an empty Guid if
                // the component has none. With no type key, or no forced load, typeModel is left
                // out.
                if (instance.ComponentType == null)
                {
                    if (instance.ComponentTypeKey.HasValue && context.ShouldForceLoad("typeModel", instance.Key))
                    {
                        var val = instance.LoadProperty<Model.DataTypes.Concept>("ComponentType");
                        if (val != null)
                        {
                            instance.ComponentType = val;
                            context.JsonContext.WritePropertyUtil(w, "typeModel", instance.ComponentType, context);
                        }
                        else
                            context.RegisterMissTarget("typeModel", instance.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "typeModel", instance.ComponentType, context);
            }
            if (context.ShouldSerialize("value"))
            {
                if (instance.Value == null) { }
                else
                    context.JsonContext.WritePropertyUtil(w, "value", instance.Value, context);
            }

            if (context.ShouldSerialize("modifiedOn"))
            {
                context.JsonContext.WritePropertyUtil(w, "modifiedOn", instance.ModifiedOn, context);
            }
            if (context.ShouldSerialize("source"))
            {
                if (instance.SourceEntityKey == null) { }
                else
                    context.JsonContext.WritePropertyUtil(w, "source", instance.SourceEntityKey, context);
            }
            if (context.ShouldSerialize("sourceModel"))
            {
                // Same load-or-miss pattern as typeModel, here fetching the owning EntityName
                // through SourceEntity.
                if (instance.SourceEntity == null)
                {
                    if (instance.SourceEntityKey.HasValue && context.ShouldForceLoad("sourceModel", instance.Key))
                    {
                        var val = instance.LoadProperty<Entities.EntityName>("SourceEntity");
                        if (val != null)
                        {
                            instance.SourceEntity = val;
                            context.JsonContext.WritePropertyUtil(w, "sourceModel", instance.SourceEntity, context);
                        }
                        else
                            context.RegisterMissTarget("sourceModel", instance.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "sourceModel", instance.SourceEntity, context);
            }
            if (context.ShouldSerialize("id"))
            {
                if (instance.Key == null) { }
                else
                    context.JsonContext.WritePropertyUtil(w, "id", instance.Key, context);
            }
            if (context.ShouldSerialize("operation"))
            {
                context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation, context);
            }

        }

        /// <summary>
        /// Deserializes the specified reader.
        /// </summary>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // Return object
            Model.Entities.EntityNameComponent retVal = new Model.Entities.EntityNameComponent();

            // This is the depth at which the object's closing EndObject will appear. When the
            // reader is already inside the object, it is one level deeper, so the value is lowered
            // by one. That happens when another formatter hands over after reading "$type".
            int startLevel = r.Depth;
            // Read the JSON
            if (r.TokenType != JsonToken.StartObject)
                startLevel--;

            Object tValue = null;

            // Each pass must land on a property name or the closing brace. The property cases
            // consume their own values, so the next Read reaches the next name.
            while (r.Read())
            {
                switch (r.TokenType)
                {
                    case JsonToken.PropertyName:
                        switch ((string)r.Value)
                        {
                            case "$type":
                                // ReadAsString moves onto the "$type" value. If it binds to this
                                // exact type, reading continues into retVal. Otherwise the rest of
                                // the object goes to the bound type's formatter, whose result is
                                // cast to EntityNameComponent. Any values already read into retVal
                                // are not carried over.
                                Type wantType = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                                if (wantType != typeof(Model.Entities.EntityNameComponent))
                                    return (Model.Entities.EntityNameComponent)context.JsonContext.GetFormatter(wantType).Deserialize(r, wantType, context);
                                break;
                            case "type":
                                // Read moves from the name onto the value, which ReadElementUtil
                                // converts under a child context named for the property, with
                                // retVal as parent. A null result leaves the property at its
                                // default, so a JSON null never clears it. Every case below
                                // follows this pattern.
                                r.Read();
                                tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("type", context.JsonContext, retVal, context));
                                if (tValue != null) retVal.ComponentTypeKey = (Guid?)tValue;
                                break;
                            case "sequence":
                                r.Read();
                                tValue = context.JsonContext.ReadElementUtil(r, typeof(Int64), new JsonSerializationContext("sequence", context.JsonContext, retVal, context));
                                if (tValue != null) retVal.OrderSequence = (Int64)tValue;
                                break;
                            case "typeModel":
                                r.Read();
                                tValue = context.JsonContext.ReadElementUtil(r, typeof(Model.DataTypes.Concept), new JsonSerializationContext("typeModel", context.JsonContext, retVal, context));
                                if (tValue != null) retVal.ComponentType = (Model.DataTypes.Concept)tValue;
                                break;
                            case "value":
                                r.Read();
                                tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("value", context.JsonContext, retVal, context));
                                if (tValue != null) retVal.Value = (String)tValue;
                                break;
                            case "source":
                                r.Read();
                                tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("source", context.JsonContext, retVal, context));
                                if (tValue != null) retVal.SourceEntityKey = (Guid?)tValue;
                                break;
                            case "sourceModel":
                                r.Read();
                                tValue = context.JsonContext.ReadElementUtil(r, typeof(Entities.EntityName), new JsonSerializationContext("sourceModel", context.JsonContext, retVal, context));
                                if (tValue != null) retVal.SourceEntity = (Entities.EntityName)tValue;
                                break;
                            case "id":
                                r.Read();
                                tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
                                if (tValue != null) retVal.Key = (Guid?)tValue;
                                break;
                            case "operation":
                                r.Read();
                                tValue = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
                                if (tValue != null) retVal.BatchOperation = (BatchOperationType)tValue;
                                break;
                            // Unknown names are skipped together with their whole value. This
                            // includes modifiedOn, which Serialize writes but no case here reads.
                            default:
                                r.Skip();
                                break;
                        }
                        break;
                    // An EndObject at any other depth, or any token where a property name should
                    // be, means the reader is out of step, and reading stops with an exception.
                    case JsonToken.EndObject:
                        // far enough
                        if (r.Depth == startLevel)
                            return retVal;
                        else
                            throw new JsonSerializationException("JSON in invalid state");
                    default:
                        throw new JsonSerializationException("JSON in invalid state");
                }
            }
            // Reached only when input runs out before the closing brace; the partly filled
            // component is returned without error.
            return retVal;
        }
        #region IJsonSerializer implementation
        /// <summary>
        /// Gets the simple value
        /// </summary>
        public object GetSimpleValue(object o)
        {
            // Null, or an object that is not a component, yields null because the cast failure is
            // swallowed. For a component, Value may itself be null.
            if (o == null) return null;
            Model.Entities.EntityNameComponent instance = null;
            try
            {
                instance = (Model.Entities.EntityNameComponent)o;
            } catch {  return null; }
            return instance.Value;
        }
        #endregion
    }
}
