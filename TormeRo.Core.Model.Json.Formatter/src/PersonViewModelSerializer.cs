/*
 * Converts Person entities to and from JSON one property at a time, using Newtonsoft's JsonWriter
 * and JsonReader and the shared JsonContext reached through JsonSerializationContext. Serialize
 * asks the context, per JSON name, whether to emit a property, writes keys and scalar values when
 * they are present, and for a missing related object or an empty collection may load it onto the
 * Person, write it, or report a miss to the context. Deserialize walks the tokens of one JSON
 * object. It maps each known property name to a typed read and an assignment on a new Person,
 * skips unknown names, and hands the object to another type's formatter when a $type entry binds
 * to a different type. The binder field is the only state an instance keeps, and both simple-value
 * methods return null.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.Acts;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Entities;
using TormeRo.Core.Model.Security;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Serialization;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// A serialization formatter for the JSON Serializer
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class PersonViewModelSerializer : IJsonViewModelTypeFormatter
    {
        /// <summary>
        /// Gets the type that this formatter handles
        /// </summary>
        public Type HandlesType { get { return typeof(Person); } }

        /// <summary>
        /// Model binder
        /// </summary>
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary>
        /// Serialize oto json
        /// </summary>
        public void Serialize(JsonWriter w, Object o, JsonSerializationContext context)
        {
            // A null argument is rejected before the cast, so the type check below always has a
            // real object, and the GetType() call in its error message cannot fail.
            if (o == null) throw new ArgumentNullException(nameof(o));
            // Declared outside the try block so the cast result stays in scope for every property
            // block that follows.
            Person data = null;

            // An explicit cast is used rather than 'as', so a wrong argument type fails here at
            // once instead of producing a null Person that breaks later.
            try
            {
                // The cast succeeds for Person and for any type derived from it; anything else
                // throws InvalidCastException.
                data = (Person)o;
            }
            catch (Exception ex)
            {
                // The cast failure is rethrown as ArgumentException that names both the supplied
                // type and Person, with the original exception kept as the inner one. For example,
                // passing a string gives a message starting 'Invalid type System.String provided'.
                throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(Person)}", ex);
            }

            // Ignore?
            if (context.ShouldSerialize("dateOfBirthPrecision"))
                if (data.DateOfBirthPrecision == null)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "dateOfBirthPrecision", data.DateOfBirthPrecision, context);

            // Ignore?
            if (context.ShouldSerialize("genderConcept"))
                if (data.GenderConceptKey == null)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "genderConcept", data.GenderConceptKey, context);

            // Ignore?
            if (context.ShouldSerialize("genderConceptModel"))
                if (data.GenderConcept == null)
                {
                    // Every property block in Serialize has the same shape. ShouldSerialize gates
                    // the JSON name, the empty braces do nothing for a null value, and the else
                    // belongs to the inner if, so a property is written only when the context asks
                    // for it and a value exists. For a related object such as GenderConcept, a
                    // load is possible only when the object is null and its key is set.
                    // ShouldForceLoad then decides, and it receives the Person's own Key, not the
                    // concept key.
                    if (data.GenderConceptKey != null && context.ShouldForceLoad("genderConceptModel", data.Key))
                    {
                        // LoadProperty is given the C# property name as a string, so this string
                        // has to be kept in step with the property if the property is ever
                        // renamed.
                        var loadedData = data.LoadProperty<Concept>("GenderConcept");
                        // Only a non-null load is written. A null result goes to
                        // RegisterMissTarget, and the output then has no genderConceptModel entry
                        // at all.
                        if (loadedData != null)
                        {
                            // The loaded concept is stored on the Person being serialized. The
                            // caller's object is therefore changed as a side effect, and a second
                            // Serialize of the same Person takes the else branch without loading
                            // again.
                            data.GenderConcept = loadedData;
                            // The same JSON name is used as for a concept that was already
                            // present, so a reader cannot tell a preloaded value from a
                            // force-loaded one.
                            context.JsonContext.WritePropertyUtil(w, "genderConceptModel", data.GenderConcept, context);
                        }
                        else
                            context.RegisterMissTarget("genderConceptModel", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "genderConceptModel", data.GenderConcept, context);

            // Ignore?
            if (context.ShouldSerialize("dateOfBirth"))
                if (data.DateOfBirthXml == null)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "dateOfBirth", data.DateOfBirthXml, context);

            // Ignore?
            if (context.ShouldSerialize("language"))
                if (data.LanguageCommunication == null || data.LanguageCommunication.Count == 0)
                {
                    // Collection blocks treat null and empty alike: either counts as absent. The
                    // gate here is the Person's own Key being set, because a collection has no
                    // foreign key of its own. Example: Key is set, LanguageCommunication is empty,
                    // ShouldForceLoad returns true and the load returns two entries; both entries
                    // are assigned and then written under 'language'.
                    if (data.Key != null && context.ShouldForceLoad("language", data.Key))
                    {
                        // ToList materializes the loaded sequence once, so the Count check and the
                        // assignment below work on the same items.
                        var loadedData = data.LoadCollection<PersonLanguageCommunication>("LanguageCommunication").ToList();
                        // A load that finds nothing is reported as a miss, and no 'language'
                        // property is emitted. Taken together with the outer empty check, this
                        // block never writes an empty array.
                        if (loadedData.Count > 0)
                        {
                            // The loaded list replaces the null or empty collection on the
                            // caller's Person.
                            data.LanguageCommunication = loadedData;
                            // The property is written after the assignment, so the JSON and the
                            // Person hold the same list.
                            context.JsonContext.WritePropertyUtil(w, "language", data.LanguageCommunication, context);
                        }
                        else
                            context.RegisterMissTarget("language", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "language", data.LanguageCommunication, context);

            // Ignore?
            if (context.ShouldSerialize("occupation"))
                if (data.OccupationKey == null)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "occupation", data.OccupationKey, context);

            // Ignore?
            if (context.ShouldSerialize("occupationModel"))
                if (data.Occupation == null)
                {
                    // Occupation is gated on OccupationKey. The 'occupation' entry above is
                    // decided on its own, so a request can receive the key alone, the model alone,
                    // or both.
                    if (data.OccupationKey != null && context.ShouldForceLoad("occupationModel", data.Key))
                    {
                        // The result is a Concept or null; null leads to the miss branch below.
                        var loadedData = data.LoadProperty<Concept>("Occupation");
                        if (loadedData != null)
                        {
                            // After this assignment Occupation is no longer null, so serializing
                            // the same Person again writes it straight from the else branch.
                            data.Occupation = loadedData;
                            context.JsonContext.WritePropertyUtil(w, "occupationModel", data.Occupation, context);
                        }
                        else
                            context.RegisterMissTarget("occupationModel", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "occupationModel", data.Occupation, context);

            // Ignore?
            if (context.ShouldSerialize("maritalStatusModel"))
                if (data.MaritalStatus == null)
                {
                    // Unlike the gender and occupation pairs, the marital status model entry is
                    // emitted before its 'maritalStatus' key entry. Output property order follows
                    // the order of these blocks, not the pairing of names.
                    if (data.MaritalStatusKey != null && context.ShouldForceLoad("maritalStatusModel", data.Key))
                    {
                        // Loads the marital status Concept through the Person, with the property
                        // name given as a string.
                        var loadedData = data.LoadProperty<Concept>("MaritalStatus");
                        // A null load records 'maritalStatusModel' as a miss against the Person's
                        // Key. GetValueOrDefault keeps that call from throwing when the Person has
                        // no Key.
                        if (loadedData != null)
                        {
                            data.MaritalStatus = loadedData;
                            // Written only after the loaded value is stored, as in every
                            // force-load branch.
                            context.JsonContext.WritePropertyUtil(w, "maritalStatusModel", data.MaritalStatus, context);
                        }
                        else
                            context.RegisterMissTarget("maritalStatusModel", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "maritalStatusModel", data.MaritalStatus, context);

            // Ignore?
            if (context.ShouldSerialize("maritalStatus"))
                if (data.MaritalStatusKey == null)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "maritalStatus", data.MaritalStatusKey, context);

            // Ignore?
            if (context.ShouldSerialize("deceasedDate"))
                if (data.DeceasedDateXml == null)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "deceasedDate", data.DeceasedDateXml, context);

            // Ignore?
            if (context.ShouldSerialize("deceasedDatePrecision"))
                if (data.DeceasedDatePrecision == null)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "deceasedDatePrecision", data.DeceasedDatePrecision, context);

            // Ignore?
            if (context.ShouldSerialize("vipStatus"))
                if (data.VipStatusKey == null)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "vipStatus", data.VipStatusKey, context);

            // Ignore?
            if (context.ShouldSerialize("vipStatusModel"))
                if (data.VipStatus == null)
                {
                    // VIP status uses key-then-model order: 'vipStatus' is written from
                    // VipStatusKey in the block above, and this block may load the VipStatus
                    // Concept when only the key is known.
                    if (data.VipStatusKey != null && context.ShouldForceLoad("vipStatusModel", data.Key))
                    {
                        // Loaded as a Concept, like the other coded values in this method.
                        var loadedData = data.LoadProperty<Concept>("VipStatus");
                        if (loadedData != null)
                        {
                            // Stored on the Person before writing, so the object and the JSON
                            // agree.
                            data.VipStatus = loadedData;
                            context.JsonContext.WritePropertyUtil(w, "vipStatusModel", data.VipStatus, context);
                        }
                        else
                            context.RegisterMissTarget("vipStatusModel", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "vipStatusModel", data.VipStatus, context);

            // Ignore?
            if (context.ShouldSerialize("nationality"))
                if (data.NationalityKey == null)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "nationality", data.NationalityKey, context);

            // Ignore?
            if (context.ShouldSerialize("nationalityModel"))
                if (data.Nationality == null)
                {
                    // Nationality is loaded only when NationalityKey is set and the Nationality
                    // object is null, and only if ShouldForceLoad allows it for this Person's Key.
                    if (data.NationalityKey != null && context.ShouldForceLoad("nationalityModel", data.Key))
                    {
                        // The string 'Nationality' names the property that LoadProperty fills.
                        var loadedData = data.LoadProperty<Concept>("Nationality");
                        if (loadedData != null)
                        {
                            // Assigning the loaded concept changes the caller's Person, as in the
                            // other load branches.
                            data.Nationality = loadedData;
                            context.JsonContext.WritePropertyUtil(w, "nationalityModel", data.Nationality, context);
                        }
                        else
                            context.RegisterMissTarget("nationalityModel", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "nationalityModel", data.Nationality, context);

            // Ignore?
            if (context.ShouldSerialize("address"))
                if (data.Addresses == null || data.Addresses.Count == 0)
                {
                    // ShouldForceLoad receives data.Key.Value here, not the nullable data.Key that
                    // the concept blocks and the language block pass. The null check just before
                    // guarantees that Value does not throw.
                    if (data.Key != null && context.ShouldForceLoad("address", data.Key.Value))
                    {
                        // Addresses load as EntityAddress items, with the property name
                        // 'Addresses' given as a string.
                        var loadedData = data.LoadCollection<EntityAddress>("Addresses").ToList();
                        // An empty load result is handled like a null one: a miss is registered
                        // and no 'address' entry is written.
                        if (loadedData.Count > 0)
                        {
                            // The loaded list replaces the empty or null Addresses collection on
                            // the caller's Person.
                            data.Addresses = loadedData;
                            context.JsonContext.WritePropertyUtil(w, "address", data.Addresses, context);
                        }
                        else
                            context.RegisterMissTarget("address", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "address", data.Addresses, context);

            // Ignore?
            if (context.ShouldSerialize("classConceptModel"))
                if (data.ClassConcept == null)
                {
                    // The class concept is considered for loading only when ClassConceptKey is set
                    // and ClassConcept is null. The 'classConcept' key entry follows this block in
                    // the output.
                    if (data.ClassConceptKey != null && context.ShouldForceLoad("classConceptModel", data.Key))
                    {
                        // Loads the ClassConcept property as a Concept.
                        var loadedData = data.LoadProperty<Concept>("ClassConcept");
                        if (loadedData != null)
                        {
                            // Once stored, ClassConcept is written under 'classConceptModel'
                            // immediately below.
                            data.ClassConcept = loadedData;
                            context.JsonContext.WritePropertyUtil(w, "classConceptModel", data.ClassConcept, context);
                        }
                        else
                            context.RegisterMissTarget("classConceptModel", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "classConceptModel", data.ClassConcept, context);

            // Ignore?
            if (context.ShouldSerialize("classConcept"))
                if (data.ClassConceptKey == null)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "classConcept", data.ClassConceptKey, context);

            // Ignore?
            if (context.ShouldSerialize("creationActModel"))
                if (data.CreationAct == null)
                {
                    // The creation act is considered only when the Person carries CreationActKey
                    // but not the Act object itself.
                    if (data.CreationActKey != null && context.ShouldForceLoad("creationActModel", data.Key))
                    {
                        // ApplyPrivacyPolicies is applied to the loaded Act before it is stored
                        // and written. No other load in this method adds such a step.
                        var loadedData = data.LoadProperty<Act>("CreationAct").ApplyPrivacyPolicies();
                        // The null check applies to the value returned after ApplyPrivacyPolicies,
                        // so that value decides between writing and registering a miss.
                        if (loadedData != null)
                        {
                            // The stored value is the one returned by ApplyPrivacyPolicies, so
                            // later use of CreationAct on this Person sees that value.
                            data.CreationAct = loadedData;
                            context.JsonContext.WritePropertyUtil(w, "creationActModel", data.CreationAct, context);
                        }
                        else
                            context.RegisterMissTarget("creationActModel", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "creationActModel", data.CreationAct, context);

            // Ignore?
            if (context.ShouldSerialize("creationAct"))
                if (data.CreationActKey == null)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "creationAct", data.CreationActKey, context);

            // Ignore?
            if (context.ShouldSerialize("determinerConceptModel"))
                if (data.DeterminerConcept == null)
                {
                    // The determiner concept follows the same model-then-key order as classConcept
                    // and creationAct: 'determinerConceptModel' is written before
                    // 'determinerConcept'.
                    if (data.DeterminerConceptKey != null && context.ShouldForceLoad("determinerConceptModel", data.Key))
                    {
                        // Loads DeterminerConcept as a Concept using the property name string.
                        var loadedData = data.LoadProperty<Concept>("DeterminerConcept");
                        if (loadedData != null)
                        {
                            // Stored on the Person, so a later serialization of the same Person
                            // finds it non-null.
                            data.DeterminerConcept = loadedData;
                            context.JsonContext.WritePropertyUtil(w, "determinerConceptModel", data.DeterminerConcept, context);
                        }
                        else
                            context.RegisterMissTarget("determinerConceptModel", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "determinerConceptModel", data.DeterminerConcept, context);

            // Ignore?
            if (context.ShouldSerialize("determinerConcept"))
                if (data.DeterminerConceptKey == null)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "determinerConcept", data.DeterminerConceptKey, context);

            // Ignore?
            if (context.ShouldSerialize("extension"))
                if (data.Extensions == null || data.Extensions.Count == 0)
                {
                    // Extensions, like the other collections, are gated on the Person's Key, and
                    // Key.Value is passed to ShouldForceLoad.
                    if (data.Key != null && context.ShouldForceLoad("extension", data.Key.Value))
                    {
                        // Loads EntityExtension items; ToList forces the query so the result can
                        // be counted.
                        var loadedData = data.LoadCollection<EntityExtension>("Extensions").ToList();
                        // A non-empty result is required before anything is written under
                        // 'extension'.
                        if (loadedData.Count > 0)
                        {
                            // Replaces the empty or null Extensions on the Person.
                            data.Extensions = loadedData;
                            context.JsonContext.WritePropertyUtil(w, "extension", data.Extensions, context);
                        }
                        else
                            context.RegisterMissTarget("extension", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "extension", data.Extensions, context);

            // Ignore?
            if (context.ShouldSerialize("identifier"))
                if (data.Identifiers == null || data.Identifiers.Count == 0)
                {
                    // Identifiers count as absent when null or empty. Loading them needs a Key on
                    // the Person and ShouldForceLoad's agreement for 'identifier'.
                    if (data.Key != null && context.ShouldForceLoad("identifier", data.Key.Value))
                    {
                        // Loads EntityIdentifier items through the 'Identifiers' property name.
                        var loadedData = data.LoadCollection<EntityIdentifier>("Identifiers").ToList();
                        if (loadedData.Count > 0)
                        {
                            // Stores the loaded identifiers on the Person before writing them.
                            data.Identifiers = loadedData;
                            context.JsonContext.WritePropertyUtil(w, "identifier", data.Identifiers, context);
                        }
                        else
                            context.RegisterMissTarget("identifier", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "identifier", data.Identifiers, context);

            // Ignore?
            if (context.ShouldSerialize("name"))
                if (data.Names == null || data.Names.Count == 0)
                {
                    // Names follow the collection rule: null or empty means absent, and a load is
                    // tried only for a Person with a Key.
                    if (data.Key != null && context.ShouldForceLoad("name", data.Key.Value))
                    {
                        // Loads EntityName items under the 'Names' property name.
                        var loadedData = data.LoadCollection<EntityName>("Names").ToList();
                        // Example: ShouldForceLoad returns true but the load returns no names;
                        // RegisterMissTarget("name", Key) is called and nothing is written for
                        // 'name'.
                        if (loadedData.Count > 0)
                        {
                            // The loaded names become the Person's Names collection.
                            data.Names = loadedData;
                            context.JsonContext.WritePropertyUtil(w, "name", data.Names, context);
                        }
                        else
                            context.RegisterMissTarget("name", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "name", data.Names, context);

            // Ignore?
            if (context.ShouldSerialize("note"))
                if (data.Notes == null || data.Notes.Count == 0)
                {
                    // Notes are loaded only for a Person that has a Key and only when the context
                    // allows force-loading 'note'.
                    if (data.Key != null && context.ShouldForceLoad("note", data.Key.Value))
                    {
                        // Loads EntityNote items.
                        var loadedData = data.LoadCollection<EntityNote>("Notes").ToList();
                        if (loadedData.Count > 0)
                        {
                            // Assigns the loaded notes back onto the Person.
                            data.Notes = loadedData;
                            context.JsonContext.WritePropertyUtil(w, "note", data.Notes, context);
                        }
                        else
                            context.RegisterMissTarget("note", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "note", data.Notes, context);

            // Ignore?
            if (context.ShouldSerialize("participation"))
                if (data.Participations == null || data.Participations.Count == 0)
                {
                    // Participations use the ActParticipation type from the acts model but follow
                    // the same collection rules as the entity collections.
                    if (data.Key != null && context.ShouldForceLoad("participation", data.Key.Value))
                    {
                        // Loads ActParticipation items under the 'Participations' property name.
                        var loadedData = data.LoadCollection<ActParticipation>("Participations").ToList();
                        if (loadedData.Count > 0)
                        {
                            // Replaces the empty or null Participations with the loaded list.
                            data.Participations = loadedData;
                            context.JsonContext.WritePropertyUtil(w, "participation", data.Participations, context);
                        }
                        else
                            context.RegisterMissTarget("participation", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "participation", data.Participations, context);

            // Ignore?
            if (context.ShouldSerialize("relationship"))
                if (data.Relationships == null || data.Relationships.Count == 0)
                {
                    // Relationships are absent when null or empty and may be loaded for a Person
                    // with a Key.
                    if (data.Key != null && context.ShouldForceLoad("relationship", data.Key.Value))
                    {
                        // Loads EntityRelationship items.
                        var loadedData = data.LoadCollection<EntityRelationship>("Relationships").ToList();
                        if (loadedData.Count > 0)
                        {
                            // Stores the loaded relationships before they are written under
                            // 'relationship'.
                            data.Relationships = loadedData;
                            context.JsonContext.WritePropertyUtil(w, "relationship", data.Relationships, context);
                        }
                        else
                            context.RegisterMissTarget("relationship", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "relationship", data.Relationships, context);

            // Ignore?
            if (context.ShouldSerialize("statusConceptModel"))
                if (data.StatusConcept == null)
                {
                    // The status concept is emitted model first, then 'statusConcept' from
                    // StatusConceptKey in the next block.
                    if (data.StatusConceptKey != null && context.ShouldForceLoad("statusConceptModel", data.Key))
                    {
                        // Loads StatusConcept as a Concept by property name.
                        var loadedData = data.LoadProperty<Concept>("StatusConcept");
                        if (loadedData != null)
                        {
                            // Keeps the loaded status on the Person being serialized.
                            data.StatusConcept = loadedData;
                            context.JsonContext.WritePropertyUtil(w, "statusConceptModel", data.StatusConcept, context);
                        }
                        else
                            context.RegisterMissTarget("statusConceptModel", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "statusConceptModel", data.StatusConcept, context);

            // Ignore?
            if (context.ShouldSerialize("statusConcept"))
                if (data.StatusConceptKey == null)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "statusConcept", data.StatusConceptKey, context);

            // Ignore?
            if (context.ShouldSerialize("tag"))
                if (data.Tags == null || data.Tags.Count == 0)
                {
                    // Tags are loaded only when the collection is null or empty and the Person has
                    // a Key.
                    if (data.Key != null && context.ShouldForceLoad("tag", data.Key.Value))
                    {
                        // Loads EntityTag items.
                        var loadedData = data.LoadCollection<EntityTag>("Tags").ToList();
                        if (loadedData.Count > 0)
                        {
                            // Assigns the loaded tags to the Person.
                            data.Tags = loadedData;
                            context.JsonContext.WritePropertyUtil(w, "tag", data.Tags, context);
                        }
                        else
                            context.RegisterMissTarget("tag", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "tag", data.Tags, context);

            // Ignore?
            if (context.ShouldSerialize("telecom"))
                if (data.Telecoms == null || data.Telecoms.Count == 0)
                {
                    // Telecom addresses follow the collection rule: a non-empty collection is
                    // written directly, otherwise a load may be tried.
                    if (data.Key != null && context.ShouldForceLoad("telecom", data.Key.Value))
                    {
                        // Loads EntityTelecomAddress items under the 'Telecoms' property name.
                        var loadedData = data.LoadCollection<EntityTelecomAddress>("Telecoms").ToList();
                        if (loadedData.Count > 0)
                        {
                            // The loaded list replaces the Person's Telecoms.
                            data.Telecoms = loadedData;
                            context.JsonContext.WritePropertyUtil(w, "telecom", data.Telecoms, context);
                        }
                        else
                            context.RegisterMissTarget("telecom", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "telecom", data.Telecoms, context);

            // Ignore?
            if (context.ShouldSerialize("template"))
                if (data.TemplateKey == null)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "template", data.TemplateKey, context);

            // Ignore?
            if (context.ShouldSerialize("templateModel"))
                if (data.Template == null)
                {
                    // The template is gated on TemplateKey. Unlike the coded values it loads a
                    // TemplateDefinition, not a Concept.
                    if (data.TemplateKey != null && context.ShouldForceLoad("templateModel", data.Key))
                    {
                        // LoadProperty is typed to TemplateDefinition, the same type Deserialize
                        // reads 'templateModel' as.
                        var loadedData = data.LoadProperty<TemplateDefinition>("Template");
                        if (loadedData != null)
                        {
                            // Stores the loaded template on the Person before writing.
                            data.Template = loadedData;
                            context.JsonContext.WritePropertyUtil(w, "templateModel", data.Template, context);
                        }
                        else
                            context.RegisterMissTarget("templateModel", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "templateModel", data.Template, context);

            // Ignore?
            if (context.ShouldSerialize("typeConceptModel"))
                if (data.TypeConcept == null)
                {
                    // The type concept is emitted model first, then 'typeConcept' from
                    // TypeConceptKey.
                    if (data.TypeConceptKey != null && context.ShouldForceLoad("typeConceptModel", data.Key))
                    {
                        // Loads TypeConcept as a Concept.
                        var loadedData = data.LoadProperty<Concept>("TypeConcept");
                        if (loadedData != null)
                        {
                            // Assigns the loaded type concept onto the Person.
                            data.TypeConcept = loadedData;
                            context.JsonContext.WritePropertyUtil(w, "typeConceptModel", data.TypeConcept, context);
                        }
                        else
                            context.RegisterMissTarget("typeConceptModel", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "typeConceptModel", data.TypeConcept, context);

            // Ignore?
            if (context.ShouldSerialize("typeConcept"))
                if (data.TypeConceptKey == null)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "typeConcept", data.TypeConceptKey, context);

            // Ignore?
            if (context.ShouldSerialize("policy"))
                if (data.Policies == null || data.Policies.Count == 0)
                {
                    // Policies are treated as a collection: null or empty counts as absent, and a
                    // load needs the Person's Key.
                    if (data.Key != null && context.ShouldForceLoad("policy", data.Key.Value))
                    {
                        // Loads SecurityPolicyInstance items under the 'Policies' property name.
                        var loadedData = data.LoadCollection<SecurityPolicyInstance>("Policies").ToList();
                        if (loadedData.Count > 0)
                        {
                            // Replaces the empty or null Policies with the loaded list before
                            // writing.
                            data.Policies = loadedData;
                            context.JsonContext.WritePropertyUtil(w, "policy", data.Policies, context);
                        }
                        else
                            context.RegisterMissTarget("policy", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "policy", data.Policies, context);

            // Ignore?
            if (context.ShouldSerialize("geo"))
                if (data.GeoTag == null)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "geo", data.GeoTag, context);

            // Ignore?
            if (context.ShouldSerialize("previousVersion"))
                if (data.PreviousVersionKey == null)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "previousVersion", data.PreviousVersionKey, context);

            // Ignore?
            if (context.ShouldSerialize("version"))
                if (data.VersionKey == null)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "version", data.VersionKey, context);

            // Ignore?
            if (context.ShouldSerialize("sequence"))
                if (data.VersionSequence == null)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "sequence", data.VersionSequence, context);

            // Ignore?
            if (context.ShouldSerialize("creationTimeModel"))
                context.JsonContext.WritePropertyUtil(w, "creationTimeModel", data.CreationTime, context);

            // Ignore?
            if (context.ShouldSerialize("creationTime"))
                if (data.CreationTimeXml == null)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "creationTime", data.CreationTimeXml, context);

            // Ignore?
            if (context.ShouldSerialize("obsoletionTimeModel"))
                if (data.ObsoletionTime == null)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", data.ObsoletionTime, context);

            // Ignore?
            if (context.ShouldSerialize("obsoletionTime"))
                if (data.ObsoletionTimeXml == null)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTime", data.ObsoletionTimeXml, context);

            // Ignore?
            if (context.ShouldSerialize("createdByModel"))
                if (data.CreatedBy == null)
                {
                    // Between the policy block and this one, geo, previousVersion, version,
                    // sequence and the time fields are written only when non-null. The exception
                    // is creationTimeModel, which is written whenever requested, with no null
                    // check. The creator is loaded as a SecurityProvenance only when CreatedByKey
                    // is set and CreatedBy is null.
                    if (data.CreatedByKey != null && context.ShouldForceLoad("createdByModel", data.Key))
                    {
                        // Loads the creating provenance record through the 'CreatedBy' property
                        // name.
                        var loadedData = data.LoadProperty<SecurityProvenance>("CreatedBy");
                        if (loadedData != null)
                        {
                            // Stores the loaded provenance on the Person before writing it.
                            data.CreatedBy = loadedData;
                            context.JsonContext.WritePropertyUtil(w, "createdByModel", data.CreatedBy, context);
                        }
                        else
                            context.RegisterMissTarget("createdByModel", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "createdByModel", data.CreatedBy, context);

            // Ignore?
            if (context.ShouldSerialize("obsoletedByModel"))
                if (data.ObsoletedBy == null)
                {
                    // The obsoleting provenance follows the same rule, gated on ObsoletedByKey.
                    // The blocks after this one write the 'createdBy' and 'obsoletedBy' keys and
                    // 'id' when non-null, then 'operation' from BatchOperation whenever requested,
                    // with no null check.
                    if (data.ObsoletedByKey != null && context.ShouldForceLoad("obsoletedByModel", data.Key))
                    {
                        // Loads the ObsoletedBy provenance as a SecurityProvenance.
                        var loadedData = data.LoadProperty<SecurityProvenance>("ObsoletedBy");
                        if (loadedData != null)
                        {
                            // Assigns the loaded provenance back onto the Person.
                            data.ObsoletedBy = loadedData;
                            context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", data.ObsoletedBy, context);
                        }
                        else
                            context.RegisterMissTarget("obsoletedByModel", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", data.ObsoletedBy, context);

            // Ignore?
            if (context.ShouldSerialize("createdBy"))
                if (data.CreatedByKey == null)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "createdBy", data.CreatedByKey, context);

            // Ignore?
            if (context.ShouldSerialize("obsoletedBy"))
                if (data.ObsoletedByKey == null)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "obsoletedBy", data.ObsoletedByKey, context);

            // Ignore?
            if (context.ShouldSerialize("id"))
                if (data.Key == null)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "id", data.Key, context);

            // Ignore?
            if (context.ShouldSerialize("operation"))
                context.JsonContext.WritePropertyUtil(w, "operation", data.BatchOperation, context);

        }

        /// <summary>
        /// From json
        /// </summary>
        public Object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // A new Person is filled property by property; anything absent from the JSON keeps the
            // value a new Person starts with.
            Person retVal = new TormeRo.Core.Model.Entities.Person();
            // Basic context
            int startDepth = r.Depth;

            // startDepth is the depth at which this object's closing EndObject is expected. When
            // the reader is already on StartObject that is the current depth; otherwise the
            // current depth minus one is used.
            if (r.TokenType != JsonToken.StartObject) startDepth--;
            // Every case reuses this variable for its last read and checks it straight after its
            // own read, so no value carries over between properties.
            object value = null;
            // Each token the loop sees must be a property name or the EndObject at startDepth;
            // anything else throws. Every case must therefore consume its whole value and leave
            // the reader on that value's last token. Properties may arrive in any order, and a
            // repeated name overwrites the earlier value unless the new value is null.
            while (r.Read())
            {
                // Property name
                if (r.TokenType == JsonToken.PropertyName)
                    switch ((string)r.Value)
                    {
                        // $type lets the JSON name a more specific type. Its value is read with
                        // ReadAsString, so no separate Read is needed as in the other cases.
                        case "$type":
                            // The binder resolves the type name read from the JSON against a fixed
                            // assembly name passed as a literal.
                            Type t = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());

                            // When the bound type differs from Person, the remaining object is
                            // handed to that type's formatter from the current reader position,
                            // and its result is returned. Any properties read into retVal before
                            // $type are dropped.
                            if (t != typeof(Person))
                                return (Person)context.JsonContext.GetFormatter(t).Deserialize(r, t, context);
                            // A $type that binds to Person changes nothing, and reading continues
                            // into retVal.
                            break;

                        // Key properties are read as nullable Guid. The leading Read moves from
                        // the property name to its value token, which ReadElementUtil then
                        // consumes. These names must match the ones Serialize writes for a round
                        // trip to work.
                        case "genderConcept":
                            r.Read();
                            // Each read gets its own JsonSerializationContext, built from the
                            // property name, the shared JsonContext, the Person being filled and
                            // the current context.
                            value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("genderConcept", context.JsonContext, retVal, context));
                            // A null result leaves the property untouched, so an explicit JSON
                            // null and an absent property give the same Person.
                            if (value != null)
                                retVal.GenderConceptKey = (Guid?)value;
                            break;

                        // Reading this key does not fetch the Occupation concept; that object is
                        // set only if 'occupationModel' is also present.
                        case "occupation":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("occupation", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.OccupationKey = (Guid?)value;
                            break;

                        // Only MaritalStatusKey is set here; 'maritalStatusModel' sets the
                        // MaritalStatus object from its own entry.
                        case "maritalStatus":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("maritalStatus", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.MaritalStatusKey = (Guid?)value;
                            break;

                        // Reads the VIP status key as a nullable Guid.
                        case "vipStatus":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("vipStatus", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.VipStatusKey = (Guid?)value;
                            break;

                        // Reads the nationality key; the Nationality object itself comes only from
                        // 'nationalityModel'.
                        case "nationality":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("nationality", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.NationalityKey = (Guid?)value;
                            break;

                        // Date precision is read as nullable DatePrecision, the type it is cast to
                        // on assignment.
                        case "dateOfBirthPrecision":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(DatePrecision?), new JsonSerializationContext("dateOfBirthPrecision", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.DateOfBirthPrecision = (DatePrecision?)value;
                            break;

                        // Model properties are read as full Concept objects: ReadElementUtil
                        // receives typeof(Concept), and the result is cast back.
                        case "genderConceptModel":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("genderConceptModel", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.GenderConcept = (Concept)value;
                            break;

                        // The birth date arrives as a string and goes to DateOfBirthXml, the same
                        // property Serialize writes under 'dateOfBirth'.
                        case "dateOfBirth":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("dateOfBirth", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.DateOfBirthXml = (String)value;
                            break;

                        // Collections are read as List<T>, and the whole list replaces
                        // LanguageCommunication on the new Person.
                        case "language":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(List<PersonLanguageCommunication>), new JsonSerializationContext("language", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.LanguageCommunication = (List<PersonLanguageCommunication>)value;
                            break;

                        // Reads the occupation as a full Concept.
                        case "occupationModel":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("occupationModel", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.Occupation = (Concept)value;
                            break;

                        // Reads the marital status as a Concept object, separately from its key.
                        case "maritalStatusModel":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("maritalStatusModel", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.MaritalStatus = (Concept)value;
                            break;

                        // The deceased date is read as a string into DeceasedDateXml, mirroring
                        // the birth date handling.
                        case "deceasedDate":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("deceasedDate", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.DeceasedDateXml = (String)value;
                            break;

                        // Deceased date precision uses the same nullable DatePrecision read as the
                        // birth date precision.
                        case "deceasedDatePrecision":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(DatePrecision?), new JsonSerializationContext("deceasedDatePrecision", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.DeceasedDatePrecision = (DatePrecision?)value;
                            break;

                        // Reads the VIP status as a Concept object.
                        case "vipStatusModel":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("vipStatusModel", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.VipStatus = (Concept)value;
                            break;

                        // Reads the nationality as a Concept object.
                        case "nationalityModel":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("nationalityModel", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.Nationality = (Concept)value;
                            break;

                        // Addresses are read as a List<EntityAddress> that replaces the Person's
                        // Addresses.
                        case "address":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(List<EntityAddress>), new JsonSerializationContext("address", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.Addresses = (List<EntityAddress>)value;
                            break;

                        // Reads the class concept as a Concept object.
                        case "classConceptModel":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("classConceptModel", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.ClassConcept = (Concept)value;
                            break;

                        // Reads the class concept key as a nullable Guid.
                        case "classConcept":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("classConcept", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.ClassConceptKey = (Guid?)value;
                            break;

                        // The creation act is read as an Act. No privacy step is applied here,
                        // unlike the force-load path in Serialize.
                        case "creationActModel":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Act), new JsonSerializationContext("creationActModel", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.CreationAct = (Act)value;
                            break;

                        // Reads the creation act key.
                        case "creationAct":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("creationAct", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.CreationActKey = (Guid?)value;
                            break;

                        // Reads the determiner concept as a Concept object.
                        case "determinerConceptModel":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("determinerConceptModel", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.DeterminerConcept = (Concept)value;
                            break;

                        // Reads the determiner concept key as a nullable Guid.
                        case "determinerConcept":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("determinerConcept", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.DeterminerConceptKey = (Guid?)value;
                            break;

                        // Extensions are read as a List<EntityExtension>.
                        case "extension":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(List<EntityExtension>), new JsonSerializationContext("extension", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.Extensions = (List<EntityExtension>)value;
                            break;

                        // Identifiers are read as a List<EntityIdentifier>.
                        case "identifier":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(List<EntityIdentifier>), new JsonSerializationContext("identifier", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.Identifiers = (List<EntityIdentifier>)value;
                            break;

                        // Names are read as a List<EntityName>; a second 'name' entry in the same
                        // object replaces the first list rather than adding to it.
                        case "name":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(List<EntityName>), new JsonSerializationContext("name", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.Names = (List<EntityName>)value;
                            break;

                        // Notes are read as a List<EntityNote>.
                        case "note":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(List<EntityNote>), new JsonSerializationContext("note", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.Notes = (List<EntityNote>)value;
                            break;

                        // Participations are read as a List<ActParticipation>.
                        case "participation":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(List<ActParticipation>), new JsonSerializationContext("participation", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.Participations = (List<ActParticipation>)value;
                            break;

                        // Relationships are read as a List<EntityRelationship>.
                        case "relationship":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(List<EntityRelationship>), new JsonSerializationContext("relationship", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.Relationships = (List<EntityRelationship>)value;
                            break;

                        // Reads the status concept as a Concept object.
                        case "statusConceptModel":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("statusConceptModel", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.StatusConcept = (Concept)value;
                            break;

                        // Reads the status concept key as a nullable Guid.
                        case "statusConcept":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("statusConcept", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.StatusConceptKey = (Guid?)value;
                            break;

                        // Tags are read as a List<EntityTag>.
                        case "tag":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(List<EntityTag>), new JsonSerializationContext("tag", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.Tags = (List<EntityTag>)value;
                            break;

                        // Telecom addresses are read as a List<EntityTelecomAddress>.
                        case "telecom":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(List<EntityTelecomAddress>), new JsonSerializationContext("telecom", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.Telecoms = (List<EntityTelecomAddress>)value;
                            break;

                        // Reads the template key as a nullable Guid.
                        case "template":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("template", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.TemplateKey = (Guid?)value;
                            break;

                        // The template is read as a TemplateDefinition, matching the type
                        // Serialize loads it as.
                        case "templateModel":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(TemplateDefinition), new JsonSerializationContext("templateModel", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.Template = (TemplateDefinition)value;
                            break;

                        // Reads the type concept as a Concept object.
                        case "typeConceptModel":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("typeConceptModel", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.TypeConcept = (Concept)value;
                            break;

                        // Reads the type concept key as a nullable Guid.
                        case "typeConcept":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("typeConcept", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.TypeConceptKey = (Guid?)value;
                            break;

                        // Policies are read as a List<SecurityPolicyInstance>.
                        case "policy":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(List<SecurityPolicyInstance>), new JsonSerializationContext("policy", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.Policies = (List<SecurityPolicyInstance>)value;
                            break;

                        // Reads the geographic tag as a GeoTag object.
                        case "geo":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(GeoTag), new JsonSerializationContext("geo", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.GeoTag = (GeoTag)value;
                            break;

                        // Reads the previous version key as a nullable Guid.
                        case "previousVersion":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("previousVersion", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.PreviousVersionKey = (Guid?)value;
                            break;

                        // Reads the version key as a nullable Guid.
                        case "version":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("version", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.VersionKey = (Guid?)value;
                            break;

                        // The sequence is read as a nullable Int64 into VersionSequence; a null
                        // leaves the new Person's value as it was.
                        case "sequence":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Int64?), new JsonSerializationContext("sequence", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.VersionSequence = (Int64?)value;
                            break;

                        // The creation time is read as a non-nullable DateTimeOffset; a null
                        // result leaves CreationTime as it was on the new Person.
                        case "creationTimeModel":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.CreationTime = (DateTimeOffset)value;
                            break;

                        // Reads the string form of the creation time into CreationTimeXml. If both
                        // time entries appear, each is assigned in the order it arrives.
                        case "creationTime":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.CreationTimeXml = (String)value;
                            break;

                        // The obsoletion time is read as nullable DateTimeOffset, unlike the
                        // creation time.
                        case "obsoletionTimeModel":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.ObsoletionTime = (DateTimeOffset?)value;
                            break;

                        // Reads the string form of the obsoletion time into ObsoletionTimeXml.
                        case "obsoletionTime":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.ObsoletionTimeXml = (String)value;
                            break;

                        // Reads the creating provenance as a SecurityProvenance object.
                        case "createdByModel":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.CreatedBy = (SecurityProvenance)value;
                            break;

                        // Reads the obsoleting provenance as a SecurityProvenance object.
                        case "obsoletedByModel":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.ObsoletedBy = (SecurityProvenance)value;
                            break;

                        // Reads the creator key as a nullable Guid.
                        case "createdBy":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.CreatedByKey = (Guid?)value;
                            break;

                        // Reads the obsoleting key as a nullable Guid.
                        case "obsoletedBy":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.ObsoletedByKey = (Guid?)value;
                            break;

                        // The 'id' entry fills the Person's Key.
                        case "id":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.Key = (Guid?)value;
                            break;

                        // The batch operation is read as BatchOperationType and cast on
                        // assignment.
                        case "operation":
                            r.Read();
                            value = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
                            if (value != null)
                                retVal.BatchOperation = (BatchOperationType)value;
                            break;

                        // Unknown property names are not an error: Skip passes over the property's
                        // value, including a nested object or array, so the loop resumes at the
                        // next property.
                        default:
                            r.Skip();
                            break;
                    }
                else if (r.TokenType == JsonToken.EndObject && r.Depth == startDepth)
                {
                    // The closing brace at the starting depth ends this object and returns the
                    // filled Person.
                    return retVal;
                }
                else
                    throw new JsonSerializationException("JSON in invalid state");
            }
            // Reached only when the reader runs out of tokens before the closing EndObject; the
            // Person is returned with whatever was read so far.
            return retVal;
        }

        /// <summary>
        /// Non-recursive simple value
        /// </summary>
        public object FromSimpleValue(object o)
        {
            // Returns null for any input.
            return null;
        }

        /// <summary>
        /// Gets a simple value
        /// </summary>
        public object GetSimpleValue(object o)
        {
            // Returns null for any input, so a Person has no simple-value form in this formatter.
            return null;
        }
    }
}
