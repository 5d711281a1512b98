/*
 * Converts TemplateDefinition objects to and from JSON view-model properties. Serialize writes the
 * descriptive text fields, the time values in both typed and string form, the provenance keys and
 * objects, and the id and operation. Each property is written only when ShouldSerialize selects
 * it, and most only when they hold a value. The updated, created and obsoleted provenance objects
 * can be loaded on demand when only their key is present; a load that returns nothing is recorded
 * through RegisterMissTarget. Deserialize reads the same property names into a new
 * TemplateDefinition, skips unknown names, and hands off to another formatter when $type binds to
 * a different type.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Json.Formatter;
using TormeRo.Core.Model.Security;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Diagnostics.CodeAnalysis;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// JSON VIEW MODEL Serializer for TemplateDefinition
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class TemplateDefinitionViewModelSerializer : IJsonViewModelTypeFormatter
    {
        /// <summary>
        /// Used only while reading a $type property, to bind the named type and decide whether
        /// another formatter should take over.
        /// </summary>
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary>
        /// Gets the handles type.
        /// </summary>
        /// <value>The handles type.</value>
        public Type HandlesType
        {
            get
            {
                // TemplateDefinition is the type this formatter reads and writes.
                return typeof(TemplateDefinition);
            }
        }

        /// <summary>
        /// Serialize the specified object
        /// </summary>
        public void Serialize(JsonWriter w, Object o, JsonSerializationContext context)
        {
            // Rejecting null first gives an error that names the parameter.
            if (o == null)
            {
                throw new ArgumentNullException(nameof(o));
            }

            TemplateDefinition instance = null;
            // A wrong runtime type makes the cast throw. It is rewrapped as an ArgumentException
            // naming the actual and expected types, with the cast failure kept as the inner
            // exception.
            try
            {
                instance = (TemplateDefinition)o;
            }
            catch (Exception ex)
            {
                 throw new ArgumentException(String.Format("Invalid type {0} provided, expected {1}", o.GetType(), typeof(TemplateDefinition)), ex);
            }

            // Write properties
            if(context.ShouldSerialize("mnemonic")) {
                // The text fields are checked only for null, so an empty string is still written.
                if(instance.Mnemonic == null)
                    {} // no-op
                else
                    context.JsonContext.WritePropertyUtil(w, "mnemonic", instance.Mnemonic, context);

            }

            if(context.ShouldSerialize("name")) {
                if(instance.Name == null)
                    {} // no-op
                else
                    context.JsonContext.WritePropertyUtil(w, "name", instance.Name, context);

            }

            if(context.ShouldSerialize("oid")) {
                if(instance.Oid == null)
                    {} // no-op
                else
                    context.JsonContext.WritePropertyUtil(w, "oid", instance.Oid, context);

            }

            if(context.ShouldSerialize("description")) {
                if(instance.Description == null)
                    {} // no-op
                else
                    context.JsonContext.WritePropertyUtil(w, "description", instance.Description, context);

            }

            if(context.ShouldSerialize("updatedTime")) {
                // updatedTime carries only the string form held in UpdatedTimeXml; no typed
                // updated-time property is written.
                if(instance.UpdatedTimeXml == null)
                    {} // no-op
                else
                    context.JsonContext.WritePropertyUtil(w, "updatedTime", instance.UpdatedTimeXml, context);

            }

            if(context.ShouldSerialize("updatedByModel")) {
                // Three outcomes. If UpdatedBy is already set, it is written as is. If it is null,
                // UpdatedByKey has a value and ShouldForceLoad approves for this instance's Key,
                // the object is loaded and written. Otherwise updatedByModel is left out.
                if(instance.UpdatedBy == null) {
                    if(instance.UpdatedByKey.HasValue && context.ShouldForceLoad("updatedByModel", instance.Key)) {
                        // The loaded object is stored back on the instance before writing, so
                        // Serialize changes the object it is given and later reads of UpdatedBy
                        // see the loaded value.
                        var loadResult = instance.LoadProperty<SecurityProvenance>("UpdatedBy");
                        if(loadResult != null) {
                            instance.UpdatedBy = loadResult;
                            context.JsonContext.WritePropertyUtil(w, "updatedByModel", instance.UpdatedBy, context);
                        }
                        else {
                            // A load that returns null writes nothing and records the miss against
                            // this instance's key, so the context can see which instance lacked
                            // its provenance object.
                            context.RegisterMissTarget("updatedByModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else {
                    context.JsonContext.WritePropertyUtil(w, "updatedByModel", instance.UpdatedBy, context);
                }

            }

            // updatedBy holds only the key and is decided independently of updatedByModel, so one
            // object can carry both the key and the full provenance object.
            if(context.ShouldSerialize("updatedBy")) {
                if(!instance.UpdatedByKey.HasValue)
                    {} // no-op
                else
                    context.JsonContext.WritePropertyUtil(w, "updatedBy", instance.UpdatedByKey, context);

            }

            if(context.ShouldSerialize("creationTimeModel")) {
                // CreationTime is non-nullable and written under creationTimeModel with no value
                // check. The string form is written separately under creationTime, so both can
                // appear together.
                context.JsonContext.WritePropertyUtil(w, "creationTimeModel", instance.CreationTime, context);
            }

            if(context.ShouldSerialize("creationTime")) {
                if(instance.CreationTimeXml == null)
                    {} // no-op
                else
                    context.JsonContext.WritePropertyUtil(w, "creationTime", instance.CreationTimeXml, context);

            }

            if(context.ShouldSerialize("obsoletionTimeModel")) {
                // ObsoletionTime is nullable; unlike creationTimeModel, this typed property is
                // left out when there is no value.
                if(instance.ObsoletionTime == null)
                    {} // no-op
                else
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", instance.ObsoletionTime, context);

            }

            if(context.ShouldSerialize("obsoletionTime")) {
                if(instance.ObsoletionTimeXml == null)
                    {} // no-op
                else
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTime", instance.ObsoletionTimeXml, context);

            }

            if(context.ShouldSerialize("createdByModel")) {
                // Same load-on-demand rule as updatedByModel, using CreatedBy and CreatedByKey. A
                // successful load also stays on the instance.
                if(instance.CreatedBy == null) {
                    if(instance.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", instance.Key)) {
                        var loadResult = instance.LoadProperty<SecurityProvenance>("CreatedBy");
                        if(loadResult != null) {
                            instance.CreatedBy = loadResult;
                            context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context);
                        }
                        else {
                            context.RegisterMissTarget("createdByModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else {
                    context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context);
                }

            }

            if(context.ShouldSerialize("obsoletedByModel")) {
                // Same load-on-demand rule again, for ObsoletedBy and ObsoletedByKey, with misses
                // recorded under obsoletedByModel.
                if(instance.ObsoletedBy == null) {
                    if(instance.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", instance.Key)) {
                        var loadResult = instance.LoadProperty<SecurityProvenance>("ObsoletedBy");
                        if(loadResult != null) {
                            instance.ObsoletedBy = loadResult;
                            context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context);
                        }
                        else {
                            context.RegisterMissTarget("obsoletedByModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else {
                    context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context);
                }

            }

            if(context.ShouldSerialize("createdBy")) {
                // The key properties createdBy and obsoletedBy are written whenever they hold a
                // value, whether or not the matching model property was written above.
                if(!instance.CreatedByKey.HasValue)
                    {} // no-op
                else
                    context.JsonContext.WritePropertyUtil(w, "createdBy", instance.CreatedByKey, context);

            }

            if(context.ShouldSerialize("obsoletedBy")) {
                if(!instance.ObsoletedByKey.HasValue)
                    {} // no-op
                else
                    context.JsonContext.WritePropertyUtil(w, "obsoletedBy", instance.ObsoletedByKey, context);

            }

            if(context.ShouldSerialize("id")) {
                // Key is a nullable Guid; id appears only when it holds a value.
                if(!instance.Key.HasValue)
                    {} // no-op
                else
                    context.JsonContext.WritePropertyUtil(w, "id", instance.Key, context);

            }

            if(context.ShouldSerialize("operation")) {
                // BatchOperation is written whenever the context selects it, with no value check.
                context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation, context);
            }

        }

        /// <summary>
        /// De-serialize the specified JSON object
        /// </summary>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // De-serialize

            var toReturn = new TemplateDefinition();
            // Depth at which this object's EndObject is expected. When the reader is not on
            // StartObject, such as after a $type hand-off from another formatter, the current
            // token lies one level inside the object, so the target is lowered by one.
            var finalDepth = r.Depth;

            if (r.TokenType != JsonToken.StartObject)
                finalDepth--;

            // Shared by every case; each case sets it before testing it.
            object tValue = null;
            // Every case consumes its full value, so each Read here should land on a property name
            // or the closing brace. Anything else throws as invalid JSON.
            while (r.Read())
            {
                if (r.TokenType == JsonToken.PropertyName)
                    switch ((String)r.Value)
                    {
                        case "$type":
                            // If the bound type differs from TemplateDefinition, that type's
                            // formatter continues from the current position. Its result is
                            // returned instead, and properties already read into this object are
                            // discarded.
                            var type = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            if(type != typeof(TemplateDefinition))
                                return context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
                            break;
                        case "mnemonic":
                            // Steps from the property name onto its value. The child context
                            // passed on names the property and carries the object under
                            // construction as its parent.
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("mnemonic", context.JsonContext, toReturn, context));
                            // A null value leaves the member as it was, so an explicit JSON null
                            // cannot clear Mnemonic; the same holds for every case below.
                            if (tValue != null)
                                toReturn.Mnemonic = (String)tValue;
                            break;
                        case "name":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("name", context.JsonContext, toReturn, context));
                            if (tValue != null)
                                toReturn.Name = (String)tValue;
                            break;
                        case "oid":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("oid", context.JsonContext, toReturn, context));
                            if (tValue != null)
                                toReturn.Oid = (String)tValue;
                            break;
                        case "description":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("description", context.JsonContext, toReturn, context));
                            if (tValue != null)
                                toReturn.Description = (String)tValue;
                            break;
                        case "updatedTime":
                            r.Read();
                            // updatedTime is read as a string into UpdatedTimeXml, matching how
                            // Serialize writes it.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("updatedTime", context.JsonContext, toReturn, context));
                            if (tValue != null)
                                toReturn.UpdatedTimeXml = (String)tValue;
                            break;
                        case "updatedByModel":
                            r.Read();
                            // The provenance objects are read as SecurityProvenance values, while
                            // their keys arrive separately under updatedBy, createdBy and
                            // obsoletedBy. Both can be present in one object.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("updatedByModel", context.JsonContext, toReturn, context));
                            if (tValue != null)
                                toReturn.UpdatedBy = (SecurityProvenance)tValue;
                            break;
                        case "updatedBy":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("updatedBy", context.JsonContext, toReturn, context));
                            if (tValue != null)
                                toReturn.UpdatedByKey = (Guid?)tValue;
                            break;
                        case "creationTimeModel":
                            r.Read();
                            // creationTimeModel fills the typed CreationTime and creationTime
                            // fills the string CreationTimeXml. When both appear, each is assigned
                            // to its own member in the order the JSON gives them.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, toReturn, context));
                            if (tValue != null)
                                toReturn.CreationTime = (DateTimeOffset)tValue;
                            break;
                        case "creationTime":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("creationTime", context.JsonContext, toReturn, context));
                            if (tValue != null)
                                toReturn.CreationTimeXml = (String)tValue;
                            break;
                        case "obsoletionTimeModel":
                            r.Read();
                            // The typed obsoletion time is read as a nullable DateTimeOffset,
                            // matching the nullable ObsoletionTime written by Serialize.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, toReturn, context));
                            if (tValue != null)
                                toReturn.ObsoletionTime = (DateTimeOffset?)tValue;
                            break;
                        case "obsoletionTime":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("obsoletionTime", context.JsonContext, toReturn, context));
                            if (tValue != null)
                                toReturn.ObsoletionTimeXml = (String)tValue;
                            break;
                        case "createdByModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, toReturn, context));
                            if (tValue != null)
                                toReturn.CreatedBy = (SecurityProvenance)tValue;
                            break;
                        case "obsoletedByModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, toReturn, context));
                            if (tValue != null)
                                toReturn.ObsoletedBy = (SecurityProvenance)tValue;
                            break;
                        case "createdBy":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("createdBy", context.JsonContext, toReturn, context));
                            if (tValue != null)
                                toReturn.CreatedByKey = (Guid?)tValue;
                            break;
                        case "obsoletedBy":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, toReturn, context));
                            if (tValue != null)
                                toReturn.ObsoletedByKey = (Guid?)tValue;
                            break;
                        case "id":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, toReturn, context));
                            if (tValue != null)
                                toReturn.Key = (Guid?)tValue;
                            break;
                        case "operation":
                            r.Read();
                            // The operation value is read as BatchOperationType and unboxed into
                            // BatchOperation.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, toReturn, context));
                            if (tValue != null)
                                toReturn.BatchOperation = (BatchOperationType)tValue;
                            break;
                        default:
                            // Skip on a property name also consumes its value, including nested
                            // structures, so unknown properties are ignored without disturbing the
                            // depth check.
                            r.Skip();
                            break;
                    }
                else if (r.TokenType == JsonToken.EndObject && r.Depth == finalDepth)
                    return toReturn;
                else
                    throw new JsonSerializationException("JSON in invalid state");
            }

            // Reached only when the input ends before the expected closing brace; the partly
            // filled object is returned as is.
            return toReturn;
        }

        /// <summary>
        /// Creates a simple basic view model type representation
        /// </summary>
        /// <returns>The simple value.</returns>
        /// <param name="o">O.</param>
        public object FromSimpleValue(object o)
        {
            
            // Returns null for any input.
            return null;
        }

        /// <summary>
        /// Gets the simple value.
        /// </summary>
        /// <returns>The simple value.</returns>
        /// <param name="o">O.</param>
        public object GetSimpleValue(object o)
        {
            // Returns null for any input.
            return null;
        }
    }
}
