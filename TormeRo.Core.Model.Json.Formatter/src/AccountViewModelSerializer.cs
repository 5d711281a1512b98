/*
 * Converts Account objects to and from JSON property streams for a view-model serializer, matching
 * properties by fixed JSON names in both directions. Serialize writes each property that the
 * context's ShouldSerialize filter allows. Keys are written only when set. For related objects and
 * collections it either writes what the instance already holds or, when the context approves force
 * loading, fetches the value through LoadProperty or LoadCollection, stores it on the instance and
 * records a miss when nothing comes back. Deserialize fills a fresh Account from property-name
 * tokens until the object's closing brace, and hands off to another formatter when a $type token
 * names a different type. The binder field is shared by every Deserialize call on one formatter
 * instance and is used only to resolve $type.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json.Serialization;
using TormeRo.Core.Model;
using TormeRo.Core.Model.Acts;
using TormeRo.Core.Model.Collection;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Entities;
using TormeRo.Core.Model.Interfaces;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace TormeRo.Core.Model.Json.Formatter
{
	/// <summary>
	/// Represents a type formatter for <see cref="Account"/>
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class AccountViewModelSerializer : IJsonViewModelTypeFormatter
	{
		/// <summary>
		/// Gets the type that this formatter handles
		/// </summary>
		public Type HandlesType => typeof(Account);

		/// <summary>
		/// Serialize the instance
		/// </summary>
		public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
		{
            // A null instance is rejected before the cast, so the caller gets an
            // ArgumentNullException naming the argument instead of a failure further down.
            if (o == null)
                throw new ArgumentNullException(nameof(o));
            // Any object that is an Account or derives from it passes the cast. Anything else
            // raises InvalidCastException, which is rewrapped as an ArgumentException naming the
            // supplied and expected types, with the cast failure kept as the inner exception.
            Account instance = null;
            try { instance = (Account)o; }
            catch (Exception e) { throw new ArgumentException(string.Format("Invalid type {0} provided, expected {1}", o.GetType(), typeof(Account)), e); }
			// Properties are written in a fixed order and no start or end object tokens are
			// written here, so the enclosing object must already be open on the writer. Every
			// block first asks the context whether its JSON name is wanted. Balance has no
			// presence check and is written whenever allowed, zero included.
			if(context.ShouldSerialize("balance")) {
				context.JsonContext.WritePropertyUtil(w, "balance", instance.Balance, context, false); 
			}
			// The bare key is skipped when unset, so a missing currency produces no property at
			// all rather than a JSON null.
			if(context.ShouldSerialize("currency")) {
				if (instance.CurrencyKey.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "currency", instance.CurrencyKey, context, false); 
			}
			// The model form of a reference follows one pattern, reused below for template, the
			// six concept references and the two provenance references. An object already attached
			// is written as is. Otherwise LoadProperty fetches it, but only when the foreign key
			// is set and the context approves force loading for this instance key. A found object
			// is stored back on the instance, so serializing changes the Account and later passes
			// see it attached. A null result records a miss for this JSON name and instance key,
			// and nothing is written.
			if(context.ShouldSerialize("currencyModel")) {
				if (instance.Currency == null) 
				{
					// Force loading
					if (instance.CurrencyKey.HasValue && context.ShouldForceLoad("currencyModel", instance.Key))
					{
						// The literal passed to LoadProperty is the Account property name
						// ("Currency"), not the JSON name ("currencyModel"); keep it in step with
						// the property if either is renamed.
						var value = instance.LoadProperty<Concept>("Currency");
						if (value != null)
						{
							instance.Currency = value;
							// The write uses the reference just stored on the instance, so the
							// output and the instance agree on the loaded object.
							context.JsonContext.WritePropertyUtil(w, "currencyModel", instance.Currency, context, false);
						}
						else
							context.RegisterMissTarget("currencyModel", instance.Key.GetValueOrDefault());
					}
				}
				// Emit value
				else
					context.JsonContext.WritePropertyUtil(w, "currencyModel", instance.Currency, context, false); 
			}
			// MinBalance is nullable and omitted when null, while MaxBalance below is written
			// without a presence check, so the output can carry maxBalance without minBalance.
			if(context.ShouldSerialize("minBalance")) {
				if (instance.MinBalance.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "minBalance", instance.MinBalance, context, false); 
			}
			if(context.ShouldSerialize("maxBalance")) {
				context.JsonContext.WritePropertyUtil(w, "maxBalance", instance.MaxBalance, context, false); 
			}
			// IsNegated is written whenever allowed, so a false value still appears in the output.
			if(context.ShouldSerialize("isNegated")) {
				context.JsonContext.WritePropertyUtil(w, "isNegated", instance.IsNegated, context, false); 
			}
			// The template key is emitted only when set, independently of whether templateModel
			// below is written.
			if(context.ShouldSerialize("template")) {
				if (instance.TemplateKey.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "template", instance.TemplateKey, context, false); 
			}
			// Same load-or-miss flow as currencyModel, with TemplateDefinition as the loaded type
			// and TemplateKey as the gate.
			if(context.ShouldSerialize("templateModel")) {
				if (instance.Template == null) 
				{
					// Force loading
					if (instance.TemplateKey.HasValue && context.ShouldForceLoad("templateModel", instance.Key))
					{
						// The literal "Template" names the Account property to load and must match
						// it exactly.
						var value = instance.LoadProperty<TemplateDefinition>("Template");
						if (value != null)
						{
							instance.Template = value;
							context.JsonContext.WritePropertyUtil(w, "templateModel", instance.Template, context, false);
						}
						else
							context.RegisterMissTarget("templateModel", instance.Key.GetValueOrDefault());
					}
				}
				// Emit value
				else
					context.JsonContext.WritePropertyUtil(w, "templateModel", instance.Template, context, false); 
			}
			// The act, start and stop times are written only in their Xml string form and are
			// skipped when that string is null. No DateTimeOffset form is written for these three.
			if(context.ShouldSerialize("actTime")) {
				if (instance.ActTimeXml != null) 
					context.JsonContext.WritePropertyUtil(w, "actTime", instance.ActTimeXml, context, false); 
			}
			if(context.ShouldSerialize("startTime")) {
				if (instance.StartTimeXml != null) 
					context.JsonContext.WritePropertyUtil(w, "startTime", instance.StartTimeXml, context, false); 
			}
			if(context.ShouldSerialize("stopTime")) {
				if (instance.StopTimeXml != null) 
					context.JsonContext.WritePropertyUtil(w, "stopTime", instance.StopTimeXml, context, false); 
			}
			// Each concept key is emitted only when set. The matching ...Model blocks further down
			// can also emit the expanded concept, so one payload may carry both the key and the
			// full object for the same reference.
			if(context.ShouldSerialize("classConcept")) {
				if (instance.ClassConceptKey.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "classConcept", instance.ClassConceptKey, context, false); 
			}
			if(context.ShouldSerialize("moodConcept")) {
				if (instance.MoodConceptKey.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "moodConcept", instance.MoodConceptKey, context, false); 
			}
			if(context.ShouldSerialize("reasonConcept")) {
				if (instance.ReasonConceptKey.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "reasonConcept", instance.ReasonConceptKey, context, false); 
			}
			// The JSON name obsoletionReason carries ObsoletionReasonKey, while the model form
			// further down loads the differently named ObsoletionReasonConcept property.
			if(context.ShouldSerialize("obsoletionReason")) {
				if (instance.ObsoletionReasonKey.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "obsoletionReason", instance.ObsoletionReasonKey, context, false); 
			}
			if(context.ShouldSerialize("statusConcept")) {
				if (instance.StatusConceptKey.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "statusConcept", instance.StatusConceptKey, context, false); 
			}
			if(context.ShouldSerialize("typeConcept")) {
				if (instance.TypeConceptKey.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "typeConcept", instance.TypeConceptKey, context, false); 
			}
			// Concept models repeat the currency load-or-miss pattern. Each block stands alone, so
			// a failed load records a miss only for its own property and the remaining blocks
			// still run.
			if(context.ShouldSerialize("classConceptModel")) {
				if (instance.ClassConcept == null) 
				{
					// Force loading
					if (instance.ClassConceptKey.HasValue && context.ShouldForceLoad("classConceptModel", instance.Key))
					{
						// The literal "ClassConcept" names the Account property to load; the
						// loaded object is typed as Concept.
						var value = instance.LoadProperty<Concept>("ClassConcept");
						if (value != null)
						{
							instance.ClassConcept = value;
							context.JsonContext.WritePropertyUtil(w, "classConceptModel", instance.ClassConcept, context, false);
						}
						else
							context.RegisterMissTarget("classConceptModel", instance.Key.GetValueOrDefault());
					}
				}
				// Emit value
				else
					context.JsonContext.WritePropertyUtil(w, "classConceptModel", instance.ClassConcept, context, false); 
			}
			// Mood concept: same flow, gated on MoodConceptKey.
			if(context.ShouldSerialize("moodConceptModel")) {
				if (instance.MoodConcept == null) 
				{
					// Force loading
					if (instance.MoodConceptKey.HasValue && context.ShouldForceLoad("moodConceptModel", instance.Key))
					{
						var value = instance.LoadProperty<Concept>("MoodConcept");
						if (value != null)
						{
							instance.MoodConcept = value;
							context.JsonContext.WritePropertyUtil(w, "moodConceptModel", instance.MoodConcept, context, false);
						}
						else
							context.RegisterMissTarget("moodConceptModel", instance.Key.GetValueOrDefault());
					}
				}
				// Emit value
				else
					context.JsonContext.WritePropertyUtil(w, "moodConceptModel", instance.MoodConcept, context, false); 
			}
			// Reason concept: same flow, gated on ReasonConceptKey.
			if(context.ShouldSerialize("reasonConceptModel")) {
				if (instance.ReasonConcept == null) 
				{
					// Force loading
					if (instance.ReasonConceptKey.HasValue && context.ShouldForceLoad("reasonConceptModel", instance.Key))
					{
						var value = instance.LoadProperty<Concept>("ReasonConcept");
						if (value != null)
						{
							instance.ReasonConcept = value;
							context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", instance.ReasonConcept, context, false);
						}
						else
							context.RegisterMissTarget("reasonConceptModel", instance.Key.GetValueOrDefault());
					}
				}
				// Emit value
				else
					context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", instance.ReasonConcept, context, false); 
			}
			if(context.ShouldSerialize("obsoletionReasonModel")) {
				// Here the instance property is ObsoletionReasonConcept, the gate is
				// ObsoletionReasonKey and the JSON name is obsoletionReasonModel. All three must
				// stay aligned with the matching case in Deserialize.
				if (instance.ObsoletionReasonConcept == null) 
				{
					// Force loading
					if (instance.ObsoletionReasonKey.HasValue && context.ShouldForceLoad("obsoletionReasonModel", instance.Key))
					{
						var value = instance.LoadProperty<Concept>("ObsoletionReasonConcept");
						if (value != null)
						{
							instance.ObsoletionReasonConcept = value;
							context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", instance.ObsoletionReasonConcept, context, false);
						}
						else
							context.RegisterMissTarget("obsoletionReasonModel", instance.Key.GetValueOrDefault());
					}
				}
				// Emit value
				else
					context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", instance.ObsoletionReasonConcept, context, false); 
			}
			// Status concept: same flow, gated on StatusConceptKey.
			if(context.ShouldSerialize("statusConceptModel")) {
				if (instance.StatusConcept == null) 
				{
					// Force loading
					if (instance.StatusConceptKey.HasValue && context.ShouldForceLoad("statusConceptModel", instance.Key))
					{
						var value = instance.LoadProperty<Concept>("StatusConcept");
						if (value != null)
						{
							instance.StatusConcept = value;
							context.JsonContext.WritePropertyUtil(w, "statusConceptModel", instance.StatusConcept, context, false);
						}
						else
							context.RegisterMissTarget("statusConceptModel", instance.Key.GetValueOrDefault());
					}
				}
				// Emit value
				else
					context.JsonContext.WritePropertyUtil(w, "statusConceptModel", instance.StatusConcept, context, false); 
			}
			// Type concept: same flow, gated on TypeConceptKey.
			if(context.ShouldSerialize("typeConceptModel")) {
				if (instance.TypeConcept == null) 
				{
					// Force loading
					if (instance.TypeConceptKey.HasValue && context.ShouldForceLoad("typeConceptModel", instance.Key))
					{
						var value = instance.LoadProperty<Concept>("TypeConcept");
						if (value != null)
						{
							instance.TypeConcept = value;
							context.JsonContext.WritePropertyUtil(w, "typeConceptModel", instance.TypeConcept, context, false);
						}
						else
							context.RegisterMissTarget("typeConceptModel", instance.Key.GetValueOrDefault());
					}
				}
				// Emit value
				else
					context.JsonContext.WritePropertyUtil(w, "typeConceptModel", instance.TypeConcept, context, false); 
			}
			// Collections differ from single references in three ways. A null list and an empty
			// list are both treated as absent. Force loading is gated on the Account's own Key
			// rather than a foreign key. An empty loaded result counts as a miss. Example:
			// Identifiers is empty, Key is set and force loading is approved. If LoadCollection
			// yields nothing, a miss is recorded for "identifier" and nothing is written. If it
			// yields two identifiers, that list replaces Identifiers and is written.
			if(context.ShouldSerialize("identifier")) {
				if(instance.Identifiers == null || instance.Identifiers.Count == 0) 
				{
					// Force loading
					if (instance.Key.HasValue && context.ShouldForceLoad("identifier", instance.Key))
					{
						// ToList runs the load once, so the Count test, the stored list and the
						// written list all see the same items.
						var value = instance.LoadCollection<ActIdentifier>("Identifiers").ToList();
						if (value.Count > 0)
						{
							instance.Identifiers = value;
							context.JsonContext.WritePropertyUtil(w, "identifier", instance.Identifiers, context, false);
						}
						else
							context.RegisterMissTarget("identifier", instance.Key.GetValueOrDefault());
					}
				}
				// Emit value
				else
					context.JsonContext.WritePropertyUtil(w, "identifier", instance.Identifiers, context, false); 
			}
			// An empty Relationships list cannot be told apart from an unloaded one here. When
			// force loading is approved, the loaded relationships replace it and are written.
			if(context.ShouldSerialize("relationship")) {
				if(instance.Relationships == null || instance.Relationships.Count == 0) 
				{
					// Force loading
					if (instance.Key.HasValue && context.ShouldForceLoad("relationship", instance.Key))
					{
						var value = instance.LoadCollection<ActRelationship>("Relationships").ToList();
						if (value.Count > 0)
						{
							instance.Relationships = value;
							context.JsonContext.WritePropertyUtil(w, "relationship", instance.Relationships, context, false);
						}
						else
							context.RegisterMissTarget("relationship", instance.Key.GetValueOrDefault());
					}
				}
				// Emit value
				else
					context.JsonContext.WritePropertyUtil(w, "relationship", instance.Relationships, context, false); 
			}
			// Policies follow the identifier flow, with SecurityPolicyInstance named through its
			// full namespace.
			if(context.ShouldSerialize("policy")) {
				if(instance.Policies == null || instance.Policies.Count == 0) 
				{
					// Force loading
					if (instance.Key.HasValue && context.ShouldForceLoad("policy", instance.Key))
					{
						var value = instance.LoadCollection<Core.Model.Security.SecurityPolicyInstance>("Policies").ToList();
						if (value.Count > 0)
						{
							instance.Policies = value;
							context.JsonContext.WritePropertyUtil(w, "policy", instance.Policies, context, false);
						}
						else
							context.RegisterMissTarget("policy", instance.Key.GetValueOrDefault());
					}
				}
				// Emit value
				else
					context.JsonContext.WritePropertyUtil(w, "policy", instance.Policies, context, false); 
			}
			// Extensions follow the identifier flow. The miss is recorded under the JSON name
			// "extension", the same name ShouldForceLoad was asked about.
			if(context.ShouldSerialize("extension")) {
				if(instance.Extensions == null || instance.Extensions.Count == 0) 
				{
					// Force loading
					if (instance.Key.HasValue && context.ShouldForceLoad("extension", instance.Key))
					{
						var value = instance.LoadCollection<ActExtension>("Extensions").ToList();
						if (value.Count > 0)
						{
							instance.Extensions = value;
							context.JsonContext.WritePropertyUtil(w, "extension", instance.Extensions, context, false);
						}
						else
							context.RegisterMissTarget("extension", instance.Key.GetValueOrDefault());
					}
				}
				// Emit value
				else
					context.JsonContext.WritePropertyUtil(w, "extension", instance.Extensions, context, false); 
			}
			// Notes follow the identifier flow under the JSON name "note".
			if(context.ShouldSerialize("note")) {
				if(instance.Notes == null || instance.Notes.Count == 0) 
				{
					// Force loading
					if (instance.Key.HasValue && context.ShouldForceLoad("note", instance.Key))
					{
						var value = instance.LoadCollection<ActNote>("Notes").ToList();
						if (value.Count > 0)
						{
							instance.Notes = value;
							context.JsonContext.WritePropertyUtil(w, "note", instance.Notes, context, false);
						}
						else
							context.RegisterMissTarget("note", instance.Key.GetValueOrDefault());
					}
				}
				// Emit value
				else
					context.JsonContext.WritePropertyUtil(w, "note", instance.Notes, context, false); 
			}
			// Tags follow the identifier flow under the JSON name "tag".
			if(context.ShouldSerialize("tag")) {
				if(instance.Tags == null || instance.Tags.Count == 0) 
				{
					// Force loading
					if (instance.Key.HasValue && context.ShouldForceLoad("tag", instance.Key))
					{
						var value = instance.LoadCollection<ActTag>("Tags").ToList();
						if (value.Count > 0)
						{
							instance.Tags = value;
							context.JsonContext.WritePropertyUtil(w, "tag", instance.Tags, context, false);
						}
						else
							context.RegisterMissTarget("tag", instance.Key.GetValueOrDefault());
					}
				}
				// Emit value
				else
					context.JsonContext.WritePropertyUtil(w, "tag", instance.Tags, context, false); 
			}
			// Protocols follow the identifier flow under the JSON name "protocol".
			if(context.ShouldSerialize("protocol")) {
				if(instance.Protocols == null || instance.Protocols.Count == 0) 
				{
					// Force loading
					if (instance.Key.HasValue && context.ShouldForceLoad("protocol", instance.Key))
					{
						var value = instance.LoadCollection<ActProtocol>("Protocols").ToList();
						if (value.Count > 0)
						{
							instance.Protocols = value;
							context.JsonContext.WritePropertyUtil(w, "protocol", instance.Protocols, context, false);
						}
						else
							context.RegisterMissTarget("protocol", instance.Key.GetValueOrDefault());
					}
				}
				// Emit value
				else
					context.JsonContext.WritePropertyUtil(w, "protocol", instance.Protocols, context, false); 
			}
			// Participations are the last collection; the output lists every collection after the
			// concept models and before geo.
			if(context.ShouldSerialize("participation")) {
				if(instance.Participations == null || instance.Participations.Count == 0) 
				{
					// Force loading
					if (instance.Key.HasValue && context.ShouldForceLoad("participation", instance.Key))
					{
						var value = instance.LoadCollection<ActParticipation>("Participations").ToList();
						if (value.Count > 0)
						{
							instance.Participations = value;
							context.JsonContext.WritePropertyUtil(w, "participation", instance.Participations, context, false);
						}
						else
							context.RegisterMissTarget("participation", instance.Key.GetValueOrDefault());
					}
				}
				// Emit value
				else
					context.JsonContext.WritePropertyUtil(w, "participation", instance.Participations, context, false); 
			}
			// GeoTag is written directly when present. It has no key form and no force loading.
			if(context.ShouldSerialize("geo")) {
				if (instance.GeoTag != null) 
					context.JsonContext.WritePropertyUtil(w, "geo", instance.GeoTag, context, false); 
			}
			// The version metadata (previous version key, version key and sequence number) is each
			// omitted when unset.
			if(context.ShouldSerialize("previousVersion")) {
				if (instance.PreviousVersionKey.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "previousVersion", instance.PreviousVersionKey, context, false); 
			}
			if(context.ShouldSerialize("version")) {
				if (instance.VersionKey.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "version", instance.VersionKey, context, false); 
			}
			if(context.ShouldSerialize("sequence")) {
				if (instance.VersionSequence.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "sequence", instance.VersionSequence, context, false); 
			}
			// creationTimeModel writes the DateTimeOffset and creationTime writes the Xml string.
			// With both allowed, the same moment appears in two encodings. The model form has no
			// presence check, while the Xml form is skipped when null.
			if(context.ShouldSerialize("creationTimeModel")) {
				context.JsonContext.WritePropertyUtil(w, "creationTimeModel", instance.CreationTime, context, false); 
			}
			if(context.ShouldSerialize("creationTime")) {
				if (instance.CreationTimeXml != null) 
					context.JsonContext.WritePropertyUtil(w, "creationTime", instance.CreationTimeXml, context, false); 
			}
			// ObsoletionTime is nullable, so unlike creation time either or both of its forms can
			// be absent.
			if(context.ShouldSerialize("obsoletionTimeModel")) {
				if (instance.ObsoletionTime.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", instance.ObsoletionTime, context, false); 
			}
			if(context.ShouldSerialize("obsoletionTime")) {
				if (instance.ObsoletionTimeXml != null) 
					context.JsonContext.WritePropertyUtil(w, "obsoletionTime", instance.ObsoletionTimeXml, context, false); 
			}
			// Provenance models use the currency pattern with SecurityProvenance as the loaded
			// type, gated on CreatedByKey here and on ObsoletedByKey in the next block.
			if(context.ShouldSerialize("createdByModel")) {
				if (instance.CreatedBy == null) 
				{
					// Force loading
					if (instance.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", instance.Key))
					{
						var value = instance.LoadProperty<Core.Model.Security.SecurityProvenance>("CreatedBy");
						if (value != null)
						{
							instance.CreatedBy = value;
							context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false);
						}
						else
							context.RegisterMissTarget("createdByModel", instance.Key.GetValueOrDefault());
					}
				}
				// Emit value
				else
					context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false); 
			}
			// The literal "ObsoletedBy" names the Account property to load; a miss is recorded
			// under obsoletedByModel.
			if(context.ShouldSerialize("obsoletedByModel")) {
				if (instance.ObsoletedBy == null) 
				{
					// Force loading
					if (instance.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", instance.Key))
					{
						var value = instance.LoadProperty<Core.Model.Security.SecurityProvenance>("ObsoletedBy");
						if (value != null)
						{
							instance.ObsoletedBy = value;
							context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false);
						}
						else
							context.RegisterMissTarget("obsoletedByModel", instance.Key.GetValueOrDefault());
					}
				}
				// Emit value
				else
					context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false); 
			}
			// The bare provenance keys follow their models, the reverse of the concept properties.
			// The order affects only property order in the output.
			if(context.ShouldSerialize("createdBy")) {
				if (instance.CreatedByKey.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "createdBy", instance.CreatedByKey, context, false); 
			}
			if(context.ShouldSerialize("obsoletedBy")) {
				if (instance.ObsoletedByKey.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "obsoletedBy", instance.ObsoletedByKey, context, false); 
			}
			// The instance key is written under "id" only when set. It is the same key passed to
			// ShouldForceLoad and RegisterMissTarget above.
			if(context.ShouldSerialize("id")) {
				if (instance.Key.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "id", instance.Key, context, false); 
			}
			// BatchOperation is written whenever allowed, with no presence check, so its default
			// value also appears.
			if(context.ShouldSerialize("operation")) {
				context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation, context, false); 
			}
		}

		/// <summary>
		/// De-serialize the object
		/// </summary>
		public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
		{
			// The Account is built in place. Properties absent from the JSON keep whatever values
			// the Account constructor gives them.
			Account retVal = new Account();
			// startDepth is the depth of the EndObject token that closes this object. Entered on
			// StartObject, the reader's depth already matches it. Entered from inside the object,
			// as after a $type hand-off where the reader sits on the $type value, the depth is one
			// greater and is reduced. Example: a top-level object starts at depth 0 and its
			// property values sit at depth 1, so a hand-off at depth 1 gives startDepth 0, the
			// depth of its EndObject.
			int startDepth = r.Depth;
			if (r.TokenType != JsonToken.StartObject) startDepth--;
			// tempObject is reused by every case, and each case overwrites it before testing it.
			object tempObject = null;
            // Each pass expects the next token to be a property name or the closing brace. This
            // relies on every case leaving the reader on the last token of the value it handled.
            while (r.Read())
            {
				switch(r.TokenType) {
					case JsonToken.PropertyName:
						// Names are compared case-sensitively against the literals Serialize
						// writes; any other name falls to the default case.
						switch (r.Value as string) 
						{
							// ReadAsString moves the reader onto the $type value, and the binder
							// resolves that name against the model assembly name given here.
							case "$type":
								var type = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
								// A $type naming Account changes nothing, and reading continues.
								// Any other type is handed to that type's formatter, which resumes
								// from the $type value and returns the whole object. Properties
								// read before $type are discarded in that case. The result is cast
								// to Account, so a bound type that is not an Account raises
								// InvalidCastException.
								if (type != typeof(Account))
								{
									var fmtr = context.JsonContext.GetFormatter(type);
									return (Account)fmtr.Deserialize(r, type, context);
								}
								break;
							case "balance":
								// Each case steps from the property name onto its value, then
								// passes the element reader a child context holding the JSON name,
								// the Account being built as owner, and the current context as
								// parent.
								r.Read(); // move to value
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(System.Decimal), new JsonSerializationContext("balance", context.JsonContext, retVal, context));
								// A null result leaves Balance untouched. This avoids unboxing
								// null into a decimal, which would throw.
								if (tempObject != null)
									retVal.Balance = (System.Decimal)tempObject;
								break;
							case "currency":
								r.Read(); // move to value
								// A null result is never assigned, so a later null cannot clear a
								// key set earlier in the same object. When a name appears twice,
								// the later non-null value wins.
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("currency", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.CurrencyKey = (System.Guid?)tempObject;
								break;
							case "currencyModel":
								r.Read(); // move to value
								// The key and the model of a reference are set independently. A
								// payload whose currency and currencyModel disagree is kept
								// exactly as given.
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("currencyModel", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.Currency = (TormeRo.Core.Model.DataTypes.Concept)tempObject;
								break;
							case "minBalance":
								r.Read(); // move to value
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(System.Decimal?), new JsonSerializationContext("minBalance", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.MinBalance = (System.Decimal?)tempObject;
								break;
							case "maxBalance":
								r.Read(); // move to value
								// MaxBalance is read as a plain decimal; the null check also
								// guards its unboxing.
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(System.Decimal), new JsonSerializationContext("maxBalance", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.MaxBalance = (System.Decimal)tempObject;
								break;
							case "isNegated":
								r.Read(); // move to value
								// IsNegated is read as a plain boolean; the null check also guards
								// its unboxing.
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(System.Boolean), new JsonSerializationContext("isNegated", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.IsNegated = (System.Boolean)tempObject;
								break;
							case "template":
								r.Read(); // move to value
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("template", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.TemplateKey = (System.Guid?)tempObject;
								break;
							case "templateModel":
								r.Read(); // move to value
								// Template is read as a full TemplateDefinition object, separately
								// from the template key.
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.TemplateDefinition), new JsonSerializationContext("templateModel", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.Template = (TormeRo.Core.Model.DataTypes.TemplateDefinition)tempObject;
								break;
							case "actTime":
								r.Read(); // move to value
								// The time properties are read as strings into the Xml properties,
								// matching the form Serialize writes.
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("actTime", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.ActTimeXml = (System.String)tempObject;
								break;
							case "startTime":
								r.Read(); // move to value
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("startTime", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.StartTimeXml = (System.String)tempObject;
								break;
							case "stopTime":
								r.Read(); // move to value
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("stopTime", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.StopTimeXml = (System.String)tempObject;
								break;
							case "classConcept":
								r.Read(); // move to value
								// Concept keys are read as nullable Guid and assigned only when a
								// value comes back.
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("classConcept", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.ClassConceptKey = (System.Guid?)tempObject;
								break;
							case "moodConcept":
								r.Read(); // move to value
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("moodConcept", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.MoodConceptKey = (System.Guid?)tempObject;
								break;
							case "reasonConcept":
								r.Read(); // move to value
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("reasonConcept", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.ReasonConceptKey = (System.Guid?)tempObject;
								break;
							case "obsoletionReason":
								r.Read(); // move to value
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("obsoletionReason", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.ObsoletionReasonKey = (System.Guid?)tempObject;
								break;
							case "statusConcept":
								r.Read(); // move to value
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("statusConcept", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.StatusConceptKey = (System.Guid?)tempObject;
								break;
							case "typeConcept":
								r.Read(); // move to value
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("typeConcept", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.TypeConceptKey = (System.Guid?)tempObject;
								break;
							case "classConceptModel":
								r.Read(); // move to value
								// Concept models are read as full Concept objects, in whatever
								// order they appear in the payload.
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("classConceptModel", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.ClassConcept = (TormeRo.Core.Model.DataTypes.Concept)tempObject;
								break;
							case "moodConceptModel":
								r.Read(); // move to value
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("moodConceptModel", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.MoodConcept = (TormeRo.Core.Model.DataTypes.Concept)tempObject;
								break;
							case "reasonConceptModel":
								r.Read(); // move to value
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("reasonConceptModel", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.ReasonConcept = (TormeRo.Core.Model.DataTypes.Concept)tempObject;
								break;
							case "obsoletionReasonModel":
								r.Read(); // move to value
								// obsoletionReasonModel fills ObsoletionReasonConcept, mirroring
								// the name mapping used in Serialize.
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("obsoletionReasonModel", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.ObsoletionReasonConcept = (TormeRo.Core.Model.DataTypes.Concept)tempObject;
								break;
							case "statusConceptModel":
								r.Read(); // move to value
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("statusConceptModel", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.StatusConcept = (TormeRo.Core.Model.DataTypes.Concept)tempObject;
								break;
							case "typeConceptModel":
								r.Read(); // move to value
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("typeConceptModel", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.TypeConcept = (TormeRo.Core.Model.DataTypes.Concept)tempObject;
								break;
							case "identifier":
								r.Read(); // move to value
								// Collections are read as List<T> and assigned whole, replacing
								// whatever list the new Account held.
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(List<ActIdentifier>), new JsonSerializationContext("identifier", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.Identifiers = (List<ActIdentifier>)tempObject;
								break;
							case "relationship":
								r.Read(); // move to value
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(List<ActRelationship>), new JsonSerializationContext("relationship", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.Relationships = (List<ActRelationship>)tempObject;
								break;
							case "policy":
								r.Read(); // move to value
								// Policies are read as a list of SecurityPolicyInstance and
								// assigned whole.
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Security.SecurityPolicyInstance>), new JsonSerializationContext("policy", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.Policies = (List<TormeRo.Core.Model.Security.SecurityPolicyInstance>)tempObject;
								break;
							case "extension":
								r.Read(); // move to value
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(List<ActExtension>), new JsonSerializationContext("extension", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.Extensions = (List<ActExtension>)tempObject;
								break;
							case "note":
								r.Read(); // move to value
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(List<ActNote>), new JsonSerializationContext("note", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.Notes = (List<ActNote>)tempObject;
								break;
							case "tag":
								r.Read(); // move to value
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(List<ActTag>), new JsonSerializationContext("tag", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.Tags = (List<ActTag>)tempObject;
								break;
							case "protocol":
								r.Read(); // move to value
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(List<ActProtocol>), new JsonSerializationContext("protocol", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.Protocols = (List<ActProtocol>)tempObject;
								break;
							case "participation":
								r.Read(); // move to value
								// Participations are read as a list of ActParticipation and
								// assigned whole.
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(List<ActParticipation>), new JsonSerializationContext("participation", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.Participations = (List<ActParticipation>)tempObject;
								break;
							case "geo":
								r.Read(); // move to value
								// GeoTag is read as a full object and set only when a value comes
								// back.
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.GeoTag), new JsonSerializationContext("geo", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.GeoTag = (TormeRo.Core.Model.DataTypes.GeoTag)tempObject;
								break;
							case "previousVersion":
								r.Read(); // move to value
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("previousVersion", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.PreviousVersionKey = (System.Guid?)tempObject;
								break;
							case "version":
								r.Read(); // move to value
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("version", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.VersionKey = (System.Guid?)tempObject;
								break;
							case "sequence":
								r.Read(); // move to value
								// The version sequence is read as nullable Int64.
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(System.Int64?), new JsonSerializationContext("sequence", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.VersionSequence = (System.Int64?)tempObject;
								break;
							case "creationTimeModel":
								r.Read(); // move to value
								// Both the DateTimeOffset form and the Xml string form of creation
								// time are accepted. Each is assigned to its own property, in the
								// order they appear.
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.CreationTime = (DateTimeOffset)tempObject;
								break;
							case "creationTime":
								r.Read(); // move to value
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.CreationTimeXml = (System.String)tempObject;
								break;
							case "obsoletionTimeModel":
								r.Read(); // move to value
								// The obsoletion time model is read as nullable DateTimeOffset,
								// separately from its Xml string form.
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(System.DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.ObsoletionTime = (System.DateTimeOffset?)tempObject;
								break;
							case "obsoletionTime":
								r.Read(); // move to value
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.ObsoletionTimeXml = (System.String)tempObject;
								break;
							case "createdByModel":
								r.Read(); // move to value
								// Provenance models are read as full SecurityProvenance objects,
								// separately from the createdBy and obsoletedBy keys.
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.CreatedBy = (TormeRo.Core.Model.Security.SecurityProvenance)tempObject;
								break;
							case "obsoletedByModel":
								r.Read(); // move to value
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.ObsoletedBy = (TormeRo.Core.Model.Security.SecurityProvenance)tempObject;
								break;
							case "createdBy":
								r.Read(); // move to value
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.CreatedByKey = (System.Guid?)tempObject;
								break;
							case "obsoletedBy":
								r.Read(); // move to value
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.ObsoletedByKey = (System.Guid?)tempObject;
								break;
							case "id":
								r.Read(); // move to value
								// The instance key is read from "id", the name Serialize writes it
								// under.
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.Key = (System.Guid?)tempObject;
								break;
							case "operation":
								r.Read(); // move to value
								// BatchOperation is read as its enum type; the null check also
								// guards the unboxing.
								tempObject = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
								if (tempObject != null)
									retVal.BatchOperation = (TormeRo.Core.Model.DataTypes.BatchOperationType)tempObject;
								break;
							default:
								{
									// Skip consumes an unknown property's value, including any
									// nested object or array, so unrecognised fields do not stop
									// parsing.
									r.Skip();
									break;
								}
						}
						// Leaves the token switch; the loop then reads the next property name or
						// the closing brace.
						break;
					// Only the EndObject at startDepth ends this object. An EndObject at any other
					// depth means the reader is out of step, and it is rejected.
					case JsonToken.EndObject:
						if(r.Depth == startDepth)
							return retVal;
						else
							throw new JsonSerializationException("JSON in invalid state");
					// Any other token where a property name is expected, such as a stray value or
					// a JSON comment, is treated as malformed input.
					default:
						throw new JsonSerializationException("JSON in invalid state");
				}
			}
			// Reached only when the reader runs out of tokens before the closing brace; the partly
			// filled Account is returned without error.
			return retVal;
		}

		/// <summary>
		/// From simple value
		/// </summary>
		public object FromSimpleValue(object o)
		{
			// Returns null whatever is passed in, so this formatter gives an Account no scalar
			// form to read from.
			return null;
		}

		/// <summary>
		/// Simple value
		/// </summary>
		public object GetSimpleValue(object o)
		{
			// Returns null whatever is passed in, so an Account is never written as a scalar
			// through this formatter.
			return null;
		}
		/// <summary>
		/// The binder is created once per formatter instance and used only to resolve $type names
		/// during Deserialize.
		/// </summary>
		private TormeRo.Core.Model.Serialization.ModelSerializationBinder m_binder = new TormeRo.Core.Model.Serialization.ModelSerializationBinder();
	}

}
