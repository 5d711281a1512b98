/*
 * Writes and reads an entity name as JSON for the view-model layer. Serialize emits each property
 * the context selects, in a fixed order. For the component list, the use concept and the source
 * entity, it can load a missing value from storage when the context requests a forced load. It
 * stores what it finds on the name and registers a miss when nothing comes back. Deserialize reads
 * one JSON object property by property into a new name, handing off to another formatter when
 * "$type" binds to a different type. Neither simple-value method maps a name to or from a bare
 * value; both return null.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// Entity Name View Model Serializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class EntityNameViewModelSerializer : IJsonViewModelTypeFormatter
    {
        /// <summary>
        /// Handles the type
        /// </summary>
        public Type HandlesType => typeof(Model.Entities.EntityName);

        // Model binder
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary>
        /// Returns a value from the simple value
        /// </summary>
        public object FromSimpleValue(object o)
        {
            // Every input, null or not, gives null, so no name is ever built from a single value.
            return null;
        }

        /// <summary>
        /// Serializes the specified object.
        /// </summary>
        public void Serialize(JsonWriter w, Object o, JsonSerializationContext context)
        {
            if (o == null)
                throw new ArgumentNullException(nameof(o));
            TormeRo.Core.Model.Entities.EntityName instance = null;
            try
            {
                // A wrong type throws InvalidCastException here, which is rewrapped as an
                // ArgumentException naming the given and the expected type.
                instance = (Model.Entities.EntityName)o;
            }
            catch (Exception e)
            {
                throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(Model.Entities.EntityName)}", e);
            }

            // Every block is gated by ShouldSerialize, so the context picks which properties
            // appear, in this block order. Null keys are left out rather than written as null.
            if (context.ShouldSerialize("externId"))
            {
                if (instance.ExternalKey == null) { }
                else
                    context.JsonContext.WritePropertyUtil(w, "externId", instance.ExternalKey, context);
            }
            if (context.ShouldSerialize("component"))
            {
                // A null or empty component list counts as not loaded. Loading needs a key and a
                // forced load of "component". ToList runs the load once, so the count check and
                // the stored list see the same items. Example: a keyed name with an empty list,
                // force-loaded, whose store holds no components registers a miss and writes no
                // "component". If the store returns two components, they replace the empty list
                // and are written.
                if (instance.Component == null || instance.Component.Count == 0)
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("component", instance.Key.Value))
                    {
                        var collection = instance.LoadCollection<Model.Entities.EntityNameComponent>("Component").ToList();
                        if (collection.Count > 0)
                        {
                            instance.Component = collection;
                            context.JsonContext.WritePropertyUtil(w, "component", instance.Component, context);
                        }
                        else
                            context.RegisterMissTarget("component", instance.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "component", instance.Component, context);
            }

            // useModel is written before use, the reverse of the key-then-model order used for
            // source.
            if (context.ShouldSerialize("useModel"))
            {
                if (instance.NameUse == null)
                {
                    // Same load-or-miss steps as component, but it needs NameUseKey, and the
                    // nullable Key is passed straight to ShouldForceLoad.
                    if (instance.NameUseKey.HasValue && context.ShouldForceLoad("useModel", instance.Key))
                    {
                        var val = instance.LoadProperty<Model.DataTypes.Concept>("NameUse");
                        if (val != null)
                        {
                            instance.NameUse = val;
                            context.JsonContext.WritePropertyUtil(w, "useModel", instance.NameUse, context);
                        }
                        else
                            context.RegisterMissTarget("useModel", instance.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "useModel", instance.NameUse, context);
            }

            if (context.ShouldSerialize("use"))
            {
                if (instance.NameUseKey == null) { }
                else
                    context.JsonContext.WritePropertyUtil(w, "use", instance.NameUseKey, context);
            }

            // Written whenever selected, even though Deserialize has no case that reads it back.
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
                if (instance.SourceEntity == null)
                {
                    if (instance.SourceEntityKey.HasValue && context.ShouldForceLoad("sourceModel", instance.Key))
                    {
                        // The loaded source goes through ApplyPrivacyPolicies before being stored
                        // on the name and written, so the output carries that result rather than
                        // the stored entity as loaded.
                        var val = instance.LoadProperty<Entities.Entity>("SourceEntity").ApplyPrivacyPolicies();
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
            // The id is written only when the name has a key.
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
            Model.Entities.EntityName retVal = new Model.Entities.EntityName();

            // This is the depth of the object's closing EndObject. It is lowered by one when the
            // reader is already inside the object, as when a formatter hands over after reading
            // "$type".
            int startLevel = r.Depth;
            // Read the JSON
            if (r.TokenType != JsonToken.StartObject)
                startLevel--;

            Object tValue = null;

            // Each pass must land on a property name or the closing brace, because every property
            // case consumes its own value.
            while (r.Read())
            {
                switch (r.TokenType)
                {
                    case JsonToken.PropertyName:
                        switch ((string)r.Value)
                        {
                            case "$type":
                                // ReadAsString moves onto the "$type" value. If it binds to
                                // EntityName, reading continues into retVal. Otherwise the rest of
                                // the object goes to the bound type's formatter, and its result is
                                // cast to EntityName. Values already read into retVal are dropped.
                                Type wantType = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                                if (wantType != typeof(Model.Entities.EntityName))
                                    return (Model.Entities.EntityName)context.JsonContext.GetFormatter(wantType).Deserialize(r, wantType, context);
                                break;
                            case "externId":
                                // Read moves onto the value, and ReadElementUtil converts it under
                                // a child context named for the property, with retVal as parent. A
                                // null result leaves the property untouched, so a JSON null never
                                // clears it. The other cases follow this pattern.
                                r.Read();
                                tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("externId", context.JsonContext, retVal, context));
                                if (tValue != null) retVal.ExternalKey = (String)tValue;
                                break;
                            case "component":
                                r.Read();
                                // The whole list read from JSON replaces Component; a null result
                                // keeps the list the new name started with.
                                tValue = context.JsonContext.ReadElementUtil(r, typeof(List<Model.Entities.EntityNameComponent>), new JsonSerializationContext("component", context.JsonContext, retVal, context));
                                if (tValue != null) retVal.Component = (List<Model.Entities.EntityNameComponent>)tValue;
                                break;
                            case "useModel":
                                r.Read();
                                tValue = context.JsonContext.ReadElementUtil(r, typeof(Model.DataTypes.Concept), new JsonSerializationContext("useModel", context.JsonContext, retVal, context));
                                if (tValue != null) retVal.NameUse = (Model.DataTypes.Concept)tValue;
                                break;
                            case "use":
                                r.Read();
                                tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("use", context.JsonContext, retVal, context));
                                if (tValue != null) retVal.NameUseKey = (Guid?)tValue;
                                break;
                            case "source":
                                r.Read();
                                tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("source", context.JsonContext, retVal, context));
                                if (tValue != null) retVal.SourceEntityKey = (Guid?)tValue;
                                break;
                            case "sourceModel":
                                r.Read();
                                // The source is read as the base Entity type, the same type
                                // Serialize loads for it.
                                tValue = context.JsonContext.ReadElementUtil(r, typeof(Entities.Entity), new JsonSerializationContext("sourceModel", context.JsonContext, retVal, context));
                                if (tValue != null) retVal.SourceEntity = (Entities.Entity)tValue;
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
                            // Unknown names are skipped along with their whole value. This
                            // includes modifiedOn, which Serialize writes.
                            default:
                                r.Skip();
                                break;
                        }
                        break;
                    // An EndObject at any other depth, or any token where a property name should
                    // be, means the reader is out of step and stops reading with an exception.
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
            // Reached only when input ends before the closing brace; the partly filled name is
            // returned without error.
            return retVal;
        }
        #region IJsonSerializer implementation
        /// <summary>
        /// Gets the simple value
        /// </summary>
        public object GetSimpleValue(object o)
        {
            // Every input returns null, the same as FromSimpleValue.
            return null;
        }
        #endregion
    }
}
