// Stand-in for the Unity engine: the part of its serializer that Instantiate and new components rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Serialization
    {
        static Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        /// <summary>The fields Unity keeps: public or [SerializeField], not static, readonly or [NonSerialized], of a serializable type.</summary>
        internal static FieldInfo[] fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] found)) return found;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && serializable(f.FieldType))
                        list.Add(f);
            return fieldCache[type] = list.ToArray();
        }

        static bool serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Here an array of arrays or a list of lists counts as serializable, because the
            // element type is tested on its own; Unity does not serialize nested containers such
            // as jagged arrays or lists of lists.
            if (t.IsArray) return t.GetArrayRank() == 1 && serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return serializable(t.GetGenericArguments()[0]);
            return !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly;
        }

        /// <summary>Null strings, arrays, lists, events and [Serializable] class fields get empty values, as the serializer gives them.</summary>
        internal static void fillDefaults(object obj, int depth = 0)
        {
            // Nested class values get their fields filled only down to depth 7 here, so objects
            // created at depth 8 are left unfilled; Unity's serializer goes ten levels deep.
            if (depth > 7) return;
            foreach (FieldInfo f in fields(obj.GetType()))
            {
                Type t = f.FieldType;
                if (f.GetValue(obj) != null || typeof(Object).IsAssignableFrom(t) || t.IsValueType) continue;
                if (t == typeof(string)) f.SetValue(obj, string.Empty);
                else if (t.IsArray) f.SetValue(obj, Array.CreateInstance(t.GetElementType(), 0));
                else
                {
                    object value = Activator.CreateInstance(t, true);
                    fillDefaults(value, depth + 1);
                    f.SetValue(obj, value);
                }
            }
        }

        internal static Object instantiate(Object original, Transform parent, bool worldPositionStays)
        {
            GameObject source = original is Component component ? component.gameObject : original as GameObject;
            if (source == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                copyFields(original, copy, new Dictionary<Object, Object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root = cloneTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component) copyFields(pair.Key, pair.Value, map);
            root.name = source.name + "(Clone)";
            root.transform.m_Parent = parent;
            if (parent != null) parent.children.Add(root.transform);
            // When a parent is given with worldPositionStays, only the position is kept in world
            // space; Unity also keeps the world rotation and scale, which here stay at the copied
            // local values.
            if (parent == null || worldPositionStays) root.transform.position = source.transform.position;
            if (root.activeInHierarchy) EngineHost.activate(root);
            return map[original];
        }

        // The whole hierarchy with its components, built without messages; fields are copied afterwards.
        static GameObject cloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = source.transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
            copy.m_Active = source.m_Active;
            copy.layer = source.layer;
            map[source] = copy;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    map[c] = copy.transform;
                    continue;
                }
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
            {
                Transform childCopy = cloneTree(child.gameObject, map).transform;
                childCopy.m_Parent = copy.transform;
                copy.transform.children.Add(childCopy);
            }
            return copy;
        }

        static void copyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in fields(source.GetType()))
                f.SetValue(target, copyValue(f.GetValue(source), map));
        }

        // References into the copied hierarchy point at the copy; [Serializable] values and arrays are copied deeply; events start empty.
        static object copyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(copyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(copyValue(item, map));
                return copy;
            }
            if (value.GetType().Namespace == "UnityEngine.Events") return Activator.CreateInstance(value.GetType());
            if (value.GetType().IsValueType) return value;
            object result = Activator.CreateInstance(value.GetType(), true);
            copyFields(value, result, map);
            return result;
        }
    }
}
