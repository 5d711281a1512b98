/*
 * Converts ConceptSetComposition objects to and from JSON for the view-model layer. Serialize
 * writes the instruction, target, source, key, modification time and batch operation, each only
 * when the context allows its JSON name. On request it loads a missing target or source concept
 * set and stores it back on the instance. Deserialize reads property names until the object's own
 * closing brace, and delegates to another formatter when "$type" names a different type. Both
 * simple-value methods return null for any input.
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
	public class ConceptSetCompositionViewModelSerializer : IJsonViewModelTypeFormatter
	{

      /// <summary>
      /// Used only by the "$type" case in Deserialize, to bind type names against one fixed model
      /// assembly name.
      /// </summary>
      private ModelSerializationBinder m_binder = new ModelSerializationBinder();

	  /// <summary>
      /// Gets the type handled
      /// </summary>
      public Type HandlesType => typeof(ConceptSetComposition);
        

      /// <summary>
      /// Serialize the object
      /// </summary>
      public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
	  {
    	// Null throws ArgumentNullException; a wrong type fails on the cast and is rethrown as
    	// ArgumentException wrapping the cast error.
    	if (o == null) throw new ArgumentNullException(nameof(o));
    	
	   ConceptSetComposition instance = null;
	   try
	   {
	     instance = (ConceptSetComposition)o;
	   }
	   catch(Exception e) { throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(ConceptSetComposition)}",e); }
	   // The JSON name "instruction" carries Operation, the set-composition operation, while
	   // "operation" further down carries BatchOperation. Instruction is written with no null
	   // check.
	   if(context.ShouldSerialize("instruction")) 
         context.JsonContext.WritePropertyUtil(w, "instruction", instance.Operation , context, false);
	   if(context.ShouldSerialize("target")) 
	   {
	     if(instance.TargetKey.HasValue)
	     context.JsonContext.WritePropertyUtil(w, "target", instance.TargetKey , context, false);
       }
	   if(context.ShouldSerialize("targetModel")) 
	   {
	     // Written directly when Target is loaded. When only TargetKey is set and the context
	     // forces a load for this name and key, the ConceptSet is loaded, stored on the instance
	     // and written. Otherwise the property is left out.
	     if(instance.Target == null) { if(instance.TargetKey.HasValue && context.ShouldForceLoad("targetModel", instance.Key)) {
	       var data = instance.LoadProperty<ConceptSet>("Target");
	       if(data != null) {
                instance.Target = data;
                context.JsonContext.WritePropertyUtil(w, "targetModel", instance.Target, context, false);
           } else {
                // A failed load is recorded under the composition's own key, or under Guid.Empty
                // when the composition has no key.
                context.RegisterMissTarget("targetModel", instance.Key.GetValueOrDefault());
           }
      } } else context.JsonContext.WritePropertyUtil(w, "targetModel", instance.Target , context, false);
      }
	   if(context.ShouldSerialize("modifiedOn")) 
         context.JsonContext.WritePropertyUtil(w, "modifiedOn", instance.ModifiedOn , context, false);
	   if(context.ShouldSerialize("source")) 
	   {
	     if(instance.SourceEntityKey.HasValue)
	     context.JsonContext.WritePropertyUtil(w, "source", instance.SourceEntityKey , context, false);
       }
	   if(context.ShouldSerialize("sourceModel")) 
	   {
	     // Same load-or-skip path as targetModel; the source is also loaded as a ConceptSet.
	     if(instance.SourceEntity == null) { if(instance.SourceEntityKey.HasValue && context.ShouldForceLoad("sourceModel", instance.Key)) {
	       var data = instance.LoadProperty<ConceptSet>("SourceEntity");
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
	   // Written whenever the name is allowed, with no null check.
	   if(context.ShouldSerialize("operation")) 
         context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation , context, false);
	  }
	  
	  /// <summary>
	  /// Deserialize the object
	  /// </summary>
	  public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
	  {
	       var retVal = new ConceptSetComposition();
	       // EndObject matches its StartObject's depth. When the reader is not on StartObject it
	       // is taken to be one level inside the object, so the depth is lowered by one and the
	       // loop still stops at the matching brace.
	       var startDepth = r.Depth;
	       if (r.TokenType != JsonToken.StartObject)
                    startDepth--;

           object tempObject = null;
           while (r.Read())
           {
               if (r.TokenType == JsonToken.PropertyName)
               {
                   switch (r.Value)
                   {
                       case "$type":
                           // Model name check 
                           var type = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                           if(type != typeof(ConceptSetComposition))
                                return (ConceptSetComposition)context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
                           break;
                       case "instruction":
                           // Moves from the property name onto its value, which is read as the
                           // composition-operation type in a child context whose parent is retVal.
                           r.Read();
                           tempObject = context.JsonContext.ReadElementUtil(r, typeof(ConceptSetCompositionOperation), new JsonSerializationContext("instruction", context.JsonContext, retVal, context));
                           // A null result leaves the default in place, here and in each case
                           // below.
                           if(tempObject != null)
                                retVal.Operation = (ConceptSetCompositionOperation)tempObject;
                           break;
                       case "target":
                           r.Read();
                           tempObject = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("target", context.JsonContext, retVal, context));
                           if(tempObject != null)
                                retVal.TargetKey = (Guid?)tempObject;
                           break;
                       case "targetModel":
                           r.Read();
                           tempObject = context.JsonContext.ReadElementUtil(r, typeof(ConceptSet), new JsonSerializationContext("targetModel", context.JsonContext, retVal, context));
                           if(tempObject != null)
                                retVal.Target = (ConceptSet)tempObject;
                           break;
                       case "source":
                           r.Read();
                           tempObject = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("source", context.JsonContext, retVal, context));
                           if(tempObject != null)
                                retVal.SourceEntityKey = (Guid?)tempObject;
                           break;
                       case "sourceModel":
                           r.Read();
                           tempObject = context.JsonContext.ReadElementUtil(r, typeof(ConceptSet), new JsonSerializationContext("sourceModel", context.JsonContext, retVal, context));
                           if(tempObject != null)
                                retVal.SourceEntity = (ConceptSet)tempObject;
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
                       // Skip consumes the unknown property's value, including nested containers,
                       // so the next Read lands on the following property or the closing brace.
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
           // Reached only when the input ends before the closing brace; whatever was read so far
           // is returned.
           return retVal;
	  }

      /// <summary>
      /// Not applicable
      /// </summary>
      public object FromSimpleValue(object o)
      {
        // This type has no simple form; callers get null for any input, including a valid
        // composition.
        return null;
      }

      /// <summary>
      /// Not applicable
      /// </summary>
      public object GetSimpleValue(object o)
      {
        // Likewise returns null for any input, so a composition never yields a simple value.
        return null;
      }
	}
}
