/*
 * Writes a CarePathwayDefinition to JSON and reads one back, one named property at a time, through
 * the shared JsonSerializationContext. Serialize writes only properties, not the surrounding
 * braces. It goes through a fixed list of JSON names, asks the context whether each one is wanted,
 * leaves out null or empty values, and passes the actual writing to
 * context.JsonContext.WritePropertyUtil. For linked records it writes the model if it is already
 * loaded; otherwise it may load it through LoadProperty, store it on the instance, or report a
 * miss to the context. Deserialize reads property names until the object's own closing brace,
 * converts each value with ReadElementUtil, and hands off to another formatter when "$type" names
 * a different type.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Interfaces;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Diagnostics.CodeAnalysis;

namespace TormeRo.Core.Model.Json.Formatter
{
/// <summary>
/// Care pathway definition view model serializer.
/// </summary>
[ExcludeFromCodeCoverage]
public class CarePathwayDefinitionViewModelSerializer : IJsonViewModelTypeFormatter
{
    /// <summary>
    /// Gets the type handled by this formatter.
    /// </summary>
    public Type HandlesType => typeof(TormeRo.Core.Model.Acts.CarePathwayDefinition);
    /// <summary>
    /// Serializes to the serialization writer.
    /// </summary>
    /// <param name="w">The JSON writer to which data is to be serialized.</param>
    /// <param name="o">The object instance to be serialized.</param>
    /// <param name="context">The serialization context.</param>
    /// <exception cref="ArgumentNullException"></exception>
    /// <exception cref="ArgumentException"></exception>
    public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
    {
        // A null object is rejected before the cast, so the caller gets ArgumentNullException
        // instead of a null reference partway through writing.
        if (o == null)
            throw new ArgumentNullException(nameof(o));
        TormeRo.Core.Model.Acts.CarePathwayDefinition instance = null;
        // The direct cast throws for any object that is not a CarePathwayDefinition or a subtype
        // of it. The catch rethrows that as ArgumentException naming both the actual and the
        // expected type, with the cast failure kept as the inner exception.
        try { instance = (TormeRo.Core.Model.Acts.CarePathwayDefinition)o; }
        catch (Exception e) {throw new ArgumentException(String.Format("Invalid type {0} provided, expected {1}", o.GetType(), typeof(TormeRo.Core.Model.Acts.CarePathwayDefinition)), e); }
        // Every block below follows this shape: the context filters by JSON property name first,
        // then a null reference or a nullable without a value means the property is left out of
        // the output entirely rather than written as null.
        if (context.ShouldSerialize("mnemonic"))
        {
            if (instance.Mnemonic == null){
}
            else
                context.JsonContext.WritePropertyUtil(w, "mnemonic", instance.Mnemonic, context, false);
        }
        if (context.ShouldSerialize("name"))
        {
            if (instance.Name == null){
}
            else
                context.JsonContext.WritePropertyUtil(w, "name", instance.Name, context, false);
        }
        if (context.ShouldSerialize("description"))
        {
            if (instance.Description == null){
}
            else
                context.JsonContext.WritePropertyUtil(w, "description", instance.Description, context, false);
        }
        if (context.ShouldSerialize("eligibility"))
        {
            if (instance.EligibilityCriteria == null){
}
            else
                context.JsonContext.WritePropertyUtil(w, "eligibility", instance.EligibilityCriteria, context, false);
        }
        // EnrollmentMode gets no null or default check, so whenever "enrollment" is selected it is
        // written, even when it holds its default value.
        if (context.ShouldSerialize("enrollment"))
        {
            context.JsonContext.WritePropertyUtil(w, "enrollment", instance.EnrollmentMode, context, false);
        }
        // "encounterTemplate" carries only the linked template's key. The full record goes out
        // separately as "encounterTemplateModel", so the output may hold the key, the model, both
        // or neither, depending on what the context selects.
        if (context.ShouldSerialize("encounterTemplate"))
        {
            if (!instance.TemplateKey.HasValue){
}
            else
                context.JsonContext.WritePropertyUtil(w, "encounterTemplate", instance.TemplateKey, context, false);
        }
        // An unloaded template is fetched only when a key exists and the context agrees to
        // force-load this property for this instance's Key. With no key, or when the context
        // declines, nothing is written and no miss is recorded.
        if (context.ShouldSerialize("encounterTemplateModel"))
        {
            if (instance.Template == null)
            {
                if (instance.TemplateKey.HasValue && context.ShouldForceLoad("encounterTemplateModel", instance.Key))
                {
                    // The loaded value is assigned back to instance.Template. Serializing
                    // therefore has the side effect of filling in the object, and a later pass
                    // over the same instance takes the already-loaded branch.
                    var tmp = instance.LoadProperty<TormeRo.Core.Model.DataTypes.TemplateDefinition>(nameof(TormeRo.Core.Model.Acts.CarePathwayDefinition.Template));
                    // A null load result writes nothing. Instead it calls RegisterMissTarget with
                    // the property name and the instance's own key, or that key's default when the
                    // instance has none.
                    if (tmp != null)
                    {
                        instance.Template = tmp;
                        context.JsonContext.WritePropertyUtil(w, "encounterTemplateModel", instance.Template, context, false);
                    }
                    else
                        context.RegisterMissTarget("encounterTemplateModel", instance.Key.GetValueOrDefault());
                }
            }
            else
                context.JsonContext.WritePropertyUtil(w, "encounterTemplateModel", instance.Template, context, false);
        }
        // "updatedTime" is taken from the string form UpdatedTimeXml; no typed update time is
        // written in this list.
        if (context.ShouldSerialize("updatedTime"))
        {
            if (instance.UpdatedTimeXml == null){
}
            else
                context.JsonContext.WritePropertyUtil(w, "updatedTime", instance.UpdatedTimeXml, context, false);
        }
        // Same load-or-miss pattern as the template, keyed on UpdatedByKey and loading a
        // SecurityProvenance into UpdatedBy when the context allows a forced load.
        if (context.ShouldSerialize("updatedByModel"))
        {
            if (instance.UpdatedBy == null)
            {
                if (instance.UpdatedByKey.HasValue && context.ShouldForceLoad("updatedByModel", instance.Key))
                {
                    var tmp = instance.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>(nameof(TormeRo.Core.Model.Acts.CarePathwayDefinition.UpdatedBy));
                    if (tmp != null)
                    {
                        instance.UpdatedBy = tmp;
                        context.JsonContext.WritePropertyUtil(w, "updatedByModel", instance.UpdatedBy, context, false);
                    }
                    else
                        context.RegisterMissTarget("updatedByModel", instance.Key.GetValueOrDefault());
                }
            }
            else
                context.JsonContext.WritePropertyUtil(w, "updatedByModel", instance.UpdatedBy, context, false);
        }
        // The bare key goes out as "updatedBy", while the loaded record above uses
        // "updatedByModel"; each has its own selection check.
        if (context.ShouldSerialize("updatedBy"))
        {
            if (!instance.UpdatedByKey.HasValue){
}
            else
                context.JsonContext.WritePropertyUtil(w, "updatedBy", instance.UpdatedByKey, context, false);
        }
        // CreationTime is written with no null check under "creationTimeModel", and "creationTime"
        // below carries the string form, so a write that selects both emits the creation time
        // twice in two shapes.
        if (context.ShouldSerialize("creationTimeModel"))
        {
            context.JsonContext.WritePropertyUtil(w, "creationTimeModel", instance.CreationTime, context, false);
        }
        if (context.ShouldSerialize("creationTime"))
        {
            if (instance.CreationTimeXml == null){
}
            else
                context.JsonContext.WritePropertyUtil(w, "creationTime", instance.CreationTimeXml, context, false);
        }
        // ObsoletionTime is nullable, so unlike the creation time it is left out when unset.
        if (context.ShouldSerialize("obsoletionTimeModel"))
        {
            if (!instance.ObsoletionTime.HasValue){
}
            else
                context.JsonContext.WritePropertyUtil(w, "obsoletionTimeModel", instance.ObsoletionTime, context, false);
        }
        // The string form of the obsoletion time is written only when CreationTimeXml's
        // counterpart ObsoletionTimeXml is non-null.
        if (context.ShouldSerialize("obsoletionTime"))
        {
            if (instance.ObsoletionTimeXml == null){
}
            else
                context.JsonContext.WritePropertyUtil(w, "obsoletionTime", instance.ObsoletionTimeXml, context, false);
        }
        // Load-or-miss pattern again, keyed on CreatedByKey and filling CreatedBy on a successful
        // load.
        if (context.ShouldSerialize("createdByModel"))
        {
            if (instance.CreatedBy == null)
            {
                if (instance.CreatedByKey.HasValue && context.ShouldForceLoad("createdByModel", instance.Key))
                {
                    var tmp = instance.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>(nameof(TormeRo.Core.Model.Acts.CarePathwayDefinition.CreatedBy));
                    if (tmp != null)
                    {
                        instance.CreatedBy = tmp;
                        context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false);
                    }
                    else
                        context.RegisterMissTarget("createdByModel", instance.Key.GetValueOrDefault());
                }
            }
            else
                context.JsonContext.WritePropertyUtil(w, "createdByModel", instance.CreatedBy, context, false);
        }
        // Load-or-miss pattern again, keyed on ObsoletedByKey and filling ObsoletedBy on a
        // successful load.
        if (context.ShouldSerialize("obsoletedByModel"))
        {
            if (instance.ObsoletedBy == null)
            {
                if (instance.ObsoletedByKey.HasValue && context.ShouldForceLoad("obsoletedByModel", instance.Key))
                {
                    var tmp = instance.LoadProperty<TormeRo.Core.Model.Security.SecurityProvenance>(nameof(TormeRo.Core.Model.Acts.CarePathwayDefinition.ObsoletedBy));
                    if (tmp != null)
                    {
                        instance.ObsoletedBy = tmp;
                        context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false);
                    }
                    else
                        context.RegisterMissTarget("obsoletedByModel", instance.Key.GetValueOrDefault());
                }
            }
            else
                context.JsonContext.WritePropertyUtil(w, "obsoletedByModel", instance.ObsoletedBy, context, false);
        }
        if (context.ShouldSerialize("createdBy"))
        {
            if (!instance.CreatedByKey.HasValue){
}
            else
                context.JsonContext.WritePropertyUtil(w, "createdBy", instance.CreatedByKey, context, false);
        }
        if (context.ShouldSerialize("obsoletedBy"))
        {
            if (!instance.ObsoletedByKey.HasValue){
}
            else
                context.JsonContext.WritePropertyUtil(w, "obsoletedBy", instance.ObsoletedByKey, context, false);
        }
        // "id" is the instance's own Key. The force-load checks and miss registrations above use
        // the same value, even though it is written last.
        if (context.ShouldSerialize("id"))
        {
            if (!instance.Key.HasValue){
}
            else
                context.JsonContext.WritePropertyUtil(w, "id", instance.Key, context, false);
        }
        // BatchOperation has no null check, so it is written whenever "operation" is selected.
        if (context.ShouldSerialize("operation"))
        {
            context.JsonContext.WritePropertyUtil(w, "operation", instance.BatchOperation, context, false);
        }
    }

    /// <summary>
    /// Used only to resolve "$type" strings in Deserialize; each formatter instance holds its own
    /// binder.
    /// </summary>
    TormeRo.Core.Model.Serialization.ModelSerializationBinder m_binder = new ModelSerializationBinder();

    /// <summary>
    /// Deserializes from the specified serialization reader.
    /// </summary>
    /// <param name="r">The JSON reader from which the object instance is to be re-constituted.</param>
    /// <param name="asType">The type of object to create.</param>
    /// <param name="context">The serialization context.</param>
    /// <returns>Returns the object instance to continue deserializing.</returns>
    public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
    {
        // A new instance is filled in as properties arrive. Properties missing from the JSON keep
        // whatever the constructor leaves in them.
        var retVal = new TormeRo.Core.Model.Acts.CarePathwayDefinition();
        // _depth is the depth of this object's own EndObject. For a root object, StartObject is at
        // depth 0, its properties at depth 1, and EndObject at depth 0.
        var _depth = r.Depth;
        // Entered on StartObject, r.Depth is already 0. Entered from inside the object, for
        // example after another formatter's "$type" handoff with the reader on the type string at
        // depth 1, subtracting one gives 0, so the same closing brace still ends the loop.
        if (r.TokenType != JsonToken.StartObject)
            _depth--;
        // Shared by every case below, and overwritten by each one before it is tested.
        object value = null;
        // Each iteration expects to land on a property name, because every case consumes its whole
        // value before looping back.
        while (r.Read())
        {
            if (r.TokenType == JsonToken.PropertyName)
            {
                // A property name that is not a string gives null here and falls to the default
                // case.
                switch (r.Value as String)
                {
                    case "$type":
                        // The binder resolves the "$type" value against the fixed assembly name
                        // given here. If the bound type differs, the rest of the object is read by
                        // that type's formatter using the same reader and context, and the result
                        // is cast back to CarePathwayDefinition.
                        var tmpType = this.m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                        // Anything already read into retVal is dropped on handoff, so other
                        // properties survive only when "$type" comes first.
                        if (tmpType != typeof(TormeRo.Core.Model.Acts.CarePathwayDefinition))
                            return (TormeRo.Core.Model.Acts.CarePathwayDefinition)context.JsonContext.GetFormatter(tmpType).Deserialize(r, tmpType, context);
                        // When "$type" matches this type, parsing just continues on the current
                        // instance.
                        break;
                    case "mnemonic":
                        // Moves from the property name onto its value token, which ReadElementUtil
                        // expects to start from.
                        r.Read();
                         // The child context records the property name, the JSON context, retVal
                         // as the owning object and the current context as parent.
                         value = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("mnemonic", context.JsonContext, retVal, context));
                        // A null result leaves the property untouched, so an explicit JSON null
                        // and an absent property end up the same.
                        if (value != null)
                            retVal.Mnemonic = (String)value;
                        break;
                    case "name":
                        r.Read();
                         value = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("name", context.JsonContext, retVal, context));
                        if (value != null)
                            retVal.Name = (String)value;
                        break;
                    case "description":
                        r.Read();
                         value = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("description", context.JsonContext, retVal, context));
                        if (value != null)
                            retVal.Description = (String)value;
                        break;
                    case "eligibility":
                        r.Read();
                         // The eligibility text is read as a plain string into
                         // EligibilityCriteria.
                         value = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("eligibility", context.JsonContext, retVal, context));
                        if (value != null)
                            retVal.EligibilityCriteria = (String)value;
                        break;
                    case "enrollment":
                        r.Read();
                         // Converted to the enrollment-mode enum. The cast to the non-nullable
                         // enum runs only when a value came back.
                         value = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Acts.CarePathwayEnrollmentMode), new JsonSerializationContext("enrollment", context.JsonContext, retVal, context));
                        if (value != null)
                            retVal.EnrollmentMode = (TormeRo.Core.Model.Acts.CarePathwayEnrollmentMode)value;
                        break;
                    case "encounterTemplate":
                        r.Read();
                         // Only the template key is set here. The model arrives separately under
                         // "encounterTemplateModel", and nothing in this method checks that the
                         // two agree.
                         value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("encounterTemplate", context.JsonContext, retVal, context));
                        if (value != null)
                            retVal.TemplateKey = (System.Guid?)value;
                        break;
                    case "encounterTemplateModel":
                        r.Read();
                         // The nested template object is parsed by whatever ReadElementUtil
                         // selects for TemplateDefinition, then assigned directly.
                         value = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.TemplateDefinition), new JsonSerializationContext("encounterTemplateModel", context.JsonContext, retVal, context));
                        if (value != null)
                            retVal.Template = (TormeRo.Core.Model.DataTypes.TemplateDefinition)value;
                        break;
                    case "updatedTime":
                        r.Read();
                         // Time values under the plain names are kept as strings in the
                         // Xml-suffixed properties.
                         value = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("updatedTime", context.JsonContext, retVal, context));
                        if (value != null)
                            retVal.UpdatedTimeXml = (String)value;
                        break;
                    case "updatedByModel":
                        r.Read();
                         // The nested provenance record is read and assigned to UpdatedBy,
                         // independent of any "updatedBy" key in the same object.
                         value = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("updatedByModel", context.JsonContext, retVal, context));
                        if (value != null)
                            retVal.UpdatedBy = (TormeRo.Core.Model.Security.SecurityProvenance)value;
                        break;
                    case "updatedBy":
                        r.Read();
                         value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("updatedBy", context.JsonContext, retVal, context));
                        if (value != null)
                            retVal.UpdatedByKey = (System.Guid?)value;
                        break;
                    case "creationTimeModel":
                        r.Read();
                         // The typed creation time is read as DateTimeOffset into CreationTime,
                         // separately from the "creationTime" string case.
                         value = context.JsonContext.ReadElementUtil(r, typeof(System.DateTimeOffset), new JsonSerializationContext("creationTimeModel", context.JsonContext, retVal, context));
                        if (value != null)
                            retVal.CreationTime = (System.DateTimeOffset)value;
                        break;
                    case "creationTime":
                        r.Read();
                         value = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("creationTime", context.JsonContext, retVal, context));
                        if (value != null)
                            retVal.CreationTimeXml = (String)value;
                        break;
                    case "obsoletionTimeModel":
                        r.Read();
                         // The typed obsoletion time is nullable, so this case can also take a
                         // null from ReadElementUtil, which leaves it unset.
                         value = context.JsonContext.ReadElementUtil(r, typeof(System.DateTimeOffset?), new JsonSerializationContext("obsoletionTimeModel", context.JsonContext, retVal, context));
                        if (value != null)
                            retVal.ObsoletionTime = (System.DateTimeOffset?)value;
                        break;
                    case "obsoletionTime":
                        r.Read();
                         value = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("obsoletionTime", context.JsonContext, retVal, context));
                        if (value != null)
                            retVal.ObsoletionTimeXml = (String)value;
                        break;
                    case "createdByModel":
                        r.Read();
                         // The creator's provenance record goes to CreatedBy, and its key comes
                         // under "createdBy".
                         value = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("createdByModel", context.JsonContext, retVal, context));
                        if (value != null)
                            retVal.CreatedBy = (TormeRo.Core.Model.Security.SecurityProvenance)value;
                        break;
                    case "obsoletedByModel":
                        r.Read();
                         // The obsoleter's provenance record goes to ObsoletedBy, and its key
                         // comes under "obsoletedBy".
                         value = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.Security.SecurityProvenance), new JsonSerializationContext("obsoletedByModel", context.JsonContext, retVal, context));
                        if (value != null)
                            retVal.ObsoletedBy = (TormeRo.Core.Model.Security.SecurityProvenance)value;
                        break;
                    case "createdBy":
                        r.Read();
                         value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("createdBy", context.JsonContext, retVal, context));
                        if (value != null)
                            retVal.CreatedByKey = (System.Guid?)value;
                        break;
                    case "obsoletedBy":
                        r.Read();
                         value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("obsoletedBy", context.JsonContext, retVal, context));
                        if (value != null)
                            retVal.ObsoletedByKey = (System.Guid?)value;
                        break;
                    case "id":
                        r.Read();
                         // Sets the instance's own Key.
                         value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
                        if (value != null)
                            retVal.Key = (System.Guid?)value;
                        break;
                    case "operation":
                        r.Read();
                         // Read as the batch operation enum; absent or null leaves BatchOperation
                         // at its default.
                         value = context.JsonContext.ReadElementUtil(r, typeof(TormeRo.Core.Model.DataTypes.BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
                        if (value != null)
                            retVal.BatchOperation = (TormeRo.Core.Model.DataTypes.BatchOperationType)value;
                        break;
                    default:
                        // Skip on a property name consumes its value, including any nested object
                        // or array, so unknown properties are ignored and the next Read lands on
                        // the following name.
                        r.Skip();
                        break;
                }
            }
            else if (r.TokenType == JsonToken.EndObject && r.Depth == _depth)
                return retVal;
            else
                throw new JsonSerializationException("JSON in invalid state");
        }

        // Reached only when input ends before the matching EndObject. The partly filled instance
        // is returned without an error.
        return retVal;
    }

    /// <summary>
    /// Create a native value from a simple value
    /// </summary>
    /// <param name="o">The object to be parsed</param>
    /// <returns>The native value</returns>
    public object FromSimpleValue(object o)
    {
        // Returns null for every input, so no instance is ever built from a simple value.
        return null;
    }

    /// <summary>
    /// Gets the serialized simple form
    /// </summary>
    public object GetSimpleValue(object o)
    {
        // Returns null for every input, so no scalar form of an instance is produced.
        return null;
    }
}
}
