// Stand-in for the Unity engine (UnityEngine components and assets): a plain replacement so the game scripts build and run without Unity; not the real engine.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.transform;
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();

        internal bool Live => !m_Destroyed && m_GameObject is object && m_GameObject.Live;
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public bool isActiveAndEnabled => m_Enabled && Live;
    }

    /// <summary>
    /// Script base. The engine loop finds Awake, Start and Update by reflection (parameterless
    /// instance methods of any visibility, the most derived one).
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_Awoken;
        [NonSerialized] internal bool m_Started;
        [NonSerialized] internal bool m_Queued;

        /// <summary>Runs the routine at once up to its first yield; null (and an error) if the object is inactive.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine, null);

        /// <summary>Starts the parameterless method of that name (any visibility) returning IEnumerator.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            var method = EngineLoop.FindMethod(GetType(), methodName);
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return EngineLoop.StartCoroutine(this, (IEnumerator)method.Invoke(this, null), methodName);
        }

        /// <summary>Stops every coroutine this behaviour started by that name.</summary>
        public void StopCoroutine(string methodName)
        {
            foreach (var c in EngineLoop.coroutines)
                if (ReferenceEquals(c.owner, this) && c.name == methodName) c.done = true;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
    }

    public class Collider : Component
    {
        public bool isTrigger { get; set; }
    }

    /// <summary>Blank placeholder image asset.</summary>
    public class Sprite : Object { }

    /// <summary>Takes colours and renders nothing.</summary>
    public class Material : Object
    {
        public void SetColor(string property, Color color) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}
