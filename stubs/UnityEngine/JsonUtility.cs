// Stand-in for the Unity engine's JsonUtility: ToJson writes an object's public and [SerializeField]
// instance fields, base class fields first, as the engine does; the values are written by
// System.Text.Json.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            if (obj == null) return "";
            var types = new List<Type>();
            for (Type t = obj.GetType(); t != null && t != typeof(object); t = t.BaseType) types.Insert(0, t);
            var fields = new List<string>();
            foreach (Type t in types)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                        fields.Add(JsonSerializer.Serialize(f.Name) + ":" + JsonSerializer.Serialize(f.GetValue(obj), f.FieldType, Options));
            return "{" + string.Join(",", fields) + "}";
        }
    }
}
