/*
 * Converts CodedObservation objects to and from JSON for the view-model JSON pipeline, one
 * property at a time. Serialize casts its input and then walks a fixed list of properties. For
 * each one it asks the JsonSerializationContext whether the property is wanted. For linked
 * concepts, templates, provenance and child collections it also asks whether to load a missing
 * value through LoadProperty or LoadCollection before writing it. Deserialize reads property-name
 * tokens in any order until the matching EndObject, hands each value to the context's
 * ReadElementUtil and assigns non-null results to a new CodedObservation; when $type names a
 * different type, it hands the whole read to that type's formatter instead. The binder field is
 * used only for that $type lookup.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.Acts;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Interfaces;
using TormeRo.Core.Model.Roles;
using TormeRo.Core.ViewModel.Json;
using TormeRo.Core.ViewModel;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Collections.Generic;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.Model.Security;


namespace TormeRo.Core.Model.Json.Formatter
{
        /// <summary>
        /// JSON view model serializer
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class CodedObservationViewModelSerializer : IJsonViewModelTypeFormatter
        {
            //  Model binder
            private ModelSerializationBinder m_binder = new ModelSerializationBinder();

            /// <summary>
            /// Gets the type handled
            /// </summary>
            public Type HandlesType
            {
                get
                {
                    // Returns CodedObservation itself rather than a base type. Deserialize
                    // compares a bound $type against this same type to decide whether to keep
                    // reading the object itself or to delegate.
                    return typeof(CodedObservation);
                }
            }

            /// <summary>
	        /// Serialize the specified object
	        /// </summary>
	        public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
            {
                // This check is needed because casting null to CodedObservation succeeds without
                // error. Without it obj would be null, and the first property access below would
                // throw NullReferenceException instead of a clear argument error. Nothing has been
                // written to the writer when this throws.
                if (o == null)
                {
                    throw new ArgumentNullException(nameof(o));
                }
                // Declared outside the try so that every property block after the cast can use the
                // cast result.
                CodedObservation obj = null;
                
                try 
                { 
                     // A direct cast rather than 'as'. A non-CodedObservation input raises
                     // InvalidCastException here, and the catch turns it into an
                     // ArgumentException. A subclass of CodedObservation passes the cast and is
                     // written with only the properties listed in this method.
                     obj = (CodedObservation)o;
                }
                catch (Exception e) 
                {
                    // The message names both the actual and the expected type, and the cast
                    // failure is kept as the inner exception.
                    throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(CodedObservation)}", e);
                }

                // Every block below uses the same gate. The context first decides by JSON name
                // whether the property is wanted at all; a null string or an empty nullable is
                // then skipped, so an unset property produces no JSON entry rather than an
                // explicit null. Entries come out in the order of the code, and the method writes
                // only property entries, never an object start or end token.
                if (context.ShouldSerialize("valueType"))
                {
                    if(obj.ValueType != null)
                    {
                        // Every WritePropertyUtil call in this method passes the property's JSON
                        // name, the value, the same context and false as the last argument; only
                        // the name and value vary from block to block.
                        context.JsonContext.WritePropertyUtil(w, "valueType", obj.ValueType, context, false);
                    }
                }
                // The observed value is split across two JSON names: the GUID key goes under
                // 'value' and the loaded Concept under 'valueModel'. If both are requested, both
                // can appear in one output.
                if (context.ShouldSerialize("value"))
                {
                    if(obj.ValueKey.HasValue)
                    {
                        context.JsonContext.WritePropertyUtil(w, "value", obj.ValueKey, context, false);
                    }
                }
                // Reference blocks like this one have three outcomes. A Value already on the
                // object is written as is. A null Value with ValueKey set may be loaded, but only
                // when the context allows a forced load for this property on this object. In every
                // other case nothing is written. For example, with ValueKey set, Value null and
                // ShouldForceLoad true, LoadProperty<Concept>("Value") runs, and a non-null result
                // is both written and kept on obj.
                if (context.ShouldSerialize("valueModel"))
                {
                    if(obj.Value == null)
                    {
                        // Here ShouldForceLoad receives obj.Key as a nullable Guid. The collection
                        // blocks further down instead require obj.Key to have a value first and
                        // pass Key.Value.
                        if(obj.ValueKey.HasValue && context.ShouldForceLoad("valueModel", obj.Key))
                        {
                            var loaded = obj.LoadProperty<Concept>("Value");
                            if(loaded != null)
                            {
                                // The loaded concept is stored back on the input object, so
                                // Serialize changes the object it is given. A later serialization
                                // of the same object takes the populated branch without loading
                                // again.
                                obj.Value = loaded;
                                context.JsonContext.WritePropertyUtil(w, "valueModel", obj.Value, context, false);
                            }
                            else
                            {
                                // A failed load is reported to the context under the JSON property
                                // name and the observation's own key, not ValueKey.
                                // GetValueOrDefault keeps a missing observation key from throwing
                                // here.
                                context.RegisterMissTarget("valueModel",  obj.Key.GetValueOrDefault());
                            }
                        }
                    }
                    else
                    {
                        // A Value already present is written even when ValueKey is empty; the key
                        // and the model are never compared with each other in this method.
                        context.JsonContext.WritePropertyUtil(w, "valueModel", obj.Value, context, false);
                    }

                }
                if (context.ShouldSerialize("interpretationConcept"))
                {
                    if(obj.InterpretationConceptKey.HasValue)
                    {
                        // The interpretation GUID is written independently of the
                        // interpretationConceptModel block, so a caller can request the key alone,
                        // the model alone, or both.
                        context.JsonContext.WritePropertyUtil(w, "interpretationConcept", obj.InterpretationConceptKey, context, false);
                    }
                }
                if (context.ShouldSerialize("interpretationConceptModel"))
                {
                    if(obj.InterpretationConcept == null)
                    {
                        // The guard takes both conditions together: a missing
                        // InterpretationConceptKey skips the load and also skips the miss
                        // registration, so an observation with no interpretation produces neither
                        // output nor a miss.
                        if(obj.InterpretationConceptKey.HasValue && context.ShouldForceLoad("interpretationConceptModel", obj.Key))
                        {
                            // The string passed to LoadProperty is the model's property name,
                            // InterpretationConcept, not the JSON name used for output. The same
                            // holds for every LoadProperty and LoadCollection call in this method.
                            var loaded = obj.LoadProperty<Concept>("InterpretationConcept");
                            if(loaded != null)
                            {
                                obj.InterpretationConcept = loaded;
                                context.JsonContext.WritePropertyUtil(w, "interpretationConceptModel", obj.InterpretationConcept, context, false);
                            }
                            else
                            {
                                context.RegisterMissTarget("interpretationConceptModel",  obj.Key.GetValueOrDefault());
                            }
                        }
                    }
                    else
                    {
                        context.JsonContext.WritePropertyUtil(w, "interpretationConceptModel", obj.InterpretationConcept, context, false);
                    }

                }
                // IsNegated is a plain bool with no unset state to skip. When requested it is
                // always written, false included, unlike the nullable keys around it.
                if (context.ShouldSerialize("isNegated"))
                {
                    context.JsonContext.WritePropertyUtil(w, "isNegated", obj.IsNegated, context, false);
                }
                if (context.ShouldSerialize("template"))
                {
                    // TemplateKey and Template form the same key and model pair as the concept
                    // references, under the JSON names 'template' and 'templateModel'.
                    if(obj.TemplateKey.HasValue)
                    {
                        context.JsonContext.WritePropertyUtil(w, "template", obj.TemplateKey, context, false);
                    }
                }
                if (context.ShouldSerialize("templateModel"))
                {
                    if(obj.Template == null)
                    {
                        if(obj.TemplateKey.HasValue && context.ShouldForceLoad("templateModel", obj.Key))
                        {
                            // The template model is a TemplateDefinition rather than a Concept, so
                            // the typed load differs. The populated, force-load and miss branches
                            // are otherwise the same as those for Value.
                            var loaded = obj.LoadProperty<TemplateDefinition>("Template");
                            if(loaded != null)
                            {
                                obj.Template = loaded;
                                context.JsonContext.WritePropertyUtil(w, "templateModel", obj.Template, context, false);
                            }
                            else
                            {
                                // The miss for a template is registered under 'templateModel', so
                                // the context can tell it apart from concept misses on the same
                                // observation key.
                                context.RegisterMissTarget("templateModel",  obj.Key.GetValueOrDefault());
                            }
                        }
                    }
                    else
                    {
                        context.JsonContext.WritePropertyUtil(w, "templateModel", obj.Template, context, false);
                    }

                }
                // The three act time fields are written from their XML string forms, ActTimeXml,
                // StartTimeXml and StopTimeXml; no DateTimeOffset values are written for them in
                // this method. Each is omitted when its string is null.
                if (context.ShouldSerialize("actTime"))
                {
                    if(obj.ActTimeXml != null)
                    {
                        context.JsonContext.WritePropertyUtil(w, "actTime", obj.ActTimeXml, context, false);
                    }
                }
                if (context.ShouldSerialize("startTime"))
                {
                    if(obj.StartTimeXml != null)
                    {
                        context.JsonContext.WritePropertyUtil(w, "startTime", obj.StartTimeXml, context, false);
                    }
                }
                if (context.ShouldSerialize("stopTime"))
                {
                    if(obj.StopTimeXml != null)
                    {
                        context.JsonContext.WritePropertyUtil(w, "stopTime", obj.StopTimeXml, context, false);
                    }
                }
                // Each of the six concept keys — class, mood, reason, obsoletion reason, status
                // and type — is written before any of their model counterparts. In the output the
                // six GUID entries therefore form one group, followed by the six model entries in
                // the same order.
                if (context.ShouldSerialize("classConcept"))
                {
                    if(obj.ClassConceptKey.HasValue)
                    {
                        context.JsonContext.WritePropertyUtil(w, "classConcept", obj.ClassConceptKey, context, false);
                    }
                }
                if (context.ShouldSerialize("moodConcept"))
                {
                    if(obj.MoodConceptKey.HasValue)
                    {
                        context.JsonContext.WritePropertyUtil(w, "moodConcept", obj.MoodConceptKey, context, false);
                    }
                }
                if (context.ShouldSerialize("reasonConcept"))
                {
                    if(obj.ReasonConceptKey.HasValue)
                    {
                        context.JsonContext.WritePropertyUtil(w, "reasonConcept", obj.ReasonConceptKey, context, false);
                    }
                }
                // The JSON name 'obsoletionReason' maps to ObsoletionReasonKey, and its model
                // further down maps to ObsoletionReasonConcept. This pair does not follow the XKey
                // and X naming used by the other concept pairs.
                if (context.ShouldSerialize("obsoletionReason"))
                {
                    if(obj.ObsoletionReasonKey.HasValue)
                    {
                        context.JsonContext.WritePropertyUtil(w, "obsoletionReason", obj.ObsoletionReasonKey, context, false);
                    }
                }
                if (context.ShouldSerialize("statusConcept"))
                {
                    if(obj.StatusConceptKey.HasValue)
                    {
                        context.JsonContext.WritePropertyUtil(w, "statusConcept", obj.StatusConceptKey, context, false);
                    }
                }
                if (context.ShouldSerialize("typeConcept"))
                {
                    if(obj.TypeConceptKey.HasValue)
                    {
                        context.JsonContext.WritePropertyUtil(w, "typeConcept", obj.TypeConceptKey, context, false);
                    }
                }
                // A forced load for a concept model runs only when the matching key is set. With
                // ClassConceptKey null and ClassConcept null, this block writes nothing and
                // registers no miss.
                if (context.ShouldSerialize("classConceptModel"))
                {
                    if(obj.ClassConcept == null)
                    {
                        if(obj.ClassConceptKey.HasValue && context.ShouldForceLoad("classConceptModel", obj.Key))
                        {
                            var loaded = obj.LoadProperty<Concept>("ClassConcept");
                            if(loaded != null)
                            {
                                obj.ClassConcept = loaded;
                                // As with Value, a successful load sets ClassConcept on the input
                                // object before it is written. The written value is therefore the
                                // object's own property, not the local variable.
                                context.JsonContext.WritePropertyUtil(w, "classConceptModel", obj.ClassConcept, context, false);
                            }
                            else
                            {
                                context.RegisterMissTarget("classConceptModel",  obj.Key.GetValueOrDefault());
                            }
                        }
                    }
                    else
                    {
                        // This branch does not consult ShouldForceLoad, so a ClassConcept already
                        // attached to the object is written whenever the property is requested.
                        context.JsonContext.WritePropertyUtil(w, "classConceptModel", obj.ClassConcept, context, false);
                    }

                }
                if (context.ShouldSerialize("moodConceptModel"))
                {
                    if(obj.MoodConcept == null)
                    {
                        if(obj.MoodConceptKey.HasValue && context.ShouldForceLoad("moodConceptModel", obj.Key))
                        {
                            // MoodConcept is loaded by its CLR name and typed as Concept, the same
                            // way as the other concept models; only the key check and the property
                            // differ.
                            var loaded = obj.LoadProperty<Concept>("MoodConcept");
                            if(loaded != null)
                            {
                                obj.MoodConcept = loaded;
                                context.JsonContext.WritePropertyUtil(w, "moodConceptModel", obj.MoodConcept, context, false);
                            }
                            else
                            {
                                context.RegisterMissTarget("moodConceptModel",  obj.Key.GetValueOrDefault());
                            }
                        }
                    }
                    else
                    {
                        context.JsonContext.WritePropertyUtil(w, "moodConceptModel", obj.MoodConcept, context, false);
                    }

                }
                if (context.ShouldSerialize("reasonConceptModel"))
                {
                    if(obj.ReasonConcept == null)
                    {
                        if(obj.ReasonConceptKey.HasValue && context.ShouldForceLoad("reasonConceptModel", obj.Key))
                        {
                            // ReasonConcept follows the same load and store-back sequence. If
                            // LoadProperty returns null, ReasonConcept stays null on the object
                            // and only the miss is recorded.
                            var loaded = obj.LoadProperty<Concept>("ReasonConcept");
                            if(loaded != null)
                            {
                                obj.ReasonConcept = loaded;
                                context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", obj.ReasonConcept, context, false);
                            }
                            else
                            {
                                context.RegisterMissTarget("reasonConceptModel",  obj.Key.GetValueOrDefault());
                            }
                        }
                    }
                    else
                    {
                        context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", obj.ReasonConcept, context, false);
                    }

                }
                if (context.ShouldSerialize("obsoletionReasonModel"))
                {
                    if(obj.ObsoletionReasonConcept == null)
                    {
                        if(obj.ObsoletionReasonKey.HasValue && context.ShouldForceLoad("obsoletionReasonModel", obj.Key))
                        {
                            // The load here uses the CLR name ObsoletionReasonConcept, which
                            // differs from both JSON names for this pair, 'obsoletionReason' and
                            // 'obsoletionReasonModel'.
                            var loaded = obj.LoadProperty<Concept>("ObsoletionReasonConcept");
                            if(loaded != null)
                            {
                                obj.ObsoletionReasonConcept = loaded;
                                context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", obj.ObsoletionReasonConcept, context, false);
                            }
                            else
                            {
                                // The miss is registered under the model's JSON name,
                                // 'obsoletionReasonModel', not under the key name
                                // 'obsoletionReason'.
                                context.RegisterMissTarget("obsoletionReasonModel",  obj.Key.GetValueOrDefault());
                            }
                        }
                    }
                    else
                    {
                        context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", obj.ObsoletionReasonConcept, context, false);
                    }

                }
                if (context.ShouldSerialize("statusConceptModel"))
                {
                    if(obj.StatusConcept == null)
                    {
                        if(obj.StatusConceptKey.HasValue && context.ShouldForceLoad("statusConceptModel", obj.Key))
                        {
                            // StatusConcept is loaded only when StatusConceptKey is set; a status
                            // concept attached to the object without a key is still written by the
                            // else branch.
                            var loaded = obj.LoadProperty<Concept>("StatusConcept");
                            if(loaded != null)
                            {
                                obj.StatusConcept = loaded;
                                context.JsonContext.WritePropertyUtil(w, "statusConceptModel", obj.StatusConcept, context, false);
                            }
                            else
                            {
                                context.RegisterMissTarget("statusConceptModel",  obj.Key.GetValueOrDefault());
                            }
                        }
                    }
                    else
                    {
                        context.JsonContext.WritePropertyUtil(w, "statusConceptModel", obj.StatusConcept, context, false);
                    }

                }
                if (context.ShouldSerialize("typeConceptModel"))
                {
                    if(obj.TypeConcept == null)
                    {
                        if(obj.TypeConceptKey.HasValue && context.ShouldForceLoad("typeConceptModel", obj.Key))
                        {
                            // TypeConcept is the last of the six concept models handled in this
                            // method; after this block come the child collections, which are
                            // loaded by the observation's own key instead of a separate foreign
                            // key.
                            var loaded = obj.LoadProperty<Concept>("TypeConcept");
                            if(loaded != null)
                            {
                                obj.TypeConcept = loaded;
                                context.JsonContext.WritePropertyUtil(w, "typeConceptModel", obj.TypeConcept, context, false);
                            }
                            else
                            {
                                context.RegisterMissTarget("typeConceptModel",  obj.Key.GetValueOrDefault());
                            }
                        }
                    }
                    else
                    {
                        context.JsonContext.WritePropertyUtil(w, "typeConceptModel", obj.TypeConcept, context, false);
                    }

                }
                // Collection blocks treat a null list and an empty list alike as not loaded, so an
                // object whose Identifiers list is present but empty may still trigger a load.
                // Loading depends only on the observation's own Key. Without a Key nothing is
                // written at all, not even an empty array.
                if (context.ShouldSerialize("identifier"))
                {
                    if(obj.Identifiers == null || obj.Identifiers.Count == 0)
                    {
                        // Unlike the reference blocks, the presence of obj.Key is checked before
                        // ShouldForceLoad is called, and the unwrapped Key.Value is passed.
                        if(obj.Key.HasValue && context.ShouldForceLoad("identifier", obj.Key.Value))
                        {
                            // ToList materializes the loaded sequence so that its Count can be
                            // read and the same list stored on obj.
                            var loaded = obj.LoadCollection<ActIdentifier>("Identifiers").ToList();
                            // An empty load counts as a miss: it is registered with the context
                            // and no 'identifier' entry is written. Combined with the else branch,
                            // which runs only for a non-empty list, 'identifier' is never written
                            // with zero items.
                            if(loaded.Count > 0)
                            {
                                // The loaded list replaces the input object's list, including when
                                // the original was a non-null empty list.
                                obj.Identifiers = loaded;
                                context.JsonContext.WritePropertyUtil(w, "identifier", obj.Identifiers, context, false);
                            }
                            else
                            {
                                // The miss is registered with the collection's JSON name and the
                                // observation key. Here GetValueOrDefault always sees a key that
                                // has a value, because the enclosing guard already required it.
                                context.RegisterMissTarget("identifier", obj.Key.GetValueOrDefault());
                            }
                        }
                    }
                    else
                    {
                        context.JsonContext.WritePropertyUtil(w, "identifier", obj.Identifiers, context, false);
                    }

                }
                if (context.ShouldSerialize("relationship"))
                {
                    // Relationships use the same empty-means-unloaded rule as identifiers. An
                    // existing non-empty Relationships list is written without any load attempt.
                    if(obj.Relationships == null || obj.Relationships.Count == 0)
                    {
                        if(obj.Key.HasValue && context.ShouldForceLoad("relationship", obj.Key.Value))
                        {
                            // Relationships are loaded as ActRelationship entries by the CLR name
                            // Relationships, and the resulting list is kept on obj when it has
                            // entries.
                            var loaded = obj.LoadCollection<ActRelationship>("Relationships").ToList();
                            if(loaded.Count > 0)
                            {
                                obj.Relationships = loaded;
                                context.JsonContext.WritePropertyUtil(w, "relationship", obj.Relationships, context, false);
                            }
                            else
                            {
                                context.RegisterMissTarget("relationship", obj.Key.GetValueOrDefault());
                            }
                        }
                    }
                    else
                    {
                        context.JsonContext.WritePropertyUtil(w, "relationship", obj.Relationships, context, false);
                    }

                }
                if (context.ShouldSerialize("policy"))
                {
                    // Security policy instances follow the collection pattern as well. A null or
                    // empty Policies list with force-loading allowed is filled from
                    // LoadCollection<SecurityPolicyInstance>.
                    if(obj.Policies == null || obj.Policies.Count == 0)
                    {
                        if(obj.Key.HasValue && context.ShouldForceLoad("policy", obj.Key.Value))
                        {
                            var loaded = obj.LoadCollection<SecurityPolicyInstance>("Policies").ToList();
                            if(loaded.Count > 0)
                            {
                                // After this assignment obj.Policies holds the loaded
                                // SecurityPolicyInstance list, so the input object carries its
                                // policies after serialization even though it arrived without
                                // them.
                                obj.Policies = loaded;
                                context.JsonContext.WritePropertyUtil(w, "policy", obj.Policies, context, false);
                            }
                            else
                            {
                                context.RegisterMissTarget("policy", obj.Key.GetValueOrDefault());
                            }
                        }
                    }
                    else
                    {
                        context.JsonContext.WritePropertyUtil(w, "policy", obj.Policies, context, false);
                    }

                }
                if (context.ShouldSerialize("extension"))
                {
                    // Extensions are loaded as ActExtension entries only when the list is null or
                    // empty and the context allows a forced load for 'extension' on this key.
                    if(obj.Extensions == null || obj.Extensions.Count == 0)
                    {
                        if(obj.Key.HasValue && context.ShouldForceLoad("extension", obj.Key.Value))
                        {
                            var loaded = obj.LoadCollection<ActExtension>("Extensions").ToList();
                            if(loaded.Count > 0)
                            {
                                obj.Extensions = loaded;
                                context.JsonContext.WritePropertyUtil(w, "extension", obj.Extensions, context, false);
                            }
                            else
                            {
                                context.RegisterMissTarget("extension", obj.Key.GetValueOrDefault());
                            }
                        }
                    }
                    else
                    {
                        context.JsonContext.WritePropertyUtil(w, "extension", obj.Extensions, context, false);
                    }

                }
                if (context.ShouldSerialize("note"))
                {
                    // Notes follow the same sequence. A loaded empty sequence leaves obj.Notes
                    // unchanged and records a miss under 'note'.
                    if(obj.Notes == null || obj.Notes.Count == 0)
                    {
                        if(obj.Key.HasValue && context.ShouldForceLoad("note", obj.Key.Value))
                        {
                            var loaded = obj.LoadCollection<ActNote>("Notes").ToList();
                            if(loaded.Count > 0)
                            {
                                obj.Notes = loaded;
                                context.JsonContext.WritePropertyUtil(w, "note", obj.Notes, context, false);
                            }
                            else
                            {
                                context.RegisterMissTarget("note", obj.Key.GetValueOrDefault());
                            }
                        }
                    }
                    else
                    {
                        context.JsonContext.WritePropertyUtil(w, "note", obj.Notes, context, false);
                    }

                }
                // Tags are handled like the other collections; each JSON collection name is
                // singular, 'tag', while the CLR property and the LoadCollection argument are
                // plural, 'Tags'.
                if (context.ShouldSerialize("tag"))
                {
                    if(obj.Tags == null || obj.Tags.Count == 0)
                    {
                        if(obj.Key.HasValue && context.ShouldForceLoad("tag", obj.Key.Value))
                        {
                            var loaded = obj.LoadCollection<ActTag>("Tags").ToList();
                            if(loaded.Count > 0)
                            {
                                obj.Tags = loaded;
                                context.JsonContext.WritePropertyUtil(w, "tag", obj.Tags, context, false);
                            }
                            else
                            {
                                context.RegisterMissTarget("tag", obj.Key.GetValueOrDefault());
                            }
                        }
                    }
                    else
                    {
                        context.JsonContext.WritePropertyUtil(w, "tag", obj.Tags, context, false);
                    }

                }
                // Protocols use the same null-or-empty check, load, store-back and miss steps,
                // with ActProtocol as the element type.
                if (context.ShouldSerialize("protocol"))
                {
                    if(obj.Protocols == null || obj.Protocols.Count == 0)
                    {
                        if(obj.Key.HasValue && context.ShouldForceLoad("protocol", obj.Key.Value))
                        {
                            var loaded = obj.LoadCollection<ActProtocol>("Protocols").ToList();
                            if(loaded.Count > 0)
                            {
                                obj.Protocols = loaded;
                                context.JsonContext.WritePropertyUtil(w, "protocol", obj.Protocols, context, false);
                            }
                            else
                            {
                                context.RegisterMissTarget("protocol", obj.Key.GetValueOrDefault());
                            }
                        }
                    }
                    else
                    {
                        context.JsonContext.WritePropertyUtil(w, "protocol", obj.Protocols, context, false);
                    }

                }
                // Participations are the last collection written. Like every collection block, a
                // successful load is both written and left on the object for later use.
                if (context.ShouldSerialize("participation"))
                {
                    if(obj.Participations == null || obj.Participations.Count == 0)
                    {
                        if(obj.Key.HasValue && context.ShouldForceLoad("participation", obj.Key.Value))
                        {
                            var loaded = obj.LoadCollection<ActParticipation>("Participations").ToList();
                            if(loaded.Count > 0)
                            {
                                obj.Participations = loaded;
                                context.JsonContext.WritePropertyUtil(w, "participation", obj.Participations, context, false);
                            }
                            else
                            {
                                context.RegisterMissTarget("participation", obj.Key.GetValueOrDefault());
                            }
                        }
                    }
                    else
                    {
                        context.JsonContext.WritePropertyUtil(w, "participation", obj.Participations, context, false);
                    }

                }
                // GeoTag has no key and no load path here. It is written only when already present
                // on the object.
                if (context.ShouldSerialize("geo"))
                {
                    if(obj.GeoTag != null)
                    {
                        context.JsonContext.WritePropertyUtil(w, "geo", obj.GeoTag, context, false);
                    }
                }
                // PreviousVersionKey, VersionKey and VersionSequence are written as raw values
                // with no model or load step. Each is skipped when it has no value.
                if (context.ShouldSerialize("previousVersion"))
                {
                    if(obj.PreviousVersionKey.HasValue)
                    {
                        context.JsonContext.WritePropertyUtil(w, "previousVersion", obj.PreviousVersionKey, context, false);
                    }
                }
                if (context.ShouldSerialize("version"))
                {
                    if(obj.VersionKey.HasValue)
                    {
                        context.JsonContext.WritePropertyUtil(w, "version", obj.VersionKey, context, false);
                    }
                }
                if (context.ShouldSerialize("sequence"))
                {
                    if(obj.VersionSequence.HasValue)
                    {
                        context.JsonContext.WritePropertyUtil(w, "sequence", obj.VersionSequence, context, false);
                    }
                }
                // CreationTime is written with no HasValue or null check. Deserialize reads it
                // back as a non-nullable DateTimeOffset. Its string form follows separately under
                // 'creationTime'.
                if (context.ShouldSerialize("creationTimeModel"))
                {
                    context.JsonContext.WritePropertyUtil(w, "creationTimeModel", obj.CreationTime, context, false);
                }
                if (context.ShouldSerialize("creationTime"))
                {
                    // CreationTimeXml is a separate string property and is checked for null on its
                    // own, so the two creation time entries can be requested and written
                    // independently.
                    if(obj.CreationTimeXml != null)
                    {
                        context.JsonContext.WritePropertyUtil(w, "creationTime", obj.CreationTimeXml, context, false);
                    }
                }
                // ObsoletionTime is nullable and is skipped when unset, unlike CreationTime above.
                if (context.ShouldSerialize("obsoletionTimeModel"))
                {
                    if(obj.ObsoletionTime.HasValue)
                    {
                        context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", obj.ObsoletionTime, context, false);
                    }
                }
                if (context.ShouldSerialize("obsoletionTime"))
                {
                    if(obj.ObsoletionTimeXml != null)
                    {
                        context.JsonContext.WritePropertyUtil(w, "obsoletionTime", obj.ObsoletionTimeXml, context, false);
                    }
                }
                // Provenance references load a SecurityProvenance instead of a Concept, but
                // otherwise follow the same populated, force-load and miss sequence as the concept
                // models.
                if (context.ShouldSerialize("createdByModel"))
                {
                    if(obj.CreatedBy == null)
                    {
                        // The load is gated on CreatedByKey and on the context's decision for
                        // 'createdByModel'; the decision is made per property name and per
                        // observation key.
                        if(obj.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", obj.Key))
                        {
                            var loaded = obj.LoadProperty<SecurityProvenance>("CreatedBy");
                            if(loaded != null)
                            {
                                obj.CreatedBy = loaded;
                                context.JsonContext.WritePropertyUtil(w, "createdByModel", obj.CreatedBy, context, false);
                            }
                            else
                            {
                                context.RegisterMissTarget("createdByModel",  obj.Key.GetValueOrDefault());
                            }
                        }
                    }
                    else
                    {
                        context.JsonContext.WritePropertyUtil(w, "createdByModel", obj.CreatedBy, context, false);
                    }

                }
                if (context.ShouldSerialize("obsoletedByModel"))
                {
                    if(obj.ObsoletedBy == null)
                    {
                        if(obj.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", obj.Key))
                        {
                            // ObsoletedBy is loaded and stored back the same way as CreatedBy. A
                            // null result registers a miss under 'obsoletedByModel'.
                            var loaded = obj.LoadProperty<SecurityProvenance>("ObsoletedBy");
                            if(loaded != null)
                            {
                                obj.ObsoletedBy = loaded;
                                context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", obj.ObsoletedBy, context, false);
                            }
                            else
                            {
                                context.RegisterMissTarget("obsoletedByModel",  obj.Key.GetValueOrDefault());
                            }
                        }
                    }
                    else
                    {
                        context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", obj.ObsoletedBy, context, false);
                    }

                }
                // The provenance keys are written after their model entries, the reverse of the
                // concept pairs earlier in the method.
                if (context.ShouldSerialize("createdBy"))
                {
                    if(obj.CreatedByKey.HasValue)
                    {
                        context.JsonContext.WritePropertyUtil(w, "createdBy", obj.CreatedByKey, context, false);
                    }
                }
                if (context.ShouldSerialize("obsoletedBy"))
                {
                    if(obj.ObsoletedByKey.HasValue)
                    {
                        context.JsonContext.WritePropertyUtil(w, "obsoletedBy", obj.ObsoletedByKey, context, false);
                    }
                }
                // The observation's own key is written under 'id'. It is the same Key that the
                // blocks above use for force-load checks and miss registration.
                if (context.ShouldSerialize("id"))
                {
                    if(obj.Key.HasValue)
                    {
                        context.JsonContext.WritePropertyUtil(w, "id", obj.Key, context, false);
                    }
                }
                // BatchOperation is written whenever requested, with no null or default check.
                if (context.ShouldSerialize("operation"))
                {
                    context.JsonContext.WritePropertyUtil(w, "operation", obj.BatchOperation, context, false);
                }
            }

            /// <summary>
            /// De-serialize the object
            /// </summary>
            public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
            {
                // A new object is filled in place as properties arrive. Properties absent from the
                // JSON keep whatever values the CodedObservation constructor gives them.
                var retVal = new CodedObservation();
                // initialDepth records the depth at which this object's closing EndObject will
                // appear. When the reader is on the StartObject, that depth equals r.Depth.
                // Otherwise the reader is already one level inside, so one is subtracted. For
                // example, a reader on the opening brace of a top-level object has Depth 0, and
                // the object closes at Depth 0. A reader left on the string value of a '$type'
                // property in that object has Depth 1, and decrementing gives 0 again.
                var initialDepth = r.Depth;
                if (r.TokenType != JsonToken.StartObject)
                {
                    initialDepth--;
                }
                // result is shared by every property case and holds only the value ReadElementUtil
                // returned for the current property.
                object result = null;
                // Each iteration consumes one token at the object's own level: a property name,
                // the closing brace, or anything else, which is rejected.
                while (r.Read())
                {
                    switch (r.TokenType)
                    {
                        case JsonToken.PropertyName:
                            // Property names are matched exactly and case-sensitively against the
                            // same JSON names that Serialize writes.
                            switch (r.Value.ToString())
                            {
                                // '$type' may appear anywhere in the object. Only values read
                                // after it reach the formatter chosen for the bound type; retVal,
                                // and anything already set on it, is dropped when delegation
                                // happens.
                                case "$type":
                                    // ReadAsString moves the reader onto the type name's string
                                    // value. The binder resolves that name against the fixed model
                                    // assembly name given as the first argument.
                                    var type = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                                    // When the bound type is CodedObservation itself, reading
                                    // continues in this loop. Any other type hands the rest of the
                                    // object, with the reader still on the $type value, to that
                                    // type's formatter. The result is cast back to
                                    // CodedObservation, so a bound type that is neither
                                    // CodedObservation nor a subclass raises InvalidCastException.
                                    if (type != typeof(CodedObservation))
                                    {
                                        return (CodedObservation)context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
                                    }
                                    break;
                                case "valueType":
                                    // Each property case first moves from the property name to its
                                    // value token. ReadElementUtil then converts that value to the
                                    // CLR type given, under a child context that names the
                                    // property and carries retVal and the current context as
                                    // parents.
                                    r.Read();
                                    result = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("valueType", context.JsonContext, retVal, context));
                                    // A null result leaves ValueType at its current value instead
                                    // of overwriting it; the same guard appears in every property
                                    // case below.
                                    if(result != null)
                                    {
                                        retVal.ValueType = (System.String)result; 
                                    }
                                    break;
                                case "value":
                                    r.Read();
                                    // 'value' carries only the key GUID, read as a nullable Guid.
                                    // The Concept arrives separately under 'valueModel', and this
                                    // method does not check the two against each other.
                                    result = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("value", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.ValueKey = (System.Guid?)result; 
                                    }
                                    break;
                                case "valueModel":
                                    r.Read();
                                    // 'valueModel' is read as a full Concept object and assigned
                                    // to Value, whether or not a 'value' key was seen.
                                    result = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("valueModel", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.Value = (TormeRo.Core.Model.DataTypes.Concept)result; 
                                    }
                                    break;
                                case "interpretationConcept":
                                    r.Read();
                                    result = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("interpretationConcept", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.InterpretationConceptKey = (System.Guid?)result; 
                                    }
                                    break;
                                case "interpretationConceptModel":
                                    r.Read();
                                    result = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("interpretationConceptModel", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.InterpretationConcept = (TormeRo.Core.Model.DataTypes.Concept)result; 
                                    }
                                    break;
                                case "isNegated":
                                    r.Read();
                                    // isNegated is read as a Boolean and unboxed. A result of any
                                    // other boxed type makes the cast throw InvalidCastException.
                                    result = context.JsonContext.ReadElementUtil(r, typeof(System.Boolean), new JsonSerializationContext("isNegated", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.IsNegated = (System.Boolean)result; 
                                    }
                                    break;
                                case "template":
                                    r.Read();
                                    result = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("template", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.TemplateKey = (System.Guid?)result; 
                                    }
                                    break;
                                case "templateModel":
                                    r.Read();
                                    // 'templateModel' is read as a TemplateDefinition, matching
                                    // the type Serialize loads for Template.
                                    result = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.TemplateDefinition), new JsonSerializationContext("templateModel", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.Template = (TormeRo.Core.Model.DataTypes.TemplateDefinition)result; 
                                    }
                                    break;
                                case "actTime":
                                    r.Read();
                                    // Times arrive as strings and are stored in the Xml string
                                    // properties; no date parsing happens in this method.
                                    result = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("actTime", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.ActTimeXml = (System.String)result; 
                                    }
                                    break;
                                case "startTime":
                                    r.Read();
                                    result = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("startTime", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.StartTimeXml = (System.String)result; 
                                    }
                                    break;
                                case "stopTime":
                                    r.Read();
                                    result = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("stopTime", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.StopTimeXml = (System.String)result; 
                                    }
                                    break;
                                case "classConcept":
                                    r.Read();
                                    // The concept keys are read as nullable GUIDs into their Key
                                    // properties. The matching model objects are read separately
                                    // under the Model names.
                                    result = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("classConcept", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.ClassConceptKey = (System.Guid?)result; 
                                    }
                                    break;
                                case "moodConcept":
                                    r.Read();
                                    result = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("moodConcept", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.MoodConceptKey = (System.Guid?)result; 
                                    }
                                    break;
                                case "reasonConcept":
                                    r.Read();
                                    result = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("reasonConcept", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.ReasonConceptKey = (System.Guid?)result; 
                                    }
                                    break;
                                case "obsoletionReason":
                                    r.Read();
                                    // The JSON name 'obsoletionReason' sets ObsoletionReasonKey,
                                    // the same name mapping Serialize uses when writing.
                                    result = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("obsoletionReason", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.ObsoletionReasonKey = (System.Guid?)result; 
                                    }
                                    break;
                                case "statusConcept":
                                    r.Read();
                                    result = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("statusConcept", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.StatusConceptKey = (System.Guid?)result; 
                                    }
                                    break;
                                case "typeConcept":
                                    r.Read();
                                    result = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("typeConcept", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.TypeConceptKey = (System.Guid?)result; 
                                    }
                                    break;
                                case "classConceptModel":
                                    r.Read();
                                    result = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("classConceptModel", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.ClassConcept = (TormeRo.Core.Model.DataTypes.Concept)result; 
                                    }
                                    break;
                                case "moodConceptModel":
                                    r.Read();
                                    result = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("moodConceptModel", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.MoodConcept = (TormeRo.Core.Model.DataTypes.Concept)result; 
                                    }
                                    break;
                                case "reasonConceptModel":
                                    r.Read();
                                    result = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("reasonConceptModel", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.ReasonConcept = (TormeRo.Core.Model.DataTypes.Concept)result; 
                                    }
                                    break;
                                case "obsoletionReasonModel":
                                    r.Read();
                                    // 'obsoletionReasonModel' fills ObsoletionReasonConcept, whose
                                    // CLR name differs from the JSON name.
                                    result = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("obsoletionReasonModel", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.ObsoletionReasonConcept = (TormeRo.Core.Model.DataTypes.Concept)result; 
                                    }
                                    break;
                                case "statusConceptModel":
                                    r.Read();
                                    result = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("statusConceptModel", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.StatusConcept = (TormeRo.Core.Model.DataTypes.Concept)result; 
                                    }
                                    break;
                                case "typeConceptModel":
                                    r.Read();
                                    result = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("typeConceptModel", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.TypeConcept = (TormeRo.Core.Model.DataTypes.Concept)result; 
                                    }
                                    break;
                                case "identifier":
                                    r.Read();
                                    // Collections are read as List<T>, and the list replaces
                                    // retVal's collection outright rather than being merged. If a
                                    // property name repeats in the JSON, the later non-null
                                    // occurrence wins, as for every property here.
                                    result = context.JsonContext.ReadElementUtil(r, typeof(List<ActIdentifier>), new JsonSerializationContext("identifier", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.Identifiers = (List<ActIdentifier>)result; 
                                    }
                                    break;
                                case "relationship":
                                    r.Read();
                                    result = context.JsonContext.ReadElementUtil(r, typeof(List<ActRelationship>), new JsonSerializationContext("relationship", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.Relationships = (List<ActRelationship>)result; 
                                    }
                                    break;
                                case "policy":
                                    r.Read();
                                    // Policies are read as List<SecurityPolicyInstance>; an empty
                                    // JSON array may still produce an empty, non-null list, which
                                    // Serialize would later treat as not loaded.
                                    result = context.JsonContext.ReadElementUtil(r, typeof(List<SecurityPolicyInstance>), new JsonSerializationContext("policy", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.Policies = (List<SecurityPolicyInstance>)result; 
                                    }
                                    break;
                                case "extension":
                                    r.Read();
                                    result = context.JsonContext.ReadElementUtil(r, typeof(List<ActExtension>), new JsonSerializationContext("extension", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.Extensions = (List<ActExtension>)result; 
                                    }
                                    break;
                                case "note":
                                    r.Read();
                                    result = context.JsonContext.ReadElementUtil(r, typeof(List<ActNote>), new JsonSerializationContext("note", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.Notes = (List<ActNote>)result; 
                                    }
                                    break;
                                case "tag":
                                    r.Read();
                                    result = context.JsonContext.ReadElementUtil(r, typeof(List<ActTag>), new JsonSerializationContext("tag", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.Tags = (List<ActTag>)result; 
                                    }
                                    break;
                                case "protocol":
                                    r.Read();
                                    result = context.JsonContext.ReadElementUtil(r, typeof(List<ActProtocol>), new JsonSerializationContext("protocol", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.Protocols = (List<ActProtocol>)result; 
                                    }
                                    break;
                                case "participation":
                                    r.Read();
                                    result = context.JsonContext.ReadElementUtil(r, typeof(List<ActParticipation>), new JsonSerializationContext("participation", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.Participations = (List<ActParticipation>)result; 
                                    }
                                    break;
                                case "geo":
                                    r.Read();
                                    // 'geo' is read as a GeoTag object and assigned only when
                                    // ReadElementUtil returns a non-null value.
                                    result = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.GeoTag), new JsonSerializationContext("geo", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.GeoTag = (TormeRo.Core.Model.DataTypes.GeoTag)result; 
                                    }
                                    break;
                                case "previousVersion":
                                    r.Read();
                                    result = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("previousVersion", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.PreviousVersionKey = (System.Guid?)result; 
                                    }
                                    break;
                                case "version":
                                    r.Read();
                                    result = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("version", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.VersionKey = (System.Guid?)result; 
                                    }
                                    break;
                                case "sequence":
                                    r.Read();
                                    // 'sequence' is read as a nullable 64-bit integer into
                                    // VersionSequence.
                                    result = context.JsonContext.ReadElementUtil(r, typeof(System.Int64?), new JsonSerializationContext("sequence", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.VersionSequence = (System.Int64?)result; 
                                    }
                                    break;
                                case "creationTimeModel":
                                    r.Read();
                                    // 'creationTimeModel' is read as a non-nullable
                                    // DateTimeOffset, so the boxed result must be exactly a
                                    // DateTimeOffset for the unboxing cast to succeed.
                                    result = context.JsonContext.ReadElementUtil(r, typeof(System.DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.CreationTime = (System.DateTimeOffset)result; 
                                    }
                                    break;
                                case "creationTime":
                                    r.Read();
                                    // Both 'creationTimeModel' and 'creationTime' may be present.
                                    // They are assigned to separate properties in the order they
                                    // appear, and this method does not reconcile them.
                                    result = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.CreationTimeXml = (System.String)result; 
                                    }
                                    break;
                                case "obsoletionTimeModel":
                                    r.Read();
                                    // 'obsoletionTimeModel' is read as a nullable DateTimeOffset,
                                    // unlike the creation time, matching the nullable
                                    // ObsoletionTime that Serialize checks with HasValue.
                                    result = context.JsonContext.ReadElementUtil(r, typeof(System.DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.ObsoletionTime = (System.DateTimeOffset?)result; 
                                    }
                                    break;
                                case "obsoletionTime":
                                    r.Read();
                                    result = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.ObsoletionTimeXml = (System.String)result; 
                                    }
                                    break;
                                case "createdByModel":
                                    r.Read();
                                    // Provenance models are read as SecurityProvenance objects.
                                    // Their keys come separately under 'createdBy' and
                                    // 'obsoletedBy'.
                                    result = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.CreatedBy = (TormeRo.Core.Model.Security.SecurityProvenance)result; 
                                    }
                                    break;
                                case "obsoletedByModel":
                                    r.Read();
                                    result = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.ObsoletedBy = (TormeRo.Core.Model.Security.SecurityProvenance)result; 
                                    }
                                    break;
                                case "createdBy":
                                    r.Read();
                                    result = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.CreatedByKey = (System.Guid?)result; 
                                    }
                                    break;
                                case "obsoletedBy":
                                    r.Read();
                                    result = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.ObsoletedByKey = (System.Guid?)result; 
                                    }
                                    break;
                                case "id":
                                    r.Read();
                                    // 'id' sets Key. It is read like any other property, so its
                                    // position among the other properties does not matter.
                                    result = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.Key = (System.Guid?)result; 
                                    }
                                    break;
                                case "operation":
                                    r.Read();
                                    // 'operation' is read as a BatchOperationType and unboxed into
                                    // BatchOperation.
                                    result = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
                                    if(result != null)
                                    {
                                        retVal.BatchOperation = (TormeRo.Core.Model.DataTypes.BatchOperationType)result; 
                                    }
                                    break;
                                default:
                                    // Unknown property names are skipped. Skip on a property-name
                                    // token moves past the property's value, including a nested
                                    // object or array, so an unexpected property does not trip the
                                    // invalid-state check on the next read.
                                    r.Skip();
                                    break;

                            }
                            // After a property the reader sits on the last token of that
                            // property's value, so the next Read returns the next property name or
                            // the closing brace.
                            break;
                        case JsonToken.EndObject:
                            // Only the EndObject at the depth recorded at the start ends this
                            // object. An EndObject at any other depth means a nested value was not
                            // fully consumed by a property read, and it is treated as invalid
                            // input.
                            if (r.Depth == initialDepth)
                            {
                                return retVal;
                            }
                            else
                            {
                                throw new JsonSerializationException("JSON in invalid state");
                            }
                        default:
                            // Any other token at this level, such as a bare value or a StartArray,
                            // means the reader is out of step with the object's structure.
                            throw new JsonSerializationException("JSON in invalid state");
                    }
                }
                // Reached only when the reader runs out of tokens before the closing brace. The
                // partly filled object is then returned without error.
                return retVal;
            }

            /// <summary>
            /// Convert from simple value
            /// </summary>
            public object FromSimpleValue(object o)
            {
                // No simple scalar form exists for CodedObservation here. The method returns null
                // for every input, so a caller gets null rather than a converted object.
                return null;
            }
            /// <summary>
            /// Get a simple value
            /// </summary>
            public object GetSimpleValue(object o)
            {
                // Likewise returns null for every object, so a CodedObservation is never reduced
                // to a single value by this formatter.
                return null;
            }
        }
}
