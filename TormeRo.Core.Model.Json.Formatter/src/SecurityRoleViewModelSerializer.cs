/*
 * Converts a SecurityRole to and from JSON for the view-model JSON layer, writing one property per
 * member and reading them back by name. Serialize asks the JsonSerializationContext which property
 * names to emit and leaves out null values. For a missing provenance object whose key is set, it
 * may load the object on demand, storing the result on the instance. Deserialize walks the reader
 * one property at a time into a new SecurityRole, skipping unknown names. When a "$type" property
 * names a different type, it hands the stream to that type's formatter.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Json.Formatter;
using TormeRo.Core.Model.Security;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.Model.Entities;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// SecurityRole Serializer
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SecurityRoleViewModelSerializer : IJsonViewModelTypeFormatter
    {
        /// <summary>
        /// Resolves the string read from a "$type" property to a CLR type during Deserialize; one
        /// binder is created per serializer instance.
        /// </summary>
        TormeRo.Core.Model.Serialization.ModelSerializationBinder m_binder = new TormeRo.Core.Model.Serialization.ModelSerializationBinder();
        /// <summary>
        /// Handles the specified type
        /// </summary>
        public Type HandlesType => typeof(TormeRo.Core.Model.Security.SecurityRole);

        /// <summary>
        /// Serialize <paramref name="o"/>
        /// </summary>
        public  void Serialize(JsonWriter w, object o, JsonSerializationContext context)
        {
            // A null object cannot be written, so it is rejected before any JSON is emitted.
            if (o == null)
            {
                throw new ArgumentNullException(nameof(o));
            }

            TormeRo.Core.Model.Security.SecurityRole instance = null;
            try
            {
                // A wrong runtime type makes the cast throw; the catch wraps that exception in an
                // ArgumentException that names both the actual and the expected type.
                instance = (TormeRo.Core.Model.Security.SecurityRole)o;
            }
            catch (Exception e)
            {
                throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(TormeRo.Core.Model.Security.SecurityRole)}", e);
            }

            // Every property follows the same pattern: it is written only if the context allows
            // that JSON name. A null value leaves the name out entirely instead of writing a JSON
            // null.
            if (context.ShouldSerialize("name"))
            {
                if (instance.Name == null) {
                } else
                {
context.JsonContext.WritePropertyUtil(w, "name", instance.Name, context, false);
                }

            }

            if (context.ShouldSerialize("description"))
            {
                if (instance.Description == null) {
                } else
                {
context.JsonContext.WritePropertyUtil(w, "description", instance.Description, context, false);
                }

            }

            // Time values come in pairs: the plain name ("updatedTime", "creationTime",
            // "obsoletionTime") carries the string form from the ...Xml property, while the
            // "...Model" name carries the typed value.
            if (context.ShouldSerialize("updatedTime"))
            {
                if (instance.UpdatedTimeXml == null) {
                } else
                {
context.JsonContext.WritePropertyUtil(w, "updatedTime", instance.UpdatedTimeXml, context, false);
                }

            }

            if (context.ShouldSerialize("updatedByModel"))
            {
                // When the related SecurityProvenance is not already attached, it is written only
                // if a key exists and the context asks for a forced load. Otherwise nothing is
                // written under "updatedByModel", though "updatedBy" below may still carry the
                // key.
                if (instance.UpdatedBy == null) {
                    if (instance.UpdatedByKey.HasValue  && context.ShouldForceLoad("updatedByModel", instance.Key))
                    {
                        TormeRo.Core.Model.Security.SecurityProvenance fload = default(TormeRo.Core.Model.Security.SecurityProvenance);
                        // Loads the related object through the instance by property name; the
                        // result may be null if nothing could be loaded.
                        fload = instance.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("UpdatedBy");
                        if (fload != null) {
                            // Assigning the loaded object back changes the instance being
                            // serialized, so later reads of UpdatedBy on the same object see it
                            // without loading again.
                            instance.UpdatedBy = fload;
context.JsonContext.WritePropertyUtil(w, "updatedByModel", instance.UpdatedBy, context, false);
                        } else
                        {
                            // A failed load is reported to the context instead of writing
                            // anything. If the role has no key, GetValueOrDefault passes
                            // Guid.Empty.
                            context.RegisterMissTarget("updatedByModel", instance.Key.GetValueOrDefault());
                        }

                    }

                } else
                {
context.JsonContext.WritePropertyUtil(w, "updatedByModel", instance.UpdatedBy, context, false);
                }

            }

            // The bare key is written separately from the "updatedByModel" object, so a reader can
            // get both, either or neither depending on ShouldSerialize and whether the key has a
            // value.
            if (context.ShouldSerialize("updatedBy"))
            {
                if (instance.UpdatedByKey.HasValue == false) {
                } else
                {
context.JsonContext.WritePropertyUtil(w, "updatedBy", instance.UpdatedByKey, context, false);
                }

            }

            // CreationTime is written with no null check, so whenever this name is allowed some
            // value is always emitted. Deserialize reads it back as a non-nullable DateTimeOffset.
            if (context.ShouldSerialize("creationTimeModel"))
            {
context.JsonContext.WritePropertyUtil(w, "creationTimeModel", instance.CreationTime, context, false);
            }

            if (context.ShouldSerialize("creationTime"))
            {
                if (instance.CreationTimeXml == null) {
                } else
                {
context.JsonContext.WritePropertyUtil(w, "creationTime", instance.CreationTimeXml, context, false);
                }

            }

            // Unlike creation time, obsoletion time is nullable and is left out when it has no
            // value.
            if (context.ShouldSerialize("obsoletionTimeModel"))
            {
                if (instance.ObsoletionTime.HasValue == false) {
                } else
                {
context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", instance.ObsoletionTime, context, false);
                }

            }

            if (context.ShouldSerialize("obsoletionTime"))
            {
                if (instance.ObsoletionTimeXml == null) {
                } else
                {
context.JsonContext.WritePropertyUtil(w, "obsoletionTime", instance.ObsoletionTimeXml, context, false);
                }

            }

            // Same on-demand loading rules as "updatedByModel", applied to CreatedBy and keyed on
            // CreatedByKey.
            if (context.ShouldSerialize("createdByModel"))
            {
                if (instance.CreatedBy == null) {
                    if (instance.CreatedByKey.HasValue  && context.ShouldForceLoad("createdByModel", instance.Key))
                    {
                        TormeRo.Core.Model.Security.SecurityProvenance fload = default(TormeRo.Core.Model.Security.SecurityProvenance);
                        fload = instance.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("CreatedBy");
                        if (fload != null) {
                            instance.CreatedBy = fload;
context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false);
                        } else
                        {
                            context.RegisterMissTarget("createdByModel", instance.Key.GetValueOrDefault());
                        }

                    }

                } else
                {
context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false);
                }

            }

            // Same on-demand loading rules again, for ObsoletedBy and ObsoletedByKey.
            if (context.ShouldSerialize("obsoletedByModel"))
            {
                if (instance.ObsoletedBy == null) {
                    if (instance.ObsoletedByKey.HasValue  && context.ShouldForceLoad("obsoletedByModel", instance.Key))
                    {
                        TormeRo.Core.Model.Security.SecurityProvenance fload = default(TormeRo.Core.Model.Security.SecurityProvenance);
                        fload = instance.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("ObsoletedBy");
                        if (fload != null) {
                            instance.ObsoletedBy = fload;
context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false);
                        } else
                        {
                            context.RegisterMissTarget("obsoletedByModel", instance.Key.GetValueOrDefault());
                        }

                    }

                } else
                {
context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false);
                }

            }

            if (context.ShouldSerialize("createdBy"))
            {
                if (instance.CreatedByKey.HasValue == false) {
                } else
                {
context.JsonContext.WritePropertyUtil(w, "createdBy", instance.CreatedByKey, context, false);
                }

            }

            if (context.ShouldSerialize("obsoletedBy"))
            {
                if (instance.ObsoletedByKey.HasValue == false) {
                } else
                {
context.JsonContext.WritePropertyUtil(w, "obsoletedBy", instance.ObsoletedByKey, context, false);
                }

            }

            // The role's own key goes under "id" and is left out when it has no value.
            if (context.ShouldSerialize("id"))
            {
                if (instance.Key.HasValue == false) {
                } else
                {
context.JsonContext.WritePropertyUtil(w, "id", instance.Key, context, false);
                }

            }

            // BatchOperation is always written when allowed, with no null check.
            if (context.ShouldSerialize("operation"))
            {
context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation, context, false);
            }

        }

        /// <summary>
        /// Deserialize the object
        /// </summary>
        public  object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // Properties are filled into this fresh instance; any property missing from the JSON
            // keeps the value the constructor gave it.
            TormeRo.Core.Model.Security.SecurityRole retVal = new TormeRo.Core.Model.Security.SecurityRole();
            // The depth of the enclosing object is recorded so the loop stops at its own closing
            // brace and not at one from a nested object.
            var depth = r.Depth;
            // If the reader is already past the opening brace, for example on a property name at
            // depth 1, its depth is one deeper than the object's. Subtracting one gives 0, which
            // matches the depth of the closing EndObject.
            if (r.TokenType != JsonToken.StartObject)
            {
                depth -= 1;
            }

            object tvalue = null;
            // Each pass expects the reader to be on a property name or on the closing brace. Every
            // case below leaves the reader on the last token of its value, so the next Read lands
            // on the following token.
            while (r.Read())
            {
                if (r.TokenType == JsonToken.PropertyName)
                {
                    switch (r.Value as string)
                    {
                                            // "$type" picks the concrete type to build. Properties
                                            // read into retVal before it are not carried over if
                                            // the work is handed to another formatter.
                                            case "$type":
                            // The binder combines the fixed assembly string given here with the
                            // type name read from the JSON to find the type.
                            var type = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            if (type != typeof(TormeRo.Core.Model.Security.SecurityRole))
                            {
                                // The other formatter reads the rest of the object from the same
                                // reader, and its result is cast to SecurityRole. A bound type
                                // that cannot be cast makes this line throw.
                                return ((TormeRo.Core.Model.Security.SecurityRole)context.JsonContext.GetFormatter(type).Deserialize(r, type, context));
                            }
                            break;
                        case "name":
                            // Moves from the property name onto its value before the value is
                            // read.
                            r.Read();
                            // Each value is read through a child context named after the property,
                            // with retVal as the owner.
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("name", context.JsonContext, retVal, context));
                            // A null result leaves the property at its existing value, so an
                            // explicit JSON null does not clear it.
                            if (tvalue != null)
                            {
                                retVal.Name = (System.String)tvalue;
                            }
                            break;
                        case "description":
                            r.Read();
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("description", context.JsonContext, retVal, context));
                            if (tvalue != null)
                            {
                                retVal.Description = (System.String)tvalue;
                            }
                            break;
                        case "updatedTime":
                            r.Read();
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("updatedTime", context.JsonContext, retVal, context));
                            if (tvalue != null)
                            {
                                retVal.UpdatedTimeXml = (System.String)tvalue;
                            }
                            break;
                        case "updatedByModel":
                            r.Read();
                            // Nested provenance objects are read through ReadElementUtil, which
                            // handles the whole nested object for this property.
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("updatedByModel", context.JsonContext, retVal, context));
                            if (tvalue != null)
                            {
                                retVal.UpdatedBy = (TormeRo.Core.Model.Security.SecurityProvenance)tvalue;
                            }
                            break;
                        case "updatedBy":
                            r.Read();
                            // Keys are read as nullable Guid, matching the nullable Guid
                            // properties they set.
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("updatedBy", context.JsonContext, retVal, context));
                            if (tvalue != null)
                            {
                                retVal.UpdatedByKey = (System.Guid?)tvalue;
                            }
                            break;
                        case "creationTimeModel":
                            r.Read();
                            // Read as a non-nullable DateTimeOffset, matching how Serialize writes
                            // CreationTime unconditionally.
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
                            if (tvalue != null)
                            {
                                retVal.CreationTime = (System.DateTimeOffset)tvalue;
                            }
                            break;
                        case "creationTime":
                            r.Read();
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
                            if (tvalue != null)
                            {
                                retVal.CreationTimeXml = (System.String)tvalue;
                            }
                            break;
                        case "obsoletionTimeModel":
                            r.Read();
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
                            if (tvalue != null)
                            {
                                retVal.ObsoletionTime = (System.DateTimeOffset?)tvalue;
                            }
                            break;
                        case "obsoletionTime":
                            r.Read();
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
                            if (tvalue != null)
                            {
                                retVal.ObsoletionTimeXml = (System.String)tvalue;
                            }
                            break;
                        case "createdByModel":
                            r.Read();
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
                            if (tvalue != null)
                            {
                                retVal.CreatedBy = (TormeRo.Core.Model.Security.SecurityProvenance)tvalue;
                            }
                            break;
                        case "obsoletedByModel":
                            r.Read();
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
                            if (tvalue != null)
                            {
                                retVal.ObsoletedBy = (TormeRo.Core.Model.Security.SecurityProvenance)tvalue;
                            }
                            break;
                        case "createdBy":
                            r.Read();
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
                            if (tvalue != null)
                            {
                                retVal.CreatedByKey = (System.Guid?)tvalue;
                            }
                            break;
                        case "obsoletedBy":
                            r.Read();
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
                            if (tvalue != null)
                            {
                                retVal.ObsoletedByKey = (System.Guid?)tvalue;
                            }
                            break;
                        case "id":
                            r.Read();
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
                            if (tvalue != null)
                            {
                                retVal.Key = (System.Guid?)tvalue;
                            }
                            break;
                        case "operation":
                            r.Read();
                            // The operation value is read as a BatchOperationType.
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
                            if (tvalue != null)
                            {
                                retVal.BatchOperation = (TormeRo.Core.Model.DataTypes.BatchOperationType)tvalue;
                            }
                            break;
                        default:
                            // Unknown property names are skipped together with their whole value,
                            // including any nested objects or arrays, so extra fields in the JSON
                            // do not stop the read.
                            r.Skip(); break;
                    }
                }
                else if (r.TokenType == JsonToken.EndObject && r.Depth == depth)
                {
                    // Only the closing brace at the recorded depth ends this object and returns
                    // the filled instance.
                    return retVal;
                }
                else
                {
                    // Any other token where a property name was expected, such as a stray value or
                    // a closing brace at the wrong depth, stops the read with an exception.
                    throw new JsonSerializationException("JSON in invalid state");
                }                
            }
            // Reached only if the reader runs out of tokens before the closing brace; the partly
            // filled instance is returned.
            return retVal;

        }

        /// <summary>
        /// Convert objecct to a simple value
        /// </summary>
        public object FromSimpleValue(object o)
        {
            // Always returns null, whatever the input.
            return null;
        }

        /// <summary>
        /// Get a simple value representtion
        /// </summary>
        public object GetSimpleValue(object o)
        {
            // Always returns null, so no simple value form is given for a SecurityRole.
            return null;
        }

    }
}
