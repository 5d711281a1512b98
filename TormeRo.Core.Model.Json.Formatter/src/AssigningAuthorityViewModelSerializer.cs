/*
 * Converts an AssigningAuthority model object to and from JSON through Newtonsoft's streaming
 * JsonWriter and JsonReader, one JSON property name per model property. Serialize asks the
 * serialization context whether each property should be written. For each related object it writes
 * the copy already on the model; if there is none and the context asks for force loading, it loads
 * the object, stores it on the model and writes it, and it registers a miss when the load yields
 * nothing. Deserialize reads tokens until this object's closing brace and passes each known
 * property to the context's element reader. When a "$type" entry names a different model type, it
 * hands the rest of the object to that type's formatter.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.Json.Formatter;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Diagnostics.CodeAnalysis;

namespace TormeRo.Core.Model.Json.Formatter
{
    ///<summary>AssigningAuthorityViewModelSerializer.cs: View model serializer for AssigningAuthority class.</summary>
    [ExcludeFromCodeCoverage]
    public class AssigningAuthorityViewModelSerializer : IJsonViewModelTypeFormatter
    {
        /// <summary>
        /// Names the model type this formatter works on; Serialize casts to it and Deserialize
        /// builds an instance of it.
        /// </summary>
        public Type HandlesType
        {
            get
            {
                return typeof(TormeRo.Core.Model.DataTypes.AssigningAuthority);
            }
        }
        ///<summary>Serialize the specified object o to the JsonWriter w</summary>
        public void Serialize(Newtonsoft.Json.JsonWriter w, object o, JsonSerializationContext context)
        {
            // Rejects null before the cast, so the type error below can call o.GetType() without
            // failing.
            if (o == null)
            {
                throw new ArgumentNullException("o");
            }
            // Declared outside the try so the cast result stays usable after the catch block.
            TormeRo.Core.Model.DataTypes.AssigningAuthority data = null;
            // A failed cast is rethrown as an ArgumentException that names both the actual and the
            // expected type, with the cast failure kept as the inner exception.
            try
            {
                data = (TormeRo.Core.Model.DataTypes.AssigningAuthority)o;
            }
            catch (Exception e)
            {
                throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(TormeRo.Core.Model.DataTypes.AssigningAuthority)}", e);
            }
            // Plain names such as "assigningApplication" carry only the related object's key, and
            // the same name with "Model" appended carries the full object; each is checked
            // separately, so a caller may get both, one or neither.
            if (context.ShouldSerialize("assigningApplication"))
            {
                if (data.AssigningApplicationKey != null)
                {
                    context.JsonContext.WritePropertyUtil(w, "assigningApplication", data.AssigningApplicationKey, context, false);
                }
            }
            // Writes the related application as a nested object; nothing is written when it is
            // absent and either no key is set or the context does not ask for a force load.
            if (context.ShouldSerialize("assigningApplicationModel"))
            {
                if (data.AssigningApplication == null)
                {
                    // A load is tried only when a key points at something to load and the context
                    // requests it for this property and this object's key.
                    if (data.AssigningApplicationKey != null && context.ShouldForceLoad("assigningApplicationModel", data.Key))
                    {
                        // LoadProperty is asked for the object by its model property name, not by
                        // its JSON name.
                        var property = data.LoadProperty<TormeRo.Core.Model.Security.SecurityApplication>("AssigningApplication");
                        if (property != null)
                        {
                            // Storing the loaded object back changes the instance being
                            // serialized, so later reads of AssigningApplication see it without
                            // loading again.
                            data.AssigningApplication = property;
                            context.JsonContext.WritePropertyUtil(w, "assigningApplicationModel", data.AssigningApplication, context, false);
                        }
                        else
                        {
                            // Registers the JSON name together with this object's key when the key
                            // was set but the load returned nothing.
                            context.RegisterMissTarget("assigningApplicationModel", data.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    // An object already attached to the model is written as is, without checking
                    // its key or asking about force loading.
                    context.JsonContext.WritePropertyUtil(w, "assigningApplicationModel", data.AssigningApplication, context, false);
                }
            }
            // Reliability is written whenever the context selects it, with no null check.
            if (context.ShouldSerialize("reliability"))
            {
                context.JsonContext.WritePropertyUtil(w, "reliability", data.Reliability, context, false);
            }
            // The source key is written only when it has a value; a null key leaves the property
            // out rather than writing a JSON null.
            if (context.ShouldSerialize("source"))
            {
                if (data.SourceEntityKey != null)
                {
                    context.JsonContext.WritePropertyUtil(w, "source", data.SourceEntityKey, context, false);
                }
            }
            // Follows the same load-or-miss steps as assigningApplicationModel, for the source
            // identity domain.
            if (context.ShouldSerialize("sourceModel"))
            {
                if (data.SourceEntity == null)
                {
                    if (data.SourceEntityKey != null && context.ShouldForceLoad("sourceModel", data.Key))
                    {
                        // Within this method, only the source entity has ApplyPrivacyPolicies run
                        // on the loaded value before it is stored and written.
                        var property = data.LoadProperty<TormeRo.Core.Model.DataTypes.IdentityDomain>("SourceEntity").ApplyPrivacyPolicies();
                        if (property != null)
                        {
                            data.SourceEntity = property;
                            context.JsonContext.WritePropertyUtil(w, "sourceModel", data.SourceEntity, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("sourceModel", data.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "sourceModel", data.SourceEntity, context, false);
                }
            }
            // CreationTime is written without a null check, while its string form "creationTime"
            // below is skipped when null.
            if (context.ShouldSerialize("creationTimeModel"))
            {
                context.JsonContext.WritePropertyUtil(w, "creationTimeModel", data.CreationTime, context, false);
            }
            if (context.ShouldSerialize("creationTime"))
            {
                if (data.CreationTimeXml != null)
                {
                    context.JsonContext.WritePropertyUtil(w, "creationTime", data.CreationTimeXml, context, false);
                }
            }
            // ObsoletionTime is optional, so it is written only when set.
            if (context.ShouldSerialize("obsoletionTimeModel"))
            {
                if (data.ObsoletionTime != null)
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", data.ObsoletionTime, context, false);
                }
            }
            if (context.ShouldSerialize("obsoletionTime"))
            {
                if (data.ObsoletionTimeXml != null)
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTime", data.ObsoletionTimeXml, context, false);
                }
            }
            // Creator and obsoleter provenance objects follow the same load-or-miss steps as the
            // other related objects, each keyed on its own JSON name.
            if (context.ShouldSerialize("createdByModel"))
            {
                if (data.CreatedBy == null)
                {
                    if (data.CreatedByKey != null && context.ShouldForceLoad("createdByModel", data.Key))
                    {
                        var property = data.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("CreatedBy");
                        if (property != null)
                        {
                            data.CreatedBy = property;
                            context.JsonContext.WritePropertyUtil(w, "createdByModel", data.CreatedBy, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("createdByModel", data.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "createdByModel", data.CreatedBy, context, false);
                }
            }
            if (context.ShouldSerialize("obsoletedByModel"))
            {
                if (data.ObsoletedBy == null)
                {
                    if (data.ObsoletedByKey != null && context.ShouldForceLoad("obsoletedByModel", data.Key))
                    {
                        var property = data.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("ObsoletedBy");
                        if (property != null)
                        {
                            data.ObsoletedBy = property;
                            context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", data.ObsoletedBy, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("obsoletedByModel", data.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", data.ObsoletedBy, context, false);
                }
            }
            // The provenance keys are written after their "Model" objects and independently of
            // them.
            if (context.ShouldSerialize("createdBy"))
            {
                if (data.CreatedByKey != null)
                {
                    context.JsonContext.WritePropertyUtil(w, "createdBy", data.CreatedByKey, context, false);
                }
            }
            if (context.ShouldSerialize("obsoletedBy"))
            {
                if (data.ObsoletedByKey != null)
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletedBy", data.ObsoletedByKey, context, false);
                }
            }
            // The object's own key goes out as "id" only when it is set.
            if (context.ShouldSerialize("id"))
            {
                if (data.Key != null)
                {
                    context.JsonContext.WritePropertyUtil(w, "id", data.Key, context, false);
                }
            }
            // BatchOperation is written whenever the context selects it.
            if (context.ShouldSerialize("operation"))
            {
                context.JsonContext.WritePropertyUtil(w, "operation", data.BatchOperation, context, false);
            }
        }
        /// <summary>
        /// Gets or sets the binder
        /// </summary>
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();
        ///<summary>Deserializes JSON to a model object</summary>
        ///<remarks>This method will also parse subordinate objects</remarks>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // Properties absent from the JSON keep whatever values a new AssigningAuthority starts
            // with.
            var retVal = new TormeRo.Core.Model.DataTypes.AssigningAuthority();
            // startDepth is the depth of the closing EndObject that ends this object. The loop
            // uses it to tell that brace apart from any other non-property token.
            int startDepth = r.Depth;
            // When this method is entered after the StartObject token has already been read, for
            // example through the "$type" hand-off below, the reader sits on a token one level
            // deeper. With {"$type":"X",...} at top level, the value "X" has depth 1, so
            // startDepth becomes 0, the depth of the closing brace.
            if (r.TokenType != JsonToken.StartObject)
            {
                startDepth--;
            }
            // tValue is reused by every property case and is overwritten on each read.
            object tValue = null;
            // Each pass handles one property: its value is read or skipped, so the next Read lands
            // on the next property name or on the closing brace.
            while (r.Read())
            {
                switch (r.TokenType)
                {
                    case JsonToken.PropertyName:
                        switch (r.Value as String) {
                            case "$type":
                                // ReadAsString moves the reader onto the "$type" value, and the
                                // binder resolves that value to a Type within the named assembly.
                                var type = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                                // If the named type is this formatter's own type, the loop keeps
                                // filling retVal; any other type makes another formatter read the
                                // object.
                                if (type != typeof(TormeRo.Core.Model.DataTypes.AssigningAuthority))
                                {
                                    // The other formatter continues from the current reader
                                    // position, and any properties already read into retVal are
                                    // dropped.
                                    return (TormeRo.Core.Model.DataTypes.AssigningAuthority)context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
                                }
                                break;
                            case "assigningApplication":
                                // Moves from the property name to its value so that
                                // ReadElementUtil starts on the value token.
                                r.Read();
                                // Each read gets a child context built from the property name, the
                                // shared JSON context, the object being filled and the parent
                                // context, so nested formatters know where they are in the tree.
                                tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("assigningApplication", context.JsonContext, retVal, context));
                                // A null result leaves the property unchanged, so a JSON null
                                // never clears a value that is already set.
                                if (tValue != null)
                                {
                                    retVal.AssigningApplicationKey = (Guid?)tValue;
                                }
                                break;
                            case "assigningApplicationModel":
                                r.Read();
                                tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityApplication), new JsonSerializationContext("assigningApplicationModel", context.JsonContext, retVal, context));
                                if (tValue != null)
                                {
                                    retVal.AssigningApplication = (TormeRo.Core.Model.Security.SecurityApplication)tValue;
                                }
                                break;
                            case "reliability":
                                r.Read();
                                tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.IdentifierReliability), new JsonSerializationContext("reliability", context.JsonContext, retVal, context));
                                if (tValue != null)
                                {
                                    retVal.Reliability = (TormeRo.Core.Model.DataTypes.IdentifierReliability)tValue;
                                }
                                break;
                            case "source":
                                r.Read();
                                tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("source", context.JsonContext, retVal, context));
                                if (tValue != null)
                                {
                                    retVal.SourceEntityKey = (Guid?)tValue;
                                }
                                break;
                            case "sourceModel":
                                r.Read();
                                tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.IdentityDomain), new JsonSerializationContext("sourceModel", context.JsonContext, retVal, context));
                                if (tValue != null)
                                {
                                    retVal.SourceEntity = (TormeRo.Core.Model.DataTypes.IdentityDomain)tValue;
                                }
                                break;
                            case "creationTimeModel":
                                r.Read();
                                // DateTimeOffset is read as a non-nullable type; the cast below
                                // unboxes only when a value came back.
                                tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
                                if (tValue != null)
                                {
                                    retVal.CreationTime = (DateTimeOffset)tValue;
                                }
                                break;
                            case "creationTime":
                                r.Read();
                                tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
                                if (tValue != null)
                                {
                                    retVal.CreationTimeXml = (String)tValue;
                                }
                                break;
                            case "obsoletionTimeModel":
                                r.Read();
                                // The nullable form is used here because an obsoletion time is
                                // optional on the model.
                                tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
                                if (tValue != null)
                                {
                                    retVal.ObsoletionTime = (DateTimeOffset?)tValue;
                                }
                                break;
                            case "obsoletionTime":
                                r.Read();
                                tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
                                if (tValue != null)
                                {
                                    retVal.ObsoletionTimeXml = (String)tValue;
                                }
                                break;
                            case "createdByModel":
                                r.Read();
                                tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
                                if (tValue != null)
                                {
                                    retVal.CreatedBy = (TormeRo.Core.Model.Security.SecurityProvenance)tValue;
                                }
                                break;
                            case "obsoletedByModel":
                                r.Read();
                                tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
                                if (tValue != null)
                                {
                                    retVal.ObsoletedBy = (TormeRo.Core.Model.Security.SecurityProvenance)tValue;
                                }
                                break;
                            case "createdBy":
                                r.Read();
                                tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
                                if (tValue != null)
                                {
                                    retVal.CreatedByKey = (Guid?)tValue;
                                }
                                break;
                            case "obsoletedBy":
                                r.Read();
                                tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
                                if (tValue != null)
                                {
                                    retVal.ObsoletedByKey = (Guid?)tValue;
                                }
                                break;
                            case "id":
                                r.Read();
                                tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
                                if (tValue != null)
                                {
                                    retVal.Key = (Guid?)tValue;
                                }
                                break;
                            case "operation":
                                r.Read();
                                tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
                                if (tValue != null)
                                {
                                    retVal.BatchOperation = (TormeRo.Core.Model.DataTypes.BatchOperationType)tValue;
                                }
                                break;
                            // Unknown property names, including nested objects or arrays under
                            // them, are skipped instead of failing the whole read.
                            default:
                                r.Skip();
                                break;
                        }
                        break;
                    default:
                        // Any token other than a property name must be this object's closing
                        // brace; it ends the read and returns the filled object.
                        if (r.TokenType == JsonToken.EndObject && r.Depth == startDepth)
                        {
                            return retVal;
                        }
                        else
                        {
                            // Any other token at this level, such as a stray value or a closing
                            // brace at the wrong depth, aborts the read.
                            throw new JsonSerializationException("JSON in invalid state");
                        }
                }
            }
            // Reached only when the reader runs out of tokens before the closing brace, and the
            // partly filled object is returned.
            return retVal;
        }
        ///<summary>Converts a simple serialized value to a complex type</summary>
        public object FromSimpleValue(object o)
        {
            // Returns null for any input; this formatter gives no conversion from a simple value.
            return null;
        }
        ///<summary>Get simple value</summary>
        public object GetSimpleValue(object o)
        {
            // Returns null for any input, so no simple-value form of an AssigningAuthority is
            // produced.
            return null;
        }
    }
}
