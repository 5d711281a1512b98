using Newtonsoft.Json;
using TormeRo.Core.Model.Attributes;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Entities;
using TormeRo.Core.Model.Interfaces;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// Writes and reads EntityTelecomAddress as JSON. Each linked concept or entity appears twice:
    /// its key under a plain name such as "use", and the loaded object under the same name plus
    /// "Model".
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class EntityTelecomAddressViewModelSerializer : IJsonViewModelTypeFormatter
    {
    private ModelSerializationBinder m_binder = new ModelSerializationBinder();
    /// <summary>Handle the defined type</summary>
    public Type HandlesType { get { return typeof(TormeRo.Core.Model.Entities.EntityTelecomAddress); } }
    /// <summary>Serialize the specified type to the specified stream</summary>
    public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
    {
        // A null input throws. An object of another type is rejected with an ArgumentException
        // that wraps the cast failure.
        if(o == null) throw new ArgumentNullException(nameof(o));
        TormeRo.Core.Model.Entities.EntityTelecomAddress ao = null;
        try {{ ao = (TormeRo.Core.Model.Entities.EntityTelecomAddress)o; }}
        catch (Exception e) {{ throw new ArgumentException(String.Format("Invalid type {0} provided, expected {1}", o.GetType(), typeof(TormeRo.Core.Model.Entities.EntityTelecomAddress)), e); }}

        if (context.ShouldSerialize("useModel"))
            if (ao.AddressUse != null)
                context.JsonContext.WritePropertyUtil(w, "useModel", ao.AddressUse, context, false);
            else if (ao.AddressUseKey.HasValue && context.ShouldForceLoad("useModel", ao.Key))
            {
                // A load is tried only when the key is present and the context allows a forced
                // load. A failed load is recorded against this address's key rather than writing
                // anything.
                var loadedType = ao.LoadProperty<Concept>(nameof(TormeRo.Core.Model.Entities.EntityTelecomAddress.AddressUse), false, null);
                if (loadedType != null)
                {
                    // The loaded concept is stored on the object, so later serializations of the
                    // same instance write it without loading again.
                    ao.AddressUse = loadedType as Concept;
                    context.JsonContext.WritePropertyUtil(w, "useModel", ao.AddressUse, context, false);
                }
                else
                    context.RegisterMissTarget("useModel", ao.Key.GetValueOrDefault());
            }
        // Null values are left out of the output rather than written as null.
        if (context.ShouldSerialize("externId"))
            if (ao.ExternalKey == null) { } else
                context.JsonContext.WritePropertyUtil(w, "externId", ao.ExternalKey, context, false);
        if (context.ShouldSerialize("use"))
            if (ao.AddressUseKey == null) { } else
                context.JsonContext.WritePropertyUtil(w, "use", ao.AddressUseKey, context, false);
        if (context.ShouldSerialize("typeModel"))
            if (ao.TypeConcept != null)
                context.JsonContext.WritePropertyUtil(w, "typeModel", ao.TypeConcept, context, false);
            else if (ao.TypeConceptKey.HasValue && context.ShouldForceLoad("typeModel", ao.Key))
            {
                var loadedType = ao.LoadProperty<Concept>(nameof(TormeRo.Core.Model.Entities.EntityTelecomAddress.TypeConcept), false, null);
                if (loadedType != null)
                {
                    ao.TypeConcept = loadedType as Concept;
                    context.JsonContext.WritePropertyUtil(w, "typeModel", ao.TypeConcept, context, false);
                }
                else
                    context.RegisterMissTarget("typeModel", ao.Key.GetValueOrDefault());
            }
        if (context.ShouldSerialize("type"))
            if (ao.TypeConceptKey == null) { } else
                context.JsonContext.WritePropertyUtil(w, "type", ao.TypeConceptKey, context, false);
        if (context.ShouldSerialize("value"))
            if (ao.Value == null) { } else
                context.JsonContext.WritePropertyUtil(w, "value", ao.Value, context, false);
        // The modification time and the batch operation are written whenever requested, even when
        // they hold default values.
        if (context.ShouldSerialize("modifiedOn"))
            context.JsonContext.WritePropertyUtil(w, "modifiedOn", ao.ModifiedOn, context, false);
        if (context.ShouldSerialize("source"))
            if (ao.SourceEntityKey == null) { } else
                context.JsonContext.WritePropertyUtil(w, "source", ao.SourceEntityKey, context, false);
        if (context.ShouldSerialize("sourceModel"))
            if (ao.SourceEntity != null)
                context.JsonContext.WritePropertyUtil(w, "sourceModel", ao.SourceEntity, context, false);
            else if (ao.SourceEntityKey.HasValue && context.ShouldForceLoad("sourceModel", ao.Key))
            {
                // Privacy policies are applied to the loaded entity before it is cached or
                // written. If the result is null, it is recorded as a miss, just as a failed load
                // is.
                var loadedType = ao.LoadProperty<Entity>(nameof(TormeRo.Core.Model.Entities.EntityTelecomAddress.SourceEntity), false, null).ApplyPrivacyPolicies();
                if (loadedType != null)
                {
                    ao.SourceEntity = loadedType as Entity;
                    context.JsonContext.WritePropertyUtil(w, "sourceModel", ao.SourceEntity, context, false);
                }
                else
                    context.RegisterMissTarget("sourceModel", ao.Key.GetValueOrDefault());
            }
        if (context.ShouldSerialize("id"))
            if (ao.Key == null) { } else
                context.JsonContext.WritePropertyUtil(w, "id", ao.Key, context, false);
        if (context.ShouldSerialize("operation"))
            context.JsonContext.WritePropertyUtil(w, "operation", ao.BatchOperation, context, false);
    }
    /// <summary>Deserialize an object</summary>
    public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
    {
        TormeRo.Core.Model.Entities.EntityTelecomAddress ao = new TormeRo.Core.Model.Entities.EntityTelecomAddress();
        int currentDepth = r.Depth;
        // When the reader is already inside the object rather than on its opening brace, the depth
        // is lowered by one. That way the closing brace of this object, and not of a nested one,
        // ends the loop.
        if (r.TokenType != JsonToken.StartObject) currentDepth--;
        object tValue = null;
        // Inside the object, only property names and this object's own closing brace are accepted.
        // Any other token throws.
        while(r.Read())
        {
          if (r.TokenType == JsonToken.PropertyName)
          {
            switch((string)r.Value)
            {
                case "$type":
                    // A "$type" naming another model type hands the rest of the reading to that
                    // type's formatter. Properties already read into ao are then dropped, so
                    // "$type" has to come first to keep them.
                    var cValue = m_binder.BindToType(@"TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                        if(cValue != typeof(TormeRo.Core.Model.Entities.EntityTelecomAddress))
                            return (TormeRo.Core.Model.Entities.EntityTelecomAddress)context.JsonContext.GetFormatter(cValue).Deserialize(r, cValue, context);
                        break;
                case "useModel":
                            // Moves from the property name onto its value before the value is
                            // read.
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("useModel", context.JsonContext, ao, context));
                            // A null value leaves the property unset. A key and its model are each
                            // taken as given, and nothing checks that they match.
                            if(tValue != null)
                                ao.AddressUse = (TormeRo.Core.Model.DataTypes.Concept)tValue;
                           break;
                case "externId":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("externId", context.JsonContext, ao, context));
                            if(tValue != null)
                                ao.ExternalKey = (string)tValue;
                           break;
                case "use":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("use", context.JsonContext, ao, context));
                            if(tValue != null)
                                ao.AddressUseKey = (System.Nullable<System.Guid>)tValue;
                           break;
                case "typeModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("typeModel", context.JsonContext, ao, context));
                            if(tValue != null)
                                ao.TypeConcept = (TormeRo.Core.Model.DataTypes.Concept)tValue;
                           break;
                case "type":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("type", context.JsonContext, ao, context));
                            if(tValue != null)
                                ao.TypeConceptKey = (System.Nullable<System.Guid>)tValue;
                           break;
                case "value":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("value", context.JsonContext, ao, context));
                            if(tValue != null)
                                ao.Value = (string)tValue;
                           break;
                case "source":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("source", context.JsonContext, ao, context));
                            if(tValue != null)
                                ao.SourceEntityKey = (System.Nullable<System.Guid>)tValue;
                           break;
                case "sourceModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Entities.Entity), new JsonSerializationContext("sourceModel", context.JsonContext, ao, context));
                            if(tValue != null)
                                ao.SourceEntity = (TormeRo.Core.Model.Entities.Entity)tValue;
                           break;
                case "id":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("id", context.JsonContext, ao, context));
                            if(tValue != null)
                                ao.Key = (System.Nullable<System.Guid>)tValue;
                           break;
                case "operation":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, ao, context));
                            if(tValue != null)
                                ao.BatchOperation = (TormeRo.Core.Model.DataTypes.BatchOperationType)tValue;
                           break;
                default:
                             // Skip consumes the whole value, including any nested object or
                             // array, so reading resumes at the next property.
                             r.Skip(); // We don't know what to do with this
                             break;
            }
            }
            else if (r.TokenType == JsonToken.EndObject && r.Depth == currentDepth)
                return ao;
            else
                throw new JsonSerializationException("JSON in invalid state");
        }
        // This is reached only when the input ends before the closing brace. The partly filled
        // object is returned without an error.
        return ao;
    }
        

    /// <summary>From simple value</summary>
    public object FromSimpleValue(object o)
    {
        // This type has no simple-value form, so this always returns null.
        return null;
    }

    /// <summary>Return simple value</summary>
    public object GetSimpleValue(object o)
    {
        // This always returns null, so the object is always written as a full JSON object.
        return null;
    }
    }
}
