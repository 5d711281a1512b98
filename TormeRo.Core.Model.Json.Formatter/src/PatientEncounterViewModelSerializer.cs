/*
 * Converts PatientEncounter objects to and from JSON, one named property at a time. Serialize
 * walks a fixed list of JSON names and asks the context whether to emit each one. It writes keys,
 * XML time strings and scalars directly. Linked objects and child collections are written from
 * memory or, when they are missing, may first be loaded onto the encounter. Deserialize accepts
 * properties in any order, maps each known name onto a new PatientEncounter, and passes the rest
 * of the object to another formatter when "$type" names a different type. JsonContext does the
 * actual value writing and reading.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.Acts;
using TormeRo.Core.Model.Collection;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Entities;
using TormeRo.Core.Model.Interfaces;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.Model.Security;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// Class representing a formatter for the <see cref="PatientEncounter"/> type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class PatientEncounterViewModelSerializer : IJsonViewModelTypeFormatter
    {
        // Model binder
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary>
        /// Gets the handled type 
        /// </summary>
        public Type HandlesType => typeof(PatientEncounter);

        /// <summary>
        /// Write the specified object to the stream
        /// </summary>
        public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
        {
            // The null check comes before any write, so a null argument leaves the writer
            // untouched. The cast below would also fail on null, but it would give a less precise
            // exception.
            if (o == null) throw new ArgumentNullException(nameof(o));

            PatientEncounter graphObject = null;
            // A failed cast is rethrown as ArgumentException naming both the actual and the
            // expected type, with the cast exception kept as the inner exception. Any object that
            // casts to PatientEncounter gets past this point.
            try {
                graphObject = (PatientEncounter)o;
            }
            catch (Exception ex) {
                throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(PatientEncounter)}", ex);
            }

			   // Each block follows the same gate: ShouldSerialize decides by JSON name whether
			   // the property is emitted at all. Scalar keys are then written only when they have
			   // a value, so an unset key is left out of the output rather than written as null.
			   // The order of these blocks fixes the order of properties in the JSON object.
			   // Deserialize matches by name, so that order does not matter when the object is
			   // read back.
			   if(context.ShouldSerialize("dischargeDisposition") )
            {
               if(!graphObject.DischargeDispositionKey.HasValue) {
}
                else{
               context.JsonContext.WritePropertyUtil(w, "dischargeDisposition", graphObject.DischargeDispositionKey, context,false);
						}

			}
			   // Same key-only rule as the block above: with AdmissionSourceTypeKey unset, nothing
			   // is written even when the context selects "admissionSource".
			   if(context.ShouldSerialize("admissionSource") )
            {
               if(!graphObject.AdmissionSourceTypeKey.HasValue) {
}
                else{
               context.JsonContext.WritePropertyUtil(w, "admissionSource", graphObject.AdmissionSourceTypeKey, context,false);
						}

			}
			   // Linked-object pattern, traced. If DischargeDisposition is already set, the else
			   // branch writes it. If it is null, DischargeDispositionKey is set and
			   // ShouldForceLoad agrees, the concept is loaded. A non-null result is stored and
			   // written; a null result is recorded as a miss and nothing is written. If the key
			   // is unset or ShouldForceLoad declines, nothing is written and no miss is recorded.
			   if(context.ShouldSerialize("dischargeDispositionModel") )
            {
                 if (graphObject.DischargeDisposition == null)
				  {
				// The linked object is only looked up when its own key is set, because there is
				// nothing to load without a reference. ShouldForceLoad receives the encounter's
				// nullable Key, unlike the collection blocks below, which pass Key.Value after
				// checking HasValue.
				if (graphObject.DischargeDispositionKey.HasValue && context.ShouldForceLoad("dischargeDispositionModel", graphObject.Key))
				  {
					  Concept tdischargeDispositionmodel = null;
					  // LoadProperty is given the C# property name, not the JSON name. Renaming
					  // the property without updating this string would break the lookup.
					  tdischargeDispositionmodel = graphObject.LoadProperty<Concept>("DischargeDisposition");
					  if (tdischargeDispositionmodel != null)
					  {
						   // The loaded concept is stored back on the encounter before it is
						   // written. Serializing therefore changes the object. Later reads of
						   // DischargeDisposition, including a second Serialize of the same
						   // instance, find it set and take the plain write path.
						   graphObject.DischargeDisposition = tdischargeDispositionmodel;
						   context.JsonContext.WritePropertyUtil(w, "dischargeDispositionModel", graphObject.DischargeDisposition, context, false);

					  }
					  else
					  {
						  // A null load result is reported to the context under the JSON name and
						  // the encounter's key. GetValueOrDefault keeps this line from throwing
						  // if the encounter has no key. The property is then left out of the
						  // output.
						  context.RegisterMissTarget("dischargeDispositionModel", graphObject.Key.GetValueOrDefault());
					  }
				   }
               }
				 else{
				context.JsonContext.WritePropertyUtil(w, "dischargeDispositionModel", graphObject.DischargeDisposition, context,false);
						}

			}
			   if(context.ShouldSerialize("admissionSourceModel") )
            {
                 // Same lazy-load path as dischargeDispositionModel. The key checked is
                 // AdmissionSourceTypeKey and the property loaded is AdmissionSourceType, while
                 // the JSON name is "admissionSourceModel".
                 if (graphObject.AdmissionSourceType == null)
				  {
				if (graphObject.AdmissionSourceTypeKey.HasValue && context.ShouldForceLoad("admissionSourceModel", graphObject.Key))
				  {
					  Concept tadmissionSourcemodel = null;
					  tadmissionSourcemodel = graphObject.LoadProperty<Concept>("AdmissionSourceType");
					  if (tadmissionSourcemodel != null)
					  {
						   graphObject.AdmissionSourceType = tadmissionSourcemodel;
						   context.JsonContext.WritePropertyUtil(w, "admissionSourceModel", graphObject.AdmissionSourceType, context, false);

					  }
					  else
					  {
						  context.RegisterMissTarget("admissionSourceModel", graphObject.Key.GetValueOrDefault());
					  }
				   }
               }
				 else{
				context.JsonContext.WritePropertyUtil(w, "admissionSourceModel", graphObject.AdmissionSourceType, context,false);
						}

			}
			   if(context.ShouldSerialize("specialArrangement") )
            {
                 // Collection pattern: a null list and an empty list are treated alike. An
                 // encounter whose in-memory SpecialArrangements is empty writes nothing unless a
                 // forced load finds rows. A non-empty list is written as it stands.
                 if ((graphObject.SpecialArrangements == null || graphObject.SpecialArrangements.Count == 0))
				  {
				// Collections are loaded through the encounter itself, so the encounter's own Key
				// must be set. Checking HasValue first makes Key.Value safe here.
				if (graphObject.Key.HasValue && context.ShouldForceLoad("specialArrangement", graphObject.Key.Value))
				  {
					  List<PatientEncounterArrangement> tspecialArrangement = null;
					  // ToList materializes the loaded sequence once. Any and the later write then
					  // work on the same items instead of enumerating the load result again.
					  tspecialArrangement = graphObject.LoadCollection<PatientEncounterArrangement>("SpecialArrangements").ToList();
					  // An empty load result is treated as a miss, not as an empty array. The
					  // output then has no "specialArrangement" property at all instead of an
					  // empty one.
					  if (tspecialArrangement.Any())
					  {
						   // As with the linked objects, the loaded list replaces the encounter's
						   // SpecialArrangements, so the object leaves Serialize holding the
						   // loaded rows.
						   graphObject.SpecialArrangements = tspecialArrangement;
						   context.JsonContext.WritePropertyUtil(w, "specialArrangement", graphObject.SpecialArrangements, context, false);

					  }
					  else
					  {
						  context.RegisterMissTarget("specialArrangement", graphObject.Key.GetValueOrDefault());
					  }
				   }
               }
				 else{
				// The else branch is reached only when the list has at least one item, because the
				// null-or-empty case is handled above.
				context.JsonContext.WritePropertyUtil(w, "specialArrangement", graphObject.SpecialArrangements, context,false);
						}

			}
			   // IsNegated is a plain bool with no missing state, so it is written whenever
			   // selected, including when it is false.
			   if(context.ShouldSerialize("isNegated") )
            {
               context.JsonContext.WritePropertyUtil(w, "isNegated", graphObject.IsNegated, context,false);

			}
			   if(context.ShouldSerialize("template") )
            {
               // TemplateKey follows the key-only rule: written when set, omitted otherwise.
               if(!graphObject.TemplateKey.HasValue) {
}
                else{
               context.JsonContext.WritePropertyUtil(w, "template", graphObject.TemplateKey, context,false);
						}

			}
			   if(context.ShouldSerialize("templateModel") )
            {
                 // Same lazy-load path, but for a TemplateDefinition instead of a Concept. The
                 // load is gated on TemplateKey and stores the result in Template.
                 if (graphObject.Template == null)
				  {
				if (graphObject.TemplateKey.HasValue && context.ShouldForceLoad("templateModel", graphObject.Key))
				  {
					  TemplateDefinition ttemplatemodel = null;
					  ttemplatemodel = graphObject.LoadProperty<TemplateDefinition>("Template");
					  if (ttemplatemodel != null)
					  {
						   graphObject.Template = ttemplatemodel;
						   context.JsonContext.WritePropertyUtil(w, "templateModel", graphObject.Template, context, false);

					  }
					  else
					  {
						  context.RegisterMissTarget("templateModel", graphObject.Key.GetValueOrDefault());
					  }
				   }
               }
				 else{
				context.JsonContext.WritePropertyUtil(w, "templateModel", graphObject.Template, context,false);
						}

			}
			   // The three time blocks write the XML string forms of the times and skip them when
			   // the string is null. No typed value is written for these times.
			   if(context.ShouldSerialize("actTime") )
            {
               if(graphObject.ActTimeXml == null) {
}
                else{
               context.JsonContext.WritePropertyUtil(w, "actTime", graphObject.ActTimeXml, context,false);
						}

			}
			   if(context.ShouldSerialize("startTime") )
            {
               if(graphObject.StartTimeXml == null) {
}
                else{
               context.JsonContext.WritePropertyUtil(w, "startTime", graphObject.StartTimeXml, context,false);
						}

			}
			   if(context.ShouldSerialize("stopTime") )
            {
               if(graphObject.StopTimeXml == null) {
}
                else{
               context.JsonContext.WritePropertyUtil(w, "stopTime", graphObject.StopTimeXml, context,false);
						}

			}
			   // The six concept keys below (class, mood, reason, obsoletion reason, status, type)
			   // each follow the key-only rule independently. Any subset of them may appear.
			   if(context.ShouldSerialize("classConcept") )
            {
               if(!graphObject.ClassConceptKey.HasValue) {
}
                else{
               context.JsonContext.WritePropertyUtil(w, "classConcept", graphObject.ClassConceptKey, context,false);
						}

			}
			   if(context.ShouldSerialize("moodConcept") )
            {
               if(!graphObject.MoodConceptKey.HasValue) {
}
                else{
               context.JsonContext.WritePropertyUtil(w, "moodConcept", graphObject.MoodConceptKey, context,false);
						}

			}
			   if(context.ShouldSerialize("reasonConcept") )
            {
               if(!graphObject.ReasonConceptKey.HasValue) {
}
                else{
               context.JsonContext.WritePropertyUtil(w, "reasonConcept", graphObject.ReasonConceptKey, context,false);
						}

			}
			   if(context.ShouldSerialize("obsoletionReason") )
            {
               if(!graphObject.ObsoletionReasonKey.HasValue) {
}
                else{
               context.JsonContext.WritePropertyUtil(w, "obsoletionReason", graphObject.ObsoletionReasonKey, context,false);
						}

			}
			   if(context.ShouldSerialize("statusConcept") )
            {
               if(!graphObject.StatusConceptKey.HasValue) {
}
                else{
               context.JsonContext.WritePropertyUtil(w, "statusConcept", graphObject.StatusConceptKey, context,false);
						}

			}
			   if(context.ShouldSerialize("typeConcept") )
            {
               if(!graphObject.TypeConceptKey.HasValue) {
}
                else{
               context.JsonContext.WritePropertyUtil(w, "typeConcept", graphObject.TypeConceptKey, context,false);
						}

			}
			   if(context.ShouldSerialize("classConceptModel") )
            {
                 // The six concept-model blocks that follow share the lazy-load path described at
                 // dischargeDispositionModel. Each checks its own key and loads by its own C#
                 // property name.
                 if (graphObject.ClassConcept == null)
				  {
				if (graphObject.ClassConceptKey.HasValue && context.ShouldForceLoad("classConceptModel", graphObject.Key))
				  {
					  Concept tclassConceptmodel = null;
					  tclassConceptmodel = graphObject.LoadProperty<Concept>("ClassConcept");
					  if (tclassConceptmodel != null)
					  {
						   graphObject.ClassConcept = tclassConceptmodel;
						   context.JsonContext.WritePropertyUtil(w, "classConceptModel", graphObject.ClassConcept, context, false);

					  }
					  else
					  {
						  context.RegisterMissTarget("classConceptModel", graphObject.Key.GetValueOrDefault());
					  }
				   }
               }
				 else{
				context.JsonContext.WritePropertyUtil(w, "classConceptModel", graphObject.ClassConcept, context,false);
						}

			}
			   if(context.ShouldSerialize("moodConceptModel") )
            {
                 if (graphObject.MoodConcept == null)
				  {
				// MoodConceptKey gates the load of MoodConcept. A loaded concept is stored on the
				// encounter before it is written.
				if (graphObject.MoodConceptKey.HasValue && context.ShouldForceLoad("moodConceptModel", graphObject.Key))
				  {
					  Concept tmoodConceptmodel = null;
					  tmoodConceptmodel = graphObject.LoadProperty<Concept>("MoodConcept");
					  if (tmoodConceptmodel != null)
					  {
						   graphObject.MoodConcept = tmoodConceptmodel;
						   context.JsonContext.WritePropertyUtil(w, "moodConceptModel", graphObject.MoodConcept, context, false);

					  }
					  else
					  {
						  context.RegisterMissTarget("moodConceptModel", graphObject.Key.GetValueOrDefault());
					  }
				   }
               }
				 else{
				context.JsonContext.WritePropertyUtil(w, "moodConceptModel", graphObject.MoodConcept, context,false);
						}

			}
			   if(context.ShouldSerialize("reasonConceptModel") )
            {
                 if (graphObject.ReasonConcept == null)
				  {
				// ReasonConceptKey gates the load of ReasonConcept. A null load result records a
				// miss under "reasonConceptModel".
				if (graphObject.ReasonConceptKey.HasValue && context.ShouldForceLoad("reasonConceptModel", graphObject.Key))
				  {
					  Concept treasonConceptmodel = null;
					  treasonConceptmodel = graphObject.LoadProperty<Concept>("ReasonConcept");
					  if (treasonConceptmodel != null)
					  {
						   graphObject.ReasonConcept = treasonConceptmodel;
						   context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", graphObject.ReasonConcept, context, false);

					  }
					  else
					  {
						  context.RegisterMissTarget("reasonConceptModel", graphObject.Key.GetValueOrDefault());
					  }
				   }
               }
				 else{
				context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", graphObject.ReasonConcept, context,false);
						}

			}
			   if(context.ShouldSerialize("obsoletionReasonModel") )
            {
                 // Here the key checked is ObsoletionReasonKey, but the property loaded and
                 // written is ObsoletionReasonConcept. The key name and the model name do not
                 // follow the same stem as the other blocks.
                 if (graphObject.ObsoletionReasonConcept == null)
				  {
				if (graphObject.ObsoletionReasonKey.HasValue && context.ShouldForceLoad("obsoletionReasonModel", graphObject.Key))
				  {
					  Concept tobsoletionReasonmodel = null;
					  tobsoletionReasonmodel = graphObject.LoadProperty<Concept>("ObsoletionReasonConcept");
					  if (tobsoletionReasonmodel != null)
					  {
						   graphObject.ObsoletionReasonConcept = tobsoletionReasonmodel;
						   context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", graphObject.ObsoletionReasonConcept, context, false);

					  }
					  else
					  {
						  context.RegisterMissTarget("obsoletionReasonModel", graphObject.Key.GetValueOrDefault());
					  }
				   }
               }
				 else{
				context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", graphObject.ObsoletionReasonConcept, context,false);
						}

			}
			   if(context.ShouldSerialize("statusConceptModel") )
            {
                 // StatusConceptKey gates the load of StatusConcept. As with every lazy-load
                 // block, ShouldForceLoad is asked with the encounter's key, not the concept's
                 // key.
                 if (graphObject.StatusConcept == null)
				  {
				if (graphObject.StatusConceptKey.HasValue && context.ShouldForceLoad("statusConceptModel", graphObject.Key))
				  {
					  Concept tstatusConceptmodel = null;
					  tstatusConceptmodel = graphObject.LoadProperty<Concept>("StatusConcept");
					  if (tstatusConceptmodel != null)
					  {
						   graphObject.StatusConcept = tstatusConceptmodel;
						   context.JsonContext.WritePropertyUtil(w, "statusConceptModel", graphObject.StatusConcept, context, false);

					  }
					  else
					  {
						  context.RegisterMissTarget("statusConceptModel", graphObject.Key.GetValueOrDefault());
					  }
				   }
               }
				 else{
				context.JsonContext.WritePropertyUtil(w, "statusConceptModel", graphObject.StatusConcept, context,false);
						}

			}
			   if(context.ShouldSerialize("typeConceptModel") )
            {
                 if (graphObject.TypeConcept == null)
				  {
				// TypeConceptKey gates the load of TypeConcept. This is the last of the six
				// concept-model blocks.
				if (graphObject.TypeConceptKey.HasValue && context.ShouldForceLoad("typeConceptModel", graphObject.Key))
				  {
					  Concept ttypeConceptmodel = null;
					  ttypeConceptmodel = graphObject.LoadProperty<Concept>("TypeConcept");
					  if (ttypeConceptmodel != null)
					  {
						   graphObject.TypeConcept = ttypeConceptmodel;
						   context.JsonContext.WritePropertyUtil(w, "typeConceptModel", graphObject.TypeConcept, context, false);

					  }
					  else
					  {
						  context.RegisterMissTarget("typeConceptModel", graphObject.Key.GetValueOrDefault());
					  }
				   }
               }
				 else{
				context.JsonContext.WritePropertyUtil(w, "typeConceptModel", graphObject.TypeConcept, context,false);
						}

			}
			   if(context.ShouldSerialize("identifier") )
            {
                 // Identifiers use the collection pattern: a non-empty in-memory list is written,
                 // and otherwise a forced load is tried through the encounter's key.
                 if ((graphObject.Identifiers == null || graphObject.Identifiers.Count == 0))
				  {
				if (graphObject.Key.HasValue && context.ShouldForceLoad("identifier", graphObject.Key.Value))
				  {
					  List<ActIdentifier> tidentifier = null;
					  tidentifier = graphObject.LoadCollection<ActIdentifier>("Identifiers").ToList();
					  if (tidentifier.Any())
					  {
						   graphObject.Identifiers = tidentifier;
						   context.JsonContext.WritePropertyUtil(w, "identifier", graphObject.Identifiers, context, false);

					  }
					  else
					  {
						  context.RegisterMissTarget("identifier", graphObject.Key.GetValueOrDefault());
					  }
				   }
               }
				 else{
				context.JsonContext.WritePropertyUtil(w, "identifier", graphObject.Identifiers, context,false);
						}

			}
			   if(context.ShouldSerialize("relationship") )
            {
                 // Relationships follow the same collection rules. An empty load result registers
                 // a miss under "relationship" and writes nothing.
                 if ((graphObject.Relationships == null || graphObject.Relationships.Count == 0))
				  {
				if (graphObject.Key.HasValue && context.ShouldForceLoad("relationship", graphObject.Key.Value))
				  {
					  List<ActRelationship> trelationship = null;
					  trelationship = graphObject.LoadCollection<ActRelationship>("Relationships").ToList();
					  if (trelationship.Any())
					  {
						   graphObject.Relationships = trelationship;
						   context.JsonContext.WritePropertyUtil(w, "relationship", graphObject.Relationships, context, false);

					  }
					  else
					  {
						  context.RegisterMissTarget("relationship", graphObject.Key.GetValueOrDefault());
					  }
				   }
               }
				 else{
				context.JsonContext.WritePropertyUtil(w, "relationship", graphObject.Relationships, context,false);
						}

			}
			   if(context.ShouldSerialize("policy") )
            {
                 // The SecurityPolicyInstance list uses the same collection path. Nothing here
                 // filters the policies; whatever is in memory or loaded is written.
                 if ((graphObject.Policies == null || graphObject.Policies.Count == 0))
				  {
				if (graphObject.Key.HasValue && context.ShouldForceLoad("policy", graphObject.Key.Value))
				  {
					  List<SecurityPolicyInstance> tpolicy = null;
					  tpolicy = graphObject.LoadCollection<SecurityPolicyInstance>("Policies").ToList();
					  if (tpolicy.Any())
					  {
						   graphObject.Policies = tpolicy;
						   context.JsonContext.WritePropertyUtil(w, "policy", graphObject.Policies, context, false);

					  }
					  else
					  {
						  context.RegisterMissTarget("policy", graphObject.Key.GetValueOrDefault());
					  }
				   }
               }
				 else{
				context.JsonContext.WritePropertyUtil(w, "policy", graphObject.Policies, context,false);
						}

			}
			   if(context.ShouldSerialize("extension") )
            {
                 // Extensions follow the collection pattern. A loaded non-empty list replaces the
                 // encounter's Extensions before it is written.
                 if ((graphObject.Extensions == null || graphObject.Extensions.Count == 0))
				  {
				if (graphObject.Key.HasValue && context.ShouldForceLoad("extension", graphObject.Key.Value))
				  {
					  List<ActExtension> textension = null;
					  textension = graphObject.LoadCollection<ActExtension>("Extensions").ToList();
					  if (textension.Any())
					  {
						   graphObject.Extensions = textension;
						   context.JsonContext.WritePropertyUtil(w, "extension", graphObject.Extensions, context, false);

					  }
					  else
					  {
						  context.RegisterMissTarget("extension", graphObject.Key.GetValueOrDefault());
					  }
				   }
               }
				 else{
				context.JsonContext.WritePropertyUtil(w, "extension", graphObject.Extensions, context,false);
						}

			}
			   if(context.ShouldSerialize("note") )
            {
                 // Notes follow the collection pattern under the JSON name "note".
                 if ((graphObject.Notes == null || graphObject.Notes.Count == 0))
				  {
				if (graphObject.Key.HasValue && context.ShouldForceLoad("note", graphObject.Key.Value))
				  {
					  List<ActNote> tnote = null;
					  tnote = graphObject.LoadCollection<ActNote>("Notes").ToList();
					  if (tnote.Any())
					  {
						   graphObject.Notes = tnote;
						   context.JsonContext.WritePropertyUtil(w, "note", graphObject.Notes, context, false);

					  }
					  else
					  {
						  context.RegisterMissTarget("note", graphObject.Key.GetValueOrDefault());
					  }
				   }
               }
				 else{
				context.JsonContext.WritePropertyUtil(w, "note", graphObject.Notes, context,false);
						}

			}
			   if(context.ShouldSerialize("tag") )
            {
                 // Tags follow the collection pattern under the JSON name "tag".
                 if ((graphObject.Tags == null || graphObject.Tags.Count == 0))
				  {
				if (graphObject.Key.HasValue && context.ShouldForceLoad("tag", graphObject.Key.Value))
				  {
					  List<ActTag> ttag = null;
					  ttag = graphObject.LoadCollection<ActTag>("Tags").ToList();
					  if (ttag.Any())
					  {
						   graphObject.Tags = ttag;
						   context.JsonContext.WritePropertyUtil(w, "tag", graphObject.Tags, context, false);

					  }
					  else
					  {
						  context.RegisterMissTarget("tag", graphObject.Key.GetValueOrDefault());
					  }
				   }
               }
				 else{
				context.JsonContext.WritePropertyUtil(w, "tag", graphObject.Tags, context,false);
						}

			}
			   if(context.ShouldSerialize("protocol") )
            {
                 // Protocols follow the collection pattern under the JSON name "protocol".
                 if ((graphObject.Protocols == null || graphObject.Protocols.Count == 0))
				  {
				if (graphObject.Key.HasValue && context.ShouldForceLoad("protocol", graphObject.Key.Value))
				  {
					  List<ActProtocol> tprotocol = null;
					  tprotocol = graphObject.LoadCollection<ActProtocol>("Protocols").ToList();
					  if (tprotocol.Any())
					  {
						   graphObject.Protocols = tprotocol;
						   context.JsonContext.WritePropertyUtil(w, "protocol", graphObject.Protocols, context, false);

					  }
					  else
					  {
						  context.RegisterMissTarget("protocol", graphObject.Key.GetValueOrDefault());
					  }
				   }
               }
				 else{
				context.JsonContext.WritePropertyUtil(w, "protocol", graphObject.Protocols, context,false);
						}

			}
			   if(context.ShouldSerialize("participation") )
            {
                 // Participations follow the collection pattern. This is the last child collection
                 // written before the geo and version properties.
                 if ((graphObject.Participations == null || graphObject.Participations.Count == 0))
				  {
				if (graphObject.Key.HasValue && context.ShouldForceLoad("participation", graphObject.Key.Value))
				  {
					  List<ActParticipation> tparticipation = null;
					  tparticipation = graphObject.LoadCollection<ActParticipation>("Participations").ToList();
					  if (tparticipation.Any())
					  {
						   graphObject.Participations = tparticipation;
						   context.JsonContext.WritePropertyUtil(w, "participation", graphObject.Participations, context, false);

					  }
					  else
					  {
						  context.RegisterMissTarget("participation", graphObject.Key.GetValueOrDefault());
					  }
				   }
               }
				 else{
				context.JsonContext.WritePropertyUtil(w, "participation", graphObject.Participations, context,false);
						}

			}
			   if(context.ShouldSerialize("geo") )
            {
               // GeoTag is an object reference with no separate key and no lazy load. It is
               // written only when already set.
               if(graphObject.GeoTag == null) {
}
                else{
               context.JsonContext.WritePropertyUtil(w, "geo", graphObject.GeoTag, context,false);
						}

			}
			   if(context.ShouldSerialize("previousVersion") )
            {
               // previousVersion and version are written only when their keys are set. A freshly
               // built encounter without version keys omits both.
               if(!graphObject.PreviousVersionKey.HasValue) {
}
                else{
               context.JsonContext.WritePropertyUtil(w, "previousVersion", graphObject.PreviousVersionKey, context,false);
						}

			}
			   if(context.ShouldSerialize("version") )
            {
               if(!graphObject.VersionKey.HasValue) {
}
                else{
               context.JsonContext.WritePropertyUtil(w, "version", graphObject.VersionKey, context,false);
						}

			}
			   if(context.ShouldSerialize("sequence") )
            {
               // VersionSequence is a nullable Int64 and follows the same rule: absent means
               // omitted, not written as null.
               if(!graphObject.VersionSequence.HasValue) {
}
                else{
               context.JsonContext.WritePropertyUtil(w, "sequence", graphObject.VersionSequence, context,false);
						}

			}
			   if(context.ShouldSerialize("creationTimeModel") )
            {
               // creationTimeModel is written with no presence check, unlike obsoletionTimeModel
               // below, which checks HasValue. If both creationTimeModel and creationTime are
               // selected, the creation time appears twice: once as the typed value and once as
               // the XML string.
               context.JsonContext.WritePropertyUtil(w, "creationTimeModel", graphObject.CreationTime, context,false);

			}
			   if(context.ShouldSerialize("creationTime") )
            {
               if(graphObject.CreationTimeXml == null) {
}
                else{
               context.JsonContext.WritePropertyUtil(w, "creationTime", graphObject.CreationTimeXml, context,false);
						}

			}
			   if(context.ShouldSerialize("obsoletionTimeModel") )
            {
               // ObsoletionTime is nullable, so the typed form is omitted until a value is set.
               // The XML form in the next block is checked separately for null.
               if(!graphObject.ObsoletionTime.HasValue) {
}
                else{
               context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", graphObject.ObsoletionTime, context,false);
						}

			}
			   if(context.ShouldSerialize("obsoletionTime") )
            {
               if(graphObject.ObsoletionTimeXml == null) {
}
                else{
               context.JsonContext.WritePropertyUtil(w, "obsoletionTime", graphObject.ObsoletionTimeXml, context,false);
						}

			}
			   if(context.ShouldSerialize("createdByModel") )
            {
                 // CreatedBy is a SecurityProvenance loaded through the same lazy-load path as the
                 // concepts, gated on CreatedByKey.
                 if (graphObject.CreatedBy == null)
				  {
				if (graphObject.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", graphObject.Key))
				  {
					  SecurityProvenance tcreatedBymodel = null;
					  tcreatedBymodel = graphObject.LoadProperty<SecurityProvenance>("CreatedBy");
					  if (tcreatedBymodel != null)
					  {
						   graphObject.CreatedBy = tcreatedBymodel;
						   context.JsonContext.WritePropertyUtil(w, "createdByModel", graphObject.CreatedBy, context, false);

					  }
					  else
					  {
						  context.RegisterMissTarget("createdByModel", graphObject.Key.GetValueOrDefault());
					  }
				   }
               }
				 else{
				context.JsonContext.WritePropertyUtil(w, "createdByModel", graphObject.CreatedBy, context,false);
						}

			}
			   if(context.ShouldSerialize("obsoletedByModel") )
            {
                 // ObsoletedBy uses the same path, gated on ObsoletedByKey. An encounter that is
                 // not obsolete normally has no key, so this block writes nothing.
                 if (graphObject.ObsoletedBy == null)
				  {
				if (graphObject.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", graphObject.Key))
				  {
					  SecurityProvenance tobsoletedBymodel = null;
					  tobsoletedBymodel = graphObject.LoadProperty<SecurityProvenance>("ObsoletedBy");
					  if (tobsoletedBymodel != null)
					  {
						   graphObject.ObsoletedBy = tobsoletedBymodel;
						   context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", graphObject.ObsoletedBy, context, false);

					  }
					  else
					  {
						  context.RegisterMissTarget("obsoletedByModel", graphObject.Key.GetValueOrDefault());
					  }
				   }
               }
				 else{
				context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", graphObject.ObsoletedBy, context,false);
						}

			}
			   if(context.ShouldSerialize("createdBy") )
            {
               // The provenance keys follow the key-only rule and are written after their model
               // forms. A reader that receives both sees the model first.
               if(!graphObject.CreatedByKey.HasValue) {
}
                else{
               context.JsonContext.WritePropertyUtil(w, "createdBy", graphObject.CreatedByKey, context,false);
						}

			}
			   if(context.ShouldSerialize("obsoletedBy") )
            {
               if(!graphObject.ObsoletedByKey.HasValue) {
}
                else{
               context.JsonContext.WritePropertyUtil(w, "obsoletedBy", graphObject.ObsoletedByKey, context,false);
						}

			}
			   if(context.ShouldSerialize("id") )
            {
               // The encounter's own key is written near the end of the object, under "id". It is
               // omitted when unset.
               if(!graphObject.Key.HasValue) {
}
                else{
               context.JsonContext.WritePropertyUtil(w, "id", graphObject.Key, context,false);
						}

			}
			   if(context.ShouldSerialize("operation") )
            {
               // BatchOperation is written without a presence check whenever selected, so every
               // selected encounter carries an "operation" value.
               context.JsonContext.WritePropertyUtil(w, "operation", graphObject.BatchOperation, context,false);

			}

        }

		/// <summary>
		/// Deserialize the specified object from the stream
		/// </summary>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // Every property starts at its default on this new object. JSON properties that are
            // absent, or whose value reads as null, leave it unchanged.
            PatientEncounter retVal = new PatientEncounter();

			// nesting is the depth of the EndObject that closes this object. When the reader
			// starts on StartObject, that token and its EndObject share a depth. When the reader
			// starts inside the object, for example on a "$type" value handed over by another
			// formatter, the current token sits one level deeper. Example: a top-level object has
			// its "$type" value at depth 1, so nesting becomes 0, matching the closing EndObject
			// at depth 0.
			var nesting = r.Depth;
            if(!(r.TokenType == JsonToken.StartObject))
            nesting--;
			// tv holds each value as returned by ReadElementUtil and is reused by every case. Each
			// case tests it for null before casting.
			object tv;
			// The loop expects only property names or the closing EndObject. Each case must leave
			// the reader on the last token of its value; otherwise the next Read lands on an
			// unexpected token and the final else throws.
			while (r.Read())
			{
				if (r.TokenType == JsonToken.PropertyName)
				{
					switch (r.Value as string)
					{
                    // ReadAsString moves the reader onto the type-name value. The name is bound
                    // against a fixed assembly name held in the binder.
                    case "$type":
                        Type t = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                        if (t != typeof(PatientEncounter))
                            return (PatientEncounter)context.JsonContext.GetFormatter(t).Deserialize(r, t, context);
                        // A "$type" naming PatientEncounter itself changes nothing, and reading
                        // continues with the next property.
                        break;
                    case "dischargeDisposition":
                        // Each case first advances from the property name to its value token, then
                        // reads the value as the expected type. A child context names the property
                        // and carries retVal and the parent context.
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("dischargeDisposition", context.JsonContext, retVal, context));
                        // A null result keeps the earlier value. If "dischargeDisposition" appears
                        // twice, the last non-null value wins.
                        if (tv != null) retVal.DischargeDispositionKey = (Guid?)tv;
                        break;
                    case "admissionSource":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("admissionSource", context.JsonContext, retVal, context));
                        if (tv != null) retVal.AdmissionSourceTypeKey = (Guid?)tv;
                        break;
                    case "dischargeDispositionModel":
                        r.Read();
                        // A nested model object is read as a full Concept through the same
                        // utility, so its own formatter handles its properties.
                        tv = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("dischargeDispositionModel", context.JsonContext, retVal, context));
                        if (tv != null) retVal.DischargeDisposition = (Concept)tv;
                        break;
                    case "admissionSourceModel":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("admissionSourceModel", context.JsonContext, retVal, context));
                        if (tv != null) retVal.AdmissionSourceType = (Concept)tv;
                        break;
                    case "specialArrangement":
                        r.Read();
                        // Collections are read as List of the element type and assigned as a
                        // whole, replacing any list set earlier in the stream.
                        tv = context.JsonContext.ReadElementUtil(r, typeof(List<PatientEncounterArrangement>), new JsonSerializationContext("specialArrangement", context.JsonContext, retVal, context));
                        if (tv != null) retVal.SpecialArrangements = (List<PatientEncounterArrangement>)tv;
                        break;
                    case "isNegated":
                        r.Read();
                        // isNegated is read as bool. A non-null result is unboxed, so a value of
                        // another boxed type would throw here.
                        tv = context.JsonContext.ReadElementUtil(r, typeof(bool), new JsonSerializationContext("isNegated", context.JsonContext, retVal, context));
                        if (tv != null) retVal.IsNegated = (bool)tv;
                        break;
                    case "template":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("template", context.JsonContext, retVal, context));
                        if (tv != null) retVal.TemplateKey = (Guid?)tv;
                        break;
                    case "templateModel":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(TemplateDefinition), new JsonSerializationContext("templateModel", context.JsonContext, retVal, context));
                        if (tv != null) retVal.Template = (TemplateDefinition)tv;
                        break;
                    case "actTime":
                        r.Read();
                        // Time properties without the Model suffix are kept as strings in the XML
                        // form, matching what Serialize writes for them.
                        tv = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("actTime", context.JsonContext, retVal, context));
                        if (tv != null) retVal.ActTimeXml = (String)tv;
                        break;
                    case "startTime":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("startTime", context.JsonContext, retVal, context));
                        if (tv != null) retVal.StartTimeXml = (String)tv;
                        break;
                    case "stopTime":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("stopTime", context.JsonContext, retVal, context));
                        if (tv != null) retVal.StopTimeXml = (String)tv;
                        break;
                    case "classConcept":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("classConcept", context.JsonContext, retVal, context));
                        if (tv != null) retVal.ClassConceptKey = (Guid?)tv;
                        break;
                    case "moodConcept":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("moodConcept", context.JsonContext, retVal, context));
                        if (tv != null) retVal.MoodConceptKey = (Guid?)tv;
                        break;
                    case "reasonConcept":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("reasonConcept", context.JsonContext, retVal, context));
                        if (tv != null) retVal.ReasonConceptKey = (Guid?)tv;
                        break;
                    case "obsoletionReason":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletionReason", context.JsonContext, retVal, context));
                        if (tv != null) retVal.ObsoletionReasonKey = (Guid?)tv;
                        break;
                    case "statusConcept":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("statusConcept", context.JsonContext, retVal, context));
                        if (tv != null) retVal.StatusConceptKey = (Guid?)tv;
                        break;
                    case "typeConcept":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("typeConcept", context.JsonContext, retVal, context));
                        if (tv != null) retVal.TypeConceptKey = (Guid?)tv;
                        break;
                    case "classConceptModel":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("classConceptModel", context.JsonContext, retVal, context));
                        if (tv != null) retVal.ClassConcept = (Concept)tv;
                        break;
                    case "moodConceptModel":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("moodConceptModel", context.JsonContext, retVal, context));
                        if (tv != null) retVal.MoodConcept = (Concept)tv;
                        break;
                    case "reasonConceptModel":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("reasonConceptModel", context.JsonContext, retVal, context));
                        if (tv != null) retVal.ReasonConcept = (Concept)tv;
                        break;
                    case "obsoletionReasonModel":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("obsoletionReasonModel", context.JsonContext, retVal, context));
                        if (tv != null) retVal.ObsoletionReasonConcept = (Concept)tv;
                        break;
                    case "statusConceptModel":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("statusConceptModel", context.JsonContext, retVal, context));
                        if (tv != null) retVal.StatusConcept = (Concept)tv;
                        break;
                    case "typeConceptModel":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("typeConceptModel", context.JsonContext, retVal, context));
                        if (tv != null) retVal.TypeConcept = (Concept)tv;
                        break;
                    case "identifier":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(List<ActIdentifier>), new JsonSerializationContext("identifier", context.JsonContext, retVal, context));
                        if (tv != null) retVal.Identifiers = (List<ActIdentifier>)tv;
                        break;
                    case "relationship":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(List<ActRelationship>), new JsonSerializationContext("relationship", context.JsonContext, retVal, context));
                        if (tv != null) retVal.Relationships = (List<ActRelationship>)tv;
                        break;
                    case "policy":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(List<SecurityPolicyInstance>), new JsonSerializationContext("policy", context.JsonContext, retVal, context));
                        if (tv != null) retVal.Policies = (List<SecurityPolicyInstance>)tv;
                        break;
                    case "extension":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(List<ActExtension>), new JsonSerializationContext("extension", context.JsonContext, retVal, context));
                        if (tv != null) retVal.Extensions = (List<ActExtension>)tv;
                        break;
                    case "note":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(List<ActNote>), new JsonSerializationContext("note", context.JsonContext, retVal, context));
                        if (tv != null) retVal.Notes = (List<ActNote>)tv;
                        break;
                    case "tag":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(List<ActTag>), new JsonSerializationContext("tag", context.JsonContext, retVal, context));
                        if (tv != null) retVal.Tags = (List<ActTag>)tv;
                        break;
                    case "protocol":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(List<ActProtocol>), new JsonSerializationContext("protocol", context.JsonContext, retVal, context));
                        if (tv != null) retVal.Protocols = (List<ActProtocol>)tv;
                        break;
                    case "participation":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(List<ActParticipation>), new JsonSerializationContext("participation", context.JsonContext, retVal, context));
                        if (tv != null) retVal.Participations = (List<ActParticipation>)tv;
                        break;
                    case "geo":
                        r.Read();
                        // The geo object is read as a GeoTag and assigned only when present.
                        tv = context.JsonContext.ReadElementUtil(r, typeof(GeoTag), new JsonSerializationContext("geo", context.JsonContext, retVal, context));
                        if (tv != null) retVal.GeoTag = (GeoTag)tv;
                        break;
                    case "previousVersion":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("previousVersion", context.JsonContext, retVal, context));
                        if (tv != null) retVal.PreviousVersionKey = (Guid?)tv;
                        break;
                    case "version":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("version", context.JsonContext, retVal, context));
                        if (tv != null) retVal.VersionKey = (Guid?)tv;
                        break;
                    case "sequence":
                        r.Read();
                        // The version sequence is read as a nullable Int64, matching the type
                        // Serialize writes for "sequence".
                        tv = context.JsonContext.ReadElementUtil(r, typeof(Int64?), new JsonSerializationContext("sequence", context.JsonContext, retVal, context));
                        if (tv != null) retVal.VersionSequence = (Int64?)tv;
                        break;
                    case "creationTimeModel":
                        r.Read();
                        // creationTimeModel is read as a non-nullable DateTimeOffset and unboxed.
                        // Its companion "creationTime" below sets the XML string member instead.
                        tv = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
                        if (tv != null) retVal.CreationTime = (DateTimeOffset)tv;
                        break;
                    case "creationTime":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
                        if (tv != null) retVal.CreationTimeXml = (String)tv;
                        break;
                    case "obsoletionTimeModel":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
                        if (tv != null) retVal.ObsoletionTime = (DateTimeOffset?)tv;
                        break;
                    case "obsoletionTime":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
                        if (tv != null) retVal.ObsoletionTimeXml = (String)tv;
                        break;
                    case "createdByModel":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
                        if (tv != null) retVal.CreatedBy = (SecurityProvenance)tv;
                        break;
                    case "obsoletedByModel":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
                        if (tv != null) retVal.ObsoletedBy = (SecurityProvenance)tv;
                        break;
                    case "createdBy":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
                        if (tv != null) retVal.CreatedByKey = (Guid?)tv;
                        break;
                    case "obsoletedBy":
                        r.Read();
                        tv = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
                        if (tv != null) retVal.ObsoletedByKey = (Guid?)tv;
                        break;
                    case "id":
                        r.Read();
                        // "id" sets the encounter's own Key. Since Serialize gates collection
                        // loads on that key, this value also controls later lazy loads for a
                        // deserialized object.
                        tv = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
                        if (tv != null) retVal.Key = (Guid?)tv;
                        break;
                    case "operation":
                        r.Read();
                        // "operation" is read as the BatchOperationType enum and unboxed onto
                        // BatchOperation.
                        tv = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
                        if (tv != null) retVal.BatchOperation = (BatchOperationType)tv;
                        break;
                    default:
                        // On a property-name token, Skip moves past that property's whole value,
                        // including nested objects or arrays. Unknown names are therefore ignored
                        // without breaking the token sequence.
                        r.Skip();
                        break;
					}


				}
				else if (r.TokenType == JsonToken.EndObject && r.Depth == nesting)
					return retVal;
				else
					throw new JsonSerializationException("JSON in invalid state");

			}


            // Reached only when the reader runs out of tokens before the closing EndObject. The
            // partly filled encounter is then returned instead of an error.
            return retVal;


        }

		/// <summary>
		/// From simple value.
		/// </summary>
        public object FromSimpleValue(object o)
        {
			// Returns null for every input, so no encounter is ever built from a simple value
			// through this formatter.
			return null;
        }

		/// <summary>
		/// Convert a document type to simple value
		/// </summary>
		public object GetSimpleValue(object o)
        {
			// Returns null for every input, so an encounter never has a simple-value form here.
			return null;
        }

    }
}
