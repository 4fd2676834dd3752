// Stand-in for the Unity engine (UnityEngine.EventSystems): a plain replacement so the game scripts build and run without Unity; not the real engine. Pointer events are sent by code through ExecuteEvents; there is no input or raycasting.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData { }

    /// <summary>Base of the UI components.</summary>
    public abstract class UIBehaviour : MonoBehaviour { }

    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } =
            (handler, data) => handler.OnPointerDown(data as PointerEventData);
        public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } =
            (handler, data) => handler.OnPointerUp(data as PointerEventData);
        public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } =
            (handler, data) => handler.OnPointerClick(data as PointerEventData);

        /// <summary>
        /// Calls functor on every component of target implementing T, skipping behaviours that are
        /// not active and enabled (as Unity does). Exceptions are caught, printed and recorded in
        /// EngineLoop.errors. Returns whether any component handled the event.
        /// </summary>
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor)
            where T : IEventSystemHandler
        {
            if (target == null) return false;
            var handlers = new List<T>();
            foreach (var c in target.components.ToArray())
                if (c is T handler && (!(c is Behaviour b) || b.isActiveAndEnabled)) handlers.Add(handler);
            foreach (var handler in handlers)
            {
                try { functor(handler, eventData); }
                catch (Exception e) { EngineLoop.Report(e); }
            }
            return handlers.Count > 0;
        }
    }
}
