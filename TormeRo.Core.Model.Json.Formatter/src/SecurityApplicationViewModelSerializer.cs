/*
 * Converts SecurityApplication objects to and from JSON for the view model layer, one named
 * property at a time. Serialize writes each property only when the context's ShouldSerialize
 * allows it, and for most properties only when a value is present. For the three provenance links
 * it can load the linked SecurityProvenance on demand and store it back on the object. Deserialize
 * walks the reader token by token and fills a new SecurityApplication from known property names,
 * skipping unknown ones. When a "$type" names a different type it hands off to that type's
 * formatter. Both directions go through context.JsonContext for every value, so nested values use
 * whichever formatters it holds.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using TormeRo.Core.Model.Roles;
using TormeRo.Core.Model.Security;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model;
using TormeRo.Core.Model.Interfaces;
using System.Linq;
using TormeRo.Core.Model.Serialization;

namespace TormeRo.Core.Model.Json.Formatter
{

    /// <summary>
    /// JSON.NET view model serializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SecurityApplicationViewModelSerializer : IJsonViewModelTypeFormatter
    {

        /// <summary>
        /// Gets the type that this formatter handles
        /// </summary>
        public Type HandlesType => typeof(SecurityApplication);

        /// <summary>
        /// Serialize
        /// </summary>
        public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
        {
            // A null object is rejected before the cast, so the cast below can fail only on an
            // object of the wrong type.
            if (o == null)
                throw new ArgumentNullException(nameof(o));
            SecurityApplication obj = null;
            try
            {
                obj = (SecurityApplication)o;
            }
            catch (Exception e)
            {

                // The InvalidCastException is wrapped in an ArgumentException whose message names
                // both the runtime type and the expected one.
                throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(SecurityApplication)}", e);
            }


            // Every property follows the same pattern. ShouldSerialize decides whether the name is
            // wanted at all, then the null or HasValue check drops absent values, so an unset
            // property is left out instead of written as null. Output order is the fixed sequence
            // below, but Deserialize accepts properties in any order.
            if (context.ShouldSerialize("applicationSecret"))
            {
                if (obj.ApplicationSecret != null)
                    context.JsonContext.WritePropertyUtil(w, "applicationSecret", obj.ApplicationSecret, context, false);
            }

            // The name is omitted when null; an empty string is not null and is still written.
            if (context.ShouldSerialize("name"))
            {
                if (obj.Name != null)
                    context.JsonContext.WritePropertyUtil(w, "name", obj.Name, context, false);
            }

            // Lockout has two forms: "lockout" carries the LockoutXml string and "lockoutModel"
            // carries the DateTimeOffset? value. Each is checked and written on its own, so the
            // output can hold both, one or neither.
            if (context.ShouldSerialize("lockout"))
            {
                if (obj.LockoutXml != null)
                    context.JsonContext.WritePropertyUtil(w, "lockout", obj.LockoutXml, context, false);
            }

            if (context.ShouldSerialize("lockoutModel"))
            {
                if (obj.Lockout.HasValue)
                    context.JsonContext.WritePropertyUtil(w, "lockoutModel", obj.Lockout, context, false);
            }

            if (context.ShouldSerialize("invalidAuth"))
            {
                // The count is omitted only when InvalidAuthAttempts is null; a count of 0 still
                // has a value and is written as 0.
                if (obj.InvalidAuthAttempts.HasValue)
                    context.JsonContext.WritePropertyUtil(w, "invalidAuth", obj.InvalidAuthAttempts, context, false);
            }

            // This is the same string and model pairing as lockout: LastAuthenticationXml goes
            // under "lastAuthenticationTime" and LastAuthentication goes under
            // "lastAuthenticationTimeModel".
            if (context.ShouldSerialize("lastAuthenticationTime"))
            {
                if (obj.LastAuthenticationXml != null)
                    context.JsonContext.WritePropertyUtil(w, "lastAuthenticationTime", obj.LastAuthenticationXml, context, false);
            }

            if (context.ShouldSerialize("lastAuthenticationTimeModel"))
            {
                if (obj.LastAuthentication.HasValue)
                    context.JsonContext.WritePropertyUtil(w, "lastAuthenticationTimeModel", obj.LastAuthentication, context, false);
            }

            // The update time is written only in its string form; no model form of it is written
            // by this method.
            if (context.ShouldSerialize("updatedTime"))
            {
                if (obj.UpdatedTimeXml != null)
                    context.JsonContext.WritePropertyUtil(w, "updatedTime", obj.UpdatedTimeXml, context, false);
            }

            // The provenance link is written as a nested object. If UpdatedBy is already set it is
            // written directly. If not, it is loaded by property name, but only when there is a
            // key and ShouldForceLoad agrees for this object's key. A loaded value is stored on
            // obj before writing, so later reads of UpdatedBy see it. A failed load writes nothing
            // and is recorded through RegisterMissTarget. With no key, or no force-load, nothing
            // is written.
            if (context.ShouldSerialize("updatedByModel"))
            {
                if (obj.UpdatedBy == null)
                {
                    if (obj.UpdatedByKey.HasValue && context.ShouldForceLoad("updatedByModel", obj.Key))
                    {
                        SecurityProvenance updatedBy = null;
                        updatedBy = obj.LoadProperty<SecurityProvenance>("UpdatedBy", false, null);
                        if (updatedBy != null)
                        {
                            obj.UpdatedBy = updatedBy;
                            context.JsonContext.WritePropertyUtil(w, "updatedByModel", obj.UpdatedBy, context, false);
                        }
                        else
                            context.RegisterMissTarget("updatedByModel", obj.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "updatedByModel", obj.UpdatedBy, context, false);
            }

            // The bare key goes under "updatedBy", separate from the nested model. The key can
            // therefore appear even when the model was never loaded or written.
            if (context.ShouldSerialize("updatedBy"))
            {
                if (obj.UpdatedByKey.HasValue)
                    context.JsonContext.WritePropertyUtil(w, "updatedBy", obj.UpdatedByKey, context, false);
            }

            // Unlike the other times, creationTimeModel has no presence check, so it is written
            // whenever the name is requested.
            if (context.ShouldSerialize("creationTimeModel"))
                context.JsonContext.WritePropertyUtil(w, "creationTimeModel", obj.CreationTime, context, false);

            if (context.ShouldSerialize("creationTime"))
            {
                if (obj.CreationTimeXml != null)
                    context.JsonContext.WritePropertyUtil(w, "creationTime", obj.CreationTimeXml, context, false);
            }

            // Obsoletion time also has a model form and an XML string form. They are checked and
            // written independently.
            if (context.ShouldSerialize("obsoletionTimeModel"))
            {
                if (obj.ObsoletionTime.HasValue)
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", obj.ObsoletionTime, context, false);
            }

            if (context.ShouldSerialize("obsoletionTime"))
            {
                if (obj.ObsoletionTimeXml != null)
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTime", obj.ObsoletionTimeXml, context, false);
            }

            // This uses the same load-on-demand logic as updatedByModel, driven by CreatedByKey
            // and the "CreatedBy" property name.
            if (context.ShouldSerialize("createdByModel"))
            {
                if (obj.CreatedBy == null)
                {
                    if (obj.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", obj.Key))
                    {
                        SecurityProvenance createdBy = null;
                        createdBy = obj.LoadProperty<SecurityProvenance>("CreatedBy", false, null);
                        if (createdBy != null)
                        {
                            obj.CreatedBy = createdBy;
                            context.JsonContext.WritePropertyUtil(w, "createdByModel", obj.CreatedBy, context, false);
                        }
                        else
                            context.RegisterMissTarget("createdByModel", obj.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "createdByModel", obj.CreatedBy, context, false);
            }

            // This is the same load-on-demand logic again, using ObsoletedByKey and the
            // "ObsoletedBy" property name. On a failed load the miss is registered under
            // "obsoletedByModel".
            if (context.ShouldSerialize("obsoletedByModel"))
            {
                if (obj.ObsoletedBy == null)
                {
                    if (obj.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", obj.Key))
                    {
                        SecurityProvenance obsoletedBy = null;
                        obsoletedBy = obj.LoadProperty<SecurityProvenance>("ObsoletedBy", false, null);
                        if (obsoletedBy != null)
                        {
                            obj.ObsoletedBy = obsoletedBy;
                            context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", obj.ObsoletedBy, context, false);
                        }
                        else
                            context.RegisterMissTarget("obsoletedByModel", obj.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", obj.ObsoletedBy, context, false);
            }

            // The createdBy and obsoletedBy keys are written after all three nested models, each
            // only when its key has a value.
            if (context.ShouldSerialize("createdBy"))
            {
                if (obj.CreatedByKey.HasValue)
                    context.JsonContext.WritePropertyUtil(w, "createdBy", obj.CreatedByKey, context, false);
            }

            if (context.ShouldSerialize("obsoletedBy"))
            {
                if (obj.ObsoletedByKey.HasValue)
                    context.JsonContext.WritePropertyUtil(w, "obsoletedBy", obj.ObsoletedByKey, context, false);
            }

            // The id is omitted when Key is null.
            if (context.ShouldSerialize("id"))
            {
                if (obj.Key.HasValue)
                    context.JsonContext.WritePropertyUtil(w, "id", obj.Key, context, false);
            }

            // The operation has no presence check, so BatchOperation is written whenever the name
            // is requested.
            if (context.ShouldSerialize("operation"))
                context.JsonContext.WritePropertyUtil(w, "operation", obj.BatchOperation, context, false);
        }

        /// <summary>
        /// This binder resolves the name given in "$type" to a CLR type, and each formatter
        /// instance holds its own.
        /// </summary>
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();
        /// <summary>
        /// Deserialize
        /// </summary>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // The object is filled in place. Properties absent from the JSON keep whatever value
            // the constructor gives them.
            SecurityApplication securityApplication = new SecurityApplication();
            // depth is the depth of the EndObject that closes this object. On StartObject that is
            // the current depth; otherwise it is one less, since the reader is taken to be inside
            // the object.
            int depth = r.Depth;
            if (r.TokenType != JsonToken.StartObject)
                --depth;
            // This holds the boxed result of each ReadElementUtil call and is reused for every
            // property.
            object obj = null;
            // The loop relies on ReadElementUtil and Skip leaving the reader on the last token of
            // a value. The next Read then lands on either the following property name or the
            // closing brace of this object.
            while (r.Read())
            {
                if (r.TokenType == JsonToken.PropertyName)
                {
                    switch (r.Value)
                    {
                        case "$type":
                            // ReadAsString moves onto the value and returns the type name, which
                            // the binder resolves against a fixed model assembly name. For the
                            // same type the loop just continues. For another type, that type's
                            // formatter reads the rest of the object, starting from the name
                            // value. The value sits at depth 1 inside a top-level object, so that
                            // formatter's depth becomes 0, the depth of the closing brace.
                            // Anything read into securityApplication before "$type" is discarded,
                            // so only properties after "$type" end up in the returned object.
                            Type type = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            if (type != typeof(SecurityApplication))
                                return (SecurityApplication)context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
                            continue;
                        case "applicationSecret":
                            // Read moves from the property name onto its value, where
                            // ReadElementUtil starts. The child context carries the property name,
                            // securityApplication as the object being built, and the parent
                            // context.
                            r.Read();
                            obj = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("applicationSecret", context.JsonContext, securityApplication, context));
                            // A null result leaves ApplicationSecret unchanged, and both branches
                            // continue. A JSON null and a missing property therefore end the same
                            // way. A repeated property name overwrites the earlier value.
                            if (obj != null)
                            {
                                securityApplication.ApplicationSecret = (string)obj;
                                continue;
                            }
                            continue;
                        case "name":
                            r.Read();
                            obj = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("name", context.JsonContext, securityApplication, context));
                            if (obj != null)
                            {
                                securityApplication.Name = (string)obj;
                                continue;
                            }
                            continue;
                        case "lockout":
                            r.Read();
                            // "lockout" and "lockoutModel" are read independently. If both appear,
                            // both setters run, in the order the JSON gives them.
                            obj = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("lockout", context.JsonContext, securityApplication, context));
                            if (obj != null)
                            {
                                securityApplication.LockoutXml = (string)obj;
                                continue;
                            }
                            continue;
                        case "lockoutModel":
                            r.Read();
                            obj = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("lockoutModel", context.JsonContext, securityApplication, context));
                            if (obj != null)
                            {
                                securityApplication.Lockout = (DateTimeOffset?)obj;
                                continue;
                            }
                            continue;
                        case "invalidAuth":
                            r.Read();
                            // The count is read as int?, so a JSON null yields null and leaves
                            // InvalidAuthAttempts as constructed instead of setting it to 0.
                            obj = context.JsonContext.ReadElementUtil(r, typeof(int?), new JsonSerializationContext("invalidAuth", context.JsonContext, securityApplication, context));
                            if (obj != null)
                            {
                                securityApplication.InvalidAuthAttempts = (int?)obj;
                                continue;
                            }
                            continue;
                        case "lastAuthenticationTime":
                            r.Read();
                            obj = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("lastAuthenticationTime", context.JsonContext, securityApplication, context));
                            if (obj != null)
                            {
                                securityApplication.LastAuthenticationXml = (string)obj;
                                continue;
                            }
                            continue;
                        case "lastAuthenticationTimeModel":
                            r.Read();
                            obj = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("lastAuthenticationTimeModel", context.JsonContext, securityApplication, context));
                            if (obj != null)
                            {
                                securityApplication.LastAuthentication = (DateTimeOffset?)obj;
                                continue;
                            }
                            continue;
                        case "updatedTime":
                            r.Read();
                            obj = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("updatedTime", context.JsonContext, securityApplication, context));
                            if (obj != null)
                            {
                                securityApplication.UpdatedTimeXml = (string)obj;
                                continue;
                            }
                            continue;
                        case "updatedByModel":
                            r.Read();
                            // The provenance models arrive as nested objects and are assigned as
                            // given. Nothing here compares them with the matching key properties
                            // such as "updatedBy".
                            obj = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("updatedByModel", context.JsonContext, securityApplication, context));
                            if (obj != null)
                            {
                                securityApplication.UpdatedBy = (SecurityProvenance)obj;
                                continue;
                            }
                            continue;
                        case "updatedBy":
                            r.Read();
                            obj = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("updatedBy", context.JsonContext, securityApplication, context));
                            if (obj != null)
                            {
                                securityApplication.UpdatedByKey = (Guid?)obj;
                                continue;
                            }
                            continue;
                        case "creationTimeModel":
                            r.Read();
                            // creationTimeModel is read as a non-nullable DateTimeOffset, matching
                            // the unchecked write in Serialize.
                            obj = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, securityApplication, context));
                            if (obj != null)
                            {
                                securityApplication.CreationTime = (DateTimeOffset)obj;
                                continue;
                            }
                            continue;
                        case "creationTime":
                            r.Read();
                            obj = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("creationTime", context.JsonContext, securityApplication, context));
                            if (obj != null)
                            {
                                securityApplication.CreationTimeXml = (string)obj;
                                continue;
                            }
                            continue;
                        case "obsoletionTimeModel":
                            r.Read();
                            obj = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, securityApplication, context));
                            if (obj != null)
                            {
                                securityApplication.ObsoletionTime = (DateTimeOffset?)obj;
                                continue;
                            }
                            continue;
                        case "obsoletionTime":
                            r.Read();
                            obj = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("obsoletionTime", context.JsonContext, securityApplication, context));
                            if (obj != null)
                            {
                                securityApplication.ObsoletionTimeXml = (string)obj;
                                continue;
                            }
                            continue;
                        case "createdByModel":
                            r.Read();
                            obj = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, securityApplication, context));
                            if (obj != null)
                            {
                                securityApplication.CreatedBy = (SecurityProvenance)obj;
                                continue;
                            }
                            continue;
                        case "obsoletedByModel":
                            r.Read();
                            obj = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, securityApplication, context));
                            if (obj != null)
                            {
                                securityApplication.ObsoletedBy = (SecurityProvenance)obj;
                                continue;
                            }
                            continue;
                        case "createdBy":
                            r.Read();
                            obj = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("createdBy", context.JsonContext, securityApplication, context));
                            if (obj != null)
                            {
                                securityApplication.CreatedByKey = (Guid?)obj;
                                continue;
                            }
                            continue;
                        case "obsoletedBy":
                            r.Read();
                            obj = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, securityApplication, context));
                            if (obj != null)
                            {
                                securityApplication.ObsoletedByKey = (Guid?)obj;
                                continue;
                            }
                            continue;
                        case "id":
                            r.Read();
                            // "id" sets Key. As with the other properties, a JSON null leaves Key
                            // as constructed.
                            obj = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, securityApplication, context));
                            if (obj != null)
                            {
                                securityApplication.Key = (Guid?)obj;
                                continue;
                            }
                            continue;
                        case "operation":
                            r.Read();
                            // The operation is read as BatchOperationType and assigned after a
                            // cast from the boxed result.
                            obj = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, securityApplication, context));
                            if (obj != null)
                            {
                                securityApplication.BatchOperation = (TormeRo.Core.Model.DataTypes.BatchOperationType)obj;
                                continue;
                            }
                            continue;
                        // Unknown property names are not errors. Skip on a property name passes
                        // over its value and any nested children, so the reader is left ready for
                        // the next name.
                        default:
                            r.Skip();
                            continue;
                    }
                }
                else
                {
                    // Reaching the EndObject at the recorded depth completes this object. For
                    // example, starting on a StartObject at depth 2 sets depth to 2, and the
                    // matching EndObject at depth 2 returns. Any other token here, such as a stray
                    // value or an EndObject at another depth, throws.
                    if (r.TokenType == JsonToken.EndObject && r.Depth == depth)
                        return securityApplication;
                    throw new JsonSerializationException("JSON in invalid state");
                }
            }
            // If input runs out before the closing brace, the partly filled object is returned
            // without error.
            return securityApplication;
        }
        public object FromSimpleValue(object o)
        {
            // This always returns null, so no SecurityApplication is ever built from a plain
            // value.
            return null;
        }

        public object GetSimpleValue(object o)
        {
            // This also always returns null, so a SecurityApplication is never reduced to a plain
            // value here.
            return null;
        }
    }
}
