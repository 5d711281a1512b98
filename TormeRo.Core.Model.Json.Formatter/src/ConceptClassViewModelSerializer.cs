/*
 * Writes a ConceptClass as a JSON object and reads one back through the
 * IJsonViewModelTypeFormatter contract. Serialize emits a property only when the context's
 * ShouldSerialize allows its JSON name and, for reference values, only when the value is non-null.
 * Related provenance objects that are absent but have a key can be loaded on demand, and are then
 * stored back onto the object being written. Deserialize reads tokens from the current object up
 * to its matching EndObject, filling a fresh ConceptClass. It hands off to another formatter when
 * "$type" names a different type. Simple-value conversion yields null.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Interfaces;
using TormeRo.Core.Model.Security;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// JSON Formatter for the ConceptClass view model class
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ConceptClassViewModelSerializer : IJsonViewModelTypeFormatter
    {
        /// <summary>
        /// Initializes the model binder for backwards compatibility
        /// </summary>
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary>
        /// Handles the type ConceptClass
        /// </summary>
        public Type HandlesType
        {
            get
            {
                // Deserialize compares the type bound from "$type" against this same type to
                // decide whether to read the object itself or delegate it.
                return typeof(ConceptClass);
            }
        }

        /// <summary>
        /// Serialize the object
        /// </summary>
        public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
        {
            // A null argument is rejected before the cast, so the ArgumentException below always
            // concerns a non-null value of the wrong type.
            if(o == null)
            {
                throw new ArgumentNullException(nameof(o));
            }

            // obj is declared outside the try so the cast result stays in scope for the property
            // blocks that follow.
            ConceptClass obj = null;
            try
            {
                // An explicit cast of an incompatible object throws InvalidCastException; the
                // catch rewraps it as an ArgumentException naming the actual and expected types,
                // with the original as inner exception.
                obj = (ConceptClass)o;
            }
            catch(Exception e)
            {
                throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(ConceptClass)}", e);
            }

            // Each block follows one pattern: the context decides by JSON property name whether
            // the property is wanted, and a null value is left out entirely rather than written as
            // a JSON null. Properties are written in the order of these blocks.
            if (context.ShouldSerialize( "name"))
            {
                if (obj.Name != null)
                {
                    context.JsonContext.WritePropertyUtil(w, "name", obj.Name, context);
                }
            }

            if (context.ShouldSerialize( "mnemonic"))
            {
                if (obj.Mnemonic != null)
                {
                    context.JsonContext.WritePropertyUtil(w, "mnemonic", obj.Mnemonic, context);
                }
            }

            if (context.ShouldSerialize( "updatedTime"))
            {
                if (obj.UpdatedTimeXml != null)
                {
                    context.JsonContext.WritePropertyUtil(w, "updatedTime", obj.UpdatedTimeXml, context);
                }
            }

            // The "...Model" names carry the full related object, while the bare names
            // ("updatedBy", "createdBy", "obsoletedBy") carry only its Guid key, so output can
            // hold either form or both.
            if (context.ShouldSerialize( "updatedByModel"))
            {
                if (obj.UpdatedBy == null)
                {
                    // When the object isn't present but its key is, the context decides, per
                    // property name and owner key, whether to load it. With no key, or when
                    // loading isn't forced, the property is simply omitted.
                    if(obj.UpdatedByKey != null && context.ShouldForceLoad("updatedByModel", obj.Key)) {
                        // LoadProperty takes the C# property name (UpdatedBy), not the JSON name
                        // (updatedByModel).
                        SecurityProvenance loadedUpdatedBy = obj.LoadProperty<SecurityProvenance>("UpdatedBy");
                        if(loadedUpdatedBy != null)
                        {
                            // Assigning the loaded value back means serializing changes the object
                            // passed in, and a later pass over the same object finds UpdatedBy
                            // already set and writes it directly.
                            obj.UpdatedBy = loadedUpdatedBy;
                            context.JsonContext.WritePropertyUtil(w, "updatedByModel", obj.UpdatedBy, context);
                        }
                        else
                        {
                            // A load that returns null writes nothing and is recorded as a miss
                            // under the owner's Key, or Guid.Empty when Key is null.
                            context.RegisterMissTarget("updatedByModel", obj.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "updatedByModel", obj.UpdatedBy, context);
                }
            }

            if (context.ShouldSerialize( "updatedBy"))
            {
                if (obj.UpdatedByKey != null)
                {
                    context.JsonContext.WritePropertyUtil(w, "updatedBy", obj.UpdatedByKey, context);
                }
            }

            // creationTimeModel is written with no null check, so it appears whenever
            // ShouldSerialize allows it; operation below is handled the same way.
            if (context.ShouldSerialize( "creationTimeModel"))
            {
                context.JsonContext.WritePropertyUtil(w, "creationTimeModel", obj.CreationTime, context);
            }

            if (context.ShouldSerialize( "creationTime"))
            {
                if (obj.CreationTimeXml != null)
                {
                    context.JsonContext.WritePropertyUtil(w, "creationTime", obj.CreationTimeXml, context);
                }
            }

            if (context.ShouldSerialize( "obsoletionTimeModel"))
            {
                if (obj.ObsoletionTime != null)
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", obj.ObsoletionTime, context);
                }
            }

            if (context.ShouldSerialize( "obsoletionTime"))
            {
                if (obj.ObsoletionTimeXml != null)
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTime", obj.ObsoletionTimeXml, context);
                }
            }

            if (context.ShouldSerialize( "createdByModel"))
            {
                if (obj.CreatedBy == null)
                {
                    // Same load-on-demand handling as updatedByModel, here for the creator's
                    // provenance: load only with a key and a forced load, store back on success,
                    // record a miss otherwise.
                    if(obj.CreatedByKey != null && context.ShouldForceLoad("createdByModel", obj.Key)) {
                        SecurityProvenance loadedCreatedBy = obj.LoadProperty<SecurityProvenance>("CreatedBy");
                        if(loadedCreatedBy != null)
                        {
                            obj.CreatedBy = loadedCreatedBy;
                            context.JsonContext.WritePropertyUtil(w, "createdByModel", obj.CreatedBy, context);
                        }
                        else
                        {
                            context.RegisterMissTarget("createdByModel", obj.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "createdByModel", obj.CreatedBy, context);
                }
            }

            if (context.ShouldSerialize( "obsoletedByModel"))
            {
                if (obj.ObsoletedBy == null)
                {
                    // Same load-on-demand handling again, for the obsoleting provenance; it is
                    // attempted only when ObsoletedByKey is set.
                    if(obj.ObsoletedByKey != null && context.ShouldForceLoad("obsoletedByModel", obj.Key)) {
                        SecurityProvenance loadedObsoletedBy = obj.LoadProperty<SecurityProvenance>("ObsoletedBy");
                        if(loadedObsoletedBy != null)
                        {
                            obj.ObsoletedBy = loadedObsoletedBy;
                            context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", obj.ObsoletedBy, context);
                        }
                        else
                        {
                            context.RegisterMissTarget("obsoletedByModel", obj.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", obj.ObsoletedBy, context);
                }
            }

            // The bare key forms are written after the "...Model" forms, so a caller asking for
            // both gets the object first and then its Guid.
            if (context.ShouldSerialize( "createdBy"))
            {
                if (obj.CreatedByKey != null)
                {
                    context.JsonContext.WritePropertyUtil(w, "createdBy", obj.CreatedByKey, context);
                }
            }

            if (context.ShouldSerialize( "obsoletedBy"))
            {
                if (obj.ObsoletedByKey != null)
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletedBy", obj.ObsoletedByKey, context);
                }
            }

            // id carries obj.Key, the same value passed as the owner key to ShouldForceLoad and
            // RegisterMissTarget above.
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
		    // The new instance is filled in place; any property absent from the JSON keeps
		    // whatever value the ConceptClass constructor gives it.
		    var result = new ConceptClass();
            // startDepth is the depth of the EndObject that closes this object. On a StartObject the
            // reader is already at that depth. When another formatter hands over mid-object (for
            // example just after reading "$type"), the reader sits one level deeper. For instance,
            // a top-level object opens at depth 0, its "$type" value sits at depth 1, and startDepth
            // becomes 0.
            var startDepth = r.Depth;
            if(r.TokenType != JsonToken.StartObject)
                startDepth--;

            // Each pass should land on a PropertyName or on this object's closing EndObject,
            // because value tokens are consumed inside the cases. Any other token, including an
            // EndObject at a different depth, falls to the exception at the end of the loop.
            while(r.Read())
            {
                if(r.TokenType == JsonToken.PropertyName)
                {
                    switch((string)r.Value)
                    {
                        case "$type":
                            // ReadAsString advances the reader onto the "$type" value and returns
                            // it as a string. The binder maps that name, with the given assembly
                            // name, to a Type.
                            var type = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            if (type != typeof(ConceptClass))
                            {
                                // For a different type, the reader is handed over still inside
                                // this object, just after "$type", which is why the other
                                // formatter's startDepth is lowered for a non-StartObject token.
                                // Whatever was already read into result is dropped, and the other
                                // formatter builds the whole object; its return value is cast to
                                // ConceptClass.
                                var formatter = context.JsonContext.GetFormatter(type);
                                return (ConceptClass)formatter.Deserialize(r, type, context);
                            }
                            else
                                continue;

                        case "name":
                            // r.Read() moves from the property name onto its value before
                            // ReadElementUtil converts it. Each call gets a child context naming
                            // the property, with result as its parent object. A JSON null reads
                            // back as null and leaves the property untouched.
                            r.Read();
                            var tvaluename = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("name", context.JsonContext, result, context));
                            if(tvaluename != null)
                                result.Name = (string)tvaluename;
                            continue;

                        case "mnemonic":
                            r.Read();
                            var tvaluemnemonic = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("mnemonic", context.JsonContext, result, context));
                            if(tvaluemnemonic != null)
                                result.Mnemonic = (string)tvaluemnemonic;
                            continue;

                        // The JSON name updatedTime sets the string form UpdatedTimeXml;
                        // creationTime and obsoletionTime below do the same for their string
                        // forms, while the "...Model" names set the typed properties.
                        case "updatedTime":
                            r.Read();
                            var tvalueupdatedTimeXml = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("updatedTime", context.JsonContext, result, context));
                            if(tvalueupdatedTimeXml != null)
                                result.UpdatedTimeXml = (string)tvalueupdatedTimeXml;
                            continue;

                        // updatedByModel becomes the UpdatedBy object and updatedBy the
                        // UpdatedByKey Guid, mirroring the names Serialize writes.
                        case "updatedByModel":
                            r.Read();
                            var tvalueupdatedByModel = context.JsonContext.ReadElementUtil(r, typeof(Model.Security.SecurityProvenance), new JsonSerializationContext("updatedByModel", context.JsonContext, result, context));
                            if(tvalueupdatedByModel != null)
                                result.UpdatedBy = (Model.Security.SecurityProvenance)tvalueupdatedByModel;
                            continue;

                        case "updatedBy":
                            r.Read();
                            var tvalueupdatedBy = context.JsonContext.ReadElementUtil(r, typeof(Nullable<Guid>), new JsonSerializationContext("updatedBy", context.JsonContext, result, context));
                            if(tvalueupdatedBy != null)
                                result.UpdatedByKey = (Nullable<Guid>)tvalueupdatedBy;
                            continue;

                        case "creationTimeModel":
                            r.Read();
                            var tvaluecreationTimeModel = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, result, context));
                            // The value is cast to a non-nullable DateTimeOffset, so only a
                            // non-null result reaches the assignment; a JSON null leaves
                            // CreationTime as constructed.
                            if(tvaluecreationTimeModel != null)
                                result.CreationTime = (DateTimeOffset)tvaluecreationTimeModel;
                            continue;

                        case "creationTime":
                            r.Read();
                            var tvaluecreationTimeXml = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("creationTime", context.JsonContext, result, context));
                            if(tvaluecreationTimeXml != null)
                                result.CreationTimeXml = (string)tvaluecreationTimeXml;
                            continue;

                        case "obsoletionTimeModel":
                            r.Read();
                            var tvalueobsoletionTimeModel = context.JsonContext.ReadElementUtil(r, typeof(Nullable<DateTimeOffset>), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, result, context));
                            if(tvalueobsoletionTimeModel != null)
                                result.ObsoletionTime = (Nullable<DateTimeOffset>)tvalueobsoletionTimeModel;
                            continue;

                        case "obsoletionTime":
                            r.Read();
                            var tvalueobsoletionTimeXml = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("obsoletionTime", context.JsonContext, result, context));
                            if(tvalueobsoletionTimeXml != null)
                                result.ObsoletionTimeXml = (string)tvalueobsoletionTimeXml;
                            continue;

                        case "createdByModel":
                            r.Read();
                            var tvaluecreatedByModel = context.JsonContext.ReadElementUtil(r, typeof(Model.Security.SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, result, context));
                            if(tvaluecreatedByModel != null)
                                result.CreatedBy = (Model.Security.SecurityProvenance)tvaluecreatedByModel;
                            continue;

                        case "obsoletedByModel":
                            r.Read();
                            var tvalueobsoletedByModel = context.JsonContext.ReadElementUtil(r, typeof(Model.Security.SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, result, context));
                            if(tvalueobsoletedByModel != null)
                                result.ObsoletedBy = (Model.Security.SecurityProvenance)tvalueobsoletedByModel;
                            continue;

                        case "createdBy":
                            r.Read();
                            var tvaluecreatedBy = context.JsonContext.ReadElementUtil(r, typeof(Nullable<Guid>), new JsonSerializationContext("createdBy", context.JsonContext, result, context));
                            if(tvaluecreatedBy != null)
                                result.CreatedByKey = (Nullable<Guid>)tvaluecreatedBy;
                            continue;

                        case "obsoletedBy":
                            r.Read();
                            var tvalueobsoletedBy = context.JsonContext.ReadElementUtil(r, typeof(Nullable<Guid>), new JsonSerializationContext("obsoletedBy", context.JsonContext, result, context));
                            if(tvalueobsoletedBy != null)
                                result.ObsoletedByKey = (Nullable<Guid>)tvalueobsoletedBy;
                            continue;

                        // id sets Key, which Serialize later uses as the owner key for on-demand
                        // loads and miss records.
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
							// Skip on a PropertyName token moves past the name and its whole
							// value, nested objects or arrays included, so unknown properties are
							// ignored and the loop stays in step.
							r.Skip();
							continue;
                    }
                        
                }
                else if(r.TokenType == JsonToken.EndObject && r.Depth == startDepth)
                    return result;
                else
                    throw new JsonSerializationException("JSON in invalid state");
            }

            // Reached only when the reader runs out of tokens before the closing EndObject; the
            // partly filled object is returned rather than an error being raised.
            return result;
        }

        /// <summary>
        /// From simple value
        /// </summary>
        public object FromSimpleValue(object o)
        {
            // ConceptClass has no single-value form, so this conversion and GetSimpleValue return
            // null for every input.
            return null;
        }
        /// <summary>
        /// To simple value
        /// </summary>
        public object GetSimpleValue(object o)
        {
            return null;
        }

    }
}
