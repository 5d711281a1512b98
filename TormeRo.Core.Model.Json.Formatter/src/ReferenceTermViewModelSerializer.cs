/*
 * Converts ReferenceTerm objects to and from JSON for the view-model layer, one property at a
 * time. Serialize walks a fixed list of JSON names and asks the serialization context whether each
 * one is wanted. It hands each wanted value to the shared context's WritePropertyUtil. When a
 * related object is not in memory, it may load that object on demand and store it back on the term
 * being written. Deserialize reads property names in any order and maps each one to a
 * ReferenceTerm member through ReadElementUtil with a child context; it skips names it does not
 * know and hands off to another formatter when "$type" names a different type.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// Represents a view model bean serializer for the <see cref="ReferenceTerm"/> type
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ReferenceTermViewModelSerializer : IJsonViewModelTypeFormatter
	{
        // Model binder
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();
        /// <summary>
        /// Gets the type the serializer handles
        /// </summary>
        public Type HandlesType => typeof(ReferenceTerm);

        /// <summary>
        /// Serialize the specified object to JSON
        /// </summary>
        public void Serialize(JsonWriter w, Object o, JsonSerializationContext context)
        {
            // A null object throws before anything is written; note that only property entries are
            // written by this method, never the surrounding braces of the object.
            if (o == null)
                throw new ArgumentNullException(nameof(o));

            ReferenceTerm data = null;
            // The cast accepts ReferenceTerm and any subtype; any other object fails the cast and
            // is rethrown as ArgumentException naming both types, with the cast error kept as the
            // inner exception.
            try{ data = (ReferenceTerm)o; } catch( Exception e){ throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(ReferenceTerm)}", e); }
             // Each block below follows the same pattern: the context decides by JSON name whether
             // the property is emitted at all, and the order of the blocks fixes the order of
             // properties in the output.
             if(context.ShouldSerialize("mnemonic"))
            {
                // The empty statement means a null mnemonic writes nothing, so the "mnemonic" key
                // is left out of the JSON rather than written as null.
                if (data.Mnemonic == default(string))
                    ;
                else 
                    context.JsonContext.WritePropertyUtil(w, "mnemonic", data.Mnemonic, context, false);
            }
            
            // Related objects come as a pair of JSON names: the "...Model" name carries the full
            // nested object while the plain name (here "codeSystem") carries only its Guid key,
            // and both may be written for the same term.
            if(context.ShouldSerialize("codeSystemModel"))
            {
                if(data.CodeSystem == null)
                {
                    // Loading is only tried when there is a key to load by and the context asks
                    // for a forced load of this property; otherwise a missing CodeSystem produces
                    // no "codeSystemModel" entry and no miss is registered.
                    if (data.CodeSystemKey.HasValue && context.ShouldForceLoad("codeSystemModel", data.Key))
                    {
                        // LoadProperty fetches the related object by the property name
                        // "CodeSystem"; a null result means nothing was found for the key.
                        var itm = data.LoadProperty<TormeRo.Core.Model.DataTypes.CodeSystem>("CodeSystem", false, null);
                        // On a null load result the term's own key is reported through
                        // RegisterMissTarget under "codeSystemModel" and no entry is written;
                        // GetValueOrDefault gives Guid.Empty if the term has no key.
                        if (itm != null)
                        {
                            // Assigning back changes the caller's object, so later code reading
                            // data.CodeSystem sees the loaded value without loading again.
                            data.CodeSystem = itm;
                            context.JsonContext.WritePropertyUtil(w, "codeSystemModel", data.CodeSystem, context, false);
                        }
                        else
                            context.RegisterMissTarget("codeSystemModel", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "codeSystemModel", data.CodeSystem, context, false);
            }
            
            // Written independently of the "codeSystemModel" block, so a term can carry both the
            // key and the nested object in the same output.
            if(context.ShouldSerialize("codeSystem"))
            {
                if (data.CodeSystemKey == default(Guid?))
                    ;
                else 
                    context.JsonContext.WritePropertyUtil(w, "codeSystem", data.CodeSystemKey, context, false);
            }
            
            // Unlike the single-object blocks, an empty DisplayNames list is treated like a null
            // one: both lead to the load attempt instead of writing an empty array.
            if(context.ShouldSerialize("name"))
            {
                if(data.DisplayNames == null || data.DisplayNames.Count == 0)
                {
                    // The guard uses the term's own Key, as this type has no separate key property
                    // for its names; Key.Value is safe because HasValue is checked first.
                    if (data.Key.HasValue && context.ShouldForceLoad("name", data.Key.Value))
                    {
                        // ToList materialises the loaded sequence once so its Count can be tested
                        // and the same list stored on the term.
                        var itm = data.LoadCollection<TormeRo.Core.Model.DataTypes.ReferenceTermName>("DisplayNames", false, null).ToList();
                        // An empty load result counts as a miss: a term with Key set, no names in
                        // memory and a load returning zero items writes no "name" entry and
                        // registers the miss under "name".
                        if (itm.Count > 0)
                        {
                            data.DisplayNames = itm;
                            context.JsonContext.WritePropertyUtil(w, "name", data.DisplayNames, context, false);
                        }
                        else
                            context.RegisterMissTarget("name", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "name", data.DisplayNames, context, false);
            }
            // The update time goes out in its string form; a null string omits the "updatedTime"
            // key.
            if(context.ShouldSerialize("updatedTime"))
            {
                if (data.UpdatedTimeXml == default(string))
                    ;
                else 
                    context.JsonContext.WritePropertyUtil(w, "updatedTime", data.UpdatedTimeXml, context, false);
            }
            
            // Same load-on-demand pattern as "codeSystemModel", guarded by UpdatedByKey and
            // loading a SecurityProvenance into UpdatedBy.
            if(context.ShouldSerialize("updatedByModel"))
            {
                if(data.UpdatedBy == null)
                {
                    if (data.UpdatedByKey.HasValue && context.ShouldForceLoad("updatedByModel", data.Key))
                    {
                        var itm = data.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("UpdatedBy", false, null);
                        if (itm != null)
                        {
                            data.UpdatedBy = itm;
                            context.JsonContext.WritePropertyUtil(w, "updatedByModel", data.UpdatedBy, context, false);
                        }
                        else
                            context.RegisterMissTarget("updatedByModel", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "updatedByModel", data.UpdatedBy, context, false);
            }
            
            // The plain key names are written only when the key has a value, whether or not the
            // matching "...Model" entry was written or loaded.
            if(context.ShouldSerialize("updatedBy"))
            {
                if (data.UpdatedByKey == default(Guid?))
                    ;
                else 
                    context.JsonContext.WritePropertyUtil(w, "updatedBy", data.UpdatedByKey, context, false);
            }
            
            // CreationTime is written with no default check, so a term whose creation time was
            // never set still writes "creationTimeModel" carrying DateTimeOffset's default value.
            if(context.ShouldSerialize("creationTimeModel"))
            {
                context.JsonContext.WritePropertyUtil(w, "creationTimeModel", data.CreationTime, context, false);
            }
            
            // The string form of the creation time is written separately from the
            // "creationTimeModel" value and is omitted when null.
            if(context.ShouldSerialize("creationTime"))
            {
                if (data.CreationTimeXml == default(string))
                    ;
                else 
                    context.JsonContext.WritePropertyUtil(w, "creationTime", data.CreationTimeXml, context, false);
            }
            
            // The nullable obsoletion time is omitted when it has no value, unlike the creation
            // time above.
            if(context.ShouldSerialize("obsoletionTimeModel"))
            {
                if (data.ObsoletionTime == default(DateTimeOffset?))
                    ;
                else 
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", data.ObsoletionTime, context, false);
            }
            
            if(context.ShouldSerialize("obsoletionTime"))
            {
                if (data.ObsoletionTimeXml == default(string))
                    ;
                else 
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTime", data.ObsoletionTimeXml, context, false);
            }
            
            // Same load-on-demand pattern, guarded by CreatedByKey and storing the loaded
            // provenance in CreatedBy.
            if(context.ShouldSerialize("createdByModel"))
            {
                if(data.CreatedBy == null)
                {
                    if (data.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", data.Key))
                    {
                        var itm = data.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("CreatedBy", false, null);
                        if (itm != null)
                        {
                            data.CreatedBy = itm;
                            context.JsonContext.WritePropertyUtil(w, "createdByModel", data.CreatedBy, context, false);
                        }
                        else
                            context.RegisterMissTarget("createdByModel", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "createdByModel", data.CreatedBy, context, false);
            }
            // Same load-on-demand pattern, guarded by ObsoletedByKey and storing the loaded
            // provenance in ObsoletedBy.
            if(context.ShouldSerialize("obsoletedByModel"))
            {
                if(data.ObsoletedBy == null)
                {
                    if (data.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", data.Key))
                    {
                        var itm = data.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("ObsoletedBy", false, null);
                        if (itm != null)
                        {
                            data.ObsoletedBy = itm;
                            context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", data.ObsoletedBy, context, false);
                        }
                        else
                            context.RegisterMissTarget("obsoletedByModel", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", data.ObsoletedBy, context, false);
            }
            if(context.ShouldSerialize("createdBy"))
            {
                if (data.CreatedByKey == default(Guid?))
                    ;
                else 
                    context.JsonContext.WritePropertyUtil(w, "createdBy", data.CreatedByKey, context, false);
            }
            
            if(context.ShouldSerialize("obsoletedBy"))
            {
                if (data.ObsoletedByKey == default(Guid?))
                    ;
                else 
                    context.JsonContext.WritePropertyUtil(w, "obsoletedBy", data.ObsoletedByKey, context, false);
            }
            
            // The term's own key goes out as "id" and is omitted when it has no value.
            if(context.ShouldSerialize("id"))
            {
                if (data.Key == default(Guid?))
                    ;
                else 
                    context.JsonContext.WritePropertyUtil(w, "id", data.Key, context, false);
            }
            
            // BatchOperation has no default check, so its default enum value is written whenever
            // the context asks for "operation".
            if(context.ShouldSerialize("operation"))
            {
                context.JsonContext.WritePropertyUtil(w, "operation", data.BatchOperation, context, false);
            }
            
        }

        /// <summary>
        /// Deserialize the specified object
        /// </summary>
        public Object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // A fresh term is filled field by field; members whose names are absent from the JSON
            // keep the values of a newly constructed ReferenceTerm.
            ReferenceTerm retVal = new ReferenceTerm();
            // depth is the reader depth at which this object's closing EndObject will appear; on a
            // StartObject token the current depth is already that value.
            int depth = r.Depth;
            // When the reader starts inside the object, for example on the "$type" string left by
            // another formatter's redirect at depth 1 of a top-level object, one is subtracted so
            // the EndObject at depth 0 is recognised.
            if (r.TokenType != JsonToken.StartObject)
                depth--;
            // val is reused by every case and tested for null before assignment, so a value read
            // as null leaves the member unchanged.
            object val = null;
            // The loop expects to land on a property name or on this object's EndObject; any other
            // token throws, so each case must leave the reader on the last token of its value.
            while (r.Read())
            {
                if (r.TokenType == JsonToken.PropertyName)
                    switch (r.Value)
                    {
                    	case "$type":
                            // The "$type" value is resolved to a CLR type through the binder,
                            // using a fixed assembly name together with the type name read from
                            // the JSON.
                            var bindType = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            // When the named type differs, the rest of the object is read by that
                            // type's formatter from the current position and anything already read
                            // into retVal is discarded; a non-null result that is not a
                            // ReferenceTerm fails the cast.
                            if (bindType != typeof(ReferenceTerm))
                                return (ReferenceTerm)context.JsonContext.GetFormatter(bindType).Deserialize(r, bindType, context);
                            break;
                    	case "mnemonic":
                            // The Read moves from the property name onto its value token before
                            // ReadElementUtil is called; every case below keeps this order.
                            r.Read();
                            // The child context carries the JSON name, the term being built and
                            // the parent context into the nested read.
                            val = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("mnemonic", context.JsonContext, retVal, context));
                            if (val != null)
                                retVal.Mnemonic = (string)val;
                            break;
                    	case "codeSystemModel":
                            r.Read();
                            // The nested CodeSystem is stored as read; nothing here checks it
                            // against a "codeSystem" key in the same object.
                            val = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.CodeSystem), new JsonSerializationContext("codeSystemModel", context.JsonContext, retVal, context));
                            if (val != null)
                                retVal.CodeSystem = (TormeRo.Core.Model.DataTypes.CodeSystem)val;
                            break;
                    	case "codeSystem":
                            r.Read();
                            val = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("codeSystem", context.JsonContext, retVal, context));
                            if (val != null)
                                retVal.CodeSystemKey = (System.Nullable<System.Guid>)val;
                            break;
                    	case "name":
                            r.Read();
                            // The name array is read as a List of ReferenceTermName and replaces
                            // the term's DisplayNames as a whole.
                            val = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<TormeRo.Core.Model.DataTypes.ReferenceTermName>), new JsonSerializationContext("name", context.JsonContext, retVal, context));
                            if (val != null)
                                retVal.DisplayNames = (System.Collections.Generic.List<TormeRo.Core.Model.DataTypes.ReferenceTermName>)val;
                            break;
                    	case "updatedTime":
                            r.Read();
                            val = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("updatedTime", context.JsonContext, retVal, context));
                            if (val != null)
                                retVal.UpdatedTimeXml = (string)val;
                            break;
                    	case "updatedByModel":
                            r.Read();
                            val = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("updatedByModel", context.JsonContext, retVal, context));
                            if (val != null)
                                retVal.UpdatedBy = (TormeRo.Core.Model.Security.SecurityProvenance)val;
                            break;
                    	case "updatedBy":
                            r.Read();
                            val = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("updatedBy", context.JsonContext, retVal, context));
                            if (val != null)
                                retVal.UpdatedByKey = (System.Nullable<System.Guid>)val;
                            break;
                    	case "creationTimeModel":
                            r.Read();
                            // Read as a non-nullable DateTimeOffset, the counterpart of the
                            // unconditionally written "creationTimeModel".
                            val = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
                            if (val != null)
                                retVal.CreationTime = (System.DateTimeOffset)val;
                            break;
                    	case "creationTime":
                            r.Read();
                            val = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
                            if (val != null)
                                retVal.CreationTimeXml = (string)val;
                            break;
                    	case "obsoletionTimeModel":
                            r.Read();
                            // Read as a nullable DateTimeOffset, so an absent value stays null on
                            // the term.
                            val = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
                            if (val != null)
                                retVal.ObsoletionTime = (System.Nullable<System.DateTimeOffset>)val;
                            break;
                    	case "obsoletionTime":
                            r.Read();
                            val = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
                            if (val != null)
                                retVal.ObsoletionTimeXml = (string)val;
                            break;
                    	case "createdByModel":
                            r.Read();
                            val = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
                            if (val != null)
                                retVal.CreatedBy = (TormeRo.Core.Model.Security.SecurityProvenance)val;
                            break;
                    	case "obsoletedByModel":
                            r.Read();
                            val = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
                            if (val != null)
                                retVal.ObsoletedBy = (TormeRo.Core.Model.Security.SecurityProvenance)val;
                            break;
                    	case "createdBy":
                            r.Read();
                            val = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
                            if (val != null)
                                retVal.CreatedByKey = (System.Nullable<System.Guid>)val;
                            break;
                    	case "obsoletedBy":
                            r.Read();
                            val = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
                            if (val != null)
                                retVal.ObsoletedByKey = (System.Nullable<System.Guid>)val;
                            break;
                    	case "id":
                            r.Read();
                            val = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
                            if (val != null)
                                retVal.Key = (System.Nullable<System.Guid>)val;
                            break;
                    	case "operation":
                            r.Read();
                            // The operation is read as a BatchOperationType enum value and
                            // assigned only when the read gives a non-null result.
                            val = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
                            if (val != null)
                                retVal.BatchOperation = (TormeRo.Core.Model.DataTypes.BatchOperationType)val;
                            break;
                    	default:
                            // Skip consumes the whole value of an unrecognised property, including
                            // nested objects or arrays, so unknown keys are ignored without
                            // breaking the loop.
                            r.Skip();
                            break;
                    }
                else if (r.TokenType == JsonToken.EndObject && r.Depth == depth)
                    return retVal;
                else
                   throw new JsonSerializationException("JSON in invalid state");
            }
            // Reached only if the reader runs out of tokens before this object's EndObject; the
            // partly filled term is returned without an error.
            return retVal;
        }
         /// <summary>
        /// Convert a simple value to a complex value
        /// </summary>
        public Object FromSimpleValue(object o)
        {
            return null;
        }
        /// <summary>
        /// Converts the object to a simple value
        /// </summary>
        public Object GetSimpleValue(object o)
        {
            return null;
        }
	}
}
