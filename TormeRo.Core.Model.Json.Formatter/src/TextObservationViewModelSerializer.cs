/*
 * Converts a TextObservation to and from JSON using a Newtonsoft JsonWriter or JsonReader together
 * with a JsonSerializationContext. Serialize walks the observation's properties in a fixed order
 * and asks the context, one JSON name at a time, whether to write it. Keys are written directly.
 * Related objects and collections are written when already present; otherwise they are loaded onto
 * the instance only when the context asks for that. Deserialize reads the properties of one JSON
 * object into a new TextObservation, and hands off to another formatter when a $type entry names a
 * different type, resolving that type through the ModelSerializationBinder field. The two
 * simple-value conversions return null.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using TormeRo.Core.ViewModel.Json;
using TormeRo.Core.ViewModel;
using TormeRo.Core.Model.Serialization;

namespace TormeRo.Core.Model.Json.Formatter
{ 
		/// <summary>
		/// Represents a serializer for the TextObservation view model object.
		/// </summary>
        [ExcludeFromCodeCoverage()]
		public class TextObservationViewModelSerializer : IJsonViewModelTypeFormatter
		{
		
			// Model binder
			private ModelSerializationBinder m_binder = new ModelSerializationBinder();
			/// <summary>
			/// Gets the type to which this formatter applies.
			/// </summary>
			public Type HandlesType => typeof(TormeRo.Core.Model.Acts.TextObservation);
		
			/// <summary>
			/// Serialize the specified object using the specified JSON serialization context.
			/// </summary>
			public void Serialize(JsonWriter w, Object o, JsonSerializationContext context)
			{
			
				// The null check has to come before the type check, because the ArgumentException
				// message below calls o.GetType(), which would throw NullReferenceException on a
				// null argument.
				if(o == null) throw new ArgumentNullException(nameof(o));
                // The as-cast gives null for any object that is neither a TextObservation nor
                // derived from one, so derived types pass this check but are written with only the
                // properties listed in this method.
                var instance = o as TormeRo.Core.Model.Acts.TextObservation;
                if (instance == null)
                    throw new ArgumentException(string.Format("Invalid type {0} provided, expected {1}", o.GetType(), typeof(TormeRo.Core.Model.Acts.TextObservation)), nameof(o));
				// Each property is gated twice: the context first decides whether the JSON name is
				// wanted, then a null value is skipped, so an unset key produces no entry rather
				// than a JSON null. This method never calls WriteStartObject or WriteEndObject on
				// w, so opening and closing the enclosing object is left to the caller.
				if (context.ShouldSerialize("valueType")) if(instance.ValueType != null)
					context.JsonContext.WritePropertyUtil(w, "valueType", instance.ValueType, context, false);
				if (context.ShouldSerialize("value")) if(instance.Value != null)
					context.JsonContext.WritePropertyUtil(w, "value", instance.Value, context, false);
				// interpretationConcept carries only the key; the full concept goes out separately
				// under interpretationConceptModel in the next block, and both can appear in the
				// same output when both names are wanted.
				if (context.ShouldSerialize("interpretationConcept")) if(instance.InterpretationConceptKey != null)
					context.JsonContext.WritePropertyUtil(w, "interpretationConcept", instance.InterpretationConceptKey, context, false);
				// Pattern for every single related object: if it is already on the instance it is
				// written as is. Otherwise it is loaded through LoadProperty, but only when its
				// key is set and ShouldForceLoad agrees for this name and the instance's own Key.
				// Example: InterpretationConcept null, InterpretationConceptKey set,
				// ShouldForceLoad true; a found concept is stored and written, while a null result
				// writes nothing and records a miss. With the key null or force-loading declined,
				// nothing is written and no miss is recorded.
				if (context.ShouldSerialize("interpretationConceptModel"))
				{
					if (instance.InterpretationConcept == null)
					{
						if(instance.InterpretationConceptKey != null && context.ShouldForceLoad("interpretationConceptModel", instance.Key))
						{
							// LoadProperty is given the C# property name InterpretationConcept,
							// not the JSON name used by the other calls in this block.
							var data = instance.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("InterpretationConcept");
							// A null load result takes the else branch, which passes this JSON
							// name and the instance's key to RegisterMissTarget and writes nothing
							// under the name.
							if(data != null)
							{	
								// The loaded concept is stored back on the instance, so Serialize
								// changes the object it writes, and later reads of
								// InterpretationConcept see the loaded value without another load.
								instance.InterpretationConcept = data;
								context.JsonContext.WritePropertyUtil(w, "interpretationConceptModel", instance.InterpretationConcept, context, false); // non-null
							}
							else
								context.RegisterMissTarget("interpretationConceptModel", instance.Key.GetValueOrDefault());

						}
					}
					else
						context.JsonContext.WritePropertyUtil(w, "interpretationConceptModel", instance.InterpretationConcept, context, false); // non-null
				}
				// IsNegated has no null check, unlike the keyed properties around it, so whenever
				// the name is wanted a value is written.
				if (context.ShouldSerialize("isNegated"))
					context.JsonContext.WritePropertyUtil(w, "isNegated", instance.IsNegated, context, false);
				// template and templateModel repeat the key-then-model pairing used for the
				// interpretation concept, with a TemplateDefinition loaded in place of a Concept.
				if (context.ShouldSerialize("template")) if(instance.TemplateKey != null)
					context.JsonContext.WritePropertyUtil(w, "template", instance.TemplateKey, context, false);
				if (context.ShouldSerialize("templateModel"))
				{
					if (instance.Template == null)
					{
						// The force-load check uses the instance's own Key, not TemplateKey; the
						// template key only decides whether a load is attempted.
						if(instance.TemplateKey != null && context.ShouldForceLoad("templateModel", instance.Key))
						{
							var data = instance.LoadProperty<TormeRo.Core.Model.DataTypes.TemplateDefinition>("Template");
							if(data != null)
							{	
								instance.Template = data;
								context.JsonContext.WritePropertyUtil(w, "templateModel", instance.Template, context, false); // non-null
							}
							else
								context.RegisterMissTarget("templateModel", instance.Key.GetValueOrDefault());

						}
					}
					else
						context.JsonContext.WritePropertyUtil(w, "templateModel", instance.Template, context, false); // non-null
				}
				// The three act times are written from their Xml-named string properties, and each
				// is skipped when its string is null.
				if (context.ShouldSerialize("actTime")) if(instance.ActTimeXml != null)
					context.JsonContext.WritePropertyUtil(w, "actTime", instance.ActTimeXml, context, false);
				if (context.ShouldSerialize("startTime")) if(instance.StartTimeXml != null)
					context.JsonContext.WritePropertyUtil(w, "startTime", instance.StartTimeXml, context, false);
				if (context.ShouldSerialize("stopTime")) if(instance.StopTimeXml != null)
					context.JsonContext.WritePropertyUtil(w, "stopTime", instance.StopTimeXml, context, false);
				// All six concept keys are written before any of their model objects, so in the
				// output classConcept through typeConcept form a group that is followed by the
				// matching entries ending in Model.
				if (context.ShouldSerialize("classConcept")) if(instance.ClassConceptKey != null)
					context.JsonContext.WritePropertyUtil(w, "classConcept", instance.ClassConceptKey, context, false);
				if (context.ShouldSerialize("moodConcept")) if(instance.MoodConceptKey != null)
					context.JsonContext.WritePropertyUtil(w, "moodConcept", instance.MoodConceptKey, context, false);
				if (context.ShouldSerialize("reasonConcept")) if(instance.ReasonConceptKey != null)
					context.JsonContext.WritePropertyUtil(w, "reasonConcept", instance.ReasonConceptKey, context, false);
				if (context.ShouldSerialize("obsoletionReason")) if(instance.ObsoletionReasonKey != null)
					context.JsonContext.WritePropertyUtil(w, "obsoletionReason", instance.ObsoletionReasonKey, context, false);
				if (context.ShouldSerialize("statusConcept")) if(instance.StatusConceptKey != null)
					context.JsonContext.WritePropertyUtil(w, "statusConcept", instance.StatusConceptKey, context, false);
				if (context.ShouldSerialize("typeConcept")) if(instance.TypeConceptKey != null)
					context.JsonContext.WritePropertyUtil(w, "typeConcept", instance.TypeConceptKey, context, false);
				// Same single-object pattern as interpretationConceptModel, here filling
				// ClassConcept from ClassConceptKey.
				if (context.ShouldSerialize("classConceptModel"))
				{
					if (instance.ClassConcept == null)
					{
						if(instance.ClassConceptKey != null && context.ShouldForceLoad("classConceptModel", instance.Key))
						{
							var data = instance.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("ClassConcept");
							if(data != null)
							{	
								instance.ClassConcept = data;
								context.JsonContext.WritePropertyUtil(w, "classConceptModel", instance.ClassConcept, context, false); // non-null
							}
							else
								context.RegisterMissTarget("classConceptModel", instance.Key.GetValueOrDefault());

						}
					}
					else
						context.JsonContext.WritePropertyUtil(w, "classConceptModel", instance.ClassConcept, context, false); // non-null
				}
				// Same pattern for the mood concept; a miss is recorded under moodConceptModel.
				if (context.ShouldSerialize("moodConceptModel"))
				{
					if (instance.MoodConcept == null)
					{
						if(instance.MoodConceptKey != null && context.ShouldForceLoad("moodConceptModel", instance.Key))
						{
							var data = instance.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("MoodConcept");
							if(data != null)
							{	
								instance.MoodConcept = data;
								context.JsonContext.WritePropertyUtil(w, "moodConceptModel", instance.MoodConcept, context, false); // non-null
							}
							else
								context.RegisterMissTarget("moodConceptModel", instance.Key.GetValueOrDefault());

						}
					}
					else
						context.JsonContext.WritePropertyUtil(w, "moodConceptModel", instance.MoodConcept, context, false); // non-null
				}
				// Same pattern for the reason concept, loaded from the C# property ReasonConcept.
				if (context.ShouldSerialize("reasonConceptModel"))
				{
					if (instance.ReasonConcept == null)
					{
						if(instance.ReasonConceptKey != null && context.ShouldForceLoad("reasonConceptModel", instance.Key))
						{
							var data = instance.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("ReasonConcept");
							if(data != null)
							{	
								instance.ReasonConcept = data;
								context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", instance.ReasonConcept, context, false); // non-null
							}
							else
								context.RegisterMissTarget("reasonConceptModel", instance.Key.GetValueOrDefault());

						}
					}
					else
						context.JsonContext.WritePropertyUtil(w, "reasonConceptModel", instance.ReasonConcept, context, false); // non-null
				}
				// The JSON names obsoletionReason and obsoletionReasonModel map to
				// ObsoletionReasonKey and ObsoletionReasonConcept; the C# names differ from the
				// JSON ones, which matters when matching this block against Deserialize.
				if (context.ShouldSerialize("obsoletionReasonModel"))
				{
					if (instance.ObsoletionReasonConcept == null)
					{
						if(instance.ObsoletionReasonKey != null && context.ShouldForceLoad("obsoletionReasonModel", instance.Key))
						{
							// LoadProperty receives ObsoletionReasonConcept, while the force-load
							// and miss calls use obsoletionReasonModel.
							var data = instance.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("ObsoletionReasonConcept");
							if(data != null)
							{	
								instance.ObsoletionReasonConcept = data;
								context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", instance.ObsoletionReasonConcept, context, false); // non-null
							}
							else
								context.RegisterMissTarget("obsoletionReasonModel", instance.Key.GetValueOrDefault());

						}
					}
					else
						context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel", instance.ObsoletionReasonConcept, context, false); // non-null
				}
				// Same pattern for the status concept.
				if (context.ShouldSerialize("statusConceptModel"))
				{
					if (instance.StatusConcept == null)
					{
						if(instance.StatusConceptKey != null && context.ShouldForceLoad("statusConceptModel", instance.Key))
						{
							var data = instance.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("StatusConcept");
							if(data != null)
							{	
								instance.StatusConcept = data;
								context.JsonContext.WritePropertyUtil(w, "statusConceptModel", instance.StatusConcept, context, false); // non-null
							}
							else
								context.RegisterMissTarget("statusConceptModel", instance.Key.GetValueOrDefault());

						}
					}
					else
						context.JsonContext.WritePropertyUtil(w, "statusConceptModel", instance.StatusConcept, context, false); // non-null
				}
				// Same pattern for the type concept; this is the last of the six concept models.
				if (context.ShouldSerialize("typeConceptModel"))
				{
					if (instance.TypeConcept == null)
					{
						if(instance.TypeConceptKey != null && context.ShouldForceLoad("typeConceptModel", instance.Key))
						{
							var data = instance.LoadProperty<TormeRo.Core.Model.DataTypes.Concept>("TypeConcept");
							if(data != null)
							{	
								instance.TypeConcept = data;
								context.JsonContext.WritePropertyUtil(w, "typeConceptModel", instance.TypeConcept, context, false); // non-null
							}
							else
								context.RegisterMissTarget("typeConceptModel", instance.Key.GetValueOrDefault());

						}
					}
					else
						context.JsonContext.WritePropertyUtil(w, "typeConceptModel", instance.TypeConcept, context, false); // non-null
				}
				// Collection pattern: a null list and an empty list are treated alike. Loading
				// then needs only the instance's own Key and a positive ShouldForceLoad. Example:
				// three loaded identifiers replace the empty Identifiers and are written; zero
				// loaded records a miss, and no identifier entry is written at all, not even an
				// empty array.
				if (context.ShouldSerialize("identifier"))
				{
					// Count() is the LINQ extension; it uses the Count of a collection directly
					// and otherwise enumerates the sequence to find its length.
					if (instance.Identifiers == null || instance.Identifiers.Count() == 0)
					{
						if(instance.Key != null && context.ShouldForceLoad("identifier", instance.Key))
						{
							// The loaded sequence is turned into a list once with ToList, so the
							// count check and the assignment use the same list; LoadCollection is
							// given the C# name Identifiers, while the JSON name is identifier.
							var data = instance.LoadCollection<TormeRo.Core.Model.DataTypes.ActIdentifier>("Identifiers").ToList();
							if(data.Count > 0)
							{ 	
								// As with single objects, the loaded list replaces the property on
								// the instance, and that change remains after Serialize returns.
								instance.Identifiers = data;
								context.JsonContext.WritePropertyUtil(w, "identifier", instance.Identifiers, context, false);
							}
							else
								context.RegisterMissTarget("identifier", instance.Key.GetValueOrDefault());
						}
					}
					else
						context.JsonContext.WritePropertyUtil(w, "identifier", instance.Identifiers, context, false);
				}
				// Relationships follow the same collection pattern under the JSON name
				// relationship.
				if (context.ShouldSerialize("relationship"))
				{
					if (instance.Relationships == null || instance.Relationships.Count() == 0)
					{
						if(instance.Key != null && context.ShouldForceLoad("relationship", instance.Key))
						{
							var data = instance.LoadCollection<TormeRo.Core.Model.Acts.ActRelationship>("Relationships").ToList();
							if(data.Count > 0)
							{ 	
								instance.Relationships = data;
								context.JsonContext.WritePropertyUtil(w, "relationship", instance.Relationships, context, false);
							}
							else
								context.RegisterMissTarget("relationship", instance.Key.GetValueOrDefault());
						}
					}
					else
						context.JsonContext.WritePropertyUtil(w, "relationship", instance.Relationships, context, false);
				}
				// Policies follow the collection pattern; a non-empty list already on the instance
				// is written without consulting ShouldForceLoad.
				if (context.ShouldSerialize("policy"))
				{
					if (instance.Policies == null || instance.Policies.Count() == 0)
					{
						if(instance.Key != null && context.ShouldForceLoad("policy", instance.Key))
						{
							var data = instance.LoadCollection<TormeRo.Core.Model.Security.SecurityPolicyInstance>("Policies").ToList();
							if(data.Count > 0)
							{ 	
								instance.Policies = data;
								context.JsonContext.WritePropertyUtil(w, "policy", instance.Policies, context, false);
							}
							else
								context.RegisterMissTarget("policy", instance.Key.GetValueOrDefault());
						}
					}
					else
						context.JsonContext.WritePropertyUtil(w, "policy", instance.Policies, context, false);
				}
				// Extensions follow the collection pattern; an empty loaded result records a miss
				// under extension.
				if (context.ShouldSerialize("extension"))
				{
					if (instance.Extensions == null || instance.Extensions.Count() == 0)
					{
						if(instance.Key != null && context.ShouldForceLoad("extension", instance.Key))
						{
							var data = instance.LoadCollection<TormeRo.Core.Model.DataTypes.ActExtension>("Extensions").ToList();
							if(data.Count > 0)
							{ 	
								instance.Extensions = data;
								context.JsonContext.WritePropertyUtil(w, "extension", instance.Extensions, context, false);
							}
							else
								context.RegisterMissTarget("extension", instance.Key.GetValueOrDefault());
						}
					}
					else
						context.JsonContext.WritePropertyUtil(w, "extension", instance.Extensions, context, false);
				}
				// Notes follow the collection pattern, loaded as ActNote items.
				if (context.ShouldSerialize("note"))
				{
					if (instance.Notes == null || instance.Notes.Count() == 0)
					{
						if(instance.Key != null && context.ShouldForceLoad("note", instance.Key))
						{
							var data = instance.LoadCollection<TormeRo.Core.Model.DataTypes.ActNote>("Notes").ToList();
							if(data.Count > 0)
							{ 	
								instance.Notes = data;
								context.JsonContext.WritePropertyUtil(w, "note", instance.Notes, context, false);
							}
							else
								context.RegisterMissTarget("note", instance.Key.GetValueOrDefault());
						}
					}
					else
						context.JsonContext.WritePropertyUtil(w, "note", instance.Notes, context, false);
				}
				// Tags follow the collection pattern, loaded as ActTag items.
				if (context.ShouldSerialize("tag"))
				{
					if (instance.Tags == null || instance.Tags.Count() == 0)
					{
						if(instance.Key != null && context.ShouldForceLoad("tag", instance.Key))
						{
							var data = instance.LoadCollection<TormeRo.Core.Model.DataTypes.ActTag>("Tags").ToList();
							if(data.Count > 0)
							{ 	
								instance.Tags = data;
								context.JsonContext.WritePropertyUtil(w, "tag", instance.Tags, context, false);
							}
							else
								context.RegisterMissTarget("tag", instance.Key.GetValueOrDefault());
						}
					}
					else
						context.JsonContext.WritePropertyUtil(w, "tag", instance.Tags, context, false);
				}
				// Protocols follow the collection pattern, loaded as ActProtocol items.
				if (context.ShouldSerialize("protocol"))
				{
					if (instance.Protocols == null || instance.Protocols.Count() == 0)
					{
						if(instance.Key != null && context.ShouldForceLoad("protocol", instance.Key))
						{
							var data = instance.LoadCollection<TormeRo.Core.Model.Acts.ActProtocol>("Protocols").ToList();
							if(data.Count > 0)
							{ 	
								instance.Protocols = data;
								context.JsonContext.WritePropertyUtil(w, "protocol", instance.Protocols, context, false);
							}
							else
								context.RegisterMissTarget("protocol", instance.Key.GetValueOrDefault());
						}
					}
					else
						context.JsonContext.WritePropertyUtil(w, "protocol", instance.Protocols, context, false);
				}
				// Participations are the last collection; after this block the method writes only
				// plain values, times and provenance.
				if (context.ShouldSerialize("participation"))
				{
					if (instance.Participations == null || instance.Participations.Count() == 0)
					{
						if(instance.Key != null && context.ShouldForceLoad("participation", instance.Key))
						{
							var data = instance.LoadCollection<TormeRo.Core.Model.Acts.ActParticipation>("Participations").ToList();
							if(data.Count > 0)
							{ 	
								instance.Participations = data;
								context.JsonContext.WritePropertyUtil(w, "participation", instance.Participations, context, false);
							}
							else
								context.RegisterMissTarget("participation", instance.Key.GetValueOrDefault());
						}
					}
					else
						context.JsonContext.WritePropertyUtil(w, "participation", instance.Participations, context, false);
				}
				// GeoTag has no load path, so an unset tag is simply absent from the output.
				if (context.ShouldSerialize("geo")) if(instance.GeoTag != null)
					context.JsonContext.WritePropertyUtil(w, "geo", instance.GeoTag, context, false);
				// The version data previousVersion, version and sequence is written straight from
				// the instance when present, with no load step.
				if (context.ShouldSerialize("previousVersion")) if(instance.PreviousVersionKey != null)
					context.JsonContext.WritePropertyUtil(w, "previousVersion", instance.PreviousVersionKey, context, false);
				if (context.ShouldSerialize("version")) if(instance.VersionKey != null)
					context.JsonContext.WritePropertyUtil(w, "version", instance.VersionKey, context, false);
				if (context.ShouldSerialize("sequence")) if(instance.VersionSequence != null)
					context.JsonContext.WritePropertyUtil(w, "sequence", instance.VersionSequence, context, false);
				// creationTimeModel has no null check, so it is written whenever its name is
				// wanted; the string form under creationTime has its own null check, and both
				// forms of the same time can appear together.
				if (context.ShouldSerialize("creationTimeModel"))
					context.JsonContext.WritePropertyUtil(w, "creationTimeModel", instance.CreationTime, context, false);
				if (context.ShouldSerialize("creationTime")) if(instance.CreationTimeXml != null)
					context.JsonContext.WritePropertyUtil(w, "creationTime", instance.CreationTimeXml, context, false);
				// The obsoletion time has the same two forms, but here the model form is skipped
				// when ObsoletionTime is null.
				if (context.ShouldSerialize("obsoletionTimeModel")) if(instance.ObsoletionTime != null)
					context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", instance.ObsoletionTime, context, false);
				if (context.ShouldSerialize("obsoletionTime")) if(instance.ObsoletionTimeXml != null)
					context.JsonContext.WritePropertyUtil(w, "obsoletionTime", instance.ObsoletionTimeXml, context, false);
				// Provenance uses the single-object pattern, with a SecurityProvenance loaded from
				// CreatedBy when CreatedByKey is set.
				if (context.ShouldSerialize("createdByModel"))
				{
					if (instance.CreatedBy == null)
					{
						if(instance.CreatedByKey != null && context.ShouldForceLoad("createdByModel", instance.Key))
						{
							var data = instance.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("CreatedBy");
							if(data != null)
							{	
								instance.CreatedBy = data;
								context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false); // non-null
							}
							else
								context.RegisterMissTarget("createdByModel", instance.Key.GetValueOrDefault());

						}
					}
					else
						context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false); // non-null
				}
				if (context.ShouldSerialize("obsoletedByModel"))
				{
					if (instance.ObsoletedBy == null)
					{
						// Loading obsoletedByModel needs ObsoletedByKey, while the force-load and
						// miss calls pass the instance's Key.
						if(instance.ObsoletedByKey != null && context.ShouldForceLoad("obsoletedByModel", instance.Key))
						{
							var data = instance.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("ObsoletedBy");
							if(data != null)
							{	
								instance.ObsoletedBy = data;
								context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false); // non-null
							}
							else
								context.RegisterMissTarget("obsoletedByModel", instance.Key.GetValueOrDefault());

						}
					}
					else
						context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false); // non-null
				}
				// The creator and obsoleter keys come after their models, the reverse of the
				// key-then-model order used for the concept and template pairs.
				if (context.ShouldSerialize("createdBy")) if(instance.CreatedByKey != null)
					context.JsonContext.WritePropertyUtil(w, "createdBy", instance.CreatedByKey, context, false);
				if (context.ShouldSerialize("obsoletedBy")) if(instance.ObsoletedByKey != null)
					context.JsonContext.WritePropertyUtil(w, "obsoletedBy", instance.ObsoletedByKey, context, false);
				// id is written near the end, after all related data, so the object's own key is
				// not the first entry in the output.
				if (context.ShouldSerialize("id")) if(instance.Key != null)
					context.JsonContext.WritePropertyUtil(w, "id", instance.Key, context, false);
				// operation has no null check, so BatchOperation is written whenever the name is
				// wanted.
				if (context.ShouldSerialize("operation"))
					context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation, context, false);
				}
				
		
			/// <summary>
			/// Deserialize the specified JSON object
			/// </summary>
			public Object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
			{
				// The result is created before any token is read, so each child
				// JsonSerializationContext can be given it as the owning object while its property
				// is read.
				var retVal = new TormeRo.Core.Model.Acts.TextObservation();
				// startDepth is meant to equal the depth that the EndObject token closing this
				// object will report.
				int startDepth = r.Depth;
				// When the reader is already inside the object, for example on its first property
				// name, Json.NET reports a depth one greater than the object's. Example: starting
				// on a StartObject at depth 2 keeps startDepth at 2; starting on a property name
				// at depth 3 gives 2. Either way the closing EndObject at depth 2 ends the loop.
				if (r.TokenType != Newtonsoft.Json.JsonToken.StartObject)
					startDepth--;
				// val is shared by all cases and reassigned in each one before it is tested, so a
				// value read for one property never carries over to the next.
				object val = null;
				// Each pass reads one token. After a case handles its value, the next Read is
				// expected to land on another property name or on this object's EndObject; any
				// other token, or an EndObject at another depth, throws
				// JsonSerializationException.
				while(r.Read())
				{
					if(r.TokenType == JsonToken.PropertyName)
						switch(r.Value) {
							case "$type":
								// ReadAsString moves onto the $type value and returns it as text,
								// which the binder resolves against the assembly name given here.
								var dtAsType = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
								// When $type names another type, the rest of the object is handed
								// to that type's formatter and its result is returned; any
								// properties already read into retVal are dropped with it. When it
								// names TextObservation, reading continues into retVal.
								if(dtAsType != typeof(TormeRo.Core.Model.Acts.TextObservation))
									return context.JsonContext.GetFormatter(dtAsType).Deserialize(r, dtAsType, context);
								break;
							// Each case first calls r.Read to move from the property name onto its
							// value, then has ReadElementUtil convert that value to the target
							// type under a child context named after the JSON property.
							case "valueType":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("valueType", context.JsonContext, retVal, context));
								// A null result leaves ValueType as the new instance had it, so
								// nothing is overwritten with null.
								if(val != null) retVal.ValueType = (System.String)val; 
								break;
							case "value":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("value", context.JsonContext, retVal, context));
								if(val != null) retVal.Value = (System.String)val; 
								break;
							case "interpretationConcept":
								r.Read();
								// Keys are read as Guid? and cast back, so ReadElementUtil must
								// return a boxed Guid or null; any other type makes the cast throw
								// InvalidCastException.
								val = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("interpretationConcept", context.JsonContext, retVal, context));
								if(val != null) retVal.InterpretationConceptKey = (System.Guid?)val; 
								break;
							case "interpretationConceptModel":
								r.Read();
								// The concept read here is assigned without being compared to any
								// key read under interpretationConcept; both are kept exactly as
								// they appear.
								val = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("interpretationConceptModel", context.JsonContext, retVal, context));
								if(val != null) retVal.InterpretationConcept = (TormeRo.Core.Model.DataTypes.Concept)val; 
								break;
							case "isNegated":
								r.Read();
								// isNegated is read as a non-nullable Boolean, and the cast needs
								// a boxed bool.
								val = context.JsonContext.ReadElementUtil(r, typeof(System.Boolean), new JsonSerializationContext("isNegated", context.JsonContext, retVal, context));
								if(val != null) retVal.IsNegated = (System.Boolean)val; 
								break;
							case "template":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("template", context.JsonContext, retVal, context));
								if(val != null) retVal.TemplateKey = (System.Guid?)val; 
								break;
							case "templateModel":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.TemplateDefinition), new JsonSerializationContext("templateModel", context.JsonContext, retVal, context));
								if(val != null) retVal.Template = (TormeRo.Core.Model.DataTypes.TemplateDefinition)val; 
								break;
							case "actTime":
								r.Read();
								// Times arrive as strings and go into the Xml-named properties,
								// the same strings Serialize writes out.
								val = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("actTime", context.JsonContext, retVal, context));
								if(val != null) retVal.ActTimeXml = (System.String)val; 
								break;
							case "startTime":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("startTime", context.JsonContext, retVal, context));
								if(val != null) retVal.StartTimeXml = (System.String)val; 
								break;
							case "stopTime":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("stopTime", context.JsonContext, retVal, context));
								if(val != null) retVal.StopTimeXml = (System.String)val; 
								break;
							case "classConcept":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("classConcept", context.JsonContext, retVal, context));
								if(val != null) retVal.ClassConceptKey = (System.Guid?)val; 
								break;
							case "moodConcept":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("moodConcept", context.JsonContext, retVal, context));
								if(val != null) retVal.MoodConceptKey = (System.Guid?)val; 
								break;
							case "reasonConcept":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("reasonConcept", context.JsonContext, retVal, context));
								if(val != null) retVal.ReasonConceptKey = (System.Guid?)val; 
								break;
							case "obsoletionReason":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("obsoletionReason", context.JsonContext, retVal, context));
								if(val != null) retVal.ObsoletionReasonKey = (System.Guid?)val; 
								break;
							case "statusConcept":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("statusConcept", context.JsonContext, retVal, context));
								if(val != null) retVal.StatusConceptKey = (System.Guid?)val; 
								break;
							case "typeConcept":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("typeConcept", context.JsonContext, retVal, context));
								if(val != null) retVal.TypeConceptKey = (System.Guid?)val; 
								break;
							case "classConceptModel":
								r.Read();
								// The six concept models are each read as a full Concept and
								// assigned to their own property, independent of the matching
								// keys.
								val = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("classConceptModel", context.JsonContext, retVal, context));
								if(val != null) retVal.ClassConcept = (TormeRo.Core.Model.DataTypes.Concept)val; 
								break;
							case "moodConceptModel":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("moodConceptModel", context.JsonContext, retVal, context));
								if(val != null) retVal.MoodConcept = (TormeRo.Core.Model.DataTypes.Concept)val; 
								break;
							case "reasonConceptModel":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("reasonConceptModel", context.JsonContext, retVal, context));
								if(val != null) retVal.ReasonConcept = (TormeRo.Core.Model.DataTypes.Concept)val; 
								break;
							case "obsoletionReasonModel":
								r.Read();
								// obsoletionReasonModel fills ObsoletionReasonConcept, the same
								// name mapping that Serialize uses.
								val = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("obsoletionReasonModel", context.JsonContext, retVal, context));
								if(val != null) retVal.ObsoletionReasonConcept = (TormeRo.Core.Model.DataTypes.Concept)val; 
								break;
							case "statusConceptModel":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("statusConceptModel", context.JsonContext, retVal, context));
								if(val != null) retVal.StatusConcept = (TormeRo.Core.Model.DataTypes.Concept)val; 
								break;
							case "typeConceptModel":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.Concept), new JsonSerializationContext("typeConceptModel", context.JsonContext, retVal, context));
								if(val != null) retVal.TypeConcept = (TormeRo.Core.Model.DataTypes.Concept)val; 
								break;
							case "identifier":
								r.Read();
								// Collections are read as concrete List types, and the cast needs
								// exactly that list type; the list replaces whatever collection
								// the new instance started with.
								val = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.DataTypes.ActIdentifier>), new JsonSerializationContext("identifier", context.JsonContext, retVal, context));
								if(val != null) retVal.Identifiers = (List<TormeRo.Core.Model.DataTypes.ActIdentifier>)val; 
								break;
							case "relationship":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Acts.ActRelationship>), new JsonSerializationContext("relationship", context.JsonContext, retVal, context));
								if(val != null) retVal.Relationships = (List<TormeRo.Core.Model.Acts.ActRelationship>)val; 
								break;
							case "policy":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Security.SecurityPolicyInstance>), new JsonSerializationContext("policy", context.JsonContext, retVal, context));
								if(val != null) retVal.Policies = (List<TormeRo.Core.Model.Security.SecurityPolicyInstance>)val; 
								break;
							case "extension":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.DataTypes.ActExtension>), new JsonSerializationContext("extension", context.JsonContext, retVal, context));
								if(val != null) retVal.Extensions = (List<TormeRo.Core.Model.DataTypes.ActExtension>)val; 
								break;
							case "note":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.DataTypes.ActNote>), new JsonSerializationContext("note", context.JsonContext, retVal, context));
								if(val != null) retVal.Notes = (List<TormeRo.Core.Model.DataTypes.ActNote>)val; 
								break;
							case "tag":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.DataTypes.ActTag>), new JsonSerializationContext("tag", context.JsonContext, retVal, context));
								if(val != null) retVal.Tags = (List<TormeRo.Core.Model.DataTypes.ActTag>)val; 
								break;
							case "protocol":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Acts.ActProtocol>), new JsonSerializationContext("protocol", context.JsonContext, retVal, context));
								if(val != null) retVal.Protocols = (List<TormeRo.Core.Model.Acts.ActProtocol>)val; 
								break;
							case "participation":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Acts.ActParticipation>), new JsonSerializationContext("participation", context.JsonContext, retVal, context));
								if(val != null) retVal.Participations = (List<TormeRo.Core.Model.Acts.ActParticipation>)val; 
								break;
							case "geo":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.GeoTag), new JsonSerializationContext("geo", context.JsonContext, retVal, context));
								if(val != null) retVal.GeoTag = (TormeRo.Core.Model.DataTypes.GeoTag)val; 
								break;
							case "previousVersion":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("previousVersion", context.JsonContext, retVal, context));
								if(val != null) retVal.PreviousVersionKey = (System.Guid?)val; 
								break;
							case "version":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("version", context.JsonContext, retVal, context));
								if(val != null) retVal.VersionKey = (System.Guid?)val; 
								break;
							case "sequence":
								r.Read();
								// sequence is read as long? and cast to Int64?, the same type
								// under another name.
								val = context.JsonContext.ReadElementUtil(r, typeof(long?), new JsonSerializationContext("sequence", context.JsonContext, retVal, context));
								if(val != null) retVal.VersionSequence = (System.Int64?)val; 
								break;
							case "creationTimeModel":
								r.Read();
								// creationTimeModel is read as a non-nullable DateTimeOffset,
								// unlike obsoletionTimeModel below, whose type allows null.
								val = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
								if(val != null) retVal.CreationTime = (System.DateTimeOffset)val; 
								break;
							case "creationTime":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
								if(val != null) retVal.CreationTimeXml = (System.String)val; 
								break;
							case "obsoletionTimeModel":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
								if(val != null) retVal.ObsoletionTime = (System.DateTimeOffset?)val; 
								break;
							case "obsoletionTime":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
								if(val != null) retVal.ObsoletionTimeXml = (System.String)val; 
								break;
							case "createdByModel":
								r.Read();
								// Provenance models are read whole as SecurityProvenance objects,
								// separately from the createdBy and obsoletedBy keys.
								val = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
								if(val != null) retVal.CreatedBy = (TormeRo.Core.Model.Security.SecurityProvenance)val; 
								break;
							case "obsoletedByModel":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
								if(val != null) retVal.ObsoletedBy = (TormeRo.Core.Model.Security.SecurityProvenance)val; 
								break;
							case "createdBy":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
								if(val != null) retVal.CreatedByKey = (System.Guid?)val; 
								break;
							case "obsoletedBy":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
								if(val != null) retVal.ObsoletedByKey = (System.Guid?)val; 
								break;
							case "id":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(System.Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
								// id sets Key. Because properties can come in any order, Key may
								// be set after child contexts for earlier properties were created
								// with retVal.
								if(val != null) retVal.Key = (System.Guid?)val; 
								break;
							case "operation":
								r.Read();
								val = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
								// operation is read as the BatchOperationType enum and cast back
								// to it.
								if(val != null) retVal.BatchOperation = (TormeRo.Core.Model.DataTypes.BatchOperationType)val; 
								break;
							default:
								// Unknown names are skipped along with their whole value,
								// including nested objects or arrays, so extra JSON fields are
								// ignored instead of causing an error.
								r.Skip();
								break;
					}
					else if(r.TokenType == JsonToken.EndObject && r.Depth == startDepth)
						return retVal;
					else
						throw new JsonSerializationException("JSON in invalid state");
				}
				// Reached only when the reader runs out of tokens before this object's EndObject;
				// the partly filled object is returned without an error.
				return retVal;
			}

			/// <summary>
			/// Convert from a simple string/object value
			/// </summary>
			public object FromSimpleValue(object o)
			{
				// Returns null for every input.
				return null;
			}

			/// <summary>
			/// Convert to a simple string/object value
			/// </summary>
			public object GetSimpleValue(object o)
			{
				// Returns null for every input, just like FromSimpleValue.
				return null;
			}
		}
}
