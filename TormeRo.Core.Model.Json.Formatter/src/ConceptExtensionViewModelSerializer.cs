/*
 * Converts ConceptExtension objects to and from JSON for the view-model layer, and also to and
 * from a bare byte payload. Serialize writes each property only when the context allows its JSON
 * name and the value is present. On request it loads the extension type and the source concept,
 * and stores what it loads back on the instance. Deserialize reads tokens property by property
 * until the object's own closing brace, and hands a differing "$type" off to another type's
 * formatter. FromSimpleValue and GetSimpleValue map between a whole extension and its raw
 * ExtensionValueData, given either a base64 string or a byte array.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Interfaces;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Diagnostics.CodeAnalysis;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// Implements a view model serializer
    /// </summary>
    [ExcludeFromCodeCoverage]
	public class ConceptExtensionViewModelSerializer : IJsonViewModelTypeFormatter
	{

      /// <summary>
      /// Resolves the "$type" name in Deserialize against one fixed model assembly name; it is the
      /// only state this formatter keeps.
      /// </summary>
      private ModelSerializationBinder m_binder = new ModelSerializationBinder();

	  /// <summary>
      /// Gets the type handled
      /// </summary>
      public Type HandlesType => typeof(ConceptExtension);
        

      /// <summary>
      /// Serialize the object
      /// </summary>
      public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
	  {
    	// Fails fast on null; a non-null object of the wrong type fails on the cast below and is
    	// rethrown as ArgumentException with the cast error as its inner exception.
    	if (o == null) throw new ArgumentNullException(nameof(o));
    	
	   ConceptExtension instance = null;
	   try
	   {
	     instance = (ConceptExtension)o;
	   }
	   catch(Exception e) { throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(ConceptExtension)}",e); }
	   // Each block checks the JSON name with the context first and then skips null values, so
	   // absent properties are left out rather than written as null.
	   if(context.ShouldSerialize("value")) 
	   {
	     if(instance.ExtensionValueData != null)
	     context.JsonContext.WritePropertyUtil(w, "value", instance.ExtensionValueData , context, false);
       }
	   if(context.ShouldSerialize("externId")) 
	   {
	     if(instance.ExternalKey != null)
	     context.JsonContext.WritePropertyUtil(w, "externId", instance.ExternalKey , context, false);
       }
	   if(context.ShouldSerialize("valueModel")) 
	   {
	     if(instance.ExtensionValueString != null)
	     context.JsonContext.WritePropertyUtil(w, "valueModel", instance.ExtensionValueString , context, false);
       }
	   if(context.ShouldSerialize("extensionTypeModel")) 
	   {
	     // The nested model is written in one of three ways: if already loaded, it is written
	     // directly; if only the key is set and the context forces a load for this name and key,
	     // it is loaded and written; otherwise nothing is written under this name.
	     if(instance.ExtensionType == null) { if(instance.ExtensionTypeKey.HasValue && context.ShouldForceLoad("extensionTypeModel", instance.Key)) {
	       var data = instance.LoadProperty<ExtensionType>("ExtensionType");
	       if(data != null) {
                // Storing the loaded type on the instance changes the object being serialized, so
                // later reads of ExtensionType on it see the loaded value.
                instance.ExtensionType = data;
                context.JsonContext.WritePropertyUtil(w, "extensionTypeModel", instance.ExtensionType, context, false);
           } else {
                // A failed load is recorded under the extension's own key; when that key is null,
                // GetValueOrDefault records Guid.Empty instead.
                context.RegisterMissTarget("extensionTypeModel", instance.Key.GetValueOrDefault());
           }
      } } else context.JsonContext.WritePropertyUtil(w, "extensionTypeModel", instance.ExtensionType , context, false);
      }
	   if(context.ShouldSerialize("extensionType")) 
	   {
	     if(instance.ExtensionTypeKey.HasValue)
	     context.JsonContext.WritePropertyUtil(w, "extensionType", instance.ExtensionTypeKey , context, false);
       }
	   // modifiedOn has no null check, so it is written whenever the context allows the name.
	   if(context.ShouldSerialize("modifiedOn")) 
         context.JsonContext.WritePropertyUtil(w, "modifiedOn", instance.ModifiedOn , context, false);
	   if(context.ShouldSerialize("source")) 
	   {
	     if(instance.SourceEntityKey.HasValue)
	     context.JsonContext.WritePropertyUtil(w, "source", instance.SourceEntityKey , context, false);
       }
	   if(context.ShouldSerialize("sourceModel")) 
	   {
	     // Same load-or-skip logic as extensionTypeModel, loading the source as a Concept.
	     if(instance.SourceEntity == null) { if(instance.SourceEntityKey.HasValue && context.ShouldForceLoad("sourceModel", instance.Key)) {
	       var data = instance.LoadProperty<Concept>("SourceEntity");
	       if(data != null) {
                instance.SourceEntity = data;
                context.JsonContext.WritePropertyUtil(w, "sourceModel", instance.SourceEntity, context, false);
           } else {
                context.RegisterMissTarget("sourceModel", instance.Key.GetValueOrDefault());
           }
      } } else context.JsonContext.WritePropertyUtil(w, "sourceModel", instance.SourceEntity , context, false);
      }
	   if(context.ShouldSerialize("id")) 
	   {
	     if(instance.Key.HasValue)
	     context.JsonContext.WritePropertyUtil(w, "id", instance.Key , context, false);
       }
	   // BatchOperation is likewise written whenever the name is allowed, with no null check.
	   if(context.ShouldSerialize("operation")) 
         context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation , context, false);
	  }
	  
	  /// <summary>
	  /// Deserialize the object
	  /// </summary>
	  public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
	  {
	       var retVal = new ConceptExtension();
	       // An EndObject token sits at the same depth as its StartObject. If the reader is not on
	       // StartObject, for example on a property name one level deeper, the depth is lowered by
	       // one so the loop still stops on the matching brace. For example, a property name at
	       // depth 3 gives startDepth 2, the depth of the closing brace.
	       var startDepth = r.Depth;
	       if (r.TokenType != JsonToken.StartObject)
                    startDepth--;

           object tempObject = null;
           while (r.Read())
           {
               // At this level only property names and the matching end brace are expected,
               // because values are consumed inside each case; any other token throws.
               if (r.TokenType == JsonToken.PropertyName)
               {
                   switch (r.Value)
                   {
                       case "$type":
                           // Model name check 
                           var type = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                           if(type != typeof(ConceptExtension))
                                return (ConceptExtension)context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
                           break;
                       case "value":
                           // Each case moves the reader from the property name onto its value
                           // before reading it. A child context, named after the property and with
                           // retVal as its parent, is passed to the read utility.
                           r.Read();
                           tempObject = context.JsonContext.ReadElementUtil(r, typeof(Byte[]), new JsonSerializationContext("value", context.JsonContext, retVal, context));
                           // A null result leaves the property at its default instead of
                           // overwriting it, here and in every case below.
                           if(tempObject != null)
                                retVal.ExtensionValueData = (Byte[])tempObject;
                           break;
                       case "externId":
                           r.Read();
                           tempObject = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("externId", context.JsonContext, retVal, context));
                           if(tempObject != null)
                                retVal.ExternalKey = (String)tempObject;
                           break;
                       case "valueModel":
                           r.Read();
                           tempObject = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("valueModel", context.JsonContext, retVal, context));
                           if(tempObject != null)
                                retVal.ExtensionValueString = (String)tempObject;
                           break;
                       case "extensionTypeModel":
                           r.Read();
                           tempObject = context.JsonContext.ReadElementUtil(r, typeof(ExtensionType), new JsonSerializationContext("extensionTypeModel", context.JsonContext, retVal, context));
                           if(tempObject != null)
                                retVal.ExtensionType = (ExtensionType)tempObject;
                           break;
                       case "extensionType":
                           r.Read();
                           tempObject = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("extensionType", context.JsonContext, retVal, context));
                           if(tempObject != null)
                                retVal.ExtensionTypeKey = (Guid?)tempObject;
                           break;
                       case "source":
                           r.Read();
                           tempObject = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("source", context.JsonContext, retVal, context));
                           if(tempObject != null)
                                retVal.SourceEntityKey = (Guid?)tempObject;
                           break;
                       case "sourceModel":
                           r.Read();
                           tempObject = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("sourceModel", context.JsonContext, retVal, context));
                           if(tempObject != null)
                                retVal.SourceEntity = (Concept)tempObject;
                           break;
                       case "id":
                           r.Read();
                           tempObject = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
                           if(tempObject != null)
                                retVal.Key = (Guid?)tempObject;
                           break;
                       case "operation":
                           r.Read();
                           tempObject = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
                           if(tempObject != null)
                                retVal.BatchOperation = (BatchOperationType)tempObject;
                           break;
                       // Unknown properties are skipped along with their whole value, including
                       // nested objects or arrays, so the next Read lands on the following
                       // property or the closing brace.
                       default:
                           r.Skip();
                           break;
                   }
               }
               else if (r.TokenType == JsonToken.EndObject && r.Depth == startDepth)
                   return retVal;
               else
                   throw new JsonSerializationException("JSON in invalid state");
           }
           // Reached only if the input ends before the closing brace; the partly filled object is
           // returned rather than raising an error.
           return retVal;
	  }

      /// <summary>
      /// Creates an extension from its simple (base64 or byte array) value
      /// </summary>
      public object FromSimpleValue(object o)
      {
        // Null maps to null, so no empty extension is created.
        if (o is null)
        {
            return null;
        }

        else
        {
                byte[] base64 = null;
                ConceptExtension retVal = default(ConceptExtension);
                // Any failure in this block, such as a string that is not valid base64 or an
                // object that is neither a string nor a byte array, makes the method return null
                // rather than throw.
                try
                { // values may arrive either as base64 strings or as byte arrays
                    // Exact type check: a string is base64-decoded, so "AQI=" gives the bytes 1
                    // and 2, and anything else goes to the byte array cast.
                    if (o.GetType() == typeof(String))
                    {

                        string base64String;
                        try
                        {
                            base64String = o.ToString();
                        }
                        catch (Exception)
                        {
                            return null;
                        }
                        base64 = Convert.FromBase64String(base64String);
                    }
                    else
                    {
                        // The cast keeps the caller's array, so the new extension holds that same
                        // array instance.
                        base64 = (byte[])o;
                    }
                }
                catch (Exception)
                {
                    return null;
                }

                // The result carries only the value data; the key, extension type and source are
                // left unset.
                retVal = new ConceptExtension();
                retVal.ExtensionValueData = base64;

                return retVal;
            }
        }

        /// <summary>
        /// Gets the simple value (the raw extension data) of the extension
        /// </summary>
      public object GetSimpleValue(object o)
      {
        if (o is null)
        {
            return null;
        }

        ConceptExtension ext = null;
        try
        {
            // An argument of another type returns null here instead of throwing, unlike Serialize.
            ext = (ConceptExtension)o;
        }
        catch (Exception)
        {
            return null;
        }
        // May be null when the extension has no data; passing a non-null result to FromSimpleValue
        // gives back a new extension that holds the same array.
        return ext.ExtensionValueData;
      }
	}
}
