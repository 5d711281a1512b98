/*
 * Converts PersonLanguageCommunication objects to and from their JSON view-model form. Serialize
 * checks each property name with the context's ShouldSerialize, omits null keys and references,
 * and may load the source entity on demand. Deserialize reads the object one property name at a
 * time and passes each value to the shared JsonContext's ReadElementUtil with a child context
 * whose parent is the new object. When a "$type" property names a different type, reading is
 * handed to that type's formatter. The m_binder field resolves those "$type" values.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.Attributes;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Entities;
using TormeRo.Core.Model.Interfaces;
using TormeRo.Core.Model.Roles;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// Json view model serializer for the <see cref="PersonLanguageCommunication"/> class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class PersonLanguageCommunicationViewModelSerializer : IJsonViewModelTypeFormatter
    {
        /// <summary>
        /// Gets the type that this formatter handles.
        /// </summary>
        public Type HandlesType => typeof(PersonLanguageCommunication);

		/// <summary>
		/// Bind to type
		/// </summary>
		private ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary>
        /// Serialize the specified object
        /// </summary>
        public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
        {
        	
            // A null argument is rejected here, before the cast, so it surfaces as
            // ArgumentNullException rather than as a type error.
            if (o == null) throw new ArgumentNullException(nameof(o));
            // Any failure of the cast below is rethrown as ArgumentException naming the actual
            // runtime type, with the original exception kept as the inner exception.
            PersonLanguageCommunication obj = null;
            try
            { obj = (PersonLanguageCommunication)o; } catch (Exception ex)
            { throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(PersonLanguageCommunication)}", ex); }
            
        	
        	// When the external key is null the property is left out entirely rather than written
        	// as a JSON null; the other reference and nullable properties follow the same pattern.
        	if(context.ShouldSerialize("externId"))
            {
                if(obj.ExternalKey == null)
                {
                }
                else{
                    context.JsonContext.WritePropertyUtil(w, "externId", obj.ExternalKey, context, false);
                }
                
            }

        	
        	// IsPreferred is passed straight through with no null check, so a false value is still
        	// written whenever the property is selected.
        	if(context.ShouldSerialize("isPreferred"))
            {
                context.JsonContext.WritePropertyUtil(w, "isPreferred", obj.IsPreferred, context, false);
            }

        	
        	if(context.ShouldSerialize("languageCode"))
            {
                if(obj.LanguageCode == null)
                {
                }
                else{
                    context.JsonContext.WritePropertyUtil(w, "languageCode", obj.LanguageCode, context, false);
                }
                
            }

        	
        	// ModifiedOn is likewise written without any null check whenever it is selected.
        	if(context.ShouldSerialize("modifiedOn"))
            {
                context.JsonContext.WritePropertyUtil(w, "modifiedOn", obj.ModifiedOn, context, false);
            }
        	
        	if(context.ShouldSerialize("source"))
            {
                // The source key is written only when it holds a value.
                if(obj.SourceEntityKey.HasValue == false)
                {
                }
                else{
                    context.JsonContext.WritePropertyUtil(w, "source", obj.SourceEntityKey, context, false);
                }
                
            }

        	
        	if(context.ShouldSerialize("sourceModel"))
            {
                if(obj.SourceEntity == null)
                {
                    // The entity is fetched only when a key exists and the context asks to
                    // force-load "sourceModel" for this object's key; otherwise nothing is written
                    // for this property.
                    if(obj.SourceEntityKey.HasValue && context.ShouldForceLoad("sourceModel", obj.Key))
                    {
                        // The loaded entity passes through ApplyPrivacyPolicies before it is used.
                        var existing = obj.LoadProperty<Entity>("SourceEntity", false, null).ApplyPrivacyPolicies();
                        if (existing != null) {
                            // Storing the loaded entity on the input object changes the caller's
                            // instance, so later reads of SourceEntity get this copy without
                            // loading again.
                            obj.SourceEntity = existing;
                            context.JsonContext.WritePropertyUtil(w, "sourceModel", obj.SourceEntity, context, false);
                        }
                        else context.RegisterMissTarget("sourceModel", obj.Key.GetValueOrDefault());
                    }
                }
                else{
                    context.JsonContext.WritePropertyUtil(w, "sourceModel", obj.SourceEntity, context, false);
                }
                
            }

        	
        	if(context.ShouldSerialize("id"))
            {
                if(obj.Key.HasValue == false)
                {
                }
                else{
                    // The id is written only when Key has a value, so new, unsaved objects
                    // serialize without an "id".
                    context.JsonContext.WritePropertyUtil(w, "id", obj.Key, context, false);
                }
                
            }

        	
        	if(context.ShouldSerialize("operation"))
            {
                // BatchOperation is written whenever the property is selected.
                context.JsonContext.WritePropertyUtil(w, "operation", obj.BatchOperation, context, false);
            }
		}
        /// <summary>
        /// Deserialize the specified object
        /// </summary>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // Every property starts from the values a new instance has and is replaced only by
            // non-null values read below.
            var retVal = new PersonLanguageCommunication();
            int preIterate = r.Depth;
            // preIterate is the depth of the object's closing EndObject. On a StartObject token at
            // depth 0 it stays 0. When this method is reached through a "$type" hand-off, the
            // reader sits on the type string at depth 1, and the decrement gives 0.
            if (r.TokenType != JsonToken.StartObject) preIterate--;
            object tval = null;
            
                
            
            while (r.Read())
            {
                if (r.TokenType == JsonToken.PropertyName)
                {
                	// Property names are matched exactly and are case-sensitive.
                	switch(r.Value as String)
                	{
                    	case "$type":
                       	   // The binder resolves the "$type" string against the given assembly
                       	   // name.
                       	   var type = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                       	   if(type != typeof(PersonLanguageCommunication))
                       	   {
                       	   	  // For another type, the rest of the object is read by that type's
                       	   	  // formatter and its result is returned, so the properties read so
                       	   	  // far into retVal are discarded.
                       	   	  return (PersonLanguageCommunication)context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
                       	   }
                       	   // When "$type" names this class, reading continues into retVal.
                       	   break;
                       	
                    	case "externId":
                            // Moves the reader from the property name onto its value before
                            // ReadElementUtil reads that value.
                            r.Read();
                            tval = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("externId", context.JsonContext, retVal, context));
                            // A null result leaves the instance's default in place instead of
                            // overwriting it.
                            if(tval != null)
                            {
                                retVal.ExternalKey = (System.String)tval;
                            }
                            break;
                        
                    	case "isPreferred":
                            r.Read();
                            tval = context.JsonContext.ReadElementUtil(r, typeof(Boolean), new JsonSerializationContext("isPreferred", context.JsonContext, retVal, context));
                            if(tval != null)
                            {
                                retVal.IsPreferred = (System.Boolean)tval;
                            }
                            break;
                        
                    	case "languageCode":
                            r.Read();
                            tval = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("languageCode", context.JsonContext, retVal, context));
                            if(tval != null)
                            {
                                retVal.LanguageCode = (System.String)tval;
                            }
                            break;
                        
                    	case "source":
                            r.Read();
                            // Keys are read as nullable Guids, so a JSON null simply leaves
                            // SourceEntityKey unset.
                            tval = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("source", context.JsonContext, retVal, context));
                            if(tval != null)
                            {
                                retVal.SourceEntityKey = (System.Guid?)tval;
                            }
                            break;
                        
                    	case "sourceModel":
                            r.Read();
                            // The nested entity is read with typeof(Entity) through the shared
                            // JsonContext.
                            tval = context.JsonContext.ReadElementUtil(r, typeof(Entity), new JsonSerializationContext("sourceModel", context.JsonContext, retVal, context));
                            if(tval != null)
                            {
                                retVal.SourceEntity = (TormeRo.Core.Model.Entities.Entity)tval;
                            }
                            break;
                        
                    	case "id":
                            r.Read();
                            tval = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
                            if(tval != null)
                            {
                                retVal.Key = (System.Guid?)tval;
                            }
                            break;
                        
                    	case "operation":
                            r.Read();
                            // The operation value is read as BatchOperationType and cast to the
                            // enum.
                            tval = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
                            if(tval != null)
                            {
                                retVal.BatchOperation = (TormeRo.Core.Model.DataTypes.BatchOperationType)tval;
                            }
                            break;
                    	default:
                    		// Skip on a property name also consumes that property's whole value,
                    		// including nested objects and arrays, so unknown properties are
                    		// ignored without breaking the loop.
                    		r.Skip();
                    		break;
                    }
                }
                else if (r.TokenType == JsonToken.EndObject && r.Depth == preIterate)
                    break;
                else
                    throw new JsonSerializationException("JSON in invalid state");
            }
            
            // Reached only after the matching EndObject, or when the reader runs out of tokens.
            return retVal;
        }

        /// <summary>
        /// From string
        /// </summary>
        public object FromSimpleValue(object o)
        {
            // Returns null for any input.
            return null;
        }
        /// <summary>
        /// To string
        /// </summary>
        public object GetSimpleValue(object o)
        {
            // Returns null for any input.
            return null;
        }
    }
}
