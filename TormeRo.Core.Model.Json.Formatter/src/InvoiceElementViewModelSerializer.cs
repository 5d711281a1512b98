/*
 * Converts InvoiceElement objects to and from JSON for a formatter registry that picks a formatter
 * by HandlesType. Serialize walks a fixed sequence of properties, asks the context whether each
 * one is wanted, and writes keys, scalars, linked records and collections through
 * context.JsonContext.WritePropertyUtil. When a linked record or collection is absent it may load
 * it from the object itself. Deserialize reads one JSON object token by token, routes each
 * property name to ReadElementUtil with a child context whose owner is the new instance, and hands
 * the rest of the object to another formatter when "$type" names a different type. The binder
 * field is used only by Deserialize, and both simple-value conversions return null.
 */
using Newtonsoft.Json;
using TormeRo.Core;
using TormeRo.Core.Model;
using TormeRo.Core.Model.Acts;
using TormeRo.Core.Model.Collection;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.EntityLoader;
using TormeRo.Core.Model.Interfaces;
using TormeRo.Core.Model.Roles;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Serialization;

namespace TormeRo.Core.Model.Json.Formatter
{
	/// <summary>
	/// Represents a model serializer which serializes inheritance
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class InvoiceElementViewModelSerializer : IJsonViewModelTypeFormatter
		{

		// Binder
		ModelSerializationBinder m_binder = new ModelSerializationBinder();

		/// <summary>
		/// Gets the handles type
		/// </summary>
		public Type HandlesType => typeof(TormeRo.Core.Model.Acts.InvoiceElement);

		/// <summary>
		/// Serialize the specified object
		/// </summary>
		public void Serialize(Newtonsoft.Json.JsonWriter w, object o, JsonSerializationContext context)
		{
			// The null check has to come before the cast, because the catch block below calls
			// o.GetType(), which would itself throw on a null argument and hide the real cause.
			if (o == null)
				throw new ArgumentNullException(nameof(o));
			
			// Declared outside the try so that it stays in scope for every property block that
			// follows the cast.
			TormeRo.Core.Model.Acts.InvoiceElement data = null;
			// Only the cast is guarded. Exceptions raised later while writing or loading
			// properties pass to the caller unwrapped.
			try
			{
				// An explicit reference cast accepts InvoiceElement and any subclass of it. Any
				// other type raises InvalidCastException, which the catch turns into an
				// ArgumentException.
				data = (TormeRo.Core.Model.Acts.InvoiceElement)o;
			}
			catch(Exception e) {
				// The original exception is kept as the inner exception, and the message names
				// both the type that was received and the type that was expected.
				throw new ArgumentException($"Invalid type { o.GetType() } provided, expected { typeof(TormeRo.Core.Model.Acts.InvoiceElement) }", e);
			}
			// Every block consults ShouldSerialize first, so a context that filters fields can
			// drop any property. Key properties are written only when HasValue is true, so a null
			// key leaves the property out instead of writing null.
			if (context.ShouldSerialize("modifier"))
				if(data.ModifierKey.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "modifier", data.ModifierKey, context , false);
				
			
			// Linked-record pattern, repeated for every model property below. A record already on
			// the object is written as it is. Otherwise it is loaded only when its key is set and
			// the context asks for a forced load. A loaded record is stored back on data, so
			// serializing changes the object passed in. When the load returns null, the miss is
			// registered and the property is left out. GetValueOrDefault keeps an item without a
			// key of its own from throwing.
			if (context.ShouldSerialize("modifierModel"))
				if(data.Modifier == null)
				{
					// Here the nullable data.Key is passed to ShouldForceLoad as it is. The
					// collection blocks further down instead check data.Key.HasValue first and
					// pass .Value. A load is never tried when ModifierKey is empty, because there
					// would be nothing to look up.
					if(data.ModifierKey.HasValue && context.ShouldForceLoad("modifierModel", data.Key))
					{
						// LoadProperty takes the model property name ("Modifier"), not the JSON
						// name ("modifierModel"). Renaming the model property without changing
						// this string would break the load.
						var loaded = data.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("Modifier");
						if(loaded != null)
						{
							// The write below reads data.Modifier after this assignment, so the
							// JSON and the object hold the same record.
							data.Modifier = loaded;
							context.JsonContext.WritePropertyUtil(w, "modifierModel", data.Modifier, context, false);
						}
						else context.RegisterMissTarget("modifierModel", data.Key.GetValueOrDefault());
					}
					
				}
				else
					context.JsonContext.WritePropertyUtil(w, "modifierModel", data.Modifier, context, false);
			
			// Quantity and the two prices are nullable decimals. A missing value drops the
			// property instead of writing zero.
			if (context.ShouldSerialize("unitQty"))
				if(data.UnitQuantity.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "unitQty", data.UnitQuantity, context , false);
				
			
			// Nothing is derived here. unitPrice is written exactly as stored.
			if (context.ShouldSerialize("unitPrice"))
				if(data.UnitPrice.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "unitPrice", data.UnitPrice, context , false);
				
			
			// netPrice is written as stored and is not computed from unitQty and unitPrice. For
			// example, a quantity of 2 and a unit price of 5 still produce no netPrice when
			// NetPrice is null.
			if (context.ShouldSerialize("netPrice"))
				if(data.NetPrice.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "netPrice", data.NetPrice, context , false);
				
			
			// The key and its model counterpart (next block) are independent. Both, either or
			// neither can appear in the output.
			if (context.ShouldSerialize("currency"))
				if(data.CurrencyKey.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "currency", data.CurrencyKey, context , false);
				
			
			// Same linked-record handling as modifierModel, keyed on CurrencyKey and loading the
			// "Currency" property as a Concept.
			if (context.ShouldSerialize("currencyModel"))
				if(data.Currency == null)
				{
					if(data.CurrencyKey.HasValue && context.ShouldForceLoad("currencyModel", data.Key))
					{
						var loaded = data.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("Currency");
						if(loaded != null)
						{
							data.Currency = loaded;
							context.JsonContext.WritePropertyUtil(w, "currencyModel", data.Currency, context, false);
						}
						else context.RegisterMissTarget("currencyModel", data.Key.GetValueOrDefault());
					}
					
				}
				else
					context.JsonContext.WritePropertyUtil(w, "currencyModel", data.Currency, context, false);
			
			// Factor is a nullable float, so a value of 0 is still written; only null is left out.
			if (context.ShouldSerialize("factor"))
				if(data.Factor.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "factor", data.Factor, context , false);
				
			
			// There is no HasValue check, so when selected the flag is always written, false
			// included. Deserialize reads it back as a plain bool.
			if (context.ShouldSerialize("isNegated"))
				 context.JsonContext.WritePropertyUtil(w, "isNegated", data.IsNegated, context , false);
				
			
			// Only the template key is written here. The linked definition is handled in the
			// following block.
			if (context.ShouldSerialize("template"))
				if(data.TemplateKey.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "template", data.TemplateKey, context , false);
				
			
			// Same linked-record handling, keyed on TemplateKey.
			if (context.ShouldSerialize("templateModel"))
				if(data.Template == null)
				{
					if(data.TemplateKey.HasValue && context.ShouldForceLoad("templateModel", data.Key))
					{
						// Unlike the concept-valued properties around it, this loads a
						// TemplateDefinition.
						var loaded = data.LoadProperty<TormeRo.Core.Model.DataTypes.TemplateDefinition>("Template");
						if(loaded != null)
						{
							data.Template = loaded;
							context.JsonContext.WritePropertyUtil(w, "templateModel", data.Template, context, false);
						}
						else context.RegisterMissTarget("templateModel", data.Key.GetValueOrDefault());
					}
					
				}
				else
					context.JsonContext.WritePropertyUtil(w, "templateModel", data.Template, context, false);
			
			// The time values are written from their string forms. The empty branch under the null
			// test is the skip path: a null string is left out, but an empty, non-null string is
			// still written.
			if (context.ShouldSerialize("actTime"))
				if(data.ActTimeXml == null) 
				;
				else
					context.JsonContext.WritePropertyUtil(w, "actTime", data.ActTimeXml, context , false);
				
			
			// Same null-skip rule as actTime, applied to the start time string.
			if (context.ShouldSerialize("startTime"))
				if(data.StartTimeXml == null) 
				;
				else
					context.JsonContext.WritePropertyUtil(w, "startTime", data.StartTimeXml, context , false);
				
			
			// Same null-skip rule, applied to the stop time string.
			if (context.ShouldSerialize("stopTime"))
				if(data.StopTimeXml == null) 
				;
				else
					context.JsonContext.WritePropertyUtil(w, "stopTime", data.StopTimeXml, context , false);
				
			
			// The six concept keys are written as a group, each only when it has a value. Their
			// model forms follow after all the keys, so in the output the keys come before the
			// models.
			if (context.ShouldSerialize("classConcept"))
				if(data.ClassConceptKey.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "classConcept", data.ClassConceptKey, context , false);
				
			
			// Same rule: mood key written only when set.
			if (context.ShouldSerialize("moodConcept"))
				if(data.MoodConceptKey.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "moodConcept", data.MoodConceptKey, context , false);
				
			
			// Same rule: reason key written only when set.
			if (context.ShouldSerialize("reasonConcept"))
				if(data.ReasonConceptKey.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "reasonConcept", data.ReasonConceptKey, context , false);
				
			
			// The JSON name drops "Key" but keeps "obsoletionReason". The model form below uses
			// "obsoletionReasonModel".
			if (context.ShouldSerialize("obsoletionReason"))
				if(data.ObsoletionReasonKey.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "obsoletionReason", data.ObsoletionReasonKey, context , false);
				
			
			// Same rule: status key written only when set.
			if (context.ShouldSerialize("statusConcept"))
				if(data.StatusConceptKey.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "statusConcept", data.StatusConceptKey, context , false);
				
			
			// Same rule: type key written only when set.
			if (context.ShouldSerialize("typeConcept"))
				if(data.TypeConceptKey.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "typeConcept", data.TypeConceptKey, context , false);
				
			
			// This is the first of six concept-model blocks. Each one checks its own key before
			// loading, so a missing class key never triggers a load even when force-load is on.
			if (context.ShouldSerialize("classConceptModel"))
				if(data.ClassConcept == null)
				{
					if(data.ClassConceptKey.HasValue && context.ShouldForceLoad("classConceptModel", data.Key))
					{
						// Here "ClassConcept" is the model property name, used as the load target.
						var loaded = data.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("ClassConcept");
						if(loaded != null)
						{
							data.ClassConcept = loaded;
							context.JsonContext.WritePropertyUtil(w, "classConceptModel", data.ClassConcept, context, false);
						}
						else context.RegisterMissTarget("classConceptModel", data.Key.GetValueOrDefault());
					}
					
				}
				else
					context.JsonContext.WritePropertyUtil(w, "classConceptModel", data.ClassConcept, context, false);
			
			// Same linked-record handling, keyed on MoodConceptKey.
			if (context.ShouldSerialize("moodConceptModel"))
				if(data.MoodConcept == null)
				{
					if(data.MoodConceptKey.HasValue && context.ShouldForceLoad("moodConceptModel", data.Key))
					{
						var loaded = data.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("MoodConcept");
						if(loaded != null)
						{
							data.MoodConcept = loaded;
							context.JsonContext.WritePropertyUtil(w, "moodConceptModel", data.MoodConcept, context, false);
						}
						else context.RegisterMissTarget("moodConceptModel", data.Key.GetValueOrDefault());
					}
					
				}
				else
					context.JsonContext.WritePropertyUtil(w, "moodConceptModel", data.MoodConcept, context, false);
			
			// Same linked-record handling, keyed on ReasonConceptKey.
			if (context.ShouldSerialize("reasonConceptModel"))
				if(data.ReasonConcept == null)
				{
					if(data.ReasonConceptKey.HasValue && context.ShouldForceLoad("reasonConceptModel", data.Key))
					{
						var loaded = data.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("ReasonConcept");
						if(loaded != null)
						{
							data.ReasonConcept = loaded;
							context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", data.ReasonConcept, context, false);
						}
						else context.RegisterMissTarget("reasonConceptModel", data.Key.GetValueOrDefault());
					}
					
				}
				else
					context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", data.ReasonConcept, context, false);
			
			// The model property ObsoletionReasonConcept is tested, but its key is
			// ObsoletionReasonKey. The names differ from the other concept pairs, so keep both in
			// step when editing.
			if (context.ShouldSerialize("obsoletionReasonModel"))
				if(data.ObsoletionReasonConcept == null)
				{
					if(data.ObsoletionReasonKey.HasValue && context.ShouldForceLoad("obsoletionReasonModel", data.Key))
					{
						// The load target is "ObsoletionReasonConcept", not "ObsoletionReason". It
						// must match the model property.
						var loaded = data.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("ObsoletionReasonConcept");
						if(loaded != null)
						{
							data.ObsoletionReasonConcept = loaded;
							context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", data.ObsoletionReasonConcept, context, false);
						}
						else context.RegisterMissTarget("obsoletionReasonModel", data.Key.GetValueOrDefault());
					}
					
				}
				else
					context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", data.ObsoletionReasonConcept, context, false);
			
			// Same linked-record handling, keyed on StatusConceptKey.
			if (context.ShouldSerialize("statusConceptModel"))
				if(data.StatusConcept == null)
				{
					if(data.StatusConceptKey.HasValue && context.ShouldForceLoad("statusConceptModel", data.Key))
					{
						var loaded = data.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("StatusConcept");
						if(loaded != null)
						{
							data.StatusConcept = loaded;
							context.JsonContext.WritePropertyUtil(w, "statusConceptModel", data.StatusConcept, context, false);
						}
						else context.RegisterMissTarget("statusConceptModel", data.Key.GetValueOrDefault());
					}
					
				}
				else
					context.JsonContext.WritePropertyUtil(w, "statusConceptModel", data.StatusConcept, context, false);
			
			// Same linked-record handling, keyed on TypeConceptKey.
			if (context.ShouldSerialize("typeConceptModel"))
				if(data.TypeConcept == null)
				{
					if(data.TypeConceptKey.HasValue && context.ShouldForceLoad("typeConceptModel", data.Key))
					{
						var loaded = data.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("TypeConcept");
						if(loaded != null)
						{
							data.TypeConcept = loaded;
							context.JsonContext.WritePropertyUtil(w, "typeConceptModel", data.TypeConcept, context, false);
						}
						else context.RegisterMissTarget("typeConceptModel", data.Key.GetValueOrDefault());
					}
					
				}
				else
					context.JsonContext.WritePropertyUtil(w, "typeConceptModel", data.TypeConcept, context, false);
			
			// For collections, null and empty are treated alike: an empty list is never written.
			// Loading is keyed on the element's own Key, since the items belong to this element.
			// Example: with Identifiers empty, Key set and force-load allowed, a load returning 0
			// items registers a miss for "identifier" and writes nothing.
			if (context.ShouldSerialize("identifier"))
				if(data.Identifiers == null || data.Identifiers.Count == 0) 
				{
					// Unlike the single-record blocks, this one requires the element's own key and
					// passes its value rather than the nullable.
					if(data.Key.HasValue && context.ShouldForceLoad("identifier", data.Key.Value))
					{
						// ToList materialises the loaded items once, so the Count test, the
						// assignment and the write all use the same list.
						var loaded = data.LoadCollection<TormeRo.Core.Model.DataTypes.ActIdentifier>("Identifiers").ToList();
						if(loaded.Count > 0)
						{
							// The loaded list replaces whatever was on the object. That was null
							// or empty, given the branch taken.
							data.Identifiers = loaded;
							context.JsonContext.WritePropertyUtil(w, "identifier", data.Identifiers, context, false);
						}
						else context.RegisterMissTarget("identifier", data.Key.GetValueOrDefault());
					}
				}
				else
					context.JsonContext.WritePropertyUtil(w, "identifier", data.Identifiers, context, false);
			
			// Same collection handling for relationships, loaded by the "Relationships" property
			// name.
			if (context.ShouldSerialize("relationship"))
				if(data.Relationships == null || data.Relationships.Count == 0) 
				{
					if(data.Key.HasValue && context.ShouldForceLoad("relationship", data.Key.Value))
					{
						// The element type is ActRelationship from the Acts namespace. The generic
						// argument must match the model's collection type.
						var loaded = data.LoadCollection<TormeRo.Core.Model.Acts.ActRelationship>("Relationships").ToList();
						if(loaded.Count > 0)
						{
							data.Relationships = loaded;
							context.JsonContext.WritePropertyUtil(w, "relationship", data.Relationships, context, false);
						}
						else context.RegisterMissTarget("relationship", data.Key.GetValueOrDefault());
					}
				}
				else
					context.JsonContext.WritePropertyUtil(w, "relationship", data.Relationships, context, false);
			
			// Same collection handling for security policies.
			if (context.ShouldSerialize("policy"))
				if(data.Policies == null || data.Policies.Count == 0) 
				{
					if(data.Key.HasValue && context.ShouldForceLoad("policy", data.Key.Value))
					{
						// Policy entries are SecurityPolicyInstance objects from the Security
						// namespace, not an act data type.
						var loaded = data.LoadCollection<TormeRo.Core.Model.Security.SecurityPolicyInstance>("Policies").ToList();
						if(loaded.Count > 0)
						{
							data.Policies = loaded;
							context.JsonContext.WritePropertyUtil(w, "policy", data.Policies, context, false);
						}
						else context.RegisterMissTarget("policy", data.Key.GetValueOrDefault());
					}
				}
				else
					context.JsonContext.WritePropertyUtil(w, "policy", data.Policies, context, false);
			
			// Same collection handling for extensions.
			if (context.ShouldSerialize("extension"))
				if(data.Extensions == null || data.Extensions.Count == 0) 
				{
					if(data.Key.HasValue && context.ShouldForceLoad("extension", data.Key.Value))
					{
						var loaded = data.LoadCollection<TormeRo.Core.Model.DataTypes.ActExtension>("Extensions").ToList();
						if(loaded.Count > 0)
						{
							data.Extensions = loaded;
							context.JsonContext.WritePropertyUtil(w, "extension", data.Extensions, context, false);
						}
						else context.RegisterMissTarget("extension", data.Key.GetValueOrDefault());
					}
				}
				else
					context.JsonContext.WritePropertyUtil(w, "extension", data.Extensions, context, false);
			
			// Same collection handling for notes.
			if (context.ShouldSerialize("note"))
				if(data.Notes == null || data.Notes.Count == 0) 
				{
					if(data.Key.HasValue && context.ShouldForceLoad("note", data.Key.Value))
					{
						var loaded = data.LoadCollection<TormeRo.Core.Model.DataTypes.ActNote>("Notes").ToList();
						if(loaded.Count > 0)
						{
							data.Notes = loaded;
							context.JsonContext.WritePropertyUtil(w, "note", data.Notes, context, false);
						}
						else context.RegisterMissTarget("note", data.Key.GetValueOrDefault());
					}
				}
				else
					context.JsonContext.WritePropertyUtil(w, "note", data.Notes, context, false);
			
			// Same collection handling for tags.
			if (context.ShouldSerialize("tag"))
				if(data.Tags == null || data.Tags.Count == 0) 
				{
					if(data.Key.HasValue && context.ShouldForceLoad("tag", data.Key.Value))
					{
						var loaded = data.LoadCollection<TormeRo.Core.Model.DataTypes.ActTag>("Tags").ToList();
						if(loaded.Count > 0)
						{
							data.Tags = loaded;
							context.JsonContext.WritePropertyUtil(w, "tag", data.Tags, context, false);
						}
						else context.RegisterMissTarget("tag", data.Key.GetValueOrDefault());
					}
				}
				else
					context.JsonContext.WritePropertyUtil(w, "tag", data.Tags, context, false);
			
			// Same collection handling for protocols.
			if (context.ShouldSerialize("protocol"))
				if(data.Protocols == null || data.Protocols.Count == 0) 
				{
					if(data.Key.HasValue && context.ShouldForceLoad("protocol", data.Key.Value))
					{
						var loaded = data.LoadCollection<TormeRo.Core.Model.Acts.ActProtocol>("Protocols").ToList();
						if(loaded.Count > 0)
						{
							data.Protocols = loaded;
							context.JsonContext.WritePropertyUtil(w, "protocol", data.Protocols, context, false);
						}
						else context.RegisterMissTarget("protocol", data.Key.GetValueOrDefault());
					}
				}
				else
					context.JsonContext.WritePropertyUtil(w, "protocol", data.Protocols, context, false);
			
			// Same collection handling for participations. It is the last collection before the
			// scalar version data.
			if (context.ShouldSerialize("participation"))
				if(data.Participations == null || data.Participations.Count == 0) 
				{
					if(data.Key.HasValue && context.ShouldForceLoad("participation", data.Key.Value))
					{
						var loaded = data.LoadCollection<TormeRo.Core.Model.Acts.ActParticipation>("Participations").ToList();
						if(loaded.Count > 0)
						{
							data.Participations = loaded;
							context.JsonContext.WritePropertyUtil(w, "participation", data.Participations, context, false);
						}
						else context.RegisterMissTarget("participation", data.Key.GetValueOrDefault());
					}
				}
				else
					context.JsonContext.WritePropertyUtil(w, "participation", data.Participations, context, false);
			
			// The geo tag is written only when present. Unlike the linked records, it is never
			// loaded on demand.
			if (context.ShouldSerialize("geo"))
				if(data.GeoTag == null) 
				;
				else
					context.JsonContext.WritePropertyUtil(w, "geo", data.GeoTag, context , false);
				
			
			// The version data that follows is written only when each nullable value is set.
			if (context.ShouldSerialize("previousVersion"))
				if(data.PreviousVersionKey.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "previousVersion", data.PreviousVersionKey, context , false);
				
			
			// Same rule for the version key.
			if (context.ShouldSerialize("version"))
				if(data.VersionKey.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "version", data.VersionKey, context , false);
				
			
			// VersionSequence is a nullable long, so sequence 0 is written and only null is left
			// out.
			if (context.ShouldSerialize("sequence"))
				if(data.VersionSequence.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "sequence", data.VersionSequence, context , false);
				
			
			// CreationTime is not null-checked, so when selected it is always written. Its string
			// form follows as "creationTime", so both can appear.
			if (context.ShouldSerialize("creationTimeModel"))
				 context.JsonContext.WritePropertyUtil(w, "creationTimeModel", data.CreationTime, context , false);
				
			
			if (context.ShouldSerialize("creationTime"))
				if(data.CreationTimeXml == null) 
				;
				else
					context.JsonContext.WritePropertyUtil(w, "creationTime", data.CreationTimeXml, context , false);
				
			
			// The obsoletion time has both a model form (nullable, skipped when empty) and a
			// string form (below).
			if (context.ShouldSerialize("obsoletionTimeModel"))
				if(data.ObsoletionTime.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", data.ObsoletionTime, context , false);
				
			
			// Same null-skip pattern as the other time strings.
			if (context.ShouldSerialize("obsoletionTime"))
				if(data.ObsoletionTimeXml == null) 
				;
				else
					context.JsonContext.WritePropertyUtil(w, "obsoletionTime", data.ObsoletionTimeXml, context , false);
				
			
			// The provenance records follow the linked-record pattern but load SecurityProvenance
			// instead of Concept.
			if (context.ShouldSerialize("createdByModel"))
				if(data.CreatedBy == null)
				{
					if(data.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", data.Key))
					{
						var loaded = data.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("CreatedBy");
						if(loaded != null)
						{
							data.CreatedBy = loaded;
							context.JsonContext.WritePropertyUtil(w, "createdByModel", data.CreatedBy, context, false);
						}
						else context.RegisterMissTarget("createdByModel", data.Key.GetValueOrDefault());
					}
					
				}
				else
					context.JsonContext.WritePropertyUtil(w, "createdByModel", data.CreatedBy, context, false);
			
			// Same linked-record handling for the obsoleting provenance, keyed on ObsoletedByKey.
			if (context.ShouldSerialize("obsoletedByModel"))
				if(data.ObsoletedBy == null)
				{
					if(data.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", data.Key))
					{
						var loaded = data.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("ObsoletedBy");
						if(loaded != null)
						{
							data.ObsoletedBy = loaded;
							context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", data.ObsoletedBy, context, false);
						}
						else context.RegisterMissTarget("obsoletedByModel", data.Key.GetValueOrDefault());
					}
					
				}
				else
					context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", data.ObsoletedBy, context, false);
			
			// Unlike the concept pairs, these provenance keys are written after their models.
			if (context.ShouldSerialize("createdBy"))
				if(data.CreatedByKey.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "createdBy", data.CreatedByKey, context , false);
				
			
			// Same HasValue rule for the obsoleting provenance key.
			if (context.ShouldSerialize("obsoletedBy"))
				if(data.ObsoletedByKey.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "obsoletedBy", data.ObsoletedByKey, context , false);
				
			
			// The id is written near the end. The force-load checks above used data.Key whether or
			// not "id" itself is selected.
			if (context.ShouldSerialize("id"))
				if(data.Key.HasValue) 
					context.JsonContext.WritePropertyUtil(w, "id", data.Key, context , false);
				
			
			// Written whenever selected, with no value check, so the default batch operation value
			// also appears in output.
			if (context.ShouldSerialize("operation"))
				 context.JsonContext.WritePropertyUtil(w, "operation", data.BatchOperation, context , false);
						}
		
		/// <summary>
		/// De-serialize the stream
		/// </summary>
		public object Deserialize(Newtonsoft.Json.JsonReader r, Type asType, JsonSerializationContext context)
		{
			// Properties missing from the JSON keep whatever the constructor set. If "$type"
			// redirects, this instance is dropped.
			var retVal = new TormeRo.Core.Model.Acts.InvoiceElement();
			// The depth is captured so the loop can recognise the EndObject that closes this
			// object, as opposed to one belonging to a nested value.
			var startDepth = r.Depth;

			// If the reader is already inside the object rather than on its opening brace, the
			// closing brace sits one level higher. Example: entered on a PropertyName at depth 1,
			// startDepth becomes 0, which matches the object's EndObject at depth 0.
			if (r.TokenType != JsonToken.StartObject)
				startDepth--;

			// This holds the last value read. It is reused by every case and tested for null
			// before each assignment.
			object tValue = null;
			// Each case consumes its whole value, so the next Read lands on the following
			// PropertyName or on an EndObject.
			while (r.Read())
			{
				// Only property names and the matching EndObject are accepted at this level. Any
				// other token throws.
				if (r.TokenType == JsonToken.PropertyName)
					switch ((string)r.Value)
					{
						// "$type" may appear anywhere in the object. If it names another type,
						// properties already read into retVal are discarded.
						case "$type":
							// ReadAsString advances the reader onto the type-name value. The
							// binder resolves that name against the model assembly name given
							// here.
							var tmpType = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
							// The other formatter continues from the current reader position, and
							// its result is cast to InvoiceElement. A bound type that is not an
							// InvoiceElement or a subclass fails that cast.
							if (tmpType != typeof(TormeRo.Core.Model.Acts.InvoiceElement))
								return (TormeRo.Core.Model.Acts.InvoiceElement)context.JsonContext.GetFormatter(tmpType).Deserialize(r, tmpType, context);
							// When the bound type is exactly InvoiceElement, reading simply
							// carries on into this instance.
							break;

						// Each case follows the same steps: Read moves from the name to the value,
						// ReadElementUtil converts it, and a non-null result is assigned. A JSON
						// null therefore leaves the property at its constructor value instead of
						// clearing it.
						case "modifier":
							r.Read();
							// The child context carries the property name, the shared JsonContext,
							// retVal as the owning object, and the outer context as parent.
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("modifier", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.ModifierKey= (System.Nullable<System.Guid>)tValue;
							// Break returns to the loop, where Read moves to the next token.
							break;
						
						
						
						// A model object is read whole, including its nested properties, by the
						// formatter for Concept.
						case "modifierModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("modifierModel", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.Modifier= (TormeRo.Core.Model.DataTypes.Concept)tValue;
							break;
						
						
						
						// Numeric properties are read as nullable decimals and cast back, so a
						// JSON null maps to a null result and no assignment.
						case "unitQty":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<decimal>), new JsonSerializationContext("unitQty", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.UnitQuantity= (System.Nullable<decimal>)tValue;
							break;
						
						
						
						// Same decimal handling for the unit price.
						case "unitPrice":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<decimal>), new JsonSerializationContext("unitPrice", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.UnitPrice= (System.Nullable<decimal>)tValue;
							break;
						
						
						
						// Same decimal handling for the net price. No cross-check against quantity
						// and unit price is made.
						case "netPrice":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<decimal>), new JsonSerializationContext("netPrice", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.NetPrice= (System.Nullable<decimal>)tValue;
							break;
						
						
						
						// The currency key and the currency model are read separately. Supplying
						// both sets both properties.
						case "currency":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("currency", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.CurrencyKey= (System.Nullable<System.Guid>)tValue;
							break;
						
						
						
						// Same model read for the currency concept.
						case "currencyModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("currencyModel", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.Currency= (TormeRo.Core.Model.DataTypes.Concept)tValue;
							break;
						
						
						
						// Read as a nullable float and cast back, matching how Serialize writes
						// it.
						case "factor":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<float>), new JsonSerializationContext("factor", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.Factor= (System.Nullable<float>)tValue;
							break;
						
						
						
						// Read as a plain bool. A null result leaves the constructor value in
						// place.
						case "isNegated":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(bool), new JsonSerializationContext("isNegated", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.IsNegated= (bool)tValue;
							break;
						
						
						
						// Same nullable Guid read for the template key.
						case "template":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("template", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.TemplateKey= (System.Nullable<System.Guid>)tValue;
							break;
						
						
						
						// Read as a TemplateDefinition, matching the type Serialize loads.
						case "templateModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.TemplateDefinition), new JsonSerializationContext("templateModel", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.Template= (TormeRo.Core.Model.DataTypes.TemplateDefinition)tValue;
							break;
						
						
						
						// The time properties are read as raw strings and assigned to the
						// string-form properties.
						case "actTime":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("actTime", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.ActTimeXml= (string)tValue;
							break;
						
						
						
						// Same string read for the start time.
						case "startTime":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("startTime", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.StartTimeXml= (string)tValue;
							break;
						
						
						
						// Same string read for the stop time.
						case "stopTime":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("stopTime", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.StopTimeXml= (string)tValue;
							break;
						
						
						
						// The concept keys are each read as a nullable Guid.
						case "classConcept":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("classConcept", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.ClassConceptKey= (System.Nullable<System.Guid>)tValue;
							break;
						
						
						
						// Same Guid read for the mood concept key.
						case "moodConcept":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("moodConcept", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.MoodConceptKey= (System.Nullable<System.Guid>)tValue;
							break;
						
						
						
						// Same Guid read for the reason concept key.
						case "reasonConcept":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("reasonConcept", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.ReasonConceptKey= (System.Nullable<System.Guid>)tValue;
							break;
						
						
						
						// Assigns ObsoletionReasonKey, pairing with "obsoletionReasonModel" below.
						case "obsoletionReason":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("obsoletionReason", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.ObsoletionReasonKey= (System.Nullable<System.Guid>)tValue;
							break;
						
						
						
						// Same Guid read for the status concept key.
						case "statusConcept":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("statusConcept", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.StatusConceptKey= (System.Nullable<System.Guid>)tValue;
							break;
						
						
						
						// Same Guid read for the type concept key.
						case "typeConcept":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("typeConcept", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.TypeConceptKey= (System.Nullable<System.Guid>)tValue;
							break;
						
						
						
						// The concept models are read by the Concept formatter and assigned whole.
						case "classConceptModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("classConceptModel", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.ClassConcept= (TormeRo.Core.Model.DataTypes.Concept)tValue;
							break;
						
						
						
						// Same model read for the mood concept.
						case "moodConceptModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("moodConceptModel", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.MoodConcept= (TormeRo.Core.Model.DataTypes.Concept)tValue;
							break;
						
						
						
						// Same model read for the reason concept.
						case "reasonConceptModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("reasonConceptModel", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.ReasonConcept= (TormeRo.Core.Model.DataTypes.Concept)tValue;
							break;
						
						
						
						// Assigns ObsoletionReasonConcept, the model property whose name differs
						// from its JSON name.
						case "obsoletionReasonModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("obsoletionReasonModel", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.ObsoletionReasonConcept= (TormeRo.Core.Model.DataTypes.Concept)tValue;
							break;
						
						
						
						// Same model read for the status concept.
						case "statusConceptModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("statusConceptModel", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.StatusConcept= (TormeRo.Core.Model.DataTypes.Concept)tValue;
							break;
						
						
						
						// Same model read for the type concept.
						case "typeConceptModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("typeConceptModel", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.TypeConcept= (TormeRo.Core.Model.DataTypes.Concept)tValue;
							break;
						
						
						
						// Collections are read as List of the element type and assigned whole,
						// replacing any list the constructor created.
						case "identifier":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.DataTypes.ActIdentifier>), new JsonSerializationContext("identifier", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.Identifiers= (List<TormeRo.Core.Model.DataTypes.ActIdentifier>)tValue;
							break;
						
						
						
						// Same list read for relationships.
						case "relationship":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Acts.ActRelationship>), new JsonSerializationContext("relationship", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.Relationships= (List<TormeRo.Core.Model.Acts.ActRelationship>)tValue;
							break;
						
						
						
						// Same list read for security policies.
						case "policy":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Security.SecurityPolicyInstance>), new JsonSerializationContext("policy", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.Policies= (List<TormeRo.Core.Model.Security.SecurityPolicyInstance>)tValue;
							break;
						
						
						
						// Same list read for extensions.
						case "extension":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.DataTypes.ActExtension>), new JsonSerializationContext("extension", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.Extensions= (List<TormeRo.Core.Model.DataTypes.ActExtension>)tValue;
							break;
						
						
						
						// Same list read for notes.
						case "note":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.DataTypes.ActNote>), new JsonSerializationContext("note", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.Notes= (List<TormeRo.Core.Model.DataTypes.ActNote>)tValue;
							break;
						
						
						
						// Same list read for tags.
						case "tag":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.DataTypes.ActTag>), new JsonSerializationContext("tag", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.Tags= (List<TormeRo.Core.Model.DataTypes.ActTag>)tValue;
							break;
						
						
						
						// Same list read for protocols.
						case "protocol":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Acts.ActProtocol>), new JsonSerializationContext("protocol", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.Protocols= (List<TormeRo.Core.Model.Acts.ActProtocol>)tValue;
							break;
						
						
						
						// Same list read for participations.
						case "participation":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Acts.ActParticipation>), new JsonSerializationContext("participation", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.Participations= (List<TormeRo.Core.Model.Acts.ActParticipation>)tValue;
							break;
						
						
						
						// The geo tag is read as a GeoTag object and assigned only when non-null.
						case "geo":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.GeoTag), new JsonSerializationContext("geo", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.GeoTag= (TormeRo.Core.Model.DataTypes.GeoTag)tValue;
							break;
						
						
						
						// The version data is read as nullable Guids and a nullable long.
						case "previousVersion":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("previousVersion", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.PreviousVersionKey= (System.Nullable<System.Guid>)tValue;
							break;
						
						
						
						// Same Guid read for the version key.
						case "version":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("version", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.VersionKey= (System.Nullable<System.Guid>)tValue;
							break;
						
						
						
						// The sequence is read as a nullable long, mirroring VersionSequence.
						case "sequence":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<long>), new JsonSerializationContext("sequence", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.VersionSequence= (System.Nullable<long>)tValue;
							break;
						
						
						
						// Read as a non-nullable DateTimeOffset.
						case "creationTimeModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.CreationTime= (DateTimeOffset)tValue;
							break;
						
						
						
						// The string form of the creation time is assigned to CreationTimeXml
						// separately from creationTimeModel.
						case "creationTime":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.CreationTimeXml= (string)tValue;
							break;
						
						
						
						// The nullable obsoletion time, mirroring the HasValue check in Serialize.
						case "obsoletionTimeModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<DateTimeOffset>), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.ObsoletionTime= (System.Nullable<DateTimeOffset>)tValue;
							break;
						
						
						
						// Same string read for the obsoletion time.
						case "obsoletionTime":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.ObsoletionTimeXml= (string)tValue;
							break;
						
						
						
						// The provenance models are read as SecurityProvenance objects.
						case "createdByModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.CreatedBy= (TormeRo.Core.Model.Security.SecurityProvenance)tValue;
							break;
						
						
						
						// Same provenance read for ObsoletedBy.
						case "obsoletedByModel":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.ObsoletedBy= (TormeRo.Core.Model.Security.SecurityProvenance)tValue;
							break;
						
						
						
						// The provenance keys are read as nullable Guids.
						case "createdBy":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.CreatedByKey= (System.Nullable<System.Guid>)tValue;
							break;
						
						
						
						// Same Guid read for the obsoleting provenance key.
						case "obsoletedBy":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.ObsoletedByKey= (System.Nullable<System.Guid>)tValue;
							break;
						
						
						
						// "id" sets Key, the value Serialize also passes to its force-load checks.
						case "id":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new JsonSerializationContext("id", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.Key= (System.Nullable<System.Guid>)tValue;
							break;
						
						
						
						// Read as the BatchOperationType enum and cast back.
						case "operation":
							r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
							if (tValue != null)
								retVal.BatchOperation= (TormeRo.Core.Model.DataTypes.BatchOperationType)tValue;
							break;
						
						
						// Unknown property names are tolerated rather than rejected.
						default:
							// Called on a PropertyName, Skip consumes that property's whole value,
							// nested objects and arrays included, so the loop stays aligned.
							r.Skip();
							break;
					}
				else if (r.TokenType == JsonToken.EndObject && r.Depth == startDepth)
					return retVal;
				else
					throw new JsonSerializationException("JSON in invalid state");
			}

			// If the reader runs out before the matching EndObject, the partly filled object is
			// returned without an error.
			return retVal;
		}

		/// <summary>
		/// Not supported
		/// </summary>
		public object FromSimpleValue(object o)
		{
			// Conversion from a simple value always yields null for this type.
			return null;
		}

		/// <summary>
		/// Not supported
		/// </summary>
		public object GetSimpleValue(object o)
		{
			// Likewise, no simple value is produced; the result is always null.
			return null;
		}
	}

}
