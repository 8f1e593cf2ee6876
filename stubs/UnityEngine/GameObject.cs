// Plain stand-in of the Unity engine/player, written for this project from the game's calls; not Unity's code.
// GameObject: name, tag, layer, active state and the components it holds.
using System;
using System.Collections.Generic;
using UnityHost;

namespace UnityEngine
{
    // Whether a message without a receiver is an error; here it never is.
    public enum SendMessageOptions { DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly Transform m_transform;
        internal bool m_activeSelf = true;
        internal bool isAsset;        // a prefab loaded from Resources: not in the scene, no life cycle
        internal bool isPlaceholder;  // blank content that was never shipped (see Life.Fill)
        internal bool dontDestroy;
        internal int fillDepth;       // how many placeholder fills led to this object
        string m_tag = "Untagged";
        int m_layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            m_transform = new Transform();
            Attach(m_transform);
            if (!asset) Engine.scene.Add(this);
        }

        internal void Attach(Component c)
        {
            c.m_gameObject = this;
            components.Add(c);
            if (!isAsset && c is MonoBehaviour) Engine.behaviours.Add((MonoBehaviour)c);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_transform; } }
        /// <summary>
        /// Any string is taken as a tag here, unlike Unity, which throws when a tag is set that
        /// isn't defined in the project.
        /// </summary>
        public string tag { get { return m_tag; } set { m_tag = value; } }
        public int layer { get { return m_layer; } set { m_layer = value; } }

        public bool activeSelf { get { return m_activeSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_transform; t != null; t = t.m_parent)
                    if (!t.m_gameObject.m_activeSelf) return false;
                return true;
            }
        }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            m_activeSelf = value;
            Life.RefreshTree(this);
        }

        public void SetActiveRecursively(bool state)
        {
            foreach (GameObject go in Life.Tree(this)) go.m_activeSelf = state;
            Life.RefreshTree(this);
        }

        public Component AddComponent(Type componentType) { return Life.Add(this, componentType); }
        public Component AddComponent(string className) { return Life.Add(this, Life.FindClass(className)); }
        public T AddComponent<T>() where T : Component { return (T)Life.Add(this, typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            // A placeholder object hands out a blank component from Life.Blank where Unity would
            // return null.
            return isPlaceholder ? Life.Blank(this, type) : null;
        }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public T[] GetComponents<T>() where T : Component
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
                if (!c.destroyed && c is T) list.Add((T)c);
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            List<T> list = new List<T>();
            foreach (GameObject go in Life.Tree(this))
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (!c.destroyed && c is T) list.Add((T)c);
            }
            return list.ToArray();
        }

        public Animation animation { get { return GetComponent<Animation>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public void SendMessage(string methodName) { Life.Send(this, methodName, null, false); }
        public void SendMessage(string methodName, object value) { Life.Send(this, methodName, value, true); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Life.Send(this, methodName, value, true); }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            // A tag nobody defined just gives an empty array here, unlike Unity, which throws for
            // an undefined tag.
            foreach (GameObject go in Engine.scene)
                if (!go.destroyed && go.m_tag == tag && go.activeInHierarchy) list.Add(go);
            return list.ToArray();
        }
    }
}
