// Plain stand-in of the Unity engine/player, written for this project from the game's calls; not Unity's code.
// Components and assets. They hold the values the game sets; nothing is drawn, played or simulated.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityHost;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject == null ? null : m_gameObject.m_transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        internal override string GetName() { return m_gameObject == null ? base.GetName() : m_gameObject.name; }
        internal override void SetName(string value) { if (m_gameObject == null) base.SetName(value); else m_gameObject.name = value; }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return gameObject.GetComponentsInChildren<T>(includeInactive); }

        public Animation animation { get { return gameObject.animation; } }
        public Camera camera { get { return gameObject.GetComponent<Camera>(); } }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        public bool enabled
        {
            get { return m_enabled; }
            set { if (m_enabled == value) return; m_enabled = value; Life.Refresh(this); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Life.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return Life.StartCoroutine(this, methodName, null, false); }
        public Coroutine StartCoroutine(string methodName, object value) { return Life.StartCoroutine(this, methodName, value, true); }
        public void StopCoroutine(string methodName) { Life.StopCoroutines(this, methodName); }
        public void StopAllCoroutines() { Life.StopCoroutines(this, null); }
    }

    public sealed class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 m_localPosition;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;

        internal Transform() { }

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.PointToWorld(m_localPosition); }
            set { m_localPosition = m_parent == null ? value : m_parent.PointToLocal(value); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        internal Vector3 lossyScale
        {
            get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
        }

        Vector3 PointToWorld(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        Vector3 PointToLocal(Vector3 p)
        {
            Vector3 d = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
        }
        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        // Setting the parent keeps the world position, rotation and scale, as Unity does.
        public Transform parent
        {
            get { return m_parent; }
            set
            {
                Transform p = ReferenceEquals(value, null) || value.destroyed ? null : value;
                if (ReferenceEquals(p, m_parent)) return;
                for (Transform t = p; t != null; t = t.m_parent) if (ReferenceEquals(t, this)) return;
                if (p != null && p.m_gameObject.isAsset != m_gameObject.isAsset)
                {
                    Engine.Log.WriteLine("Setting the parent of a transform which resides in a prefab is disabled (" + name + ")");
                    return;
                }
                Vector3 wp = position, ws = lossyScale;
                Quaternion wr = rotation;
                if (m_parent != null) m_parent.children.Remove(this);
                m_parent = p;
                if (p != null) p.children.Add(this);
                position = wp;
                rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                m_localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
                Life.RefreshTree(m_gameObject);
            }
        }

        // Used by the engine: attach without keeping world values (copies, placeholder children).
        internal void AttachTo(Transform p)
        {
            if (m_parent != null) m_parent.children.Remove(this);
            m_parent = p;
            if (p != null) p.children.Add(this);
        }

        public int childCount { get { return children.Count; } }

        // A direct child by name ("a/b" walks down); a placeholder answers with a blank child.
        public Transform FindChild(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform found = null;
                foreach (Transform c in t.children)
                    if (!c.destroyed && c.name == part) { found = c; break; }
                if (found == null && t.m_gameObject.isPlaceholder)
                    found = Life.NewPlaceholder(part, t.m_gameObject, t.m_gameObject.fillDepth).transform;
                if (found == null) return null;
                t = found;
            }
            return t;
        }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
        public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    public class Camera : Behaviour
    {
        float m_orthographicSize = 1f;
        int m_cullingMask = -1;
        public float orthographicSize { get { return m_orthographicSize; } set { m_orthographicSize = value; } }
        public int cullingMask { get { return m_cullingMask; } set { m_cullingMask = value; } }

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.scene)
                {
                    if (go.destroyed || go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    foreach (Component c in go.components)
                        if (c is Camera && !c.destroyed && ((Camera)c).enabled) return (Camera)c;
                }
                return null;
            }
        }
        public static Camera mainCamera { get { return main; } }

        // A plain orthographic mapping: the camera's position is the screen centre,
        // orthographicSize world units span half the screen height.
        float PixelsPerUnit { get { return m_orthographicSize > 0f ? Screen.height / (2f * m_orthographicSize) : 1f; } }

        /// <summary>
        /// Every camera maps as orthographic through orthographicSize here. In Unity, a perspective
        /// camera projects through its field of view instead. Here the returned z is the depth
        /// along the camera's forward axis.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float k = PixelsPerUnit;
            return new Vector3(Screen.width / 2f + d.x * k, Screen.height / 2f + d.y * k, d.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float k = PixelsPerUnit;
            Vector3 local = new Vector3((position.x - Screen.width / 2f) / k, (position.y - Screen.height / 2f) / k, 0f);
            return new Ray(transform.position + transform.rotation * local, transform.rotation * Vector3.forward, this);
        }
    }

    public sealed class AnimationState
    {
        float m_speed = 1f;
        public float speed { get { return m_speed; } set { m_speed = value; } }
    }

    // Play records the clip asked for; nothing runs, so nothing is ever playing.
    // Its states are the clips asked for so far.
    public class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
        internal string lastPlayed;

        /// <summary>
        /// Play always returns true and only records the name, even for a clip the component
        /// doesn't hold. In Unity, Play returns false when the animation can't be found. Nothing
        /// plays in either Play overload.
        /// </summary>
        public bool Play() { lastPlayed = ""; return true; }
        public bool Play(string animation) { lastPlayed = animation; State(animation); return true; }
        public IEnumerator GetEnumerator() { return new List<AnimationState>(m_states.Values).GetEnumerator(); }
        public void Stop() { }

        internal AnimationState State(string name)
        {
            AnimationState s;
            if (!m_states.TryGetValue(name, out s)) m_states[name] = s = new AnimationState();
            return s;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        AudioClip m_clip;
        bool m_playing, m_loop, m_playOnAwake = true;
        float m_volume = 1f;
        public AudioClip clip { get { return m_clip; } set { m_clip = value; } }
        public bool loop { get { return m_loop; } set { m_loop = value; } }
        public bool playOnAwake { get { return m_playOnAwake; } set { m_playOnAwake = value; } }
        public float volume { get { return m_volume; } set { m_volume = Mathf.Clamp(value, 0f, 1f); } }
        public bool isPlaying { get { return m_playing; } }
        /// <summary>
        /// isPlaying turns true for any set clip and stays true until Stop. In Unity, it turns
        /// false once a non-looping clip has ended. No sound is made.
        /// </summary>
        public void Play() { m_playing = m_clip != null; }
        /// <summary>
        /// Nothing sounds here, where Unity plays the clip once alongside the source's own clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
        public void Stop() { m_playing = false; }
    }

    public class Collider : Component
    {
        bool m_enabled = true;
        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
    }

    public class BoxCollider : Collider
    {
        Vector3 m_size = Vector3.one;
        public Vector3 size { get { return m_size; } set { m_size = value; } }
    }

    public enum CollisionFlags { None = 0 }

    // Nothing blocks a move: the object goes where it is sent.
    public class CharacterController : Collider
    {
        /// <summary>
        /// Always reports None, where Unity's flags tell which sides of the controller touched
        /// something during the move.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            transform.position = transform.position + motion;
            return CollisionFlags.None;
        }
    }

    public class Renderer : Component
    {
        Material m_material;
        public Material material
        {
            get { if (m_material == null) m_material = new Material((Shader)null); return m_material; }
            set { m_material = value; }
        }
        /// <summary>
        /// Always false, where Unity reports true while any camera renders the object.
        /// </summary>
        public bool isVisible { get { return false; } }
    }

    public class GUIText : Behaviour
    {
        Material m_material;
        string m_text = "";
        public Material material { get { return m_material; } set { m_material = value; } }
        public string text { get { return m_text; } set { m_text = value; } }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();
        public static Shader Find(string name)
        {
            Shader s;
            // Any name gives a shader, cached so that one name always returns the same object. In
            // Unity, a shader that isn't found gives null.
            if (!known.TryGetValue(name, out s)) { s = new Shader(); s.name = name; known[name] = s; }
            return s;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();
        Color m_color = Color.white;
        Shader m_shader;
        int m_renderQueue = 3000;

        public Material(Shader shader) { m_shader = shader; }

        public Color color { get { return m_color; } set { m_color = value; } }
        public Shader shader { get { return m_shader; } set { m_shader = value; } }
        public int renderQueue { get { return m_renderQueue; } set { m_renderQueue = value; } }
        public void SetTexture(string propertyName, Texture texture) { m_textures[propertyName] = texture; }
    }

    public class Texture : Object
    {
        internal int m_width, m_height;
        float m_mipMapBias;
        public int width { get { return m_width; } set { m_width = value; } }
        public int height { get { return m_height; } set { m_height = value; } }
        public float mipMapBias { get { return m_mipMapBias; } set { m_mipMapBias = value; } }
    }

    public class Texture2D : Texture
    {
        Color32[] m_pixels;
        public Texture2D(int width, int height)
        {
            m_width = width;
            m_height = height;
            m_pixels = new Color32[Math.Max(0, width * height)];
        }
        public Color32[] GetPixels32() { return (Color32[])m_pixels.Clone(); }
        public void SetPixels32(Color32[] colors) { if (colors != null) m_pixels = (Color32[])colors.Clone(); }
        public void Apply() { }
    }

    public class TextAsset : Object
    {
        internal string m_text = "";
        public string text { get { return m_text; } }
    }

    // A bundle downloaded by WWW: a zip archive of text files (the game-server stand-in's CDN makes them),
    // each loading as a TextAsset under its name without extension; its other assets were not shipped,
    // so it hands out blanks for them (as Resources does).
    public class AssetBundle : Object
    {
        readonly Dictionary<string, Object> m_loaded = new Dictionary<string, Object>();
        readonly Dictionary<string, string> m_texts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        internal AssetBundle(byte[] bytes)
        {
            using (System.IO.Compression.ZipArchive zip = new System.IO.Compression.ZipArchive(new System.IO.MemoryStream(bytes)))
                foreach (System.IO.Compression.ZipArchiveEntry e in zip.Entries)
                    using (System.IO.StreamReader r = new System.IO.StreamReader(e.Open(), System.Text.Encoding.UTF8))
                        m_texts[System.IO.Path.GetFileNameWithoutExtension(e.Name)] = r.ReadToEnd();
        }

        public Object Load(string name, Type type)
        {
            string key = name + "|" + type, text;
            Object o;
            if (m_loaded.TryGetValue(key, out o)) return o;
            // A name the bundle lacks goes to Resources.Blank instead of giving the null that
            // Unity's AssetBundle.Load returns for a missing asset.
            if (type.IsAssignableFrom(typeof(TextAsset)) && m_texts.TryGetValue(name, out text)) o = new TextAsset { m_text = text, name = name };
            else o = Resources.Blank(name, type);
            return m_loaded[key] = o;
        }
    }
}
