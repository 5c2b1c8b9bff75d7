// Stand-in for the Unity engine's JsonUtility: the public (and [SerializeField]) fields of
// [Serializable] classes to JSON and back. FromJson runs the type's constructor, then sets the
// keys that the text holds. Written on System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) { return ToJson(obj, false); }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return string.Empty;
            return Write(obj).ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });
        }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrWhiteSpace(json)) return null;
            // Any type is built here. Unity refuses MonoBehaviour and ScriptableObject types in
            // FromJson and needs FromJsonOverwrite for them.
            object obj = Activator.CreateInstance(type, true);
            FromJsonOverwrite(json, obj);
            return obj;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonNode node;
            try { node = JsonNode.Parse(json); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
            var o = node as JsonObject;
            if (o == null) throw new ArgumentException("JSON must represent an object type.");
            Fill(o, objectToOverwrite);
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            // GetFields does not return private fields declared on a base class. So a
            // [SerializeField] private field inherited from a base class is neither written nor
            // read here, whereas Unity serializes it.
            return type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly);
        }

        static JsonObject Write(object obj)
        {
            var o = new JsonObject();
            foreach (FieldInfo f in Fields(obj.GetType()))
            {
                JsonNode value;
                if (TryWrite(f.GetValue(obj), f.FieldType, out value)) o[f.Name] = value;
            }
            return o;
        }

        static bool TryWrite(object value, Type type, out JsonNode node)
        {
            node = null;
            if (type == typeof(string)) { node = JsonValue.Create((string)value ?? string.Empty); return true; }
            if (type.IsEnum) { node = JsonValue.Create(Convert.ToInt32(value)); return true; }
            if (type == typeof(bool)) { node = JsonValue.Create((bool)value); return true; }
            if (type == typeof(float)) { node = JsonValue.Create((float)value); return true; }
            if (type == typeof(double)) { node = JsonValue.Create((double)value); return true; }
            if (type == typeof(long)) { node = JsonValue.Create((long)value); return true; }
            if (type.IsPrimitive) { node = JsonValue.Create(Convert.ToInt64(value)); return true; }
            Type element = ElementType(type);
            if (element != null)
            {
                var a = new JsonArray();
                if (value != null)
                    foreach (object item in (IEnumerable)value)
                    {
                        JsonNode n;
                        if (TryWrite(item, element, out n)) a.Add(n);
                    }
                node = a;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute)) || type.IsValueType)
            {
                node = Write(value ?? Activator.CreateInstance(type, true));
                return true;
            }
            return false;
        }

        static Type ElementType(Type type)
        {
            if (type.IsArray) return type.GetElementType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return type.GetGenericArguments()[0];
            return null;
        }

        static void Fill(JsonObject o, object target)
        {
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                JsonNode n;
                if (!o.TryGetPropertyValue(f.Name, out n) || n == null) continue;
                object current = f.GetValue(target);
                f.SetValue(target, Read(n, f.FieldType, current));
            }
        }

        static object Read(JsonNode n, Type type, object current)
        {
            if (type == typeof(string)) return n.GetValueKind() == JsonValueKind.String ? n.GetValue<string>() : n.ToJsonString();
            if (type == typeof(bool)) return n.GetValueKind() == JsonValueKind.True;
            if (type.IsEnum) return Enum.ToObject(type, Convert.ToInt64(Number(n)));
            if (type.IsPrimitive) return Convert.ChangeType(Number(n), type, CultureInfo.InvariantCulture);
            Type element = ElementType(type);
            if (element != null)
            {
                var items = (n as JsonArray ?? new JsonArray()).Select(x => Read(x, element, null)).ToList();
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                    return array;
                }
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in items) list.Add(item);
                return list;
            }
            object obj = current ?? Activator.CreateInstance(type, true);
            var jo = n as JsonObject;
            if (jo != null) Fill(jo, obj);
            return obj;
        }

        static double Number(JsonNode n)
        {
            JsonValueKind k = n.GetValueKind();
            if (k == JsonValueKind.Number) return n.GetValue<double>();
            if (k == JsonValueKind.True) return 1;
            return 0;
        }
    }
}
