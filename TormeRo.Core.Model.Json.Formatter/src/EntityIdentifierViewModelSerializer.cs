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
            // A null identifier is rejected rather than written as an empty object.
            if (o == null)
                throw new ArgumentNullException(nameof(o));
            
            EntityIdentifier _o = null;
            // A wrong type surfaces as an ArgumentException naming both types, with the cast
            // failure kept as the inner exception.
            try {_o = (EntityIdentifier)(o);} catch(Exception e) { throw new ArgumentException(String.Format("Invalid type {0} provided, expected {1}", o.GetType(), typeof(EntityIdentifier)), e);}

            // Properties are written in this fixed order, with id and operation last. Null strings
            // and null keys are omitted.
            if(context.ShouldSerialize("value") && _o.Value != null)
                context.JsonContext.WritePropertyUtil(w, "value", _o.Value, context, false);

            if(context.ShouldSerialize("externId") && _o.ExternalKey != null)
                context.JsonContext.WritePropertyUtil(w, "externId", _o.ExternalKey, context, false);

            if(context.ShouldSerialize("issued") && _o.IssueDateXml != null)
                context.JsonContext.WritePropertyUtil(w, "issued", _o.IssueDateXml, context, false);

            if(context.ShouldSerialize("expires") && _o.ExpiryDateXml != null)
                context.JsonContext.WritePropertyUtil(w, "expires", _o.ExpiryDateXml, context, false);

            if(context.ShouldSerialize("checkDigit") && _o.CheckDigit != null)
                context.JsonContext.WritePropertyUtil(w, "checkDigit", _o.CheckDigit, context, false);

            if(context.ShouldSerialize("domain") && _o.IdentityDomainKey != null)
                context.JsonContext.WritePropertyUtil(w, "domain", _o.IdentityDomainKey, context, false);

            if(context.ShouldSerialize("type") && _o.IdentifierTypeKey != null)
                context.JsonContext.WritePropertyUtil(w, "type", _o.IdentifierTypeKey, context, false);
            // The type concept is written directly when already loaded. Otherwise it is fetched
            // only if there is a type key and the context asks to force-load it for this
            // identifier. The fetched concept is stored back on the identifier, so serializing
            // changes the object. A null fetch is recorded as a miss under the identifier's key,
            // or Guid.Empty when the key is unset.
            if(context.ShouldSerialize("typeModel"))
            {
                if (_o.IdentifierType != null)
                    context.JsonContext.WritePropertyUtil(w, "typeModel", _o.IdentifierType, context, false);
                else if (_o.IdentifierTypeKey != null && context.ShouldForceLoad("typeModel", _o.Key))
                {
                    var tmp = _o.LoadProperty<Concept>("IdentifierType");
                    if(tmp != null)
                    {
                        _o.IdentifierType = tmp;
                        context.JsonContext.WritePropertyUtil(w, "typeModel", _o.IdentifierType, context, false);
                    }
                    else
                        context.RegisterMissTarget("typeModel", _o.Key.GetValueOrDefault());
                }
            }
            
            // Same load-on-demand rule as typeModel, driven by the domain key.
            if(context.ShouldSerialize("domainModel"))
            {
                if (_o.IdentityDomain != null)
                    context.JsonContext.WritePropertyUtil(w, "domainModel", _o.IdentityDomain, context, false);
                else if (_o.IdentityDomainKey != null && context.ShouldForceLoad("domainModel", _o.Key))
                {
                    // Unlike the type concept, the loaded domain passes through
                    // ApplyPrivacyPolicies before it is stored or written. A null load skips that
                    // call and is registered as a miss instead.
                    var tmp = _o.LoadProperty<TormeRo.Core.Model.DataTypes.IdentityDomain>("IdentityDomain")?.ApplyPrivacyPolicies();
                    if(tmp != null)
                    {
                        _o.IdentityDomain = tmp;
                        context.JsonContext.WritePropertyUtil(w, "domainModel", _o.IdentityDomain, context, false);
                    }
                    else
                        context.RegisterMissTarget("domainModel", _o.Key.GetValueOrDefault());
                }
            }
            

            // Reliability and modifiedOn are values, written whenever requested even when they
            // hold their defaults.
            if(context.ShouldSerialize("reliability"))
                context.JsonContext.WritePropertyUtil(w, "reliability", _o.Reliability, context, false);

            if(context.ShouldSerialize("modifiedOn"))
                context.JsonContext.WritePropertyUtil(w, "modifiedOn", _o.ModifiedOn, context, false);

            if(context.ShouldSerialize("source") && _o.SourceEntityKey != null)
                context.JsonContext.WritePropertyUtil(w, "source", _o.SourceEntityKey, context, false);
            // Same load-on-demand rule for the source entity, which also passes through
            // ApplyPrivacyPolicies before it is kept and written.
            if(context.ShouldSerialize("sourceModel"))
            {
                if (_o.SourceEntity != null)
                    context.JsonContext.WritePropertyUtil(w, "sourceModel", _o.SourceEntity, context, false);
                else if (_o.SourceEntityKey != null && context.ShouldForceLoad("sourceModel", _o.Key))
                {
                    var tmp = _o.LoadProperty<TormeRo.Core.Model.Entities.Entity>("SourceEntity")?.ApplyPrivacyPolicies();
                    if(tmp != null)
                    {
                        _o.SourceEntity = tmp;
                        context.JsonContext.WritePropertyUtil(w, "sourceModel", _o.SourceEntity, context, false);
                    }
                    else
                        context.RegisterMissTarget("sourceModel", _o.Key.GetValueOrDefault());
                }
            }
            

            if(context.ShouldSerialize("id") && _o.Key != null)
                context.JsonContext.WritePropertyUtil(w, "id", _o.Key, context, false);

            if(context.ShouldSerialize("operation"))
                context.JsonContext.WritePropertyUtil(w, "operation", _o.BatchOperation, context, false);

        }

        /// <summary>
        /// Deserialize the object 
        /// </summary>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            EntityIdentifier _o = new EntityIdentifier();
            // When the reader starts on the first property name instead of the opening brace, the
            // closing brace sits one level shallower, so depth is lowered by one.
            int depth = r.Depth;
            if (r.TokenType != JsonToken.StartObject) depth--;
            object tValue = null;
            while (r.Read())
            {
                // Only property names and this object's own closing brace are accepted; any other
                // token throws.
                if (r.TokenType == JsonToken.PropertyName)
                    switch (r.Value as string)
                    {
                        case "$type":
                            // If $type names another model type, the remainder is handed to that
                            // type's formatter, and values already read into this instance are
                            // discarded.
                            var m_type = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            if (m_type != typeof(EntityIdentifier))
                                return (EntityIdentifier)context.JsonContext.GetFormatter(m_type).Deserialize(r, m_type, context);
                            break;
                        case "value":
                            // Each case steps from the property name onto its value before reading
                            // it. A null result leaves the property untouched.
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("value", context.JsonContext, _o, context));
                            if (tValue != null)
                                _o.Value = (System.String)tValue;
                            break;
                        case "externId":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("externId", context.JsonContext, _o, context));
                            if (tValue != null)
                                _o.ExternalKey = (System.String)tValue;
                            break;
                        case "issued":
                            r.Read();
                            // Issue and expiry dates are read as raw strings into their Xml-form
                            // properties.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("issued", context.JsonContext, _o, context));
                            if (tValue != null)
                                _o.IssueDateXml = (System.String)tValue;
                            break;
                        case "expires":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("expires", context.JsonContext, _o, context));
                            if (tValue != null)
                                _o.ExpiryDateXml = (System.String)tValue;
                            break;
                        case "checkDigit":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("checkDigit", context.JsonContext, _o, context));
                            if (tValue != null)
                                _o.CheckDigit = (System.String)tValue;
                            break;
                        case "domain":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("domain", context.JsonContext, _o, context));
                            if (tValue != null)
                                _o.IdentityDomainKey = (System.Guid?)tValue;
                            break;
                        case "type":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("type", context.JsonContext, _o, context));
                            if (tValue != null)
                                _o.IdentifierTypeKey = (System.Guid?)tValue;
                            break;
                        case "typeModel":
                            r.Read();
                            // Nested models are read through the formatters for Concept,
                            // IdentityDomain or Entity. A key and its model can both arrive, and
                            // each is set on its own.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("typeModel", context.JsonContext, _o, context));
                            if (tValue != null)
                                _o.IdentifierType = (TormeRo.Core.Model.DataTypes.Concept)tValue;
                            break;
                        case "domainModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(IdentityDomain), new JsonSerializationContext("domainModel", context.JsonContext, _o, context));
                            if (tValue != null)
                                _o.IdentityDomain = (TormeRo.Core.Model.DataTypes.IdentityDomain)tValue;
                            break;
                        case "reliability":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(IdentifierReliability), new JsonSerializationContext("reliability", context.JsonContext, _o, context));
                            if (tValue != null)
                                _o.Reliability = (IdentifierReliability)tValue;
                            break;
                        case "source":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("source", context.JsonContext, _o, context));
                            if (tValue != null)
                                _o.SourceEntityKey = (System.Guid?)tValue;
                            break;
                        case "sourceModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Entities.Entity), new JsonSerializationContext("sourceModel", context.JsonContext, _o, context));
                            if (tValue != null)
                                _o.SourceEntity = (TormeRo.Core.Model.Entities.Entity)tValue;
                            break;
                        case "id":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, _o, context));
                            if (tValue != null)
                                _o.Key = (Guid?)tValue;
                            break;
                        case "operation":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, _o, context));
                            if (tValue != null)
                                _o.BatchOperation = (BatchOperationType)tValue;
                            break;
                        // ModifiedOn has no case, so on reading it is skipped along with any other
                        // unknown property.
                        default:
                            r.Skip();
                            break;
                    }
                else if (r.TokenType == JsonToken.EndObject && r.Depth == depth)
                    return _o;
                else
                    throw new JsonSerializationException("JSON in invalid state");
            }
            // Reached only if input ends before the closing brace, in which case the partly filled
            // identifier is returned.
            return _o;

        }

        /// <summary>
        /// From simple value
        /// </summary>
        public object FromSimpleValue(object o)
        {
            return null;
        }

        /// <summary>
        /// Get a simple value
        /// </summary>
        public object GetSimpleValue(object o)
        {
            return null;
        }
    }
}
