/*
 * Converts EntityTelecomAddress objects to and from JSON. Serialize writes each property that the
 * context allows. For the three linked-object properties (useModel, typeModel, sourceModel) it
 * writes the object if it is already loaded. If only its key is set and the context asks for a
 * forced load, it loads the object, stores it on the instance and writes it, or records a miss
 * when nothing loads. Deserialize walks the property names of one JSON object and fills a new
 * instance through ReadElementUtil, handing off to another formatter when "$type" names a
 * different type. The simple-value methods return null.
 */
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
    [ExcludeFromCodeCoverage]
    public class EntityTelecomAddressViewModelSerializer : IJsonViewModelTypeFormatter
    {
    /// <summary>
    /// Used only in Deserialize, to turn a "$type" name into a Type.
    /// </summary>
    private ModelSerializationBinder m_binder = new ModelSerializationBinder();
    /// <summary>Handle the defined type</summary>
    public Type HandlesType { get { return typeof(TormeRo.Core.Model.Entities.EntityTelecomAddress); } }
    /// <summary>Serialize the specified type to the specified stream</summary>
    public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
    {
        // A null would pass the cast below and fail later on the first property read, so it is
        // rejected here with a clearer error.
        if(o == null) throw new ArgumentNullException(nameof(o));
        TormeRo.Core.Model.Entities.EntityTelecomAddress instance = null;
        // A failed cast is rethrown as ArgumentException naming the actual and expected types,
        // with the cast error kept as the inner exception.
        try {{ instance = (TormeRo.Core.Model.Entities.EntityTelecomAddress)o; }}
        catch (Exception e) {{ throw new ArgumentException(String.Format("Invalid type {0} provided, expected {1}", o.GetType(), typeof(TormeRo.Core.Model.Entities.EntityTelecomAddress)), e); }}

        // The else binds to the inner if. When the object is missing, it is loaded only if its key
        // is set and the context forces a load for this instance's key. Otherwise nothing is
        // written.
        if (context.ShouldSerialize("useModel"))
            if (instance.AddressUse != null)
                context.JsonContext.WritePropertyUtil(w, "useModel", instance.AddressUse, context, false);
            else if (instance.AddressUseKey.HasValue && context.ShouldForceLoad("useModel", instance.Key))
            {
                // The loaded Concept is looked up by the property's name, so renaming AddressUse
                // changes what is loaded.
                var loaded = instance.LoadProperty<Concept>(nameof(TormeRo.Core.Model.Entities.EntityTelecomAddress.AddressUse), false, null);
                if (loaded != null)
                {
                    // Writing the loaded value back changes the caller's object as a side effect
                    // of serializing, so a later serialize finds it already set.
                    instance.AddressUse = loaded;
                    context.JsonContext.WritePropertyUtil(w, "useModel", instance.AddressUse, context, false);
                }
                else
                    context.RegisterMissTarget("useModel", instance.Key.GetValueOrDefault());
            }
        // The empty-then branch means externId is written only when it is non-null.
        if (context.ShouldSerialize("externId"))
            if (instance.ExternalKey == null) { } else
                context.JsonContext.WritePropertyUtil(w, "externId", instance.ExternalKey, context, false);
        // The key is written separately from useModel, so one output can carry both "use" and
        // "useModel".
        if (context.ShouldSerialize("use"))
            if (instance.AddressUseKey == null) { } else
                context.JsonContext.WritePropertyUtil(w, "use", instance.AddressUseKey, context, false);
        // This follows the same load-or-miss rule as useModel, for the type concept.
        if (context.ShouldSerialize("typeModel"))
            if (instance.TypeConcept != null)
                context.JsonContext.WritePropertyUtil(w, "typeModel", instance.TypeConcept, context, false);
            else if (instance.TypeConceptKey.HasValue && context.ShouldForceLoad("typeModel", instance.Key))
            {
                var loaded = instance.LoadProperty<Concept>(nameof(TormeRo.Core.Model.Entities.EntityTelecomAddress.TypeConcept), false, null);
                if (loaded != null)
                {
                    instance.TypeConcept = loaded;
                    context.JsonContext.WritePropertyUtil(w, "typeModel", instance.TypeConcept, context, false);
                }
                else
                    context.RegisterMissTarget("typeModel", instance.Key.GetValueOrDefault());
            }
        if (context.ShouldSerialize("type"))
            if (instance.TypeConceptKey == null) { } else
                context.JsonContext.WritePropertyUtil(w, "type", instance.TypeConceptKey, context, false);
        // A null value is left out, but an empty string is still written.
        if (context.ShouldSerialize("value"))
            if (instance.Value == null) { } else
                context.JsonContext.WritePropertyUtil(w, "value", instance.Value, context, false);
        // This has no null check, so modifiedOn is written whenever the context allows it.
        if (context.ShouldSerialize("modifiedOn"))
            context.JsonContext.WritePropertyUtil(w, "modifiedOn", instance.ModifiedOn, context, false);
        if (context.ShouldSerialize("source"))
            if (instance.SourceEntityKey == null) { } else
                context.JsonContext.WritePropertyUtil(w, "source", instance.SourceEntityKey, context, false);
        if (context.ShouldSerialize("sourceModel"))
            if (instance.SourceEntity != null)
                context.JsonContext.WritePropertyUtil(w, "sourceModel", instance.SourceEntity, context, false);
            else if (instance.SourceEntityKey.HasValue && context.ShouldForceLoad("sourceModel", instance.Key))
            {
                // The privacy policies run on the loaded entity before it is stored on the
                // instance and written.
                var loaded = instance.LoadProperty<Entity>(nameof(TormeRo.Core.Model.Entities.EntityTelecomAddress.SourceEntity), false, null).ApplyPrivacyPolicies();
                if (loaded != null)
                {
                    instance.SourceEntity = loaded;
                    context.JsonContext.WritePropertyUtil(w, "sourceModel", instance.SourceEntity, context, false);
                }
                else
                    context.RegisterMissTarget("sourceModel", instance.Key.GetValueOrDefault());
            }
        if (context.ShouldSerialize("id"))
            if (instance.Key == null) { } else
                context.JsonContext.WritePropertyUtil(w, "id", instance.Key, context, false);
        // The batch operation is an enum and is written whenever allowed, including its default
        // value.
        if (context.ShouldSerialize("operation"))
            context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation, context, false);
    }
    /// <summary>Deserialize an object</summary>
    public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
    {
        // Properties that are absent from the JSON keep whatever the constructor sets.
        TormeRo.Core.Model.Entities.EntityTelecomAddress instance = new TormeRo.Core.Model.Entities.EntityTelecomAddress();
        // When the reader starts on StartObject at depth d, its matching EndObject is also at
        // depth d. When it starts inside the object, for example on a property name at depth d+1,
        // the decrement brings the target back to d.
        int currentDepth = r.Depth;
        if (r.TokenType != JsonToken.StartObject) currentDepth--;
        object tValue = null;
        // Each pass expects a property name or the closing EndObject. Any other token at this
        // level throws JsonSerializationException.
        while(r.Read())
        {
          if (r.TokenType == JsonToken.PropertyName)
          {
            // Matching is exact and case-sensitive, so "Value" goes to the default branch and is
            // skipped.
            switch((string)r.Value)
            {
                case "$type":
                    // A "$type" naming another model type hands the rest of the reading to that
                    // type's formatter. Properties already read into instance are then dropped, so
                    // "$type" has to come first to keep them.
                    var type = m_binder.BindToType(@"TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                        // When the bound type is this same type, reading goes on here. A
                        // handed-off result must be castable to EntityTelecomAddress, or the cast
                        // throws.
                        if(type != typeof(TormeRo.Core.Model.Entities.EntityTelecomAddress))
                            return (TormeRo.Core.Model.Entities.EntityTelecomAddress)context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
                        break;
                case "useModel":
                            // This moves from the property name onto its value token, which
                            // ReadElementUtil reads.
                            r.Read();
                            // The child context carries the property name and this instance as
                            // parent for nested reads.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("useModel", context.JsonContext, instance, context));
                            // A JSON null gives a null tValue and leaves the property unchanged
                            // rather than clearing it.
                            if(tValue != null)
                                instance.AddressUse = (TormeRo.Core.Model.DataTypes.Concept)tValue;
                           break;
                case "externId":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("externId", context.JsonContext, instance, context));
                            if(tValue != null)
                                instance.ExternalKey = (string)tValue;
                           break;
                case "use":
                            r.Read();
                            // Guid keys are read as nullable Guid, so a missing value comes back
                            // as null and is ignored by the check below.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("use", context.JsonContext, instance, context));
                            if(tValue != null)
                                instance.AddressUseKey = (System.Nullable<System.Guid>)tValue;
                           break;
                case "typeModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("typeModel", context.JsonContext, instance, context));
                            if(tValue != null)
                                instance.TypeConcept = (TormeRo.Core.Model.DataTypes.Concept)tValue;
                           break;
                case "type":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("type", context.JsonContext, instance, context));
                            if(tValue != null)
                                instance.TypeConceptKey = (System.Nullable<System.Guid>)tValue;
                           break;
                case "value":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("value", context.JsonContext, instance, context));
                            if(tValue != null)
                                instance.Value = (string)tValue;
                           break;
                case "source":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("source", context.JsonContext, instance, context));
                            if(tValue != null)
                                instance.SourceEntityKey = (System.Nullable<System.Guid>)tValue;
                           break;
                case "sourceModel":
                            r.Read();
                            // The source is read as the base Entity type, and the nested object's
                            // own "$type" may pick a more specific formatter.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Entities.Entity), new JsonSerializationContext("sourceModel", context.JsonContext, instance, context));
                            if(tValue != null)
                                instance.SourceEntity = (TormeRo.Core.Model.Entities.Entity)tValue;
                           break;
                case "id":
                            r.Read();
                            // The instance key is read like the other keys. Nothing requires "id"
                            // to come before the other properties.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("id", context.JsonContext, instance, context));
                            if(tValue != null)
                                instance.Key = (System.Nullable<System.Guid>)tValue;
                           break;
                case "operation":
                            r.Read();
                            // The operation is read as BatchOperationType and kept only when the
                            // read returns a value.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, instance, context));
                            if(tValue != null)
                                instance.BatchOperation = (TormeRo.Core.Model.DataTypes.BatchOperationType)tValue;
                           break;
                default:
                             // Skip also passes over nested objects and arrays. "modifiedOn" has
                             // no case here, so it is written by Serialize but dropped when read
                             // back.
                             r.Skip(); // We don't know what to do with this
                             break;
            }
            }
            else if (r.TokenType == JsonToken.EndObject && r.Depth == currentDepth)
                return instance;
            else
                throw new JsonSerializationException("JSON in invalid state");
        }
        // This is reached only if the reader ends before the matching EndObject, and it returns
        // whatever was filled in so far.
        return instance;
    }
        

    /// <summary>From simple value</summary>
    public object FromSimpleValue(object o)
    {
        // Returning null means this type has no simple-value form to build from.
        return null;
    }

    /// <summary>Return simple value</summary>
    public object GetSimpleValue(object o)
    {
        // Instances have no simple value, so callers get null.
        return null;
    }
    }
}
