// Stand-in for UnityEngine.JsonUtility: Unity's field-based JSON, handed on to System.Text.Json (public and [SerializeField] fields, enums as numbers).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = CreateOptions();

        static JsonSerializerOptions CreateOptions()
        {
            var resolver = new DefaultJsonTypeInfoResolver();
            resolver.Modifiers.Add(UseUnityFields);
            return new JsonSerializerOptions
            {
                TypeInfoResolver = resolver,
                IncludeFields = true,
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
                ReadCommentHandling = JsonCommentHandling.Skip,
                AllowTrailingCommas = true,
                NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals,
                Converters = { new EmptyForNullString() },
            };
        }

        /// <summary>
        /// Writes the fields the JSON names into an existing object (a ScriptableObject made by CreateInstance,
        /// for instance); fields the JSON does not name keep their values. Each named field is read whole.
        /// </summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (objectToOverwrite == null)
                throw new ArgumentNullException(nameof(objectToOverwrite));
            if (string.IsNullOrEmpty(json))
                return;

            Dictionary<string, FieldInfo> fields = new Dictionary<string, FieldInfo>();
            foreach (FieldInfo field in SerializedFields(objectToOverwrite.GetType()))
                fields[field.Name] = field;

            using (JsonDocument document = JsonDocument.Parse(json, new JsonDocumentOptions
            {
                CommentHandling = JsonCommentHandling.Skip,
                AllowTrailingCommas = true,
            }))
            {
                if (document.RootElement.ValueKind != JsonValueKind.Object)
                    throw new ArgumentException("JSON must represent an object type.");
                foreach (JsonProperty property in document.RootElement.EnumerateObject())
                {
                    if (!fields.TryGetValue(property.Name, out FieldInfo field))
                        continue;
                    object value = property.Value.Deserialize(field.FieldType, options);
                    field.SetValue(objectToOverwrite, value);
                }
            }
        }

        // Unity serializes fields, not properties: public instance fields and non-public ones marked
        // [SerializeField], neither static, readonly nor [NonSerialized]; base class fields first.
        // Fields that hold engine objects (UnityEngine.Object) are left out, as are the fields of the
        // engine's own base classes.
        static void UseUnityFields(JsonTypeInfo typeInfo)
        {
            // Dictionaries and collections keep System.Text.Json's default handling, so a
            // Dictionary field is written and read here, while Unity's JsonUtility skips
            // dictionaries.
            if (typeInfo.Kind != JsonTypeInfoKind.Object)
                return;

            Type type = typeInfo.Type;
            if (typeInfo.CreateObject == null && !type.IsAbstract && !type.IsInterface)
            {
                ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (ctor != null)
                    typeInfo.CreateObject = () => ctor.Invoke(null);
            }

            typeInfo.Properties.Clear();
            foreach (FieldInfo field in SerializedFields(type))
            {
                FieldInfo f = field;
                JsonPropertyInfo property = typeInfo.CreateJsonPropertyInfo(f.FieldType, f.Name);
                property.Get = obj => f.GetValue(obj);
                property.Set = (obj, value) => f.SetValue(obj, value);
                typeInfo.Properties.Add(property);
            }
        }

        // Unity never writes null for a string: it writes "" (and reads null back as "").
        sealed class EmptyForNullString : System.Text.Json.Serialization.JsonConverter<string>
        {
            public override bool HandleNull => true;

            public override string Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
                => reader.TokenType == JsonTokenType.Null ? "" : reader.GetString();

            public override void Write(Utf8JsonWriter writer, string value, JsonSerializerOptions options)
                => writer.WriteStringValue(value ?? "");
        }

        static List<FieldInfo> SerializedFields(Type type)
        {
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                if (IsEngineObject(t) && t.Namespace != null && t.Namespace.StartsWith("UnityEngine", StringComparison.Ordinal))
                    break;
                chain.Add(t);
            }
            chain.Reverse();

            var result = new List<FieldInfo>();
            var names = new Dictionary<string, int>();
            foreach (Type t in chain)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly || field.IsLiteral || field.IsDefined(typeof(NonSerializedAttribute), false))
                        continue;
                    if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null)
                        continue;
                    // A field is taken whatever its own type, while Unity only serializes fields
                    // of custom classes and structs marked [Serializable]; fields holding engine
                    // objects are dropped here, while Unity's JsonUtility writes them as instance
                    // IDs.
                    if (HoldsEngineObject(field.FieldType))
                        continue;
                    // A field hiding one of the same name in a base class replaces it.
                    if (names.TryGetValue(field.Name, out int index))
                        result[index] = field;
                    else
                    {
                        names[field.Name] = result.Count;
                        result.Add(field);
                    }
                }
            }
            return result;
        }

        static bool HoldsEngineObject(Type type)
        {
            if (type.IsArray)
                return IsEngineObject(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return IsEngineObject(type.GetGenericArguments()[0]);
            return IsEngineObject(type);
        }

        static bool IsEngineObject(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
                if (t.FullName == "UnityEngine.Object")
                    return true;
            return false;
        }
    }
}
