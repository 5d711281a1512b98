/*
 * Converts CarePlan objects to and from JSON, one named property at a time, using the reader and
 * writer helpers on the serialization context. Serialize asks the context whether each property is
 * wanted. It writes loaded values directly, or it loads a missing related object or collection
 * when the context asks for a forced load, and it records a miss when nothing is found.
 * Deserialize walks the reader's tokens and maps each known property name onto a fresh CarePlan.
 * It hands the rest of the object to another type's formatter when a "$type" names a different
 * type. The two simple-value conversions return null.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.Acts;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Security;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace TormeRo.Core.Model.Json.Formatter
{
        /// <summary>
        /// JSON Formatter for the CarePlan class
        /// </summary>
    [ExcludeFromCodeCoverage]
    public class CarePlanViewModelSerializer : IJsonViewModelTypeFormatter
	{
	
            /// <summary>
            /// Serialization binder
            /// </summary>
            ModelSerializationBinder m_binder = new ModelSerializationBinder();
	
            /// <summary>
            /// Gets the type this formatter handles
            /// </summary>
            public Type HandlesType => typeof(CarePlan);
	
            /// <summary>
            ///Serialize the specified object
            /// </summary>
            public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
			{ 
				// A null argument is rejected before the cast, so the cast below only has to deal
				// with objects of the wrong type.
				if(o == null)
				{
					throw new ArgumentNullException(nameof(o));
				}
				// The explicit cast is wrapped so that a wrong type reaches the caller as an
				// ArgumentException naming the actual and expected types, with the original cast
				// exception kept as the inner exception.
				CarePlan obj = null;
				try {
					obj = (CarePlan)o;
				}
				catch (Exception e) {
					throw new ArgumentException($"Invalid type { o.GetType()} provided, expected { typeof(CarePlan)}",e);
				}
			// Scalar and key properties follow one pattern: write only when the context asks for
			// this property name and the value is non-null, so absent values produce no JSON
			// property at all. The order of these blocks is the order of the properties in the
			// output.
			if(context.ShouldSerialize("title") && obj.Title != null)
				{
					
					context.JsonContext.WritePropertyUtil(w, "title", obj.Title, context, reuseProperty: false);
				}
			// The key form ("pathway") and the object form ("pathwayModel") are written
			// independently, so both can appear in the same output when both are requested and
			// available.
			if(context.ShouldSerialize("pathway") && obj.CarePathwayKey != null)
				{
					
					context.JsonContext.WritePropertyUtil(w, "pathway", obj.CarePathwayKey, context, reuseProperty: false);
				}
			// The object-valued properties use a three-way choice. An already loaded object is
			// written as is. Otherwise, if a key exists and the context asks for a forced load,
			// the object is fetched and written. A null fetch result is recorded as a miss, and
			// nothing is written for the property.
			if(context.ShouldSerialize("pathwayModel"))
				{
					if(obj.CarePathway != null)
					{
						context.JsonContext.WritePropertyUtil(w, "pathwayModel", obj.CarePathway, context, reuseProperty: false);
					}		
					else {
						// A forced load is only attempted when there is a key to load by. With
						// CarePathway null, CarePathwayKey set and ShouldForceLoad true, the
						// pathway is fetched. With CarePathwayKey null, the property is silently
						// omitted and no miss is recorded.
						if (obj.CarePathwayKey != null && context.ShouldForceLoad("pathwayModel", obj.Key)) {
							CarePathwayDefinition res = null;
							res = obj.LoadProperty<CarePathwayDefinition>("CarePathway");
							if (res != null)
							{
								// The loaded object is stored back on the CarePlan being
								// serialized, so the caller's instance is changed and a later
								// serialization of it finds the object already present.
								obj.CarePathway = res;
								context.JsonContext.WritePropertyUtil(w, "pathwayModel", obj.CarePathway, context, reuseProperty: false);
							}
							else {
								// GetValueOrDefault keeps this call from throwing when the
								// CarePlan itself has no Key, since the miss is registered against
								// the plan's own key.
								context.RegisterMissTarget("pathwayModel", obj.Key.GetValueOrDefault());
							}
						}
					}
					
				}
			// IsNegated is a non-nullable boolean, so when requested it is always written,
			// including false.
			if(context.ShouldSerialize("isNegated"))
				{
					
					context.JsonContext.WritePropertyUtil(w, "isNegated", obj.IsNegated, context, reuseProperty: false);
				}
			if(context.ShouldSerialize("template") && obj.TemplateKey != null)
				{
					
					context.JsonContext.WritePropertyUtil(w, "template", obj.TemplateKey, context, reuseProperty: false);
				}
			// Same load-or-miss pattern as the pathway model, using TemplateKey to decide whether
			// a forced load is possible.
			if(context.ShouldSerialize("templateModel"))
				{
					if(obj.Template != null)
					{
						context.JsonContext.WritePropertyUtil(w, "templateModel", obj.Template, context, reuseProperty: false);
					}		
					else {
						// The property name passed to ShouldForceLoad matches the JSON name, so
						// the context decides per output property, not per model member.
						if (obj.TemplateKey != null && context.ShouldForceLoad("templateModel", obj.Key)) {
							TemplateDefinition res = null;
							res = obj.LoadProperty<TemplateDefinition>("Template");
							if (res != null)
							{
								obj.Template = res;
								context.JsonContext.WritePropertyUtil(w, "templateModel", obj.Template, context, reuseProperty: false);
							}
							else {
								context.RegisterMissTarget("templateModel", obj.Key.GetValueOrDefault());
							}
						}
					}
					
				}
			// The three act times are written from their XML string forms, and each is omitted
			// when that string is null.
			if(context.ShouldSerialize("actTime") && obj.ActTimeXml != null)
				{
					
					context.JsonContext.WritePropertyUtil(w, "actTime", obj.ActTimeXml, context, reuseProperty: false);
				}
			if(context.ShouldSerialize("startTime") && obj.StartTimeXml != null)
				{
					
					context.JsonContext.WritePropertyUtil(w, "startTime", obj.StartTimeXml, context, reuseProperty: false);
				}
			if(context.ShouldSerialize("stopTime") && obj.StopTimeXml != null)
				{
					
					context.JsonContext.WritePropertyUtil(w, "stopTime", obj.StopTimeXml, context, reuseProperty: false);
				}
			// The six concept keys are written as bare key values. Their object counterparts
			// follow later as the "...Model" properties.
			if(context.ShouldSerialize("classConcept") && obj.ClassConceptKey != null)
				{
					
					context.JsonContext.WritePropertyUtil(w, "classConcept", obj.ClassConceptKey, context, reuseProperty: false);
				}
			if(context.ShouldSerialize("moodConcept") && obj.MoodConceptKey != null)
				{
					
					context.JsonContext.WritePropertyUtil(w, "moodConcept", obj.MoodConceptKey, context, reuseProperty: false);
				}
			if(context.ShouldSerialize("reasonConcept") && obj.ReasonConceptKey != null)
				{
					
					context.JsonContext.WritePropertyUtil(w, "reasonConcept", obj.ReasonConceptKey, context, reuseProperty: false);
				}
			if(context.ShouldSerialize("obsoletionReason") && obj.ObsoletionReasonKey != null)
				{
					
					context.JsonContext.WritePropertyUtil(w, "obsoletionReason", obj.ObsoletionReasonKey, context, reuseProperty: false);
				}
			if(context.ShouldSerialize("statusConcept") && obj.StatusConceptKey != null)
				{
					
					context.JsonContext.WritePropertyUtil(w, "statusConcept", obj.StatusConceptKey, context, reuseProperty: false);
				}
			if(context.ShouldSerialize("typeConcept") && obj.TypeConceptKey != null)
				{
					
					context.JsonContext.WritePropertyUtil(w, "typeConcept", obj.TypeConceptKey, context, reuseProperty: false);
				}
			// The six concept object properties repeat the load-or-miss pattern. Each loaded
			// Concept is stored back on the matching CarePlan property.
			if(context.ShouldSerialize("classConceptModel"))
				{
					if(obj.ClassConcept != null)
					{
						context.JsonContext.WritePropertyUtil(w, "classConceptModel", obj.ClassConcept, context, reuseProperty: false);
					}		
					else {
						// The fallback depends on ClassConceptKey, not on the plan's Key, so a
						// plan without a class concept key never triggers a load for this
						// property.
						if (obj.ClassConceptKey != null && context.ShouldForceLoad("classConceptModel", obj.Key)) {
							Concept res = null;
							res = obj.LoadProperty<Concept>("ClassConcept");
							if (res != null)
							{
								obj.ClassConcept = res;
								context.JsonContext.WritePropertyUtil(w, "classConceptModel", obj.ClassConcept, context, reuseProperty: false);
							}
							else {
								context.RegisterMissTarget("classConceptModel", obj.Key.GetValueOrDefault());
							}
						}
					}
					
				}
			if(context.ShouldSerialize("moodConceptModel"))
				{
					if(obj.MoodConcept != null)
					{
						context.JsonContext.WritePropertyUtil(w, "moodConceptModel", obj.MoodConcept, context, reuseProperty: false);
					}		
					else {
						if (obj.MoodConceptKey != null && context.ShouldForceLoad("moodConceptModel", obj.Key)) {
							Concept res = null;
							res = obj.LoadProperty<Concept>("MoodConcept");
							if (res != null)
							{
								obj.MoodConcept = res;
								context.JsonContext.WritePropertyUtil(w, "moodConceptModel", obj.MoodConcept, context, reuseProperty: false);
							}
							else {
								context.RegisterMissTarget("moodConceptModel", obj.Key.GetValueOrDefault());
							}
						}
					}
					
				}
			if(context.ShouldSerialize("reasonConceptModel"))
				{
					if(obj.ReasonConcept != null)
					{
						context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", obj.ReasonConcept, context, reuseProperty: false);
					}		
					else {
						if (obj.ReasonConceptKey != null && context.ShouldForceLoad("reasonConceptModel", obj.Key)) {
							Concept res = null;
							res = obj.LoadProperty<Concept>("ReasonConcept");
							if (res != null)
							{
								obj.ReasonConcept = res;
								context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", obj.ReasonConcept, context, reuseProperty: false);
							}
							else {
								context.RegisterMissTarget("reasonConceptModel", obj.Key.GetValueOrDefault());
							}
						}
					}
					
				}
			if(context.ShouldSerialize("obsoletionReasonModel"))
				{
					if(obj.ObsoletionReasonConcept != null)
					{
						context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", obj.ObsoletionReasonConcept, context, reuseProperty: false);
					}		
					else {
						if (obj.ObsoletionReasonKey != null && context.ShouldForceLoad("obsoletionReasonModel", obj.Key)) {
							Concept res = null;
							res = obj.LoadProperty<Concept>("ObsoletionReasonConcept");
							if (res != null)
							{
								obj.ObsoletionReasonConcept = res;
								context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", obj.ObsoletionReasonConcept, context, reuseProperty: false);
							}
							else {
								context.RegisterMissTarget("obsoletionReasonModel", obj.Key.GetValueOrDefault());
							}
						}
					}
					
				}
			if(context.ShouldSerialize("statusConceptModel"))
				{
					if(obj.StatusConcept != null)
					{
						context.JsonContext.WritePropertyUtil(w, "statusConceptModel", obj.StatusConcept, context, reuseProperty: false);
					}		
					else {
						if (obj.StatusConceptKey != null && context.ShouldForceLoad("statusConceptModel", obj.Key)) {
							Concept res = null;
							res = obj.LoadProperty<Concept>("StatusConcept");
							if (res != null)
							{
								obj.StatusConcept = res;
								context.JsonContext.WritePropertyUtil(w, "statusConceptModel", obj.StatusConcept, context, reuseProperty: false);
							}
							else {
								context.RegisterMissTarget("statusConceptModel", obj.Key.GetValueOrDefault());
							}
						}
					}
					
				}
			if(context.ShouldSerialize("typeConceptModel"))
				{
					if(obj.TypeConcept != null)
					{
						context.JsonContext.WritePropertyUtil(w, "typeConceptModel", obj.TypeConcept, context, reuseProperty: false);
					}		
					else {
						if (obj.TypeConceptKey != null && context.ShouldForceLoad("typeConceptModel", obj.Key)) {
							Concept res = null;
							res = obj.LoadProperty<Concept>("TypeConcept");
							if (res != null)
							{
								obj.TypeConcept = res;
								context.JsonContext.WritePropertyUtil(w, "typeConceptModel", obj.TypeConcept, context, reuseProperty: false);
							}
							else {
								context.RegisterMissTarget("typeConceptModel", obj.Key.GetValueOrDefault());
							}
						}
					}
					
				}
			// Collections differ from single objects: an empty list counts the same as a missing
			// one. Only a non-null list with at least one element is written without trying a
			// load.
			if(context.ShouldSerialize("identifier"))
				{
					if(obj.Identifiers != null && obj.Identifiers.Count > 0)
					{
						context.JsonContext.WritePropertyUtil(w, "identifier", obj.Identifiers, context, reuseProperty: false);
					}		
					else {
						// Collection loads are keyed by the plan's own Key, so they need
						// Key.HasValue before Key.Value is read. Example: Identifiers is an empty
						// list, Key is set and ShouldForceLoad returns true. The collection is
						// then loaded, and if it yields 2 identifiers they replace the empty list
						// and are written.
						if (obj.Key.HasValue && context.ShouldForceLoad("identifier", obj.Key.Value)) {
							List<ActIdentifier> res = null;
							// ToList materializes the loaded sequence once, so the Count check and
							// the assignment below see the same elements.
							res = obj.LoadCollection<ActIdentifier>("Identifiers").ToList();
							if (res.Count > 0)
							{
								// The loaded list replaces whatever list the plan held, including
								// an empty one.
								obj.Identifiers = res;
								context.JsonContext.WritePropertyUtil(w, "identifier", obj.Identifiers, context, reuseProperty: false);
							}
							else {
								// A load that returns no elements is recorded as a miss, and the
								// property is left out of the output.
								context.RegisterMissTarget("identifier", obj.Key.GetValueOrDefault());
							}
						}
					}	
					
				}
			// Relationships, policies, extensions, notes, tags, protocols and participations below
			// all follow the identifiers pattern, differing only in element type and JSON name.
			if(context.ShouldSerialize("relationship"))
				{
					if(obj.Relationships != null && obj.Relationships.Count > 0)
					{
						context.JsonContext.WritePropertyUtil(w, "relationship", obj.Relationships, context, reuseProperty: false);
					}		
					else {
						if (obj.Key.HasValue && context.ShouldForceLoad("relationship", obj.Key.Value)) {
							List<ActRelationship> res = null;
							res = obj.LoadCollection<ActRelationship>("Relationships").ToList();
							if (res.Count > 0)
							{
								obj.Relationships = res;
								context.JsonContext.WritePropertyUtil(w, "relationship", obj.Relationships, context, reuseProperty: false);
							}
							else {
								context.RegisterMissTarget("relationship", obj.Key.GetValueOrDefault());
							}
						}
					}	
					
				}
			// Policies are loaded as SecurityPolicyInstance elements, so the written list contains
			// policy instances rather than bare keys.
			if(context.ShouldSerialize("policy"))
				{
					if(obj.Policies != null && obj.Policies.Count > 0)
					{
						context.JsonContext.WritePropertyUtil(w, "policy", obj.Policies, context, reuseProperty: false);
					}		
					else {
						if (obj.Key.HasValue && context.ShouldForceLoad("policy", obj.Key.Value)) {
							List<SecurityPolicyInstance> res = null;
							res = obj.LoadCollection<SecurityPolicyInstance>("Policies").ToList();
							if (res.Count > 0)
							{
								obj.Policies = res;
								context.JsonContext.WritePropertyUtil(w, "policy", obj.Policies, context, reuseProperty: false);
							}
							else {
								context.RegisterMissTarget("policy", obj.Key.GetValueOrDefault());
							}
						}
					}	
					
				}
			if(context.ShouldSerialize("extension"))
				{
					if(obj.Extensions != null && obj.Extensions.Count > 0)
					{
						context.JsonContext.WritePropertyUtil(w, "extension", obj.Extensions, context, reuseProperty: false);
					}		
					else {
						if (obj.Key.HasValue && context.ShouldForceLoad("extension", obj.Key.Value)) {
							List<ActExtension> res = null;
							res = obj.LoadCollection<ActExtension>("Extensions").ToList();
							if (res.Count > 0)
							{
								obj.Extensions = res;
								context.JsonContext.WritePropertyUtil(w, "extension", obj.Extensions, context, reuseProperty: false);
							}
							else {
								context.RegisterMissTarget("extension", obj.Key.GetValueOrDefault());
							}
						}
					}	
					
				}
			// Notes use the same empty-equals-unloaded rule, so a plan whose notes list is empty
			// still triggers a load when the context asks for one.
			if(context.ShouldSerialize("note"))
				{
					if(obj.Notes != null && obj.Notes.Count > 0)
					{
						context.JsonContext.WritePropertyUtil(w, "note", obj.Notes, context, reuseProperty: false);
					}		
					else {
						if (obj.Key.HasValue && context.ShouldForceLoad("note", obj.Key.Value)) {
							List<ActNote> res = null;
							res = obj.LoadCollection<ActNote>("Notes").ToList();
							if (res.Count > 0)
							{
								obj.Notes = res;
								context.JsonContext.WritePropertyUtil(w, "note", obj.Notes, context, reuseProperty: false);
							}
							else {
								context.RegisterMissTarget("note", obj.Key.GetValueOrDefault());
							}
						}
					}	
					
				}
			if(context.ShouldSerialize("tag"))
				{
					if(obj.Tags != null && obj.Tags.Count > 0)
					{
						context.JsonContext.WritePropertyUtil(w, "tag", obj.Tags, context, reuseProperty: false);
					}		
					else {
						if (obj.Key.HasValue && context.ShouldForceLoad("tag", obj.Key.Value)) {
							List<ActTag> res = null;
							res = obj.LoadCollection<ActTag>("Tags").ToList();
							if (res.Count > 0)
							{
								obj.Tags = res;
								context.JsonContext.WritePropertyUtil(w, "tag", obj.Tags, context, reuseProperty: false);
							}
							else {
								context.RegisterMissTarget("tag", obj.Key.GetValueOrDefault());
							}
						}
					}	
					
				}
			if(context.ShouldSerialize("protocol"))
				{
					if(obj.Protocols != null && obj.Protocols.Count > 0)
					{
						context.JsonContext.WritePropertyUtil(w, "protocol", obj.Protocols, context, reuseProperty: false);
					}		
					else {
						if (obj.Key.HasValue && context.ShouldForceLoad("protocol", obj.Key.Value)) {
							List<ActProtocol> res = null;
							res = obj.LoadCollection<ActProtocol>("Protocols").ToList();
							if (res.Count > 0)
							{
								obj.Protocols = res;
								context.JsonContext.WritePropertyUtil(w, "protocol", obj.Protocols, context, reuseProperty: false);
							}
							else {
								context.RegisterMissTarget("protocol", obj.Key.GetValueOrDefault());
							}
						}
					}	
					
				}
			// Participations are the last collection written. Everything after this point is a
			// scalar, key or provenance property.
			if(context.ShouldSerialize("participation"))
				{
					if(obj.Participations != null && obj.Participations.Count > 0)
					{
						context.JsonContext.WritePropertyUtil(w, "participation", obj.Participations, context, reuseProperty: false);
					}		
					else {
						if (obj.Key.HasValue && context.ShouldForceLoad("participation", obj.Key.Value)) {
							List<ActParticipation> res = null;
							res = obj.LoadCollection<ActParticipation>("Participations").ToList();
							if (res.Count > 0)
							{
								obj.Participations = res;
								context.JsonContext.WritePropertyUtil(w, "participation", obj.Participations, context, reuseProperty: false);
							}
							else {
								context.RegisterMissTarget("participation", obj.Key.GetValueOrDefault());
							}
						}
					}	
					
				}
			// GeoTag is written as a whole object when present. It has no key form and no load
			// fallback.
			if(context.ShouldSerialize("geo") && obj.GeoTag != null)
				{
					
					context.JsonContext.WritePropertyUtil(w, "geo", obj.GeoTag, context, reuseProperty: false);
				}
			// The previous version key, version key and version sequence are each written only
			// when non-null.
			if(context.ShouldSerialize("previousVersion") && obj.PreviousVersionKey != null)
				{
					
					context.JsonContext.WritePropertyUtil(w, "previousVersion", obj.PreviousVersionKey, context, reuseProperty: false);
				}
			if(context.ShouldSerialize("version") && obj.VersionKey != null)
				{
					
					context.JsonContext.WritePropertyUtil(w, "version", obj.VersionKey, context, reuseProperty: false);
				}
			if(context.ShouldSerialize("sequence") && obj.VersionSequence != null)
				{
					
					context.JsonContext.WritePropertyUtil(w, "sequence", obj.VersionSequence, context, reuseProperty: false);
				}
			// CreationTime is written without a null check, so "creationTimeModel" always appears
			// when requested. Its string form "creationTime" is still guarded by its own null
			// check.
			if(context.ShouldSerialize("creationTimeModel"))
				{
					
					context.JsonContext.WritePropertyUtil(w, "creationTimeModel", obj.CreationTime, context, reuseProperty: false);
				}
			if(context.ShouldSerialize("creationTime") && obj.CreationTimeXml != null)
				{
					
					context.JsonContext.WritePropertyUtil(w, "creationTime", obj.CreationTimeXml, context, reuseProperty: false);
				}
			// Unlike creation time, the obsoletion time object form is omitted when null, because
			// the plan may not be obsoleted.
			if(context.ShouldSerialize("obsoletionTimeModel") && obj.ObsoletionTime != null)
				{
					
					context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", obj.ObsoletionTime, context, reuseProperty: false);
				}
			if(context.ShouldSerialize("obsoletionTime") && obj.ObsoletionTimeXml != null)
				{
					
					context.JsonContext.WritePropertyUtil(w, "obsoletionTime", obj.ObsoletionTimeXml, context, reuseProperty: false);
				}
			// The provenance objects use the load-or-miss pattern keyed by CreatedByKey and
			// ObsoletedByKey, and the loaded SecurityProvenance is stored back on the plan.
			if(context.ShouldSerialize("createdByModel"))
				{
					if(obj.CreatedBy != null)
					{
						context.JsonContext.WritePropertyUtil(w, "createdByModel", obj.CreatedBy, context, reuseProperty: false);
					}		
					else {
						if (obj.CreatedByKey != null && context.ShouldForceLoad("createdByModel", obj.Key)) {
							SecurityProvenance res = null;
							res = obj.LoadProperty<SecurityProvenance>("CreatedBy");
							if (res != null)
							{
								obj.CreatedBy = res;
								context.JsonContext.WritePropertyUtil(w, "createdByModel", obj.CreatedBy, context, reuseProperty: false);
							}
							else {
								context.RegisterMissTarget("createdByModel", obj.Key.GetValueOrDefault());
							}
						}
					}
					
				}
			if(context.ShouldSerialize("obsoletedByModel"))
				{
					if(obj.ObsoletedBy != null)
					{
						context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", obj.ObsoletedBy, context, reuseProperty: false);
					}		
					else {
						if (obj.ObsoletedByKey != null && context.ShouldForceLoad("obsoletedByModel", obj.Key)) {
							SecurityProvenance res = null;
							res = obj.LoadProperty<SecurityProvenance>("ObsoletedBy");
							if (res != null)
							{
								obj.ObsoletedBy = res;
								context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", obj.ObsoletedBy, context, reuseProperty: false);
							}
							else {
								context.RegisterMissTarget("obsoletedByModel", obj.Key.GetValueOrDefault());
							}
						}
					}
					
				}
			// The bare provenance keys are written after their object forms, the reverse of the
			// order used for pathway, template and the concepts.
			if(context.ShouldSerialize("createdBy") && obj.CreatedByKey != null)
				{
					
					context.JsonContext.WritePropertyUtil(w, "createdBy", obj.CreatedByKey, context, reuseProperty: false);
				}
			if(context.ShouldSerialize("obsoletedBy") && obj.ObsoletedByKey != null)
				{
					
					context.JsonContext.WritePropertyUtil(w, "obsoletedBy", obj.ObsoletedByKey, context, reuseProperty: false);
				}
			// The plan's own Key is written near the end as "id", and only when it is set.
			if(context.ShouldSerialize("id") && obj.Key != null)
				{
					
					context.JsonContext.WritePropertyUtil(w, "id", obj.Key, context, reuseProperty: false);
				}
			// BatchOperation is written without a null check, so "operation" appears whenever the
			// context requests it.
			if(context.ShouldSerialize("operation"))
				{
					
					context.JsonContext.WritePropertyUtil(w, "operation", obj.BatchOperation, context, reuseProperty: false);
				}
		}
		
		/// <summary>
		/// From Simple
		/// </summary>
		public object FromSimpleValue(object o) => null;
		
		
		/// <summary>
		/// To Simple
		/// </summary>
		public object GetSimpleValue(object o) => null;
		
		
			    /// <summary>
			/// Deserialize the specified JSON
			/// </summary>
			public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
			{
				// Properties that never appear in the JSON keep whatever values a new CarePlan
				// starts with.
				CarePlan o = new CarePlan();
				// The end-of-object check needs the depth of the object's own EndObject token. If
				// the reader is on StartObject, the current depth is that depth. If the caller
				// already moved past StartObject onto the first property name, the reader is one
				// level deeper. For example, a first property at depth 1 gives depth 0, which
				// matches the closing brace.
				var depth = r.Depth;
				if (r.TokenType != Newtonsoft.Json.JsonToken.StartObject)
				{
					depth -= 1;
				}
				
				// One holder is reused for every property read, and each case overwrites it before
				// testing it.
				object tValue = null;
				// Each pass handles one token at the object's level. Value tokens are consumed
				// inside the property cases, so the outer switch normally sees only property names
				// and the closing EndObject.
				while (r.Read()) {
					switch(r.TokenType) {
					

						// The property name selects which member of the plan to fill. Names are
						// matched case-sensitively, and unmatched names fall through to the skip
						// below.
						case Newtonsoft.Json.JsonToken.PropertyName:
							switch (r.Value as String)
							{
                                case "$type":
                                // ReadAsString advances to the "$type" value and reads it as a
                                // string. The binder resolves that name against a fixed assembly
                                // name.
                                asType = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                                if (asType != typeof(CarePlan))
                                {
                                    // When the bound type is not CarePlan, that type's formatter
                                    // reads the rest of the object from the current reader
                                    // position, and the partially filled plan here is discarded.
                                    // The result is cast to CarePlan, so a type that is not a
                                    // CarePlan ends in an InvalidCastException.
                                    return (CarePlan)context.JsonContext.GetFormatter(asType).Deserialize(r, asType, context);
                                }
                                break;
					case "title":
					
							// Read moves from the property name onto its value, which is where
							// ReadElementUtil expects to start.
							r.Read();
							// Each value is read through a child context carrying the property
							// name and the plan being built as parent, so nested formatters can
							// see where they are.
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("title", context.JsonContext, o, context));
							// A null result leaves the property at its default, so an explicit
							// JSON null does not clear anything on the new plan.
							if (tValue != null)
							{
                                o.Title = (System.String)tValue;
							}
							break;
					case "pathway":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("pathway", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.CarePathwayKey = (System.Nullable<System.Guid>)tValue;
							}
							break;
					case "pathwayModel":
					
							r.Read();
							// The pathway object is read with its own formatter through the
							// context. Its key is only filled if "pathway" is also present,
							// because the two are separate cases here.
							tValue = context.JsonContext.ReadElementUtil(r, typeof(CarePathwayDefinition), new JsonSerializationContext("pathwayModel", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.CarePathway = (CarePathwayDefinition)tValue;
							}
							break;
					case "isNegated":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Boolean), new JsonSerializationContext("isNegated", context.JsonContext, o, context));
							if (tValue != null)
							{
                                // ReadElementUtil returns object, so this is an unboxing cast and
                                // needs the value to be a boxed boolean.
                                o.IsNegated = (System.Boolean)tValue;
							}
							break;
					case "template":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("template", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.TemplateKey = (System.Nullable<System.Guid>)tValue;
							}
							break;
					case "templateModel":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(TemplateDefinition), new JsonSerializationContext("templateModel", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.Template = (TemplateDefinition)tValue;
							}
							break;
					case "actTime":
					
							r.Read();
							// The act times are read as strings and assigned to the XML forms, and
							// any conversion to time values is left to the CarePlan members.
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("actTime", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.ActTimeXml = (System.String)tValue;
							}
							break;
					case "startTime":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("startTime", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.StartTimeXml = (System.String)tValue;
							}
							break;
					case "stopTime":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("stopTime", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.StopTimeXml = (System.String)tValue;
							}
							break;
					case "classConcept":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("classConcept", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.ClassConceptKey = (System.Nullable<System.Guid>)tValue;
							}
							break;
					case "moodConcept":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("moodConcept", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.MoodConceptKey = (System.Nullable<System.Guid>)tValue;
							}
							break;
					case "reasonConcept":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("reasonConcept", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.ReasonConceptKey = (System.Nullable<System.Guid>)tValue;
							}
							break;
					case "obsoletionReason":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("obsoletionReason", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.ObsoletionReasonKey = (System.Nullable<System.Guid>)tValue;
							}
							break;
					case "statusConcept":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("statusConcept", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.StatusConceptKey = (System.Nullable<System.Guid>)tValue;
							}
							break;
					case "typeConcept":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("typeConcept", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.TypeConceptKey = (System.Nullable<System.Guid>)tValue;
							}
							break;
					case "classConceptModel":
					
							r.Read();
							// Concept objects are read whole. Each fills only its object property
							// and leaves the matching key property unchanged.
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("classConceptModel", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.ClassConcept = (Concept)tValue;
							}
							break;
					case "moodConceptModel":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("moodConceptModel", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.MoodConcept = (Concept)tValue;
							}
							break;
					case "reasonConceptModel":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("reasonConceptModel", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.ReasonConcept = (Concept)tValue;
							}
							break;
					case "obsoletionReasonModel":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("obsoletionReasonModel", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.ObsoletionReasonConcept = (Concept)tValue;
							}
							break;
					case "statusConceptModel":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("statusConceptModel", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.StatusConcept = (Concept)tValue;
							}
							break;
					case "typeConceptModel":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("typeConceptModel", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.TypeConcept = (Concept)tValue;
							}
							break;
					case "identifier":
					
							r.Read();
							// Each collection is read as a complete list that replaces the plan's
							// list, rather than being merged into it.
							tValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActIdentifier>), new JsonSerializationContext("identifier", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.Identifiers = (List<ActIdentifier>)tValue;
							}
							break;
					case "relationship":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActRelationship>), new JsonSerializationContext("relationship", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.Relationships = (List<ActRelationship>)tValue;
							}
							break;
					case "policy":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(List<SecurityPolicyInstance>), new JsonSerializationContext("policy", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.Policies = (List<SecurityPolicyInstance>)tValue;
							}
							break;
					case "extension":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActExtension>), new JsonSerializationContext("extension", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.Extensions = (List<ActExtension>)tValue;
							}
							break;
					case "note":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActNote>), new JsonSerializationContext("note", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.Notes = (List<ActNote>)tValue;
							}
							break;
					case "tag":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActTag>), new JsonSerializationContext("tag", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.Tags = (List<ActTag>)tValue;
							}
							break;
					case "protocol":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActProtocol>), new JsonSerializationContext("protocol", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.Protocols = (List<ActProtocol>)tValue;
							}
							break;
					case "participation":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActParticipation>), new JsonSerializationContext("participation", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.Participations = (List<ActParticipation>)tValue;
							}
							break;
					case "geo":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(GeoTag), new JsonSerializationContext("geo", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.GeoTag = (GeoTag)tValue;
							}
							break;
					case "previousVersion":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("previousVersion", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.PreviousVersionKey = (System.Nullable<System.Guid>)tValue;
							}
							break;
					case "version":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("version", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.VersionKey = (System.Nullable<System.Guid>)tValue;
							}
							break;
					case "sequence":
					
							r.Read();
							// The version sequence is read as a nullable 64-bit integer, matching
							// the member's type.
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Int64>), new JsonSerializationContext("sequence", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.VersionSequence = (System.Nullable<System.Int64>)tValue;
							}
							break;
					case "creationTimeModel":
					
							r.Read();
							// The creation time object form is read as a non-nullable
							// DateTimeOffset, while its string form "creationTime" is read
							// separately below.
							tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.CreationTime = (DateTimeOffset)tValue;
							}
							break;
					case "creationTime":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("creationTime", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.CreationTimeXml = (System.String)tValue;
							}
							break;
					case "obsoletionTimeModel":
					
							r.Read();
							// The obsoletion time object form is nullable, unlike creation time.
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<DateTimeOffset>), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.ObsoletionTime = (System.Nullable<DateTimeOffset>)tValue;
							}
							break;
					case "obsoletionTime":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("obsoletionTime", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.ObsoletionTimeXml = (System.String)tValue;
							}
							break;
					case "createdByModel":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.CreatedBy = (SecurityProvenance)tValue;
							}
							break;
					case "obsoletedByModel":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.ObsoletedBy = (SecurityProvenance)tValue;
							}
							break;
					case "createdBy":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("createdBy", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.CreatedByKey = (System.Nullable<System.Guid>)tValue;
							}
							break;
					case "obsoletedBy":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("obsoletedBy", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.ObsoletedByKey = (System.Nullable<System.Guid>)tValue;
							}
							break;
						case "id":
					
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("id", context.JsonContext, o, context));
							if (tValue != null)
							{
                                // The plan's Key comes from "id". The collections rely on this key
                                // when the plan is later serialized with forced loads.
                                o.Key = (System.Nullable<System.Guid>)tValue;
							}
							break;
						case "operation":
					
							r.Read();
							// The batch operation is read as the BatchOperationType enum and
							// unboxed on assignment.
							tValue = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, o, context));
							if (tValue != null)
							{
                                o.BatchOperation = (BatchOperationType)tValue;
							}
							break;
						default:
							// Skip moves past the unknown property's whole value, including nested
							// objects or arrays, so the loop stays on the object's own level.
							r.Skip();
							break;
					}
					// Ends the outer switch case for a property name so the loop reads the next
					// token.
					break;
				default:
				    // Reaching the EndObject at the computed depth ends this object. Any other
				    // token at this point, such as an EndObject at the wrong depth, is reported as
				    // an invalid state.
				    if(r.TokenType == Newtonsoft.Json.JsonToken.EndObject && r.Depth == depth)
				        return o;
				    else 
				        throw new Newtonsoft.Json.JsonSerializationException("JSON in invalid state");
				}
			}
			// Reached only when the reader runs out of tokens before the closing EndObject, and
			// the plan is returned with whatever was read so far.
			return o;
		}
		
    }
}
