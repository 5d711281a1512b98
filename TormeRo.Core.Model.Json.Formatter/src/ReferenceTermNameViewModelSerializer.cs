/*
 * Converts ReferenceTermName objects to and from JSON for the view-model formatter infrastructure,
 * and to and from a bare string. Serialize writes each property the context selects, skips unset
 * values, and can load the creator and obsoleter provenance on demand. Deserialize walks the
 * tokens of one JSON object and hands each known property to ReadElementUtil with a child context
 * for that property. FromSimpleValue and GetSimpleValue map between the object and its Name text.
 * The binder field is used only when a "$type" property sends deserialization to another type's
 * formatter.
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
using System.Diagnostics.CodeAnalysis;

namespace TormeRo.Core.Model.Json.Formatter
{
	/// <summary>
	/// Representation of a ReferenceTermName view model serializer.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class ReferenceTermNameViewModelSerializer : IJsonViewModelTypeFormatter
	{

		/// <summary>
		/// Resolves the "$type" name read during Deserialize into a CLR type.
		/// </summary>
		ModelSerializationBinder m_binder = new ModelSerializationBinder();

		/// <summary>
		/// Gets the type that this serializer handles
		/// </summary>
		public Type HandlesType
		{
			get
			{
				// Formatter lookup uses this value to route ReferenceTermName values to this
				// class.
				return typeof(ReferenceTermName);
			}
		}

		/// <summary>
		/// Serialize
		/// </summary>
		public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
		{
			// Null is rejected before the cast, so the cast below fails only on a wrong type.
			if (o == null) throw new ArgumentNullException(nameof(o));
			ReferenceTermName instance = null;
			try
			{
				// A failing cast is rethrown as ArgumentException naming both the actual and the
				// expected type, with the original exception kept as the inner one.
				instance = (ReferenceTermName)o;
			}
			catch (Exception e)
			{
                throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(ReferenceTermName)}", e);
			}

			// Each property is guarded by ShouldSerialize, so the context's property selection
			// decides what appears. Within that, null or valueless members are left out rather
			// than written as JSON null.
			if (context.ShouldSerialize("language")) {
				if (instance.Language != null) {
					context.JsonContext.WritePropertyUtil(w, "language", instance.Language, context, false);
				}
			}
			if (context.ShouldSerialize("value"))
			{
				if (instance.Name != null) {
					context.JsonContext.WritePropertyUtil(w, "value", instance.Name, context, false);
				}
			}
			if (context.ShouldSerialize("source"))
			{
				if (instance.SourceEntityKey.HasValue) {
					context.JsonContext.WritePropertyUtil(w, "source", instance.SourceEntityKey, context, false);
				}
			}
			if (context.ShouldSerialize("creationTimeModel"))
			{
				// CreationTime is written whenever it is selected, with no value check, unlike the
				// nullable members around it.
				context.JsonContext.WritePropertyUtil(w, "creationTimeModel", instance.CreationTime, context, false);
			}
			if (context.ShouldSerialize("creationTime"))
			{
				if (instance.CreationTimeXml != null) {
					context.JsonContext.WritePropertyUtil(w, "creationTime", instance.CreationTimeXml, context, false);
				}
			}
			if (context.ShouldSerialize("obsoletionTimeModel"))
			{
				if (instance.ObsoletionTime.HasValue) {
					context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", instance.ObsoletionTime, context, false);
				}
			}
			if (context.ShouldSerialize("obsoletionTime"))
			{
				if (instance.ObsoletionTimeXml != null) {
					context.JsonContext.WritePropertyUtil(w, "obsoletionTime", instance.ObsoletionTimeXml, context, false);
				}
			}
			// Provenance follows a three-way rule. If it is already loaded, it is written. If only
			// its key is set and the context allows a forced load for this instance's Key, it is
			// fetched through LoadProperty, stored on the instance and written. If that load
			// returns null, a miss is recorded for this property against the instance key, or
			// Guid.Empty when Key is unset, and nothing is written.
			if (context.ShouldSerialize("createdByModel"))
			{
				if (instance.CreatedBy == null)
				{
					if (instance.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", instance.Key))
					{
						var hydratedProperty = instance.LoadProperty<SecurityProvenance>("CreatedBy", false, null);
						if (hydratedProperty != null)
						{
							instance.CreatedBy = hydratedProperty;
							context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false);
						} else
							context.RegisterMissTarget("createdByModel", instance.Key.GetValueOrDefault());
					}
				}
				else
					context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false);
			}
			// Applies the same load-or-record-miss rule as createdByModel to the obsoleting
			// provenance.
			if (context.ShouldSerialize("obsoletedByModel"))
			{
				if (instance.ObsoletedBy == null)
				{
					if (instance.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", instance.Key))
					{
						var hydratedProperty = instance.LoadProperty<SecurityProvenance>("ObsoletedBy", false, null);
						if (hydratedProperty != null)
						{
							instance.ObsoletedBy = hydratedProperty;
							context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false);
						} else
							context.RegisterMissTarget("obsoletedByModel", instance.Key.GetValueOrDefault());
					}
				}
				else
					context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false);
			}
			// The key-only forms of the provenance references are written independently of the
			// model forms, so both can appear in one object.
			if (context.ShouldSerialize("createdBy"))
			{
				if (instance.CreatedByKey.HasValue) {
					context.JsonContext.WritePropertyUtil(w, "createdBy", instance.CreatedByKey, context, false);
				}
			}
			if (context.ShouldSerialize("obsoletedBy"))
			{
				if (instance.ObsoletedByKey.HasValue) {
					context.JsonContext.WritePropertyUtil(w, "obsoletedBy", instance.ObsoletedByKey, context, false);
				}
			}
			if (context.ShouldSerialize("id"))
			{
				if (instance.Key.HasValue) {
					context.JsonContext.WritePropertyUtil(w, "id", instance.Key, context, false);
				}
			}
			if (context.ShouldSerialize("operation"))
			{
				// BatchOperation is written whenever it is selected, with no value check.
				context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation, context, false);
			}
		}

		/// <summary>
		/// Deserialize
		/// </summary>
		public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
		{
			ReferenceTermName instance = new ReferenceTermName();
			// startDepth records the depth of the matching EndObject. If the reader already sits
			// on StartObject, the closing token has the same depth. Otherwise the reader is one
			// level inside the object, so the target is one lower. Example: reader on a
			// PropertyName at depth 2 gives startDepth 1, the depth of that object's EndObject.
			var startDepth = r.Depth; // be back when the stream depth is where we started
			if (r.TokenType != JsonToken.StartObject)
				startDepth--;
			object o = null;
			// Nested values are consumed by ReadElementUtil or Skip, so at this level the loop
			// should see only property names and the closing EndObject. Any other token raises
			// JsonSerializationException.
			while (r.Read())
			{
				if (r.TokenType == JsonToken.PropertyName)
				{
					switch (r.Value)
					{
						case "$type":
							// The binder resolves the string that was read. When it names another
							// type, the rest of the object goes to that type's formatter, and the
							// result is cast to ReferenceTermName and returned at once, dropping
							// anything read so far.
							var type = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
							if (type != typeof(ReferenceTermName))
								return (ReferenceTermName)context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
							break;
						case "language":
							// Moves the reader from the property name to its value, which is where
							// ReadElementUtil expects it. Each property gets a child context that
							// names the property and carries the instance being built.
							r.Read();
							o = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("language", context.JsonContext, instance, context));
							// A null result leaves the instance's default in place, so an explicit
							// JSON null does not clear a value.
							if (o != null) instance.Language = (string)o;
							break;
						case "value":
							r.Read();
							o = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("value", context.JsonContext, instance, context));
							if (o != null) instance.Name = (string)o;
							break;
						case "source":
							r.Read();
							o = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("source", context.JsonContext, instance, context));
							if (o != null) instance.SourceEntityKey = (Guid?)o;
							break;
						case "creationTimeModel":
							r.Read();
							o = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, instance, context));
							if (o != null) instance.CreationTime = (DateTimeOffset)o;
							break;
						case "creationTime":
							r.Read();
							o = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("creationTime", context.JsonContext, instance, context));
							if (o != null) instance.CreationTimeXml = (string)o;
							break;
						case "obsoletionTimeModel":
							r.Read();
							o = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, instance, context));
							if (o != null) instance.ObsoletionTime = (DateTimeOffset?)o;
							break;
						case "obsoletionTime":
							r.Read();
							o = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("obsoletionTime", context.JsonContext, instance, context));
							if (o != null) instance.ObsoletionTimeXml = (string)o;
							break;
						case "createdByModel":
							r.Read();
							o = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, instance, context));
							if (o != null) instance.CreatedBy = (SecurityProvenance)o;
							break;
						case "obsoletedByModel":
							r.Read();
							o = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, instance, context));
							if (o != null) instance.ObsoletedBy = (SecurityProvenance)o;
							break;
						case "createdBy":
							r.Read();
							o = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("createdBy", context.JsonContext, instance, context));
							if (o != null) instance.CreatedByKey = (Guid?)o;
							break;
						case "obsoletedBy":
							r.Read();
							o = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, instance, context));
							if (o != null) instance.ObsoletedByKey = (Guid?)o;
							break;
						case "id":
							r.Read();
							o = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, instance, context));
							if (o != null) instance.Key = (Guid?)o;
							break;
						case "operation":
							r.Read();
							o = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, instance, context));
							if (o != null) instance.BatchOperation = (BatchOperationType)o;
							break;

						default:
							// Unknown properties are skipped together with their whole value,
							// including nested objects or arrays, which keeps the depth check
							// valid.
							r.Skip();
							break;
					}
				}
				else if (r.TokenType == JsonToken.EndObject && r.Depth == startDepth)
					return instance;
				else
					throw new JsonSerializationException("JSON in invalid state");
			}
			// Reached only when the reader runs out of tokens before the closing brace. The partly
			// filled instance is then returned without an error.
			return instance;
		}

		/// <summary>
		/// Convert from a simple value type
		/// </summary>
		public object FromSimpleValue(object o)
		{
            String str = null;
            if (o == null)
            {
                return null;
            }
            try
            {
                // Any value is accepted through ToString, so a number becomes its text form. A
                // ToString that throws yields null instead of an exception.
                str = o.ToString();
            }
            catch (Exception)
            {
                return null;
            }
            // Only Name is set; language, source and keys stay at their defaults.
            Model.DataTypes.ReferenceTermName retVal = new Model.DataTypes.ReferenceTermName();
            retVal.Name = str;
            return retVal;
		}

		/// <summary>
		/// Get the simple value from the provided value
		/// </summary>
		public object GetSimpleValue(object o)
		{
            // Reverses FromSimpleValue. Null input, or input that is not a ReferenceTermName,
            // gives null rather than throwing. Only Name is returned, so the other properties are
            // lost in a round trip.
            if (o == null) return null;
            Model.DataTypes.ReferenceTermName rtn = null;
            try
            {
                rtn = (Model.DataTypes.ReferenceTermName)o;
            }
            catch (Exception)
            {
                return null;
            }
            return rtn.Name;
		}
	}
}
