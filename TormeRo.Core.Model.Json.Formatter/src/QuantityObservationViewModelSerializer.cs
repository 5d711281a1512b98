/*
 * Converts QuantityObservation objects to and from JSON one named property at a time. Serialize
 * checks a fixed list of property names against the JsonSerializationContext and writes each
 * allowed one through context.JsonContext.WritePropertyUtil. Related objects and child collections
 * that are not yet in memory can be fetched with LoadProperty or LoadCollection, stored back on
 * the observation and written; when such a fetch comes back empty, a miss is recorded with
 * RegisterMissTarget. Deserialize reads property tokens in any order into a fresh
 * QuantityObservation, hands off to another formatter when "$type" names a different type, and
 * skips unknown names. The two simple-value hooks return null.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model;
using TormeRo.Core.Model.Acts;
using TormeRo.Core.Model.Collection;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// JSON Serializer / Deserializer
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class QuantityObservationViewModelSerializer : IJsonViewModelTypeFormatter
    {

            /// <summary>
            /// Resolves the "$type" string met during Deserialize to a CLR type; Serialize never
            /// uses it. Each formatter instance creates one binder and reuses it on every call.
            /// </summary>
            private ModelSerializationBinder m_binder = new ModelSerializationBinder();


            /// <summary>
            /// Gets the type that this formatter handles
            /// </summary>
            public Type HandlesType
            {
                // Only a getter is exposed, so the handled type cannot be changed after
                // construction.
                get
                {
                    // Fixed to QuantityObservation. Serialize accepts only this type, and
                    // Deserialize constructs it when no other "$type" takes over.
                    return typeof(QuantityObservation);
                }
            }

            /// <summary>
            /// Serialize
            /// </summary>
            public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
            {

                // Null is rejected first, so the cast below can fail only on an object of the
                // wrong type. The reported parameter name is "o".
                if (o == null) throw new ArgumentNullException("o");
                // Declared outside the try so that it stays in scope for every property block that
                // follows the cast.
                QuantityObservation data = null;
                // Only the cast sits inside the try, so exceptions raised later while writing
                // properties propagate unchanged rather than being rewrapped.
                try
                {
                    // The explicit cast throws InvalidCastException for any object that is neither
                    // a QuantityObservation nor derived from one. A subclass instance passes, and
                    // only the members handled below are written for it.
                    data = (QuantityObservation)o;
                }
                catch (Exception ex)
                {
                    // The wrong-type failure is rethrown as ArgumentException naming both the
                    // actual and the expected type. The cast exception is kept as InnerException.
                    throw new ArgumentException($"Invalid type { o.GetType()} provided, expected { typeof(QuantityObservation) }", ex);
                }

                // Value
                if (context.ShouldSerialize("value"))
                {
                    // Serialize writes only name/value pairs into whatever object the writer is
                    // currently inside; it opens and closes no object itself. Each scalar block
                    // checks ShouldSerialize first and then skips a null value, so a null Value
                    // leaves "value" out of the output instead of emitting JSON null.
                    if (data.Value != null)
                        context.JsonContext.WritePropertyUtil(w, "value", data.Value, context, false);
                }
            
                // Value Type indicator
                if (context.ShouldSerialize("valueType"))
                {
                    // Same rule as value: the name must be allowed by the context and the string
                    // must be non-null. An empty string is still written.
                    if (data.ValueType != null)
                        context.JsonContext.WritePropertyUtil(w, "valueType", data.ValueType, context, false);
                }
            
                // unitOfMeasure
                if (context.ShouldSerialize("unitOfMeasure"))
                {
                    // Only the key of the unit concept is written here. The full concept goes out
                    // separately under "unitOfMeasureModel", so one output can carry both, either
                    // or neither, depending on what the context allows.
                    if (data.UnitOfMeasureKey != null)
                        context.JsonContext.WritePropertyUtil(w, "unitOfMeasure", data.UnitOfMeasureKey, context, false);
                }

                // Sometimes we want to include sub-models - so we need to test for this
                if (context.ShouldSerialize("unitOfMeasureModel"))
                {
                    // Instance of QuantityObservation
                    if (data.UnitOfMeasure == null)
                    {
                        // The related concept is not in memory. It is fetched only when a key
                        // exists to fetch by and the context reports a forced load of this
                        // property for the observation's own Key. If either test fails, nothing is
                        // written and no miss is recorded.
                        if (data.UnitOfMeasureKey != null && context.ShouldForceLoad("unitOfMeasureModel", data.Key))
                        {
                            // LoadProperty receives the CLR property name as a string. Renaming
                            // UnitOfMeasure on the model without updating this literal would make
                            // the load look for a property that no longer matches.
                            var unitOfMeasureModel = data.LoadProperty<Concept>("UnitOfMeasure");
                            // A null result means the key led to nothing loadable. The else branch
                            // then records the property name and the observation key with
                            // RegisterMissTarget instead of writing anything; GetValueOrDefault
                            // keeps that call from throwing when the observation has no Key.
                            if (unitOfMeasureModel != null)
                            {
                                // The loaded concept is stored back on the caller's object.
                                // Serializing the same instance again therefore takes the
                                // direct-write else branch and does not load a second time.
                                data.UnitOfMeasure = unitOfMeasureModel;
                                // Written only after a successful load, so this path never emits a
                                // null unitOfMeasureModel.
                                context.JsonContext.WritePropertyUtil(w, "unitOfMeasureModel", data.UnitOfMeasure, context, false);
                            }
                            else context.RegisterMissTarget("unitOfMeasureModel", data.Key.GetValueOrDefault());
                        }
                    }
                    else context.JsonContext.WritePropertyUtil(w, "unitOfMeasureModel", data.UnitOfMeasure, context, false);

                }
                // interpretationConcept
                if (context.ShouldSerialize("interpretationConcept"))
                {
                    // Interpretation concept key, omitted when null. The model block below decides
                    // separately whether the full concept is emitted.
                    if (data.InterpretationConceptKey != null)
                    context.JsonContext.WritePropertyUtil(w, "interpretationConcept", data.InterpretationConceptKey, context, false);
                }

                // Sometimes we want to include sub-models - so we need to test for this
                if (context.ShouldSerialize("interpretationConceptModel"))
                {
                    // Instance of Observation
                    if (data.InterpretationConcept == null)
                    {
                        // Same three outcomes as unitOfMeasureModel. An object already in memory
                        // is written directly. A key with a forced load leads to load, cache and
                        // write. A load that returns nothing registers a miss keyed by the
                        // observation.
                        if (data.InterpretationConceptKey != null && context.ShouldForceLoad("interpretationConceptModel", data.Key))
                        {
                            // The literal "InterpretationConcept" has to match the model property
                            // that holds the concept.
                            var interpretationConceptModel = data.LoadProperty<Concept>("InterpretationConcept");
                            if (interpretationConceptModel != null)
                            {
                                // Caches the loaded concept on data, so from here on
                                // data.InterpretationConcept is non-null for any caller holding
                                // this instance.
                                data.InterpretationConcept = interpretationConceptModel;
                                context.JsonContext.WritePropertyUtil(w, "interpretationConceptModel", data.InterpretationConcept, context, false);
                            }
                            else context.RegisterMissTarget("interpretationConceptModel", data.Key.GetValueOrDefault());
                        }
                    }
                    else context.JsonContext.WritePropertyUtil(w, "interpretationConceptModel", data.InterpretationConcept, context, false);

                }
                // isNegated
                if (context.ShouldSerialize("isNegated"))
                {
                    // IsNegated is written whenever the context allows it, with no null test. A
                    // false value therefore appears in the output explicitly rather than being
                    // omitted.
                    context.JsonContext.WritePropertyUtil(w, "isNegated", data.IsNegated, context, false);
                }
                // template
                if (context.ShouldSerialize("template"))
                {
                    // Template key only; the template definition itself is handled by the
                    // templateModel block.
                    if (data.TemplateKey != null)
                    context.JsonContext.WritePropertyUtil(w, "template", data.TemplateKey, context, false);
                }

                // Sometimes we want to include sub-models - so we need to test for this
                if (context.ShouldSerialize("templateModel"))
                {
                    // Instance of Act
                    if (data.Template == null)
                    {
                        // Loading the template follows the same rule as the concept links, but the
                        // loaded type is TemplateDefinition rather than Concept.
                        if (data.TemplateKey != null && context.ShouldForceLoad("templateModel", data.Key))
                        {
                            // The generic argument decides what LoadProperty returns. It must
                            // match the type of the Template property for the assignment below to
                            // compile.
                            var templateModel = data.LoadProperty<TemplateDefinition>("Template");
                            if (templateModel != null)
                            {
                                data.Template = templateModel;
                                // Written after caching, from the now-populated data.Template.
                                context.JsonContext.WritePropertyUtil(w, "templateModel", data.Template, context, false);
                            }
                            else context.RegisterMissTarget("templateModel", data.Key.GetValueOrDefault());
                        }
                    }
                    else context.JsonContext.WritePropertyUtil(w, "templateModel", data.Template, context, false);

                }
                // actTime
                if (context.ShouldSerialize("actTime"))
                {
                    // Act time is written from its string form ActTimeXml, not from a
                    // DateTimeOffset. Unlike creation and obsoletion time, no separate model form
                    // of actTime is emitted here.
                    if (data.ActTimeXml != null)
                        context.JsonContext.WritePropertyUtil(w, "actTime", data.ActTimeXml, context, false);
                }
            
                // startTime
                if (context.ShouldSerialize("startTime"))
                {
                    // Start time follows the same string-form rule: a null string means no
                    // property.
                    if (data.StartTimeXml != null)
                        context.JsonContext.WritePropertyUtil(w, "startTime", data.StartTimeXml, context, false);
                }
            
                // stopTime
                if (context.ShouldSerialize("stopTime"))
                {
                    // Stop time likewise. The three act times are tested independently, so any
                    // subset of them may appear.
                    if (data.StopTimeXml != null)
                        context.JsonContext.WritePropertyUtil(w, "stopTime", data.StopTimeXml, context, false);
                }
            
                // classConcept
                if (context.ShouldSerialize("classConcept"))
                {
                    // The six concept keys of the act are written as a group here, before any of
                    // their model blocks. Deserialize matches by name, so this order only shapes
                    // the output and does not affect reading it back.
                    if (data.ClassConceptKey != null)
                    context.JsonContext.WritePropertyUtil(w, "classConcept", data.ClassConceptKey, context, false);
                }

                // moodConcept
                if (context.ShouldSerialize("moodConcept"))
                {
                    // Mood concept key, omitted when null.
                    if (data.MoodConceptKey != null)
                    context.JsonContext.WritePropertyUtil(w, "moodConcept", data.MoodConceptKey, context, false);
                }

                // reasonConcept
                if (context.ShouldSerialize("reasonConcept"))
                {
                    // Reason concept key, omitted when null.
                    if (data.ReasonConceptKey != null)
                    context.JsonContext.WritePropertyUtil(w, "reasonConcept", data.ReasonConceptKey, context, false);
                }

                // obsoletionReason
                if (context.ShouldSerialize("obsoletionReason"))
                {
                    // The key is named ObsoletionReasonKey, while its model property, used by
                    // obsoletionReasonModel below, is ObsoletionReasonConcept.
                    if (data.ObsoletionReasonKey != null)
                    context.JsonContext.WritePropertyUtil(w, "obsoletionReason", data.ObsoletionReasonKey, context, false);
                }

                // statusConcept
                if (context.ShouldSerialize("statusConcept"))
                {
                    // Status concept key, omitted when null.
                    if (data.StatusConceptKey != null)
                    context.JsonContext.WritePropertyUtil(w, "statusConcept", data.StatusConceptKey, context, false);
                }

                // typeConcept
                if (context.ShouldSerialize("typeConcept"))
                {
                    // Type concept key, the last of the grouped keys before the concept model
                    // blocks begin.
                    if (data.TypeConceptKey != null)
                    context.JsonContext.WritePropertyUtil(w, "typeConcept", data.TypeConceptKey, context, false);
                }

                // Sometimes we want to include sub-models - so we need to test for this
                if (context.ShouldSerialize("classConceptModel"))
                {
                    // Instance of Act
                    if (data.ClassConcept == null)
                    {
                        // Each concept model from here repeats the unitOfMeasureModel pattern. The
                        // loaded test uses the object property and the load test uses the matching
                        // key. The force-load question is asked with the observation's own Key,
                        // never the concept's key.
                        if (data.ClassConceptKey != null && context.ShouldForceLoad("classConceptModel", data.Key))
                        {
                            // Loads the class concept by property name; this string and the
                            // assignment below must stay in step with the model's property name.
                            var classConceptModel = data.LoadProperty<Concept>("ClassConcept");
                            if (classConceptModel != null)
                            {
                                data.ClassConcept = classConceptModel;
                                // Written from data.ClassConcept after it has been cached, so the
                                // written value and the stored value are the same object.
                                context.JsonContext.WritePropertyUtil(w, "classConceptModel", data.ClassConcept, context, false);
                            }
                            else context.RegisterMissTarget("classConceptModel", data.Key.GetValueOrDefault());
                        }
                    }
                    else context.JsonContext.WritePropertyUtil(w, "classConceptModel", data.ClassConcept, context, false);

                }
                // Sometimes we want to include sub-models - so we need to test for this
                if (context.ShouldSerialize("moodConceptModel"))
                {
                    // Instance of Act
                    if (data.MoodConcept == null)
                    {
                        // Mood concept model: written directly when present, otherwise loaded and
                        // cached when the key exists and a forced load is requested.
                        if (data.MoodConceptKey != null && context.ShouldForceLoad("moodConceptModel", data.Key))
                        {
                            var moodConceptModel = data.LoadProperty<Concept>("MoodConcept");
                            if (moodConceptModel != null)
                            {
                                data.MoodConcept = moodConceptModel;
                                context.JsonContext.WritePropertyUtil(w, "moodConceptModel", data.MoodConcept, context, false);
                            }
                            else context.RegisterMissTarget("moodConceptModel", data.Key.GetValueOrDefault());
                        }
                    }
                    else context.JsonContext.WritePropertyUtil(w, "moodConceptModel", data.MoodConcept, context, false);

                }
                // Sometimes we want to include sub-models - so we need to test for this
                if (context.ShouldSerialize("reasonConceptModel"))
                {
                    // Instance of Act
                    if (data.ReasonConcept == null)
                    {
                        // Reason concept model, same rules. A request without a ReasonConceptKey
                        // writes nothing and registers no miss.
                        if (data.ReasonConceptKey != null && context.ShouldForceLoad("reasonConceptModel", data.Key))
                        {
                            var reasonConceptModel = data.LoadProperty<Concept>("ReasonConcept");
                            if (reasonConceptModel != null)
                            {
                                data.ReasonConcept = reasonConceptModel;
                                context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", data.ReasonConcept, context, false);
                            }
                            else context.RegisterMissTarget("reasonConceptModel", data.Key.GetValueOrDefault());
                        }
                    }
                    else context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", data.ReasonConcept, context, false);

                }
                // Sometimes we want to include sub-models - so we need to test for this
                if (context.ShouldSerialize("obsoletionReasonModel"))
                {
                    // Instance of Act
                    if (data.ObsoletionReasonConcept == null)
                    {
                        // The load test uses ObsoletionReasonKey, while the object test and the
                        // load name use ObsoletionReasonConcept, whose name adds a Concept suffix
                        // that the key lacks.
                        if (data.ObsoletionReasonKey != null && context.ShouldForceLoad("obsoletionReasonModel", data.Key))
                        {
                            // The string must be "ObsoletionReasonConcept", the name of the object
                            // property, not the key's name.
                            var obsoletionReasonModel = data.LoadProperty<Concept>("ObsoletionReasonConcept");
                            if (obsoletionReasonModel != null)
                            {
                                data.ObsoletionReasonConcept = obsoletionReasonModel;
                                context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", data.ObsoletionReasonConcept, context, false);
                            }
                            else context.RegisterMissTarget("obsoletionReasonModel", data.Key.GetValueOrDefault());
                        }
                    }
                    else context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", data.ObsoletionReasonConcept, context, false);

                }
                // Sometimes we want to include sub-models - so we need to test for this
                if (context.ShouldSerialize("statusConceptModel"))
                {
                    // Instance of Act
                    if (data.StatusConcept == null)
                    {
                        // Status concept model, same rules as the other concept links.
                        if (data.StatusConceptKey != null && context.ShouldForceLoad("statusConceptModel", data.Key))
                        {
                            var statusConceptModel = data.LoadProperty<Concept>("StatusConcept");
                            if (statusConceptModel != null)
                            {
                                data.StatusConcept = statusConceptModel;
                                context.JsonContext.WritePropertyUtil(w, "statusConceptModel", data.StatusConcept, context, false);
                            }
                            else context.RegisterMissTarget("statusConceptModel", data.Key.GetValueOrDefault());
                        }
                    }
                    else context.JsonContext.WritePropertyUtil(w, "statusConceptModel", data.StatusConcept, context, false);

                }
                // Sometimes we want to include sub-models - so we need to test for this
                if (context.ShouldSerialize("typeConceptModel"))
                {
                    // Instance of Act
                    if (data.TypeConcept == null)
                    {
                        // Type concept model, the last concept link; the child collections come
                        // after it.
                        if (data.TypeConceptKey != null && context.ShouldForceLoad("typeConceptModel", data.Key))
                        {
                            var typeConceptModel = data.LoadProperty<Concept>("TypeConcept");
                            if (typeConceptModel != null)
                            {
                                data.TypeConcept = typeConceptModel;
                                context.JsonContext.WritePropertyUtil(w, "typeConceptModel", data.TypeConcept, context, false);
                            }
                            else context.RegisterMissTarget("typeConceptModel", data.Key.GetValueOrDefault());
                        }
                    }
                    else context.JsonContext.WritePropertyUtil(w, "typeConceptModel", data.TypeConcept, context, false);

                }
                // identifier
                if (context.ShouldSerialize("identifier"))
                {
                    // Collections use a different test from single links. A null list and an empty
                    // list are treated alike, so an observation holding zero identifiers tries to
                    // load them instead of writing an empty array.
                    if (data.Identifiers == null || data.Identifiers.Count == 0)
                    {
                        // The load needs the observation's own Key because the collection is
                        // fetched by its owner. With no Key, or no forced load requested, the
                        // property is left out entirely, even when the list is an empty non-null
                        // one.
                        if (data.Key != null && context.ShouldForceLoad("identifier", data.Key.Value))
                        {
                            // ToList materializes whatever LoadCollection returns, so the Count
                            // test and the list stored on data hold the same items.
                            var identifierCollection = data.LoadCollection<ActIdentifier>("Identifiers").ToList();
                            // Zero loaded items counts as a miss: nothing is written, and
                            // RegisterMissTarget records "identifier" with the owner's key.
                            // Example: a saved observation with no identifiers and a forced load
                            // gets back an empty list, so the output has no identifier property
                            // and one miss is registered.
                            if (identifierCollection.Count > 0)
                            {
                                // The loaded list replaces the null or empty one on the caller's
                                // object, so later passes take the direct-write branch.
                                data.Identifiers = identifierCollection;
                                context.JsonContext.WritePropertyUtil(w, "identifier", data.Identifiers, context, false);
                            }
                            else context.RegisterMissTarget("identifier", data.Key.GetValueOrDefault());

                        }
                    }
                    else context.JsonContext.WritePropertyUtil(w, "identifier", data.Identifiers, context, false);
                }
                // relationship
                if (context.ShouldSerialize("relationship"))
                {
                    // Relationships follow the identifier rules. Null or empty triggers a possible
                    // load, and a non-empty list is written as it stands.
                    if (data.Relationships == null || data.Relationships.Count == 0)
                    {
                        if (data.Key != null && context.ShouldForceLoad("relationship", data.Key.Value))
                        {
                            // Loaded as ActRelationship items under the property name
                            // "Relationships".
                            var relationshipCollection = data.LoadCollection<ActRelationship>("Relationships").ToList();
                            if (relationshipCollection.Count > 0)
                            {
                                data.Relationships = relationshipCollection;
                                context.JsonContext.WritePropertyUtil(w, "relationship", data.Relationships, context, false);
                            }
                            else context.RegisterMissTarget("relationship", data.Key.GetValueOrDefault());

                        }
                    }
                    else context.JsonContext.WritePropertyUtil(w, "relationship", data.Relationships, context, false);
                }
                // policy
                if (context.ShouldSerialize("policy"))
                {
                    // Policies follow the same collection rules: a non-empty list is written
                    // directly, an empty loaded list registers a miss under "policy".
                    if (data.Policies == null || data.Policies.Count == 0)
                    {
                        if (data.Key != null && context.ShouldForceLoad("policy", data.Key.Value))
                        {
                            // The element type is SecurityPolicyInstance from the security
                            // namespace, and the load name is "Policies".
                            var policyCollection = data.LoadCollection<Core.Model.Security.SecurityPolicyInstance>("Policies").ToList();
                            if (policyCollection.Count > 0)
                            {
                                data.Policies = policyCollection;
                                context.JsonContext.WritePropertyUtil(w, "policy", data.Policies, context, false);
                            }
                            else context.RegisterMissTarget("policy", data.Key.GetValueOrDefault());

                        }
                    }
                    else context.JsonContext.WritePropertyUtil(w, "policy", data.Policies, context, false);
                }
                // extension
                if (context.ShouldSerialize("extension"))
                {
                    // Extensions, same collection rules; an empty loaded list registers a miss
                    // under "extension".
                    if (data.Extensions == null || data.Extensions.Count == 0)
                    {
                        if (data.Key != null && context.ShouldForceLoad("extension", data.Key.Value))
                        {
                            // Loaded as ActExtension items under the property name "Extensions".
                            var extensionCollection = data.LoadCollection<ActExtension>("Extensions").ToList();
                            if (extensionCollection.Count > 0)
                            {
                                data.Extensions = extensionCollection;
                                context.JsonContext.WritePropertyUtil(w, "extension", data.Extensions, context, false);
                            }
                            else context.RegisterMissTarget("extension", data.Key.GetValueOrDefault());

                        }
                    }
                    else context.JsonContext.WritePropertyUtil(w, "extension", data.Extensions, context, false);
                }
                // note
                if (context.ShouldSerialize("note"))
                {
                    // Notes, same collection rules; loaded as ActNote items.
                    if (data.Notes == null || data.Notes.Count == 0)
                    {
                        if (data.Key != null && context.ShouldForceLoad("note", data.Key.Value))
                        {
                            var noteCollection = data.LoadCollection<ActNote>("Notes").ToList();
                            if (noteCollection.Count > 0)
                            {
                                data.Notes = noteCollection;
                                context.JsonContext.WritePropertyUtil(w, "note", data.Notes, context, false);
                            }
                            else context.RegisterMissTarget("note", data.Key.GetValueOrDefault());

                        }
                    }
                    else context.JsonContext.WritePropertyUtil(w, "note", data.Notes, context, false);
                }
                // tag
                if (context.ShouldSerialize("tag"))
                {
                    // Tags, same collection rules; loaded as ActTag items.
                    if (data.Tags == null || data.Tags.Count == 0)
                    {
                        if (data.Key != null && context.ShouldForceLoad("tag", data.Key.Value))
                        {
                            var tagCollection = data.LoadCollection<ActTag>("Tags").ToList();
                            if (tagCollection.Count > 0)
                            {
                                data.Tags = tagCollection;
                                context.JsonContext.WritePropertyUtil(w, "tag", data.Tags, context, false);
                            }
                            else context.RegisterMissTarget("tag", data.Key.GetValueOrDefault());

                        }
                    }
                    else context.JsonContext.WritePropertyUtil(w, "tag", data.Tags, context, false);
                }
                // protocol
                if (context.ShouldSerialize("protocol"))
                {
                    // Protocols, same collection rules; loaded as ActProtocol items.
                    if (data.Protocols == null || data.Protocols.Count == 0)
                    {
                        if (data.Key != null && context.ShouldForceLoad("protocol", data.Key.Value))
                        {
                            var protocolCollection = data.LoadCollection<ActProtocol>("Protocols").ToList();
                            if (protocolCollection.Count > 0)
                            {
                                data.Protocols = protocolCollection;
                                context.JsonContext.WritePropertyUtil(w, "protocol", data.Protocols, context, false);
                            }
                            else context.RegisterMissTarget("protocol", data.Key.GetValueOrDefault());

                        }
                    }
                    else context.JsonContext.WritePropertyUtil(w, "protocol", data.Protocols, context, false);
                }
                // participation
                if (context.ShouldSerialize("participation"))
                {
                    // Participations, the last child collection; only scalar, time and provenance
                    // properties remain after it.
                    if (data.Participations == null || data.Participations.Count == 0)
                    {
                        if (data.Key != null && context.ShouldForceLoad("participation", data.Key.Value))
                        {
                            var participationCollection = data.LoadCollection<ActParticipation>("Participations").ToList();
                            if (participationCollection.Count > 0)
                            {
                                data.Participations = participationCollection;
                                context.JsonContext.WritePropertyUtil(w, "participation", data.Participations, context, false);
                            }
                            else context.RegisterMissTarget("participation", data.Key.GetValueOrDefault());

                        }
                    }
                    else context.JsonContext.WritePropertyUtil(w, "participation", data.Participations, context, false);
                }
                // geo
                if (context.ShouldSerialize("geo"))
                {
                    // The geo tag is written only when it is already present. Unlike the links and
                    // collections above, it has no forced-load path, so a geo tag not in memory is
                    // simply absent from the output.
                    if (data.GeoTag != null)
                        context.JsonContext.WritePropertyUtil(w, "geo", data.GeoTag, context, false);

                }
                // previousVersion
                if (context.ShouldSerialize("previousVersion"))
                {
                    // Previous version key, omitted when null.
                    if (data.PreviousVersionKey != null)
                    context.JsonContext.WritePropertyUtil(w, "previousVersion", data.PreviousVersionKey, context, false);
                }
            
                // version
                if (context.ShouldSerialize("version"))
                {
                    // Version key, omitted when null.
                    if (data.VersionKey != null)
                    context.JsonContext.WritePropertyUtil(w, "version", data.VersionKey, context, false);
                }
            
                // sequence
                if (context.ShouldSerialize("sequence"))
                {
                    // VersionSequence is compared with null, so it is nullable. Null omits the
                    // property, while a value of 0 is still written.
                    if (data.VersionSequence != null)
                    context.JsonContext.WritePropertyUtil(w, "sequence", data.VersionSequence, context, false);
                }

                // The DateTimeOffset form of the creation time has no null test and is written
                // whenever allowed, while the string form below is null-checked. Both forms can
                // appear in the same output.
                if (context.ShouldSerialize("creationTimeModel")) 
                    context.JsonContext.WritePropertyUtil(w, "creationTimeModel", data.CreationTime, context, false); 
            
                // creationTime
                if (context.ShouldSerialize("creationTime"))
                {
                    // String form of the creation time, written only when CreationTimeXml is
                    // non-null.
                    if (data.CreationTimeXml != null)
                        context.JsonContext.WritePropertyUtil(w, "creationTime", data.CreationTimeXml, context, false);
                }

                // The obsoletion time is nullable, so, unlike creationTimeModel, its
                // DateTimeOffset form is skipped when null.
                if (context.ShouldSerialize("obsoletionTimeModel"))
                {
                    if (data.ObsoletionTime != null)
                        context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", data.ObsoletionTime, context, false); 
                }

                // obsoletionTime
                if (context.ShouldSerialize("obsoletionTime"))
                {
                    // String form of the obsoletion time, tested independently of the model form
                    // above.
                    if (data.ObsoletionTimeXml != null)
                        context.JsonContext.WritePropertyUtil(w, "obsoletionTime", data.ObsoletionTimeXml, context, false);
                }
            
                // createdByModel
                if (context.ShouldSerialize("createdByModel"))
                {
                    // Instance of BaseEntityData
                    if (data.CreatedBy == null)
                    {
                        // Provenance links load like the concept links. The loaded test uses
                        // CreatedBy, the load test uses CreatedByKey, and the force-load question
                        // uses the observation's Key.
                        if (data.CreatedByKey != null && context.ShouldForceLoad("createdByModel", data.Key))
                        {
                            // Loads a SecurityProvenance under the property name "CreatedBy"; the
                            // result is cached on data below.
                            var createdByModel = data.LoadProperty<Core.Model.Security.SecurityProvenance>("CreatedBy");
                            if (createdByModel != null)
                            {
                                data.CreatedBy = createdByModel;
                                context.JsonContext.WritePropertyUtil(w, "createdByModel", data.CreatedBy, context, false);
                            }
                            else context.RegisterMissTarget("createdByModel", data.Key.GetValueOrDefault());
                        }
                    }
                    else context.JsonContext.WritePropertyUtil(w, "createdByModel", data.CreatedBy, context, false);

                }
                // obsoletedByModel
                if (context.ShouldSerialize("obsoletedByModel"))
                {
                    // Instance of BaseEntityData
                    if (data.ObsoletedBy == null)
                    {
                        // Obsoleted-by provenance, same rules. With no ObsoletedByKey, nothing is
                        // attempted and nothing is recorded.
                        if (data.ObsoletedByKey != null && context.ShouldForceLoad("obsoletedByModel", data.Key))
                        {
                            // Loads a SecurityProvenance under the property name "ObsoletedBy".
                            var obsoletedByModel = data.LoadProperty<Core.Model.Security.SecurityProvenance>("ObsoletedBy");
                            if (obsoletedByModel != null)
                            {
                                data.ObsoletedBy = obsoletedByModel;
                                context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", data.ObsoletedBy, context, false);
                            }
                            else context.RegisterMissTarget("obsoletedByModel", data.Key.GetValueOrDefault());
                        }
                    }
                    else context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", data.ObsoletedBy, context, false);

                }
                // The provenance keys are written after their model blocks, the reverse of the
                // concept links, whose keys come first.
                if (context.ShouldSerialize("createdBy"))
                {
                    if (data.CreatedByKey != null)
                        context.JsonContext.WritePropertyUtil(w, "createdBy", data.CreatedByKey, context, false); 
                }

                // Obsoleted-by key, omitted when null.
                if (context.ShouldSerialize("obsoletedBy"))
                {
                    if (data.ObsoletedByKey != null)
                        context.JsonContext.WritePropertyUtil(w, "obsoletedBy", data.ObsoletedByKey, context, false); 
                }

                // The observation's own Key goes out as "id", near the end of the object; a null
                // Key omits it.
                if (context.ShouldSerialize("id"))
                {
                    if (data.Key != null)
                        context.JsonContext.WritePropertyUtil(w, "id", data.Key, context, false); 
                }

                // BatchOperation is written with no null test whenever the context allows it. It
                // is the last property of every serialized observation that includes it.
                if (context.ShouldSerialize("operation"))
                    context.JsonContext.WritePropertyUtil(w, "operation", data.BatchOperation, context, false); 
            }

            /// <summary>
            /// Desserialize
            /// </summary>
            public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
            {
                // A fresh observation is built and filled in place. Any property absent from the
                // JSON keeps whatever value this constructor gives it.
                var retVal = new QuantityObservation();
                // depth marks the level of the EndObject that closes this object. This lets the
                // loop tell its own closing brace apart from those of nested values read by
                // ReadElementUtil.
                var depth = r.Depth;
                // When the reader is not on StartObject, it is taken to be already inside the
                // object, one level deeper, so one is subtracted. Example: for a top-level object,
                // StartObject and EndObject sit at depth 0 and its properties at depth 1. Entered
                // on StartObject, depth stays 0; entered on a property name, depth becomes 1 - 1 =
                // 0.
                if (r.TokenType != JsonToken.StartObject)
                    depth -= 1;

                // Shared holder for each property's read result. It is reassigned in every case
                // and tested for null before the typed cast.
                object candidateValue = null;

                // Read advances one token per pass. When it returns false, the stream has ended
                // and control falls through to the final return.
                while (r.Read())
                {
                        // At this object's level only property names and the matching EndObject
                        // are expected, because every case consumes its value fully. Any other
                        // token, or an EndObject at another depth, throws
                        // JsonSerializationException.
                        if (r.TokenType == JsonToken.PropertyName)
                        {
                            // The property name selects the case. Matching is exact and
                            // case-sensitive, so "Value" would fall to the default branch and be
                            // skipped.
                            switch (r.Value as String)
                            {
                                // A type discriminator can redirect the rest of the object to
                                // another formatter.
                                case "$type":
                                    // ReadAsString advances to the value token and returns it as a
                                    // string. The binder resolves that name against a fixed
                                    // assembly name given here, not one taken from the JSON.
                                    var predictedType = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                                    // For any other type, reading continues in that type's
                                    // formatter from the current reader position, and its result
                                    // is returned. Properties already read into retVal are not
                                    // passed on. When the binder yields QuantityObservation,
                                    // parsing simply goes on in this loop.
                                    if (predictedType != typeof(QuantityObservation)) return (QuantityObservation)context.JsonContext.GetFormatter(predictedType).Deserialize(r, predictedType, context);
                                    break;
                                // "value" is read as a nullable decimal.
                                case "value":
                                    // Each case calls Read first to move from the property name
                                    // onto its value token, and only then calls ReadElementUtil
                                    // with the reader there.
                                    r.Read();
                                    // Each read receives a new JsonSerializationContext built from
                                    // the property name, the shared JsonContext, retVal and the
                                    // current context.
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(decimal?),  new JsonSerializationContext("value", context.JsonContext, retVal, context));
                                    // A null result leaves the property at the value the
                                    // constructor gave it.
                                    if (candidateValue != null)
                                        retVal.Value = (decimal?)candidateValue;
                                    break;
                                case "valueType":
                                    r.Read();
                                    // valueType is read as a plain string into ValueType.
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(string),  new JsonSerializationContext("valueType", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.ValueType = (string)candidateValue;
                                    break;
                                case "unitOfMeasure":
                                    r.Read();
                                    // Concept keys arrive as nullable Guids.
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?),  new JsonSerializationContext("unitOfMeasure", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.UnitOfMeasureKey = (Guid?)candidateValue;
                                    break;
                                case "unitOfMeasureModel":
                                    r.Read();
                                    // Full concept objects are read as Concept and may arrive
                                    // alongside their key. Both are stored as read, with no check
                                    // that they refer to the same concept.
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(Concept),  new JsonSerializationContext("unitOfMeasureModel", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.UnitOfMeasure = (Concept)candidateValue;
                                    break;
                                case "interpretationConcept":
                                    r.Read();
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?),  new JsonSerializationContext("interpretationConcept", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.InterpretationConceptKey = (Guid?)candidateValue;
                                    break;
                                case "interpretationConceptModel":
                                    r.Read();
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(Concept),  new JsonSerializationContext("interpretationConceptModel", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.InterpretationConcept = (Concept)candidateValue;
                                    break;
                                case "isNegated":
                                    r.Read();
                                    // isNegated is read as a non-nullable bool, so the cast below
                                    // unboxes directly; only a null result leaves IsNegated
                                    // unchanged.
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(bool),  new JsonSerializationContext("isNegated", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.IsNegated = (bool)candidateValue;
                                    break;
                                case "template":
                                    r.Read();
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?),  new JsonSerializationContext("template", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.TemplateKey = (Guid?)candidateValue;
                                    break;
                                case "templateModel":
                                    r.Read();
                                    // The template object is read as TemplateDefinition, the same
                                    // type Serialize loads for it.
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(TemplateDefinition),  new JsonSerializationContext("templateModel", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.Template = (TemplateDefinition)candidateValue;
                                    break;
                                case "actTime":
                                    r.Read();
                                    // Act time arrives as a string into ActTimeXml, the same form
                                    // Serialize writes.
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(string),  new JsonSerializationContext("actTime", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.ActTimeXml = (string)candidateValue;
                                    break;
                                case "startTime":
                                    r.Read();
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(string),  new JsonSerializationContext("startTime", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.StartTimeXml = (string)candidateValue;
                                    break;
                                case "stopTime":
                                    r.Read();
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(string),  new JsonSerializationContext("stopTime", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.StopTimeXml = (string)candidateValue;
                                    break;
                                case "classConcept":
                                    r.Read();
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?),  new JsonSerializationContext("classConcept", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.ClassConceptKey = (Guid?)candidateValue;
                                    break;
                                case "moodConcept":
                                    r.Read();
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?),  new JsonSerializationContext("moodConcept", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.MoodConceptKey = (Guid?)candidateValue;
                                    break;
                                case "reasonConcept":
                                    r.Read();
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?),  new JsonSerializationContext("reasonConcept", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.ReasonConceptKey = (Guid?)candidateValue;
                                    break;
                                case "obsoletionReason":
                                    r.Read();
                                    // The JSON name "obsoletionReason" maps to
                                    // ObsoletionReasonKey.
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?),  new JsonSerializationContext("obsoletionReason", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.ObsoletionReasonKey = (Guid?)candidateValue;
                                    break;
                                case "statusConcept":
                                    r.Read();
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?),  new JsonSerializationContext("statusConcept", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.StatusConceptKey = (Guid?)candidateValue;
                                    break;
                                case "typeConcept":
                                    r.Read();
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?),  new JsonSerializationContext("typeConcept", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.TypeConceptKey = (Guid?)candidateValue;
                                    break;
                                case "classConceptModel":
                                    r.Read();
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(Concept),  new JsonSerializationContext("classConceptModel", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.ClassConcept = (Concept)candidateValue;
                                    break;
                                case "moodConceptModel":
                                    r.Read();
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(Concept),  new JsonSerializationContext("moodConceptModel", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.MoodConcept = (Concept)candidateValue;
                                    break;
                                case "reasonConceptModel":
                                    r.Read();
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(Concept),  new JsonSerializationContext("reasonConceptModel", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.ReasonConcept = (Concept)candidateValue;
                                    break;
                                case "obsoletionReasonModel":
                                    r.Read();
                                    // "obsoletionReasonModel" maps to ObsoletionReasonConcept, the
                                    // same pairing Serialize uses.
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(Concept),  new JsonSerializationContext("obsoletionReasonModel", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.ObsoletionReasonConcept = (Concept)candidateValue;
                                    break;
                                case "statusConceptModel":
                                    r.Read();
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(Concept),  new JsonSerializationContext("statusConceptModel", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.StatusConcept = (Concept)candidateValue;
                                    break;
                                case "typeConceptModel":
                                    r.Read();
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(Concept),  new JsonSerializationContext("typeConceptModel", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.TypeConcept = (Concept)candidateValue;
                                    break;
                                case "identifier":
                                    r.Read();
                                    // Collections are read as concrete List types and assigned
                                    // whole, replacing any list the new observation starts with
                                    // rather than merging into it.
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActIdentifier>),  new JsonSerializationContext("identifier", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.Identifiers = (List<ActIdentifier>)candidateValue;
                                    break;
                                case "relationship":
                                    r.Read();
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActRelationship>),  new JsonSerializationContext("relationship", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.Relationships = (List<ActRelationship>)candidateValue;
                                    break;
                                case "policy":
                                    r.Read();
                                    // Policies use the SecurityPolicyInstance list type from the
                                    // security namespace.
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(List<Core.Model.Security.SecurityPolicyInstance>),  new JsonSerializationContext("policy", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.Policies = (List<Core.Model.Security.SecurityPolicyInstance>)candidateValue;
                                    break;
                                case "extension":
                                    r.Read();
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActExtension>),  new JsonSerializationContext("extension", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.Extensions = (List<ActExtension>)candidateValue;
                                    break;
                                case "note":
                                    r.Read();
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActNote>),  new JsonSerializationContext("note", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.Notes = (List<ActNote>)candidateValue;
                                    break;
                                case "tag":
                                    r.Read();
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActTag>),  new JsonSerializationContext("tag", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.Tags = (List<ActTag>)candidateValue;
                                    break;
                                case "protocol":
                                    r.Read();
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActProtocol>),  new JsonSerializationContext("protocol", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.Protocols = (List<ActProtocol>)candidateValue;
                                    break;
                                case "participation":
                                    r.Read();
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActParticipation>),  new JsonSerializationContext("participation", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.Participations = (List<ActParticipation>)candidateValue;
                                    break;
                                case "geo":
                                    r.Read();
                                    // The geo tag is read as a GeoTag object.
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(GeoTag),  new JsonSerializationContext("geo", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.GeoTag = (GeoTag)candidateValue;
                                    break;
                                case "previousVersion":
                                    r.Read();
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?),  new JsonSerializationContext("previousVersion", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.PreviousVersionKey = (Guid?)candidateValue;
                                    break;
                                case "version":
                                    r.Read();
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?),  new JsonSerializationContext("version", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.VersionKey = (Guid?)candidateValue;
                                    break;
                                case "sequence":
                                    r.Read();
                                    // sequence is read as a nullable long into VersionSequence.
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(long?),  new JsonSerializationContext("sequence", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.VersionSequence = (long?)candidateValue;
                                    break;
                                case "creationTimeModel":
                                    r.Read();
                                    // creationTimeModel is read as a non-nullable DateTimeOffset,
                                    // matching Serialize, which writes it without a null test.
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset),  new JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.CreationTime = (DateTimeOffset)candidateValue;
                                    break;
                                case "creationTime":
                                    r.Read();
                                    // The string form goes to CreationTimeXml. If both
                                    // creation-time forms are present, each is assigned to its own
                                    // property in the order they appear.
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(string),  new JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.CreationTimeXml = (string)candidateValue;
                                    break;
                                case "obsoletionTimeModel":
                                    r.Read();
                                    // The obsoletion time model is read as a nullable
                                    // DateTimeOffset, unlike the creation time.
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?),  new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.ObsoletionTime = (DateTimeOffset?)candidateValue;
                                    break;
                                case "obsoletionTime":
                                    r.Read();
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(string),  new JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.ObsoletionTimeXml = (string)candidateValue;
                                    break;
                                case "createdByModel":
                                    r.Read();
                                    // Provenance objects are read as SecurityProvenance.
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.Security.SecurityProvenance),  new JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.CreatedBy = (Core.Model.Security.SecurityProvenance)candidateValue;
                                    break;
                                case "obsoletedByModel":
                                    r.Read();
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.Security.SecurityProvenance),  new JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.ObsoletedBy = (Core.Model.Security.SecurityProvenance)candidateValue;
                                    break;
                                case "createdBy":
                                    r.Read();
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?),  new JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.CreatedByKey = (Guid?)candidateValue;
                                    break;
                                case "obsoletedBy":
                                    r.Read();
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?),  new JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.ObsoletedByKey = (Guid?)candidateValue;
                                    break;
                                case "id":
                                    r.Read();
                                    // "id" sets the observation's Key.
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?),  new JsonSerializationContext("id", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.Key = (Guid?)candidateValue;
                                    break;
                                case "operation":
                                    r.Read();
                                    // operation is read as the BatchOperationType enum and unboxed
                                    // by the cast.
                                    candidateValue = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType),  new JsonSerializationContext("operation", context.JsonContext, retVal, context));
                                    if (candidateValue != null)
                                        retVal.BatchOperation = (BatchOperationType)candidateValue;
                                    break;
                                // Unknown property names are not an error.
                                default:
                                    // Skip on a property name passes over the name and its whole
                                    // value, including nested objects or arrays, so the next Read
                                    // lands on the following property or the closing brace.
                                    r.Skip();
                                    break;
                            }
                        }
                        else if (r.TokenType == JsonToken.EndObject && r.Depth == depth)  
                        return retVal;
                        else throw new JsonSerializationException("JSON in invalid state");
                }
                // Reached only when the reader runs out of tokens before this object's EndObject.
                // The partly filled observation is returned rather than an error being raised.
                return retVal;
            }
        /// <summary>
        /// Simple-value conversion gives no result here: the method returns null for every input,
        /// including null.
        /// </summary>
        public object FromSimpleValue(object o)
        {
            return null;
        }

        /// <summary>
        /// As simple value resolver
        /// </summary>
        public object GetSimpleValue(object o)
        {
            // Returns null whatever object is passed.
            return null;
        }
    }
}
