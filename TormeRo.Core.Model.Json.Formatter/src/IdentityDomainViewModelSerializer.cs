/*
 * Converts IdentityDomain objects to and from JSON inside a JSON view-model formatting pipeline,
 * with HandlesType telling that pipeline which type it serves. Serialize walks the domain's
 * properties in a fixed order and asks the serialization context whether each JSON name is wanted.
 * It omits null or empty values, and for related objects that are absent but referenced by key it
 * may load them on demand, store them on the instance and write them, or record a miss in the
 * context. Deserialize reads one JSON object token by token, dispatches on each property name,
 * lets the context's JsonContext read each value into a fresh instance, and hands the rest of the
 * object to another formatter when "$type" names a different type. The binder field is the only
 * state the formatter keeps, and Serialize can change the object it writes by assigning loaded
 * values to it.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Interfaces;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// Identity domain view model serializer
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class IdentityDomainViewModelSerializer : IJsonViewModelTypeFormatter
    {
        // Model binder
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary>
        /// Gets the type that this serializer handles
        /// </summary>
        public Type HandlesType => typeof(IdentityDomain);

        /// <summary>
        /// Serialize the view model object
        /// </summary>
        public void Serialize(JsonWriter w, Object o, JsonSerializationContext context)
        {
            // A null argument is rejected here because casting null would succeed and leave
            // instance null, so the first property access below would otherwise fail with a
            // NullReferenceException.
            if (o == null) throw new ArgumentNullException(nameof(o));
            // Declared outside the try so the cast result stays in scope for every property block
            // that follows.
            IdentityDomain instance = null;
            try
            {
                // A direct cast accepts IdentityDomain and any subtype; a subtype is written using
                // only the IdentityDomain properties listed below.
                instance = (IdentityDomain)o;
            }
            catch (Exception e)
            {
                // Any other type makes the cast throw InvalidCastException, which is rewrapped as
                // an ArgumentException that names the actual and expected types and keeps the
                // original as the inner exception.
                throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(IdentityDomain)}", e);
            }

            // Every block below follows one pattern: ask the context whether the JSON property
            // name is wanted, then write the value unless it is missing. The order of the blocks
            // is the order of properties in the output. The JSON names are the ones the
            // Deserialize switch matches, so a renamed key must change in both methods.
            if (context.ShouldSerialize("name"))
            {
                // A null Name leaves the property out of the output altogether rather than writing
                // a JSON null; an empty string is not null and is still written.
                if (instance.Name == null)
                {}
                else
                {
                    // Writing goes through the shared JsonContext, which receives the writer, the
                    // name, the value and this context; every call in this method passes false as
                    // the last argument.
                    context.JsonContext.WritePropertyUtil(w, "name", instance.Name, context, false);
                }
            }

            if (context.ShouldSerialize("domainName"))
            {
                if (instance.DomainName == null)
                {}
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "domainName", instance.DomainName, context, false);
                }
            }

            if (context.ShouldSerialize("description"))
            {
                if (instance.Description == null)
                {}
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "description", instance.Description, context, false);
                }
            }

            // Oid is a string, since Deserialize reads it as String, and it is handled like the
            // other text properties: omitted when null.
            if (context.ShouldSerialize("oid"))
            {
                if (instance.Oid == null)
                {}
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "oid", instance.Oid, context, false);
                }
            }

            if (context.ShouldSerialize("url"))
            {
                if (instance.Url == null)
                {}
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "url", instance.Url, context, false);
                }
            }

            // For this collection, a null list and an empty list are both treated as absent, so an
            // empty list never appears as [] in the output.
            if (context.ShouldSerialize("assigningAuthority"))
            {
                if (instance.AssigningAuthority == null || instance.AssigningAuthority.Count == 0)
                {
                    // A load is attempted only when the domain itself has a key and the context
                    // asks to force-load this property for that key; otherwise an empty collection
                    // simply produces no output.
                    if (instance.Key.HasValue && context.ShouldForceLoad("assigningAuthority", instance.Key.Value))
                    {
                        // The collection is loaded by its C# property name and materialized with
                        // ToList, so its Count can be tested and the same list is both stored and
                        // written.
                        var loaded = instance.LoadCollection<AssigningAuthority>("AssigningAuthority").ToList();
                        if (loaded.Count > 0)
                        {
                            // Storing the loaded list on the instance changes the object being
                            // serialized, so a later Serialize of the same object finds the list
                            // filled and takes the else branch without loading again.
                            instance.AssigningAuthority = loaded;
                            context.JsonContext.WritePropertyUtil(w, "assigningAuthority", instance.AssigningAuthority, context, false);
                        }
                        else
                        {
                            // When the load finds nothing, no property is written and the context
                            // records a miss for this property and key; Key is known to have a
                            // value here because HasValue was checked above.
                            context.RegisterMissTarget("assigningAuthority", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "assigningAuthority", instance.AssigningAuthority, context, false);
                }
            }

            // "policyModel" carries the full Policy object while "policy" below carries only
            // PolicyKey; both are written when the context allows both names.
            if (context.ShouldSerialize("policyModel"))
            {
                if (instance.Policy == null)
                {
                    // Here the gate is PolicyKey rather than the domain's Key, so a load is tried
                    // only when there is a referenced policy to fetch.
                    if (instance.PolicyKey.HasValue && context.ShouldForceLoad("policyModel", instance.Key))
                    {
                        // LoadProperty fetches a single related object by the C# property name
                        // "Policy", and a null result leads to the miss branch.
                        var loaded = instance.LoadProperty<TormeRo.Core.Model.Security.SecurityPolicy>("Policy");
                        if (loaded != null)
                        {
                            instance.Policy = loaded;
                            context.JsonContext.WritePropertyUtil(w, "policyModel", instance.Policy, context, false);
                        }
                        else
                        {
                            // The miss is recorded against the domain's own Key, not against
                            // PolicyKey, matching how every miss in this method is keyed.
                            context.RegisterMissTarget("policyModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "policyModel", instance.Policy, context, false);
                }
            }

            // Only the policy's key is written here; the null test works on the nullable Guid, so
            // a missing key omits the property.
            if (context.ShouldSerialize("policy"))
            {
                if (instance.PolicyKey == null)
                {}
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "policy", instance.PolicyKey, context, false);
                }
            }

            if (context.ShouldSerialize("identifierClass"))
            {
                // IdentifierClassificationKey is the key form whose full Concept is written under
                // "identifierClassModel" further down.
                if (instance.IdentifierClassificationKey == null)
                {}
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "identifierClass", instance.IdentifierClassificationKey, context, false);
                }
            }

            if (context.ShouldSerialize("validation"))
            {
                // The "validation" name maps to ValidationRegex, and the string is written as it
                // stands with no check that it is a valid pattern.
                if (instance.ValidationRegex == null)
                {}
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "validation", instance.ValidationRegex, context, false);
                }
            }

            // IsUnique is read back as a Boolean, so it has no null case and is written whenever
            // allowed, false included.
            if (context.ShouldSerialize("isUnique"))
            {
                context.JsonContext.WritePropertyUtil(w, "isUnique", instance.IsUnique, context, false);
            }

            if (context.ShouldSerialize("customValidator"))
            {
                if (instance.CustomValidator == null)
                {}
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "customValidator", instance.CustomValidator, context, false);
                }
            }

            if (context.ShouldSerialize("checkDigitAlgorithm"))
            {
                // CheckDigitAlgorithm is a string written as it stands when present.
                if (instance.CheckDigitAlgorithm == null)
                {}
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "checkDigitAlgorithm", instance.CheckDigitAlgorithm, context, false);
                }
            }

            // "scope" holds the AuthorityScopeXml list of Guid keys; a null or empty list is
            // omitted, and no load is attempted for it.
            if (context.ShouldSerialize("scope"))
            {
                if (instance.AuthorityScopeXml == null || instance.AuthorityScopeXml.Count == 0)
                {}
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "scope", instance.AuthorityScopeXml, context, false);
                }
            }

            // "scopeModel" holds the AuthorityScope list of Concept objects and is written only
            // when that list has at least one item.
            if (context.ShouldSerialize("scopeModel"))
            {
                if (instance.AuthorityScope == null || instance.AuthorityScope.Count == 0)
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("scopeModel", instance.Key.Value))
                    {
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "scopeModel", instance.AuthorityScope, context, false);
                }
            }

            // Follows the same lazy-load pattern as policyModel, gated on
            // IdentifierClassificationKey so a load is tried only when a classification is
            // referenced.
            if (context.ShouldSerialize("identifierClassModel"))
            {
                if (instance.IdentifierClassification == null)
                {
                    if (instance.IdentifierClassificationKey.HasValue && context.ShouldForceLoad("identifierClassModel", instance.Key))
                    {
                        // The loaded Concept is stored on the instance before it is written, so it
                        // is also available to code that uses the object after serialization.
                        var loaded = instance.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("IdentifierClassification");
                        if (loaded != null)
                        {
                            instance.IdentifierClassification = loaded;
                            context.JsonContext.WritePropertyUtil(w, "identifierClassModel", instance.IdentifierClassification, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("identifierClassModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "identifierClassModel", instance.IdentifierClassification, context, false);
                }
            }

            // The updated time is written from its string form, UpdatedTimeXml; the DateTimeOffset
            // forms of creation and obsoletion time have their own "...Model" names below.
            if (context.ShouldSerialize("updatedTime"))
            {
                if (instance.UpdatedTimeXml == null)
                {}
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "updatedTime", instance.UpdatedTimeXml, context, false);
                }
            }

            // The three provenance blocks (updated, created, obsoleted) share one shape: write the
            // SecurityProvenance if present, otherwise load it by property name when its key
            // exists and the context asks, or register a miss.
            if (context.ShouldSerialize("updatedByModel"))
            {
                if (instance.UpdatedBy == null)
                {
                    if (instance.UpdatedByKey.HasValue && context.ShouldForceLoad("updatedByModel", instance.Key))
                    {
                        // LoadProperty is given the C# property name "UpdatedBy", which must match
                        // the member it loads.
                        var loaded = instance.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("UpdatedBy");
                        if (loaded != null)
                        {
                            instance.UpdatedBy = loaded;
                            context.JsonContext.WritePropertyUtil(w, "updatedByModel", instance.UpdatedBy, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("updatedByModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "updatedByModel", instance.UpdatedBy, context, false);
                }
            }

            // Only the UpdatedByKey Guid is written under "updatedBy"; the object itself is
            // written under "updatedByModel".
            if (context.ShouldSerialize("updatedBy"))
            {
                if (instance.UpdatedByKey == null)
                {}
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "updatedBy", instance.UpdatedByKey, context, false);
                }
            }

            // CreationTime is a non-nullable DateTimeOffset, so it has no null test and is written
            // whenever allowed, even when it was never set.
            if (context.ShouldSerialize("creationTimeModel"))
            {
                context.JsonContext.WritePropertyUtil(w, "creationTimeModel", instance.CreationTime, context, false);
            }

            // The string form CreationTimeXml is written separately and only when it is not null,
            // so the output can hold both forms of the creation time.
            if (context.ShouldSerialize("creationTime"))
            {
                if (instance.CreationTimeXml == null)
                {}
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "creationTime", instance.CreationTimeXml, context, false);
                }
            }

            // ObsoletionTime is nullable, so unlike CreationTime it is left out when there is no
            // value.
            if (context.ShouldSerialize("obsoletionTimeModel"))
            {
                if (instance.ObsoletionTime == null)
                {}
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", instance.ObsoletionTime, context, false);
                }
            }

            if (context.ShouldSerialize("obsoletionTime"))
            {
                if (instance.ObsoletionTimeXml == null)
                {}
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTime", instance.ObsoletionTimeXml, context, false);
                }
            }

            if (context.ShouldSerialize("createdByModel"))
            {
                if (instance.CreatedBy == null)
                {
                    // A load happens only when CreatedByKey has a value and the context asks to
                    // force-load "createdByModel" for this domain.
                    if (instance.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", instance.Key))
                    {
                        var loaded = instance.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("CreatedBy");
                        if (loaded != null)
                        {
                            instance.CreatedBy = loaded;
                            context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("createdByModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false);
                }
            }

            if (context.ShouldSerialize("obsoletedByModel"))
            {
                if (instance.ObsoletedBy == null)
                {
                    // The obsoleting provenance uses the same gate, keyed on ObsoletedByKey.
                    if (instance.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", instance.Key))
                    {
                        var loaded = instance.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("ObsoletedBy");
                        if (loaded != null)
                        {
                            instance.ObsoletedBy = loaded;
                            context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("obsoletedByModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false);
                }
            }

            // The key forms "createdBy" and "obsoletedBy" are written after all the model forms,
            // following the block order rather than grouping each key with its object.
            if (context.ShouldSerialize("createdBy"))
            {
                if (instance.CreatedByKey == null)
                {}
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "createdBy", instance.CreatedByKey, context, false);
                }
            }

            if (context.ShouldSerialize("obsoletedBy"))
            {
                if (instance.ObsoletedByKey == null)
                {}
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletedBy", instance.ObsoletedByKey, context, false);
                }
            }

            // Key is the domain's own identifier and is written as "id"; it is also the key passed
            // when loads and misses are recorded above.
            if (context.ShouldSerialize("id"))
            {
                if (instance.Key == null)
                {}
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "id", instance.Key, context, false);
                }
            }

            // BatchOperation is an enum value with no null case, so it is written whenever the
            // context allows "operation".
            if (context.ShouldSerialize("operation"))
            {
                context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation, context, false);
            }
        }

        /// <summary>
        /// Deserialize
        /// </summary>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // The instance is created before any property is read because each nested
            // JsonSerializationContext below receives it as the parent object.
            IdentityDomain instance = new IdentityDomain();
            // The reader depth is kept so the closing brace of this object can be recognized,
            // since EndObject has the same depth as its StartObject. When the reader starts on
            // some other token, the code treats it as one level inside the object and lowers depth
            // by one. For example, a property name at depth 3 gives a closing brace expected at
            // depth 2.
            var depth = r.Depth;
            if (r.TokenType != JsonToken.StartObject)
                depth--;
            // One variable holds the result of each ReadElementUtil call in turn and is tested for
            // null before it is cast and assigned.
            object ecValue = null;

            // Each iteration must leave the reader on the last token of the value just handled, so
            // the next Read lands on another property name or on the closing brace; any other
            // token at this level throws below.
            while (r.Read())
            {
                if (r.TokenType == JsonToken.PropertyName)
                    switch ((String)r.Value)
                    {
                        case "$type":
                            // ReadAsString consumes the "$type" value, and the binder resolves
                            // that name together with a fixed assembly name to a type.
                            var asSubType = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            // When the bound type is not IdentityDomain, reading continues in that
                            // type's formatter from the current position. Properties already read
                            // into this instance are discarded, and the result must be castable to
                            // IdentityDomain or the cast throws.
                            if (asSubType != typeof(IdentityDomain))
                                return (IdentityDomain)context.JsonContext.GetFormatter(asSubType).Deserialize(r, asSubType, context);
                            // A "$type" naming IdentityDomain itself changes nothing, and reading
                            // goes on here.
                            break;

                        case "name":
                            // Read moves from the property name to its value, because
                            // ReadElementUtil starts reading at the current token.
                            r.Read();
                            // The nested context names the property and carries this instance and
                            // the outer context, so value readers know where the value belongs.
                            ecValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("name", context.JsonContext, instance, context));
                            // A null result leaves the property as the constructor set it; only
                            // non-null values overwrite it.
                            if (ecValue != null)
                                instance.Name = (String)ecValue;
                            break;

                        case "domainName":
                            r.Read();
                            ecValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("domainName", context.JsonContext, instance, context));
                            if (ecValue != null)
                                instance.DomainName = (String)ecValue;
                            break;

                        case "description":
                            r.Read();
                            ecValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("description", context.JsonContext, instance, context));
                            if (ecValue != null)
                                instance.Description = (String)ecValue;
                            break;

                        case "oid":
                            r.Read();
                            ecValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("oid", context.JsonContext, instance, context));
                            if (ecValue != null)
                                instance.Oid = (String)ecValue;
                            break;

                        case "url":
                            r.Read();
                            ecValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("url", context.JsonContext, instance, context));
                            if (ecValue != null)
                                instance.Url = (String)ecValue;
                            break;

                        case "assigningAuthority":
                            r.Read();
                            // The value is read as a List of AssigningAuthority and, when not
                            // null, replaces the list on the instance as a whole.
                            ecValue = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<AssigningAuthority>), new JsonSerializationContext("assigningAuthority", context.JsonContext, instance, context));
                            if (ecValue != null)
                                instance.AssigningAuthority = (System.Collections.Generic.List<AssigningAuthority>)ecValue;
                            break;

                        case "policyModel":
                            r.Read();
                            ecValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityPolicy), new JsonSerializationContext("policyModel", context.JsonContext, instance, context));
                            if (ecValue != null)
                                instance.Policy = (TormeRo.Core.Model.Security.SecurityPolicy)ecValue;
                            break;

                        case "policy":
                            r.Read();
                            // Key properties are read as nullable Guid, and the non-null result is
                            // cast back to Guid? and stored.
                            ecValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("policy", context.JsonContext, instance, context));
                            if (ecValue != null)
                                instance.PolicyKey = (Guid?)ecValue;
                            break;

                        case "identifierClass":
                            r.Read();
                            ecValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("identifierClass", context.JsonContext, instance, context));
                            if (ecValue != null)
                                instance.IdentifierClassificationKey = (Guid?)ecValue;
                            break;

                        case "validation":
                            r.Read();
                            ecValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("validation", context.JsonContext, instance, context));
                            if (ecValue != null)
                                instance.ValidationRegex = (String)ecValue;
                            break;

                        case "isUnique":
                            r.Read();
                            // A Boolean result is unboxed by the cast, while a null result keeps
                            // IsUnique at its default.
                            ecValue = context.JsonContext.ReadElementUtil(r, typeof(Boolean), new JsonSerializationContext("isUnique", context.JsonContext, instance, context));
                            if (ecValue != null)
                                instance.IsUnique = (Boolean)ecValue;
                            break;

                        case "customValidator":
                            r.Read();
                            ecValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("customValidator", context.JsonContext, instance, context));
                            if (ecValue != null)
                                instance.CustomValidator = (String)ecValue;
                            break;

                        case "checkDigitAlgorithm":
                            r.Read();
                            ecValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("checkDigitAlgorithm", context.JsonContext, instance, context));
                            if (ecValue != null)
                                instance.CheckDigitAlgorithm = (String)ecValue;
                            break;

                        case "scope":
                            r.Read();
                            // "scope" is read as a List of Guid into AuthorityScopeXml, the same
                            // property Serialize writes under this name.
                            ecValue = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<Guid>), new JsonSerializationContext("scope", context.JsonContext, instance, context));
                            if (ecValue != null)
                                instance.AuthorityScopeXml = (System.Collections.Generic.List<Guid>)ecValue;
                            break;

                        case "scopeModel":
                            r.Read();
                            // "scopeModel" is read as a List of Concept into AuthorityScope,
                            // separately from the Guid keys under "scope".
                            ecValue = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<Concept>), new JsonSerializationContext("scopeModel", context.JsonContext, instance, context));
                            if (ecValue != null)
                                instance.AuthorityScope = (System.Collections.Generic.List<Concept>)ecValue;
                            break;

                        case "identifierClassModel":
                            r.Read();
                            ecValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("identifierClassModel", context.JsonContext, instance, context));
                            if (ecValue != null)
                                instance.IdentifierClassification = (TormeRo.Core.Model.DataTypes.Concept)ecValue;
                            break;

                        case "updatedTime":
                            r.Read();
                            // Time properties without the Model suffix are read as strings into
                            // their Xml members, keeping the same split Serialize uses.
                            ecValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("updatedTime", context.JsonContext, instance, context));
                            if (ecValue != null)
                                instance.UpdatedTimeXml = (String)ecValue;
                            break;

                        case "updatedByModel":
                            r.Read();
                            ecValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("updatedByModel", context.JsonContext, instance, context));
                            if (ecValue != null)
                                instance.UpdatedBy = (TormeRo.Core.Model.Security.SecurityProvenance)ecValue;
                            break;

                        case "updatedBy":
                            r.Read();
                            ecValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("updatedBy", context.JsonContext, instance, context));
                            if (ecValue != null)
                                instance.UpdatedByKey = (Guid?)ecValue;
                            break;

                        case "creationTimeModel":
                            r.Read();
                            // "creationTimeModel" is read as a DateTimeOffset, and the cast
                            // unboxes it into the non-nullable CreationTime.
                            ecValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, instance, context));
                            if (ecValue != null)
                                instance.CreationTime = (DateTimeOffset)ecValue;
                            break;

                        case "creationTime":
                            r.Read();
                            ecValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("creationTime", context.JsonContext, instance, context));
                            if (ecValue != null)
                                instance.CreationTimeXml = (String)ecValue;
                            break;

                        case "obsoletionTimeModel":
                            r.Read();
                            // ObsoletionTime is read as a nullable DateTimeOffset, matching its
                            // nullable property.
                            ecValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, instance, context));
                            if (ecValue != null)
                                instance.ObsoletionTime = (DateTimeOffset?)ecValue;
                            break;

                        case "obsoletionTime":
                            r.Read();
                            ecValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("obsoletionTime", context.JsonContext, instance, context));
                            if (ecValue != null)
                                instance.ObsoletionTimeXml = (String)ecValue;
                            break;

                        case "createdByModel":
                            r.Read();
                            ecValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, instance, context));
                            if (ecValue != null)
                                instance.CreatedBy = (TormeRo.Core.Model.Security.SecurityProvenance)ecValue;
                            break;

                        case "obsoletedByModel":
                            r.Read();
                            ecValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, instance, context));
                            if (ecValue != null)
                                instance.ObsoletedBy = (TormeRo.Core.Model.Security.SecurityProvenance)ecValue;
                            break;

                        case "createdBy":
                            r.Read();
                            ecValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("createdBy", context.JsonContext, instance, context));
                            if (ecValue != null)
                                instance.CreatedByKey = (Guid?)ecValue;
                            break;

                        case "obsoletedBy":
                            r.Read();
                            ecValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, instance, context));
                            if (ecValue != null)
                                instance.ObsoletedByKey = (Guid?)ecValue;
                            break;

                        case "id":
                            r.Read();
                            ecValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, instance, context));
                            // "id" fills Key, the same member Serialize writes as "id".
                            if (ecValue != null)
                                instance.Key = (Guid?)ecValue;
                            break;

                        case "operation":
                            r.Read();
                            // The operation is read as a BatchOperationType enum and unboxed by
                            // the cast.
                            ecValue = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, instance, context));
                            if (ecValue != null)
                                instance.BatchOperation = (BatchOperationType)ecValue;
                            break;

                        default:
                            // Unknown property names are not an error: Skip consumes the whole
                            // value, nested objects and arrays included, so the loop stays aligned
                            // for the next property.
                            r.Skip();
                            break;
                    }
                else if (r.TokenType == JsonToken.EndObject && r.Depth == depth)
                    return instance;
                else
                    throw new JsonSerializationException("JSON in invalid state");
            }

            // Reached only if the reader runs out of tokens before this object's closing brace, in
            // which case the partly filled instance is returned without an error.
            return instance;
        }

        /// <summary>
        /// From simple value
        /// </summary>
        public object FromSimpleValue(object o)
        {
            // Returns null for any input, so this formatter never builds an IdentityDomain from a
            // simple value.
            return null;
        }

        /// <summary>
        /// Get simple value from value
        /// </summary>
        public object GetSimpleValue(object o)
        {
            // Likewise returns null for any input, so no simple value is ever produced from an
            // IdentityDomain here.
            return null;
        }
    }
}
