/*
 * Converts ActProtocol instances to and from JSON view-model objects, and the JsonContext picks
 * this formatter through HandlesType. Serialize writes each property only when the serialization
 * context selects its JSON name, and it skips null references. When the context asks for it,
 * Serialize also loads an unloaded related Protocol or Act through its key before writing it.
 * Deserialize walks the properties of one JSON object, reads each known name as a typed value
 * through ReadElementUtil and skips unknown names. A "$type" property that names another type
 * hands the rest of the object to that type's formatter.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model;
using TormeRo.Core.Model.Acts;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Entities;
using TormeRo.Core.Model.Interfaces;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// View model serializer for the ActProtocol class
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ActProtocolViewModelSerializer : IJsonViewModelTypeFormatter
    {
        /// <summary>
        /// Resolves the "$type" names found by Deserialize against a fixed assembly-qualified name.
        /// Serialize does not use it.
        /// </summary>
        private readonly ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary>
        /// Handles the type
        /// </summary>
        public Type HandlesType => typeof(ActProtocol);	

        /// <summary>
        /// Serialize 
        /// </summary>
        public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
        {
            // A null would pass the cast below and only fail later, on the first property access,
            // so it is rejected here with the argument's name.
            if (o == null) throw new ArgumentNullException(nameof(o));
            ActProtocol v = null;
            // The cast accepts ActProtocol and any subclass. Any other type raises
            // InvalidCastException, which is rethrown as an ArgumentException that names both
            // types and keeps the original as its inner exception.
            try { v = (ActProtocol)o; }
            catch (Exception e) { throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(ActProtocol)}", e); }

            // Each property is gated on ShouldSerialize for its JSON name, and the properties are
            // written in this fixed order, with the key "protocol" ahead of its model
            // "protocolModel".
            if (context.ShouldSerialize("protocol"))
            {
                if (v.ProtocolKey != null)
                    context.JsonContext.WritePropertyUtil(w, "protocol", v.ProtocolKey, context);
            }
            if (context.ShouldSerialize("protocolModel"))
            {
                // Loading happens only when no Protocol is held, a key exists and ShouldForceLoad
                // allows it for this object's Key. Otherwise a Protocol that is already held is
                // written as it is.
                if (v.Protocol == null && v.ProtocolKey.HasValue && context.ShouldForceLoad("protocolModel", v.Key))
                {
                    var loaded = v.LoadProperty<Protocol>(nameof(ActProtocol.Protocol));
                    // When the load yields null, nothing is written for protocolModel and the miss
                    // is registered under v.Key, or under Guid's default value when v has no key.
                    if (loaded != null)
                    {
                        // Assigning the result back to v means the instance passed in leaves
                        // Serialize with Protocol filled, so any later use of v sees the loaded
                        // model.
                        v.Protocol = loaded;
                        context.JsonContext.WritePropertyUtil(w, "protocolModel", v.Protocol, context);
                    }
                    else
                        context.RegisterMissTarget("protocolModel", v.Key.GetValueOrDefault());
                }
                else if (v.Protocol != null)
                    context.JsonContext.WritePropertyUtil(w, "protocolModel", v.Protocol, context);
            }
            if (context.ShouldSerialize("version"))
            {
                if (v.Version != null)
                    context.JsonContext.WritePropertyUtil(w, "version", v.Version, context);
            }
            // Sequence has no null test, so whenever it is selected it is written, a value of 0
            // included.
            if (context.ShouldSerialize("sequence"))
            {
                context.JsonContext.WritePropertyUtil(w, "sequence", v.Sequence, context);
            }
            if (context.ShouldSerialize("state"))
            {
                if (v.StateData != null)
                    context.JsonContext.WritePropertyUtil(w, "state", v.StateData, context);
            }
            if (context.ShouldSerialize("notBefore"))
            {
                if (v.NotBeforeXml != null)
                    context.JsonContext.WritePropertyUtil(w, "notBefore", v.NotBeforeXml, context);
            }
            if (context.ShouldSerialize("notAfter"))
            {
                if (v.NotAfterXml != null)
                    context.JsonContext.WritePropertyUtil(w, "notAfter", v.NotAfterXml, context);
            }
            // ModifiedOn, and BatchOperation further down, are likewise written whenever they are
            // selected, with no null test.
            if (context.ShouldSerialize("modifiedOn"))
            {
                context.JsonContext.WritePropertyUtil(w, "modifiedOn", v.ModifiedOn, context);
            }
            if (context.ShouldSerialize("source"))
            {
                if (v.SourceEntityKey != null)
                    context.JsonContext.WritePropertyUtil(w, "source", v.SourceEntityKey, context);
            }
            if (context.ShouldSerialize("sourceModel"))
            {
                if (v.SourceEntity == null && v.SourceEntityKey.HasValue && context.ShouldForceLoad("sourceModel", v.Key))
                {
                    // For the source Act, ApplyPrivacyPolicies runs on the loaded result before
                    // the null test, and its result is what gets stored on v and written. The
                    // Protocol load above has no such step.
                    var loaded = v.LoadProperty<Act>(nameof(ActProtocol.SourceEntity)).ApplyPrivacyPolicies();
                    if (loaded != null)
                    {
                        v.SourceEntity = loaded;
                        context.JsonContext.WritePropertyUtil(w, "sourceModel", v.SourceEntity, context);
                    }
                    else
                        context.RegisterMissTarget("sourceModel", v.Key.GetValueOrDefault());
                }
                else if (v.SourceEntity != null)
                    context.JsonContext.WritePropertyUtil(w, "sourceModel", v.SourceEntity, context);
            }
            if (context.ShouldSerialize("id"))
            {
                if (v.Key != null)
                    context.JsonContext.WritePropertyUtil(w, "id", v.Key, context);
            }
            if (context.ShouldSerialize("operation"))
            {
                context.JsonContext.WritePropertyUtil(w, "operation", v.BatchOperation, context);
            }
        }

        /// <summary>
        /// Deserialize from JSON
        /// </summary>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {

		    // Deserialize always builds a new ActProtocol. Properties that are absent from the
		    // JSON or given as null keep whatever value the new instance starts with.
		    var retVal = new ActProtocol();
            // depth is meant to equal the depth of this object's EndObject token. A reader on
            // StartObject at depth d closes at d. A reader already past StartObject is one level
            // inside, so the decrement below restores d. For example, a reader on the first
            // property name at depth 2 of an object opened at depth 1 gives depth 1.
            var depth = r.Depth;
            if(r.TokenType != JsonToken.StartObject) depth--;
            Object value = null;
            // Each turn of the loop must land either on a property name or on this object's own
            // EndObject. Any other token, including an EndObject at another depth, throws. If the
            // input ends first, the partly filled object is returned.
            while (r.Read()) {
                if(r.TokenType == JsonToken.PropertyName)
                    switch (r.Value as string) {
                        // ReadAsString reads the value and binds it. A bound type of ActProtocol
                        // simply continues. For any other type, the reader is handed mid-object to
                        // that type's formatter, and whatever was already read into retVal is
                        // dropped.
                        case "$type":
                            var type = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            if(type != typeof(ActProtocol))
                                return context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
                            break;

                        case "protocol":
                            // Each case first steps from the property name onto its value, then
                            // reads it as the listed type under a child context that is named
                            // after the property and parented by retVal.
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("protocol", context.JsonContext, retVal, context));
                            // A null result is not assigned, so "protocol": null leaves
                            // ProtocolKey unchanged.
                            if (value != null)
                                retVal.ProtocolKey = (Guid?)value;
                            break;

                        case "protocolModel":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Protocol), new JsonSerializationContext("protocolModel", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.Protocol = (Protocol)value;
                            break;

                        case "version":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("version", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.Version = (String)value;
                            break;

                        case "sequence":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Int32), new JsonSerializationContext("sequence", context.JsonContext, retVal, context));
                            // Unboxing to Int32 succeeds only if ReadElementUtil returns exactly
                            // an Int32 for this type. Null has already been excluded above.
                            if (value != null)
                                retVal.Sequence = (Int32)value;
                            break;

                        case "state":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Byte[]), new JsonSerializationContext("state", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.StateData = (Byte[])value;
                            break;

                        case "notBefore":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("notBefore", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.NotBeforeXml = (String)value;
                            break;

                        case "notAfter":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("notAfter", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.NotAfterXml = (String)value;
                            break;

                        case "source":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("source", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.SourceEntityKey = (Guid?)value;
                            break;

                        case "sourceModel":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Act), new JsonSerializationContext("sourceModel", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.SourceEntity = (Act)value;
                            break;

                        case "id":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.Key = (Guid?)value;
                            break;

                        case "operation":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.BatchOperation = (BatchOperationType)value;
                            break;

                        default:
                            // Skip on a property name consumes that property's whole value, nested
                            // objects and arrays included, so the next Read reaches the following
                            // property.
                            r.Skip();
                            break;
					}
                else if(r.TokenType == JsonToken.EndObject && r.Depth == depth) return retVal;
				else throw new JsonSerializationException("JSON in invalid state");
			}
			return retVal;
        }

        /// <summary>
        /// Converts <paramref name="o"/> from simple format into complex
        /// </summary>
        public object FromSimpleValue(object o)
        {
            // This formatter offers no simple-value form: null is returned whatever o is.
            return null;
        }

        /// <summary>
        /// Converts <paramref name="o"/> to simple representation
        /// </summary>
        public object GetSimpleValue(object o)
        {
            // As with FromSimpleValue, null is returned for every input.
            return null;
        }
    }
}
