/*
 * Converts IdentifierType objects to and from JSON property by property, as an
 * IJsonViewModelTypeFormatter that the JSON context can call for that type. Serialize writes each
 * field only when the serialization context asks for it. Related concept and provenance objects
 * that are not yet loaded may be loaded on demand and written as nested models. Deserialize walks
 * the reader's tokens, fills a new instance from each known property name and hands off to another
 * formatter when a "$type" property names a different type. Nested values go through the context's
 * WritePropertyUtil and ReadElementUtil helpers, and each nested read gets a child context that
 * records the property name and the instance being filled.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using TormeRo.Core.Diagnostics;
using TormeRo.Core.ViewModel.Json;
using TormeRo.Core.Model;
using TormeRo.Core.Model.Attributes;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Security;
using TormeRo.Core.Model.Serialization;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// Identifier type view model serializer
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class IdentifierTypeViewModelSerializer : IJsonViewModelTypeFormatter
    {

        // Binder
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();

        // Tracer
        private Tracer m_tracer = Tracer.GetTracer(typeof(IdentifierTypeViewModelSerializer));

        /// <summary>
        /// Gets the handles type
        /// </summary>
        public Type HandlesType
        {
            get
            {
                // Names the one model type whose values this formatter reads and writes.
                return typeof(IdentifierType);
            }
        }

          /// <summary>
        /// Serialize the specified data
        /// </summary>
        public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
        {
            // A null object is rejected before the cast, so the catch below only sees values of
            // some other type.
            if (o == null)
            {
                throw new ArgumentNullException(nameof(o));
            }

            // Serialize from this class
            IdentifierType instance = null;
            try
            {
                // A value of any other type fails this cast; the catch logs it and throws an
                // ArgumentException naming both types.
                instance = (IdentifierType)o;
            }
            catch(Exception e) {
                 m_tracer.TraceError("Casting Error: {0}", e);
                 throw new ArgumentException(String.Format("Invalid type {0} provided, expected {1}", o.GetType(), typeof(IdentifierType)));
            }

            // Write properties
            
    if (context.ShouldSerialize("scopeConcept")) {
        // Key properties are written only when they hold a value, so a missing key gives no
        // property at all rather than a JSON null.
        if(!instance.ScopeConceptKey.HasValue) 
            {
                // Serialize nothing
            } else { 
            context.JsonContext.WritePropertyUtil(w, "scopeConcept",  instance.ScopeConceptKey, context, false);
        } 
    }

    
    if (context.ShouldSerialize("typeConcept")) {
        if(!instance.TypeConceptKey.HasValue) 
            {
                // Serialize nothing
            } else { 
            context.JsonContext.WritePropertyUtil(w, "typeConcept",  instance.TypeConceptKey, context, false);
        } 
    }

    
    // Each "...Model" property writes the nested object, not its key. Loading is attempted only
    // when the object is absent, its key is set and the context asks for a forced load of this
    // property for this instance.
    if (context.ShouldSerialize("typeConceptModel")) {
        if(instance.TypeConcept == null) 
        {
             if(instance.TypeConceptKey.HasValue && context.ShouldForceLoad("typeConceptModel",instance.Key)) 
                {
                    // The loaded concept is stored back on the passed-in instance, so serializing
                    // changes the object being written, and later reads of TypeConcept see the
                    // loaded value.
                    var _tmp = instance.LoadProperty<Concept>("TypeConcept");
                    if(_tmp != null)
                    {
                        instance.TypeConcept = _tmp;
                        context.JsonContext.WritePropertyUtil(w, "typeConceptModel",  instance.TypeConcept, context, false);
                    }
                    else 
                    {
                        // A failed load writes nothing and records the miss against the instance
                        // key. When Key is null, GetValueOrDefault gives Guid.Empty.
                        context.RegisterMissTarget("typeConceptModel", instance.Key.GetValueOrDefault());
                    }
                }
        }
        else 
        {
            context.JsonContext.WritePropertyUtil(w, "typeConceptModel",  instance.TypeConcept, context, false);
        }
    }

    
    // Follows the same absent, force-load and miss rules as typeConceptModel, but for the scope
    // concept.
    if (context.ShouldSerialize("scopeConceptModel")) {
        if(instance.ScopeConcept == null) 
        {
             if(instance.ScopeConceptKey.HasValue && context.ShouldForceLoad("scopeConceptModel",instance.Key)) 
                {
                    var _tmp = instance.LoadProperty<Concept>("ScopeConcept");
                    if(_tmp != null)
                    {
                        instance.ScopeConcept = _tmp;
                        context.JsonContext.WritePropertyUtil(w, "scopeConceptModel",  instance.ScopeConcept, context, false);
                    }
                    else 
                    {
                        context.RegisterMissTarget("scopeConceptModel", instance.Key.GetValueOrDefault());
                    }
                }
        }
        else 
        {
            context.JsonContext.WritePropertyUtil(w, "scopeConceptModel",  instance.ScopeConcept, context, false);
        }
    }

    
    if (context.ShouldSerialize("creationTimeModel")) {
        // CreationTime has no null check here, so when this property is requested it is always
        // written, even if it was never set.
        context.JsonContext.WritePropertyUtil(w, "creationTimeModel",  instance.CreationTime, context, false);
    }

    
    if (context.ShouldSerialize("creationTime")) {
        // The string form of the creation time is written separately under "creationTime", and
        // only when it is not null.
        if(instance.CreationTimeXml == null) 
            {
                // Serialize nothing
            } else { 
            context.JsonContext.WritePropertyUtil(w, "creationTime",  instance.CreationTimeXml, context, false);
        } 
    }

    
    // ObsoletionTime is nullable, so this model form is left out for objects that were never
    // obsoleted.
    if (context.ShouldSerialize("obsoletionTimeModel")) {
        if(!instance.ObsoletionTime.HasValue) 
            {
                // Serialize nothing
            } else { 
            context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel",  instance.ObsoletionTime, context, false);
        } 
    }

    
    if (context.ShouldSerialize("obsoletionTime")) {
        if(instance.ObsoletionTimeXml == null) 
            {
                // Serialize nothing
            } else { 
            context.JsonContext.WritePropertyUtil(w, "obsoletionTime",  instance.ObsoletionTimeXml, context, false);
        } 
    }

    
    // Provenance objects follow the same load-on-demand pattern as the concepts. A successful load
    // is also assigned back onto the instance.
    if (context.ShouldSerialize("createdByModel")) {
        if(instance.CreatedBy == null) 
        {
             if(instance.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel",instance.Key)) 
                {
                    var _tmp = instance.LoadProperty<SecurityProvenance>("CreatedBy");
                    if(_tmp != null)
                    {
                        instance.CreatedBy = _tmp;
                        context.JsonContext.WritePropertyUtil(w, "createdByModel",  instance.CreatedBy, context, false);
                    }
                    else 
                    {
                        context.RegisterMissTarget("createdByModel", instance.Key.GetValueOrDefault());
                    }
                }
        }
        else 
        {
            context.JsonContext.WritePropertyUtil(w, "createdByModel",  instance.CreatedBy, context, false);
        }
    }

    
    if (context.ShouldSerialize("obsoletedByModel")) {
        if(instance.ObsoletedBy == null) 
        {
             if(instance.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel",instance.Key)) 
                {
                    var _tmp = instance.LoadProperty<SecurityProvenance>("ObsoletedBy");
                    if(_tmp != null)
                    {
                        instance.ObsoletedBy = _tmp;
                        context.JsonContext.WritePropertyUtil(w, "obsoletedByModel",  instance.ObsoletedBy, context, false);
                    }
                    else 
                    {
                        context.RegisterMissTarget("obsoletedByModel", instance.Key.GetValueOrDefault());
                    }
                }
        }
        else 
        {
            context.JsonContext.WritePropertyUtil(w, "obsoletedByModel",  instance.ObsoletedBy, context, false);
        }
    }

    
    // createdBy and obsoletedBy carry only the provenance keys, while the "...Model" entries above
    // carry the full objects.
    if (context.ShouldSerialize("createdBy")) {
        if(!instance.CreatedByKey.HasValue) 
            {
                // Serialize nothing
            } else { 
            context.JsonContext.WritePropertyUtil(w, "createdBy",  instance.CreatedByKey, context, false);
        } 
    }

    
    if (context.ShouldSerialize("obsoletedBy")) {
        if(!instance.ObsoletedByKey.HasValue) 
            {
                // Serialize nothing
            } else { 
            context.JsonContext.WritePropertyUtil(w, "obsoletedBy",  instance.ObsoletedByKey, context, false);
        } 
    }

    
    if (context.ShouldSerialize("id")) {
        if(!instance.Key.HasValue) 
            {
                // Serialize nothing
            } else { 
            // The instance Key is written under the JSON name "id".
            context.JsonContext.WritePropertyUtil(w, "id",  instance.Key, context, false);
        } 
    }

    
    if (context.ShouldSerialize("operation")) {
            // BatchOperation is written unconditionally whenever "operation" is requested.
            context.JsonContext.WritePropertyUtil(w, "operation",  instance.BatchOperation, context, false);
    }
    
        }

        /// <summary>
        /// De-serialize the specified object
        /// </summary>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // A fresh instance is built for every call. Properties missing from the JSON keep the
            // constructor's defaults.
            IdentifierType instance = new IdentifierType();

            // Create the quick data reader
            var depth = r.Depth;
            // depth is the reader depth at which the closing EndObject of this object will appear.
            // If the reader is on StartObject at depth 2, the end is also at depth 2. If it is on
            // a token one level inside, for example at depth 3, the decrement gives 2.
            if (r.TokenType != JsonToken.StartObject)
            {
                depth--;
            }

            // Each iteration should land on either a property name or the matching EndObject.
            // Every other token ends in the exception below.
            while (r.Read())
            {
                if (r.TokenType == JsonToken.PropertyName)
                {
                    // Member name so we want to
                    switch ((string)r.Value)
                    {
     // Each case first calls Read to move from the property name to its value. The value is then
     // read through the context with a child context naming the property and the instance as
     // parent.
     case "operation":
                                    r.Read();
                                    object operation = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, instance, context));
                                    // A null result leaves the default BatchOperation in place, so
                                    // a JSON null cannot clear it.
                                    if (operation != null)
                                    {
                                        instance.BatchOperation = (BatchOperationType)operation;
                                    }
                                    break;
case "id":
                                    r.Read();
                                    // The "id" value becomes Key, mirroring how Serialize writes
                                    // Key.
                                    object id = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, instance, context));
                                    if (id != null)
                                    {
                                        instance.Key = (Guid?)id;
                                    }
                                    break;
case "obsoletedBy":
                                    r.Read();
                                    object obsoletedBy = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, instance, context));
                                    if (obsoletedBy != null)
                                    {
                                        instance.ObsoletedByKey = (Guid?)obsoletedBy;
                                    }
                                    break;
case "createdBy":
                                    r.Read();
                                    object createdBy = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("createdBy", context.JsonContext, instance, context));
                                    if (createdBy != null)
                                    {
                                        instance.CreatedByKey = (Guid?)createdBy;
                                    }
                                    break;
case "obsoletedByModel":
                                    r.Read();
                                    // Nested provenance objects are read as full
                                    // SecurityProvenance values, separate from the key-only
                                    // createdBy and obsoletedBy cases.
                                    object obsoletedByModel = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, instance, context));
                                    if (obsoletedByModel != null)
                                    {
                                        instance.ObsoletedBy = (SecurityProvenance)obsoletedByModel;
                                    }
                                    break;
case "createdByModel":
                                    r.Read();
                                    object createdByModel = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, instance, context));
                                    if (createdByModel != null)
                                    {
                                        instance.CreatedBy = (SecurityProvenance)createdByModel;
                                    }
                                    break;
case "obsoletionTime":
                                    r.Read();
                                    // The string time forms are read as raw strings into the
                                    // ...Xml properties and are not parsed into DateTimeOffset
                                    // here.
                                    object obsoletionTime = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("obsoletionTime", context.JsonContext, instance, context));
                                    if (obsoletionTime != null)
                                    {
                                        instance.ObsoletionTimeXml = (String)obsoletionTime;
                                    }
                                    break;
case "obsoletionTimeModel":
                                    r.Read();
                                    object obsoletionTimeModel = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, instance, context));
                                    if (obsoletionTimeModel != null)
                                    {
                                        instance.ObsoletionTime = (DateTimeOffset?)obsoletionTimeModel;
                                    }
                                    break;
case "creationTime":
                                    r.Read();
                                    object creationTime = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("creationTime", context.JsonContext, instance, context));
                                    if (creationTime != null)
                                    {
                                        instance.CreationTimeXml = (String)creationTime;
                                    }
                                    break;
case "creationTimeModel":
                                    r.Read();
                                    // Unlike obsoletionTimeModel, this value is cast to the
                                    // non-nullable DateTimeOffset, matching the non-nullable
                                    // CreationTime.
                                    object creationTimeModel = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, instance, context));
                                    if (creationTimeModel != null)
                                    {
                                        instance.CreationTime = (DateTimeOffset)creationTimeModel;
                                    }
                                    break;
case "scopeConceptModel":
                                    r.Read();
                                    // Concept models are read whole through the context. A key
                                    // present under "scopeConcept" in the same JSON is stored
                                    // independently and is not checked against this object.
                                    object scopeConceptModel = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("scopeConceptModel", context.JsonContext, instance, context));
                                    if (scopeConceptModel != null)
                                    {
                                        instance.ScopeConcept = (Concept)scopeConceptModel;
                                    }
                                    break;
case "typeConceptModel":
                                    r.Read();
                                    object typeConceptModel = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("typeConceptModel", context.JsonContext, instance, context));
                                    if (typeConceptModel != null)
                                    {
                                        instance.TypeConcept = (Concept)typeConceptModel;
                                    }
                                    break;
case "typeConcept":
                                    r.Read();
                                    object typeConcept = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("typeConcept", context.JsonContext, instance, context));
                                    if (typeConcept != null)
                                    {
                                        instance.TypeConceptKey = (Guid?)typeConcept;
                                    }
                                    break;
case "scopeConcept":
                                    r.Read();
                                    object scopeConcept = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("scopeConcept", context.JsonContext, instance, context));
                                    if (scopeConcept != null)
                                    {
                                        instance.ScopeConceptKey = (Guid?)scopeConcept;
                                    }
                                    break;

                        // A "$type" property can switch to a subtype partway through the object.
                        case "$type":

                            // ReadAsString moves the reader onto the type name, so no separate
                            // Read is needed here.
                            var typeName = r.ReadAsString();
                            // The name is resolved against a fixed assembly name through the
                            // binder field.
                            var type = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.540.0, Culture=neutral, PublicKeyToken=null", typeName);
                            // When the bound type is exactly IdentifierType, reading simply
                            // continues with this instance.
                            if (type != typeof(IdentifierType)) {
                                var formatter = context.JsonContext.GetFormatter(type);
                                // The other type's formatter continues reading from the same
                                // reader position. Properties that came before "$type" have
                                // already been consumed and exist only on the local instance.
                                var retVal    = (IdentifierType)formatter.Deserialize(r, type, context);
                                // Both the subtype result and the partly filled local instance go
                                // to CopyObjectData before the subtype result is returned. This is
                                // how values read before "$type" can reach the returned object.
                                TormeRo.Core.ExtensionMethods.CopyObjectData(retVal, instance);
                                return retVal;
                            }
                            break;

                        default:
                            // Unknown property names are skipped together with their value, so
                            // extra JSON members are ignored rather than rejected.
                            r.Skip();
                            break;

                    }

                } else if (r.TokenType == JsonToken.EndObject && r.Depth == depth)
                {
                    // This is the normal exit. Only the EndObject at the recorded depth ends the
                    // loop, so EndObject tokens of nested objects read elsewhere are not mistaken
                    // for it.
                    return instance;
                }
                else
                {
                    // Any token other than a property name or the matching EndObject lands here,
                    // including an EndObject at a different depth.
                    throw new JsonSerializationException("JSON in invalid state");
                }
            }
            // Reached only when the reader has no more tokens before the closing EndObject, so a
            // truncated input returns whatever was read so far.
            return instance;
        }

        /// <summary>
        /// From simple value
        /// </summary>
        public object FromSimpleValue(object o)
        {
            // Always returns null, so this formatter offers no conversion from a scalar value into
            // an IdentifierType.
            return null;
        }

        /// <summary>
        /// Get simple value
        /// </summary>
        public object GetSimpleValue(object o)
        {
            // Always returns null, so an IdentifierType has no scalar form through this formatter
            // and is only written as an object through Serialize.
            return null;
        }

    }
}
