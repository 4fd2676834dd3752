// Stand-in for the Unity engine (UnityEngine.GameObject): a plain replacement so the game scripts build and run without Unity; not the real engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An object of the loaded scene, or (through <see cref="Prefab"/>) an asset that belongs to no
    /// scene. Its transform is always a RectTransform in this stand-in.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_Active = true;
        internal bool m_AssetRoot;

        /// <summary>Created active, as a root of the loaded scene.</summary>
        public GameObject(string name) : this(name, null, false) { }

        internal GameObject(string name, Transform parent, bool asset)
        {
            this.name = name;
            m_AssetRoot = asset;
            transform = new RectTransform();
            EngineLoop.Attach(this, transform);
            if (parent is object)
            {
                transform.m_Parent = parent;
                parent.m_Children.Add(transform);
            }
            else if (!asset) EngineLoop.roots.Add(this);
        }

        /// <summary>
        /// Stand-in's own: an asset object in no scene. It is never awoken, started or updated, never
        /// destroyed by a scene load and found by no FindObjectsOfType; children parented to it are
        /// assets too. Instantiate copies it into the loaded scene.
        /// </summary>
        public static GameObject Prefab(string name) => new GameObject(name, null, true);

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => m_Active;
        public bool activeInHierarchy =>
            m_Active && (transform.m_Parent is null || transform.m_Parent.gameObject.activeInHierarchy);

        internal bool IsAsset
        {
            get
            {
                var t = transform;
                while (t.m_Parent is object) t = t.m_Parent;
                return t.gameObject.m_AssetRoot;
            }
        }

        /// <summary>In the loaded scene, not destroyed and active in hierarchy: what the engine loop runs.</summary>
        internal bool Live => !m_Destroyed && !IsAsset && activeInHierarchy;

        public void SetActive(bool value)
        {
            if (m_Active == value || m_Destroyed) return;
            m_Active = value;
            EngineLoop.Refresh();
        }

        /// <summary>First component assignable to T (T may be an interface); null if none.</summary>
        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t) return t;
            return default;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (var c in components)
                if (c is T t) found.Add(t);
            return found.ToArray();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Awake runs at once if the object is active in the loaded scene (deferred during a scene build).</summary>
        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            EngineLoop.Attach(this, c);
            EngineLoop.Refresh();
            return c;
        }
    }
}
