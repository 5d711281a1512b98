/*
 * Converts ExtensionType objects to and from JSON for the view-model JSON layer. Serialize casts
 * the input, then writes each property in a fixed order. It asks the context whether each name is
 * wanted and leaves out null, empty or unset values. For the three provenance references it can
 * load the referenced object on demand and store it back on the instance. Deserialize reads the
 * reader token by token and fills a new instance from known property names. It hands off to
 * another formatter when $type names a different type, and stops at the EndObject that closes the
 * object it started in.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Json.Formatter;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// A <see cref="IJsonViewModelTypeFormatter" /> for the <see cref="ExtensionType" /> resource
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ExtensionTypeViewModelSerializer : IJsonViewModelTypeFormatter
    {
        /// <summary>
        /// Resolves the type name read from a "$type" property to a CLR type, against a fixed
        /// assembly name; each formatter instance has its own binder, used only in Deserialize.
        /// </summary>
        TormeRo.Core.Model.Serialization.ModelSerializationBinder m_binder = new Core.Model.Serialization.ModelSerializationBinder();
        /// <summary>
        /// Gets the type that this formatter handles
        /// </summary>
        public System.Type HandlesType { get { return typeof(TormeRo.Core.Model.DataTypes.ExtensionType); } }
    
        /// <summary>
        /// Serialize the object
        /// </summary>
        public void Serialize(Newtonsoft.Json.JsonWriter w, object o, TormeRo.Core.ViewModel.Json.JsonSerializationContext context)
        {
            // Casting null to a class would succeed and leave instance null, so the first property
            // access would fail with a NullReferenceException; checking here reports the offending
            // argument instead.
            if (o == null) throw new System.ArgumentNullException(nameof(o));
            TormeRo.Core.Model.DataTypes.ExtensionType instance = null;
            // An object of any other type makes the cast throw InvalidCastException.
            try
            {
                instance  =  (TormeRo.Core.Model.DataTypes.ExtensionType)o;
            }
            catch (Exception e)
            {
                // The cast failure is rethrown as an ArgumentException that names both the actual
                // and the expected type and keeps the original exception as its inner exception.
                throw new ArgumentException(string.Format("Invalid type {0} provided, expected {1}", o.GetType(), typeof(TormeRo.Core.Model.DataTypes.ExtensionType)), e);
            }
            // Every property below passes two gates: the context must want the name, and the value
            // must be set. A null string, like a null or empty list, produces no property at all,
            // so a reader sees it as absent rather than as null.
            if(context.ShouldSerialize("handlerClass")) { if(instance.ExtensionHandlerXml == default(string)) {} else {
                context.JsonContext.WritePropertyUtil(w, "handlerClass", instance.ExtensionHandlerXml, context, false); }}
            if(context.ShouldSerialize("uri")) { if(instance.Uri == default(string)) {} else {
                context.JsonContext.WritePropertyUtil(w, "uri", instance.Uri, context, false); }}
            if(context.ShouldSerialize("name")) { if((object)instance.Name == null) {} else {
                context.JsonContext.WritePropertyUtil(w, "name", instance.Name, context, false); }}
            // scope carries the concept keys and scopeModel the full concept objects; each is left
            // out when null or when it has no items, so an empty list is never written.
            if(context.ShouldSerialize("scope")) { if((object)instance.ScopeXml == null || instance.ScopeXml.Count == 0) {} else {
                context.JsonContext.WritePropertyUtil(w, "scope", instance.ScopeXml, context, false); }}
            if(context.ShouldSerialize("scopeModel")) { if((object)instance.Scope == null || instance.Scope.Count == 0) { if(instance.Key.HasValue && context.ShouldForceLoad("scopeModel", instance.Key.Value)) { }} else {
                context.JsonContext.WritePropertyUtil(w, "scopeModel", instance.Scope, context, false); }}
            if(context.ShouldSerialize("updatedTime")) { if((object)instance.UpdatedTimeXml == null) {} else {
                context.JsonContext.WritePropertyUtil(w, "updatedTime", instance.UpdatedTimeXml, context, false); }}
            // If UpdatedBy is already set it is written directly in the else branch. If it is not
            // set but UpdatedByKey is, and the context asks to force-load this property for the
            // instance's key, the provenance is loaded. If neither the object nor the key is set,
            // nothing is written.
            if(context.ShouldSerialize("updatedByModel")) { if((object)instance.UpdatedBy == default(TormeRo.Core.Model.Security.SecurityProvenance)) { if(!instance.UpdatedByKey.HasValue) {} else if(context.ShouldForceLoad("updatedByModel", instance.Key))
                    {
                        // Loads the referenced provenance by property name. The result is stored
                        // on the instance in the next step, so serializing changes the object
                        // passed in, and a later call finds UpdatedBy already set and writes it
                        // without loading.
                        TormeRo.Core.Model.Security.SecurityProvenance updatedByModel = instance.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("UpdatedBy", false, null);
                        // If the load yields nothing, the context records a miss under this
                        // property name and the instance's key, and no updatedByModel property is
                        // written.
                        if(updatedByModel != default(TormeRo.Core.Model.Security.SecurityProvenance))
                        {
                            instance.UpdatedBy = updatedByModel;
                            context.JsonContext.WritePropertyUtil(w, "updatedByModel", instance.UpdatedBy, context, false);
                        }
                        else
                            context.RegisterMissTarget("updatedByModel", instance.Key.GetValueOrDefault());
                    }
                    } else {
                context.JsonContext.WritePropertyUtil(w, "updatedByModel", instance.UpdatedBy, context, false); }}
            // The key form is gated separately from updatedByModel, so the output can hold the
            // key, the loaded object, or both, depending on what the context allows.
            if(context.ShouldSerialize("updatedBy")) { if(!instance.UpdatedByKey.HasValue) {} else {
                context.JsonContext.WritePropertyUtil(w, "updatedBy", instance.UpdatedByKey, context, false); }}
            // creationTimeModel has no null or value check and is written whenever the context
            // allows it; operation at the end is handled the same way.
            if(context.ShouldSerialize("creationTimeModel")) {
                context.JsonContext.WritePropertyUtil(w, "creationTimeModel", instance.CreationTime, context, false); }
            if(context.ShouldSerialize("creationTime")) { if((object)instance.CreationTimeXml == null) {} else {
                context.JsonContext.WritePropertyUtil(w, "creationTime", instance.CreationTimeXml, context, false); }}
            if(context.ShouldSerialize("obsoletionTimeModel")) { if(!instance.ObsoletionTime.HasValue) {} else {
                context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", instance.ObsoletionTime, context, false); }}
            if(context.ShouldSerialize("obsoletionTime")) { if((object)instance.ObsoletionTimeXml == null) {} else {
                context.JsonContext.WritePropertyUtil(w, "obsoletionTime", instance.ObsoletionTimeXml, context, false); }}
            // Same on-demand load as for updatedByModel. A set CreatedBy is written as is.
            // Otherwise, when CreatedByKey has a value and the context forces the load, the loaded
            // object is stored on the instance and written. A load that yields nothing is
            // registered as a miss.
            if(context.ShouldSerialize("createdByModel")) { if((object)instance.CreatedBy == default(TormeRo.Core.Model.Security.SecurityProvenance)) { if(!instance.CreatedByKey.HasValue) {} else if(context.ShouldForceLoad("createdByModel", instance.Key))
                    {
                        TormeRo.Core.Model.Security.SecurityProvenance createdByModel = instance.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("CreatedBy", false, null);
                        if(createdByModel != default(TormeRo.Core.Model.Security.SecurityProvenance))
                        {
                            instance.CreatedBy = createdByModel;
                            context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false);
                        }
                        else
                            context.RegisterMissTarget("createdByModel", instance.Key.GetValueOrDefault());
                    }
                    } else {
                context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false); }}
            // Same pattern again for ObsoletedBy, driven by ObsoletedByKey; only a successful load
            // both sets the instance's ObsoletedBy and writes obsoletedByModel.
            if(context.ShouldSerialize("obsoletedByModel")) { if((object)instance.ObsoletedBy == default(TormeRo.Core.Model.Security.SecurityProvenance)) { if(!instance.ObsoletedByKey.HasValue) {} else if(context.ShouldForceLoad("obsoletedByModel", instance.Key))
                    {
                        TormeRo.Core.Model.Security.SecurityProvenance obsoletedByModel = instance.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("ObsoletedBy", false, null);
                        if(obsoletedByModel != default(TormeRo.Core.Model.Security.SecurityProvenance))
                        {
                            instance.ObsoletedBy = obsoletedByModel;
                            context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false);
                        }
                        else
                            context.RegisterMissTarget("obsoletedByModel", instance.Key.GetValueOrDefault());
                    }
                    } else {
                context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false); }}
            if(context.ShouldSerialize("createdBy")) { if(!instance.CreatedByKey.HasValue) {} else {
                context.JsonContext.WritePropertyUtil(w, "createdBy", instance.CreatedByKey, context, false); }}
            if(context.ShouldSerialize("obsoletedBy")) { if(!instance.ObsoletedByKey.HasValue) {} else {
                context.JsonContext.WritePropertyUtil(w, "obsoletedBy", instance.ObsoletedByKey, context, false); }}
            // id is the instance key and is left out when Key has no value.
            if(context.ShouldSerialize("id")) { if(!instance.Key.HasValue) {} else {
                context.JsonContext.WritePropertyUtil(w, "id", instance.Key, context, false); }}
            if(context.ShouldSerialize("operation")) {
                context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation, context, false); }
        }
        /// <summary>
        /// Deserialize the specified data
        /// </summary>
        public object Deserialize(Newtonsoft.Json.JsonReader r, System.Type asType, TormeRo.Core.ViewModel.Json.JsonSerializationContext context)
        {
            // Properties absent from the JSON keep whatever value the constructor gives them.
            var instance = new TormeRo.Core.Model.DataTypes.ExtensionType();
            // currentDepth is the depth of the EndObject that ends this object. If the reader sits
            // on the StartObject at depth 2, that EndObject is also at depth 2. If this call is a
            // handoff after "$type", the reader sits on the $type string at depth 3, and the
            // decrement below brings the target back to 2.
            var currentDepth = r.Depth;
            if(r.TokenType != Newtonsoft.Json.JsonToken.StartObject) currentDepth--;
            object v = null;
            // Each token read at this level must be a property name or the closing EndObject; any
            // other token, or an EndObject at a different depth, throws
            // JsonSerializationException.
            while(r.Read())
            {
                if(r.TokenType == Newtonsoft.Json.JsonToken.PropertyName)
                    switch((string)r.Value)
                    {
                        // ReadAsString moves onto the $type value. If the value binds to
                        // ExtensionType, reading simply continues. Otherwise the rest of the
                        // object goes to the bound type's formatter, and its result must be
                        // castable to ExtensionType. Properties read before $type are dropped
                        // along with this instance.
                        case "$type":
                            var type = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            if(type != typeof(TormeRo.Core.Model.DataTypes.ExtensionType))
                                return (TormeRo.Core.Model.DataTypes.ExtensionType)context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
                            break;
                        // Every known property follows the same steps. Read moves from the name
                        // onto the value. ReadElementUtil converts that value to the listed type,
                        // with a child context that names the property and has this instance as
                        // its parent. A null result leaves the field as the constructor set it, so
                        // an explicit JSON null does not assign anything.
                        case "handlerClass":
                            r.Read();
                            v = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("handlerClass", context.JsonContext, instance, context));
                            if(v != null)
                                instance.ExtensionHandlerXml = (System.String)v;
                            break;
                        case "uri":
                            r.Read();
                            v = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("uri", context.JsonContext, instance, context));
                            if(v != null)
                                instance.Uri = (System.String)v;
                            break;
                        case "name":
                            r.Read();
                            v = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("name", context.JsonContext, instance, context));
                            if(v != null)
                                instance.Name = (System.String)v;
                            break;
                        case "scope":
                            r.Read();
                            // scope is read as a list of Guids and scopeModel as a list of Concept
                            // objects, matching the two forms Serialize writes.
                            v = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<System.Guid>), new JsonSerializationContext("scope", context.JsonContext, instance, context));
                            if(v != null)
                                instance.ScopeXml = (System.Collections.Generic.List<System.Guid>)v;
                            break;
                        case "scopeModel":
                            r.Read();
                            v = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<TormeRo.Core.Model.DataTypes.Concept>), new JsonSerializationContext("scopeModel", context.JsonContext, instance, context));
                            if(v != null)
                                instance.Scope = (System.Collections.Generic.List<TormeRo.Core.Model.DataTypes.Concept>)v;
                            break;
                        case "updatedTime":
                            r.Read();
                            v = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("updatedTime", context.JsonContext, instance, context));
                            if(v != null)
                                instance.UpdatedTimeXml = (System.String)v;
                            break;
                        case "updatedByModel":
                            r.Read();
                            // Provenance objects are read as nested SecurityProvenance values;
                            // unlike Serialize, nothing is loaded here, so a key without its
                            // object stays that way.
                            v = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("updatedByModel", context.JsonContext, instance, context));
                            if(v != null)
                                instance.UpdatedBy = (TormeRo.Core.Model.Security.SecurityProvenance)v;
                            break;
                        case "updatedBy":
                            r.Read();
                            v = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("updatedBy", context.JsonContext, instance, context));
                            if(v != null)
                                instance.UpdatedByKey = (System.Guid?)v;
                            break;
                        case "creationTimeModel":
                            r.Read();
                            // creationTimeModel is read as a non-nullable DateTimeOffset, while
                            // obsoletionTimeModel below is read as nullable.
                            v = context.JsonContext.ReadElementUtil(r, typeof(System.DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, instance, context));
                            if(v != null)
                                instance.CreationTime = (System.DateTimeOffset)v;
                            break;
                        case "creationTime":
                            r.Read();
                            v = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("creationTime", context.JsonContext, instance, context));
                            if(v != null)
                                instance.CreationTimeXml = (System.String)v;
                            break;
                        case "obsoletionTimeModel":
                            r.Read();
                            v = context.JsonContext.ReadElementUtil(r, typeof(System.DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, instance, context));
                            if(v != null)
                                instance.ObsoletionTime = (System.DateTimeOffset?)v;
                            break;
                        case "obsoletionTime":
                            r.Read();
                            v = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("obsoletionTime", context.JsonContext, instance, context));
                            if(v != null)
                                instance.ObsoletionTimeXml = (System.String)v;
                            break;
                        case "createdByModel":
                            r.Read();
                            v = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, instance, context));
                            if(v != null)
                                instance.CreatedBy = (TormeRo.Core.Model.Security.SecurityProvenance)v;
                            break;
                        case "obsoletedByModel":
                            r.Read();
                            v = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, instance, context));
                            if(v != null)
                                instance.ObsoletedBy = (TormeRo.Core.Model.Security.SecurityProvenance)v;
                            break;
                        case "createdBy":
                            r.Read();
                            v = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("createdBy", context.JsonContext, instance, context));
                            if(v != null)
                                instance.CreatedByKey = (System.Guid?)v;
                            break;
                        case "obsoletedBy":
                            r.Read();
                            v = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, instance, context));
                            if(v != null)
                                instance.ObsoletedByKey = (System.Guid?)v;
                            break;
                        case "id":
                            r.Read();
                            v = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("id", context.JsonContext, instance, context));
                            if(v != null)
                                instance.Key = (System.Guid?)v;
                            break;
                        case "operation":
                            r.Read();
                            // operation is read as a BatchOperationType, converted by
                            // ReadElementUtil.
                            v = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, instance, context));
                            if(v != null)
                                instance.BatchOperation = (TormeRo.Core.Model.DataTypes.BatchOperationType)v;
                            break;
                        // Unknown property names are skipped. Skip on a PropertyName token moves
                        // past its value, including any nested object or array, so the next Read
                        // lands on the following property or on the closing EndObject.
                        default:
                            r.Skip();
                            break;
                    }
                else if(r.TokenType == Newtonsoft.Json.JsonToken.EndObject && r.Depth == currentDepth) return instance;
                else
                    throw new Newtonsoft.Json.JsonSerializationException("JSON in invalid state");
            }
            // Reached only when the reader runs out of tokens before the matching EndObject; the
            // partly filled instance is returned rather than an error.
            return instance;
        }
        /// <summary>
        /// Creates a simple value representation
        /// </summary>
        public object FromSimpleValue(object o)
        {
            return default(TormeRo.Core.Model.DataTypes.ExtensionType);
        }
        /// <summary>
        /// Gets the simple value representation
        /// </summary>
        public object GetSimpleValue(object o)
        {
            return default(string);
        }
    }
}
