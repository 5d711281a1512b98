/*
 * Converts SecurityUser objects to and from JSON as an IJsonViewModelTypeFormatter for that one
 * type. Serialize writes a property only when the context's ShouldSerialize allows its JSON name
 * and the value is present. Before writing the three provenance sub-objects, it may load them and
 * attach them to the object. Deserialize reads the tokens of one JSON object and maps each known
 * property name to a SecurityUser member through the context's ReadElementUtil. It skips unknown
 * names and passes the reader to another formatter when "$type" names a different type. Both
 * methods use the same JSON names, so renaming a property in one means renaming it in the other.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.Model.Security;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Diagnostics.CodeAnalysis;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// Represents a formatter for the <see cref="SecurityUser"/> class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SecurityUserViewModelSerializer : IJsonViewModelTypeFormatter
    {
        // Model serialization binder
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary>
        /// Handles the security user class
        /// </summary>
        public Type HandlesType
        {
            // Returns the exact SecurityUser type. A derived type named by "$type" during
            // Deserialize is passed to that type's own formatter instead.
            get
            {
                return typeof(SecurityUser);
            }
        }

        /// <summary>
        /// Serialize the specified object
        /// </summary>
        /// <param name="w"></param>
        /// <param name="o"></param>
        /// <param name="context"></param>
        public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
        {
            // A null reference would pass the cast below, and the first member access would then
            // fail with a NullReferenceException, so null is rejected here with a clear argument
            // error.
            if (o == null)
            {
                throw new ArgumentNullException(nameof(o));
            }
            // Declared outside the try so the cast result can be used after the catch.
            SecurityUser obj = null;
            // Serialize
            try
            {
                // An object of an unrelated type makes this cast throw InvalidCastException, which
                // the catch turns into an ArgumentException.
                obj = (SecurityUser)o;
            }
            catch (Exception e)
            {
                // The message names both the runtime type received and SecurityUser, and the cast
                // failure is kept as the inner exception.
                throw new ArgumentException(String.Format("Invalid type {0} provided, expected {1}", o.GetType(), typeof(SecurityUser)), e);
            }
            // The empty branch means a null Email writes no property at all rather than a JSON
            // null. Every reference or nullable member below follows the same omit-when-absent
            // pattern.
            if (context.ShouldSerialize("email"))
            {
                if (obj.Email == null)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "email", obj.Email, context, false);
            }
            // A Boolean always has a value, so it is written whenever the name is allowed. A false
            // EmailConfirmed still appears as false.
            if (context.ShouldSerialize("emailConfirmed"))
            {
                context.JsonContext.WritePropertyUtil(w, "emailConfirmed", obj.EmailConfirmed, context, false);
            }
            // The integer count is always written when allowed, so zero attempts appear as 0
            // rather than being left out.
            if (context.ShouldSerialize("invalidLoginAttempts"))
            {
                context.JsonContext.WritePropertyUtil(w, "invalidLoginAttempts", obj.InvalidLoginAttempts, context, false);
            }
            // Lockout is exposed twice: the DateTimeOffset? under "lockoutModel" and the string
            // LockoutXml under "lockout". Each is gated and null-checked separately, so a caller
            // can request either form, both or neither.
            if (context.ShouldSerialize("lockoutModel"))
            {
                if (!obj.Lockout.HasValue)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "lockoutModel", obj.Lockout, context, false);
            }
            if (context.ShouldSerialize("lockout"))
            {
                if (obj.LockoutXml == null)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "lockout", obj.LockoutXml, context, false);
            }
            if (context.ShouldSerialize("password"))
            {
                if (obj.Password == null)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "password", obj.Password, context, false);
            }
            // The JSON name "securityStamp" carries the SecurityHash member. Deserialize reads the
            // same name back into SecurityHash.
            if (context.ShouldSerialize("securityStamp"))
            {
                if (obj.SecurityHash == null)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "securityStamp", obj.SecurityHash, context, false);
            }
            if (context.ShouldSerialize("twoFactorEnabled"))
            {
                context.JsonContext.WritePropertyUtil(w, "twoFactorEnabled", obj.TwoFactorEnabled, context, false);
            }
            if (context.ShouldSerialize("userName"))
            {
                if (obj.UserName == null)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "userName", obj.UserName, context, false);
            }
            // UserPhoto is a byte array written under "photo". Deserialize reads that name back as
            // byte[].
            if (context.ShouldSerialize("photo"))
            {
                if (obj.UserPhoto == null)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "photo", obj.UserPhoto, context, false);
            }
            // LastLoginTime has the same pair of forms as lockout: the nullable DateTimeOffset
            // here and its string counterpart under "lastLoginTime" below.
            if (context.ShouldSerialize("lastLoginTimeModel"))
            {
                if (!obj.LastLoginTime.HasValue)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "lastLoginTimeModel", obj.LastLoginTime, context, false);
            }
            if (context.ShouldSerialize("lastLoginTime"))
            {
                if (obj.LastLoginTimeXml == null)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "lastLoginTime", obj.LastLoginTimeXml, context, false);
            }
            // The JSON names say "passwordExpiry" while the members are PasswordExpiration and
            // PasswordExpirationXml. Both directions of this formatter use these names.
            if (context.ShouldSerialize("passwordExpiryModel"))
            {
                if (!obj.PasswordExpiration.HasValue)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "passwordExpiryModel", obj.PasswordExpiration, context, false);
            }
            if (context.ShouldSerialize("passwordExpiry"))
            {
                if (obj.PasswordExpirationXml == null)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "passwordExpiry", obj.PasswordExpirationXml, context, false);
            }
            if (context.ShouldSerialize("phoneNumber"))
            {
                if (obj.PhoneNumber == null)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "phoneNumber", obj.PhoneNumber, context, false);
            }
            if (context.ShouldSerialize("phoneNumberConfirmed"))
            {
                context.JsonContext.WritePropertyUtil(w, "phoneNumberConfirmed", obj.PhoneNumberConfirmed, context, false);
            }
            // Only the key of the two-factor mechanism is written, under "twoFactorMechanism", and
            // only when the key has a value. No sub-object form is produced.
            if (context.ShouldSerialize("twoFactorMechanism"))
            {
                if (!obj.TwoFactorMechnaismKey.HasValue)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "twoFactorMechanism", obj.TwoFactorMechnaismKey, context, false);
            }
            // UserClass is written whenever the name is allowed, with no null check, matching
            // Deserialize, which reads it as a non-nullable Guid.
            if (context.ShouldSerialize("userClass"))
            {
                context.JsonContext.WritePropertyUtil(w, "userClass", obj.UserClass, context, false);
            }
            // The update time is written only in its string form under "updatedTime". There is no
            // "updatedByModel"-style time counterpart here, and Deserialize also reads only
            // "updatedTime".
            if (context.ShouldSerialize("updatedTime"))
            {
                if (obj.UpdatedTimeXml == null)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "updatedTime", obj.UpdatedTimeXml, context, false);
            }
            // UpdatedByModel
            if (context.ShouldSerialize("updatedByModel"))
            {
                // Property is a subobject and is null
                // Property is a sub-object (non-simple) and has not been loaded yet
                if (obj.UpdatedBy == null)
                {
                    // An unloaded provenance object is fetched only if there is a key to resolve
                    // and the context asks for a forced load for this property and object key.
                    // Otherwise nothing is written for "updatedByModel".
                    if (obj.UpdatedByKey.HasValue && context.ShouldForceLoad("updatedByModel", obj.Key))
                    {
                        // LoadProperty is given the member name as a string, so renaming the
                        // UpdatedBy member requires changing this literal.
                        var loaded = obj.LoadProperty<SecurityProvenance>("UpdatedBy");

                        // A successful load is stored on the object being serialized. Later
                        // serializations of the same instance then take the else branch without
                        // loading again. A failed load registers the property name and the
                        // object's key as a miss with the context, and no property is written.
                        if (loaded != null)
                        {
                            obj.UpdatedBy = loaded;
                            context.JsonContext.WritePropertyUtil(w, "updatedByModel", obj.UpdatedBy, context, false);
                        }
                        else
                            context.RegisterMissTarget("updatedByModel", obj.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "updatedByModel", obj.UpdatedBy, context, false);
            }
            // The key is written independently of "updatedByModel", so the output can contain both
            // the expanded provenance and its Guid when both names are allowed.
            if (context.ShouldSerialize("updatedBy"))
            {
                if (obj.UpdatedByKey == null)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "updatedBy", obj.UpdatedByKey, context, false);
            }
            // CreationTime is written with no null check, while the string CreationTimeXml below
            // is omitted when null.
            if (context.ShouldSerialize("creationTimeModel"))
            {
                context.JsonContext.WritePropertyUtil(w, "creationTimeModel", obj.CreationTime, context, false);
            }
            if (context.ShouldSerialize("creationTime"))
            {
                if (obj.CreationTimeXml == null)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "creationTime", obj.CreationTimeXml, context, false);
            }
            // ObsoletionTime is optional: a null value omits "obsoletionTimeModel", and the string
            // form under "obsoletionTime" is checked on its own.
            if (context.ShouldSerialize("obsoletionTimeModel"))
            {
                if (!obj.ObsoletionTime.HasValue)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", obj.ObsoletionTime, context, false);
            }
            if (context.ShouldSerialize("obsoletionTime"))
            {
                if (obj.ObsoletionTimeXml == null)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTime", obj.ObsoletionTimeXml, context, false);
            }
            // CreatedByModel
            if (context.ShouldSerialize("createdByModel"))
            {
                // Property is a subobject and is null
                // Property is a sub-object (non-simple) and has not been loaded yet
                if (obj.CreatedBy == null)
                {
                    // Uses the same load-on-demand rule as "updatedByModel": a CreatedByKey must
                    // be present, the context must request a forced load, and a failed
                    // LoadProperty is recorded with RegisterMissTarget instead of being written.
                    if (obj.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", obj.Key))
                    {
                        var loaded = obj.LoadProperty<SecurityProvenance>("CreatedBy");

                        if (loaded != null)
                        {
                            obj.CreatedBy = loaded;
                            context.JsonContext.WritePropertyUtil(w, "createdByModel", obj.CreatedBy, context, false);
                        }
                        else
                            context.RegisterMissTarget("createdByModel", obj.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "createdByModel", obj.CreatedBy, context, false);
            }
            // ObsoletedByModel
            if (context.ShouldSerialize("obsoletedByModel"))
            {
                // Property is a subobject and is null
                // Property is a sub-object (non-simple) and has not been loaded yet
                if (obj.ObsoletedBy == null)
                {
                    // Uses the same load-on-demand rule for the obsoleting provenance, keyed on
                    // ObsoletedByKey and the "ObsoletedBy" member name.
                    if (obj.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", obj.Key))
                    {
                        var loaded = obj.LoadProperty<SecurityProvenance>("ObsoletedBy");

                        if (loaded != null)
                        {
                            obj.ObsoletedBy = loaded;
                            context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", obj.ObsoletedBy, context, false);
                        }
                        else
                            context.RegisterMissTarget("obsoletedByModel", obj.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", obj.ObsoletedBy, context, false);
            }
            // The creator and obsoleter keys are written after all three provenance models, so in
            // the output they follow the expanded objects rather than sitting beside them.
            if (context.ShouldSerialize("createdBy"))
            {
                if (obj.CreatedByKey == null)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "createdBy", obj.CreatedByKey, context, false);
            }
            if (context.ShouldSerialize("obsoletedBy"))
            {
                if (obj.ObsoletedByKey == null)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "obsoletedBy", obj.ObsoletedByKey, context, false);
            }
            // The object's own Key goes out as "id" and is left out when the object has no key
            // yet.
            if (context.ShouldSerialize("id"))
            {
                if (obj.Key == null)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "id", obj.Key, context, false);
            }
            // BatchOperation is written whenever "operation" is allowed, with no null check, and
            // Deserialize reads it back as BatchOperationType.
            if (context.ShouldSerialize("operation"))
            {
                context.JsonContext.WritePropertyUtil(w, "operation", obj.BatchOperation, context, false);
            }
        }

        /// <summary>
        /// Deserialize the JSON to the expected format
        /// </summary>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // Members absent from the JSON keep whatever the new SecurityUser starts with, because
            // nothing below resets them.
            SecurityUser retVal = new SecurityUser();
            // startingDepth is the depth of the EndObject that closes this object. With the reader
            // on the StartObject of a top-level object at depth 0, it stays 0, matching the
            // closing brace. If the reader is already on the first property name at depth 1, the
            // decrement brings it back to 0.
            var startingDepth = r.Depth;
            // Correct the depth
            if (r.TokenType != JsonToken.StartObject)
                startingDepth--;
            // One holder is shared by all cases and is assigned afresh in each one before it is
            // tested, so a value from an earlier property never leaks into a later one.
            object tValue = null;
            // Each pass reads one token. A property name is dispatched by the switch, the
            // EndObject at startingDepth returns the object, and any other token throws
            // JsonSerializationException. That includes an EndObject at a different depth.
            while (r.Read())
                if (r.TokenType == JsonToken.PropertyName)
                    switch (r.Value as string)
                    {
                        // When "$type" appears, its string value decides whether this formatter
                        // continues or passes the work on.
                        case "$type":
                            // The shared binder resolves the type name read from the JSON against
                            // the model assembly name given here.
                            var tType = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            // For a different type, that type's formatter reads the rest of the
                            // object and its result is returned directly. Any properties read
                            // before "$type" are lost with retVal.
                            if (tType != typeof(SecurityUser))
                                return (SecurityUser)context.JsonContext.GetFormatter(tType).Deserialize(r, tType, context);
                            // The type is SecurityUser itself, so reading continues into the same
                            // retVal.
                            break;
                        case "email":

                            // Moves the reader from the property name onto its value before
                            // ReadElementUtil reads it. Every case below repeats this step.
                            r.Read();

                            // Each read gets a child context carrying the property name, the
                            // shared JsonContext, retVal as the parent and the current context. A
                            // nested read can then see where it sits.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("email", context.JsonContext, retVal, context));
                            // A null result leaves Email as it was. This null check, repeated in
                            // every case, means a JSON null never clears a member.
                            if (tValue != null)
                                retVal.Email = (System.String)tValue;
                            break;
                        case "emailConfirmed":

                            r.Read();

                            tValue = context.JsonContext.ReadElementUtil(r, typeof(bool), new JsonSerializationContext("emailConfirmed", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.EmailConfirmed = (System.Boolean)tValue;
                            break;
                        case "invalidLoginAttempts":

                            r.Read();

                            tValue = context.JsonContext.ReadElementUtil(r, typeof(int), new JsonSerializationContext("invalidLoginAttempts", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.InvalidLoginAttempts = (System.Int32)tValue;
                            break;
                        case "lockoutModel":

                            r.Read();

                            // Read as DateTimeOffset? under "lockoutModel", while "lockout" below
                            // fills the string form, LockoutXml.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("lockoutModel", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.Lockout = (System.DateTimeOffset?)tValue;
                            break;
                        case "lockout":

                            r.Read();

                            tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("lockout", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.LockoutXml = (System.String)tValue;
                            break;
                        case "password":

                            r.Read();

                            // Stores the string under Password exactly as read.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("password", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.Password = (System.String)tValue;
                            break;
                        case "securityStamp":

                            r.Read();

                            // "securityStamp" fills SecurityHash, mirroring the name used in
                            // Serialize.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("securityStamp", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.SecurityHash = (System.String)tValue;
                            break;
                        case "twoFactorEnabled":

                            r.Read();

                            tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Boolean), new JsonSerializationContext("twoFactorEnabled", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.TwoFactorEnabled = (System.Boolean)tValue;
                            break;
                        case "userName":

                            r.Read();

                            tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("userName", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.UserName = (System.String)tValue;
                            break;
                        case "photo":

                            r.Read();

                            // The photo is requested as byte[], and its conversion from the JSON
                            // token is left to ReadElementUtil.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(byte[]), new JsonSerializationContext("photo", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.UserPhoto = (System.Byte[])tValue;
                            break;
                        case "lastLoginTimeModel":

                            r.Read();

                            tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("lastLoginTimeModel", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.LastLoginTime = (System.DateTimeOffset?)tValue;
                            break;
                        case "lastLoginTime":

                            r.Read();

                            tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("lastLoginTime", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.LastLoginTimeXml = (System.String)tValue;
                            break;
                        case "passwordExpiryModel":

                            r.Read();

                            tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("passwordExpiryModel", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.PasswordExpiration = (System.DateTimeOffset?)tValue;
                            break;
                        case "passwordExpiry":

                            r.Read();

                            tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("passwordExpiry", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.PasswordExpirationXml = (System.String)tValue;
                            break;
                        case "phoneNumber":

                            r.Read();

                            tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("phoneNumber", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.PhoneNumber = (System.String)tValue;
                            break;
                        case "phoneNumberConfirmed":

                            r.Read();

                            tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Boolean), new JsonSerializationContext("phoneNumberConfirmed", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.PhoneNumberConfirmed = (System.Boolean)tValue;
                            break;
                        case "twoFactorMechanism":

                            r.Read();

                            // Only the key of the two-factor mechanism is read, into
                            // TwoFactorMechnaismKey.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("twoFactorMechanism", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.TwoFactorMechnaismKey = (System.Guid?)tValue;
                            break;
                        case "userClass":

                            r.Read();

                            // Requested as a non-nullable Guid. A null result skips the
                            // assignment, so UserClass keeps its initial value.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid), new JsonSerializationContext("userClass", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.UserClass = (System.Guid)tValue;
                            break;
                        case "updatedTime":

                            r.Read();

                            tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("updatedTime", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.UpdatedTimeXml = (System.String)tValue;
                            break;
                        case "updatedByModel":

                            r.Read();

                            // Requested as SecurityProvenance, so the nested object is read by
                            // whatever formatter the JsonContext supplies for that type.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("updatedByModel", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.UpdatedBy = (SecurityProvenance)tValue;
                            break;
                        case "updatedBy":

                            r.Read();

                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("updatedBy", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.UpdatedByKey = (System.Guid?)tValue;
                            break;
                        case "creationTimeModel":

                            r.Read();

                            // CreationTime is non-nullable, so the value is unboxed straight to
                            // DateTimeOffset.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.CreationTime = (System.DateTimeOffset)tValue;
                            break;
                        case "creationTime":

                            r.Read();

                            tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.CreationTimeXml = (System.String)tValue;
                            break;
                        case "obsoletionTimeModel":

                            r.Read();

                            tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.ObsoletionTime = (System.DateTimeOffset?)tValue;
                            break;
                        case "obsoletionTime":

                            r.Read();

                            tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.ObsoletionTimeXml = (System.String)tValue;
                            break;
                        case "createdByModel":

                            r.Read();

                            // Fills CreatedBy with the nested provenance object, independently of
                            // any "createdBy" key that also appears.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.CreatedBy = (SecurityProvenance)tValue;
                            break;
                        case "obsoletedByModel":

                            r.Read();

                            // Fills ObsoletedBy the same way. The matching key comes separately
                            // from "obsoletedBy".
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.ObsoletedBy = (SecurityProvenance)tValue;
                            break;
                        case "createdBy":

                            r.Read();

                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.CreatedByKey = (System.Guid?)tValue;
                            break;
                        case "obsoletedBy":

                            r.Read();

                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.ObsoletedByKey = (System.Guid?)tValue;
                            break;
                        case "id":

                            r.Read();

                            // The "id" value becomes the object's Key, the same member Serialize
                            // writes under "id".
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.Key = (System.Guid?)tValue;
                            break;
                        case "operation":

                            r.Read();

                            // Read as BatchOperationType and unboxed to that enum for
                            // BatchOperation.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
                            if (tValue != null)
                                retVal.BatchOperation = (TormeRo.Core.Model.DataTypes.BatchOperationType)tValue;
                            break;
                        // other
                        default:
                            // On a property name, Skip passes over the name and its whole value,
                            // including any nested object or array, so unknown properties do not
                            // break the depth check.
                            r.Skip();
                            break;

                    }
                else if (r.TokenType == JsonToken.EndObject && r.Depth == startingDepth)
                    return retVal;
                else
                    throw new JsonSerializationException("JSON in invalid state");
            // Reached only if the reader runs out of tokens before the closing EndObject. The
            // partly filled object is returned instead of raising an error.
            return retVal;
        }

        /// <summary>
        /// From simple value - not implemented
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public object FromSimpleValue(object o)
        {
            return null;
        }

        /// <summary>
        /// To simple value - not implemented
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public object GetSimpleValue(object o)
        {
            return null;
        }
    }
}
