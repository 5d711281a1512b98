/*
 * Converts NonPersonLivingSubject entities to and from JSON one property at a time. Newtonsoft's
 * JsonWriter and JsonReader handle the tokens, while the JsonSerializationContext decides which
 * names are wanted and how nested values are read and written. Serialize walks a fixed sequence of
 * properties and writes keys, related objects and collections; when a related object is absent it
 * may load it and store it on the instance, so serializing can change the entity it is given.
 * Deserialize reads property names until the object's closing brace and copies each non-null value
 * onto a new instance, unless a "$type" property hands the read to another type's formatter. The
 * two simple-value methods return null.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Interfaces;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.Model.Json.Formatter;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using TormeRo.Core.Model.Attributes;
using TormeRo.Core.Model;
using TormeRo.Core.Model.Entities;
using TormeRo.Core.Model.Acts;
using TormeRo.Core.Model.Security;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// Represents a view model serializer for the <see cref="Entities.NonPersonLivingSubject"/> class.
    /// </summary>
    [ExcludeFromCodeCoverage]	
    public class NonPersonLivingSubjectViewModelSerializer : IJsonViewModelTypeFormatter, IViewModelTypeFormatter
    {
    #region Binders
        /// <summary>
        /// Resolves the type name found in a "$type" property to a CLR type. Deserialize is its
        /// only user here, and each formatter instance holds its own binder.
        /// </summary>
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();
    #endregion
        /// <summary>
        /// Returns the exact entity type. Serialize still accepts derived instances because its
        /// cast succeeds for them. Deserialize builds this exact type unless a "$type" property
        /// points elsewhere.
        /// </summary>
        public System.Type HandlesType
        {
            get
            {
                return typeof(TormeRo.Core.Model.Entities.NonPersonLivingSubject);
            }
        }
       /// <summary>
		/// Serialize the specified object
		/// </summary>
		public void Serialize(Newtonsoft.Json.JsonWriter w, object o, TormeRo.Core.ViewModel.Json.JsonSerializationContext context) {
    // A null entity is rejected before the cast, so the catch below only ever sees an object of
    // the wrong type, never null.
    if (o == null)
            throw new ArgumentNullException(nameof(o));
        
        // Declared outside the try so the cast result stays in scope for all the property blocks
        // that follow.
        NonPersonLivingSubject instance = null;
        // The cast is wrapped so an InvalidCastException comes back as an ArgumentException that
        // names the actual and expected types and keeps the original as its inner exception.
        try {
            instance = (NonPersonLivingSubject)o;
        }
        catch(Exception e) {
            throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(NonPersonLivingSubject)}", e);
        }
        

        // Every block below writes nothing unless context.ShouldSerialize returns true for that
        // JSON name. The blocks run in a fixed order, which is the order the properties appear in
        // the output. Key blocks like this one write the Guid only when it is non-null, so a null
        // key leaves the property out rather than writing a JSON null.
        if(context.ShouldSerialize("strain")){
            if (instance.StrainKey == null) 
                ; 
            else 
                context.JsonContext.WritePropertyUtil(w, "strain", instance.StrainKey, context, false);

        }

        // Property strain of type Concept
        if(context.ShouldSerialize("strainModel")){
            // Model blocks try three things in turn. If the object is already on the instance,
            // write it. Otherwise, if a key exists and the context asks for a forced load, load
            // it. Otherwise write nothing. Example: Strain null, StrainKey set and ShouldForceLoad
            // false gives no strainModel property, while the strain block above has already
            // written the key.
            if (null == instance.Strain) 
            {
                // Model blocks pass the nullable Key straight to ShouldForceLoad. The collection
                // blocks check Key for null first and pass Key.Value.
                if(instance.StrainKey.HasValue && context.ShouldForceLoad("strainModel", instance.Key))
                {
                    // The related concept is fetched by its property name "Strain". It is only
                    // asked for when StrainKey has a value.
                    var tdata = instance.LoadProperty<Concept>("Strain");
                    // A null load result is reported with RegisterMissTarget under this JSON name
                    // and the entity's key, and no strainModel property is written.
                    if(tdata != null)
                    {
                        // The loaded concept is stored on the instance before it is written, so
                        // the entity leaves Serialize with Strain filled in. Later users of the
                        // same object see it without another load.
                        instance.Strain = tdata;
                        context.JsonContext.WritePropertyUtil(w, "strainModel", instance.Strain, context, false);
                    }
                    else 
                        context.RegisterMissTarget("strainModel", instance.Key.GetValueOrDefault());
                }
            }
            else 
                context.JsonContext.WritePropertyUtil(w, "strainModel", instance.Strain, context, false);

        }

        // Property addresses of type EntityAddress
        if(context.ShouldSerialize("address")){
            // Collection blocks treat null and empty the same way: either one is written only if a
            // forced load finds items. An entity with an empty Addresses list and no forced load
            // produces no address property, so a reader of the JSON cannot tell empty from absent.
            if (null == instance.Addresses || instance.Addresses.Count == 0 ) 
            {
                // Key is checked before .Value is read, because an entity without a key gives
                // nothing to load by and would throw on .Value.
                if(instance.Key != null && context.ShouldForceLoad("address", instance.Key.Value))
                {
                    // The null-conditional guards a null result from LoadCollection. ToList gives
                    // the list that is then stored on the entity.
                    var tdata = instance.LoadCollection<EntityAddress>("Addresses")?.ToList();
                    // tdata?.Count > 0 is false both for a null result, since the lifted
                    // comparison of null with 0 is false, and for an empty list. Both cases go to
                    // RegisterMissTarget instead of writing an empty array.
                    if(tdata?.Count > 0)
                    {
                        instance.Addresses = tdata;
                        // Writes the freshly loaded list that is now also held by
                        // instance.Addresses.
                        context.JsonContext.WritePropertyUtil(w, "address", instance.Addresses, context, false);
                    }
                    else 
                        context.RegisterMissTarget("address", instance.Key.GetValueOrDefault());
                }
            }
            else 
                context.JsonContext.WritePropertyUtil(w, "address", instance.Addresses, context, false);

        }

        // Property classConcept of type Concept
        if(context.ShouldSerialize("classConceptModel")){
            // ClassConcept writes its model block before its key block, the reverse of strain.
            // When both are wanted, classConceptModel comes before classConcept in the output.
            if (null == instance.ClassConcept) 
            {
                // Same forced-load rule as strainModel, keyed by ClassConceptKey and reported
                // under classConceptModel on a miss.
                if(instance.ClassConceptKey.HasValue && context.ShouldForceLoad("classConceptModel", instance.Key))
                {
                    var tdata = instance.LoadProperty<Concept>("ClassConcept");
                    if(tdata != null)
                    {
                        // Stores the loaded concept on the entity, so a second Serialize of the
                        // same object takes the plain write branch.
                        instance.ClassConcept = tdata;
                        context.JsonContext.WritePropertyUtil(w, "classConceptModel", instance.ClassConcept, context, false);
                    }
                    else 
                        context.RegisterMissTarget("classConceptModel", instance.Key.GetValueOrDefault());
                }
            }
            else 
                context.JsonContext.WritePropertyUtil(w, "classConceptModel", instance.ClassConcept, context, false);

        }

        // The key is written whatever happened in the model block above, so a reader may receive
        // both the full concept and its Guid.
        if(context.ShouldSerialize("classConcept")){
            if (instance.ClassConceptKey == null) 
                ; 
            else 
                context.JsonContext.WritePropertyUtil(w, "classConcept", instance.ClassConceptKey, context, false);

        }

        // Property creationAct of type Act
        if(context.ShouldSerialize("creationActModel")){
            // Same three-way pattern for the creating act. It is skipped entirely when CreationAct
            // is null and CreationActKey has no value.
            if (null == instance.CreationAct) 
            {
                if(instance.CreationActKey.HasValue && context.ShouldForceLoad("creationActModel", instance.Key))
                {
                    // The loaded act passes through ApplyPrivacyPolicies before it is checked,
                    // stored and written. It is the only loaded value in this method treated that
                    // way, and CreationAct receives that result rather than the raw load.
                    var tdata = instance.LoadProperty<Act>("CreationAct").ApplyPrivacyPolicies();
                    if(tdata != null)
                    {
                        // The policy-applied act replaces the null CreationAct on the entity, so
                        // that is what remains on the instance after serializing.
                        instance.CreationAct = tdata;
                        context.JsonContext.WritePropertyUtil(w, "creationActModel", instance.CreationAct, context, false);
                    }
                    else 
                        context.RegisterMissTarget("creationActModel", instance.Key.GetValueOrDefault());
                }
            }
            else 
                context.JsonContext.WritePropertyUtil(w, "creationActModel", instance.CreationAct, context, false);

        }

        // CreationActKey is written independently of the model block, after it, under the plain
        // name creationAct.
        if(context.ShouldSerialize("creationAct")){
            if (instance.CreationActKey == null) 
                ; 
            else 
                context.JsonContext.WritePropertyUtil(w, "creationAct", instance.CreationActKey, context, false);

        }

        // Property determinerConcept of type Concept
        if(context.ShouldSerialize("determinerConceptModel")){
            // The determiner concept follows the strainModel pattern exactly, keyed by
            // DeterminerConceptKey.
            if (null == instance.DeterminerConcept) 
            {
                if(instance.DeterminerConceptKey.HasValue && context.ShouldForceLoad("determinerConceptModel", instance.Key))
                {
                    var tdata = instance.LoadProperty<Concept>("DeterminerConcept");
                    if(tdata != null)
                    {
                        // Stores the loaded determiner on the entity, like the other model blocks.
                        instance.DeterminerConcept = tdata;
                        context.JsonContext.WritePropertyUtil(w, "determinerConceptModel", instance.DeterminerConcept, context, false);
                    }
                    else 
                        context.RegisterMissTarget("determinerConceptModel", instance.Key.GetValueOrDefault());
                }
            }
            else 
                context.JsonContext.WritePropertyUtil(w, "determinerConceptModel", instance.DeterminerConcept, context, false);

        }

        // The determiner key, written when non-null and requested.
        if(context.ShouldSerialize("determinerConcept")){
            if (instance.DeterminerConceptKey == null) 
                ; 
            else 
                context.JsonContext.WritePropertyUtil(w, "determinerConcept", instance.DeterminerConceptKey, context, false);

        }

        // Property extensions of type EntityExtension
        if(context.ShouldSerialize("extension")){
            // Extensions use the collection pattern: a non-empty list is written as is, and null
            // or empty triggers a possible forced load.
            if (null == instance.Extensions || instance.Extensions.Count == 0 ) 
            {
                if(instance.Key != null && context.ShouldForceLoad("extension", instance.Key.Value))
                {
                    var tdata = instance.LoadCollection<EntityExtension>("Extensions")?.ToList();
                    // A null or empty load result leads to a miss registration under extension and
                    // no output.
                    if(tdata?.Count > 0)
                    {
                        instance.Extensions = tdata;
                        context.JsonContext.WritePropertyUtil(w, "extension", instance.Extensions, context, false);
                    }
                    else 
                        context.RegisterMissTarget("extension", instance.Key.GetValueOrDefault());
                }
            }
            else 
                context.JsonContext.WritePropertyUtil(w, "extension", instance.Extensions, context, false);

        }

        // Property identifiers of type EntityIdentifier
        if(context.ShouldSerialize("identifier")){
            // Identifiers follow the same collection pattern. An empty list with no forced load
            // produces no identifier property.
            if (null == instance.Identifiers || instance.Identifiers.Count == 0 ) 
            {
                if(instance.Key != null && context.ShouldForceLoad("identifier", instance.Key.Value))
                {
                    var tdata = instance.LoadCollection<EntityIdentifier>("Identifiers")?.ToList();
                    if(tdata?.Count > 0)
                    {
                        // The loaded identifiers replace the empty or null list on the entity.
                        instance.Identifiers = tdata;
                        context.JsonContext.WritePropertyUtil(w, "identifier", instance.Identifiers, context, false);
                    }
                    else 
                        context.RegisterMissTarget("identifier", instance.Key.GetValueOrDefault());
                }
            }
            else 
                context.JsonContext.WritePropertyUtil(w, "identifier", instance.Identifiers, context, false);

        }

        // Property names of type EntityName
        if(context.ShouldSerialize("name")){
            // Names follow the same collection pattern, loaded by the property name Names.
            if (null == instance.Names || instance.Names.Count == 0 ) 
            {
                if(instance.Key != null && context.ShouldForceLoad("name", instance.Key.Value))
                {
                    var tdata = instance.LoadCollection<EntityName>("Names")?.ToList();
                    if(tdata?.Count > 0)
                    {
                        instance.Names = tdata;
                        context.JsonContext.WritePropertyUtil(w, "name", instance.Names, context, false);
                    }
                    else 
                        context.RegisterMissTarget("name", instance.Key.GetValueOrDefault());
                }
            }
            else 
                context.JsonContext.WritePropertyUtil(w, "name", instance.Names, context, false);

        }

        // Property notes of type EntityNote
        if(context.ShouldSerialize("note")){
            // Notes follow the same collection pattern, loaded by the property name Notes.
            if (null == instance.Notes || instance.Notes.Count == 0 ) 
            {
                if(instance.Key != null && context.ShouldForceLoad("note", instance.Key.Value))
                {
                    var tdata = instance.LoadCollection<EntityNote>("Notes")?.ToList();
                    if(tdata?.Count > 0)
                    {
                        instance.Notes = tdata;
                        context.JsonContext.WritePropertyUtil(w, "note", instance.Notes, context, false);
                    }
                    else 
                        context.RegisterMissTarget("note", instance.Key.GetValueOrDefault());
                }
            }
            else 
                context.JsonContext.WritePropertyUtil(w, "note", instance.Notes, context, false);

        }

        // Property participations of type ActParticipation
        if(context.ShouldSerialize("participation")){
            // Participations follow the same collection pattern. They are loaded as
            // ActParticipation items under the property name Participations and written as
            // participation.
            if (null == instance.Participations || instance.Participations.Count == 0 ) 
            {
                if(instance.Key != null && context.ShouldForceLoad("participation", instance.Key.Value))
                {
                    var tdata = instance.LoadCollection<ActParticipation>("Participations")?.ToList();
                    if(tdata?.Count > 0)
                    {
                        instance.Participations = tdata;
                        context.JsonContext.WritePropertyUtil(w, "participation", instance.Participations, context, false);
                    }
                    else 
                        context.RegisterMissTarget("participation", instance.Key.GetValueOrDefault());
                }
            }
            else 
                context.JsonContext.WritePropertyUtil(w, "participation", instance.Participations, context, false);

        }

        // Property relationships of type EntityRelationship
        if(context.ShouldSerialize("relationship")){
            // Relationships follow the same collection pattern, loaded as EntityRelationship
            // items.
            if (null == instance.Relationships || instance.Relationships.Count == 0 ) 
            {
                if(instance.Key != null && context.ShouldForceLoad("relationship", instance.Key.Value))
                {
                    var tdata = instance.LoadCollection<EntityRelationship>("Relationships")?.ToList();
                    if(tdata?.Count > 0)
                    {
                        instance.Relationships = tdata;
                        context.JsonContext.WritePropertyUtil(w, "relationship", instance.Relationships, context, false);
                    }
                    else 
                        context.RegisterMissTarget("relationship", instance.Key.GetValueOrDefault());
                }
            }
            else 
                context.JsonContext.WritePropertyUtil(w, "relationship", instance.Relationships, context, false);

        }

        // Property statusConcept of type Concept
        if(context.ShouldSerialize("statusConceptModel")){
            // The status concept follows the strainModel pattern, keyed by StatusConceptKey.
            if (null == instance.StatusConcept) 
            {
                if(instance.StatusConceptKey.HasValue && context.ShouldForceLoad("statusConceptModel", instance.Key))
                {
                    var tdata = instance.LoadProperty<Concept>("StatusConcept");
                    if(tdata != null)
                    {
                        instance.StatusConcept = tdata;
                        context.JsonContext.WritePropertyUtil(w, "statusConceptModel", instance.StatusConcept, context, false);
                    }
                    else 
                        context.RegisterMissTarget("statusConceptModel", instance.Key.GetValueOrDefault());
                }
            }
            else 
                context.JsonContext.WritePropertyUtil(w, "statusConceptModel", instance.StatusConcept, context, false);

        }

        // The status key is written after its model, matching the classConcept order.
        if(context.ShouldSerialize("statusConcept")){
            if (instance.StatusConceptKey == null) 
                ; 
            else 
                context.JsonContext.WritePropertyUtil(w, "statusConcept", instance.StatusConceptKey, context, false);

        }

        // Property tags of type EntityTag
        if(context.ShouldSerialize("tag")){
            // Tags follow the same collection pattern, loaded as EntityTag items.
            if (null == instance.Tags || instance.Tags.Count == 0 ) 
            {
                if(instance.Key != null && context.ShouldForceLoad("tag", instance.Key.Value))
                {
                    var tdata = instance.LoadCollection<EntityTag>("Tags")?.ToList();
                    if(tdata?.Count > 0)
                    {
                        instance.Tags = tdata;
                        context.JsonContext.WritePropertyUtil(w, "tag", instance.Tags, context, false);
                    }
                    else 
                        context.RegisterMissTarget("tag", instance.Key.GetValueOrDefault());
                }
            }
            else 
                context.JsonContext.WritePropertyUtil(w, "tag", instance.Tags, context, false);

        }

        // Property telecoms of type EntityTelecomAddress
        if(context.ShouldSerialize("telecom")){
            // Telecom addresses follow the same collection pattern, loaded by the property name
            // Telecoms.
            if (null == instance.Telecoms || instance.Telecoms.Count == 0 ) 
            {
                if(instance.Key != null && context.ShouldForceLoad("telecom", instance.Key.Value))
                {
                    var tdata = instance.LoadCollection<EntityTelecomAddress>("Telecoms")?.ToList();
                    if(tdata?.Count > 0)
                    {
                        instance.Telecoms = tdata;
                        context.JsonContext.WritePropertyUtil(w, "telecom", instance.Telecoms, context, false);
                    }
                    else 
                        context.RegisterMissTarget("telecom", instance.Key.GetValueOrDefault());
                }
            }
            else 
                context.JsonContext.WritePropertyUtil(w, "telecom", instance.Telecoms, context, false);

        }

        // For template the key block comes before the model block, matching the strain order
        // rather than the concept blocks around it.
        if(context.ShouldSerialize("template")){
            if (instance.TemplateKey == null) 
                ; 
            else 
                context.JsonContext.WritePropertyUtil(w, "template", instance.TemplateKey, context, false);

        }

        // Property template of type TemplateDefinition
        if(context.ShouldSerialize("templateModel")){
            // The template model is a TemplateDefinition and follows the same forced-load pattern,
            // keyed by TemplateKey.
            if (null == instance.Template) 
            {
                if(instance.TemplateKey.HasValue && context.ShouldForceLoad("templateModel", instance.Key))
                {
                    var tdata = instance.LoadProperty<TemplateDefinition>("Template");
                    if(tdata != null)
                    {
                        instance.Template = tdata;
                        context.JsonContext.WritePropertyUtil(w, "templateModel", instance.Template, context, false);
                    }
                    else 
                        context.RegisterMissTarget("templateModel", instance.Key.GetValueOrDefault());
                }
            }
            else 
                context.JsonContext.WritePropertyUtil(w, "templateModel", instance.Template, context, false);

        }

        // Property typeConcept of type Concept
        if(context.ShouldSerialize("typeConceptModel")){
            // The type concept follows the strainModel pattern, keyed by TypeConceptKey.
            if (null == instance.TypeConcept) 
            {
                if(instance.TypeConceptKey.HasValue && context.ShouldForceLoad("typeConceptModel", instance.Key))
                {
                    var tdata = instance.LoadProperty<Concept>("TypeConcept");
                    if(tdata != null)
                    {
                        instance.TypeConcept = tdata;
                        context.JsonContext.WritePropertyUtil(w, "typeConceptModel", instance.TypeConcept, context, false);
                    }
                    else 
                        context.RegisterMissTarget("typeConceptModel", instance.Key.GetValueOrDefault());
                }
            }
            else 
                context.JsonContext.WritePropertyUtil(w, "typeConceptModel", instance.TypeConcept, context, false);

        }

        // The type concept key is written after its model.
        if(context.ShouldSerialize("typeConcept")){
            if (instance.TypeConceptKey == null) 
                ; 
            else 
                context.JsonContext.WritePropertyUtil(w, "typeConcept", instance.TypeConceptKey, context, false);

        }

        // Property policies of type SecurityPolicyInstance
        if(context.ShouldSerialize("policy")){
            // Security policy instances are written only when present or force-loaded, like every
            // other collection. Because ShouldSerialize gates them, a context can leave them out
            // entirely.
            if (null == instance.Policies || instance.Policies.Count == 0 ) 
            {
                if(instance.Key != null && context.ShouldForceLoad("policy", instance.Key.Value))
                {
                    var tdata = instance.LoadCollection<SecurityPolicyInstance>("Policies")?.ToList();
                    if(tdata?.Count > 0)
                    {
                        instance.Policies = tdata;
                        context.JsonContext.WritePropertyUtil(w, "policy", instance.Policies, context, false);
                    }
                    else 
                        context.RegisterMissTarget("policy", instance.Key.GetValueOrDefault());
                }
            }
            else 
                context.JsonContext.WritePropertyUtil(w, "policy", instance.Policies, context, false);

        }

        // Property geoTag of type GeoTag
        if(context.ShouldSerialize("geo")){
            // GeoTag has no key and no load path. It is written only when it is already on the
            // instance.
            if (instance.GeoTag == null) 
                ; 
            else 
                context.JsonContext.WritePropertyUtil(w, "geo", instance.GeoTag, context, false);

        }

        // Property previousVersion of type Entity
        if(context.ShouldSerialize("previousVersion")){
            // The version fields are plain values with no model counterpart and no loading. Each
            // is written only when non-null.
            if (instance.PreviousVersionKey == null) 
                ; 
            else 
                context.JsonContext.WritePropertyUtil(w, "previousVersion", instance.PreviousVersionKey, context, false);

        }

        // Property version of type Entity
        if(context.ShouldSerialize("version")){
            // VersionKey goes out under the name version.
            if (instance.VersionKey == null) 
                ; 
            else 
                context.JsonContext.WritePropertyUtil(w, "version", instance.VersionKey, context, false);

        }

        // Property sequence of type Entity
        if(context.ShouldSerialize("sequence")){
            // VersionSequence is compared with null rather than with zero, so a sequence of 0 is
            // still written.
            if (instance.VersionSequence == null) 
                ; 
            else 
                context.JsonContext.WritePropertyUtil(w, "sequence", instance.VersionSequence, context, false);

        }

        // Property creationTime of type BaseEntityData
        if(context.ShouldSerialize("creationTimeModel")){
                // CreationTime is written without a null check, unlike ObsoletionTime below, so it
                // appears whenever creationTimeModel is requested.
                context.JsonContext.WritePropertyUtil(w, "creationTimeModel", instance.CreationTime, context, false);

        }

        // creationTime carries the string form from CreationTimeXml. With the two names a caller
        // can ask for the typed value, the string, or both.
        if(context.ShouldSerialize("creationTime")){
            if (instance.CreationTimeXml == null) 
                ; 
            else 
                context.JsonContext.WritePropertyUtil(w, "creationTime", instance.CreationTimeXml, context, false);

        }

        // Property obsoletionTime of type BaseEntityData
        if(context.ShouldSerialize("obsoletionTimeModel")){
            // The typed obsoletion time is written only when it is non-null.
            if (instance.ObsoletionTime == null) 
                ; 
            else 
                context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", instance.ObsoletionTime, context, false);

        }

        // The string obsoletion time is written only when CreationTime's counterpart,
        // ObsoletionTimeXml, is non-null.
        if(context.ShouldSerialize("obsoletionTime")){
            if (instance.ObsoletionTimeXml == null) 
                ; 
            else 
                context.JsonContext.WritePropertyUtil(w, "obsoletionTime", instance.ObsoletionTimeXml, context, false);

        }

        // Property createdBy of type SecurityProvenance
        if(context.ShouldSerialize("createdByModel")){
            // Creator provenance follows the forced-load model pattern with a SecurityProvenance,
            // keyed by CreatedByKey.
            if (null == instance.CreatedBy) 
            {
                if(instance.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", instance.Key))
                {
                    var tdata = instance.LoadProperty<SecurityProvenance>("CreatedBy");
                    if(tdata != null)
                    {
                        instance.CreatedBy = tdata;
                        context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false);
                    }
                    else 
                        context.RegisterMissTarget("createdByModel", instance.Key.GetValueOrDefault());
                }
            }
            else 
                context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false);

        }

        // Property obsoletedBy of type SecurityProvenance
        if(context.ShouldSerialize("obsoletedByModel")){
            // Obsoleting provenance follows the same pattern, keyed by ObsoletedByKey.
            if (null == instance.ObsoletedBy) 
            {
                if(instance.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", instance.Key))
                {
                    var tdata = instance.LoadProperty<SecurityProvenance>("ObsoletedBy");
                    if(tdata != null)
                    {
                        instance.ObsoletedBy = tdata;
                        context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false);
                    }
                    else 
                        context.RegisterMissTarget("obsoletedByModel", instance.Key.GetValueOrDefault());
                }
            }
            else 
                context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false);

        }

        // The provenance keys come after both provenance model blocks, so createdByModel and
        // obsoletedByModel precede createdBy and obsoletedBy in the output.
        if(context.ShouldSerialize("createdBy")){
            if (instance.CreatedByKey == null) 
                ; 
            else 
                context.JsonContext.WritePropertyUtil(w, "createdBy", instance.CreatedByKey, context, false);

        }

        // The obsoleting provenance key is written only when non-null.
        if(context.ShouldSerialize("obsoletedBy")){
            if (instance.ObsoletedByKey == null) 
                ; 
            else 
                context.JsonContext.WritePropertyUtil(w, "obsoletedBy", instance.ObsoletedByKey, context, false);

        }

        // The entity's own Key is written as id near the end of the object. An entity without a
        // key omits it.
        if(context.ShouldSerialize("id")){
            if (instance.Key == null) 
                ; 
            else 
                context.JsonContext.WritePropertyUtil(w, "id", instance.Key, context, false);

        }

        // BatchOperation is written without a null check whenever operation is requested. It is
        // the last property of the object.
        if(context.ShouldSerialize("operation")){
                context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation, context, false);

        }

		}
		
		/// <summary>
		/// Deserialize the specified JSON response
		/// </summary>
		public object Deserialize(JsonReader r, Type asType,
			TormeRo.Core.ViewModel.Json.JsonSerializationContext context) {
			// A fresh entity is filled in place. Any property absent from the JSON keeps whatever
			// value the constructor gives it.
			var instance = new NonPersonLivingSubject();
			// parentDepth is the depth at which this object's closing EndObject will appear. When
			// the reader sits on StartObject, that is its own depth.
			var parentDepth = r.Depth;
			// Otherwise the reader is already inside the object, for example on the "$type" value
			// when another formatter hands over. For a root object that value is at depth 1, so
			// subtracting one gives 0, the depth of the root's EndObject.
			if (r.TokenType != JsonToken.StartObject)
				--parentDepth;
			// One candidate variable is reused by every case, and each case overwrites it before
			// testing it.
			object candidate = null;
			
			// Each pass expects a property name at this object's own level. Nested values are
			// consumed whole by ReadElementUtil or Skip, so the loop never sees their inner
			// tokens.
			while(r.Read()) {
				// Any token other than a property name must be the closing EndObject at
				// parentDepth, which returns the instance. Anything else, such as a stray value or
				// a closing brace at another depth, throws JsonSerializationException.
				if(r.TokenType == JsonToken.PropertyName) 
                {
        			// r.Value holds the property name, which is matched exactly and
        			// case-sensitively against the string cases.
        			switch(r.Value)
        			{
                        // "$type" names the concrete type carried by the JSON, and the binder
                        // resolves it against a fixed assembly name.
                        case "$type":
                            var bindType = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            // For any other type, the rest of the read goes to that type's
                            // formatter and its result is cast to NonPersonLivingSubject.
                            // Properties already read into this instance are not carried over, so
                            // "$type" must come first for nothing to be lost.
                            if (bindType != typeof(NonPersonLivingSubject))
                                return (NonPersonLivingSubject)context.JsonContext.GetFormatter(bindType).Deserialize(r, bindType, context);
                            // A "$type" that binds to this exact type just continues reading into
                            // the current instance.
                            break;
                                

                        case "strain":
                            // r.Read moves from the property name onto its value, which is where
                            // ReadElementUtil starts reading.
                            r.Read();
                            // The child context names the property and carries this instance and
                            // the outer context as parents for nested reads.
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("strain", context.JsonContext, instance, context));
                            // A null result leaves StrainKey unchanged, so an explicit JSON null
                            // cannot clear a value that is already set.
                            if(candidate != null) 
                                instance.StrainKey = (Guid?)candidate;
                            break;
                        // Reading the model does not set StrainKey. The key and the model are
                        // separate JSON properties, and each one sets only its own member.
                        case "strainModel":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(Concept), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("strainModel", context.JsonContext, instance, context));
                            if(candidate != null)  
                                instance.Strain = (Concept)candidate;
                            break;
                        case "address":
                            r.Read();
                            // Collections are read as List<T> and assigned whole, so a repeated
                            // address property replaces the earlier list instead of appending to
                            // it.
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(List<EntityAddress>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("address", context.JsonContext, instance, context));
                            if(candidate != null) 
                                instance.Addresses = (List<EntityAddress>)candidate;
                            break;

                        // The concept model and its key below can appear in either order, because
                        // each case sets its own member independently.
                        case "classConceptModel":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(Concept), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("classConceptModel", context.JsonContext, instance, context));
                            if(candidate != null)  
                                instance.ClassConcept = (Concept)candidate;
                            break;
                        case "classConcept":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("classConcept", context.JsonContext, instance, context));
                            if(candidate != null) 
                                instance.ClassConceptKey = (Guid?)candidate;
                            break;

                        // The act is stored exactly as ReadElementUtil returns it.
                        // ApplyPrivacyPolicies is called only on the Serialize load path.
                        case "creationActModel":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(Act), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("creationActModel", context.JsonContext, instance, context));
                            if(candidate != null)  
                                instance.CreationAct = (Act)candidate;
                            break;
                        case "creationAct":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("creationAct", context.JsonContext, instance, context));
                            if(candidate != null) 
                                instance.CreationActKey = (Guid?)candidate;
                            break;

                        // Determiner model and key are read like the other concept pairs.
                        case "determinerConceptModel":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(Concept), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("determinerConceptModel", context.JsonContext, instance, context));
                            if(candidate != null)  
                                instance.DeterminerConcept = (Concept)candidate;
                            break;
                        case "determinerConcept":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("determinerConcept", context.JsonContext, instance, context));
                            if(candidate != null) 
                                instance.DeterminerConceptKey = (Guid?)candidate;
                            break;
                        // Extensions replace any previous list, like every other collection case.
                        case "extension":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(List<EntityExtension>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("extension", context.JsonContext, instance, context));
                            if(candidate != null) 
                                instance.Extensions = (List<EntityExtension>)candidate;
                            break;
                        case "identifier":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(List<EntityIdentifier>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("identifier", context.JsonContext, instance, context));
                            if(candidate != null) 
                                instance.Identifiers = (List<EntityIdentifier>)candidate;
                            break;
                        case "name":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(List<EntityName>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("name", context.JsonContext, instance, context));
                            if(candidate != null) 
                                instance.Names = (List<EntityName>)candidate;
                            break;
                        case "note":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(List<EntityNote>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("note", context.JsonContext, instance, context));
                            if(candidate != null) 
                                instance.Notes = (List<EntityNote>)candidate;
                            break;
                        // Participations are read as a List<ActParticipation> under the name
                        // participation.
                        case "participation":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(List<ActParticipation>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("participation", context.JsonContext, instance, context));
                            if(candidate != null) 
                                instance.Participations = (List<ActParticipation>)candidate;
                            break;
                        case "relationship":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(List<EntityRelationship>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("relationship", context.JsonContext, instance, context));
                            if(candidate != null) 
                                instance.Relationships = (List<EntityRelationship>)candidate;
                            break;

                        case "statusConceptModel":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(Concept), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("statusConceptModel", context.JsonContext, instance, context));
                            if(candidate != null)  
                                instance.StatusConcept = (Concept)candidate;
                            break;
                        case "statusConcept":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("statusConcept", context.JsonContext, instance, context));
                            if(candidate != null) 
                                instance.StatusConceptKey = (Guid?)candidate;
                            break;
                        case "tag":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(List<EntityTag>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("tag", context.JsonContext, instance, context));
                            if(candidate != null) 
                                instance.Tags = (List<EntityTag>)candidate;
                            break;
                        case "telecom":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(List<EntityTelecomAddress>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("telecom", context.JsonContext, instance, context));
                            if(candidate != null) 
                                instance.Telecoms = (List<EntityTelecomAddress>)candidate;
                            break;
                        // template carries the Guid and templateModel the full TemplateDefinition,
                        // mirroring the two Serialize blocks.
                        case "template":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("template", context.JsonContext, instance, context));
                            if(candidate != null) 
                                instance.TemplateKey = (Guid?)candidate;
                            break;
                        case "templateModel":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(TemplateDefinition), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("templateModel", context.JsonContext, instance, context));
                            if(candidate != null)  
                                instance.Template = (TemplateDefinition)candidate;
                            break;

                        case "typeConceptModel":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(Concept), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("typeConceptModel", context.JsonContext, instance, context));
                            if(candidate != null)  
                                instance.TypeConcept = (Concept)candidate;
                            break;
                        case "typeConcept":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("typeConcept", context.JsonContext, instance, context));
                            if(candidate != null) 
                                instance.TypeConceptKey = (Guid?)candidate;
                            break;
                        case "policy":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(List<SecurityPolicyInstance>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("policy", context.JsonContext, instance, context));
                            if(candidate != null) 
                                instance.Policies = (List<SecurityPolicyInstance>)candidate;
                            break;
                        // GeoTag has no key counterpart, so this is its only source.
                        case "geo":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(GeoTag), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("geo", context.JsonContext, instance, context));
                            if(candidate != null)  
                                instance.GeoTag = (GeoTag)candidate;
                            break;
                        case "previousVersion":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("previousVersion", context.JsonContext, instance, context));
                            if(candidate != null) 
                                instance.PreviousVersionKey = (Guid?)candidate;
                            break;
                        case "version":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("version", context.JsonContext, instance, context));
                            if(candidate != null) 
                                instance.VersionKey = (Guid?)candidate;
                            break;
                        // sequence is read as long? and stored in VersionSequence.
                        case "sequence":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(long?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("sequence", context.JsonContext, instance, context));
                            if(candidate != null) 
                                instance.VersionSequence = (long?)candidate;
                            break;
                        // creationTimeModel is read as a non-nullable DateTimeOffset, so a
                        // non-null candidate is unboxed straight to that type. obsoletionTimeModel
                        // uses the nullable form.
                        case "creationTimeModel":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("creationTimeModel", context.JsonContext, instance, context));
                            if(candidate != null) 
                                instance.CreationTime = (DateTimeOffset)candidate;
                            break;
                        // The string forms of the times go to the Xml members, separate from the
                        // typed values above.
                        case "creationTime":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(string), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("creationTime", context.JsonContext, instance, context));
                            if(candidate != null) 
                                instance.CreationTimeXml = (string)candidate;
                            break;
                        case "obsoletionTimeModel":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("obsoletionTimeModel", context.JsonContext, instance, context));
                            if(candidate != null) 
                                instance.ObsoletionTime = (DateTimeOffset?)candidate;
                            break;
                        case "obsoletionTime":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(string), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("obsoletionTime", context.JsonContext, instance, context));
                            if(candidate != null) 
                                instance.ObsoletionTimeXml = (string)candidate;
                            break;
                        // The provenance models are read as SecurityProvenance objects,
                        // independently of their keys below.
                        case "createdByModel":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("createdByModel", context.JsonContext, instance, context));
                            if(candidate != null)  
                                instance.CreatedBy = (SecurityProvenance)candidate;
                            break;
                        case "obsoletedByModel":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("obsoletedByModel", context.JsonContext, instance, context));
                            if(candidate != null)  
                                instance.ObsoletedBy = (SecurityProvenance)candidate;
                            break;
                        case "createdBy":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("createdBy", context.JsonContext, instance, context));
                            if(candidate != null) 
                                instance.CreatedByKey = (Guid?)candidate;
                            break;
                        case "obsoletedBy":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("obsoletedBy", context.JsonContext, instance, context));
                            if(candidate != null) 
                                instance.ObsoletedByKey = (Guid?)candidate;
                            break;
                        // id sets Key, the same value that Serialize writes under id and passes to
                        // ShouldForceLoad.
                        case "id":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("id", context.JsonContext, instance, context));
                            if(candidate != null) 
                                instance.Key = (Guid?)candidate;
                            break;
                        // operation is read as BatchOperationType and, like every other case, set
                        // only when the result is non-null.
                        case "operation":
                            r.Read();
                            candidate = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("operation", context.JsonContext, instance, context));
                            if(candidate != null) 
                                instance.BatchOperation = (BatchOperationType)candidate;
                            break;

                        
				    default:
				        // Skip consumes an unknown property together with its whole value, nested
				        // objects and arrays included, so extra fields are ignored rather than
				        // rejected.
				        r.Skip();
				        break;
				    }
				}
				else if (r.TokenType == JsonToken.EndObject && r.Depth == parentDepth) 
					return instance;
				else 
					throw new JsonSerializationException("JSON in invalid state");
			}
			// Reached only when the reader runs out of tokens before the closing brace. The partly
			// filled instance is returned without an error.
			return instance;
		}
        
		/// <summary>
		/// From simple value deserialize
		/// </summary>
		public object FromSimpleValue(object o)
		{
		    // Always null whatever the input, so the entity has no simple-value form in this
		    // formatter.
		    return null;
		}
		
		/// <summary>
		/// Get simple value
		/// </summary>
		public object GetSimpleValue(object o) {
		    // Always null, matching FromSimpleValue, so callers must go through Serialize for any
		    // output.
		    return null;
		}
		
    }
}
