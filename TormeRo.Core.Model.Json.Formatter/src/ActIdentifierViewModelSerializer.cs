/*
 * Converts ActIdentifier objects to and from JSON for the view-model JSON layer. Serialize writes
 * each property the context allows and omits null or keyless values. For the three linked objects
 * (typeModel, domainModel, sourceModel) it can load a missing object through its key when the
 * context asks for a forced load, and it records a miss when nothing loads. Deserialize reads the
 * property names of one JSON object, sends each known value through the shared JsonContext with a
 * child context named after the property, skips unknown names, and hands off to another formatter
 * when "$type" names a different type. Both simple-value hooks return null.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using TormeRo.Core.Model.Acts;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Serialization;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// Represents a formatter which formats JSON ActIdentifier
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ActIdentifierViewModelSerializer : TormeRo.Core.ViewModel.Json.IJsonViewModelTypeFormatter
    {
        // Binder
	    private ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary>
        /// Gets the handled type
        /// </summary>
        public Type HandlesType
        {
            get
            {
                // Deserialize's "$type" check compares against this exact type, so a bound subtype
                // is always handed to another formatter.
                return typeof(ActIdentifier);
            }
        }

        /// <summary>
        /// Serialize the view model to the specified json
        /// </summary>
        public void Serialize(JsonWriter w, Object o, TormeRo.Core.ViewModel.Json.JsonSerializationContext context)
        {
            // Casting null to a class succeeds, so without this check instance would be null and
            // the first property access would throw NullReferenceException instead of a clear
            // argument error.
            if(o == null) throw new ArgumentNullException(nameof(o));


            ActIdentifier instance = null;
            try 
            {
                // An object of the wrong type makes the cast throw InvalidCastException, which is
                // wrapped so the message names the actual type. Subclasses of ActIdentifier pass
                // this cast.
                instance = (ActIdentifier)o;
            }
            catch(Exception e)
            {
                throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(ActIdentifier)}", e);
            }

            // Every block below has the same shape: ShouldSerialize filters by JSON property name,
            // and a null value is left out of the output entirely rather than written as a JSON
            // null.
            if(context.ShouldSerialize("value"))
            {
                if(instance.Value == null)
                    { }
                else


                    context.JsonContext.WritePropertyUtil(w, "value", instance.Value, context, false);
            }

            if(context.ShouldSerialize("externId"))
            {
                if(instance.ExternalKey == null)
                    { }
                else


                    context.JsonContext.WritePropertyUtil(w, "externId", instance.ExternalKey, context, false);
            }

            // The issue date is written in its XML string form, and Deserialize reads the "issued"
            // value back as a string, so the two stay symmetric.
            if(context.ShouldSerialize("issued"))
            {
                if(instance.IssueDateXml == null)
                    { }
                else


                    context.JsonContext.WritePropertyUtil(w, "issued", instance.IssueDateXml, context, false);
            }

            if(context.ShouldSerialize("expires"))
            {
                if(instance.ExpiryDateXml == null)
                    { }
                else


                    context.JsonContext.WritePropertyUtil(w, "expires", instance.ExpiryDateXml, context, false);
            }

            if(context.ShouldSerialize("checkDigit"))
            {
                if(instance.CheckDigit == null)
                    { }
                else


                    context.JsonContext.WritePropertyUtil(w, "checkDigit", instance.CheckDigit, context, false);
            }

            if(context.ShouldSerialize("domain"))
            {
                // Nullable Guid keys are written only when they have a value, so an identifier
                // with no domain produces no "domain" property at all.
                if(!instance.IdentityDomainKey.HasValue)
                    { }
                else


                    context.JsonContext.WritePropertyUtil(w, "domain", instance.IdentityDomainKey, context, false);
            }

            if(context.ShouldSerialize("type"))
            {
                if(!instance.IdentifierTypeKey.HasValue)
                    { }
                else


                    context.JsonContext.WritePropertyUtil(w, "type", instance.IdentifierTypeKey, context, false);
            }

            if(context.ShouldSerialize("typeModel"))
            {
                if(instance.IdentifierType == null)
                {
                    // A missing linked object is loaded only when its key is set and the context
                    // asks to force the load. Otherwise the property is silently omitted.
                    if(instance.IdentifierTypeKey.HasValue && context.ShouldForceLoad("typeModel", instance.Key))
                    {
                        Concept resolved = null;
                        // Unlike the domain and source loads below, the loaded concept is not
                        // passed through ApplyPrivacyPolicies.
                        resolved = instance.LoadProperty<Concept>("IdentifierType");
                        if(resolved != null)
                        {
                            // The loaded concept is stored back on the instance, so serializing
                            // changes the object, and later readers of IdentifierType see the
                            // loaded value.
                            instance.IdentifierType = resolved;
							// The tab indentation on the write lines in these three load branches
							// is uneven, but they sit inside the braces and run only when the load
							// succeeds.
							context.JsonContext.WritePropertyUtil(w, "typeModel", instance.IdentifierType, context, false);
                        }
                        else
                            context.RegisterMissTarget("typeModel", instance.Key.GetValueOrDefault());

                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "typeModel", instance.IdentifierType, context, false);
            }

            if(context.ShouldSerialize("domainModel"))
            {
                if(instance.IdentityDomain == null)
                {
                    if(instance.IdentityDomainKey.HasValue && context.ShouldForceLoad("domainModel", instance.Key))
                    {
                        IdentityDomain resolved = null;
                        // Same lazy-load pattern as typeModel, except that privacy policies are
                        // applied to the loaded domain before it is assigned and written.
                        resolved = instance.LoadProperty<IdentityDomain>("IdentityDomain").ApplyPrivacyPolicies();
                        if(resolved != null)
                        {
                            instance.IdentityDomain = resolved;
							context.JsonContext.WritePropertyUtil(w, "domainModel", instance.IdentityDomain, context, false);
                        }
                        else
                            context.RegisterMissTarget("domainModel", instance.Key.GetValueOrDefault());

                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "domainModel", instance.IdentityDomain, context, false);
            }

            if(context.ShouldSerialize("reliability"))
            {
                // Reliability has no emptiness check and is written whenever the context allows
                // it.
                context.JsonContext.WritePropertyUtil(w, "reliability", instance.Reliability, context, false);
            }

            if(context.ShouldSerialize("modifiedOn"))
            {
                // ModifiedOn is likewise written whenever allowed, with no null check. There is no
                // matching "modifiedOn" case in Deserialize, so that input is skipped when read
                // back.
                context.JsonContext.WritePropertyUtil(w, "modifiedOn", instance.ModifiedOn, context, false);
            }

            if(context.ShouldSerialize("source"))
            {
                if(!instance.SourceEntityKey.HasValue)
                    { }
                else


                    context.JsonContext.WritePropertyUtil(w, "source", instance.SourceEntityKey, context, false);
            }

            if(context.ShouldSerialize("sourceModel"))
            {
                if(instance.SourceEntity == null)
                {
                    if(instance.SourceEntityKey.HasValue && context.ShouldForceLoad("sourceModel", instance.Key))
                    {
                        Act resolved = null;
                        // The source entity is loaded as an Act and passed through privacy
                        // policies, mirroring the domainModel branch.
                        resolved = instance.LoadProperty<Act>("SourceEntity").ApplyPrivacyPolicies();
                        if(resolved != null)
                        {
                            instance.SourceEntity = resolved;
							context.JsonContext.WritePropertyUtil(w, "sourceModel", instance.SourceEntity, context, false);
                        }
                        else
                            context.RegisterMissTarget("sourceModel", instance.Key.GetValueOrDefault());

                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "sourceModel", instance.SourceEntity, context, false);
            }

            // Output order follows the order of these blocks, so "id" appears near the end of the
            // object rather than first.
            if(context.ShouldSerialize("id"))
            {
                if(!instance.Key.HasValue)
                    { }
                else


                    context.JsonContext.WritePropertyUtil(w, "id", instance.Key, context, false);
            }

            if(context.ShouldSerialize("operation"))
            {
                // The batch operation is written whenever allowed, with no emptiness check.
                context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation, context, false);
            }
        }

        /// <summary>
        /// Deserialize a type
        /// </summary>
        public Object Deserialize(JsonReader r, Type asType, TormeRo.Core.ViewModel.Json.JsonSerializationContext context)
        {
            // A fresh instance is filled in. Any property absent from the JSON keeps its
            // constructor default.
            ActIdentifier retVal = new ActIdentifier();
            // startDepth is the depth at which the closing EndObject of this object must appear.
            int startDepth = r.Depth;

            // If the reader sits on StartObject, the matching EndObject has the same depth. For
            // example, a root object starts at depth 0 and closes at depth 0. If the reader is
            // already inside the object, on a token at depth 1, the closing brace is one level
            // shallower, hence the decrement.
            if(r.TokenType != JsonToken.StartObject)
                startDepth--;
            // Scratch holder reused by every case for the value just read.
            Object tValue = null;

            // Read properties
            while(r.Read())
            {
                // Nested values are consumed entirely by ReadElementUtil or Skip, so at this level
                // only property names and the closing brace are expected. Any other token throws.
                if(r.TokenType == JsonToken.PropertyName)
                {
                    switch(r.Value as string)
                    {
                        case "$type":
                            // The binder resolves the "$type" text against the fixed assembly name
                            // given here, and ReadAsString advances the reader onto that value.
                            var bindType = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            // HACK: JSON.NET does not handle m_type property being in the middle of structure, this should re-dispatch
                            if(bindType != typeof(ActIdentifier))
                                return (ActIdentifier)context.JsonContext.GetFormatter(bindType).Deserialize(r, bindType, context);
                            // The same type was named, so reading simply continues with the next
                            // property.
                            break;
                        case "value":
                            // Advances from the property name onto its value, which
                            // ReadElementUtil expects as the current token. The child context
                            // carries the property name and retVal as the parent.
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("value", context.JsonContext, retVal, context));
                            // A null result, such as from a JSON null, leaves the property at its
                            // default rather than assigning null.
                            if(tValue != null)
                                retVal.Value = (String)tValue;
                            break;
                        case "externId":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("externId", context.JsonContext, retVal, context));
                            if(tValue != null)
                                retVal.ExternalKey = (String)tValue;
                            break;
                        case "issued":
                            r.Read();
                            // Both dates travel as strings into the XML string properties,
                            // mirroring Serialize.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("issued", context.JsonContext, retVal, context));
                            if(tValue != null)
                                retVal.IssueDateXml = (String)tValue;
                            break;
                        case "expires":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("expires", context.JsonContext, retVal, context));
                            if(tValue != null)
                                retVal.ExpiryDateXml = (String)tValue;
                            break;
                        case "checkDigit":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("checkDigit", context.JsonContext, retVal, context));
                            if(tValue != null)
                                retVal.CheckDigit = (String)tValue;
                            break;
                        case "domain":
                            r.Read();
                            // Keys are read as nullable Guids and assigned only when a value was
                            // produced.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("domain", context.JsonContext, retVal, context));
                            if(tValue != null)
                                retVal.IdentityDomainKey = (Guid?)tValue;
                            break;
                        case "type":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("type", context.JsonContext, retVal, context));
                            if(tValue != null)
                                retVal.IdentifierTypeKey = (Guid?)tValue;
                            break;
                        case "typeModel":
                            r.Read();
                            // Linked objects are read as full nested models through the formatter
                            // the JsonContext selects for the requested type.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("typeModel", context.JsonContext, retVal, context));
                            if(tValue != null)
                                retVal.IdentifierType = (Concept)tValue;
                            break;
                        case "domainModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(IdentityDomain), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("domainModel", context.JsonContext, retVal, context));
                            if(tValue != null)
                                retVal.IdentityDomain = (IdentityDomain)tValue;
                            break;
                        case "reliability":
                            r.Read();
                            // Enum-typed values such as reliability and operation are read by
                            // asking for the enum type directly. The unboxing cast requires that
                            // exact type back.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(IdentifierReliability), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("reliability", context.JsonContext, retVal, context));
                            if(tValue != null)
                                retVal.Reliability = (IdentifierReliability)tValue;
                            break;
                        case "source":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("source", context.JsonContext, retVal, context));
                            if(tValue != null)
                                retVal.SourceEntityKey = (Guid?)tValue;
                            break;
                        case "sourceModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Act), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("sourceModel", context.JsonContext, retVal, context));
                            if(tValue != null)
                                retVal.SourceEntity = (Act)tValue;
                            break;
                        case "id":
                            r.Read();
                            // "id" maps to the identifier's own Key, not to any linked object's
                            // key.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("id", context.JsonContext, retVal, context));
                            if(tValue != null)
                                retVal.Key = (Guid?)tValue;
                            break;
                        case "operation":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("operation", context.JsonContext, retVal, context));
                            if(tValue != null)
                                retVal.BatchOperation = (BatchOperationType)tValue;
                            break;
                        default:
                            // Skip consumes the unknown property's whole value, including nested
                            // objects or arrays, so unrecognised input does not disturb the depth
                            // check.
                            r.Skip();
                            break;
                    }
                }
                else if(r.TokenType == JsonToken.EndObject && r.Depth == startDepth)
                    return retVal;
                else
                    throw new JsonSerializationException("JSON in invalid state");
            }
            // Reached only when the reader runs out before the closing brace, in which case the
            // partly filled object is returned rather than an error.
            return retVal;
        }

        /// <summary>
        /// From simple value
        /// </summary>
        public object FromSimpleValue(object o)
        {
            // Returns null for every input, so this type has no simple-value form to read from.
            return null;
        }

        /// <summary>
        /// Get simple value
        /// </summary>
        public object GetSimpleValue(object o)
        {
            // Returns null for every input, mirroring FromSimpleValue.
            return null;
        }
    }
}
