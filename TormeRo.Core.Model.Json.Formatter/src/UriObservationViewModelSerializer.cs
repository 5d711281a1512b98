/*
 * Converts UriObservation objects to and from JSON, one named property at a time, and is looked up
 * by the type it reports through HandlesType. Serialize works through a fixed list of property
 * names in a set order. For each name it asks the serialization context whether to emit it, skips
 * null values, and can fetch related objects or collections that were not loaded yet, storing them
 * back on the object it is writing. Deserialize builds a fresh observation from the reader's
 * tokens and reads each known property through the shared JSON context with a child context. A
 * "$type" entry naming another type hands the rest of the reading to that type's formatter. The
 * two simple-value methods return null for any input.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace TormeRo.Core.Model.Json.Formatter
{
	///<summary>Represents a view model serializer for a <see cref="TormeRo.Core.Model.Acts.UriObservation" /></summary>
	[ExcludeFromCodeCoverage]
	public class UriObservationViewModelSerializer : IJsonViewModelTypeFormatter
	{
		/// <summary>
		/// Resolves the type name read from a "$type" property in Deserialize. It is created once
		/// per formatter instance and is not used on the write path.
		/// </summary>
		private Serialization.ModelSerializationBinder m_binder = new Serialization.ModelSerializationBinder();

		/// <summary>
		/// Handles the type
		/// </summary>
		public System.Type HandlesType
		{
			// The type this formatter is registered for. Deserialize compares a bound "$type"
			// against this same type to decide whether to keep reading itself or to hand off.
			get {  return typeof(TormeRo.Core.Model.Acts.UriObservation); }
		}

		/// <summary>
		/// Serialize the object
		/// </summary>
		public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
		{
			// A null object is rejected before any JSON is written, so no partial output reaches
			// the writer.
			if(o == null) throw new ArgumentNullException(nameof(o));
			
			TormeRo.Core.Model.Acts.UriObservation obj = null;
			// An argument of the wrong type makes the cast fail. The catch below turns that
			// failure into an ArgumentException that names both types and keeps the original
			// exception as its inner exception.
			try
			{
				obj = (TormeRo.Core.Model.Acts.UriObservation)o;
			}
			catch(Exception e)
			{
				throw new ArgumentException(String.Format("Invalid type {0} provided, expected {1}", o.GetType(), typeof(TormeRo.Core.Model.Acts.UriObservation)), e);
			}
			
			// Each block follows the same rule: the context decides whether this property name is
			// wanted, and a null value is left out of the output entirely rather than written as a
			// JSON null. Because the blocks run one after another, properties appear in the output
			// in the order of these blocks.
			if(context.ShouldSerialize("valueType"))
            {
				if (obj.ValueType == null) {}
				else {
                    context.JsonContext.WritePropertyUtil(w, "valueType", obj.ValueType, context);
					}

			}

			// The "contentClass" block writes only the Guid key. The full concept goes under
			// "contentClassModel" further down. When both names are allowed, the same relation
			// appears twice, once as a key and once as an object.
			if(context.ShouldSerialize("contentClass"))
            {
				if (obj.ContentClassKey == null) {}
				else {
                    context.JsonContext.WritePropertyUtil(w, "contentClass", obj.ContentClassKey, context);
					}

			}

			if(context.ShouldSerialize("mimeType"))
            {
				if (obj.MimeType == null) {}
				else {
                    context.JsonContext.WritePropertyUtil(w, "mimeType", obj.MimeType, context);
					}

			}

			// The hash value goes to WritePropertyUtil unchanged. How a byte array is rendered
			// depends on the shared JSON context, not on this formatter.
			if(context.ShouldSerialize("hash"))
            {
				if (obj.Hash == null) {}
				else {
                    context.JsonContext.WritePropertyUtil(w, "hash", obj.Hash, context);
					}

			}

			// The "contentClassModel" block follows a pattern used by every "...Model" block for a
			// single related object. If the object is already loaded, it is written as is. If it
			// is missing but its key is set, the context may allow loading it on demand. If
			// neither the object nor the key is set, nothing is written and no load is tried.
			if(context.ShouldSerialize("contentClassModel"))
            {
				if (obj.ContentClass == null) {
				if (obj.ContentClassKey == null) {}
				else {
					// The context decides per property name and per observation key whether a lazy
					// load is allowed. When it says no, the property is silently left out.
					if (context.ShouldForceLoad("contentClassModel", obj.Key)) {
						var value = obj.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("ContentClass");
						if (value != null) {
							// The loaded concept is stored on the observation being serialized, so
							// serializing changes the object. Later reads of ContentClass will not
							// trigger another load.
							obj.ContentClass = value;
							context.JsonContext.WritePropertyUtil(w, "contentClassModel", obj.ContentClass, context);
						}
						else {
                            // If the load returns nothing, the context records this property and
                            // observation key as a miss instead of writing anything.
                            context.RegisterMissTarget("contentClassModel", obj.Key.GetValueOrDefault());
						}
					}
				}
				}
				else {
                    // An object that is already present is written without checking the context's
                    // force-load rule.
                    context.JsonContext.WritePropertyUtil(w, "contentClassModel", obj.ContentClass, context);
					}

			}

			// Value and the availability times are plain nullable values. Each is written only
			// when it is non-null and its name is allowed.
			if(context.ShouldSerialize("value"))
            {
				if (obj.Value == null) {}
				else {
                    context.JsonContext.WritePropertyUtil(w, "value", obj.Value, context);
					}

			}

			// The availability times are emitted from their Xml string forms, under names without
			// a "Model" suffix.
			if(context.ShouldSerialize("availabilityStart"))
            {
				if (obj.AvailabilityStartTimeXml == null) {}
				else {
                    context.JsonContext.WritePropertyUtil(w, "availabilityStart", obj.AvailabilityStartTimeXml, context);
					}

			}

			if(context.ShouldSerialize("availabilityStop"))
            {
				if (obj.AvailabilityStopTimeXml == null) {}
				else {
                    context.JsonContext.WritePropertyUtil(w, "availabilityStop", obj.AvailabilityStopTimeXml, context);
					}

			}

			if(context.ShouldSerialize("interpretationConcept"))
            {
				if (obj.InterpretationConceptKey == null) {}
				else {
                    context.JsonContext.WritePropertyUtil(w, "interpretationConcept", obj.InterpretationConceptKey, context);
					}

			}

			// The interpretation concept uses the same load-or-miss pattern as
			// "contentClassModel". It depends on InterpretationConceptKey, which the previous
			// block writes on its own as "interpretationConcept".
			if(context.ShouldSerialize("interpretationConceptModel"))
            {
				if (obj.InterpretationConcept == null) {
				if (obj.InterpretationConceptKey == null) {}
				else {
					if (context.ShouldForceLoad("interpretationConceptModel", obj.Key)) {
						var value = obj.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("InterpretationConcept");
						if (value != null) {
							obj.InterpretationConcept = value;
							context.JsonContext.WritePropertyUtil(w, "interpretationConceptModel", obj.InterpretationConcept, context);
						}
						else {
                            context.RegisterMissTarget("interpretationConceptModel", obj.Key.GetValueOrDefault());
						}
					}
				}
				}
				else {
                    context.JsonContext.WritePropertyUtil(w, "interpretationConceptModel", obj.InterpretationConcept, context);
					}

			}

			// There is no null check here, so the value is written whenever the context asks for
			// "isNegated", whatever it holds.
			if(context.ShouldSerialize("isNegated"))
            {
                context.JsonContext.WritePropertyUtil(w, "isNegated", obj.IsNegated, context);
			}

			if(context.ShouldSerialize("template"))
            {
				if (obj.TemplateKey == null) {}
				else {
                    context.JsonContext.WritePropertyUtil(w, "template", obj.TemplateKey, context);
					}

			}

			// The template follows the same lazy-load pattern, but it loads a TemplateDefinition
			// rather than a Concept.
			if(context.ShouldSerialize("templateModel"))
            {
				if (obj.Template == null) {
				if (obj.TemplateKey == null) {}
				else {
					if (context.ShouldForceLoad("templateModel", obj.Key)) {
						var value = obj.LoadProperty<TormeRo.Core.Model.DataTypes.TemplateDefinition>("Template");
						if (value != null) {
							obj.Template = value;
							context.JsonContext.WritePropertyUtil(w, "templateModel", obj.Template, context);
						}
						else {
                            context.RegisterMissTarget("templateModel", obj.Key.GetValueOrDefault());
						}
					}
				}
				}
				else {
                    context.JsonContext.WritePropertyUtil(w, "templateModel", obj.Template, context);
					}

			}

			// The act, start and stop times are written from their Xml string properties, so the
			// output carries those strings rather than date objects.
			if(context.ShouldSerialize("actTime"))
            {
				if (obj.ActTimeXml == null) {}
				else {
                    context.JsonContext.WritePropertyUtil(w, "actTime", obj.ActTimeXml, context);
					}

			}

			if(context.ShouldSerialize("startTime"))
            {
				if (obj.StartTimeXml == null) {}
				else {
                    context.JsonContext.WritePropertyUtil(w, "startTime", obj.StartTimeXml, context);
					}

			}

			if(context.ShouldSerialize("stopTime"))
            {
				if (obj.StopTimeXml == null) {}
				else {
                    context.JsonContext.WritePropertyUtil(w, "stopTime", obj.StopTimeXml, context);
					}

			}

			// The blocks from "classConcept" through "typeConcept" write only Guid keys. Their
			// full concepts are handled by the matching "...Model" blocks that follow, in the same
			// order.
			if(context.ShouldSerialize("classConcept"))
            {
				if (obj.ClassConceptKey == null) {}
				else {
                    context.JsonContext.WritePropertyUtil(w, "classConcept", obj.ClassConceptKey, context);
					}

			}

			if(context.ShouldSerialize("moodConcept"))
            {
				if (obj.MoodConceptKey == null) {}
				else {
                    context.JsonContext.WritePropertyUtil(w, "moodConcept", obj.MoodConceptKey, context);
					}

			}

			if(context.ShouldSerialize("reasonConcept"))
            {
				if (obj.ReasonConceptKey == null) {}
				else {
                    context.JsonContext.WritePropertyUtil(w, "reasonConcept", obj.ReasonConceptKey, context);
					}

			}

			if(context.ShouldSerialize("obsoletionReason"))
            {
				if (obj.ObsoletionReasonKey == null) {}
				else {
                    context.JsonContext.WritePropertyUtil(w, "obsoletionReason", obj.ObsoletionReasonKey, context);
					}

			}

			if(context.ShouldSerialize("statusConcept"))
            {
				if (obj.StatusConceptKey == null) {}
				else {
                    context.JsonContext.WritePropertyUtil(w, "statusConcept", obj.StatusConceptKey, context);
					}

			}

			if(context.ShouldSerialize("typeConcept"))
            {
				if (obj.TypeConceptKey == null) {}
				else {
                    context.JsonContext.WritePropertyUtil(w, "typeConcept", obj.TypeConceptKey, context);
					}

			}

			// For example, if ClassConcept is null and ClassConceptKey is set, and the context
			// allows a forced load for this observation's key: a concept returned by the loader is
			// stored on ClassConcept and written, while a null result registers a miss under
			// "classConceptModel".
			if(context.ShouldSerialize("classConceptModel"))
            {
				if (obj.ClassConcept == null) {
				if (obj.ClassConceptKey == null) {}
				else {
					if (context.ShouldForceLoad("classConceptModel", obj.Key)) {
						var value = obj.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("ClassConcept");
						if (value != null) {
							obj.ClassConcept = value;
							context.JsonContext.WritePropertyUtil(w, "classConceptModel", obj.ClassConcept, context);
						}
						else {
                            context.RegisterMissTarget("classConceptModel", obj.Key.GetValueOrDefault());
						}
					}
				}
				}
				else {
                    context.JsonContext.WritePropertyUtil(w, "classConceptModel", obj.ClassConcept, context);
					}

			}

			if(context.ShouldSerialize("moodConceptModel"))
            {
				if (obj.MoodConcept == null) {
				if (obj.MoodConceptKey == null) {}
				else {
					if (context.ShouldForceLoad("moodConceptModel", obj.Key)) {
						var value = obj.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("MoodConcept");
						if (value != null) {
							obj.MoodConcept = value;
							context.JsonContext.WritePropertyUtil(w, "moodConceptModel", obj.MoodConcept, context);
						}
						else {
                            context.RegisterMissTarget("moodConceptModel", obj.Key.GetValueOrDefault());
						}
					}
				}
				}
				else {
                    context.JsonContext.WritePropertyUtil(w, "moodConceptModel", obj.MoodConcept, context);
					}

			}

			if(context.ShouldSerialize("reasonConceptModel"))
            {
				if (obj.ReasonConcept == null) {
				if (obj.ReasonConceptKey == null) {}
				else {
					if (context.ShouldForceLoad("reasonConceptModel", obj.Key)) {
						var value = obj.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("ReasonConcept");
						if (value != null) {
							obj.ReasonConcept = value;
							context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", obj.ReasonConcept, context);
						}
						else {
                            context.RegisterMissTarget("reasonConceptModel", obj.Key.GetValueOrDefault());
						}
					}
				}
				}
				else {
                    context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", obj.ReasonConcept, context);
					}

			}

			// The names here do not match exactly: the JSON name is "obsoletionReasonModel", the
			// key property is ObsoletionReasonKey, and the loaded property is named
			// "ObsoletionReasonConcept". The string passed to LoadProperty must match the property
			// name.
			if(context.ShouldSerialize("obsoletionReasonModel"))
            {
				if (obj.ObsoletionReasonConcept == null) {
				if (obj.ObsoletionReasonKey == null) {}
				else {
					if (context.ShouldForceLoad("obsoletionReasonModel", obj.Key)) {
						var value = obj.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("ObsoletionReasonConcept");
						if (value != null) {
							obj.ObsoletionReasonConcept = value;
							context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", obj.ObsoletionReasonConcept, context);
						}
						else {
                            context.RegisterMissTarget("obsoletionReasonModel", obj.Key.GetValueOrDefault());
						}
					}
				}
				}
				else {
                    context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", obj.ObsoletionReasonConcept, context);
					}

			}

			if(context.ShouldSerialize("statusConceptModel"))
            {
				if (obj.StatusConcept == null) {
				if (obj.StatusConceptKey == null) {}
				else {
					if (context.ShouldForceLoad("statusConceptModel", obj.Key)) {
						var value = obj.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("StatusConcept");
						if (value != null) {
							obj.StatusConcept = value;
							context.JsonContext.WritePropertyUtil(w, "statusConceptModel", obj.StatusConcept, context);
						}
						else {
                            context.RegisterMissTarget("statusConceptModel", obj.Key.GetValueOrDefault());
						}
					}
				}
				}
				else {
                    context.JsonContext.WritePropertyUtil(w, "statusConceptModel", obj.StatusConcept, context);
					}

			}

			if(context.ShouldSerialize("typeConceptModel"))
            {
				if (obj.TypeConcept == null) {
				if (obj.TypeConceptKey == null) {}
				else {
					if (context.ShouldForceLoad("typeConceptModel", obj.Key)) {
						var value = obj.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("TypeConcept");
						if (value != null) {
							obj.TypeConcept = value;
							context.JsonContext.WritePropertyUtil(w, "typeConceptModel", obj.TypeConcept, context);
						}
						else {
                            context.RegisterMissTarget("typeConceptModel", obj.Key.GetValueOrDefault());
						}
					}
				}
				}
				else {
                    context.JsonContext.WritePropertyUtil(w, "typeConceptModel", obj.TypeConcept, context);
					}

			}

			// Collection blocks such as "identifier" differ from the single-object pattern. A lazy
			// load depends on the observation's own Key rather than on a related key, and an empty
			// list is treated the same as a missing one.
			if(context.ShouldSerialize("identifier"))
            {
				// A null list and an empty list both lead to the load attempt. An empty collection
				// is therefore never written as an empty JSON array.
				if (obj.Identifiers == null || obj.Identifiers.Count == 0) {
				// Without a key there is nothing to load the collection for, so the property is
				// left out without registering a miss.
				if(obj.Key.HasValue)
				{
					if(context.ShouldForceLoad("identifier", obj.Key.Value))
					{
						// ToList materializes the loaded sequence once, so the Count check and the
						// assignment below use the same items.
						var value = obj.LoadCollection<TormeRo.Core.Model.DataTypes.ActIdentifier>("Identifiers").ToList();
						// For example, if the loader yields two identifiers, they replace the
						// empty list on the observation and are written. If it yields zero,
						// nothing is written and a miss is registered.
						if (value.Count > 0) 
						{
							obj.Identifiers = value;
							context.JsonContext.WritePropertyUtil(w, "identifier", obj.Identifiers, context);
						}
						else 
						{
                            // An empty load result counts as a miss here, just as a null result
                            // does in the single-object blocks.
                            context.RegisterMissTarget("identifier", obj.Key.GetValueOrDefault());
						}
					}
				}
				}
				else {
                    // A non-empty list already on the object is written as is, without consulting
                    // ShouldForceLoad.
                    context.JsonContext.WritePropertyUtil(w, "identifier", obj.Identifiers, context);
					}

			}

			// Relationships follow the identifier pattern. A forced load replaces the
			// observation's list only when at least one relationship comes back.
			if(context.ShouldSerialize("relationship"))
            {
				if (obj.Relationships == null || obj.Relationships.Count == 0) {
				if(obj.Key.HasValue)
				{
					if(context.ShouldForceLoad("relationship", obj.Key.Value))
					{
						var value = obj.LoadCollection<TormeRo.Core.Model.Acts.ActRelationship>("Relationships").ToList();
						if (value.Count > 0) 
						{
							obj.Relationships = value;
							context.JsonContext.WritePropertyUtil(w, "relationship", obj.Relationships, context);
						}
						else 
						{
                            context.RegisterMissTarget("relationship", obj.Key.GetValueOrDefault());
						}
					}
				}
				}
				else {
                    context.JsonContext.WritePropertyUtil(w, "relationship", obj.Relationships, context);
					}

			}

			// Security policy instances follow the same collection pattern, loaded under the model
			// property name "Policies".
			if(context.ShouldSerialize("policy"))
            {
				if (obj.Policies == null || obj.Policies.Count == 0) {
				if(obj.Key.HasValue)
				{
					if(context.ShouldForceLoad("policy", obj.Key.Value))
					{
						var value = obj.LoadCollection<TormeRo.Core.Model.Security.SecurityPolicyInstance>("Policies").ToList();
						if (value.Count > 0) 
						{
							obj.Policies = value;
							context.JsonContext.WritePropertyUtil(w, "policy", obj.Policies, context);
						}
						else 
						{
                            context.RegisterMissTarget("policy", obj.Key.GetValueOrDefault());
						}
					}
				}
				}
				else {
                    context.JsonContext.WritePropertyUtil(w, "policy", obj.Policies, context);
					}

			}

			// Extensions, notes, tags, protocols and participations below repeat the collection
			// pattern. Each uses its own JSON name for both the ShouldSerialize and
			// ShouldForceLoad calls and for the miss record.
			if(context.ShouldSerialize("extension"))
            {
				if (obj.Extensions == null || obj.Extensions.Count == 0) {
				if(obj.Key.HasValue)
				{
					if(context.ShouldForceLoad("extension", obj.Key.Value))
					{
						var value = obj.LoadCollection<TormeRo.Core.Model.DataTypes.ActExtension>("Extensions").ToList();
						if (value.Count > 0) 
						{
							obj.Extensions = value;
							context.JsonContext.WritePropertyUtil(w, "extension", obj.Extensions, context);
						}
						else 
						{
                            context.RegisterMissTarget("extension", obj.Key.GetValueOrDefault());
						}
					}
				}
				}
				else {
                    context.JsonContext.WritePropertyUtil(w, "extension", obj.Extensions, context);
					}

			}

			// A successful note load is stored back on the observation before being written.
			if(context.ShouldSerialize("note"))
            {
				if (obj.Notes == null || obj.Notes.Count == 0) {
				if(obj.Key.HasValue)
				{
					if(context.ShouldForceLoad("note", obj.Key.Value))
					{
						var value = obj.LoadCollection<TormeRo.Core.Model.DataTypes.ActNote>("Notes").ToList();
						if (value.Count > 0) 
						{
							obj.Notes = value;
							context.JsonContext.WritePropertyUtil(w, "note", obj.Notes, context);
						}
						else 
						{
                            context.RegisterMissTarget("note", obj.Key.GetValueOrDefault());
						}
					}
				}
				}
				else {
                    context.JsonContext.WritePropertyUtil(w, "note", obj.Notes, context);
					}

			}

			// The tag load is attempted only when the Tags list is null or empty and the
			// observation has a key.
			if(context.ShouldSerialize("tag"))
            {
				if (obj.Tags == null || obj.Tags.Count == 0) {
				if(obj.Key.HasValue)
				{
					if(context.ShouldForceLoad("tag", obj.Key.Value))
					{
						var value = obj.LoadCollection<TormeRo.Core.Model.DataTypes.ActTag>("Tags").ToList();
						if (value.Count > 0) 
						{
							obj.Tags = value;
							context.JsonContext.WritePropertyUtil(w, "tag", obj.Tags, context);
						}
						else 
						{
                            context.RegisterMissTarget("tag", obj.Key.GetValueOrDefault());
						}
					}
				}
				}
				else {
                    context.JsonContext.WritePropertyUtil(w, "tag", obj.Tags, context);
					}

			}

			// The string given to LoadCollection is "Protocols", which matches the property that
			// receives the result.
			if(context.ShouldSerialize("protocol"))
            {
				if (obj.Protocols == null || obj.Protocols.Count == 0) {
				if(obj.Key.HasValue)
				{
					if(context.ShouldForceLoad("protocol", obj.Key.Value))
					{
						var value = obj.LoadCollection<TormeRo.Core.Model.Acts.ActProtocol>("Protocols").ToList();
						if (value.Count > 0) 
						{
							obj.Protocols = value;
							context.JsonContext.WritePropertyUtil(w, "protocol", obj.Protocols, context);
						}
						else 
						{
                            context.RegisterMissTarget("protocol", obj.Key.GetValueOrDefault());
						}
					}
				}
				}
				else {
                    context.JsonContext.WritePropertyUtil(w, "protocol", obj.Protocols, context);
					}

			}

			// Participations are the last collection. A zero-item load registers "participation"
			// as a miss.
			if(context.ShouldSerialize("participation"))
            {
				if (obj.Participations == null || obj.Participations.Count == 0) {
				if(obj.Key.HasValue)
				{
					if(context.ShouldForceLoad("participation", obj.Key.Value))
					{
						var value = obj.LoadCollection<TormeRo.Core.Model.Acts.ActParticipation>("Participations").ToList();
						if (value.Count > 0) 
						{
							obj.Participations = value;
							context.JsonContext.WritePropertyUtil(w, "participation", obj.Participations, context);
						}
						else 
						{
                            context.RegisterMissTarget("participation", obj.Key.GetValueOrDefault());
						}
					}
				}
				}
				else {
                    context.JsonContext.WritePropertyUtil(w, "participation", obj.Participations, context);
					}

			}

			// GeoTag has no key form and no lazy load. It is written only when it is already
			// present.
			if(context.ShouldSerialize("geo"))
            {
				if (obj.GeoTag == null) {}
				else {
                    context.JsonContext.WritePropertyUtil(w, "geo", obj.GeoTag, context);
					}

			}

			// The previous version key, version key and version sequence are written only when
			// non-null and are never loaded.
			if(context.ShouldSerialize("previousVersion"))
            {
				if (obj.PreviousVersionKey == null) {}
				else {
                    context.JsonContext.WritePropertyUtil(w, "previousVersion", obj.PreviousVersionKey, context);
					}

			}

			if(context.ShouldSerialize("version"))
            {
				if (obj.VersionKey == null) {}
				else {
                    context.JsonContext.WritePropertyUtil(w, "version", obj.VersionKey, context);
					}

			}

			// VersionSequence goes out under the shorter name "sequence", which Deserialize reads
			// back into VersionSequence.
			if(context.ShouldSerialize("sequence"))
            {
				if (obj.VersionSequence == null) {}
				else {
                    context.JsonContext.WritePropertyUtil(w, "sequence", obj.VersionSequence, context);
					}

			}

			// CreationTime is written without a null check whenever "creationTimeModel" is
			// requested. Its Xml string form follows separately as "creationTime".
			if(context.ShouldSerialize("creationTimeModel"))
            {
                context.JsonContext.WritePropertyUtil(w, "creationTimeModel", obj.CreationTime, context);
			}

			// The creation time can therefore appear twice, once as "creationTimeModel" and once
			// as the "creationTime" string, depending on which names the context allows.
			if(context.ShouldSerialize("creationTime"))
            {
				if (obj.CreationTimeXml == null) {}
				else {
                    context.JsonContext.WritePropertyUtil(w, "creationTime", obj.CreationTimeXml, context);
					}

			}

			// Unlike the creation time, the obsoletion time model is null-checked, so an
			// observation that has not been obsoleted emits neither form.
			if(context.ShouldSerialize("obsoletionTimeModel"))
            {
				if (obj.ObsoletionTime == null) {}
				else {
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", obj.ObsoletionTime, context);
					}

			}

			if(context.ShouldSerialize("obsoletionTime"))
            {
				if (obj.ObsoletionTimeXml == null) {}
				else {
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTime", obj.ObsoletionTimeXml, context);
					}

			}

			// Provenance objects use the single-object lazy-load pattern but load
			// SecurityProvenance. The keys themselves are written afterwards as "createdBy" and
			// "obsoletedBy".
			if(context.ShouldSerialize("createdByModel"))
            {
				if (obj.CreatedBy == null) {
				if (obj.CreatedByKey == null) {}
				else {
					if (context.ShouldForceLoad("createdByModel", obj.Key)) {
						var value = obj.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("CreatedBy");
						if (value != null) {
							obj.CreatedBy = value;
							context.JsonContext.WritePropertyUtil(w, "createdByModel", obj.CreatedBy, context);
						}
						else {
                            context.RegisterMissTarget("createdByModel", obj.Key.GetValueOrDefault());
						}
					}
				}
				}
				else {
                    context.JsonContext.WritePropertyUtil(w, "createdByModel", obj.CreatedBy, context);
					}

			}

			if(context.ShouldSerialize("obsoletedByModel"))
            {
				if (obj.ObsoletedBy == null) {
				if (obj.ObsoletedByKey == null) {}
				else {
					if (context.ShouldForceLoad("obsoletedByModel", obj.Key)) {
						var value = obj.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("ObsoletedBy");
						if (value != null) {
							obj.ObsoletedBy = value;
							context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", obj.ObsoletedBy, context);
						}
						else {
                            context.RegisterMissTarget("obsoletedByModel", obj.Key.GetValueOrDefault());
						}
					}
				}
				}
				else {
                    context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", obj.ObsoletedBy, context);
					}

			}

			// The "createdBy" key block comes after both provenance model blocks, so keys follow
			// the loaded objects in the output.
			if(context.ShouldSerialize("createdBy"))
            {
				if (obj.CreatedByKey == null) {}
				else {
                    context.JsonContext.WritePropertyUtil(w, "createdBy", obj.CreatedByKey, context);
					}

			}

			if(context.ShouldSerialize("obsoletedBy"))
            {
				if (obj.ObsoletedByKey == null) {}
				else {
                    context.JsonContext.WritePropertyUtil(w, "obsoletedBy", obj.ObsoletedByKey, context);
					}

			}

			// The observation's own key is written near the end and only when present. Earlier
			// miss records use this same key.
			if(context.ShouldSerialize("id"))
            {
				if (obj.Key == null) {}
				else {
                    context.JsonContext.WritePropertyUtil(w, "id", obj.Key, context);
					}

			}

			// BatchOperation is written with no null check whenever "operation" is requested.
			if(context.ShouldSerialize("operation"))
            {
                context.JsonContext.WritePropertyUtil(w, "operation", obj.BatchOperation, context);
			}

		}
	
		/// <summary>
		/// Deserialize
		/// </summary>
		public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
		{
			// A new observation is created before any token is read, and each recognized property
			// fills one of its members. Properties absent from the JSON keep whatever the
			// constructor set.
			TormeRo.Core.Model.Acts.UriObservation retVal = new TormeRo.Core.Model.Acts.UriObservation();
			// If the reader sits on StartObject, its depth is the depth of the closing EndObject.
			// Suppose another formatter already read "$type" and left the reader on the type
			// string. For an object starting at depth 2, that string sits at depth 3, and the
			// decrement below restores 2.
			int firstReadDepth = r.Depth;
			// We've already consumed the start (which was the invoker)
			if(r.TokenType != JsonToken.StartObject)
				firstReadDepth--;

			// The value holder is shared by all cases and overwritten by each one, so it never
			// carries a value from one property to the next.
			object tValue = null;
			// Each pass expects a property name. The closing brace at the starting depth returns
			// the observation, and any other token at this level raises a
			// JsonSerializationException.
			while(r.Read())
			{
				if(r.TokenType == JsonToken.PropertyName )
				{
					// JSON names are matched exactly and are case-sensitive. They mirror the names
					// Serialize writes, so output from Serialize reads back into the same members.
					switch((String)r.Value)
					{
						case "$type":
							// The "$type" value is read as a string and bound to a Type together
							// with the fixed assembly name given here.
							var tAsType = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
							// When the bound type is different, the rest of the object is read by
							// that type's formatter, and members already set on this observation
							// are dropped. The cast needs the returned object to be a
							// UriObservation.
							if(tAsType != typeof(TormeRo.Core.Model.Acts.UriObservation))
								return (TormeRo.Core.Model.Acts.UriObservation)context.JsonContext.GetFormatter(tAsType).Deserialize(r,tAsType, context);
							break;
						// Every known property follows three steps: move to the value token, read
						// it through the shared context with a child context that carries the
						// property name and the observation being built, and assign the result
						// only if it is not null.
						case "valueType":
							// This Read moves the reader from the property name onto its value,
							// which is where ReadElementUtil expects to start.
							r.Read();
                            // The child context's parent is the partly built observation, so
                            // nested readers can see the object they belong to.
                            tValue = (String)context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("valueType", context.JsonContext, retVal, context));
							// A null result leaves ValueType unchanged instead of clearing it, so
							// a JSON null and a missing property have the same effect.
							if(tValue != null)
							{
								retVal.ValueType = (String)tValue;
							}					
							break;
						case "contentClass":
							r.Read();
                            // Concept keys are read as nullable Guids, and a null is never
                            // assigned over the existing key.
                            tValue = (Guid?)context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("contentClass", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.ContentClassKey = (Guid?)tValue;
							}					
							break;
						case "mimeType":
							r.Read();
                            tValue = (String)context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("mimeType", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.MimeType = (String)tValue;
							}					
							break;
						case "hash":
							r.Read();
                            // The hash is requested as a byte array, and turning the JSON value
                            // into bytes is left to the shared context.
                            tValue = (Byte[])context.JsonContext.ReadElementUtil(r, typeof(Byte[]), new JsonSerializationContext("hash", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.Hash = (Byte[])tValue;
							}					
							break;
						case "contentClassModel":
							r.Read();
                            // A nested concept object is read through whichever formatter the
                            // shared context uses for Concept. It fills ContentClass but does not
                            // set ContentClassKey.
                            tValue = (Concept)context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("contentClassModel", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.ContentClass = (Concept)tValue;
							}					
							break;
						case "value":
							r.Read();
                            tValue = (String)context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("value", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.Value = (String)tValue;
							}					
							break;
						case "availabilityStart":
							r.Read();
                            tValue = (String)context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("availabilityStart", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.AvailabilityStartTimeXml = (String)tValue;
							}					
							break;
						case "availabilityStop":
							r.Read();
                            tValue = (String)context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("availabilityStop", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.AvailabilityStopTimeXml = (String)tValue;
							}					
							break;
						case "interpretationConcept":
							r.Read();
                            tValue = (Guid?)context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("interpretationConcept", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.InterpretationConceptKey = (Guid?)tValue;
							}					
							break;
						case "interpretationConceptModel":
							r.Read();
                            tValue = (Concept)context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("interpretationConceptModel", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.InterpretationConcept = (Concept)tValue;
							}					
							break;
						case "isNegated":
							r.Read();
                            // The result is not cast before the null check because it is a boxed
                            // Boolean. It is unboxed only when it is non-null.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Boolean), new JsonSerializationContext("isNegated", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.IsNegated = (Boolean)tValue;
							}					
							break;
						case "template":
							r.Read();
                            tValue = (Guid?)context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("template", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.TemplateKey = (Guid?)tValue;
							}					
							break;
						case "templateModel":
							r.Read();
                            tValue = (TormeRo.Core.Model.DataTypes.TemplateDefinition)context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.TemplateDefinition), new JsonSerializationContext("templateModel", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.Template = (TormeRo.Core.Model.DataTypes.TemplateDefinition)tValue;
							}					
							break;
						case "actTime":
							r.Read();
                            tValue = (String)context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("actTime", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.ActTimeXml = (String)tValue;
							}					
							break;
						case "startTime":
							r.Read();
                            tValue = (String)context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("startTime", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.StartTimeXml = (String)tValue;
							}					
							break;
						case "stopTime":
							r.Read();
                            tValue = (String)context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("stopTime", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.StopTimeXml = (String)tValue;
							}					
							break;
						case "classConcept":
							r.Read();
                            tValue = (Guid?)context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("classConcept", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.ClassConceptKey = (Guid?)tValue;
							}					
							break;
						case "moodConcept":
							r.Read();
                            tValue = (Guid?)context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("moodConcept", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.MoodConceptKey = (Guid?)tValue;
							}					
							break;
						case "reasonConcept":
							r.Read();
                            tValue = (Guid?)context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("reasonConcept", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.ReasonConceptKey = (Guid?)tValue;
							}					
							break;
						case "obsoletionReason":
							r.Read();
                            tValue = (Guid?)context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletionReason", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.ObsoletionReasonKey = (Guid?)tValue;
							}					
							break;
						case "statusConcept":
							r.Read();
                            tValue = (Guid?)context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("statusConcept", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.StatusConceptKey = (Guid?)tValue;
							}					
							break;
						case "typeConcept":
							r.Read();
                            tValue = (Guid?)context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("typeConcept", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.TypeConceptKey = (Guid?)tValue;
							}					
							break;
						case "classConceptModel":
							r.Read();
                            tValue = (Concept)context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("classConceptModel", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.ClassConcept = (Concept)tValue;
							}					
							break;
						case "moodConceptModel":
							r.Read();
                            tValue = (Concept)context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("moodConceptModel", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.MoodConcept = (Concept)tValue;
							}					
							break;
						case "reasonConceptModel":
							r.Read();
                            tValue = (Concept)context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("reasonConceptModel", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.ReasonConcept = (Concept)tValue;
							}					
							break;
						case "obsoletionReasonModel":
							r.Read();
                            tValue = (Concept)context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("obsoletionReasonModel", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.ObsoletionReasonConcept = (Concept)tValue;
							}					
							break;
						case "statusConceptModel":
							r.Read();
                            tValue = (Concept)context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("statusConceptModel", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.StatusConcept = (Concept)tValue;
							}					
							break;
						case "typeConceptModel":
							r.Read();
                            tValue = (Concept)context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("typeConceptModel", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.TypeConcept = (Concept)tValue;
							}					
							break;
						case "identifier":
							r.Read();
                            // Collections are read as List instances of the element type and
                            // replace the observation's whole list rather than being added to it.
                            tValue = (List<TormeRo.Core.Model.DataTypes.ActIdentifier>)context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.DataTypes.ActIdentifier>), new JsonSerializationContext("identifier", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.Identifiers = (List<TormeRo.Core.Model.DataTypes.ActIdentifier>)tValue;
							}					
							break;
						case "relationship":
							r.Read();
                            tValue = (List<TormeRo.Core.Model.Acts.ActRelationship>)context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Acts.ActRelationship>), new JsonSerializationContext("relationship", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.Relationships = (List<TormeRo.Core.Model.Acts.ActRelationship>)tValue;
							}					
							break;
						case "policy":
							r.Read();
                            tValue = (List<TormeRo.Core.Model.Security.SecurityPolicyInstance>)context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Security.SecurityPolicyInstance>), new JsonSerializationContext("policy", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.Policies = (List<TormeRo.Core.Model.Security.SecurityPolicyInstance>)tValue;
							}					
							break;
						case "extension":
							r.Read();
                            tValue = (List<TormeRo.Core.Model.DataTypes.ActExtension>)context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.DataTypes.ActExtension>), new JsonSerializationContext("extension", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.Extensions = (List<TormeRo.Core.Model.DataTypes.ActExtension>)tValue;
							}					
							break;
						case "note":
							r.Read();
                            tValue = (List<TormeRo.Core.Model.DataTypes.ActNote>)context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.DataTypes.ActNote>), new JsonSerializationContext("note", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.Notes = (List<TormeRo.Core.Model.DataTypes.ActNote>)tValue;
							}					
							break;
						case "tag":
							r.Read();
                            tValue = (List<TormeRo.Core.Model.DataTypes.ActTag>)context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.DataTypes.ActTag>), new JsonSerializationContext("tag", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.Tags = (List<TormeRo.Core.Model.DataTypes.ActTag>)tValue;
							}					
							break;
						case "protocol":
							r.Read();
                            tValue = (List<TormeRo.Core.Model.Acts.ActProtocol>)context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Acts.ActProtocol>), new JsonSerializationContext("protocol", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.Protocols = (List<TormeRo.Core.Model.Acts.ActProtocol>)tValue;
							}					
							break;
						case "participation":
							r.Read();
                            tValue = (List<TormeRo.Core.Model.Acts.ActParticipation>)context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Acts.ActParticipation>), new JsonSerializationContext("participation", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.Participations = (List<TormeRo.Core.Model.Acts.ActParticipation>)tValue;
							}					
							break;
						case "geo":
							r.Read();
                            // A geo tag object replaces GeoTag only when the reader returns one.
                            tValue = (GeoTag)context.JsonContext.ReadElementUtil(r, typeof(GeoTag), new JsonSerializationContext("geo", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.GeoTag = (GeoTag)tValue;
							}					
							break;
						case "previousVersion":
							r.Read();
                            tValue = (Guid?)context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("previousVersion", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.PreviousVersionKey = (Guid?)tValue;
							}					
							break;
						case "version":
							r.Read();
                            tValue = (Guid?)context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("version", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.VersionKey = (Guid?)tValue;
							}					
							break;
						case "sequence":
							r.Read();
                            // The version sequence is read as a nullable 64-bit integer under the
                            // name "sequence".
                            tValue = (Int64?)context.JsonContext.ReadElementUtil(r, typeof(Int64?), new JsonSerializationContext("sequence", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.VersionSequence = (Int64?)tValue;
							}					
							break;
						case "creationTimeModel":
							r.Read();
                            // The creation time is requested as a plain DateTimeOffset, and a
                            // non-null result is unboxed into CreationTime.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.CreationTime = (DateTimeOffset)tValue;
							}					
							break;
						case "creationTime":
							r.Read();
                            tValue = (String)context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.CreationTimeXml = (String)tValue;
							}					
							break;
						case "obsoletionTimeModel":
							r.Read();
                            // The obsoletion time model is read as a nullable DateTimeOffset,
                            // matching the null-checked write in Serialize.
                            tValue = (DateTimeOffset?)context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.ObsoletionTime = (DateTimeOffset?)tValue;
							}					
							break;
						case "obsoletionTime":
							r.Read();
                            tValue = (String)context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.ObsoletionTimeXml = (String)tValue;
							}					
							break;
						case "createdByModel":
							r.Read();
                            tValue = (TormeRo.Core.Model.Security.SecurityProvenance)context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.CreatedBy = (TormeRo.Core.Model.Security.SecurityProvenance)tValue;
							}					
							break;
						case "obsoletedByModel":
							r.Read();
                            tValue = (TormeRo.Core.Model.Security.SecurityProvenance)context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.ObsoletedBy = (TormeRo.Core.Model.Security.SecurityProvenance)tValue;
							}					
							break;
						case "createdBy":
							r.Read();
                            tValue = (Guid?)context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.CreatedByKey = (Guid?)tValue;
							}					
							break;
						case "obsoletedBy":
							r.Read();
                            tValue = (Guid?)context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.ObsoletedByKey = (Guid?)tValue;
							}					
							break;
						case "id":
							r.Read();
                            // The JSON "id" becomes the observation's Key, the same value
                            // Serialize writes and the same key the force-load checks use.
                            tValue = (Guid?)context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.Key = (Guid?)tValue;
							}					
							break;
						case "operation":
							r.Read();
                            // The batch operation is read as a BatchOperationType and unboxed only
                            // when a value comes back.
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
							if(tValue != null)
							{
								retVal.BatchOperation = (TormeRo.Core.Model.DataTypes.BatchOperationType)tValue;
							}					
							break;
						default:
						// Unknown names are not an error. Skip moves past the whole value,
						// including any nested object or array, so the next Read lands on the
						// following property.
						r.Skip();
						break;
					}
				}
				else if(r.TokenType == JsonToken.EndObject && r.Depth == firstReadDepth) 
					return retVal;
				else
					throw new JsonSerializationException("JSON in invalid state");
			}
			// This is reached only if the reader runs out of tokens before the closing brace at
			// the starting depth. The observation is returned with whatever was read so far.
			return retVal;
		}
	

		/// <summary>
		/// From simple value - unsupported
		/// </summary>
		public object FromSimpleValue(object o)
		{
		  // Returns null for any input, so this formatter offers no conversion from a simple
		  // value.
		  return null;
		}
	
		/// <summary>
		/// Get simple value - unsupported
		/// </summary>
		public object GetSimpleValue(object o)
		{
		  // Returns null for any object passed in, so an observation is never reduced to a simple
		  // value.
		  return null;
		}

	}
}
