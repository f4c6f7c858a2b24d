// Stand-in for Unity's serializer, as far as the game needs it: the defaults that a new component's
// serialized fields get, and the copy that Instantiate makes (references into the cloned tree point
// at the clones; lists, arrays and [Serializable] classes are copied, not shared).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serialization
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly engine = typeof(Object).Assembly;

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (Type s = t; s != null && s != typeof(Component) && s != typeof(object); s = s.BaseType)
                foreach (FieldInfo f in s.GetFields(All))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || f.Name.Contains("k__BackingField")) continue;
                    if (s.Assembly == engine || (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Supported(f.FieldType))
                        yield return f;
                }
        }

        static bool Supported(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Value types outside the UnityEngine namespace are not serialized here, so a game
            // struct marked [Serializable] is not copied by Instantiate and keeps its default on
            // the clone, unlike Unity, which serializes such structs.
            if (t.IsValueType) return t.Namespace == "UnityEngine";
            if (t.IsArray) return Supported(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Supported(t.GetGenericArguments()[0]);
            return IsPlainSerializable(t);
        }

        static bool IsPlainSerializable(Type t) => t.IsClass && !t.IsAbstract && t.IsSerializable && !typeof(Object).IsAssignableFrom(t)
            && !typeof(Delegate).IsAssignableFrom(t) && t != typeof(string) && !t.IsArray && !typeof(IEnumerable).IsAssignableFrom(t);

        /// <summary>Empty lists and arrays, empty strings and new [Serializable] classes where a field is null.</summary>
        internal static void FillDefaults(object o)
        {
            if (o.GetType().Assembly == engine) return;
            foreach (FieldInfo f in Fields(o.GetType()))
            {
                if (f.GetValue(o) != null || f.FieldType.IsValueType) continue;
                Type t = f.FieldType;
                object v = t == typeof(string) ? string.Empty
                    : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0)
                    : t.IsGenericType ? Activator.CreateInstance(t)
                    : IsPlainSerializable(t) ? Activator.CreateInstance(t, true) : null;
                if (v != null && IsPlainSerializable(t)) FillDefaults(v);
                f.SetValue(o, v);
            }
        }

        internal static void Copy(Component from, Component to, Dictionary<object, object> map)
        {
            if (from is Transform tf)
            {
                var tt = (Transform)to;
                tt.localPosition = tf.localPosition; tt.localRotation = tf.localRotation; tt.localScale = tf.localScale;
                return;
            }
            foreach (FieldInfo f in Fields(from.GetType()))
                f.SetValue(to, Value(f.GetValue(from), map));
        }

        static object Value(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is Array a)
            {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Value(a.GetValue(i), map), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) n.Add(Value(e, map));
                return n;
            }
            if (!IsPlainSerializable(t)) return v;
            object c = Activator.CreateInstance(t, true);
            // Fields marked [NonSerialized] inside a copied class are still copied here, unlike
            // Unity, which leaves them out.
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                         .Where(f => !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField)))))
                f.SetValue(c, Value(f.GetValue(v), map));
            return c;
        }
    }
}
