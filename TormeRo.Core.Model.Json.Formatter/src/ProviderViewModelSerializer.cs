/*
 * Converts Provider objects to and from JSON through Newtonsoft's JsonWriter and JsonReader, with
 * one hand-written block for each property. Serialize writes each property the context allows.
 * Null keys and scalars are left out. A related model or collection that is absent can be loaded
 * from the instance on request, assigned back onto it and written, or recorded as a miss.
 * Deserialize walks one object's property names, reads each known value with the shared typed
 * reader into a new Provider, and skips unknown names. When a $type names a different type, it
 * hands the rest of the object to that type's formatter. The two simple-value methods return null.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.Acts;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Entities;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.Model.Subscription;
using TormeRo.Core.Model.Security;
using TormeRo.Core.Model.Roles;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using TormeRo;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// JSON Formatter for Provider
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ProviderViewModelSerializer : IJsonViewModelTypeFormatter
    {

        // Model binder
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary>
        /// Gets the handles type.
        /// </summary>
        public Type HandlesType => typeof(Provider);


        /// <summary>
        /// Serialize the specified value to a stream
        /// </summary>
        public void Serialize(JsonWriter writer, object o, JsonSerializationContext context)
        {
            // A null value has no runtime type to check and no properties to write, so it is
            // rejected before any cast or context call is attempted.
            if (o == null)
            {
                throw new ArgumentNullException(nameof(o));
            }

            // Declared outside the try so that the result of the cast stays in scope for every
            // property block in the rest of the method.
            Provider instance = null;
            try
            {
                // The explicit cast succeeds for Provider and for any subclass of it. Any other
                // runtime type raises InvalidCastException, which the catch below turns into an
                // argument error.
                instance = (Provider)o;
            }
            catch (Exception e)
            {
                // Rewraps the cast failure as ArgumentException, naming both the actual type and
                // Provider in the message and keeping the original exception as the inner one.
                throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(Provider)}", e);
            }

            // Every property is guarded by ShouldSerialize with its JSON name, so the context
            // alone decides which names appear. The order of these blocks is the order of the
            // output. Only name/value pairs are written here, never an object start or end token.
            if (context.ShouldSerialize("providerSpecialty"))
            {
                // providerSpecialty carries only the specialty identifier. The full concept object
                // goes out separately under providerSpecialtyModel, in the next block.
                var providerSpecialty = instance.SpecialtyKey;
                // A null key writes nothing at all, so the name is absent from the output rather
                // than written as a JSON null. The same rule holds for every key, date string and
                // precision block below.
                if (providerSpecialty == null)  { /* No action issue warning etc. */ ; }
                else
                {
                    // The trailing false argument is passed unchanged to every WritePropertyUtil
                    // call in this method, whether the value is a key, a model or a collection.
                    context.JsonContext.WritePropertyUtil(writer, "providerSpecialty", providerSpecialty, context, false);
                }
            }

            // Each single-model block takes one of three paths: write the model already attached,
            // load it on demand and write it, or write nothing.
            if (context.ShouldSerialize("providerSpecialtyModel"))
            {
                var providerSpecialtyModel = instance.Specialty;

                // A null model is not written as null. It is either loaded or left out, depending
                // on the key and the context below.
                if (providerSpecialtyModel == null)
                {
                    // A load is attempted only when there is a specialty key to load by and the
                    // context asks to force this property for this Provider's Key. If either check
                    // fails, nothing is written and no miss is recorded.
                    if (instance.SpecialtyKey != null && context.ShouldForceLoad("providerSpecialtyModel", instance.Key))
                    {
                        // LoadProperty takes the Provider member name, Specialty, not the JSON
                        // name. Renaming the member without updating this string would break the
                        // load.
                        var loadRelated = instance.LoadProperty<Concept>("Specialty", false, null);
                        if (loadRelated != null)
                        {
                            // Assigning the loaded concept back changes the Provider passed in. A
                            // later Serialize call on the same object finds Specialty set and
                            // takes the direct branch without loading.
                            instance.Specialty = loadRelated;
                            context.JsonContext.WritePropertyUtil(writer, "providerSpecialtyModel", instance.Specialty, context, false);
                        }
                        else
                        {
                            // A forced load that finds nothing is recorded as a miss under the
                            // JSON name and this Provider's Key, and is not written.
                            // GetValueOrDefault avoids the exception that Value would raise on a
                            // null Key.
                            context.RegisterMissTarget("providerSpecialtyModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    // When Specialty is already attached, it is written as is. The code does not
                    // compare it with SpecialtyKey.
                    context.JsonContext.WritePropertyUtil(writer, "providerSpecialtyModel", instance.Specialty, context, false);
                }
            }

            // Precision is a nullable value, so an unset date-of-birth precision is left out like
            // a null key.
            if (context.ShouldSerialize("dateOfBirthPrecision"))
            {
                var dateOfBirthPrecision = instance.DateOfBirthPrecision;
                if (dateOfBirthPrecision == null)  { /* No action issue warning etc. */ ; }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "dateOfBirthPrecision", dateOfBirthPrecision, context, false);
                }
            }

            // Gender is sent in two forms: the identifier here under genderConcept, and the full
            // concept under genderConceptModel just after.
            if (context.ShouldSerialize("genderConcept"))
            {
                var genderConcept = instance.GenderConceptKey;
                if (genderConcept == null)  { /* No action issue warning etc. */ ; }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "genderConcept", genderConcept, context, false);
                }
            }

            // Same three-path pattern as the specialty model, for the gender concept reached
            // through the GenderConcept member.
            if (context.ShouldSerialize("genderConceptModel"))
            {
                var genderConceptModel = instance.GenderConcept;

                if (genderConceptModel == null)
                {
                    // Loading is gated on GenderConceptKey, the foreign key, not on the Provider's
                    // own Key. A Provider with no gender key never loads or misses this model.
                    if (instance.GenderConceptKey != null && context.ShouldForceLoad("genderConceptModel", instance.Key))
                    {
                        var loadRelated = instance.LoadProperty<Concept>("GenderConcept", false, null);
                        if (loadRelated != null)
                        {
                            // The loaded concept is stored on the instance before it is written,
                            // so the output and the object agree afterwards.
                            instance.GenderConcept = loadRelated;
                            context.JsonContext.WritePropertyUtil(writer, "genderConceptModel", instance.GenderConcept, context, false);
                        }
                        else
                        {
                            // The miss is recorded under genderConceptModel, the JSON name, so the
                            // context can tie it back to this exact property of this Provider.
                            context.RegisterMissTarget("genderConceptModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "genderConceptModel", instance.GenderConcept, context, false);
                }
            }

            // The birth date is written from the string form DateOfBirthXml, and its precision
            // travels separately in dateOfBirthPrecision. Deserialize reads it back into the same
            // string property.
            if (context.ShouldSerialize("dateOfBirth"))
            {
                var dateOfBirth = instance.DateOfBirthXml;
                if (dateOfBirth == null)  { /* No action issue warning etc. */ ; }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "dateOfBirth", dateOfBirth, context, false);
                }
            }

            // Collection blocks differ from model blocks: a null list and an empty list both count
            // as absent. So an empty collection is never written as an empty array unless a load
            // fills it.
            if (context.ShouldSerialize("language"))
            {
                var language = instance.LanguageCommunication;

                if (language == null || language.Count == 0)
                {
                    // Collections are loaded by the Provider's own Key rather than a separate
                    // foreign key, so only a keyed Provider can load them. Key.Value is reached
                    // only after the null check.
                    if (instance.Key != null && context.ShouldForceLoad("language", instance.Key.Value))
                    {
                        // ToList materializes the loaded sequence once, so Count can be tested and
                        // the same list assigned and written without enumerating twice.
                        var loadRelated = instance.LoadCollection<PersonLanguageCommunication>("LanguageCommunication", false, null).ToList();
                        // An empty load result is treated like a failed one: it is registered as a
                        // miss and no property is written.
                        if (loadRelated.Count > 0)
                        {
                            // The loaded list replaces whatever was on LanguageCommunication,
                            // which at this point was null or empty.
                            instance.LanguageCommunication = loadRelated;
                            context.JsonContext.WritePropertyUtil(writer, "language", instance.LanguageCommunication, context, false);
                        }
                        else
                        {
                            // Here Key is known to be non-null from the check above, so
                            // GetValueOrDefault yields the Provider's actual Key.
                            context.RegisterMissTarget("language", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "language", instance.LanguageCommunication, context, false);
                }
            }

            // Occupation is written first as its identifier, with the full concept under
            // occupationModel next.
            if (context.ShouldSerialize("occupation"))
            {
                var occupation = instance.OccupationKey;
                if (occupation == null)  { /* No action issue warning etc. */ ; }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "occupation", occupation, context, false);
                }
            }

            // Model form of occupation, loaded through the Occupation member when absent and when
            // OccupationKey is present.
            if (context.ShouldSerialize("occupationModel"))
            {
                var occupationModel = instance.Occupation;

                if (occupationModel == null)
                {
                    // Both conditions must hold: an OccupationKey to load by, and the context's
                    // consent to force-load occupationModel for this Key.
                    if (instance.OccupationKey != null && context.ShouldForceLoad("occupationModel", instance.Key))
                    {
                        var loadRelated = instance.LoadProperty<Concept>("Occupation", false, null);
                        if (loadRelated != null)
                        {
                            instance.Occupation = loadRelated;
                            context.JsonContext.WritePropertyUtil(writer, "occupationModel", instance.Occupation, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("occupationModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "occupationModel", instance.Occupation, context, false);
                }
            }

            // maritalStatusModel is written before maritalStatus, the reverse of the
            // key-then-model order used for specialty, gender, occupation, vipStatus and
            // nationality. Deserialize accepts properties in any order, so this only changes the
            // layout of the output.
            if (context.ShouldSerialize("maritalStatusModel"))
            {
                var maritalStatusModel = instance.MaritalStatus;

                if (maritalStatusModel == null)
                {
                    // Loading depends on MaritalStatusKey even though the key block itself is
                    // written afterwards.
                    if (instance.MaritalStatusKey != null && context.ShouldForceLoad("maritalStatusModel", instance.Key))
                    {
                        var loadRelated = instance.LoadProperty<Concept>("MaritalStatus", false, null);
                        if (loadRelated != null)
                        {
                            instance.MaritalStatus = loadRelated;
                            context.JsonContext.WritePropertyUtil(writer, "maritalStatusModel", instance.MaritalStatus, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("maritalStatusModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "maritalStatusModel", instance.MaritalStatus, context, false);
                }
            }

            // Identifier form of marital status. It is left out when null, independent of whether
            // the model above was written.
            if (context.ShouldSerialize("maritalStatus"))
            {
                var maritalStatus = instance.MaritalStatusKey;
                if (maritalStatus == null)  { /* No action issue warning etc. */ ; }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "maritalStatus", maritalStatus, context, false);
                }
            }

            // The deceased date is written from its string form, with its precision in the
            // following block, like the birth date.
            if (context.ShouldSerialize("deceasedDate"))
            {
                var deceasedDate = instance.DeceasedDateXml;
                if (deceasedDate == null)  { /* No action issue warning etc. */ ; }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "deceasedDate", deceasedDate, context, false);
                }
            }

            // A null deceased precision is omitted, so readers must accept a deceased date with no
            // precision beside it.
            if (context.ShouldSerialize("deceasedDatePrecision"))
            {
                var deceasedDatePrecision = instance.DeceasedDatePrecision;
                if (deceasedDatePrecision == null)  { /* No action issue warning etc. */ ; }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "deceasedDatePrecision", deceasedDatePrecision, context, false);
                }
            }

            // Identifier of the VIP status concept, written only when set.
            if (context.ShouldSerialize("vipStatus"))
            {
                var vipStatus = instance.VipStatusKey;
                if (vipStatus == null)  { /* No action issue warning etc. */ ; }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "vipStatus", vipStatus, context, false);
                }
            }

            // VIP status model, handled like the other concept models and loaded through the
            // VipStatus member.
            if (context.ShouldSerialize("vipStatusModel"))
            {
                var vipStatusModel = instance.VipStatus;

                if (vipStatusModel == null)
                {
                    // Without a VipStatusKey no load is tried, even if the context would force
                    // one.
                    if (instance.VipStatusKey != null && context.ShouldForceLoad("vipStatusModel", instance.Key))
                    {
                        var loadRelated = instance.LoadProperty<Concept>("VipStatus", false, null);
                        if (loadRelated != null)
                        {
                            instance.VipStatus = loadRelated;
                            context.JsonContext.WritePropertyUtil(writer, "vipStatusModel", instance.VipStatus, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("vipStatusModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "vipStatusModel", instance.VipStatus, context, false);
                }
            }

            // Nationality identifier, written when set and followed by its model form.
            if (context.ShouldSerialize("nationality"))
            {
                var nationality = instance.NationalityKey;
                if (nationality == null)  { /* No action issue warning etc. */ ; }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "nationality", nationality, context, false);
                }
            }

            // Nationality model, loaded by the Nationality member name and gated by
            // NationalityKey.
            if (context.ShouldSerialize("nationalityModel"))
            {
                var nationalityModel = instance.Nationality;

                if (nationalityModel == null)
                {
                    if (instance.NationalityKey != null && context.ShouldForceLoad("nationalityModel", instance.Key))
                    {
                        var loadRelated = instance.LoadProperty<Concept>("Nationality", false, null);
                        if (loadRelated != null)
                        {
                            instance.Nationality = loadRelated;
                            context.JsonContext.WritePropertyUtil(writer, "nationalityModel", instance.Nationality, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("nationalityModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "nationalityModel", instance.Nationality, context, false);
                }
            }

            // Addresses use the collection pattern: loaded by the Provider's Key when the list is
            // null or empty.
            if (context.ShouldSerialize("address"))
            {
                var address = instance.Addresses;

                if (address == null || address.Count == 0)
                {
                    if (instance.Key != null && context.ShouldForceLoad("address", instance.Key.Value))
                    {
                        // Loaded through the Addresses member name but written under the singular
                        // JSON name address. The same singular naming applies to the other
                        // collections below.
                        var loadRelated = instance.LoadCollection<EntityAddress>("Addresses", false, null).ToList();
                        if (loadRelated.Count > 0)
                        {
                            instance.Addresses = loadRelated;
                            context.JsonContext.WritePropertyUtil(writer, "address", instance.Addresses, context, false);
                        }
                        else
                        {
                            // No addresses found on a forced load is recorded as a miss, so the
                            // context knows the load was tried.
                            context.RegisterMissTarget("address", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "address", instance.Addresses, context, false);
                }
            }

            // Class concept model, written before its key like marital status.
            if (context.ShouldSerialize("classConceptModel"))
            {
                var classConceptModel = instance.ClassConcept;

                if (classConceptModel == null)
                {
                    // Gated on ClassConceptKey. A Provider whose class key is unset writes no
                    // classConceptModel and records no miss.
                    if (instance.ClassConceptKey != null && context.ShouldForceLoad("classConceptModel", instance.Key))
                    {
                        var loadRelated = instance.LoadProperty<Concept>("ClassConcept", false, null);
                        if (loadRelated != null)
                        {
                            instance.ClassConcept = loadRelated;
                            context.JsonContext.WritePropertyUtil(writer, "classConceptModel", instance.ClassConcept, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("classConceptModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "classConceptModel", instance.ClassConcept, context, false);
                }
            }

            // Identifier form of the class concept, written when not null.
            if (context.ShouldSerialize("classConcept"))
            {
                var classConcept = instance.ClassConceptKey;
                if (classConcept == null)  { /* No action issue warning etc. */ ; }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "classConcept", classConcept, context, false);
                }
            }

            // The creation act is an Act rather than a Concept. Otherwise the block follows the
            // single-model pattern keyed by CreationActKey.
            if (context.ShouldSerialize("creationActModel"))
            {
                var creationActModel = instance.CreationAct;

                if (creationActModel == null)
                {
                    if (instance.CreationActKey != null && context.ShouldForceLoad("creationActModel", instance.Key))
                    {
                        // Unlike the concept loads, the loaded act goes through
                        // ApplyPrivacyPolicies before the null test. What is assigned to
                        // CreationAct and written is that method's result, not the raw loaded act.
                        var loadRelated = instance.LoadProperty<Act>("CreationAct", false, null).ApplyPrivacyPolicies<Act>();
                        if (loadRelated != null)
                        {
                            // The act stored back on the instance is the policy-applied one, so
                            // later serializations reuse it without loading or applying policies
                            // again.
                            instance.CreationAct = loadRelated;
                            context.JsonContext.WritePropertyUtil(writer, "creationActModel", instance.CreationAct, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("creationActModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "creationActModel", instance.CreationAct, context, false);
                }
            }

            // Creation act identifier, written when set, after its model.
            if (context.ShouldSerialize("creationAct"))
            {
                var creationAct = instance.CreationActKey;
                if (creationAct == null)  { /* No action issue warning etc. */ ; }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "creationAct", creationAct, context, false);
                }
            }

            // Determiner concept model, loaded through DeterminerConcept when DeterminerConceptKey
            // is set and the context forces it.
            if (context.ShouldSerialize("determinerConceptModel"))
            {
                var determinerConceptModel = instance.DeterminerConcept;

                if (determinerConceptModel == null)
                {
                    if (instance.DeterminerConceptKey != null && context.ShouldForceLoad("determinerConceptModel", instance.Key))
                    {
                        var loadRelated = instance.LoadProperty<Concept>("DeterminerConcept", false, null);
                        if (loadRelated != null)
                        {
                            instance.DeterminerConcept = loadRelated;
                            context.JsonContext.WritePropertyUtil(writer, "determinerConceptModel", instance.DeterminerConcept, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("determinerConceptModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "determinerConceptModel", instance.DeterminerConcept, context, false);
                }
            }

            // Identifier of the determiner concept, left out when null.
            if (context.ShouldSerialize("determinerConcept"))
            {
                var determinerConcept = instance.DeterminerConceptKey;
                if (determinerConcept == null)  { /* No action issue warning etc. */ ; }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "determinerConcept", determinerConcept, context, false);
                }
            }

            // Extensions follow the collection pattern under the JSON name extension.
            if (context.ShouldSerialize("extension"))
            {
                var extension = instance.Extensions;

                if (extension == null || extension.Count == 0)
                {
                    if (instance.Key != null && context.ShouldForceLoad("extension", instance.Key.Value))
                    {
                        // Loaded as EntityExtension items. An empty result becomes a miss, not an
                        // empty array.
                        var loadRelated = instance.LoadCollection<EntityExtension>("Extensions", false, null).ToList();
                        if (loadRelated.Count > 0)
                        {
                            instance.Extensions = loadRelated;
                            context.JsonContext.WritePropertyUtil(writer, "extension", instance.Extensions, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("extension", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "extension", instance.Extensions, context, false);
                }
            }

            // Identifiers follow the collection pattern, under the JSON name identifier.
            if (context.ShouldSerialize("identifier"))
            {
                var identifier = instance.Identifiers;

                if (identifier == null || identifier.Count == 0)
                {
                    if (instance.Key != null && context.ShouldForceLoad("identifier", instance.Key.Value))
                    {
                        // EntityIdentifier items are loaded by the Provider's Key through the
                        // Identifiers member.
                        var loadRelated = instance.LoadCollection<EntityIdentifier>("Identifiers", false, null).ToList();
                        if (loadRelated.Count > 0)
                        {
                            instance.Identifiers = loadRelated;
                            context.JsonContext.WritePropertyUtil(writer, "identifier", instance.Identifiers, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("identifier", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "identifier", instance.Identifiers, context, false);
                }
            }

            // Names follow the collection pattern, under the JSON name name.
            if (context.ShouldSerialize("name"))
            {
                var name = instance.Names;

                if (name == null || name.Count == 0)
                {
                    if (instance.Key != null && context.ShouldForceLoad("name", instance.Key.Value))
                    {
                        // EntityName items are loaded through the Names member. If the Provider
                        // has no Key, the block writes nothing.
                        var loadRelated = instance.LoadCollection<EntityName>("Names", false, null).ToList();
                        if (loadRelated.Count > 0)
                        {
                            instance.Names = loadRelated;
                            context.JsonContext.WritePropertyUtil(writer, "name", instance.Names, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("name", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "name", instance.Names, context, false);
                }
            }

            // Notes follow the collection pattern, under the JSON name note.
            if (context.ShouldSerialize("note"))
            {
                var note = instance.Notes;

                if (note == null || note.Count == 0)
                {
                    if (instance.Key != null && context.ShouldForceLoad("note", instance.Key.Value))
                    {
                        var loadRelated = instance.LoadCollection<EntityNote>("Notes", false, null).ToList();
                        if (loadRelated.Count > 0)
                        {
                            instance.Notes = loadRelated;
                            context.JsonContext.WritePropertyUtil(writer, "note", instance.Notes, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("note", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "note", instance.Notes, context, false);
                }
            }

            // Participations hold ActParticipation items, written under participation.
            if (context.ShouldSerialize("participation"))
            {
                var participation = instance.Participations;

                if (participation == null || participation.Count == 0)
                {
                    if (instance.Key != null && context.ShouldForceLoad("participation", instance.Key.Value))
                    {
                        // Loaded through the Participations member by the Provider's Key. As
                        // elsewhere, the list replaces the empty or null one on the instance.
                        var loadRelated = instance.LoadCollection<ActParticipation>("Participations", false, null).ToList();
                        if (loadRelated.Count > 0)
                        {
                            instance.Participations = loadRelated;
                            context.JsonContext.WritePropertyUtil(writer, "participation", instance.Participations, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("participation", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "participation", instance.Participations, context, false);
                }
            }

            // Relationships hold EntityRelationship items, written under relationship.
            if (context.ShouldSerialize("relationship"))
            {
                var relationship = instance.Relationships;

                if (relationship == null || relationship.Count == 0)
                {
                    if (instance.Key != null && context.ShouldForceLoad("relationship", instance.Key.Value))
                    {
                        var loadRelated = instance.LoadCollection<EntityRelationship>("Relationships", false, null).ToList();
                        if (loadRelated.Count > 0)
                        {
                            instance.Relationships = loadRelated;
                            context.JsonContext.WritePropertyUtil(writer, "relationship", instance.Relationships, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("relationship", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "relationship", instance.Relationships, context, false);
                }
            }

            // Status concept model, gated on StatusConceptKey and loaded through the StatusConcept
            // member.
            if (context.ShouldSerialize("statusConceptModel"))
            {
                var statusConceptModel = instance.StatusConcept;

                if (statusConceptModel == null)
                {
                    if (instance.StatusConceptKey != null && context.ShouldForceLoad("statusConceptModel", instance.Key))
                    {
                        var loadRelated = instance.LoadProperty<Concept>("StatusConcept", false, null);
                        if (loadRelated != null)
                        {
                            instance.StatusConcept = loadRelated;
                            context.JsonContext.WritePropertyUtil(writer, "statusConceptModel", instance.StatusConcept, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("statusConceptModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "statusConceptModel", instance.StatusConcept, context, false);
                }
            }

            // Identifier of the status concept, written when not null, after the model.
            if (context.ShouldSerialize("statusConcept"))
            {
                var statusConcept = instance.StatusConceptKey;
                if (statusConcept == null)  { /* No action issue warning etc. */ ; }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "statusConcept", statusConcept, context, false);
                }
            }

            // Tags follow the collection pattern, written under tag.
            if (context.ShouldSerialize("tag"))
            {
                var tag = instance.Tags;

                if (tag == null || tag.Count == 0)
                {
                    if (instance.Key != null && context.ShouldForceLoad("tag", instance.Key.Value))
                    {
                        var loadRelated = instance.LoadCollection<EntityTag>("Tags", false, null).ToList();
                        if (loadRelated.Count > 0)
                        {
                            instance.Tags = loadRelated;
                            context.JsonContext.WritePropertyUtil(writer, "tag", instance.Tags, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("tag", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "tag", instance.Tags, context, false);
                }
            }

            // Telecom addresses follow the collection pattern, written under telecom.
            if (context.ShouldSerialize("telecom"))
            {
                var telecom = instance.Telecoms;

                if (telecom == null || telecom.Count == 0)
                {
                    if (instance.Key != null && context.ShouldForceLoad("telecom", instance.Key.Value))
                    {
                        // EntityTelecomAddress items are loaded through the Telecoms member. Zero
                        // results register a miss.
                        var loadRelated = instance.LoadCollection<EntityTelecomAddress>("Telecoms", false, null).ToList();
                        if (loadRelated.Count > 0)
                        {
                            instance.Telecoms = loadRelated;
                            context.JsonContext.WritePropertyUtil(writer, "telecom", instance.Telecoms, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("telecom", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "telecom", instance.Telecoms, context, false);
                }
            }

            // Template identifier, written under template when TemplateKey is set.
            if (context.ShouldSerialize("template"))
            {
                var template = instance.TemplateKey;
                if (template == null)  { /* No action issue warning etc. */ ; }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "template", template, context, false);
                }
            }

            // The template model is a TemplateDefinition rather than a Concept. Otherwise it
            // follows the single-model pattern gated by TemplateKey.
            if (context.ShouldSerialize("templateModel"))
            {
                var templateModel = instance.Template;

                if (templateModel == null)
                {
                    if (instance.TemplateKey != null && context.ShouldForceLoad("templateModel", instance.Key))
                    {
                        // LoadProperty is typed to TemplateDefinition here, matching the Template
                        // member it fills.
                        var loadRelated = instance.LoadProperty<TemplateDefinition>("Template", false, null);
                        if (loadRelated != null)
                        {
                            instance.Template = loadRelated;
                            context.JsonContext.WritePropertyUtil(writer, "templateModel", instance.Template, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("templateModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "templateModel", instance.Template, context, false);
                }
            }

            // Type concept model, loaded through TypeConcept when TypeConceptKey is set.
            if (context.ShouldSerialize("typeConceptModel"))
            {
                var typeConceptModel = instance.TypeConcept;

                if (typeConceptModel == null)
                {
                    if (instance.TypeConceptKey != null && context.ShouldForceLoad("typeConceptModel", instance.Key))
                    {
                        var loadRelated = instance.LoadProperty<Concept>("TypeConcept", false, null);
                        if (loadRelated != null)
                        {
                            instance.TypeConcept = loadRelated;
                            context.JsonContext.WritePropertyUtil(writer, "typeConceptModel", instance.TypeConcept, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("typeConceptModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "typeConceptModel", instance.TypeConcept, context, false);
                }
            }

            // Identifier of the type concept, written when not null.
            if (context.ShouldSerialize("typeConcept"))
            {
                var typeConcept = instance.TypeConceptKey;
                if (typeConcept == null)  { /* No action issue warning etc. */ ; }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "typeConcept", typeConcept, context, false);
                }
            }

            // Security policies hold SecurityPolicyInstance items and use the collection pattern
            // under policy.
            if (context.ShouldSerialize("policy"))
            {
                var policy = instance.Policies;

                if (policy == null || policy.Count == 0)
                {
                    if (instance.Key != null && context.ShouldForceLoad("policy", instance.Key.Value))
                    {
                        // Policies are loaded by the Provider's Key like the other collections. An
                        // empty result is a miss.
                        var loadRelated = instance.LoadCollection<SecurityPolicyInstance>("Policies", false, null).ToList();
                        if (loadRelated.Count > 0)
                        {
                            instance.Policies = loadRelated;
                            context.JsonContext.WritePropertyUtil(writer, "policy", instance.Policies, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("policy", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "policy", instance.Policies, context, false);
                }
            }

            // The geographic tag has no load path: it is written only when already attached and
            // otherwise left out silently.
            if (context.ShouldSerialize("geo"))
            {
                var geo = instance.GeoTag;
                if (geo == null)  { /* No action issue warning etc. */ ; }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "geo", instance.GeoTag, context, false);
                }
            }

            // Previous version identifier, written when set.
            if (context.ShouldSerialize("previousVersion"))
            {
                var previousVersion = instance.PreviousVersionKey;
                if (previousVersion == null)  { /* No action issue warning etc. */ ; }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "previousVersion", previousVersion, context, false);
                }
            }

            // Current version identifier, written when set.
            if (context.ShouldSerialize("version"))
            {
                var version = instance.VersionKey;
                if (version == null)  { /* No action issue warning etc. */ ; }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "version", version, context, false);
                }
            }

            // The version sequence is a nullable number and is left out when unset.
            if (context.ShouldSerialize("sequence"))
            {
                var sequence = instance.VersionSequence;
                if (sequence == null)  { /* No action issue warning etc. */ ; }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "sequence", sequence, context, false);
                }
            }

            // creationTimeModel has no null check. Deserialize reads CreationTime as a
            // non-nullable DateTimeOffset, so this name is written whenever the context allows it.
            if (context.ShouldSerialize("creationTimeModel"))
            {
                context.JsonContext.WritePropertyUtil(writer, "creationTimeModel", instance.CreationTime, context, false);
            }

            // Creation time in string form, written from CreationTimeXml when not null.
            if (context.ShouldSerialize("creationTime"))
            {
                var creationTime = instance.CreationTimeXml;
                if (creationTime == null)  { /* No action issue warning etc. */ ; }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "creationTime", instance.CreationTimeXml, context, false);
                }
            }

            // Obsoletion time is nullable and is left out when the Provider has not been
            // obsoleted.
            if (context.ShouldSerialize("obsoletionTimeModel"))
            {
                var obsoletionTimeModel = instance.ObsoletionTime;
                if (obsoletionTimeModel == null)  { /* No action issue warning etc. */ ; }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "obsoletionTimeModel", obsoletionTimeModel, context, false);
                }
            }

            // String form of the obsoletion time, left out when null.
            if (context.ShouldSerialize("obsoletionTime"))
            {
                var obsoletionTime = instance.ObsoletionTimeXml;
                if (obsoletionTime == null)  { /* No action issue warning etc. */ ; }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "obsoletionTime", instance.ObsoletionTimeXml, context, false);
                }
            }

            // The creator is a SecurityProvenance, loaded through the CreatedBy member when
            // CreatedByKey is set and the context forces it.
            if (context.ShouldSerialize("createdByModel"))
            {
                var createdByModel = instance.CreatedBy;

                if (createdByModel == null)
                {
                    if (instance.CreatedByKey != null && context.ShouldForceLoad("createdByModel", instance.Key))
                    {
                        // LoadProperty is typed to SecurityProvenance for this member. A null
                        // result records a miss under createdByModel.
                        var loadRelated = instance.LoadProperty<SecurityProvenance>("CreatedBy", false, null);
                        if (loadRelated != null)
                        {
                            instance.CreatedBy = loadRelated;
                            context.JsonContext.WritePropertyUtil(writer, "createdByModel", instance.CreatedBy, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("createdByModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "createdByModel", instance.CreatedBy, context, false);
                }
            }

            // Provenance of the obsoletion, loaded through ObsoletedBy and gated on
            // ObsoletedByKey.
            if (context.ShouldSerialize("obsoletedByModel"))
            {
                var obsoletedByModel = instance.ObsoletedBy;

                if (obsoletedByModel == null)
                {
                    if (instance.ObsoletedByKey != null && context.ShouldForceLoad("obsoletedByModel", instance.Key))
                    {
                        var loadRelated = instance.LoadProperty<SecurityProvenance>("ObsoletedBy", false, null);
                        if (loadRelated != null)
                        {
                            instance.ObsoletedBy = loadRelated;
                            context.JsonContext.WritePropertyUtil(writer, "obsoletedByModel", instance.ObsoletedBy, context, false);
                        }
                        else
                        {
                            context.RegisterMissTarget("obsoletedByModel", instance.Key.GetValueOrDefault());
                        }
                    }
                }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "obsoletedByModel", instance.ObsoletedBy, context, false);
                }
            }

            // Creator identifier, written when not null, after both provenance models.
            if (context.ShouldSerialize("createdBy"))
            {
                var createdBy = instance.CreatedByKey;
                if (createdBy == null)  { /* No action issue warning etc. */ ; }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "createdBy", createdBy, context, false);
                }
            }

            // Identifier of the provenance that obsoleted the Provider, written when not null.
            if (context.ShouldSerialize("obsoletedBy"))
            {
                var obsoletedBy = instance.ObsoletedByKey;
                if (obsoletedBy == null)  { /* No action issue warning etc. */ ; }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "obsoletedBy", obsoletedBy, context, false);
                }
            }

            // The Provider's own Key is written under id. It is also the key passed to every
            // force-load check and miss record above.
            if (context.ShouldSerialize("id"))
            {
                var id = instance.Key;
                if (id == null)  { /* No action issue warning etc. */ ; }
                else
                {
                    context.JsonContext.WritePropertyUtil(writer, "id", id, context, false);
                }
            }

            // The batch operation is written with no null check whenever the context allows
            // operation.
            if (context.ShouldSerialize("operation"))
            {
                context.JsonContext.WritePropertyUtil(writer, "operation", instance.BatchOperation, context, false);
            }
        }

        /// <summary>
        /// De-serialize the specified stream
        /// </summary>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // Starts from a new Provider. Properties absent from the JSON, or given as JSON null,
            // keep whatever the constructor set.
            Provider instance = new Provider();

            // initialDepth is meant to equal the depth of this object's closing EndObject token,
            // which is how the loop recognises where the object ends.
            int initialDepth = r.Depth;

            // If the reader is on StartObject, that token already has the same depth as its
            // EndObject. If another formatter already consumed a $type value, the reader sits on a
            // token one level deeper inside the object, so the depth is lowered by one. Example:
            // an object at depth 2 has its braces at depth 2 and its values at depth 3; entering
            // at the $type string gives 3, decremented to 2.
            if (r.TokenType != JsonToken.StartObject)
            {
                initialDepth--;
            }

            // vTemp is reused for every value read, and pName holds the name of the current
            // property.
            object vTemp = null;
            string pName = string.Empty;

            // Each pass of the loop expects the reader to land on either a property name or this
            // object's EndObject. A value token should already have been consumed by the previous
            // case.
            while (r.Read())
            {
                if (r.TokenType == JsonToken.PropertyName)
                {
                    // The switch matches names exactly and case-sensitively. A name with different
                    // casing falls to the default branch and is skipped.
                    pName = r.Value as string;
                    switch (pName)
                    {
                        // $type can redirect the whole read to another formatter.
                        case "$type":
                            // ReadAsString advances to the type name value and returns it. The
                            // binder resolves that name using the fixed assembly name given as its
                            // first argument.
                            Type type = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            // If the bound type is Provider itself, reading continues into this
                            // instance. Otherwise the rest of the object goes to the other type's
                            // formatter and its result is returned. Any properties already read
                            // here are discarded, and the cast requires the result to be a
                            // Provider or a subclass of it.
                            if (type != typeof(Provider))
                            {
                                // The other formatter receives the reader positioned on the $type
                                // value, which is the case its own depth adjustment handles.
                                return (Provider)context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
                            }
                            break;
                        // Every known case uses the same steps. Read moves onto the value token.
                        // ReadElementUtil reads it as the stated type, with a child context naming
                        // the property and this instance. A non-null result is cast and assigned.
                        case "providerSpecialty":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("providerSpecialty", context.JsonContext, instance, context));
                            // A JSON null, or anything ReadElementUtil returns as null, leaves
                            // SpecialtyKey unchanged rather than clearing it.
                            if (vTemp != null)
                            {
                                instance.SpecialtyKey = (Guid?)vTemp;
                            }
                            break;
                        // The key and model forms of a relation are separate cases. When both
                        // appear, each fills its own member, in the order they are met.
                        case "providerSpecialtyModel":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("providerSpecialtyModel", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.Specialty = (Concept)vTemp;
                            }
                            break;
                        // Precision is read as a nullable DatePrecision, matching the nullable
                        // member it fills.
                        case "dateOfBirthPrecision":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(DatePrecision?), new JsonSerializationContext("dateOfBirthPrecision", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.DateOfBirthPrecision = (DatePrecision?)vTemp;
                            }
                            break;
                        // Gender identifier, read as a nullable Guid into GenderConceptKey.
                        case "genderConcept":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("genderConcept", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.GenderConceptKey = (Guid?)vTemp;
                            }
                            break;
                        // The full gender concept is read as a Concept into GenderConcept.
                        case "genderConceptModel":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("genderConceptModel", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.GenderConcept = (Concept)vTemp;
                            }
                            break;
                        // Dates arrive as strings and are assigned to the string properties. This
                        // formatter does no date parsing of its own.
                        case "dateOfBirth":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("dateOfBirth", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.DateOfBirthXml = (string)vTemp;
                            }
                            break;
                        // Collections are read as whole List values and replace any list the
                        // instance holds. They are never merged with an existing list.
                        case "language":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(List<PersonLanguageCommunication>), new JsonSerializationContext("language", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.LanguageCommunication = (List<PersonLanguageCommunication>)vTemp;
                            }
                            break;
                        // Occupation identifier, read as a nullable Guid.
                        case "occupation":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("occupation", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.OccupationKey = (Guid?)vTemp;
                            }
                            break;
                        // Occupation model, read as a Concept.
                        case "occupationModel":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("occupationModel", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.Occupation = (Concept)vTemp;
                            }
                            break;
                        // marital status cases are independent of each other and of their order in
                        // the input.
                        case "maritalStatusModel":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("maritalStatusModel", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.MaritalStatus = (Concept)vTemp;
                            }
                            break;
                        case "maritalStatus":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("maritalStatus", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.MaritalStatusKey = (Guid?)vTemp;
                            }
                            break;
                        // Deceased date, kept as a string like the birth date.
                        case "deceasedDate":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("deceasedDate", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.DeceasedDateXml = (string)vTemp;
                            }
                            break;
                        // Deceased precision, read as a nullable DatePrecision.
                        case "deceasedDatePrecision":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(DatePrecision?), new JsonSerializationContext("deceasedDatePrecision", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.DeceasedDatePrecision = (DatePrecision?)vTemp;
                            }
                            break;
                        // VIP status identifier, read as a nullable Guid.
                        case "vipStatus":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("vipStatus", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.VipStatusKey = (Guid?)vTemp;
                            }
                            break;
                        // VIP status model, read as a Concept.
                        case "vipStatusModel":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("vipStatusModel", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.VipStatus = (Concept)vTemp;
                            }
                            break;
                        // Nationality identifier, read as a nullable Guid.
                        case "nationality":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("nationality", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.NationalityKey = (Guid?)vTemp;
                            }
                            break;
                        // Nationality model, read as a Concept.
                        case "nationalityModel":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("nationalityModel", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.Nationality = (Concept)vTemp;
                            }
                            break;
                        // The singular JSON name address maps to the plural Addresses member, read
                        // as a list of EntityAddress.
                        case "address":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(List<EntityAddress>), new JsonSerializationContext("address", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.Addresses = (List<EntityAddress>)vTemp;
                            }
                            break;
                        // Class concept model, read as a Concept into ClassConcept.
                        case "classConceptModel":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("classConceptModel", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.ClassConcept = (Concept)vTemp;
                            }
                            break;
                        // Class concept identifier, read as a nullable Guid.
                        case "classConcept":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("classConcept", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.ClassConceptKey = (Guid?)vTemp;
                            }
                            break;
                        // The creation act is read as the base type Act.
                        case "creationActModel":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(Act), new JsonSerializationContext("creationActModel", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.CreationAct = (Act)vTemp;
                            }
                            break;
                        // Creation act identifier, read as a nullable Guid.
                        case "creationAct":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("creationAct", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.CreationActKey = (Guid?)vTemp;
                            }
                            break;
                        // Determiner concept model, read as a Concept.
                        case "determinerConceptModel":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("determinerConceptModel", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.DeterminerConcept = (Concept)vTemp;
                            }
                            break;
                        // Determiner concept identifier, read as a nullable Guid.
                        case "determinerConcept":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("determinerConcept", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.DeterminerConceptKey = (Guid?)vTemp;
                            }
                            break;
                        // extension maps to Extensions, read as a list of EntityExtension.
                        case "extension":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(List<EntityExtension>), new JsonSerializationContext("extension", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.Extensions = (List<EntityExtension>)vTemp;
                            }
                            break;
                        // identifier maps to Identifiers, read as a list of EntityIdentifier.
                        case "identifier":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(List<EntityIdentifier>), new JsonSerializationContext("identifier", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.Identifiers = (List<EntityIdentifier>)vTemp;
                            }
                            break;
                        // name maps to Names, read as a list of EntityName.
                        case "name":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(List<EntityName>), new JsonSerializationContext("name", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.Names = (List<EntityName>)vTemp;
                            }
                            break;
                        // note maps to Notes, read as a list of EntityNote.
                        case "note":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(List<EntityNote>), new JsonSerializationContext("note", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.Notes = (List<EntityNote>)vTemp;
                            }
                            break;
                        // participation maps to Participations, read as a list of
                        // ActParticipation.
                        case "participation":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(List<ActParticipation>), new JsonSerializationContext("participation", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.Participations = (List<ActParticipation>)vTemp;
                            }
                            break;
                        // relationship maps to Relationships, read as a list of
                        // EntityRelationship.
                        case "relationship":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(List<EntityRelationship>), new JsonSerializationContext("relationship", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.Relationships = (List<EntityRelationship>)vTemp;
                            }
                            break;
                        // Status concept model, read as a Concept.
                        case "statusConceptModel":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("statusConceptModel", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.StatusConcept = (Concept)vTemp;
                            }
                            break;
                        // Status concept identifier, read as a nullable Guid.
                        case "statusConcept":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("statusConcept", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.StatusConceptKey = (Guid?)vTemp;
                            }
                            break;
                        // tag maps to Tags, read as a list of EntityTag.
                        case "tag":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(List<EntityTag>), new JsonSerializationContext("tag", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.Tags = (List<EntityTag>)vTemp;
                            }
                            break;
                        // telecom maps to Telecoms, read as a list of EntityTelecomAddress.
                        case "telecom":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(List<EntityTelecomAddress>), new JsonSerializationContext("telecom", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.Telecoms = (List<EntityTelecomAddress>)vTemp;
                            }
                            break;
                        // Template identifier, read as a nullable Guid into TemplateKey.
                        case "template":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("template", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.TemplateKey = (Guid?)vTemp;
                            }
                            break;
                        // The template model is read as a TemplateDefinition, not a Concept.
                        case "templateModel":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(TemplateDefinition), new JsonSerializationContext("templateModel", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.Template = (TemplateDefinition)vTemp;
                            }
                            break;
                        // Type concept model, read as a Concept.
                        case "typeConceptModel":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("typeConceptModel", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.TypeConcept = (Concept)vTemp;
                            }
                            break;
                        // Type concept identifier, read as a nullable Guid.
                        case "typeConcept":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("typeConcept", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.TypeConceptKey = (Guid?)vTemp;
                            }
                            break;
                        // policy maps to Policies, read as a list of SecurityPolicyInstance.
                        case "policy":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(List<SecurityPolicyInstance>), new JsonSerializationContext("policy", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.Policies = (List<SecurityPolicyInstance>)vTemp;
                            }
                            break;
                        // The geographic tag is read as a GeoTag object.
                        case "geo":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(GeoTag), new JsonSerializationContext("geo", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.GeoTag = (GeoTag)vTemp;
                            }
                            break;
                        // Previous version identifier, read as a nullable Guid.
                        case "previousVersion":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("previousVersion", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.PreviousVersionKey = (Guid?)vTemp;
                            }
                            break;
                        // Version identifier, read as a nullable Guid into VersionKey.
                        case "version":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("version", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.VersionKey = (Guid?)vTemp;
                            }
                            break;
                        // sequence is read as a nullable Int64, matching VersionSequence.
                        case "sequence":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(Int64?), new JsonSerializationContext("sequence", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.VersionSequence = (Int64?)vTemp;
                            }
                            break;
                        // creationTimeModel is read as a non-nullable DateTimeOffset. A null
                        // result skips the assignment and keeps the default creation time.
                        case "creationTimeModel":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.CreationTime = (DateTimeOffset)vTemp;
                            }
                            break;
                        // The string form of the creation time is assigned to CreationTimeXml,
                        // separately from creationTimeModel. If both appear, whichever comes later
                        // is the last assignment.
                        case "creationTime":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("creationTime", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.CreationTimeXml = (string)vTemp;
                            }
                            break;
                        // Obsoletion time is read as a nullable DateTimeOffset.
                        case "obsoletionTimeModel":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.ObsoletionTime = (DateTimeOffset?)vTemp;
                            }
                            break;
                        // String form of the obsoletion time, read into ObsoletionTimeXml.
                        case "obsoletionTime":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("obsoletionTime", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.ObsoletionTimeXml = (string)vTemp;
                            }
                            break;
                        // Creator provenance, read as a SecurityProvenance object.
                        case "createdByModel":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.CreatedBy = (SecurityProvenance)vTemp;
                            }
                            break;
                        // Obsoletion provenance, read as a SecurityProvenance object.
                        case "obsoletedByModel":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.ObsoletedBy = (SecurityProvenance)vTemp;
                            }
                            break;
                        // Creator identifier, read as a nullable Guid.
                        case "createdBy":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("createdBy", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.CreatedByKey = (Guid?)vTemp;
                            }
                            break;
                        // Obsoleting provenance identifier, read as a nullable Guid.
                        case "obsoletedBy":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.ObsoletedByKey = (Guid?)vTemp;
                            }
                            break;
                        // id sets the Provider's own Key.
                        case "id":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.Key = (Guid?)vTemp;
                            }
                            break;
                        // The batch operation is read as a BatchOperationType value.
                        case "operation":
                            r.Read();
                            vTemp = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, instance, context));
                            if (vTemp != null)
                            {
                                instance.BatchOperation = (BatchOperationType)vTemp;
                            }
                            break;

                        // Unknown names are skipped. On a PropertyName token, Newtonsoft's Skip
                        // moves past the whole value, nested objects and arrays included, so the
                        // next Read lands on the following name or on EndObject.
                        default:
                            r.Skip();
                            break;
                    }
                }
                else if (r.TokenType == JsonToken.EndObject && r.Depth == initialDepth)
                {
                    // Returns when the EndObject at the starting depth is reached. An EndObject at
                    // any other depth falls through to the exception below.
                    return instance;
                }
                else
                {
                    // Any other token here, such as a value left unconsumed by a case or an array
                    // end, means the reader is out of step with this loop, so reading stops with
                    // an exception.
                    throw new JsonSerializationException("JSON in invalid state");
                }
            }

            // Reached only when the reader runs out of tokens before this object's EndObject. The
            // partly filled instance is returned without an error.
            return instance;
        }

        /// <summary>
        /// From simple value
        /// </summary>
        public object FromSimpleValue(object o)
        {
            return null;
        }


        /// <summary>
        /// Get simple value
        /// </summary>
        public object GetSimpleValue(object o)
        {
            // Likewise returns null for any argument, so no simple value is ever produced for a
            // Provider.
            return null;
        }
    }
}
