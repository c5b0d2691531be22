// Stand-in for the Unity engine's JsonUtility: ToJson writes the fields the engine's serialiser
// would (public and [SerializeField] instance fields, base class fields first, nested
// [Serializable] types, arrays and List<T>). Properties are not serialised.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

namespace UnityEngine
{
    public static class JsonUtility
    {
        const int MaxDepth = 10;

        public static string ToJson(object obj) { return ToJson(obj, false); }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            Type t = obj.GetType();
            if (t.IsPrimitive || t == typeof(string) || t.IsEnum || t.IsArray || IsList(t)) return "{}";
            var sb = new StringBuilder();
            WriteObject(sb, obj, t, prettyPrint, 0);
            return sb.ToString();
        }

        // ---- which fields ----

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(ValueType); t = t.BaseType) chain.Add(t);
            chain.Reverse();
            foreach (Type t in chain)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsDefined(typeof(CompilerGeneratedAttribute), false)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (!Serializable(f.FieldType, 0)) continue;
                    yield return f;
                }
        }

        static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        static Type ElementOf(Type t) { return t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0]; }

        static bool Serializable(Type t, int nesting)
        {
            if (t.IsPrimitive || t == typeof(string) || t.IsEnum) return t != typeof(IntPtr) && t != typeof(UIntPtr);
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray || IsList(t))
            {
                if (nesting > 0 || (t.IsArray && t.GetArrayRank() != 1)) return false;
                return Serializable(ElementOf(t), nesting + 1);
            }
            if (t.IsAbstract || t.IsInterface || t.IsGenericTypeDefinition || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.Namespace == "UnityEngine" && t.IsValueType) return true;
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType;
        }

        static object New(Type type)
        {
            if (type == typeof(string)) return "";
            if (type.IsValueType) return Activator.CreateInstance(type);
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            ConstructorInfo c = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return c != null ? c.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
        }

        // ---- writing ----

        static void WriteObject(StringBuilder sb, object obj, Type type, bool pretty, int depth)
        {
            sb.Append('{');
            bool first = true;
            if (depth <= MaxDepth)
                foreach (FieldInfo f in Fields(type))
                {
                    if (!first) sb.Append(',');
                    first = false;
                    NewLine(sb, pretty, depth + 1);
                    WriteString(sb, f.Name);
                    sb.Append(pretty ? ": " : ":");
                    WriteValue(sb, f.GetValue(obj), f.FieldType, pretty, depth + 1);
                }
            if (!first) NewLine(sb, pretty, depth);
            sb.Append('}');
        }

        static void WriteValue(StringBuilder sb, object value, Type type, bool pretty, int depth)
        {
            if (type == typeof(string)) WriteString(sb, (string)value ?? "");
            else if (type == typeof(bool)) sb.Append((bool)value ? "true" : "false");
            else if (type.IsEnum) sb.Append(Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
            else if (type == typeof(float)) sb.Append(Number((float)value));
            else if (type == typeof(double)) sb.Append(Number((double)value));
            else if (type == typeof(char)) sb.Append(((int)(char)value).ToString(CultureInfo.InvariantCulture));
            else if (type.IsPrimitive) sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            else if (typeof(Object).IsAssignableFrom(type))
            {
                var o = (Object)value;
                sb.Append(pretty ? "{\"instanceID\": " : "{\"instanceID\":").Append(o ? o.GetInstanceID() : 0).Append('}');
            }
            else if (type.IsArray || IsList(type))
            {
                Type element = ElementOf(type);
                var items = (IList)value;
                sb.Append('[');
                if (items != null && items.Count > 0)
                {
                    for (int i = 0; i < items.Count; i++)
                    {
                        if (i > 0) sb.Append(',');
                        NewLine(sb, pretty, depth + 1);
                        WriteValue(sb, items[i], element, pretty, depth + 1);
                    }
                    NewLine(sb, pretty, depth);
                }
                sb.Append(']');
            }
            else WriteObject(sb, value ?? New(type), type, pretty, depth);
        }

        static string Number(double d)
        {
            if (double.IsNaN(d)) return "NaN";
            if (double.IsPositiveInfinity(d)) return "Infinity";
            if (double.IsNegativeInfinity(d)) return "-Infinity";
            return d.ToString("R", CultureInfo.InvariantCulture);
        }

        static string Number(float f)
        {
            if (float.IsNaN(f) || float.IsInfinity(f)) return Number((double)f);
            return f.ToString("R", CultureInfo.InvariantCulture);
        }

        static void NewLine(StringBuilder sb, bool pretty, int depth)
        {
            if (pretty) sb.Append('\n').Append(' ', depth * 4);
        }

        static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < 0x20) sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }
    }
}
