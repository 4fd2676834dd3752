// Stand-in for the Unity engine (UnityEngine.Transform, RectTransform): a plain replacement so the game scripts build and run without Unity; not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Hierarchy node. In this stand-in the hierarchy is translation only: world position = parent's
    /// world position + localPosition; rotation and scale are kept per object and not inherited.
    /// Enumerating it yields its children.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal readonly List<Transform> m_Children = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 position
        {
            get => m_Parent is null ? localPosition : m_Parent.position + localPosition;
            set => localPosition = m_Parent is null ? value : value - m_Parent.position;
        }

        public Transform parent
        {
            get => m_Parent;
            set => SetParent(value, true);
        }

        public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();

        public Vector3 up => rotation * Vector3.up;

        public void SetParent(Transform p) => SetParent(p, true);

        /// <summary>Null makes it a root of its scene. Awake / coroutine stops follow the new active state.</summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_Parent)) return;
            for (var t = p; t is object; t = t.m_Parent)
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("SetParent: '" + name + "' cannot become a child of itself or of its own child.");
                    return;
                }
            Vector3 world = position;
            bool asset = gameObject.IsAsset;
            if (m_Parent is object) m_Parent.m_Children.Remove(this);
            else EngineLoop.roots.Remove(gameObject);
            m_Parent = p;
            if (p is object) p.m_Children.Add(this);
            else
            {
                gameObject.m_AssetRoot = asset;
                if (!asset) EngineLoop.roots.Add(gameObject);
            }
            if (worldPositionStays) position = world;
            EngineLoop.Refresh();
        }

        public void Translate(Vector3 translation) => position += rotation * translation;

        public void Rotate(Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis(angle, axis);

        public void SetAsLastSibling()
        {
            if (m_Parent is object)
            {
                m_Parent.m_Children.Remove(this);
                m_Parent.m_Children.Add(this);
            }
            else if (EngineLoop.roots.Remove(gameObject)) EngineLoop.roots.Add(gameObject);
        }
    }

    public class RectTransform : Transform
    {
        internal RectTransform() { }

        public Vector2 sizeDelta { get; set; }
    }
}
