/*
 * Converts a Protocol to and from JSON. Serialize writes each property only when the context
 * allows it. It may also load the creator and obsoleter provenance objects on demand and store
 * them back onto the instance it was given. Deserialize walks the reader's tokens one property at
 * a time to build a new Protocol, and hands off to another formatter when a "$type" property binds
 * to a different type. Property values on both paths go through the shared JsonContext's
 * WritePropertyUtil and ReadElementUtil helpers rather than being written or parsed here.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TormeRo.Core.Model.Acts;
using TormeRo.Core.Model.Attributes;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Entities;
using TormeRo.Core.Model.Roles;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.Model.Security;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// View Model Serializer for TormeRo.Core.Model.Acts.Protocol
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class ProtocolViewModelSerializer : IJsonViewModelTypeFormatter
    {
        /// <summary>
        /// Model serialization binder used to resolve $type values
        /// </summary>
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary>
        /// Gets the type this formatter formats
        /// </summary>
        public Type HandlesType => typeof(Protocol);

        /// <summary>
        /// Serialize the specified structure
        /// </summary>
        public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
        {
            if (o == null) throw new ArgumentNullException(nameof(o));

            // A null input is rejected above. Any other object that is not a Protocol fails the
            // cast below, and that exception is wrapped so the caller sees an ArgumentException
            // naming both the actual and the expected type.
            Protocol instance = null;
            try
            {
                instance = (Protocol)o;
            }
            catch(Exception e)
            {
                throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(Protocol)}", e);
            }

			// Each block below writes its property only if the context's ShouldSerialize allows
			// that JSON name. Reference-typed or nullable values are also skipped when null, so an
			// absent value produces no property at all.
			if(context.ShouldSerialize("name")) {
            if (instance.Name != null)
            context.JsonContext.WritePropertyUtil(w, "name", instance.Name, context, false);
			}

			if(context.ShouldSerialize("oid")) {
            if (instance.Oid != null)
            context.JsonContext.WritePropertyUtil(w, "oid", instance.Oid, context, false);
			}

			// CreationTime is written with no null check, unlike its neighbours, because
			// Deserialize reads it as a DateTimeOffset value type.
			if(context.ShouldSerialize("creationTimeModel")) {
            context.JsonContext.WritePropertyUtil(w, "creationTimeModel", instance.CreationTime, context, false);
			}

			// The "...Model" names carry the typed value, while the plain names carry the string
			// held in the matching ...Xml property, so both forms of a time can appear side by
			// side.
			if(context.ShouldSerialize("creationTime")) {
            if (instance.CreationTimeXml != null)
            context.JsonContext.WritePropertyUtil(w, "creationTime", instance.CreationTimeXml, context, false);
			}

			if(context.ShouldSerialize("obsoletionTimeModel")) {
            if (instance.ObsoletionTime != null)
            context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", instance.ObsoletionTime, context, false);
			}

			if(context.ShouldSerialize("obsoletionTime")) {
            if (instance.ObsoletionTimeXml != null)
            context.JsonContext.WritePropertyUtil(w, "obsoletionTime", instance.ObsoletionTimeXml, context, false);
			}

			// The creator object is fetched only when three things hold: it is not already set,
			// its key is known, and the context asks for a forced load for this instance.
			// Otherwise an object that is already present is written, and a missing one writes
			// nothing.
			if(context.ShouldSerialize("createdByModel")) {
             if(instance.CreatedBy == null && instance.CreatedByKey != null && context.ShouldForceLoad("createdByModel", instance.Key))
				 {
			     var loadedCreatedBy = instance.LoadProperty<SecurityProvenance>("CreatedBy", false, null);
				 if(loadedCreatedBy != null) 
				        {
				          // The loaded provenance is assigned back onto the instance, so
				          // serializing changes the object passed in and a later pass finds it
				          // already set.
				          instance.CreatedBy = loadedCreatedBy;
                          context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false);
				        }
				        else
				        {
				            // When the load finds nothing, the miss is recorded against the
				            // protocol's key. A protocol with no key registers Guid.Empty, since
				            // GetValueOrDefault returns the default Guid.
				            context.RegisterMissTarget("createdByModel",instance.Key.GetValueOrDefault());
				        }
				  }
			      else if(instance.CreatedBy != null )
                      context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false);
            		}

			// Same load-or-write pattern as createdByModel, applied to the obsoleting provenance.
			if(context.ShouldSerialize("obsoletedByModel")) {
             if(instance.ObsoletedBy == null && instance.ObsoletedByKey != null && context.ShouldForceLoad("obsoletedByModel", instance.Key))
				 {
			     var loadedObsoletedBy = instance.LoadProperty<SecurityProvenance>("ObsoletedBy", false, null);
				 if(loadedObsoletedBy != null) 
				        {
				          instance.ObsoletedBy = loadedObsoletedBy;
                          context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false);
				        }
				        else
				        {
				            context.RegisterMissTarget("obsoletedByModel",instance.Key.GetValueOrDefault());
				        }
				  }
			      else if(instance.ObsoletedBy != null )
                      context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false);
            		}

			// The key properties are written independently of the model ones, so one document can
			// carry both "createdBy" and "createdByModel".
			if(context.ShouldSerialize("createdBy")) {
            if (instance.CreatedByKey != null)
            context.JsonContext.WritePropertyUtil(w, "createdBy", instance.CreatedByKey, context, false);
			}

			if(context.ShouldSerialize("obsoletedBy")) {
            if (instance.ObsoletedByKey != null)
            context.JsonContext.WritePropertyUtil(w, "obsoletedBy", instance.ObsoletedByKey, context, false);
			}

			if(context.ShouldSerialize("id")) {
            if (instance.Key != null)
            context.JsonContext.WritePropertyUtil(w, "id", instance.Key, context, false);
			}

			// BatchOperation is read back as an enum value, so it is written whenever the context
			// allows it, with no null check.
			if(context.ShouldSerialize("operation")) {
            context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation, context, false);
			}
            
        }

		/// <summary>
		/// Deserialize the specified stream
		/// </summary>
		public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
		{

			// Properties missing from the JSON keep the defaults of a newly constructed Protocol.
			var retVal = new Protocol();

            // depth is the depth of this object's closing brace. If the reader sits on StartObject
            // at depth 1, properties are at depth 2 and the EndObject at depth 1. If it is already
            // inside the object, for example on a property name at depth 2, subtracting one gives
            // the same target of 1.
            int depth = r.Depth;
            if (r.TokenType != JsonToken.StartObject)
                depth--;

			// tvalue is reused by every case and holds only the most recently read element.
			object tvalue = null;
            // Inside the loop only property names and this object's own closing brace are
            // expected. Any other token reaching this level throws a JsonSerializationException.
            while (r.Read()) {
                if (r.TokenType == JsonToken.PropertyName)
                    switch (r.Value as string) {
                    case "$type":
                            // ReadAsString advances the reader onto the type name value before it
                            // is bound.
                            var type = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            // When the bound type is not Protocol, that type's formatter reads the
                            // rest of the object from the current reader position. Its result is
                            // cast to Protocol, so the bound type must be assignable to it.
                            if (type != typeof(TormeRo.Core.Model.Acts.Protocol))
                                return (TormeRo.Core.Model.Acts.Protocol)context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
                            break;
				// Each known property advances from the name to its value and reads it through
				// ReadElementUtil. The read uses a child context named after the property and
				// parented by retVal, and the result is assigned only when it is not null.
				case "name":
                    r.Read();
                    tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("name", context.JsonContext, retVal, context));
                    if (tvalue != null)
                        retVal.Name = ((System.String)tvalue);
                    break;
				case "oid":
                    r.Read();
                    tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("oid", context.JsonContext, retVal, context));
                    if (tvalue != null)
                        retVal.Oid = ((System.String)tvalue);
                    break;
				case "creationTimeModel":
                    r.Read();
                    tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
                    if (tvalue != null)
                        retVal.CreationTime = ((System.DateTimeOffset)tvalue);
                    break;
				case "creationTime":
                    r.Read();
                    tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
                    if (tvalue != null)
                        retVal.CreationTimeXml = ((System.String)tvalue);
                    break;
				case "obsoletionTimeModel":
                    r.Read();
                    // A null time read here leaves ObsoletionTime at its default instead of
                    // assigning null explicitly.
                    tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.DateTimeOffset>), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
                    if (tvalue != null)
                        retVal.ObsoletionTime = ((System.Nullable<System.DateTimeOffset>)tvalue);
                    break;
				case "obsoletionTime":
                    r.Read();
                    tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
                    if (tvalue != null)
                        retVal.ObsoletionTimeXml = ((System.String)tvalue);
                    break;
				case "createdByModel":
                    r.Read();
                    tvalue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
                    if (tvalue != null)
                        retVal.CreatedBy = ((TormeRo.Core.Model.Security.SecurityProvenance)tvalue);
                    break;
				case "obsoletedByModel":
                    r.Read();
                    tvalue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
                    if (tvalue != null)
                        retVal.ObsoletedBy = ((TormeRo.Core.Model.Security.SecurityProvenance)tvalue);
                    break;
				case "createdBy":
                    r.Read();
                    // The same guard applies to the Guid keys: a null result leaves the key as
                    // constructed.
                    tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
                    if (tvalue != null)
                        retVal.CreatedByKey = ((System.Nullable<System.Guid>)tvalue);
                    break;
				case "obsoletedBy":
                    r.Read();
                    tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
                    if (tvalue != null)
                        retVal.ObsoletedByKey = ((System.Nullable<System.Guid>)tvalue);
                    break;
				case "id":
                    r.Read();
                    tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("id", context.JsonContext, retVal, context));
                    if (tvalue != null)
                        retVal.Key = ((System.Nullable<System.Guid>)tvalue);
                    break;
				case "operation":
                    r.Read();
                    tvalue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
                    if (tvalue != null)
                        retVal.BatchOperation = ((TormeRo.Core.Model.DataTypes.BatchOperationType)tvalue);
                    break;
             default:
                    // Unknown property names are skipped together with their value, including any
                    // nested object or array, so extra fields do not stop the read.
                    r.Skip();
                    break;
                    }
                else if (r.TokenType == JsonToken.EndObject && r.Depth == depth)
                    return retVal;
                else
                    throw new JsonSerializationException("JSON in invalid state");
            }
			// Reached only if the reader runs out of tokens before the closing brace, in which
			// case the partly filled Protocol is returned.
			return retVal;
		}

        /// <summary>
        /// Convert from a simple value
        /// </summary>
        public object FromSimpleValue(object o)
        {
            // Always returns null whatever it is given, so Protocol has no simple-value form
            // through this formatter.
            return null;
        }

        /// <summary>
        /// Convert to a simple value
        /// </summary>
        public object GetSimpleValue(object o)
        {
            // Likewise always returns null, for any input.
            return null;
        }
    }
}
