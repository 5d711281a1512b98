/*
 * Converts audit records to and from JSON view-model properties, as a formatter for AuditData.
 * Serialize writes a fixed sequence of named properties, each gated by the context's
 * ShouldSerialize, through the shared JsonContext helper. Deserialize walks the reader's tokens
 * until the end of the current object, reading each known property into a new AuditData. A "$type"
 * property can redirect reading to another formatter partway through the object. The binder field
 * is used only by that "$type" redirect.
 */
using TormeRo.Core.Applets.ViewModel;
using TormeRo.Core.Applets.ViewModel.Json;
using TormeRo.Core.Diagnostics;
using System;
using Newtonsoft.Json;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model;
using TormeRo.Core.Auditing;
using System.Collections.Generic;

namespace TormeRo.Core.Model.Json.Formatter
{

	/// <summary>
	/// Represents a view model serializer for a specific model class type
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
	public class AuditDataViewModelSerializer : IJsonViewModelTypeFormatter
	{
		/// <summary>
		/// Resolves a "$type" name from the JSON into a CLR type during Deserialize.
		/// </summary>
		ModelSerializationBinder m_binder = new ModelSerializationBinder();
        Tracer m_tracer = Tracer.GetTracer(typeof(AuditDataViewModelSerializer));

		/// <summary>
		/// The type of object that this formatter works with.
		/// </summary>
		public Type HandlesType => typeof(AuditData);

		/// <summary>
		/// Serialize the specified object (o) to the JSON writer (w) in the given context (context)
		/// </summary>
		public void Serialize(JsonWriter w, IdentifiedData o, JsonSerializationContext context)
		{
			// A null record is rejected before the cast, so the catch below only handles objects
			// of the wrong type.
			if (o == null)
			{
				throw new ArgumentNullException(nameof(o));
			}

            AuditData ad = null;
            // AuditData and any subclass pass this cast; any other IdentifiedData is traced and
            // turned into an ArgumentException.
            try
            {
                ad = (AuditData)o;
            }
            catch (Exception e)
            {
                this.m_tracer.TraceError($"Casting Error: {e}");
                throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(AuditData)}");
            }

		    // Only properties are written here; no object start or end token is written by this
		    // method. Properties are emitted in this order: action, actor, object, event, type,
		    // outcome, timestamp, meta, modifiedOn, id, operation.
		    if (context.ShouldSerialize("action"))
			    context.JsonContext.WritePropertyUtil(w, "action", ad.ActionCode, context);
		    
		    // Actor and object lists are written only when non-null and holding at least one
		    // entry, so empty lists produce no property at all.
		    if (context.ShouldSerialize("actor") && ad.Actors?.Count > 0)
			    context.JsonContext.WritePropertyUtil(w, "actor", ad.Actors, context);

		    if (context.ShouldSerialize("object") && ad.AuditableObjects?.Count > 0)
			    context.JsonContext.WritePropertyUtil(w, "object", ad.AuditableObjects, context);

		    if (context.ShouldSerialize("event"))
			    context.JsonContext.WritePropertyUtil(w, "event", ad.EventIdentifier, context);
		    
		    if (context.ShouldSerialize("type") && ad.EventTypeCode != null)
			    context.JsonContext.WritePropertyUtil(w, "type", ad.EventTypeCode, context);
		    
		    if (context.ShouldSerialize("outcome") )
			    context.JsonContext.WritePropertyUtil(w, "outcome", ad.Outcome, context);
		    
		    if (context.ShouldSerialize("timestamp") )
			    context.JsonContext.WritePropertyUtil(w, "timestamp", ad.Timestamp, context);
		    
		    // Metadata is likewise left out when null or empty.
		    if (context.ShouldSerialize("meta") && ad.Metadata != null && ad.Metadata.Count > 0)
			    context.JsonContext.WritePropertyUtil(w, "meta", ad.Metadata, context);
		    
		    if (context.ShouldSerialize("modifiedOn")  )
			    context.JsonContext.WritePropertyUtil(w, "modifiedOn", ad.ModifiedOn, context);

		    if (context.ShouldSerialize("id")  )
		    {
			    // A record with no key writes no "id" property, rather than a null id.
			    if (ad.Key.HasValue)
				    context.JsonContext.WritePropertyUtil(w, "id", ad.Key, context);
		    }
		    
		    if (context.ShouldSerialize("operation") )
			    context.JsonContext.WritePropertyUtil(w, "operation", ad.BatchOperation, context);
		}

