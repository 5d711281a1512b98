/*
 * Converts EntityIdentifier objects to and from JSON for the view-model layer. Serialize writes
 * each property under a fixed JSON name when the serialization context allows it. For the three
 * linked-object properties it may first load the object through its key. Deserialize walks the
 * reader token by token and fills a new instance from recognised property names, handing the rest
 * of the object to another formatter when a $type names a different type. The binder field is the
 * only shared state and is used only for that $type lookup.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Entities;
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
    /// A view model serializer for the EntityIdentifier
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class EntityIdentifierViewModelSerializer : IJsonViewModelTypeFormatter
    {
        /// <summary>
        /// Maps the $type text read during Deserialize to a CLR type; it is created once per
        /// serializer instance and Serialize never uses it.
        /// </summary>
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary>
        /// The type this serializer can handle
        /// </summary>
        public Type HandlesType => typeof(EntityIdentifier);

        /// <summary>
        /// Serialize the object
        /// </summary>
        public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
        {
            // A null argument is rejected before the cast, so a failure in the cast below can only
            // mean a wrong type.
            if (o == null)
                throw new ArgumentNullException(nameof(o));
            
            EntityIdentifier instance = null;
            // The cast throws for anything that is not an EntityIdentifier or a subclass. That
            // failure is rewrapped as an ArgumentException naming the actual and expected types,
            // with the cast exception kept as the inner exception.
            try {instance = (EntityIdentifier)(o);} catch(Exception e) { throw new ArgumentException(String.Format("Invalid type {0} provided, expected {1}", o.GetType(), typeof(EntityIdentifier)), e);}

            // Each scalar property is written only when the context allows its JSON name and the
            // value is not null, so an absent value produces no property rather than a JSON null.
            if(context.ShouldSerialize("value") && instance.Value != null)
                context.JsonContext.WritePropertyUtil(w, "value", instance.Value, context, false);

            if(context.ShouldSerialize("externId") && instance.ExternalKey != null)
                context.JsonContext.WritePropertyUtil(w, "externId", instance.ExternalKey, context, false);

            // The issue and expiry dates are written from their string Xml forms under the names
            // issued and expires, which is what Deserialize reads back.
            if(context.ShouldSerialize("issued") && instance.IssueDateXml != null)
                context.JsonContext.WritePropertyUtil(w, "issued", instance.IssueDateXml, context, false);

            if(context.ShouldSerialize("expires") && instance.ExpiryDateXml != null)
                context.JsonContext.WritePropertyUtil(w, "expires", instance.ExpiryDateXml, context, false);

            if(context.ShouldSerialize("checkDigit") && instance.CheckDigit != null)
                context.JsonContext.WritePropertyUtil(w, "checkDigit", instance.CheckDigit, context, false);

            if(context.ShouldSerialize("domain") && instance.IdentityDomainKey != null)
                context.JsonContext.WritePropertyUtil(w, "domain", instance.IdentityDomainKey, context, false);

            if(context.ShouldSerialize("type") && instance.IdentifierTypeKey != null)
                context.JsonContext.WritePropertyUtil(w, "type", instance.IdentifierTypeKey, context, false);
            // If the linked concept is already loaded, it is written. Otherwise it is loaded and
            // written only when its key is set and the context asks for a forced load for this
            // property and the instance key. If neither holds, typeModel is left out.
            if(context.ShouldSerialize("typeModel"))
            {
                if (instance.IdentifierType != null)
                    context.JsonContext.WritePropertyUtil(w, "typeModel", instance.IdentifierType, context, false);
                else if (instance.IdentifierTypeKey != null && context.ShouldForceLoad("typeModel", instance.Key))
                {
                    var tmp = instance.LoadProperty<Concept>("IdentifierType");
                    // A null load result is reported to the context as a miss for typeModel
                    // against the instance key; GetValueOrDefault turns a null key into
                    // Guid.Empty.
                    if(tmp != null)
                    {
                        // The loaded concept is stored back on the object being serialized, so the
                        // caller's instance changes and a later serialization finds the model
                        // already present.
                        instance.IdentifierType = tmp;
                        context.JsonContext.WritePropertyUtil(w, "typeModel", instance.IdentifierType, context, false);
                    }
                    else
                        context.RegisterMissTarget("typeModel", instance.Key.GetValueOrDefault());
                }
            }
            
            if(context.ShouldSerialize("domainModel"))
            {
                if (instance.IdentityDomain != null)
                    context.JsonContext.WritePropertyUtil(w, "domainModel", instance.IdentityDomain, context, false);
                else if (instance.IdentityDomainKey != null && context.ShouldForceLoad("domainModel", instance.Key))
                {
                    // Unlike the identifier type, the loaded domain passes through
                    // ApplyPrivacyPolicies before it is stored and written. The null-conditional
                    // call leaves tmp null when nothing loads, which sends control to the miss
                    // branch.
                    var tmp = instance.LoadProperty<TormeRo.Core.Model.DataTypes.IdentityDomain>("IdentityDomain")?.ApplyPrivacyPolicies();
                    if(tmp != null)
                    {
                        instance.IdentityDomain = tmp;
                        context.JsonContext.WritePropertyUtil(w, "domainModel", instance.IdentityDomain, context, false);
                    }
                    else
                        context.RegisterMissTarget("domainModel", instance.Key.GetValueOrDefault());
                }
            }
            

            // Reliability, modifiedOn and operation have no null check and are written whenever
            // the context allows their names.
            if(context.ShouldSerialize("reliability"))
                context.JsonContext.WritePropertyUtil(w, "reliability", instance.Reliability, context, false);

            if(context.ShouldSerialize("modifiedOn"))
                context.JsonContext.WritePropertyUtil(w, "modifiedOn", instance.ModifiedOn, context, false);

            if(context.ShouldSerialize("source") && instance.SourceEntityKey != null)
                context.JsonContext.WritePropertyUtil(w, "source", instance.SourceEntityKey, context, false);
            if(context.ShouldSerialize("sourceModel"))
            {
                if (instance.SourceEntity != null)
                    context.JsonContext.WritePropertyUtil(w, "sourceModel", instance.SourceEntity, context, false);
                else if (instance.SourceEntityKey != null && context.ShouldForceLoad("sourceModel", instance.Key))
                {
                    // The source entity follows the same pattern as domainModel: load, apply
                    // privacy policies, store on the instance, write, or else report a miss.
                    var tmp = instance.LoadProperty<TormeRo.Core.Model.Entities.Entity>("SourceEntity")?.ApplyPrivacyPolicies();
                    if(tmp != null)
                    {
                        instance.SourceEntity = tmp;
                        context.JsonContext.WritePropertyUtil(w, "sourceModel", instance.SourceEntity, context, false);
                    }
                    else
                        context.RegisterMissTarget("sourceModel", instance.Key.GetValueOrDefault());
                }
            }
            

            // The key is written as id only when present; the same key drives the force-load
            // decisions and miss reports above.
            if(context.ShouldSerialize("id") && instance.Key != null)
                context.JsonContext.WritePropertyUtil(w, "id", instance.Key, context, false);

            if(context.ShouldSerialize("operation"))
                context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation, context, false);

        }

        /// <summary>
        /// Deserialize the object 
        /// </summary>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // Properties missing from the JSON keep their constructor defaults.
            EntityIdentifier instance = new EntityIdentifier();
            int depth = r.Depth;
            // Depth is set to the depth of this object's closing EndObject. On a StartObject the
            // reader's depth already matches. When the reader is already inside the object, one
            // level is subtracted. For example, if the object opens at depth 2 and this method is
            // reached after another formatter read a $type value at depth 3, depth becomes 2, and
            // the EndObject at depth 2 ends the loop.
            if (r.TokenType != JsonToken.StartObject) depth--;
            object tValue = null;
            while (r.Read())
            {
                // Each case consumes its own value, so only property names and this object's
                // EndObject should appear here; any other token, such as an EndObject at another
                // depth, throws.
                if (r.TokenType == JsonToken.PropertyName)
                    switch (r.Value as string)
                    {
                        case "$type":
                            // The $type text is bound against the model assembly name. The same
                            // type keeps reading into this instance. Any other type hands the
                            // remaining tokens to that type's formatter, and its result is cast to
                            // EntityIdentifier, so the bound type must be assignable to it.
                            var type = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            if (type != typeof(EntityIdentifier))
                                return (EntityIdentifier)context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
                            break;
                        case "value":
                            // Each case first advances onto the value, then reads it through the
                            // JSON context with a child context that names the property and has
                            // this instance as parent. A null result leaves the property
                            // unchanged, so a JSON null does not overwrite a default.
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("value", context.JsonContext, instance, context));
                            if (tValue != null)
                                instance.Value = (System.String)tValue;
                            break;
                        case "externId":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("externId", context.JsonContext, instance, context));
                            if (tValue != null)
                                instance.ExternalKey = (System.String)tValue;
                            break;
                        case "issued":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("issued", context.JsonContext, instance, context));
                            if (tValue != null)
                                instance.IssueDateXml = (System.String)tValue;
                            break;
                        case "expires":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("expires", context.JsonContext, instance, context));
                            if (tValue != null)
                                instance.ExpiryDateXml = (System.String)tValue;
                            break;
                        case "checkDigit":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("checkDigit", context.JsonContext, instance, context));
                            if (tValue != null)
                                instance.CheckDigit = (System.String)tValue;
                            break;
                        case "domain":
                            r.Read();
                            // The domain, type, source and id keys are all read as nullable Guid
                            // values.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("domain", context.JsonContext, instance, context));
                            if (tValue != null)
                                instance.IdentityDomainKey = (System.Guid?)tValue;
                            break;
                        case "type":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("type", context.JsonContext, instance, context));
                            if (tValue != null)
                                instance.IdentifierTypeKey = (System.Guid?)tValue;
                            break;
                        case "typeModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("typeModel", context.JsonContext, instance, context));
                            if (tValue != null)
                                instance.IdentifierType = (TormeRo.Core.Model.DataTypes.Concept)tValue;
                            break;
                        case "domainModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(IdentityDomain), new JsonSerializationContext("domainModel", context.JsonContext, instance, context));
                            if (tValue != null)
                                instance.IdentityDomain = (TormeRo.Core.Model.DataTypes.IdentityDomain)tValue;
                            break;
                        case "reliability":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(IdentifierReliability), new JsonSerializationContext("reliability", context.JsonContext, instance, context));
                            if (tValue != null)
                                instance.Reliability = (IdentifierReliability)tValue;
                            break;
                        case "source":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("source", context.JsonContext, instance, context));
                            if (tValue != null)
                                instance.SourceEntityKey = (System.Guid?)tValue;
                            break;
                        case "sourceModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Entities.Entity), new JsonSerializationContext("sourceModel", context.JsonContext, instance, context));
                            if (tValue != null)
                                instance.SourceEntity = (TormeRo.Core.Model.Entities.Entity)tValue;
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
                            // Unknown names are skipped; on a property name, Skip also moves past
                            // that property's whole value, nested objects included.
                            r.Skip();
                            break;
                    }
                else if (r.TokenType == JsonToken.EndObject && r.Depth == depth)
                    return instance;
                else
                    throw new JsonSerializationException("JSON in invalid state");
            }
            // Reached only if the tokens run out before the closing EndObject; whatever was filled
            // so far is returned.
            return instance;

        }

        /// <summary>
        /// From simple value
        /// </summary>
        public object FromSimpleValue(object o)
        {
            // Returns null for every input, so no instance is built from a simple value.
            return null;
        }

        /// <summary>
        /// Get a simple value
        /// </summary>
        public object GetSimpleValue(object o)
        {
            // Returns null for every input; this type has no scalar form here.
            return null;
        }
    }
}
