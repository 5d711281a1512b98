/*
 * Writes a Container entity to JSON and reads one back, one property at a time, as a formatter
 * that reports through HandlesType that it handles Container. Serialize walks a fixed list of JSON
 * property names and asks the context which ones to emit. It leaves out unset values, and it may
 * load missing related objects or collections on demand, storing them on the entity and reporting
 * empty loads to the context. Deserialize scans an object's properties with a switch and converts
 * each value through the shared JSON context into the matching Container member. When a "$type"
 * property names another type, it hands the rest of the object to that type's formatter. The two
 * simple-value hooks return null, so this type is only ever handled as a full JSON object.
 */
namespace TormeRo.Core.Model.Json.Formatter
{
    using TormeRo.Core.ViewModel.Json;
    using Newtonsoft.Json;
    using TormeRo.Core.ViewModel;
    using TormeRo.Core.Model.Collection;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Newtonsoft.Json.Linq;
    using TormeRo.Core.Model;
    using TormeRo.Core.Model.Serialization;
    using TormeRo.Core.Model.Roles;
using TormeRo.Core.Model.DataTypes;
using System.Diagnostics.CodeAnalysis;

          /// <summary>
   /// Represents a JSON view model type formatter.
   /// </summary>
   [ExcludeFromCodeCoverage]
    public class ContainerViewModelSerializer : IJsonViewModelTypeFormatter
    {

        
        /// <summary>
        /// Resolves the type name found in a "$type" property to a CLR type during Deserialize.
        /// Each formatter instance holds its own binder, and Serialize does not use it.
        /// </summary>
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();
            
        
        /// <summary>
        /// Gets the handles type.
        /// </summary>
        /// <value>The type of the handles.</value>
        public Type HandlesType => typeof(TormeRo.Core.Model.Entities.Container);

