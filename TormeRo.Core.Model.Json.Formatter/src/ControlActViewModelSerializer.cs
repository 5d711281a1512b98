/*
 * Converts ControlAct model objects to and from JSON, one named property at a time. Serialize
 * checks each property against the context, writes plain keys when they are set, and writes
 * embedded models when they are already loaded or can be force-loaded. A force-loaded value is
 * stored back onto the instance, so serializing the same object again reuses it. Deserialize
 * builds a new ControlAct and reads property names until it reaches the closing brace at its
 * starting depth, filling matching fields as it goes. If a $type names a different type, the rest
 * of the object is handed to that type's formatter, resolved through the shared binder field.
 */
#pragma warning disable
using Newtonsoft.Json;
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
	/// The formatter keeps no per-call state of its own: every choice about which properties to
	/// write, load or read comes from the JsonSerializationContext passed to each call, and the
	/// only field is the binder used for $type lookups.
	/// </summary>
	[ExcludeFromCodeCoverage()]
	public class ControlActViewModelSerializer : IJsonViewModelTypeFormatter
	{
		/// <summary>
		/// Reports ControlAct as the model type this formatter handles, which is also the type
		/// Deserialize constructs when no $type redirects it.
		/// </summary>
		public Type HandlesType
		{
			get
			{
				return typeof(TormeRo.Core.Model.Acts.ControlAct);
			}
		}
		/// <summary>
		/// Writes only property name and value pairs through WritePropertyUtil and never writes a
		/// start or end object token, so the caller must open the JSON object before this call and
		/// close it afterwards. Every block first asks ShouldSerialize, so the context decides
		/// which names appear. The JSON names used here are the same strings Deserialize switches
		/// on, which keeps the two directions in step when a property is added or renamed.
		/// </summary>
		public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
		{
			// The null check comes before the cast so that the error message built in the catch
			// block can safely call o.GetType().
			if (o == null)
				throw new ArgumentNullException(nameof(o));
			TormeRo.Core.Model.Acts.ControlAct instance = null;
			// A failed cast is rethrown as an ArgumentException naming the actual and the expected
			// type, with the cast error kept as the inner exception; an object of a class derived
			// from ControlAct passes the cast and is written with these same properties.
			try
			{
				instance = (TormeRo.Core.Model.Acts.ControlAct)o;
			}
			catch (Exception e)
			{
				throw new ArgumentException(String.Format("Invalid type {0} provided, expected {1}", o.GetType(), typeof(TormeRo.Core.Model.Acts.ControlAct)), e);
			}
			// IsNegated is a plain bool, so it is written whenever it is requested, false
			// included, with no HasValue check like the key properties below.
			if (context.ShouldSerialize("isNegated"))
				context.JsonContext.WritePropertyUtil(w, "isNegated", instance.IsNegated, context, false);
			// Key properties such as this one are written only when the nullable key has a value;
			// a null key leaves the property out entirely instead of writing a JSON null.
			if (context.ShouldSerialize("template"))
			{
				if (instance.TemplateKey.HasValue)
					context.JsonContext.WritePropertyUtil(w, "template", instance.TemplateKey, context, false);
			}
			// Embedded-model pattern, repeated for each concept and for the creator and obsoleter
			// below. An already loaded object is written as is. Otherwise, only when the matching
			// key is set and the context asks to force-load this name for this act, the object is
			// loaded, assigned back onto the instance and written. A load that returns null is
			// recorded with RegisterMissTarget under the act's key and nothing is written. With no
			// key, or no force-load, the property is silently left out.
			if (context.ShouldSerialize("templateModel"))
			{
				if (instance.Template == null)
				{
					if (instance.TemplateKey.HasValue && context.ShouldForceLoad("templateModel", instance.Key))
					{
						// LoadProperty is given the model property name, Template, not the JSON
						// name templateModel; in every load call in this method the string is the
						// model property name.
						var result = instance.LoadProperty<TormeRo.Core.Model.DataTypes.TemplateDefinition>("Template");
						if (result != null)
						{
							// Assigning the loaded value changes the instance being serialized, so
							// a later Serialize of the same object takes the else branch and
							// writes the cached object without loading again.
							instance.Template = result;
							context.JsonContext.WritePropertyUtil(w, "templateModel", instance.Template, context, false);
						}
						else context.RegisterMissTarget("templateModel", instance.Key.GetValueOrDefault());
					}
				}
				else context.JsonContext.WritePropertyUtil(w, "templateModel", instance.Template, context, false);
			}
			// The three act times are written from their Xml string forms; a null string leaves
			// the property out, and Deserialize reads them back as strings into the same Xml
			// properties.
			if (context.ShouldSerialize("actTime"))
			{
				if (instance.ActTimeXml != null)
					context.JsonContext.WritePropertyUtil(w, "actTime", instance.ActTimeXml, context, false);
			}
			if (context.ShouldSerialize("startTime"))
			{
				if (instance.StartTimeXml != null)
					context.JsonContext.WritePropertyUtil(w, "startTime", instance.StartTimeXml, context, false);
			}
			if (context.ShouldSerialize("stopTime"))
			{
				if (instance.StopTimeXml != null)
					context.JsonContext.WritePropertyUtil(w, "stopTime", instance.StopTimeXml, context, false);
			}
			if (context.ShouldSerialize("classConcept"))
			{
				if (instance.ClassConceptKey.HasValue)
					context.JsonContext.WritePropertyUtil(w, "classConcept", instance.ClassConceptKey, context, false);
			}
			if (context.ShouldSerialize("moodConcept"))
			{
				if (instance.MoodConceptKey.HasValue)
					context.JsonContext.WritePropertyUtil(w, "moodConcept", instance.MoodConceptKey, context, false);
			}
			if (context.ShouldSerialize("reasonConcept"))
			{
				if (instance.ReasonConceptKey.HasValue)
					context.JsonContext.WritePropertyUtil(w, "reasonConcept", instance.ReasonConceptKey, context, false);
			}
			if (context.ShouldSerialize("obsoletionReason"))
			{
				if (instance.ObsoletionReasonKey.HasValue)
					context.JsonContext.WritePropertyUtil(w, "obsoletionReason", instance.ObsoletionReasonKey, context, false);
			}
			if (context.ShouldSerialize("statusConcept"))
			{
				if (instance.StatusConceptKey.HasValue)
					context.JsonContext.WritePropertyUtil(w, "statusConcept", instance.StatusConceptKey, context, false);
			}
			if (context.ShouldSerialize("typeConcept"))
			{
				if (instance.TypeConceptKey.HasValue)
					context.JsonContext.WritePropertyUtil(w, "typeConcept", instance.TypeConceptKey, context, false);
			}
			// Same load-or-skip logic as templateModel: the foreign key checked is
			// ClassConceptKey, while ShouldForceLoad and RegisterMissTarget receive the act's own
			// Key, so the force-load decision and any recorded miss are tied to the act rather
			// than to the concept.
			if (context.ShouldSerialize("classConceptModel"))
			{
				if (instance.ClassConcept == null)
				{
					if (instance.ClassConceptKey.HasValue && context.ShouldForceLoad("classConceptModel", instance.Key))
					{
						var result = instance.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("ClassConcept");
						if (result != null)
						{
							instance.ClassConcept = result;
							context.JsonContext.WritePropertyUtil(w, "classConceptModel", instance.ClassConcept, context, false);
						}
						else context.RegisterMissTarget("classConceptModel", instance.Key.GetValueOrDefault());
					}
				}
				else context.JsonContext.WritePropertyUtil(w, "classConceptModel", instance.ClassConcept, context, false);
			}
			// Mood concept follows the same pattern, guarded by MoodConceptKey and loaded through
			// the MoodConcept property name.
			if (context.ShouldSerialize("moodConceptModel"))
			{
				if (instance.MoodConcept == null)
				{
					if (instance.MoodConceptKey.HasValue && context.ShouldForceLoad("moodConceptModel", instance.Key))
					{
						var result = instance.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("MoodConcept");
						if (result != null)
						{
							instance.MoodConcept = result;
							context.JsonContext.WritePropertyUtil(w, "moodConceptModel", instance.MoodConcept, context, false);
						}
						else context.RegisterMissTarget("moodConceptModel", instance.Key.GetValueOrDefault());
					}
				}
				else context.JsonContext.WritePropertyUtil(w, "moodConceptModel", instance.MoodConcept, context, false);
			}
			// Reason concept follows the same pattern, guarded by ReasonConceptKey and loaded
			// through the ReasonConcept property name.
			if (context.ShouldSerialize("reasonConceptModel"))
			{
				if (instance.ReasonConcept == null)
				{
					if (instance.ReasonConceptKey.HasValue && context.ShouldForceLoad("reasonConceptModel", instance.Key))
					{
						var result = instance.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("ReasonConcept");
						if (result != null)
						{
							instance.ReasonConcept = result;
							context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", instance.ReasonConcept, context, false);
						}
						else context.RegisterMissTarget("reasonConceptModel", instance.Key.GetValueOrDefault());
					}
				}
				else context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", instance.ReasonConcept, context, false);
			}
			// The JSON names obsoletionReason and obsoletionReasonModel map to ObsoletionReasonKey
			// and ObsoletionReasonConcept; the load uses the model name ObsoletionReasonConcept,
			// which differs from both JSON names.
			if (context.ShouldSerialize("obsoletionReasonModel"))
			{
				if (instance.ObsoletionReasonConcept == null)
				{
					if (instance.ObsoletionReasonKey.HasValue && context.ShouldForceLoad("obsoletionReasonModel", instance.Key))
					{
						var result = instance.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("ObsoletionReasonConcept");
						if (result != null)
						{
							instance.ObsoletionReasonConcept = result;
							context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", instance.ObsoletionReasonConcept, context, false);
						}
						else context.RegisterMissTarget("obsoletionReasonModel", instance.Key.GetValueOrDefault());
					}
				}
				else context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", instance.ObsoletionReasonConcept, context, false);
			}
			// Status concept follows the same pattern, guarded by StatusConceptKey and loaded
			// through the StatusConcept property name.
			if (context.ShouldSerialize("statusConceptModel"))
			{
				if (instance.StatusConcept == null)
				{
					if (instance.StatusConceptKey.HasValue && context.ShouldForceLoad("statusConceptModel", instance.Key))
					{
						var result = instance.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("StatusConcept");
						if (result != null)
						{
							instance.StatusConcept = result;
							context.JsonContext.WritePropertyUtil(w, "statusConceptModel", instance.StatusConcept, context, false);
						}
						else context.RegisterMissTarget("statusConceptModel", instance.Key.GetValueOrDefault());
					}
				}
				else context.JsonContext.WritePropertyUtil(w, "statusConceptModel", instance.StatusConcept, context, false);
			}
			// Type concept follows the same pattern, guarded by TypeConceptKey and loaded through
			// the TypeConcept property name.
			if (context.ShouldSerialize("typeConceptModel"))
			{
				if (instance.TypeConcept == null)
				{
					if (instance.TypeConceptKey.HasValue && context.ShouldForceLoad("typeConceptModel", instance.Key))
					{
						var result = instance.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("TypeConcept");
						if (result != null)
						{
							instance.TypeConcept = result;
							context.JsonContext.WritePropertyUtil(w, "typeConceptModel", instance.TypeConcept, context, false);
						}
						else context.RegisterMissTarget("typeConceptModel", instance.Key.GetValueOrDefault());
					}
				}
				else context.JsonContext.WritePropertyUtil(w, "typeConceptModel", instance.TypeConcept, context, false);
			}
			// Collection pattern, repeated for relationships, policies, extensions, notes, tags,
			// protocols and participations. A null or empty list counts as not loaded. A load is
			// tried only when the act has a Key and the context force-loads this name. Only a
			// non-empty result is stored on the instance and written; an empty result registers a
			// miss. As a result, an empty collection is never written as an empty JSON array.
			if (context.ShouldSerialize("identifier"))
			{
				if (instance.Identifiers == null || instance.Identifiers.Count == 0)
				{
					// Unlike the single-object blocks, the collection blocks test the act's own
					// Key and pass Key.Value, because there is no separate foreign key to check
					// before loading the list.
					if (instance.Key.HasValue && context.ShouldForceLoad("identifier", instance.Key.Value))
					{
						// ToList materializes the load once, so the Count test and the assignment
						// below both see the same items; an empty list from a load is discarded
						// rather than stored.
						var result = instance.LoadCollection<TormeRo.Core.Model.DataTypes.ActIdentifier>("Identifiers").ToList();
						if (result.Count > 0)
						{
							// Replacing the collection on the instance means a second Serialize of
							// the same object finds a non-empty list and writes it without loading
							// again.
							instance.Identifiers = result;
							context.JsonContext.WritePropertyUtil(w, "identifier", instance.Identifiers, context, false);
						}
						else context.RegisterMissTarget("identifier", instance.Key.GetValueOrDefault());
					}
				}
				else context.JsonContext.WritePropertyUtil(w, "identifier", instance.Identifiers, context, false);
			}
			// Relationships use the collection pattern, loading by the model name Relationships
			// when the list is null or empty.
			if (context.ShouldSerialize("relationship"))
			{
				if (instance.Relationships == null || instance.Relationships.Count == 0)
				{
					if (instance.Key.HasValue && context.ShouldForceLoad("relationship", instance.Key.Value))
					{
						var result = instance.LoadCollection<TormeRo.Core.Model.Acts.ActRelationship>("Relationships").ToList();
						if (result.Count > 0)
						{
							instance.Relationships = result;
							context.JsonContext.WritePropertyUtil(w, "relationship", instance.Relationships, context, false);
						}
						else context.RegisterMissTarget("relationship", instance.Key.GetValueOrDefault());
					}
				}
				else context.JsonContext.WritePropertyUtil(w, "relationship", instance.Relationships, context, false);
			}
			// Security policies use the collection pattern, loading by the model name Policies
			// when the list is null or empty.
			if (context.ShouldSerialize("policy"))
			{
				if (instance.Policies == null || instance.Policies.Count == 0)
				{
					if (instance.Key.HasValue && context.ShouldForceLoad("policy", instance.Key.Value))
					{
						var result = instance.LoadCollection<TormeRo.Core.Model.Security.SecurityPolicyInstance>("Policies").ToList();
						if (result.Count > 0)
						{
							instance.Policies = result;
							context.JsonContext.WritePropertyUtil(w, "policy", instance.Policies, context, false);
						}
						else context.RegisterMissTarget("policy", instance.Key.GetValueOrDefault());
					}
				}
				else context.JsonContext.WritePropertyUtil(w, "policy", instance.Policies, context, false);
			}
			// Extensions use the collection pattern, loading by the model name Extensions when the
			// list is null or empty.
			if (context.ShouldSerialize("extension"))
			{
				if (instance.Extensions == null || instance.Extensions.Count == 0)
				{
					if (instance.Key.HasValue && context.ShouldForceLoad("extension", instance.Key.Value))
					{
						var result = instance.LoadCollection<TormeRo.Core.Model.DataTypes.ActExtension>("Extensions").ToList();
						if (result.Count > 0)
						{
							instance.Extensions = result;
							context.JsonContext.WritePropertyUtil(w, "extension", instance.Extensions, context, false);
						}
						else context.RegisterMissTarget("extension", instance.Key.GetValueOrDefault());
					}
				}
				else context.JsonContext.WritePropertyUtil(w, "extension", instance.Extensions, context, false);
			}
			// Notes use the collection pattern, loading by the model name Notes when the list is
			// null or empty.
			if (context.ShouldSerialize("note"))
			{
				if (instance.Notes == null || instance.Notes.Count == 0)
				{
					if (instance.Key.HasValue && context.ShouldForceLoad("note", instance.Key.Value))
					{
						var result = instance.LoadCollection<TormeRo.Core.Model.DataTypes.ActNote>("Notes").ToList();
						if (result.Count > 0)
						{
							instance.Notes = result;
							context.JsonContext.WritePropertyUtil(w, "note", instance.Notes, context, false);
						}
						else context.RegisterMissTarget("note", instance.Key.GetValueOrDefault());
					}
				}
				else context.JsonContext.WritePropertyUtil(w, "note", instance.Notes, context, false);
			}
			// Tags use the collection pattern, loading by the model name Tags when the list is
			// null or empty.
			if (context.ShouldSerialize("tag"))
			{
				if (instance.Tags == null || instance.Tags.Count == 0)
				{
					if (instance.Key.HasValue && context.ShouldForceLoad("tag", instance.Key.Value))
					{
						var result = instance.LoadCollection<TormeRo.Core.Model.DataTypes.ActTag>("Tags").ToList();
						if (result.Count > 0)
						{
							instance.Tags = result;
							context.JsonContext.WritePropertyUtil(w, "tag", instance.Tags, context, false);
						}
						else context.RegisterMissTarget("tag", instance.Key.GetValueOrDefault());
					}
				}
				else context.JsonContext.WritePropertyUtil(w, "tag", instance.Tags, context, false);
			}
			// Protocols use the collection pattern, loading by the model name Protocols when the
			// list is null or empty.
			if (context.ShouldSerialize("protocol"))
			{
				if (instance.Protocols == null || instance.Protocols.Count == 0)
				{
					if (instance.Key.HasValue && context.ShouldForceLoad("protocol", instance.Key.Value))
					{
						var result = instance.LoadCollection<TormeRo.Core.Model.Acts.ActProtocol>("Protocols").ToList();
						if (result.Count > 0)
						{
							instance.Protocols = result;
							context.JsonContext.WritePropertyUtil(w, "protocol", instance.Protocols, context, false);
						}
						else context.RegisterMissTarget("protocol", instance.Key.GetValueOrDefault());
					}
				}
				else context.JsonContext.WritePropertyUtil(w, "protocol", instance.Protocols, context, false);
			}
			// Participations use the collection pattern, loading by the model name Participations
			// when the list is null or empty.
			if (context.ShouldSerialize("participation"))
			{
				if (instance.Participations == null || instance.Participations.Count == 0)
				{
					if (instance.Key.HasValue && context.ShouldForceLoad("participation", instance.Key.Value))
					{
						var result = instance.LoadCollection<TormeRo.Core.Model.Acts.ActParticipation>("Participations").ToList();
						if (result.Count > 0)
						{
							instance.Participations = result;
							context.JsonContext.WritePropertyUtil(w, "participation", instance.Participations, context, false);
						}
						else context.RegisterMissTarget("participation", instance.Key.GetValueOrDefault());
					}
				}
				else context.JsonContext.WritePropertyUtil(w, "participation", instance.Participations, context, false);
			}
			// The geo tag is written as an embedded object only when one is present; unlike the
			// other models it is never loaded on demand.
			if (context.ShouldSerialize("geo"))
			{
				if (instance.GeoTag != null)
					context.JsonContext.WritePropertyUtil(w, "geo", instance.GeoTag, context, false);
			}
			// Version keys are written only when set; Deserialize reads previousVersion and
			// version back as nullable Guids.
			if (context.ShouldSerialize("previousVersion"))
			{
				if (instance.PreviousVersionKey.HasValue)
					context.JsonContext.WritePropertyUtil(w, "previousVersion", instance.PreviousVersionKey, context, false);
			}
			if (context.ShouldSerialize("version"))
			{
				if (instance.VersionKey.HasValue)
					context.JsonContext.WritePropertyUtil(w, "version", instance.VersionKey, context, false);
			}
			// VersionSequence is a nullable Int64 and is written only when it has a value;
			// Deserialize reads it back as Int64?.
			if (context.ShouldSerialize("sequence"))
			{
				if (instance.VersionSequence.HasValue)
					context.JsonContext.WritePropertyUtil(w, "sequence", instance.VersionSequence, context, false);
			}
			// CreationTime is written as its DateTimeOffset value with no null check, while
			// creationTime below carries the Xml string form, so both can appear in the same
			// output.
			if (context.ShouldSerialize("creationTimeModel"))
				context.JsonContext.WritePropertyUtil(w, "creationTimeModel", instance.CreationTime, context, false);
			if (context.ShouldSerialize("creationTime"))
			{
				if (instance.CreationTimeXml != null)
					context.JsonContext.WritePropertyUtil(w, "creationTime", instance.CreationTimeXml, context, false);
			}
			// ObsoletionTime is nullable, so unlike the creation time it is written only when set.
			if (context.ShouldSerialize("obsoletionTimeModel"))
			{
				if (instance.ObsoletionTime.HasValue)
					context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", instance.ObsoletionTime, context, false);
			}
			if (context.ShouldSerialize("obsoletionTime"))
			{
				if (instance.ObsoletionTimeXml != null)
					context.JsonContext.WritePropertyUtil(w, "obsoletionTime", instance.ObsoletionTimeXml, context, false);
			}
			// Creator provenance follows the embedded-model pattern, guarded by CreatedByKey and
			// loaded as a SecurityProvenance through the CreatedBy property name.
			if (context.ShouldSerialize("createdByModel"))
			{
				if (instance.CreatedBy == null)
				{
					if (instance.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", instance.Key))
					{
						var result = instance.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("CreatedBy");
						if (result != null)
						{
							instance.CreatedBy = result;
							context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false);
						}
						else context.RegisterMissTarget("createdByModel", instance.Key.GetValueOrDefault());
					}
				}
				else context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false);
			}
			// Obsoleter provenance follows the embedded-model pattern, guarded by ObsoletedByKey
			// and loaded through the ObsoletedBy property name.
			if (context.ShouldSerialize("obsoletedByModel"))
			{
				if (instance.ObsoletedBy == null)
				{
					if (instance.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", instance.Key))
					{
						var result = instance.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("ObsoletedBy");
						if (result != null)
						{
							instance.ObsoletedBy = result;
							context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false);
						}
						else context.RegisterMissTarget("obsoletedByModel", instance.Key.GetValueOrDefault());
					}
				}
				else context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false);
			}
			// The plain creator and obsoleter keys are written after their model forms, each only
			// when the key has a value.
			if (context.ShouldSerialize("createdBy"))
			{
				if (instance.CreatedByKey.HasValue)
					context.JsonContext.WritePropertyUtil(w, "createdBy", instance.CreatedByKey, context, false);
			}
			if (context.ShouldSerialize("obsoletedBy"))
			{
				if (instance.ObsoletedByKey.HasValue)
					context.JsonContext.WritePropertyUtil(w, "obsoletedBy", instance.ObsoletedByKey, context, false);
			}
			// The act's own key is written late in the property order; Deserialize matches
			// properties by name in any order, so this placement does not affect reading the
			// output back.
			if (context.ShouldSerialize("id"))
			{
				if (instance.Key.HasValue)
					context.JsonContext.WritePropertyUtil(w, "id", instance.Key, context, false);
			}
			// BatchOperation is written whenever requested, with no presence check, and
			// Deserialize reads it back as a BatchOperationType.
			if (context.ShouldSerialize("operation"))
				context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation, context, false);
		}
		/// <summary>
		/// Reads one JSON object into a new ControlAct. The asType argument is not consulted here;
		/// the type built is ControlAct unless a $type property redirects the read to another
		/// formatter.
		/// </summary>
		public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
		{
			// retVal is typed as Object and each field is set through a cast to the Act base
			// class, so every property assigned below belongs to Act rather than to ControlAct
			// alone.
			Object retVal = new TormeRo.Core.Model.Acts.ControlAct();
			// The loop ends on the EndObject whose depth equals _startDepth. In Json.NET an
			// object's braces sit one level above its property names. For example, if the reader
			// is on the StartObject at depth 1, _startDepth stays 1. If it is already on a
			// property name at depth 2, _startDepth drops to 1, and nested objects closing at
			// depth 2 or deeper do not end the loop.
			var _startDepth = r.Depth;
			if (r.TokenType != JsonToken.StartObject)
				_startDepth--;
			// Scratch holder for each converted value, reused by every case and checked for null
			// before assignment.
			Object retValue = null;
			// Each token reached here must be either a property name, handled by the switch, or
			// the closing brace at the starting depth; any other token throws
			// JsonSerializationException. The loop therefore relies on each case leaving the
			// reader on the last token of its value.
			while (r.Read())
			{
				if (r.TokenType == JsonToken.PropertyName)
				{
					switch (r.Value as String)
					{
						// A $type property selects the concrete model type; ReadAsString advances
						// the reader onto its string value before binding.
						case "$type":
							// The type name from the JSON is resolved through the shared binder
							// together with the fixed assembly name string given here.
							Type objectT = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
							// When the bound type is ControlAct itself, reading continues in this
							// method. Otherwise the rest of the object is read by that type's
							// formatter, and its result is returned after a cast to ControlAct.
							// Any fields already set on retVal are dropped.
							if (objectT != typeof(TormeRo.Core.Model.Acts.ControlAct))
								return (TormeRo.Core.Model.Acts.ControlAct)context.JsonContext.GetFormatter(objectT).Deserialize(r, objectT, context);
							break;
						// Every named case follows the same steps. Read moves from the property
						// name onto its value. ReadElementUtil then converts the value using a
						// child context that names the property and the object being built. The
						// field is set only when the result is non-null, so a JSON null keeps the
						// new object's default.
						case "isNegated":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(bool), new JsonSerializationContext("isNegated", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).IsNegated = (bool)retValue;
							break;
						// Plain keys are read as nullable Guids and stored in the matching Key
						// property, independent of any embedded model read under the corresponding
						// Model name.
						case "template":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("template", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).TemplateKey = (Guid?)retValue;
							break;
						// Embedded models are converted as full objects through ReadElementUtil,
						// which receives retVal as the parent in its child context.
						case "templateModel":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.TemplateDefinition), new JsonSerializationContext("templateModel", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).Template = (TormeRo.Core.Model.DataTypes.TemplateDefinition)retValue;
							break;
						// Act times arrive as strings and are assigned to the Xml string
						// properties, mirroring how Serialize writes them.
						case "actTime":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("actTime", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).ActTimeXml = (String)retValue;
							break;
						case "startTime":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("startTime", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).StartTimeXml = (String)retValue;
							break;
						case "stopTime":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("stopTime", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).StopTimeXml = (String)retValue;
							break;
						// Concept keys for class, mood, reason, obsoletion reason, status and type
						// are each read as Guid? and assigned to their own Key property.
						case "classConcept":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("classConcept", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).ClassConceptKey = (Guid?)retValue;
							break;
						case "moodConcept":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("moodConcept", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).MoodConceptKey = (Guid?)retValue;
							break;
						case "reasonConcept":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("reasonConcept", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).ReasonConceptKey = (Guid?)retValue;
							break;
						case "obsoletionReason":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletionReason", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).ObsoletionReasonKey = (Guid?)retValue;
							break;
						case "statusConcept":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("statusConcept", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).StatusConceptKey = (Guid?)retValue;
							break;
						case "typeConcept":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("typeConcept", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).TypeConceptKey = (Guid?)retValue;
							break;
						// Each concept model is read as a Concept object and assigned to the
						// matching property on the Act base.
						case "classConceptModel":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("classConceptModel", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).ClassConcept = (TormeRo.Core.Model.DataTypes.Concept)retValue;
							break;
						case "moodConceptModel":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("moodConceptModel", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).MoodConcept = (TormeRo.Core.Model.DataTypes.Concept)retValue;
							break;
						case "reasonConceptModel":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("reasonConceptModel", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).ReasonConcept = (TormeRo.Core.Model.DataTypes.Concept)retValue;
							break;
						case "obsoletionReasonModel":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("obsoletionReasonModel", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).ObsoletionReasonConcept = (TormeRo.Core.Model.DataTypes.Concept)retValue;
							break;
						case "statusConceptModel":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("statusConceptModel", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).StatusConcept = (TormeRo.Core.Model.DataTypes.Concept)retValue;
							break;
						case "typeConceptModel":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("typeConceptModel", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).TypeConcept = (TormeRo.Core.Model.DataTypes.Concept)retValue;
							break;
						// Lists are read as List<T> of the element type and assigned whole,
						// replacing whatever list the new object started with.
						case "identifier":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.DataTypes.ActIdentifier>), new JsonSerializationContext("identifier", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).Identifiers = (List<TormeRo.Core.Model.DataTypes.ActIdentifier>)retValue;
							break;
						case "relationship":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Acts.ActRelationship>), new JsonSerializationContext("relationship", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).Relationships = (List<TormeRo.Core.Model.Acts.ActRelationship>)retValue;
							break;
						case "policy":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Security.SecurityPolicyInstance>), new JsonSerializationContext("policy", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).Policies = (List<TormeRo.Core.Model.Security.SecurityPolicyInstance>)retValue;
							break;
						case "extension":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.DataTypes.ActExtension>), new JsonSerializationContext("extension", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).Extensions = (List<TormeRo.Core.Model.DataTypes.ActExtension>)retValue;
							break;
						case "note":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.DataTypes.ActNote>), new JsonSerializationContext("note", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).Notes = (List<TormeRo.Core.Model.DataTypes.ActNote>)retValue;
							break;
						case "tag":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.DataTypes.ActTag>), new JsonSerializationContext("tag", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).Tags = (List<TormeRo.Core.Model.DataTypes.ActTag>)retValue;
							break;
						case "protocol":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Acts.ActProtocol>), new JsonSerializationContext("protocol", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).Protocols = (List<TormeRo.Core.Model.Acts.ActProtocol>)retValue;
							break;
						case "participation":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Acts.ActParticipation>), new JsonSerializationContext("participation", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).Participations = (List<TormeRo.Core.Model.Acts.ActParticipation>)retValue;
							break;
						// The geo tag is read as an embedded GeoTag object.
						case "geo":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.GeoTag), new JsonSerializationContext("geo", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).GeoTag = (TormeRo.Core.Model.DataTypes.GeoTag)retValue;
							break;
						case "previousVersion":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("previousVersion", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).PreviousVersionKey = (Guid?)retValue;
							break;
						case "version":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("version", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).VersionKey = (Guid?)retValue;
							break;
						// The version sequence is read as Int64?, matching the nullable type
						// Serialize writes.
						case "sequence":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(Int64?), new JsonSerializationContext("sequence", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).VersionSequence = (Int64?)retValue;
							break;
						// creationTimeModel is converted as a non-nullable DateTimeOffset; a null
						// result leaves CreationTime at the new object's default.
						case "creationTimeModel":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).CreationTime = (DateTimeOffset)retValue;
							break;
						// creationTime carries the string form and is stored in CreationTimeXml,
						// separately from the DateTimeOffset read under creationTimeModel.
						case "creationTime":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).CreationTimeXml = (String)retValue;
							break;
						// obsoletionTimeModel is read as a nullable DateTimeOffset, matching the
						// HasValue check Serialize applies to it.
						case "obsoletionTimeModel":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).ObsoletionTime = (DateTimeOffset?)retValue;
							break;
						case "obsoletionTime":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).ObsoletionTimeXml = (String)retValue;
							break;
						// Provenance models for the creator and obsoleter are read as
						// SecurityProvenance objects.
						case "createdByModel":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).CreatedBy = (TormeRo.Core.Model.Security.SecurityProvenance)retValue;
							break;
						case "obsoletedByModel":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).ObsoletedBy = (TormeRo.Core.Model.Security.SecurityProvenance)retValue;
							break;
						case "createdBy":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).CreatedByKey = (Guid?)retValue;
							break;
						case "obsoletedBy":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).ObsoletedByKey = (Guid?)retValue;
							break;
						// id sets the act's own Key, the same key Serialize uses for force-loading
						// and miss registration.
						case "id":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).Key = (Guid?)retValue;
							break;
						// The batch operation is read as the BatchOperationType enum and cast
						// directly.
						case "operation":
							r.Read();
							retValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
							if (retValue != null) ((TormeRo.Core.Model.Acts.Act)retVal).BatchOperation = (TormeRo.Core.Model.DataTypes.BatchOperationType)retValue;
							break;
						// Unknown names are passed to Skip, which in Json.NET moves past the
						// property's whole value, nested objects and arrays included, so
						// unrecognized fields are ignored rather than rejected.
						default:
							r.Skip();
							break;
					}
				}
				else if (r.TokenType == JsonToken.EndObject && r.Depth == _startDepth)
					return retVal;
				else throw new JsonSerializationException("JSON in invalid state");
			}
			// Reached only when the reader runs out of tokens before the closing brace at the
			// starting depth; the partly filled object is returned without an error.
			return retVal;
		}
		/// <summary>
		/// This formatter has no simple-value form: it returns null for any input.
		/// </summary>
		public object FromSimpleValue(object o)
		{
			return null;
		}
		/// <summary>
		/// One binder per formatter instance, created with the field initializer and used only by
		/// the $type case in Deserialize.
		/// </summary>
		private ModelSerializationBinder m_binder = new ModelSerializationBinder();
		/// <summary>
		/// Returns null for any input, the same as FromSimpleValue, so no ControlAct is reduced to
		/// a simple value.
		/// </summary>
		public object GetSimpleValue(object o)
		{
			return null;
		}
	}
}
#pragma warning restore
