// Stand-in for the Unity engine's JsonUtility: an object's public fields to JSON and back, as
// Unity serializes them: numbers, strings, bools, lists, arrays and nested [Serializable] objects.
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) { return Write(obj).ToJsonString(); }

        public static T FromJson<T>(string json) { return (T)Read(JsonNode.Parse(json), typeof(T)); }

        /// <summary>
        /// Every public instance field is taken here, with [NonSerialized] not honoured and private
        /// [SerializeField] fields left out, unlike Unity.
        /// </summary>
        static FieldInfo[] Fields(Type type) { return type.GetFields(BindingFlags.Public | BindingFlags.Instance); }

        static JsonNode Write(object value)
        {
            // A null value becomes JSON null here, where Unity writes a null serializable-class
            // field as an object of defaults.
            if (value == null) return null;
            if (value is string || value.GetType().IsPrimitive) return JsonSerializer.SerializeToNode(value, value.GetType());
            if (value is IList list)
            {
                var array = new JsonArray();
                foreach (object item in list) array.Add(Write(item));
                return array;
            }
            var obj = new JsonObject();
            foreach (FieldInfo field in Fields(value.GetType())) obj[field.Name] = Write(field.GetValue(value));
            return obj;
        }

        static object Read(JsonNode node, Type type)
        {
            if (node == null) return null;
            if (type == typeof(string) || type.IsPrimitive) return node.Deserialize(type);
            if (node is JsonArray array)
            {
                Type item = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                IList list = type.IsArray ? Array.CreateInstance(item, array.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < array.Count; i++)
                    if (type.IsArray) list[i] = Read(array[i], item); else list.Add(Read(array[i], item));
                return list;
            }
            // Made without its constructor when it has none without arguments.
            object obj = type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : RuntimeHelpers.GetUninitializedObject(type);
            foreach (FieldInfo field in Fields(type))
                if (node[field.Name] != null) field.SetValue(obj, Read(node[field.Name], field.FieldType));
            return obj;
        }
    }
}
