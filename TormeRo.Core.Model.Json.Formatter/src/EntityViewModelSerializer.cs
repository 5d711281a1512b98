/*
 * Converts an Entity to and from its JSON view-model form with Newtonsoft.Json, one named property
 * at a time. Serialize writes each property the context asks for through the context's JsonContext
 * helpers. When a related object or collection is absent and the context asks for a force-load,
 * Serialize loads it from the entity, stores it back on the entity and writes it, or registers a
 * miss on the context. Deserialize walks the tokens of one JSON object and reads each known
 * property through ReadElementUtil into a new Entity. When a $type names another type, Deserialize
 * hands the rest of the object to that type's formatter. The only state the class keeps is the
 * model binder used for that $type lookup.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model;
using TormeRo.Core.Model.Acts;
using TormeRo.Core.Model.Collection;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Entities;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.Model.Security;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using TormeRo.Core.Model.Interfaces;
using System.Collections.Generic;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// JSON view model serializer for <see cref="Entity"/>
    /// </summary>
    [ExcludeFromCodeCoverage]
	public class EntityViewModelSerializer : IJsonViewModelTypeFormatter
	{
		/// <summary>
		/// Gets the handles type.
		/// </summary>
		/// <value>The type of the handles.</value>
		public Type HandlesType
		{
			// Reports exactly Entity as the handled type; Deserialize can still return subclasses,
			// through other formatters, when the input carries a different $type.
			get
			{
				return typeof(Entity);
			}
		}

		/// <summary>
		/// Serialize
		/// </summary>
		public void Serialize(Newtonsoft.Json.JsonWriter w, object o, JsonSerializationContext context)
		{
			// Checking null here matters because casting null to Entity succeeds and yields null,
			// which would only fail later at the first property access.
			if (o == null) throw new ArgumentNullException(nameof(o));
			Entity obj = null;
			// The cast is the only statement in the try, so a failure means the object has the
			// wrong runtime type; it is rethrown as ArgumentException naming both types, with the
			// original exception kept as the inner exception.
			try { obj = (Entity)o; }
			catch(Exception e) { throw new ArgumentException(String.Format("Invalid type {0} provided, expected {1}", o.GetType(), typeof(Entity)), e); }
		
			// Properties are written in the fixed order of these blocks, and only as name and
			// value pairs: this method never writes the start or end of the JSON object itself.
			// Each block is skipped entirely when ShouldSerialize returns false for its JSON name.
			if (context.ShouldSerialize("address")) 
			{
				// An empty collection is handled like a missing one. If the entity has a key and
				// the context asks to force-load "address", the collection is fetched. Otherwise
				// nothing is written, so in the output an unloaded collection looks the same as an
				// empty one.
				if(obj.Addresses == null || obj.Addresses.Count == 0)
        	{ 
            // Collections are loaded by owner, so force-loading needs the entity's own key;
            // without a key the property is left out without any miss being recorded.
            if(obj.Key.HasValue && context.ShouldForceLoad("address", obj.Key.Value)) 
            {
                // LoadCollection is given the property name "Addresses", and ToList turns the
                // result into a concrete list, so the count check and the assignment below use the
                // same list.
                var result = obj.LoadCollection<EntityAddress>("Addresses", false, null).ToList();
                // A load that finds no rows writes nothing and instead registers a miss for
                // "address" against the entity key, so the context keeps a record of what could
                // not be found.
                if(result.Count > 0)
                {
										// The loaded list is stored on the entity before it is
										// written, so later reads of Addresses see it without
										// loading it a second time.
										obj.Addresses = result;
                		context.JsonContext.WritePropertyUtil(w, "address", obj.Addresses, context);
                }
                else 
										context.RegisterMissTarget("address", obj.Key.GetValueOrDefault());
            }
        	}
				else
				context.JsonContext.WritePropertyUtil(w, "address", obj.Addresses, context);
			 }

			// Single related objects follow the same pattern, but the load is triggered by the
			// foreign key ClassConceptKey: with no class key there is nothing to load, and the
			// property is omitted.
			if (context.ShouldSerialize("classConceptModel")) 
			{
				if(obj.ClassConcept == null)
        	{ 
            // Unlike the collection blocks, ShouldForceLoad receives the nullable entity key here,
            // and that key is not checked for a value first. A miss is still recorded against the
            // entity key, not against the concept key.
            if(obj.ClassConceptKey.HasValue && context.ShouldForceLoad("classConceptModel", obj.Key)) 
            {
                // LoadProperty resolves the "ClassConcept" navigation property by name; a null
                // result takes the miss branch.
                var result = obj.LoadProperty<Concept>("ClassConcept", false, null);
                if(result != null)
                {
										obj.ClassConcept = result;
                		context.JsonContext.WritePropertyUtil(w, "classConceptModel", obj.ClassConcept, context);
                }
                else 
										context.RegisterMissTarget("classConceptModel", obj.Key.GetValueOrDefault());
            }
        	}
				else
				context.JsonContext.WritePropertyUtil(w, "classConceptModel", obj.ClassConcept, context);
			 }

			// Each "...Model" name carries the full related object and the plain name carries only
			// its key, so both can be written for one relation when both are requested. The key is
			// written only when it has a value, so a null key leaves the property out instead of
			// writing null.
			if (context.ShouldSerialize("classConcept")) 
			{
				if(obj.ClassConceptKey.HasValue) 
               		context.JsonContext.WritePropertyUtil(w, "classConcept", obj.ClassConceptKey, context);
			 }

			if (context.ShouldSerialize("creationActModel")) 
			{
				if(obj.CreationAct == null)
        	{ 
            if(obj.CreationActKey.HasValue && context.ShouldForceLoad("creationActModel", obj.Key)) 
            {
                // Only this load passes its result through ApplyPrivacyPolicies before the null
                // check. The act that is stored on the entity and written is therefore the one
                // that call returns, not the one LoadProperty returned.
                var result = obj.LoadProperty<Act>("CreationAct", false, null).ApplyPrivacyPolicies();
                if(result != null)
                {
										obj.CreationAct = result;
                		context.JsonContext.WritePropertyUtil(w, "creationActModel", obj.CreationAct, context);
                }
                else 
										context.RegisterMissTarget("creationActModel", obj.Key.GetValueOrDefault());
            }
        	}
				else
				context.JsonContext.WritePropertyUtil(w, "creationActModel", obj.CreationAct, context);
			 }

			// Writes the creation act key on its own, independent of whether the act object above
			// was loaded.
			if (context.ShouldSerialize("creationAct")) 
			{
				if(obj.CreationActKey.HasValue) 
               		context.JsonContext.WritePropertyUtil(w, "creationAct", obj.CreationActKey, context);
			 }

			// Follows the class concept pattern, triggered by DeterminerConceptKey and loaded as a
			// Concept.
			if (context.ShouldSerialize("determinerConceptModel")) 
			{
				if(obj.DeterminerConcept == null)
        	{ 
            if(obj.DeterminerConceptKey.HasValue && context.ShouldForceLoad("determinerConceptModel", obj.Key)) 
            {
                var result = obj.LoadProperty<Concept>("DeterminerConcept", false, null);
                if(result != null)
                {
										obj.DeterminerConcept = result;
                		context.JsonContext.WritePropertyUtil(w, "determinerConceptModel", obj.DeterminerConcept, context);
                }
                else 
										context.RegisterMissTarget("determinerConceptModel", obj.Key.GetValueOrDefault());
            }
        	}
				else
				context.JsonContext.WritePropertyUtil(w, "determinerConceptModel", obj.DeterminerConcept, context);
			 }

			if (context.ShouldSerialize("determinerConcept")) 
			{
				if(obj.DeterminerConceptKey.HasValue) 
               		context.JsonContext.WritePropertyUtil(w, "determinerConcept", obj.DeterminerConceptKey, context);
			 }

			// Extensions follow the address pattern: the EntityExtension list is fetched by owner
			// key only when the current list is null or empty and a force-load is requested.
			if (context.ShouldSerialize("extension")) 
			{
				if(obj.Extensions == null || obj.Extensions.Count == 0)
        	{ 
            if(obj.Key.HasValue && context.ShouldForceLoad("extension", obj.Key.Value)) 
            {
                var result = obj.LoadCollection<EntityExtension>("Extensions", false, null).ToList();
                if(result.Count > 0)
                {
										obj.Extensions = result;
                		context.JsonContext.WritePropertyUtil(w, "extension", obj.Extensions, context);
                }
                else 
										context.RegisterMissTarget("extension", obj.Key.GetValueOrDefault());
            }
        	}
				else
				context.JsonContext.WritePropertyUtil(w, "extension", obj.Extensions, context);
			 }

			// Identifiers follow the same collection pattern, with EntityIdentifier items under
			// the JSON name "identifier".
			if (context.ShouldSerialize("identifier")) 
			{
				if(obj.Identifiers == null || obj.Identifiers.Count == 0)
        	{ 
            if(obj.Key.HasValue && context.ShouldForceLoad("identifier", obj.Key.Value)) 
            {
                var result = obj.LoadCollection<EntityIdentifier>("Identifiers", false, null).ToList();
                if(result.Count > 0)
                {
										obj.Identifiers = result;
                		context.JsonContext.WritePropertyUtil(w, "identifier", obj.Identifiers, context);
                }
                else 
										context.RegisterMissTarget("identifier", obj.Key.GetValueOrDefault());
            }
        	}
				else
				context.JsonContext.WritePropertyUtil(w, "identifier", obj.Identifiers, context);
			 }

			// Names follow the collection pattern. A non-empty list present on the entity is
			// written as it is, without consulting ShouldForceLoad.
			if (context.ShouldSerialize("name")) 
			{
				if(obj.Names == null || obj.Names.Count == 0)
        	{ 
            if(obj.Key.HasValue && context.ShouldForceLoad("name", obj.Key.Value)) 
            {
                var result = obj.LoadCollection<EntityName>("Names", false, null).ToList();
                if(result.Count > 0)
                {
										obj.Names = result;
                		context.JsonContext.WritePropertyUtil(w, "name", obj.Names, context);
                }
                else 
										context.RegisterMissTarget("name", obj.Key.GetValueOrDefault());
            }
        	}
				else
				context.JsonContext.WritePropertyUtil(w, "name", obj.Names, context);
			 }

			// Notes follow the collection pattern; a force-load that finds no notes registers a
			// miss under "note".
			if (context.ShouldSerialize("note")) 
			{
				if(obj.Notes == null || obj.Notes.Count == 0)
        	{ 
            if(obj.Key.HasValue && context.ShouldForceLoad("note", obj.Key.Value)) 
            {
                var result = obj.LoadCollection<EntityNote>("Notes", false, null).ToList();
                if(result.Count > 0)
                {
										obj.Notes = result;
                		context.JsonContext.WritePropertyUtil(w, "note", obj.Notes, context);
                }
                else 
										context.RegisterMissTarget("note", obj.Key.GetValueOrDefault());
            }
        	}
				else
				context.JsonContext.WritePropertyUtil(w, "note", obj.Notes, context);
			 }

			// Participations use ActParticipation items but are still loaded through the entity's
			// own key, like the other collections here.
			if (context.ShouldSerialize("participation")) 
			{
				if(obj.Participations == null || obj.Participations.Count == 0)
        	{ 
            if(obj.Key.HasValue && context.ShouldForceLoad("participation", obj.Key.Value)) 
            {
                var result = obj.LoadCollection<ActParticipation>("Participations", false, null).ToList();
                if(result.Count > 0)
                {
										obj.Participations = result;
                		context.JsonContext.WritePropertyUtil(w, "participation", obj.Participations, context);
                }
                else 
										context.RegisterMissTarget("participation", obj.Key.GetValueOrDefault());
            }
        	}
				else
				context.JsonContext.WritePropertyUtil(w, "participation", obj.Participations, context);
			 }

			// Relationships follow the collection pattern, with EntityRelationship items.
			if (context.ShouldSerialize("relationship")) 
			{
				if(obj.Relationships == null || obj.Relationships.Count == 0)
        	{ 
            if(obj.Key.HasValue && context.ShouldForceLoad("relationship", obj.Key.Value)) 
            {
                var result = obj.LoadCollection<EntityRelationship>("Relationships", false, null).ToList();
                if(result.Count > 0)
                {
										obj.Relationships = result;
                		context.JsonContext.WritePropertyUtil(w, "relationship", obj.Relationships, context);
                }
                else 
										context.RegisterMissTarget("relationship", obj.Key.GetValueOrDefault());
            }
        	}
				else
				context.JsonContext.WritePropertyUtil(w, "relationship", obj.Relationships, context);
			 }

			// The status concept follows the single-object pattern, triggered by StatusConceptKey.
			if (context.ShouldSerialize("statusConceptModel")) 
			{
				if(obj.StatusConcept == null)
        	{ 
            if(obj.StatusConceptKey.HasValue && context.ShouldForceLoad("statusConceptModel", obj.Key)) 
            {
                var result = obj.LoadProperty<Concept>("StatusConcept", false, null);
                if(result != null)
                {
										obj.StatusConcept = result;
                		context.JsonContext.WritePropertyUtil(w, "statusConceptModel", obj.StatusConcept, context);
                }
                else 
										context.RegisterMissTarget("statusConceptModel", obj.Key.GetValueOrDefault());
            }
        	}
				else
				context.JsonContext.WritePropertyUtil(w, "statusConceptModel", obj.StatusConcept, context);
			 }

			if (context.ShouldSerialize("statusConcept")) 
			{
				if(obj.StatusConceptKey.HasValue) 
               		context.JsonContext.WritePropertyUtil(w, "statusConcept", obj.StatusConceptKey, context);
			 }

			// Tags follow the collection pattern, with EntityTag items.
			if (context.ShouldSerialize("tag")) 
			{
				if(obj.Tags == null || obj.Tags.Count == 0)
        	{ 
            if(obj.Key.HasValue && context.ShouldForceLoad("tag", obj.Key.Value)) 
            {
                var result = obj.LoadCollection<EntityTag>("Tags", false, null).ToList();
                if(result.Count > 0)
                {
										obj.Tags = result;
                		context.JsonContext.WritePropertyUtil(w, "tag", obj.Tags, context);
                }
                else 
										context.RegisterMissTarget("tag", obj.Key.GetValueOrDefault());
            }
        	}
				else
				context.JsonContext.WritePropertyUtil(w, "tag", obj.Tags, context);
			 }

			// Telecom addresses follow the collection pattern, with EntityTelecomAddress items.
			if (context.ShouldSerialize("telecom")) 
			{
				if(obj.Telecoms == null || obj.Telecoms.Count == 0)
        	{ 
            if(obj.Key.HasValue && context.ShouldForceLoad("telecom", obj.Key.Value)) 
            {
                var result = obj.LoadCollection<EntityTelecomAddress>("Telecoms", false, null).ToList();
                if(result.Count > 0)
                {
										obj.Telecoms = result;
                		context.JsonContext.WritePropertyUtil(w, "telecom", obj.Telecoms, context);
                }
                else 
										context.RegisterMissTarget("telecom", obj.Key.GetValueOrDefault());
            }
        	}
				else
				context.JsonContext.WritePropertyUtil(w, "telecom", obj.Telecoms, context);
			 }

			// Unlike the other pairs, the template key is written before its model, so "template"
			// comes before "templateModel" in the output.
			if (context.ShouldSerialize("template")) 
			{
				if(obj.TemplateKey.HasValue) 
               		context.JsonContext.WritePropertyUtil(w, "template", obj.TemplateKey, context);
			 }

			// The template is loaded as a TemplateDefinition rather than a Concept, but otherwise
			// follows the single-object pattern.
			if (context.ShouldSerialize("templateModel")) 
			{
				if(obj.Template == null)
        	{ 
            if(obj.TemplateKey.HasValue && context.ShouldForceLoad("templateModel", obj.Key)) 
            {
                var result = obj.LoadProperty<TemplateDefinition>("Template", false, null);
                if(result != null)
                {
										obj.Template = result;
                		context.JsonContext.WritePropertyUtil(w, "templateModel", obj.Template, context);
                }
                else 
										context.RegisterMissTarget("templateModel", obj.Key.GetValueOrDefault());
            }
        	}
				else
				context.JsonContext.WritePropertyUtil(w, "templateModel", obj.Template, context);
			 }

			// The type concept follows the single-object pattern, triggered by TypeConceptKey.
			if (context.ShouldSerialize("typeConceptModel")) 
			{
				if(obj.TypeConcept == null)
        	{ 
            if(obj.TypeConceptKey.HasValue && context.ShouldForceLoad("typeConceptModel", obj.Key)) 
            {
                var result = obj.LoadProperty<Concept>("TypeConcept", false, null);
                if(result != null)
                {
										obj.TypeConcept = result;
                		context.JsonContext.WritePropertyUtil(w, "typeConceptModel", obj.TypeConcept, context);
                }
                else 
										context.RegisterMissTarget("typeConceptModel", obj.Key.GetValueOrDefault());
            }
        	}
				else
				context.JsonContext.WritePropertyUtil(w, "typeConceptModel", obj.TypeConcept, context);
			 }

			if (context.ShouldSerialize("typeConcept")) 
			{
				if(obj.TypeConceptKey.HasValue) 
               		context.JsonContext.WritePropertyUtil(w, "typeConcept", obj.TypeConceptKey, context);
			 }

			// Security policies follow the collection pattern, loaded as SecurityPolicyInstance
			// items.
			if (context.ShouldSerialize("policy")) 
			{
				if(obj.Policies == null || obj.Policies.Count == 0)
        	{ 
            if(obj.Key.HasValue && context.ShouldForceLoad("policy", obj.Key.Value)) 
            {
                var result = obj.LoadCollection<SecurityPolicyInstance>("Policies", false, null).ToList();
                if(result.Count > 0)
                {
										obj.Policies = result;
                		context.JsonContext.WritePropertyUtil(w, "policy", obj.Policies, context);
                }
                else 
										context.RegisterMissTarget("policy", obj.Key.GetValueOrDefault());
            }
        	}
				else
				context.JsonContext.WritePropertyUtil(w, "policy", obj.Policies, context);
			 }
 
			// There is no load path for the geo tag: it is written only when already present on
			// the entity.
			if (context.ShouldSerialize("geo")) 
			{
				if(obj.GeoTag != null) 
               		context.JsonContext.WritePropertyUtil(w, "geo", obj.GeoTag, context);
			 }

			// Version data is written only when present, so a new entity without version keys
			// yields none of these three properties.
			if (context.ShouldSerialize("previousVersion")) 
			{
				if(obj.PreviousVersionKey.HasValue) 
               		context.JsonContext.WritePropertyUtil(w, "previousVersion", obj.PreviousVersionKey, context);
			 }

			if (context.ShouldSerialize("version")) 
			{
				if(obj.VersionKey.HasValue) 
               		context.JsonContext.WritePropertyUtil(w, "version", obj.VersionKey, context);
			 }

			if (context.ShouldSerialize("sequence")) 
			{
				if(obj.VersionSequence.HasValue) 
               		context.JsonContext.WritePropertyUtil(w, "sequence", obj.VersionSequence, context);
			 }

			// Unlike the neighbouring blocks, this one has no presence check: CreationTime is
			// written whenever it is requested.
			if (context.ShouldSerialize("creationTimeModel")) 
				context.JsonContext.WritePropertyUtil(w, "creationTimeModel", obj.CreationTime, context);

			// The string form of the creation time is written separately from the model value, and
			// only when that string is not null.
			if (context.ShouldSerialize("creationTime")) 
			{
				if(obj.CreationTimeXml != null) 
               		context.JsonContext.WritePropertyUtil(w, "creationTime", obj.CreationTimeXml, context);
			 }

			// The obsoletion time is nullable, so both of its forms are omitted for an entity that
			// has not been obsoleted.
			if (context.ShouldSerialize("obsoletionTimeModel")) 
			{
				if(obj.ObsoletionTime.HasValue) 
               		context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", obj.ObsoletionTime, context);
			 }

			if (context.ShouldSerialize("obsoletionTime")) 
			{
				if(obj.ObsoletionTimeXml != null) 
               		context.JsonContext.WritePropertyUtil(w, "obsoletionTime", obj.ObsoletionTimeXml, context);
			 }

			// Creation provenance follows the single-object pattern, triggered by CreatedByKey and
			// loaded as SecurityProvenance.
			if (context.ShouldSerialize("createdByModel")) 
			{
				if(obj.CreatedBy == null)
        	{ 
            if(obj.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", obj.Key)) 
            {
                var result = obj.LoadProperty<SecurityProvenance>("CreatedBy", false, null);
                if(result != null)
                {
										obj.CreatedBy = result;
                		context.JsonContext.WritePropertyUtil(w, "createdByModel", obj.CreatedBy, context);
                }
                else 
										context.RegisterMissTarget("createdByModel", obj.Key.GetValueOrDefault());
            }
        	}
				else
				context.JsonContext.WritePropertyUtil(w, "createdByModel", obj.CreatedBy, context);
			 }

			// Obsoletion provenance follows the same pattern, triggered by ObsoletedByKey.
			if (context.ShouldSerialize("obsoletedByModel")) 
			{
				if(obj.ObsoletedBy == null)
        	{ 
            if(obj.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", obj.Key)) 
            {
                var result = obj.LoadProperty<SecurityProvenance>("ObsoletedBy", false, null);
                if(result != null)
                {
										obj.ObsoletedBy = result;
                		context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", obj.ObsoletedBy, context);
                }
                else 
										context.RegisterMissTarget("obsoletedByModel", obj.Key.GetValueOrDefault());
            }
        	}
				else
				context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", obj.ObsoletedBy, context);
			 }

			// Provenance keys are written after both provenance objects, so in the output they do
			// not sit next to their models.
			if (context.ShouldSerialize("createdBy")) 
			{
				if(obj.CreatedByKey.HasValue) 
               		context.JsonContext.WritePropertyUtil(w, "createdBy", obj.CreatedByKey, context);
			 }

			if (context.ShouldSerialize("obsoletedBy")) 
			{
				if(obj.ObsoletedByKey.HasValue) 
               		context.JsonContext.WritePropertyUtil(w, "obsoletedBy", obj.ObsoletedByKey, context);
			 }

			// The entity key is written near the end, and only when it has a value.
			if (context.ShouldSerialize("id")) 
			{
				if(obj.Key.HasValue) 
               		context.JsonContext.WritePropertyUtil(w, "id", obj.Key, context);
			 }

			// The batch operation is written whenever requested, with no presence check, so a
			// default value still appears in the output.
			if (context.ShouldSerialize("operation")) 
				context.JsonContext.WritePropertyUtil(w, "operation", obj.BatchOperation, context);
		}

		/// <summary>
		/// Deserialize the specified object
		/// </summary>
		public object Deserialize(Newtonsoft.Json.JsonReader r, Type asType, JsonSerializationContext context)
		{
			// Properties are set on a new Entity as they arrive, and any property absent from the
			// JSON keeps the value the Entity constructor gave it.
			Entity retVal = new Entity();
			// initDepth is the depth of the EndObject that closes this object. On StartObject at
			// root depth 0, the matching EndObject is also at depth 0. When another formatter
			// hands over just after reading a $type string, which sits at depth 1, the decrement
			// again gives 0.
			int initDepth = r.Depth;
			if(r.TokenType != JsonToken.StartObject)
				initDepth--;

			// o is shared by all cases, and each case tests it right after its own read, so a
			// value from one property is never assigned to another.
			object o = null;
			// Each pass reads one token; property values are consumed inside the cases, so at this
			// level only property names and the closing EndObject are expected.
			while(r.Read())
			{
				switch(r.TokenType)
				{
					case JsonToken.PropertyName:
						// The property name selects both the type passed to ReadElementUtil and
						// the member that is set; a C# string switch matches names exactly,
						// including case.
						switch(r.Value as string)
						{
							case "$type":
								// ReadAsString takes the $type value, and the binder resolves that
								// name against a fixed model assembly name.
								var type = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
								// When the bound type is not Entity, the rest of the object is
								// read by that type's formatter and the result is returned; the
								// cast to Entity throws when that result does not derive from
								// Entity. Properties read before $type stay on the discarded
								// retVal, so only the properties after $type reach the returned
								// object.
								if(type != typeof(Entity)) 
									return (Entity)context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
								// A $type naming Entity itself changes nothing, and reading
								// continues on this object.
								break;
								
							case "classConcept":
									// Read moves the reader from the property name onto its value
									// before ReadElementUtil is called. Each value is read with a
									// child JsonSerializationContext named for the property, with
									// retVal as its parent.
									r.Read();
                  o = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("classConcept", context.JsonContext, retVal, context));
									// A null result leaves the member as it was, so nothing is
									// ever reset to null here.
									if (o != null)
										retVal.ClassConceptKey = (Guid?)o;
								break;

							case "creationAct":
									r.Read();
                  // Only the key is read here; the act itself arrives separately under
                  // "creationActModel".
                  o = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("creationAct", context.JsonContext, retVal, context));
									if (o != null)
										retVal.CreationActKey = (Guid?)o;
								break;

							case "determinerConcept":
									r.Read();
                  o = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("determinerConcept", context.JsonContext, retVal, context));
									if (o != null)
										retVal.DeterminerConceptKey = (Guid?)o;
								break;

							case "statusConcept":
									r.Read();
                  o = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("statusConcept", context.JsonContext, retVal, context));
									if (o != null)
										retVal.StatusConceptKey = (Guid?)o;
								break;

							case "template":
									r.Read();
                  o = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("template", context.JsonContext, retVal, context));
									if (o != null)
										retVal.TemplateKey = (Guid?)o;
								break;

							case "typeConcept":
									r.Read();
                  o = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("typeConcept", context.JsonContext, retVal, context));
									if (o != null)
										retVal.TypeConceptKey = (Guid?)o;
								break;

							case "address":
									r.Read();
                  // Collections are read as concrete List<T> values and assigned whole, replacing
                  // the list the new entity held.
                  o = context.JsonContext.ReadElementUtil(r, typeof(List<EntityAddress>), new JsonSerializationContext("address", context.JsonContext, retVal, context));
									if (o != null)
										retVal.Addresses = (List<EntityAddress>)o;
								break;

							case "classConceptModel":
									r.Read();
                  o = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("classConceptModel", context.JsonContext, retVal, context));
									if (o != null)
										retVal.ClassConcept = (Concept)o;
								break;

							case "creationActModel":
									r.Read();
                  // The act is read as a plain Act and assigned as it is; only Serialize's load
                  // path calls ApplyPrivacyPolicies.
                  o = context.JsonContext.ReadElementUtil(r, typeof(Act), new JsonSerializationContext("creationActModel", context.JsonContext, retVal, context));
									if (o != null)
										retVal.CreationAct = (Act)o;
								break;

							case "determinerConceptModel":
									r.Read();
                  o = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("determinerConceptModel", context.JsonContext, retVal, context));
									if (o != null)
										retVal.DeterminerConcept = (Concept)o;
								break;

							case "extension":
									r.Read();
                  o = context.JsonContext.ReadElementUtil(r, typeof(List<EntityExtension>), new JsonSerializationContext("extension", context.JsonContext, retVal, context));
									if (o != null)
										retVal.Extensions = (List<EntityExtension>)o;
								break;

							case "identifier":
									r.Read();
                  o = context.JsonContext.ReadElementUtil(r, typeof(List<EntityIdentifier>), new JsonSerializationContext("identifier", context.JsonContext, retVal, context));
									if (o != null)
										retVal.Identifiers = (List<EntityIdentifier>)o;
								break;

							case "name":
									r.Read();
                  o = context.JsonContext.ReadElementUtil(r, typeof(List<EntityName>), new JsonSerializationContext("name", context.JsonContext, retVal, context));
									if (o != null)
										retVal.Names = (List<EntityName>)o;
								break;

							case "note":
									r.Read();
                  o = context.JsonContext.ReadElementUtil(r, typeof(List<EntityNote>), new JsonSerializationContext("note", context.JsonContext, retVal, context));
									if (o != null)
										retVal.Notes = (List<EntityNote>)o;
								break;

							case "participation":
									r.Read();
                  o = context.JsonContext.ReadElementUtil(r, typeof(List<ActParticipation>), new JsonSerializationContext("participation", context.JsonContext, retVal, context));
									if (o != null)
										retVal.Participations = (List<ActParticipation>)o;
								break;

							case "relationship":
									r.Read();
                  o = context.JsonContext.ReadElementUtil(r, typeof(List<EntityRelationship>), new JsonSerializationContext("relationship", context.JsonContext, retVal, context));
									if (o != null)
										retVal.Relationships = (List<EntityRelationship>)o;
								break;

							case "statusConceptModel":
									r.Read();
                  o = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("statusConceptModel", context.JsonContext, retVal, context));
									if (o != null)
										retVal.StatusConcept = (Concept)o;
								break;

							case "tag":
									r.Read();
                  o = context.JsonContext.ReadElementUtil(r, typeof(List<EntityTag>), new JsonSerializationContext("tag", context.JsonContext, retVal, context));
									if (o != null)
										retVal.Tags = (List<EntityTag>)o;
								break;

							case "telecom":
									r.Read();
                  o = context.JsonContext.ReadElementUtil(r, typeof(List<EntityTelecomAddress>), new JsonSerializationContext("telecom", context.JsonContext, retVal, context));
									if (o != null)
										retVal.Telecoms = (List<EntityTelecomAddress>)o;
								break;

							case "templateModel":
									r.Read();
                  // The template object is read as a TemplateDefinition; its key arrives
                  // separately under "template".
                  o = context.JsonContext.ReadElementUtil(r, typeof(TemplateDefinition), new JsonSerializationContext("templateModel", context.JsonContext, retVal, context));
									if (o != null)
										retVal.Template = (TemplateDefinition)o;
								break;

							case "typeConceptModel":
									r.Read();
                  o = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("typeConceptModel", context.JsonContext, retVal, context));
									if (o != null)
										retVal.TypeConcept = (Concept)o;
								break;

							case "policy":
									r.Read();
                  o = context.JsonContext.ReadElementUtil(r, typeof(List<SecurityPolicyInstance>), new JsonSerializationContext("policy", context.JsonContext, retVal, context));
									if (o != null)
										retVal.Policies = (List<SecurityPolicyInstance>)o;
								break;

							case "geo":
									r.Read();
                  // The geo tag is read as a GeoTag object and assigned only when the result is
                  // not null.
                  o = context.JsonContext.ReadElementUtil(r, typeof(GeoTag), new JsonSerializationContext("geo", context.JsonContext, retVal, context));
									if (o != null)
										retVal.GeoTag = (GeoTag)o;
								break;

							case "previousVersion":
									r.Read();
                  o = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("previousVersion", context.JsonContext, retVal, context));
									if (o != null)
										retVal.PreviousVersionKey = (Guid?)o;
								break;

							case "version":
									r.Read();
                  o = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("version", context.JsonContext, retVal, context));
									if (o != null)
										retVal.VersionKey = (Guid?)o;
								break;

							case "sequence":
									r.Read();
                  // The sequence is read as a nullable long and assigned to VersionSequence.
                  o = context.JsonContext.ReadElementUtil(r, typeof(long?), new JsonSerializationContext("sequence", context.JsonContext, retVal, context));
									if (o != null)
										retVal.VersionSequence = (long?)o;
								break;

							case "creationTimeModel":
									r.Read();
                  // Read as a non-nullable DateTimeOffset. The unboxing cast below runs only when
                  // o is not null, and it throws if o holds a different type.
                  o = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
									if (o != null)
										retVal.CreationTime = (DateTimeOffset)o;
								break;

							case "creationTime":
									r.Read();
                  // The string form of the creation time is kept in CreationTimeXml, separate from
                  // the typed value read under "creationTimeModel".
                  o = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
									if (o != null)
										retVal.CreationTimeXml = (string)o;
								break;

							case "obsoletionTimeModel":
									r.Read();
                  o = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
									if (o != null)
										retVal.ObsoletionTime = (DateTimeOffset?)o;
								break;

							case "obsoletionTime":
									r.Read();
                  o = context.JsonContext.ReadElementUtil(r, typeof(string), new JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
									if (o != null)
										retVal.ObsoletionTimeXml = (string)o;
								break;

							case "createdByModel":
									r.Read();
                  // Both provenance objects are read as SecurityProvenance, and their keys arrive
                  // separately under "createdBy" and "obsoletedBy".
                  o = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
									if (o != null)
										retVal.CreatedBy = (SecurityProvenance)o;
								break;

							case "obsoletedByModel":
									r.Read();
                  o = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
									if (o != null)
										retVal.ObsoletedBy = (SecurityProvenance)o;
								break;

							case "createdBy":
									r.Read();
                  o = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
									if (o != null)
										retVal.CreatedByKey = (Guid?)o;
								break;

							case "obsoletedBy":
									r.Read();
                  o = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
									if (o != null)
										retVal.ObsoletedByKey = (Guid?)o;
								break;

							case "id":
									r.Read();
                  // The JSON "id" becomes the entity's Key.
                  o = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
									if (o != null)
										retVal.Key = (Guid?)o;
								break;

							case "operation":
									r.Read();
                  // The operation is read as a BatchOperationType value and assigned to
                  // BatchOperation.
                  o = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
									if (o != null)
										retVal.BatchOperation = (BatchOperationType)o;
								break;

							default:
								// Skip, called while the reader is on an unknown property name,
								// passes over that property's whole value, nested objects and
								// arrays included, so unknown properties are ignored rather than
								// rejected.
								r.Skip();
								break;
						}
						// This break leaves only the inner switch on the property name; the loop
						// then reads the next token.
						break;
					case JsonToken.EndObject:
						// An EndObject at the starting depth closes this object and returns it.
						// One at any other depth means the reader is out of step with the
						// structure, so it is rejected.
						if(r.Depth == initDepth)
							return retVal;
						else
							throw new JsonSerializationException("JSON in invalid state");
					// Any other token at this level, including a value with no property name or a
					// comment, stops the read with an exception.
					default:
						throw new JsonSerializationException("JSON in invalid state");
				}
			}
			// Reached only when the input ends before the closing EndObject; the partly filled
			// entity is then returned without an error.
			return retVal;
		}
		
		/// <summary>
		/// Convert from simple value 
		/// </summary>
		public object FromSimpleValue(object o)
		{
			// doesn't support a simple value for this object
			return null;
		}

		/// <summary>
		/// Convert to a simple value
		/// </summary>
		public object GetSimpleValue(object o)
		{
			// doesn't support a simple value for this object
			return null;
		}

		/// <summary>
		/// The model type binder
		/// </summary>
		private ModelSerializationBinder m_binder = new ModelSerializationBinder();
	}
}
