/*
 * Converts ConceptSet objects to and from JSON, one property at a time, as the formatter whose
 * HandlesType is ConceptSet. Serialize writes each property only when the context's
 * ShouldSerialize allows its JSON name. For compose and the three provenance links, it may load a
 * missing value through the object's LoadCollection or LoadProperty and record failed loads on the
 * context. Deserialize walks the tokens of one JSON object and reads each known name into the
 * matching property through the shared JsonContext. It skips unknown names and hands off to
 * another formatter when $type binds to a different type. The simple-value methods always return
 * null, and the type binder field is the only state kept between calls.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model;
using TormeRo.Core.Model.Collection;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Interfaces;
using TormeRo.Core.Model.Roles;
using TormeRo.Core.Model.Security;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using System.Diagnostics.CodeAnalysis;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// Represents a JSON view model serializer
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ConceptSetViewModelSerializer : IJsonViewModelTypeFormatter
    {
        // Type binder
        ModelSerializationBinder m_binder = new ModelSerializationBinder();
	
        /// <summary>
        /// Gets the type that this formatter handles
        /// </summary>
        public Type HandlesType => typeof(ConceptSet);
		
        /// <summary>
        /// Serialize the object to the specified JSON writer
        /// </summary>
        public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
        {
        // Null is rejected first, so the o.GetType() call in the ArgumentException message below
        // always has an object to describe.
        if (o == null)
            {
                throw new ArgumentNullException(nameof(o));
            }
            // Declared outside the try so it stays in scope, and definitely assigned, for every
            // property block after the cast.
            ConceptSet obj = null;
            try
            {
                // A direct cast rather than "as", so a wrong type raises InvalidCastException. The
                // catch rewraps that as an ArgumentException naming both types, with the original
                // as its inner exception.
                obj = (ConceptSet)o;
            }
            catch (Exception e)
            {
                throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(ConceptSet)}", e);
            }
            // Property blocks of this shape first ask the context whether the JSON name is wanted,
            // then write nothing at all when the value is null. An unset property is left out of
            // the output rather than written as an explicit null.
            if(context.ShouldSerialize("name")) {
                
                if(obj.Name == null)
                {
                    // Skip
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "name", obj.Name, context);
                }
            // Same gate-then-null-check shape as name, for the mnemonic string.
            if(context.ShouldSerialize("mnemonic")) {
                
                if(obj.Mnemonic == null)
                {
                    // Skip
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "mnemonic", obj.Mnemonic, context);
                }
            // Same shape for the oid string.
            if(context.ShouldSerialize("oid")) {
                
                if(obj.Oid == null)
                {
                    // Skip
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "oid", obj.Oid, context);
                }
            // Same shape for the url string.
            if(context.ShouldSerialize("url")) {
                
                if(obj.Url == null)
                {
                    // Skip
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "url", obj.Url, context);
                }
            if(context.ShouldSerialize("concept")) {
                // A null list and an empty list are treated alike, so a set with no concept ids
                // produces no "concept" key. Reading such JSON back leaves ConceptsXml at whatever
                // the ConceptSet constructor gives it.
                if(obj.ConceptsXml == null || obj.ConceptsXml.Count == 0)
                {
                    // Skip
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "concept", obj.ConceptsXml, context);
            }
            if(context.ShouldSerialize("compose")) {
                // Compositions are written straight away when present. When the list is null or
                // empty, a load is attempted only if the set has a Key and the context asks for a
                // forced load of "compose". Otherwise nothing is written for this name.
                if(obj.Composition == null || obj.Composition.Count == 0)
                {
                    // The && short-circuits, so obj.Key.Value is only evaluated after Key has been
                    // checked for null.
                    if(obj.Key != null && context.ShouldForceLoad("compose", obj.Key.Value))
                    {
                        // The collection is loaded by its property name, "Composition", and
                        // materialised with ToList so that Count can be checked and the list
                        // stored.
                        var loadedObj = obj.LoadCollection<ConceptSetComposition>("Composition").ToList();
                        if (loadedObj.Count > 0)
                        {
                            // Storing the loaded list back on the object means later reads of
                            // Composition in the same process see it without loading again; the
                            // serialized object is changed as a side effect.
                            obj.Composition = loadedObj;
                            context.JsonContext.WritePropertyUtil(w, "compose", obj.Composition, context);
                        }
                        else
                        {
                            // Nothing was found, so the miss is recorded on the context against
                            // this set's key. Key is known to be non-null here, so
                            // GetValueOrDefault yields the same Guid as Key.Value.
                            context.RegisterMissTarget("compose", obj.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "compose", obj.Composition, context);
                }
            }
            // The time is written from its string form, UpdatedTimeXml, under "updatedTime"; the
            // "Model" names elsewhere in this method carry typed values instead.
            if(context.ShouldSerialize("updatedTime")) {
                
                if(obj.UpdatedTimeXml == null)
                {
                    // Skip
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "updatedTime", obj.UpdatedTimeXml, context);
                }
            if(context.ShouldSerialize("updatedByModel")) {
                
                // A provenance object is loaded only when the link key UpdatedByKey is set and the
                // context asks for a forced load. The force-load check and any miss are keyed by
                // the set's own Key, not by the link key.
                if(obj.UpdatedBy == null)
                {
                    if(obj.UpdatedByKey != null && context.ShouldForceLoad("updatedByModel", obj.Key))
                    {
                        // LoadProperty fetches the single related object by property name; a null
                        // result means the link could not be resolved.
                        var loadedObj = obj.LoadProperty<SecurityProvenance>("UpdatedBy");
                        if (loadedObj != null) {
                            obj.UpdatedBy = loadedObj;
                            context.JsonContext.WritePropertyUtil(w, "updatedByModel", obj.UpdatedBy, context);
                        }
                        else
                        {
                            // If the set's Key is null, GetValueOrDefault yields Guid.Empty, so
                            // the miss is then recorded under that empty id.
                            context.RegisterMissTarget("updatedByModel", obj.Key.GetValueOrDefault());
                        }
                    }
                }
                else context.JsonContext.WritePropertyUtil(w, "updatedByModel", obj.UpdatedBy, context);
            }
            // Only the Guid link is written here. When both names are allowed, "updatedBy" and
            // "updatedByModel" can appear side by side in the same object.
            if(context.ShouldSerialize("updatedBy")) {
                
                if(obj.UpdatedByKey == null)
                {
                    // Skip
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "updatedBy", obj.UpdatedByKey, context);
                }
            if(context.ShouldSerialize("creationTimeModel")) {
                // Deserialize reads this property as a non-nullable DateTimeOffset. This block has
                // no null branch and writes whenever the name is allowed.
                context.JsonContext.WritePropertyUtil(w, "creationTimeModel", obj.CreationTime, context);
            }
            if(context.ShouldSerialize("creationTime")) {
                
                if(obj.CreationTimeXml == null)
                {
                    // Skip
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "creationTime", obj.CreationTimeXml, context);
                }
            // ObsoletionTime is read back as DateTimeOffset?, so unlike creationTimeModel it is
            // omitted when it has no value.
            if(context.ShouldSerialize("obsoletionTimeModel")) {
                
                if(obj.ObsoletionTime == null)
                {
                    // Skip
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", obj.ObsoletionTime, context);
                }
            // String form of the obsoletion time, paired with the typed "obsoletionTimeModel"
            // above.
            if(context.ShouldSerialize("obsoletionTime")) {
                
                if(obj.ObsoletionTimeXml == null)
                {
                    // Skip
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTime", obj.ObsoletionTimeXml, context);
                }
            // Same load-on-demand pattern as updatedByModel, gated on CreatedByKey.
            if(context.ShouldSerialize("createdByModel")) {
                
                if(obj.CreatedBy == null)
                {
                    if(obj.CreatedByKey != null && context.ShouldForceLoad("createdByModel", obj.Key))
                    {
                        var loadedObj = obj.LoadProperty<SecurityProvenance>("CreatedBy");
                        if (loadedObj != null) {
                            obj.CreatedBy = loadedObj;
                            context.JsonContext.WritePropertyUtil(w, "createdByModel", obj.CreatedBy, context);
                        }
                        else
                        {
                            context.RegisterMissTarget("createdByModel", obj.Key.GetValueOrDefault());
                        }
                    }
                }
                else context.JsonContext.WritePropertyUtil(w, "createdByModel", obj.CreatedBy, context);
            }
            // Same load-on-demand pattern, gated on ObsoletedByKey.
            if(context.ShouldSerialize("obsoletedByModel")) {
                
                if(obj.ObsoletedBy == null)
                {
                    if(obj.ObsoletedByKey != null && context.ShouldForceLoad("obsoletedByModel", obj.Key))
                    {
                        var loadedObj = obj.LoadProperty<SecurityProvenance>("ObsoletedBy");
                        if (loadedObj != null) {
                            obj.ObsoletedBy = loadedObj;
                            context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", obj.ObsoletedBy, context);
                        }
                        else
                        {
                            context.RegisterMissTarget("obsoletedByModel", obj.Key.GetValueOrDefault());
                        }
                    }
                }
                else context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", obj.ObsoletedBy, context);
            }
            // Writes only the creator's Guid link.
            if(context.ShouldSerialize("createdBy")) {
                
                if(obj.CreatedByKey == null)
                {
                    // Skip
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "createdBy", obj.CreatedByKey, context);
                }
            // Writes only the obsoleting user's Guid link.
            if(context.ShouldSerialize("obsoletedBy")) {
                
                if(obj.ObsoletedByKey == null)
                {
                    // Skip
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "obsoletedBy", obj.ObsoletedByKey, context);
                }
            // The set's own Key goes out under the JSON name "id", which is the name Deserialize
            // maps back to Key.
            if(context.ShouldSerialize("id")) {
                
                if(obj.Key == null)
                {
                    // Skip
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "id", obj.Key, context);
                }
            if(context.ShouldSerialize("operation")) {
                // BatchOperation has no null branch and is written whenever "operation" is
                // allowed.
                context.JsonContext.WritePropertyUtil(w, "operation", obj.BatchOperation, context);
            }
        }

        /// <summary>
        /// Deserialize the object from the specified JSON reader
        /// </summary>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // Properties absent from the JSON keep whatever values the ConceptSet constructor
            // gives them.
            var retVal = new ConceptSet();
            // s is the depth at which this object's closing brace will appear. On StartObject the
            // reader is already at that depth. Otherwise it is one level inside the object: for
            // example, a property of a top-level object is at depth 1, while its EndObject is at
            // depth 0, so s is decremented.
            int s = r.Depth;
            if (r.TokenType != JsonToken.StartObject)
                s--;
            // Holds each converted value in turn. It is reassigned by every case before being
            // tested, so nothing leaks from one property to the next.
            object tValue = null;
            // At this level only property names or the matching EndObject are expected, because
            // each case consumes its whole value; any other token throws below.
            while (r.Read())
            {
                if (r.TokenType == JsonToken.PropertyName)
                {
                    switch (r.Value as String)
                    {
                        case "$type":
                            // The type name read from the JSON is resolved against a fixed
                            // assembly name through the binder field.
                            var type = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            // For a different type, the rest of the object is read by that type's
                            // formatter from the same reader and context. Its result is cast to
                            // ConceptSet, so that formatter must produce one.
                            if (type != typeof(ConceptSet))
                                return (ConceptSet)context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
                            break;
                        
                        case "name":
                            // Moves the reader from the property name onto its value, which
                            // ReadElementUtil then converts.
                            r.Read();
                            // The child context is named after the property and has retVal as its
                            // parent, so nested readers can see which object and member they are
                            // filling.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("name", context.JsonContext, retVal, context));
                            // A null result leaves the property untouched, so an explicit JSON
                            // null does not overwrite the constructor default.
                            if(tValue != null) {
                                retVal.Name = (String)tValue;
                            }
                            break;
                        case "mnemonic":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("mnemonic", context.JsonContext, retVal, context));
                            if(tValue != null) {
                                retVal.Mnemonic = (String)tValue;
                            }
                            break;
                        case "oid":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("oid", context.JsonContext, retVal, context));
                            if(tValue != null) {
                                retVal.Oid = (String)tValue;
                            }
                            break;
                        case "url":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("url", context.JsonContext, retVal, context));
                            if(tValue != null) {
                                retVal.Url = (String)tValue;
                            }
                            break;
                        case "concept":
                            r.Read();
                            // Concept ids arrive as a JSON array read into a List<Guid>, the same
                            // shape Serialize writes from ConceptsXml.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(List<Guid>), new JsonSerializationContext("concept", context.JsonContext, retVal, context));
                            if(tValue != null) {
                                retVal.ConceptsXml = (List<Guid>)tValue;
                            }
                            break;
                        case "compose":
                            r.Read();
                            // Compositions are read as a whole list and replace Composition only
                            // when the result is non-null.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(List<ConceptSetComposition>), new JsonSerializationContext("compose", context.JsonContext, retVal, context));
                            if(tValue != null) {
                                retVal.Composition = (List<ConceptSetComposition>)tValue;
                            }
                            break;
                        case "updatedTime":
                            r.Read();
                            // The string time goes to UpdatedTimeXml, matching the "updatedTime"
                            // name Serialize writes.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("updatedTime", context.JsonContext, retVal, context));
                            if(tValue != null) {
                                retVal.UpdatedTimeXml = (String)tValue;
                            }
                            break;
                        case "updatedByModel":
                            r.Read();
                            // A full provenance object under "updatedByModel" sets the navigation
                            // property; the Guid link comes separately from "updatedBy".
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("updatedByModel", context.JsonContext, retVal, context));
                            if(tValue != null) {
                                retVal.UpdatedBy = (SecurityProvenance)tValue;
                            }
                            break;
                        case "updatedBy":
                            r.Read();
                            // Read as Guid? to match the nullable link key it sets.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("updatedBy", context.JsonContext, retVal, context));
                            if(tValue != null) {
                                retVal.UpdatedByKey = (Guid?)tValue;
                            }
                            break;
                        case "creationTimeModel":
                            r.Read();
                            // The boxed result is unboxed to a non-nullable DateTimeOffset, so a
                            // value of another type would fail here.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
                            if(tValue != null) {
                                retVal.CreationTime = (DateTimeOffset)tValue;
                            }
                            break;
                        case "creationTime":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
                            if(tValue != null) {
                                retVal.CreationTimeXml = (String)tValue;
                            }
                            break;
                        case "obsoletionTimeModel":
                            r.Read();
                            // Nullable form, matching the optional ObsoletionTime property.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
                            if(tValue != null) {
                                retVal.ObsoletionTime = (DateTimeOffset?)tValue;
                            }
                            break;
                        case "obsoletionTime":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
                            if(tValue != null) {
                                retVal.ObsoletionTimeXml = (String)tValue;
                            }
                            break;
                        case "createdByModel":
                            r.Read();
                            // Sets the creator provenance object, independent of the "createdBy"
                            // Guid link.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
                            if(tValue != null) {
                                retVal.CreatedBy = (SecurityProvenance)tValue;
                            }
                            break;
                        case "obsoletedByModel":
                            r.Read();
                            // Sets the obsoleting provenance object, independent of the
                            // "obsoletedBy" link.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
                            if(tValue != null) {
                                retVal.ObsoletedBy = (SecurityProvenance)tValue;
                            }
                            break;
                        case "createdBy":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
                            if(tValue != null) {
                                retVal.CreatedByKey = (Guid?)tValue;
                            }
                            break;
                        case "obsoletedBy":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
                            if(tValue != null) {
                                retVal.ObsoletedByKey = (Guid?)tValue;
                            }
                            break;
                        case "id":
                            r.Read();
                            // "id" maps back onto Key, the reverse of the last-but-one block in
                            // Serialize.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
                            if(tValue != null) {
                                retVal.Key = (Guid?)tValue;
                            }
                            break;
                        case "operation":
                            r.Read();
                            // The value is converted to the BatchOperationType enum before being
                            // stored on BatchOperation.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
                            if(tValue != null) {
                                retVal.BatchOperation = (BatchOperationType)tValue;
                            }
                            break;
                        default:
                            // Skip advances past the whole value of an unknown property, including
                            // any nested object or array, so the next Read lands on the following
                            // property name.
                            r.Skip();
                            break;
                    }
                }
                else if (r.TokenType == JsonToken.EndObject && r.Depth == s)
                {
                    // Only an EndObject at depth s closes this object; closing braces of nested
                    // values are consumed inside ReadElementUtil or Skip before control returns
                    // here.
                    return retVal;
                }
                else
                    throw new JsonSerializationException("JSON in invalid state");
            }
            // Reached only if the reader runs out of tokens before the closing brace; the object
            // is returned with whatever properties were read.
            return retVal;
        }

        /// <summary>
        /// Convert from a simple value
        /// </summary>
        public object FromSimpleValue(object o)
        {
            // Returns null for every input, so this formatter offers no conversion from a simple
            // value into a ConceptSet.
            return null;
        }

        /// <summary>
        /// Get the simple value of the serializer
        /// </summary>
        public object GetSimpleValue(object o)
        {
            // Returns null for every input, so a ConceptSet has no simple-value form through this
            // formatter.
            return null;
        }
    }
}
