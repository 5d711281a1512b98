/*
 * Converts ActParticipation objects to and from JSON by hand, one property at a time, using
 * Newtonsoft.Json's JsonWriter and JsonReader. Serialize asks the JsonSerializationContext which
 * JSON properties are wanted and writes each one through the shared JsonContext. When a related
 * object is not loaded, Serialize can load it on demand and record a miss if the load finds
 * nothing. Deserialize walks the reader's tokens until the object's closing brace, reads each
 * known property as a fixed type and assigns it onto a new instance. The JSON property names match
 * in both directions, so a name changed in one method must be changed in the other.
 */
using Newtonsoft.Json;
using System;
using System.Diagnostics.CodeAnalysis;
using TormeRo.Core.ViewModel.Json;
using TormeRo.Core.Model;
using TormeRo.Core.Model.Json.Formatter;
using TormeRo.Core.Model.Interfaces;
using TormeRo.Core.Model.Acts;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Entities;
using TormeRo.Core.Model.Serialization;

namespace TormeRo.Core.Model.Json.Formatter 
{
	/// <summary>
	/// Serializer for the <see cref="ActParticipation"/> view model type.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class ActParticipationViewModelSerializer : IJsonViewModelTypeFormatter
	{
		// Model binder
		private ModelSerializationBinder m_binder = new ModelSerializationBinder();

		/// <summary>
		/// Handles the type
		/// </summary>
		public Type HandlesType => typeof(ActParticipation);

		/// <summary>
		/// Serialize the object
		/// </summary>
		public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
		{
			// A null object throws here, before any property is written.
			if(o == null) throw new ArgumentNullException(nameof(o));

			ActParticipation instance = null;
			// The cast sits in a try block so that an object of the wrong type becomes an
			// ArgumentException that names both the actual and the expected type and keeps the
			// cast error as its inner exception.
			try { 
				instance = (ActParticipation)o; 
			}
			catch (Exception e) 
			{
				throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(ActParticipation)}", e);
			}
			// Every block below follows one pattern: the context decides whether the named
			// property is wanted, and a null or absent value writes nothing at all rather than a
			// JSON null.
			if (context.ShouldSerialize("classificationModel")) {
				if(instance.Classification == null) {
				    // The related Concept is loaded only when its key is set and the context asks
				    // to force-load it for this participation's key. For example, with
				    // ClassificationKey set and Classification null, "classificationModel" is
				    // written only if ShouldForceLoad returns true and the load returns an object.
				    if (instance.ClassificationKey.HasValue && context.ShouldForceLoad("classificationModel", instance.Key)) {
						var related = instance.LoadProperty<Concept>("Classification", false, null);
						if(related != null) {
							// The loaded Concept is stored on the instance, so later reads of
							// Classification reuse it without loading again.
							instance.Classification = related;
						    context.JsonContext.WritePropertyUtil(w, "classificationModel", instance.Classification, context, false);
						}
						else {
						    // A failed load is recorded as a miss against this participation's
						    // key; GetValueOrDefault gives Guid.Empty when the participation has
						    // no key.
						    context.RegisterMissTarget("classificationModel", instance.Key.GetValueOrDefault());
						}
				    }

				}
				else {
				    context.JsonContext.WritePropertyUtil(w, "classificationModel", instance.Classification, context, false);
				}

			}
			if (context.ShouldSerialize("externId")) {
				if(instance.ExternalKey == null) {
				}
				else {
				    context.JsonContext.WritePropertyUtil(w, "externId", instance.ExternalKey, context, false);
				}

			}
			if (context.ShouldSerialize("classification")) {
				if(!instance.ClassificationKey.HasValue) {
				}
				else {
				    context.JsonContext.WritePropertyUtil(w, "classification", instance.ClassificationKey, context, false);
				}

			}
			if (context.ShouldSerialize("player")) {
				if(!instance.PlayerEntityKey.HasValue) {
				}
				else {
				    context.JsonContext.WritePropertyUtil(w, "player", instance.PlayerEntityKey, context, false);
				}

			}
			if (context.ShouldSerialize("participationRole")) {
				if(!instance.ParticipationRoleKey.HasValue) {
				}
				else {
				    context.JsonContext.WritePropertyUtil(w, "participationRole", instance.ParticipationRoleKey, context, false);
				}

			}
			if (context.ShouldSerialize("playerModel")) {
				if(instance.PlayerEntity == null) {
				    if (instance.PlayerEntityKey.HasValue && context.ShouldForceLoad("playerModel", instance.Key)) {
						// A loaded player entity goes through ApplyPrivacyPolicies before it is
						// stored and written, which the Concept loads for classification and role
						// do not do.
						var related = instance.LoadProperty<Entity>("PlayerEntity", false, null).ApplyPrivacyPolicies();
						if(related != null) {
							instance.PlayerEntity = related;
						    context.JsonContext.WritePropertyUtil(w, "playerModel", instance.PlayerEntity, context, false);
						}
						else {
						    context.RegisterMissTarget("playerModel", instance.Key.GetValueOrDefault());
						}
				    }

				}
				else {
				    context.JsonContext.WritePropertyUtil(w, "playerModel", instance.PlayerEntity, context, false);
				}

			}
			if (context.ShouldSerialize("participationRoleModel")) {
				if(instance.ParticipationRole == null) {
				    if (instance.ParticipationRoleKey.HasValue && context.ShouldForceLoad("participationRoleModel", instance.Key)) {
						var related = instance.LoadProperty<Concept>("ParticipationRole", false, null);
						if(related != null) {
							instance.ParticipationRole = related;
						    context.JsonContext.WritePropertyUtil(w, "participationRoleModel", instance.ParticipationRole, context, false);
						}
						else {
						    context.RegisterMissTarget("participationRoleModel", instance.Key.GetValueOrDefault());
						}
				    }

				}
				else {
				    context.JsonContext.WritePropertyUtil(w, "participationRoleModel", instance.ParticipationRole, context, false);
				}

			}
			if (context.ShouldSerialize("act")) {
				if(!instance.ActKey.HasValue) {
				}
				else {
				    context.JsonContext.WritePropertyUtil(w, "act", instance.ActKey, context, false);
				}

			}
			if (context.ShouldSerialize("actModel")) {
				if(instance.Act == null) {
				    if (instance.ActKey.HasValue && context.ShouldForceLoad("actModel", instance.Key)) {
						// A loaded Act also goes through ApplyPrivacyPolicies before it is stored
						// on the instance and written.
						var related = instance.LoadProperty<Act>("Act", false, null).ApplyPrivacyPolicies();
						if(related != null) {
							instance.Act = related;
						    context.JsonContext.WritePropertyUtil(w, "actModel", instance.Act, context, false);
						}
						else {
						    context.RegisterMissTarget("actModel", instance.Key.GetValueOrDefault());
						}
				    }

				}
				else {
				    context.JsonContext.WritePropertyUtil(w, "actModel", instance.Act, context, false);
				}

			}
			if (context.ShouldSerialize("quantity")) {
				if(!instance.Quantity.HasValue) {
				}
				else {
				    context.JsonContext.WritePropertyUtil(w, "quantity", instance.Quantity, context, false);
				}

			}
			if (context.ShouldSerialize("modifiedOn")) {
					// modifiedOn has no null check, so whenever it is wanted it is written, even
					// at its default value.
					context.JsonContext.WritePropertyUtil(w, "modifiedOn", instance.ModifiedOn, context, false);

			}
			if (context.ShouldSerialize("source")) {
				if(!instance.SourceEntityKey.HasValue) {
				}
				else {
				    context.JsonContext.WritePropertyUtil(w, "source", instance.SourceEntityKey, context, false);
				}

			}
			if (context.ShouldSerialize("sourceModel")) {
				if(instance.SourceEntity == null) {
				    if (instance.SourceEntityKey.HasValue && context.ShouldForceLoad("sourceModel", instance.Key)) {
						// The source is loaded as an Act through the "SourceEntity" property and
						// passes through ApplyPrivacyPolicies like the player and the act.
						var related = instance.LoadProperty<Act>("SourceEntity", false, null).ApplyPrivacyPolicies();
						if(related != null) {
							instance.SourceEntity = related;
						    context.JsonContext.WritePropertyUtil(w, "sourceModel", instance.SourceEntity, context, false);
						}
						else {
						    context.RegisterMissTarget("sourceModel", instance.Key.GetValueOrDefault());
						}
				    }

				}
				else {
				    context.JsonContext.WritePropertyUtil(w, "sourceModel", instance.SourceEntity, context, false);
				}

			}
			if (context.ShouldSerialize("id")) {
				if(!instance.Key.HasValue) {
				}
				else {
				    context.JsonContext.WritePropertyUtil(w, "id", instance.Key, context, false);
				}

			}
			if (context.ShouldSerialize("operation")) {
					// The batch operation is written whenever it is wanted, with no check of its
					// value.
					context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation, context, false);

			}
		}

		/// <summary>
		/// Deserialize the JSON value
		/// </summary>
		public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
		{
			ActParticipation retVal = new ActParticipation();
			// The loop ends at the EndObject token whose depth equals target. If the reader
			// already stands on the StartObject, the closing brace has that same depth. If it
			// stands one level inside, for example on a property name at depth 3, target becomes
			// 2.
			var target = r.Depth;
			if(r.TokenType != JsonToken.StartObject)
				target--;
			// tValue is reused by every case and holds the most recent typed read.
			object tValue = null;
			while (r.Read()) {
				if(r.TokenType == JsonToken.PropertyName) {
					switch(r.Value as String) {
						case "$type":
							// The binder resolves "$type" against a fixed assembly name. If it
							// names another type, that type's formatter reads the rest of the
							// object and its result is returned. The result is cast to
							// ActParticipation, so the cast throws unless the type is
							// ActParticipation or derives from it, and any values already read
							// into retVal are dropped.
							var resolvedType = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
							if(resolvedType != typeof(ActParticipation))
							   return (ActParticipation)context.JsonContext.GetFormatter(resolvedType).Deserialize(r, resolvedType, context);
							break;
						case "classificationModel":
							// Read moves the reader from the property name onto its value, so that
							// ReadElementUtil starts on the value token.
							r.Read();
					    	// Each nested read gets its own JsonSerializationContext, built from
					    	// the property name, the object being filled and the parent context.
					    	tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("classificationModel", context.JsonContext, retVal, context));
							// A null result leaves the property at its default and does not assign
							// null.
							if(tValue != null) {
								retVal.Classification = (Concept)tValue;
							}
							break;
						case "externId":
							r.Read();
					    	tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("externId", context.JsonContext, retVal, context));
							if(tValue != null) {
								retVal.ExternalKey = (String)tValue;
							}
							break;
						case "classification":
							r.Read();
					    	// Key properties are read as Guid?, so a JSON null is simply not
					    	// assigned and the key stays empty.
					    	tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("classification", context.JsonContext, retVal, context));
							if(tValue != null) {
								retVal.ClassificationKey = (Guid?)tValue;
							}
							break;
						case "player":
							r.Read();
					    	tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("player", context.JsonContext, retVal, context));
							if(tValue != null) {
								retVal.PlayerEntityKey = (Guid?)tValue;
							}
							break;
						case "participationRole":
							r.Read();
					    	tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("participationRole", context.JsonContext, retVal, context));
							if(tValue != null) {
								retVal.ParticipationRoleKey = (Guid?)tValue;
							}
							break;
						case "playerModel":
							r.Read();
					    	tValue = context.JsonContext.ReadElementUtil(r, typeof(Entity), new JsonSerializationContext("playerModel", context.JsonContext, retVal, context));
							if(tValue != null) {
								retVal.PlayerEntity = (Entity)tValue;
							}
							break;
						case "participationRoleModel":
							r.Read();
					    	tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("participationRoleModel", context.JsonContext, retVal, context));
							if(tValue != null) {
								retVal.ParticipationRole = (Concept)tValue;
							}
							break;
						case "act":
							r.Read();
					    	tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("act", context.JsonContext, retVal, context));
							if(tValue != null) {
								retVal.ActKey = (Guid?)tValue;
							}
							break;
						case "actModel":
							r.Read();
					    	tValue = context.JsonContext.ReadElementUtil(r, typeof(Act), new JsonSerializationContext("actModel", context.JsonContext, retVal, context));
							if(tValue != null) {
								retVal.Act = (Act)tValue;
							}
							break;
						case "quantity":
							r.Read();
					    	// The quantity is read as int?; a JSON null leaves Quantity unset.
					    	tValue = context.JsonContext.ReadElementUtil(r, typeof(int?), new JsonSerializationContext("quantity", context.JsonContext, retVal, context));
							if(tValue != null) {
								retVal.Quantity = (int?)tValue;
							}
							break;
						case "source":
							r.Read();
					    	tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("source", context.JsonContext, retVal, context));
							if(tValue != null) {
								retVal.SourceEntityKey = (Guid?)tValue;
							}
							break;
						case "sourceModel":
							r.Read();
					    	tValue = context.JsonContext.ReadElementUtil(r, typeof(Act), new JsonSerializationContext("sourceModel", context.JsonContext, retVal, context));
							if(tValue != null) {
								retVal.SourceEntity = (Act)tValue;
							}
							break;
						case "id":
							r.Read();
					    	tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
							if(tValue != null) {
								retVal.Key = (Guid?)tValue;
							}
							break;
						case "operation":
							r.Read();
					    	// The operation is read as the BatchOperationType enum and unboxed,
					    	// which needs ReadElementUtil to return that enum type.
					    	tValue = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
							if(tValue != null) {
								retVal.BatchOperation = (BatchOperationType)tValue;
							}
							break;
						default:
							// Skip passes over an unknown property together with its whole value,
							// nested objects included, so extra fields do not break reading.
							r.Skip();
							break;
					}
				}
				else if(r.TokenType == JsonToken.EndObject && r.Depth == target) {
					// Returning on the matching EndObject leaves the reader on the closing brace
					// for the caller. Any other token outside a property name, for example a
					// nested closing brace at the wrong depth, leads to the "invalid state"
					// exception.
					return retVal;
				}
				else
					throw new JsonSerializationException("JSON in invalid state");
			}
			// This line is reached only when the reader runs out of tokens before the closing
			// brace, and the partly filled instance is returned.
			return retVal;
		}

 		/// <summary>
 		/// Convert to simple value
 		/// </summary>
 		public object GetSimpleValue(object o)
		{
			// No simple-value form is produced; the method returns null for any input.
			return null;
		}

 		/// <summary>
 		/// Convert from simple value
 		/// </summary>
 		public object FromSimpleValue(object o)
		{
			// The method returns null for any input, so no ActParticipation is built from a simple
			// value.
			return null;
		}

	}

}
