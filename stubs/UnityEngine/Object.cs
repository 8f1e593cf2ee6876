// Plain stand-in of the Unity engine/player, written for this project from the game's calls; not Unity's code.
// Object: the base of everything the engine holds; a destroyed object compares equal to null.
using System;
using System.Collections.Generic;
using UnityHost;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string m_name = "";

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }
        internal virtual string GetName() { return m_name; }
        internal virtual void SetName(string value) { m_name = value ?? ""; }

        static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool deadA = Dead(a), deadB = Dead(b);
            if (deadA || deadB) return deadA && deadB;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }

        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Life.Instantiate(original, position, rotation);
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!Dead(obj)) Engine.destroyQueue.Add(new KeyValuePair<Object, double>(obj, Engine.time + t)); }
        public static void DestroyImmediate(Object obj) { Life.DestroyNow(obj); }

        /// <summary>
        /// There is no root check here: this stub marks whichever GameObject the target is or sits
        /// on, whereas Unity keeps only root objects, or components on them, and warns otherwise.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).gameObject;
            if (go != null) go.dontDestroy = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Find(type)) return o;
            return null;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return new List<Object>(Find(type)).ToArray();
        }

        // Objects of that type on the active objects of the scene (assets are not found), in creation order.
        static IEnumerable<Object> Find(Type type)
        {
            List<GameObject> scene = Engine.scene;
            for (int i = 0; i < scene.Count; i++)
            {
                GameObject go = scene[i];
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) { yield return go; continue; }
                for (int j = 0; j < go.components.Count; j++)
                    if (!go.components[j].destroyed && type.IsInstanceOfType(go.components[j])) yield return go.components[j];
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type m_Type0;
        /// <summary>
        /// Only the one-type constructor exists in this stub, while Unity's attribute can also take
        /// two or three types.
        /// </summary>
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
