/*
 * Converts ConceptName objects to and from JSON, with "value" carrying the Name and
 * "source"/"sourceModel" carrying the source concept as a Guid key or as a full Concept. Serialize
 * writes each property the context allows, omitting null values, and can load a missing source
 * Concept on demand when its key is known. Deserialize reads properties into a new ConceptName
 * until the object's closing EndObject, delegating to another formatter when "$type" names a
 * different type. A ConceptName also converts to and from a plain string holding its Name.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Interfaces;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// JSON Formatter for the ConceptName view model class
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ConceptNameViewModelSerializer : IJsonViewModelTypeFormatter
    {
        /// <summary>
        /// Initializes the model binder for backwards compatibility
        /// </summary>
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary>
        /// Handles the type ConceptName
        /// </summary>
        public Type HandlesType
        {
            get
            {
                return typeof(ConceptName);
            }
        }

        /// <summary>
        /// Serialize the object
        /// </summary>
        public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
        {
            // Null is rejected first; a non-null value that isn't a ConceptName fails the cast and
            // is rewrapped as an ArgumentException naming both types.
            if(o == null)
            {
                throw new ArgumentNullException(nameof(o));
            }

            ConceptName obj = null;
            try
            {
                obj = (ConceptName)o;
            }
            catch(Exception e)
            {
                throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(ConceptName)}", e);
            }

            if (context.ShouldSerialize( "language"))
            {
                if (obj.Language != null)
                {
                    context.JsonContext.WritePropertyUtil(w, "language", obj.Language, context);
                }
            }

            if (context.ShouldSerialize( "value"))
            {
                if (obj.Name != null)
                {
                    context.JsonContext.WritePropertyUtil(w, "value", obj.Name, context);
                }
            }

            // modifiedOn is written without a null check. Deserialize has no case for it, so on
            // reading back it falls to the default branch and is skipped.
            if (context.ShouldSerialize( "modifiedOn"))
            {
                context.JsonContext.WritePropertyUtil(w, "modifiedOn", obj.ModifiedOn, context);
            }

            if (context.ShouldSerialize( "source"))
            {
                if (obj.SourceEntityKey != null)
                {
                    context.JsonContext.WritePropertyUtil(w, "source", obj.SourceEntityKey, context);
                }
            }

            if (context.ShouldSerialize( "sourceModel"))
            {
                // If SourceEntity isn't present but SourceEntityKey is set, and the context forces
                // loading for this name and owner key, the Concept is fetched and stored back on
                // obj before writing. A null load is recorded as a miss under Key, or Guid.Empty
                // when Key is null, and nothing is written.
                if (obj.SourceEntity == null)
                {
                    if(obj.SourceEntityKey != null && context.ShouldForceLoad("sourceModel", obj.Key)) {
                        Concept loadedSourceEntity = obj.LoadProperty<Concept>("SourceEntity");
                        if(loadedSourceEntity != null)
                        {
                            obj.SourceEntity = loadedSourceEntity;
                            context.JsonContext.WritePropertyUtil(w, "sourceModel", obj.SourceEntity, context);
                        }
                        else
                        {
                            context.RegisterMissTarget("sourceModel", obj.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "sourceModel", obj.SourceEntity, context);
                }
            }

            if (context.ShouldSerialize( "id"))
            {
                if (obj.Key != null)
                {
                    context.JsonContext.WritePropertyUtil(w, "id", obj.Key, context);
                }
            }

            if (context.ShouldSerialize( "operation"))
            {
                context.JsonContext.WritePropertyUtil(w, "operation", obj.BatchOperation, context);
            }
        }

        /// <summary>
        /// Deserialize
        /// </summary>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
		    var result = new ConceptName();
            // startDepth is the depth of this object's closing EndObject. It is one less than the
            // current depth when another formatter hands over mid-object after reading "$type".
            var startDepth = r.Depth;
            if(r.TokenType != JsonToken.StartObject)
                startDepth--;

            while(r.Read())
            {
                if(r.TokenType == JsonToken.PropertyName)
                {
                    switch((string)r.Value)
                    {
                        case "$type":
                            // ReadAsString moves onto the "$type" value. If the value binds to
                            // another type, that type's formatter reads the rest of this object
                            // from here, and anything already read into result is dropped.
                            var type = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            if (type != typeof(ConceptName))
                            {
                                var formatter = context.JsonContext.GetFormatter(type);
                                return (ConceptName)formatter.Deserialize(r, type, context);
                            }
                            else
                                continue;

                        case "language":
                            // Each case first steps onto the value with r.Read(), then converts it
                            // with a child context naming the property and holding result as its
                            // parent. A JSON null leaves the property as constructed.
                            r.Read();
                            var tvaluelanguage = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("language", context.JsonContext, result, context));
                            if(tvaluelanguage != null)
                                result.Language = (string)tvaluelanguage;
                            continue;

                        // The JSON name "value" maps to the Name property, matching what Serialize
                        // writes.
                        case "value":
                            r.Read();
                            var tvaluename = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("value", context.JsonContext, result, context));
                            if(tvaluename != null)
                                result.Name = (string)tvaluename;
                            continue;

                        case "source":
                            r.Read();
                            var tvaluesourceEntityKey = context.JsonContext.ReadElementUtil(r, typeof(Nullable<Guid>), new JsonSerializationContext("source", context.JsonContext, result, context));
                            if(tvaluesourceEntityKey != null)
                                result.SourceEntityKey = (Nullable<Guid>)tvaluesourceEntityKey;
                            continue;

                        case "sourceModel":
                            r.Read();
                            var tvaluesourceModel = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("sourceModel", context.JsonContext, result, context));
                            if(tvaluesourceModel != null)
                                result.SourceEntity = (Concept)tvaluesourceModel;
                            continue;

                        case "id":
                            r.Read();
                            var tvalueid = context.JsonContext.ReadElementUtil(r, typeof(Nullable<Guid>), new JsonSerializationContext("id", context.JsonContext, result, context));
                            if(tvalueid != null)
                                result.Key = (Nullable<Guid>)tvalueid;
                            continue;

                        case "operation":
                            r.Read();
                            var tvalueoperation = context.JsonContext.ReadElementUtil(r, typeof(Model.DataTypes.BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, result, context));
                            if(tvalueoperation != null)
                                result.BatchOperation = (BatchOperationType)tvalueoperation;
                            continue;

                        default:
							// Skip passes over an unknown property's name and its full value,
							// nested content included, keeping the loop on property boundaries.
							r.Skip();
							continue;
                    }
                        
                }
                else if(r.TokenType == JsonToken.EndObject && r.Depth == startDepth)
                    return result;
                else
                    throw new JsonSerializationException("JSON in invalid state");
            }

            // Reached only if the input ends before this object's EndObject; the partial result is
            // returned.
            return result;
        }

        /// <summary>
        /// From simple value
        /// </summary>
        public object FromSimpleValue(object o)
        {
            // Any non-null value becomes a ConceptName whose Name is its ToString() text; for
            // example, the string "abc" gives Name "abc" and the int 42 gives Name "42". A
            // ToString that throws yields null instead.
            if (o == null)
                return null;
            string val = null;
            try {
                val = o.ToString();
            }
            catch {
                return null;
            }

            var result = new ConceptName();
			result.Name = val;
            return result;
        }
        /// <summary>
        /// To simple value
        /// </summary>
        public object GetSimpleValue(object o)
        {
            if (o == null)
                return null;

            // The inverse of FromSimpleValue: a ConceptName yields its Name, which may itself be
            // null. Any other type fails the cast and yields null instead of throwing.
            ConceptName obj = null;
            try {
                obj = (ConceptName)o;
            }
            catch {
                return null;
            }
            return obj.Name;
        }

    }
}
