// Stand-in for Unity's JsonUtility: JSON of an object's serialized fields (public, or private with
// [SerializeField]; not properties), in declaration order (base class first), compact; strings, numbers,
// bools, enums (as numbers), [Serializable] classes and structs, arrays and List<T> of those.
// FromJson makes the object with its initializers and sets the fields found in the JSON: a field the JSON
// lacks keeps its initializer value. Malformed JSON throws ArgumentException, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        const int MaxDepth = 10;   // Unity's limit on nested serialized classes
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static string ToJson(object obj)
        {
            if (obj == null) return "";
            StringBuilder sb = new StringBuilder();
            WriteObject(sb, obj, 0);
            return sb.ToString();
        }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            if (type == null) throw new ArgumentNullException("type");
            if (type.IsAbstract || typeof(Object).IsAssignableFrom(type))
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            JsonDocument doc;
            try { doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
            using (doc)
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
                object r = Activator.CreateInstance(type, true);
                ReadObject(doc.RootElement, r, 0);
                return r;
            }
        }

        // ---- which fields

        static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();

        static FieldInfo[] Fields(Type t)
        {
            lock (s_fields)
            {
                FieldInfo[] r;
                if (s_fields.TryGetValue(t, out r)) return r;
                List<Type> chain = new List<Type>();
                for (Type b = t; b != null && b != typeof(object) && b != typeof(ValueType) && b.Assembly != typeof(Object).Assembly; b = b.BaseType) chain.Insert(0, b);
                if (t.IsValueType && t.Assembly == typeof(Object).Assembly) chain.Add(t);   // Vector3, Color, ...
                r = chain.SelectMany(b => b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .OrderBy(f => f.MetadataToken))
                    .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && IsSerializable(f.FieldType, true))
                    .ToArray();
                return s_fields[t] = r;
            }
        }

        static bool IsValue(Type t) { return t.IsPrimitive || t.IsEnum || t == typeof(string); }

        static bool IsSerializable(Type t, bool allowList)
        {
            if (IsValue(t) && t != typeof(IntPtr) && t != typeof(UIntPtr)) return true;
            Type et = ElementType(t);
            if (et != null) return allowList && IsSerializable(et, false);
            if (typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) return false;   // object references are not written here
            if (t.IsAbstract || t.IsInterface || t.IsGenericTypeDefinition) return false;
            if (t.IsValueType && t.Assembly == typeof(Object).Assembly) return true;
            return t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System");   // not BCL types (Dictionary, ...)
        }

        static Type ElementType(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 ? t.GetElementType() : null;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
            return null;
        }

        // ---- writing

        static void WriteObject(StringBuilder sb, object obj, int depth)
        {
            sb.Append('{');
            bool first = true;
            if (depth <= MaxDepth)
                foreach (FieldInfo f in Fields(obj.GetType()))
                {
                    if (!first) sb.Append(',');
                    first = false;
                    WriteString(sb, f.Name);
                    sb.Append(':');
                    WriteValue(sb, f.GetValue(obj), f.FieldType, depth);
                }
            sb.Append('}');
        }

        static void WriteValue(StringBuilder sb, object v, Type t, int depth)
        {
            if (t == typeof(string)) { WriteString(sb, (string)v ?? ""); return; }
            if (t == typeof(bool)) { sb.Append((bool)v ? "true" : "false"); return; }
            if (t == typeof(float)) { sb.Append(((float)v).ToString("R", Inv)); return; }
            if (t == typeof(double)) { sb.Append(((double)v).ToString("R", Inv)); return; }
            if (t == typeof(char)) { sb.Append(((int)(char)v).ToString(Inv)); return; }
            if (t.IsEnum) { sb.Append(Convert.ToInt64(v, Inv).ToString(Inv)); return; }
            if (t.IsPrimitive) { sb.Append(Convert.ToString(v, Inv)); return; }
            Type et = ElementType(t);
            if (et != null)
            {
                sb.Append('[');
                if (v != null)
                {
                    int i = 0;
                    foreach (object e in (IEnumerable)v)
                    {
                        if (i++ > 0) sb.Append(',');
                        WriteValue(sb, e, et, depth);
                    }
                }
                sb.Append(']');
                return;
            }
            // a null nested class is written as a fresh one, as Unity never keeps it null
            WriteObject(sb, v ?? Activator.CreateInstance(t, true), depth + 1);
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
                        if (c < 0x20) sb.Append("\\u").Append(((int)c).ToString("x4", Inv));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }

        // ---- reading

        static void ReadObject(JsonElement e, object target, int depth)
        {
            if (depth > MaxDepth) return;
            FieldInfo[] fields = Fields(target.GetType());
            foreach (JsonProperty p in e.EnumerateObject())
            {
                FieldInfo f = fields.FirstOrDefault(x => x.Name == p.Name);
                if (f == null) continue;
                object v;
                if (TryRead(p.Value, f.FieldType, depth, out v)) f.SetValue(target, v);
            }
        }

        // false: the JSON value does not fit the field's type; the field keeps its value
        static bool TryRead(JsonElement e, Type t, int depth, out object v)
        {
            v = null;
            JsonValueKind k = e.ValueKind;
            if (k == JsonValueKind.Null || k == JsonValueKind.Undefined) return false;
            if (t == typeof(string))
            {
                if (k == JsonValueKind.String) v = e.GetString();
                else if (k == JsonValueKind.Number || k == JsonValueKind.True || k == JsonValueKind.False) v = e.GetRawText();
                return v != null;
            }
            if (t == typeof(bool))
            {
                if (k == JsonValueKind.True || k == JsonValueKind.False) { v = k == JsonValueKind.True; return true; }
                if (k == JsonValueKind.Number) { v = e.GetDouble() != 0; return true; }
                bool b;
                if (k == JsonValueKind.String && bool.TryParse(e.GetString(), out b)) { v = b; return true; }
                return false;
            }
            if (t.IsPrimitive || t.IsEnum)
            {
                string s = k == JsonValueKind.Number ? e.GetRawText() : k == JsonValueKind.String ? e.GetString().Trim() : null;
                if (s == null) return false;
                if (t.IsEnum)
                {
                    long l;
                    if (long.TryParse(s, NumberStyles.Integer, Inv, out l)) { v = Enum.ToObject(t, l); return true; }
                    try { v = Enum.Parse(t, s); return true; } catch (ArgumentException) { return false; }
                }
                if (t == typeof(char)) t = typeof(ushort);
                decimal m; double d;
                try
                {
                    if (t == typeof(float) || t == typeof(double))
                    {
                        if (!double.TryParse(s, NumberStyles.Float, Inv, out d)) return false;
                        v = t == typeof(float) ? (object)(float)d : d;
                        return true;
                    }
                    if (decimal.TryParse(s, NumberStyles.Float, Inv, out m)) { v = Convert.ChangeType(decimal.Truncate(m), t, Inv); return true; }
                }
                catch (OverflowException) { }
                return false;
            }
            Type et = ElementType(t);
            if (et != null)
            {
                if (k != JsonValueKind.Array) return false;
                List<object> items = new List<object>();
                foreach (JsonElement x in e.EnumerateArray())
                {
                    object o;
                    items.Add(TryRead(x, et, depth, out o) ? o : Default(et, depth));
                }
                if (t.IsArray)
                {
                    Array a = Array.CreateInstance(et, items.Count);
                    for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                    v = a;
                }
                else
                {
                    IList l = (IList)Activator.CreateInstance(t);
                    foreach (object o in items) l.Add(o);
                    v = l;
                }
                return true;
            }
            if (k != JsonValueKind.Object) return false;
            v = Activator.CreateInstance(t, true);
            ReadObject(e, v, depth + 1);
            return true;
        }

        // an array element that does not fit: a blank value (a fresh object for a class)
        static object Default(Type t, int depth)
        {
            if (t == typeof(string)) return "";
            if (t.IsValueType) return Activator.CreateInstance(t);
            return ElementType(t) != null ? null : Activator.CreateInstance(t, true);
        }
    }
}
