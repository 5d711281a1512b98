/*
 * Converts EntityAddress objects to and from JSON view-model form, following the same
 * property-by-property pattern as the component formatter. Serialize writes each property the
 * context's ShouldSerialize selects, leaves out unset keys and a null external id, and can load
 * the address use concept, the component list or the source entity on demand. A loaded source
 * entity passes through ApplyPrivacyPolicies before it is stored and written. Deserialize fills a
 * new EntityAddress from known property names, reads components as a list of
 * EntityAddressComponent, and hands off to another formatter when $type names a different type.
 * The simple-value conversions always return null.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Entities;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// Entity address view model serializer.
    /// An Entity address view model serializer that preserves the structure of the EntityAddress bean - This 
    /// formatter does not take the polymorphism into mind, rather if you desire a polymorphic formatter for the bean 
    /// then you should use the formatter maintained in the TormeRo.Core.Model library.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class EntityAddressViewModelSerializer : IJsonViewModelTypeFormatter
    {
        /// <summary>
        /// Handlestype
        /// </summary>
        public Type HandlesType
        {
            get
            {
                // The type this formatter reports it serializes; an incoming $type naming another
                // type is handed to that type's formatter by Deserialize.
                return typeof(EntityAddress);
            }
        }
        /// <summary>
        /// Serializes to the specified JSON stream the object / value provided.
        /// </summary>
        public void Serialize(JsonWriter w, Object o, JsonSerializationContext context)
        {
            // A null address is rejected with ArgumentNullException before the cast is tried.
            if (o == null) throw new ArgumentNullException(nameof(o));
            EntityAddress me = null;
            try
            {
                // An explicit cast throws InvalidCastException for other types, which is rewrapped
                // below as an ArgumentException naming the given and expected types.
                me = (EntityAddress)o;
            }
            catch (Exception e)
            {
                throw new ArgumentException(String.Format("Invalid type {0} provided, expected {1}", o.GetType(), typeof(EntityAddress)), e);
            }


            // Translate useModel.
            if (context.ShouldSerialize("useModel"))
            {
                if (me.AddressUse == null)
                {
                    if (me.AddressUseKey.HasValue)
                    {

                        // The use concept is loaded only when the object lacks it, holds a use
                        // key, and the context requests a force-load for this object's key.
                        if (context.ShouldForceLoad("useModel", me.Key))
                        {
                            var resolve = me.LoadProperty<Concept>("AddressUse");
                            // A null load result is recorded as a miss under the object's key, or
                            // under Guid.Empty when the address has no key.
                            if (resolve != null)
                            {
                                // Serializing writes the loaded concept back onto the input
                                // address, so the caller's object changes as a side effect.
                                me.AddressUse = resolve;
                                context.JsonContext.WritePropertyUtil(w, "useModel", me.AddressUse, context, false);
                            }
                            else context.RegisterMissTarget("useModel", me.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "useModel", me.AddressUse, context, false);
                }
            }
            // Serializer for External Id
            if (context.ShouldSerialize("externId"))
            {
                // Only a null external key is left out; default(string) is null, so an empty
                // string is still written.
                if (me.ExternalKey == default(string)) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "externId", me.ExternalKey, context, false);
                }
            }
            // Serializer for Address Use Key
            if (context.ShouldSerialize("use"))
            {
                // An address with no use key gets no "use" property rather than a JSON null.
                if (!me.AddressUseKey.HasValue) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "use", me.AddressUseKey, context, false);
                }
            }
            // Translate component.
            if (context.ShouldSerialize("component"))
            {
                // A null list and an empty list are treated alike: both are candidates for loading
                // rather than being written.
                if (me.Component == null || me.Component.Count == 0)
                {
                    // Components are loaded through the address's own key rather than through a
                    // separate reference key, so an address without a key never loads them.
                    if (me.Key.HasValue)
                    {

                        if (context.ShouldForceLoad("component", me.Key.Value))
                        {
                            // ToList runs the collection load once, so the count check and the
                            // write below use the same materialized items.
                            var resolve = me.LoadCollection<EntityAddressComponent>("Component").ToList();
                            // An empty load result is recorded as a miss rather than written. An
                            // address with no components therefore never gets a "component"
                            // property, even as an empty array.
                            if (resolve.Count > 0)
                            {
                                me.Component = resolve;
                                context.JsonContext.WritePropertyUtil(w, "component", me.Component, context, false);
                            }
                            else context.RegisterMissTarget("component", me.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    // Components already present on the object are written directly, without
                    // consulting ShouldForceLoad.
                    context.JsonContext.WritePropertyUtil(w, "component", me.Component, context, false);
                }
            }
            // Serializer for ModifiedOn
            if (context.ShouldSerialize("modifiedOn"))
            {
                // ModifiedOn is written whenever it is selected, with no check for a default
                // value.
                context.JsonContext.WritePropertyUtil(w, "modifiedOn", me.ModifiedOn, context, false);
            }
            // Serializer for Entity Source Key
            if (context.ShouldSerialize("source"))
            {
                // An address without a source key gets no "source" property.
                if (!me.SourceEntityKey.HasValue) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "source", me.SourceEntityKey, context, false);
                }
            }
            // Translate SourceEntity.
            if (context.ShouldSerialize("sourceModel"))
            {
                if (me.SourceEntity == null)
                {
                    if (me.SourceEntityKey.HasValue)
                    {

                        // Unlike the component case, the nullable key itself is passed to
                        // ShouldForceLoad here, so an address with no key can still reach this
                        // check.
                        if (context.ShouldForceLoad("sourceModel", me.Key))
                        {
                            // The source is loaded as a general Entity and passed through
                            // ApplyPrivacyPolicies, and that result is what gets stored on the
                            // address and written.
                            var resolve = me.LoadProperty<Entity>("SourceEntity").ApplyPrivacyPolicies();
                            if (resolve != null)
                            {
                                me.SourceEntity = resolve;
                                context.JsonContext.WritePropertyUtil(w, "sourceModel", me.SourceEntity, context, false);
                            }
                            else context.RegisterMissTarget("sourceModel", me.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "sourceModel", me.SourceEntity, context, false);
                }
            }
            // Serializer for Key
            if (context.ShouldSerialize("id"))
            {
                // No "id" property is written for an address that has no key yet.
                if (!me.Key.HasValue) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "id", me.Key, context, false);
                }
            }
            // Serializer for BatchOperation
            if (context.ShouldSerialize("operation"))
            {
                // The batch operation is always written when selected, even at its default value.
                context.JsonContext.WritePropertyUtil(w, "operation", me.BatchOperation, context, false);
            }
        }

        // Binder
        readonly ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary>
        /// Deserialize the specified JSON
        /// </summary>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // Create the object only if in the correct root
            EntityAddress retVal = new EntityAddress();
            // The depth of the object's closing brace. It is taken directly when the reader is on
            // StartObject, and one less when the reader is already inside the object, as happens
            // after a handoff from a $type property.
            var startDepth = r.Depth;
            if (r.TokenType != JsonToken.StartObject)
                startDepth -= 1;
            // Read and on the current property name we want to set the appropriate value
            object o = null;
            // Each branch must leave the reader on the last token of its value, so that the next
            // Read reaches a property name or the closing brace; anything else throws below.
            while (r.Read())
            {
                if (r.TokenType == JsonToken.PropertyName)
                    switch (r.Value as string)
                    {
                        case "$type":
                            // A $type naming a different type hands the rest of the object to that
                            // type's formatter. Its result must derive from EntityAddress, or the
                            // cast throws, and any properties already read into retVal are
                            // dropped.
                            var type = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            if (type != typeof(EntityAddress))
                                return (EntityAddress)context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
                            break;
                        case "useModel":
                            // Every case advances onto the value, reads it with a child context
                            // named after the property and parented on retVal, and assigns only
                            // non-null results, so a JSON null leaves the default in place.
                            r.Read();
                            o = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("useModel", context.JsonContext, retVal, context));
                            if (o != null)
                                retVal.AddressUse = (Concept)o;
                            break;
                        case "externId":
                            r.Read();
                            o = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("externId", context.JsonContext, retVal, context));
                            if (o != null)
                                retVal.ExternalKey = (string)o;
                            break;
                        case "use":
                            r.Read();
                            o = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("use", context.JsonContext, retVal, context));
                            if (o != null)
                                retVal.AddressUseKey = (Guid?)o;
                            break;
                        case "component":
                            r.Read();
                            // The component array is read as a List of EntityAddressComponent, so
                            // each element is read as a component.
                            o = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<EntityAddressComponent>), new JsonSerializationContext("component", context.JsonContext, retVal, context));
                            if (o != null)
                                retVal.Component = (System.Collections.Generic.List<EntityAddressComponent>)o;
                            break;
                        case "source":
                            r.Read();
                            o = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("source", context.JsonContext, retVal, context));
                            if (o != null)
                                retVal.SourceEntityKey = (Guid?)o;
                            break;
                        case "sourceModel":
                            r.Read();
                            // The source is read as a general Entity, mirroring the type used when
                            // loading it during serialization.
                            o = context.JsonContext.ReadElementUtil(r, typeof(Entity), new JsonSerializationContext("sourceModel", context.JsonContext, retVal, context));
                            if (o != null)
                                retVal.SourceEntity = (Entity)o;
                            break;
                        case "id":
                            r.Read();
                            o = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
                            if (o != null)
                                retVal.Key = (Guid?)o;
                            break;
                        case "operation":
                            r.Read();
                            o = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
                            if (o != null)
                                retVal.BatchOperation = (BatchOperationType)o;
                            break;
                        default:
                            // Unknown property names are skipped along with their entire value.
                            r.Skip();
                            break;
                    }
                else if (r.TokenType == JsonToken.EndObject && r.Depth == startDepth)
                    return retVal;
                else throw new JsonSerializationException("JSON in invalid state");
            }
            // Reached only when the input ends before this object's closing brace; the partly
            // filled address is returned.
            return retVal;
        }
        /// <summary>
        /// Convert from a simple to complex object
        /// </summary>
        public object FromSimpleValue(object o)
        {
            // No simple form is defined for an address: any input gives null.
            return null;
        }
        /// <summary>
        /// Retrieve the simple value
        /// </summary>
        public object GetSimpleValue(object o)
        {
            // Likewise, an address has no simple value, so null is returned for any input.
            return null;
        }
    }
}
