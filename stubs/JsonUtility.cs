// Stand-in for UnityEngine.JsonUtility: public fields and [SerializeField] private fields of the
// kinds the save holds (ints, floats, bools, int arrays), written from the calls in src/: Unity
// itself can't run here. A field missing from the text keeps the value its class gives it.
using System;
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
        static IEnumerable<FieldInfo> Fields(Type t) =>
            t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))));

        public static string ToJson(object obj) => obj == null ? "" : ToNode(obj).ToJsonString();

        static JsonNode ToNode(object v)
        {
            switch (v)
            {
                case null: return null;
                case bool b: return JsonValue.Create(b);
                case int i: return JsonValue.Create(i);
                case float f: return JsonValue.Create(f);
                case Array array:
                    var a = new JsonArray();
                    foreach (object e in array) a.Add(ToNode(e));
                    return a;
                // Strings and lists land here and are written as objects of their serialized
                // fields, giving {}, unlike Unity, which writes a string and an array.
                default:
                    var o = new JsonObject();
                    foreach (FieldInfo f in Fields(v.GetType())) o[f.Name] = ToNode(f.GetValue(v));
                    return o;
            }
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrWhiteSpace(json)) return null;
            object target = Activator.CreateInstance(type, true);
            Fill(target, JsonNode.Parse(json).AsObject());
            return target;
        }

        static void Fill(object target, JsonObject o)
        {
            foreach (FieldInfo f in Fields(target.GetType()))
                if (o.TryGetPropertyValue(f.Name, out JsonNode n)) f.SetValue(target, FromNode(n, f.FieldType));
        }

        static object FromNode(JsonNode n, Type t)
        {
            if (n == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(bool)) return n.GetValue<bool>();
            if (t.IsPrimitive) return Convert.ChangeType(n.GetValue<double>(), t, CultureInfo.InvariantCulture);
            // An array.
            JsonArray a = n.AsArray();
            // Every type that is neither bool nor primitive is read as an array, so a string field
            // throws in AsArray, unlike Unity.
            Array arr = Array.CreateInstance(t.GetElementType(), a.Count);
            for (int i = 0; i < a.Count; i++) arr.SetValue(FromNode(a[i], t.GetElementType()), i);
            return arr;
        }
    }
}
