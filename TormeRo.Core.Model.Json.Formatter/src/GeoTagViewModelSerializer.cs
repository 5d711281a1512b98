/*
 * Converts GeoTag objects to and from JSON. Serialize writes the modification time and operation
 * whenever the context allows them. It writes latitude, longitude, the precision flag and the key
 * only when they have a value. Deserialize fills a new GeoTag from the known property names and
 * hands off to another formatter when $type names a different type. It returns at the EndObject
 * that matches its starting depth.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Json.Formatter;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// A <see cref="IJsonViewModelTypeFormatter" /> for the <see cref="GeoTag" /> resource
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class GeoTagViewModelSerializer : IJsonViewModelTypeFormatter
    {
        /// <summary>
        /// Resolves a "$type" value against a fixed assembly name; used only in Deserialize.
        /// </summary>
        TormeRo.Core.Model.Serialization.ModelSerializationBinder m_binder = new Core.Model.Serialization.ModelSerializationBinder();
        /// <summary>
        /// Gets the type that this formatter handles
        /// </summary>
        public System.Type HandlesType { get { return typeof(TormeRo.Core.Model.DataTypes.GeoTag); } }
    
        /// <summary>
        /// Serialize the object
        /// </summary>
        public void Serialize(Newtonsoft.Json.JsonWriter w, object o, TormeRo.Core.ViewModel.Json.JsonSerializationContext context)
        {
            // Without this check the cast below would succeed on null, and the first property
            // access would throw NullReferenceException instead.
            if (o == null) throw new System.ArgumentNullException(nameof(o));
            TormeRo.Core.Model.DataTypes.GeoTag instance = null;
            // A wrong input type makes the cast throw; that exception is wrapped in an
            // ArgumentException naming both the actual and the expected type.
            try
            {
                instance  =  (TormeRo.Core.Model.DataTypes.GeoTag)o;
            }
            catch (Exception e)
            {
                throw new ArgumentException(string.Format("Invalid type {0} provided, expected {1}", o.GetType(), typeof(TormeRo.Core.Model.DataTypes.GeoTag)), e);
            }
            // modifiedOn has no value check and is written whenever the context allows it;
            // Deserialize has no case for it, so it is not read back.
            if(context.ShouldSerialize("modifiedOn")) {
                context.JsonContext.WritePropertyUtil(w, "modifiedOn", instance.ModifiedOn, context, false); }
            // Each coordinate is nullable and omitted when unset on its own, so a tag with only
            // Lng set yields JSON with lng and no lat.
            if(context.ShouldSerialize("lat")) { if(!instance.Lat.HasValue) {} else {
                context.JsonContext.WritePropertyUtil(w, "lat", instance.Lat, context, false); }}
            if(context.ShouldSerialize("lng")) { if(!instance.Lng.HasValue) {} else {
                context.JsonContext.WritePropertyUtil(w, "lng", instance.Lng, context, false); }}
            if(context.ShouldSerialize("precise")) { if(!instance.Precise.HasValue) {} else {
                context.JsonContext.WritePropertyUtil(w, "precise", instance.Precise, context, false); }}
            if(context.ShouldSerialize("id")) { if(!instance.Key.HasValue) {} else {
                context.JsonContext.WritePropertyUtil(w, "id", instance.Key, context, false); }}
            if(context.ShouldSerialize("operation")) {
                context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation, context, false); }
        }
        /// <summary>
        /// Deserialize the specified data
        /// </summary>
        public object Deserialize(Newtonsoft.Json.JsonReader r, System.Type asType, TormeRo.Core.ViewModel.Json.JsonSerializationContext context)
        {
            var instance = new TormeRo.Core.Model.DataTypes.GeoTag();
            // The target depth is the depth of the closing EndObject. Starting on a StartObject at
            // depth 1 gives 1. Starting on a $type string at depth 2, after a handoff, is
            // decremented back to 1.
            var currentDepth = r.Depth;
            if(r.TokenType != Newtonsoft.Json.JsonToken.StartObject) currentDepth--;
            object v = null;
            // Any token other than a property name or the matching EndObject throws
            // JsonSerializationException.
            while(r.Read())
            {
                if(r.TokenType == Newtonsoft.Json.JsonToken.PropertyName)
                    switch((string)r.Value)
                    {
                        // A $type naming another type passes the remaining properties to that
                        // type's formatter, whose result must cast to GeoTag; properties read
                        // before it are discarded.
                        case "$type":
                            var type = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            if(type != typeof(TormeRo.Core.Model.DataTypes.GeoTag))
                                return (TormeRo.Core.Model.DataTypes.GeoTag)context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
                            break;
                        // Read moves onto the value, and ReadElementUtil converts it with a child
                        // context for this property. A null result, such as an explicit JSON null,
                        // leaves the field unset.
                        case "lat":
                            r.Read();
                            v = context.JsonContext.ReadElementUtil(r, typeof(System.Double?), new JsonSerializationContext("lat", context.JsonContext, instance, context));
                            if(v != null)
                                instance.Lat = (System.Double?)v;
                            break;
                        case "lng":
                            r.Read();
                            v = context.JsonContext.ReadElementUtil(r, typeof(System.Double?), new JsonSerializationContext("lng", context.JsonContext, instance, context));
                            if(v != null)
                                instance.Lng = (System.Double?)v;
                            break;
                        case "precise":
                            r.Read();
                            v = context.JsonContext.ReadElementUtil(r, typeof(System.Boolean?), new JsonSerializationContext("precise", context.JsonContext, instance, context));
                            if(v != null)
                                instance.Precise = (System.Boolean?)v;
                            break;
                        case "id":
                            r.Read();
                            v = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("id", context.JsonContext, instance, context));
                            if(v != null)
                                instance.Key = (System.Guid?)v;
                            break;
                        case "operation":
                            r.Read();
                            v = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, instance, context));
                            if(v != null)
                                instance.BatchOperation = (TormeRo.Core.Model.DataTypes.BatchOperationType)v;
                            break;
                        // Unrecognised names, including modifiedOn, have their value skipped along
                        // with any nested content.
                        default:
                            r.Skip();
                            break;
                    }
                else if(r.TokenType == Newtonsoft.Json.JsonToken.EndObject && r.Depth == currentDepth) return instance;
                else
                    throw new Newtonsoft.Json.JsonSerializationException("JSON in invalid state");
            }
            // Returned only if the reader ends before the matching EndObject, with whatever fields
            // were read so far.
            return instance;
        }
        /// <summary>
        /// Creates a simple value representation
        /// </summary>
        public object FromSimpleValue(object o)
        {
            return default(TormeRo.Core.Model.DataTypes.GeoTag);
        }
        /// <summary>
        /// Gets the simple value representation
        /// </summary>
        public object GetSimpleValue(object o)
        {
            return default(System.Double?);
        }
    }
}
