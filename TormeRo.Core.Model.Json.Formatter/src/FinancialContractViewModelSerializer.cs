/*
 * Converts FinancialContract objects to and from JSON one property at a time, using helpers on the
 * shared JSON context to read and write each value. Deserialize reads the reader token by token.
 * It maps each known property name to one member of a new FinancialContract and skips unknown
 * names. When a "$type" names a different type, it hands the whole object to that type's
 * formatter. Serialize writes properties in a fixed order, each only if the context's
 * ShouldSerialize allows that name. For a missing related object or an empty collection, Serialize
 * may load it through the instance and record misses on the context. Many related items appear in
 * two forms: a key property such as "paymentTerms" and a full-object property whose name ends in
 * "Model".
 */
using Newtonsoft.Json;
using TormeRo.Core.Model;
using TormeRo.Core.Model.Acts;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Entities;
using TormeRo.Core.Model.Interfaces;
using TormeRo.Core.Model.Security;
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
    /// Represents a view model formatter for the type <see cref="FinancialContract"/>
    /// </summary> 
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Auto-generated code")]
    [ExcludeFromCodeCoverage]
    public class FinancialContractViewModelSerializer : IJsonViewModelTypeFormatter
    {

       /// <summary>
       /// Gets the handles type.
       /// </summary>
       public Type HandlesType { get { return typeof(FinancialContract); } }


        /// <summary>
        /// Binder used only for the "$type" lookup in Deserialize. It is created once per formatter
        /// instance and reused for every call on that instance.
        /// </summary>
        private ModelSerializationBinder m_binder = new ModelSerializationBinder();
        /// <summary>
        /// Deserializes the specified object from JSON
        /// </summary>
        
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Auto-generated code")]
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // The result starts as a default FinancialContract. Any property missing from the
            // JSON, or whose parse returns null, keeps the value the constructor gave it.
            FinancialContract retVal = new FinancialContract();
            // Depth of the object being read, used to tell this object's closing brace from the
            // closing brace of a nested object. Newtonsoft gives a StartObject and its matching
            // EndObject the same depth, while names and values inside sit one level deeper. For an
            // object at depth 2 entered on its StartObject, depth stays 2. Entered on a value
            // inside it (depth 3), as after the "$type" hand-off, the decrement below brings it
            // back to 2.
            var depth = r.Depth;
            if (r.TokenType != JsonToken.StartObject)
                depth--;
            // Shared scratch slot for each property's parsed value. Every case overwrites it
            // before testing it, so no value carries over from one property to the next.
            object propValue = null;
            // Each pass reads one token. Property cases consume their whole value before breaking
            // out, so the next Read lands on the following property name or on the closing brace.
            while (r.Read())
            {
                // Only two token kinds are accepted at this level: a property name or a closing
                // brace. Any other token means a value was left unread, and it is rejected below.
                switch (r.TokenType)
                {
                    case JsonToken.PropertyName:
                        // Names are matched exactly by the C# string switch, which is
                        // case-sensitive. A name that differs only in case goes to the default
                        // branch and is skipped.
                        switch ((String)r.Value)
                        {
                            case "$type":
                                // The "$type" value is bound against a fixed model assembly name.
                                // When it names another type, the rest of the object goes to that
                                // type's formatter, with the reader left on the "$type" value.
                                // This is why the depth check above must handle a reader that is not on
                                // StartObject. Anything already read into retVal is dropped, and
                                // the result is cast to FinancialContract, so the bound type must
                                // be FinancialContract or derive from it, or the cast throws.
                                Type tValue = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                                // When the bound type is FinancialContract itself, the switch just
                                // breaks and the loop carries on. The reader is then on the
                                // "$type" string, so the next Read moves to the following
                                // property.
                                if (tValue != typeof(FinancialContract))
                                    return (FinancialContract)context.JsonContext.GetFormatter(tValue).Deserialize(r, tValue, context);
                                break;
                            // Every property case follows the same three steps. First advance the
                            // reader onto the value. Then parse it with ReadElementUtil for the
                            // target type, under a child context that names the property and
                            // carries retVal as parent. Finally assign the result only if it is
                            // not null, so a null result leaves the member unchanged rather than
                            // clearing it.
                            case "paymentTerms":
                                // Without this Read, ReadElementUtil would start on the property
                                // name instead of on its value.
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("paymentTerms", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.PaymentTermsKey = (Guid?)propValue;
                                break;

                            // The key ("paymentTerms") and the full object ("paymentTermsModel")
                            // are separate properties. They are assigned independently, in the
                            // order they appear in the JSON, and nothing here checks that they
                            // agree.
                            case "paymentTermsModel":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("paymentTermsModel", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.PaymentTerms = (Concept)propValue;
                                break;

                            // IsNegated is a plain Boolean, so the cast is reached only for a
                            // non-null result. A missing value leaves it at the constructor's
                            // default.
                            case "isNegated":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(Boolean), new JsonSerializationContext("isNegated", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.IsNegated = (Boolean)propValue;
                                break;
                            case "template":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("template", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.TemplateKey = (Guid?)propValue;
                                break;

                            case "templateModel":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(TemplateDefinition), new JsonSerializationContext("templateModel", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.Template = (TemplateDefinition)propValue;
                                break;

                            // The three act times are read as raw strings into the ...Xml
                            // properties. This method does no date parsing of its own.
                            case "actTime":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("actTime", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.ActTimeXml = (String)propValue;
                                break;

                            case "startTime":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("startTime", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.StartTimeXml = (String)propValue;
                                break;

                            case "stopTime":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("stopTime", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.StopTimeXml = (String)propValue;
                                break;

                            // The six concept keys from here on are nullable Guids. Each is stored
                            // only in its ...Key property, separately from the full Concept read
                            // under the matching "...Model" name.
                            case "classConcept":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("classConcept", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.ClassConceptKey = (Guid?)propValue;
                                break;
                            case "moodConcept":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("moodConcept", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.MoodConceptKey = (Guid?)propValue;
                                break;
                            case "reasonConcept":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("reasonConcept", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.ReasonConceptKey = (Guid?)propValue;
                                break;
                            case "obsoletionReason":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletionReason", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.ObsoletionReasonKey = (Guid?)propValue;
                                break;
                            case "statusConcept":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("statusConcept", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.StatusConceptKey = (Guid?)propValue;
                                break;
                            case "typeConcept":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("typeConcept", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.TypeConceptKey = (Guid?)propValue;
                                break;

                            // Full concept objects. Each one lands in the property paired with a
                            // key read above, so JSON that carries both forms sets both.
                            case "classConceptModel":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("classConceptModel", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.ClassConcept = (Concept)propValue;
                                break;

                            case "moodConceptModel":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("moodConceptModel", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.MoodConcept = (Concept)propValue;
                                break;

                            case "reasonConceptModel":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("reasonConceptModel", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.ReasonConcept = (Concept)propValue;
                                break;

                            // The names do not line up here: "obsoletionReasonModel" fills
                            // ObsoletionReasonConcept, while its key "obsoletionReason" fills
                            // ObsoletionReasonKey.
                            case "obsoletionReasonModel":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("obsoletionReasonModel", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.ObsoletionReasonConcept = (Concept)propValue;
                                break;

                            case "statusConceptModel":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("statusConceptModel", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.StatusConcept = (Concept)propValue;
                                break;

                            case "typeConceptModel":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(Concept), new JsonSerializationContext("typeConceptModel", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.TypeConcept = (Concept)propValue;
                                break;

                            // Collection properties are parsed as whole lists and replace the list
                            // on retVal outright. Items are never merged with anything already
                            // there, and a later duplicate name in the JSON replaces an earlier
                            // one.
                            case "identifier":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActIdentifier>), new JsonSerializationContext("identifier", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.Identifiers = (List<ActIdentifier>)propValue;
                                break;
                            case "relationship":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActRelationship>), new JsonSerializationContext("relationship", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.Relationships = (List<ActRelationship>)propValue;
                                break;
                            case "policy":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(List<SecurityPolicyInstance>), new JsonSerializationContext("policy", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.Policies = (List<SecurityPolicyInstance>)propValue;
                                break;
                            case "extension":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActExtension>), new JsonSerializationContext("extension", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.Extensions = (List<ActExtension>)propValue;
                                break;
                            case "note":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActNote>), new JsonSerializationContext("note", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.Notes = (List<ActNote>)propValue;
                                break;
                            case "tag":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActTag>), new JsonSerializationContext("tag", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.Tags = (List<ActTag>)propValue;
                                break;
                            case "protocol":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActProtocol>), new JsonSerializationContext("protocol", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.Protocols = (List<ActProtocol>)propValue;
                                break;
                            case "participation":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(List<ActParticipation>), new JsonSerializationContext("participation", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.Participations = (List<ActParticipation>)propValue;
                                break;
                            // geo has only a full-object form; there is no separate key property
                            // for it.
                            case "geo":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(GeoTag), new JsonSerializationContext("geo", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.GeoTag = (GeoTag)propValue;
                                break;

                            // Versioning fields: the previous and current version keys are
                            // nullable Guids, and the sequence is a nullable Int64.
                            case "previousVersion":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("previousVersion", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.PreviousVersionKey = (Guid?)propValue;
                                break;
                            case "version":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("version", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.VersionKey = (Guid?)propValue;
                                break;
                            case "sequence":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(Int64?), new JsonSerializationContext("sequence", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.VersionSequence = (Int64?)propValue;
                                break;

                            // Creation time can arrive in two forms. "creationTimeModel" is a
                            // DateTimeOffset that goes into CreationTime, and "creationTime" is a
                            // string that goes into CreationTimeXml. If both are present, both are
                            // assigned, in the order the JSON gives them.
                            case "creationTimeModel":
                                r.Read();
                                // CreationTime is a non-nullable DateTimeOffset, so it changes
                                // only when the parser returns a value.
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.CreationTime = (DateTimeOffset)propValue;
                                break;

                            case "creationTime":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.CreationTimeXml = (String)propValue;
                                break;

                            // Unlike creation time, obsoletion time is nullable, so the cast
                            // targets DateTimeOffset?.
                            case "obsoletionTimeModel":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.ObsoletionTime = (DateTimeOffset?)propValue;
                                break;

                            case "obsoletionTime":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.ObsoletionTimeXml = (String)propValue;
                                break;

                            // The provenance objects and their keys ("createdBy", "obsoletedBy")
                            // are separate properties, and again each is assigned independently.
                            case "createdByModel":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.CreatedBy = (SecurityProvenance)propValue;
                                break;

                            case "obsoletedByModel":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.ObsoletedBy = (SecurityProvenance)propValue;
                                break;
                            case "createdBy":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.CreatedByKey = (Guid?)propValue;
                                break;
                            case "obsoletedBy":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.ObsoletedByKey = (Guid?)propValue;
                                break;

                            // "id" fills Key. Serialize uses Key as the identity when
                            // force-loading collections and when recording misses.
                            case "id":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.Key = (Guid?)propValue;
                                break;
                            // The batch operation is a value type, so it keeps its default unless
                            // the JSON supplies a value.
                            case "operation":
                                r.Read();
                                propValue = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
                                if (propValue != null)
                                    retVal.BatchOperation = (BatchOperationType)propValue;
                                break;

                            // Unknown names are tolerated. Skip on a property name passes over its
                            // whole value, nested objects and arrays included, so the next Read
                            // lands on the next name or the closing brace.
                            default:
                                r.Skip();
                                break;
                        }
                        break;
                    // Only a closing brace at the recorded depth ends this object. A closing brace
                    // at any other depth means the reader is out of step, for example after a
                    // nested value was only partly consumed.
                    case JsonToken.EndObject:
                        if (r.Depth == depth)
                            return retVal;
                        else
                            throw new JsonSerializationException("JSON in invalid state");
                    // Any token other than a property name or a closing brace, such as a bare
                    // value, array start or comment, means a value was left unread.
                    default:
                        throw new JsonSerializationException("JSON in invalid state");
                }
            }
            // Reached only when the reader runs out of input before the closing brace. In that
            // case the partly filled object is returned with no error.
            return retVal;
        }


       /// <summary>
       /// Serializes the object with the context
       /// </summary>
       
 [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Auto-generated code")]
        public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
        {
            // A null argument is rejected before the cast, so the catch below only ever sees a
            // non-null object of the wrong type.
            if (o == null) throw new ArgumentNullException(nameof(o));

            FinancialContract instance = null;
            try
            {
				// This is a direct cast, so a subclass of FinancialContract is accepted and any
				// other type throws InvalidCastException.
				instance = (FinancialContract)o;
            }
			catch (Exception e)
            {
                // The message names both the actual and the expected type, and the cast exception
                // is kept as the inner exception.
                throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(FinancialContract)}", e);
            }

    // Properties are written in the order of the blocks below, each only when ShouldSerialize
    // allows its name. This method opens no object and writes no "$type", so the writer must
    // already be inside an object. A key without a value writes nothing, so the property is left
    // out of the JSON rather than written as null.
    if(context.ShouldSerialize("paymentTerms")) {
                if (!instance.PaymentTermsKey.HasValue)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "paymentTerms",instance.PaymentTermsKey, context, false);
}
        
    // Pattern for a related object. If it is already present, write it. If it is absent, its key
    // is set, and the context asks to force-load it, load it through LoadProperty. A loaded value
    // is stored back on the instance before it is written, so serializing changes the object
    // passed in. A failed load writes nothing and records a miss for this property against the
    // instance's Key.
    if(context.ShouldSerialize("paymentTermsModel")) {
                if (instance.PaymentTerms == null)
                    {
                        // Both conditions are needed. Without a key there is nothing to load, and
                        // ShouldForceLoad decides per property whether loading is wanted. If
                        // either is false, the property is left out and no miss is recorded.
                        if(instance.PaymentTermsKey.HasValue && context.ShouldForceLoad("paymentTermsModel", instance.Key)) {
                           // LoadProperty is given the C# property name "PaymentTerms", not the
                           // JSON name.
                           var resultSource = instance.LoadProperty<Concept>("PaymentTerms");
                            // A null result means the load found nothing. That is recorded on the
                            // context as a miss instead of writing a null property.
                            if(resultSource != null) {
                                instance.PaymentTerms = resultSource;
                                context.JsonContext.WritePropertyUtil(w, "paymentTermsModel",instance.PaymentTerms, context, false);
                            }
                            else
                                context.RegisterMissTarget("paymentTermsModel", instance.Key.GetValueOrDefault());
                        }
                    }
                    else
                        context.JsonContext.WritePropertyUtil(w, "paymentTermsModel",instance.PaymentTerms, context, false);
}
        // IsNegated is a plain Boolean, so it has no null check and is written whenever its name
        // is allowed, false included.
        if (context.ShouldSerialize("isNegated")) {
            context.JsonContext.WritePropertyUtil(w, "isNegated", instance.IsNegated, context, false);
        }
    if(context.ShouldSerialize("template")) {
                if (!instance.TemplateKey.HasValue)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "template",instance.TemplateKey, context, false);
}
        
    // Same load-or-skip pattern as paymentTermsModel, here loading the Template property as a
    // TemplateDefinition.
    if(context.ShouldSerialize("templateModel")) {
                if (instance.Template == null)
                    {
                        if(instance.TemplateKey.HasValue && context.ShouldForceLoad("templateModel", instance.Key)) {
                           var resultSource = instance.LoadProperty<TemplateDefinition>("Template");
                            if(resultSource != null) {
                                instance.Template = resultSource;
                                context.JsonContext.WritePropertyUtil(w, "templateModel",instance.Template, context, false);
                            }
                            else
                                context.RegisterMissTarget("templateModel", instance.Key.GetValueOrDefault());
                        }
                    }
                    else
                        context.JsonContext.WritePropertyUtil(w, "templateModel",instance.Template, context, false);
}
        // Act times are written only in their string forms, and a null string leaves the property
        // out. No DateTimeOffset form of these three times is written by this method.
        if (context.ShouldSerialize("actTime")) {
            if (instance.ActTimeXml == null)
            { }
            else
            context.JsonContext.WritePropertyUtil(w, "actTime", instance.ActTimeXml, context, false);
}

    if(context.ShouldSerialize("startTime")) {
                if (instance.StartTimeXml == null)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "startTime", instance.StartTimeXml, context, false);
}

    if(context.ShouldSerialize("stopTime")) {
                if (instance.StopTimeXml == null)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "stopTime", instance.StopTimeXml, context, false);
}

    // Each concept key is written only when it has a value; the empty braces are the branch that
    // writes nothing.
    if(context.ShouldSerialize("classConcept")) {
                if (!instance.ClassConceptKey.HasValue)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "classConcept",instance.ClassConceptKey, context, false);
}
        
    if(context.ShouldSerialize("moodConcept")) {
                if (!instance.MoodConceptKey.HasValue)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "moodConcept",instance.MoodConceptKey, context, false);
}
        
    if(context.ShouldSerialize("reasonConcept")) {
                if (!instance.ReasonConceptKey.HasValue)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "reasonConcept",instance.ReasonConceptKey, context, false);
}
        
    if(context.ShouldSerialize("obsoletionReason")) {
                if (!instance.ObsoletionReasonKey.HasValue)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "obsoletionReason",instance.ObsoletionReasonKey, context, false);
}
        
    if(context.ShouldSerialize("statusConcept")) {
                if (!instance.StatusConceptKey.HasValue)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "statusConcept",instance.StatusConceptKey, context, false);
}
        
    if(context.ShouldSerialize("typeConcept")) {
                if (!instance.TypeConceptKey.HasValue)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "typeConcept",instance.TypeConceptKey, context, false);
}
        
    // The six concept objects use the load-or-skip pattern, each gated on its own ...ConceptKey.
    // ShouldForceLoad receives the contract's Key, not the concept's key. That Key may still be
    // null at this point, because only the concept key was checked.
    if(context.ShouldSerialize("classConceptModel")) {
                if (instance.ClassConcept == null)
                    {
                        if(instance.ClassConceptKey.HasValue && context.ShouldForceLoad("classConceptModel", instance.Key)) {
                           var resultSource = instance.LoadProperty<Concept>("ClassConcept");
                            if(resultSource != null) {
                                instance.ClassConcept = resultSource;
                                context.JsonContext.WritePropertyUtil(w, "classConceptModel",instance.ClassConcept, context, false);
                            }
                            else
                                context.RegisterMissTarget("classConceptModel", instance.Key.GetValueOrDefault());
                        }
                    }
                    else
                        context.JsonContext.WritePropertyUtil(w, "classConceptModel",instance.ClassConcept, context, false);
}
        
    if(context.ShouldSerialize("moodConceptModel")) {
                if (instance.MoodConcept == null)
                    {
                        if(instance.MoodConceptKey.HasValue && context.ShouldForceLoad("moodConceptModel", instance.Key)) {
                           var resultSource = instance.LoadProperty<Concept>("MoodConcept");
                            if(resultSource != null) {
                                instance.MoodConcept = resultSource;
                                context.JsonContext.WritePropertyUtil(w, "moodConceptModel",instance.MoodConcept, context, false);
                            }
                            else
                                context.RegisterMissTarget("moodConceptModel", instance.Key.GetValueOrDefault());
                        }
                    }
                    else
                        context.JsonContext.WritePropertyUtil(w, "moodConceptModel",instance.MoodConcept, context, false);
}
        
    if(context.ShouldSerialize("reasonConceptModel")) {
                if (instance.ReasonConcept == null)
                    {
                        if(instance.ReasonConceptKey.HasValue && context.ShouldForceLoad("reasonConceptModel", instance.Key)) {
                           var resultSource = instance.LoadProperty<Concept>("ReasonConcept");
                            if(resultSource != null) {
                                instance.ReasonConcept = resultSource;
                                context.JsonContext.WritePropertyUtil(w, "reasonConceptModel",instance.ReasonConcept, context, false);
                            }
                            else
                                context.RegisterMissTarget("reasonConceptModel", instance.Key.GetValueOrDefault());
                        }
                    }
                    else
                        context.JsonContext.WritePropertyUtil(w, "reasonConceptModel",instance.ReasonConcept, context, false);
}
        
    // ObsoletionReasonConcept is gated on ObsoletionReasonKey and loaded by the C# name
    // "ObsoletionReasonConcept", which differs from its JSON name.
    if(context.ShouldSerialize("obsoletionReasonModel")) {
                if (instance.ObsoletionReasonConcept == null)
                    {
                        if(instance.ObsoletionReasonKey.HasValue && context.ShouldForceLoad("obsoletionReasonModel", instance.Key)) {
                           var resultSource = instance.LoadProperty<Concept>("ObsoletionReasonConcept");
                            if(resultSource != null) {
                                instance.ObsoletionReasonConcept = resultSource;
                                context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel",instance.ObsoletionReasonConcept, context, false);
                            }
                            else
                                context.RegisterMissTarget("obsoletionReasonModel", instance.Key.GetValueOrDefault());
                        }
                    }
                    else
                        context.JsonContext.WritePropertyUtil(w, "obsoletionReasonModel",instance.ObsoletionReasonConcept, context, false);
}
        
    if(context.ShouldSerialize("statusConceptModel")) {
                if (instance.StatusConcept == null)
                    {
                        if(instance.StatusConceptKey.HasValue && context.ShouldForceLoad("statusConceptModel", instance.Key)) {
                           var resultSource = instance.LoadProperty<Concept>("StatusConcept");
                            if(resultSource != null) {
                                instance.StatusConcept = resultSource;
                                context.JsonContext.WritePropertyUtil(w, "statusConceptModel",instance.StatusConcept, context, false);
                            }
                            else
                                context.RegisterMissTarget("statusConceptModel", instance.Key.GetValueOrDefault());
                        }
                    }
                    else
                        context.JsonContext.WritePropertyUtil(w, "statusConceptModel",instance.StatusConcept, context, false);
}
        
    if(context.ShouldSerialize("typeConceptModel")) {
                if (instance.TypeConcept == null)
                    {
                        if(instance.TypeConceptKey.HasValue && context.ShouldForceLoad("typeConceptModel", instance.Key)) {
                           var resultSource = instance.LoadProperty<Concept>("TypeConcept");
                            if(resultSource != null) {
                                instance.TypeConcept = resultSource;
                                context.JsonContext.WritePropertyUtil(w, "typeConceptModel",instance.TypeConcept, context, false);
                            }
                            else
                                context.RegisterMissTarget("typeConceptModel", instance.Key.GetValueOrDefault());
                        }
                    }
                    else
                        context.JsonContext.WritePropertyUtil(w, "typeConceptModel",instance.TypeConcept, context, false);
}
        
    // Collections differ from single objects in two ways: an empty list counts as absent, and the
    // load condition is the contract's own Key rather than a related key. Example: Identifiers is
    // empty, Key is set, and ShouldForceLoad allows loading. If LoadCollection returns two items,
    // they replace the empty list and are written. If it returns none, nothing is written and a
    // miss is recorded.
    if(context.ShouldSerialize("identifier")) {
                // An empty list that is not force-loaded therefore produces no "identifier"
                // property at all, not an empty array.
                if (instance.Identifiers == null || instance.Identifiers.Count == 0)
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("identifier", instance.Key.Value))
                    {
                        // ToList runs the load once, so the count test, the stored list and the
                        // written list are all the same items.
                        var resultSourceList = instance.LoadCollection<ActIdentifier>("Identifiers").ToList();
                        if (resultSourceList.Count > 0)
                        {
                            instance.Identifiers = resultSourceList;
                            context.JsonContext.WritePropertyUtil(w, "identifier", instance.Identifiers, context, false);
                        }
                        else
                            context.RegisterMissTarget("identifier", instance.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "identifier", instance.Identifiers, context, false);
}
        
    // Relationships, policies, extensions, notes, tags, protocols and participations follow the
    // identifier block exactly. They differ only in the JSON name, the loaded collection name and
    // the item type.
    if(context.ShouldSerialize("relationship")) {
                if (instance.Relationships == null || instance.Relationships.Count == 0)
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("relationship", instance.Key.Value))
                    {
                        var resultSourceList = instance.LoadCollection<ActRelationship>("Relationships").ToList();
                        if (resultSourceList.Count > 0)
                        {
                            instance.Relationships = resultSourceList;
                            context.JsonContext.WritePropertyUtil(w, "relationship", instance.Relationships, context, false);
                        }
                        else
                            context.RegisterMissTarget("relationship", instance.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "relationship", instance.Relationships, context, false);
}
        
    // As with every collection here, loaded policies are stored back on the instance, so a second
    // Serialize of the same object finds them already present.
    if(context.ShouldSerialize("policy")) {
                if (instance.Policies == null || instance.Policies.Count == 0)
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("policy", instance.Key.Value))
                    {
                        var resultSourceList = instance.LoadCollection<SecurityPolicyInstance>("Policies").ToList();
                        if (resultSourceList.Count > 0)
                        {
                            instance.Policies = resultSourceList;
                            context.JsonContext.WritePropertyUtil(w, "policy", instance.Policies, context, false);
                        }
                        else
                            context.RegisterMissTarget("policy", instance.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "policy", instance.Policies, context, false);
}
        
    if(context.ShouldSerialize("extension")) {
                if (instance.Extensions == null || instance.Extensions.Count == 0)
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("extension", instance.Key.Value))
                    {
                        var resultSourceList = instance.LoadCollection<ActExtension>("Extensions").ToList();
                        if (resultSourceList.Count > 0)
                        {
                            instance.Extensions = resultSourceList;
                            context.JsonContext.WritePropertyUtil(w, "extension", instance.Extensions, context, false);
                        }
                        else
                            context.RegisterMissTarget("extension", instance.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "extension", instance.Extensions, context, false);
}
        
    if(context.ShouldSerialize("note")) {
                if (instance.Notes == null || instance.Notes.Count == 0)
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("note", instance.Key.Value))
                    {
                        var resultSourceList = instance.LoadCollection<ActNote>("Notes").ToList();
                        if (resultSourceList.Count > 0)
                        {
                            instance.Notes = resultSourceList;
                            context.JsonContext.WritePropertyUtil(w, "note", instance.Notes, context, false);
                        }
                        else
                            context.RegisterMissTarget("note", instance.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "note", instance.Notes, context, false);
}
        
    if(context.ShouldSerialize("tag")) {
                if (instance.Tags == null || instance.Tags.Count == 0)
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("tag", instance.Key.Value))
                    {
                        var resultSourceList = instance.LoadCollection<ActTag>("Tags").ToList();
                        if (resultSourceList.Count > 0)
                        {
                            instance.Tags = resultSourceList;
                            context.JsonContext.WritePropertyUtil(w, "tag", instance.Tags, context, false);
                        }
                        else
                            context.RegisterMissTarget("tag", instance.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "tag", instance.Tags, context, false);
}
        
    if(context.ShouldSerialize("protocol")) {
                if (instance.Protocols == null || instance.Protocols.Count == 0)
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("protocol", instance.Key.Value))
                    {
                        var resultSourceList = instance.LoadCollection<ActProtocol>("Protocols").ToList();
                        if (resultSourceList.Count > 0)
                        {
                            instance.Protocols = resultSourceList;
                            context.JsonContext.WritePropertyUtil(w, "protocol", instance.Protocols, context, false);
                        }
                        else
                            context.RegisterMissTarget("protocol", instance.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "protocol", instance.Protocols, context, false);
}
        
    if(context.ShouldSerialize("participation")) {
                if (instance.Participations == null || instance.Participations.Count == 0)
                {
                    if (instance.Key.HasValue && context.ShouldForceLoad("participation", instance.Key.Value))
                    {
                        var resultSourceList = instance.LoadCollection<ActParticipation>("Participations").ToList();
                        if (resultSourceList.Count > 0)
                        {
                            instance.Participations = resultSourceList;
                            context.JsonContext.WritePropertyUtil(w, "participation", instance.Participations, context, false);
                        }
                        else
                            context.RegisterMissTarget("participation", instance.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, "participation", instance.Participations, context, false);
}
        // GeoTag is written only when present. It has no key and no loading, so an unset tag is
        // simply left out.
        if (context.ShouldSerialize("geo")) {
            if (instance.GeoTag == null)
            { }
            else
            context.JsonContext.WritePropertyUtil(w, "geo", instance.GeoTag, context, false);
}

    // Version fields are plain values with no related object to load, and each is left out when
    // unset.
    if(context.ShouldSerialize("previousVersion")) {
                if (!instance.PreviousVersionKey.HasValue)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "previousVersion",instance.PreviousVersionKey, context, false);
}
        
    if(context.ShouldSerialize("version")) {
                if (!instance.VersionKey.HasValue)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "version",instance.VersionKey, context, false);
}
        
    // VersionSequence is a nullable Int64, so an unset sequence is omitted rather than written as
    // a number or null.
    if(context.ShouldSerialize("sequence")) {
                if (!instance.VersionSequence.HasValue)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "sequence",instance.VersionSequence, context, false);
}
        // CreationTime is a non-nullable DateTimeOffset, so it is written whenever allowed, even
        // if it still holds its default. The string form that follows is written separately, and
        // only when it is not null.
        if (context.ShouldSerialize("creationTimeModel")) {
            context.JsonContext.WritePropertyUtil(w, "creationTimeModel", instance.CreationTime, context, false);
        }
    if(context.ShouldSerialize("creationTime")) {
                if (instance.CreationTimeXml == null)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "creationTime", instance.CreationTimeXml, context, false);
}

    // ObsoletionTime is nullable, so unlike creation time it is skipped when unset.
    if(context.ShouldSerialize("obsoletionTimeModel")) {
                if (!instance.ObsoletionTime.HasValue)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel",instance.ObsoletionTime, context, false);
}
        
    if(context.ShouldSerialize("obsoletionTime")) {
                if (instance.ObsoletionTimeXml == null)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "obsoletionTime", instance.ObsoletionTimeXml, context, false);
}
        
    // The provenance objects use the same load-or-skip pattern. They are gated on CreatedByKey and
    // ObsoletedByKey and loaded as SecurityProvenance by the C# names CreatedBy and ObsoletedBy.
    if(context.ShouldSerialize("createdByModel")) {
                if (instance.CreatedBy == null)
                    {
                        if(instance.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", instance.Key)) {
                           var resultSource = instance.LoadProperty<SecurityProvenance>("CreatedBy");
                            if(resultSource != null) {
                                instance.CreatedBy = resultSource;
                                context.JsonContext.WritePropertyUtil(w, "createdByModel",instance.CreatedBy, context, false);
                            }
                            else
                                context.RegisterMissTarget("createdByModel", instance.Key.GetValueOrDefault());
                        }
                    }
                    else
                        context.JsonContext.WritePropertyUtil(w, "createdByModel",instance.CreatedBy, context, false);
}
        
    if(context.ShouldSerialize("obsoletedByModel")) {
                if (instance.ObsoletedBy == null)
                    {
                        if(instance.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", instance.Key)) {
                           var resultSource = instance.LoadProperty<SecurityProvenance>("ObsoletedBy");
                            if(resultSource != null) {
                                instance.ObsoletedBy = resultSource;
                                context.JsonContext.WritePropertyUtil(w, "obsoletedByModel",instance.ObsoletedBy, context, false);
                            }
                            else
                                context.RegisterMissTarget("obsoletedByModel", instance.Key.GetValueOrDefault());
                        }
                    }
                    else
                        context.JsonContext.WritePropertyUtil(w, "obsoletedByModel",instance.ObsoletedBy, context, false);
}
        
    // Here the provenance keys come after their full objects, the reverse of the concept blocks.
    // So in the output, "createdBy" follows "createdByModel".
    if(context.ShouldSerialize("createdBy")) {
                if (!instance.CreatedByKey.HasValue)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "createdBy",instance.CreatedByKey, context, false);
}
        
    if(context.ShouldSerialize("obsoletedBy")) {
                if (!instance.ObsoletedByKey.HasValue)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "obsoletedBy",instance.ObsoletedByKey, context, false);
}
        
    // The contract's own Key is written as "id", and only when set.
    if(context.ShouldSerialize("id")) {
                if (!instance.Key.HasValue)
                { }
                else
                    context.JsonContext.WritePropertyUtil(w, "id",instance.Key, context, false);
}
        // BatchOperation is a value type and is written whenever allowed, with no comparison
        // against any default.
        if (context.ShouldSerialize("operation")) {
            context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation, context, false);
        }
}

        /// <summary>
        /// Returns null for any input, so this formatter offers no conversion from a simple value
        /// to a FinancialContract.
        /// </summary>
        public object FromSimpleValue(object o)
        {
            return null;
        }

        /// <summary>
        /// Likewise returns null for any input, so no FinancialContract is reduced to a simple
        /// value by this formatter.
        /// </summary>
        public object GetSimpleValue(object o)
        {
            return null;
        }
    }
}
