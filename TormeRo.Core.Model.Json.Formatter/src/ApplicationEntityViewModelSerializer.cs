/*
 * Converts an ApplicationEntity to and from JSON through the project's view-model formatter
 * contract, one named JSON property at a time. Serialize writes each property only when the
 * JsonSerializationContext selects it. For related objects and collections that are not yet
 * loaded, it may fetch them through LoadProperty or LoadCollection, store the result back on the
 * entity, and record a miss in the context when nothing is found. Deserialize walks the reader's
 * tokens and passes each known property's value to the shared JsonContext for typed reading under
 * a child context. It stops at the closing brace of the object it started in, and hands the
 * remaining tokens to another formatter when a "$type" hint names a different type.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.Entities;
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
	/// Represents a JSON formatter for <see cref="ApplicationEntity"/>.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class ApplicationEntityViewModelSerializer : IJsonViewModelTypeFormatter
	{
		/// <summary>
		/// Turns the type name read from a "$type" property into a Type inside Deserialize; no
		/// other member uses it.
		/// </summary>
		private ModelSerializationBinder m_binder = new ModelSerializationBinder();

		/// <summary>
		/// Gets the model type handled by this type formatter.
		/// </summary>
		public Type HandlesType => typeof(ApplicationEntity);

		/// <summary>
		/// Serialize the view model object to JSON.
		/// </summary>
		public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
		{
			// Casting null to a class succeeds and would leave obj null, so without this check the
			// first property access below would fail with a NullReferenceException instead of an
			// ArgumentNullException naming the parameter.
			if (o == null)
			{
				throw new ArgumentNullException(nameof(o));
			}
			// obj is declared outside the try so the cast result stays usable after the catch
			// block.
			ApplicationEntity obj = null;
			try
			{
				// Instances of ApplicationEntity or any subclass pass this cast. Anything else
				// fails, and the failure is rewrapped as an ArgumentException that names the
				// actual and expected types and keeps the original exception as the inner one.
				obj = (ApplicationEntity)o;
			}
			catch (Exception e)
			{
				throw new ArgumentException(string.Format("Invalid type {0} provided, expected {1}", o.GetType(), typeof(ApplicationEntity)), e);
			}

			// Every property below is gated by ShouldSerialize with its JSON name, so the caller's
			// selection decides what appears. A related object with a "Model" suffix is written if
			// already loaded. Otherwise, when its foreign key is set and the context allows a
			// forced load, it is fetched with LoadProperty, stored on the entity and written, or a
			// miss is recorded.
			if (context.ShouldSerialize("securityApplicationModel"))
			{
				if (obj.SecurityApplication != null)
				{
					// Every WritePropertyUtil call in this method passes the JSON name, the value,
					// the current context and false.
					context.JsonContext.WritePropertyUtil(w, "securityApplicationModel", obj.SecurityApplication, context, false);
				}
				else if (obj.SecurityApplicationKey.HasValue)
				{
					// The force-load decision is made per JSON property name together with the
					// entity's own key, not the foreign key being resolved.
					if (context.ShouldForceLoad("securityApplicationModel", obj.Key))
					{
						// The fetched value is assigned back to obj before it is written, so
						// Serialize changes the entity it is given. A later serialization of the
						// same instance then finds the object present and skips the load.
						var forcedLoad = obj.LoadProperty<TormeRo.Core.Model.Security.SecurityApplication>("SecurityApplication", false, null);
						if (forcedLoad != null)
						{
							obj.SecurityApplication = forcedLoad;
							context.JsonContext.WritePropertyUtil(w, "securityApplicationModel", obj.SecurityApplication, context, false);
						}
						else
						{
							// When the load yields null, nothing is written for this property;
							// RegisterMissTarget records the JSON name against the entity's key
							// instead.
							context.RegisterMissTarget("securityApplicationModel", obj.Key.GetValueOrDefault());
						}
					}
				}
			}

			// The key form and the "Model" form are decided separately, so when both are selected
			// the output carries the foreign key alongside the full object it refers to.
			if (context.ShouldSerialize("securityApplication"))
			{
				if (obj.SecurityApplicationKey.HasValue)
				{
					context.JsonContext.WritePropertyUtil(w, "securityApplication", obj.SecurityApplicationKey, context, false);
				}
			}

			// The name strings are skipped only when null; an empty string is still written.
			if (context.ShouldSerialize("softwareName"))
			{
				if (obj.SoftwareName != null)
				{
					context.JsonContext.WritePropertyUtil(w, "softwareName", obj.SoftwareName, context, false);
				}
			}

			if (context.ShouldSerialize("vendorName"))
			{
				if (obj.VendorName != null)
				{
					context.JsonContext.WritePropertyUtil(w, "vendorName", obj.VendorName, context, false);
				}
			}

			if (context.ShouldSerialize("versionName"))
			{
				if (obj.VersionName != null)
				{
					context.JsonContext.WritePropertyUtil(w, "versionName", obj.VersionName, context, false);
				}
			}

			// Collections follow a third shape: a non-empty collection is written as is, and a
			// null or empty one triggers a forced load.
			if (context.ShouldSerialize("address"))
			{
				if (obj.Addresses == null || obj.Addresses.Count == 0)
				{
					// For collections, a forced load is attempted only when obj.Key has a value
					// and the context allows it for this JSON name.
					if (obj.Key.HasValue && context.ShouldForceLoad("address", obj.Key))
					{
						// ToList runs the loaded sequence once, so the Count check and the
						// assignment below use the same items.
						var forcedLoad = obj.LoadCollection<TormeRo.Core.Model.Entities.EntityAddress>("Addresses", false, null).ToList();

						// An empty load result counts as a miss. For example, with Addresses
						// empty, Key set, a forced load allowed and the load returning 0 items,
						// RegisterMissTarget("address", key) runs and no "address" property is
						// written. An entity with no addresses therefore never emits an empty
						// list, and readers must treat an absent property and an empty list alike.
						if (forcedLoad.Count > 0)
						{
							obj.Addresses = forcedLoad;
							context.JsonContext.WritePropertyUtil(w, "address", obj.Addresses, context, false);
						}
						else
						{
							context.RegisterMissTarget("address", obj.Key.GetValueOrDefault());
						}
					}
				}
				else
				{
					// An already loaded, non-empty collection is written without consulting
					// ShouldForceLoad.
					context.JsonContext.WritePropertyUtil(w, "address", obj.Addresses, context, false);
				}
			}

			// The class, determiner, status and type concept blocks all follow the load-or-miss
			// flow shown for securityApplicationModel, each loading a Concept.
			if (context.ShouldSerialize("classConceptModel"))
			{
				if (obj.ClassConcept != null)
				{
					context.JsonContext.WritePropertyUtil(w, "classConceptModel", obj.ClassConcept, context, false);
				}
				else if (obj.ClassConceptKey.HasValue)
				{
					if (context.ShouldForceLoad("classConceptModel", obj.Key))
					{
						var forcedLoad = obj.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("ClassConcept", false, null);
						if (forcedLoad != null)
						{
							obj.ClassConcept = forcedLoad;
							context.JsonContext.WritePropertyUtil(w, "classConceptModel", obj.ClassConcept, context, false);
						}
						else
						{
							context.RegisterMissTarget("classConceptModel", obj.Key.GetValueOrDefault());
						}
					}
				}
			}

			if (context.ShouldSerialize("classConcept"))
			{
				if (obj.ClassConceptKey.HasValue)
				{
					context.JsonContext.WritePropertyUtil(w, "classConcept", obj.ClassConceptKey, context, false);
				}
			}

			if (context.ShouldSerialize("creationActModel"))
			{
				if (obj.CreationAct != null)
				{
					context.JsonContext.WritePropertyUtil(w, "creationActModel", obj.CreationAct, context, false);
				}
				else if (obj.CreationActKey.HasValue)
				{
					if (context.ShouldForceLoad("creationActModel", obj.Key))
					{
						// Only this forced load passes its result through ApplyPrivacyPolicies.
						// The value cached on CreationAct and written out is whatever that call
						// returns, not the raw load.
						var forcedLoad = obj.LoadProperty<TormeRo.Core.Model.Acts.Act>("CreationAct", false, null).ApplyPrivacyPolicies();
						if (forcedLoad != null)
						{
							obj.CreationAct = forcedLoad;
							context.JsonContext.WritePropertyUtil(w, "creationActModel", obj.CreationAct, context, false);
						}
						else
						{
							context.RegisterMissTarget("creationActModel", obj.Key.GetValueOrDefault());
						}
					}
				}
			}

			if (context.ShouldSerialize("creationAct"))
			{
				if (obj.CreationActKey.HasValue)
				{
					context.JsonContext.WritePropertyUtil(w, "creationAct", obj.CreationActKey, context, false);
				}
			}

			if (context.ShouldSerialize("determinerConceptModel"))
			{
				if (obj.DeterminerConcept != null)
				{
					context.JsonContext.WritePropertyUtil(w, "determinerConceptModel", obj.DeterminerConcept, context, false);
				}
				else if (obj.DeterminerConceptKey.HasValue)
				{
					if (context.ShouldForceLoad("determinerConceptModel", obj.Key))
					{
						var forcedLoad = obj.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("DeterminerConcept", false, null);
						if (forcedLoad != null)
						{
							obj.DeterminerConcept = forcedLoad;
							context.JsonContext.WritePropertyUtil(w, "determinerConceptModel", obj.DeterminerConcept, context, false);
						}
						else
						{
							context.RegisterMissTarget("determinerConceptModel", obj.Key.GetValueOrDefault());
						}
					}
				}
			}

			if (context.ShouldSerialize("determinerConcept"))
			{
				if (obj.DeterminerConceptKey.HasValue)
				{
					context.JsonContext.WritePropertyUtil(w, "determinerConcept", obj.DeterminerConceptKey, context, false);
				}
			}

			// Extensions, identifiers, names, notes, participations, relationships, tags, telecoms
			// and policies all use the collection shape described at addresses. Each uses its own
			// JSON name for ShouldSerialize, ShouldForceLoad and RegisterMissTarget.
			if (context.ShouldSerialize("extension"))
			{
				if (obj.Extensions == null || obj.Extensions.Count == 0)
				{
					if (obj.Key.HasValue && context.ShouldForceLoad("extension", obj.Key))
					{
						var forcedLoad = obj.LoadCollection<TormeRo.Core.Model.DataTypes.EntityExtension>("Extensions", false, null).ToList();

						if (forcedLoad.Count > 0)
						{
							obj.Extensions = forcedLoad;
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

			if (context.ShouldSerialize("identifier"))
			{
				if (obj.Identifiers == null || obj.Identifiers.Count == 0)
				{
					if (obj.Key.HasValue && context.ShouldForceLoad("identifier", obj.Key))
					{
						var forcedLoad = obj.LoadCollection<TormeRo.Core.Model.DataTypes.EntityIdentifier>("Identifiers", false, null).ToList();

						if (forcedLoad.Count > 0)
						{
							obj.Identifiers = forcedLoad;
							context.JsonContext.WritePropertyUtil(w, "identifier", obj.Identifiers, context, false);
						}
						else
						{
							context.RegisterMissTarget("identifier", obj.Key.GetValueOrDefault());
						}
					}
				}
				else
				{
					context.JsonContext.WritePropertyUtil(w, "identifier", obj.Identifiers, context, false);
				}
			}

			if (context.ShouldSerialize("name"))
			{
				if (obj.Names == null || obj.Names.Count == 0)
				{
					if (obj.Key.HasValue && context.ShouldForceLoad("name", obj.Key))
					{
						var forcedLoad = obj.LoadCollection<TormeRo.Core.Model.Entities.EntityName>("Names", false, null).ToList();

						if (forcedLoad.Count > 0)
						{
							// As with every forced collection load, the list replaces the empty or
							// null collection on the entity before it is written.
							obj.Names = forcedLoad;
							context.JsonContext.WritePropertyUtil(w, "name", obj.Names, context, false);
						}
						else
						{
							context.RegisterMissTarget("name", obj.Key.GetValueOrDefault());
						}
					}
				}
				else
				{
					context.JsonContext.WritePropertyUtil(w, "name", obj.Names, context, false);
				}
			}

			if (context.ShouldSerialize("note"))
			{
				if (obj.Notes == null || obj.Notes.Count == 0)
				{
					if (obj.Key.HasValue && context.ShouldForceLoad("note", obj.Key))
					{
						var forcedLoad = obj.LoadCollection<TormeRo.Core.Model.DataTypes.EntityNote>("Notes", false, null).ToList();

						if (forcedLoad.Count > 0)
						{
							obj.Notes = forcedLoad;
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

			if (context.ShouldSerialize("participation"))
			{
				if (obj.Participations == null || obj.Participations.Count == 0)
				{
					if (obj.Key.HasValue && context.ShouldForceLoad("participation", obj.Key))
					{
						var forcedLoad = obj.LoadCollection<TormeRo.Core.Model.Acts.ActParticipation>("Participations", false, null).ToList();

						if (forcedLoad.Count > 0)
						{
							obj.Participations = forcedLoad;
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

			if (context.ShouldSerialize("relationship"))
			{
				if (obj.Relationships == null || obj.Relationships.Count == 0)
				{
					if (obj.Key.HasValue && context.ShouldForceLoad("relationship", obj.Key))
					{
						var forcedLoad = obj.LoadCollection<TormeRo.Core.Model.Entities.EntityRelationship>("Relationships", false, null).ToList();

						if (forcedLoad.Count > 0)
						{
							obj.Relationships = forcedLoad;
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

			if (context.ShouldSerialize("statusConceptModel"))
			{
				if (obj.StatusConcept != null)
				{
					context.JsonContext.WritePropertyUtil(w, "statusConceptModel", obj.StatusConcept, context, false);
				}
				else if (obj.StatusConceptKey.HasValue)
				{
					if (context.ShouldForceLoad("statusConceptModel", obj.Key))
					{
						var forcedLoad = obj.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("StatusConcept", false, null);
						if (forcedLoad != null)
						{
							obj.StatusConcept = forcedLoad;
							context.JsonContext.WritePropertyUtil(w, "statusConceptModel", obj.StatusConcept, context, false);
						}
						else
						{
							context.RegisterMissTarget("statusConceptModel", obj.Key.GetValueOrDefault());
						}
					}
				}
			}

			if (context.ShouldSerialize("statusConcept"))
			{
				if (obj.StatusConceptKey.HasValue)
				{
					context.JsonContext.WritePropertyUtil(w, "statusConcept", obj.StatusConceptKey, context, false);
				}
			}

			if (context.ShouldSerialize("tag"))
			{
				if (obj.Tags == null || obj.Tags.Count == 0)
				{
					if (obj.Key.HasValue && context.ShouldForceLoad("tag", obj.Key))
					{
						var forcedLoad = obj.LoadCollection<TormeRo.Core.Model.DataTypes.EntityTag>("Tags", false, null).ToList();

						if (forcedLoad.Count > 0)
						{
							obj.Tags = forcedLoad;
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

			if (context.ShouldSerialize("telecom"))
			{
				if (obj.Telecoms == null || obj.Telecoms.Count == 0)
				{
					if (obj.Key.HasValue && context.ShouldForceLoad("telecom", obj.Key))
					{
						var forcedLoad = obj.LoadCollection<TormeRo.Core.Model.Entities.EntityTelecomAddress>("Telecoms", false, null).ToList();

						if (forcedLoad.Count > 0)
						{
							obj.Telecoms = forcedLoad;
							context.JsonContext.WritePropertyUtil(w, "telecom", obj.Telecoms, context, false);
						}
						else
						{
							context.RegisterMissTarget("telecom", obj.Key.GetValueOrDefault());
						}
					}
				}
				else
				{
					context.JsonContext.WritePropertyUtil(w, "telecom", obj.Telecoms, context, false);
				}
			}

			// Here the key form "template" is emitted before "templateModel", the reverse of the
			// other pairs. This changes only the order of the two properties in the output, since
			// each is decided on its own.
			if (context.ShouldSerialize("template"))
			{
				if (obj.TemplateKey.HasValue)
				{
					context.JsonContext.WritePropertyUtil(w, "template", obj.TemplateKey, context, false);
				}
			}

			if (context.ShouldSerialize("templateModel"))
			{
				if (obj.Template != null)
				{
					context.JsonContext.WritePropertyUtil(w, "templateModel", obj.Template, context, false);
				}
				else if (obj.TemplateKey.HasValue)
				{
					if (context.ShouldForceLoad("templateModel", obj.Key))
					{
						var forcedLoad = obj.LoadProperty<TormeRo.Core.Model.DataTypes.TemplateDefinition>("Template", false, null);
						if (forcedLoad != null)
						{
							obj.Template = forcedLoad;
							context.JsonContext.WritePropertyUtil(w, "templateModel", obj.Template, context, false);
						}
						else
						{
							context.RegisterMissTarget("templateModel", obj.Key.GetValueOrDefault());
						}
					}
				}
			}

			if (context.ShouldSerialize("typeConceptModel"))
			{
				if (obj.TypeConcept != null)
				{
					context.JsonContext.WritePropertyUtil(w, "typeConceptModel", obj.TypeConcept, context, false);
				}
				else if (obj.TypeConceptKey.HasValue)
				{
					if (context.ShouldForceLoad("typeConceptModel", obj.Key))
					{
						var forcedLoad = obj.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("TypeConcept", false, null);
						if (forcedLoad != null)
						{
							obj.TypeConcept = forcedLoad;
							context.JsonContext.WritePropertyUtil(w, "typeConceptModel", obj.TypeConcept, context, false);
						}
						else
						{
							context.RegisterMissTarget("typeConceptModel", obj.Key.GetValueOrDefault());
						}
					}
				}
			}

			if (context.ShouldSerialize("typeConcept"))
			{
				if (obj.TypeConceptKey.HasValue)
				{
					context.JsonContext.WritePropertyUtil(w, "typeConcept", obj.TypeConceptKey, context, false);
				}
			}

			if (context.ShouldSerialize("policy"))
			{
				if (obj.Policies == null || obj.Policies.Count == 0)
				{
					if (obj.Key.HasValue && context.ShouldForceLoad("policy", obj.Key))
					{
						var forcedLoad = obj.LoadCollection<TormeRo.Core.Model.Security.SecurityPolicyInstance>("Policies", false, null).ToList();

						if (forcedLoad.Count > 0)
						{
							// Loaded security policy instances are written the same way as the
							// other collections; no extra step is applied to them here.
							obj.Policies = forcedLoad;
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

			if (context.ShouldSerialize("geo"))
			{
				// GeoTag has no key and no forced load; it is written only when already present on
				// the entity.
				if (obj.GeoTag != null)
				{
					context.JsonContext.WritePropertyUtil(w, "geo", obj.GeoTag, context, false);
				}
			}

			// The version bookkeeping values (previous version key, version key, sequence) are
			// copied from the entity when set and are never loaded.
			if (context.ShouldSerialize("previousVersion"))
			{
				if (obj.PreviousVersionKey.HasValue)
				{
					context.JsonContext.WritePropertyUtil(w, "previousVersion", obj.PreviousVersionKey, context, false);
				}
			}

			if (context.ShouldSerialize("version"))
			{
				if (obj.VersionKey.HasValue)
				{
					context.JsonContext.WritePropertyUtil(w, "version", obj.VersionKey, context, false);
				}
			}

			if (context.ShouldSerialize("sequence"))
			{
				if (obj.VersionSequence.HasValue)
				{
					context.JsonContext.WritePropertyUtil(w, "sequence", obj.VersionSequence, context, false);
				}
			}

			// CreationTime is written without any presence check, unlike obsoletionTimeModel
			// below, so it appears whenever it is selected.
			if (context.ShouldSerialize("creationTimeModel"))
			{
				context.JsonContext.WritePropertyUtil(w, "creationTimeModel", obj.CreationTime, context, false);
			}

			// The plain time properties carry the XML string forms, CreationTimeXml and
			// ObsoletionTimeXml, and are skipped when those strings are null.
			if (context.ShouldSerialize("creationTime"))
			{
				if (obj.CreationTimeXml != null)
				{
					context.JsonContext.WritePropertyUtil(w, "creationTime", obj.CreationTimeXml, context, false);
				}
			}

			if (context.ShouldSerialize("obsoletionTimeModel"))
			{
				if (obj.ObsoletionTime.HasValue)
				{
					context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", obj.ObsoletionTime, context, false);
				}
			}

			if (context.ShouldSerialize("obsoletionTime"))
			{
				if (obj.ObsoletionTimeXml != null)
				{
					context.JsonContext.WritePropertyUtil(w, "obsoletionTime", obj.ObsoletionTimeXml, context, false);
				}
			}

			// Creator and obsoleter provenance use the load-or-miss flow with SecurityProvenance.
			// Both "Model" forms are emitted before either key form.
			if (context.ShouldSerialize("createdByModel"))
			{
				if (obj.CreatedBy != null)
				{
					context.JsonContext.WritePropertyUtil(w, "createdByModel", obj.CreatedBy, context, false);
				}
				else if (obj.CreatedByKey.HasValue)
				{
					if (context.ShouldForceLoad("createdByModel", obj.Key))
					{
						var forcedLoad = obj.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("CreatedBy", false, null);
						if (forcedLoad != null)
						{
							obj.CreatedBy = forcedLoad;
							context.JsonContext.WritePropertyUtil(w, "createdByModel", obj.CreatedBy, context, false);
						}
						else
						{
							context.RegisterMissTarget("createdByModel", obj.Key.GetValueOrDefault());
						}
					}
				}
			}

			if (context.ShouldSerialize("obsoletedByModel"))
			{
				if (obj.ObsoletedBy != null)
				{
					context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", obj.ObsoletedBy, context, false);
				}
				else if (obj.ObsoletedByKey.HasValue)
				{
					if (context.ShouldForceLoad("obsoletedByModel", obj.Key))
					{
						var forcedLoad = obj.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("ObsoletedBy", false, null);
						if (forcedLoad != null)
						{
							obj.ObsoletedBy = forcedLoad;
							context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", obj.ObsoletedBy, context, false);
						}
						else
						{
							context.RegisterMissTarget("obsoletedByModel", obj.Key.GetValueOrDefault());
						}
					}
				}
			}

			// The provenance keys are written only when set and are never loaded.
			if (context.ShouldSerialize("createdBy"))
			{
				if (obj.CreatedByKey.HasValue)
				{
					context.JsonContext.WritePropertyUtil(w, "createdBy", obj.CreatedByKey, context, false);
				}
			}

			if (context.ShouldSerialize("obsoletedBy"))
			{
				if (obj.ObsoletedByKey.HasValue)
				{
					context.JsonContext.WritePropertyUtil(w, "obsoletedBy", obj.ObsoletedByKey, context, false);
				}
			}

			// "id" carries obj.Key, the same value passed to ShouldForceLoad and
			// RegisterMissTarget above. Because it is written near the end, any forced loads and
			// misses for this entity have already happened by the time it appears.
			if (context.ShouldSerialize("id"))
			{
				if (obj.Key.HasValue)
				{
					context.JsonContext.WritePropertyUtil(w, "id", obj.Key, context, false);
				}
			}

			if (context.ShouldSerialize("operation"))
			{
				// BatchOperation is written whenever selected, with no presence check.
				context.JsonContext.WritePropertyUtil(w, "operation", obj.BatchOperation, context, false);
			}
		}

		/// <summary>
		/// Deserialize the data from JSON to view models.
		/// </summary>
		public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
		{
			// Properties absent from the JSON, or read back as null, keep whatever value the
			// ApplicationEntity constructor gave them.
			var retVal = new ApplicationEntity();

			// preserveTo is the reader depth at which this object's closing brace will appear. The
			// loop returns only on an EndObject at exactly that depth.
			var preserveTo = r.Depth;
			// When the reader starts on the opening brace, that brace's depth is the target. When
			// it starts inside the object, as when another formatter has read a "$type" value and
			// delegated here, the reader is one level deeper, so the target drops by one. For
			// example, for a root object at depth 0 whose "$type" value sits at depth 1, the
			// delegated call computes 1 − 1 = 0 and stops at the root's closing brace.
			if (r.TokenType != JsonToken.StartObject)
			{
				preserveTo--;
			}
			// fValue is shared by every case and overwritten on each property, so it carries no
			// meaning from one case to the next.
			Object fValue = null;
			// Each iteration expects the reader on a property name, because every case consumes
			// the whole value. Any other token, such as an EndObject at a different depth, throws
			// JsonSerializationException.
			while (r.Read())
			{
				if (r.TokenType == JsonToken.PropertyName)
				{
					// Names are matched exactly and case-sensitively; anything not listed goes to
					// the default branch.
					switch (r.Value as String)
					{
						// ReadAsString advances onto the "$type" value, and m_binder resolves it
						// under a fixed assembly name. For a different type, the rest of this
						// object is read by that type's formatter and its result returned, so only
						// properties after "$type" reach the returned object; putting "$type"
						// first keeps them all. For ApplicationEntity itself, reading continues
						// here.
						case "$type":
							var typeHint = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
							if (typeHint != typeof(ApplicationEntity))
							{
								// The delegated formatter starts with the reader on the "$type"
								// value, which is the mid-object case that the preserveTo
								// adjustment handles.
								return (ApplicationEntity)context.JsonContext.GetFormatter(typeHint).Deserialize(r, typeHint, context);
							}
							break;
						case "securityApplicationModel":
							// r.Read moves from the property name onto its value before
							// ReadElementUtil reads it. Each case builds a child
							// JsonSerializationContext from the JSON name, the shared JsonContext,
							// retVal as the owning object and the current context as parent.
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityApplication), new JsonSerializationContext("securityApplicationModel", context.JsonContext, retVal, context));
							// A null result leaves the entity's property as it was instead of
							// assigning null.
							if (fValue != null)
							{
								retVal.SecurityApplication = (TormeRo.Core.Model.Security.SecurityApplication)fValue;
							}
							break;
						case "securityApplication":
							r.Read();
							// Keys are read as Guid?, and the cast unboxes the returned object
							// back into a nullable Guid.
							fValue = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("securityApplication", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.SecurityApplicationKey = (System.Guid?)fValue;
							}
							break;
						case "softwareName":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("softwareName", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.SoftwareName = (System.String)fValue;
							}
							break;
						case "vendorName":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("vendorName", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.VendorName = (System.String)fValue;
							}
							break;
						case "versionName":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("versionName", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.VersionName = (System.String)fValue;
							}
							break;
						case "address":
							r.Read();
							// Collections are read as a List of the element type and assigned
							// whole, replacing any list the entity already held.
							fValue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Entities.EntityAddress>), new JsonSerializationContext("address", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.Addresses = (List<TormeRo.Core.Model.Entities.EntityAddress>)fValue;
							}
							break;
						case "classConceptModel":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("classConceptModel", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.ClassConcept = (TormeRo.Core.Model.DataTypes.Concept)fValue;
							}
							break;
						case "classConcept":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("classConcept", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.ClassConceptKey = (System.Guid?)fValue;
							}
							break;
						case "creationActModel":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Acts.Act), new JsonSerializationContext("creationActModel", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.CreationAct = (TormeRo.Core.Model.Acts.Act)fValue;
							}
							break;
						case "creationAct":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("creationAct", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.CreationActKey = (System.Guid?)fValue;
							}
							break;
						case "determinerConceptModel":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("determinerConceptModel", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.DeterminerConcept = (TormeRo.Core.Model.DataTypes.Concept)fValue;
							}
							break;
						case "determinerConcept":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("determinerConcept", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.DeterminerConceptKey = (System.Guid?)fValue;
							}
							break;
						case "extension":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.DataTypes.EntityExtension>), new JsonSerializationContext("extension", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.Extensions = (List<TormeRo.Core.Model.DataTypes.EntityExtension>)fValue;
							}
							break;
						case "identifier":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.DataTypes.EntityIdentifier>), new JsonSerializationContext("identifier", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.Identifiers = (List<TormeRo.Core.Model.DataTypes.EntityIdentifier>)fValue;
							}
							break;
						case "name":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Entities.EntityName>), new JsonSerializationContext("name", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.Names = (List<TormeRo.Core.Model.Entities.EntityName>)fValue;
							}
							break;
						case "note":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.DataTypes.EntityNote>), new JsonSerializationContext("note", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.Notes = (List<TormeRo.Core.Model.DataTypes.EntityNote>)fValue;
							}
							break;
						case "participation":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Acts.ActParticipation>), new JsonSerializationContext("participation", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.Participations = (List<TormeRo.Core.Model.Acts.ActParticipation>)fValue;
							}
							break;
						case "relationship":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Entities.EntityRelationship>), new JsonSerializationContext("relationship", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.Relationships = (List<TormeRo.Core.Model.Entities.EntityRelationship>)fValue;
							}
							break;
						case "statusConceptModel":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("statusConceptModel", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.StatusConcept = (TormeRo.Core.Model.DataTypes.Concept)fValue;
							}
							break;
						case "statusConcept":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("statusConcept", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.StatusConceptKey = (System.Guid?)fValue;
							}
							break;
						case "tag":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.DataTypes.EntityTag>), new JsonSerializationContext("tag", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.Tags = (List<TormeRo.Core.Model.DataTypes.EntityTag>)fValue;
							}
							break;
						case "telecom":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Entities.EntityTelecomAddress>), new JsonSerializationContext("telecom", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.Telecoms = (List<TormeRo.Core.Model.Entities.EntityTelecomAddress>)fValue;
							}
							break;
						case "template":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("template", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.TemplateKey = (System.Guid?)fValue;
							}
							break;
						case "templateModel":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.TemplateDefinition), new JsonSerializationContext("templateModel", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.Template = (TormeRo.Core.Model.DataTypes.TemplateDefinition)fValue;
							}
							break;
						case "typeConceptModel":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("typeConceptModel", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.TypeConcept = (TormeRo.Core.Model.DataTypes.Concept)fValue;
							}
							break;
						case "typeConcept":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("typeConcept", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.TypeConceptKey = (System.Guid?)fValue;
							}
							break;
						case "policy":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Security.SecurityPolicyInstance>), new JsonSerializationContext("policy", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.Policies = (List<TormeRo.Core.Model.Security.SecurityPolicyInstance>)fValue;
							}
							break;
						case "geo":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.GeoTag), new JsonSerializationContext("geo", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.GeoTag = (TormeRo.Core.Model.DataTypes.GeoTag)fValue;
							}
							break;
						case "previousVersion":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("previousVersion", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.PreviousVersionKey = (System.Guid?)fValue;
							}
							break;
						case "version":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("version", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.VersionKey = (System.Guid?)fValue;
							}
							break;
						case "sequence":
							r.Read();
							// The sequence is read as a nullable 64-bit integer and unboxed the
							// same way as the keys.
							fValue = context.JsonContext.ReadElementUtil(r, typeof(Int64?), new JsonSerializationContext("sequence", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.VersionSequence = (Int64?)fValue;
							}
							break;
						case "creationTimeModel":
							r.Read();
							// creationTimeModel is read as a non-nullable DateTimeOffset, while
							// obsoletionTimeModel below uses DateTimeOffset?; the boxed value
							// unboxes to either.
							fValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.CreationTime = (DateTimeOffset)fValue;
							}
							break;
						case "creationTime":
							r.Read();
							// If the JSON holds both "creationTime" and "creationTimeModel", both
							// setters run in the order the properties appear.
							fValue = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.CreationTimeXml = (System.String)fValue;
							}
							break;
						case "obsoletionTimeModel":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.ObsoletionTime = (DateTimeOffset?)fValue;
							}
							break;
						case "obsoletionTime":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(System.String), new JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.ObsoletionTimeXml = (System.String)fValue;
							}
							break;
						case "createdByModel":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.CreatedBy = (TormeRo.Core.Model.Security.SecurityProvenance)fValue;
							}
							break;
						case "obsoletedByModel":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.ObsoletedBy = (TormeRo.Core.Model.Security.SecurityProvenance)fValue;
							}
							break;
						case "createdBy":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.CreatedByKey = (System.Guid?)fValue;
							}
							break;
						case "obsoletedBy":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.ObsoletedByKey = (System.Guid?)fValue;
							}
							break;
						case "id":
							r.Read();
							fValue = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								// "id" sets Key, the value Serialize later uses for forced loads
								// and miss records.
								retVal.Key = (System.Guid?)fValue;
							}
							break;
						case "operation":
							r.Read();
							// The operation value is read as BatchOperationType and unboxed into
							// the entity's BatchOperation.
							fValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
							if (fValue != null)
							{
								retVal.BatchOperation = (TormeRo.Core.Model.DataTypes.BatchOperationType)fValue;
							}
							break;
						default:
							// Skip on a property name passes over the name and its whole value,
							// including nested objects or arrays, so unknown properties are
							// ignored rather than rejected.
							r.Skip();
							break;
					}
				}
				else if (r.TokenType == JsonToken.EndObject && r.Depth == preserveTo)
					return retVal;
				else
					throw new JsonSerializationException("JSON in invalid state");
			}
			// Reached only when the reader runs out of tokens before the closing brace at
			// preserveTo; the partly filled entity is returned rather than an error being raised.
			return retVal;
		}

		/// <summary>
		/// Convert simple value.
		/// </summary>
		public object FromSimpleValue(object o)
		{
			// Returns null whatever it is given, so no simple value is accepted for this type.
			return null;
		}

		/// <summary>
		/// Get simple value.
		/// </summary>
		public object GetSimpleValue(object o)
		{
			// Like FromSimpleValue, returns null for any input, so no simple value is produced for
			// this type.
			return null;
		}
	}
}
