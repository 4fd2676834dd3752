// Stand-in for the Unity engine (UnityEngine.Events): a plain replacement so the game scripts build and run without Unity; not the real engine.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Holds runtime listeners only (Instantiate gives a copy a fresh, empty event, as Unity drops runtime listeners).</summary>
    public abstract class UnityEventBase
    {
        private protected readonly List<Delegate> m_Calls = new List<Delegate>();

    }

    /// <summary>Invoke calls a snapshot of the listeners, in the order they were added.</summary>
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => m_Calls.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in m_Calls.ToArray()) call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => m_Calls.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in m_Calls.ToArray()) call(arg0);
        }
    }
}
