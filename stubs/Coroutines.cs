// Stand-in for the Unity engine (UnityEngine coroutine types): a plain replacement so the game scripts build and run without Unity; not the real engine.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    /// <summary>Resumes the coroutine once that much scaled time has passed (never while timeScale is 0).</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    /// <summary>Handle of a running coroutine; the engine loop steps it once per frame after the Updates.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string name;
        internal int lastFrame;
        internal bool done;
        internal bool waiting;
        internal float wait;
        internal double elapsed;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            this.owner = owner;
            this.routine = routine;
            this.name = name;
        }
    }
}
