/*
 * Converts Procedure objects to and from JSON for the view-model layer, one named property at a
 * time. Serialize walks a fixed list of JSON property names and asks the serialization context
 * whether each one is wanted. It writes keys, times, flags and lists when they are present. For a
 * related object or list not yet in memory, it may load it through the object's LoadProperty or
 * LoadCollection and store it back on the object before writing. Deserialize reads a JSON object
 * token by token, maps each known name onto the matching Procedure member and skips unknown names.
 * When a "$type" names a different type, it hands the rest of the object to that type's formatter.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.Acts;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Security;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace TormeRo.Core.Model.Json.Formatter {
    /// <summary>
    /// Procedure view model serializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ProcedureViewModelSerializer : IJsonViewModelTypeFormatter {
        /// <summary>
        /// Gets the handled type.
        /// </summary>
        /// <value>The handles type.</value>
        public Type HandlesType {
            // Reports the exact Procedure type as the one this formatter serves. Deserialize
            // compares a "$type" binding against this same type with an equality test, so any
            // other bound type is passed to another formatter.
            get {
                return typeof(Procedure);
            }
        }
        /// <summary>
        /// Serialize.
        /// </summary>
        /// <param name="w">The JSON writer.</param>
        /// <param name="o">The object.</param>
        /// <param name="context">JSON serialization context.</param>
        /// <exception cref="ArgumentNullException">
        /// o
        /// or
        /// w
        /// </exception>
        /// <exception cref="ArgumentException">Invalid type provided, expected Procedure</exception>
        public void Serialize(JsonWriter w, object o, JsonSerializationContext context) {
            // Object not provided
            if (o == null)
                throw new ArgumentNullException(nameof(o));

            // obj starts as null so the cast inside the try block can assign it. The catch always
            // rethrows, so past this block obj is a non-null Procedure, or a subclass, since a
            // reference cast accepts derived types.
            Procedure obj = null;
            try {
                // A value of any other type makes this cast throw InvalidCastException, which the
                // catch below turns into an ArgumentException.
                obj = (Procedure)o;
            }
            catch (Exception e) {
                // The message names both the type received and the Procedure type, and the cast
                // exception is kept as the inner exception. For example, passing a string reports
                // System.String as the invalid type.
                throw new ArgumentException(String.Format("Invalid type {0} provided, expected {1}", o.GetType(), typeof(Procedure)), e);
            }

            // Key properties all follow one rule: the name must be requested by the context and
            // the key must have a value. A null key writes nothing at all, not a JSON null, so the
            // name is simply missing from the output.
            if (context.ShouldSerialize("method")) {
                if (!obj.MethodKey.HasValue)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "method", obj.MethodKey, context);
            }

            // Same rule as "method": approachSite appears only when the context asks for it and
            // ApproachSiteKey holds a value.
            if (context.ShouldSerialize("approachSite")) {
                if (!obj.ApproachSiteKey.HasValue)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "approachSite", obj.ApproachSiteKey, context);
            }

            // The three bare keys (method, approachSite, targetSite) are written before their
            // expanded "Model" forms. Output order follows the order of these blocks, not the
            // order of Procedure's members.
            if (context.ShouldSerialize("targetSite")) {
                if (!obj.TargetSiteKey.HasValue)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "targetSite", obj.TargetSiteKey, context);
            }

            // Expanded references follow one pattern. If the object is already in memory it is
            // written directly. If it is null, a load is attempted. If the load yields nothing, a
            // miss is registered instead of writing anything.
            if (context.ShouldSerialize("methodModel")) {
                if (obj.Method == null) {
                    // A load is attempted only when MethodKey has a value and ShouldForceLoad
                    // agrees for this JSON name and the object's key. If either check fails, the
                    // property is left out and no miss is recorded.
                    if (obj.MethodKey.HasValue && context.ShouldForceLoad("methodModel", obj.Key)) {
                        Concept tmp = null;
                        // LoadProperty is given the member name "Method", while the output uses
                        // "methodModel". Renaming the member means updating this string, or the
                        // load looks up the wrong property.
                        tmp = obj.LoadProperty<Concept>("Method");
                        // Example: MethodKey is set and Method is null. If LoadProperty returns a
                        // Concept, it is written as "methodModel". If it returns null,
                        // RegisterMissTarget records "methodModel" with the object's key, and
                        // nothing is written.
                        if (tmp != null) {
                            // Storing the loaded concept changes the object being serialized. A
                            // later Serialize call on the same instance finds Method set and
                            // writes it without loading again.
                            obj.Method = tmp;
                            context.JsonContext.WritePropertyUtil(w, "methodModel", obj.Method, context);
                        }
                        else
                            context.RegisterMissTarget("methodModel", obj.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "methodModel", obj.Method, context);
            }

            // approachSiteModel uses the same load-or-miss steps as methodModel, keyed on
            // ApproachSiteKey and loading the "ApproachSite" member.
            if (context.ShouldSerialize("approachSiteModel")) {
                if (obj.ApproachSite == null) {
                    if (obj.ApproachSiteKey.HasValue && context.ShouldForceLoad("approachSiteModel", obj.Key)) {
                        Concept tmp = null;
                        // The member name passed here must match the Procedure property, not the
                        // JSON name "approachSiteModel".
                        tmp = obj.LoadProperty<Concept>("ApproachSite");
                        if (tmp != null) {
                            obj.ApproachSite = tmp;
                            context.JsonContext.WritePropertyUtil(w, "approachSiteModel", obj.ApproachSite, context);
                        }
                        else
                            context.RegisterMissTarget("approachSiteModel", obj.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "approachSiteModel", obj.ApproachSite, context);
            }

            // targetSiteModel follows the methodModel pattern. A loaded TargetSite stays on obj
            // after this call returns.
            if (context.ShouldSerialize("targetSiteModel")) {
                if (obj.TargetSite == null) {
                    if (obj.TargetSiteKey.HasValue && context.ShouldForceLoad("targetSiteModel", obj.Key)) {
                        Concept tmp = null;
                        tmp = obj.LoadProperty<Concept>("TargetSite");
                        if (tmp != null) {
                            obj.TargetSite = tmp;
                            context.JsonContext.WritePropertyUtil(w, "targetSiteModel", obj.TargetSite, context);
                        }
                        else
                            context.RegisterMissTarget("targetSiteModel", obj.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "targetSiteModel", obj.TargetSite, context);
            }

            // IsNegated is a non-nullable Boolean with no missing state, so it is written whenever
            // requested, including when false.
            if (context.ShouldSerialize("isNegated")) {
                context.JsonContext.WritePropertyUtil(w, "isNegated", obj.IsNegated, context);
            }

            // The template key is written only when TemplateKey has a value, like the other bare
            // keys.
            if (context.ShouldSerialize("template")) {
                if (!obj.TemplateKey.HasValue)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "template", obj.TemplateKey, context);
            }

            // Same load pattern as the concept models, but typed as TemplateDefinition. The load
            // call is therefore generic over that type instead of Concept.
            if (context.ShouldSerialize("templateModel")) {
                if (obj.Template == null) {
                    if (obj.TemplateKey.HasValue && context.ShouldForceLoad("templateModel", obj.Key)) {
                        TemplateDefinition tmp = null;
                        // LoadProperty is asked for a TemplateDefinition by the member name
                        // "Template". A null result leads to a miss registered under
                        // "templateModel".
                        tmp = obj.LoadProperty<TemplateDefinition>("Template");
                        if (tmp != null) {
                            obj.Template = tmp;
                            context.JsonContext.WritePropertyUtil(w, "templateModel", obj.Template, context);
                        }
                        else
                            context.RegisterMissTarget("templateModel", obj.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "templateModel", obj.Template, context);
            }

            // The time strings are checked only for null, never parsed or validated, so whatever
            // text the member holds is written as-is.
            if (context.ShouldSerialize("actTime")) {
                if (obj.ActTimeXml == null)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "actTime", obj.ActTimeXml, context);
            }

            // startTime is emitted only when StartTimeXml is non-null; its presence does not
            // depend on actTime or stopTime.
            if (context.ShouldSerialize("startTime")) {
                if (obj.StartTimeXml == null)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "startTime", obj.StartTimeXml, context);
            }

            // stopTime is checked independently of startTime, so output may carry either one
            // without the other.
            if (context.ShouldSerialize("stopTime")) {
                if (obj.StopTimeXml == null)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "stopTime", obj.StopTimeXml, context);
            }

            // The six concept keys from here on (class, mood, reason, obsoletion reason, status,
            // type) each use the bare-key rule. Their expanded forms follow as a separate group
            // further down.
            if (context.ShouldSerialize("classConcept")) {
                if (!obj.ClassConceptKey.HasValue)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "classConcept", obj.ClassConceptKey, context);
            }

            // moodConcept is written only when MoodConceptKey has a value.
            if (context.ShouldSerialize("moodConcept")) {
                if (!obj.MoodConceptKey.HasValue)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "moodConcept", obj.MoodConceptKey, context);
            }

            // reasonConcept follows the same key-only rule.
            if (context.ShouldSerialize("reasonConcept")) {
                if (!obj.ReasonConceptKey.HasValue)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "reasonConcept", obj.ReasonConceptKey, context);
            }

            // The JSON name "obsoletionReason" maps to ObsoletionReasonKey. The expanded form
            // below reads the member ObsoletionReasonConcept.
            if (context.ShouldSerialize("obsoletionReason")) {
                if (!obj.ObsoletionReasonKey.HasValue)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "obsoletionReason", obj.ObsoletionReasonKey, context);
            }

            // statusConcept is written only when StatusConceptKey has a value.
            if (context.ShouldSerialize("statusConcept")) {
                if (!obj.StatusConceptKey.HasValue)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "statusConcept", obj.StatusConceptKey, context);
            }

            // typeConcept is the last bare concept key. The expanded concept models are written
            // after all six keys.
            if (context.ShouldSerialize("typeConcept")) {
                if (!obj.TypeConceptKey.HasValue)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "typeConcept", obj.TypeConceptKey, context);
            }

            // classConceptModel uses the methodModel pattern. Its load is gated on ClassConceptKey
            // and uses the member name "ClassConcept".
            if (context.ShouldSerialize("classConceptModel")) {
                if (obj.ClassConcept == null) {
                    if (obj.ClassConceptKey.HasValue && context.ShouldForceLoad("classConceptModel", obj.Key)) {
                        Concept tmp = null;
                        tmp = obj.LoadProperty<Concept>("ClassConcept");
                        if (tmp != null) {
                            obj.ClassConcept = tmp;
                            context.JsonContext.WritePropertyUtil(w, "classConceptModel", obj.ClassConcept, context);
                        }
                        else
                            context.RegisterMissTarget("classConceptModel", obj.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "classConceptModel", obj.ClassConcept, context);
            }

            // moodConceptModel loads "MoodConcept" only when MoodConceptKey is set and the context
            // allows a forced load.
            if (context.ShouldSerialize("moodConceptModel")) {
                if (obj.MoodConcept == null) {
                    if (obj.MoodConceptKey.HasValue && context.ShouldForceLoad("moodConceptModel", obj.Key)) {
                        Concept tmp = null;
                        tmp = obj.LoadProperty<Concept>("MoodConcept");
                        if (tmp != null) {
                            obj.MoodConcept = tmp;
                            context.JsonContext.WritePropertyUtil(w, "moodConceptModel", obj.MoodConcept, context);
                        }
                        else
                            context.RegisterMissTarget("moodConceptModel", obj.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "moodConceptModel", obj.MoodConcept, context);
            }

            // reasonConceptModel follows the same steps. A failed load registers the miss under
            // "reasonConceptModel".
            if (context.ShouldSerialize("reasonConceptModel")) {
                if (obj.ReasonConcept == null) {
                    if (obj.ReasonConceptKey.HasValue && context.ShouldForceLoad("reasonConceptModel", obj.Key)) {
                        Concept tmp = null;
                        tmp = obj.LoadProperty<Concept>("ReasonConcept");
                        if (tmp != null) {
                            obj.ReasonConcept = tmp;
                            context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", obj.ReasonConcept, context);
                        }
                        else
                            context.RegisterMissTarget("reasonConceptModel", obj.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", obj.ReasonConcept, context);
            }

            // Three names meet here: the JSON name "obsoletionReasonModel", the key
            // ObsoletionReasonKey and the member ObsoletionReasonConcept. The string passed to
            // LoadProperty must stay "ObsoletionReasonConcept".
            if (context.ShouldSerialize("obsoletionReasonModel")) {
                if (obj.ObsoletionReasonConcept == null) {
                    if (obj.ObsoletionReasonKey.HasValue && context.ShouldForceLoad("obsoletionReasonModel", obj.Key)) {
                        Concept tmp = null;
                        tmp = obj.LoadProperty<Concept>("ObsoletionReasonConcept");
                        if (tmp != null) {
                            obj.ObsoletionReasonConcept = tmp;
                            context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", obj.ObsoletionReasonConcept, context);
                        }
                        else
                            context.RegisterMissTarget("obsoletionReasonModel", obj.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", obj.ObsoletionReasonConcept, context);
            }

            // statusConceptModel follows the same load-or-miss pattern, keyed on StatusConceptKey.
            if (context.ShouldSerialize("statusConceptModel")) {
                if (obj.StatusConcept == null) {
                    if (obj.StatusConceptKey.HasValue && context.ShouldForceLoad("statusConceptModel", obj.Key)) {
                        Concept tmp = null;
                        tmp = obj.LoadProperty<Concept>("StatusConcept");
                        if (tmp != null) {
                            obj.StatusConcept = tmp;
                            context.JsonContext.WritePropertyUtil(w, "statusConceptModel", obj.StatusConcept, context);
                        }
                        else
                            context.RegisterMissTarget("statusConceptModel", obj.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "statusConceptModel", obj.StatusConcept, context);
            }

            // typeConceptModel is the last expanded concept. Like the others, a successful load
            // leaves TypeConcept set on obj.
            if (context.ShouldSerialize("typeConceptModel")) {
                if (obj.TypeConcept == null) {
                    if (obj.TypeConceptKey.HasValue && context.ShouldForceLoad("typeConceptModel", obj.Key)) {
                        Concept tmp = null;
                        tmp = obj.LoadProperty<Concept>("TypeConcept");
                        if (tmp != null) {
                            obj.TypeConcept = tmp;
                            context.JsonContext.WritePropertyUtil(w, "typeConceptModel", obj.TypeConcept, context);
                        }
                        else
                            context.RegisterMissTarget("typeConceptModel", obj.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "typeConceptModel", obj.TypeConcept, context);
            }

            // Lists follow a different rule from single references. Null and empty are treated
            // alike, so an empty list also triggers a load attempt. Because a list has no key of
            // its own, the load is keyed on the Procedure's own Key.
            if (context.ShouldSerialize("identifier")) {
                if (obj.Identifiers == null || obj.Identifiers.Count == 0) {
                    // Key.HasValue is checked first because Key.Value is passed on, and reading
                    // Value from an empty nullable would throw InvalidOperationException.
                    if (obj.Key.HasValue && context.ShouldForceLoad("identifier", obj.Key.Value)) {
                        // ToList enumerates the loaded sequence once, so its Count can be tested
                        // and the same list can be stored on obj and written.
                        var tmp = obj.LoadCollection<ActIdentifier>("Identifiers").ToList();
                        // Example: Identifiers is empty and the load returns two identifiers. They
                        // replace the empty list and are written. If the load also returns none, a
                        // miss is registered and obj keeps its original list.
                        if (tmp.Count > 0) {
                            obj.Identifiers = tmp;
                            context.JsonContext.WritePropertyUtil(w, "identifier", obj.Identifiers, context);
                        }
                        else
                            context.RegisterMissTarget("identifier", obj.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "identifier", obj.Identifiers, context);
            }

            // relationship uses the list pattern. Relationships are loaded by the object's key
            // through the "Relationships" member.
            if (context.ShouldSerialize("relationship")) {
                if (obj.Relationships == null || obj.Relationships.Count == 0) {
                    if (obj.Key.HasValue && context.ShouldForceLoad("relationship", obj.Key.Value)) {
                        var tmp = obj.LoadCollection<ActRelationship>("Relationships").ToList();
                        if (tmp.Count > 0) {
                            obj.Relationships = tmp;
                            context.JsonContext.WritePropertyUtil(w, "relationship", obj.Relationships, context);
                        }
                        else
                            context.RegisterMissTarget("relationship", obj.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "relationship", obj.Relationships, context);
            }

            // Security policies follow the same list pattern. The element type
            // SecurityPolicyInstance comes from the security model rather than the acts model.
            if (context.ShouldSerialize("policy")) {
                if (obj.Policies == null || obj.Policies.Count == 0) {
                    if (obj.Key.HasValue && context.ShouldForceLoad("policy", obj.Key.Value)) {
                        var tmp = obj.LoadCollection<SecurityPolicyInstance>("Policies").ToList();
                        if (tmp.Count > 0) {
                            obj.Policies = tmp;
                            context.JsonContext.WritePropertyUtil(w, "policy", obj.Policies, context);
                        }
                        else
                            context.RegisterMissTarget("policy", obj.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "policy", obj.Policies, context);
            }

            // extension follows the list pattern, loading ActExtension items through the
            // "Extensions" member.
            if (context.ShouldSerialize("extension")) {
                if (obj.Extensions == null || obj.Extensions.Count == 0) {
                    if (obj.Key.HasValue && context.ShouldForceLoad("extension", obj.Key.Value)) {
                        var tmp = obj.LoadCollection<ActExtension>("Extensions").ToList();
                        if (tmp.Count > 0) {
                            obj.Extensions = tmp;
                            context.JsonContext.WritePropertyUtil(w, "extension", obj.Extensions, context);
                        }
                        else
                            context.RegisterMissTarget("extension", obj.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "extension", obj.Extensions, context);
            }

            // note is filled by the same load-if-empty steps, using the "Notes" member.
            if (context.ShouldSerialize("note")) {
                if (obj.Notes == null || obj.Notes.Count == 0) {
                    if (obj.Key.HasValue && context.ShouldForceLoad("note", obj.Key.Value)) {
                        var tmp = obj.LoadCollection<ActNote>("Notes").ToList();
                        if (tmp.Count > 0) {
                            obj.Notes = tmp;
                            context.JsonContext.WritePropertyUtil(w, "note", obj.Notes, context);
                        }
                        else
                            context.RegisterMissTarget("note", obj.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "note", obj.Notes, context);
            }

            // tag is filled the same way. A loaded list replaces obj.Tags only when it has at
            // least one item.
            if (context.ShouldSerialize("tag")) {
                if (obj.Tags == null || obj.Tags.Count == 0) {
                    if (obj.Key.HasValue && context.ShouldForceLoad("tag", obj.Key.Value)) {
                        var tmp = obj.LoadCollection<ActTag>("Tags").ToList();
                        if (tmp.Count > 0) {
                            obj.Tags = tmp;
                            context.JsonContext.WritePropertyUtil(w, "tag", obj.Tags, context);
                        }
                        else
                            context.RegisterMissTarget("tag", obj.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "tag", obj.Tags, context);
            }

            // protocol uses the list pattern with ActProtocol items.
            if (context.ShouldSerialize("protocol")) {
                if (obj.Protocols == null || obj.Protocols.Count == 0) {
                    if (obj.Key.HasValue && context.ShouldForceLoad("protocol", obj.Key.Value)) {
                        var tmp = obj.LoadCollection<ActProtocol>("Protocols").ToList();
                        if (tmp.Count > 0) {
                            obj.Protocols = tmp;
                            context.JsonContext.WritePropertyUtil(w, "protocol", obj.Protocols, context);
                        }
                        else
                            context.RegisterMissTarget("protocol", obj.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "protocol", obj.Protocols, context);
            }

            // participation is the last list. Like the others, it may register a miss under its
            // JSON name when nothing can be loaded.
            if (context.ShouldSerialize("participation")) {
                if (obj.Participations == null || obj.Participations.Count == 0) {
                    if (obj.Key.HasValue && context.ShouldForceLoad("participation", obj.Key.Value)) {
                        var tmp = obj.LoadCollection<ActParticipation>("Participations").ToList();
                        if (tmp.Count > 0) {
                            obj.Participations = tmp;
                            context.JsonContext.WritePropertyUtil(w, "participation", obj.Participations, context);
                        }
                        else
                            context.RegisterMissTarget("participation", obj.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "participation", obj.Participations, context);
            }

            // The geo tag is written as a whole object only when GeoTag is non-null. No load is
            // attempted for it.
            if (context.ShouldSerialize("geo")) {
                if (obj.GeoTag == null)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "geo", obj.GeoTag, context);
            }

            // previousVersion is written only when PreviousVersionKey has a value.
            if (context.ShouldSerialize("previousVersion")) {
                if (!obj.PreviousVersionKey.HasValue)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "previousVersion", obj.PreviousVersionKey, context);
            }

            // version is written only when VersionKey has a value.
            if (context.ShouldSerialize("version")) {
                if (!obj.VersionKey.HasValue)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "version", obj.VersionKey, context);
            }

            // sequence holds the nullable 64-bit VersionSequence and is omitted when it has no
            // value.
            if (context.ShouldSerialize("sequence")) {
                if (!obj.VersionSequence.HasValue)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "sequence", obj.VersionSequence, context);
            }

            // CreationTime is a non-nullable DateTimeOffset, so creationTimeModel is written
            // whenever requested, even if no time was ever set.
            if (context.ShouldSerialize("creationTimeModel")) {
                context.JsonContext.WritePropertyUtil(w, "creationTimeModel", obj.CreationTime, context);
            }

            // creationTime and creationTimeModel are checked separately, so a request naming both
            // writes both.
            if (context.ShouldSerialize("creationTime")) {
                if (obj.CreationTimeXml == null)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "creationTime", obj.CreationTimeXml, context);
            }

            // ObsoletionTime is nullable, so unlike creationTimeModel this one is skipped when
            // empty.
            if (context.ShouldSerialize("obsoletionTimeModel")) {
                if (!obj.ObsoletionTime.HasValue)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", obj.ObsoletionTime, context);
            }

            // obsoletionTime is written from the string member, independent of the
            // obsoletionTimeModel block above.
            if (context.ShouldSerialize("obsoletionTime")) {
                if (obj.ObsoletionTimeXml == null)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTime", obj.ObsoletionTimeXml, context);
            }

            // createdByModel follows the reference-load pattern but is typed as
            // SecurityProvenance. Its load is gated on CreatedByKey.
            if (context.ShouldSerialize("createdByModel")) {
                if (obj.CreatedBy == null) {
                    if (obj.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", obj.Key)) {
                        SecurityProvenance tmp = null;
                        tmp = obj.LoadProperty<SecurityProvenance>("CreatedBy");
                        if (tmp != null) {
                            obj.CreatedBy = tmp;
                            context.JsonContext.WritePropertyUtil(w, "createdByModel", obj.CreatedBy, context);
                        }
                        else
                            context.RegisterMissTarget("createdByModel", obj.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "createdByModel", obj.CreatedBy, context);
            }

            // obsoletedByModel loads "ObsoletedBy" only when ObsoletedByKey has a value.
            if (context.ShouldSerialize("obsoletedByModel")) {
                if (obj.ObsoletedBy == null) {
                    if (obj.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", obj.Key)) {
                        SecurityProvenance tmp = null;
                        tmp = obj.LoadProperty<SecurityProvenance>("ObsoletedBy");
                        if (tmp != null) {
                            obj.ObsoletedBy = tmp;
                            context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", obj.ObsoletedBy, context);
                        }
                        else
                            context.RegisterMissTarget("obsoletedByModel", obj.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", obj.ObsoletedBy, context);
            }

            // The bare createdBy key comes after both provenance models, the reverse of the
            // key-before-model order used for concepts.
            if (context.ShouldSerialize("createdBy")) {
                if (!obj.CreatedByKey.HasValue)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "createdBy", obj.CreatedByKey, context);
            }

            // obsoletedBy is written only when ObsoletedByKey has a value.
            if (context.ShouldSerialize("obsoletedBy")) {
                if (!obj.ObsoletedByKey.HasValue)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "obsoletedBy", obj.ObsoletedByKey, context);
            }

            // The object's own id is written near the end. When Key is empty, the output has no id
            // at all.
            if (context.ShouldSerialize("id")) {
                if (!obj.Key.HasValue)
                {
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "id", obj.Key, context);
            }

            // BatchOperation is written whenever requested, with no presence check.
            if (context.ShouldSerialize("operation")) {
                context.JsonContext.WritePropertyUtil(w, "operation", obj.BatchOperation, context);
            }
        }

        /// <summary>
        /// One binder per formatter instance, used only by the "$type" case in Deserialize to turn
        /// a type name into a Type.
        /// </summary>
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();


        /// <summary>
        /// Deserialize.
        /// </summary>
        /// <param name="r">The r.</param>
        /// <param name="asType">As type.</param>
        /// <param name="context">JSON serialization context.</param>
        /// <returns>The deserialize.</returns>
        /// <exception cref="JsonSerializationException">JSON IN INVALID STATE</exception>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context) {

            // A fresh Procedure is filled in place. Any member whose name is absent from the JSON
            // keeps the value the constructor gave it.
            Procedure obj = new Procedure();
            // finalDepth is the depth of the EndObject that closes this object. On a StartObject
            // token, the closing brace has the same depth.
            int finalDepth = r.Depth;
            // When another formatter hands off after reading "$type", as the case below does, the
            // reader sits on the type string one level inside the object. Example: the string at
            // depth 1 gives finalDepth 0, the depth of the matching EndObject.
            if (r.TokenType != JsonToken.StartObject)
                finalDepth -= 1;
            // tValue is reused by every case and reassigned before each test, so it never carries
            // a value from one property to the next.
            object tValue = null;
            // Each case consumes its whole value, so the next Read lands on another property name
            // or on this object's closing brace.
            while (r.Read()) {

                // If a name appears twice, its case runs twice, and the later non-null value
                // overwrites the earlier one. Any other token at this level, including an
                // EndObject at a different depth, is treated as a broken stream.
                if (r.TokenType == JsonToken.PropertyName)
                    switch (r.Value as String) {
                        // A "$type" property can change which formatter builds the object, and it
                        // can appear anywhere among the properties.
                        case "$type":
                            // ReadAsString moves the reader onto the type string. The binder
                            // combines that string with a fixed assembly name to find the type.
                            Type iType = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            // The test is exact type equality. A subclass named here is passed to
                            // its own formatter, and the result is cast to Procedure, which throws
                            // if that type is not a Procedure.
                            if (iType != typeof(Procedure)) // Not me!!
                                return (Procedure)context.JsonContext.GetFormatter(iType).Deserialize(r, iType, context);
                            // When "$type" names Procedure itself, nothing changes and reading
                            // goes on with the next property.
                            break;
                        // Each case first calls Read to move from the name to its value.
                        // ReadElementUtil then gets a child context carrying the property name,
                        // obj as the owner and the current context as parent.
                        case "method":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("method", context.JsonContext, obj, context));
                            // A null result leaves MethodKey as it was, so an explicit JSON null
                            // does not clear a value set earlier in the same object.
                            if (tValue != null)
                                obj.MethodKey = (Guid?)tValue;

                            break;
                        case "approachSite":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("approachSite", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.ApproachSiteKey = (Guid?)tValue;

                            break;
                        case "targetSite":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("targetSite", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.TargetSiteKey = (Guid?)tValue;

                            break;
                        // methodModel is stored without checking it against MethodKey. If the JSON
                        // carries both, they are kept as given, even if they disagree.
                        case "methodModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("methodModel", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.Method = (Concept)tValue;

                            break;
                        case "approachSiteModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("approachSiteModel", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.ApproachSite = (Concept)tValue;

                            break;
                        case "targetSiteModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("targetSiteModel", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.TargetSite = (Concept)tValue;

                            break;
                        // IsNegated is a non-nullable Boolean, so the null check is required:
                        // unboxing a null object to bool throws NullReferenceException.
                        case "isNegated":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Boolean), new JsonSerializationContext("isNegated", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.IsNegated = (Boolean)tValue;

                            break;
                        case "template":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("template", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.TemplateKey = (Guid?)tValue;

                            break;
                        case "templateModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(TemplateDefinition), new JsonSerializationContext("templateModel", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.Template = (TemplateDefinition)tValue;

                            break;
                        // The time properties are read as plain strings and assigned to the Xml
                        // members. No date parsing happens here.
                        case "actTime":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("actTime", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.ActTimeXml = (String)tValue;

                            break;
                        case "startTime":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("startTime", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.StartTimeXml = (String)tValue;

                            break;
                        case "stopTime":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("stopTime", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.StopTimeXml = (String)tValue;

                            break;
                        // The six concept keys are read as nullable Guids, the same type Serialize
                        // writes them from.
                        case "classConcept":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("classConcept", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.ClassConceptKey = (Guid?)tValue;

                            break;
                        case "moodConcept":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("moodConcept", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.MoodConceptKey = (Guid?)tValue;

                            break;
                        case "reasonConcept":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("reasonConcept", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.ReasonConceptKey = (Guid?)tValue;

                            break;
                        case "obsoletionReason":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletionReason", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.ObsoletionReasonKey = (Guid?)tValue;

                            break;
                        case "statusConcept":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("statusConcept", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.StatusConceptKey = (Guid?)tValue;

                            break;
                        case "typeConcept":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("typeConcept", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.TypeConceptKey = (Guid?)tValue;

                            break;
                        // Concept models are read as full Concept objects, independent of the key
                        // cases above.
                        case "classConceptModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("classConceptModel", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.ClassConcept = (Concept)tValue;

                            break;
                        case "moodConceptModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("moodConceptModel", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.MoodConcept = (Concept)tValue;

                            break;
                        case "reasonConceptModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("reasonConceptModel", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.ReasonConcept = (Concept)tValue;

                            break;
                        case "obsoletionReasonModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("obsoletionReasonModel", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.ObsoletionReasonConcept = (Concept)tValue;

                            break;
                        case "statusConceptModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("statusConceptModel", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.StatusConcept = (Concept)tValue;

                            break;
                        case "typeConceptModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("typeConceptModel", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.TypeConcept = (Concept)tValue;

                            break;
                        // Lists are requested as concrete List types, and the cast below relies on
                        // ReadElementUtil returning exactly that type. The result replaces the
                        // member's list rather than adding to it.
                        case "identifier":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<ActIdentifier>), new JsonSerializationContext("identifier", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.Identifiers = (System.Collections.Generic.List<ActIdentifier>)tValue;

                            break;
                        case "relationship":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<ActRelationship>), new JsonSerializationContext("relationship", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.Relationships = (System.Collections.Generic.List<ActRelationship>)tValue;

                            break;
                        case "policy":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<SecurityPolicyInstance>), new JsonSerializationContext("policy", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.Policies = (System.Collections.Generic.List<SecurityPolicyInstance>)tValue;

                            break;
                        case "extension":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<ActExtension>), new JsonSerializationContext("extension", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.Extensions = (System.Collections.Generic.List<ActExtension>)tValue;

                            break;
                        case "note":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<ActNote>), new JsonSerializationContext("note", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.Notes = (System.Collections.Generic.List<ActNote>)tValue;

                            break;
                        case "tag":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<ActTag>), new JsonSerializationContext("tag", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.Tags = (System.Collections.Generic.List<ActTag>)tValue;

                            break;
                        case "protocol":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<ActProtocol>), new JsonSerializationContext("protocol", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.Protocols = (System.Collections.Generic.List<ActProtocol>)tValue;

                            break;
                        case "participation":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Collections.Generic.List<ActParticipation>), new JsonSerializationContext("participation", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.Participations = (System.Collections.Generic.List<ActParticipation>)tValue;

                            break;
                        // geo is read as one GeoTag object.
                        case "geo":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(GeoTag), new JsonSerializationContext("geo", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.GeoTag = (GeoTag)tValue;

                            break;
                        case "previousVersion":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("previousVersion", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.PreviousVersionKey = (Guid?)tValue;

                            break;
                        case "version":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("version", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.VersionKey = (Guid?)tValue;

                            break;
                        // sequence is read as a nullable 64-bit integer to match VersionSequence.
                        case "sequence":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Int64?), new JsonSerializationContext("sequence", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.VersionSequence = (Int64?)tValue;

                            break;
                        // DateTimeOffset is a value type, so the null guard avoids unboxing a null
                        // result.
                        case "creationTimeModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.CreationTime = (DateTimeOffset)tValue;

                            break;
                        case "creationTime":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("creationTime", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.CreationTimeXml = (String)tValue;

                            break;
                        // obsoletionTimeModel is read as a nullable DateTimeOffset, unlike
                        // creationTimeModel.
                        case "obsoletionTimeModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.ObsoletionTime = (DateTimeOffset?)tValue;

                            break;
                        case "obsoletionTime":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("obsoletionTime", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.ObsoletionTimeXml = (String)tValue;

                            break;
                        // Provenance models are read as SecurityProvenance, separate from the
                        // createdBy and obsoletedBy keys.
                        case "createdByModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.CreatedBy = (SecurityProvenance)tValue;

                            break;
                        case "obsoletedByModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.ObsoletedBy = (SecurityProvenance)tValue;

                            break;
                        case "createdBy":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("createdBy", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.CreatedByKey = (Guid?)tValue;

                            break;
                        case "obsoletedBy":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.ObsoletedByKey = (Guid?)tValue;

                            break;
                        // id sets the object's Key, which Serialize later uses both for "id" and
                        // to key forced loads.
                        case "id":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Nullable<Guid>), new JsonSerializationContext("id", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.Key = (Nullable<Guid>)tValue;

                            break;
                        // BatchOperationType is unboxed directly, so the null check guards the
                        // cast.
                        case "operation":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, obj, context));
                            if (tValue != null)
                                obj.BatchOperation = (BatchOperationType)tValue;

                            break;
                        // Skip steps over an unknown property's value, including a nested object
                        // or array. The loop then continues at the next property name.
                        default:
                            r.Skip();
                            break;
                    }
                else if (r.TokenType == JsonToken.EndObject && r.Depth == finalDepth)
                    return obj;
                else
                    throw new JsonSerializationException("JSON in invalid state");
            }
            // Reached only if the reader runs out before the closing brace. The object is returned
            // with whatever properties were read up to that point.
            return obj;
        }
        /// <summary>
        /// Convert from a simple value.
        /// </summary>
        /// <param name="o">Object.</param>
        /// <returns>Returns always null.</returns>
        public object FromSimpleValue(object o) {
            // Procedure has no simple-value form in this formatter, so the input is ignored and
            // null is returned.
            return null;
        }

        /// <summary>
        /// Convert to a simple value.
        /// </summary>
        /// <param name="o">Object.</param>
        /// <returns>Returns always null.</returns>
        public object GetSimpleValue(object o) {
            // Like FromSimpleValue, this ignores its argument and returns null for any input.
            return null;
        }
    }
}
