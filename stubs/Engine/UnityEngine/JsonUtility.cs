// Stand-in for Unity's JsonUtility: public and [SerializeField] fields of [Serializable] classes.
// As in Unity, after FromJson no nested serializable object, string or list is null.
// System.Text.Json does the parsing and the writing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        const int MaxDepth = 10;

        public static T FromJson<T>(string json)
        {
            // Malformed text throws System.Text.Json's JsonException here, where Unity's FromJson
            // throws ArgumentException.
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                return (T)Read(typeof(T), doc.RootElement, 0);
            }
        }

        public static string ToJson(object obj)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                {
                    Write(writer, obj.GetType(), obj, 0);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            return type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly)
                .Where(f => IsSerializable(f.FieldType));
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && t != typeof(string) && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
        }

        static Type ElementType(Type t)
        {
            if (t.IsArray) { return t.GetElementType(); }
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) { return true; }
            Type element = ElementType(t);
            if (element != null) { return ElementType(element) == null && IsSerializable(element); }
            return IsSerializableClass(t) || (t.IsValueType && t.IsDefined(typeof(SerializableAttribute), false));
        }

        static object Default(Type t, int depth)
        {
            if (t == typeof(string)) { return string.Empty; }
            if (t.IsArray) { return Array.CreateInstance(t.GetElementType(), 0); }
            if (ElementType(t) != null) { return Activator.CreateInstance(t); }
            if (IsSerializableClass(t) && depth < MaxDepth) { return Fill(Activator.CreateInstance(t, true), default(JsonElement), false, depth + 1); }
            return t.IsValueType ? Activator.CreateInstance(t) : null;
        }

        static object Fill(object obj, JsonElement element, bool present, int depth)
        {
            foreach (FieldInfo f in SerializedFields(obj.GetType()))
            {
                JsonElement value;
                if (present && element.ValueKind == JsonValueKind.Object && element.TryGetProperty(f.Name, out value) && value.ValueKind != JsonValueKind.Null)
                {
                    f.SetValue(obj, Read(f.FieldType, value, depth));
                }
                else if (f.GetValue(obj) == null)
                {
                    f.SetValue(obj, Default(f.FieldType, depth));
                }
            }
            return obj;
        }

        static object Read(Type t, JsonElement e, int depth)
        {
            if (t == typeof(string)) { return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText(); }
            if (t == typeof(bool)) { return e.ValueKind == JsonValueKind.True || (e.ValueKind == JsonValueKind.Number && e.GetDouble() != 0); }
            if (t.IsEnum) { return Enum.ToObject(t, e.GetInt64()); }
            if (t.IsPrimitive || t == typeof(decimal)) { return Convert.ChangeType(e.GetDouble(), t); }
            Type element = ElementType(t);
            if (element != null)
            {
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                if (e.ValueKind == JsonValueKind.Array)
                {
                    foreach (JsonElement item in e.EnumerateArray()) { list.Add(Read(element, item, depth + 1)); }
                }
                if (!t.IsArray) { return list; }
                Array array = Array.CreateInstance(element, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            return Fill(Activator.CreateInstance(t, true), e, true, depth + 1);
        }

        static void Write(Utf8JsonWriter w, Type t, object value, int depth)
        {
            if (t == typeof(string)) { w.WriteStringValue((string)value ?? string.Empty); return; }
            if (t == typeof(bool)) { w.WriteBooleanValue((bool)value); return; }
            if (t.IsEnum) { w.WriteNumberValue(Convert.ToInt64(value)); return; }
            if (t == typeof(float) || t == typeof(double) || t == typeof(decimal)) { w.WriteNumberValue(Convert.ToDouble(value)); return; }
            if (t.IsPrimitive) { w.WriteNumberValue(Convert.ToInt64(value)); return; }
            Type element = ElementType(t);
            if (element != null)
            {
                w.WriteStartArray();
                if (value != null)
                {
                    foreach (object item in (IEnumerable)value) { Write(w, element, item, depth + 1); }
                }
                w.WriteEndArray();
                return;
            }
            w.WriteStartObject();
            if (value == null && depth < MaxDepth) { value = Activator.CreateInstance(t, true); }
            if (value != null)
            {
                foreach (FieldInfo f in SerializedFields(t))
                {
                    w.WritePropertyName(f.Name);
                    Write(w, f.FieldType, f.GetValue(value), depth + 1);
                }
            }
            w.WriteEndObject();
        }
    }
}
