// Stand-in for the Unity engine: Resources.Load of prefabs and sprites from the Resources folder beside the program.
// A prefab is Resources/<path>.json, in the plainest form this reader takes:
//   {"name": "Root", "active": true, "rect": [w, h],
//    "components": [{"type": "ClassName", "field": value, ...}],
//    "children": [ ...the same shape... ]}
// "active" (default true) and "rect" (a RectTransform of that size) may be left out. A field holding a Component,
// Transform or GameObject takes a path from the prefab's root ("" is the root) and gets what the field's type names
// there; a Sprite field takes a Resources name; arrays take lists; [Serializable] class fields take objects; numbers,
// bools and strings are as they are.
// A sprite is a blank placeholder named after its path, when Resources/<path>.png exists.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        internal static bool buildingAsset;
        static Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static Dictionary<string, Type> types = new Dictionary<string, Type>();

        static string folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// <summary>A loaded prefab is an asset outside every scene: it gets no messages, and only Instantiate makes a live copy.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (typeof(Sprite).IsAssignableFrom(systemTypeInstance))
            {
                if (!loaded.TryGetValue(path + ".png", out Object sprite) && File.Exists(Path.Combine(folder, path + ".png")))
                {
                    sprite = Sprite.Create(new Texture2D(1, 1) { name = Path.GetFileName(path) }, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
                    loaded[path + ".png"] = sprite;
                }
                return sprite;
            }
            if (!typeof(Component).IsAssignableFrom(systemTypeInstance) && systemTypeInstance != typeof(GameObject)) return null;
            if (!loaded.TryGetValue(path, out Object prefab))
            {
                string file = Path.Combine(folder, path + ".json");
                if (!File.Exists(file)) return null;
                prefab = readPrefab(JsonDocument.Parse(File.ReadAllText(file)).RootElement);
                loaded[path] = prefab;
            }
            var root = (GameObject)prefab;
            return systemTypeInstance == typeof(GameObject) ? root : root.GetComponent(systemTypeInstance);
        }

        static GameObject readPrefab(JsonElement json)
        {
            var fieldValues = new List<(Component, JsonElement)>();
            buildingAsset = true;
            try
            {
                GameObject root = build(json, null, fieldValues);
                foreach ((Component component, JsonElement values) in fieldValues)
                    foreach (JsonProperty p in values.EnumerateObject())
                        if (p.Name != "type") setMember(component, p.Name, p.Value, root);
                return root;
            }
            finally
            {
                buildingAsset = false;
            }
        }

        static GameObject build(JsonElement json, Transform parent, List<(Component, JsonElement)> fieldValues)
        {
            string name = json.GetProperty("name").GetString();
            GameObject go = json.TryGetProperty("rect", out JsonElement rect) ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
            if (rect.ValueKind == JsonValueKind.Array) ((RectTransform)go.transform).sizeDelta = new Vector2(rect[0].GetSingle(), rect[1].GetSingle());
            if (json.TryGetProperty("active", out JsonElement active)) go.m_Active = active.GetBoolean();
            if (parent != null) go.transform.SetParent(parent, false);
            if (json.TryGetProperty("components", out JsonElement components))
                foreach (JsonElement c in components.EnumerateArray())
                {
                    Type type = findType(c.GetProperty("type").GetString());
                    Component component = typeof(Transform).IsAssignableFrom(type) ? go.transform : go.GetComponent(type) ?? go.AddComponent(type);
                    fieldValues.Add((component, c));
                }
            if (json.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement child in children.EnumerateArray()) build(child, go.transform, fieldValues);
            return go;
        }

        static Type findType(string name)
        {
            if (types.TryGetValue(name, out Type found)) return found;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                foreach (Type t in assembly.GetTypes())
                    if (t.Name == name && typeof(Component).IsAssignableFrom(t)) found = t;
            if (found == null) throw new ArgumentException("No component type named " + name);
            return types[name] = found;
        }

        static void setMember(object target, string name, JsonElement value, GameObject root)
        {
            Type type = target.GetType();
            foreach (FieldInfo f in Serialization.fields(type))
                if (f.Name == name)
                {
                    f.SetValue(target, convert(value, f.FieldType, root));
                    return;
                }
            throw new ArgumentException(type.Name + " has no field " + name);
        }

        static object convert(JsonElement value, Type type, GameObject root)
        {
            if (value.ValueKind == JsonValueKind.Null) return null;
            if (typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject))
            {
                Transform at = root.transform.Find(value.GetString());
                if (at == null) throw new ArgumentException("No object at path " + value.GetString());
                return type == typeof(GameObject) ? (object)at.gameObject : at.GetComponent(type);
            }
            if (typeof(Object).IsAssignableFrom(type)) return Load(value.GetString(), type);
            if (type.IsArray)
            {
                Array array = Array.CreateInstance(type.GetElementType(), value.GetArrayLength());
                for (int i = 0; i < array.Length; i++) array.SetValue(convert(value[i], type.GetElementType(), root), i);
                return array;
            }
            if (value.ValueKind == JsonValueKind.Object)
            {
                object obj = Activator.CreateInstance(type, true);
                Serialization.fillDefaults(obj);
                foreach (JsonProperty p in value.EnumerateObject()) setMember(obj, p.Name, p.Value, root);
                return obj;
            }
            return value.Deserialize(type);
        }
    }
}
