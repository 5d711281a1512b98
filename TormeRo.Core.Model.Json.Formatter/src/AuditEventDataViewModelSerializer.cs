/*
 * Converts audit event records to and from JSON for a formatter registry that picks formatters by
 * the type that HandlesType reports. Serialize writes each property under a short JSON name, but
 * only when the context allows that name. It leaves out null or empty values for several of them
 * and hands every value to the shared JSON context's write helper. Deserialize reads property
 * tokens until the closing brace at its starting depth and reads each known name through the
 * context's read helper. If a "$type" property names a different type, it hands off to that type's
 * formatter. Simple value conversion returns null.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Diagnostics.CodeAnalysis;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// Represents a JSON View Model Type Formatter
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class AuditEventDataViewModelSerializer : IJsonViewModelTypeFormatter
    {
    
        /// <summary>
        /// Used only in Deserialize to turn the "$type" string into a Type. Each formatter instance
        /// holds its own binder.
        /// </summary>
        ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary>
        /// Gets the handled type
        /// </summary>
        public Type HandlesType
        {
            get
            {

                // Serialize casts its input to this same type, and Deserialize creates this type
                // unless "$type" redirects it.
                return typeof(TormeRo.Core.Model.Audit.AuditEventData);
            }
        }

        /// <summary>
        /// Serialize the specified object 
        /// </summary>
        public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
        {
            // Null is rejected before the cast, so the catch below can safely call o.GetType()
            // when it builds its message.
            if (o == null) throw new ArgumentNullException(nameof(o));
            TormeRo.Core.Model.Audit.AuditEventData data = null;
            try
            {
                // An explicit cast throws for unrelated types and accepts subclasses. The failure
                // is rethrown as ArgumentException with the original as the inner exception.
                data = (TormeRo.Core.Model.Audit.AuditEventData)o;
            }
            catch (Exception e)
            {

                throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(TormeRo.Core.Model.Audit.AuditEventData)}", e);
            }
            // Each property is guarded by its JSON name, so the context can limit the output.
            // These names must match the case labels in Deserialize for a round trip to work.
            if (context.ShouldSerialize("action"))
                context.JsonContext.WritePropertyUtil(w, "action", data.ActionCode, context);
            if (context.ShouldSerialize("actor")) // don't return empty collections
            {
                // A null list and a list with zero items give the same output: no "actor" property
                // at all.
                if (!(data.Actors == null || data.Actors.Count == 0))
                    context.JsonContext.WritePropertyUtil(w, "actor", data.Actors, context);

            }
            if (context.ShouldSerialize("object")) // don't return empty collections
            {
                // Follows the same rule as actors: an empty object list is left out, not written
                // as an empty array.
                if (!(data.AuditableObjects == null || data.AuditableObjects.Count == 0))
                    context.JsonContext.WritePropertyUtil(w, "object", data.AuditableObjects, context);

            }
            if (context.ShouldSerialize("event"))
                context.JsonContext.WritePropertyUtil(w, "event", data.EventIdentifier, context);
            if (context.ShouldSerialize("type")) // don't return empty 
            {
                // The empty branch means a null type code is skipped; the code writes the property
                // only when it has a value.
                if (data.EventTypeCode == null) { }
                else
                    context.JsonContext.WritePropertyUtil(w, "type", data.EventTypeCode, context);

            }
            // Sensitivity and outcome get no null or empty check; they are written whenever the
            // context allows them.
            if (context.ShouldSerialize("sensitivity"))
                context.JsonContext.WritePropertyUtil(w, "sensitivity", data.Sensitivity, context);
            if (context.ShouldSerialize("outcome"))
                context.JsonContext.WritePropertyUtil(w, "outcome", data.Outcome, context);
            if (context.ShouldSerialize("timestamp")) // don't return empty 
            {
                // The timestamp is written as the string held in TimestampXml, and only when that
                // string is not null.
                if (data.TimestampXml == null) { }
                else
                    context.JsonContext.WritePropertyUtil(w, "timestamp", data.TimestampXml, context);

            }
            if (context.ShouldSerialize("meta")) // don't return empty collections
            {
                if (!(data.Metadata == null || data.Metadata.Count == 0))
                    context.JsonContext.WritePropertyUtil(w, "meta", data.Metadata, context);

            }
            if (context.ShouldSerialize("modifiedOn"))
                context.JsonContext.WritePropertyUtil(w, "modifiedOn", data.ModifiedOn, context);
            if (context.ShouldSerialize("id")) // don't return empty 
            {
                // Key is a nullable Guid, so "id" appears only when a key has been assigned.
                if (!data.Key.HasValue) { }
                else
                    context.JsonContext.WritePropertyUtil(w, "id", data.Key, context);

            }
            if (context.ShouldSerialize("operation"))
                context.JsonContext.WritePropertyUtil(w, "operation", data.BatchOperation, context);
        }

        /// <summary>
        /// Deserialize JSON 
        /// </summary>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            TormeRo.Core.Model.Audit.AuditEventData retVal = new TormeRo.Core.Model.Audit.AuditEventData();
            // The matching EndObject has the same depth as its StartObject. If the reader is on
            // StartObject at depth 2, the loop ends at an EndObject of depth 2. If the reader is
            // already inside the object, for example on a token at depth 3, the depth is
            // decremented to 2 so the same closing brace is still found.
            int startDepth = r.Depth;
            if (r.TokenType != JsonToken.StartObject) startDepth--;

            object pValue = null;
            // Nested values are used up by the read helpers, so at this level only property names
            // and the closing brace should appear. Any other token throws
            // JsonSerializationException.
            while (r.Read())
            {
                if (r.TokenType == JsonToken.PropertyName)
                {
                    switch (r.Value as string)
                    {
                        case "$type":
                            // The type name is read as a string and resolved by the binder. If it
                            // names another type, the rest of the object goes to that type's
                            // formatter. Values already read into retVal are then discarded, and
                            // the result must still cast to AuditEventData.
                            var cType = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            if (cType != typeof(TormeRo.Core.Model.Audit.AuditEventData))
                                return (TormeRo.Core.Model.Audit.AuditEventData)context.JsonContext.GetFormatter(cType).Deserialize(r, cType, context);
                            break;
                        case "action":
                            // r.Read() moves the reader from the property name onto its value
                            // before the helper reads it. The child context carries the property
                            // name and retVal as its parent.
                            r.Read(); pValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Audit.ActionType), new JsonSerializationContext("action", context.JsonContext, retVal, context));
                            // A null result leaves the property on retVal as it was, so an
                            // explicit JSON null does not overwrite it.
                            if (pValue != null) retVal.ActionCode = (TormeRo.Core.Model.Audit.ActionType)pValue;
                            break;
                        case "actor":
                            r.Read(); pValue = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<TormeRo.Core.Model.Audit.AuditActorData>), new JsonSerializationContext("actor", context.JsonContext, retVal, context));
                            if (pValue != null) retVal.Actors = (System.Collections.Generic.List<TormeRo.Core.Model.Audit.AuditActorData>)pValue;
                            break;
                        case "object":
                            r.Read(); pValue = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<TormeRo.Core.Model.Audit.AuditableObject>), new JsonSerializationContext("object", context.JsonContext, retVal, context));
                            if (pValue != null) retVal.AuditableObjects = (System.Collections.Generic.List<TormeRo.Core.Model.Audit.AuditableObject>)pValue;
                            break;
                        case "event":
                            r.Read(); pValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Audit.EventIdentifierType), new JsonSerializationContext("event", context.JsonContext, retVal, context));
                            if (pValue != null) retVal.EventIdentifier = (TormeRo.Core.Model.Audit.EventIdentifierType)pValue;
                            break;
                        case "type":
                            r.Read(); pValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Audit.AuditCode), new JsonSerializationContext("type", context.JsonContext, retVal, context));
                            if (pValue != null) retVal.EventTypeCode = (TormeRo.Core.Model.Audit.AuditCode)pValue;
                            break;
                        case "sensitivity":
                            r.Read(); pValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Attributes.ResourceSensitivityClassification), new JsonSerializationContext("sensitivity", context.JsonContext, retVal, context));
                            if (pValue != null) retVal.Sensitivity = (TormeRo.Core.Model.Attributes.ResourceSensitivityClassification)pValue;
                            break;
                        case "outcome":
                            r.Read(); pValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Audit.OutcomeIndicator), new JsonSerializationContext("outcome", context.JsonContext, retVal, context));
                            if (pValue != null) retVal.Outcome = (TormeRo.Core.Model.Audit.OutcomeIndicator)pValue;
                            break;
                        case "timestamp":
                            // The timestamp is taken as a raw string into TimestampXml; no date
                            // parsing happens in this formatter.
                            r.Read(); pValue = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("timestamp", context.JsonContext, retVal, context));
                            if (pValue != null) retVal.TimestampXml = (System.String)pValue;
                            break;
                        case "meta":
                            r.Read(); pValue = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<TormeRo.Core.Model.Audit.AuditMetadata>), new JsonSerializationContext("meta", context.JsonContext, retVal, context));
                            if (pValue != null) retVal.Metadata = (System.Collections.Generic.List<TormeRo.Core.Model.Audit.AuditMetadata>)pValue;
                            break;
                        case "id":
                            // The id is read as a nullable Guid, matching how Serialize writes
                            // Key.
                            r.Read(); pValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("id", context.JsonContext, retVal, context));
                            if (pValue != null) retVal.Key = (System.Nullable<System.Guid>)pValue;
                            break;
                        case "operation":
                            r.Read(); pValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
                            if (pValue != null) retVal.BatchOperation = (TormeRo.Core.Model.DataTypes.BatchOperationType)pValue;
                            break;
                        default:
                            // An unknown property name is skipped together with its value,
                            // including any nested object or array, so extra fields are ignored
                            // rather than rejected.
                            r.Skip();
                            break;
                    }
                }
                else if (r.TokenType == JsonToken.EndObject && r.Depth == startDepth)
                    return retVal;
                else
                    throw new JsonSerializationException("JSON in invalid state");
            }
            // This is reached only if the reader runs out of tokens before the closing brace. The
            // partly filled object is returned without an error.
            return retVal;
        }

        /// <summary>
        /// Simple value conversion - not supported
        /// </summary>
        public object FromSimpleValue(object o)
        {
            // This returns null for any input, so this type has no simple-value form.
            return null;
        }

        /// <summary>
        /// Simple value conversion - not supported
        /// </summary>
        public object GetSimpleValue(object o)
        {
            // This also returns null for any input; no object of this type is reduced to a single
            // value.
            return null;
        }
    }
}
