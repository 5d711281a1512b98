/*
 * Converts SecurityDevice objects to and from their JSON view-model form. Serialize goes through
 * the device's properties in a fixed order and writes each one only when the context allows it and
 * the value is present. For the three provenance references, Serialize can also load the related
 * object when it is absent. Deserialize reads property names until the object closes and converts
 * each known value to its declared type. When a "$type" entry names another type, Deserialize
 * hands the rest of the read to that type's formatter. The two simple-value methods return null.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.Model.Security;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// Provides view model serialization support for <see cref="SecurityDevice"/>
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SecurityDeviceViewModelSerializer : IJsonViewModelTypeFormatter
    {
        // Serialization binder
        ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary>
        /// Gets the handled type
        /// </summary>
        public Type HandlesType => typeof(SecurityDevice);

        /// <summary>
        /// Serialize the object
        /// </summary>
        public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
        {
            // A null input fails here with ArgumentNullException, before the cast. Because of this
            // check, the o.GetType() call in the catch below can never throw.
            if (o == null) 
                throw new ArgumentNullException(nameof(o));
            // The variable is declared outside the try so that every property block after the cast
            // can use it.
            SecurityDevice obj = null;

            try{
                // The direct cast accepts SecurityDevice and any subclass. Any other type throws
                // InvalidCastException, which is wrapped as an ArgumentException. The original
                // exception is kept as the inner exception.
                obj = (SecurityDevice)o;
            }
            catch(Exception e)
            {
                // The message gives both the actual runtime type and the expected type, so a
                // caller that chose the wrong formatter can see which one it chose.
                throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(SecurityDevice)}", e);
            }


            // Every block has two guards: the context's ShouldSerialize filter, then a null check.
            // A null string or an empty nullable writes no property at all, not a JSON null. The
            // order of the blocks sets the order of properties in the output.
            if(context.ShouldSerialize("deviceSecret")){

                if(obj.DeviceSecret == null ) {} else {
            context.JsonContext.WritePropertyUtil(w, "deviceSecret", obj.DeviceSecret, context, false);
          }}
            if(context.ShouldSerialize("name")){

                if(obj.Name == null ) {} else {
            context.JsonContext.WritePropertyUtil(w, "name", obj.Name, context, false);
          }}
            // The lockout time has two forms: the string form written as "lockout" and the
            // DateTimeOffset form written as "lockoutModel". Each form is filtered on its own, so
            // the output can hold both, either or neither.
            if(context.ShouldSerialize("lockout")){

                if(obj.LockoutXml == null ) {} else {
            context.JsonContext.WritePropertyUtil(w, "lockout", obj.LockoutXml, context, false);
          }}
            if(context.ShouldSerialize("lockoutModel")){

                // Lockout is nullable, so HasValue is the emptiness test. If it has no value,
                // "lockoutModel" is left out.
                if(!obj.Lockout.HasValue ) {} else {
            context.JsonContext.WritePropertyUtil(w, "lockoutModel", obj.Lockout, context, false);
          }}
            if(context.ShouldSerialize("invalidAuth")){

                // When InvalidAuthAttempts holds zero, the property is still written. Only an
                // empty nullable leaves it out.
                if(!obj.InvalidAuthAttempts.HasValue ) {} else {
            context.JsonContext.WritePropertyUtil(w, "invalidAuth", obj.InvalidAuthAttempts, context, false);
          }}
            // This follows the same pairing as lockout. "lastAuthenticationTime" carries the
            // string form and "lastAuthenticationTimeModel" carries the DateTimeOffset form.
            if(context.ShouldSerialize("lastAuthenticationTime")){

                if(obj.LastAuthenticationXml == null ) {} else {
            context.JsonContext.WritePropertyUtil(w, "lastAuthenticationTime", obj.LastAuthenticationXml, context, false);
          }}
            if(context.ShouldSerialize("lastAuthenticationTimeModel")){

                if(!obj.LastAuthentication.HasValue ) {} else {
            context.JsonContext.WritePropertyUtil(w, "lastAuthenticationTimeModel", obj.LastAuthentication, context, false);
          }}
            if(context.ShouldSerialize("updatedTime")){

                if(obj.UpdatedTimeXml == null ) {} else {
            context.JsonContext.WritePropertyUtil(w, "updatedTime", obj.UpdatedTimeXml, context, false);
          }}
            // When UpdatedBy is already set, it is written directly through the else branch. When
            // it is null, a load is tried only if a key exists and the context asks for a forced
            // load. Otherwise nothing is written and no miss is recorded.
            if(context.ShouldSerialize("updatedByModel")){

                if(obj.UpdatedBy == null ) { 

                if(obj.UpdatedByKey.HasValue && context.ShouldForceLoad("updatedByModel", obj.Key)) {
                // LoadProperty fetches the related SecurityProvenance by the property name
                // "UpdatedBy". A null result means it could not be loaded.
                var tDataupdatedByModel = obj.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("UpdatedBy");
                if(tDataupdatedByModel != null)
                {
            // The loaded object is stored back on the input device. This changes the caller's
            // object, and the caller sees the filled reference after serialization.
            obj.UpdatedBy = tDataupdatedByModel;
            // Only the provenance object actually obtained is written. If the load fails, the miss
            // is registered against the device's Key, or Guid.Empty when Key has no value.
            context.JsonContext.WritePropertyUtil(w, "updatedByModel", obj.UpdatedBy, context, false);
                }
                else context.RegisterMissTarget("updatedByModel", obj.Key.GetValueOrDefault());
            }


          }else context.JsonContext.WritePropertyUtil(w, "updatedByModel", obj.UpdatedBy, context, false);
          }
            // The key form "updatedBy" is written separately from "updatedByModel". A device with
            // both a key and a loaded object can therefore emit both properties.
            if(context.ShouldSerialize("updatedBy")){

                if(!obj.UpdatedByKey.HasValue ) {} else {
            context.JsonContext.WritePropertyUtil(w, "updatedBy", obj.UpdatedByKey, context, false);
          }}
            // "creationTimeModel" has no emptiness check. CreationTime is read back as a
            // non-nullable DateTimeOffset, so when it is allowed it is always written, even when
            // it holds the default value.
            if(context.ShouldSerialize("creationTimeModel")){

            context.JsonContext.WritePropertyUtil(w, "creationTimeModel", obj.CreationTime, context, false);
          }
            if(context.ShouldSerialize("creationTime")){

                // The string form of creation time is still null-checked, unlike the model form
                // above.
                if(obj.CreationTimeXml == null ) {} else {
            context.JsonContext.WritePropertyUtil(w, "creationTime", obj.CreationTimeXml, context, false);
          }}
            // Obsoletion time is nullable. A device that was never obsoleted writes neither
            // "obsoletionTimeModel" nor, if its string form is null, "obsoletionTime".
            if(context.ShouldSerialize("obsoletionTimeModel")){

                if(!obj.ObsoletionTime.HasValue ) {} else {
            context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", obj.ObsoletionTime, context, false);
          }}
            if(context.ShouldSerialize("obsoletionTime")){

                if(obj.ObsoletionTimeXml == null ) {} else {
            context.JsonContext.WritePropertyUtil(w, "obsoletionTime", obj.ObsoletionTimeXml, context, false);
          }}
            // This uses the same load-on-demand pattern as "updatedByModel", applied to CreatedBy
            // and its key.
            if(context.ShouldSerialize("createdByModel")){

                if(obj.CreatedBy == null ) { 

                if(obj.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", obj.Key)) {
                // As with UpdatedBy, a successful load is assigned to obj.CreatedBy before it is
                // written.
                var tDatacreatedByModel = obj.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("CreatedBy");
                if(tDatacreatedByModel != null)
                {
            obj.CreatedBy = tDatacreatedByModel;
            context.JsonContext.WritePropertyUtil(w, "createdByModel", obj.CreatedBy, context, false);
                }
                else context.RegisterMissTarget("createdByModel", obj.Key.GetValueOrDefault());
            }


          }else context.JsonContext.WritePropertyUtil(w, "createdByModel", obj.CreatedBy, context, false);
          }
            // The pattern repeats once more for ObsoletedBy. A device with no ObsoletedByKey never
            // triggers a load here.
            if(context.ShouldSerialize("obsoletedByModel")){

                if(obj.ObsoletedBy == null ) { 

                if(obj.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", obj.Key)) {
                var tDataobsoletedByModel = obj.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("ObsoletedBy");
                if(tDataobsoletedByModel != null)
                {
            obj.ObsoletedBy = tDataobsoletedByModel;
            context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", obj.ObsoletedBy, context, false);
                }
                else context.RegisterMissTarget("obsoletedByModel", obj.Key.GetValueOrDefault());
            }


          }else context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", obj.ObsoletedBy, context, false);
          }
            // The key forms of created-by and obsoleted-by are written after all the model forms,
            // so these keys appear late in the output.
            if(context.ShouldSerialize("createdBy")){

                if(!obj.CreatedByKey.HasValue ) {} else {
            context.JsonContext.WritePropertyUtil(w, "createdBy", obj.CreatedByKey, context, false);
          }}
            if(context.ShouldSerialize("obsoletedBy")){

                if(!obj.ObsoletedByKey.HasValue ) {} else {
            context.JsonContext.WritePropertyUtil(w, "obsoletedBy", obj.ObsoletedByKey, context, false);
          }}
            // A device with no Key writes no "id". In that case any misses registered above used
            // Guid.Empty.
            if(context.ShouldSerialize("id")){

                if(!obj.Key.HasValue ) {} else {
            context.JsonContext.WritePropertyUtil(w, "id", obj.Key, context, false);
          }}
            if(context.ShouldSerialize("operation")){

            // The batch operation is written whenever it is allowed, with no null check on it.
            context.JsonContext.WritePropertyUtil(w, "operation", obj.BatchOperation, context, false);
          }
        }

        /// <summary>
        /// Deserialize the specified JSON stream
        /// </summary>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // Properties are filled one by one on this fresh instance. Any property missing from
            // the JSON keeps the value set by the constructor.
            SecurityDevice retVal = new SecurityDevice();
            // startDepth is the depth at which this object's closing EndObject is expected.
            int startDepth = r.Depth;
            // If the reader is not on StartObject, it is already inside the object, one level
            // deeper, so the depth is lowered by one. For example, positioned on a property at
            // depth 1 gives startDepth 0, which matches the top-level EndObject at depth 0.
            if(r.TokenType != JsonToken.StartObject) startDepth--;
            // tValue is reused by every case. It is overwritten on each read, so no value carries
            // over between properties.
            object tValue = null;
            while (r.Read())
            {

                // At this level only property names and the closing EndObject at startDepth are
                // valid. Nested values are consumed by ReadElementUtil or Skip, so any other token
                // here means the stream is out of step and throws.
                if (r.TokenType == JsonToken.PropertyName)
                    switch ((r.Value as string))
                    {

                        case "$type":
                            // The binder resolves the "$type" string within the given assembly
                            // name. ReadAsString moves the reader onto the value and consumes it.
                            var tType = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            // A different bound type takes over the rest of the read, and its
                            // result is cast to SecurityDevice. Any properties already read into
                            // retVal are discarded. A type that is not a SecurityDevice makes this
                            // cast throw.
                            if (tType != typeof(SecurityDevice))
                                return (SecurityDevice)context.JsonContext.GetFormatter(tType).Deserialize(r, tType, context);
                            break; 

                        case "deviceSecret":
                            // This Read moves from the property name onto its value token, which
                            // is where ReadElementUtil expects to start.
                            r.Read();
                        // Each value is read with a child context named after the property, with
                        // retVal as the object being built and the current context as parent.
                        tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("deviceSecret", context.JsonContext, retVal, context));
                        // A null result leaves the property unchanged. An explicit JSON null
                        // therefore does not clear a value.
                        if(tValue != null) {
                        retVal.DeviceSecret = (string)tValue;
                }
                        break;
 
                        case "name":
                            r.Read();
                        tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("name", context.JsonContext, retVal, context));
                        if(tValue != null) {
                        retVal.Name = (string)tValue;
                }
                        break;
 
                        case "lockout":
                            r.Read();
                        // The lockout string is stored as-is into LockoutXml. The parsed form
                        // comes only from "lockoutModel".
                        tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("lockout", context.JsonContext, retVal, context));
                        if(tValue != null) {
                        retVal.LockoutXml = (string)tValue;
                }
                        break;
 
                        case "lockoutModel":
                            r.Read();
                        // The requested type is DateTimeOffset?, so the returned object unboxes
                        // directly in the cast below.
                        tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("lockoutModel", context.JsonContext, retVal, context));
                        if(tValue != null) {
                        retVal.Lockout = (DateTimeOffset?)tValue;
                }
                        break;
 
                        case "invalidAuth":
                            r.Read();
                        // The attempt count is read as int?. ReadElementUtil returns an object
                        // whose boxed value matches that cast.
                        tValue = context.JsonContext.ReadElementUtil(r, typeof(int?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("invalidAuth", context.JsonContext, retVal, context));
                        if(tValue != null) {
                        retVal.InvalidAuthAttempts = (int?)tValue;
                }
                        break;
 
                        case "lastAuthenticationTime":
                            r.Read();
                        tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("lastAuthenticationTime", context.JsonContext, retVal, context));
                        if(tValue != null) {
                        retVal.LastAuthenticationXml = (string)tValue;
                }
                        break;
 
                        case "lastAuthenticationTimeModel":
                            r.Read();
                        tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("lastAuthenticationTimeModel", context.JsonContext, retVal, context));
                        if(tValue != null) {
                        retVal.LastAuthentication = (DateTimeOffset?)tValue;
                }
                        break;
 
                        case "updatedTime":
                            r.Read();
                        tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("updatedTime", context.JsonContext, retVal, context));
                        if(tValue != null) {
                        retVal.UpdatedTimeXml = (string)tValue;
                }
                        break;
 
                        case "updatedByModel":
                            r.Read();
                        // The provenance is read as a nested SecurityProvenance object, and the
                        // reader moves past its whole value.
                        tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("updatedByModel", context.JsonContext, retVal, context));
                        if(tValue != null) {
                        retVal.UpdatedBy = (TormeRo.Core.Model.Security.SecurityProvenance)tValue;
                }
                        break;
 
                        case "updatedBy":
                            r.Read();
                        // Only the key is set here. Its pairing with UpdatedBy is not checked
                        // while reading.
                        tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("updatedBy", context.JsonContext, retVal, context));
                        if(tValue != null) {
                        retVal.UpdatedByKey = (Guid?)tValue;
                }
                        break;
 
                        case "creationTimeModel":
                            r.Read();
                        // The requested type is a non-nullable DateTimeOffset. A null result
                        // leaves CreationTime at its constructed value.
                        tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
                        if(tValue != null) {
                        retVal.CreationTime = (DateTimeOffset)tValue;
                }
                        break;
 
                        case "creationTime":
                            r.Read();
                        tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
                        if(tValue != null) {
                        retVal.CreationTimeXml = (string)tValue;
                }
                        break;
 
                        case "obsoletionTimeModel":
                            r.Read();
                        tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
                        if(tValue != null) {
                        retVal.ObsoletionTime = (DateTimeOffset?)tValue;
                }
                        break;
 
                        case "obsoletionTime":
                            r.Read();
                        tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
                        if(tValue != null) {
                        retVal.ObsoletionTimeXml = (string)tValue;
                }
                        break;
 
                        case "createdByModel":
                            r.Read();
                        // Created-by and obsoleted-by provenance follow the same nested read as
                        // updated-by.
                        tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
                        if(tValue != null) {
                        retVal.CreatedBy = (TormeRo.Core.Model.Security.SecurityProvenance)tValue;
                }
                        break;
 
                        case "obsoletedByModel":
                            r.Read();
                        tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
                        if(tValue != null) {
                        retVal.ObsoletedBy = (TormeRo.Core.Model.Security.SecurityProvenance)tValue;
                }
                        break;
 
                        case "createdBy":
                            r.Read();
                        tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
                        if(tValue != null) {
                        retVal.CreatedByKey = (Guid?)tValue;
                }
                        break;
 
                        case "obsoletedBy":
                            r.Read();
                        tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
                        if(tValue != null) {
                        retVal.ObsoletedByKey = (Guid?)tValue;
                }
                        break;
 
                        case "id":
                            r.Read();
                        // The identifier comes back as Guid? and sets Key. Without "id", Key stays
                        // as the constructor left it.
                        tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("id", context.JsonContext, retVal, context));
                        if(tValue != null) {
                        retVal.Key = (Guid?)tValue;
                }
                        break;
 
                        case "operation":
                            r.Read();
                        // The operation is read as a BatchOperationType value and unboxed
                        // directly.
                        tValue = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("operation", context.JsonContext, retVal, context));
                        if(tValue != null) {
                        retVal.BatchOperation = (BatchOperationType)tValue;
                }
                        break;
 

                        default:
                        // An unknown property is skipped together with its whole value, including
                        // any nested objects or arrays, so unrecognised keys are ignored.
                        r.Skip();
                        break;
                    }
          else if (r.TokenType == JsonToken.EndObject && r.Depth == startDepth)
                    return retVal;
                else
                    throw new JsonSerializationException("JSON in invalid state");
               

            }
            // This point is reached only if the reader runs out of tokens before the closing
            // EndObject. The partly filled object is returned without an error.
            return retVal;
        }
  
        /// <summary>
        /// Attempt to parse simple value
        /// </summary>
        public object FromSimpleValue(object o)
        {
            // Returns null for every input. SecurityDevice is read only as a JSON object, through
            // Deserialize.
            return null;
        }

        /// <summary>
        /// Gets the simple value
        /// </summary>
        public object GetSimpleValue(object o)
        {
            // Returns null for every input, so a device is never written as a simple value and
            // Serialize's object form is used instead.
            return null;
        }
    }
}
