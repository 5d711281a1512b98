/*
 * Writes a SecurityChallenge to JSON and reads one back, property by property, under the control
 * of a JsonSerializationContext. On writing, each property is emitted only when the context's
 * ShouldSerialize allows its JSON name, and most empty values are left out rather than written as
 * null. Related objects may be fetched on demand and stored back on the instance being written. On
 * reading, known property names fill a new instance. Unknown names are skipped, and a "$type"
 * naming another type hands the rest of the object to that type's formatter.
 */
using System;
using TormeRo.Core.Model.Json.Formatter;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;


using TormeRo.Core.Model.EntityLoader;
using TormeRo.Core;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel.Json;
using TormeRo.Core.Model.Interfaces;
using TormeRo.Core.Model;
using TormeRo.Core.Model.Security;
using TormeRo.Core.Model.Entities;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Acts;
using TormeRo.Core.Model.Collection;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
	/// Security challenge model serializer class
	/// </summary> 
	[ExcludeFromCodeCoverage]
    public class SecurityChallengeViewModelSerializer : IJsonViewModelTypeFormatter
    {

        // Bindre
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary> 
		/// Gets the type that this formatter handles
		/// </summary>
        public Type HandlesType
        {
            get
            {
                // This is the same type that Deserialize compares the bound "$type" against to
                // decide whether to keep reading itself or to hand over to another formatter.
                return typeof(SecurityChallenge);
            }
        }

        /// <summary>
		/// Serialize the object
		/// </summary>
        public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
        {
            // The null check comes before the cast so that a null argument raises
            // ArgumentNullException, not the ArgumentException used for a wrong type.
            if(o == null) throw new ArgumentNullException(nameof(o));
            SecurityChallenge input = null;
            // A failed cast is rethrown as an ArgumentException that names both the actual and the
            // expected type and keeps the original exception as its inner exception.
            try { input = (SecurityChallenge)o; }
            catch(Exception e) { throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(SecurityChallenge)}",e); }

            // The blocks below all follow the same pattern: first the context decides whether the
            // JSON name is wanted, then a value equal to its type's default is left out entirely.
            // For example, a null ChallengeText produces no "text" property at all.
            if(context.ShouldSerialize("text")) {
                if(input.ChallengeText == default(String))
                    {}
                else {
                    context.JsonContext.WritePropertyUtil(w, "text", input.ChallengeText, context, false);
                }
            }

            if(context.ShouldSerialize("updatedTime")) {
                if(input.UpdatedTimeXml == default(String))
                    {}
                else {
                    context.JsonContext.WritePropertyUtil(w, "updatedTime", input.UpdatedTimeXml, context, false);
                }
            }

            if(context.ShouldSerialize("updatedByModel")) {
                // When the related provenance object is not already present, it is only loaded if
                // a key exists and the context asks for a forced load. With no key, or no forced
                // load, nothing is written for "updatedByModel".
                if(input.UpdatedBy == null) {
                    if(input.UpdatedByKey.HasValue && context.ShouldForceLoad("updatedByModel", input.Key)) {
                    var loaded = input.LoadProperty<SecurityProvenance>("UpdatedBy");
                    if(loaded != null)
                    {
                        // The loaded object is stored on the input, so the instance being
                        // serialized is changed and later reads of UpdatedBy will not load it
                        // again.
                        input.UpdatedBy = loaded;
                        context.JsonContext.WritePropertyUtil(w, "updatedByModel", input.UpdatedBy, context, false);
                    }
                    else
                        context.RegisterMissTarget("updatedByModel", input.Key.GetValueOrDefault());
                    }
                }
                else {
                    context.JsonContext.WritePropertyUtil(w, "updatedByModel", input.UpdatedBy, context, false);
                }
            }

            if(context.ShouldSerialize("updatedBy")) {
                // For a Guid? the default is null, so the key is written whenever it has a value,
                // including Guid.Empty.
                if(input.UpdatedByKey == default(Guid?))
                    {}
                else {
                    context.JsonContext.WritePropertyUtil(w, "updatedBy", input.UpdatedByKey, context, false);
                }
            }

            if(context.ShouldSerialize("creationTimeModel")) {
                // This property has no default check, so a CreationTime holding DateTimeOffset's
                // default value is still written.
                context.JsonContext.WritePropertyUtil(w, "creationTimeModel", input.CreationTime, context, false);
            }

            if(context.ShouldSerialize("creationTime")) {
                if(input.CreationTimeXml == default(String))
                    {}
                else {
                    context.JsonContext.WritePropertyUtil(w, "creationTime", input.CreationTimeXml, context, false);
                }
            }

            if(context.ShouldSerialize("obsoletionTimeModel")) {
                // ObsoletionTime is nullable, so it is written only when it has a value. This is
                // unlike creationTimeModel above.
                if(input.ObsoletionTime == default(DateTimeOffset?))
                    {}
                else {
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", input.ObsoletionTime, context, false);
                }
            }

            if(context.ShouldSerialize("obsoletionTime")) {
                if(input.ObsoletionTimeXml == default(String))
                    {}
                else {
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTime", input.ObsoletionTimeXml, context, false);
                }
            }

            if(context.ShouldSerialize("createdByModel")) {
                if(input.CreatedBy == null) {
                    // This uses the same load-on-demand rule as updatedByModel. A failed load is
                    // recorded against the challenge's own key, and a null Key is recorded as
                    // Guid.Empty through GetValueOrDefault.
                    if(input.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", input.Key)) {
                    var loaded = input.LoadProperty<SecurityProvenance>("CreatedBy");
                    if(loaded != null)
                    {
                        input.CreatedBy = loaded;
                        context.JsonContext.WritePropertyUtil(w, "createdByModel", input.CreatedBy, context, false);
                    }
                    else
                        context.RegisterMissTarget("createdByModel", input.Key.GetValueOrDefault());
                    }
                }
                else {
                    context.JsonContext.WritePropertyUtil(w, "createdByModel", input.CreatedBy, context, false);
                }
            }

            if(context.ShouldSerialize("obsoletedByModel")) {
                if(input.ObsoletedBy == null) {
                    // This uses the same load-on-demand rule again, for the obsoleting provenance.
                    // A loaded object is written back to ObsoletedBy on the input.
                    if(input.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", input.Key)) {
                    var loaded = input.LoadProperty<SecurityProvenance>("ObsoletedBy");
                    if(loaded != null)
                    {
                        input.ObsoletedBy = loaded;
                        context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", input.ObsoletedBy, context, false);
                    }
                    else
                        context.RegisterMissTarget("obsoletedByModel", input.Key.GetValueOrDefault());
                    }
                }
                else {
                    context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", input.ObsoletedBy, context, false);
                }
            }

            if(context.ShouldSerialize("createdBy")) {
                // The blocks are written in the order they appear here, so the "createdBy" and
                // "obsoletedBy" keys come after their model objects in the output.
                if(input.CreatedByKey == default(Guid?))
                    {}
                else {
                    context.JsonContext.WritePropertyUtil(w, "createdBy", input.CreatedByKey, context, false);
                }
            }

            if(context.ShouldSerialize("obsoletedBy")) {
                if(input.ObsoletedByKey == default(Guid?))
                    {}
                else {
                    context.JsonContext.WritePropertyUtil(w, "obsoletedBy", input.ObsoletedByKey, context, false);
                }
            }

            if(context.ShouldSerialize("id")) {
                if(input.Key == default(Guid?))
                    {}
                else {
                    context.JsonContext.WritePropertyUtil(w, "id", input.Key, context, false);
                }
            }

            if(context.ShouldSerialize("operation")) {
                // The batch operation is written even when it holds the enum's default value,
                // because there is no default check here.
                context.JsonContext.WritePropertyUtil(w, "operation", input.BatchOperation, context, false);
            }
        }

        /// <summary>
		/// Deserialize the object
		/// </summary>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            var retVal = new SecurityChallenge();
            // startDepth is the depth of the EndObject that closes this object. If the reader is
            // on StartObject at depth 1, the closing brace is also at depth 1. If it is already on
            // a token inside the object, such as a value at depth 2, the decrement gives 1 again.
            var startDepth = r.Depth;
            if(r.TokenType != JsonToken.StartObject)
                startDepth--;
            // This variable is reused for every property. Each case overwrites it before testing
            // it.
            object tValue = default(object);

            // Each case consumes its property's value. So the next Read should land on another
            // property name or on the closing brace, and any other token makes the method throw.
            while(r.Read())
            {

                if(r.TokenType == JsonToken.PropertyName)
                {
                    switch(r.Value as string)
                    {
                        case "$type":
                            // The binder resolves the type name read from the "$type" value. The
                            // reader is left positioned on that value.
                            var jType = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            if( jType != typeof(SecurityChallenge))
                                return (SecurityChallenge)context.JsonContext.GetFormatter(jType).Deserialize(r, jType, context);
                            // If "$type" names SecurityChallenge itself, reading goes on with this
                            // instance.
                            break;
                        case "text":
                            // This Read moves the reader from the property name onto its value,
                            // which ReadElementUtil then reads. Each case below does the same.
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("text", context.JsonContext, retVal, context));
                            // A null result leaves the property at its constructor value. So an
                            // explicit JSON null never clears anything.
                            if(tValue != default(object)) {
                                retVal.ChallengeText = (String)tValue;
                            }
                            break;
                        case "updatedTime":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("updatedTime", context.JsonContext, retVal, context));
                            if(tValue != default(object)) {
                                retVal.UpdatedTimeXml = (String)tValue;
                            }
                            break;
                        case "updatedByModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("updatedByModel", context.JsonContext, retVal, context));
                            if(tValue != default(object)) {
                                retVal.UpdatedBy = (SecurityProvenance)tValue;
                            }
                            break;
                        case "updatedBy":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("updatedBy", context.JsonContext, retVal, context));
                            if(tValue != default(object)) {
                                retVal.UpdatedByKey = (Guid?)tValue;
                            }
                            break;
                        case "creationTimeModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
                            if(tValue != default(object)) {
                                // The result is unboxed straight into the non-nullable
                                // CreationTime, and this is reached only when ReadElementUtil
                                // returned a value.
                                retVal.CreationTime = (DateTimeOffset)tValue;
                            }
                            break;
                        case "creationTime":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
                            if(tValue != default(object)) {
                                retVal.CreationTimeXml = (String)tValue;
                            }
                            break;
                        case "obsoletionTimeModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
                            if(tValue != default(object)) {
                                // Only a non-null result gets here, so a JSON null leaves
                                // ObsoletionTime as it was.
                                retVal.ObsoletionTime = (DateTimeOffset?)tValue;
                            }
                            break;
                        case "obsoletionTime":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
                            if(tValue != default(object)) {
                                retVal.ObsoletionTimeXml = (String)tValue;
                            }
                            break;
                        case "createdByModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
                            if(tValue != default(object)) {
                                retVal.CreatedBy = (SecurityProvenance)tValue;
                            }
                            break;
                        case "obsoletedByModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
                            if(tValue != default(object)) {
                                retVal.ObsoletedBy = (SecurityProvenance)tValue;
                            }
                            break;
                        case "createdBy":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
                            if(tValue != default(object)) {
                                retVal.CreatedByKey = (Guid?)tValue;
                            }
                            break;
                        case "obsoletedBy":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
                            if(tValue != default(object)) {
                                retVal.ObsoletedByKey = (Guid?)tValue;
                            }
                            break;
                        case "id":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
                            if(tValue != default(object)) {
                                // The "id" value becomes the challenge's Key.
                                retVal.Key = (Guid?)tValue;
                            }
                            break;
                        case "operation":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
                            if(tValue != default(object)) {
                                // The boxed result is unboxed to BatchOperationType.
                                retVal.BatchOperation = (BatchOperationType)tValue;
                            }
                            break;
                        default:
                            // Skip on a property name moves past that property's whole value,
                            // nested objects and arrays included, so unknown properties are
                            // ignored.
                            r.Skip();
                            break;
                    }
                }
                else if(r.TokenType == JsonToken.EndObject && r.Depth == startDepth)
                    return retVal;
                else
                    throw new JsonSerializationException("JSON in invalid state");
            }
            // This is reached only when the reader runs out of tokens before the closing brace at
            // startDepth. Whatever has been filled in so far is returned.
            return retVal;
        }

        /// <summary>
		/// Converts from a simple value to this object
		/// </summary>
        public object FromSimpleValue(object o) {
            // Returns null for any input, so this type is never built from a simple value.
            return null;
        }

        /// <summary>
		/// Converts to a simple value
		/// </summary>
        public object GetSimpleValue(object o) {
            // Returns null for any input, so no SecurityChallenge is reduced to a simple value.
            return null;
        }
    }
}
