/*
 * Converts PatientEncounterArrangement objects to and from JSON view-model objects using a fixed
 * set of property names. Serialize asks the context whether to emit each property. For the two
 * model references it may load the related object on demand, store it on the instance and write
 * it, or record a miss if loading returns nothing. Deserialize reads tokens until the object
 * closes and sends each known property to the shared JSON context for typed reading. When "$type"
 * names a different type, it hands the rest of the object to that type's formatter. On input,
 * "modifiedOn" falls into the skipped default case.
 */
using Newtonsoft.Json;
using TormeRo.Core.Diagnostics;
using TormeRo.Core.Model;
using TormeRo.Core.Model.Acts;
using TormeRo.Core.Model.Attributes;
using TormeRo.Core.Model.Collection;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Entities;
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
    /// Patient encounter arrangement JSON formatter
    /// </summary>
    [ExcludeFromCodeCoverage]

    public class PatientEncounterArrangementViewModelSerializer : IJsonViewModelTypeFormatter
    {
        // Model binder for embedded types
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();
        /// <summary>
        /// Handles the specified types
        /// </summary>
        public Type HandlesType => typeof(PatientEncounterArrangement);
        /// <summary>
        /// Serialize the JSON value
        /// </summary>
        public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
        {
            // A null input is rejected here because the cast below would accept null and every
            // later property access would then fail.
            if (o == null) throw new ArgumentNullException(nameof(o));

            PatientEncounterArrangement instance = null;
            // A cast failure is rethrown as ArgumentException naming both the actual and expected
            // types, and the cast exception is kept as the inner exception.
            try { instance = (PatientEncounterArrangement)o; }
            catch (Exception e) { throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(PatientEncounterArrangement)}", e); }

            if (context.ShouldSerialize("type"))
            {
                // A null key leaves the property out of the output entirely rather than writing an
                // explicit JSON null.
                if (instance.ArrangementTypeKey == null) { }
                else context.JsonContext.WritePropertyUtil(w, "type", instance.ArrangementTypeKey, context, false);
            }
            if (context.ShouldSerialize("typeModel"))
            {
                if(instance.ArrangementType == null)
                {
                    // The related concept is fetched only when a key exists to load by and the
                    // context allows a forced load of this property for this owner key. Otherwise
                    // nothing is written for "typeModel".
                    if (instance.ArrangementTypeKey != null && context.ShouldForceLoad("typeModel", instance.Key))
                    {
                        var itm = instance.LoadProperty<Concept>("ArrangementType");
                        if(itm != null)
                        {
                            // The loaded concept is assigned to the instance before it is written,
                            // so the object being serialized now holds the fetched reference.
                            instance.ArrangementType = itm;
                            context.JsonContext.WritePropertyUtil(w, "typeModel", instance.ArrangementType, context, false);
                        }
                        else
                        {
                            // Records that "typeModel" could not be resolved for this owner.
                            // GetValueOrDefault gives Guid.Empty when the instance has no key.
                            context.RegisterMissTarget("typeModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "typeModel", instance.ArrangementType, context, false);
            }
            if (context.ShouldSerialize("startTime"))
            {
                // The time is written in its string form taken from StartTimeXml, not as a native
                // date value.
                if (instance.StartTimeXml == null) { }
                else context.JsonContext.WritePropertyUtil(w, "startTime", instance.StartTimeXml, context, false);
            }
            if (context.ShouldSerialize("stopTime"))
            {
                if (instance.StopTimeXml == null) { }
                else context.JsonContext.WritePropertyUtil(w, "stopTime", instance.StopTimeXml, context, false);
            }
            // Unlike the other properties, modifiedOn has no null guard and is written whenever
            // the context asks for it.
            if (context.ShouldSerialize("modifiedOn")) context.JsonContext.WritePropertyUtil(w, "modifiedOn", instance.ModifiedOn, context, false);
            if (context.ShouldSerialize("source"))
            {
                if (instance.SourceEntityKey == null) { }
                else context.JsonContext.WritePropertyUtil(w, "source", instance.SourceEntityKey, context, false);
            }
            if (context.ShouldSerialize("sourceModel"))
            {
                if(instance.SourceEntity == null)
                {
                    if (instance.SourceEntityKey != null && context.ShouldForceLoad("sourceModel", instance.Key))
                    {
                        // Privacy policies are applied to the loaded act before it is stored on
                        // the instance and written.
                        var itm = instance.LoadProperty<Act>("SourceEntity").ApplyPrivacyPolicies();
                        if(itm != null)
                        {
                            instance.SourceEntity = itm;
                            context.JsonContext.WritePropertyUtil(w, "sourceModel", instance.SourceEntity, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("sourceModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "sourceModel", instance.SourceEntity, context, false);
            }
            if (context.ShouldSerialize("id"))
            {
                if (instance.Key == null) { }
                else context.JsonContext.WritePropertyUtil(w, "id", instance.Key, context, false);
            }
            // The batch operation is written whenever requested, even when it holds the enum's
            // default value.
            if (context.ShouldSerialize("operation")) context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation, context, false);
        }
        /// <summary>
        /// Deserialize the specified stream
        /// </summary>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // Construct
            PatientEncounterArrangement retVal = new PatientEncounterArrangement();
            // The end of this object is found by comparing depths. If the reader is on
            // StartObject, that depth is the object's own. Otherwise the reader is already inside
            // the object, so the target is one level up. For example, when this method is reached
            // from another formatter's "$type" case, the reader is on the $type value at depth 1
            // of an object that began at depth 0, so the target becomes 0.
            var viewModelObjectDepth = r.Depth;

            if (!(r.TokenType == JsonToken.StartObject))
                --viewModelObjectDepth;

            object parm = null;
            // Each iteration expects a property name at this object's level. Nested values are
            // consumed by ReadElementUtil or Skip, so the reader is back at this level before the
            // next token.
            while (r.Read())
            {
                if (r.TokenType == JsonToken.PropertyName)
                {
                    switch (r.Value as String)
                    {

                        case "$type":
                            // If the bound type differs, the remaining tokens go to that type's
                            // formatter and its result is cast here. The bound type must therefore
                            // be PatientEncounterArrangement or a subclass. Any properties already
                            // read into retVal are dropped.
                            var type = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            if (type != typeof(PatientEncounterArrangement))
                            {
                                return (PatientEncounterArrangement)context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
                            }
                            else
                                continue;
                        case "type":
                            // The reader moves from the property name onto its value before
                            // reading. Each read gets a child context naming the property, with
                            // retVal as its owner.
                            r.Read();
                            parm = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("type", context.JsonContext, retVal, context));
                            // A null result leaves the value the constructor gave, so an explicit
                            // JSON null cannot clear the property.
                            if (parm != null)
                            {
                                retVal.ArrangementTypeKey = (Guid?)parm;
                            }
                            break;
                        case "typeModel":
                            r.Read();
                            parm = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("typeModel", context.JsonContext, retVal, context));
                            if (parm != null)
                            {
                                retVal.ArrangementType = (Concept)parm;
                            }
                            break;
                        case "startTime":
                            r.Read();
                            // The time is kept as the raw string and assigned to StartTimeXml; no
                            // date parsing happens in this method.
                            parm = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("startTime", context.JsonContext, retVal, context));
                            if (parm != null)
                            {
                                retVal.StartTimeXml = (String)parm;
                            }
                            break;
                        case "stopTime":
                            r.Read();
                            parm = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("stopTime", context.JsonContext, retVal, context));
                            if (parm != null)
                            {
                                retVal.StopTimeXml = (String)parm;
                            }
                            break;
                        case "source":
                            r.Read();
                            parm = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("source", context.JsonContext, retVal, context));
                            if (parm != null)
                            {
                                retVal.SourceEntityKey = (Guid?)parm;
                            }
                            break;
                        case "sourceModel":
                            r.Read();
                            // The nested object is read as an Act by whichever formatter the JSON
                            // context supplies for that type.
                            parm = context.JsonContext.ReadElementUtil(r, typeof(Act), new JsonSerializationContext("sourceModel", context.JsonContext, retVal, context));
                            if (parm != null)
                            {
                                retVal.SourceEntity = (Act)parm;
                            }
                            break;
                        case "id":
                            r.Read();
                            parm = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
                            if (parm != null)
                            {
                                retVal.Key = (Guid?)parm;
                            }
                            break;
                        case "operation":
                            r.Read();
                            // The value is converted to BatchOperationType by ReadElementUtil and
                            // then cast back from object.
                            parm = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
                            if (parm != null)
                            {
                                retVal.BatchOperation = (BatchOperationType)parm;
                            }
                            break;
                        default:
                            // Unrecognised properties are skipped together with any nested
                            // content, so extra fields do not break reading.
                            r.Skip();
                            break;
                    }
                }
                else if (r.TokenType == JsonToken.EndObject && r.Depth == viewModelObjectDepth)
                    return retVal;
                else
                    throw new JsonSerializationException("JSON in invalid state");
            }
            // Reached only if the reader runs out of tokens before this object's closing brace, in
            // which case the partly filled object is returned.
            return retVal;
        }
        /// <summary>
        /// From simple value is not supported
        /// </summary>
        public object FromSimpleValue(object o)
        {
        	// This type has no simple scalar form, so any input yields null.
        	return null;
        }
        /// <summary>
        /// To simple value is not supported
        /// </summary>
        public object GetSimpleValue(object o)
        {
        	// This always returns null, so callers cannot turn this type into a single value.
        	return null;
        }
    }
}
