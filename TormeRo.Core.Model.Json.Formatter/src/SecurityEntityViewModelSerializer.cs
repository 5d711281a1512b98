/*
 * Converts SecurityEntity objects to and from JSON, covering their audit fields: creation, update
 * and obsoletion times, the provenance objects and keys behind them, the entity id and the batch
 * operation. Serialize asks the context, field by field, whether to emit each value, and may load
 * a missing provenance object through the entity before writing it. Deserialize walks the tokens
 * of one JSON object and reads each known property through the shared JSON context. When a "$type"
 * property names another type, Deserialize passes the reader to that type's formatter. The
 * simple-value conversions return null.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Interfaces;
using TormeRo.Core.Model.Security;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace TormeRo.Core.Model.Json.Formatter
{
	[ExcludeFromCodeCoverage]
	public class SecurityEntityViewModelSerializer : IJsonViewModelTypeFormatter
	{
		

		/// <summary>
		/// Gets the handles type.
		/// </summary>
		public Type HandlesType
		{
			get
			{
				// Deserialize checks a bound "$type" against this same type to decide whether to
				// keep reading or delegate.
				return typeof(SecurityEntity);
			}
		}

		/// <summary>
		/// Used only by Deserialize, to turn a "$type" string into a CLR type.
		/// </summary>
		private ModelSerializationBinder m_binder = new ModelSerializationBinder();
		/// <summary>
		/// Serialize to JSON
		/// </summary>
		public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
		{
			// The null check comes first, because the cast below would let a null through and
			// later member access would fail without a clear message.
			if (o == null)
				throw new ArgumentNullException(nameof(o));
			SecurityEntity instance = null;
			try
			{
				// A wrong type makes this cast throw InvalidCastException, which is wrapped so
				// callers get an ArgumentException naming both types.
				instance = (SecurityEntity)o;
			}
			catch (Exception e)
			{
				throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(SecurityEntity)}", e);
			}
			// Each field is written only when the context selects its JSON name and the value is
			// non-null, so absent values produce no property at all.
			if(context.ShouldSerialize("updatedTime"))
			{
				if(instance.UpdatedTimeXml == default(string))
				{
				}
				else
				{
					context.JsonContext.WritePropertyUtil(w, "updatedTime", instance.UpdatedTimeXml, context, false);
				}
			}
			if(context.ShouldSerialize("updatedByModel"))
			{
				// No provenance object is attached yet, so the object is written only if it can be
				// loaded.
				if(instance.UpdatedBy == default(SecurityProvenance))
				{
					// Loading is tried only when there is a key to load by and the context asks
					// for this entity to be force-loaded.
					if (instance.UpdatedByKey.HasValue && context.ShouldForceLoad("updatedByModel", instance.Key))
					{
						var val = instance.LoadProperty<SecurityProvenance>("UpdatedBy");

						// If the load returns null, nothing is written and the miss is recorded
						// against this entity's key instead.
						if (null != val)
						{
							// The loaded object is kept on the instance, so callers and later
							// serializations see it without loading again.
							instance.UpdatedBy = val;
							context.JsonContext.WritePropertyUtil(w, "updatedByModel", instance.UpdatedBy, context, false);
						}
						else
							context.RegisterMissTarget("updatedByModel", instance.Key.GetValueOrDefault());
					}
				}
				else
				{
					context.JsonContext.WritePropertyUtil(w, "updatedByModel", instance.UpdatedBy, context, false);
				}
			}
			// The key is written separately from the "updatedByModel" object, so output can hold
			// the key, the object, both or neither.
			if(context.ShouldSerialize("updatedBy"))
			{
				if(!instance.UpdatedByKey.HasValue)
				{
				}
				else
				{
					context.JsonContext.WritePropertyUtil(w, "updatedBy", instance.UpdatedByKey, context, false);
				}
			}
			if(context.ShouldSerialize("creationTimeModel"))
			{
				// Written without a presence check, unlike the other time fields, so it appears
				// whenever the context selects it.
				context.JsonContext.WritePropertyUtil(w, "creationTimeModel", instance.CreationTime, context, false);
			}
			if(context.ShouldSerialize("creationTime"))
			{
				if(instance.CreationTimeXml == default(string))
				{
				}
				else
				{
					context.JsonContext.WritePropertyUtil(w, "creationTime", instance.CreationTimeXml, context, false);
				}
			}
			if(context.ShouldSerialize("obsoletionTimeModel"))
			{
				if(!instance.ObsoletionTime.HasValue)
				{
				}
				else
				{
					context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", instance.ObsoletionTime, context, false);
				}
			}
			if(context.ShouldSerialize("obsoletionTime"))
			{
				if(instance.ObsoletionTimeXml == default(string))
				{
				}
				else
				{
					context.JsonContext.WritePropertyUtil(w, "obsoletionTime", instance.ObsoletionTimeXml, context, false);
				}
			}
			if(context.ShouldSerialize("createdByModel"))
			{
				if(instance.CreatedBy == default(SecurityProvenance))
				{
					// Same lazy-load rule as "updatedByModel": a key and force-load approval are
					// both needed, and a null load result only registers a miss.
					if (instance.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", instance.Key))
					{                        var val = instance.LoadProperty<SecurityProvenance>("CreatedBy");

						if (null != val)
						{
							instance.CreatedBy = val;
							context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false);
						}
						else
							context.RegisterMissTarget("createdByModel", instance.Key.GetValueOrDefault());
					}
				}
				else
				{
					context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false);
				}
			}
			if(context.ShouldSerialize("obsoletedByModel"))
			{
				if(instance.ObsoletedBy == default(SecurityProvenance))
				{
					// Same lazy-load rule again, using the obsoletion key and property.
					if (instance.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", instance.Key))
					{                        var val = instance.LoadProperty<SecurityProvenance>("ObsoletedBy");

						if (null != val)
						{
							instance.ObsoletedBy = val;
							context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false);
						}
						else
							context.RegisterMissTarget("obsoletedByModel", instance.Key.GetValueOrDefault());
					}
				}
				else
				{
					context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false);
				}
			}
			if(context.ShouldSerialize("createdBy"))
			{
				if(!instance.CreatedByKey.HasValue)
				{
				}
				else
				{
					context.JsonContext.WritePropertyUtil(w, "createdBy", instance.CreatedByKey, context, false);
				}
			}
			if(context.ShouldSerialize("obsoletedBy"))
			{
				if(!instance.ObsoletedByKey.HasValue)
				{
				}
				else
				{
					context.JsonContext.WritePropertyUtil(w, "obsoletedBy", instance.ObsoletedByKey, context, false);
				}
			}
			if(context.ShouldSerialize("id"))
			{
				// The entity's Key is written under the JSON name "id".
				if(!instance.Key.HasValue)
				{
				}
				else
				{
					context.JsonContext.WritePropertyUtil(w, "id", instance.Key, context, false);
				}
			}
			if(context.ShouldSerialize("operation"))
			{
				// The batch operation is written whenever selected, with no default-value check.
				context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation, context, false);
			}
		}

		/// <summary>
		/// De-serialize from JSON
		/// </summary>
		public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
		{
			var retVal = new SecurityEntity();
			object tValue = null;
			// The reference depth decides which EndObject closes this object. If the reader sits
			// on the StartObject at depth 0, the closing EndObject is also at depth 0. If it has
			// already moved to a PropertyName at depth 1, depth is lowered to 0 to match.
			var depth = r.Depth;
			if(r.TokenType != JsonToken.StartObject)
				depth--;
			// Only property names and the matching EndObject are accepted at this level. Any other
			// token here throws, because each value is consumed fully before the next Read.
			while(r.Read())
			{
				if(r.TokenType == JsonToken.PropertyName)
				{
					switch((string)r.Value)
					{
						case "$type":
							// Only the second argument comes from the JSON. The first is a fixed
							// assembly name given to the binder.
							var iType = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
							if(iType != typeof(SecurityEntity))
							    return (SecurityEntity)context.JsonContext.GetFormatter(iType).Deserialize(r, iType, context);
							break;
						case "updatedTime":
							// Moves the reader from the property name onto its value token, where
							// ReadElementUtil expects to start.
							r.Read();
							// A child context named after the property, with retVal as its parent,
							// is passed to the nested read.
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("updatedTime", context.JsonContext, retVal, context));
							// A null result leaves the property at its default, so JSON nulls and
							// absent properties have the same effect.
							if(tValue != default(string))
								retVal.UpdatedTimeXml = (System.String)tValue;
							break;
						case "updatedByModel":
							r.Read();
							// Provenance objects are read as full nested models; the key forms
							// come from the plain names below.
							tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("updatedByModel", context.JsonContext, retVal, context));
							if(tValue != default(SecurityProvenance))
								retVal.UpdatedBy = (TormeRo.Core.Model.Security.SecurityProvenance)tValue;
							break;
						case "updatedBy":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<Guid>), new JsonSerializationContext("updatedBy", context.JsonContext, retVal, context));
							if(tValue != null)
								retVal.UpdatedByKey = (System.Nullable<Guid>)tValue;
							break;
						case "creationTimeModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
							if(tValue != null)
								retVal.CreationTime = (System.DateTimeOffset)tValue;
							break;
						case "creationTime":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
							if(tValue != default(string))
								retVal.CreationTimeXml = (System.String)tValue;
							break;
						case "obsoletionTimeModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.DateTimeOffset>), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
							if(tValue != null)
								retVal.ObsoletionTime = (System.Nullable<System.DateTimeOffset>)tValue;
							break;
						case "obsoletionTime":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
							if(tValue != default(string))
								retVal.ObsoletionTimeXml = (System.String)tValue;
							break;
						case "createdByModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
							if(tValue != default(SecurityProvenance))
								retVal.CreatedBy = (TormeRo.Core.Model.Security.SecurityProvenance)tValue;
							break;
						case "obsoletedByModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
							if(tValue != default(SecurityProvenance))
								retVal.ObsoletedBy = (TormeRo.Core.Model.Security.SecurityProvenance)tValue;
							break;
						case "createdBy":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<Guid>), new JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
							if(tValue != null)
								retVal.CreatedByKey = (System.Nullable<Guid>)tValue;
							break;
						case "obsoletedBy":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<Guid>), new JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
							if(tValue != null)
								retVal.ObsoletedByKey = (System.Nullable<Guid>)tValue;
							break;
						case "id":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<Guid>), new JsonSerializationContext("id", context.JsonContext, retVal, context));
							if(tValue != null)
								retVal.Key = (System.Nullable<Guid>)tValue;
							break;
						case "operation":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
							if(tValue != null)
								retVal.BatchOperation = (TormeRo.Core.Model.DataTypes.BatchOperationType)tValue;
							break;
						default:
							// Unknown properties are skipped along with their whole value, nested
							// objects included, so the loop continues at the next property.
							r.Skip();
							break;
					}
				}
				else if(r.TokenType == JsonToken.EndObject && r.Depth == depth)
					return retVal;
				else
					throw new JsonSerializationException("JSON in invalid state");
			}
			// Reached only if input ends before the matching EndObject, and returns whatever
			// fields were read so far.
			return retVal;
		}

		/// <summary>
		/// Simple value functions are not supported
		/// </summary>
		public object FromSimpleValue(object o)
		{
			// No simple-value form exists for this type, so any input gives null.
			return null;
		}

		/// <summary>
		/// Simple value functions are not supported
		/// </summary>
		public object GetSimpleValue(object o)
		{
			// Always returns null, for the same reason as FromSimpleValue.
			return null;
		}
	}
}
