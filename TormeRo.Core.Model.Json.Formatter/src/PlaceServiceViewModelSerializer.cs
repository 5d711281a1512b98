/*
 * Converts PlaceService entities to and from JSON with Json.NET, writing and reading each property
 * under a fixed JSON name. Serialize writes only the properties the serialization context allows.
 * Before writing the service concept or source entity, it can load them from their keys, and it
 * records a miss when nothing loads. Deserialize walks the tokens of one object and dispatches on
 * each property name, handing each value to the shared JSON context to read. When a "$type" names
 * a different type, it reroutes to that type's formatter, using the binder field to resolve the
 * name.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.Entities;
using TormeRo.Core.Model.Interfaces;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// Represents a Json.Net formatter that is capable of serializing and deserializing instances of place.PlaceService
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class PlaceServiceViewModelSerializer : IJsonViewModelTypeFormatter
    {

        /// <summary>
        /// Gets the type handled by this serializer
        /// </summary>
        public Type HandlesType
        {
            get
            {
                // Deserialize checks any bound "$type" against this same type to decide whether to
                // hand off to another formatter.
                return typeof(Core.Model.Entities.PlaceService);
            }
        }

        /// <summary>
        /// Serialize the instance to the JSON stream
        /// </summary>
        public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
        {
            // The null check comes before the cast because casting null would succeed and only
            // fail later on the first property access.
            if (o == null)
                throw new ArgumentNullException(nameof(o));

            Core.Model.Entities.PlaceService instance;
            // A direct cast throws InvalidCastException for a wrong type; it is rethrown as
            // ArgumentException naming both types, with the original as the inner exception.
            try
            {
                instance = (Core.Model.Entities.PlaceService)o;
            }
            catch (Exception e)
            {
                throw new ArgumentException(String.Format("Invalid type {0} provided, expected {1}", o.GetType(), typeof(Core.Model.Entities.PlaceService)), e);
            }
            // The load branch runs only when the model is wanted, is not already present, has a
            // key to load by, and the context allows a forced load for this instance. If the load
            // returns null, a miss is registered under the instance key, or under Guid.Empty when
            // Key is null, and nothing is written.
            if (context.ShouldSerialize("serviceConceptModel") && instance.ServiceConcept == null && instance.ServiceConceptKey.HasValue && context.ShouldForceLoad("serviceConceptModel", instance.Key))
            {
                // The loaded concept is stored back on the instance, so later users of the same
                // object see it without loading again.
                var iServiceConcept = instance.LoadProperty<Core.Model.DataTypes.Concept>("ServiceConcept"); if (iServiceConcept != null) { instance.ServiceConcept = iServiceConcept; context.JsonContext.WritePropertyUtil(w, "serviceConceptModel", instance.ServiceConcept, context); }
                else { context.RegisterMissTarget("serviceConceptModel", instance.Key.GetValueOrDefault()); }
            }
            else if (context.ShouldSerialize("serviceConceptModel") && instance.ServiceConcept != null)
                context.JsonContext.WritePropertyUtil(w, "serviceConceptModel", instance.ServiceConcept, context);
            if (context.ShouldSerialize("externId") && null != instance.ExternalKey)
                context.JsonContext.WritePropertyUtil(w, "externId", instance.ExternalKey, context);
            // The key is written independently of the model above, so both "serviceConcept" and
            // "serviceConceptModel" can appear in the output.
            if (context.ShouldSerialize("serviceConcept") && instance.ServiceConceptKey != null)
                context.JsonContext.WritePropertyUtil(w, "serviceConcept", instance.ServiceConceptKey, context);
            if (context.ShouldSerialize("serviceSchedule") && null != instance.ServiceSchedule)
                context.JsonContext.WritePropertyUtil(w, "serviceSchedule", instance.ServiceSchedule, context);
            // ModifiedOn is written with no null test, so it appears whenever the context allows
            // it.
            if (context.ShouldSerialize("modifiedOn"))
                context.JsonContext.WritePropertyUtil(w, "modifiedOn", instance.ModifiedOn, context);
            if (context.ShouldSerialize("source") && instance.SourceEntityKey != null)
                context.JsonContext.WritePropertyUtil(w, "source", instance.SourceEntityKey, context);
            // This is the same load-or-write pattern as the service concept. Here the loaded
            // entity passes through ApplyPrivacyPolicies before the null test, so a null from that
            // step also counts as a miss.
            if (context.ShouldSerialize("sourceModel") && instance.SourceEntity == null && instance.SourceEntityKey.HasValue && context.ShouldForceLoad("sourceModel", instance.Key))
            {
                var iSourceEntity = instance.LoadProperty<Core.Model.Entities.Entity>("SourceEntity").ApplyPrivacyPolicies(); if (iSourceEntity != null) { instance.SourceEntity = iSourceEntity; context.JsonContext.WritePropertyUtil(w, "sourceModel", instance.SourceEntity, context); }
                else { context.RegisterMissTarget("sourceModel", instance.Key.GetValueOrDefault()); }
            }
            else if (context.ShouldSerialize("sourceModel") && instance.SourceEntity != null)
                context.JsonContext.WritePropertyUtil(w, "sourceModel", instance.SourceEntity, context);
            if (context.ShouldSerialize("id") && instance.Key != null)
                context.JsonContext.WritePropertyUtil(w, "id", instance.Key, context);
            // The batch operation is written whenever allowed, even at its default value.
            if (context.ShouldSerialize("operation"))
                context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation, context);
        }

        /// <summary>
        /// One binder per formatter instance, used only to resolve "$type" names during
        /// Deserialize.
        /// </summary>
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();
        /// <summary>
        /// Deserialize the object from the stream
        /// </summary>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            var instance = new Core.Model.Entities.PlaceService();
            // If the reader is on StartObject at depth d, its matching EndObject is also at d. If
            // the reader is already past it, for example on the first property name at depth d+1,
            // the decrement gives d.
            var depth = r.Depth;
            if (r.TokenType != JsonToken.StartObject)
                depth--;
            // Shared by every case; each case overwrites it before testing it.
            Object tValue = null;
            // Property names are dispatched. An EndObject at the recorded depth ends the object,
            // and any other token throws.
            while (r.Read())
            {
                if (r.TokenType == JsonToken.PropertyName)
                {
                    switch ((string)r.Value)
                    {
                        case "$type":
                            // The type name is bound with a fixed assembly name. If it resolves to
                            // another type, the rest of the object is read by that type's
                            // formatter. The result is cast to PlaceService, so the bound type
                            // must be PlaceService or derive from it.
                            var type = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            if (type != typeof(Core.Model.Entities.PlaceService))
                                return (Core.Model.Entities.PlaceService)context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
                            break;
                        case "serviceConceptModel":
                            // Moves the reader from the property name onto its value before
                            // ReadElementUtil. The child context is named after the property and
                            // has this instance as its parent.
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.DataTypes.Concept), new JsonSerializationContext("serviceConceptModel", context.JsonContext, instance, context));
                            // A null result leaves the property at its constructor default, so a
                            // JSON null never clears a value.
                            if (tValue != null)
                                instance.ServiceConcept = (Core.Model.DataTypes.Concept)tValue;
                            break;
                        case "externId":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("externId", context.JsonContext, instance, context));
                            if (tValue != null)
                                instance.ExternalKey = (string)tValue;
                            break;
                        case "serviceConcept":
                            r.Read();
                            // Keys are read as Guid? and stored only when non-null, matching the
                            // null test Serialize uses when writing them.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("serviceConcept", context.JsonContext, instance, context));
                            if (tValue != null)
                                instance.ServiceConceptKey = (Guid?)tValue;
                            break;
                        case "serviceSchedule":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("serviceSchedule", context.JsonContext, instance, context));
                            if (tValue != null)
                                instance.ServiceSchedule = (string)tValue;
                            break;
                        case "source":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("source", context.JsonContext, instance, context));
                            if (tValue != null)
                                instance.SourceEntityKey = (Guid?)tValue;
                            break;
                        case "sourceModel":
                            r.Read();
                            // The source entity is read as the base Entity type, and it can carry
                            // its own "$type" to select a more specific formatter.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.Entities.Entity), new JsonSerializationContext("sourceModel", context.JsonContext, instance, context));
                            if (tValue != null)
                                instance.SourceEntity = (Core.Model.Entities.Entity)tValue;
                            break;
                        case "id":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, instance, context));
                            if (tValue != null)
                                instance.Key = (Guid?)tValue;
                            break;
                        case "operation":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.DataTypes.BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, instance, context));
                            if (tValue != null)
                                instance.BatchOperation = (Core.Model.DataTypes.BatchOperationType)tValue;
                            break;
                        default:
                            // Skip consumes the whole value of an unknown property, including
                            // nested objects or arrays. Their tokens then never reach the
                            // invalid-state check.
                            r.Skip();
                            break;
                    }
                }
                else if (r.TokenType == JsonToken.EndObject && r.Depth == depth)
                    return instance;
                else
                    throw new JsonSerializationException("JSON in invalid state");
            }
            // Reached only when the reader runs out before the closing brace, returning whatever
            // was filled in so far.
            return instance;
        }

        /// <summary>
        /// Convert from simple representation
        /// </summary>
        public Object FromSimpleValue(Object o)
        {
            // This type has no simple-value form, so conversion always yields null.
            return null;
        }

        /// <summary>
        /// Get simple representation
        /// </summary>
        public Object GetSimpleValue(Object o)
        {
            // Returns null for any input, just as FromSimpleValue does.
            return null;
        }
    }
}
