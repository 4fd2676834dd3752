// Stand-in for the Unity engine (UnityEngine.Object): a plain replacement so the game scripts build and run without Unity; not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>Base of every engine object. As in Unity, a destroyed object compares equal to null.</summary>
    public class Object
    {
        string m_Name;
        [NonSerialized] internal bool m_Destroyed;

        /// <summary>For a component this is its GameObject's name.</summary>
        public string name
        {
            get { return this is Component c ? c.gameObject?.name : m_Name; }
            set { if (this is Component c) c.gameObject.name = value; else m_Name = value; }
        }

        static bool IsNull(Object o) => o is null || o.m_Destroyed;

        public static bool operator ==(Object a, Object b) =>
            IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

        /// <summary>
        /// For a GameObject or a Component, copies the whole GameObject tree into the loaded scene
        /// (root named "...(Clone)") and returns the copy matching the original.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(source, null, map);
            root.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
            EngineLoop.Refresh();
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, parent, false) { m_Active = source.m_Active };
            var from = (RectTransform)source.transform;
            var to = (RectTransform)copy.transform;
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.rotation = from.rotation;
            to.sizeDelta = from.sizeDelta;
            map[source] = copy;
            map[from] = to;
            foreach (var c in source.components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                EngineLoop.Attach(copy, n);
                map[c] = n;
            }
            foreach (var child in from.m_Children) CloneTree(child.gameObject, to, map);
            return copy;
        }

        /// <summary>Copies every instance field not marked [NonSerialized], across the class hierarchy.</summary>
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = from.GetType(); t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(all))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out var copy) ? copy : o;
                case Delegate _:
                    return null;
                case Events.UnityEventBase e:
                    return Activator.CreateInstance(e.GetType(), true);
                case Array a when a.Rank == 1:
                    var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) array.SetValue(Remap(a.GetValue(i), map), i);
                    return array;
                case IList l when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var list = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in l) list.Add(Remap(item, map));
                    return list;
                default:
                    return value;
            }
        }

        /// <summary>Takes effect at the end of the frame in progress, or of the next frame if none runs.</summary>
        public static void Destroy(Object obj)
        {
            if (obj) EngineLoop.pendingDestroy.Add(obj);
        }

        /// <summary>Components (enabled or not) active in the loaded scene, in creation order.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (var c in EngineLoop.all)
            {
                if (!c.gameObject.Live) continue;
                if (c is T t) found.Add(t);
            }
            return found.ToArray();
        }
    }
}
