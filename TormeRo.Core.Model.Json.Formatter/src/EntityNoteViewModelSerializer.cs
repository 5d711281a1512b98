/*
 * Converts EntityNote objects to and from JSON using the same property set, order and token
 * protocol as the act note formatter. The only difference is that the source object is typed
 * Entity rather than Act. Serialize writes each property only when the context selects it and may
 * load and store a missing author or source object on the note. Deserialize reads one object into
 * a new EntityNote, or delegates to another formatter when "$type" names a different type. Both
 * simple-value conversions return null.
 */
using Newtonsoft.Json;
using TormeRo.Core.Model.Acts;
using TormeRo.Core.Model.DataTypes;
using TormeRo.Core.Model.Entities;
using TormeRo.Core.Model.Roles;
using TormeRo.Core.Model.Serialization;
using TormeRo.Core.ViewModel.Json;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;

namespace TormeRo.Core.Model.Json.Formatter
{
    /// <summary>
    /// Entity note view model serializer
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class EntityNoteViewModelSerializer : IJsonViewModelTypeFormatter
    {
        /// <summary>
        /// Turns the "$type" name read in Deserialize into a Type, using the fixed assembly name
        /// given there.
        /// </summary>
        readonly ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary>
        /// Gets the handles type.
        /// </summary>
        /// <value>The handles type.</value>
        public Type HandlesType => typeof(EntityNote);

        /// <summary>
        /// Serialize the view model to JSON
        /// </summary>
        /// <param name="w"></param>
        /// <param name="o"></param>
        /// <param name="context"></param>
        public void Serialize(JsonWriter w, object o, JsonSerializationContext context)
        {
            // Null is rejected up front because the cast below would let it through and fail
            // later.
            if (o == null) throw new ArgumentNullException(nameof(o));

            EntityNote instance = null;
            try
            {
                // Any object that is not an EntityNote, or a subclass of it, fails this cast and
                // is rethrown below as an ArgumentException with both type names.
                instance = (EntityNote)o;
            }
            catch (Exception e)
            {
                throw new ArgumentException($"Invalid type {o.GetType()} provided, expected {typeof(EntityNote)}", e);
            }

            // Only property pairs are written, with no surrounding object, so the caller opens and
            // closes the object on w. A null text is omitted rather than written as null.
            if (context.ShouldSerialize("text"))
            {
                if (null == instance.Text)
                {
                    // No-Op
                }
                else
                    context.JsonContext.WritePropertyUtil(w, @"text", instance.Text, context, false);
            }
            // The author key is omitted when it has no value.
            if (context.ShouldSerialize("author"))
            {
                if (false == instance.AuthorKey.HasValue)
                {
                    // No-Op
                }
                else
                    context.JsonContext.WritePropertyUtil(w, @"author", instance.AuthorKey, context, false);
            }
            // The author object is written when already present. Otherwise, if a key exists and
            // the context forces a load, the loaded author is privacy-filtered, assigned to the
            // note and written. A null load is registered as a miss against this note's key, and
            // without a key or forced load nothing is written.
            if (context.ShouldSerialize("authorModel"))
            {
                if (null == instance.Author)
                {
                    if (instance.AuthorKey.HasValue && context.ShouldForceLoad("authorModel", instance.Key))
                    {
                        var loadedValue = instance.LoadProperty<Entity>("Author").ApplyPrivacyPolicies();
                        if (null != loadedValue)
                        {
                            instance.Author = loadedValue;
                            context.JsonContext.WritePropertyUtil(w, @"authorModel", instance.Author, context, false);
                        }
                        else
                            context.RegisterMissTarget("authorModel", instance.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, @"authorModel", instance.Author, context, false);
            }
            // modifiedOn is written whenever selected, with no null check here.
            if (context.ShouldSerialize("modifiedOn"))
            {
                context.JsonContext.WritePropertyUtil(w, @"modifiedOn", instance.ModifiedOn, context, false);
            }
            if (context.ShouldSerialize("source"))
            {
                if (false == instance.SourceEntityKey.HasValue)
                {
                    // No-Op
                }
                else
                    context.JsonContext.WritePropertyUtil(w, @"source", instance.SourceEntityKey, context, false);
            }
            // This follows the same load-on-demand path as authorModel, with the source loaded and
            // stored as an Entity.
            if (context.ShouldSerialize("sourceModel"))
            {
                if (null == instance.SourceEntity)
                {
                    if (instance.SourceEntityKey.HasValue && context.ShouldForceLoad("sourceModel", instance.Key))
                    {
                        var loadedValue = instance.LoadProperty<Entity>("SourceEntity").ApplyPrivacyPolicies();
                        if (null != loadedValue)
                        {
                            instance.SourceEntity = loadedValue;
                            context.JsonContext.WritePropertyUtil(w, @"sourceModel", instance.SourceEntity, context, false);
                        }
                        else
                            context.RegisterMissTarget("sourceModel", instance.Key.GetValueOrDefault());
                    }
                }
                else
                    context.JsonContext.WritePropertyUtil(w, @"sourceModel", instance.SourceEntity, context, false);
            }
            // id is skipped when the note has no key.
            if (context.ShouldSerialize("id"))
            {
                if (false == instance.Key.HasValue)
                {
                    // No-Op
                }
                else
                    context.JsonContext.WritePropertyUtil(w, @"id", instance.Key, context, false);
            }
            // operation is written whenever selected.
            if (context.ShouldSerialize("operation"))
            {
                context.JsonContext.WritePropertyUtil(w, @"operation", instance.BatchOperation, context, false);
            }
        }

        /// <summary>
        /// Deserialize the view model from Json
        /// </summary>
        /// <param name="r"></param>
        /// <param name="asType"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        /// <exception cref="JsonException"></exception>
        public object Deserialize(JsonReader r, Type asType, JsonSerializationContext context)
        {
            // Properties absent from the JSON, or read as null, keep the new note's defaults.
            EntityNote retVal = new EntityNote();
            // depth is the depth expected for this object's closing brace. Called on the
            // StartObject of a top-level object, r.Depth is 0 and the EndObject is also at 0.
            // Called on the first property name, r.Depth is 1 and is decremented to 0.
            int depth = r.Depth;
            if (JsonToken.StartObject != r.TokenType)
                depth--; // because we already would have read into the object

            object value = null;
            // Only property names and this object's EndObject are valid tokens here, so each
            // handler must stop on its value's last token. Reaching the end of input returns the
            // note as filled so far.
            while (r.Read())
            {
                switch (r.TokenType)
                {
                    case JsonToken.PropertyName:

                        switch (r.Value as string)
                        {
                            case "$type":
                                // ReadAsString moves to and reads the type name. A bound type
                                // other than EntityNote takes over the rest of the object through
                                // its own formatter, and values read here are discarded. Its
                                // result must cast to EntityNote or the cast throws.
                                var typeInfo = m_binder.BindToType("TormeRo.Core.Model, Version=3.0.2110.0, Culture=neutral, PublicKeyToken=null", r.ReadAsString());
                                if (typeInfo != typeof(EntityNote))
                                    return (EntityNote)context.JsonContext.GetFormatter(typeInfo).Deserialize(r, typeInfo, context);
                                break;

                            case @"text":
                                // This Read advances from the property name to its value. The
                                // value is read as a string under a child context named "text"
                                // whose parent is the new note. A null result leaves Text
                                // unchanged.
                                r.Read();
                                value = context.JsonContext.ReadElementUtil(r, typeof(String), new JsonSerializationContext("text", context.JsonContext, retVal, context));
                                if (null != value)
                                    retVal.Text = (String)value;
                                break;

                            case @"author":
                                // Each case below repeats the same steps: move to the value, read
                                // it as the given type, and assign it only when it is not null.
                                r.Read();
                                value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("author", context.JsonContext, retVal, context));
                                if (null != value)
                                    retVal.AuthorKey = (Guid?)value;
                                break;

                            case @"authorModel":
                                r.Read();
                                value = context.JsonContext.ReadElementUtil(r, typeof(Entity), new JsonSerializationContext("authorModel", context.JsonContext, retVal, context));
                                if (null != value)
                                    retVal.Author = (Entity)value;
                                break;

                            case @"source":
                                r.Read();
                                value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("source", context.JsonContext, retVal, context));
                                if (null != value)
                                    retVal.SourceEntityKey = (Guid?)value;
                                break;

                            case @"sourceModel":
                                r.Read();
                                // The source object is read as an Entity, matching the type
                                // Serialize loads for this note.
                                value = context.JsonContext.ReadElementUtil(r, typeof(Entity), new JsonSerializationContext("sourceModel", context.JsonContext, retVal, context));
                                if (null != value)
                                    retVal.SourceEntity = (Entity)value;
                                break;

                            case @"id":
                                r.Read();
                                value = context.JsonContext.ReadElementUtil(r, typeof(Guid?), new JsonSerializationContext("id", context.JsonContext, retVal, context));
                                if (null != value)
                                    retVal.Key = (Guid?)value;
                                break;

                            case @"operation":
                                r.Read();
                                value = context.JsonContext.ReadElementUtil(r, typeof(BatchOperationType), new JsonSerializationContext("operation", context.JsonContext, retVal, context));
                                if (null != value)
                                    retVal.BatchOperation = (BatchOperationType)value;
                                break;

                            default:
                                // An unrecognized property is skipped together with its entire
                                // value, however deeply nested.
                                r.Skip();
                                break;
                        }
                        break;

                    case JsonToken.EndObject:
                        // An EndObject at a different depth shows the reader does not match this
                        // object, so the JSON is rejected.
                        if (r.Depth == depth)
                            return retVal;

                        throw new JsonSerializationException("JSON in invalid state");

                    default:
                        // Any token other than a property name or the matching EndObject is an
                        // error.
                        throw new JsonSerializationException("JSON in invalid state");
                }
            }
            return retVal;
        }

        /// <summary>
        /// standard noop
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public object FromSimpleValue(object o)
        {
            // Gives null for any input.
            return null;
        }

        /// <summary>
        /// Convert to simple value
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public object GetSimpleValue(object o)
        {
            // Gives null for any input, as this note has no simple-value form.
            return null;
        }
    }
}
