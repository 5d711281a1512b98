/*
 * Converts CodeSystem objects to and from JSON one property at a time, through the formatting
 * helpers on the shared JsonSerializationContext. Serialize opens no object of its own. It emits
 * each property through WritePropertyUtil only when the context's ShouldSerialize allows it and
 * the value is present. It may lazily load missing provenance objects and record misses on the
 * context. Deserialize walks the property names of one JSON object and fills a new CodeSystem. If
 * a "$type" names a different class, it hands the rest of the reader to that class's formatter.
 * Neither simple-value conversion has a form here, so both return null.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Json.Formatter;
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
	/// <summary>
	/// Serializer/Deserializer for <see cref="CodeSystem" /> view models
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class CodeSystemViewModelSerializer : IJsonViewModelTypeFormatter
	{

		/// <summary>
		/// Model binder
		/// </summary>
		private ModelSerializationBinder m_binder = new ModelSerializationBinder();
		/// <summary>
		/// Gets the handled types
		/// </summary>
		public Type HandlesType => typeof(CodeSystem);
		/// <summary>
		/// Serialize the specified object
		/// </summary>
			public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
			{
				// A null object cannot be written, so it is rejected before any property is
				// emitted.
				if(o == null)
				{
					throw new ArgumentNullException(nameof(o));
				}
				else if(!(o is CodeSystem))
				{
					// For a non-CodeSystem object the reference cast throws, and that failure is
					// rethrown as an ArgumentException that names the type actually received.
					try { o = (CodeSystem)o;}
					catch(Exception ex) { throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(CodeSystem)}", ex); }
				}
				var obj = (CodeSystem)o;
	// Every property block follows the same rule: the context must allow the JSON name, and null
	// or valueless properties are left out entirely rather than written as JSON null.
	if(context.ShouldSerialize("name"))
	{
		if(obj.Name == null)
		{
		}
		else {context.JsonContext.WritePropertyUtil(w, "name", obj.Name, context, false);
				}
	}

	if(context.ShouldSerialize("oid"))
	{
		if(obj.Oid == null)
		{
		}
		else {context.JsonContext.WritePropertyUtil(w, "oid", obj.Oid, context, false);
				}
	}

	// The JSON name "authority" carries the model's Domain property; Deserialize maps it back the
	// same way.
	if(context.ShouldSerialize("authority"))
	{
		if(obj.Domain == null)
		{
		}
		else {context.JsonContext.WritePropertyUtil(w, "authority", obj.Domain, context, false);
				}
	}

	if(context.ShouldSerialize("url"))
	{
		if(obj.Url == null)
		{
		}
		else {context.JsonContext.WritePropertyUtil(w, "url", obj.Url, context, false);
				}
	}

	if(context.ShouldSerialize("version"))
	{
		if(obj.VersionText == null)
		{
		}
		else {context.JsonContext.WritePropertyUtil(w, "version", obj.VersionText, context, false);
				}
	}

	if(context.ShouldSerialize("description"))
	{
		if(obj.Description == null)
		{
		}
		else {context.JsonContext.WritePropertyUtil(w, "description", obj.Description, context, false);
				}
	}

	// The time is written in its string form from UpdatedTimeXml, not as the DateTimeOffset model
	// value.
	if(context.ShouldSerialize("updatedTime"))
	{
		if(obj.UpdatedTimeXml == null)
		{
		}
		else {context.JsonContext.WritePropertyUtil(w, "updatedTime", obj.UpdatedTimeXml, context, false);
				}
	}

	// When UpdatedBy is not loaded but UpdatedByKey is set and the context permits a force load,
	// the object is fetched with LoadProperty. On success the result is stored back onto obj, so
	// the object being serialized is changed, and then written. On failure a miss is registered
	// under obj.Key, or Guid.Empty if the key is null. With no key, or with the force load
	// refused, nothing is written.
	if(context.ShouldSerialize("updatedByModel"))
	{
		if(obj.UpdatedBy == null)
		{if(obj.UpdatedByKey.HasValue && context.ShouldForceLoad("updatedByModel", obj.Key))
		{
		var forceLoaded = obj.LoadProperty<SecurityProvenance>("UpdatedBy");
		if(forceLoaded != null)
		{obj.UpdatedBy = forceLoaded;
				context.JsonContext.WritePropertyUtil(w, "updatedByModel", obj.UpdatedBy, context, false);
}
else
{context.RegisterMissTarget("updatedByModel", obj.Key.GetValueOrDefault());
}
		}
		}
		else {context.JsonContext.WritePropertyUtil(w, "updatedByModel", obj.UpdatedBy, context, false);
				}
	}

	// The key form goes out under its own name, independent of whether the "updatedByModel" object
	// was written above.
	if(context.ShouldSerialize("updatedBy"))
	{
		if(!obj.UpdatedByKey.HasValue)
		{
		}
		else {context.JsonContext.WritePropertyUtil(w, "updatedBy", obj.UpdatedByKey, context, false);
				}
	}

	// This block has no presence check, so the creation time is written whenever the context
	// allows it.
	if(context.ShouldSerialize("creationTimeModel"))
	{
			context.JsonContext.WritePropertyUtil(w, "creationTimeModel", obj.CreationTime, context, false);
				}

	if(context.ShouldSerialize("creationTime"))
	{
		if(obj.CreationTimeXml == null)
		{
		}
		else {context.JsonContext.WritePropertyUtil(w, "creationTime", obj.CreationTimeXml, context, false);
				}
	}

	if(context.ShouldSerialize("obsoletionTimeModel"))
	{
		if(!obj.ObsoletionTime.HasValue)
		{
		}
		else {context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", obj.ObsoletionTime, context, false);
				}
	}

	if(context.ShouldSerialize("obsoletionTime"))
	{
		if(obj.ObsoletionTimeXml == null)
		{
		}
		else {context.JsonContext.WritePropertyUtil(w, "obsoletionTime", obj.ObsoletionTimeXml, context, false);
				}
	}

	// Same load-or-register-miss sequence as "updatedByModel", here for CreatedBy.
	if(context.ShouldSerialize("createdByModel"))
	{
		if(obj.CreatedBy == null)
		{if(obj.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", obj.Key))
		{
		var forceLoaded = obj.LoadProperty<SecurityProvenance>("CreatedBy");
		if(forceLoaded != null)
		{obj.CreatedBy = forceLoaded;
				context.JsonContext.WritePropertyUtil(w, "createdByModel", obj.CreatedBy, context, false);
}
else
{context.RegisterMissTarget("createdByModel", obj.Key.GetValueOrDefault());
}
		}
		}
		else {context.JsonContext.WritePropertyUtil(w, "createdByModel", obj.CreatedBy, context, false);
				}
	}

	// Same load-or-register-miss sequence, here for ObsoletedBy.
	if(context.ShouldSerialize("obsoletedByModel"))
	{
		if(obj.ObsoletedBy == null)
		{if(obj.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", obj.Key))
		{
		var forceLoaded = obj.LoadProperty<SecurityProvenance>("ObsoletedBy");
		if(forceLoaded != null)
		{obj.ObsoletedBy = forceLoaded;
				context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", obj.ObsoletedBy, context, false);
}
else
{context.RegisterMissTarget("obsoletedByModel", obj.Key.GetValueOrDefault());
}
		}
		}
		else {context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", obj.ObsoletedBy, context, false);
				}
	}

	if(context.ShouldSerialize("createdBy"))
	{
		if(!obj.CreatedByKey.HasValue)
		{
		}
		else {context.JsonContext.WritePropertyUtil(w, "createdBy", obj.CreatedByKey, context, false);
				}
	}

	if(context.ShouldSerialize("obsoletedBy"))
	{
		if(!obj.ObsoletedByKey.HasValue)
		{
		}
		else {context.JsonContext.WritePropertyUtil(w, "obsoletedBy", obj.ObsoletedByKey, context, false);
				}
	}

	if(context.ShouldSerialize("id"))
	{
		if(!obj.Key.HasValue)
		{
		}
		else {context.JsonContext.WritePropertyUtil(w, "id", obj.Key, context, false);
				}
	}
	// The batch operation has no presence check, so it is always written when allowed.
	if(context.ShouldSerialize("operation"))
	{
			context.JsonContext.WritePropertyUtil(w, "operation", obj.BatchOperation, context, false);
				}
			}
			/// <summary>
			/// Deserialize the object
			/// </summary>
			public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
			{
				var retVal = new CodeSystem();
				// The end of the object is found by depth. In {"name":"x"}, StartObject and its
				// EndObject both sit at depth 0. If the reader is not on the StartObject, it is
				// already one level inside, so one is subtracted to reach the depth the closing
				// EndObject will have.
				int initialDepth = r.Depth;
				if(r.TokenType != JsonToken.StartObject) initialDepth--;
				// One scratch variable is reused for every property; each case overwrites it
				// before testing it.
				object tValue = null;
				while(r.Read())
				{
					// Each loop pass must land on a property name. Every case below consumes its
					// whole value, so the next Read reaches the next name or the closing brace.
					if(r.TokenType == JsonToken.PropertyName)
					{
						switch((string)r.Value)
						{
							case "$type":
							// The "$type" value is resolved to a Type through the binder. When it
							// is CodeSystem itself, reading simply continues.
							var objType = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
							if(objType != typeof(CodeSystem)) // Formatter doesn't match
							{
								// For another type, that type's formatter reads the rest of the
								// same object. Its result is cast to CodeSystem, so a type not
								// derived from CodeSystem fails here, and properties already read
								// into retVal are discarded.
								var formatter = context.JsonContext.GetFormatter(objType);
								return (CodeSystem)formatter.Deserialize(r, objType, context);
							}
							break;
							case "name":
								// The reader is moved from the property name onto its value before
								// ReadElementUtil is called. Each call gets a child context naming
								// the property, with retVal as its owner.
								r.Read();
								tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("name", context.JsonContext, retVal, context));
								// A null result leaves the property at its default, so a JSON null
								// never clears a value.
								if(tValue != null) 
								{retVal.Name = (string)tValue;}
								break;
							case "oid":
								r.Read();
								tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("oid", context.JsonContext, retVal, context));
								if(tValue != null) 
								{retVal.Oid = (string)tValue;}
								break;
							// "authority" is read into Domain, matching how Serialize writes it.
							case "authority":
								r.Read();
								tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("authority", context.JsonContext, retVal, context));
								if(tValue != null) 
								{retVal.Domain = (string)tValue;}
								break;
							case "url":
								r.Read();
								tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("url", context.JsonContext, retVal, context));
								if(tValue != null) 
								{retVal.Url = (string)tValue;}
								break;
							case "version":
								r.Read();
								tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("version", context.JsonContext, retVal, context));
								if(tValue != null) 
								{retVal.VersionText = (string)tValue;}
								break;
							case "description":
								r.Read();
								tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("description", context.JsonContext, retVal, context));
								if(tValue != null) 
								{retVal.Description = (string)tValue;}
								break;
							// Times under the plain names arrive as strings in the Xml-suffixed
							// properties, while the "...Model" names carry the typed values.
							case "updatedTime":
								r.Read();
								tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("updatedTime", context.JsonContext, retVal, context));
								if(tValue != null) 
								{retVal.UpdatedTimeXml = (string)tValue;}
								break;
							case "updatedByModel":
								r.Read();
								// Provenance objects are read as full SecurityProvenance values,
								// separately from their key fields, so a payload may carry either
								// or both.
								tValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("updatedByModel", context.JsonContext, retVal, context));
								if(tValue != null) 
								{retVal.UpdatedBy = (SecurityProvenance)tValue;}
								break;
							case "updatedBy":
								r.Read();
								tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("updatedBy", context.JsonContext, retVal, context));
								if(tValue != null) 
								{retVal.UpdatedByKey = (Guid?)tValue;}
								break;
							case "creationTimeModel":
								r.Read();
								tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
								if(tValue != null) 
								{retVal.CreationTime = (DateTimeOffset)tValue;}
								break;
							case "creationTime":
								r.Read();
								tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
								if(tValue != null) 
								{retVal.CreationTimeXml = (string)tValue;}
								break;
							case "obsoletionTimeModel":
								r.Read();
								tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
								if(tValue != null) 
								{retVal.ObsoletionTime = (DateTimeOffset?)tValue;}
								break;
							case "obsoletionTime":
								r.Read();
								tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
								if(tValue != null) 
								{retVal.ObsoletionTimeXml = (string)tValue;}
								break;
							case "createdByModel":
								r.Read();
								tValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
								if(tValue != null) 
								{retVal.CreatedBy = (SecurityProvenance)tValue;}
								break;
							case "obsoletedByModel":
								r.Read();
								tValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
								if(tValue != null) 
								{retVal.ObsoletedBy = (SecurityProvenance)tValue;}
								break;
							case "createdBy":
								r.Read();
								tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
								if(tValue != null) 
								{retVal.CreatedByKey = (Guid?)tValue;}
								break;
							case "obsoletedBy":
								r.Read();
								tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
								if(tValue != null) 
								{retVal.ObsoletedByKey = (Guid?)tValue;}
								break;
							case "id":
								r.Read();
								tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
								if(tValue != null) 
								{retVal.Key = (Guid?)tValue;}
								break;
							case "operation":
								r.Read();
								// The operation is read as a BatchOperationType enum value.
								tValue = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.DataTypes.BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
								if(tValue != null) 
								{retVal.BatchOperation = (Core.Model.DataTypes.BatchOperationType)tValue;}
								break;
							// An unknown property has its whole value skipped, including any
							// nested objects or arrays, so new fields do not break reading.
							default: r.Skip(); break;
						}
					}
					else if(r.TokenType == JsonToken.EndObject && r.Depth == initialDepth)
					{
						return retVal;
					}
					else
					{
						// Any token other than a property name or the closing EndObject at the
						// starting depth means the reader is out of step, so reading stops with an
						// error.
						throw new JsonSerializationException("JSON in invalid state");
					}
				}
				// If the input ends before the closing brace, the partly filled object is returned
				// as it stands.
				return retVal;
			}


			/// <summary>
			/// Convert from simple value
			/// </summary>
			public object FromSimpleValue(object o)
			{
				// CodeSystem has no simple-value form, so nothing is converted.
				return null;
			}
			/// <summary>
			/// Get the simple value
			/// </summary>
			public object GetSimpleValue(object o)
			{
				// There is likewise no simple value to extract, so null is returned for any input.
				return null;
			}
	}
}
