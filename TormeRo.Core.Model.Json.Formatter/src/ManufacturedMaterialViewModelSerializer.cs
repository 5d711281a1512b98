/*
 * Converts ManufacturedMaterial objects to and from JSON for the view-model layer, one named
 * property at a time. Serialize writes each property that the JsonSerializationContext allows,
 * pairing GUID key properties such as "formConcept" with "Model" properties such as
 * "formConceptModel" that carry the full related object. When a related object or collection is
 * absent and the context asks for it, Serialize loads it, stores it back on the entity, and
 * records a miss if nothing loads. Deserialize walks the reader's tokens and fills a new
 * ManufacturedMaterial through the shared JsonContext, handing off to another formatter when a
 * $type names a different type. The two simple-value conversions return null.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Entities;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// Represents a json view model serializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ManufacturedMaterialViewModelSerializer : IJsonViewModelTypeFormatter
    {
        /// <summary>
        /// Resolves the $type value met during Deserialize to a CLR type. Each formatter instance
        /// holds its own binder, and the binder is only read in this class and never reassigned.
        /// </summary>
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();

        ///<inheritdoc/>
        public Type HandlesType => typeof(ManufacturedMaterial);

        ///<inheritdoc/>
        public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
        {
            // The check comes before anything is written, so a null o throws while the writer is
            // still untouched.
            if (o == null)
            {
                throw new System.ArgumentNullException(nameof(o));
            }

            // data starts as null so it is definitely assigned after the try block. The catch
            // always throws, so the rest of Serialize runs only after a successful cast.
            ManufacturedMaterial data = null;
            try
            {
                // The explicit cast accepts ManufacturedMaterial or any subtype of it. Any other
                // type raises InvalidCastException, which the catch turns into an
                // ArgumentException. For example, passing the string "abc" gives a message naming
                // System.String and the full name of ManufacturedMaterial.
                data = (ManufacturedMaterial)o;
            }
            catch (Exception e)
            {
                // The cast failure becomes the InnerException, so callers still see the original
                // cause.
                throw new ArgumentException(string.Format("Invalid type {0} provided, expected {1}", o.GetType(), typeof(ManufacturedMaterial)), e);
            }

            // Every block below uses the same gate: ShouldSerialize decides by the property's JSON
            // name whether the property may appear at all. The order of the blocks is the order in
            // which properties reach the writer, so moving a block changes the output order.
            if (context.ShouldSerialize("lotNumber"))
            {
                // A null LotNumber emits no property rather than a JSON null. On the way back in,
                // Deserialize leaves the field at its default, so both forms round-trip to the
                // same state.
                if (data.LotNumber == null) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "lotNumber", data.LotNumber, context, false);
                }
            }

            // Expiry goes out through the string form ExpiryDateXml rather than a date value.
            // Deserialize reads it back into the same string property.
            if (context.ShouldSerialize("expiryDate"))
            {
                // A null ExpiryDateXml is omitted in the same way as lotNumber.
                if (data.ExpiryDateXml == null) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "expiryDate", data.ExpiryDateXml, context, false);
                }
            }

            // "formConceptModel" carries the full Concept while "formConcept" carries only its
            // key. Each is gated by its own ShouldSerialize call, so a payload can hold either
            // one, both, or neither.
            if (context.ShouldSerialize("formConceptModel"))
            {
                // When the object is absent, it is fetched only if there is a FormConceptKey to
                // fetch by and ShouldForceLoad agrees for this property and entity Key. With no
                // key, or no force-load, nothing is written and no miss is recorded.
                if (data.FormConcept == null)
                {
                    if (data.FormConceptKey.HasValue && context.ShouldForceLoad("formConceptModel", data.Key))
                    {
                        // LoadProperty is given the entity property name as a string, so that
                        // string must match the property. The result is assigned back onto data,
                        // so serializing changes the entity, and a later pass over the same object
                        // finds FormConcept set and writes it without loading.
                        var loadedData = data.LoadProperty<Concept>("FormConcept");
                        if (loadedData != null)
                        {
                            data.FormConcept = loadedData;

                            // Send back to device
                            context.JsonContext.WritePropertyUtil(w, "formConceptModel", data.FormConcept, context, false);
                        }
                        else
                        {
                            // A key that loads nothing is reported to the context under the JSON
                            // property name and the entity key, and the property is left out of
                            // the output. GetValueOrDefault keeps this call from throwing when the
                            // entity itself has no Key.
                            context.RegisterMissTarget("formConceptModel", data.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    // An object that is already present is written as is; ShouldForceLoad is
                    // consulted only on the load path.
                    context.JsonContext.WritePropertyUtil(w, "formConceptModel", data.FormConcept, context, false);
                }
            }

            if (context.ShouldSerialize("formConcept"))
            {
                // Only a present key is written; when HasValue is false the property is omitted,
                // which matches Deserialize leaving FormConceptKey unset.
                if (!data.FormConceptKey.HasValue) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "formConcept", data.FormConceptKey, context, false);
                }
            }

            if (context.ShouldSerialize("isAdministrable"))
            {
                // IsAdministrable has no presence check, so whenever the property is allowed its
                // value is written, including an explicit false.
                context.JsonContext.WritePropertyUtil(w, "isAdministrable", data.IsAdministrable, context, false);
            }

            if (context.ShouldSerialize("quantity"))
            {
                // A null Quantity is omitted; otherwise the nullable decimal is written as it
                // stands.
                if (!data.Quantity.HasValue) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "quantity", data.Quantity, context, false);
                }
            }

            if (context.ShouldSerialize("quantityConceptModel"))
            {
                // The lazy-load pattern is the same as for formConceptModel, here keyed by
                // QuantityConceptKey and storing into QuantityConcept.
                if (data.QuantityConcept == null)
                {
                    if (data.QuantityConceptKey.HasValue && context.ShouldForceLoad("quantityConceptModel", data.Key))
                    {
                        // The loaded Concept is kept on data before it is written, so the entity
                        // keeps it after serialization.
                        var loadedData = data.LoadProperty<Concept>("QuantityConcept");
                        if (loadedData != null)
                        {
                            data.QuantityConcept = loadedData;

                            // Send back to device
                            context.JsonContext.WritePropertyUtil(w, "quantityConceptModel", data.QuantityConcept, context, false);
                        }
                        else
                        {
                            // When the load comes back empty, the miss is recorded under
                            // "quantityConceptModel".
                            context.RegisterMissTarget("quantityConceptModel", data.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "quantityConceptModel", data.QuantityConcept, context, false);
                }
            }

            if (context.ShouldSerialize("quantityConcept"))
            {
                // The key is written even when quantityConceptModel was also written, so a payload
                // may carry both the object and its key.
                if (!data.QuantityConceptKey.HasValue) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "quantityConcept", data.QuantityConceptKey, context, false);
                }
            }

            // Collections treat null and empty alike: neither is written directly, and either can
            // trigger a load.
            if (context.ShouldSerialize("address"))
            {
                if (data.Addresses == null || data.Addresses.Count == 0)
                {
                    // Collections are loaded by the entity's own Key, not by a related key, so an
                    // entity without a Key never loads one. Key.Value is safe here because
                    // HasValue is checked first in the same condition.
                    if (data.Key.HasValue && context.ShouldForceLoad("address", data.Key.Value))
                    {
                        // ToList enumerates the loaded sequence once, so the Count check and the
                        // assignment below see the same items.
                        var loadedData = data.LoadCollection<EntityAddress>("Addresses").ToList();
                        // Only a non-empty result counts as found, so an empty load is recorded as
                        // a miss, just like a null single object. Example: with Key set, Addresses
                        // empty, force-load on, and no stored addresses, no "address" property is
                        // written and one miss is registered for "address".
                        if (loadedData.Count > 0)
                        {
                            // Assigning the loaded list replaces the empty or null collection on
                            // data, so the entity holds it after serialization.
                            data.Addresses = loadedData;

                            // Send back to device
                            context.JsonContext.WritePropertyUtil(w, "address", data.Addresses, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("address", data.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    // A non-empty list already on the entity is written without a reload, and
                    // ShouldForceLoad is not consulted.
                    context.JsonContext.WritePropertyUtil(w, "address", data.Addresses, context, false);
                }
            }

            if (context.ShouldSerialize("classConceptModel"))
            {
                // This block covers ClassConcept with the same single-object pattern: write if
                // present; else load by ClassConceptKey when forced; else record a miss.
                if (data.ClassConcept == null)
                {
                    if (data.ClassConceptKey.HasValue && context.ShouldForceLoad("classConceptModel", data.Key))
                    {
                        var loadedData = data.LoadProperty<Concept>("ClassConcept");
                        if (loadedData != null)
                        {
                            data.ClassConcept = loadedData;

                            // Send back to device
                            context.JsonContext.WritePropertyUtil(w, "classConceptModel", data.ClassConcept, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("classConceptModel", data.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "classConceptModel", data.ClassConcept, context, false);
                }
            }

            if (context.ShouldSerialize("classConcept"))
            {
                // The class concept key is written only when set, independent of whether
                // classConceptModel was written.
                if (!data.ClassConceptKey.HasValue) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "classConcept", data.ClassConceptKey, context, false);
                }
            }

            if (context.ShouldSerialize("creationActModel"))
            {
                // The creation act is an Act rather than a Concept, but the presence check and
                // force-load gate are the same.
                if (data.CreationAct == null)
                {
                    if (data.CreationActKey.HasValue && context.ShouldForceLoad("creationActModel", data.Key))
                    {
                        // The loaded act passes through ApplyPrivacyPolicies before the null
                        // check. The value stored on data and written out is the result of that
                        // call, not the raw load.
                        var loadedData = data.LoadProperty<Core.Model.Acts.Act>("CreationAct").ApplyPrivacyPolicies();
                        if (loadedData != null)
                        {
                            data.CreationAct = loadedData;

                            // Send back to device
                            context.JsonContext.WritePropertyUtil(w, "creationActModel", data.CreationAct, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("creationActModel", data.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    // An Act already on the entity is written directly, and ApplyPrivacyPolicies
                    // is applied only on the load path above.
                    context.JsonContext.WritePropertyUtil(w, "creationActModel", data.CreationAct, context, false);
                }
            }

            if (context.ShouldSerialize("creationAct"))
            {
                // An unset CreationActKey is omitted, so a material with no creation act produces
                // neither "creationAct" nor "creationActModel" unless forced loading finds one.
                if (!data.CreationActKey.HasValue) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "creationAct", data.CreationActKey, context, false);
                }
            }

            if (context.ShouldSerialize("determinerConceptModel"))
            {
                // The determiner concept follows the single-object pattern, keyed by
                // DeterminerConceptKey.
                if (data.DeterminerConcept == null)
                {
                    if (data.DeterminerConceptKey.HasValue && context.ShouldForceLoad("determinerConceptModel", data.Key))
                    {
                        var loadedData = data.LoadProperty<Concept>("DeterminerConcept");
                        if (loadedData != null)
                        {
                            data.DeterminerConcept = loadedData;

                            // Send back to device
                            context.JsonContext.WritePropertyUtil(w, "determinerConceptModel", data.DeterminerConcept, context, false);
                        }
                        else
                        {
                            // The miss is recorded under "determinerConceptModel" with the entity
                            // key, matching the name passed to ShouldForceLoad.
                            context.RegisterMissTarget("determinerConceptModel", data.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "determinerConceptModel", data.DeterminerConcept, context, false);
                }
            }

            if (context.ShouldSerialize("determinerConcept"))
            {
                // An unset DeterminerConceptKey produces no property.
                if (!data.DeterminerConceptKey.HasValue) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "determinerConcept", data.DeterminerConceptKey, context, false);
                }
            }

            if (context.ShouldSerialize("extension"))
            {
                // Extensions follow the collection pattern, so a null or empty list is loaded by
                // the entity Key when forced.
                if (data.Extensions == null || data.Extensions.Count == 0)
                {
                    if (data.Key.HasValue && context.ShouldForceLoad("extension", data.Key.Value))
                    {
                        // Extensions are loaded as EntityExtension items under the property name
                        // "Extensions".
                        var loadedData = data.LoadCollection<EntityExtension>("Extensions").ToList();
                        if (loadedData.Count > 0)
                        {
                            data.Extensions = loadedData;

                            // Send back to device
                            context.JsonContext.WritePropertyUtil(w, "extension", data.Extensions, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("extension", data.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "extension", data.Extensions, context, false);
                }
            }

            if (context.ShouldSerialize("identifier"))
            {
                // Identifiers follow the collection pattern; an empty list already on data counts
                // as absent and may be replaced by a load.
                if (data.Identifiers == null || data.Identifiers.Count == 0)
                {
                    if (data.Key.HasValue && context.ShouldForceLoad("identifier", data.Key.Value))
                    {
                        // After the load, ToList gives the Count check a concrete list of
                        // EntityIdentifier items.
                        var loadedData = data.LoadCollection<EntityIdentifier>("Identifiers").ToList();
                        if (loadedData.Count > 0)
                        {
                            data.Identifiers = loadedData;

                            // Send back to device
                            context.JsonContext.WritePropertyUtil(w, "identifier", data.Identifiers, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("identifier", data.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "identifier", data.Identifiers, context, false);
                }
            }

            if (context.ShouldSerialize("name"))
            {
                // Names follow the collection pattern, so a material with no names and no
                // force-load writes no "name" property.
                if (data.Names == null || data.Names.Count == 0)
                {
                    if (data.Key.HasValue && context.ShouldForceLoad("name", data.Key.Value))
                    {
                        // The loaded EntityName list replaces data.Names only when it has at least
                        // one entry.
                        var loadedData = data.LoadCollection<EntityName>("Names").ToList();
                        if (loadedData.Count > 0)
                        {
                            data.Names = loadedData;

                            // Send back to device
                            context.JsonContext.WritePropertyUtil(w, "name", data.Names, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("name", data.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "name", data.Names, context, false);
                }
            }

            if (context.ShouldSerialize("note"))
            {
                // Notes follow the collection pattern, keyed by the entity's own Key.
                if (data.Notes == null || data.Notes.Count == 0)
                {
                    if (data.Key.HasValue && context.ShouldForceLoad("note", data.Key.Value))
                    {
                        // An empty result for notes is reported as a miss under "note".
                        var loadedData = data.LoadCollection<EntityNote>("Notes").ToList();
                        if (loadedData.Count > 0)
                        {
                            data.Notes = loadedData;

                            // Send back to device
                            context.JsonContext.WritePropertyUtil(w, "note", data.Notes, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("note", data.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "note", data.Notes, context, false);
                }
            }

            if (context.ShouldSerialize("participation"))
            {
                // Participations hold ActParticipation items from the Acts model, but the load and
                // write steps follow the same collection pattern.
                if (data.Participations == null || data.Participations.Count == 0)
                {
                    if (data.Key.HasValue && context.ShouldForceLoad("participation", data.Key.Value))
                    {
                        // The property name "Participations" passed to LoadCollection must match
                        // the entity property for the load to find anything.
                        var loadedData = data.LoadCollection<Core.Model.Acts.ActParticipation>("Participations").ToList();
                        if (loadedData.Count > 0)
                        {
                            data.Participations = loadedData;

                            // Send back to device
                            context.JsonContext.WritePropertyUtil(w, "participation", data.Participations, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("participation", data.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "participation", data.Participations, context, false);
                }
            }

            if (context.ShouldSerialize("relationship"))
            {
                // Relationships follow the collection pattern; a list that is already non-empty is
                // written as is.
                if (data.Relationships == null || data.Relationships.Count == 0)
                {
                    if (data.Key.HasValue && context.ShouldForceLoad("relationship", data.Key.Value))
                    {
                        // Loaded EntityRelationship items are kept on data only when at least one
                        // is found.
                        var loadedData = data.LoadCollection<EntityRelationship>("Relationships").ToList();
                        if (loadedData.Count > 0)
                        {
                            data.Relationships = loadedData;

                            // Send back to device
                            context.JsonContext.WritePropertyUtil(w, "relationship", data.Relationships, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("relationship", data.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "relationship", data.Relationships, context, false);
                }
            }

            if (context.ShouldSerialize("statusConceptModel"))
            {
                // The status concept follows the single-object pattern, keyed by StatusConceptKey.
                if (data.StatusConcept == null)
                {
                    if (data.StatusConceptKey.HasValue && context.ShouldForceLoad("statusConceptModel", data.Key))
                    {
                        // A loaded status Concept is stored back on StatusConcept before it is
                        // written.
                        var loadedData = data.LoadProperty<Concept>("StatusConcept");
                        if (loadedData != null)
                        {
                            data.StatusConcept = loadedData;

                            // Send back to device
                            context.JsonContext.WritePropertyUtil(w, "statusConceptModel", data.StatusConcept, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("statusConceptModel", data.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "statusConceptModel", data.StatusConcept, context, false);
                }
            }

            if (context.ShouldSerialize("statusConcept"))
            {
                // An unset StatusConceptKey is omitted.
                if (!data.StatusConceptKey.HasValue) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "statusConcept", data.StatusConceptKey, context, false);
                }
            }

            if (context.ShouldSerialize("tag"))
            {
                // Tags follow the collection pattern.
                if (data.Tags == null || data.Tags.Count == 0)
                {
                    if (data.Key.HasValue && context.ShouldForceLoad("tag", data.Key.Value))
                    {
                        // Tags are loaded as EntityTag items under the name "Tags".
                        var loadedData = data.LoadCollection<EntityTag>("Tags").ToList();
                        if (loadedData.Count > 0)
                        {
                            data.Tags = loadedData;

                            // Send back to device
                            context.JsonContext.WritePropertyUtil(w, "tag", data.Tags, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("tag", data.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "tag", data.Tags, context, false);
                }
            }

            if (context.ShouldSerialize("telecom"))
            {
                // Telecoms follow the collection pattern.
                if (data.Telecoms == null || data.Telecoms.Count == 0)
                {
                    if (data.Key.HasValue && context.ShouldForceLoad("telecom", data.Key.Value))
                    {
                        // Loaded EntityTelecomAddress items replace the empty or null list only
                        // when the result is non-empty.
                        var loadedData = data.LoadCollection<EntityTelecomAddress>("Telecoms").ToList();
                        if (loadedData.Count > 0)
                        {
                            data.Telecoms = loadedData;

                            // Send back to device
                            context.JsonContext.WritePropertyUtil(w, "telecom", data.Telecoms, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("telecom", data.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "telecom", data.Telecoms, context, false);
                }
            }

            // The template key is written before templateModel, the reverse of the model-then-key
            // order used for the concept pairs, so readers that depend on property order see
            // "template" first.
            if (context.ShouldSerialize("template"))
            {
                if (!data.TemplateKey.HasValue) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "template", data.TemplateKey, context, false);
                }
            }

            if (context.ShouldSerialize("templateModel"))
            {
                // The template follows the single-object pattern but loads a TemplateDefinition,
                // keyed by TemplateKey.
                if (data.Template == null)
                {
                    if (data.TemplateKey.HasValue && context.ShouldForceLoad("templateModel", data.Key))
                    {
                        // The loaded TemplateDefinition is kept on data.Template, so a second
                        // serialization of the same entity does not reload it.
                        var loadedData = data.LoadProperty<TemplateDefinition>("Template");
                        if (loadedData != null)
                        {
                            data.Template = loadedData;

                            // Send back to device
                            context.JsonContext.WritePropertyUtil(w, "templateModel", data.Template, context, false);
                        }
                        else
                        {
                            // If the template cannot be loaded, the miss is recorded under
                            // "templateModel".
                            context.RegisterMissTarget("templateModel", data.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "templateModel", data.Template, context, false);
                }
            }

            if (context.ShouldSerialize("typeConceptModel"))
            {
                // The type concept follows the single-object pattern, keyed by TypeConceptKey.
                if (data.TypeConcept == null)
                {
                    if (data.TypeConceptKey.HasValue && context.ShouldForceLoad("typeConceptModel", data.Key))
                    {
                        var loadedData = data.LoadProperty<Concept>("TypeConcept");
                        if (loadedData != null)
                        {
                            data.TypeConcept = loadedData;

                            // Send back to device
                            context.JsonContext.WritePropertyUtil(w, "typeConceptModel", data.TypeConcept, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("typeConceptModel", data.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "typeConceptModel", data.TypeConcept, context, false);
                }
            }

            if (context.ShouldSerialize("typeConcept"))
            {
                // An unset TypeConceptKey is omitted.
                if (!data.TypeConceptKey.HasValue) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "typeConcept", data.TypeConceptKey, context, false);
                }
            }

            if (context.ShouldSerialize("policy"))
            {
                // Policies follow the collection pattern, using SecurityPolicyInstance items from
                // the Security model.
                if (data.Policies == null || data.Policies.Count == 0)
                {
                    if (data.Key.HasValue && context.ShouldForceLoad("policy", data.Key.Value))
                    {
                        // The policy list is loaded by the entity Key, and an empty result is
                        // reported as a miss under "policy".
                        var loadedData = data.LoadCollection<Core.Model.Security.SecurityPolicyInstance>("Policies").ToList();
                        if (loadedData.Count > 0)
                        {
                            data.Policies = loadedData;

                            // Send back to device
                            context.JsonContext.WritePropertyUtil(w, "policy", data.Policies, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("policy", data.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "policy", data.Policies, context, false);
                }
            }

            if (context.ShouldSerialize("geo"))
            {
                // GeoTag has no key or loading step: it is written only when already present.
                if (data.GeoTag == null) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "geo", data.GeoTag, context, false);
                }
            }

            if (context.ShouldSerialize("previousVersion"))
            {
                // Previous version, version, and sequence are plain values with no loading, and
                // each is omitted when unset.
                if (!data.PreviousVersionKey.HasValue) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "previousVersion", data.PreviousVersionKey, context, false);
                }
            }

            if (context.ShouldSerialize("version"))
            {
                if (!data.VersionKey.HasValue) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "version", data.VersionKey, context, false);
                }
            }

            if (context.ShouldSerialize("sequence"))
            {
                if (!data.VersionSequence.HasValue) { }
                else
                {
                    // VersionSequence is a nullable long, written only when it has a value.
                    context.JsonContext.WritePropertyUtil(w, "sequence", data.VersionSequence, context, false);
                }
            }

            // CreationTime is written whenever allowed, with no presence check. If both
            // "creationTimeModel" and "creationTime" are allowed, the payload carries the same
            // time twice: once as a DateTimeOffset and once as the Xml string.
            if (context.ShouldSerialize("creationTimeModel"))
            {
                context.JsonContext.WritePropertyUtil(w, "creationTimeModel", data.CreationTime, context, false);
            }

            if (context.ShouldSerialize("creationTime"))
            {
                // The string form is omitted when CreationTimeXml is null.
                if (data.CreationTimeXml == null) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "creationTime", data.CreationTimeXml, context, false);
                }
            }

            if (context.ShouldSerialize("obsoletionTimeModel"))
            {
                // Unlike creation time, ObsoletionTime is nullable and is skipped when unset, so a
                // live record writes no "obsoletionTimeModel".
                if (!data.ObsoletionTime.HasValue) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", data.ObsoletionTime, context, false);
                }
            }

            if (context.ShouldSerialize("obsoletionTime"))
            {
                // The string form of obsoletion time is likewise omitted when null.
                if (data.ObsoletionTimeXml == null) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTime", data.ObsoletionTimeXml, context, false);
                }
            }

            if (context.ShouldSerialize("createdByModel"))
            {
                // The creator follows the single-object pattern, loading a SecurityProvenance by
                // CreatedByKey.
                if (data.CreatedBy == null)
                {
                    if (data.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", data.Key))
                    {
                        // The loaded provenance is stored back on CreatedBy, so the entity keeps
                        // it after the write.
                        var loadedData = data.LoadProperty<Core.Model.Security.SecurityProvenance>("CreatedBy");
                        if (loadedData != null)
                        {
                            data.CreatedBy = loadedData;

                            // Send back to device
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
                // The obsoleter follows the same pattern, loading a SecurityProvenance by
                // ObsoletedByKey.
                if (data.ObsoletedBy == null)
                {
                    if (data.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", data.Key))
                    {
                        var loadedData = data.LoadProperty<Core.Model.Security.SecurityProvenance>("ObsoletedBy");
                        if (loadedData != null)
                        {
                            data.ObsoletedBy = loadedData;

                            // Send back to device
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

            if (context.ShouldSerialize("createdBy"))
            {
                // The provenance keys come after both provenance objects, unlike the concept
                // pairs, where each key directly follows its own model.
                if (!data.CreatedByKey.HasValue) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "createdBy", data.CreatedByKey, context, false);
                }
            }

            if (context.ShouldSerialize("obsoletedBy"))
            {
                if (!data.ObsoletedByKey.HasValue) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "obsoletedBy", data.ObsoletedByKey, context, false);
                }
            }

            if (context.ShouldSerialize("id"))
            {
                // Key is the same value passed to ShouldForceLoad and RegisterMissTarget above; an
                // entity without a Key writes no "id".
                if (!data.Key.HasValue) { }
                else
                {
                    context.JsonContext.WritePropertyUtil(w, "id", data.Key, context, false);
                }
            }

            if (context.ShouldSerialize("operation"))
            {
                // BatchOperation has no presence check, so it is written whenever allowed.
                context.JsonContext.WritePropertyUtil(w, "operation", data.BatchOperation, context, false);
            }
        }

        ///<inheritdoc/>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // A fresh entity receives every property found in the JSON. Properties absent from the
            // JSON keep whatever the ManufacturedMaterial constructor gives them.
            var retVal = new ManufacturedMaterial();
            // depth is the reader depth at which the closing EndObject is expected. If the reader
            // starts on StartObject, the matching EndObject has the same depth. If the reader
            // starts inside the object, for example on the $type value at depth d+1 after a
            // hand-off, the decrement brings the depth back to d.
            var depth = r.Depth;
            if (r.TokenType != JsonToken.StartObject)
            {
                depth--;
            }
            // tvp is reused for every property and is overwritten by each ReadElementUtil call
            // before it is tested.
            Object tvp = null;
            // If the input ends before the closing brace, Read returns false and the partly filled
            // entity is returned without an error.
            while (r.Read())
            {
                if (r.TokenType == JsonToken.PropertyName)
                {
                   // r.Value is an object, and each case compares it with a string constant.
                   // Matching is case-sensitive, so "LotNumber" falls to the default branch and is
                   // skipped.
                   switch(r.Value)
                   {
                        // The binder is given a fixed assembly name together with the $type
                        // string, and ReadAsString moves the reader onto that string value.
                        case "$type":
                            //This gives ability to handle $type for the serializer, and instantiate the correct type for deserialization if it is instantiable.
                            var type = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            // For any other bound type, the rest of the object is read by that
                            // type's formatter from the current position, and its result is
                            // returned in place of retVal. Properties read before $type stay on
                            // the discarded retVal, so $type is fully honoured only when it comes
                            // first. The cast requires the other formatter's result to be a
                            // ManufacturedMaterial or subtype.
                            if (type != typeof(ManufacturedMaterial)) { return (ManufacturedMaterial)context.JsonContext.GetFormatter(type).Deserialize(r, type, context); }
                            // When $type names ManufacturedMaterial itself, reading continues into
                            // the same retVal.
                            break;

                        case "lotNumber":
                            // Each case first advances from the property name to its value token,
                            // then lets ReadElementUtil read that value as the stated type.
                            r.Read();
                            // The context for the value is built from the property name, the
                            // shared JsonContext, the object under construction, and the current
                            // context.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(string), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("lotNumber", context.JsonContext, retVal, context));
                            // A null result leaves the property at its default. For example,
                            // "lotNumber": null leaves LotNumber as the constructor set it.
                            if (tvp != null)
                            {
                                retVal.LotNumber = (String)tvp;
                            }
                            break;

                        case "expiryDate":
                            r.Read();
                            // Expiry is read as a string into ExpiryDateXml, mirroring how
                            // Serialize writes it.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(string), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("expiryDate", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.ExpiryDateXml = (String)tvp;
                            }
                            break;

                        case "formConceptModel":
                            r.Read();
                            // A full Concept is read into FormConcept. This sets the object only;
                            // FormConceptKey changes only if "formConcept" is also present.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(Concept), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("formConceptModel", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.FormConcept = (Concept)tvp;
                            }
                            break;

                        case "formConcept":
                            r.Read();
                            // The key is read as a nullable Guid and stored in FormConceptKey.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("formConcept", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.FormConceptKey = (Guid?)tvp;
                            }
                            break;

                        case "isAdministrable":
                            r.Read();
                            // The value is read as bool, and the cast unboxes it, so
                            // ReadElementUtil must return a boxed bool for this case.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(bool), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("isAdministrable", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.IsAdministrable = (bool)tvp;
                            }
                            break;

                        case "quantity":
                            r.Read();
                            // Quantity is read as a nullable decimal.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(decimal?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("quantity", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.Quantity = (decimal?)tvp;
                            }
                            break;

                        case "quantityConceptModel":
                            r.Read();
                            // The quantity concept object and its key ("quantityConcept" below)
                            // are read independently.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(Concept), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("quantityConceptModel", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.QuantityConcept = (Concept)tvp;
                            }
                            break;

                        case "quantityConcept":
                            r.Read();
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("quantityConcept", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.QuantityConceptKey = (Guid?)tvp;
                            }
                            break;

                        case "address":
                            r.Read();
                            // A JSON array becomes a List of EntityAddress that replaces Addresses
                            // outright; entries are not merged into an existing list.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(List<EntityAddress>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("address", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.Addresses = (List<EntityAddress>)tvp;
                            }
                            break;

                        case "classConceptModel":
                            r.Read();
                            // The class concept object is read as a Concept.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(Concept), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("classConceptModel", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.ClassConcept = (Concept)tvp;
                            }
                            break;

                        case "classConcept":
                            r.Read();
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("classConcept", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.ClassConceptKey = (Guid?)tvp;
                            }
                            break;

                        case "creationActModel":
                            r.Read();
                            // The creation act is read as a full Act, with no ApplyPrivacyPolicies
                            // step on this path.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.Acts.Act), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("creationActModel", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.CreationAct = (Core.Model.Acts.Act)tvp;
                            }
                            break;

                        case "creationAct":
                            r.Read();
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("creationAct", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.CreationActKey = (Guid?)tvp;
                            }
                            break;

                        case "determinerConceptModel":
                            r.Read();
                            // The determiner concept object is read as a Concept.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(Concept), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("determinerConceptModel", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.DeterminerConcept = (Concept)tvp;
                            }
                            break;

                        case "determinerConcept":
                            r.Read();
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("determinerConcept", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.DeterminerConceptKey = (Guid?)tvp;
                            }
                            break;

                        case "extension":
                            r.Read();
                            // Extensions replace the whole list, as with addresses.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(List<EntityExtension>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("extension", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.Extensions = (List<EntityExtension>)tvp;
                            }
                            break;

                        case "identifier":
                            r.Read();
                            // Identifiers are read as a List of EntityIdentifier.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(List<EntityIdentifier>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("identifier", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.Identifiers = (List<EntityIdentifier>)tvp;
                            }
                            break;

                        case "name":
                            r.Read();
                            // Names are read as a List of EntityName.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(List<EntityName>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("name", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.Names = (List<EntityName>)tvp;
                            }
                            break;

                        case "note":
                            r.Read();
                            // Notes are read as a List of EntityNote.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(List<EntityNote>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("note", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.Notes = (List<EntityNote>)tvp;
                            }
                            break;

                        case "participation":
                            r.Read();
                            // Participations are read as a List of ActParticipation from the Acts
                            // model.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(List<Core.Model.Acts.ActParticipation>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("participation", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.Participations = (List<Core.Model.Acts.ActParticipation>)tvp;
                            }
                            break;

                        case "relationship":
                            r.Read();
                            // Relationships are read as a List of EntityRelationship.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(List<EntityRelationship>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("relationship", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.Relationships = (List<EntityRelationship>)tvp;
                            }
                            break;

                        case "statusConceptModel":
                            r.Read();
                            // The status concept object is read as a Concept.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(Concept), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("statusConceptModel", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.StatusConcept = (Concept)tvp;
                            }
                            break;

                        case "statusConcept":
                            r.Read();
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("statusConcept", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.StatusConceptKey = (Guid?)tvp;
                            }
                            break;

                        case "tag":
                            r.Read();
                            // Tags are read as a List of EntityTag.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(List<EntityTag>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("tag", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.Tags = (List<EntityTag>)tvp;
                            }
                            break;

                        case "telecom":
                            r.Read();
                            // Telecoms are read as a List of EntityTelecomAddress.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(List<EntityTelecomAddress>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("telecom", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.Telecoms = (List<EntityTelecomAddress>)tvp;
                            }
                            break;

                        case "template":
                            r.Read();
                            // The template key is read as a nullable Guid into TemplateKey.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("template", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.TemplateKey = (Guid?)tvp;
                            }
                            break;

                        case "templateModel":
                            r.Read();
                            // The full template is read as a TemplateDefinition.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(TemplateDefinition), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("templateModel", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.Template = (TemplateDefinition)tvp;
                            }
                            break;

                        case "typeConceptModel":
                            r.Read();
                            // The type concept object is read as a Concept.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(Concept), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("typeConceptModel", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.TypeConcept = (Concept)tvp;
                            }
                            break;

                        case "typeConcept":
                            r.Read();
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("typeConcept", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.TypeConceptKey = (Guid?)tvp;
                            }
                            break;

                        case "policy":
                            r.Read();
                            // Policies are read as a List of SecurityPolicyInstance.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(List<Core.Model.Security.SecurityPolicyInstance>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("policy", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.Policies = (List<Core.Model.Security.SecurityPolicyInstance>)tvp;
                            }
                            break;

                        case "geo":
                            r.Read();
                            // The geo tag is read as a GeoTag object.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(GeoTag), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("geo", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.GeoTag = (GeoTag)tvp;
                            }
                            break;

                        case "previousVersion":
                            r.Read();
                            // The previous version key is read as a nullable Guid.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("previousVersion", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.PreviousVersionKey = (Guid?)tvp;
                            }
                            break;

                        case "version":
                            r.Read();
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("version", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.VersionKey = (Guid?)tvp;
                            }
                            break;

                        case "sequence":
                            r.Read();
                            // The sequence is read as a nullable long, matching VersionSequence.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(long?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("sequence", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.VersionSequence = (long?)tvp;
                            }
                            break;

                        case "creationTimeModel":
                            r.Read();
                            // The creation time is read as a DateTimeOffset and unboxed into
                            // CreationTime.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.CreationTime = (DateTimeOffset)tvp;
                            }
                            break;

                        case "creationTime":
                            r.Read();
                            // The string form is stored in CreationTimeXml. If a payload carries
                            // both creation time forms, both setters run in the order the
                            // properties appear.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(string), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.CreationTimeXml = (String)tvp;
                            }
                            break;

                        case "obsoletionTimeModel":
                            r.Read();
                            // The obsoletion time is read as a nullable DateTimeOffset.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.ObsoletionTime = (DateTimeOffset?)tvp;
                            }
                            break;

                        case "obsoletionTime":
                            r.Read();
                            // The obsoletion time string is stored in CreationTimeXml's
                            // counterpart, ObsoletionTimeXml.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(string), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.ObsoletionTimeXml = (String)tvp;
                            }
                            break;

                        case "createdByModel":
                            r.Read();
                            // The creator is read as a full SecurityProvenance.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.Security.SecurityProvenance), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.CreatedBy = (Core.Model.Security.SecurityProvenance)tvp;
                            }
                            break;

                        case "obsoletedByModel":
                            r.Read();
                            // The obsoleter is read as a full SecurityProvenance.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.Security.SecurityProvenance), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.ObsoletedBy = (Core.Model.Security.SecurityProvenance)tvp;
                            }
                            break;

                        case "createdBy":
                            r.Read();
                            // The creator key is read as a nullable Guid.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.CreatedByKey = (Guid?)tvp;
                            }
                            break;

                        case "obsoletedBy":
                            r.Read();
                            // The obsoleter key is read as a nullable Guid.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.ObsoletedByKey = (Guid?)tvp;
                            }
                            break;

                        case "id":
                            r.Read();
                            // "id" maps to Key, the same key Serialize writes under "id".
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("id", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.Key = (Guid?)tvp;
                            }
                            break;

                        case "operation":
                            r.Read();
                            // The operation is read as a BatchOperationType and unboxed into
                            // BatchOperation.
                            tvp = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("operation", context.JsonContext, retVal, context));
                            if (tvp != null)
                            {
                                retVal.BatchOperation = (BatchOperationType)tvp;
                            }
                            break;

						default:
							// Skip on a property name moves past its whole value, including nested
							// objects or arrays, so unknown properties are ignored without
							// breaking the depth tracking.
							r.Skip();
							break;
                   }
                }
                else
                {
                    // Any token outside a case that is not a property name must be the EndObject
                    // at the starting depth, which ends this object.
                    if (r.TokenType == JsonToken.EndObject && r.Depth == depth)
                    {
                        return retVal;
                    }
                    else
                    {
                        // Any other stray token, such as an EndObject at the wrong depth, stops
                        // deserialization with an exception.
                        throw new JsonSerializationException("JSON in invalid state");
                    }
                }
            }
            // This point is reached only when the reader runs out of tokens before the closing
            // EndObject.
            return retVal;
        }

        ///<inheritdoc/>
        public object FromSimpleValue(object o)
        {
            // The method returns null for every input, so no simple-value conversion is offered
            // for this type.
            return null;
        }

        ///<inheritdoc/>
        public object GetSimpleValue(object o)
        {
            // The method returns null for every o, so no simple-value form is produced for a
            // ManufacturedMaterial.
            return null;
        }
    }
}
