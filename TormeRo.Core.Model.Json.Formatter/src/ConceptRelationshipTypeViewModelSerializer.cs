/*
 * Converts a ConceptRelationshipType to and from a JSON object, one property at a time, through
 * the context's JsonContext read and write helpers. Serialize writes a property only when the
 * context's ShouldSerialize accepts its JSON name and the value is present. For the three
 * provenance objects it can load the object from its key when only the key is set. Deserialize
 * reads tokens until the object's closing brace, maps each known name to a typed read, and passes
 * the rest of the object to another formatter when "$type" names a different type. The
 * simple-value conversions return null.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Interfaces;
using TormeRo.Core.Model.Json.Formatter;
using TormeRo.Core.Model.Roles;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Schema;
using System.Xml.Serialization;
using TormeRo.Core.Model.Security;

namespace TormeRo.Core.Model.Json.Formatter
{
	[ExcludeFromCodeCoverage]
	public class ConceptRelationshipTypeViewModelSerializer : IJsonViewModelTypeFormatter
	{
		/// <summary>
		/// Used only in Deserialize to turn a "$type" value into a Type; each formatter instance
		/// has its own binder.
		/// </summary>
		ModelSerializationBinder m_binder = new ModelSerializationBinder();
		/// <summary>
		/// Reports the model type this formatter reads and writes.
		/// </summary>
		public Type HandlesType => typeof(ConceptRelationshipType);

		// Serialize
		public void Serialize(JsonWriter w, Object o, JsonSerializationContext context)
		{

			// Null is rejected before the cast, so the ArgumentException below is raised only for
			// objects of some other type.
			if (o == null) throw new ArgumentNullException(nameof(o));
			ConceptRelationshipType data = null;
			try
			{
				// A failed cast is rethrown as an ArgumentException that names the actual and
				// expected types and keeps the cast error as its inner exception.
				data = (ConceptRelationshipType)o;
			}
			catch (Exception e) {
				throw new ArgumentException(string.Format("Invalid type {0} provided, expected {1}", o.GetType(), typeof(ConceptRelationshipType)), e);
			}
			// Every property follows this pattern: it is skipped unless the context asks for its
			// JSON name, and null values are left out rather than written as JSON null.
			if(context.ShouldSerialize("name")) {
			if (data.Name != null) context.JsonContext.WritePropertyUtil(w, "name", data.Name, context, false);
			 }
			if(context.ShouldSerialize("mnemonic")) {
			if (data.Mnemonic != null) context.JsonContext.WritePropertyUtil(w, "mnemonic", data.Mnemonic, context, false);
			 }
			if(context.ShouldSerialize("updatedTime")) {
			if (data.UpdatedTimeXml != null) context.JsonContext.WritePropertyUtil(w, "updatedTime", data.UpdatedTimeXml, context, false);
			 }
			if(context.ShouldSerialize("updatedByModel")) {
			// If the object is loaded it is written directly. If only UpdatedByKey is set and
			// ShouldForceLoad agrees for this record's key, the object is loaded instead.
			if (data.UpdatedBy != null) context.JsonContext.WritePropertyUtil(w, "updatedByModel", data.UpdatedBy, context, false);
			                    else if (data.UpdatedByKey.HasValue && context.ShouldForceLoad("updatedByModel", data.Key))
					{
						// LoadProperty fetches the provenance object by property name; the result
						// may be null.
						var updatedByModel = data.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>(nameof(ConceptRelationshipType.UpdatedBy));
						if(updatedByModel != null)
						{
							// Assigning the loaded object back on the data object means later
							// reads of UpdatedBy get it without another load.
							data.UpdatedBy = updatedByModel;
							context.JsonContext.WritePropertyUtil(w, "updatedByModel", data.UpdatedBy, context, false);
						}
						else
						context.RegisterMissTarget("updatedByModel", data.Key.GetValueOrDefault());
					} }
			// The key is written under its own name, so output can hold both "updatedByModel" and
			// "updatedBy" for the same provenance.
			if(context.ShouldSerialize("updatedBy")) {
			if (data.UpdatedByKey != null) context.JsonContext.WritePropertyUtil(w, "updatedBy", data.UpdatedByKey, context, false);
			 }
			if(context.ShouldSerialize("creationTimeModel")) {
			// CreationTime is written whenever it is requested, with no null check, and is read
			// back as a non-nullable DateTimeOffset.
			context.JsonContext.WritePropertyUtil(w, "creationTimeModel", data.CreationTime, context, false);
			 }
			if(context.ShouldSerialize("creationTime")) {
			if (data.CreationTimeXml != null) context.JsonContext.WritePropertyUtil(w, "creationTime", data.CreationTimeXml, context, false);
			 }
			if(context.ShouldSerialize("obsoletionTimeModel")) {
			if (data.ObsoletionTime != null) context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", data.ObsoletionTime, context, false);
			 }
			if(context.ShouldSerialize("obsoletionTime")) {
			if (data.ObsoletionTimeXml != null) context.JsonContext.WritePropertyUtil(w, "obsoletionTime", data.ObsoletionTimeXml, context, false);
			 }
			if(context.ShouldSerialize("createdByModel")) {
			// Same load-on-demand pattern as updatedByModel, using CreatedByKey. A failed load is
			// recorded through RegisterMissTarget.
			if (data.CreatedBy != null) context.JsonContext.WritePropertyUtil(w, "createdByModel", data.CreatedBy, context, false);
			                    else if (data.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", data.Key))
					{
						var createdByModel = data.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>(nameof(ConceptRelationshipType.CreatedBy));
						if(createdByModel != null)
						{
							data.CreatedBy = createdByModel;
							context.JsonContext.WritePropertyUtil(w, "createdByModel", data.CreatedBy, context, false);
						}
						else
						context.RegisterMissTarget("createdByModel", data.Key.GetValueOrDefault());
					} }
			if(context.ShouldSerialize("obsoletedByModel")) {
			// Same load-on-demand pattern as updatedByModel, using ObsoletedByKey.
			if (data.ObsoletedBy != null) context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", data.ObsoletedBy, context, false);
			                    else if (data.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", data.Key))
					{
						var obsoletedByModel = data.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>(nameof(ConceptRelationshipType.ObsoletedBy));
						if(obsoletedByModel != null)
						{
							data.ObsoletedBy = obsoletedByModel;
							context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", data.ObsoletedBy, context, false);
						}
						else
						context.RegisterMissTarget("obsoletedByModel", data.Key.GetValueOrDefault());
					} }
			if(context.ShouldSerialize("createdBy")) {
			if (data.CreatedByKey != null) context.JsonContext.WritePropertyUtil(w, "createdBy", data.CreatedByKey, context, false);
			 }
			if(context.ShouldSerialize("obsoletedBy")) {
			if (data.ObsoletedByKey != null) context.JsonContext.WritePropertyUtil(w, "obsoletedBy", data.ObsoletedByKey, context, false);
			 }
			if(context.ShouldSerialize("id")) {
			// The record's Key is written under the JSON name "id".
			if (data.Key != null) context.JsonContext.WritePropertyUtil(w, "id", data.Key, context, false);
			 }
			if(context.ShouldSerialize("operation")) {
			// BatchOperation is written whenever it is requested, and is read back as a
			// BatchOperationType.
			context.JsonContext.WritePropertyUtil(w, "operation", data.BatchOperation, context, false);
			 }
		}


		// Deserialize
		public Object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
		{
			// Starts from a new instance with default values; each property that is read
			// overwrites only its own member.
			ConceptRelationshipType returnValue = new ConceptRelationshipType();
			// startDepth is the depth at which the closing EndObject of this object will appear.
			// On a StartObject at depth 1, the EndObject is also at depth 1.
			int startDepth = r.Depth;
			
            // When the reader is not on StartObject, its current token is taken to be one level
            // inside the object. A token at depth 2 then gives startDepth 1, the depth of the
            // closing brace.
            if (r.TokenType != JsonToken.StartObject)
                startDepth--;
			// Holds each value as it is read; it is reused for every property.
			Object tValue = null;
			// Read
			while (r.Read())
			{
				// Only property names, or the object's own closing brace, are expected at this
				// level.
				if (r.TokenType == JsonToken.PropertyName)
				{
					switch (r.Value)
					{
						case "$type":
							// The "$type" string is resolved by the binder against a fixed
							// assembly name.
							var systemType = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
							// For another type, that type's formatter reads the rest of the object
							// from the current position. Members already set on returnValue are
							// then discarded, and the cast throws if the result is not a
							// ConceptRelationshipType.
							if (systemType != typeof(ConceptRelationshipType))
								return (ConceptRelationshipType)context.JsonContext.GetFormatter(systemType).Deserialize(r, systemType, context);
							break;
						case "name":
							// Moves from the property name onto its value before ReadElementUtil
							// reads it. Every case below does this.
							r.Read();
							// The child context carries the property name and returnValue as its
							// owner, so nested reads know where they are.
							tValue = context.JsonContext.ReadElementUtil(r, typeof (string), new JsonSerializationContext("name", context.JsonContext, returnValue, context));
							// A null result leaves the member at its default, so an explicit JSON
							// null does not clear anything.
							if (tValue != null) returnValue.Name = (System.String)tValue;
							break;
						case "mnemonic":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof (string), new JsonSerializationContext("mnemonic", context.JsonContext, returnValue, context));
							if (tValue != null) returnValue.Mnemonic = (System.String)tValue;
							break;
						case "updatedTime":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof (string), new JsonSerializationContext("updatedTime", context.JsonContext, returnValue, context));
							if (tValue != null) returnValue.UpdatedTimeXml = (System.String)tValue;
							break;
						case "updatedByModel":
							r.Read();
							// The provenance object is read as a full nested object, separately
							// from the "updatedBy" key.
							tValue = context.JsonContext.ReadElementUtil(r, typeof (Core.Model.Security.SecurityProvenance), new JsonSerializationContext("updatedByModel", context.JsonContext, returnValue, context));
							if (tValue != null) returnValue.UpdatedBy = (Core.Model.Security.SecurityProvenance)tValue;
							break;
						case "updatedBy":
							r.Read();
							// Keys are read as nullable Guids.
							tValue = context.JsonContext.ReadElementUtil(r, typeof (Guid?), new JsonSerializationContext("updatedBy", context.JsonContext, returnValue, context));
							if (tValue != null) returnValue.UpdatedByKey = (System.Guid?)tValue;
							break;
						case "creationTimeModel":
							r.Read();
							// Read as a non-nullable DateTimeOffset, matching how Serialize writes
							// CreationTime.
							tValue = context.JsonContext.ReadElementUtil(r, typeof (System.DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, returnValue, context));
							if (tValue != null) returnValue.CreationTime = (System.DateTimeOffset)tValue;
							break;
						case "creationTime":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof (string), new JsonSerializationContext("creationTime", context.JsonContext, returnValue, context));
							if (tValue != null) returnValue.CreationTimeXml = (System.String)tValue;
							break;
						case "obsoletionTimeModel":
							r.Read();
							// Read as a nullable DateTimeOffset, so an absent obsoletion time
							// stays null.
							tValue = context.JsonContext.ReadElementUtil(r, typeof (System.DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, returnValue, context));
							if (tValue != null) returnValue.ObsoletionTime = (System.DateTimeOffset?)tValue;
							break;
						case "obsoletionTime":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof (string), new JsonSerializationContext("obsoletionTime", context.JsonContext, returnValue, context));
							if (tValue != null) returnValue.ObsoletionTimeXml = (System.String)tValue;
							break;
						case "createdByModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof (Core.Model.Security.SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, returnValue, context));
							if (tValue != null) returnValue.CreatedBy = (Core.Model.Security.SecurityProvenance)tValue;
							break;
						case "obsoletedByModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof (Core.Model.Security.SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, returnValue, context));
							if (tValue != null) returnValue.ObsoletedBy = (Core.Model.Security.SecurityProvenance)tValue;
							break;
						case "createdBy":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof (Guid?), new JsonSerializationContext("createdBy", context.JsonContext, returnValue, context));
							if (tValue != null) returnValue.CreatedByKey = (System.Guid?)tValue;
							break;
						case "obsoletedBy":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof (Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, returnValue, context));
							if (tValue != null) returnValue.ObsoletedByKey = (System.Guid?)tValue;
							break;
						case "id":
							r.Read();
							// The "id" property fills the record's Key, the same member Serialize
							// writes under that name.
							tValue = context.JsonContext.ReadElementUtil(r, typeof (Guid?), new JsonSerializationContext("id", context.JsonContext, returnValue, context));
							if (tValue != null) returnValue.Key = (System.Guid?)tValue;
							break;
						case "operation":
							r.Read();
							// The operation value is read and cast to the BatchOperationType enum.
							tValue = context.JsonContext.ReadElementUtil(r, typeof (Core.Model.DataTypes.BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, returnValue, context));
							if (tValue != null) returnValue.BatchOperation = (Core.Model.DataTypes.BatchOperationType)tValue;
							break;
						default:
							// Unknown names are ignored. Skip moves past the property's value,
							// including any nested object or array, so the next Read reaches the
							// next property.
							r.Skip();
							break;
					}
				}
				else if (r.TokenType == JsonToken.EndObject && r.Depth == startDepth)
					return returnValue;
				else
					throw new JsonSerializationException("JSON in invalid state");
			}
			// If input runs out before the closing brace, the partly filled object is returned
			// without an error.
			return returnValue;
		}

		// From simple value
		public object FromSimpleValue(object o)
		{
			// This type has no simple-value form, so null is returned for any input.
			return null;
		}

		// Get simple value
		public object GetSimpleValue(object o)
		{
			// The object is always written as a full JSON object, so there is no simple value and
			// null is returned.
			return null;
		}

	}
}
