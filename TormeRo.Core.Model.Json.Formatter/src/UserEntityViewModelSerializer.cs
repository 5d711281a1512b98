/*
 * Converts UserEntity objects to and from JSON through Newtonsoft's JsonWriter and JsonReader, one
 * named property at a time. Serialize asks the JsonSerializationContext whether each JSON property
 * is wanted. It writes keys and plain values directly. For related objects and collections, it
 * writes what the entity already holds or, when the context allows, loads the missing data onto
 * the entity first, so serializing can change the object passed in. Deserialize fills a fresh
 * UserEntity by dispatching each property name to ReadElementUtil with a child context, and hands
 * off to another formatter when "$type" names a different type. The binder field is the only state
 * kept between calls.
 */
namespace TormeRo.Core.Model.Json.Formatter
{
	using Newtonsoft.Json;
	using TormeRo.Core.Model.Serialization;
	using TormeRo.Core.ViewModel;
	using TormeRo.Core.ViewModel.Json;
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;

	/// <summary>
	/// UserEntityViewModelSerializer: UserEntity JSON Capable view model serializer
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class UserEntityViewModelSerializer : IJsonViewModelTypeFormatter
	{
		/// <summary>
		/// Gets the type which this formatter handles
		/// </summary>
		public Type HandlesType
		{
			get
			{
				// This is the exact type that Serialize casts to and Deserialize constructs; the
				// three must stay in agreement.
				return typeof(TormeRo.Core.Model.Entities.UserEntity);
			}
		}

		/// <summary>
		/// Serialize the specified object using the specified view model serializer
		/// </summary>
		public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
		{
			// Null is rejected before anything reaches the writer, so a failed call leaves no
			// partial output.
			if(o == null) throw new ArgumentNullException(nameof(o));
			TormeRo.Core.Model.Entities.UserEntity obj = null;
			try 
			{ 
				// The explicit cast accepts UserEntity and any type derived from it; any other
				// type raises InvalidCastException, which the catch wraps, keeping it as the inner
				// exception.
				obj = (TormeRo.Core.Model.Entities.UserEntity)o; 
			}
			catch(Exception e) 
			{ 
				// For example, passing a string produces "Invalid type System.String provided,
				// expected" followed by the UserEntity type name.
				throw new ArgumentException(string.Format("Invalid type {0} provided, expected {1}", o.GetType(), typeof(TormeRo.Core.Model.Entities.UserEntity)), e); 
			}
			
			// Each block is gated by ShouldSerialize with its JSON name, so the context picks
			// which properties appear, and they come out in this block order. Names ending in
			// Model carry the whole related object, while bare names such as securityUser carry
			// only its Guid key; both can appear for one entity.
			if(context.ShouldSerialize("securityUserModel"))
			{
			    // Bind this property?
			    if(obj.SecurityUser == null)
			    {
			        // Loading is tried only when there is a key to load by and ShouldForceLoad
			        // agrees for this property and this entity's Key. If either check fails,
			        // nothing is written and no miss is recorded.
			        if(obj.SecurityUserKey.HasValue && context.ShouldForceLoad("securityUserModel", obj.Key)) 
			        {
			            // LoadProperty is asked for the SecurityUser property by name, with the
			            // same false and null arguments used by every load in this method.
			            var loaded = obj.LoadProperty<TormeRo.Core.Model.Security.SecurityUser>("SecurityUser", false, null); // If fold up doesn't contain the key then we need a lookup
			            // A null result means the lookup found nothing. The else branch then
			            // records a miss for securityUserModel against the entity's key instead of
			            // writing, so the JSON omits the property rather than holding null.
			            if(loaded != null)
			            {
			                // Assigning before writing means serialization changes the entity
			                // passed in: once loaded, obj.SecurityUser stays set for any code that
			                // reads it afterwards.
			                obj.SecurityUser = loaded;
			                // WritePropertyUtil receives the writer, the JSON name, the value and
			                // the current context, so nested objects are written with the same
			                // context rules.
			                context.JsonContext.WritePropertyUtil(w, "securityUserModel", obj.SecurityUser, context, false);
			            }
			            else
			                context.RegisterMissTarget("securityUserModel", obj.Key.GetValueOrDefault());
			        }
			    }
			    else
			        context.JsonContext.WritePropertyUtil(w, "securityUserModel", obj.SecurityUser, context, false);

			}
			// Key properties are written only when the nullable Guid has a value; an unset key
			// leaves the property out rather than writing null. For example, if SecurityUser is
			// set but SecurityUserKey is not, only securityUserModel appears.
			if(context.ShouldSerialize("securityUser"))
			{
			    // Bind this property?
			    if(!obj.SecurityUserKey.HasValue) {  } else 	context.JsonContext.WritePropertyUtil(w, "securityUser", obj.SecurityUserKey, context, false);


			}
			// DateOfBirthPrecision is a nullable DatePrecision; it follows the same rule as the
			// keys, written when set and skipped when null.
			if(context.ShouldSerialize("dateOfBirthPrecision"))
			{
			    // Bind this property?
			    if(!obj.DateOfBirthPrecision.HasValue) {  } else 	context.JsonContext.WritePropertyUtil(w, "dateOfBirthPrecision", obj.DateOfBirthPrecision, context, false);


			}
			// genderConcept carries GenderConceptKey, and its Model counterpart in the next block
			// is handled separately, so either, both or neither may appear.
			if(context.ShouldSerialize("genderConcept"))
			{
			    // Bind this property?
			    if(!obj.GenderConceptKey.HasValue) {  } else 	context.JsonContext.WritePropertyUtil(w, "genderConcept", obj.GenderConceptKey, context, false);


			}
			// Follows the same load-or-miss path as securityUserModel, with the related object
			// typed as Concept and fetched through the GenderConcept property.
			if(context.ShouldSerialize("genderConceptModel"))
			{
			    // Bind this property?
			    if(obj.GenderConcept == null)
			    {
			        // ShouldForceLoad receives the entity's own Key, not GenderConceptKey; the
			        // related key only has to be present.
			        if(obj.GenderConceptKey.HasValue && context.ShouldForceLoad("genderConceptModel", obj.Key)) 
			        {
			            var loaded = obj.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("GenderConcept", false, null); // If fold up doesn't contain the key then we need a lookup
			            if(loaded != null)
			            {
			                obj.GenderConcept = loaded;
			                context.JsonContext.WritePropertyUtil(w, "genderConceptModel", obj.GenderConcept, context, false);
			            }
			            else
			                context.RegisterMissTarget("genderConceptModel", obj.Key.GetValueOrDefault());
			        }
			    }
			    else
			        context.JsonContext.WritePropertyUtil(w, "genderConceptModel", obj.GenderConcept, context, false);

			}
			// dateOfBirth is taken from the string DateOfBirthXml, so the text form the entity
			// exposes is what appears in JSON; a null string omits the property.
			if(context.ShouldSerialize("dateOfBirth"))
			{
			    // Bind this property?
			    if(obj.DateOfBirthXml == null) {  } else 	context.JsonContext.WritePropertyUtil(w, "dateOfBirth", obj.DateOfBirthXml, context, false);


			}
			// Collections treat an empty list the same as null, and both lead to the load attempt.
			// An entity with zero languages therefore never writes an empty array; it writes
			// entries only if it already has them or a load returns some.
			if(context.ShouldSerialize("language"))
			{
			    // Bind this property?
			    if(obj.LanguageCommunication == null || obj.LanguageCommunication.Count == 0)
			    {
			        // Collections are looked up by their owning entity, so the guard checks
			        // obj.Key rather than a related key. ShouldForceLoad gets Key.Value, which the
			        // HasValue test guarantees is present.
			        if(obj.Key.HasValue && context.ShouldForceLoad("language", obj.Key.Value)) 
			        {
			            // ToList turns the LoadCollection result into a list once, so the Count
			            // check and the assignment work on the same list.
			            var loaded = obj.LoadCollection<TormeRo.Core.Model.Entities.PersonLanguageCommunication>("LanguageCommunication", false, null).ToList(); // If fold up doesn't contain the key then we need a lookup
			            // Only a non-empty result is kept and written. An empty result records a
			            // miss under language, and the entity's null or empty list is left as it
			            // was.
			            if(loaded.Count > 0)
			            {
			                obj.LanguageCommunication = loaded;
			                context.JsonContext.WritePropertyUtil(w, "language", obj.LanguageCommunication, context, false);
			            }
			            else
			                context.RegisterMissTarget("language", obj.Key.GetValueOrDefault());
			        }
			    }
			    else
			        context.JsonContext.WritePropertyUtil(w, "language", obj.LanguageCommunication, context, false);

			}
			// The key and Model blocks are independent: with OccupationKey set and both names
			// allowed, occupation holds the Guid and occupationModel holds the Concept.
			if(context.ShouldSerialize("occupation"))
			{
			    // Bind this property?
			    if(!obj.OccupationKey.HasValue) {  } else 	context.JsonContext.WritePropertyUtil(w, "occupation", obj.OccupationKey, context, false);


			}
			if(context.ShouldSerialize("occupationModel"))
			{
			    // Bind this property?
			    if(obj.Occupation == null)
			    {
			        if(obj.OccupationKey.HasValue && context.ShouldForceLoad("occupationModel", obj.Key)) 
			        {
			            // Occupation is loaded as a Concept. A result is assigned to
			            // obj.Occupation before being written, and a null result records a miss
			            // under occupationModel.
			            var loaded = obj.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("Occupation", false, null); // If fold up doesn't contain the key then we need a lookup
			            if(loaded != null)
			            {
			                obj.Occupation = loaded;
			                context.JsonContext.WritePropertyUtil(w, "occupationModel", obj.Occupation, context, false);
			            }
			            else
			                context.RegisterMissTarget("occupationModel", obj.Key.GetValueOrDefault());
			        }
			    }
			    else
			        context.JsonContext.WritePropertyUtil(w, "occupationModel", obj.Occupation, context, false);

			}
			// maritalStatusModel comes before maritalStatus in the output, the reverse of the
			// occupation pair. Block order affects only where each property sits in the JSON
			// object, not whether it is written.
			if(context.ShouldSerialize("maritalStatusModel"))
			{
			    // Bind this property?
			    if(obj.MaritalStatus == null)
			    {
			        // When MaritalStatus is already set, neither the key nor ShouldForceLoad is
			        // checked, and the held object is written as it is.
			        if(obj.MaritalStatusKey.HasValue && context.ShouldForceLoad("maritalStatusModel", obj.Key)) 
			        {
			            var loaded = obj.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("MaritalStatus", false, null); // If fold up doesn't contain the key then we need a lookup
			            if(loaded != null)
			            {
			                obj.MaritalStatus = loaded;
			                context.JsonContext.WritePropertyUtil(w, "maritalStatusModel", obj.MaritalStatus, context, false);
			            }
			            else
			                context.RegisterMissTarget("maritalStatusModel", obj.Key.GetValueOrDefault());
			        }
			    }
			    else
			        context.JsonContext.WritePropertyUtil(w, "maritalStatusModel", obj.MaritalStatus, context, false);

			}
			// Written from MaritalStatusKey whether or not maritalStatusModel was written above.
			if(context.ShouldSerialize("maritalStatus"))
			{
			    // Bind this property?
			    if(!obj.MaritalStatusKey.HasValue) {  } else 	context.JsonContext.WritePropertyUtil(w, "maritalStatus", obj.MaritalStatusKey, context, false);


			}
			// deceasedDate works like dateOfBirth: the string DeceasedDateXml is written, and null
			// omits the property.
			if(context.ShouldSerialize("deceasedDate"))
			{
			    // Bind this property?
			    if(obj.DeceasedDateXml == null) {  } else 	context.JsonContext.WritePropertyUtil(w, "deceasedDate", obj.DeceasedDateXml, context, false);


			}
			// Checked apart from deceasedDate, so a precision can appear without a date, or a date
			// without a precision.
			if(context.ShouldSerialize("deceasedDatePrecision"))
			{
			    // Bind this property?
			    if(!obj.DeceasedDatePrecision.HasValue) {  } else 	context.JsonContext.WritePropertyUtil(w, "deceasedDatePrecision", obj.DeceasedDatePrecision, context, false);


			}
			// vipStatus holds VipStatusKey and is omitted when the key is unset.
			if(context.ShouldSerialize("vipStatus"))
			{
			    // Bind this property?
			    if(!obj.VipStatusKey.HasValue) {  } else 	context.JsonContext.WritePropertyUtil(w, "vipStatus", obj.VipStatusKey, context, false);


			}
			if(context.ShouldSerialize("vipStatusModel"))
			{
			    // Bind this property?
			    if(obj.VipStatus == null)
			    {
			        // A failed VipStatus load is recorded as a miss, not raised as an error, and
			        // serialization goes on with the next property.
			        if(obj.VipStatusKey.HasValue && context.ShouldForceLoad("vipStatusModel", obj.Key)) 
			        {
			            var loaded = obj.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("VipStatus", false, null); // If fold up doesn't contain the key then we need a lookup
			            if(loaded != null)
			            {
			                obj.VipStatus = loaded;
			                context.JsonContext.WritePropertyUtil(w, "vipStatusModel", obj.VipStatus, context, false);
			            }
			            else
			                context.RegisterMissTarget("vipStatusModel", obj.Key.GetValueOrDefault());
			        }
			    }
			    else
			        context.JsonContext.WritePropertyUtil(w, "vipStatusModel", obj.VipStatus, context, false);

			}
			// NationalityKey is written as nationality, ahead of the nationalityModel block.
			if(context.ShouldSerialize("nationality"))
			{
			    // Bind this property?
			    if(!obj.NationalityKey.HasValue) {  } else 	context.JsonContext.WritePropertyUtil(w, "nationality", obj.NationalityKey, context, false);


			}
			if(context.ShouldSerialize("nationalityModel"))
			{
			    // Bind this property?
			    if(obj.Nationality == null)
			    {
			        if(obj.NationalityKey.HasValue && context.ShouldForceLoad("nationalityModel", obj.Key)) 
			        {
			            // Nationality is another Concept loaded by property name; a successful
			            // load also changes obj.Nationality for the caller.
			            var loaded = obj.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("Nationality", false, null); // If fold up doesn't contain the key then we need a lookup
			            if(loaded != null)
			            {
			                obj.Nationality = loaded;
			                context.JsonContext.WritePropertyUtil(w, "nationalityModel", obj.Nationality, context, false);
			            }
			            else
			                context.RegisterMissTarget("nationalityModel", obj.Key.GetValueOrDefault());
			        }
			    }
			    else
			        context.JsonContext.WritePropertyUtil(w, "nationalityModel", obj.Nationality, context, false);

			}
			// A non-empty Addresses list is written directly; otherwise the entity key and the
			// force-load decision control whether LoadCollection is tried.
			if(context.ShouldSerialize("address"))
			{
			    // Bind this property?
			    if(obj.Addresses == null || obj.Addresses.Count == 0)
			    {
			        if(obj.Key.HasValue && context.ShouldForceLoad("address", obj.Key.Value)) 
			        {
			            // Loads EntityAddress items into a list. For example, two stored addresses
			            // give a two-item list that replaces the null or empty Addresses and is
			            // written under address.
			            var loaded = obj.LoadCollection<TormeRo.Core.Model.Entities.EntityAddress>("Addresses", false, null).ToList(); // If fold up doesn't contain the key then we need a lookup
			            if(loaded.Count > 0)
			            {
			                obj.Addresses = loaded;
			                context.JsonContext.WritePropertyUtil(w, "address", obj.Addresses, context, false);
			            }
			            else
			                context.RegisterMissTarget("address", obj.Key.GetValueOrDefault());
			        }
			    }
			    else
			        context.JsonContext.WritePropertyUtil(w, "address", obj.Addresses, context, false);

			}
			if(context.ShouldSerialize("classConceptModel"))
			{
			    // Bind this property?
			    if(obj.ClassConcept == null)
			    {
			        // ClassConcept is loaded only when ClassConcept is null, ClassConceptKey is
			        // set and force-load is allowed for classConceptModel.
			        if(obj.ClassConceptKey.HasValue && context.ShouldForceLoad("classConceptModel", obj.Key)) 
			        {
			            var loaded = obj.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("ClassConcept", false, null); // If fold up doesn't contain the key then we need a lookup
			            if(loaded != null)
			            {
			                obj.ClassConcept = loaded;
			                context.JsonContext.WritePropertyUtil(w, "classConceptModel", obj.ClassConcept, context, false);
			            }
			            else
			                context.RegisterMissTarget("classConceptModel", obj.Key.GetValueOrDefault());
			        }
			    }
			    else
			        context.JsonContext.WritePropertyUtil(w, "classConceptModel", obj.ClassConcept, context, false);

			}
			// classConcept writes ClassConceptKey after its Model counterpart.
			if(context.ShouldSerialize("classConcept"))
			{
			    // Bind this property?
			    if(!obj.ClassConceptKey.HasValue) {  } else 	context.JsonContext.WritePropertyUtil(w, "classConcept", obj.ClassConceptKey, context, false);


			}
			// creationActModel differs from the other single-object blocks in one step: a freshly
			// loaded Act passes through ApplyPrivacyPolicies before it is stored and written.
			if(context.ShouldSerialize("creationActModel"))
			{
			    // Bind this property?
			    if(obj.CreationAct == null)
			    {
			        if(obj.CreationActKey.HasValue && context.ShouldForceLoad("creationActModel", obj.Key)) 
			        {
			            // The value tested for null and assigned to CreationAct is what
			            // ApplyPrivacyPolicies returns, not the Act straight from LoadProperty. A
			            // CreationAct already on the entity takes the else branch and is written
			            // without this call.
			            var loaded = TormeRo.Core.ExtensionMethods.ApplyPrivacyPolicies(obj.LoadProperty<TormeRo.Core.Model.Acts.Act>("CreationAct", false, null)); // If fold up doesn't contain the key then we need a lookup
			            if(loaded != null)
			            {
			                obj.CreationAct = loaded;
			                context.JsonContext.WritePropertyUtil(w, "creationActModel", obj.CreationAct, context, false);
			            }
			            else
			                context.RegisterMissTarget("creationActModel", obj.Key.GetValueOrDefault());
			        }
			    }
			    else
			        context.JsonContext.WritePropertyUtil(w, "creationActModel", obj.CreationAct, context, false);

			}
			// creationAct carries only CreationActKey.
			if(context.ShouldSerialize("creationAct"))
			{
			    // Bind this property?
			    if(!obj.CreationActKey.HasValue) {  } else 	context.JsonContext.WritePropertyUtil(w, "creationAct", obj.CreationActKey, context, false);


			}
			if(context.ShouldSerialize("determinerConceptModel"))
			{
			    // Bind this property?
			    if(obj.DeterminerConcept == null)
			    {
			        // With no DeterminerConceptKey there is no load attempt and no miss; the
			        // property is simply not written.
			        if(obj.DeterminerConceptKey.HasValue && context.ShouldForceLoad("determinerConceptModel", obj.Key)) 
			        {
			            var loaded = obj.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("DeterminerConcept", false, null); // If fold up doesn't contain the key then we need a lookup
			            if(loaded != null)
			            {
			                obj.DeterminerConcept = loaded;
			                context.JsonContext.WritePropertyUtil(w, "determinerConceptModel", obj.DeterminerConcept, context, false);
			            }
			            else
			                context.RegisterMissTarget("determinerConceptModel", obj.Key.GetValueOrDefault());
			        }
			    }
			    else
			        context.JsonContext.WritePropertyUtil(w, "determinerConceptModel", obj.DeterminerConcept, context, false);

			}
			// determinerConcept writes DeterminerConceptKey when present.
			if(context.ShouldSerialize("determinerConcept"))
			{
			    // Bind this property?
			    if(!obj.DeterminerConceptKey.HasValue) {  } else 	context.JsonContext.WritePropertyUtil(w, "determinerConcept", obj.DeterminerConceptKey, context, false);


			}
			// Extensions are loaded as EntityExtension items under the entity key, and an empty
			// load is recorded as a miss under extension.
			if(context.ShouldSerialize("extension"))
			{
			    // Bind this property?
			    if(obj.Extensions == null || obj.Extensions.Count == 0)
			    {
			        if(obj.Key.HasValue && context.ShouldForceLoad("extension", obj.Key.Value)) 
			        {
			            var loaded = obj.LoadCollection<TormeRo.Core.Model.DataTypes.EntityExtension>("Extensions", false, null).ToList(); // If fold up doesn't contain the key then we need a lookup
			            if(loaded.Count > 0)
			            {
			                obj.Extensions = loaded;
			                context.JsonContext.WritePropertyUtil(w, "extension", obj.Extensions, context, false);
			            }
			            else
			                context.RegisterMissTarget("extension", obj.Key.GetValueOrDefault());
			        }
			    }
			    else
			        context.JsonContext.WritePropertyUtil(w, "extension", obj.Extensions, context, false);

			}
			// The Identifiers list is written when it has entries; otherwise EntityIdentifier
			// items are loaded if the context forces it.
			if(context.ShouldSerialize("identifier"))
			{
			    // Bind this property?
			    if(obj.Identifiers == null || obj.Identifiers.Count == 0)
			    {
			        if(obj.Key.HasValue && context.ShouldForceLoad("identifier", obj.Key.Value)) 
			        {
			            var loaded = obj.LoadCollection<TormeRo.Core.Model.DataTypes.EntityIdentifier>("Identifiers", false, null).ToList(); // If fold up doesn't contain the key then we need a lookup
			            if(loaded.Count > 0)
			            {
			                obj.Identifiers = loaded;
			                context.JsonContext.WritePropertyUtil(w, "identifier", obj.Identifiers, context, false);
			            }
			            else
			                context.RegisterMissTarget("identifier", obj.Key.GetValueOrDefault());
			        }
			    }
			    else
			        context.JsonContext.WritePropertyUtil(w, "identifier", obj.Identifiers, context, false);

			}
			// Names come from EntityName items. As with every collection here, a successful load
			// assigns the new list to the entity before writing it.
			if(context.ShouldSerialize("name"))
			{
			    // Bind this property?
			    if(obj.Names == null || obj.Names.Count == 0)
			    {
			        if(obj.Key.HasValue && context.ShouldForceLoad("name", obj.Key.Value)) 
			        {
			            var loaded = obj.LoadCollection<TormeRo.Core.Model.Entities.EntityName>("Names", false, null).ToList(); // If fold up doesn't contain the key then we need a lookup
			            if(loaded.Count > 0)
			            {
			                obj.Names = loaded;
			                context.JsonContext.WritePropertyUtil(w, "name", obj.Names, context, false);
			            }
			            else
			                context.RegisterMissTarget("name", obj.Key.GetValueOrDefault());
			        }
			    }
			    else
			        context.JsonContext.WritePropertyUtil(w, "name", obj.Names, context, false);

			}
			// Notes follow the same rule with EntityNote items; a list holding even one note is
			// written directly and never triggers a load.
			if(context.ShouldSerialize("note"))
			{
			    // Bind this property?
			    if(obj.Notes == null || obj.Notes.Count == 0)
			    {
			        if(obj.Key.HasValue && context.ShouldForceLoad("note", obj.Key.Value)) 
			        {
			            var loaded = obj.LoadCollection<TormeRo.Core.Model.DataTypes.EntityNote>("Notes", false, null).ToList(); // If fold up doesn't contain the key then we need a lookup
			            if(loaded.Count > 0)
			            {
			                obj.Notes = loaded;
			                context.JsonContext.WritePropertyUtil(w, "note", obj.Notes, context, false);
			            }
			            else
			                context.RegisterMissTarget("note", obj.Key.GetValueOrDefault());
			        }
			    }
			    else
			        context.JsonContext.WritePropertyUtil(w, "note", obj.Notes, context, false);

			}
			// Participations are ActParticipation items, loaded by the entity key when the list is
			// null or empty and loading is forced.
			if(context.ShouldSerialize("participation"))
			{
			    // Bind this property?
			    if(obj.Participations == null || obj.Participations.Count == 0)
			    {
			        if(obj.Key.HasValue && context.ShouldForceLoad("participation", obj.Key.Value)) 
			        {
			            var loaded = obj.LoadCollection<TormeRo.Core.Model.Acts.ActParticipation>("Participations", false, null).ToList(); // If fold up doesn't contain the key then we need a lookup
			            if(loaded.Count > 0)
			            {
			                obj.Participations = loaded;
			                context.JsonContext.WritePropertyUtil(w, "participation", obj.Participations, context, false);
			            }
			            else
			                context.RegisterMissTarget("participation", obj.Key.GetValueOrDefault());
			        }
			    }
			    else
			        context.JsonContext.WritePropertyUtil(w, "participation", obj.Participations, context, false);

			}
			// Relationships, as EntityRelationship items, go through the same null-or-empty test
			// before any load.
			if(context.ShouldSerialize("relationship"))
			{
			    // Bind this property?
			    if(obj.Relationships == null || obj.Relationships.Count == 0)
			    {
			        if(obj.Key.HasValue && context.ShouldForceLoad("relationship", obj.Key.Value)) 
			        {
			            var loaded = obj.LoadCollection<TormeRo.Core.Model.Entities.EntityRelationship>("Relationships", false, null).ToList(); // If fold up doesn't contain the key then we need a lookup
			            if(loaded.Count > 0)
			            {
			                obj.Relationships = loaded;
			                context.JsonContext.WritePropertyUtil(w, "relationship", obj.Relationships, context, false);
			            }
			            else
			                context.RegisterMissTarget("relationship", obj.Key.GetValueOrDefault());
			        }
			    }
			    else
			        context.JsonContext.WritePropertyUtil(w, "relationship", obj.Relationships, context, false);

			}
			// StatusConcept is loaded as a Concept only when StatusConceptKey is present.
			if(context.ShouldSerialize("statusConceptModel"))
			{
			    // Bind this property?
			    if(obj.StatusConcept == null)
			    {
			        if(obj.StatusConceptKey.HasValue && context.ShouldForceLoad("statusConceptModel", obj.Key)) 
			        {
			            var loaded = obj.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("StatusConcept", false, null); // If fold up doesn't contain the key then we need a lookup
			            if(loaded != null)
			            {
			                obj.StatusConcept = loaded;
			                context.JsonContext.WritePropertyUtil(w, "statusConceptModel", obj.StatusConcept, context, false);
			            }
			            else
			                context.RegisterMissTarget("statusConceptModel", obj.Key.GetValueOrDefault());
			        }
			    }
			    else
			        context.JsonContext.WritePropertyUtil(w, "statusConceptModel", obj.StatusConcept, context, false);

			}
			// statusConcept is StatusConceptKey, omitted when unset.
			if(context.ShouldSerialize("statusConcept"))
			{
			    // Bind this property?
			    if(!obj.StatusConceptKey.HasValue) {  } else 	context.JsonContext.WritePropertyUtil(w, "statusConcept", obj.StatusConceptKey, context, false);


			}
			// Tags are EntityTag items. They are loaded and written under tag, or recorded as a
			// tag miss when the load returns nothing.
			if(context.ShouldSerialize("tag"))
			{
			    // Bind this property?
			    if(obj.Tags == null || obj.Tags.Count == 0)
			    {
			        if(obj.Key.HasValue && context.ShouldForceLoad("tag", obj.Key.Value)) 
			        {
			            var loaded = obj.LoadCollection<TormeRo.Core.Model.DataTypes.EntityTag>("Tags", false, null).ToList(); // If fold up doesn't contain the key then we need a lookup
			            if(loaded.Count > 0)
			            {
			                obj.Tags = loaded;
			                context.JsonContext.WritePropertyUtil(w, "tag", obj.Tags, context, false);
			            }
			            else
			                context.RegisterMissTarget("tag", obj.Key.GetValueOrDefault());
			        }
			    }
			    else
			        context.JsonContext.WritePropertyUtil(w, "tag", obj.Tags, context, false);

			}
			// Telecoms are EntityTelecomAddress items written under telecom.
			if(context.ShouldSerialize("telecom"))
			{
			    // Bind this property?
			    if(obj.Telecoms == null || obj.Telecoms.Count == 0)
			    {
			        if(obj.Key.HasValue && context.ShouldForceLoad("telecom", obj.Key.Value)) 
			        {
			            var loaded = obj.LoadCollection<TormeRo.Core.Model.Entities.EntityTelecomAddress>("Telecoms", false, null).ToList(); // If fold up doesn't contain the key then we need a lookup
			            if(loaded.Count > 0)
			            {
			                obj.Telecoms = loaded;
			                context.JsonContext.WritePropertyUtil(w, "telecom", obj.Telecoms, context, false);
			            }
			            else
			                context.RegisterMissTarget("telecom", obj.Key.GetValueOrDefault());
			        }
			    }
			    else
			        context.JsonContext.WritePropertyUtil(w, "telecom", obj.Telecoms, context, false);

			}
			// template writes TemplateKey when it has a value.
			if(context.ShouldSerialize("template"))
			{
			    // Bind this property?
			    if(!obj.TemplateKey.HasValue) {  } else 	context.JsonContext.WritePropertyUtil(w, "template", obj.TemplateKey, context, false);


			}
			if(context.ShouldSerialize("templateModel"))
			{
			    // Bind this property?
			    if(obj.Template == null)
			    {
			        if(obj.TemplateKey.HasValue && context.ShouldForceLoad("templateModel", obj.Key)) 
			        {
			            // templateModel loads a TemplateDefinition rather than a Concept; the
			            // guard and the miss handling match the other single-object blocks.
			            var loaded = obj.LoadProperty<TormeRo.Core.Model.DataTypes.TemplateDefinition>("Template", false, null); // If fold up doesn't contain the key then we need a lookup
			            if(loaded != null)
			            {
			                obj.Template = loaded;
			                context.JsonContext.WritePropertyUtil(w, "templateModel", obj.Template, context, false);
			            }
			            else
			                context.RegisterMissTarget("templateModel", obj.Key.GetValueOrDefault());
			        }
			    }
			    else
			        context.JsonContext.WritePropertyUtil(w, "templateModel", obj.Template, context, false);

			}
			// TypeConcept is loaded as a Concept only when TypeConceptKey exists.
			if(context.ShouldSerialize("typeConceptModel"))
			{
			    // Bind this property?
			    if(obj.TypeConcept == null)
			    {
			        if(obj.TypeConceptKey.HasValue && context.ShouldForceLoad("typeConceptModel", obj.Key)) 
			        {
			            var loaded = obj.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("TypeConcept", false, null); // If fold up doesn't contain the key then we need a lookup
			            if(loaded != null)
			            {
			                obj.TypeConcept = loaded;
			                context.JsonContext.WritePropertyUtil(w, "typeConceptModel", obj.TypeConcept, context, false);
			            }
			            else
			                context.RegisterMissTarget("typeConceptModel", obj.Key.GetValueOrDefault());
			        }
			    }
			    else
			        context.JsonContext.WritePropertyUtil(w, "typeConceptModel", obj.TypeConcept, context, false);

			}
			// typeConcept writes TypeConceptKey after its Model counterpart.
			if(context.ShouldSerialize("typeConcept"))
			{
			    // Bind this property?
			    if(!obj.TypeConceptKey.HasValue) {  } else 	context.JsonContext.WritePropertyUtil(w, "typeConcept", obj.TypeConceptKey, context, false);


			}
			if(context.ShouldSerialize("policy"))
			{
			    // Bind this property?
			    if(obj.Policies == null || obj.Policies.Count == 0)
			    {
			        if(obj.Key.HasValue && context.ShouldForceLoad("policy", obj.Key.Value)) 
			        {
			            // Policies are SecurityPolicyInstance items, loaded, written and recorded
			            // as misses in the same way as the other collections, keyed by the entity.
			            var loaded = obj.LoadCollection<TormeRo.Core.Model.Security.SecurityPolicyInstance>("Policies", false, null).ToList(); // If fold up doesn't contain the key then we need a lookup
			            if(loaded.Count > 0)
			            {
			                obj.Policies = loaded;
			                context.JsonContext.WritePropertyUtil(w, "policy", obj.Policies, context, false);
			            }
			            else
			                context.RegisterMissTarget("policy", obj.Key.GetValueOrDefault());
			        }
			    }
			    else
			        context.JsonContext.WritePropertyUtil(w, "policy", obj.Policies, context, false);

			}
			// geo has no key and no load step: GeoTag is written if set and omitted if null.
			if(context.ShouldSerialize("geo"))
			{
			    // Bind this property?
			    if(obj.GeoTag == null) {  } else 	context.JsonContext.WritePropertyUtil(w, "geo", obj.GeoTag, context, false);


			}
			// previousVersion writes PreviousVersionKey and is omitted when unset.
			if(context.ShouldSerialize("previousVersion"))
			{
			    // Bind this property?
			    if(!obj.PreviousVersionKey.HasValue) {  } else 	context.JsonContext.WritePropertyUtil(w, "previousVersion", obj.PreviousVersionKey, context, false);


			}
			// version writes VersionKey under the same has-value rule.
			if(context.ShouldSerialize("version"))
			{
			    // Bind this property?
			    if(!obj.VersionKey.HasValue) {  } else 	context.JsonContext.WritePropertyUtil(w, "version", obj.VersionKey, context, false);


			}
			// sequence writes VersionSequence, a nullable long, only when it has a value.
			if(context.ShouldSerialize("sequence"))
			{
			    // Bind this property?
			    if(!obj.VersionSequence.HasValue) {  } else 	context.JsonContext.WritePropertyUtil(w, "sequence", obj.VersionSequence, context, false);


			}
			// Unlike the other time properties, CreationTime is written without any check, so a
			// requested creationTimeModel is always present.
			if(context.ShouldSerialize("creationTimeModel"))
			{
			    // Bind this property?
				context.JsonContext.WritePropertyUtil(w, "creationTimeModel", obj.CreationTime, context, false); // Always write this property

			}
			// creationTime is the string CreationTimeXml, so one creation time can appear both as
			// creationTimeModel and as creationTime text.
			if(context.ShouldSerialize("creationTime"))
			{
			    // Bind this property?
			    if(obj.CreationTimeXml == null) {  } else 	context.JsonContext.WritePropertyUtil(w, "creationTime", obj.CreationTimeXml, context, false);


			}
			// Unlike creationTimeModel, this is guarded by HasValue, so an entity with no
			// ObsoletionTime writes no obsoletionTimeModel.
			if(context.ShouldSerialize("obsoletionTimeModel"))
			{
			    // Bind this property?
			    if(!obj.ObsoletionTime.HasValue) {  } else 	context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", obj.ObsoletionTime, context, false);


			}
			// obsoletionTime is the string ObsoletionTimeXml, omitted when null.
			if(context.ShouldSerialize("obsoletionTime"))
			{
			    // Bind this property?
			    if(obj.ObsoletionTimeXml == null) {  } else 	context.JsonContext.WritePropertyUtil(w, "obsoletionTime", obj.ObsoletionTimeXml, context, false);


			}
			if(context.ShouldSerialize("createdByModel"))
			{
			    // Bind this property?
			    if(obj.CreatedBy == null)
			    {
			        if(obj.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", obj.Key)) 
			        {
			            // CreatedBy is loaded as a SecurityProvenance when CreatedByKey is set and
			            // force-load is allowed, and the result replaces the entity's null
			            // CreatedBy.
			            var loaded = obj.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("CreatedBy", false, null); // If fold up doesn't contain the key then we need a lookup
			            if(loaded != null)
			            {
			                obj.CreatedBy = loaded;
			                context.JsonContext.WritePropertyUtil(w, "createdByModel", obj.CreatedBy, context, false);
			            }
			            else
			                context.RegisterMissTarget("createdByModel", obj.Key.GetValueOrDefault());
			        }
			    }
			    else
			        context.JsonContext.WritePropertyUtil(w, "createdByModel", obj.CreatedBy, context, false);

			}
			// Uses ObsoletedByKey and the same SecurityProvenance load; an entity without that key
			// writes nothing here.
			if(context.ShouldSerialize("obsoletedByModel"))
			{
			    // Bind this property?
			    if(obj.ObsoletedBy == null)
			    {
			        if(obj.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", obj.Key)) 
			        {
			            var loaded = obj.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("ObsoletedBy", false, null); // If fold up doesn't contain the key then we need a lookup
			            if(loaded != null)
			            {
			                obj.ObsoletedBy = loaded;
			                context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", obj.ObsoletedBy, context, false);
			            }
			            else
			                context.RegisterMissTarget("obsoletedByModel", obj.Key.GetValueOrDefault());
			        }
			    }
			    else
			        context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", obj.ObsoletedBy, context, false);

			}
			// createdBy writes only CreatedByKey, apart from the Model block above.
			if(context.ShouldSerialize("createdBy"))
			{
			    // Bind this property?
			    if(!obj.CreatedByKey.HasValue) {  } else 	context.JsonContext.WritePropertyUtil(w, "createdBy", obj.CreatedByKey, context, false);


			}
			// obsoletedBy writes only ObsoletedByKey.
			if(context.ShouldSerialize("obsoletedBy"))
			{
			    // Bind this property?
			    if(!obj.ObsoletedByKey.HasValue) {  } else 	context.JsonContext.WritePropertyUtil(w, "obsoletedBy", obj.ObsoletedByKey, context, false);


			}
			// id writes the entity's own Key, the same key that every collection load and every
			// miss above used.
			if(context.ShouldSerialize("id"))
			{
			    // Bind this property?
			    if(!obj.Key.HasValue) {  } else 	context.JsonContext.WritePropertyUtil(w, "id", obj.Key, context, false);


			}
			// BatchOperation is written with no check, so operation is present whenever the
			// context asks for it.
			if(context.ShouldSerialize("operation"))
			{
			    // Bind this property?
				context.JsonContext.WritePropertyUtil(w, "operation", obj.BatchOperation, context, false); // Always write this property

			}
		}

        /// <summary>
        /// Model serialization binder
        /// </summary>
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();
                
        
		/// <summary>
		/// Deserialize the specified object
		/// </summary>
		public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
		{
			// Properties missing from the JSON keep whatever the UserEntity constructor gives
			// them.
			var retVal = new TormeRo.Core.Model.Entities.UserEntity();
			// startDepth is the depth at which this object's closing brace will be reported. If
			// the reader is on the opening brace at depth 2, the closing brace also has depth 2.
			var startDepth = r.Depth;
			// If the reader is already on a token inside the object, that token is one level
			// deeper than the braces, so one is subtracted: a token at depth 3 gives startDepth 2.
			if(r.TokenType != JsonToken.StartObject)
				startDepth--;
			// tUnkResult is shared by every case and overwritten by each read, so it only ever
			// holds the value of the property being handled.
			object tUnkResult = null;
			// Each pass reads one token at this object's level. Every case consumes its property's
			// value, so the next Read lands on the following name or the closing brace. If the
			// input ends first, the loop exits.
			while(r.Read())
			{
				switch(r.TokenType)
				{
					case JsonToken.PropertyName:
						// Names are matched exactly, case included, against the same strings
						// Serialize writes; any unmatched name goes to default.
						switch(r.Value as string)
						{
							
							case "$type":
								// ReadAsString moves onto the $type value, and the binder resolves
								// that name together with the model assembly name passed here.
								var type = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
								// When $type names another type, the formatter that JsonContext
								// returns for it reads the rest of the object, and its result is
								// returned at once. Nothing already set on retVal is kept.
								if(type != typeof(TormeRo.Core.Model.Entities.UserEntity))
									return (TormeRo.Core.Model.Entities.UserEntity)context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
								// When $type names UserEntity itself, reading simply goes on with
								// the next property.
								break;
							case "securityUserModel":
								// Read moves from the property name to the first token of its
								// value, which is where ReadElementUtil starts.
								r.Read();
								// The child context is built from the JSON name, the shared
								// JsonContext, retVal as the object being filled and the current
								// context as its enclosing context.
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityUser), new JsonSerializationContext("securityUserModel", context.JsonContext, retVal, context));
								// A null result, such as from a JSON null, skips the assignment,
								// so a null in the input never clears a value.
								if(tUnkResult != null)
									retVal.SecurityUser = (TormeRo.Core.Model.Security.SecurityUser)tUnkResult;
								break;
							case "securityUser":
								r.Read();
								// Guid keys are requested as Guid? and cast back to Guid? for the
								// key property.
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("securityUser", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.SecurityUserKey = (Guid?)tUnkResult;
								break;
							case "dateOfBirthPrecision":
								r.Read();
								// Precision values are read as nullable DatePrecision.
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.DatePrecision?), new JsonSerializationContext("dateOfBirthPrecision", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.DateOfBirthPrecision = (TormeRo.Core.Model.DataTypes.DatePrecision?)tUnkResult;
								break;
							case "genderConcept":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("genderConcept", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.GenderConceptKey = (Guid?)tUnkResult;
								break;
							case "genderConceptModel":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("genderConceptModel", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.GenderConcept = (TormeRo.Core.Model.DataTypes.Concept)tUnkResult;
								break;
							case "dateOfBirth":
								r.Read();
								// Date strings are read as plain String into the Xml properties;
								// this method does no date parsing itself.
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("dateOfBirth", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.DateOfBirthXml = (String)tUnkResult;
								break;
							case "language":
								r.Read();
								// Collections are read as a List of the item type, and the list
								// returned replaces the entity's list as a whole.
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Entities.PersonLanguageCommunication>), new JsonSerializationContext("language", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.LanguageCommunication = (List<TormeRo.Core.Model.Entities.PersonLanguageCommunication>)tUnkResult;
								break;
							case "occupation":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("occupation", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.OccupationKey = (Guid?)tUnkResult;
								break;
							case "occupationModel":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("occupationModel", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.Occupation = (TormeRo.Core.Model.DataTypes.Concept)tUnkResult;
								break;
							case "maritalStatusModel":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("maritalStatusModel", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.MaritalStatus = (TormeRo.Core.Model.DataTypes.Concept)tUnkResult;
								break;
							case "maritalStatus":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("maritalStatus", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.MaritalStatusKey = (Guid?)tUnkResult;
								break;
							case "deceasedDate":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("deceasedDate", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.DeceasedDateXml = (String)tUnkResult;
								break;
							case "deceasedDatePrecision":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.DatePrecision?), new JsonSerializationContext("deceasedDatePrecision", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.DeceasedDatePrecision = (TormeRo.Core.Model.DataTypes.DatePrecision?)tUnkResult;
								break;
							case "vipStatus":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("vipStatus", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.VipStatusKey = (Guid?)tUnkResult;
								break;
							case "vipStatusModel":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("vipStatusModel", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.VipStatus = (TormeRo.Core.Model.DataTypes.Concept)tUnkResult;
								break;
							case "nationality":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("nationality", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.NationalityKey = (Guid?)tUnkResult;
								break;
							case "nationalityModel":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("nationalityModel", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.Nationality = (TormeRo.Core.Model.DataTypes.Concept)tUnkResult;
								break;
							case "address":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Entities.EntityAddress>), new JsonSerializationContext("address", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.Addresses = (List<TormeRo.Core.Model.Entities.EntityAddress>)tUnkResult;
								break;
							case "classConceptModel":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("classConceptModel", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.ClassConcept = (TormeRo.Core.Model.DataTypes.Concept)tUnkResult;
								break;
							case "classConcept":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("classConcept", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.ClassConceptKey = (Guid?)tUnkResult;
								break;
							case "creationActModel":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Acts.Act), new JsonSerializationContext("creationActModel", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.CreationAct = (TormeRo.Core.Model.Acts.Act)tUnkResult;
								break;
							case "creationAct":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("creationAct", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.CreationActKey = (Guid?)tUnkResult;
								break;
							case "determinerConceptModel":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("determinerConceptModel", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.DeterminerConcept = (TormeRo.Core.Model.DataTypes.Concept)tUnkResult;
								break;
							case "determinerConcept":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("determinerConcept", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.DeterminerConceptKey = (Guid?)tUnkResult;
								break;
							case "extension":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.DataTypes.EntityExtension>), new JsonSerializationContext("extension", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.Extensions = (List<TormeRo.Core.Model.DataTypes.EntityExtension>)tUnkResult;
								break;
							case "identifier":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.DataTypes.EntityIdentifier>), new JsonSerializationContext("identifier", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.Identifiers = (List<TormeRo.Core.Model.DataTypes.EntityIdentifier>)tUnkResult;
								break;
							case "name":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Entities.EntityName>), new JsonSerializationContext("name", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.Names = (List<TormeRo.Core.Model.Entities.EntityName>)tUnkResult;
								break;
							case "note":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.DataTypes.EntityNote>), new JsonSerializationContext("note", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.Notes = (List<TormeRo.Core.Model.DataTypes.EntityNote>)tUnkResult;
								break;
							case "participation":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Acts.ActParticipation>), new JsonSerializationContext("participation", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.Participations = (List<TormeRo.Core.Model.Acts.ActParticipation>)tUnkResult;
								break;
							case "relationship":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Entities.EntityRelationship>), new JsonSerializationContext("relationship", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.Relationships = (List<TormeRo.Core.Model.Entities.EntityRelationship>)tUnkResult;
								break;
							case "statusConceptModel":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("statusConceptModel", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.StatusConcept = (TormeRo.Core.Model.DataTypes.Concept)tUnkResult;
								break;
							case "statusConcept":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("statusConcept", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.StatusConceptKey = (Guid?)tUnkResult;
								break;
							case "tag":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.DataTypes.EntityTag>), new JsonSerializationContext("tag", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.Tags = (List<TormeRo.Core.Model.DataTypes.EntityTag>)tUnkResult;
								break;
							case "telecom":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Entities.EntityTelecomAddress>), new JsonSerializationContext("telecom", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.Telecoms = (List<TormeRo.Core.Model.Entities.EntityTelecomAddress>)tUnkResult;
								break;
							case "template":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("template", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.TemplateKey = (Guid?)tUnkResult;
								break;
							case "templateModel":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.TemplateDefinition), new JsonSerializationContext("templateModel", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.Template = (TormeRo.Core.Model.DataTypes.TemplateDefinition)tUnkResult;
								break;
							case "typeConceptModel":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("typeConceptModel", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.TypeConcept = (TormeRo.Core.Model.DataTypes.Concept)tUnkResult;
								break;
							case "typeConcept":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("typeConcept", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.TypeConceptKey = (Guid?)tUnkResult;
								break;
							case "policy":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Security.SecurityPolicyInstance>), new JsonSerializationContext("policy", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.Policies = (List<TormeRo.Core.Model.Security.SecurityPolicyInstance>)tUnkResult;
								break;
							case "geo":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.GeoTag), new JsonSerializationContext("geo", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.GeoTag = (TormeRo.Core.Model.DataTypes.GeoTag)tUnkResult;
								break;
							case "previousVersion":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("previousVersion", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.PreviousVersionKey = (Guid?)tUnkResult;
								break;
							case "version":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("version", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.VersionKey = (Guid?)tUnkResult;
								break;
							case "sequence":
								r.Read();
								// sequence is read as a nullable long into VersionSequence.
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(long?), new JsonSerializationContext("sequence", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.VersionSequence = (long?)tUnkResult;
								break;
							case "creationTimeModel":
								r.Read();
								// Read as DateTimeOffset; a null result leaves CreationTime
								// unchanged.
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.CreationTime = (DateTimeOffset)tUnkResult;
								break;
							case "creationTime":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.CreationTimeXml = (String)tUnkResult;
								break;
							case "obsoletionTimeModel":
								r.Read();
								// Read as DateTimeOffset?, so a present value sets ObsoletionTime
								// and a null result leaves it as it was.
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.ObsoletionTime = (DateTimeOffset?)tUnkResult;
								break;
							case "obsoletionTime":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.ObsoletionTimeXml = (String)tUnkResult;
								break;
							case "createdByModel":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.CreatedBy = (TormeRo.Core.Model.Security.SecurityProvenance)tUnkResult;
								break;
							case "obsoletedByModel":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.ObsoletedBy = (TormeRo.Core.Model.Security.SecurityProvenance)tUnkResult;
								break;
							case "createdBy":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.CreatedByKey = (Guid?)tUnkResult;
								break;
							case "obsoletedBy":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.ObsoletedByKey = (Guid?)tUnkResult;
								break;
							case "id":
								r.Read();
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
								// id sets the entity's own Key.
								if(tUnkResult != null)
									retVal.Key = (Guid?)tUnkResult;
								break;
							case "operation":
								r.Read();
								// operation is read as a BatchOperationType and assigned only when
								// not null.
								tUnkResult = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
								if(tUnkResult != null)
									retVal.BatchOperation = (TormeRo.Core.Model.DataTypes.BatchOperationType)tUnkResult;
								break;
							default:
								// Skip on a property name reads past that property's whole value,
								// including any nested object or array, so unknown properties are
								// ignored and the token walk stays in step.
								r.Skip();
								break;
						}
						// Leaves the token switch once a property is handled and returns to the
						// loop for the next token.
						break;
					case JsonToken.EndObject:
                        // An EndObject at startDepth closes this entity and returns it; one at any
                        // other depth means the nesting does not match, and it is rejected as
                        // invalid JSON.
                        if (r.Depth == startDepth)
                            return retVal;
                        else
                            throw new JsonSerializationException("JSON in invalid state");
					default:
						// Any other token where a property name is expected, such as a bare value
						// left unread, is rejected.
						throw new JsonSerializationException("JSON in invalid state");
				}
			}
            // Reached only when Read returns false before the closing brace, that is when the
            // input runs out; the entity built so far is returned.
            return retVal;
		}

        /// <summary>
        /// Can't convert to simple value
        /// </summary>
        public object FromSimpleValue(object o)
        {
            // Returns null for any input, so this formatter offers no conversion from a simple
            // value.
            return null;
        }

        /// <summary>
        /// Can't convert to simple value
        /// </summary>
        public object GetSimpleValue(object o)
        {
            // Likewise returns null for every object, so no UserEntity has a simple-value form
            // here.
            return null;
        }
    }
}
