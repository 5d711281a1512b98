/*
 * Converts SecurityPolicy objects to and from JSON, and to and from a simple value made from the
 * policy's Oid. Serialize checks each property against the context's selection and writes it
 * through the shared JsonContext helpers. Linked concept and provenance objects are written from
 * what is already loaded, or loaded on demand and stored back on the model. Deserialize walks
 * property tokens into a new SecurityPolicy and gives each value to ReadElementUtil with a child
 * context. A $type property can hand the object to another type's formatter. GetSimpleValue and
 * FromSimpleValue work as a pair that keeps only Oid.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.Security;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Diagnostics.CodeAnalysis;
using TormeRo.Core.Model.Serialization;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// Represents a view model serializer that can handle serialization of <see cref="SecurityPolicy"/>
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SecurityPolicyViewModelSerializer : IJsonViewModelTypeFormatter
    {

		// Model binder
		private ModelSerializationBinder m_binder = new ModelSerializationBinder();
		/// <summary>
		/// Gets the handled type.
		/// </summary>
		public Type HandlesType => typeof(SecurityPolicy);

        /// <summary>
        /// Serialize the specified object
        /// </summary>
        public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
        {
            // A null object throws ArgumentNullException. A non-SecurityPolicy object fails the
            // cast and is rethrown as an ArgumentException that wraps the cast error.
            if (o == null) throw new ArgumentNullException(nameof(o));
            SecurityPolicy model = null;
            try
            {
                model = (SecurityPolicy)o;
            }
            catch(Exception e)
            {
                throw new ArgumentException($"Invalid type { o.GetType()} provided, expected {typeof(SecurityPolicy)}", e);
            }
			if (context.ShouldSerialize("handler"))
            {
                // Comparing with default(String) is a null test, so an empty string is still
                // written and only a null handler is left out. Name and oid follow the same rule.
                if (model.Handler != default(String))
                    context.JsonContext.WritePropertyUtil(w, "handler",
					    model.Handler,
					    context,
					    false);
            }
			if (context.ShouldSerialize("name"))
            {
                if (model.Name != default(String))
                    context.JsonContext.WritePropertyUtil(w, "name",
					    model.Name,
					    context,
					    false);
            }
			if (context.ShouldSerialize("oid"))
            {
                if (model.Oid != default(String))
                    context.JsonContext.WritePropertyUtil(w, "oid",
					    model.Oid,
					    context,
					    false);
            }
			if (context.ShouldSerialize("isPublic"))
            {
                // The two boolean flags are written whenever they are selected, so false values
                // appear in the output too.
                context.JsonContext.WritePropertyUtil(w, "isPublic",
					model.IsPublic,
					context,
					false);
            }
			if (context.ShouldSerialize("canOverride"))
            {
                context.JsonContext.WritePropertyUtil(w, "canOverride",
					model.CanOverride,
					context,
					false);
            }
			if (context.ShouldSerialize("classConcept"))
            {
                if (model.ClassConceptKey.HasValue)
                    context.JsonContext.WritePropertyUtil(w, "classConcept",
					    model.ClassConceptKey,
					    context,
					    false);
            }
			if (context.ShouldSerialize("classConceptModel"))
            {
                if (model.ClassConcept == null)
                {
                    // With no concept on the model, a load is tried only if a class concept key
                    // exists and the context forces loading for this policy's key. A null load
                    // result records a miss against the key, or Guid.Empty when the key is null.
                    if (model.ClassConceptKey.HasValue && context.ShouldForceLoad("classConceptModel", model.Key))
                    {
                        var loaded = model.LoadProperty<Concept>("ClassConcept", false, null);
                        if (loaded != null)
                        {
                            // The loaded concept is stored on the model, so serializing changes
                            // the input and later calls do not load it again.
                            model.ClassConcept = loaded;
                            context.JsonContext.WritePropertyUtil(w, "classConceptModel",
                                model.ClassConcept,
                                context,
                                false);
                        }
                        else
                            context.RegisterMissTarget("classConceptModel", model.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "classConceptModel",
                        model.ClassConcept,
                        context,
                        false);
            }
			if (context.ShouldSerialize("creationTimeModel"))
            {
                // CreationTime is written under creationTimeModel with no has-value check. The
                // string form under creationTime is written separately, and only when it is not
                // null, so output can hold both forms, one of them, or neither.
                context.JsonContext.WritePropertyUtil(w, "creationTimeModel",
					model.CreationTime,
					context,
					false);
            }
			if (context.ShouldSerialize("creationTime"))
            {
                if (model.CreationTimeXml != default(String))
                    context.JsonContext.WritePropertyUtil(w, "creationTime",
					    model.CreationTimeXml,
					    context,
					    false);
            }
			if (context.ShouldSerialize("obsoletionTimeModel"))
            {
                // The obsoletion time is nullable and is left out when it has no value. Its string
                // form below has the same null test as the creation string.
                if (model.ObsoletionTime.HasValue)
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel",
					    model.ObsoletionTime,
					    context,
					    false);
            }
			if (context.ShouldSerialize("obsoletionTime"))
            {
                if (model.ObsoletionTimeXml != default(String))
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTime",
					    model.ObsoletionTimeXml,
					    context,
					    false);
            }
			if (context.ShouldSerialize("createdByModel"))
            {
                if (model.CreatedBy == null)
                {
                    // Both provenance links use the same load-on-demand path. The provenance key
                    // must be present and the context must force the load, and a miss is recorded
                    // against this policy's key.
                    if (model.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", model.Key))
                    {
                        var loaded = model.LoadProperty<SecurityProvenance>("CreatedBy", false, null);
                        if (loaded != null)
                        {
                            model.CreatedBy = loaded;
                            context.JsonContext.WritePropertyUtil(w, "createdByModel",
                                model.CreatedBy,
                                context,
                                false);
                        }
                        else
                            context.RegisterMissTarget("createdByModel", model.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "createdByModel",
                        model.CreatedBy,
                        context,
                        false);
            }
			if (context.ShouldSerialize("obsoletedByModel"))
            {
                if (model.ObsoletedBy == null)
                {
                    if (model.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", model.Key))
                    {
                        var loaded = model.LoadProperty<SecurityProvenance>("ObsoletedBy", false, null);
                        if (loaded != null)
                        {
                            model.ObsoletedBy = loaded;
                            context.JsonContext.WritePropertyUtil(w, "obsoletedByModel",
                                model.ObsoletedBy,
                                context,
                                false);
                        }
                        else
                            context.RegisterMissTarget("obsoletedByModel", model.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "obsoletedByModel",
                        model.ObsoletedBy,
                        context,
                        false);
            }
			// The plain key properties follow their model properties. Each is written only when it
			// has a value, so a policy can carry a key without its model or the reverse.
			if (context.ShouldSerialize("createdBy"))
            {
                if (model.CreatedByKey.HasValue)
                    context.JsonContext.WritePropertyUtil(w, "createdBy",
					    model.CreatedByKey,
					    context,
					    false);
            }
			if (context.ShouldSerialize("obsoletedBy"))
            {
                if (model.ObsoletedByKey.HasValue)
                    context.JsonContext.WritePropertyUtil(w, "obsoletedBy",
					    model.ObsoletedByKey,
					    context,
					    false);
            }
			if (context.ShouldSerialize("id"))
            {
                if (model.Key.HasValue)
                    context.JsonContext.WritePropertyUtil(w, "id",
					    model.Key,
					    context,
					    false);
            }
			if (context.ShouldSerialize("operation"))
            {
                context.JsonContext.WritePropertyUtil(w, "operation",
					model.BatchOperation,
					context,
					false);
            }
        }

        /// <summary>
        /// Deserialize the object
        /// </summary>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
			SecurityPolicy obj = new SecurityPolicy();
			// The closing brace of this object has the depth of its opening brace. When the reader
			// arrives already past StartObject, for example on a property at depth 1 of a root
			// object, the depth is lowered to 0 to match.
			var initialDepth = r.Depth;
			if(r.TokenType != JsonToken.StartObject)
				initialDepth--; // Already inside an object
			
			object pValue = null;
			
			while(r.Read())
			{
				// Each case consumes its value, so only property names or this object's own
				// EndObject may appear next. Any other token throws.
				if(r.TokenType == JsonToken.PropertyName)
				{
					switch(r.Value)
					{
                        case "$type":
                            // ReadAsString advances onto the type name, and the binder resolves it
                            // with this assembly name.
                            var type = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            // A different type hands the rest of the object to that type's
                            // formatter. That formatter starts from a new object, so properties
                            // read earlier are dropped, and its result must cast to
                            // SecurityPolicy.
                            if(type != typeof(SecurityPolicy))
                                return (SecurityPolicy)context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
                            break;
						case "handler":
							r.Read();
							pValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("handler", context.JsonContext, obj, context));
							// pValue is an object, so comparing it with default(string) is a null
							// test. A null value leaves Handler unset.
							if(pValue != default(string)) 
								obj.Handler = (string)pValue;
							break;
						case "name":
							r.Read();
							pValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("name", context.JsonContext, obj, context));
							if(pValue != default(string)) 
								obj.Name = (string)pValue;
							break;
						case "oid":
							r.Read();
							pValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("oid", context.JsonContext, obj, context));
							if(pValue != default(string)) 
								obj.Oid = (string)pValue;
							break;
						case "isPublic":
							r.Read();
							pValue = context.JsonContext.ReadElementUtil(r, typeof(Boolean), new JsonSerializationContext("isPublic", context.JsonContext, obj, context));
							if(pValue != null) 
								obj.IsPublic = (Boolean)pValue;
							break;
						case "canOverride":
							r.Read();
							pValue = context.JsonContext.ReadElementUtil(r, typeof(Boolean), new JsonSerializationContext("canOverride", context.JsonContext, obj, context));
							if(pValue != null) 
								obj.CanOverride = (Boolean)pValue;
							break;
						case "classConcept":
							r.Read();
							pValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("classConcept", context.JsonContext, obj, context));
							if(pValue != null) 
								obj.ClassConceptKey = (Guid?)pValue;
							break;
						case "classConceptModel":
							r.Read();
							pValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("classConceptModel", context.JsonContext, obj, context));
							if(pValue != null) 
								obj.ClassConcept = (Concept)pValue;
							break;
						case "creationTimeModel":
							r.Read();
							pValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, obj, context));
							// The creation time and its string form are each assigned on their own
							// here, in whatever order they appear in the JSON.
							if(pValue != null) 
								obj.CreationTime = (DateTimeOffset)pValue;
							break;
						case "creationTime":
							r.Read();
							pValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("creationTime", context.JsonContext, obj, context));
							if(pValue != default(string)) 
								obj.CreationTimeXml = (string)pValue;
							break;
						case "obsoletionTimeModel":
							r.Read();
							pValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, obj, context));
							if(pValue != null) 
								obj.ObsoletionTime = (DateTimeOffset?)pValue;
							break;
						case "obsoletionTime":
							r.Read();
							pValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("obsoletionTime", context.JsonContext, obj, context));
							if(pValue != default(string)) 
								obj.ObsoletionTimeXml = (string)pValue;
							break;
						case "createdByModel":
							r.Read();
							pValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, obj, context));
							if(pValue != null) 
								obj.CreatedBy = (SecurityProvenance)pValue;
							break;
						case "obsoletedByModel":
							r.Read();
							pValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, obj, context));
							if(pValue != null) 
								obj.ObsoletedBy = (SecurityProvenance)pValue;
							break;
						case "createdBy":
							r.Read();
							pValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("createdBy", context.JsonContext, obj, context));
							if(pValue != null) 
								obj.CreatedByKey = (Guid?)pValue;
							break;
						case "obsoletedBy":
							r.Read();
							pValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, obj, context));
							if(pValue != null) 
								obj.ObsoletedByKey = (Guid?)pValue;
							break;
						case "id":
							r.Read();
							pValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, obj, context));
							if(pValue != null) 
								obj.Key = (Guid?)pValue;
							break;
						case "operation":
							r.Read();
							pValue = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, obj, context));
							if(pValue != null) 
								obj.BatchOperation = (BatchOperationType)pValue;
							break;
						default:
							// An unknown property is skipped together with its full value, nested
							// containers included.
							r.Skip();
							break;
					}
				}
				else if(r.TokenType == JsonToken.EndObject && r.Depth == initialDepth)
					return obj;
				else throw new JsonSerializationException("JSON in invalid state");
			}
			// This is reached only when the reader ends before this object closes. The object is
			// returned with whatever has been read.
			return obj;
        }
        
        /// <summary>
        /// Simple value
        /// </summary>
        public object FromSimpleValue(object o)
        {
            var oValue = (String)null;
            // A null input gives null. Any other value is turned into text with ToString, and if
            // ToString throws, null is returned.
            if (o == null)
                return null;
            try
            {
                oValue = o.ToString();
            }
            catch
            {
                return null;
            }
            // Only Oid is filled. For example, the input "1.2.3" gives a SecurityPolicy whose Oid
            // is "1.2.3" and whose other properties are at their defaults.
            return new SecurityPolicy()
            {
                Oid = oValue
            };
        }

        /// <summary>
        /// To simple value
        /// </summary>
        public object GetSimpleValue(object o)
        {
            // A null or non-SecurityPolicy input returns null instead of throwing, because the
            // failed cast is caught.
            if (o == null) return null;
            SecurityPolicy model = null;
            try
            {
                model = (SecurityPolicy)o;
            }
            catch
            {
                return null;
            }
            // The Oid is the whole simple value, so passing it back through FromSimpleValue
            // returns a policy with only that Oid set.
            return model.Oid;
        }

    }
}