        /// <summary>
        /// Serialize the specified object to the JSON writer.
        /// </summary>
        /// <param name="w">The writer to which the object should be serialized.</param>
        /// <param name="o">The object that is to be serialized.</param>
        /// <param name="context">The object serialization context.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
        {
            // Only the object is checked here; the writer and the context are used without a null
            // check.
            if (o == null)
                throw new System.ArgumentNullException(nameof(o));
            // The cast sits in a try block so that a wrong runtime type surfaces as an
            // ArgumentException naming both the actual and the expected type, with the original
            // cast failure kept as the inner exception.
            TormeRo.Core.Model.Entities.Container instance = null;
            try { instance = (TormeRo.Core.Model.Entities.Container)o; }
            catch(Exception e) { throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(TormeRo.Core.Model.Entities.Container)}", e); }
            // Each block below writes its property only when the context's ShouldSerialize accepts
            // that JSON name. An unset value (a null reference, or a nullable without a value) is
            // left out entirely rather than written as null, so readers see the property as
            // absent.
            if (context.ShouldSerialize("lotNumber")) {
if(instance.LotNumber == null ) { } else { 
context.JsonContext.WritePropertyUtil(w, "lotNumber", instance.LotNumber, context, false);
}
}
// The three dimension quantities are nullable decimals and follow the same rule: for example, a
// container with only CapacityQuantity set emits "capacityQuantity" and neither "diameterQuantity"
// nor "heightQuantity".
if (context.ShouldSerialize("capacityQuantity")) {
if(!instance.CapacityQuantity.HasValue ) { } else { 
context.JsonContext.WritePropertyUtil(w, "capacityQuantity", instance.CapacityQuantity, context, false);
}
}
if (context.ShouldSerialize("diameterQuantity")) {
if(!instance.DiameterQuantity.HasValue ) { } else { 
context.JsonContext.WritePropertyUtil(w, "diameterQuantity", instance.DiameterQuantity, context, false);
}
}
if (context.ShouldSerialize("heightQuantity")) {
if(!instance.HeightQuantity.HasValue ) { } else { 
context.JsonContext.WritePropertyUtil(w, "heightQuantity", instance.HeightQuantity, context, false);
}
}
// The expiry date goes out through its string form ExpiryDateXml, the same member Deserialize
// fills from "expiryDate".
if (context.ShouldSerialize("expiryDate")) {
if(instance.ExpiryDateXml == null ) { } else { 
context.JsonContext.WritePropertyUtil(w, "expiryDate", instance.ExpiryDateXml, context, false);
}
}
// Reference properties come in pairs: a "...Model" entry carrying the full object and a plain
// entry carrying only its key. If FormConcept is already present it is written as is. If it is
// null but FormConceptKey is set and ShouldForceLoad allows it for this entity's Key, the concept
// is loaded and written. A load that returns null writes nothing and calls RegisterMissTarget.
// With no key, or no permission to load, nothing is written and nothing is registered.
if (context.ShouldSerialize("formConceptModel")) {
if (instance.FormConcept == null) {
if (instance.FormConceptKey.HasValue && context.ShouldForceLoad("formConceptModel", instance.Key)) {
// LoadProperty is asked for the member by its CLR name, which differs from the JSON name used for
// ShouldSerialize, ShouldForceLoad and RegisterMissTarget.
var res = instance.LoadProperty<Concept>("FormConcept");
if (res != null) {
// Storing the loaded concept on the instance means Serialize changes the object it writes. Any
// later read of FormConcept, including a second Serialize, finds it set and skips the load.
instance.FormConcept = res;
context.JsonContext.WritePropertyUtil(w, "formConceptModel", instance.FormConcept, context, false);
}
else { context.RegisterMissTarget("formConceptModel", instance.Key.GetValueOrDefault()); }
}} else { context.JsonContext.WritePropertyUtil(w, "formConceptModel", instance.FormConcept, context, false); 
}
}
// The key entry is decided separately from the model entry, so a call that allows both emits both
// "formConceptModel" and "formConcept" whenever the key and the object are available.
if (context.ShouldSerialize("formConcept")) {
if(!instance.FormConceptKey.HasValue ) { } else { 
context.JsonContext.WritePropertyUtil(w, "formConcept", instance.FormConceptKey, context, false);
}
}
// IsAdministrable has no presence check, so it is written every time the context asks for it.
if (context.ShouldSerialize("isAdministrable")) {
context.JsonContext.WritePropertyUtil(w, "isAdministrable", instance.IsAdministrable, context, false);
}
if (context.ShouldSerialize("quantity")) {
if(!instance.Quantity.HasValue ) { } else { 
context.JsonContext.WritePropertyUtil(w, "quantity", instance.Quantity, context, false);
}
}
// Same load-and-cache pattern as formConceptModel, driven by QuantityConceptKey and storing the
// result in QuantityConcept.
if (context.ShouldSerialize("quantityConceptModel")) {
if (instance.QuantityConcept == null) {
if (instance.QuantityConceptKey.HasValue && context.ShouldForceLoad("quantityConceptModel", instance.Key)) {
var res = instance.LoadProperty<Concept>("QuantityConcept");
if (res != null) {
instance.QuantityConcept = res;
context.JsonContext.WritePropertyUtil(w, "quantityConceptModel", instance.QuantityConcept, context, false);
}
else { context.RegisterMissTarget("quantityConceptModel", instance.Key.GetValueOrDefault()); }
}} else { context.JsonContext.WritePropertyUtil(w, "quantityConceptModel", instance.QuantityConcept, context, false); 
}
}
// The quantity concept key is written only when QuantityConceptKey has a value, whatever happened
// to the model entry above.
if (context.ShouldSerialize("quantityConcept")) {
if(!instance.QuantityConceptKey.HasValue ) { } else { 
context.JsonContext.WritePropertyUtil(w, "quantityConcept", instance.QuantityConceptKey, context, false);
}
}
// Collections follow the load pattern too, with two differences. A null list and an empty list
// both count as not loaded, and the load depends on the entity's own Key rather than a foreign
// key. Example: Addresses is empty, Key is set, ShouldForceLoad is true and LoadCollection yields
// two addresses; they replace the list and are written. If it yields none, nothing is written and
// a miss is registered for "address".
if (context.ShouldSerialize("address")) {
if (instance.Addresses == null || instance.Addresses.Count == 0) {
if (instance.Key.HasValue && context.ShouldForceLoad("address", instance.Key)) {
// ToList materialises the loaded sequence once, so the count test and the assignment use the same
// items.
var res = instance.LoadCollection<TormeRo.Core.Model.Entities.EntityAddress>("Addresses").ToList();
if (res.Count > 0) {
instance.Addresses = res;
context.JsonContext.WritePropertyUtil(w, "address", instance.Addresses, context, false);
}
else { context.RegisterMissTarget("address", instance.Key.GetValueOrDefault()); }
}} else { context.JsonContext.WritePropertyUtil(w, "address", instance.Addresses, context, false); 
}
}
// ClassConcept uses the same pattern, driven by ClassConceptKey.
if (context.ShouldSerialize("classConceptModel")) {
if (instance.ClassConcept == null) {
if (instance.ClassConceptKey.HasValue && context.ShouldForceLoad("classConceptModel", instance.Key)) {
var res = instance.LoadProperty<Concept>("ClassConcept");
if (res != null) {
instance.ClassConcept = res;
context.JsonContext.WritePropertyUtil(w, "classConceptModel", instance.ClassConcept, context, false);
}
else { context.RegisterMissTarget("classConceptModel", instance.Key.GetValueOrDefault()); }
}} else { context.JsonContext.WritePropertyUtil(w, "classConceptModel", instance.ClassConcept, context, false); 
}
}
if (context.ShouldSerialize("classConcept")) {
if(!instance.ClassConceptKey.HasValue ) { } else { 
context.JsonContext.WritePropertyUtil(w, "classConcept", instance.ClassConceptKey, context, false);
}
}
// The creation act is loaded as an Act and then passed through ApplyPrivacyPolicies before it is
// stored and written. An act already present on the instance is written without that step.
if (context.ShouldSerialize("creationActModel")) {
if (instance.CreationAct == null) {
if (instance.CreationActKey.HasValue && context.ShouldForceLoad("creationActModel", instance.Key)) {
var res = instance.LoadProperty<TormeRo.Core.Model.Acts.Act>("CreationAct").ApplyPrivacyPolicies();
if (res != null) {
instance.CreationAct = res;
context.JsonContext.WritePropertyUtil(w, "creationActModel", instance.CreationAct, context, false);
}
else { context.RegisterMissTarget("creationActModel", instance.Key.GetValueOrDefault()); }
}} else { context.JsonContext.WritePropertyUtil(w, "creationActModel", instance.CreationAct, context, false); 
}
}
if (context.ShouldSerialize("creationAct")) {
if(!instance.CreationActKey.HasValue ) { } else { 
context.JsonContext.WritePropertyUtil(w, "creationAct", instance.CreationActKey, context, false);
}
}
// DeterminerConcept uses the same load-and-cache pattern, keyed on DeterminerConceptKey.
if (context.ShouldSerialize("determinerConceptModel")) {
if (instance.DeterminerConcept == null) {
if (instance.DeterminerConceptKey.HasValue && context.ShouldForceLoad("determinerConceptModel", instance.Key)) {
var res = instance.LoadProperty<Concept>("DeterminerConcept");
if (res != null) {
instance.DeterminerConcept = res;
context.JsonContext.WritePropertyUtil(w, "determinerConceptModel", instance.DeterminerConcept, context, false);
}
else { context.RegisterMissTarget("determinerConceptModel", instance.Key.GetValueOrDefault()); }
}} else { context.JsonContext.WritePropertyUtil(w, "determinerConceptModel", instance.DeterminerConcept, context, false); 
}
}
if (context.ShouldSerialize("determinerConcept")) {
if(!instance.DeterminerConceptKey.HasValue ) { } else { 
context.JsonContext.WritePropertyUtil(w, "determinerConcept", instance.DeterminerConceptKey, context, false);
}
}
// Extensions, identifiers, names, notes, participations, relationships, tags, telecoms and
// policies all follow the collection pattern described for "address", each with its own JSON name
// for filtering, forced loading and miss reporting.
if (context.ShouldSerialize("extension")) {
if (instance.Extensions == null || instance.Extensions.Count == 0) {
if (instance.Key.HasValue && context.ShouldForceLoad("extension", instance.Key)) {
var res = instance.LoadCollection<EntityExtension>("Extensions").ToList();
if (res.Count > 0) {
instance.Extensions = res;
context.JsonContext.WritePropertyUtil(w, "extension", instance.Extensions, context, false);
}
else { context.RegisterMissTarget("extension", instance.Key.GetValueOrDefault()); }
}} else { context.JsonContext.WritePropertyUtil(w, "extension", instance.Extensions, context, false); 
}
}
if (context.ShouldSerialize("identifier")) {
if (instance.Identifiers == null || instance.Identifiers.Count == 0) {
if (instance.Key.HasValue && context.ShouldForceLoad("identifier", instance.Key)) {
var res = instance.LoadCollection<EntityIdentifier>("Identifiers").ToList();
if (res.Count > 0) {
instance.Identifiers = res;
context.JsonContext.WritePropertyUtil(w, "identifier", instance.Identifiers, context, false);
}
else { context.RegisterMissTarget("identifier", instance.Key.GetValueOrDefault()); }
}} else { context.JsonContext.WritePropertyUtil(w, "identifier", instance.Identifiers, context, false); 
}
}
if (context.ShouldSerialize("name")) {
if (instance.Names == null || instance.Names.Count == 0) {
if (instance.Key.HasValue && context.ShouldForceLoad("name", instance.Key)) {
var res = instance.LoadCollection<TormeRo.Core.Model.Entities.EntityName>("Names").ToList();
if (res.Count > 0) {
instance.Names = res;
context.JsonContext.WritePropertyUtil(w, "name", instance.Names, context, false);
}
else { context.RegisterMissTarget("name", instance.Key.GetValueOrDefault()); }
}} else { context.JsonContext.WritePropertyUtil(w, "name", instance.Names, context, false); 
}
}
if (context.ShouldSerialize("note")) {
if (instance.Notes == null || instance.Notes.Count == 0) {
if (instance.Key.HasValue && context.ShouldForceLoad("note", instance.Key)) {
var res = instance.LoadCollection<EntityNote>("Notes").ToList();
if (res.Count > 0) {
instance.Notes = res;
context.JsonContext.WritePropertyUtil(w, "note", instance.Notes, context, false);
}
else { context.RegisterMissTarget("note", instance.Key.GetValueOrDefault()); }
}} else { context.JsonContext.WritePropertyUtil(w, "note", instance.Notes, context, false); 
}
}
// Participations are loaded as ActParticipation items even though the owner is an entity, so the
// list holds the entity's roles in acts.
if (context.ShouldSerialize("participation")) {
if (instance.Participations == null || instance.Participations.Count == 0) {
if (instance.Key.HasValue && context.ShouldForceLoad("participation", instance.Key)) {
var res = instance.LoadCollection<TormeRo.Core.Model.Acts.ActParticipation>("Participations").ToList();
if (res.Count > 0) {
instance.Participations = res;
context.JsonContext.WritePropertyUtil(w, "participation", instance.Participations, context, false);
}
else { context.RegisterMissTarget("participation", instance.Key.GetValueOrDefault()); }
}} else { context.JsonContext.WritePropertyUtil(w, "participation", instance.Participations, context, false); 
}
}
if (context.ShouldSerialize("relationship")) {
if (instance.Relationships == null || instance.Relationships.Count == 0) {
if (instance.Key.HasValue && context.ShouldForceLoad("relationship", instance.Key)) {
var res = instance.LoadCollection<TormeRo.Core.Model.Entities.EntityRelationship>("Relationships").ToList();
if (res.Count > 0) {
instance.Relationships = res;
context.JsonContext.WritePropertyUtil(w, "relationship", instance.Relationships, context, false);
}
else { context.RegisterMissTarget("relationship", instance.Key.GetValueOrDefault()); }
}} else { context.JsonContext.WritePropertyUtil(w, "relationship", instance.Relationships, context, false); 
}
}
// StatusConcept uses the same reference pattern, keyed on StatusConceptKey.
if (context.ShouldSerialize("statusConceptModel")) {
if (instance.StatusConcept == null) {
if (instance.StatusConceptKey.HasValue && context.ShouldForceLoad("statusConceptModel", instance.Key)) {
var res = instance.LoadProperty<Concept>("StatusConcept");
if (res != null) {
instance.StatusConcept = res;
context.JsonContext.WritePropertyUtil(w, "statusConceptModel", instance.StatusConcept, context, false);
}
else { context.RegisterMissTarget("statusConceptModel", instance.Key.GetValueOrDefault()); }
}} else { context.JsonContext.WritePropertyUtil(w, "statusConceptModel", instance.StatusConcept, context, false); 
}
}
if (context.ShouldSerialize("statusConcept")) {
if(!instance.StatusConceptKey.HasValue ) { } else { 
context.JsonContext.WritePropertyUtil(w, "statusConcept", instance.StatusConceptKey, context, false);
}
}
if (context.ShouldSerialize("tag")) {
if (instance.Tags == null || instance.Tags.Count == 0) {
if (instance.Key.HasValue && context.ShouldForceLoad("tag", instance.Key)) {
var res = instance.LoadCollection<EntityTag>("Tags").ToList();
if (res.Count > 0) {
instance.Tags = res;
context.JsonContext.WritePropertyUtil(w, "tag", instance.Tags, context, false);
}
else { context.RegisterMissTarget("tag", instance.Key.GetValueOrDefault()); }
}} else { context.JsonContext.WritePropertyUtil(w, "tag", instance.Tags, context, false); 
}
}
if (context.ShouldSerialize("telecom")) {
if (instance.Telecoms == null || instance.Telecoms.Count == 0) {
if (instance.Key.HasValue && context.ShouldForceLoad("telecom", instance.Key)) {
var res = instance.LoadCollection<TormeRo.Core.Model.Entities.EntityTelecomAddress>("Telecoms").ToList();
if (res.Count > 0) {
instance.Telecoms = res;
context.JsonContext.WritePropertyUtil(w, "telecom", instance.Telecoms, context, false);
}
else { context.RegisterMissTarget("telecom", instance.Key.GetValueOrDefault()); }
}} else { context.JsonContext.WritePropertyUtil(w, "telecom", instance.Telecoms, context, false); 
}
}
// Unlike the other pairs, the template key is written before its model entry, so in the output
// "template" comes before "templateModel".
if (context.ShouldSerialize("template")) {
if(!instance.TemplateKey.HasValue ) { } else { 
context.JsonContext.WritePropertyUtil(w, "template", instance.TemplateKey, context, false);
}
}
// The template model is loaded as a TemplateDefinition when Template is null and TemplateKey is
// set, following the same cache-or-register-miss rules as the concepts.
if (context.ShouldSerialize("templateModel")) {
if (instance.Template == null) {
if (instance.TemplateKey.HasValue && context.ShouldForceLoad("templateModel", instance.Key)) {
var res = instance.LoadProperty<TemplateDefinition>("Template");
if (res != null) {
instance.Template = res;
context.JsonContext.WritePropertyUtil(w, "templateModel", instance.Template, context, false);
}
else { context.RegisterMissTarget("templateModel", instance.Key.GetValueOrDefault()); }
}} else { context.JsonContext.WritePropertyUtil(w, "templateModel", instance.Template, context, false); 
}
}
// TypeConcept follows the same reference pattern, keyed on TypeConceptKey.
if (context.ShouldSerialize("typeConceptModel")) {
if (instance.TypeConcept == null) {
if (instance.TypeConceptKey.HasValue && context.ShouldForceLoad("typeConceptModel", instance.Key)) {
var res = instance.LoadProperty<Concept>("TypeConcept");
if (res != null) {
instance.TypeConcept = res;
context.JsonContext.WritePropertyUtil(w, "typeConceptModel", instance.TypeConcept, context, false);
}
else { context.RegisterMissTarget("typeConceptModel", instance.Key.GetValueOrDefault()); }
}} else { context.JsonContext.WritePropertyUtil(w, "typeConceptModel", instance.TypeConcept, context, false); 
}
}
if (context.ShouldSerialize("typeConcept")) {
if(!instance.TypeConceptKey.HasValue ) { } else { 
context.JsonContext.WritePropertyUtil(w, "typeConcept", instance.TypeConceptKey, context, false);
}
}
// Policies are loaded as SecurityPolicyInstance items through the collection pattern, so an entity
// with a Key may have its policies fetched just to be written.
if (context.ShouldSerialize("policy")) {
if (instance.Policies == null || instance.Policies.Count == 0) {
if (instance.Key.HasValue && context.ShouldForceLoad("policy", instance.Key)) {
var res = instance.LoadCollection<TormeRo.Core.Model.Security.SecurityPolicyInstance>("Policies").ToList();
if (res.Count > 0) {
instance.Policies = res;
context.JsonContext.WritePropertyUtil(w, "policy", instance.Policies, context, false);
}
else { context.RegisterMissTarget("policy", instance.Key.GetValueOrDefault()); }
}} else { context.JsonContext.WritePropertyUtil(w, "policy", instance.Policies, context, false); 
}
}
// GeoTag is a plain nested object: it is written only when present and is never loaded on demand.
if (context.ShouldSerialize("geo")) {
if(instance.GeoTag == null ) { } else { 
context.JsonContext.WritePropertyUtil(w, "geo", instance.GeoTag, context, false);
}
}
// The version members (previous version key, version key and the Int64 sequence) are written only
// when they have values; a container that has never been versioned emits none of them.
if (context.ShouldSerialize("previousVersion")) {
if(!instance.PreviousVersionKey.HasValue ) { } else { 
context.JsonContext.WritePropertyUtil(w, "previousVersion", instance.PreviousVersionKey, context, false);
}
}
if (context.ShouldSerialize("version")) {
if(!instance.VersionKey.HasValue ) { } else { 
context.JsonContext.WritePropertyUtil(w, "version", instance.VersionKey, context, false);
}
}
if (context.ShouldSerialize("sequence")) {
if(!instance.VersionSequence.HasValue ) { } else { 
context.JsonContext.WritePropertyUtil(w, "sequence", instance.VersionSequence, context, false);
}
}
// The creation time has no presence check and is written whenever it is requested. The string form
// "creationTime" that follows is left out when CreationTimeXml is null.
if (context.ShouldSerialize("creationTimeModel")) {
context.JsonContext.WritePropertyUtil(w, "creationTimeModel", instance.CreationTime, context, false);
}
if (context.ShouldSerialize("creationTime")) {
if(instance.CreationTimeXml == null ) { } else { 
context.JsonContext.WritePropertyUtil(w, "creationTime", instance.CreationTimeXml, context, false);
}
}
// Unlike the creation time, the obsoletion time is nullable, and both of its forms are left out
// for an entity that has not been obsoleted.
if (context.ShouldSerialize("obsoletionTimeModel")) {
if(!instance.ObsoletionTime.HasValue ) { } else { 
context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", instance.ObsoletionTime, context, false);
}
}
if (context.ShouldSerialize("obsoletionTime")) {
if(instance.ObsoletionTimeXml == null ) { } else { 
context.JsonContext.WritePropertyUtil(w, "obsoletionTime", instance.ObsoletionTimeXml, context, false);
}
}
// CreatedBy and ObsoletedBy are SecurityProvenance records loaded through the reference pattern
// from CreatedByKey and ObsoletedByKey. Their key-only entries follow after both model entries
// rather than beside each one.
if (context.ShouldSerialize("createdByModel")) {
if (instance.CreatedBy == null) {
if (instance.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", instance.Key)) {
var res = instance.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("CreatedBy");
if (res != null) {
instance.CreatedBy = res;
context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false);
}
else { context.RegisterMissTarget("createdByModel", instance.Key.GetValueOrDefault()); }
}} else { context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false); 
}
}
if (context.ShouldSerialize("obsoletedByModel")) {
if (instance.ObsoletedBy == null) {
if (instance.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", instance.Key)) {
var res = instance.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>("ObsoletedBy");
if (res != null) {
instance.ObsoletedBy = res;
context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false);
}
else { context.RegisterMissTarget("obsoletedByModel", instance.Key.GetValueOrDefault()); }
}} else { context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false); 
}
}
if (context.ShouldSerialize("createdBy")) {
if(!instance.CreatedByKey.HasValue ) { } else { 
context.JsonContext.WritePropertyUtil(w, "createdBy", instance.CreatedByKey, context, false);
}
}
if (context.ShouldSerialize("obsoletedBy")) {
if(!instance.ObsoletedByKey.HasValue ) { } else { 
context.JsonContext.WritePropertyUtil(w, "obsoletedBy", instance.ObsoletedByKey, context, false);
}
}
// The entity's own Key goes out as "id" only when it has a value, so a container without a Key
// produces no id.
if (context.ShouldSerialize("id")) {
if(!instance.Key.HasValue ) { } else { 
context.JsonContext.WritePropertyUtil(w, "id", instance.Key, context, false);
}
}
// BatchOperation has no presence check and is written whenever it is requested, including when it
// holds its default value.
if (context.ShouldSerialize("operation")) {
context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation, context, false);
}
}

        /// <summary>
        /// Deserializes the specified object.
        /// </summary>
        /// <param name="r">JSON content must be positioned on the start ('{') of object to parse.</param>
        /// <param name="asType">As type.</param>
        /// <returns>Returns the deserialized object.</returns>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // Properties missing from the JSON keep whatever the Container constructor gives them.
            // A key and the model object read for the same reference are stored independently and
            // are not checked against each other.
            var instance = new TormeRo.Core.Model.Entities.Container();
            // startDepth is the depth of the object's closing brace. When the reader sits on "{",
            // its depth already equals that of the matching "}". Otherwise the caller has already
            // stepped inside the object, so one is subtracted. This happens when another formatter
            // hands over after reading a "$type" value. Example: "{" at depth 2 gives 2, and a
            // "$type" value inside that object sits at depth 3, so 3 − 1 gives the same 2.
            var startDepth = r.Depth;
            if (r.TokenType != JsonToken.StartObject) startDepth--;

            // One scratch variable is shared by all cases; each case assigns it before testing it,
            // so no value carries over between properties.
            object tvalue = null;
            // Each pass expects a property name or the object's own closing brace. Each case must
            // therefore leave the reader on the last token of the value it consumed, since any
            // other token stops the parse with an exception.
            while (r.Read())
            {
                if (r.TokenType == JsonToken.PropertyName)
                {
                    // Property names are matched exactly and are case-sensitive, so "LotNumber"
                    // would fall to the default branch and be skipped.
                    switch ((string)r.Value)
                    {
                        case "$type":
                            // The "$type" value is read as a string and resolved through the
                            // binder against a fixed assembly name. If it resolves to Container
                            // itself, reading continues here.
                            Type type = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                            // For any other type, that type's formatter reads the rest of the
                            // object and its result replaces this one, so properties already read
                            // into this instance are dropped. The result is cast to Container, so
                            // a resolved type that is not a Container fails here with an
                            // InvalidCastException.
                            if (type != typeof(TormeRo.Core.Model.Entities.Container))
                                return (TormeRo.Core.Model.Entities.Container)context.JsonContext.GetFormatter(type).Deserialize(r, type, context);
                            break;
case "lotNumber":
// Moves the reader from the property name onto its value before ReadElementUtil converts it; every
// case repeats this step.
r.Read();
// ReadElementUtil converts the value to the requested type. It receives a child context named
// after the property that carries this instance and the current context, so nested reads know
// their parent.
tvalue = context.JsonContext.ReadElementUtil(r, typeof(string), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("lotNumber", context.JsonContext, instance, context));
// A null result leaves the member untouched, so a JSON null keeps the constructor default. If a
// name appears twice, the later non-null value wins.
if (tvalue != null) {
instance.LotNumber = (System.String)tvalue;
}
break;
case "capacityQuantity":
r.Read();
// A non-null result always gives the nullable decimal a value, so a quantity can be set from JSON
// but not cleared back to no value.
tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Decimal>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("capacityQuantity", context.JsonContext, instance, context));
if (tvalue != null) {
instance.CapacityQuantity = (System.Nullable<System.Decimal>)tvalue;
}
break;
case "diameterQuantity":
r.Read();
tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Decimal>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("diameterQuantity", context.JsonContext, instance, context));
if (tvalue != null) {
instance.DiameterQuantity = (System.Nullable<System.Decimal>)tvalue;
}
break;
case "heightQuantity":
r.Read();
tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Decimal>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("heightQuantity", context.JsonContext, instance, context));
if (tvalue != null) {
instance.HeightQuantity = (System.Nullable<System.Decimal>)tvalue;
}
break;
case "expiryDate":
r.Read();
// The expiry date is read as a string and stored only in ExpiryDateXml, matching the form
// Serialize writes.
tvalue = context.JsonContext.ReadElementUtil(r, typeof(string), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("expiryDate", context.JsonContext, instance, context));
if (tvalue != null) {
instance.ExpiryDateXml = (System.String)tvalue;
}
break;
case "formConceptModel":
r.Read();
// The model entry is read as a full Concept and stored without touching FormConceptKey; a payload
// that carries both entries sets both.
tvalue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("formConceptModel", context.JsonContext, instance, context));
if (tvalue != null) {
instance.FormConcept = (Concept)tvalue;
}
break;
case "formConcept":
r.Read();
// Key entries are read as nullable Guid values and stored only in the key member, whatever model
// object may already have been read.
tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("formConcept", context.JsonContext, instance, context));
if (tvalue != null) {
instance.FormConceptKey = (System.Nullable<System.Guid>)tvalue;
}
break;
case "isAdministrable":
r.Read();
// IsAdministrable is read as a plain Boolean; when the value is absent or null the instance keeps
// its existing value.
tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.Boolean), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("isAdministrable", context.JsonContext, instance, context));
if (tvalue != null) {
instance.IsAdministrable = (System.Boolean)tvalue;
}
break;
case "quantity":
r.Read();
tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Decimal>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("quantity", context.JsonContext, instance, context));
if (tvalue != null) {
instance.Quantity = (System.Nullable<System.Decimal>)tvalue;
}
break;
case "quantityConceptModel":
r.Read();
tvalue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("quantityConceptModel", context.JsonContext, instance, context));
if (tvalue != null) {
instance.QuantityConcept = (Concept)tvalue;
}
break;
case "quantityConcept":
r.Read();
tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("quantityConcept", context.JsonContext, instance, context));
if (tvalue != null) {
instance.QuantityConceptKey = (System.Nullable<System.Guid>)tvalue;
}
break;
case "address":
r.Read();
// A list read from JSON replaces the instance's collection wholesale rather than adding to it.
tvalue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Entities.EntityAddress>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("address", context.JsonContext, instance, context));
if (tvalue != null) {
instance.Addresses = (System.Collections.Generic.List<TormeRo.Core.Model.Entities.EntityAddress>)tvalue;
}
break;
case "classConceptModel":
r.Read();
tvalue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("classConceptModel", context.JsonContext, instance, context));
if (tvalue != null) {
instance.ClassConcept = (Concept)tvalue;
}
break;
case "classConcept":
r.Read();
tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("classConcept", context.JsonContext, instance, context));
if (tvalue != null) {
instance.ClassConceptKey = (System.Nullable<System.Guid>)tvalue;
}
break;
case "creationActModel":
r.Read();
// The creation act model is read as an Act through the shared context and stored as it arrives.
tvalue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Acts.Act), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("creationActModel", context.JsonContext, instance, context));
if (tvalue != null) {
instance.CreationAct = (TormeRo.Core.Model.Acts.Act)tvalue;
}
break;
case "creationAct":
r.Read();
tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("creationAct", context.JsonContext, instance, context));
if (tvalue != null) {
instance.CreationActKey = (System.Nullable<System.Guid>)tvalue;
}
break;
case "determinerConceptModel":
r.Read();
tvalue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("determinerConceptModel", context.JsonContext, instance, context));
if (tvalue != null) {
instance.DeterminerConcept = (Concept)tvalue;
}
break;
case "determinerConcept":
r.Read();
tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("determinerConcept", context.JsonContext, instance, context));
if (tvalue != null) {
instance.DeterminerConceptKey = (System.Nullable<System.Guid>)tvalue;
}
break;
case "extension":
r.Read();
// Extensions, identifiers, notes and tags are read as lists of their DataTypes item types, each
// replacing the matching collection.
tvalue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.DataTypes.EntityExtension>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("extension", context.JsonContext, instance, context));
if (tvalue != null) {
instance.Extensions = (System.Collections.Generic.List<TormeRo.Core.Model.DataTypes.EntityExtension>)tvalue;
}
break;
case "identifier":
r.Read();
tvalue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.DataTypes.EntityIdentifier>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("identifier", context.JsonContext, instance, context));
if (tvalue != null) {
instance.Identifiers = (System.Collections.Generic.List<TormeRo.Core.Model.DataTypes.EntityIdentifier>)tvalue;
}
break;
case "name":
r.Read();
tvalue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Entities.EntityName>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("name", context.JsonContext, instance, context));
if (tvalue != null) {
instance.Names = (System.Collections.Generic.List<TormeRo.Core.Model.Entities.EntityName>)tvalue;
}
break;
case "note":
r.Read();
tvalue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.DataTypes.EntityNote>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("note", context.JsonContext, instance, context));
if (tvalue != null) {
instance.Notes = (System.Collections.Generic.List<TormeRo.Core.Model.DataTypes.EntityNote>)tvalue;
}
break;
case "participation":
r.Read();
// Participations are read as ActParticipation lists, mirroring the type Serialize loads for
// "participation".
tvalue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Acts.ActParticipation>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("participation", context.JsonContext, instance, context));
if (tvalue != null) {
instance.Participations = (System.Collections.Generic.List<TormeRo.Core.Model.Acts.ActParticipation>)tvalue;
}
break;
case "relationship":
r.Read();
tvalue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Entities.EntityRelationship>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("relationship", context.JsonContext, instance, context));
if (tvalue != null) {
instance.Relationships = (System.Collections.Generic.List<TormeRo.Core.Model.Entities.EntityRelationship>)tvalue;
}
break;
case "statusConceptModel":
r.Read();
tvalue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("statusConceptModel", context.JsonContext, instance, context));
if (tvalue != null) {
instance.StatusConcept = (Concept)tvalue;
}
break;
case "statusConcept":
r.Read();
tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("statusConcept", context.JsonContext, instance, context));
if (tvalue != null) {
instance.StatusConceptKey = (System.Nullable<System.Guid>)tvalue;
}
break;
case "tag":
r.Read();
tvalue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.DataTypes.EntityTag>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("tag", context.JsonContext, instance, context));
if (tvalue != null) {
instance.Tags = (System.Collections.Generic.List<TormeRo.Core.Model.DataTypes.EntityTag>)tvalue;
}
break;
case "telecom":
r.Read();
tvalue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Entities.EntityTelecomAddress>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("telecom", context.JsonContext, instance, context));
if (tvalue != null) {
instance.Telecoms = (System.Collections.Generic.List<TormeRo.Core.Model.Entities.EntityTelecomAddress>)tvalue;
}
break;
case "template":
r.Read();
tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("template", context.JsonContext, instance, context));
if (tvalue != null) {
instance.TemplateKey = (System.Nullable<System.Guid>)tvalue;
}
break;
case "templateModel":
r.Read();
// The template model is read as a TemplateDefinition; the key from "template" is stored separately
// in TemplateKey.
tvalue = context.JsonContext.ReadElementUtil(r, typeof(TemplateDefinition), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("templateModel", context.JsonContext, instance, context));
if (tvalue != null) {
instance.Template = (TemplateDefinition)tvalue;
}
break;
case "typeConceptModel":
r.Read();
tvalue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("typeConceptModel", context.JsonContext, instance, context));
if (tvalue != null) {
instance.TypeConcept = (Concept)tvalue;
}
break;
case "typeConcept":
r.Read();
tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("typeConcept", context.JsonContext, instance, context));
if (tvalue != null) {
instance.TypeConceptKey = (System.Nullable<System.Guid>)tvalue;
}
break;
case "policy":
r.Read();
// Policies are read as SecurityPolicyInstance lists and replace Policies as a whole.
tvalue = context.JsonContext.ReadElementUtil(r, typeof(List<TormeRo.Core.Model.Security.SecurityPolicyInstance>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("policy", context.JsonContext, instance, context));
if (tvalue != null) {
instance.Policies = (System.Collections.Generic.List<TormeRo.Core.Model.Security.SecurityPolicyInstance>)tvalue;
}
break;
case "geo":
r.Read();
// The geo tag is read as a single nested GeoTag object.
tvalue = context.JsonContext.ReadElementUtil(r, typeof(GeoTag), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("geo", context.JsonContext, instance, context));
if (tvalue != null) {
instance.GeoTag = (GeoTag)tvalue;
}
break;
case "previousVersion":
r.Read();
tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("previousVersion", context.JsonContext, instance, context));
if (tvalue != null) {
instance.PreviousVersionKey = (System.Nullable<System.Guid>)tvalue;
}
break;
case "version":
r.Read();
tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("version", context.JsonContext, instance, context));
if (tvalue != null) {
instance.VersionKey = (System.Nullable<System.Guid>)tvalue;
}
break;
case "sequence":
r.Read();
// The version sequence is read as a nullable Int64, matching VersionSequence.
tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Int64>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("sequence", context.JsonContext, instance, context));
if (tvalue != null) {
instance.VersionSequence = (System.Nullable<System.Int64>)tvalue;
}
break;
case "creationTimeModel":
r.Read();
// The creation time model is read as a non-nullable DateTimeOffset, while "creationTime" below
// fills the separate string form; a payload with both sets each independently.
tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.DateTimeOffset), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("creationTimeModel", context.JsonContext, instance, context));
if (tvalue != null) {
instance.CreationTime = (System.DateTimeOffset)tvalue;
}
break;
case "creationTime":
r.Read();
tvalue = context.JsonContext.ReadElementUtil(r, typeof(string), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("creationTime", context.JsonContext, instance, context));
if (tvalue != null) {
instance.CreationTimeXml = (System.String)tvalue;
}
break;
case "obsoletionTimeModel":
r.Read();
// The obsoletion time model is nullable here, unlike the creation time model above.
tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.DateTimeOffset>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("obsoletionTimeModel", context.JsonContext, instance, context));
if (tvalue != null) {
instance.ObsoletionTime = (System.Nullable<System.DateTimeOffset>)tvalue;
}
break;
case "obsoletionTime":
r.Read();
tvalue = context.JsonContext.ReadElementUtil(r, typeof(string), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("obsoletionTime", context.JsonContext, instance, context));
if (tvalue != null) {
instance.ObsoletionTimeXml = (System.String)tvalue;
}
break;
case "createdByModel":
r.Read();
// Both provenance models are read as SecurityProvenance, and their keys come from the separate
// "createdBy" and "obsoletedBy" entries.
tvalue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("createdByModel", context.JsonContext, instance, context));
if (tvalue != null) {
instance.CreatedBy = (TormeRo.Core.Model.Security.SecurityProvenance)tvalue;
}
break;
case "obsoletedByModel":
r.Read();
tvalue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("obsoletedByModel", context.JsonContext, instance, context));
if (tvalue != null) {
instance.ObsoletedBy = (TormeRo.Core.Model.Security.SecurityProvenance)tvalue;
}
break;
case "createdBy":
r.Read();
tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("createdBy", context.JsonContext, instance, context));
if (tvalue != null) {
instance.CreatedByKey = (System.Nullable<System.Guid>)tvalue;
}
break;
case "obsoletedBy":
r.Read();
tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("obsoletedBy", context.JsonContext, instance, context));
if (tvalue != null) {
instance.ObsoletedByKey = (System.Nullable<System.Guid>)tvalue;
}
break;
case "id":
r.Read();
tvalue = context.JsonContext.ReadElementUtil(r, typeof(System.Nullable<System.Guid>), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("id", context.JsonContext, instance, context));
if (tvalue != null) {
// "id" fills the entity's Key, which Serialize also uses to decide whether collections can be
// loaded.
instance.Key = (System.Nullable<System.Guid>)tvalue;
}
break;
case "operation":
r.Read();
tvalue = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.BatchOperationType), new TormeRo.Core.ViewModel.Json.JsonSerializationContext("operation", context.JsonContext, instance, context));
if (tvalue != null) {
// The operation value is read as a BatchOperationType and cast to that enum before assignment.
instance.BatchOperation = (BatchOperationType)tvalue;
}
break;
                        default:
                            // Skip consumes the unknown property name together with its whole
                            // value, nested objects and arrays included, so unknown fields are
                            // ignored rather than rejected.
                            r.Skip();
                            break;
                    }
                }
                else if (r.TokenType == JsonToken.EndObject && r.Depth == startDepth)
                    return instance;
                else
                    throw new Newtonsoft.Json.JsonSerializationException("JSON in invalid state");

            }
            // Reached only when Read returns false, meaning the input ended before the object's
            // closing brace; the partly filled instance is returned without an error.
            return instance;
        }

        /// <summary>
        /// This formatter cannot deserialize simple values
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public object FromSimpleValue(object o)
        {
            // Returns null for every input, so no Container is ever built from a simple value.
            return null;
        }

        /// <summary>
        /// This formatter does no simple encoding format
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public object GetSimpleValue(object o)
        {
            // Returns null for every input, so a Container always has to be written through
            // Serialize as a full object.
            return null;
        }

    }
}
