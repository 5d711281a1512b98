/*
 * Converts NumericObservation objects to and from JSON by hand, one named property at a time, as a
 * type formatter reached through a JsonSerializationContext. Serialize walks a fixed list of JSON
 * names and asks the context whether each should be written. It writes plain keys and values, and
 * related objects or collections that are already loaded. Where a related item is absent, it can
 * load the item, store it back on the observation and write it, or report a miss to the context.
 * Deserialize reads property names until the object's own EndObject and sends each to
 * ReadElementUtil under a child context, filling a new NumericObservation. A $type property can
 * hand the rest of the read to another type's formatter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TormeRo.Core.Model.Acts;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.Model.Security;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
namespace TormeRo.Core.Model.Json.Formatter
{
	/// <summary>
	/// Every JSON name that Serialize writes has a matching case in Deserialize, so renaming a
	/// property on only one side breaks the round trip. The binder is the class's only field, and
	/// only Deserialize uses it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class NumericObservationViewModelSerializer : IJsonViewModelTypeFormatter, IViewModelTypeFormatter
	{
		/// <summary>
		/// Turns the string read from a $type property into a Type. Serialize never touches it, and
		/// each formatter instance owns one binder.
		/// </summary>
		private ModelSerializationBinder m_binder = new ModelSerializationBinder();
		/// <summary>
		/// Reports NumericObservation as the handled type. Deserialize compares the bound $type
		/// against this same type with ==, so any other type, subclasses included, is handed to
		/// that type's own formatter.
		/// </summary>
		public Type HandlesType
		{
			get
			{
				return typeof(NumericObservation);
			}
		}
		/// <summary>
		/// Writes only properties into w. It never writes StartObject or EndObject, so the caller
		/// must open the JSON object before this call and close it afterwards. The order of the
		/// checks below fixes the order of properties in the output. Each property is gated by
		/// context.ShouldSerialize with its JSON name.
		/// </summary>
		public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
		{
			// Null is rejected before the cast because casting null to a reference type succeeds.
			// Without this check, the first property access below would throw
			// NullReferenceException instead of a clear argument error.
			if (o == null)
			{
				throw new ArgumentNullException("o");
			}
			NumericObservation numericObservation = null;
			// A wrong runtime type comes out as an ArgumentException that names both the actual
			// type and the expected type. The original cast exception is kept as the inner
			// exception for diagnosis.
			try
			{
				numericObservation = (NumericObservation)o;
			}
			catch (Exception innerException)
			{
				throw new ArgumentException(string.Format("Invalid type {0} provided, expected {1}", o.GetType(), typeof(NumericObservation)), innerException);
			}
			// Scalar rule used throughout: a property is written only when it is selected and
			// present. A null ValueType therefore produces no valueType property at all, not a
			// JSON null.
			if (context.ShouldSerialize("valueType") && numericObservation.ValueType != null)
			{
				context.JsonContext.WritePropertyUtil(w, "valueType", numericObservation.ValueType, context, false);
			}
			// Value is nullable, so an observation with no number omits value entirely. An
			// observation whose Value is zero still writes it, because zero has a value.
			if (context.ShouldSerialize("value") && numericObservation.Value.HasValue)
			{
				context.JsonContext.WritePropertyUtil(w, "value", numericObservation.Value, context, false);
			}
			// The key and its Model object are separate names, and both may appear in the same
			// output if both are selected.
			if (context.ShouldSerialize("interpretationConcept") && numericObservation.InterpretationConceptKey.HasValue)
			{
				context.JsonContext.WritePropertyUtil(w, "interpretationConcept", numericObservation.InterpretationConceptKey, context, false);
			}
			// Load-or-miss pattern, repeated for every single related object below. An already-set
			// InterpretationConcept is written as it is. If it is unset, a load happens only when
			// the key is set and ShouldForceLoad agrees for this name and the observation's Key.
			// With no key, or no forced load, nothing is written for this name.
			if (context.ShouldSerialize("interpretationConceptModel"))
			{
				if (numericObservation.InterpretationConcept == null)
				{
					if (numericObservation.InterpretationConceptKey.HasValue && context.ShouldForceLoad("interpretationConceptModel", numericObservation.Key))
					{
						// LoadProperty receives the C# property name, not the JSON name. Every
						// load in this method passes false and a null list as its last two
						// arguments.
						Concept concept = numericObservation.LoadProperty<Concept>("InterpretationConcept", false, (IEnumerable<IdentifiedData>)null);
						if (concept != null)
						{
							// Storing the loaded concept changes the caller's object. A later
							// serialization of the same instance then takes the already-loaded
							// branch and does not load again.
							numericObservation.InterpretationConcept = concept;
							context.JsonContext.WritePropertyUtil(w, "interpretationConceptModel", numericObservation.InterpretationConcept, context, false);
						}
						else
						{
							// The load returned null, so a miss is recorded under the JSON name
							// instead of writing anything. RegisterMissTarget takes a non-nullable
							// Guid, hence GetValueOrDefault on Key.
							context.RegisterMissTarget("interpretationConceptModel", numericObservation.Key.GetValueOrDefault());
						}
					}
				}
				else
				{
					context.JsonContext.WritePropertyUtil(w, "interpretationConceptModel", numericObservation.InterpretationConcept, context, false);
				}
			}
			// IsNegated is written whenever it is selected, with no presence check. A false value
			// therefore still appears in the output.
			if (context.ShouldSerialize("isNegated"))
			{
				context.JsonContext.WritePropertyUtil(w, "isNegated", numericObservation.IsNegated, context, false);
			}
			if (context.ShouldSerialize("template") && numericObservation.TemplateKey.HasValue)
			{
				context.JsonContext.WritePropertyUtil(w, "template", numericObservation.TemplateKey, context, false);
			}
			// Same load-or-miss pattern as the interpretation concept, keyed on TemplateKey and
			// loading a TemplateDefinition through the Template property.
			if (context.ShouldSerialize("templateModel"))
			{
				if (numericObservation.Template == null)
				{
					if (numericObservation.TemplateKey.HasValue && context.ShouldForceLoad("templateModel", numericObservation.Key))
					{
						TemplateDefinition template = numericObservation.LoadProperty<TemplateDefinition>("Template", false, (IEnumerable<IdentifiedData>)null);
						if (template != null)
						{
							numericObservation.Template = template;
							context.JsonContext.WritePropertyUtil(w, "templateModel", numericObservation.Template, context, false);
						}
						else
						{
							context.RegisterMissTarget("templateModel", numericObservation.Key.GetValueOrDefault());
						}
					}
				}
				else
				{
					context.JsonContext.WritePropertyUtil(w, "templateModel", numericObservation.Template, context, false);
				}
			}
			// The three act times are written from their string Xml forms and are skipped when the
			// string is null.
			if (context.ShouldSerialize("actTime") && numericObservation.ActTimeXml != null)
			{
				context.JsonContext.WritePropertyUtil(w, "actTime", numericObservation.ActTimeXml, context, false);
			}
			if (context.ShouldSerialize("startTime") && numericObservation.StartTimeXml != null)
			{
				context.JsonContext.WritePropertyUtil(w, "startTime", numericObservation.StartTimeXml, context, false);
			}
			if (context.ShouldSerialize("stopTime") && numericObservation.StopTimeXml != null)
			{
				context.JsonContext.WritePropertyUtil(w, "stopTime", numericObservation.StopTimeXml, context, false);
			}
			// The six concept keys are all written before any of their Model objects. In the
			// output, each key of this group therefore comes before the matching model.
			if (context.ShouldSerialize("classConcept") && numericObservation.ClassConceptKey.HasValue)
			{
				context.JsonContext.WritePropertyUtil(w, "classConcept", numericObservation.ClassConceptKey, context, false);
			}
			if (context.ShouldSerialize("moodConcept") && numericObservation.MoodConceptKey.HasValue)
			{
				context.JsonContext.WritePropertyUtil(w, "moodConcept", numericObservation.MoodConceptKey, context, false);
			}
			if (context.ShouldSerialize("reasonConcept") && numericObservation.ReasonConceptKey.HasValue)
			{
				context.JsonContext.WritePropertyUtil(w, "reasonConcept", numericObservation.ReasonConceptKey, context, false);
			}
			if (context.ShouldSerialize("obsoletionReason") && numericObservation.ObsoletionReasonKey.HasValue)
			{
				context.JsonContext.WritePropertyUtil(w, "obsoletionReason", numericObservation.ObsoletionReasonKey, context, false);
			}
			if (context.ShouldSerialize("statusConcept") && numericObservation.StatusConceptKey.HasValue)
			{
				context.JsonContext.WritePropertyUtil(w, "statusConcept", numericObservation.StatusConceptKey, context, false);
			}
			if (context.ShouldSerialize("typeConcept") && numericObservation.TypeConceptKey.HasValue)
			{
				context.JsonContext.WritePropertyUtil(w, "typeConcept", numericObservation.TypeConceptKey, context, false);
			}
			// Each of the six concept models repeats the load-or-miss pattern and checks its own
			// key before a forced load. For example, ClassConcept loads only when ClassConceptKey
			// has a value.
			if (context.ShouldSerialize("classConceptModel"))
			{
				if (numericObservation.ClassConcept == null)
				{
					if (numericObservation.ClassConceptKey.HasValue && context.ShouldForceLoad("classConceptModel", numericObservation.Key))
					{
						Concept classConcept = numericObservation.LoadProperty<Concept>("ClassConcept", false, (IEnumerable<IdentifiedData>)null);
						if (classConcept != null)
						{
							numericObservation.ClassConcept = classConcept;
							context.JsonContext.WritePropertyUtil(w, "classConceptModel", numericObservation.ClassConcept, context, false);
						}
						else
						{
							context.RegisterMissTarget("classConceptModel", numericObservation.Key.GetValueOrDefault());
						}
					}
				}
				else
				{
					context.JsonContext.WritePropertyUtil(w, "classConceptModel", numericObservation.ClassConcept, context, false);
				}
			}
			if (context.ShouldSerialize("moodConceptModel"))
			{
				if (numericObservation.MoodConcept == null)
				{
					if (numericObservation.MoodConceptKey.HasValue && context.ShouldForceLoad("moodConceptModel", numericObservation.Key))
					{
						Concept moodConcept = numericObservation.LoadProperty<Concept>("MoodConcept", false, (IEnumerable<IdentifiedData>)null);
						if (moodConcept != null)
						{
							numericObservation.MoodConcept = moodConcept;
							context.JsonContext.WritePropertyUtil(w, "moodConceptModel", numericObservation.MoodConcept, context, false);
						}
						else
						{
							context.RegisterMissTarget("moodConceptModel", numericObservation.Key.GetValueOrDefault());
						}
					}
				}
				else
				{
					context.JsonContext.WritePropertyUtil(w, "moodConceptModel", numericObservation.MoodConcept, context, false);
				}
			}
			if (context.ShouldSerialize("reasonConceptModel"))
			{
				if (numericObservation.ReasonConcept == null)
				{
					if (numericObservation.ReasonConceptKey.HasValue && context.ShouldForceLoad("reasonConceptModel", numericObservation.Key))
					{
						Concept reasonConcept = numericObservation.LoadProperty<Concept>("ReasonConcept", false, (IEnumerable<IdentifiedData>)null);
						if (reasonConcept != null)
						{
							numericObservation.ReasonConcept = reasonConcept;
							context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", numericObservation.ReasonConcept, context, false);
						}
						else
						{
							context.RegisterMissTarget("reasonConceptModel", numericObservation.Key.GetValueOrDefault());
						}
					}
				}
				else
				{
					context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", numericObservation.ReasonConcept, context, false);
				}
			}
			// Here the three names all differ: the C# property ObsoletionReasonConcept, the key
			// ObsoletionReasonKey and the JSON name obsoletionReasonModel. Edits must keep all
			// three aligned.
			if (context.ShouldSerialize("obsoletionReasonModel"))
			{
				if (numericObservation.ObsoletionReasonConcept == null)
				{
					if (numericObservation.ObsoletionReasonKey.HasValue && context.ShouldForceLoad("obsoletionReasonModel", numericObservation.Key))
					{
						Concept obsoletionReasonConcept = numericObservation.LoadProperty<Concept>("ObsoletionReasonConcept", false, (IEnumerable<IdentifiedData>)null);
						if (obsoletionReasonConcept != null)
						{
							numericObservation.ObsoletionReasonConcept = obsoletionReasonConcept;
							context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", numericObservation.ObsoletionReasonConcept, context, false);
						}
						else
						{
							context.RegisterMissTarget("obsoletionReasonModel", numericObservation.Key.GetValueOrDefault());
						}
					}
				}
				else
				{
					context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", numericObservation.ObsoletionReasonConcept, context, false);
				}
			}
			if (context.ShouldSerialize("statusConceptModel"))
			{
				if (numericObservation.StatusConcept == null)
				{
					if (numericObservation.StatusConceptKey.HasValue && context.ShouldForceLoad("statusConceptModel", numericObservation.Key))
					{
						Concept statusConcept = numericObservation.LoadProperty<Concept>("StatusConcept", false, (IEnumerable<IdentifiedData>)null);
						if (statusConcept != null)
						{
							numericObservation.StatusConcept = statusConcept;
							context.JsonContext.WritePropertyUtil(w, "statusConceptModel", numericObservation.StatusConcept, context, false);
						}
						else
						{
							context.RegisterMissTarget("statusConceptModel", numericObservation.Key.GetValueOrDefault());
						}
					}
				}
				else
				{
					context.JsonContext.WritePropertyUtil(w, "statusConceptModel", numericObservation.StatusConcept, context, false);
				}
			}
			if (context.ShouldSerialize("typeConceptModel"))
			{
				if (numericObservation.TypeConcept == null)
				{
					if (numericObservation.TypeConceptKey.HasValue && context.ShouldForceLoad("typeConceptModel", numericObservation.Key))
					{
						Concept typeConcept = numericObservation.LoadProperty<Concept>("TypeConcept", false, (IEnumerable<IdentifiedData>)null);
						if (typeConcept != null)
						{
							numericObservation.TypeConcept = typeConcept;
							context.JsonContext.WritePropertyUtil(w, "typeConceptModel", numericObservation.TypeConcept, context, false);
						}
						else
						{
							context.RegisterMissTarget("typeConceptModel", numericObservation.Key.GetValueOrDefault());
						}
					}
				}
				else
				{
					context.JsonContext.WritePropertyUtil(w, "typeConceptModel", numericObservation.TypeConcept, context, false);
				}
			}
			// Collection pattern, repeated for the seven lists below. A null or empty Identifiers
			// list counts as not loaded. A forced load is checked against the observation's own
			// Key, because no separate key exists for a list. A loaded list with at least one item
			// replaces the property and is written. An empty list with no forced load writes
			// nothing, not an empty array.
			if (context.ShouldSerialize("identifier"))
			{
				if (numericObservation.Identifiers == null || numericObservation.Identifiers.Count == 0)
				{
					if (numericObservation.Key.HasValue && context.ShouldForceLoad("identifier", numericObservation.Key))
					{
						// ToList materializes the loaded sequence once, so the Count check and the
						// write see the same items.
						List<ActIdentifier> list = numericObservation.LoadCollection<ActIdentifier>("Identifiers", false, (IEnumerable<IdentifiedData>)null).ToList();
						if (list.Count > 0)
						{
							// The loaded list replaces the observation's property, so the caller's
							// instance keeps these items after serialization returns.
							numericObservation.Identifiers = list;
							context.JsonContext.WritePropertyUtil(w, "identifier", numericObservation.Identifiers, context, false);
						}
						else
						{
							// An empty load result is reported as a miss under identifier, the
							// same way a null result is for single related objects.
							context.RegisterMissTarget("identifier", numericObservation.Key.GetValueOrDefault());
						}
					}
				}
				else
				{
					context.JsonContext.WritePropertyUtil(w, "identifier", numericObservation.Identifiers, context, false);
				}
			}
			// Relationships follow the identifier rule exactly: empty counts as absent, a load
			// depends on Key, and an empty load is a miss.
			if (context.ShouldSerialize("relationship"))
			{
				if (numericObservation.Relationships == null || numericObservation.Relationships.Count == 0)
				{
					if (numericObservation.Key.HasValue && context.ShouldForceLoad("relationship", numericObservation.Key))
					{
						List<ActRelationship> list = numericObservation.LoadCollection<ActRelationship>("Relationships", false, (IEnumerable<IdentifiedData>)null).ToList();
						if (list.Count > 0)
						{
							numericObservation.Relationships = list;
							context.JsonContext.WritePropertyUtil(w, "relationship", numericObservation.Relationships, context, false);
						}
						else
						{
							context.RegisterMissTarget("relationship", numericObservation.Key.GetValueOrDefault());
						}
					}
				}
				else
				{
					context.JsonContext.WritePropertyUtil(w, "relationship", numericObservation.Relationships, context, false);
				}
			}
			// Policies load as SecurityPolicyInstance items through the same collection rule,
			// under the JSON name policy.
			if (context.ShouldSerialize("policy"))
			{
				if (numericObservation.Policies == null || numericObservation.Policies.Count == 0)
				{
					if (numericObservation.Key.HasValue && context.ShouldForceLoad("policy", numericObservation.Key))
					{
						List<SecurityPolicyInstance> list = numericObservation.LoadCollection<SecurityPolicyInstance>("Policies", false, (IEnumerable<IdentifiedData>)null).ToList();
						if (list.Count > 0)
						{
							numericObservation.Policies = list;
							context.JsonContext.WritePropertyUtil(w, "policy", numericObservation.Policies, context, false);
						}
						else
						{
							context.RegisterMissTarget("policy", numericObservation.Key.GetValueOrDefault());
						}
					}
				}
				else
				{
					context.JsonContext.WritePropertyUtil(w, "policy", numericObservation.Policies, context, false);
				}
			}
			if (context.ShouldSerialize("extension"))
			{
				if (numericObservation.Extensions == null || numericObservation.Extensions.Count == 0)
				{
					if (numericObservation.Key.HasValue && context.ShouldForceLoad("extension", numericObservation.Key))
					{
						List<ActExtension> list = numericObservation.LoadCollection<ActExtension>("Extensions", false, (IEnumerable<IdentifiedData>)null).ToList();
						if (list.Count > 0)
						{
							numericObservation.Extensions = list;
							context.JsonContext.WritePropertyUtil(w, "extension", numericObservation.Extensions, context, false);
						}
						else
						{
							context.RegisterMissTarget("extension", numericObservation.Key.GetValueOrDefault());
						}
					}
				}
				else
				{
					context.JsonContext.WritePropertyUtil(w, "extension", numericObservation.Extensions, context, false);
				}
			}
			if (context.ShouldSerialize("note"))
			{
				if (numericObservation.Notes == null || numericObservation.Notes.Count == 0)
				{
					if (numericObservation.Key.HasValue && context.ShouldForceLoad("note", numericObservation.Key))
					{
						List<ActNote> list = numericObservation.LoadCollection<ActNote>("Notes", false, (IEnumerable<IdentifiedData>)null).ToList();
						if (list.Count > 0)
						{
							numericObservation.Notes = list;
							context.JsonContext.WritePropertyUtil(w, "note", numericObservation.Notes, context, false);
						}
						else
						{
							context.RegisterMissTarget("note", numericObservation.Key.GetValueOrDefault());
						}
					}
				}
				else
				{
					context.JsonContext.WritePropertyUtil(w, "note", numericObservation.Notes, context, false);
				}
			}
			if (context.ShouldSerialize("tag"))
			{
				if (numericObservation.Tags == null || numericObservation.Tags.Count == 0)
				{
					if (numericObservation.Key.HasValue && context.ShouldForceLoad("tag", numericObservation.Key))
					{
						List<ActTag> list = numericObservation.LoadCollection<ActTag>("Tags", false, (IEnumerable<IdentifiedData>)null).ToList();
						if (list.Count > 0)
						{
							numericObservation.Tags = list;
							context.JsonContext.WritePropertyUtil(w, "tag", numericObservation.Tags, context, false);
						}
						else
						{
							context.RegisterMissTarget("tag", numericObservation.Key.GetValueOrDefault());
						}
					}
				}
				else
				{
					context.JsonContext.WritePropertyUtil(w, "tag", numericObservation.Tags, context, false);
				}
			}
			if (context.ShouldSerialize("protocol"))
			{
				if (numericObservation.Protocols == null || numericObservation.Protocols.Count == 0)
				{
					if (numericObservation.Key.HasValue && context.ShouldForceLoad("protocol", numericObservation.Key))
					{
						List<ActProtocol> list = numericObservation.LoadCollection<ActProtocol>("Protocols", false, (IEnumerable<IdentifiedData>)null).ToList();
						if (list.Count > 0)
						{
							numericObservation.Protocols = list;
							context.JsonContext.WritePropertyUtil(w, "protocol", numericObservation.Protocols, context, false);
						}
						else
						{
							context.RegisterMissTarget("protocol", numericObservation.Key.GetValueOrDefault());
						}
					}
				}
				else
				{
					context.JsonContext.WritePropertyUtil(w, "protocol", numericObservation.Protocols, context, false);
				}
			}
			// Participations are the last collection. After this point, related data is written
			// only when already set, except for createdByModel and obsoletedByModel.
			if (context.ShouldSerialize("participation"))
			{
				if (numericObservation.Participations == null || numericObservation.Participations.Count == 0)
				{
					if (numericObservation.Key.HasValue && context.ShouldForceLoad("participation", numericObservation.Key))
					{
						List<ActParticipation> list = numericObservation.LoadCollection<ActParticipation>("Participations", false, (IEnumerable<IdentifiedData>)null).ToList();
						if (list.Count > 0)
						{
							numericObservation.Participations = list;
							context.JsonContext.WritePropertyUtil(w, "participation", numericObservation.Participations, context, false);
						}
						else
						{
							context.RegisterMissTarget("participation", numericObservation.Key.GetValueOrDefault());
						}
					}
				}
				else
				{
					context.JsonContext.WritePropertyUtil(w, "participation", numericObservation.Participations, context, false);
				}
			}
			// GeoTag is a single object but has no force-load path. It appears only when it is
			// already set on the observation.
			if (context.ShouldSerialize("geo") && numericObservation.GeoTag != null)
			{
				context.JsonContext.WritePropertyUtil(w, "geo", numericObservation.GeoTag, context, false);
			}
			// The version keys are written only when set, and sequence is written only when the
			// nullable VersionSequence has a value.
			if (context.ShouldSerialize("previousVersion") && numericObservation.PreviousVersionKey.HasValue)
			{
				context.JsonContext.WritePropertyUtil(w, "previousVersion", numericObservation.PreviousVersionKey, context, false);
			}
			if (context.ShouldSerialize("version") && numericObservation.VersionKey.HasValue)
			{
				context.JsonContext.WritePropertyUtil(w, "version", numericObservation.VersionKey, context, false);
			}
			if (context.ShouldSerialize("sequence") && numericObservation.VersionSequence.HasValue)
			{
				context.JsonContext.WritePropertyUtil(w, "sequence", numericObservation.VersionSequence, context, false);
			}
			// creationTimeModel is written whenever it is selected, with no presence check.
			// obsoletionTimeModel below needs ObsoletionTime to have a value. The typed form and
			// the Xml string form of each time can both appear.
			if (context.ShouldSerialize("creationTimeModel"))
			{
				context.JsonContext.WritePropertyUtil(w, "creationTimeModel", numericObservation.CreationTime, context, false);
			}
			if (context.ShouldSerialize("creationTime") && numericObservation.CreationTimeXml != null)
			{
				context.JsonContext.WritePropertyUtil(w, "creationTime", numericObservation.CreationTimeXml, context, false);
			}
			if (context.ShouldSerialize("obsoletionTimeModel") && numericObservation.ObsoletionTime.HasValue)
			{
				context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", numericObservation.ObsoletionTime, context, false);
			}
			if (context.ShouldSerialize("obsoletionTime") && numericObservation.ObsoletionTimeXml != null)
			{
				context.JsonContext.WritePropertyUtil(w, "obsoletionTime", numericObservation.ObsoletionTimeXml, context, false);
			}
			// createdByModel and obsoletedByModel load SecurityProvenance through the load-or-miss
			// pattern. Their model names are written before the plain key names createdBy and
			// obsoletedBy.
			if (context.ShouldSerialize("createdByModel"))
			{
				if (numericObservation.CreatedBy == null)
				{
					if (numericObservation.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", numericObservation.Key))
					{
						SecurityProvenance createdBy = numericObservation.LoadProperty<SecurityProvenance>("CreatedBy", false, (IEnumerable<IdentifiedData>)null);
						if (createdBy != null)
						{
							numericObservation.CreatedBy = createdBy;
							context.JsonContext.WritePropertyUtil(w, "createdByModel", numericObservation.CreatedBy, context, false);
						}
						else
						{
							context.RegisterMissTarget("createdByModel", numericObservation.Key.GetValueOrDefault());
						}
					}
				}
				else
				{
					context.JsonContext.WritePropertyUtil(w, "createdByModel", numericObservation.CreatedBy, context, false);
				}
			}
			if (context.ShouldSerialize("obsoletedByModel"))
			{
				if (numericObservation.ObsoletedBy == null)
				{
					if (numericObservation.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", numericObservation.Key))
					{
						SecurityProvenance obsoletedBy = numericObservation.LoadProperty<SecurityProvenance>("ObsoletedBy", false, (IEnumerable<IdentifiedData>)null);
						if (obsoletedBy != null)
						{
							numericObservation.ObsoletedBy = obsoletedBy;
							context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", numericObservation.ObsoletedBy, context, false);
						}
						else
						{
							context.RegisterMissTarget("obsoletedByModel", numericObservation.Key.GetValueOrDefault());
						}
					}
				}
				else
				{
					context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", numericObservation.ObsoletedBy, context, false);
				}
			}
			if (context.ShouldSerialize("createdBy") && numericObservation.CreatedByKey.HasValue)
			{
				context.JsonContext.WritePropertyUtil(w, "createdBy", numericObservation.CreatedByKey, context, false);
			}
			if (context.ShouldSerialize("obsoletedBy") && numericObservation.ObsoletedByKey.HasValue)
			{
				context.JsonContext.WritePropertyUtil(w, "obsoletedBy", numericObservation.ObsoletedByKey, context, false);
			}
			// id carries Key, the same value given to every ShouldForceLoad and RegisterMissTarget
			// call above.
			if (context.ShouldSerialize("id") && numericObservation.Key.HasValue)
			{
				context.JsonContext.WritePropertyUtil(w, "id", numericObservation.Key, context, false);
			}
			// BatchOperation is written whenever it is selected, with no check against a default
			// value.
			if (context.ShouldSerialize("operation"))
			{
				context.JsonContext.WritePropertyUtil(w, "operation", numericObservation.BatchOperation, context, false);
			}
		}
		/// <summary>
		/// Builds a new NumericObservation from the reader, which may sit on the object's
		/// StartObject or on a token already inside it. It returns when it reaches the EndObject at
		/// the computed depth.
		/// </summary>
		public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
		{
			NumericObservation numericObservation = new NumericObservation();
			// In Json.NET an object's StartObject and EndObject share a Depth, and the object's
			// members are one level deeper. Called on StartObject at Depth 2, the target stays 2.
			// Called on a member token at Depth 3, it drops to 2. Either way the loop stops at
			// that object's own EndObject.
			int depth = r.Depth;
			if (r.TokenType != JsonToken.StartObject)
			{
				depth--;
			}
			// Shared holder for each property's read result. Every case overwrites it before
			// testing it.
			object value = null;
			while (r.Read())
			{
				// Once a value is consumed, the next token must be a property name or this
				// object's EndObject. Any other token, including an EndObject at a different
				// depth, raises JsonSerializationException.
				if (r.TokenType != JsonToken.PropertyName)
				{
					if (r.TokenType == JsonToken.EndObject && r.Depth == depth)
					{
						return numericObservation;
					}
					throw new JsonSerializationException("JSON in invalid state");
				}
				// A property name whose Value is not a string is skipped together with its value.
				string text = r.Value as string;
				if (text == null)
				{
					r.Skip();
					continue;
				}
				switch (text)
				{
				// ReadAsString advances to the value and returns it as a string for the binder. If
				// the bound type is anything other than NumericObservation, the rest of the object
				// is read by that type's formatter and its result is returned at once. Values
				// already assigned to the local instance do not carry over. A matching type simply
				// continues the loop.
				case "$type":
					{
						Type type = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
						if (type != typeof(NumericObservation))
						{
							return (NumericObservation)context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
						}
						continue;
					}
				// Every case takes the same steps. Read moves from the name to the value token.
				// ReadElementUtil then converts that token to the stated type, under a child
				// context that is named after the property and points at the observation being
				// built. Only a non-null result is assigned, so a JSON null leaves the property at
				// its constructor default.
				case "valueType":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("valueType", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.ValueType = (string)value;
					}
					continue;
				// Because a null result is never assigned, a JSON null for value keeps whatever
				// Value the new instance starts with.
				case "value":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(decimal?), new JsonSerializationContext("value", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.Value = (decimal?)value;
					}
					continue;
				case "interpretationConcept":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("interpretationConcept", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.InterpretationConceptKey = (Guid?)value;
					}
					continue;
				// Model objects are stored without touching their key properties.
				// interpretationConcept and interpretationConceptModel are therefore set
				// independently, and nothing checks that they agree.
				case "interpretationConceptModel":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("interpretationConceptModel", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.InterpretationConcept = (Concept)value;
					}
					continue;
				// The cast unboxes, so it relies on ReadElementUtil returning a boxed bool for
				// typeof(bool).
				case "isNegated":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(bool), new JsonSerializationContext("isNegated", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.IsNegated = (bool)value;
					}
					continue;
				case "template":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("template", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.TemplateKey = (Guid?)value;
					}
					continue;
				case "templateModel":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(TemplateDefinition), new JsonSerializationContext("templateModel", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.Template = (TemplateDefinition)value;
					}
					continue;
				// Times arrive as strings and go into the Xml properties, the same forms Serialize
				// writes for these three names.
				case "actTime":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("actTime", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.ActTimeXml = (string)value;
					}
					continue;
				case "startTime":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("startTime", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.StartTimeXml = (string)value;
					}
					continue;
				case "stopTime":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("stopTime", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.StopTimeXml = (string)value;
					}
					continue;
				case "classConcept":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("classConcept", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.ClassConceptKey = (Guid?)value;
					}
					continue;
				case "moodConcept":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("moodConcept", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.MoodConceptKey = (Guid?)value;
					}
					continue;
				case "reasonConcept":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("reasonConcept", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.ReasonConceptKey = (Guid?)value;
					}
					continue;
				case "obsoletionReason":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletionReason", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.ObsoletionReasonKey = (Guid?)value;
					}
					continue;
				case "statusConcept":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("statusConcept", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.StatusConceptKey = (Guid?)value;
					}
					continue;
				case "typeConcept":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("typeConcept", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.TypeConceptKey = (Guid?)value;
					}
					continue;
				case "classConceptModel":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("classConceptModel", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.ClassConcept = (Concept)value;
					}
					continue;
				case "moodConceptModel":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("moodConceptModel", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.MoodConcept = (Concept)value;
					}
					continue;
				case "reasonConceptModel":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("reasonConceptModel", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.ReasonConcept = (Concept)value;
					}
					continue;
				case "obsoletionReasonModel":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("obsoletionReasonModel", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.ObsoletionReasonConcept = (Concept)value;
					}
					continue;
				case "statusConceptModel":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("statusConceptModel", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.StatusConcept = (Concept)value;
					}
					continue;
				case "typeConceptModel":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("typeConceptModel", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.TypeConcept = (Concept)value;
					}
					continue;
				// Collections are read as whole lists and replace the observation's list. If a
				// name repeats in the JSON, only the last list is kept, as with any other repeated
				// property.
				case "identifier":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(List<ActIdentifier>), new JsonSerializationContext("identifier", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.Identifiers = (List<ActIdentifier>)value;
					}
					continue;
				case "relationship":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(List<ActRelationship>), new JsonSerializationContext("relationship", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.Relationships = (List<ActRelationship>)value;
					}
					continue;
				case "policy":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(List<SecurityPolicyInstance>), new JsonSerializationContext("policy", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.Policies = (List<SecurityPolicyInstance>)value;
					}
					continue;
				case "extension":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(List<ActExtension>), new JsonSerializationContext("extension", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.Extensions = (List<ActExtension>)value;
					}
					continue;
				case "note":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(List<ActNote>), new JsonSerializationContext("note", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.Notes = (List<ActNote>)value;
					}
					continue;
				case "tag":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(List<ActTag>), new JsonSerializationContext("tag", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.Tags = (List<ActTag>)value;
					}
					continue;
				case "protocol":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(List<ActProtocol>), new JsonSerializationContext("protocol", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.Protocols = (List<ActProtocol>)value;
					}
					continue;
				case "participation":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(List<ActParticipation>), new JsonSerializationContext("participation", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.Participations = (List<ActParticipation>)value;
					}
					continue;
				// GeoTag is read as one object, matching the direct write in Serialize.
				case "geo":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(GeoTag), new JsonSerializationContext("geo", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.GeoTag = (GeoTag)value;
					}
					continue;
				case "previousVersion":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("previousVersion", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.PreviousVersionKey = (Guid?)value;
					}
					continue;
				case "version":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("version", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.VersionKey = (Guid?)value;
					}
					continue;
				// sequence is read as a nullable long into VersionSequence.
				case "sequence":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(long?), new JsonSerializationContext("sequence", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.VersionSequence = (long?)value;
					}
					continue;
				// creationTimeModel is unboxed to a non-nullable DateTimeOffset, unlike
				// obsoletionTimeModel, which is read as nullable.
				case "creationTimeModel":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.CreationTime = (DateTimeOffset)value;
					}
					continue;
				case "creationTime":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("creationTime", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.CreationTimeXml = (string)value;
					}
					continue;
				case "obsoletionTimeModel":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.ObsoletionTime = (DateTimeOffset?)value;
					}
					continue;
				case "obsoletionTime":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("obsoletionTime", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.ObsoletionTimeXml = (string)value;
					}
					continue;
				case "createdByModel":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.CreatedBy = (SecurityProvenance)value;
					}
					continue;
				case "obsoletedByModel":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.ObsoletedBy = (SecurityProvenance)value;
					}
					continue;
				case "createdBy":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("createdBy", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.CreatedByKey = (Guid?)value;
					}
					continue;
				case "obsoletedBy":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.ObsoletedByKey = (Guid?)value;
					}
					continue;
				// id sets Key, the value Serialize later passes to every forced load and miss
				// registration.
				case "id":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.Key = (Guid?)value;
					}
					continue;
				// The operation is read as BatchOperationType and unboxed into BatchOperation.
				case "operation":
					r.Read();
					value = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, numericObservation, context));
					if (value != null)
					{
						numericObservation.BatchOperation = (BatchOperationType)value;
					}
					continue;
				}
				// A name with no case is skipped together with its whole value, nested objects
				// included. Unknown properties are therefore ignored rather than rejected.
				r.Skip();
			}
			// Reached only when the reader runs out of tokens before the closing EndObject. The
			// partly filled observation is then returned without error.
			return numericObservation;
		}
		/// <summary>
		/// Returns null for every input, so this formatter gives no simple-value form of an
		/// observation.
		/// </summary>
		public object FromSimpleValue(object o)
		{
			return null;
		}
		/// <summary>
		/// Likewise returns null whatever o is.
		/// </summary>
		public object GetSimpleValue(object o)
		{
			return null;
		}
	}
}
