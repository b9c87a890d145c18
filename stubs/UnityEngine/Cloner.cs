// Stand-in for the Unity engine's Instantiate: clones a GameObject with its children and
// components, copying the serialized field values; references inside the clone point into it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // An Object that is neither a GameObject nor a Component, such as a ScriptableObject,
            // comes back as the original itself, where Unity returns a new copy of it.
            if (source == null) return original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = null;
            Engine.Deferred(() =>
            {
                copy = CloneTree(source, map);
                copy.name = source.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from) CopyFields(from, pair.Value, map, 0);
                copy.transform.SetParent(parent, false);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
                foreach (Transform t in copy.transform.SelfAndDescendants())
                    foreach (Component c in t.gameObject.components) Engine.ComponentAdded(c);
            });
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            go.activeSelfFlag = source.activeSelfFlag;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Skip(1))
            {
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                clone.Attach(go);
                go.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parentTransform = go.transform;
                go.transform.children.Add(childCopy.transform);
            }
            return go;
        }

        /// <summary>The fields Unity serializes: public or [SerializeField], not static, readonly or
        /// [NonSerialized]. The engine's own types keep all their state.</summary>
        static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] cached)) return cached;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    list.Add(f);
                }
            }
            return fieldCache[type] = list.ToArray();
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
            {
                object value = f.GetValue(from);
                if (Copy(value, f.FieldType, map, depth, out object copied)) f.SetValue(to, copied);
            }
        }

        /// <summary>What Unity's serializer gives a component that comes from a scene or a prefab:
        /// no null string, array, list or serializable class in a serialized field.</summary>
        internal static void Normalize(object target, int depth = 0)
        {
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                if (f.GetValue(target) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(target, "");
                else if (t.IsArray && t.GetArrayRank() == 1 && Serialized(t.GetElementType())) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serialized(t.GetGenericArguments()[0]))
                    f.SetValue(target, Activator.CreateInstance(t));
                else if (depth < 7 && Plain(t))
                {
                    object o = Activator.CreateInstance(t);
                    Normalize(o, depth + 1);
                    f.SetValue(target, o);
                }
            }
        }

        static bool Plain(Type t)
        {
            return t.IsClass && t.IsSerializable && t.Assembly != typeof(object).Assembly && !typeof(Object).IsAssignableFrom(t)
                && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null;
        }

        static bool Serialized(Type t)
        {
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t) || Plain(t);
        }

        /// <summary>False where Unity would not serialize the value: the clone keeps its own.</summary>
        static bool Copy(object value, Type declared, Dictionary<Object, Object> map, int depth, out object copied)
        {
            copied = value;
            if (value == null) return !declared.IsValueType;
            if (value is Object u)
            {
                copied = map.TryGetValue(u, out Object mapped) ? mapped : u;
                return true;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || type.IsValueType) return true;
            if (depth > 7) return false;
            if (value is Array array && array.Rank == 1)
            {
                Type element = type.GetElementType();
                Array a = Array.CreateInstance(element, array.Length);
                for (int i = 0; i < array.Length; i++)
                    if (Copy(array.GetValue(i), element, map, depth + 1, out object e)) a.SetValue(e, i);
                copied = a;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                    list.Add(Copy(item, element, map, depth + 1, out object e) ? e : null);
                copied = list;
                return true;
            }
            if (type.IsSerializable && type.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(type)
                && type.GetConstructor(Type.EmptyTypes) != null)
            {
                // The copy takes the value's runtime type, so a subclass instance stays a
                // subclass. Unity's serializer, outside [SerializeReference], rebuilds the field
                // as its declared type and drops the subclass's own fields.
                object o = Activator.CreateInstance(type);
                CopyFields(value, o, map, depth + 1);
                copied = o;
                return true;
            }
            return false;
        }
    }
}
