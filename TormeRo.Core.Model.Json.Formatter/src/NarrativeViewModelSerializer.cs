/*
 * Converts a Narrative to and from JSON one property at a time, and reports Narrative through
 * HandlesType as the type it serves. Serialize asks the context before each property whether it is
 * wanted. It writes plain values and keys only when they are set. Related models and child
 * collections that are not in memory can be loaded on request through LoadProperty or
 * LoadCollection, and whatever is loaded is stored back on the Narrative. Deserialize walks the
 * reader's property names, maps each known name onto the matching Narrative member through the
 * context's ReadElementUtil, and skips unknown names. The JSON names used for writing and for
 * reading match one for one, so a property added to one method needs the same name in the other.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.Acts;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Security;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace TormeRo.Core.Model.Json.Formatter
{
	/// <summary>
	/// JSON Lightweight serializer

	/// </summary>
	[ExcludeFromCodeCoverage]
	public class NarrativeViewModelSerializer : IJsonViewModelTypeFormatter {
		/// <summary>
		/// Model serialization binder 

		/// </summary>
		private ModelSerializationBinder m_binder = new ModelSerializationBinder();

		/// <summary>
		/// Gets the handles type
		/// </summary>
		public Type HandlesType
		{
			// Returns the Narrative type on every call. Deserialize's $type check compares against
			// the same type to decide whether to keep reading here or to hand off to another
			// formatter.
			get
			{
				return typeof(Narrative);
			}
		}

		/// <summary>
		/// Serialize the object 

		/// </summary>
		public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
		{
			// A null object is rejected before the cast, so o.GetType() in the error message below
			// is always called on an instance.
			if (o == null)
				throw new ArgumentNullException(nameof(o));
			// Declared outside the try block so the cast result can still be used after the catch.
			Narrative inputValue = null;
			// An explicit cast inside try turns a wrong type into an ArgumentException that names
			// both the supplied type and the expected type. The cast failure is kept as the inner
			// exception.
			try
			{
				inputValue = (Narrative)o;
			}
			catch(Exception ex)
			{
				throw new ArgumentException(string.Format("Invalid type {0} provided, expected {1}", o.GetType(), typeof(Narrative)), ex);
			}
			// Write values
			if (context.ShouldSerialize("versionCode"))
                if (inputValue.VersionNumber == null)
                { }
                else
				    context.JsonContext.WritePropertyUtil(w, "versionCode", inputValue.VersionNumber, context);
			// Each plain value follows the same pattern: the context must ask for the property
			// name, and a null value writes nothing. An unset property is therefore left out of
			// the JSON rather than written as null.
			if (context.ShouldSerialize("language"))
                if (inputValue.LanguageCode == null)
                { }
                else
				    context.JsonContext.WritePropertyUtil(w, "language", inputValue.LanguageCode, context);
			if (context.ShouldSerialize("mime"))
                if (inputValue.MimeType == null)
                { }
                else
				    context.JsonContext.WritePropertyUtil(w, "mime", inputValue.MimeType, context);
			if (context.ShouldSerialize("title"))
                if (inputValue.Title == null)
                { }
                else
				    context.JsonContext.WritePropertyUtil(w, "title", inputValue.Title, context);
			// Deserialize reads the text property back as a byte array, so whatever
			// WritePropertyUtil emits here must be something ReadElementUtil can turn into byte[].
			if (context.ShouldSerialize("text"))
                if (inputValue.Text == null)
                { }
                else
				    context.JsonContext.WritePropertyUtil(w, "text", inputValue.Text, context);
			// There is no null test around isNegated, so whenever the context asks for it the
			// value is written as it stands.
			if (context.ShouldSerialize("isNegated"))
				context.JsonContext.WritePropertyUtil(w, "isNegated", inputValue.IsNegated, context);
			// Key and model come as pairs: template carries only the key, while templateModel
			// below carries the full TemplateDefinition. Either one may be requested without the
			// other.
			if (context.ShouldSerialize("template"))
                if (!inputValue.TemplateKey.HasValue)
                { }
                else
				    context.JsonContext.WritePropertyUtil(w, "template", inputValue.TemplateKey, context);
			// The model is written from memory when present. When it is absent, it is fetched only
			// if the Narrative holds a template key and the context approves a forced load for
			// this property and the Narrative's key.
			if (context.ShouldSerialize("templateModel"))
                if (inputValue.Template == null)
                {
                    // Both conditions are needed: without a key there is nothing to load, and
                    // ShouldForceLoad leaves the decision with the context for this property name
                    // and Narrative key.
                    if (inputValue.TemplateKey.HasValue && context.ShouldForceLoad("templateModel", inputValue.Key)) {
						// LoadProperty is given the member name "Template", not the JSON name
						// "templateModel", so each string must stay in step with its own side.
						var forceLoadResult = inputValue.LoadProperty<TemplateDefinition>("Template");
						// A null result writes nothing for templateModel. Instead,
						// RegisterMissTarget records the property name and the Narrative key, so
						// the context learns which loads came back empty.
						if(forceLoadResult != null) {
							// The loaded object is stored on the Narrative itself. The caller's
							// instance keeps the template after Serialize returns, and a later
							// serialization writes it without loading again.
							inputValue.Template = forceLoadResult;
							context.JsonContext.WritePropertyUtil(w, "templateModel", inputValue.Template, context);
						}
						else 
							context.RegisterMissTarget("templateModel", inputValue.Key.GetValueOrDefault());
					}
                }
                else
				    context.JsonContext.WritePropertyUtil(w, "templateModel", inputValue.Template, context);
			// actTime, startTime and stopTime are written from their Xml string members, which
			// Deserialize reads back as strings into the same members.
			if (context.ShouldSerialize("actTime"))
                if (inputValue.ActTimeXml == null)
                { }
                else
				    context.JsonContext.WritePropertyUtil(w, "actTime", inputValue.ActTimeXml, context);
			if (context.ShouldSerialize("startTime"))
                if (inputValue.StartTimeXml == null)
                { }
                else
				    context.JsonContext.WritePropertyUtil(w, "startTime", inputValue.StartTimeXml, context);
			if (context.ShouldSerialize("stopTime"))
                if (inputValue.StopTimeXml == null)
                { }
                else
				    context.JsonContext.WritePropertyUtil(w, "stopTime", inputValue.StopTimeXml, context);
			// The concept keys are written only when set. Their loaded Concept models follow in a
			// separate block further down, under names ending in Model.
			if (context.ShouldSerialize("classConcept"))
                if (!inputValue.ClassConceptKey.HasValue)
                { }
                else
				    context.JsonContext.WritePropertyUtil(w, "classConcept", inputValue.ClassConceptKey, context);
			if (context.ShouldSerialize("moodConcept"))
                if (!inputValue.MoodConceptKey.HasValue)
                { }
                else
				    context.JsonContext.WritePropertyUtil(w, "moodConcept", inputValue.MoodConceptKey, context);
			if (context.ShouldSerialize("reasonConcept"))
                if (!inputValue.ReasonConceptKey.HasValue)
                { }
                else
				    context.JsonContext.WritePropertyUtil(w, "reasonConcept", inputValue.ReasonConceptKey, context);
			// obsoletionReason is the key. Its model is obsoletionReasonModel, which is loaded
			// through the member name ObsoletionReasonConcept.
			if (context.ShouldSerialize("obsoletionReason"))
                if (!inputValue.ObsoletionReasonKey.HasValue)
                { }
                else
				    context.JsonContext.WritePropertyUtil(w, "obsoletionReason", inputValue.ObsoletionReasonKey, context);
			if (context.ShouldSerialize("statusConcept"))
                if (!inputValue.StatusConceptKey.HasValue)
                { }
                else
				    context.JsonContext.WritePropertyUtil(w, "statusConcept", inputValue.StatusConceptKey, context);
			if (context.ShouldSerialize("typeConcept"))
                if (!inputValue.TypeConceptKey.HasValue)
                { }
                else
				    context.JsonContext.WritePropertyUtil(w, "typeConcept", inputValue.TypeConceptKey, context);
			// The six concept models repeat the template steps. Each uses the loaded Concept when
			// present, otherwise force-loads it by member name when its key is set and the context
			// approves, and registers a miss when the load returns null.
			if (context.ShouldSerialize("classConceptModel"))
                if (inputValue.ClassConcept == null)
                {
                    // Example: if ClassConcept is null, ClassConceptKey is set and ShouldForceLoad
                    // returns true, a successful load both fills ClassConcept and writes
                    // classConceptModel. If ClassConceptKey is unset, the property is left out
                    // with no miss recorded.
                    if (inputValue.ClassConceptKey.HasValue && context.ShouldForceLoad("classConceptModel", inputValue.Key)) {
						var forceLoadResult = inputValue.LoadProperty<Concept>("ClassConcept");
						if(forceLoadResult != null) {
							inputValue.ClassConcept = forceLoadResult;
							context.JsonContext.WritePropertyUtil(w, "classConceptModel", inputValue.ClassConcept, context);
						}
						else 
							context.RegisterMissTarget("classConceptModel", inputValue.Key.GetValueOrDefault());
					}
                }
                else
				    context.JsonContext.WritePropertyUtil(w, "classConceptModel", inputValue.ClassConcept, context);
			if (context.ShouldSerialize("moodConceptModel"))
                if (inputValue.MoodConcept == null)
                {
                    if (inputValue.MoodConceptKey.HasValue && context.ShouldForceLoad("moodConceptModel", inputValue.Key)) {
						var forceLoadResult = inputValue.LoadProperty<Concept>("MoodConcept");
						if(forceLoadResult != null) {
							inputValue.MoodConcept = forceLoadResult;
							context.JsonContext.WritePropertyUtil(w, "moodConceptModel", inputValue.MoodConcept, context);
						}
						else 
							context.RegisterMissTarget("moodConceptModel", inputValue.Key.GetValueOrDefault());
					}
                }
                else
				    context.JsonContext.WritePropertyUtil(w, "moodConceptModel", inputValue.MoodConcept, context);
			if (context.ShouldSerialize("reasonConceptModel"))
                if (inputValue.ReasonConcept == null)
                {
                    if (inputValue.ReasonConceptKey.HasValue && context.ShouldForceLoad("reasonConceptModel", inputValue.Key)) {
						var forceLoadResult = inputValue.LoadProperty<Concept>("ReasonConcept");
						if(forceLoadResult != null) {
							inputValue.ReasonConcept = forceLoadResult;
							context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", inputValue.ReasonConcept, context);
						}
						else 
							context.RegisterMissTarget("reasonConceptModel", inputValue.Key.GetValueOrDefault());
					}
                }
                else
				    context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", inputValue.ReasonConcept, context);
			if (context.ShouldSerialize("obsoletionReasonModel"))
                if (inputValue.ObsoletionReasonConcept == null)
                {
                    if (inputValue.ObsoletionReasonKey.HasValue && context.ShouldForceLoad("obsoletionReasonModel", inputValue.Key)) {
						// The string passed to LoadProperty names the member
						// ObsoletionReasonConcept, the same member assigned on the next line, even
						// though its key member is ObsoletionReasonKey.
						var forceLoadResult = inputValue.LoadProperty<Concept>("ObsoletionReasonConcept");
						if(forceLoadResult != null) {
							inputValue.ObsoletionReasonConcept = forceLoadResult;
							context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", inputValue.ObsoletionReasonConcept, context);
						}
						else 
							context.RegisterMissTarget("obsoletionReasonModel", inputValue.Key.GetValueOrDefault());
					}
                }
                else
				    context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", inputValue.ObsoletionReasonConcept, context);
			if (context.ShouldSerialize("statusConceptModel"))
                if (inputValue.StatusConcept == null)
                {
                    if (inputValue.StatusConceptKey.HasValue && context.ShouldForceLoad("statusConceptModel", inputValue.Key)) {
						var forceLoadResult = inputValue.LoadProperty<Concept>("StatusConcept");
						if(forceLoadResult != null) {
							inputValue.StatusConcept = forceLoadResult;
							context.JsonContext.WritePropertyUtil(w, "statusConceptModel", inputValue.StatusConcept, context);
						}
						else 
							context.RegisterMissTarget("statusConceptModel", inputValue.Key.GetValueOrDefault());
					}
                }
                else
				    context.JsonContext.WritePropertyUtil(w, "statusConceptModel", inputValue.StatusConcept, context);
			// typeConceptModel closes the concept-model group. Each of the six calls
			// LoadProperty<Concept> with its own member name.
			if (context.ShouldSerialize("typeConceptModel"))
                if (inputValue.TypeConcept == null)
                {
                    if (inputValue.TypeConceptKey.HasValue && context.ShouldForceLoad("typeConceptModel", inputValue.Key)) {
						var forceLoadResult = inputValue.LoadProperty<Concept>("TypeConcept");
						if(forceLoadResult != null) {
							inputValue.TypeConcept = forceLoadResult;
							context.JsonContext.WritePropertyUtil(w, "typeConceptModel", inputValue.TypeConcept, context);
						}
						else 
							context.RegisterMissTarget("typeConceptModel", inputValue.Key.GetValueOrDefault());
					}
                }
                else
				    context.JsonContext.WritePropertyUtil(w, "typeConceptModel", inputValue.TypeConcept, context);
			// Collections use a different test. A null or empty list counts as not loaded, and the
			// force-load condition checks the Narrative's own Key rather than a separate key
			// member.
			if (context.ShouldSerialize("identifier"))
                if (inputValue.Identifiers == null || inputValue.Identifiers.Count == 0)
                {
                    if (inputValue.Key.HasValue && context.ShouldForceLoad("identifier", inputValue.Key)) {
						// ToList runs the loaded sequence once, so the count test and the write
						// below see the same materialised items.
						var forceLoadResult = inputValue.LoadCollection<ActIdentifier>("Identifiers").ToList();
						// An empty load is treated like a failed one: nothing is written and a
						// miss is registered. Combined with the empty test above, an empty
						// collection is never written out.
						if(forceLoadResult.Count > 0) {
							// The loaded list replaces the Narrative's collection, so the input
							// object is changed as a side effect of serialization.
							inputValue.Identifiers = forceLoadResult;
							context.JsonContext.WritePropertyUtil(w, "identifier", inputValue.Identifiers, context);
						}
						else 
							context.RegisterMissTarget("identifier", inputValue.Key.GetValueOrDefault());
					}
                }
                else
				    context.JsonContext.WritePropertyUtil(w, "identifier", inputValue.Identifiers, context);
			if (context.ShouldSerialize("relationship"))
                if (inputValue.Relationships == null || inputValue.Relationships.Count == 0)
                {
                    if (inputValue.Key.HasValue && context.ShouldForceLoad("relationship", inputValue.Key)) {
						var forceLoadResult = inputValue.LoadCollection<ActRelationship>("Relationships").ToList();
						if(forceLoadResult.Count > 0) {
							inputValue.Relationships = forceLoadResult;
							context.JsonContext.WritePropertyUtil(w, "relationship", inputValue.Relationships, context);
						}
						else 
							context.RegisterMissTarget("relationship", inputValue.Key.GetValueOrDefault());
					}
                }
                else
				    context.JsonContext.WritePropertyUtil(w, "relationship", inputValue.Relationships, context);
			if (context.ShouldSerialize("policy"))
                if (inputValue.Policies == null || inputValue.Policies.Count == 0)
                {
                    if (inputValue.Key.HasValue && context.ShouldForceLoad("policy", inputValue.Key)) {
						var forceLoadResult = inputValue.LoadCollection<SecurityPolicyInstance>("Policies").ToList();
						if(forceLoadResult.Count > 0) {
							inputValue.Policies = forceLoadResult;
							context.JsonContext.WritePropertyUtil(w, "policy", inputValue.Policies, context);
						}
						else 
							context.RegisterMissTarget("policy", inputValue.Key.GetValueOrDefault());
					}
                }
                else
				    context.JsonContext.WritePropertyUtil(w, "policy", inputValue.Policies, context);
			if (context.ShouldSerialize("extension"))
                if (inputValue.Extensions == null || inputValue.Extensions.Count == 0)
                {
                    if (inputValue.Key.HasValue && context.ShouldForceLoad("extension", inputValue.Key)) {
						var forceLoadResult = inputValue.LoadCollection<ActExtension>("Extensions").ToList();
						if(forceLoadResult.Count > 0) {
							inputValue.Extensions = forceLoadResult;
							context.JsonContext.WritePropertyUtil(w, "extension", inputValue.Extensions, context);
						}
						else 
							context.RegisterMissTarget("extension", inputValue.Key.GetValueOrDefault());
					}
                }
                else
				    context.JsonContext.WritePropertyUtil(w, "extension", inputValue.Extensions, context);
			if (context.ShouldSerialize("note"))
                if (inputValue.Notes == null || inputValue.Notes.Count == 0)
                {
                    if (inputValue.Key.HasValue && context.ShouldForceLoad("note", inputValue.Key)) {
						var forceLoadResult = inputValue.LoadCollection<ActNote>("Notes").ToList();
						if(forceLoadResult.Count > 0) {
							inputValue.Notes = forceLoadResult;
							context.JsonContext.WritePropertyUtil(w, "note", inputValue.Notes, context);
						}
						else 
							context.RegisterMissTarget("note", inputValue.Key.GetValueOrDefault());
					}
                }
                else
				    context.JsonContext.WritePropertyUtil(w, "note", inputValue.Notes, context);
			if (context.ShouldSerialize("tag"))
                if (inputValue.Tags == null || inputValue.Tags.Count == 0)
                {
                    if (inputValue.Key.HasValue && context.ShouldForceLoad("tag", inputValue.Key)) {
						var forceLoadResult = inputValue.LoadCollection<ActTag>("Tags").ToList();
						if(forceLoadResult.Count > 0) {
							inputValue.Tags = forceLoadResult;
							context.JsonContext.WritePropertyUtil(w, "tag", inputValue.Tags, context);
						}
						else 
							context.RegisterMissTarget("tag", inputValue.Key.GetValueOrDefault());
					}
                }
                else
				    context.JsonContext.WritePropertyUtil(w, "tag", inputValue.Tags, context);
			if (context.ShouldSerialize("protocol"))
                if (inputValue.Protocols == null || inputValue.Protocols.Count == 0)
                {
                    if (inputValue.Key.HasValue && context.ShouldForceLoad("protocol", inputValue.Key)) {
						var forceLoadResult = inputValue.LoadCollection<ActProtocol>("Protocols").ToList();
						if(forceLoadResult.Count > 0) {
							inputValue.Protocols = forceLoadResult;
							context.JsonContext.WritePropertyUtil(w, "protocol", inputValue.Protocols, context);
						}
						else 
							context.RegisterMissTarget("protocol", inputValue.Key.GetValueOrDefault());
					}
                }
                else
				    context.JsonContext.WritePropertyUtil(w, "protocol", inputValue.Protocols, context);
			// participation is the last collection. The eight collections from identifier to here
			// share one shape and differ only in JSON name, member name and item type.
			if (context.ShouldSerialize("participation"))
                if (inputValue.Participations == null || inputValue.Participations.Count == 0)
                {
                    if (inputValue.Key.HasValue && context.ShouldForceLoad("participation", inputValue.Key)) {
						var forceLoadResult = inputValue.LoadCollection<ActParticipation>("Participations").ToList();
						if(forceLoadResult.Count > 0) {
							inputValue.Participations = forceLoadResult;
							context.JsonContext.WritePropertyUtil(w, "participation", inputValue.Participations, context);
						}
						else 
							context.RegisterMissTarget("participation", inputValue.Key.GetValueOrDefault());
					}
                }
                else
				    context.JsonContext.WritePropertyUtil(w, "participation", inputValue.Participations, context);
			// geo is written only when a GeoTag object is present. Unlike the models above, it has
			// no key and no force-load path.
			if (context.ShouldSerialize("geo"))
                if (inputValue.GeoTag == null)
                { }
                else
				    context.JsonContext.WritePropertyUtil(w, "geo", inputValue.GeoTag, context);
			// previousVersion, version and sequence are each written only when they have a value.
			if (context.ShouldSerialize("previousVersion"))
                if (!inputValue.PreviousVersionKey.HasValue)
                { }
                else
				    context.JsonContext.WritePropertyUtil(w, "previousVersion", inputValue.PreviousVersionKey, context);
			if (context.ShouldSerialize("version"))
                if (!inputValue.VersionKey.HasValue)
                { }
                else
				    context.JsonContext.WritePropertyUtil(w, "version", inputValue.VersionKey, context);
			if (context.ShouldSerialize("sequence"))
                if (!inputValue.VersionSequence.HasValue)
                { }
                else
				    context.JsonContext.WritePropertyUtil(w, "sequence", inputValue.VersionSequence, context);
			// creationTimeModel is written with no null test whenever requested, while
			// creationTime below writes the Xml string only when it is not null. The context can
			// ask for either or both.
			if (context.ShouldSerialize("creationTimeModel"))
				context.JsonContext.WritePropertyUtil(w, "creationTimeModel", inputValue.CreationTime, context);
			if (context.ShouldSerialize("creationTime"))
                if (inputValue.CreationTimeXml == null)
                { }
                else
				    context.JsonContext.WritePropertyUtil(w, "creationTime", inputValue.CreationTimeXml, context);
			// Unlike creationTimeModel, obsoletionTimeModel is skipped when ObsoletionTime has no
			// value.
			if (context.ShouldSerialize("obsoletionTimeModel"))
                if (!inputValue.ObsoletionTime.HasValue)
                { }
                else
				    context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", inputValue.ObsoletionTime, context);
			if (context.ShouldSerialize("obsoletionTime"))
                if (inputValue.ObsoletionTimeXml == null)
                { }
                else
				    context.JsonContext.WritePropertyUtil(w, "obsoletionTime", inputValue.ObsoletionTimeXml, context);
			// createdByModel and obsoletedByModel load SecurityProvenance through the same
			// load-or-miss steps, keyed on CreatedByKey and ObsoletedByKey. The plain key
			// properties are written after them.
			if (context.ShouldSerialize("createdByModel"))
                if (inputValue.CreatedBy == null)
                {
                    if (inputValue.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", inputValue.Key)) {
						var forceLoadResult = inputValue.LoadProperty<SecurityProvenance>("CreatedBy");
						if(forceLoadResult != null) {
							inputValue.CreatedBy = forceLoadResult;
							context.JsonContext.WritePropertyUtil(w, "createdByModel", inputValue.CreatedBy, context);
						}
						else 
							context.RegisterMissTarget("createdByModel", inputValue.Key.GetValueOrDefault());
					}
                }
                else
				    context.JsonContext.WritePropertyUtil(w, "createdByModel", inputValue.CreatedBy, context);
			if (context.ShouldSerialize("obsoletedByModel"))
                if (inputValue.ObsoletedBy == null)
                {
                    if (inputValue.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", inputValue.Key)) {
						var forceLoadResult = inputValue.LoadProperty<SecurityProvenance>("ObsoletedBy");
						if(forceLoadResult != null) {
							inputValue.ObsoletedBy = forceLoadResult;
							context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", inputValue.ObsoletedBy, context);
						}
						else 
							context.RegisterMissTarget("obsoletedByModel", inputValue.Key.GetValueOrDefault());
					}
                }
                else
				    context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", inputValue.ObsoletedBy, context);
			// The key forms come after their models here. Order in the JSON does not matter to
			// Deserialize, which matches each property by name.
			if (context.ShouldSerialize("createdBy"))
                if (!inputValue.CreatedByKey.HasValue)
                { }
                else
				    context.JsonContext.WritePropertyUtil(w, "createdBy", inputValue.CreatedByKey, context);
			if (context.ShouldSerialize("obsoletedBy"))
                if (!inputValue.ObsoletedByKey.HasValue)
                { }
                else
				    context.JsonContext.WritePropertyUtil(w, "obsoletedBy", inputValue.ObsoletedByKey, context);
			// id writes the Narrative's own Key, the same value passed to ShouldForceLoad and
			// RegisterMissTarget above.
			if (context.ShouldSerialize("id"))
                if (!inputValue.Key.HasValue)
                { }
                else
				    context.JsonContext.WritePropertyUtil(w, "id", inputValue.Key, context);
			// operation is written with no null test whenever requested, like isNegated.
			// Deserialize reads it back as a BatchOperationType.
			if (context.ShouldSerialize("operation"))
				context.JsonContext.WritePropertyUtil(w, "operation", inputValue.BatchOperation, context);
		}

		/// <summary>
		/// Deserialize the specified object 

		/// </summary>
		public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
		{
			// sentinel is the reader depth at which this object's closing EndObject will be
			// reported, so an EndObject at any other depth is not taken as the end of this
			// Narrative.
			int sentinel = r.Depth;
			// When the reader already stands on the StartObject, the closing EndObject has the
			// same depth. Otherwise the reader is one level inside the object, as after the $type
			// hand-off below. For example, a root object opened at depth 0 has its $type value at
			// depth 1, giving sentinel 0, the depth of its closing EndObject.
			if (r.TokenType != JsonToken.StartObject)
				sentinel -= 1;
			// Members absent from the JSON keep whatever the Narrative constructor gives them.
			var retVal = new Narrative();
			// tValue is shared by every case and is always reassigned before it is tested.
			object tValue = null;
			// Each Read moves to the next token. Every case consumes its value before breaking, so
			// the next token is a property name or an EndObject.
			while (r.Read())
			{
				// Only property names and this object's own EndObject are accepted at this level.
				// Any other token, including an EndObject at another depth, throws
				// JsonSerializationException.
				if (r.TokenType == JsonToken.PropertyName)
					switch (r.Value as string)
					{
						
						// $type lets the JSON name a more specific model type than Narrative.
						case "$type":
							// ReadAsString moves the reader onto the type name, and the binder
							// resolves it together with the fixed model assembly name.
							var tModelType = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
							// For any other type, the formatter the JSON context returns for that
							// type continues from the current reader position, and its result is
							// returned as is. Members already set on retVal before $type are not
							// carried over. A $type naming Narrative just continues reading here.
							if(tModelType != typeof(Narrative))
								return context.JsonContext.GetFormatter(tModelType).Deserialize(r, tModelType, context);
							else
								break;
						// Every known property follows one shape. Read moves onto the value,
						// ReadElementUtil converts it to the member's type, and a null result
						// leaves the member unchanged. The new context is built from the property
						// name, the shared JSON context, the Narrative being built and the current
						// context.
						case "versionCode":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("versionCode", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.VersionNumber = (string)tValue;
							break;
						case "language":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("language", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.LanguageCode = (string)tValue;
							break;
						case "mime":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("mime", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.MimeType = (string)tValue;
							break;
						case "title":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("title", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.Title = (string)tValue;
							break;
						case "text":
							r.Read();
							// Text is read as a byte array, not as a string like title.
							tValue = context.JsonContext.ReadElementUtil(r, typeof(byte[]), new JsonSerializationContext("text", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.Text = (byte[])tValue;
							break;
						case "isNegated":
							r.Read();
							// The cast unboxes the result, so ReadElementUtil must return a bool
							// here. A null result skips the cast and keeps the default.
							tValue = context.JsonContext.ReadElementUtil(r, typeof(bool), new JsonSerializationContext("isNegated", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.IsNegated = (bool)tValue;
							break;
						case "template":
							r.Read();
							// Key properties are cast to Guid?, which works whether the returned
							// object is a boxed Guid or null-checked Guid?.
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("template", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.TemplateKey = (Guid?)tValue;
							break;
						case "templateModel":
							r.Read();
							// templateModel is read as a full TemplateDefinition and stored
							// without checking that its key matches template.
							tValue = context.JsonContext.ReadElementUtil(r, typeof(TemplateDefinition), new JsonSerializationContext("templateModel", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.Template = (TemplateDefinition)tValue;
							break;
						case "actTime":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("actTime", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.ActTimeXml = (string)tValue;
							break;
						case "startTime":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("startTime", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.StartTimeXml = (string)tValue;
							break;
						case "stopTime":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("stopTime", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.StopTimeXml = (string)tValue;
							break;
						case "classConcept":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("classConcept", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.ClassConceptKey = (Guid?)tValue;
							break;
						case "moodConcept":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("moodConcept", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.MoodConceptKey = (Guid?)tValue;
							break;
						case "reasonConcept":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("reasonConcept", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.ReasonConceptKey = (Guid?)tValue;
							break;
						case "obsoletionReason":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletionReason", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.ObsoletionReasonKey = (Guid?)tValue;
							break;
						case "statusConcept":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("statusConcept", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.StatusConceptKey = (Guid?)tValue;
							break;
						case "typeConcept":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("typeConcept", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.TypeConceptKey = (Guid?)tValue;
							break;
						case "classConceptModel":
							r.Read();
							// Concept models are read separately from their keys. The JSON may
							// carry a key, a model or both, and each is stored independently.
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("classConceptModel", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.ClassConcept = (Concept)tValue;
							break;
						case "moodConceptModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("moodConceptModel", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.MoodConcept = (Concept)tValue;
							break;
						case "reasonConceptModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("reasonConceptModel", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.ReasonConcept = (Concept)tValue;
							break;
						case "obsoletionReasonModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("obsoletionReasonModel", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.ObsoletionReasonConcept = (Concept)tValue;
							break;
						case "statusConceptModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("statusConceptModel", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.StatusConcept = (Concept)tValue;
							break;
						case "typeConceptModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("typeConceptModel", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.TypeConcept = (Concept)tValue;
							break;
						case "identifier":
							r.Read();
							// Collection properties are read as a List of the item type and
							// replace the Narrative's list outright rather than adding to it.
							tValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActIdentifier>), new JsonSerializationContext("identifier", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.Identifiers = (List<ActIdentifier>)tValue;
							break;
						case "relationship":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActRelationship>), new JsonSerializationContext("relationship", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.Relationships = (List<ActRelationship>)tValue;
							break;
						case "policy":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(List<SecurityPolicyInstance>), new JsonSerializationContext("policy", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.Policies = (List<SecurityPolicyInstance>)tValue;
							break;
						case "extension":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActExtension>), new JsonSerializationContext("extension", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.Extensions = (List<ActExtension>)tValue;
							break;
						case "note":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActNote>), new JsonSerializationContext("note", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.Notes = (List<ActNote>)tValue;
							break;
						case "tag":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActTag>), new JsonSerializationContext("tag", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.Tags = (List<ActTag>)tValue;
							break;
						case "protocol":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActProtocol>), new JsonSerializationContext("protocol", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.Protocols = (List<ActProtocol>)tValue;
							break;
						case "participation":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActParticipation>), new JsonSerializationContext("participation", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.Participations = (List<ActParticipation>)tValue;
							break;
						case "geo":
							r.Read();
							// geo is read as a GeoTag object and stored only when ReadElementUtil
							// returns one.
							tValue = context.JsonContext.ReadElementUtil(r, typeof(GeoTag), new JsonSerializationContext("geo", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.GeoTag = (GeoTag)tValue;
							break;
						case "previousVersion":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("previousVersion", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.PreviousVersionKey = (Guid?)tValue;
							break;
						case "version":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("version", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.VersionKey = (Guid?)tValue;
							break;
						case "sequence":
							r.Read();
							// sequence is read as a nullable long and unboxed into
							// VersionSequence.
							tValue = context.JsonContext.ReadElementUtil(r, typeof(long?), new JsonSerializationContext("sequence", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.VersionSequence = (long?)tValue;
							break;
						case "creationTimeModel":
							r.Read();
							// creationTimeModel is read as a non-nullable DateTimeOffset. The null
							// test only guards the unboxing.
							tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.CreationTime = (DateTimeOffset)tValue;
							break;
						case "creationTime":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.CreationTimeXml = (string)tValue;
							break;
						case "obsoletionTimeModel":
							r.Read();
							// obsoletionTimeModel is read as a nullable DateTimeOffset, matching
							// the HasValue test on the writing side.
							tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.ObsoletionTime = (DateTimeOffset?)tValue;
							break;
						case "obsoletionTime":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.ObsoletionTimeXml = (string)tValue;
							break;
						case "createdByModel":
							r.Read();
							// The provenance models are read as SecurityProvenance objects,
							// separately from the createdBy and obsoletedBy keys.
							tValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.CreatedBy = (SecurityProvenance)tValue;
							break;
						case "obsoletedByModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.ObsoletedBy = (SecurityProvenance)tValue;
							break;
						case "createdBy":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.CreatedByKey = (Guid?)tValue;
							break;
						case "obsoletedBy":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.ObsoletedByKey = (Guid?)tValue;
							break;
						case "id":
							r.Read();
							// id sets the Narrative's Key, which Serialize later passes to
							// ShouldForceLoad and RegisterMissTarget.
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.Key = (Guid?)tValue;
							break;
						case "operation":
							r.Read();
							// The operation value is unboxed as BatchOperationType, the same
							// member Serialize writes under this name.
							tValue = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.BatchOperation = (BatchOperationType)tValue;
							break;

						default:
							// Skip on a property name moves past that property's whole value,
							// nested objects and arrays included. Unknown properties are therefore
							// ignored and the depth check against sentinel still holds.
							r.Skip();
							// Read past
							break;

					}
				else if (r.TokenType == JsonToken.EndObject && r.Depth == sentinel)
					return retVal;
				else
					throw new JsonSerializationException("JSON in invalid state");
			}
			// Reached only if the reader runs out of tokens before this object's EndObject. The
			// partly filled Narrative is returned without error.
			return retVal;
		}

		/// <summary>
		/// Convert from a simple value
		/// </summary>
		public object FromSimpleValue(object o)
		{
			// Returns null for every input, so this formatter gives no simple-value conversion for
			// a Narrative.
			return null;
		}

		/// <summary>
		/// Get simple value
		/// </summary>
		public object GetSimpleValue(object o)
		{
			// Likewise returns null for every input, whatever object is passed.
			return null;
		}
	}
}
