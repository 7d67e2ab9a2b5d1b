// Stand-in for Unity's serialization rules, not Unity: which fields Unity serializes, used by
// Instantiate (copying a hierarchy) and JsonUtility (handing the JSON work to System.Text.Json).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    internal static class Serialization
    {
        /// <summary>
        /// Public or [SerializeField] instance fields of a serializable type, base classes included;
        /// never properties (an auto-property counts only through [field: SerializeField]).
        /// </summary>
        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // A public field marked [NonSerialized] still counts here; Unity leaves such
                    // fields out.
                    bool marked = field.IsPublic || field.IsDefined(typeof(SerializeField), false);
                    if (marked && !field.IsInitOnly && IsSerializable(field.FieldType))
                    {
                        yield return field;
                    }
                }
            }
        }

        internal static bool IsSerializable(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
            {
                return true;
            }
            // Arrays of arrays, lists of lists and multidimensional arrays all pass here; Unity
            // does not serialize such nested or multidimensional containers.
            if (type.IsArray)
            {
                return IsSerializable(type.GetElementType());
            }
            if (type.IsGenericType)
            {
                return type.GetGenericTypeDefinition() == typeof(List<>) && IsSerializable(type.GetGenericArguments()[0]);
            }
            return type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type) && !type.IsAbstract;
        }

        internal static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo field in Fields(source.GetType()))
            {
                field.SetValue(target, Copy(field.GetValue(source), field.FieldType, map));
            }
        }

        private static object Copy(object value, Type type, Dictionary<Object, Object> map)
        {
            if (value == null || type.IsPrimitive || type.IsEnum || value is string)
            {
                return value;
            }
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object copy) ? copy : o;
            }
            if (value is IList list)
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                IList copy = type.IsArray ? Array.CreateInstance(element, list.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < list.Count; i++)
                {
                    object item = Copy(list[i], element, map);
                    if (type.IsArray)
                    {
                        copy[i] = item;
                    }
                    else
                    {
                        copy.Add(item);
                    }
                }
                return copy;
            }
            object result = type.IsValueType ? value : RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(value, result, map);
            return result;
        }

        internal static JsonNode ToNode(object value, Type type)
        {
            switch (value)
            {
                case null:
                    return null;
                case string s:
                    return JsonValue.Create(s);
                case bool b:
                    return JsonValue.Create(b);
                case float f:
                    return JsonValue.Create(f);
                case double d:
                    return JsonValue.Create(d);
                case Enum e:
                    return JsonValue.Create(Convert.ToInt64(e));
                case IList list:
                    Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                    return new JsonArray(list.Cast<object>().Select(item => ToNode(item, element)).ToArray());
            }
            if (type.IsPrimitive)
            {
                return JsonValue.Create(Convert.ToInt64(value));
            }
            JsonObject node = new JsonObject();
            foreach (FieldInfo field in Fields(type).Where(f => !typeof(Object).IsAssignableFrom(f.FieldType)))
            {
                node[field.Name] = ToNode(field.GetValue(value), field.FieldType);
            }
            return node;
        }

        /// <summary>
        /// Objects are made without calling a constructor and filled field by field, as Unity does.
        /// </summary>
        internal static object FromNode(JsonNode node, Type type)
        {
            if (node == null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type == typeof(string))
            {
                return node.GetValue<string>();
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, node.GetValue<long>());
            }
            if (type.IsPrimitive)
            {
                return type == typeof(bool) ? node.GetValue<bool>() : Convert.ChangeType(node.GetValue<double>(), type);
            }
            if (type.IsArray || type.IsGenericType)
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                List<object> items = node.AsArray().Select(item => FromNode(item, element)).ToList();
                IList list = type.IsArray ? Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Count; i++)
                {
                    if (type.IsArray)
                    {
                        list[i] = items[i];
                    }
                    else
                    {
                        list.Add(items[i]);
                    }
                }
                return list;
            }
            object result = RuntimeHelpers.GetUninitializedObject(type);
            JsonObject fields = node.AsObject();
            foreach (FieldInfo field in Fields(type).Where(f => fields.ContainsKey(f.Name)))
            {
                field.SetValue(result, FromNode(fields[field.Name], field.FieldType));
            }
            return result;
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// An array or list passed in becomes a JSON array here, whereas Unity's ToJson gives an
        /// empty object for it.
        /// </summary>
        public static string ToJson(object obj) => Serialization.ToNode(obj, obj.GetType()).ToJsonString();

        /// <summary>
        /// Any JSON value is read as T here; Unity's FromJson throws unless the JSON is an object.
        /// </summary>
        public static T FromJson<T>(string json) => (T)Serialization.FromNode(JsonNode.Parse(json), typeof(T));
    }
}
