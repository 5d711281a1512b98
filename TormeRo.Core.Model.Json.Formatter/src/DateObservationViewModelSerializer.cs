/*
 * Converts DateObservation objects to and from their JSON view-model form by hand, one named
 * property at a time, for a shared JSON context that chooses formatters by HandlesType. Serialize
 * writes only property/value pairs and leaves the enclosing braces to its caller. For each
 * property it asks the serialization context whether the property is wanted and, for an absent
 * related object or collection, whether to fetch it; a fetched value is stored back on the
 * instance. Deserialize reads one JSON object token by token into a new DateObservation. When a
 * $type names a different type, it hands the rest of the object to that type's formatter, using
 * the binder field for the lookup.
 */
using Newtonsoft.Json;
using TormeRo.Core.Diagnostics;
using TormeRo.Core.Model;
using TormeRo.Core.Model.Acts;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Entities;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.Model.Interfaces;
using TormeRo.Core.Model.Security;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using TormeRo.Core.ViewModel.Json;

namespace TormeRo.Core.Model.Json.Formatter
{
	/// <summary>
	/// JSON view model class serializer
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class DateObservationViewModelSerializer : IJsonViewModelTypeFormatter
	{

// A model serialization binder to prevent reallocation
private ModelSerializationBinder m_binder = new ModelSerializationBinder();

			/// <summary>
			/// Gets the handles type
			/// </summary>
			public System.Type HandlesType { get { return typeof(TormeRo.Core.Model.Acts.DateObservation); }}

			/// <summary>
		/// Serialize the view model to the specified JSON stream
		/// </summary>
		public void Serialize(JsonWriter w, object o, TormeRo.Core.ViewModel.Json.JsonSerializationContext context)
		{
			// A null object is rejected first. Casting null to DateObservation would succeed, and
			// the failure would only appear later as a null reference on the first property
			// access.
			if(o == null)
            {
				// nameof keeps the reported parameter name correct if the parameter is renamed.
				throw new ArgumentNullException(nameof(o));
            }

			// Declared outside the try so the cast result stays in scope for all the property
			// blocks that follow.
			DateObservation instance = null;
			// Only the cast is guarded, so exceptions raised later while writing properties are
			// not rewrapped as ArgumentException.
			try { 
				// Any object not assignable to DateObservation throws InvalidCastException here;
				// instances of derived types pass the cast.
				instance = (DateObservation)o;
			}
			catch(Exception e) {
				// Turns the cast failure into an ArgumentException that names both the actual and
				// the expected type, and keeps the original exception as the inner one.
				throw new ArgumentException(String.Format("Invalid type {0} provided, expected {1}", o.GetType(), typeof(DateObservation)), e);
			}

				
				// Each block asks the context whether the property is wanted, then writes it only
				// when it has a value. The output order follows the order of these blocks. Nothing
				// in this method opens or closes the JSON object, so the caller must already have
				// started it and must end it afterwards.
				if (context.ShouldSerialize("valueType"))
				{
					// A null ValueType leaves the property out entirely rather than writing a JSON
					// null.
					if (instance.ValueType != null)
					 context.JsonContext.WritePropertyUtil(w, "valueType", instance.ValueType, context, false);
					 }
				

				
				// The value is written under the name "value" in its string form, ValueXml. The
				// Deserialize case for "value" reads a string back into ValueXml, so the two stay
				// symmetric.
				if (context.ShouldSerialize("value"))
				{
					// No ValueXml means no "value" property at all.
					if (instance.ValueXml != null)
					 context.JsonContext.WritePropertyUtil(w, "value", instance.ValueXml, context, false);
					 }
				

				
				// ValuePrecision is a nullable DatePrecision, and it is omitted when unset.
				if (context.ShouldSerialize("valuePrecision"))
				{
					if (instance.ValuePrecision != null)
					 context.JsonContext.WritePropertyUtil(w, "valuePrecision", instance.ValuePrecision, context, false);
					 }
				

				
				// Only the key of the interpretation concept is written here. The full concept
				// goes out separately under interpretationConceptModel, so a request can select
				// either one or both.
				if (context.ShouldSerialize("interpretationConcept"))
				{
					if (instance.InterpretationConceptKey != null)
					 context.JsonContext.WritePropertyUtil(w, "interpretationConcept", instance.InterpretationConceptKey, context, false);
					 }
				

				
				// Related-object pattern, repeated below for template, the class, mood, reason,
				// obsoletion-reason, status and type concepts, and the two provenance properties.
				// An attached object is written; an unattached one may be fetched first.
				if (context.ShouldSerialize("interpretationConceptModel"))
				{
					// With no attached concept, nothing is written unless there is a key to load
					// by and the context agrees to force loading for this property and this
					// instance's Key.
					if (instance.InterpretationConcept == null) {
						// Example: InterpretationConcept is null, InterpretationConceptKey is set
						// and ShouldForceLoad returns true, so the concept is loaded. A null load
						// records a miss and writes nothing. With no key, or with ShouldForceLoad
						// false, the property is dropped and no miss is recorded.
						if (instance.InterpretationConceptKey.HasValue && context.ShouldForceLoad("interpretationConceptModel", instance.Key))
						{
							// The string names the model property, InterpretationConcept, not the
							// JSON name. Renaming either side means updating this literal to
							// match.
							var __target = instance.LoadProperty<Concept>("InterpretationConcept", false);
							// A null load result is recorded as a miss for this property and
							// instance key instead of being written.
							if(__target != null)
							{
								// The loaded concept is stored back on the instance. Later
								// serializations of the same object then take the attached branch
								// and do not load again.
								instance.InterpretationConcept = __target;
								// The JSON name must match the one passed to ShouldSerialize and
								// ShouldForceLoad, so that the context's choices and the output
								// refer to the same property.
								context.JsonContext.WritePropertyUtil(w, "interpretationConceptModel", instance.InterpretationConcept, context, false);
							}
							else 
								context.RegisterMissTarget("interpretationConceptModel", instance.Key.GetValueOrDefault());
						}
					}
					else {
						// An attached concept is written as it stands, without consulting
						// ShouldForceLoad.
						context.JsonContext.WritePropertyUtil(w, "interpretationConceptModel", instance.InterpretationConcept, context, false);
					}
					 }
				

				
				// IsNegated is a plain bool, unboxed as bool in Deserialize.
				if (context.ShouldSerialize("isNegated"))
				{
					 // There is no null check here, so the flag is written whenever it is
					 // requested, including when it is false.
					 context.JsonContext.WritePropertyUtil(w, "isNegated", instance.IsNegated, context, false);
					 }
				

				
				// The template key is written independently of templateModel below, and omitted
				// when null.
				if (context.ShouldSerialize("template"))
				{
					if (instance.TemplateKey != null)
					 context.JsonContext.WritePropertyUtil(w, "template", instance.TemplateKey, context, false);
					 }
				

				
				// Same attach-or-load steps as interpretationConceptModel, but TemplateKey gates
				// the load and the model property Template is loaded as a TemplateDefinition.
				if (context.ShouldSerialize("templateModel"))
				{
					if (instance.Template == null) {
						if (instance.TemplateKey.HasValue && context.ShouldForceLoad("templateModel", instance.Key))
						{
							var __target = instance.LoadProperty<TemplateDefinition>("Template", false);
							if(__target != null)
							{
								// Caching the loaded template on the instance changes the object
								// being serialized, not just the output.
								instance.Template = __target;
								context.JsonContext.WritePropertyUtil(w, "templateModel", instance.Template, context, false);
							}
							else 
								context.RegisterMissTarget("templateModel", instance.Key.GetValueOrDefault());
						}
					}
					else {
						context.JsonContext.WritePropertyUtil(w, "templateModel", instance.Template, context, false);
					}
					 }
				

				
				// actTime, startTime and stopTime carry the string properties ActTimeXml,
				// StartTimeXml and StopTimeXml, not typed times. Each is omitted when its string
				// is null.
				if (context.ShouldSerialize("actTime"))
				{
					if (instance.ActTimeXml != null)
					 context.JsonContext.WritePropertyUtil(w, "actTime", instance.ActTimeXml, context, false);
					 }
				

				
				// Same rule as actTime: StartTimeXml is written only when it is non-null.
				if (context.ShouldSerialize("startTime"))
				{
					if (instance.StartTimeXml != null)
					 context.JsonContext.WritePropertyUtil(w, "startTime", instance.StartTimeXml, context, false);
					 }
				

				
				// Same rule for StopTimeXml.
				if (context.ShouldSerialize("stopTime"))
				{
					if (instance.StopTimeXml != null)
					 context.JsonContext.WritePropertyUtil(w, "stopTime", instance.StopTimeXml, context, false);
					 }
				

				
				// The five concept keys from here to typeConcept are written independently of
				// their ...Model counterparts further down. Each one is omitted when null.
				if (context.ShouldSerialize("classConcept"))
				{
					if (instance.ClassConceptKey != null)
					 context.JsonContext.WritePropertyUtil(w, "classConcept", instance.ClassConceptKey, context, false);
					 }
				

				
				if (context.ShouldSerialize("moodConcept"))
				{
					if (instance.MoodConceptKey != null)
					 context.JsonContext.WritePropertyUtil(w, "moodConcept", instance.MoodConceptKey, context, false);
					 }
				

				
				if (context.ShouldSerialize("reasonConcept"))
				{
					if (instance.ReasonConceptKey != null)
					 context.JsonContext.WritePropertyUtil(w, "reasonConcept", instance.ReasonConceptKey, context, false);
					 }
				

				
				// The JSON name obsoletionReason carries ObsoletionReasonKey. The matching model
				// property is ObsoletionReasonConcept, so the names do not follow the pattern of
				// the other concepts.
				if (context.ShouldSerialize("obsoletionReason"))
				{
					if (instance.ObsoletionReasonKey != null)
					 context.JsonContext.WritePropertyUtil(w, "obsoletionReason", instance.ObsoletionReasonKey, context, false);
					 }
				

				
				if (context.ShouldSerialize("statusConcept"))
				{
					if (instance.StatusConceptKey != null)
					 context.JsonContext.WritePropertyUtil(w, "statusConcept", instance.StatusConceptKey, context, false);
					 }
				

				
				if (context.ShouldSerialize("typeConcept"))
				{
					if (instance.TypeConceptKey != null)
					 context.JsonContext.WritePropertyUtil(w, "typeConcept", instance.TypeConceptKey, context, false);
					 }
				

				
				// The blocks from classConceptModel to typeConceptModel each load a Concept
				// through the matching model property name when allowed, exactly as the
				// interpretationConceptModel block does.
				if (context.ShouldSerialize("classConceptModel"))
				{
					if (instance.ClassConcept == null) {
						// The load is gated on ClassConceptKey having a value. A concept cannot be
						// fetched without its key.
						if (instance.ClassConceptKey.HasValue && context.ShouldForceLoad("classConceptModel", instance.Key))
						{
							var __target = instance.LoadProperty<Concept>("ClassConcept", false);
							if(__target != null)
							{
								// Stored back on the instance, as with the other loaded concepts.
								instance.ClassConcept = __target;
								context.JsonContext.WritePropertyUtil(w, "classConceptModel", instance.ClassConcept, context, false);
							}
							else 
								context.RegisterMissTarget("classConceptModel", instance.Key.GetValueOrDefault());
						}
					}
					else {
						context.JsonContext.WritePropertyUtil(w, "classConceptModel", instance.ClassConcept, context, false);
					}
					 }
				

				
				if (context.ShouldSerialize("moodConceptModel"))
				{
					if (instance.MoodConcept == null) {
						if (instance.MoodConceptKey.HasValue && context.ShouldForceLoad("moodConceptModel", instance.Key))
						{
							var __target = instance.LoadProperty<Concept>("MoodConcept", false);
							if(__target != null)
							{
								instance.MoodConcept = __target;
								context.JsonContext.WritePropertyUtil(w, "moodConceptModel", instance.MoodConcept, context, false);
							}
							else 
								context.RegisterMissTarget("moodConceptModel", instance.Key.GetValueOrDefault());
						}
					}
					else {
						context.JsonContext.WritePropertyUtil(w, "moodConceptModel", instance.MoodConcept, context, false);
					}
					 }
				

				
				if (context.ShouldSerialize("reasonConceptModel"))
				{
					if (instance.ReasonConcept == null) {
						if (instance.ReasonConceptKey.HasValue && context.ShouldForceLoad("reasonConceptModel", instance.Key))
						{
							var __target = instance.LoadProperty<Concept>("ReasonConcept", false);
							if(__target != null)
							{
								instance.ReasonConcept = __target;
								context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", instance.ReasonConcept, context, false);
							}
							else 
								context.RegisterMissTarget("reasonConceptModel", instance.Key.GetValueOrDefault());
						}
					}
					else {
						context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", instance.ReasonConcept, context, false);
					}
					 }
				

				
				if (context.ShouldSerialize("obsoletionReasonModel"))
				{
					// Here the JSON name obsoletionReasonModel maps to ObsoletionReasonConcept,
					// and the guard uses ObsoletionReasonKey. All three literals must change
					// together.
					if (instance.ObsoletionReasonConcept == null) {
						if (instance.ObsoletionReasonKey.HasValue && context.ShouldForceLoad("obsoletionReasonModel", instance.Key))
						{
							// The model property name passed to LoadProperty is
							// ObsoletionReasonConcept, not ObsoletionReason.
							var __target = instance.LoadProperty<Concept>("ObsoletionReasonConcept", false);
							if(__target != null)
							{
								instance.ObsoletionReasonConcept = __target;
								context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", instance.ObsoletionReasonConcept, context, false);
							}
							else 
								context.RegisterMissTarget("obsoletionReasonModel", instance.Key.GetValueOrDefault());
						}
					}
					else {
						context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", instance.ObsoletionReasonConcept, context, false);
					}
					 }
				

				
				if (context.ShouldSerialize("statusConceptModel"))
				{
					if (instance.StatusConcept == null) {
						if (instance.StatusConceptKey.HasValue && context.ShouldForceLoad("statusConceptModel", instance.Key))
						{
							var __target = instance.LoadProperty<Concept>("StatusConcept", false);
							if(__target != null)
							{
								instance.StatusConcept = __target;
								context.JsonContext.WritePropertyUtil(w, "statusConceptModel", instance.StatusConcept, context, false);
							}
							else 
								context.RegisterMissTarget("statusConceptModel", instance.Key.GetValueOrDefault());
						}
					}
					else {
						context.JsonContext.WritePropertyUtil(w, "statusConceptModel", instance.StatusConcept, context, false);
					}
					 }
				

				
				if (context.ShouldSerialize("typeConceptModel"))
				{
					if (instance.TypeConcept == null) {
						if (instance.TypeConceptKey.HasValue && context.ShouldForceLoad("typeConceptModel", instance.Key))
						{
							var __target = instance.LoadProperty<Concept>("TypeConcept", false);
							if(__target != null)
							{
								instance.TypeConcept = __target;
								context.JsonContext.WritePropertyUtil(w, "typeConceptModel", instance.TypeConcept, context, false);
							}
							else 
								context.RegisterMissTarget("typeConceptModel", instance.Key.GetValueOrDefault());
						}
					}
					else {
						context.JsonContext.WritePropertyUtil(w, "typeConceptModel", instance.TypeConcept, context, false);
					}
					 }
				

				
				// Collection pattern, repeated for relationship, policy, extension, note, tag,
				// protocol and participation. A null or empty collection counts as not yet loaded.
				if (context.ShouldSerialize("identifier"))
				{
					// Because empty counts as absent, an empty collection never produces an empty
					// JSON array. It is loaded, recorded as a miss, or left out.
					if ((instance.Identifiers == null || instance.Identifiers.Count == 0)) {
						// Collections are gated on the instance's own Key, while the single
						// related objects above check their foreign key.
						if (instance.Key != null && context.ShouldForceLoad("identifier", instance.Key))
						{
							// ToList materialises the loaded sequence once, so the count check,
							// the assignment and the write all use the same items.
							var __target = instance.LoadCollection<ActIdentifier>("Identifiers", false).ToList();
							// Example: Key is set, Identifiers is empty and ShouldForceLoad
							// returns true. If the load yields 0 items, a miss is recorded for
							// "identifier" and nothing is written. If it yields 3, that list
							// replaces the empty one on the instance and is written.
							if(__target.Count > 0)
							{
								instance.Identifiers = __target;
								context.JsonContext.WritePropertyUtil(w, "identifier", instance.Identifiers, context, false);
							}
							else 
								context.RegisterMissTarget("identifier", instance.Key.GetValueOrDefault());
						}
					}
					else {
						// A non-empty collection is written as it stands, with no load and no
						// ShouldForceLoad call.
						context.JsonContext.WritePropertyUtil(w, "identifier", instance.Identifiers, context, false);
					}
					 }
				

				
				// Relationships load ActRelationship items and follow the same empty-means-absent
				// rule as identifiers.
				if (context.ShouldSerialize("relationship"))
				{
					if ((instance.Relationships == null || instance.Relationships.Count == 0)) {
						if (instance.Key != null && context.ShouldForceLoad("relationship", instance.Key))
						{
							var __target = instance.LoadCollection<ActRelationship>("Relationships", false).ToList();
							if(__target.Count > 0)
							{
								instance.Relationships = __target;
								context.JsonContext.WritePropertyUtil(w, "relationship", instance.Relationships, context, false);
							}
							else 
								context.RegisterMissTarget("relationship", instance.Key.GetValueOrDefault());
						}
					}
					else {
						context.JsonContext.WritePropertyUtil(w, "relationship", instance.Relationships, context, false);
					}
					 }
				

				
				// Policies hold SecurityPolicyInstance items, and their load and miss handling
				// follow the identifier block.
				if (context.ShouldSerialize("policy"))
				{
					if ((instance.Policies == null || instance.Policies.Count == 0)) {
						if (instance.Key != null && context.ShouldForceLoad("policy", instance.Key))
						{
							var __target = instance.LoadCollection<SecurityPolicyInstance>("Policies", false).ToList();
							if(__target.Count > 0)
							{
								instance.Policies = __target;
								context.JsonContext.WritePropertyUtil(w, "policy", instance.Policies, context, false);
							}
							else 
								context.RegisterMissTarget("policy", instance.Key.GetValueOrDefault());
						}
					}
					else {
						context.JsonContext.WritePropertyUtil(w, "policy", instance.Policies, context, false);
					}
					 }
				

				
				// Extensions, notes, tags, protocols and participations each repeat the identifier
				// block with their own element type and model property name.
				if (context.ShouldSerialize("extension"))
				{
					if ((instance.Extensions == null || instance.Extensions.Count == 0)) {
						if (instance.Key != null && context.ShouldForceLoad("extension", instance.Key))
						{
							var __target = instance.LoadCollection<ActExtension>("Extensions", false).ToList();
							if(__target.Count > 0)
							{
								instance.Extensions = __target;
								context.JsonContext.WritePropertyUtil(w, "extension", instance.Extensions, context, false);
							}
							else 
								context.RegisterMissTarget("extension", instance.Key.GetValueOrDefault());
						}
					}
					else {
						context.JsonContext.WritePropertyUtil(w, "extension", instance.Extensions, context, false);
					}
					 }
				

				
				if (context.ShouldSerialize("note"))
				{
					if ((instance.Notes == null || instance.Notes.Count == 0)) {
						if (instance.Key != null && context.ShouldForceLoad("note", instance.Key))
						{
							var __target = instance.LoadCollection<ActNote>("Notes", false).ToList();
							if(__target.Count > 0)
							{
								instance.Notes = __target;
								context.JsonContext.WritePropertyUtil(w, "note", instance.Notes, context, false);
							}
							else 
								context.RegisterMissTarget("note", instance.Key.GetValueOrDefault());
						}
					}
					else {
						context.JsonContext.WritePropertyUtil(w, "note", instance.Notes, context, false);
					}
					 }
				

				
				if (context.ShouldSerialize("tag"))
				{
					if ((instance.Tags == null || instance.Tags.Count == 0)) {
						if (instance.Key != null && context.ShouldForceLoad("tag", instance.Key))
						{
							var __target = instance.LoadCollection<ActTag>("Tags", false).ToList();
							if(__target.Count > 0)
							{
								instance.Tags = __target;
								context.JsonContext.WritePropertyUtil(w, "tag", instance.Tags, context, false);
							}
							else 
								context.RegisterMissTarget("tag", instance.Key.GetValueOrDefault());
						}
					}
					else {
						context.JsonContext.WritePropertyUtil(w, "tag", instance.Tags, context, false);
					}
					 }
				

				
				if (context.ShouldSerialize("protocol"))
				{
					if ((instance.Protocols == null || instance.Protocols.Count == 0)) {
						if (instance.Key != null && context.ShouldForceLoad("protocol", instance.Key))
						{
							var __target = instance.LoadCollection<ActProtocol>("Protocols", false).ToList();
							if(__target.Count > 0)
							{
								instance.Protocols = __target;
								context.JsonContext.WritePropertyUtil(w, "protocol", instance.Protocols, context, false);
							}
							else 
								context.RegisterMissTarget("protocol", instance.Key.GetValueOrDefault());
						}
					}
					else {
						context.JsonContext.WritePropertyUtil(w, "protocol", instance.Protocols, context, false);
					}
					 }
				

				
				if (context.ShouldSerialize("participation"))
				{
					if ((instance.Participations == null || instance.Participations.Count == 0)) {
						if (instance.Key != null && context.ShouldForceLoad("participation", instance.Key))
						{
							var __target = instance.LoadCollection<ActParticipation>("Participations", false).ToList();
							if(__target.Count > 0)
							{
								instance.Participations = __target;
								context.JsonContext.WritePropertyUtil(w, "participation", instance.Participations, context, false);
							}
							else 
								context.RegisterMissTarget("participation", instance.Key.GetValueOrDefault());
						}
					}
					else {
						context.JsonContext.WritePropertyUtil(w, "participation", instance.Participations, context, false);
					}
					 }
				

				
				// GeoTag is a single value with no key or load path. It is written when present
				// and omitted otherwise.
				if (context.ShouldSerialize("geo"))
				{
					if (instance.GeoTag != null)
					 context.JsonContext.WritePropertyUtil(w, "geo", instance.GeoTag, context, false);
					 }
				

				
				// previousVersion and version carry nullable version keys, and each is omitted
				// when null.
				if (context.ShouldSerialize("previousVersion"))
				{
					if (instance.PreviousVersionKey != null)
					 context.JsonContext.WritePropertyUtil(w, "previousVersion", instance.PreviousVersionKey, context, false);
					 }
				

				
				if (context.ShouldSerialize("version"))
				{
					if (instance.VersionKey != null)
					 context.JsonContext.WritePropertyUtil(w, "version", instance.VersionKey, context, false);
					 }
				

				
				// sequence carries VersionSequence, a nullable long, and is omitted when unset.
				if (context.ShouldSerialize("sequence"))
				{
					if (instance.VersionSequence != null)
					 context.JsonContext.WritePropertyUtil(w, "sequence", instance.VersionSequence, context, false);
					 }
				

				
				// creationTimeModel writes the typed CreationTime, a non-nullable DateTimeOffset,
				// so it appears whenever it is requested.
				if (context.ShouldSerialize("creationTimeModel"))
				{
					 context.JsonContext.WritePropertyUtil(w, "creationTimeModel", instance.CreationTime, context, false);
					 }
				

				
				// creationTime carries the string form, CreationTimeXml, and is omitted when that
				// string is null.
				if (context.ShouldSerialize("creationTime"))
				{
					if (instance.CreationTimeXml != null)
					 context.JsonContext.WritePropertyUtil(w, "creationTime", instance.CreationTimeXml, context, false);
					 }
				

				
				// Unlike creationTimeModel, ObsoletionTime is nullable, so it is omitted when
				// unset.
				if (context.ShouldSerialize("obsoletionTimeModel"))
				{
					if (instance.ObsoletionTime != null)
					 context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", instance.ObsoletionTime, context, false);
					 }
				

				
				if (context.ShouldSerialize("obsoletionTime"))
				{
					if (instance.ObsoletionTimeXml != null)
					 context.JsonContext.WritePropertyUtil(w, "obsoletionTime", instance.ObsoletionTimeXml, context, false);
					 }
				

				
				// createdByModel loads a SecurityProvenance through the model property CreatedBy,
				// gated on CreatedByKey, with the same miss handling as the concept blocks.
				if (context.ShouldSerialize("createdByModel"))
				{
					if (instance.CreatedBy == null) {
						if (instance.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", instance.Key))
						{
							var __target = instance.LoadProperty<SecurityProvenance>("CreatedBy", false);
							if(__target != null)
							{
								instance.CreatedBy = __target;
								context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false);
							}
							else 
								context.RegisterMissTarget("createdByModel", instance.Key.GetValueOrDefault());
						}
					}
					else {
						context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false);
					}
					 }
				

				
				// obsoletedByModel does the same for ObsoletedBy, gated on ObsoletedByKey.
				if (context.ShouldSerialize("obsoletedByModel"))
				{
					if (instance.ObsoletedBy == null) {
						if (instance.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", instance.Key))
						{
							var __target = instance.LoadProperty<SecurityProvenance>("ObsoletedBy", false);
							if(__target != null)
							{
								instance.ObsoletedBy = __target;
								context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false);
							}
							else 
								context.RegisterMissTarget("obsoletedByModel", instance.Key.GetValueOrDefault());
						}
					}
					else {
						context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false);
					}
					 }
				

				
				// The provenance keys are written after their models. The order only affects the
				// layout of the output.
				if (context.ShouldSerialize("createdBy"))
				{
					if (instance.CreatedByKey != null)
					 context.JsonContext.WritePropertyUtil(w, "createdBy", instance.CreatedByKey, context, false);
					 }
				

				
				if (context.ShouldSerialize("obsoletedBy"))
				{
					if (instance.ObsoletedByKey != null)
					 context.JsonContext.WritePropertyUtil(w, "obsoletedBy", instance.ObsoletedByKey, context, false);
					 }
				

				
				// id comes from Key and is omitted when null. The same Key is what the lazy loads
				// above pass to ShouldForceLoad and RegisterMissTarget.
				if (context.ShouldSerialize("id"))
				{
					if (instance.Key != null)
					 context.JsonContext.WritePropertyUtil(w, "id", instance.Key, context, false);
					 }
				

				
				// BatchOperation is a BatchOperationType enum value with no null check, so it is
				// written whenever it is requested.
				if (context.ShouldSerialize("operation"))
				{
					 context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation, context, false);
					 }
				
		}

		/// <summary>
		/// Deserializes the specified JSON reader
		/// </summary>
		public object Deserialize(JsonReader r, System.Type asType, TormeRo.Core.ViewModel.Json.JsonSerializationContext context)
		{
			// A fresh DateObservation receives each property as it is read. Properties absent from
			// the JSON keep whatever the constructor set.
			DateObservation retVal = new DateObservation();
			// Holds each case's read result. It is reused across cases and checked for null before
			// any assignment.
			object __dserValue = null;
			// depth becomes the Depth of the closing EndObject that ends this object.
			int depth = r.Depth;
			// When the reader is on StartObject, that token's Depth equals its EndObject's. When
			// it is already inside the object, one level deeper, one is subtracted. Example: root
			// braces at depth 0 and properties at depth 1 give 0 either way.
			if (r.TokenType != JsonToken.StartObject)
				depth--;
			// Each pass reads one token. Values are consumed inside the cases, so at the top of
			// the loop the reader must be on a property name or on this object's closing brace.
			while (r.Read())
			{
				// For a PropertyName token, r.Value is the name string, and the switch selects the
				// case with it.
				if (r.TokenType == JsonToken.PropertyName)
					switch(r.Value) {

					// $type can redirect the whole read to another formatter.
					case "$type":
						// ReadAsString advances to the value and returns it as text. The binder
						// combines it with the fixed assembly name in the first argument to
						// resolve a Type.
						var __boundType = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
						// When the named type is not DateObservation, the rest of the object is
						// read by that type's formatter from the reader's current position.
						// Properties already read into retVal are not passed to it.
						if(__boundType != typeof(DateObservation)) {
							// The cast succeeds only if the bound type is DateObservation or
							// derives from it; any other type throws InvalidCastException here.
							return (DateObservation)context.JsonContext.GetFormatter(__boundType).Deserialize(r, __boundType, context);
						}
						// A $type naming DateObservation itself simply continues the loop.
						break;
						

					// In every case, r.Read first moves from the property name onto its value
					// token, and ReadElementUtil then reads that value.
					case "valueType":
						r.Read();
						// Each read gets a child context that names the property and has retVal as
						// its owner and the current context as its parent.
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(String), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("valueType", context.JsonContext, retVal, context));
						// A null result leaves the property at its current value instead of
						// overwriting it.
						if(__dserValue != null)
							retVal.ValueType = (string)__dserValue;
						break;
					

					// "value" is read as text into ValueXml, the counterpart of what Serialize
					// writes under this name.
					case "value":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(String), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("value", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.ValueXml = (string)__dserValue;
						break;
					

					// valuePrecision is requested as a nullable DatePrecision, matching the
					// property's type so the cast below holds.
					case "valuePrecision":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(Nullable<TormeRo.Core.Model.DataTypes.DatePrecision>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("valuePrecision", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.ValuePrecision = (Nullable<TormeRo.Core.Model.DataTypes.DatePrecision>)__dserValue;
						break;
					

					// Concept keys are read as nullable Guid.
					case "interpretationConcept":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(Nullable<System.Guid>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("interpretationConcept", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.InterpretationConceptKey = (Nullable<System.Guid>)__dserValue;
						break;
					

					// The full concept is read separately from its key, and the two are assigned
					// independently, so whether they agree depends on the JSON.
					case "interpretationConceptModel":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("interpretationConceptModel", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.InterpretationConcept = (TormeRo.Core.Model.DataTypes.Concept)__dserValue;
						break;
					

					// isNegated is requested as Boolean and unboxed to bool, so the read must
					// yield a boxed bool for the unbox to succeed.
					case "isNegated":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(System.Boolean), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("isNegated", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.IsNegated = (bool)__dserValue;
						break;
					

					// template fills TemplateKey, and templateModel below fills Template.
					case "template":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(Nullable<System.Guid>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("template", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.TemplateKey = (Nullable<System.Guid>)__dserValue;
						break;
					

					// Read as a TemplateDefinition, the same type Serialize loads for
					// templateModel.
					case "templateModel":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.TemplateDefinition), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("templateModel", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.Template = (TormeRo.Core.Model.DataTypes.TemplateDefinition)__dserValue;
						break;
					

					// The three time properties are read as strings into the ...Xml setters, never
					// as typed times.
					case "actTime":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(String), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("actTime", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.ActTimeXml = (string)__dserValue;
						break;
					

					case "startTime":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(String), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("startTime", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.StartTimeXml = (string)__dserValue;
						break;
					

					case "stopTime":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(String), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("stopTime", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.StopTimeXml = (string)__dserValue;
						break;
					

					// The keys from classConcept to typeConcept are each read as nullable Guid
					// into the matching ...Key property.
					case "classConcept":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(Nullable<System.Guid>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("classConcept", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.ClassConceptKey = (Nullable<System.Guid>)__dserValue;
						break;
					

					case "moodConcept":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(Nullable<System.Guid>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("moodConcept", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.MoodConceptKey = (Nullable<System.Guid>)__dserValue;
						break;
					

					case "reasonConcept":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(Nullable<System.Guid>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("reasonConcept", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.ReasonConceptKey = (Nullable<System.Guid>)__dserValue;
						break;
					

					// obsoletionReason fills ObsoletionReasonKey, mirroring the naming in
					// Serialize.
					case "obsoletionReason":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(Nullable<System.Guid>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("obsoletionReason", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.ObsoletionReasonKey = (Nullable<System.Guid>)__dserValue;
						break;
					

					case "statusConcept":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(Nullable<System.Guid>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("statusConcept", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.StatusConceptKey = (Nullable<System.Guid>)__dserValue;
						break;
					

					case "typeConcept":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(Nullable<System.Guid>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("typeConcept", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.TypeConceptKey = (Nullable<System.Guid>)__dserValue;
						break;
					

					// The models from classConceptModel to typeConceptModel are each read as full
					// Concept objects.
					case "classConceptModel":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("classConceptModel", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.ClassConcept = (TormeRo.Core.Model.DataTypes.Concept)__dserValue;
						break;
					

					case "moodConceptModel":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("moodConceptModel", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.MoodConcept = (TormeRo.Core.Model.DataTypes.Concept)__dserValue;
						break;
					

					case "reasonConceptModel":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("reasonConceptModel", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.ReasonConcept = (TormeRo.Core.Model.DataTypes.Concept)__dserValue;
						break;
					

					// obsoletionReasonModel fills ObsoletionReasonConcept.
					case "obsoletionReasonModel":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("obsoletionReasonModel", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.ObsoletionReasonConcept = (TormeRo.Core.Model.DataTypes.Concept)__dserValue;
						break;
					

					case "statusConceptModel":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("statusConceptModel", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.StatusConcept = (TormeRo.Core.Model.DataTypes.Concept)__dserValue;
						break;
					

					case "typeConceptModel":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("typeConceptModel", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.TypeConcept = (TormeRo.Core.Model.DataTypes.Concept)__dserValue;
						break;
					

					// Collections are read as a List of the element type and replace the whole
					// collection on retVal; they are not merged.
					case "identifier":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<TormeRo.Core.Model.DataTypes.ActIdentifier>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("identifier", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.Identifiers = (System.Collections.Generic.List<TormeRo.Core.Model.DataTypes.ActIdentifier>)__dserValue;
						break;
					

					case "relationship":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<TormeRo.Core.Model.Acts.ActRelationship>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("relationship", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.Relationships = (System.Collections.Generic.List<TormeRo.Core.Model.Acts.ActRelationship>)__dserValue;
						break;
					

					// Policies are read as a List of SecurityPolicyInstance.
					case "policy":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<TormeRo.Core.Model.Security.SecurityPolicyInstance>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("policy", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.Policies = (System.Collections.Generic.List<TormeRo.Core.Model.Security.SecurityPolicyInstance>)__dserValue;
						break;
					

					case "extension":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<TormeRo.Core.Model.DataTypes.ActExtension>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("extension", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.Extensions = (System.Collections.Generic.List<TormeRo.Core.Model.DataTypes.ActExtension>)__dserValue;
						break;
					

					case "note":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<TormeRo.Core.Model.DataTypes.ActNote>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("note", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.Notes = (System.Collections.Generic.List<TormeRo.Core.Model.DataTypes.ActNote>)__dserValue;
						break;
					

					case "tag":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<TormeRo.Core.Model.DataTypes.ActTag>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("tag", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.Tags = (System.Collections.Generic.List<TormeRo.Core.Model.DataTypes.ActTag>)__dserValue;
						break;
					

					case "protocol":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<TormeRo.Core.Model.Acts.ActProtocol>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("protocol", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.Protocols = (System.Collections.Generic.List<TormeRo.Core.Model.Acts.ActProtocol>)__dserValue;
						break;
					

					case "participation":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<TormeRo.Core.Model.Acts.ActParticipation>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("participation", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.Participations = (System.Collections.Generic.List<TormeRo.Core.Model.Acts.ActParticipation>)__dserValue;
						break;
					

					// geo is read as a GeoTag object.
					case "geo":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.GeoTag), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("geo", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.GeoTag = (TormeRo.Core.Model.DataTypes.GeoTag)__dserValue;
						break;
					

					// previousVersion and version are nullable Guid keys.
					case "previousVersion":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(Nullable<System.Guid>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("previousVersion", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.PreviousVersionKey = (Nullable<System.Guid>)__dserValue;
						break;
					

					case "version":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(Nullable<System.Guid>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("version", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.VersionKey = (Nullable<System.Guid>)__dserValue;
						break;
					

					// sequence is read as a nullable Int64 into VersionSequence.
					case "sequence":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(Nullable<System.Int64>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("sequence", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.VersionSequence = (Nullable<System.Int64>)__dserValue;
						break;
					

					// creationTimeModel unboxes to a non-nullable DateTimeOffset, so a null result
					// leaves CreationTime unchanged.
					case "creationTimeModel":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(System.DateTimeOffset), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.CreationTime = (System.DateTimeOffset)__dserValue;
						break;
					

					case "creationTime":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(String), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.CreationTimeXml = (string)__dserValue;
						break;
					

					// obsoletionTimeModel is requested as a nullable DateTimeOffset, unlike
					// creationTimeModel.
					case "obsoletionTimeModel":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(Nullable<System.DateTimeOffset>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.ObsoletionTime = (System.DateTimeOffset?)__dserValue;
						break;
					

					case "obsoletionTime":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(String), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.ObsoletionTimeXml = (string)__dserValue;
						break;
					

					// The provenance models are read as SecurityProvenance objects, and the keys
					// createdBy and obsoletedBy below are read as nullable Guid.
					case "createdByModel":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.CreatedBy = (TormeRo.Core.Model.Security.SecurityProvenance)__dserValue;
						break;
					

					case "obsoletedByModel":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.ObsoletedBy = (TormeRo.Core.Model.Security.SecurityProvenance)__dserValue;
						break;
					

					case "createdBy":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(Nullable<System.Guid>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.CreatedByKey = (Nullable<System.Guid>)__dserValue;
						break;
					

					case "obsoletedBy":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(Nullable<System.Guid>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.ObsoletedByKey = (Nullable<System.Guid>)__dserValue;
						break;
					

					// id fills Key.
					case "id":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(Nullable<System.Guid>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("id", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.Key = (Nullable<System.Guid>)__dserValue;
						break;
					

					// operation is read as a BatchOperationType enum value.
					case "operation":
						r.Read();
						__dserValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.BatchOperationType), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("operation", context.JsonContext, retVal, context));
						if(__dserValue != null)
							retVal.BatchOperation = (TormeRo.Core.Model.DataTypes.BatchOperationType)__dserValue;
						break;
					
					// Unknown names, including ones this type does not map, are ignored.
					default:
						// Skip on a property name moves past that property's value, including any
						// nested object or array, so the next Read lands on the following name or
						// the closing brace.
						r.Skip();
						break;
					}
				else if (r.TokenType == JsonToken.EndObject && r.Depth == depth)
					return retVal;
				else
					throw new JsonSerializationException("JSON in invalid state");
			}
			// Reached only if the reader runs out of tokens before this object's closing brace.
			// The partly filled object is then returned rather than an error being raised.
			return retVal;
		}

		/// <summary>
		/// Convert the dictionary to the target type
		/// </summary>
		public object FromSimpleValue (object o)
		{
			return null;
		}

		/// <summary>
		/// Gets a simple value for the {o}
		/// </summary>
		public object GetSimpleValue (object o)
		{
			return null;
		}
		}
}
