// Stand-in for Unity's serialization as the scripts feel it: serialized fields get their defaults on AddComponent,
// and Instantiate copies them, pointing references into the original's hierarchy at the copy's. Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serialization
    {
        /// <summary>
        /// Nesting stops after seven levels here, while Unity's serializer allows ten levels before
        /// it stops and warns.
        /// </summary>
        const int MaxDepth = 7;

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) { continue; }
                    if (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) { yield return f; }
                }
            }
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.IsSerializable && !t.IsArray && t != typeof(string)
                && !typeof(Delegate).IsAssignableFrom(t);
        }

        /// <summary>Makes every serialized string, list, array and [Serializable] class field non-null.</summary>
        internal static void FillDefaults(object target, int depth = 0)
        {
            if (depth > MaxDepth) { return; }
            foreach (var f in SerializedFields(target.GetType()))
            {
                Type t = f.FieldType;
                object value = f.GetValue(target);
                if (value == null)
                {
                    if (t == typeof(string)) { value = ""; }
                    else if (t.IsArray) { value = Array.CreateInstance(t.GetElementType(), 0); }
                    else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) { value = Activator.CreateInstance(t); }
                    else if (IsSerializableClass(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null) { value = Activator.CreateInstance(t); }
                    f.SetValue(target, value);
                }
                if (value != null && IsSerializableClass(t)) { FillDefaults(value, depth + 1); }
            }
        }

        /// <summary>Copies the serialized fields of one component onto its clone.</summary>
        internal static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (var f in SerializedFields(from.GetType()))
            {
                f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            if (value == null || value is string || value.GetType().IsValueType) { return value; }
            if (value is Object o) { return map.TryGetValue(o, out var mapped) ? mapped : o; }
            if (depth > MaxDepth) { return value; }
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) { copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i); }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) { copy.Add(CopyValue(item, map, depth + 1)); }
                return copy;
            }
            if (IsSerializableClass(value.GetType()))
            {
                Type type = value.GetType();
                var copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true)
                    : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                foreach (var f in SerializedFields(value.GetType())) { f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1)); }
                return copy;
            }
            return value;
        }
    }
}