		/// <summary>
		/// Deserialize the object using the reader
		/// </summary>
		public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
		{
			AuditData retVal = new AuditData();
		    // The depth of the closing EndObject is recorded so that EndObject tokens of nested
		    // objects are not mistaken for the end of this one. When called at StartObject, the
		    // closing token has the same depth. When called mid-object, for example from another
		    // formatter's "$type" branch positioned on the value string, that value sits one level
		    // deeper, so one is subtracted.
		    var depth = r.Depth;
		    if (r.TokenType != JsonToken.StartObject)
		        depth--;
		    while (r.Read())
			{
			    switch (r.TokenType)
			    {
			        case JsonToken.PropertyName:
			        {
			            // Each known property first moves the reader from the name to its value,
			            // then reads the value as the target type. A null result leaves the
			            // record's default in place.
			            switch (r.Value)
			            {
			                case "operation":
			                    r.Read();
			                    var operation = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
			                    if (operation != null)
			                        retVal.BatchOperation = (BatchOperationType)operation;
			                    break;
			                case "id":
			                    r.Read();
			                    var id = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
			                    if (id != null)
			                        retVal.Key = (Guid?)id;
			                    break;
			                case "meta":
			                    r.Read();
			                    var meta = context.JsonContext.ReadElementUtil(r, typeof(List<AuditMetadata>), new JsonSerializationContext("meta", context.JsonContext, retVal, context));
			                    if (meta != null)
			                        retVal.Metadata = (List<AuditMetadata>)meta;
			                    break;
			                case "timestamp":
			                    r.Read();
			                    var timestamp = context.JsonContext.ReadElementUtil(r, typeof(DateTime), new JsonSerializationContext("timestamp", context.JsonContext, retVal, context));
			                    if (timestamp != null)
			                        retVal.Timestamp = (DateTime)timestamp;
			                    break;
			                case "outcome":
			                    r.Read();
			                    var outcome = context.JsonContext.ReadElementUtil(r, typeof(OutcomeIndicator), new JsonSerializationContext("outcome", context.JsonContext, retVal, context));
			                    if (outcome != null)
			                        retVal.Outcome = (OutcomeIndicator)outcome;
			                    break;
			                case "type":
			                    r.Read();
			                    var type = context.JsonContext.ReadElementUtil(r, typeof(AuditCode), new JsonSerializationContext("type", context.JsonContext, retVal, context));
			                    if (type != null)
			                        retVal.EventTypeCode = (AuditCode)type;
			                    break;
			                case "event":
			                    r.Read();
			                    var eventId = context.JsonContext.ReadElementUtil(r, typeof(EventIdentifierType), new JsonSerializationContext("event", context.JsonContext, retVal, context));
			                    if (eventId != null)
			                        retVal.EventIdentifier = (EventIdentifierType)eventId;
			                    break;
			                case "object":
			                    r.Read();
			                    var ao = context.JsonContext.ReadElementUtil(r, typeof(List<AuditableObject>), new JsonSerializationContext("object", context.JsonContext, retVal, context));
			                    if (ao != null)
			                        retVal.AuditableObjects = (List<AuditableObject>)ao;
			                    break;
			                case "actor":
			                    r.Read();
			                    var actor = context.JsonContext.ReadElementUtil(r, typeof(List<AuditActorData>), new JsonSerializationContext("actor", context.JsonContext, retVal, context));
			                    if (actor != null)
			                        retVal.Actors = (List<AuditActorData>)actor;
			                    break;
			                case "action":
			                    r.Read();
			                    var action = context.JsonContext.ReadElementUtil(r, typeof(ActionType), new JsonSerializationContext("action", context.JsonContext, retVal, context));
			                    if (action != null)
			                        retVal.ActionCode = (ActionType)action;
			                    break;
			                case "$type":
			                    // ReadAsString advances onto the type name's value. The name is
			                    // bound against a fixed assembly name.
			                    Type newType = this.m_binder.BindToType("TormeRo.Core.Model, Version=2.1.90.0, Culture=neutral, PublicKeyToken=null", (String)r.ReadAsString());
			                    // When the bound type differs, the rest of the same object is read
			                    // by that type's formatter from the current position.
			                    // CopyObjectData is then called on the new instance with retVal,
			                    // which holds only the properties that appeared before "$type".
			                    // That instance is returned in place of retVal.
			                    if (newType != typeof(AuditData))
			                    {
			                        AuditData newInstance = (AuditData)context.JsonContext.GetFormatter(newType).Deserialize(r, newType, context);
			                        newInstance.CopyObjectData<AuditData>(retVal);
			                        return newInstance;
			                    }

			                    break;
			                default:
			                    // Skip on a property name moves past the property's whole value,
			                    // including any nested object or array.
			                    r.Skip();
			                    break;
			            }
			            break;
			        }
			        // Only the EndObject at the recorded depth ends the record.
			        case JsonToken.EndObject when r.Depth == depth:
			            return retVal;
			        default:
			            // Any other token, such as an EndObject at a different depth, throws
			            // instead of being ignored.
			            throw new JsonSerializationException("JSON in invalid state");
			    }
			}
			// Reached only if the reader runs out before the closing EndObject; the partly filled
			// record is returned.
			return retVal;
		}
		
		/// <summary>
		/// Convert from simple value
		/// </summary>
		public object FromSimpleValue(object o)
		{
			return null;
		}

		/// <summary>
		/// Convert a model instance to its simple value
		/// </summary>
		public object GetSimpleValue(object o)
		{
			return null;
		}
	}
}
