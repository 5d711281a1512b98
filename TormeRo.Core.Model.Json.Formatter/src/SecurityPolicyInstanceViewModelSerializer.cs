/*
 * Converts SecurityPolicyInstance objects to and from JSON. Serialize writes each property the
 * context selects, in a fixed order, through the shared JsonContext helpers. Deserialize reads
 * property tokens one at a time, fills a new instance, and hands each value to the same helpers
 * with a child context. A linked policy or source entity is written from what is already on the
 * model, or it is loaded on demand when the context forces a load and a key is present. A $type
 * property can send deserialization to the formatter of another type. Both simple-value methods
 * return null for any input.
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
    /// Represents a view model serializer that can handle serialization of <see cref="SecurityPolicyInstance"/>
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SecurityPolicyInstanceViewModelSerializer : IJsonViewModelTypeFormatter
    {

		// Model binder
		private ModelSerializationBinder m_binder = new ModelSerializationBinder();
		/// <summary>
		/// Gets the handled type.
		/// </summary>
		public Type HandlesType => typeof(SecurityPolicyInstance);

        /// <summary>
        /// Serialize the specified object
        /// </summary>
        public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
        {
            // A null object is rejected before the cast. Any other object that is not a
            // SecurityPolicyInstance fails the cast and is rethrown as an ArgumentException, with
            // the cast error as its inner exception.
            if (o == null) throw new ArgumentNullException(nameof(o));
            SecurityPolicyInstance model = null;
            try
            {
                model = (SecurityPolicyInstance)o;
            }
            catch(Exception e)
            {
                throw new ArgumentException($"Invalid type { o.GetType()} provided, expected {typeof(SecurityPolicyInstance)}", e);
            }
			// Each block writes one property only when the context selects it, so the order of
			// these blocks is the order of properties in the output. A missing policy key leaves
			// the property out rather than writing null.
			if (context.ShouldSerialize("policy"))
            {
                if (model.PolicyKey.HasValue)
                    context.JsonContext.WritePropertyUtil(w, "policy",
					    model.PolicyKey,
					    context,
					    false);
            }
			if (context.ShouldSerialize("policyModel"))
            {
                if (model.Policy == null)
                {
                    // With no policy already on the model, a load is tried only if there is a key
                    // to load by and the context forces loading for this instance's key. Otherwise
                    // nothing is written.
                    if (model.PolicyKey.HasValue && context.ShouldForceLoad("policyModel", model.Key))
                    {
                        var loaded = model.LoadProperty<SecurityPolicy>("Policy", false, null);
                        // On a failed load nothing is written. A miss for policyModel is recorded
                        // instead, against the instance key, or Guid.Empty when the instance has
                        // no key.
                        if (loaded != null)
                        {
                            // The loaded policy is stored on the model, so serializing changes the
                            // input object and later reads of Policy see it without another load.
                            model.Policy = loaded;
                            context.JsonContext.WritePropertyUtil(w, "policyModel",
                                model.Policy,
                                context,
                                false);
                        }
                        else
                            context.RegisterMissTarget("policyModel", model.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "policyModel",
                        model.Policy,
                        context,
                        false);
            }
			// Grant type and batch operation are written whenever they are selected, with no
			// has-value check.
			if (context.ShouldSerialize("grant"))
            {
                context.JsonContext.WritePropertyUtil(w, "grant",
					model.GrantType,
					context,
					false);
            }
			if (context.ShouldSerialize("modifiedOn"))
            {
                context.JsonContext.WritePropertyUtil(w, "modifiedOn",
					model.ModifiedOn,
					context,
					false);
            }
			if (context.ShouldSerialize("source"))
            {
                if (model.SourceEntityKey.HasValue)
                    context.JsonContext.WritePropertyUtil(w, "source",
					    model.SourceEntityKey,
					    context,
					    false);
            }
			if (context.ShouldSerialize("sourceModel"))
            {
                if (model.SourceEntity == null)
                {
                    // This follows the same load-on-demand path as policyModel, here for the
                    // source entity and its key.
                    if (model.SourceEntityKey.HasValue && context.ShouldForceLoad("sourceModel", model.Key))
                    {
                        var loaded = model.LoadProperty<SecurityEntity>("SourceEntity", false, null);
                        if (loaded != null)
                        {
                            model.SourceEntity = loaded;
                            context.JsonContext.WritePropertyUtil(w, "sourceModel",
                                model.SourceEntity,
                                context,
                                false);
                        }
                        else
                            context.RegisterMissTarget("sourceModel", model.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "sourceModel",
                        model.SourceEntity,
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
			SecurityPolicyInstance obj = new SecurityPolicyInstance();
			// The closing brace of this object has the same depth as its opening brace. For
			// example, a root object has StartObject at depth 0 and property names at depth 1.
			// When the reader is already on a property, its depth is one too high, so the depth is
			// lowered to match the EndObject.
			var initialDepth = r.Depth;
			if(r.TokenType != JsonToken.StartObject)
				initialDepth--; // Already inside an object
			
			object pValue = null;
			
			while(r.Read())
			{
				// Only property names and this object's own end are expected here, because each
				// case reads its value fully. Any other token, including an EndObject at a
				// different depth, throws a JsonSerializationException.
				if(r.TokenType == JsonToken.PropertyName)
				{
					switch(r.Value)
					{
                        case "$type":
                            // ReadAsString moves the reader onto the type-name value, and the
                            // binder resolves that name with this assembly name. The result
                            // decides whether this formatter keeps reading.
                            var type = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            // Another type hands the rest of the object to that type's formatter,
                            // which builds its own object. Values read before $type are not
                            // carried over, and the result must cast to SecurityPolicyInstance.
                            if(type != typeof(SecurityPolicyInstance))
                                return (SecurityPolicyInstance)context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
                            break;
						case "policy":
							// The reader moves from the property name onto its value, so
							// ReadElementUtil starts at the value token.
							r.Read();
							// The child context names the property and uses the instance being
							// built as its parent. A null result leaves the property at its
							// default.
							pValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("policy", context.JsonContext, obj, context));
							if(pValue != null) 
								obj.PolicyKey = (Guid?)pValue;
							break;
						case "policyModel":
							r.Read();
							pValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityPolicy), new JsonSerializationContext("policyModel", context.JsonContext, obj, context));
							if(pValue != null) 
								obj.Policy = (SecurityPolicy)pValue;
							break;
						case "grant":
							r.Read();
							pValue = context.JsonContext.ReadElementUtil(r, typeof(PolicyGrantType), new JsonSerializationContext("grant", context.JsonContext, obj, context));
							if(pValue != null) 
								obj.GrantType = (PolicyGrantType)pValue;
							break;
						case "source":
							r.Read();
							pValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("source", context.JsonContext, obj, context));
							if(pValue != null) 
								obj.SourceEntityKey = (Guid?)pValue;
							break;
						case "sourceModel":
							r.Read();
							pValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityEntity), new JsonSerializationContext("sourceModel", context.JsonContext, obj, context));
							if(pValue != null) 
								obj.SourceEntity = (SecurityEntity)pValue;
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
							// Skip passes over the unknown property's whole value, including
							// nested objects or arrays, so the loop carries on at the next
							// property.
							r.Skip();
							break;
					}
				}
				else if(r.TokenType == JsonToken.EndObject && r.Depth == initialDepth)
					return obj;
				else throw new JsonSerializationException("JSON in invalid state");
			}
			// This is reached only if the reader runs out before this object's closing brace. The
			// partly filled object is returned.
			return obj;
        }
        
        /// <summary>
        /// Simple value
        /// </summary>
        public object FromSimpleValue(object o)
        {
            // No simple-value form exists for this type, so null is returned for any input.
            return null;
        }

        /// <summary>
        /// To simple value
        /// </summary>
        public object GetSimpleValue(object o)
        {
            return null;
        }

    }
}
