/*
 * Converts SubstanceAdministration acts to and from JSON through a JsonSerializationContext, which
 * decides per property name what is written and supplies the JsonContext helpers that write or
 * read each value. Serialize walks a fixed list of properties, writing keys only when set and, for
 * related objects or collections not yet in memory, asking the context whether to load them now
 * and recording a miss when a load comes back empty. Deserialize reads property names one by one,
 * maps each to the matching member of a new SubstanceAdministration, and hands off to another
 * formatter when a "$type" entry binds to a different type. The ModelSerializationBinder field is
 * used only by Deserialize, to turn "$type" text into a Type.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.Acts;
using TormeRo.Core.Model.Collection;
using TormeRo.Core.Model.Entities;
using TormeRo.Core.Model.Json.Formatter;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace TormeRo.Core.Model.Json.Formatter
{
	/// <summary>
	/// Represents a JSON serializer for serialization of the <see cref="Acts.SubstanceAdministration"/> model class.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class SubstanceAdministrationViewModelSerializer : IJsonViewModelTypeFormatter
	{
		// Model binder
		private ModelSerializationBinder m_binder = new ModelSerializationBinder();

		/// <summary>
		/// Gets the handles type.
		/// </summary>
		/// <value>The handles type.</value>
		public Type HandlesType => typeof(SubstanceAdministration);

		/// <summary>
		/// Writes an object to a JSON stream.
		/// </summary>
		public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
		{
			// A null argument would pass the reference cast below unchanged and then fail on the
			// first property read, so it is rejected here before any property is touched.
			if (o == null) throw new ArgumentNullException(nameof(o));

			// Declared outside the try block so the cast result stays in scope for every property
			// write that follows.
			SubstanceAdministration obj = null;
			try
			{
				// Any object that is not a SubstanceAdministration or a subtype of it fails this
				// cast; the resulting exception is wrapped so the caller receives an
				// ArgumentException naming both the actual and the expected type.
				obj = (SubstanceAdministration)o;
			}
			catch (Exception ex)
			{
				throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(SubstanceAdministration)}", ex);
			}


			// Only name/value pairs are written here; no StartObject or EndObject is emitted, so
			// the caller owns the enclosing JSON object. Each entry is gated by
			// context.ShouldSerialize, and a nullable key writes nothing when empty, so an act
			// without a RouteKey yields no "route" entry at all rather than a JSON null.
			if (context.ShouldSerialize("route"))
				if (!obj.RouteKey.HasValue)
				{ }
				else
					context.JsonContext.WritePropertyUtil(w, "route", obj.RouteKey, context);

			// Same rule as "route": the dose unit key is written only when selected and present.
			if (context.ShouldSerialize("doseUnit"))
				if (!obj.DoseUnitKey.HasValue)
				{ }
				else
					context.JsonContext.WritePropertyUtil(w, "doseUnit", obj.DoseUnitKey, context);

			// If Route is already in memory it is written directly. Otherwise it is loaded only
			// when RouteKey is set and the context approves a forced load for this act. A loaded
			// Concept is assigned back to obj, so serializing changes the act and later passes
			// over the same instance write it without loading again. A null load is reported
			// through RegisterMissTarget and nothing is written. Example: RouteKey set, Route
			// null, ShouldForceLoad false gives a "route" entry but no "routeModel".
			if (context.ShouldSerialize("routeModel"))
				if (obj.Route == null)
				{
					// The nullable act Key is handed to ShouldForceLoad as is; the collection
					// blocks further down pass Key.Value and require it to be set.
					if (obj.RouteKey.HasValue && context.ShouldForceLoad("routeModel", obj.Key))
					{
						// The string passed to LoadProperty names the member to load and must
						// match the property on the act.
						var load = obj.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("Route");
						if (load != null)
						{
							obj.Route = load;
							context.JsonContext.WritePropertyUtil(w, "routeModel", obj.Route, context);
						}
						else
							context.RegisterMissTarget("routeModel", obj.Key.GetValueOrDefault());
					}
				}
				else
					context.JsonContext.WritePropertyUtil(w, "routeModel", obj.Route, context);

			// Same lazy-load pattern as "routeModel", keyed on DoseUnitKey and loading through the
			// "DoseUnit" member.
			if (context.ShouldSerialize("doseUnitModel"))
				if (obj.DoseUnit == null)
				{
					if (obj.DoseUnitKey.HasValue && context.ShouldForceLoad("doseUnitModel", obj.Key))
					{
						var load = obj.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("DoseUnit");
						if (load != null)
						{
							obj.DoseUnit = load;
							context.JsonContext.WritePropertyUtil(w, "doseUnitModel", obj.DoseUnit, context);
						}
						else
							context.RegisterMissTarget("doseUnitModel", obj.Key.GetValueOrDefault());
					}
				}
				else
					context.JsonContext.WritePropertyUtil(w, "doseUnitModel", obj.DoseUnit, context);

			// Written whenever selected, with no presence check, so a zero or default quantity
			// still appears in the output.
			if (context.ShouldSerialize("doseQuantity"))
				context.JsonContext.WritePropertyUtil(w, "doseQuantity", obj.DoseQuantity, context);

			// The JSON name "doseSequence" differs from the member SequenceId; Deserialize maps it
			// back to SequenceId.
			if (context.ShouldSerialize("doseSequence"))
				if (!obj.SequenceId.HasValue)
				{ }
				else
					context.JsonContext.WritePropertyUtil(w, "doseSequence", obj.SequenceId, context);

			// Body site key, written only when SiteKey has a value.
			if (context.ShouldSerialize("site"))
				if (!obj.SiteKey.HasValue)
				{ }
				else
					context.JsonContext.WritePropertyUtil(w, "site", obj.SiteKey, context);

			// Same lazy-load pattern, keyed on SiteKey and loading through the "Site" member.
			if (context.ShouldSerialize("siteModel"))
				if (obj.Site == null)
				{
					if (obj.SiteKey.HasValue && context.ShouldForceLoad("siteModel", obj.Key))
					{
						var load = obj.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("Site");
						if (load != null)
						{
							obj.Site = load;
							context.JsonContext.WritePropertyUtil(w, "siteModel", obj.Site, context);
						}
						else
							context.RegisterMissTarget("siteModel", obj.Key.GetValueOrDefault());
					}
				}
				else
					context.JsonContext.WritePropertyUtil(w, "siteModel", obj.Site, context);

			// Written whenever selected, with no presence check, so a false flag is still emitted.
			if (context.ShouldSerialize("isNegated"))
				context.JsonContext.WritePropertyUtil(w, "isNegated", obj.IsNegated, context);

			// Template key, written only when present.
			if (context.ShouldSerialize("template"))
				if (!obj.TemplateKey.HasValue)
				{ }
				else
					context.JsonContext.WritePropertyUtil(w, "template", obj.TemplateKey, context);

			// Unlike the concept properties, this load asks for a TemplateDefinition through the
			// "Template" member; otherwise the pattern matches "routeModel".
			if (context.ShouldSerialize("templateModel"))
				if (obj.Template == null)
				{
					if (obj.TemplateKey.HasValue && context.ShouldForceLoad("templateModel", obj.Key))
					{
						var load = obj.LoadProperty<TormeRo.Core.Model.DataTypes.TemplateDefinition>("Template");
						if (load != null)
						{
							obj.Template = load;
							context.JsonContext.WritePropertyUtil(w, "templateModel", obj.Template, context);
						}
						else
							context.RegisterMissTarget("templateModel", obj.Key.GetValueOrDefault());
					}
				}
				else
					context.JsonContext.WritePropertyUtil(w, "templateModel", obj.Template, context);

			// Times are written from their text forms (ActTimeXml and the like); a null string
			// omits the entry, and Deserialize stores the text back into the same member.
			if (context.ShouldSerialize("actTime"))
				if (obj.ActTimeXml == null)
				{ }
				else
					context.JsonContext.WritePropertyUtil(w, "actTime", obj.ActTimeXml, context);

			// Start time text, omitted when StartTimeXml is null.
			if (context.ShouldSerialize("startTime"))
				if (obj.StartTimeXml == null)
				{ }
				else
					context.JsonContext.WritePropertyUtil(w, "startTime", obj.StartTimeXml, context);

			// Stop time text, omitted when StopTimeXml is null.
			if (context.ShouldSerialize("stopTime"))
				if (obj.StopTimeXml == null)
				{ }
				else
					context.JsonContext.WritePropertyUtil(w, "stopTime", obj.StopTimeXml, context);

			// The six concept keys are written in a fixed order before any of their model
			// counterparts, so in the output every key precedes the loaded objects.
			if (context.ShouldSerialize("classConcept"))
				if (!obj.ClassConceptKey.HasValue)
				{ }
				else
					context.JsonContext.WritePropertyUtil(w, "classConcept", obj.ClassConceptKey, context);

			// Mood concept key, written only when present.
			if (context.ShouldSerialize("moodConcept"))
				if (!obj.MoodConceptKey.HasValue)
				{ }
				else
					context.JsonContext.WritePropertyUtil(w, "moodConcept", obj.MoodConceptKey, context);

			// Reason concept key, written only when present.
			if (context.ShouldSerialize("reasonConcept"))
				if (!obj.ReasonConceptKey.HasValue)
				{ }
				else
					context.JsonContext.WritePropertyUtil(w, "reasonConcept", obj.ReasonConceptKey, context);

			// Obsoletion reason key, written only when present.
			if (context.ShouldSerialize("obsoletionReason"))
				if (!obj.ObsoletionReasonKey.HasValue)
				{ }
				else
					context.JsonContext.WritePropertyUtil(w, "obsoletionReason", obj.ObsoletionReasonKey, context);

			// Status concept key, written only when present.
			if (context.ShouldSerialize("statusConcept"))
				if (!obj.StatusConceptKey.HasValue)
				{ }
				else
					context.JsonContext.WritePropertyUtil(w, "statusConcept", obj.StatusConceptKey, context);

			// Type concept key, written only when present.
			if (context.ShouldSerialize("typeConcept"))
				if (!obj.TypeConceptKey.HasValue)
				{ }
				else
					context.JsonContext.WritePropertyUtil(w, "typeConcept", obj.TypeConceptKey, context);

			// First of the six concept model blocks; each follows the "routeModel" pattern with
			// its own key, member name and JSON name.
			if (context.ShouldSerialize("classConceptModel"))
				if (obj.ClassConcept == null)
				{
					if (obj.ClassConceptKey.HasValue && context.ShouldForceLoad("classConceptModel", obj.Key))
					{
						var load = obj.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("ClassConcept");
						if (load != null)
						{
							obj.ClassConcept = load;
							context.JsonContext.WritePropertyUtil(w, "classConceptModel", obj.ClassConcept, context);
						}
						else
							context.RegisterMissTarget("classConceptModel", obj.Key.GetValueOrDefault());
					}
				}
				else
					context.JsonContext.WritePropertyUtil(w, "classConceptModel", obj.ClassConcept, context);

			// Loaded through "MoodConcept" when MoodConceptKey is set and the context approves.
			if (context.ShouldSerialize("moodConceptModel"))
				if (obj.MoodConcept == null)
				{
					if (obj.MoodConceptKey.HasValue && context.ShouldForceLoad("moodConceptModel", obj.Key))
					{
						var load = obj.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("MoodConcept");
						if (load != null)
						{
							obj.MoodConcept = load;
							context.JsonContext.WritePropertyUtil(w, "moodConceptModel", obj.MoodConcept, context);
						}
						else
							context.RegisterMissTarget("moodConceptModel", obj.Key.GetValueOrDefault());
					}
				}
				else
					context.JsonContext.WritePropertyUtil(w, "moodConceptModel", obj.MoodConcept, context);

			// Loaded through "ReasonConcept" when ReasonConceptKey is set and the context
			// approves.
			if (context.ShouldSerialize("reasonConceptModel"))
				if (obj.ReasonConcept == null)
				{
					if (obj.ReasonConceptKey.HasValue && context.ShouldForceLoad("reasonConceptModel", obj.Key))
					{
						var load = obj.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("ReasonConcept");
						if (load != null)
						{
							obj.ReasonConcept = load;
							context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", obj.ReasonConcept, context);
						}
						else
							context.RegisterMissTarget("reasonConceptModel", obj.Key.GetValueOrDefault());
					}
				}
				else
					context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", obj.ReasonConcept, context);

			// The JSON name "obsoletionReasonModel" maps to the member ObsoletionReasonConcept,
			// which is also the name passed to LoadProperty, while the guard uses
			// ObsoletionReasonKey.
			if (context.ShouldSerialize("obsoletionReasonModel"))
				if (obj.ObsoletionReasonConcept == null)
				{
					if (obj.ObsoletionReasonKey.HasValue && context.ShouldForceLoad("obsoletionReasonModel", obj.Key))
					{
						var load = obj.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("ObsoletionReasonConcept");
						if (load != null)
						{
							obj.ObsoletionReasonConcept = load;
							context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", obj.ObsoletionReasonConcept, context);
						}
						else
							context.RegisterMissTarget("obsoletionReasonModel", obj.Key.GetValueOrDefault());
					}
				}
				else
					context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", obj.ObsoletionReasonConcept, context);

			// Loaded through "StatusConcept" when StatusConceptKey is set and the context
			// approves.
			if (context.ShouldSerialize("statusConceptModel"))
				if (obj.StatusConcept == null)
				{
					if (obj.StatusConceptKey.HasValue && context.ShouldForceLoad("statusConceptModel", obj.Key))
					{
						var load = obj.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("StatusConcept");
						if (load != null)
						{
							obj.StatusConcept = load;
							context.JsonContext.WritePropertyUtil(w, "statusConceptModel", obj.StatusConcept, context);
						}
						else
							context.RegisterMissTarget("statusConceptModel", obj.Key.GetValueOrDefault());
					}
				}
				else
					context.JsonContext.WritePropertyUtil(w, "statusConceptModel", obj.StatusConcept, context);

			// Loaded through "TypeConcept" when TypeConceptKey is set and the context approves.
			if (context.ShouldSerialize("typeConceptModel"))
				if (obj.TypeConcept == null)
				{
					if (obj.TypeConceptKey.HasValue && context.ShouldForceLoad("typeConceptModel", obj.Key))
					{
						var load = obj.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("TypeConcept");
						if (load != null)
						{
							obj.TypeConcept = load;
							context.JsonContext.WritePropertyUtil(w, "typeConceptModel", obj.TypeConcept, context);
						}
						else
							context.RegisterMissTarget("typeConceptModel", obj.Key.GetValueOrDefault());
					}
				}
				else
					context.JsonContext.WritePropertyUtil(w, "typeConceptModel", obj.TypeConcept, context);

			// A null list and an empty list are treated alike:
			// (obj.Identifiers?.Count).GetValueOrDefault() yields 0 for both. Loading needs the
			// act's own Key, since the collection belongs to the act rather than to a separate
			// key. The loaded sequence goes through ToList so its Count can be tested and the same
			// list assigned back to obj. An empty load is registered as a miss and nothing is
			// written, so an act with no identifiers produces no "identifier" entry.
			if (context.ShouldSerialize("identifier"))
				if ((obj.Identifiers?.Count).GetValueOrDefault() == 0)
				{
					if (obj.Key.HasValue && context.ShouldForceLoad("identifier", obj.Key.Value))
					{
						var load = obj.LoadCollection<TormeRo.Core.Model.DataTypes.ActIdentifier>("Identifiers").ToList();
						if (load.Count > 0)
						{
							obj.Identifiers = load;
							context.JsonContext.WritePropertyUtil(w, "identifier", obj.Identifiers, context);
						}
						else
							context.RegisterMissTarget("identifier", obj.Key.GetValueOrDefault());
					}
				}
				else
					context.JsonContext.WritePropertyUtil(w, "identifier", obj.Identifiers, context);

			// Relationships follow the "identifier" collection pattern, loaded as ActRelationship
			// items through the "Relationships" member.
			if (context.ShouldSerialize("relationship"))
				if ((obj.Relationships?.Count).GetValueOrDefault() == 0)
				{
					if (obj.Key.HasValue && context.ShouldForceLoad("relationship", obj.Key.Value))
					{
						var load = obj.LoadCollection<TormeRo.Core.Model.Acts.ActRelationship>("Relationships").ToList();
						if (load.Count > 0)
						{
							obj.Relationships = load;
							context.JsonContext.WritePropertyUtil(w, "relationship", obj.Relationships, context);
						}
						else
							context.RegisterMissTarget("relationship", obj.Key.GetValueOrDefault());
					}
				}
				else
					context.JsonContext.WritePropertyUtil(w, "relationship", obj.Relationships, context);

			// Security policy instances follow the same collection pattern through the "Policies"
			// member.
			if (context.ShouldSerialize("policy"))
				if ((obj.Policies?.Count).GetValueOrDefault() == 0)
				{
					if (obj.Key.HasValue && context.ShouldForceLoad("policy", obj.Key.Value))
					{
						var load = obj.LoadCollection<TormeRo.Core.Model.Security.SecurityPolicyInstance>("Policies").ToList();
						if (load.Count > 0)
						{
							obj.Policies = load;
							context.JsonContext.WritePropertyUtil(w, "policy", obj.Policies, context);
						}
						else
							context.RegisterMissTarget("policy", obj.Key.GetValueOrDefault());
					}
				}
				else
					context.JsonContext.WritePropertyUtil(w, "policy", obj.Policies, context);

			// Extensions follow the same collection pattern through the "Extensions" member.
			if (context.ShouldSerialize("extension"))
				if ((obj.Extensions?.Count).GetValueOrDefault() == 0)
				{
					if (obj.Key.HasValue && context.ShouldForceLoad("extension", obj.Key.Value))
					{
						var load = obj.LoadCollection<TormeRo.Core.Model.DataTypes.ActExtension>("Extensions").ToList();
						if (load.Count > 0)
						{
							obj.Extensions = load;
							context.JsonContext.WritePropertyUtil(w, "extension", obj.Extensions, context);
						}
						else
							context.RegisterMissTarget("extension", obj.Key.GetValueOrDefault());
					}
				}
				else
					context.JsonContext.WritePropertyUtil(w, "extension", obj.Extensions, context);

			// Notes follow the same collection pattern through the "Notes" member.
			if (context.ShouldSerialize("note"))
				if ((obj.Notes?.Count).GetValueOrDefault() == 0)
				{
					if (obj.Key.HasValue && context.ShouldForceLoad("note", obj.Key.Value))
					{
						var load = obj.LoadCollection<TormeRo.Core.Model.DataTypes.ActNote>("Notes").ToList();
						if (load.Count > 0)
						{
							obj.Notes = load;
							context.JsonContext.WritePropertyUtil(w, "note", obj.Notes, context);
						}
						else
							context.RegisterMissTarget("note", obj.Key.GetValueOrDefault());
					}
				}
				else
					context.JsonContext.WritePropertyUtil(w, "note", obj.Notes, context);

			// Tags follow the same collection pattern through the "Tags" member.
			if (context.ShouldSerialize("tag"))
				if ((obj.Tags?.Count).GetValueOrDefault() == 0)
				{
					if (obj.Key.HasValue && context.ShouldForceLoad("tag", obj.Key.Value))
					{
						var load = obj.LoadCollection<TormeRo.Core.Model.DataTypes.ActTag>("Tags").ToList();
						if (load.Count > 0)
						{
							obj.Tags = load;
							context.JsonContext.WritePropertyUtil(w, "tag", obj.Tags, context);
						}
						else
							context.RegisterMissTarget("tag", obj.Key.GetValueOrDefault());
					}
				}
				else
					context.JsonContext.WritePropertyUtil(w, "tag", obj.Tags, context);

			// Protocols follow the same collection pattern through the "Protocols" member.
			if (context.ShouldSerialize("protocol"))
				if ((obj.Protocols?.Count).GetValueOrDefault() == 0)
				{
					if (obj.Key.HasValue && context.ShouldForceLoad("protocol", obj.Key.Value))
					{
						var load = obj.LoadCollection<TormeRo.Core.Model.Acts.ActProtocol>("Protocols").ToList();
						if (load.Count > 0)
						{
							obj.Protocols = load;
							context.JsonContext.WritePropertyUtil(w, "protocol", obj.Protocols, context);
						}
						else
							context.RegisterMissTarget("protocol", obj.Key.GetValueOrDefault());
					}
				}
				else
					context.JsonContext.WritePropertyUtil(w, "protocol", obj.Protocols, context);

			// Participations follow the same collection pattern through the "Participations"
			// member; a populated list is written as is, without a load.
			if (context.ShouldSerialize("participation"))
				if ((obj.Participations?.Count).GetValueOrDefault() == 0)
				{
					if (obj.Key.HasValue && context.ShouldForceLoad("participation", obj.Key.Value))
					{
						var load = obj.LoadCollection<TormeRo.Core.Model.Acts.ActParticipation>("Participations").ToList();
						if (load.Count > 0)
						{
							obj.Participations = load;
							context.JsonContext.WritePropertyUtil(w, "participation", obj.Participations, context);
						}
						else
							context.RegisterMissTarget("participation", obj.Key.GetValueOrDefault());
					}
				}
				else
					context.JsonContext.WritePropertyUtil(w, "participation", obj.Participations, context);

			// The geographic tag is written only when GeoTag is set; it is never loaded here.
			if (context.ShouldSerialize("geo"))
				if (obj.GeoTag == null)
				{ }
				else
					context.JsonContext.WritePropertyUtil(w, "geo", obj.GeoTag, context);

			// Version identity: previous version key, version key and the numeric VersionSequence
			// (JSON name "sequence") are each written only when present.
			if (context.ShouldSerialize("previousVersion"))
				if (!obj.PreviousVersionKey.HasValue)
				{ }
				else
					context.JsonContext.WritePropertyUtil(w, "previousVersion", obj.PreviousVersionKey, context);

			// Version key, written only when present.
			if (context.ShouldSerialize("version"))
				if (!obj.VersionKey.HasValue)
				{ }
				else
					context.JsonContext.WritePropertyUtil(w, "version", obj.VersionKey, context);

			// The JSON name "sequence" maps to VersionSequence, which Deserialize reads back as a
			// long.
			if (context.ShouldSerialize("sequence"))
				if (!obj.VersionSequence.HasValue)
				{ }
				else
					context.JsonContext.WritePropertyUtil(w, "sequence", obj.VersionSequence, context);

			// The "creationTimeModel" value is written whenever selected, while the "creationTime"
			// text below depends on CreationTimeXml being non-null, so both forms can appear
			// together in one output.
			if (context.ShouldSerialize("creationTimeModel"))
				context.JsonContext.WritePropertyUtil(w, "creationTimeModel", obj.CreationTime, context);

			// Creation time text, omitted when CreationTimeXml is null.
			if (context.ShouldSerialize("creationTime"))
				if (obj.CreationTimeXml == null)
				{ }
				else
					context.JsonContext.WritePropertyUtil(w, "creationTime", obj.CreationTimeXml, context);

			// Unlike creation time, the obsoletion time model is written only when ObsoletionTime
			// has a value.
			if (context.ShouldSerialize("obsoletionTimeModel"))
				if (!obj.ObsoletionTime.HasValue)
				{ }
				else
					context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", obj.ObsoletionTime, context);

			// Obsoletion time text, omitted when ObsoletionTimeXml is null.
			if (context.ShouldSerialize("obsoletionTime"))
				if (obj.ObsoletionTimeXml == null)
				{ }
				else
					context.JsonContext.WritePropertyUtil(w, "obsoletionTime", obj.ObsoletionTimeXml, context);

			// Provenance objects use the same lazy-load pattern with SecurityProvenance, keyed on
			// CreatedByKey; here the model entries are written before their keys, the reverse of
			// the concept fields above.
			if (context.ShouldSerialize("createdByModel"))
				if (obj.CreatedBy == null)
				{
					if (obj.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", obj.Key))
					{
						var load = obj.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("CreatedBy");
						if (load != null)
						{
							obj.CreatedBy = load;
							context.JsonContext.WritePropertyUtil(w, "createdByModel", obj.CreatedBy, context);
						}
						else
							context.RegisterMissTarget("createdByModel", obj.Key.GetValueOrDefault());
					}
				}
				else
					context.JsonContext.WritePropertyUtil(w, "createdByModel", obj.CreatedBy, context);

			// Loaded through the "ObsoletedBy" member when ObsoletedByKey is set and the context
			// approves.
			if (context.ShouldSerialize("obsoletedByModel"))
				if (obj.ObsoletedBy == null)
				{
					if (obj.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", obj.Key))
					{
						var load = obj.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("ObsoletedBy");
						if (load != null)
						{
							obj.ObsoletedBy = load;
							context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", obj.ObsoletedBy, context);
						}
						else
							context.RegisterMissTarget("obsoletedByModel", obj.Key.GetValueOrDefault());
					}
				}
				else
					context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", obj.ObsoletedBy, context);

			// Creator key, written only when present.
			if (context.ShouldSerialize("createdBy"))
				if (!obj.CreatedByKey.HasValue)
				{ }
				else
					context.JsonContext.WritePropertyUtil(w, "createdBy", obj.CreatedByKey, context);

			// Obsoleter key, written only when present.
			if (context.ShouldSerialize("obsoletedBy"))
				if (!obj.ObsoletedByKey.HasValue)
				{ }
				else
					context.JsonContext.WritePropertyUtil(w, "obsoletedBy", obj.ObsoletedByKey, context);

			// The act's own Key, which every load and miss above uses, is written as "id" only
			// when it has a value.
			if (context.ShouldSerialize("id"))
				if (!obj.Key.HasValue)
				{ }
				else
					context.JsonContext.WritePropertyUtil(w, "id", obj.Key, context);

			// The batch operation is written whenever selected, with no presence check.
			if (context.ShouldSerialize("operation"))
				context.JsonContext.WritePropertyUtil(w, "operation", obj.BatchOperation, context);




		}

		/// <summary>
		/// Deserialize the specified JSON stream to an object
		/// </summary>
		public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
		{
			// Filled in as properties arrive; anything absent from the JSON keeps the value the
			// constructor gives it.
			var retVal = new SubstanceAdministration();
			// startDepth must equal the depth of this object's closing EndObject. When the reader
			// sits on StartObject that is its own depth. When this method is entered through a
			// "$type" hand-off, the reader sits on the "$type" string value one level deeper, so
			// one is subtracted. Example: object at depth 2, "$type" value at depth 3, startDepth
			// becomes 2 and the EndObject at depth 2 ends the loop.
			int startDepth = r.Depth;
			if (r.TokenType != JsonToken.StartObject)
				startDepth--;

			// Scratch slot reused by every case; each case overwrites it before testing it, so no
			// value carries over between properties.
			Object value = null;
			// Each pass reads the next token; the cases below consume a whole value, so the next
			// token is either another property name or the closing EndObject. An EndObject at
			// another depth, or any other token, is rejected with JsonSerializationException.
			while (r.Read())
			{
				// Property names are matched by a C# string switch, which is case-sensitive, so
				// "Route" would fall to the default case and be skipped.
				if (r.TokenType == JsonToken.PropertyName)
					switch ((string)r.Value)
					{
						case "$type":
							// ReadAsString advances the reader onto the "$type" value and returns
							// its text; the binder resolves it against the fixed assembly name
							// given here.
							var oType = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
							// When the bound type differs, the rest of the object is read by that
							// type's formatter with the reader still on the "$type" value, and its
							// result is cast to SubstanceAdministration, so the bound type must be
							// this class or a subtype. Members already set on retVal are not
							// passed along.
							if (oType != typeof(SubstanceAdministration))
								return (SubstanceAdministration)context.JsonContext.GetFormatter(oType).Deserialize(r, oType, context);
							// For a matching type nothing changes and reading continues with the
							// next property.
							break;
						case "route":
							// Moves from the property name onto its value so ReadElementUtil
							// starts on the value token; every case needs this step.
							r.Read();
							// Each value is read under a child context named after the JSON
							// property, with retVal as the owner and the current context as
							// parent.
							value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("route", context.JsonContext, retVal, context));
							// A null result leaves the member unchanged, so "route": null keeps
							// RouteKey at its default.
							if (value != null) retVal.RouteKey = (Guid?)value;
							break;
						case "doseUnit":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("doseUnit", context.JsonContext, retVal, context));
							if (value != null) retVal.DoseUnitKey = (Guid?)value;
							break;
						case "routeModel":
							r.Read();
							// The embedded concept object is read as a Concept and assigned to
							// Route directly; RouteKey is set only by the separate "route" entry.
							value = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("routeModel", context.JsonContext, retVal, context));
							if (value != null) retVal.Route = (TormeRo.Core.Model.DataTypes.Concept)value;
							break;
						case "doseUnitModel":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("doseUnitModel", context.JsonContext, retVal, context));
							if (value != null) retVal.DoseUnit = (TormeRo.Core.Model.DataTypes.Concept)value;
							break;
						case "doseQuantity":
							r.Read();
							// A null result leaves DoseQuantity at its default instead of reaching
							// the unboxing cast, which would throw on null.
							value = context.JsonContext.ReadElementUtil(r, typeof(decimal), new JsonSerializationContext("doseQuantity", context.JsonContext, retVal, context));
							if (value != null) retVal.DoseQuantity = (decimal)value;
							break;
						case "doseSequence":
							r.Read();
							// Maps the JSON name "doseSequence" back to SequenceId.
							value = context.JsonContext.ReadElementUtil(r, typeof(int?), new JsonSerializationContext("doseSequence", context.JsonContext, retVal, context));
							if (value != null) retVal.SequenceId = (int?)value;
							break;
						case "site":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("site", context.JsonContext, retVal, context));
							if (value != null) retVal.SiteKey = (Guid?)value;
							break;
						case "siteModel":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("siteModel", context.JsonContext, retVal, context));
							if (value != null) retVal.Site = (TormeRo.Core.Model.DataTypes.Concept)value;
							break;
						case "isNegated":
							r.Read();
							// As with the quantity, a null leaves IsNegated unchanged instead of
							// failing the cast to bool.
							value = context.JsonContext.ReadElementUtil(r, typeof(bool), new JsonSerializationContext("isNegated", context.JsonContext, retVal, context));
							if (value != null) retVal.IsNegated = (bool)value;
							break;
						case "template":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("template", context.JsonContext, retVal, context));
							if (value != null) retVal.TemplateKey = (Guid?)value;
							break;
						case "templateModel":
							r.Read();
							// Template objects are read as TemplateDefinition, matching the type
							// written by Serialize.
							value = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.TemplateDefinition), new JsonSerializationContext("templateModel", context.JsonContext, retVal, context));
							if (value != null) retVal.Template = (TormeRo.Core.Model.DataTypes.TemplateDefinition)value;
							break;
						case "actTime":
							r.Read();
							// Time entries are read as plain strings and stored in the text
							// members; the same holds for startTime and stopTime.
							value = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("actTime", context.JsonContext, retVal, context));
							if (value != null) retVal.ActTimeXml = (string)value;
							break;
						case "startTime":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("startTime", context.JsonContext, retVal, context));
							if (value != null) retVal.StartTimeXml = (string)value;
							break;
						case "stopTime":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("stopTime", context.JsonContext, retVal, context));
							if (value != null) retVal.StopTimeXml = (string)value;
							break;
						case "classConcept":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("classConcept", context.JsonContext, retVal, context));
							if (value != null) retVal.ClassConceptKey = (Guid?)value;
							break;
						case "moodConcept":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("moodConcept", context.JsonContext, retVal, context));
							if (value != null) retVal.MoodConceptKey = (Guid?)value;
							break;
						case "reasonConcept":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("reasonConcept", context.JsonContext, retVal, context));
							if (value != null) retVal.ReasonConceptKey = (Guid?)value;
							break;
						case "obsoletionReason":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletionReason", context.JsonContext, retVal, context));
							if (value != null) retVal.ObsoletionReasonKey = (Guid?)value;
							break;
						case "statusConcept":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("statusConcept", context.JsonContext, retVal, context));
							if (value != null) retVal.StatusConceptKey = (Guid?)value;
							break;
						case "typeConcept":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("typeConcept", context.JsonContext, retVal, context));
							if (value != null) retVal.TypeConceptKey = (Guid?)value;
							break;
						case "classConceptModel":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("classConceptModel", context.JsonContext, retVal, context));
							if (value != null) retVal.ClassConcept = (TormeRo.Core.Model.DataTypes.Concept)value;
							break;
						case "moodConceptModel":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("moodConceptModel", context.JsonContext, retVal, context));
							if (value != null) retVal.MoodConcept = (TormeRo.Core.Model.DataTypes.Concept)value;
							break;
						case "reasonConceptModel":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("reasonConceptModel", context.JsonContext, retVal, context));
							if (value != null) retVal.ReasonConcept = (TormeRo.Core.Model.DataTypes.Concept)value;
							break;
						case "obsoletionReasonModel":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("obsoletionReasonModel", context.JsonContext, retVal, context));
							if (value != null) retVal.ObsoletionReasonConcept = (TormeRo.Core.Model.DataTypes.Concept)value;
							break;
						case "statusConceptModel":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("statusConceptModel", context.JsonContext, retVal, context));
							if (value != null) retVal.StatusConcept = (TormeRo.Core.Model.DataTypes.Concept)value;
							break;
						case "typeConceptModel":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("typeConceptModel", context.JsonContext, retVal, context));
							if (value != null) retVal.TypeConcept = (TormeRo.Core.Model.DataTypes.Concept)value;
							break;
						case "identifier":
							r.Read();
							// Collections are read as List of the item type and assigned whole,
							// replacing any list the new instance started with.
							value = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.DataTypes.ActIdentifier>), new JsonSerializationContext("identifier", context.JsonContext, retVal, context));
							if (value != null) retVal.Identifiers = (List<TormeRo.Core.Model.DataTypes.ActIdentifier>)value;
							break;
						case "relationship":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Acts.ActRelationship>), new JsonSerializationContext("relationship", context.JsonContext, retVal, context));
							if (value != null) retVal.Relationships = (List<TormeRo.Core.Model.Acts.ActRelationship>)value;
							break;
						case "policy":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Security.SecurityPolicyInstance>), new JsonSerializationContext("policy", context.JsonContext, retVal, context));
							if (value != null) retVal.Policies = (List<TormeRo.Core.Model.Security.SecurityPolicyInstance>)value;
							break;
						case "extension":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.DataTypes.ActExtension>), new JsonSerializationContext("extension", context.JsonContext, retVal, context));
							if (value != null) retVal.Extensions = (List<TormeRo.Core.Model.DataTypes.ActExtension>)value;
							break;
						case "note":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.DataTypes.ActNote>), new JsonSerializationContext("note", context.JsonContext, retVal, context));
							if (value != null) retVal.Notes = (List<TormeRo.Core.Model.DataTypes.ActNote>)value;
							break;
						case "tag":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.DataTypes.ActTag>), new JsonSerializationContext("tag", context.JsonContext, retVal, context));
							if (value != null) retVal.Tags = (List<TormeRo.Core.Model.DataTypes.ActTag>)value;
							break;
						case "protocol":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Acts.ActProtocol>), new JsonSerializationContext("protocol", context.JsonContext, retVal, context));
							if (value != null) retVal.Protocols = (List<TormeRo.Core.Model.Acts.ActProtocol>)value;
							break;
						case "participation":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Acts.ActParticipation>), new JsonSerializationContext("participation", context.JsonContext, retVal, context));
							if (value != null) retVal.Participations = (List<TormeRo.Core.Model.Acts.ActParticipation>)value;
							break;
						case "geo":
							r.Read();
							// The geographic tag is read as a GeoTag object and assigned only when
							// non-null.
							value = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.GeoTag), new JsonSerializationContext("geo", context.JsonContext, retVal, context));
							if (value != null) retVal.GeoTag = (TormeRo.Core.Model.DataTypes.GeoTag)value;
							break;
						case "previousVersion":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("previousVersion", context.JsonContext, retVal, context));
							if (value != null) retVal.PreviousVersionKey = (Guid?)value;
							break;
						case "version":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("version", context.JsonContext, retVal, context));
							if (value != null) retVal.VersionKey = (Guid?)value;
							break;
						case "sequence":
							r.Read();
							// The version sequence is read as long? and stored in VersionSequence.
							value = context.JsonContext.ReadElementUtil(r, typeof(long?), new JsonSerializationContext("sequence", context.JsonContext, retVal, context));
							if (value != null) retVal.VersionSequence = (long?)value;
							break;
						case "creationTimeModel":
							r.Read();
							// The creation time model is read as DateTimeOffset; a null leaves
							// CreationTime unchanged.
							value = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
							if (value != null) retVal.CreationTime = (DateTimeOffset)value;
							break;
						case "creationTime":
							r.Read();
							// The creation time text goes to CreationTimeXml.
							value = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
							if (value != null) retVal.CreationTimeXml = (string)value;
							break;
						case "obsoletionTimeModel":
							r.Read();
							// The obsoletion time model is read as DateTimeOffset? into
							// ObsoletionTime.
							value = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
							if (value != null) retVal.ObsoletionTime = (DateTimeOffset?)value;
							break;
						case "obsoletionTime":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
							if (value != null) retVal.ObsoletionTimeXml = (string)value;
							break;
						case "createdByModel":
							r.Read();
							// Provenance objects are read as SecurityProvenance into CreatedBy and
							// ObsoletedBy.
							value = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
							if (value != null) retVal.CreatedBy = (TormeRo.Core.Model.Security.SecurityProvenance)value;
							break;
						case "obsoletedByModel":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
							if (value != null) retVal.ObsoletedBy = (TormeRo.Core.Model.Security.SecurityProvenance)value;
							break;
						case "createdBy":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
							if (value != null) retVal.CreatedByKey = (Guid?)value;
							break;
						case "obsoletedBy":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
							if (value != null) retVal.ObsoletedByKey = (Guid?)value;
							break;
						case "id":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
							// The JSON "id" becomes the act's Key.
							if (value != null) retVal.Key = (Guid?)value;
							break;
						case "operation":
							r.Read();
							value = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
							// The operation is read as BatchOperationType; a null leaves
							// BatchOperation unchanged.
							if (value != null) retVal.BatchOperation = (TormeRo.Core.Model.DataTypes.BatchOperationType)value;
							break;


						// Unknown property names are not an error: Skip, called on a property
						// name, passes over that property's whole value, nested objects and arrays
						// included.
						default: r.Skip(); break;
					}
				else if (r.TokenType == JsonToken.EndObject && r.Depth == startDepth)
					return retVal;
				else
					throw new JsonSerializationException("JSON in invalid state");
			}
			// Reached only when the input ends before this object's EndObject; whatever was read
			// so far is returned without error.
			return retVal;
		}
	public object FromSimpleValue(object o)
		{
			return null;
		}

	public object GetSimpleValue(object o)
		{
			return null;
		}

	}
}
