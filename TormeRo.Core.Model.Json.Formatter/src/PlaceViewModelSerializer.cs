/*
 * Converts a Place entity to and from JSON. Serialize checks each JSON name against the context
 * and writes the requested values. For an empty related collection or an unloaded related object,
 * it may force a load through the entity, store the result back on the entity and write it, or
 * tell the context of a miss. Deserialize reads property names until the object's own closing
 * token, reading each known value through the shared JsonContext with a child context and skipping
 * unknown names. A $type naming another type hands the rest of the read to that type's formatter.
 * Both simple-value methods return null.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Roles;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.Model.Security;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis; using TormeRo.Core;

namespace TormeRo.Core.Model.Json.Formatter
{
	using Entities = TormeRo.Core.Model.Entities;
	/// <summary>
	/// Represents a json formatter that is capable of formatting places
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class PlaceViewModelSerializer : IJsonViewModelTypeFormatter
	{
		// Binder
		ModelSerializationBinder m_binder = new ModelSerializationBinder();
		/// <summary>
		/// Gets the handled type
		/// </summary>
		public Type HandlesType
		{
			get
			{
				// Reports Place as the handled type. Deserialize compares a bound $type against
				// this same type to decide whether to hand the read to another formatter.
				return typeof(TormeRo.Core.Model.Entities.Place);
			}
		}
		/// <summary>
		/// Serialize the object 
		/// </summary>
		public void Serialize(Newtonsoft.Json.JsonWriter w, object o, JsonSerializationContext context)
		{
            // A null object has no type to check, so it fails before the cast with an
            // ArgumentNullException naming the parameter.
            if (o == null)
                throw new ArgumentNullException(nameof(o));

			// Declared outside the try so the cast result stays usable after it. The catch wraps
			// any cast failure, such as being given some other entity, in an ArgumentException
			// that reports both the actual and the expected type and keeps the original as the
			// inner exception.
			Entities.Place data = null;
            try
            {
                data = (Entities.Place)o;
            }
            catch (Exception e)
            {
                throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(Entities.Place)}", e);
            }

    		// Properties are written in a fixed order, each only when the context's
    		// ShouldSerialize allows its JSON name. The method writes no start or end object token
    		// itself, so the caller must open and close the object around these properties.
    		// IsMobile is written whenever requested, with no check for a default value.
    		if(context.ShouldSerialize("isMobile")) 
			{
				context.JsonContext.WritePropertyUtil(w, "isMobile", data.IsMobile, context);
			}
            // Every list below follows this collection pattern. A non-empty loaded list is written
            // as it stands. A null or empty one is written only after a forced load returns items;
            // otherwise nothing is written under this name. For example, a Place with no Services
            // and a Key for which ShouldForceLoad returns false produces no service property at
            // all, not an empty array.
            if (context.ShouldSerialize("service"))
            {
                // Query persistence services but we only do this if the serializer says force load
                if (data.Services == null || data.Services.Count == 0)
                {
                    // Key must have a value before force loading, because Key.Value is passed on
                    // and would throw on null. A keyless place with no services simply gets no
                    // service property.
                    if (data.Key.HasValue && context.ShouldForceLoad("service", data.Key.Value))
                    {
                        // ToList materialises the loaded sequence once, so the count check, the
                        // assignment and the write all use the same items rather than enumerating
                        // the load again.
                        var lvalues = data.LoadCollection<Entities.PlaceService>("Services").ToList();
                        if (lvalues.Count > 0)
                        {

                            // Assigning the loaded list back changes the object passed in, so
                            // later code holding this Place, or a second serialization of it, sees
                            // the loaded services without loading again. When the load returns no
                            // items, the context is told of a miss for this name and key instead,
                            // and nothing is written.
                            data.Services = lvalues;
                            context.JsonContext.WritePropertyUtil(w, "service", data.Services, context);
                        }
                        else
                            context.RegisterMissTarget("service", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "service", data.Services, context);
            }
            // Same collection pattern as service, applied to Addresses under the JSON name
            // address.
            if (context.ShouldSerialize("address"))
            {
                // Query persistence services but we only do this if the serializer says force load
                if (data.Addresses == null || data.Addresses.Count == 0)
                {
                    if (data.Key.HasValue && context.ShouldForceLoad("address", data.Key.Value))
                    {
                        var lvalues = data.LoadCollection<Entities.EntityAddress>("Addresses").ToList();
                        if (lvalues.Count > 0)
                        {

                            // Loaded addresses replace the null or empty Addresses on the entity
                            // before being written, as with services.
                            data.Addresses = lvalues;
                            context.JsonContext.WritePropertyUtil(w, "address", data.Addresses, context);
                        }
                        else
                            context.RegisterMissTarget("address", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "address", data.Addresses, context);
            }
            // Every ...Model property below follows this single-reference pattern. An already
            // loaded object is written. Otherwise loading is tried only when the matching key
            // field has a value and ShouldForceLoad agrees. A load that yields null records a miss
            // for this name, and a refused load writes nothing.
            if (context.ShouldSerialize("classConceptModel"))
            {
                // Query persistence services but we only do this if the serializer says force load
                if (data.ClassConcept == null)
                {
                    // Here the guard is on ClassConceptKey, not Key. data.Key is passed to
                    // ShouldForceLoad as a nullable value rather than through Key.Value, so this
                    // branch can run for a place without a Key.
                    if (data.ClassConceptKey.HasValue && context.ShouldForceLoad("classConceptModel", data.Key))
                    {
                        var lvalues = data.LoadProperty<Core.Model.DataTypes.Concept>("ClassConcept");
                        if (lvalues != null)
                        {

                            // The loaded concept is stored on the entity, so the same Place
                            // carries it afterwards without another load.
                            data.ClassConcept = lvalues;
                            context.JsonContext.WritePropertyUtil(w, "classConceptModel", data.ClassConcept, context);
                        }
                        else
                            context.RegisterMissTarget("classConceptModel", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "classConceptModel", data.ClassConcept, context);
            }
            // The key form is written separately from classConceptModel, so a request may get the
            // identifier, the full concept or both. A null key writes nothing.
            if (context.ShouldSerialize("classConcept"))
            {
                if (data.ClassConceptKey.HasValue)
				    context.JsonContext.WritePropertyUtil(w, "classConcept", data.ClassConceptKey, context);
			}
            // Same single-reference pattern for the act tied to the place's creation, guarded by
            // CreationActKey.
            if (context.ShouldSerialize("creationActModel"))
            {
                // Query persistence services but we only do this if the serializer says force load
                if (data.CreationAct == null)
                {
                    if (data.CreationActKey.HasValue && context.ShouldForceLoad("creationActModel", data.Key))
                    {
                        // The loaded act passes through ApplyPrivacyPolicies before the null check
                        // and before being stored, so whatever that call returns is what gets
                        // checked, assigned and written.
                        var lvalues = data.LoadProperty<Core.Model.Acts.Act>("CreationAct").ApplyPrivacyPolicies();
                        if (lvalues != null)
                        {

                            data.CreationAct = lvalues;
                            context.JsonContext.WritePropertyUtil(w, "creationActModel", data.CreationAct, context);
                        }
                        else
                            context.RegisterMissTarget("creationActModel", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "creationActModel", data.CreationAct, context);
            }
            // Writes only the identifier of the creation act, and only when one is set.
            if (context.ShouldSerialize("creationAct"))
            {
                if (data.CreationActKey.HasValue)
				    context.JsonContext.WritePropertyUtil(w, "creationAct", data.CreationActKey, context);
			}
            // Same single-reference pattern for the determiner concept, guarded by
            // DeterminerConceptKey.
            if (context.ShouldSerialize("determinerConceptModel"))
            {
                // Query persistence services but we only do this if the serializer says force load
                if (data.DeterminerConcept == null)
                {
                    if (data.DeterminerConceptKey.HasValue && context.ShouldForceLoad("determinerConceptModel", data.Key))
                    {
                        var lvalues = data.LoadProperty<Core.Model.DataTypes.Concept>("DeterminerConcept");
                        if (lvalues != null)
                        {

                            data.DeterminerConcept = lvalues;
                            context.JsonContext.WritePropertyUtil(w, "determinerConceptModel", data.DeterminerConcept, context);
                        }
                        else
                            context.RegisterMissTarget("determinerConceptModel", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "determinerConceptModel", data.DeterminerConcept, context);
            }
            // Identifier form of the determiner, skipped when DeterminerConceptKey is null.
            if (context.ShouldSerialize("determinerConcept"))
            {
                if (data.DeterminerConceptKey.HasValue)
				    context.JsonContext.WritePropertyUtil(w, "determinerConcept", data.DeterminerConceptKey, context);
			}
            // Same collection pattern for Extensions under the name extension.
            if (context.ShouldSerialize("extension"))
            {
                // Query persistence services but we only do this if the serializer says force load
                if (data.Extensions == null || data.Extensions.Count == 0)
                {
                    if (data.Key.HasValue && context.ShouldForceLoad("extension", data.Key.Value))
                    {
                        var lvalues = data.LoadCollection<Core.Model.DataTypes.EntityExtension>("Extensions").ToList();
                        if (lvalues.Count > 0)
                        {

                            data.Extensions = lvalues;
                            context.JsonContext.WritePropertyUtil(w, "extension", data.Extensions, context);
                        }
                        else
                            context.RegisterMissTarget("extension", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "extension", data.Extensions, context);
            }
            // Same collection pattern for Identifiers. An empty list is treated like null and may
            // trigger a forced load.
            if (context.ShouldSerialize("identifier"))
            {
                // Query persistence services but we only do this if the serializer says force load
                if (data.Identifiers == null || data.Identifiers.Count == 0)
                {
                    if (data.Key.HasValue && context.ShouldForceLoad("identifier", data.Key.Value))
                    {
                        var lvalues = data.LoadCollection<Core.Model.DataTypes.EntityIdentifier>("Identifiers").ToList();
                        if (lvalues.Count > 0)
                        {

                            data.Identifiers = lvalues;
                            context.JsonContext.WritePropertyUtil(w, "identifier", data.Identifiers, context);
                        }
                        else
                            context.RegisterMissTarget("identifier", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "identifier", data.Identifiers, context);
            }
            // Same collection pattern for Names under the JSON name name.
            if (context.ShouldSerialize("name"))
            {
                // Query persistence services but we only do this if the serializer says force load
                if (data.Names == null || data.Names.Count == 0)
                {
                    if (data.Key.HasValue && context.ShouldForceLoad("name", data.Key.Value))
                    {
                        var lvalues = data.LoadCollection<Entities.EntityName>("Names").ToList();
                        if (lvalues.Count > 0)
                        {

                            data.Names = lvalues;
                            context.JsonContext.WritePropertyUtil(w, "name", data.Names, context);
                        }
                        else
                            context.RegisterMissTarget("name", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "name", data.Names, context);
            }
            // Same collection pattern for Notes.
            if (context.ShouldSerialize("note"))
            {
                // Query persistence services but we only do this if the serializer says force load
                if (data.Notes == null || data.Notes.Count == 0)
                {
                    if (data.Key.HasValue && context.ShouldForceLoad("note", data.Key.Value))
                    {
                        var lvalues = data.LoadCollection<Core.Model.DataTypes.EntityNote>("Notes").ToList();
                        if (lvalues.Count > 0)
                        {

                            data.Notes = lvalues;
                            context.JsonContext.WritePropertyUtil(w, "note", data.Notes, context);
                        }
                        else
                            context.RegisterMissTarget("note", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "note", data.Notes, context);
            }
            // Same collection pattern for Participations, with loaded items typed as act
            // participations.
            if (context.ShouldSerialize("participation"))
            {
                // Query persistence services but we only do this if the serializer says force load
                if (data.Participations == null || data.Participations.Count == 0)
                {
                    if (data.Key.HasValue && context.ShouldForceLoad("participation", data.Key.Value))
                    {
                        var lvalues = data.LoadCollection<Core.Model.Acts.ActParticipation>("Participations").ToList();
                        if (lvalues.Count > 0)
                        {

                            data.Participations = lvalues;
                            context.JsonContext.WritePropertyUtil(w, "participation", data.Participations, context);
                        }
                        else
                            context.RegisterMissTarget("participation", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "participation", data.Participations, context);
            }
            // Same collection pattern for Relationships.
            if (context.ShouldSerialize("relationship"))
            {
                // Query persistence services but we only do this if the serializer says force load
                if (data.Relationships == null || data.Relationships.Count == 0)
                {
                    if (data.Key.HasValue && context.ShouldForceLoad("relationship", data.Key.Value))
                    {
                        var lvalues = data.LoadCollection<Entities.EntityRelationship>("Relationships").ToList();
                        if (lvalues.Count > 0)
						{

                            data.Relationships = lvalues;
                            context.JsonContext.WritePropertyUtil(w, "relationship", data.Relationships, context);
                        }
                        else
                            context.RegisterMissTarget("relationship", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "relationship", data.Relationships, context);
            }
            // Same single-reference pattern for StatusConcept, guarded by StatusConceptKey.
            if (context.ShouldSerialize("statusConceptModel"))
            {
                // Query persistence services but we only do this if the serializer says force load
                if (data.StatusConcept == null)
                {
                    if (data.StatusConceptKey.HasValue && context.ShouldForceLoad("statusConceptModel", data.Key))
                    {
                        var lvalues = data.LoadProperty<Core.Model.DataTypes.Concept>("StatusConcept");
                        if (lvalues != null)
                        {

                            data.StatusConcept = lvalues;
                            context.JsonContext.WritePropertyUtil(w, "statusConceptModel", data.StatusConcept, context);
                        }
                        else
                            context.RegisterMissTarget("statusConceptModel", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "statusConceptModel", data.StatusConcept, context);
            }
            // Status identifier, written only when StatusConceptKey has a value.
            if (context.ShouldSerialize("statusConcept"))
            {
                if (data.StatusConceptKey.HasValue)
				    context.JsonContext.WritePropertyUtil(w, "statusConcept", data.StatusConceptKey, context);
			}
            // Same collection pattern for Tags.
            if (context.ShouldSerialize("tag"))
            {
                // Query persistence services but we only do this if the serializer says force load
                if (data.Tags == null || data.Tags.Count == 0)
                {
                    if (data.Key.HasValue && context.ShouldForceLoad("tag", data.Key.Value))
                    {
                        var lvalues = data.LoadCollection<Core.Model.DataTypes.EntityTag>("Tags").ToList();
                        if (lvalues.Count > 0)
                        {

                            data.Tags = lvalues;
                            context.JsonContext.WritePropertyUtil(w, "tag", data.Tags, context);
                        }
                        else
                            context.RegisterMissTarget("tag", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "tag", data.Tags, context);
            }
            // Same collection pattern for Telecoms under the name telecom.
            if (context.ShouldSerialize("telecom"))
            {
                // Query persistence services but we only do this if the serializer says force load
                if (data.Telecoms == null || data.Telecoms.Count == 0)
                {
                    if (data.Key.HasValue && context.ShouldForceLoad("telecom", data.Key.Value))
                    {
                        var lvalues = data.LoadCollection<Entities.EntityTelecomAddress>("Telecoms").ToList();
                        if (lvalues.Count > 0)
                        {

                            data.Telecoms = lvalues;
                            context.JsonContext.WritePropertyUtil(w, "telecom", data.Telecoms, context);
                        }
                        else
                            context.RegisterMissTarget("telecom", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "telecom", data.Telecoms, context);
            }
            // Unlike the concept pairs above, the template identifier is written before its model,
            // so template comes before templateModel in the output.
            if (context.ShouldSerialize("template"))
            {
                if (data.TemplateKey.HasValue)
				    context.JsonContext.WritePropertyUtil(w, "template", data.TemplateKey, context);
			}
            if (context.ShouldSerialize("templateModel"))
            {
                // Query persistence services but we only do this if the serializer says force load
                if (data.Template == null)
                {
                    // Template loading is gated on TemplateKey and, like the other references,
                    // passes the nullable Key to ShouldForceLoad.
                    if (data.TemplateKey.HasValue && context.ShouldForceLoad("templateModel", data.Key))
                    {
                        var lvalues = data.LoadProperty<Core.Model.DataTypes.TemplateDefinition>("Template");
                        if (lvalues != null)
                        {

                            data.Template = lvalues;
                            context.JsonContext.WritePropertyUtil(w, "templateModel", data.Template, context);
                        }
                        else
                            context.RegisterMissTarget("templateModel", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "templateModel", data.Template, context);
            }
            // Same single-reference pattern for TypeConcept, guarded by TypeConceptKey.
            if (context.ShouldSerialize("typeConceptModel"))
            {
                // Query persistence services but we only do this if the serializer says force load
                if (data.TypeConcept == null)
                {
                    if (data.TypeConceptKey.HasValue && context.ShouldForceLoad("typeConceptModel", data.Key))
                    {
                        var lvalues = data.LoadProperty<Core.Model.DataTypes.Concept>("TypeConcept");
                        if (lvalues != null)
                        {

                            data.TypeConcept = lvalues;
                            context.JsonContext.WritePropertyUtil(w, "typeConceptModel", data.TypeConcept, context);
                        }
                        else
                            context.RegisterMissTarget("typeConceptModel", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "typeConceptModel", data.TypeConcept, context);
            }
            // Type identifier, written only when TypeConceptKey has a value.
            if (context.ShouldSerialize("typeConcept"))
            {
                if (data.TypeConceptKey.HasValue)
				    context.JsonContext.WritePropertyUtil(w, "typeConcept", data.TypeConceptKey, context);
			}
            // Same collection pattern for Policies. Loaded security policy instances are stored on
            // the entity before being written.
            if (context.ShouldSerialize("policy"))
            {
                // Query persistence services but we only do this if the serializer says force load
                if (data.Policies == null || data.Policies.Count == 0)
                {
                    if (data.Key.HasValue && context.ShouldForceLoad("policy", data.Key.Value))
                    {
                        var lvalues = data.LoadCollection<Core.Model.Security.SecurityPolicyInstance>("Policies").ToList();
                        if (lvalues.Count > 0)
                        {

                            data.Policies = lvalues;
                            context.JsonContext.WritePropertyUtil(w, "policy", data.Policies, context);
                        }
                        else
                            context.RegisterMissTarget("policy", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "policy", data.Policies, context);
            }
            // GeoTag has no key field and no forced load here. It is written only when already
            // present on the entity.
            if (context.ShouldSerialize("geo"))
            {
                if (data.GeoTag != null)
				    context.JsonContext.WritePropertyUtil(w, "geo", data.GeoTag, context);
			}
            // The version fields are plain values with no loading, and each is written only when
            // it has a value. previousVersion carries PreviousVersionKey.
            if (context.ShouldSerialize("previousVersion"))
            {
                if (data.PreviousVersionKey.HasValue)
				    context.JsonContext.WritePropertyUtil(w, "previousVersion", data.PreviousVersionKey, context);
			}
            // version carries VersionKey and is omitted when that key is null.
            if (context.ShouldSerialize("version"))
            {
                if (data.VersionKey.HasValue)
				    context.JsonContext.WritePropertyUtil(w, "version", data.VersionKey, context);
			}
            // VersionSequence is a nullable number. Null means the property is left out rather
            // than written as null.
            if (context.ShouldSerialize("sequence"))
            {
                if (data.VersionSequence.HasValue)
				    context.JsonContext.WritePropertyUtil(w, "sequence", data.VersionSequence, context);
			}
            // CreationTime is written with no presence check, so the model form of the creation
            // time appears whenever requested, even when it holds a default value.
            if (context.ShouldSerialize("creationTimeModel"))
            {
                
				context.JsonContext.WritePropertyUtil(w, "creationTimeModel", data.CreationTime, context);
			}
            // CreationTimeXml is a separate string form of the creation time and is written only
            // when not null. The two forms can be requested independently.
            if (context.ShouldSerialize("creationTime"))
            {
                if (data.CreationTimeXml != null)
				    context.JsonContext.WritePropertyUtil(w, "creationTime", data.CreationTimeXml, context);
			}
            // ObsoletionTime is checked for a value, unlike CreationTime, so a place without one
            // omits obsoletionTimeModel.
            if (context.ShouldSerialize("obsoletionTimeModel"))
            {
                if (data.ObsoletionTime.HasValue)
				    context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", data.ObsoletionTime, context);
			}
            // String form of the obsoletion time, left out when null.
            if (context.ShouldSerialize("obsoletionTime"))
            {
                if (data.ObsoletionTimeXml != null)
				    context.JsonContext.WritePropertyUtil(w, "obsoletionTime", data.ObsoletionTimeXml, context);
			}
            // Same single-reference pattern for the provenance that created the place, gated on
            // CreatedByKey.
            if (context.ShouldSerialize("createdByModel"))
            {
                // Query persistence services but we only do this if the serializer says force load
                if (data.CreatedBy == null)
                {
                    if (data.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", data.Key))
                    {
                        var lvalues = data.LoadProperty<Core.Model.Security.SecurityProvenance>("CreatedBy");
                        if (lvalues != null)
                        {

                            data.CreatedBy = lvalues;
                            context.JsonContext.WritePropertyUtil(w, "createdByModel", data.CreatedBy, context);
                        }
                        else
                            context.RegisterMissTarget("createdByModel", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "createdByModel", data.CreatedBy, context);
            }
            // Same single-reference pattern for the obsoleting provenance, gated on
            // ObsoletedByKey.
            if (context.ShouldSerialize("obsoletedByModel"))
            {
                // Query persistence services but we only do this if the serializer says force load
                if (data.ObsoletedBy == null)
                {
                    if (data.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", data.Key))
                    {
                        var lvalues = data.LoadProperty<Core.Model.Security.SecurityProvenance>("ObsoletedBy");
                        if (lvalues != null)
                        {

                            data.ObsoletedBy = lvalues;
                            context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", data.ObsoletedBy, context);
                        }
                        else
                            context.RegisterMissTarget("obsoletedByModel", data.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", data.ObsoletedBy, context);
            }
            // The provenance identifiers are written after both provenance models, each only when
            // its key is set.
            if (context.ShouldSerialize("createdBy"))
            {
                if (data.CreatedByKey.HasValue)
				    context.JsonContext.WritePropertyUtil(w, "createdBy", data.CreatedByKey, context);
			}
            if (context.ShouldSerialize("obsoletedBy"))
            {
                if (data.ObsoletedByKey.HasValue)
				    context.JsonContext.WritePropertyUtil(w, "obsoletedBy", data.ObsoletedByKey, context);
			}
            // The place's own Key is written as id near the end, and only when it has a value.
            if (context.ShouldSerialize("id"))
            {
                if (data.Key.HasValue)
				    context.JsonContext.WritePropertyUtil(w, "id", data.Key, context);
			}
            // BatchOperation is written whenever requested, with no presence check.
            if (context.ShouldSerialize("operation"))
            {
				context.JsonContext.WritePropertyUtil(w, "operation", data.BatchOperation, context);
			}
		}

		/// <summary>
		/// Deserialize the specified JsonReader
		/// </summary>
		public object Deserialize(Newtonsoft.Json.JsonReader r, Type asType, JsonSerializationContext context)
		{
			// A fresh Place receives each recognised property. Properties absent from the JSON
			// keep whatever values the new Place starts with.
			Entities.Place data = new Entities.Place();
            // objectDepth is the depth of the object being read, so the loop can tell this
            // object's closing brace from those of nested values. On a StartObject token the depth
            // is used as is; if the reader is already inside the object, one is subtracted. For
            // example, StartObject at depth 2 gives 2, and a property name at depth 3 also gives
            // 2. The matching EndObject is at depth 2.
            var objectDepth = r.Depth;
            if (r.TokenType != JsonToken.StartObject)
                objectDepth--;

			// tValue is reused by every case to hold the value just read before it is cast and
			// assigned.
			object tValue = null;
			// Each Read advances one token. The cases below consume their whole value, so the next
			// Read lands on the following property name or the closing token.
			while (r.Read()) 
			{
				// Only property names are handled. Reaching an EndObject at objectDepth returns
				// the filled Place. Any other token here, including an EndObject at a different
				// depth, throws JsonSerializationException.
				if (r.TokenType == JsonToken.PropertyName) 
				{
					// Property names are matched exactly and case-sensitively against the JSON
					// names that Serialize writes.
					switch (r.Value) 
					{
						// ReadAsString advances onto the $type value, and the binder resolves it
						// against the fixed model assembly name.
						case "$type": // Allow for polymorphic serialization
							// Temporarily load the $type and deserialzie
							var type = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
							// For any other bound type, the rest of the object is read by that
							// type's formatter from the JsonContext, and the result is cast to
							// Place. The bound type must therefore produce a Place or the cast
							// throws. Properties already read into data are dropped.
							if (type != typeof(TormeRo.Core.Model.Entities.Place))
								return (TormeRo.Core.Model.Entities.Place)context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
							// When $type names Place itself, reading continues here with the next
							// property.
							break;
						// Each known property follows the same steps. Read moves onto the value
						// token, and ReadElementUtil reads it as the given type using a child
						// JsonSerializationContext built from the property name, the shared
						// JsonContext, the Place being built and the current context. A non-null
						// result is then cast and assigned.
						case "isMobile":
                            r.Read();
							tValue = context.JsonContext.ReadElementUtil(r, typeof(Boolean), new JsonSerializationContext("isMobile", context.JsonContext, data, context));
							// A null result leaves IsMobile at its existing value instead of
							// failing the Boolean cast.
							if (tValue != null)
							    data.IsMobile = (Boolean)tValue;
							break;
                        // A JSON list becomes a List of place services that replaces any Services
                        // already on data. A null value leaves Services as it was.
                        case "service":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(List<Entities.PlaceService>), new JsonSerializationContext("service", context.JsonContext, data, context));
                            if (tValue != null)
                                data.Services = (List<Entities.PlaceService>)tValue;
                            break;

                        case "address":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(List<Entities.EntityAddress>), new JsonSerializationContext("address", context.JsonContext, data, context));
                            if (tValue != null)
                                data.Addresses = (List<Entities.EntityAddress>)tValue;
                            break;

                        // Model and key forms are separate properties, so the JSON may carry
                        // classConceptModel, classConcept or both. Each sets only its own field.
                        case "classConceptModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.DataTypes.Concept), new JsonSerializationContext("classConceptModel", context.JsonContext, data, context));
                            if (tValue != null)
                                data.ClassConcept = (Core.Model.DataTypes.Concept)tValue;
                            break;

                        case "classConcept":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("classConcept", context.JsonContext, data, context));
                            if (tValue != null)
                                data.ClassConceptKey = (Guid?)tValue;
                            break;

                        // The creation act is assigned exactly as ReadElementUtil returns it.
                        case "creationActModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.Acts.Act), new JsonSerializationContext("creationActModel", context.JsonContext, data, context));
                            if (tValue != null)
                                data.CreationAct = (Core.Model.Acts.Act)tValue;
                            break;

                        case "creationAct":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("creationAct", context.JsonContext, data, context));
                            if (tValue != null)
                                data.CreationActKey = (Guid?)tValue;
                            break;

                        case "determinerConceptModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.DataTypes.Concept), new JsonSerializationContext("determinerConceptModel", context.JsonContext, data, context));
                            if (tValue != null)
                                data.DeterminerConcept = (Core.Model.DataTypes.Concept)tValue;
                            break;

                        case "determinerConcept":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("determinerConcept", context.JsonContext, data, context));
                            if (tValue != null)
                                data.DeterminerConceptKey = (Guid?)tValue;
                            break;

                        // Lists such as extensions replace the entity's collection wholesale
                        // rather than being merged with it.
                        case "extension":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(List<Core.Model.DataTypes.EntityExtension>), new JsonSerializationContext("extension", context.JsonContext, data, context));
                            if (tValue != null)
                                data.Extensions = (List<Core.Model.DataTypes.EntityExtension>)tValue;
                            break;

                        case "identifier":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(List<Core.Model.DataTypes.EntityIdentifier>), new JsonSerializationContext("identifier", context.JsonContext, data, context));
                            if (tValue != null)
                                data.Identifiers = (List<Core.Model.DataTypes.EntityIdentifier>)tValue;
                            break;

                        case "name":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(List<Entities.EntityName>), new JsonSerializationContext("name", context.JsonContext, data, context));
                            if (tValue != null)
                                data.Names = (List<Entities.EntityName>)tValue;
                            break;

                        case "note":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(List<Core.Model.DataTypes.EntityNote>), new JsonSerializationContext("note", context.JsonContext, data, context));
                            if (tValue != null)
                                data.Notes = (List<Core.Model.DataTypes.EntityNote>)tValue;
                            break;

                        case "participation":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(List<Core.Model.Acts.ActParticipation>), new JsonSerializationContext("participation", context.JsonContext, data, context));
                            if (tValue != null)
                                data.Participations = (List<Core.Model.Acts.ActParticipation>)tValue;
                            break;

                        case "relationship":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(List<Entities.EntityRelationship>), new JsonSerializationContext("relationship", context.JsonContext, data, context));
                            if (tValue != null)
                                data.Relationships = (List<Entities.EntityRelationship>)tValue;
                            break;

                        case "statusConceptModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.DataTypes.Concept), new JsonSerializationContext("statusConceptModel", context.JsonContext, data, context));
                            if (tValue != null)
                                data.StatusConcept = (Core.Model.DataTypes.Concept)tValue;
                            break;

                        case "statusConcept":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("statusConcept", context.JsonContext, data, context));
                            if (tValue != null)
                                data.StatusConceptKey = (Guid?)tValue;
                            break;

                        case "tag":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(List<Core.Model.DataTypes.EntityTag>), new JsonSerializationContext("tag", context.JsonContext, data, context));
                            if (tValue != null)
                                data.Tags = (List<Core.Model.DataTypes.EntityTag>)tValue;
                            break;

                        case "telecom":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(List<Entities.EntityTelecomAddress>), new JsonSerializationContext("telecom", context.JsonContext, data, context));
                            if (tValue != null)
                                data.Telecoms = (List<Entities.EntityTelecomAddress>)tValue;
                            break;

                        case "template":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("template", context.JsonContext, data, context));
                            if (tValue != null)
                                data.TemplateKey = (Guid?)tValue;
                            break;

                        case "templateModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.DataTypes.TemplateDefinition), new JsonSerializationContext("templateModel", context.JsonContext, data, context));
                            if (tValue != null)
                                data.Template = (Core.Model.DataTypes.TemplateDefinition)tValue;
                            break;

                        case "typeConceptModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.DataTypes.Concept), new JsonSerializationContext("typeConceptModel", context.JsonContext, data, context));
                            if (tValue != null)
                                data.TypeConcept = (Core.Model.DataTypes.Concept)tValue;
                            break;

                        case "typeConcept":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("typeConcept", context.JsonContext, data, context));
                            if (tValue != null)
                                data.TypeConceptKey = (Guid?)tValue;
                            break;

                        case "policy":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(List<Core.Model.Security.SecurityPolicyInstance>), new JsonSerializationContext("policy", context.JsonContext, data, context));
                            if (tValue != null)
                                data.Policies = (List<Core.Model.Security.SecurityPolicyInstance>)tValue;
                            break;

                        // GeoTag is read as a single object, and a null value leaves it unset.
                        case "geo":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.DataTypes.GeoTag), new JsonSerializationContext("geo", context.JsonContext, data, context));
                            if (tValue != null)
                                data.GeoTag = (Core.Model.DataTypes.GeoTag)tValue;
                            break;

                        case "previousVersion":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("previousVersion", context.JsonContext, data, context));
                            if (tValue != null)
                                data.PreviousVersionKey = (Guid?)tValue;
                            break;

                        case "version":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("version", context.JsonContext, data, context));
                            if (tValue != null)
                                data.VersionKey = (Guid?)tValue;
                            break;

                        // sequence is read as a nullable 64-bit integer to match VersionSequence.
                        case "sequence":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Int64?), new JsonSerializationContext("sequence", context.JsonContext, data, context));
                            if (tValue != null)
                                data.VersionSequence = (Int64?)tValue;
                            break;

                        // Read as a non-nullable DateTimeOffset. A null result skips the
                        // assignment, so the cast cannot fail on a JSON null.
                        case "creationTimeModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, data, context));
                            if (tValue != null)
                                data.CreationTime = (DateTimeOffset)tValue;
                            break;

                        // The string creationTime goes to CreationTimeXml without any parsing
                        // here.
                        case "creationTime":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("creationTime", context.JsonContext, data, context));
                            if (tValue != null)
                                data.CreationTimeXml = (String)tValue;
                            break;

                        // obsoletionTimeModel is read as a nullable DateTimeOffset.
                        case "obsoletionTimeModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, data, context));
                            if (tValue != null)
                                data.ObsoletionTime = (DateTimeOffset?)tValue;
                            break;

                        case "obsoletionTime":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("obsoletionTime", context.JsonContext, data, context));
                            if (tValue != null)
                                data.ObsoletionTimeXml = (String)tValue;
                            break;

                        case "createdByModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.Security.SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, data, context));
                            if (tValue != null)
                                data.CreatedBy = (Core.Model.Security.SecurityProvenance)tValue;
                            break;

                        case "obsoletedByModel":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.Security.SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, data, context));
                            if (tValue != null)
                                data.ObsoletedBy = (Core.Model.Security.SecurityProvenance)tValue;
                            break;

                        case "createdBy":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("createdBy", context.JsonContext, data, context));
                            if (tValue != null)
                                data.CreatedByKey = (Guid?)tValue;
                            break;

                        case "obsoletedBy":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, data, context));
                            if (tValue != null)
                                data.ObsoletedByKey = (Guid?)tValue;
                            break;

                        // id sets Key, the value that Serialize passes to ShouldForceLoad and
                        // RegisterMissTarget.
                        case "id":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, data, context));
                            if (tValue != null)
                                data.Key = (Guid?)tValue;
                            break;

                        // operation is read as a BatchOperationType.
                        case "operation":
                            r.Read();
                            tValue = context.JsonContext.ReadElementUtil(r, typeof(Core.Model.DataTypes.BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, data, context));
                            if (tValue != null)
                                data.BatchOperation = (Core.Model.DataTypes.BatchOperationType)tValue;
                            break;

						default:
							// Unknown property names are skipped. Skip on a property name passes
							// over its entire value, nested objects included, so the loop resumes
							// at the next property.
							r.Skip();
							break;
					}
				}
                else if (r.TokenType == JsonToken.EndObject && r.Depth == objectDepth)
                    return data;
                else
                    throw new JsonSerializationException($"JSON in invalid state");
			}
			// Reached only when the reader runs out of tokens before this object's EndObject. The
			// partly filled Place is returned without error.
			return data;
		}

		/// <summary>
		/// Convert from the simple value null
		/// </summary>
		public object FromSimpleValue(object o)
		{
			// Place has no simple-value form here, so any input yields null.
			return null;
		}

		/// <summary>
		/// Gets the provided simple value 
		/// </summary>
		public object GetSimpleValue(object o)
		{
			// Likewise, no simple value is produced for a Place; the argument is ignored.
			return null;
		}
	}
}
