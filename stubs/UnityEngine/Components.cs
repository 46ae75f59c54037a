// Stand-in for the Unity engine: Canvas, CanvasGroup, Animator, Camera, Sprite and textures (nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    /// <summary>Only remembers its bool parameters and the last state played.</summary>
    public class Animator : Behaviour
    {
        private Dictionary<string, bool> m_Bools;
        private string m_State;

        public void SetBool(string name, bool value)
        {
            if (m_Bools == null) m_Bools = new Dictionary<string, bool>();
            m_Bools[name] = value;
        }

        public bool GetBool(string name) =>
            m_Bools != null && name != null && m_Bools.TryGetValue(name, out bool value) && value;

        public void Play(string stateName) { m_State = stateName; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(m_State);
    }

    public struct AnimatorStateInfo
    {
        private readonly string m_State;

        internal AnimatorStateInfo(string state) { m_State = state; }

        /// <summary>True for the state last played, by its name or as "Base Layer.name".</summary>
        public bool IsName(string name) =>
            m_State != null && name != null && (name == m_State || name == "Base Layer." + m_State);
    }

    public class Camera : Behaviour
    {
        private static Camera s_Main;

        /// <summary>One camera, attached to no object, made on first use.</summary>
        public static Camera main
        {
            get
            {
                // Not attached to any object (so it has no name: a component's name is its object's).
                if (s_Main == null) s_Main = new Camera();
                return s_Main;
            }
        }

        /// <summary>Screen and world coordinates are the same here.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class Sprite : Object
    {
        public Texture2D texture;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite sprite = new Sprite();
            sprite.texture = texture;
            sprite.name = texture != null ? texture.name : "";
            return sprite;
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        private static Texture2D s_White;

        // No pixels are kept: nothing is ever drawn.
        public Texture2D(int width, int height) { }

        // For reflection-based creation only.
        private Texture2D() { }

        public static Texture2D whiteTexture
        {
            get
            {
                if (s_White == null)
                {
                    s_White = new Texture2D(4, 4);
                    s_White.name = "UnityWhite";
                }
                return s_White;
            }
        }
    }
}
