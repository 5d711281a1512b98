/*
 * Converts RelationshipValidationRule model objects to and from JSON for a formatter registry that
 * looks up formatters by type. Serialize writes one JSON property per model member, each gated by
 * context.ShouldSerialize, and pairs identifier properties such as "sourceClass" with object
 * properties such as "sourceClassModel". When an object property is unset but its key is present,
 * Serialize can ask the instance to load it on demand, store it on the instance and write it, or
 * register a miss with the context. Deserialize walks the reader token by token, fills a new rule
 * from recognised property names, and hands off to another formatter when "$type" names a
 * different type. The simple-value methods return null, so this type is only handled as a JSON
 * object.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using TormeRo.Core.Model;
using TormeRo.Core.Model.Interfaces;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel.Json;
using TormeRo.Core.ViewModel;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// A json serializer for the "RelationshipValidationRule" object
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class RelationshipValidationRuleViewModelSerializer : IJsonViewModelTypeFormatter
    {
        /// <summary>
        /// Type handled by this formatter
        /// </summary>
        public Type HandlesType
        {
            // Serialize casts to exactly this type and Deserialize constructs it, unless a "$type"
            // entry redirects reading to another formatter.
            get { return typeof(Model.DataTypes.RelationshipValidationRule); }
        }

        /// <summary>
        /// Serialize the object to the specified stream
        /// </summary>
        public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
        {
            // The null check comes before the cast so that o.GetType() in the catch block always
            // has an object to call on.
            if(o == null) throw new ArgumentNullException(nameof(o));
            Model.DataTypes.RelationshipValidationRule instance = null;
            // The explicit cast throws for any other runtime type, and the catch rewraps that
            // error as an ArgumentException with the original as its inner exception.
            try {
                instance = (Model.DataTypes.RelationshipValidationRule)o;
            }
            catch(Exception e) {
                throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(Model.DataTypes.RelationshipValidationRule)}", e);
            }
            // A nullable key with no value writes nothing at all, not a JSON null, so readers must
            // treat an absent "sourceClass" as "no key".
            if(context.ShouldSerialize("sourceClass")) { 
                if (!instance.SourceClassKey.HasValue)
                    {}
                else context.JsonContext.WritePropertyUtil(w, "sourceClass", instance.SourceClassKey, context, false);
            }
            // If SourceClass is already set, it is written directly. If it is null, a load is
            // attempted only when SourceClassKey has a value and the context asks for a forced
            // load. A successful load is written; a failed load is recorded as a miss. With no
            // key, nothing is written for this property.
            if(context.ShouldSerialize("sourceClassModel")) { 
                if(instance.SourceClass == null) {
                    // The && short-circuits, so ShouldForceLoad is never consulted for a rule that
                    // has no source class key.
                    if(instance.SourceClassKey.HasValue && context.ShouldForceLoad("sourceClassModel", instance.Key)) 
                    {
                        // The false argument is passed through to LoadProperty unchanged, and the
                        // loaded Concept comes back typed, so no further cast is needed.
                        var tvalue = instance.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("SourceClass", false);
                        if(tvalue != null) 
                        {
                            // The loaded value is stored on the instance before it is written, so
                            // serializing changes the object, and later reads of SourceClass see
                            // the loaded concept.
                            instance.SourceClass = tvalue;
                            context.JsonContext.WritePropertyUtil(w, "sourceClassModel", instance.SourceClass, context, false);
                        }
                        else
                        context.RegisterMissTarget("sourceClassModel", instance.Key.GetValueOrDefault());}
                }
                else
                context.JsonContext.WritePropertyUtil(w, "sourceClassModel", instance.SourceClass, context, false);
            }
            // This follows the same omit-when-absent rule as "sourceClass", applied to
            // TargetClassKey.
            if(context.ShouldSerialize("targetClass")) { 
                if (!instance.TargetClassKey.HasValue)
                    {}
                else context.JsonContext.WritePropertyUtil(w, "targetClass", instance.TargetClassKey, context, false);
            }
            // This is the same load-or-miss sequence as "sourceClassModel", using the TargetClass
            // property name.
            if(context.ShouldSerialize("targetClassModel")) { 
                if(instance.TargetClass == null) {
                    if(instance.TargetClassKey.HasValue && context.ShouldForceLoad("targetClassModel", instance.Key)) 
                    {
                        var tvalue = instance.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("TargetClass", false);
                        if(tvalue != null) 
                        {
                            instance.TargetClass = tvalue;
                            context.JsonContext.WritePropertyUtil(w, "targetClassModel", instance.TargetClass, context, false);
                        }
                        else
                        context.RegisterMissTarget("targetClassModel", instance.Key.GetValueOrDefault());}
                }
                else
                context.JsonContext.WritePropertyUtil(w, "targetClassModel", instance.TargetClass, context, false);
            }
            // RelationshipTypeKey is a plain Guid, so it has no presence check and is written
            // whenever selected, even when it equals Guid.Empty.
            if(context.ShouldSerialize("relationshipType")) 
                context.JsonContext.WritePropertyUtil(w, "relationshipType", instance.RelationshipTypeKey, context, false);
            if(context.ShouldSerialize("relationshipTypeModel")) { 
                if(instance.RelationshipType == null) {
                    // Because the key is not nullable, "no key" is detected by comparing it to
                    // Guid.Empty instead of checking HasValue.
                    if(instance.RelationshipTypeKey != Guid.Empty && context.ShouldForceLoad("relationshipTypeModel", instance.Key)) 
                    {
                        var tvalue = instance.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("RelationshipType", false);
                        if(tvalue != null) 
                        {
                            instance.RelationshipType = tvalue;
                            context.JsonContext.WritePropertyUtil(w, "relationshipTypeModel", instance.RelationshipType, context, false);
                        }
                        else
                        context.RegisterMissTarget("relationshipTypeModel", instance.Key.GetValueOrDefault());}
                }
                else
                context.JsonContext.WritePropertyUtil(w, "relationshipTypeModel", instance.RelationshipType, context, false);
            }
            // The JSON name "appliesTo" is fed from the AppliesToXml string, and a null string
            // omits the property.
            if(context.ShouldSerialize("appliesTo")) { 
                if(instance.AppliesToXml == null)
                {}
                else context.JsonContext.WritePropertyUtil(w, "appliesTo", instance.AppliesToXml, context, false);
            }
            // A null description is left out entirely rather than written as null.
            if(context.ShouldSerialize("description")) { 
                if(instance.Description == null)
                {}
                else context.JsonContext.WritePropertyUtil(w, "description", instance.Description, context, false);
            }
            // CreationTime has no null check and is written whenever selected, while the string
            // form under "creationTime" is omitted when null.
            if(context.ShouldSerialize("creationTimeModel")) 
                context.JsonContext.WritePropertyUtil(w, "creationTimeModel", instance.CreationTime, context, false);
            if(context.ShouldSerialize("creationTime")) { 
                if(instance.CreationTimeXml == null)
                {}
                else context.JsonContext.WritePropertyUtil(w, "creationTime", instance.CreationTimeXml, context, false);
            }
            // The object form of the obsoletion time is nullable, so an unobsoleted rule writes no
            // "obsoletionTimeModel".
            if(context.ShouldSerialize("obsoletionTimeModel")) { 
                if (!instance.ObsoletionTime.HasValue)
                    {}
                else context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", instance.ObsoletionTime, context, false);
            }
            // This string form is written independently of the one above, so either, both or
            // neither may appear in the output.
            if(context.ShouldSerialize("obsoletionTime")) { 
                if(instance.ObsoletionTimeXml == null)
                {}
                else context.JsonContext.WritePropertyUtil(w, "obsoletionTime", instance.ObsoletionTimeXml, context, false);
            }
            // This applies the same load-or-miss sequence as the concept properties, but loads a
            // SecurityProvenance through the "CreatedBy" property name.
            if(context.ShouldSerialize("createdByModel")) { 
                if(instance.CreatedBy == null) {
                    if(instance.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", instance.Key)) 
                    {
                        var tvalue = instance.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("CreatedBy", false);
                        if(tvalue != null) 
                        {
                            instance.CreatedBy = tvalue;
                            context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false);
                        }
                        else
                        context.RegisterMissTarget("createdByModel", instance.Key.GetValueOrDefault());}
                }
                else
                context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false);
            }
            // This mirrors "createdByModel" for the provenance that obsoleted the rule, keyed on
            // ObsoletedByKey.
            if(context.ShouldSerialize("obsoletedByModel")) { 
                if(instance.ObsoletedBy == null) {
                    if(instance.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", instance.Key)) 
                    {
                        var tvalue = instance.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("ObsoletedBy", false);
                        if(tvalue != null) 
                        {
                            instance.ObsoletedBy = tvalue;
                            context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false);
                        }
                        else
                        context.RegisterMissTarget("obsoletedByModel", instance.Key.GetValueOrDefault());}
                }
                else
                context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false);
            }
            // The order of these writes sets the JSON property order, so "createdBy" follows both
            // provenance model entries rather than sitting next to "createdByModel".
            if(context.ShouldSerialize("createdBy")) { 
                if (!instance.CreatedByKey.HasValue)
                    {}
                else context.JsonContext.WritePropertyUtil(w, "createdBy", instance.CreatedByKey, context, false);
            }
            if(context.ShouldSerialize("obsoletedBy")) { 
                if (!instance.ObsoletedByKey.HasValue)
                    {}
                else context.JsonContext.WritePropertyUtil(w, "obsoletedBy", instance.ObsoletedByKey, context, false);
            }
            // The rule's own Key is written as "id" and is omitted when the rule has no key yet.
            if(context.ShouldSerialize("id")) { 
                if (!instance.Key.HasValue)
                    {}
                else context.JsonContext.WritePropertyUtil(w, "id", instance.Key, context, false);
            }
            // BatchOperation has no presence check and is written whenever the context selects
            // "operation".
            if(context.ShouldSerialize("operation"))
                context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation, context, false);
        }

        /// <summary>
        /// Only the "$type" branch of Deserialize uses the binder, to turn a type name into a Type;
        /// each formatter instance owns its own binder.
        /// </summary>
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary>
        /// Deserialize from the specified JSON reader
        /// </summary>
        public Object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // Properties that do not appear in the JSON keep whatever values the parameterless
            // constructor gives them.
            var retVal = new Model.DataTypes.RelationshipValidationRule();
            // origDepth is the depth at which this object's closing EndObject will be seen. A
            // reader sitting on StartObject at depth 0 gives origDepth 0, and its EndObject is
            // also at depth 0.
            int origDepth = r.Depth;
            // When the caller has already moved past StartObject onto the first PropertyName (for
            // example at depth 1), the depth is one deeper than the closing brace, so it is
            // decremented back to 0.
            if(r.TokenType != JsonToken.StartObject) // we're already on the property
                origDepth--;

            // This single variable is shared by every case, and each case assigns it before
            // reading it, so no value carries over between properties.
            Object tvalue = null;

            // Each property case consumes its whole value, so the next Read lands on the following
            // property name or on a closing brace.
            while(r.Read())
            {
                // Only property names and the EndObject at origDepth are legal here. Any other
                // token, including an EndObject at a different depth, throws.
                if(r.TokenType == JsonToken.PropertyName)
                    switch(r.Value as String)
                    {

                        // "$type" is the only case that can stop reading this type and pass the
                        // rest of the reader to another formatter.
                        case "$type":
                            // ReadAsString consumes the type name's value. The binder resolves it
                            // against the fixed assembly name string shown.
                            var type = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            // On a different type, that type's formatter reads the remainder, and
                            // its result is returned instead; anything already set on retVal is
                            // discarded.
                            if(type != typeof(Model.DataTypes.RelationshipValidationRule))
                                return context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
                            // When the named type is this one, the value has already been
                            // consumed, so the loop simply continues with the next property.
                            break; // we aren't going to actually bother parsing the model type

                        case "sourceClass":
                            // This Read moves from the property name onto its value token, which
                            // ReadElementUtil then reads.
                            r.Read();
                            // Each value is read with a child context that names the property and
                            // carries retVal, so nested readers can see the object being built.
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(Guid?),
                                new JsonSerializationContext("sourceClass", context.JsonContext, retVal, context));
                            // A null result, whether from a JSON null or from an unreadable value,
                            // leaves SourceClassKey at its default.
                            if(tvalue != null)
                                retVal.SourceClassKey = (Guid?)tvalue;
                            break;

                        case "sourceClassModel":
                            r.Read();
                            // A nested object is read as a full Concept through the registry, so
                            // its own formatter handles its fields.
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(Model.DataTypes.Concept),
                                new JsonSerializationContext("sourceClassModel", context.JsonContext, retVal, context));
                            if(tvalue != null)
                                retVal.SourceClass = (Model.DataTypes.Concept)tvalue;
                            break;

                        case "targetClass":
                            r.Read();
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(Guid?),
                                new JsonSerializationContext("targetClass", context.JsonContext, retVal, context));
                            if(tvalue != null)
                                retVal.TargetClassKey = (Guid?)tvalue;
                            break;

                        case "targetClassModel":
                            r.Read();
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(Model.DataTypes.Concept),
                                new JsonSerializationContext("targetClassModel", context.JsonContext, retVal, context));
                            if(tvalue != null)
                                retVal.TargetClass = (Model.DataTypes.Concept)tvalue;
                            break;

                        case "relationshipType":
                            r.Read();
                            // This value is read as a non-nullable Guid, while the other key
                            // properties are read as Guid?, matching the property types they are
                            // assigned to.
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(Guid),
                                new JsonSerializationContext("relationshipType", context.JsonContext, retVal, context));
                            if(tvalue != null)
                                retVal.RelationshipTypeKey = (Guid)tvalue;
                            break;

                        case "relationshipTypeModel":
                            r.Read();
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(Model.DataTypes.Concept),
                                new JsonSerializationContext("relationshipTypeModel", context.JsonContext, retVal, context));
                            if(tvalue != null)
                                retVal.RelationshipType = (Model.DataTypes.Concept)tvalue;
                            break;

                        case "appliesTo":
                            r.Read();
                            // The JSON string for "appliesTo" is stored in AppliesToXml unchanged;
                            // any parsing happens in the model, not here.
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(String),
                                new JsonSerializationContext("appliesTo", context.JsonContext, retVal, context));
                            if(tvalue != null)
                                retVal.AppliesToXml = (String)tvalue;
                            break;

                        case "description":
                            r.Read();
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(String),
                                new JsonSerializationContext("description", context.JsonContext, retVal, context));
                            if(tvalue != null)
                                retVal.Description = (String)tvalue;
                            break;

                        case "creationTimeModel":
                            r.Read();
                            // This is read as a DateTimeOffset and assigned to CreationTime, while
                            // "creationTime" below sets the separate CreationTimeXml string.
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset),
                                new JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
                            if(tvalue != null)
                                retVal.CreationTime = (DateTimeOffset)tvalue;
                            break;

                        case "creationTime":
                            r.Read();
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(String),
                                new JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
                            if(tvalue != null)
                                retVal.CreationTimeXml = (String)tvalue;
                            break;

                        case "obsoletionTimeModel":
                            r.Read();
                            // Because this is read as nullable, a null token leaves ObsoletionTime
                            // unchanged rather than failing the cast.
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?),
                                new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
                            if(tvalue != null)
                                retVal.ObsoletionTime = (DateTimeOffset?)tvalue;
                            break;

                        case "obsoletionTime":
                            r.Read();
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(String),
                                new JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
                            if(tvalue != null)
                                retVal.ObsoletionTimeXml = (String)tvalue;
                            break;

                        case "createdByModel":
                            r.Read();
                            // The provenance object is read through the registry's formatter for
                            // SecurityProvenance and stored only when non-null.
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(Model.Security.SecurityProvenance),
                                new JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
                            if(tvalue != null)
                                retVal.CreatedBy = (Model.Security.SecurityProvenance)tvalue;
                            break;

                        case "obsoletedByModel":
                            r.Read();
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(Model.Security.SecurityProvenance),
                                new JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
                            if(tvalue != null)
                                retVal.ObsoletedBy = (Model.Security.SecurityProvenance)tvalue;
                            break;

                        case "createdBy":
                            r.Read();
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(Guid?),
                                new JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
                            if(tvalue != null)
                                retVal.CreatedByKey = (Guid?)tvalue;
                            break;

                        case "obsoletedBy":
                            r.Read();
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(Guid?),
                                new JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
                            if(tvalue != null)
                                retVal.ObsoletedByKey = (Guid?)tvalue;
                            break;

                        case "id":
                            r.Read();
                            // The "id" value becomes the rule's Key, so a JSON document with no
                            // "id" yields a rule whose Key keeps its constructor default.
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(Guid?),
                                new JsonSerializationContext("id", context.JsonContext, retVal, context));
                            if(tvalue != null)
                                retVal.Key = (Guid?)tvalue;
                            break;

                        case "operation":
                            r.Read();
                            // This value is read as BatchOperationType and cast back to that enum
                            // before assignment.
                            tvalue = context.JsonContext.ReadElementUtil(r, typeof(Model.DataTypes.BatchOperationType),
                                new JsonSerializationContext("operation", context.JsonContext, retVal, context));
                            if(tvalue != null)
                                retVal.BatchOperation = (Model.DataTypes.BatchOperationType)tvalue;
                            break;

                        default:
                            // Skip moves past an unknown property's entire value, including nested
                            // objects or arrays, so unrecognised members are ignored rather than
                            // rejected.
                            r.Skip();
                            break;
                    }
                else if(r.TokenType == JsonToken.EndObject && r.Depth == origDepth)
                    return retVal;
                else
                    throw new JsonSerializationException("JSON in invalid state");
            }
            // If the reader runs out of tokens before the closing brace, the partly filled rule is
            // returned without error.
            return retVal;
        }

        /// <summary>
        /// Returns null as this doesn't serialize as simple values
        /// </summary>
        public object FromSimpleValue(Object o)
        {
            // FromSimpleValue returns null for any input, since this type has no scalar form to
            // rebuild from.
            return null;
        }

        /// <summary>
        /// Returns null as this is never a simple value
        /// </summary>
        public object GetSimpleValue(Object o)
        {
            // GetSimpleValue likewise returns null for any input, so the rule is always written as
            // a full object.
            return null;
        }
    }
}
