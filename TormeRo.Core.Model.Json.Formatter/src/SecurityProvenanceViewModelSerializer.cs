/*
 * Converts SecurityProvenance objects to and from JSON view-model form, one named property at a
 * time. Serialize writes each property only when the serialization context allows that name and
 * leaves out keys that have no value. Before writing them, it can load the device, user and
 * application models from their keys. Deserialize reads tokens until this object's closing token,
 * maps each known property name onto the matching member and skips unknown ones. When a $type
 * names a different type, it hands the rest of the object to that type's formatter.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// Represents a JSON view model serializer for principal classes
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SecurityProvenanceViewModelSerializer : ViewModel.Json.IJsonViewModelTypeFormatter
    {
        /// <summary>
        /// Gets the handles type.
        /// </summary>
        public Type HandlesType => typeof(Security.SecurityProvenance);
        /// <summary>
        /// Resolves $type values to CLR types in Deserialize; it is created once per serializer
        /// instance and reused across calls.
        /// </summary>
        ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary>
        /// Serialize the object model
        /// </summary>
        public void Serialize(JsonWriter w, object o, ViewModel.Json.JsonSerializationContext context)
        {
            // A null input is rejected before the cast, so the type-mismatch message below never
            // calls GetType on null.
            if (o == null)
            {
                throw new ArgumentNullException(nameof(o));
            }

            Security.SecurityProvenance obj = null;
            // A failed cast, for example when a SecurityDevice is passed in, is rethrown as an
            // ArgumentException that names both the actual and the expected type and keeps the
            // original exception as its inner exception.
            try
            {
                obj = (Security.SecurityProvenance)o;
            }
            catch (Exception e)
            {
                // System.ArgumentException thrown when the value passed to format is not valid
                throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(Security.SecurityProvenance)}", e);
            }

            // Each block writes only a property name/value pair; this method writes no StartObject
            // or EndObject token itself, so the surrounding object is opened and closed elsewhere.
            // Every property first asks the context whether that name is wanted, which lets a view
            // limit the output.
            if (context.ShouldSerialize("modifiedOn"))
            {
                context.JsonContext.WritePropertyUtil(w, "modifiedOn", obj.ModifiedOn, context, false);
            }

            // modifiedOn, creationTimeModel and operation are written whenever the context allows,
            // even at default values. The key and string properties below are also skipped when
            // null or without a value.
            if (context.ShouldSerialize("creationTimeModel"))
            {
                context.JsonContext.WritePropertyUtil(w, "creationTimeModel", obj.CreationTime, context, false);
            }

            // creationTime carries the CreationTimeXml string form alongside creationTimeModel and
            // is left out when that string is null.
            if (context.ShouldSerialize("creationTime") && obj.CreationTimeXml != null)
            {
                context.JsonContext.WritePropertyUtil(w, "creationTime", obj.CreationTimeXml, context, false);
            }

            if (context.ShouldSerialize("application") && obj.ApplicationKey.HasValue)
            {
                context.JsonContext.WritePropertyUtil(w, "application", obj.ApplicationKey, context, false);
            }

            if (context.ShouldSerialize("user") && obj.UserKey.HasValue)
            {
                context.JsonContext.WritePropertyUtil(w, "user", obj.UserKey, context, false);
            }

            if (context.ShouldSerialize("device") && obj.DeviceKey.HasValue)
            {
                context.JsonContext.WritePropertyUtil(w, "device", obj.DeviceKey, context, false);
            }

            if (context.ShouldSerialize("session") && obj.SessionKey.HasValue)
            {
                context.JsonContext.WritePropertyUtil(w, "session", obj.SessionKey, context, false);
            }

            // extern and externClass are checked independently, so output can hold the external
            // key without its class name or the reverse.
            if (context.ShouldSerialize("extern") && obj.ExternalSecurityObjectRefKey.HasValue)
            {
                context.JsonContext.WritePropertyUtil(w, "extern", obj.ExternalSecurityObjectRefKey, context, false);
            }

            if (context.ShouldSerialize("externClass") && obj.ExternalSecurityObjectRefType != null)
            {
                context.JsonContext.WritePropertyUtil(w, "externClass", obj.ExternalSecurityObjectRefType, context, false);
            }

            // Navigation models follow one pattern. If the model is not loaded but its key is set
            // and the context asks for a forced load, it is fetched through LoadProperty and
            // stored back on obj, so the input object is changed and later reads see the loaded
            // value. A failed load writes nothing and records a miss for this property instead.
            if (context.ShouldSerialize("deviceModel"))
            {
                if (obj.Device == null && obj.DeviceKey.HasValue && context.ShouldForceLoad("deviceModel", obj.Key))
                {
                    var hdata = obj.LoadProperty<Security.SecurityDevice>(nameof(obj.Device));
                    if (hdata != null)
                    {
                        obj.Device = hdata;
                        context.JsonContext.WritePropertyUtil(w, "deviceModel", obj.Device, context, false);
                    }
                    else
                    {
                        // The miss is recorded against the provenance's own key, not against
                        // DeviceKey.
                        context.RegisterMissTarget("deviceModel", obj.Key.GetValueOrDefault());
                    }
                }
                else if (obj.Device != null)
                {
                    // A device that is already loaded is written as it is, without consulting
                    // ShouldForceLoad.
                    context.JsonContext.WritePropertyUtil(w, "deviceModel", obj.Device, context, false);
                }
            }

            if (context.ShouldSerialize("userModel"))
            {
                // Same load-or-write pattern as deviceModel, driven by UserKey and recording a
                // miss under userModel.
                if (obj.User == null && obj.UserKey.HasValue && context.ShouldForceLoad("userModel", obj.Key))
                {
                    var hdata = obj.LoadProperty<Security.SecurityUser>(nameof(obj.User));
                    if (hdata != null)
                    {
                        obj.User = hdata;
                        context.JsonContext.WritePropertyUtil(w, "userModel", obj.User, context, false);
                    }
                    else
                    {
                        context.RegisterMissTarget("userModel", obj.Key.GetValueOrDefault());
                    }
                }
                else if (obj.User != null)
                {
                    context.JsonContext.WritePropertyUtil(w, "userModel", obj.User, context, false);
                }
            }

            if (context.ShouldSerialize("applicationModel"))
            {
                // Same load-or-write pattern as deviceModel, driven by ApplicationKey and
                // recording a miss under applicationModel.
                if (obj.Application == null && obj.ApplicationKey.HasValue && context.ShouldForceLoad("applicationModel", obj.Key))
                {
                    var hdata = obj.LoadProperty<Security.SecurityApplication>(nameof(obj.Application));
                    if (hdata != null)
                    {
                        obj.Application = hdata;
                        context.JsonContext.WritePropertyUtil(w, "applicationModel", obj.Application, context, false);
                    }
                    else
                    {
                        context.RegisterMissTarget("applicationModel", obj.Key.GetValueOrDefault());
                    }
                }
                else if (obj.Application != null)
                {
                    context.JsonContext.WritePropertyUtil(w, "applicationModel", obj.Application, context, false);
                }
            }

            // The provenance's own key is written as id only when it has a value.
            if (context.ShouldSerialize("id") && obj.Key.HasValue)
            {
                context.JsonContext.WritePropertyUtil(w, "id", obj.Key, context, false);
            }

            if (context.ShouldSerialize("operation"))
            {
                context.JsonContext.WritePropertyUtil(w, "operation", obj.BatchOperation, context, false);
            }
        }

        /// <summary>
        /// Deserialize model type
        /// </summary>
        public object Deserialize(JsonReader r, Type asType, ViewModel.Json.JsonSerializationContext context)
        {
            // Results are built into a fresh instance, so any property absent from the JSON keeps
            // that instance's default.
            var retVal = new Security.SecurityProvenance();
            // originalDepth is the depth at which this object's closing EndObject will appear.
            // Called on the StartObject token at depth 0, the EndObject is also at depth 0. Called
            // from inside the object, as after the $type hand-off below where the reader rests on
            // the $type string value at depth 1, one is subtracted so the target is again 0.
            var originalDepth = r.Depth;
            if (r.TokenType != JsonToken.StartObject)
            {
                originalDepth--;
            } // single pop

            // Holds the result of each ReadElementUtil call; a null result leaves the target
            // member untouched.
            object tvalue = null;

            // Each iteration expects either a property name or this object's own closing token;
            // any other token here, such as a stray value or an EndObject at another depth,
            // throws.
            while (r.Read())
                if (r.TokenType == JsonToken.PropertyName)
                    switch (r.Value as string)
                    {
                        case "$type":
                            // ReadAsString moves onto the $type value, which is bound against the
                            // fixed assembly name given here. If the bound type is not
                            // SecurityProvenance, that type's formatter reads the remaining
                            // properties from the current position, and its result is returned
                            // cast to SecurityProvenance. Properties read into retVal before $type
                            // are not carried over.
                            var hType = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            if (hType != typeof(Security.SecurityProvenance))
                            {
                                return (Security.SecurityProvenance)context.JsonContext.GetFormatter(hType).Deserialize(r, hType, context);
                            }

                            break;

                        case "creationTimeModel":
                            // Each case first moves the reader from the property name onto its
                            // value, then reads it with a child context named after the property,
                            // with retVal as its object and the current context as its parent.
                            r.Read();
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new ViewModel.Json.JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
                            if (tvalue != null)
                            {
                                retVal.CreationTime = (DateTimeOffset)tvalue;
                            }

                            break;

                        case "creationTime":
                            r.Read();
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(String), new ViewModel.Json.JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
                            if (tvalue != null)
                            {
                                retVal.CreationTimeXml = (String)tvalue;
                            }

                            break;

                        case "application":
                            r.Read();
                            // A null result, such as for a JSON null, leaves ApplicationKey
                            // unchanged.
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new ViewModel.Json.JsonSerializationContext("application", context.JsonContext, retVal, context));
                            if (tvalue != null)
                            {
                                retVal.ApplicationKey = (Guid?)tvalue;
                            }

                            break;

                        case "user":
                            r.Read();
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new ViewModel.Json.JsonSerializationContext("user", context.JsonContext, retVal, context));
                            if (tvalue != null)
                            {
                                retVal.UserKey = (Guid?)tvalue;
                            }

                            break;

                        case "device":
                            r.Read();
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new ViewModel.Json.JsonSerializationContext("device", context.JsonContext, retVal, context));
                            if (tvalue != null)
                            {
                                retVal.DeviceKey = (Guid?)tvalue;
                            }

                            break;

                        case "session":
                            r.Read();
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new ViewModel.Json.JsonSerializationContext("session", context.JsonContext, retVal, context));
                            if (tvalue != null)
                            {
                                retVal.SessionKey = (Guid?)tvalue;
                            }

                            break;

                        case "extern":
                            r.Read();
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new ViewModel.Json.JsonSerializationContext("extern", context.JsonContext, retVal, context));
                            if (tvalue != null)
                            {
                                retVal.ExternalSecurityObjectRefKey = (Guid?)tvalue;
                            }

                            break;

                        case "externClass":
                            r.Read();
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(String), new ViewModel.Json.JsonSerializationContext("externClass", context.JsonContext, retVal, context));
                            if (tvalue != null)
                            {
                                retVal.ExternalSecurityObjectRefType = (String)tvalue;
                            }

                            break;

                        case "deviceModel":
                            r.Read();
                            // deviceModel is read as a nested SecurityDevice value through the
                            // same ReadElementUtil path as the simple properties.
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(Security.SecurityDevice), new ViewModel.Json.JsonSerializationContext("deviceModel", context.JsonContext, retVal, context));
                            if (tvalue != null)
                            {
                                retVal.Device = (Security.SecurityDevice)tvalue;
                            }

                            break;

                        case "userModel":
                            r.Read();
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(Security.SecurityUser), new ViewModel.Json.JsonSerializationContext("userModel", context.JsonContext, retVal, context));
                            if (tvalue != null)
                            {
                                retVal.User = (Security.SecurityUser)tvalue;
                            }

                            break;

                        case "applicationModel":
                            r.Read();
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(Security.SecurityApplication), new ViewModel.Json.JsonSerializationContext("applicationModel", context.JsonContext, retVal, context));
                            if (tvalue != null)
                            {
                                retVal.Application = (Security.SecurityApplication)tvalue;
                            }

                            break;

                        case "id":
                            r.Read();
                            // id supplies the provenance's own key.
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new ViewModel.Json.JsonSerializationContext("id", context.JsonContext, retVal, context));
                            if (tvalue != null)
                            {
                                retVal.Key = (Guid?)tvalue;
                            }

                            break;

                        case "operation":
                            r.Read();
                            // operation is read as a BatchOperationType value and cast back from
                            // object.
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(DataTypes.BatchOperationType), new ViewModel.Json.JsonSerializationContext("operation", context.JsonContext, retVal, context));
                            if (tvalue != null)
                            {
                                retVal.BatchOperation = (DataTypes.BatchOperationType)tvalue;
                            }

                            break;

                        default:
                            // Unknown property names are skipped together with their value,
                            // including nested objects or arrays, so extra fields do not stop
                            // reading.
                            r.Skip();
                            break;
                    }
                else if (r.TokenType == JsonToken.EndObject && r.Depth == originalDepth)
                {
                    // Reaching this object's own closing token ends reading and returns the filled
                    // instance.
                    return retVal;
                }
                else
                {
                    throw new JsonSerializationException("JSON in invalid state");
                }
            // Reached only if the reader runs out of tokens before the closing token, in which
            // case the partly filled object is returned.
            return retVal;
        }

        /// <summary>
        /// Convert from a simple value
        /// </summary>
        public object FromSimpleValue(object o)
        {
            // Returns null for any input, so this formatter gives no simple-value form for a
            // provenance in either direction.
            return null;
        }

        /// <summary>
        /// Convert to simple value
        /// </summary>
        public object GetSimpleValue(object o)
        {
            return null;
        }
    }
}
