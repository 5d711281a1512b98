using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using TormeRo.Core.Model;
using TormeRo.Core.Model.Serialization;

namespace TormeRo.Core.ViewModel.Json
{
    /// <summary>
    /// Writes and reads the model as view-model JSON, through the formatter registered for each model type
    /// </summary>
    public class JsonViewModelSerializer
    {
        /// <summary>
        /// The name of the property that names an object's model type, always its first property
        /// </summary>
        private const string TypeProperty = "$type";

        /// <summary>
        /// The formatters by the type each handles
        /// </summary>
        private readonly Dictionary<Type, IJsonViewModelTypeFormatter> m_formatters = new Dictionary<Type, IJsonViewModelTypeFormatter>();

        /// <summary>
        /// Binds the names that "$type" gives to model types
        /// </summary>
        private readonly ModelSerializationBinder m_binder = new ModelSerializationBinder();

        /// <summary>
        /// Writes and reads the values whose type has no formatter
        /// </summary>
        private readonly JsonSerializer m_jsonSerializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            DateParseHandling = DateParseHandling.None,
            MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
            Converters = { new StringEnumConverter() }
        });

        /// <summary>
        /// Gets or sets whether a property that is not set on an object but has a key is loaded before the object is written
        /// </summary>
        public bool ForceLoad { get; set; }

        /// <summary>
        /// Registers each view-model JSON formatter of the assembly by the type it handles
        /// </summary>
        public void LoadSerializerAssembly(Assembly asm)
        {
            var formatterTypes = asm.GetExportedTypes()
                .Where(t => typeof(IJsonViewModelTypeFormatter).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null);
            foreach (var formatterType in formatterTypes)
            {
                var formatter = (IJsonViewModelTypeFormatter)Activator.CreateInstance(formatterType);
                m_formatters[formatter.HandlesType] = formatter;
            }
        }

        /// <summary>
        /// Gets the formatter registered for exactly this type, or null. A type with no formatter of its own does not
        /// borrow its base type's: that formatter would write only the base's properties and read back a base object.
        /// </summary>
        public IJsonViewModelTypeFormatter GetFormatter(Type type)
        {
            return type != null && m_formatters.TryGetValue(type, out var formatter) ? formatter : null;
        }

        /// <summary>
        /// Writes the property with its value, unless the value is null. A model object is written in a context of its
        /// own, within the given context, unless <paramref name="reuseProperty"/> says to reuse the given context for it.
        /// </summary>
        public void WritePropertyUtil(JsonWriter w, string propertyName, object value, SerializationContext context, bool reuseProperty = false)
        {
            if (value == null)
                return;
            w.WritePropertyName(propertyName);
            WriteValue(w, propertyName, value, context, reuseProperty);
        }

        /// <summary>
        /// Reads the value at the reader's position (the property's value) as the given type, leaving the reader on its last token
        /// </summary>
        public object ReadElementUtil(JsonReader r, Type t, JsonSerializationContext context)
        {
            if (r.TokenType == JsonToken.Null || r.TokenType == JsonToken.Undefined)
                return null;

            var type = Nullable.GetUnderlyingType(t) ?? t;
            var formatter = GetFormatter(type);
            if (formatter != null)
            {
                if (r.TokenType == JsonToken.StartObject)
                    return formatter.Deserialize(r, type, context);
                if (r.TokenType == JsonToken.StartArray)
                    throw new JsonSerializationException($"Expected a {type.Name} object, found an array at {r.Path}");
                return formatter.FromSimpleValue(r.Value);
            }

            switch (r.TokenType)
            {
                case JsonToken.StartArray when IsList(type):
                    return ReadList(r, type, context);
                case JsonToken.StartObject when m_formatters.Keys.Any(type.IsAssignableFrom):
                    return ReadTypedObject(r, type, context);
                case JsonToken.StartObject:
                case JsonToken.StartArray:
                    return m_jsonSerializer.Deserialize(r, type);
                default:
                    return ConvertSimpleValue(r, type);
            }
        }

        /// <summary>
        /// Writes the object as view-model JSON text
        /// </summary>
        public string Serialize(object data)
        {
            using (var text = new StringWriter(CultureInfo.InvariantCulture))
            {
                using (var w = new JsonTextWriter(text) { Formatting = Formatting.Indented })
                {
                    if (data == null)
                        w.WriteNull();
                    else
                        WriteValue(w, null, data, new JsonSerializationContext(null, this, data, null), true);
                }
                return text.ToString();
            }
        }

        /// <summary>
        /// Reads view-model JSON text as an object of type <typeparamref name="T"/>
        /// </summary>
        public T DeSerialize<T>(string json)
        {
            return (T)DeSerialize(json, typeof(T));
        }

        /// <summary>
        /// Reads view-model JSON text as an object of the given type
        /// </summary>
        public object DeSerialize(string json, Type t)
        {
            using (var r = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Decimal })
            {
                try
                {
                    if (!r.Read())
                        return null;
                    var startToken = r.TokenType;
                    var startDepth = r.Depth;
                    var result = ReadElementUtil(r, t, new JsonSerializationContext(null, this, null, null));
                    if ((startToken == JsonToken.StartObject && (r.TokenType != JsonToken.EndObject || r.Depth != startDepth))
                        || (startToken == JsonToken.StartArray && (r.TokenType != JsonToken.EndArray || r.Depth != startDepth)))
                        throw new JsonSerializationException($"The JSON text ends in the middle of a {t.Name} at {r.Path}");
                    return result;
                }
                catch (JsonReaderException e)
                {
                    throw new JsonSerializationException(e.Message, e);
                }
            }
        }

        /// <summary>
        /// Writes one value: a model object as {"$type": class name, ...} through its formatter, a list as an array,
        /// a simple value as text or a JSON value, anything else through Json.NET's own serializer
        /// </summary>
        private void WriteValue(JsonWriter w, string propertyName, object value, SerializationContext context, bool noSubContext)
        {
            switch (value)
            {
                case null:
                    w.WriteNull();
                    return;
                case string text:
                    w.WriteValue(text);
                    return;
                case Guid guid:
                    w.WriteValue(guid.ToString());
                    return;
                case DateTimeOffset time:
                    w.WriteValue(time.ToString("o", CultureInfo.InvariantCulture));
                    return;
                case DateTime time:
                    w.WriteValue(time.ToString("o", CultureInfo.InvariantCulture));
                    return;
                case Enum member:
                    w.WriteValue(member.ToString());
                    return;
                case byte[] bytes:
                    w.WriteValue(Convert.ToBase64String(bytes));
                    return;
                case bool _:
                case decimal _:
                case object _ when value.GetType().IsPrimitive:
                    w.WriteValue(value);
                    return;
            }

            var formatter = GetFormatter(value.GetType());
            if (formatter != null)
            {
                w.WriteStartObject();
                w.WritePropertyName(TypeProperty);
                w.WriteValue(value.GetType().Name);
                var objectContext = noSubContext ? context as JsonSerializationContext : null;
                formatter.Serialize(w, value, objectContext ?? new JsonSerializationContext(propertyName, this, value, context));
                w.WriteEndObject();
            }
            else if (value is IEnumerable items && !(value is IDictionary))
            {
                w.WriteStartArray();
                foreach (var item in items)
                    WriteValue(w, propertyName, item, context, false);
                w.WriteEndArray();
            }
            else
            {
                m_jsonSerializer.Serialize(w, value);
            }
        }

        /// <summary>
        /// Whether the type is read from a JSON array
        /// </summary>
        private static bool IsList(Type type)
        {
            return type != typeof(string) && typeof(IEnumerable).IsAssignableFrom(type) && !typeof(IDictionary).IsAssignableFrom(type);
        }

        /// <summary>
        /// Reads an array, from the reader on its start, as a list (or array) of the type's element type
        /// </summary>
        private object ReadList(JsonReader r, Type type, JsonSerializationContext context)
        {
            var elementType = type.IsArray ? type.GetElementType()
                : type.IsGenericType ? type.GetGenericArguments()[0]
                : typeof(object);
            var list = type.IsArray || type.IsInterface
                ? (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType))
                : (IList)Activator.CreateInstance(type);
            while (r.Read())
            {
                if (r.TokenType == JsonToken.EndArray)
                {
                    if (!type.IsArray)
                        return list;
                    var array = Array.CreateInstance(elementType, list.Count);
                    list.CopyTo(array, 0);
                    return array;
                }
                var item = ReadElementUtil(r, elementType, context);
                if (item != null || !elementType.IsValueType)
                    list.Add(item);
            }
            throw new JsonSerializationException($"The JSON text ends in the middle of an array at {r.Path}");
        }

        /// <summary>
        /// Reads an object, from the reader on its start, that is asked for as a type with no formatter: its first
        /// property, "$type", names the model type whose formatter reads the rest
        /// </summary>
        private object ReadTypedObject(JsonReader r, Type type, JsonSerializationContext context)
        {
            if (!r.Read())
                throw new JsonSerializationException($"The JSON text ends in the middle of a {type.Name} at {r.Path}");
            if (r.TokenType == JsonToken.EndObject)
                return null;
            if (r.TokenType != JsonToken.PropertyName || (string)r.Value != TypeProperty)
                throw new JsonSerializationException($"Expected \"{TypeProperty}\" as the first property of a {type.Name} at {r.Path}");
            var typeName = r.ReadAsString();
            var boundType = m_binder.BindToType(typeof(IdentifiedData).GetTypeInfo().Assembly.GetName().Name, typeName);
            var formatter = GetFormatter(boundType);
            if (formatter == null || !type.IsAssignableFrom(boundType))
                throw new JsonSerializationException($"No {type.Name} formatter for \"{TypeProperty}\": \"{typeName}\" at {r.Path}");
            return formatter.Deserialize(r, boundType, context);
        }

        /// <summary>
        /// Converts a text, number or boolean at the reader's position to the type
        /// </summary>
        private object ConvertSimpleValue(JsonReader r, Type type)
        {
            var value = r.Value;
            var text = value as string;
            if (type == typeof(object) || type.IsInstanceOfType(value))
                return value;
            if (type == typeof(string))
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            if (type == typeof(Guid) && text != null)
                return Guid.Parse(text);
            if (type == typeof(DateTimeOffset) && text != null)
                return DateTimeOffset.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            if (type == typeof(DateTime) && text != null)
                return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            if (type.IsEnum)
                return text != null ? Enum.Parse(type, text, true) : Enum.ToObject(type, value);
            if (type == typeof(byte[]) && text != null)
                return Convert.FromBase64String(text);
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
                return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            return m_jsonSerializer.Deserialize(r, type);
        }
    }
}
