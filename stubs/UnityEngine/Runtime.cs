// Plain stand-in of the Unity engine/player, written for this project from the game's calls; not Unity's code.
// The player's services: simulated time, application and levels, screen, input, physics queries,
// caching, device info, coroutine yields and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using UnityHost;

namespace UnityEngine
{
    // Time advances by a fixed step each frame (UnityHost.Engine.FrameStep), so runs repeat.
    public static class Time
    {
        internal static float m_timeScale = 1f;
        public static float time { get { return (float)Engine.time; } }
        public static float deltaTime { get { return Engine.FrameStep * m_timeScale; } }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }
        public static float timeScale { get { return m_timeScale; } set { m_timeScale = Math.Max(0f, value); } }
    }

    public enum SystemLanguage { English, Korean }

    public static class Application
    {
        public static bool isEditor { get { return true; } }
        public static SystemLanguage systemLanguage { get { return Engine.Language; } }
        public static int loadedLevel { get { return Engine.loadedLevel; } }

        // Takes effect at the start of the next frame, as in Unity.
        public static void LoadLevel(int index) { Engine.levelQueue.Add(new KeyValuePair<int, bool>(index, false)); }
        public static void LoadLevelAdditive(int index) { Engine.levelQueue.Add(new KeyValuePair<int, bool>(index, true)); }
        public static void OpenURL(string url) { Engine.Log.WriteLine("OpenURL: " + url); }
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Screen
    {
        internal static int m_width = 960, m_height = 640;
        public static int width { get { return m_width; } }
        public static int height { get { return m_height; } }
        public static float dpi { get { return 160f; } }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public struct Touch
    {
        public TouchPhase phase { get; }
        public Vector2 position { get; }
        public Vector2 deltaPosition { get; }
        public float deltaTime { get; }
    }

    public enum KeyCode { Backspace = 8, Space = 32, Escape = 27, Q = 113, X = 120, UpArrow = 273, DownArrow = 274 }

    // No touches. The input is a tap or a drag made by UnityHost.Engine: a touch, which presses both
    // mouse buttons (the game's editor code reads the right one in its build and move modes), down on its first frame
    // and up after its last, the pointer over the touched object or where the drag has got to; and a key pressed by
    // UnityHost.Engine.Key, down on its frame; and the mouse wheel, turned by UnityHost.Engine.Wheel.
    public static class Input
    {
        public static Vector3 mousePosition
        {
            get
            {
                Camera cam = Camera.main;
                if (Engine.TapTarget() != null && cam != null) return cam.WorldToScreenPoint(Engine.Pointer());
                return new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
            }
        }
        public static bool GetMouseButtonDown(int button) { return button <= 1 && Engine.tapTarget != null && Engine.frameCount == Engine.tapFrame; }
        public static bool GetMouseButton(int button) { return button <= 1 && Engine.tapTarget != null && Engine.frameCount >= Engine.tapFrame && Engine.frameCount < Engine.tapUpFrame; }
        public static bool GetMouseButtonUp(int button) { return button <= 1 && Engine.tapTarget != null && Engine.frameCount == Engine.tapUpFrame; }
        public static bool GetKeyDown(KeyCode key) { return key == Engine.key && Engine.frameCount == Engine.keyFrame; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static float GetAxis(string axisName)
        {
            bool turning = Engine.frameCount >= Engine.wheelFrame && Engine.frameCount < Engine.wheelFrame + Engine.wheelFrames;
            return axisName == "Mouse ScrollWheel" && turning ? Engine.wheel : 0f;
        }
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
    }

    // Nothing is simulated: a ray meets only the object touched by UnityHost.Engine, during the touch: its collider,
    // or, when it has none, the first one in the nearest whole it belongs to (a building's art is touched through
    // the grid under it), as they were when the touch began, at the pointer. A collider is met while it is active and
    // enabled, if the mask holds its object's layer and the camera whose ray it is draws that layer (a UI camera's
    // ray meets no town building). A ray cast from a point (the game's only one keeps its town camera over the town's
    // ground) meets the nearest box collider on the mask's layers that it crosses, the box being its object's
    // position and scale (no rotation).
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            return Hit(ray.camera, layerMask, out hitInfo);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float nearest = distance;
            foreach (GameObject go in Engine.scene)
            {
                if (go.destroyed || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (Component c in go.components)
                {
                    BoxCollider box = c as BoxCollider;
                    float t;
                    if (box == null || box.destroyed || !box.enabled || !Crosses(origin, direction, go.transform.position,
                        Vector3.Scale(go.transform.lossyScale, box.size) * 0.5f, out t) || t > nearest) continue;
                    nearest = t;
                    hitInfo.m_collider = box;
                    hitInfo.m_point = origin + direction * t;
                }
            }
            return hitInfo.m_collider != null;
        }

        // Whether the ray crosses the axis-aligned box (centre, half extents), and at which distance (slab test).
        static bool Crosses(Vector3 o, Vector3 d, Vector3 centre, Vector3 half, out float t)
        {
            float near = 0f, far = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, cs = { centre.x, centre.y, centre.z }, hs = { Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z) };
            for (int i = 0; i < 3; i++)
            {
                float lo = cs[i] - hs[i], hi = cs[i] + hs[i];
                if (Math.Abs(ds[i]) < 1e-6f) { if (os[i] < lo || os[i] > hi) { t = 0f; return false; } continue; }
                float a = (lo - os[i]) / ds[i], b = (hi - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            t = near;
            return near <= far;
        }
        public static RaycastHit[] RaycastAll(Ray ray, float distance)
        {
            RaycastHit hit;
            return Hit(ray.camera, -1, out hit) ? new RaycastHit[] { hit } : new RaycastHit[0];
        }
        public static void IgnoreLayerCollision(int layer1, int layer2) { }

        static bool Hit(Camera camera, int layerMask, out RaycastHit hit)
        {
            hit = new RaycastHit();
            GameObject tapped = Engine.TapTarget();
            if (tapped == null) return false;
            foreach (Collider col in Engine.tapColliders)
            {
                int layer = 1 << col.m_gameObject.layer;
                if (col.destroyed || !col.enabled || !col.m_gameObject.activeInHierarchy) continue;
                if ((layerMask & layer) == 0 || (camera != null && (camera.cullingMask & layer) == 0)) continue;
                hit.m_collider = col;
                hit.m_point = Engine.Pointer();
                return true;
            }
            return false;
        }
    }

    // Remembers what LoadFromCacheOrDownload fetched.
    public static class Caching
    {
        internal static readonly HashSet<string> cached = new HashSet<string>();
        static long m_space = long.MaxValue;
        public static bool ready { get { return true; } }
        public static long maximumAvailableDiskSpace { get { return m_space; } set { m_space = value; } }
        public static bool CleanCache() { cached.Clear(); return true; }
        public static bool IsVersionCached(string url, int version) { return cached.Contains(url + "#" + version); }
    }

    public static class Handheld
    {
        public static void Vibrate() { }
    }

    public enum iPhoneGeneration { Unknown, iPhone3G, iPhone3GS, iPhone4, iPhone4S, iPhone5, iPad1Gen, iPad2Gen, iPad3Gen, iPadUnknown }

    public static class iPhone
    {
        public static iPhoneGeneration generation { get { return iPhoneGeneration.Unknown; } }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // A running coroutine (see Life.StartCoroutine): what it waits on, and whether it has ended.
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal System.Collections.IEnumerator routine;
        internal string methodName;
        internal bool done;
        internal object waitOn;
        internal int yieldFrame;
        internal double waitUntil;
        internal Coroutine() { }
    }

    // Kept in memory; UnityHost.Engine.SavePrefs/LoadPrefs write and read them to a file.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : 0f; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value ?? ""; }

        internal static void Save(string file)
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> kv in values)
            {
                string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string text = kv.Value is float ? ((float)kv.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString();
                lines.Add(kind + "\t" + Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(text));
            }
            File.WriteAllLines(file, lines);
        }

        internal static void Load(string file)
        {
            values.Clear();
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                string key = Uri.UnescapeDataString(p[1]), text = Uri.UnescapeDataString(p[2]);
                if (p[0] == "i") values[key] = int.Parse(text);
                else if (p[0] == "f") values[key] = float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
                else values[key] = text;
            }
        }
    }
}
