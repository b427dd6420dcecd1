// Stand-in for the Unity engine: the base object, with the engine's null-equality for destroyed
// objects, Instantiate (a copy of the hierarchy whose inner references point at the copies) and
// Destroy.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool m_Destroyed;
        [NonSerialized] string m_Name;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Gives the bare name; Unity's ToString appends the type in parentheses.
        /// </summary>
        public override string ToString() { return name; }

        /// <summary>
        /// Destruction is immediate here and OnDestroy is never sent, so the object reads as null
        /// at once; Unity delays it to the end of the current frame and calls OnDestroy.
        /// </summary>
        public static void Destroy(Object obj)
        {
            var go = obj as GameObject;
            if (go != null)
            {
                go.SetActive(false);
                foreach (Transform child in go.transform.Children()) Destroy(child.gameObject);
                go.transform.SetParent(null);
                foreach (var c in go.m_Components) c.m_Destroyed = true;
                Engine.s_Objects.Remove(go);
            }
            if (obj != null) obj.m_Destroyed = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in Engine.s_Objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.m_Components)
                    if (c is T) return (T)(Object)c;
            }
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            var comp = original as Component;
            var source = comp != null ? comp.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<object, object>();
            var clone = CloneTree(source, null, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            clone.transform.position = source.transform.position;
            clone.transform.rotation = source.transform.rotation;
            clone.SetActive(source.activeSelf);
            return comp != null ? (T)map[comp] : (T)(Object)clone;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name);
            go.m_ActiveSelf = false;
            map[source] = go;
            map[source.transform] = go.transform;
            go.tag = source.tag;
            go.layer = source.layer;
            var st = source.transform;
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = st.localPosition;
            go.transform.localRotation = st.localRotation;
            go.transform.localScale = st.localScale;
            foreach (var c in source.m_Components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.Children()) CloneTree(child.gameObject, go.transform, map);
            if (parent != null) go.m_ActiveSelf = source.activeSelf;
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            // All instance fields without [NonSerialized] are copied, private ones included; Unity
            // copies only public or [SerializeField] fields, leaving other private fields at their
            // initial values.
            for (var t = from.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        f.SetValue(to, Map(f.GetValue(from), map));
        }

        static object Map(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
            object mapped;
            if (map.TryGetValue(value, out mapped)) return mapped;
            if (value is Object) return value;
            if (value is UnityEventBase) return Activator.CreateInstance(value.GetType());
            var array = value as Array;
            if (array != null)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Map(array.GetValue(i), map), i);
                return copy;
            }
            if (value.GetType().IsClass && value.GetType().IsDefined(typeof(SerializableAttribute), false))
            {
                var copy = Activator.CreateInstance(value.GetType(), true);
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }
    }
}
