// Stand-in for the Unity engine: GameObject, a named holder of components in the scene's hierarchy.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool m_Active = true;
        internal bool isAsset;
        internal bool dontDestroy;
        internal Scene m_Scene;

        public int layer;

        public Transform transform { get; internal set; }

        public GameObject(string name) : this(name, new Type[0]) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            attach(transform);
            m_Scene = SceneManager.GetActiveScene();
            EngineHost.register(this);
            foreach (Type t in components)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        /// <summary>In the scene: not a loaded prefab asset and not destroyed. Only these get messages.</summary>
        internal bool inScene { get { return !isAsset && !destroyed; } }

        public bool activeSelf { get { return m_Active; } }

        public bool activeInHierarchy { get { return m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public Scene scene
        {
            get
            {
                GameObject root = transform.root.gameObject;
                return root.dontDestroy ? new Scene("DontDestroyOnLoad") : root.m_Scene;
            }
        }

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            bool was = activeInHierarchy;
            m_Active = value;
            if (!inScene) return;
            if (value && activeInHierarchy) EngineHost.activate(this);
            else if (!value && was) EngineHost.deactivate(this);
        }

        internal void attach(Component c)
        {
            c.m_GameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent r in componentType.GetCustomAttributes<RequireComponent>(true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            if (componentType == typeof(RectTransform)) return toRectTransform();
            var c = (Component)Activator.CreateInstance(componentType, true);
            Serialization.fillDefaults(c);
            attach(c);
            if (c is MonoBehaviour mb && inScene && activeInHierarchy)
            {
                EngineHost.awake(mb);
                EngineHost.enable(mb);
            }
            return c;
        }

        // Adding a RectTransform replaces the Transform, as in Unity.
        RectTransform toRectTransform()
        {
            if (transform is RectTransform rt) return rt;
            Transform old = transform;
            var rect = new RectTransform();
            rect.localPosition = old.localPosition;
            rect.localRotation = old.localRotation;
            rect.localScale = old.localScale;
            rect.m_Parent = old.m_Parent;
            if (old.m_Parent != null) old.m_Parent.children[old.m_Parent.children.IndexOf(old)] = rect;
            rect.children = old.children;
            foreach (Transform child in rect.children) child.m_Parent = rect;
            rect.m_GameObject = this;
            components[components.IndexOf(old)] = rect;
            old.destroyed = true;
            transform = rect;
            return rect;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
                if (c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        /// <summary>This object's own components and, depth first, those of its children that are active (all with includeInactive).</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            foreach (Component c in components)
                if (c is T t) list.Add(t);
            foreach (Transform child in transform.children)
                if (includeInactive || child.gameObject.m_Active) list.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            return list.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>Calls the method of that name on every MonoBehaviour of this object; how a host delivers collisions.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // By default, Unity's SendMessage requires a receiver and logs an error when no method
            // of that name exists; this stub silently does nothing then.
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb) EngineHost.send(mb, methodName, value);
        }
    }
}
