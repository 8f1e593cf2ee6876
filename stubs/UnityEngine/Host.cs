// Plain stand-in of the Unity engine/player, written for this project; not Unity's code.
// UnityHost.Engine: the player's side of the stand-in, for the Player program and the tests. It runs
// frames in Unity's order, loads the levels from the table it is given, and makes taps and
// mouse-wheel turns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityHost
{
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        internal static readonly List<KeyValuePair<int, bool>> levelQueue = new List<KeyValuePair<int, bool>>();
        internal static readonly List<WWW> pendingWWW = new List<WWW>();
        internal static double time, realtime;
        internal static int frameCount, loadedLevel;
        internal static GameObject tapTarget;
        internal static List<Collider> tapColliders = new List<Collider>();
        internal static int tapFrame = -10, tapUpFrame = -9;
        internal static Vector3 dragFrom, dragTo;
        internal static KeyCode key;
        internal static int keyFrame = -10;
        internal static int wheelFrame = -10, wheelFrames;
        internal static float wheel;

        /// <summary>Game time of one frame, before Time.timeScale (default 1/30 s).</summary>
        public static float FrameStep = 1f / 30f;
        /// <summary>Level number to the component types its scene holds, in order.</summary>
        public static Dictionary<int, Type[]> Levels = new Dictionary<int, Type[]>();
        /// <summary>Called with the level number once a level's objects are made and their inspector fields
        /// filled, before their Awake: the place to set further inspector values.</summary>
        public static event Action<int> LevelLoaded;
        public static TextWriter Log = Console.Out;
        /// <summary>Every exception thrown by a life-cycle method, coroutine step or message.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static bool QuitRequested;
        public static SystemLanguage Language = SystemLanguage.English;
        /// <summary>Directories searched for folders named "Resources".</summary>
        public static List<string> ResourceRoots = DefaultResourceRoots();
        public static string PrefsFile = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        public static int FrameCount { get { return frameCount; } }

        public static void SetLevels(IDictionary<int, Type[]> levels) { Levels = new Dictionary<int, Type[]>(levels); }
        public static void SetScreen(int width, int height) { Screen.m_width = width; Screen.m_height = height; }

        /// <summary>One frame: level load, WWW answers, Start, Update, coroutines, LateUpdate, destroys, time.</summary>
        public static void Frame()
        {
            if (levelQueue.Count > 0)
            {
                KeyValuePair<int, bool>[] loads = levelQueue.ToArray();
                levelQueue.Clear();
                foreach (KeyValuePair<int, bool> l in loads) LoadLevelNow(l.Key, l.Value);
            }

            foreach (WWW w in pendingWWW.ToArray()) w.Complete();
            pendingWWW.RemoveAll(w => w.isDone);

            for (int pass = 0; pass < 16; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour b in behaviours.ToArray())
                {
                    if (!b.live || b.started || b.destroyed) continue;
                    any = true;
                    b.started = true;
                    IEnumerator routine = Life.Call(b, "Start") as IEnumerator;
                    if (routine != null) Life.StartCoroutine(b, routine, "Start");
                }
                if (!any) break;
            }

            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.live && b.started && !b.destroyed) Life.Call(b, "Update");

            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && Life.Ready(co)) Life.Step(co);

            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.live && b.started && !b.destroyed) Life.Call(b, "LateUpdate");

            for (int pass = 0; pass < 16; pass++)
            {
                List<KeyValuePair<Object, double>> due = destroyQueue.FindAll(d => d.Value <= time + 1e-6);
                if (due.Count == 0) break;
                destroyQueue.RemoveAll(d => d.Value <= time + 1e-6);
                foreach (KeyValuePair<Object, double> d in due) Life.DestroyNow(d.Key);
            }
            Compact();

            frameCount++;
            time += FrameStep * Time.timeScale;
            realtime += FrameStep;
        }

        /// <summary>Runs frames for that many seconds of frame steps (unscaled); stops early on Application.Quit.</summary>
        public static void Run(float seconds)
        {
            int n = Math.Max(1, (int)Math.Round(seconds / FrameStep));
            for (int i = 0; i < n && !QuitRequested; i++) Frame();
        }

        static void Compact()
        {
            scene.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            coroutines.RemoveAll(c => c.done);
        }

        static void LoadLevelNow(int level, bool additive)
        {
            Type[] types;
            if (!Levels.TryGetValue(level, out types))
            {
                Log.WriteLine("Level '" + level + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            if (!additive)
            {
                foreach (GameObject go in scene.ToArray())
                    if (!go.destroyed && go.m_transform.m_parent == null && !go.dontDestroy) Life.DestroyNow(go);
                Compact();
                loadedLevel = level;
            }
            if (!additive || Camera.main == null)
            {
                GameObject cam = Life.NewPlaceholder("Main Camera", null, 0);
                cam.tag = "MainCamera";
                Life.Add(cam, typeof(Camera));
            }
            // As a scene loads: every object is made first, then the inspector fields are set, then Awake.
            List<Component> made = new List<Component>();
            Life.suspend++;
            try
            {
                foreach (Type t in types)
                {
                    if (t == null || !typeof(Component).IsAssignableFrom(t)) { Log.WriteLine("Level " + level + ": not a component: " + t); continue; }
                    Component c = Life.Add(Life.NewPlaceholder(t.Name, null, 0), t, false);
                    if (c != null) made.Add(c);
                }
            }
            finally { Life.suspend--; }
            foreach (Component c in made) Life.Fill(c);
            if (LevelLoaded != null)
            {
                try { LevelLoaded(level); }
                catch (Exception e) { Report(e); }
            }
            foreach (Component c in made) if (!c.destroyed) Life.RefreshTree(c.gameObject);
        }

        /// <summary>What NGUI's camera sends to a touched UI object (OnPress(true), OnPress(false), OnClick);
        /// in the next frame the mouse button goes down on it, then up, and rays hit its collider.</summary>
        public static void Tap(GameObject target)
        {
            if (target == null) return;
            Touch(target, target.transform.position, 1);
            Life.Send(target, "OnClick", null, false);
        }

        /// <summary>A drag: the mouse button goes down on the target in the next frame and stays down while the pointer
        /// moves, frame by frame, to the world point to (rays meet the target there), then goes up.</summary>
        public static void Drag(GameObject target, Vector3 to, int frames = 10)
        {
            if (target == null) return;
            Touch(target, to, Math.Max(1, frames));
        }

        static void Touch(GameObject target, Vector3 to, int frames)
        {
            tapColliders = Colliders(target);
            if (tapColliders.Count == 0) tapColliders.Add(target.AddComponent<BoxCollider>());
            Life.Send(target, "OnPress", true, true);
            Life.Send(target, "OnPress", false, true);
            tapTarget = target;
            tapFrame = frameCount;
            tapUpFrame = frameCount + frames;
            dragFrom = target.transform.position;
            dragTo = to;
        }

        /// <summary>A key pressed: Input.GetKeyDown(key) is true in the next frame.</summary>
        public static void Key(KeyCode pressed)
        {
            key = pressed;
            keyFrame = frameCount;
        }

        /// <summary>The mouse wheel turned that many notches, one a frame from the next (forward: notches > 0).</summary>
        public static void Wheel(int notches)
        {
            wheel = notches > 0 ? 0.1f : -0.1f;
            wheelFrame = frameCount;
            wheelFrames = Math.Abs(notches);
        }

        internal static GameObject TapTarget()
        {
            if (tapTarget == null || frameCount < tapFrame || frameCount > tapUpFrame || !tapTarget.activeInHierarchy) return null;
            return tapTarget;
        }

        // Where the pointer is: from the touched object to the drag's end, there on its last frame down and after.
        internal static Vector3 Pointer()
        {
            float k = tapUpFrame - tapFrame <= 1 ? 1f : Math.Min(1f, (frameCount - tapFrame) / (float)(tapUpFrame - tapFrame - 1));
            return dragFrom + (dragTo - dragFrom) * k;
        }

        // The colliders a touch on the object meets (those active as it begins): its own, else those in the nearest
        // whole it belongs to (its children, else its parent's, ...).
        static List<Collider> Colliders(GameObject target)
        {
            List<Collider> found = new List<Collider>();
            AddColliders(target, found);
            for (Transform t = target.transform; t != null && found.Count == 0; t = t.m_parent)
                foreach (GameObject go in Life.Tree(t.m_gameObject)) AddColliders(go, found);
            return found;
        }

        static void AddColliders(GameObject go, List<Collider> found)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components)
                if (c is Collider && !c.destroyed && ((Collider)c).enabled) found.Add((Collider)c);
        }

        /// <summary>The newest active scene object of that name, else the newest holding a component of that type name.</summary>
        public static GameObject FindActive(string nameOrTypeName)
        {
            GameObject byName = null, byType = null;
            foreach (GameObject go in scene)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (go.name == nameOrTypeName) byName = go;
                foreach (Component c in go.components)
                    if (!c.destroyed && c.GetType().Name == nameOrTypeName) byType = go;
            }
            return byName ?? byType;
        }

        /// <summary>Every object in the scene (active or not), oldest first.</summary>
        public static GameObject[] AllObjects { get { return scene.FindAll(g => !g.destroyed).ToArray(); } }

        /// <summary>A blank placeholder object in the current level holding a component of that type;
        /// inspector (if given) sets the component's inspector values before its Awake.</summary>
        public static GameObject MakePlaceholder(string name, Type component, Action<Component> inspector = null)
        {
            GameObject go = Life.NewPlaceholder(name, null, 0);
            if (component == null) return go;
            Component c;
            Life.suspend++;
            try { c = Life.Add(go, component, false); }
            finally { Life.suspend--; }
            if (c == null) return go;
            Life.Fill(c);
            if (inspector != null)
            {
                try { inspector(c); }
                catch (Exception e) { Report(e); }
            }
            Life.RefreshTree(go);
            return go;
        }

        public static void SavePrefs() { PlayerPrefs.Save(PrefsFile); }
        public static void LoadPrefs() { PlayerPrefs.Load(PrefsFile); }

        /// <summary>The app goes to the background for that many seconds and comes back: every script gets
        /// OnApplicationPause(true), the real-time clock moves on (no frames run meanwhile), then OnApplicationPause(false).</summary>
        public static void Pause(float seconds)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.destroyed && b.awoken) Life.Send(b, "OnApplicationPause", true);
            realtime += seconds;
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.destroyed && b.awoken) Life.Send(b, "OnApplicationPause", false);
        }

        /// <summary>The end of the run: OnApplicationQuit to every script, then everything is destroyed.</summary>
        public static void Shutdown()
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.destroyed && b.awoken) Life.Call(b, "OnApplicationQuit");
            foreach (GameObject go in scene.ToArray())
                if (!go.destroyed && go.m_transform.m_parent == null) Life.DestroyNow(go);
            Compact();
        }

        /// <summary>For tests: forget everything (no messages are sent), as at start-up.</summary>
        public static void Reset()
        {
            foreach (GameObject go in scene)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            foreach (WWW w in pendingWWW.ToArray()) w.Dispose();
            scene.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            levelQueue.Clear();
            pendingWWW.Clear();
            PlayerPrefs.values.Clear();
            Resources.Clear();
            Caching.cached.Clear();
            Exceptions.Clear();
            Levels = new Dictionary<int, Type[]>();
            LevelLoaded = null;
            time = realtime = 0;
            frameCount = loadedLevel = 0;
            Time.timeScale = 1f;
            FrameStep = 1f / 30f;
            QuitRequested = false;
            tapTarget = null;
            tapColliders.Clear();
            tapFrame = keyFrame = -10;
            tapUpFrame = -9;
            wheelFrame = -10;
            wheelFrames = 0;
            Language = SystemLanguage.English;
            SetScreen(960, 640);
            UnityEngine.Random.rng = new System.Random(UnityEngine.Random.Seed);
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Log.WriteLine(e.GetType().FullName + ": " + e.Message);
            Log.WriteLine(e.StackTrace);
        }

        // Up from the program's folder to the one holding Assembly-CSharp.csproj; its two script parts.
        static List<string> DefaultResourceRoots()
        {
            List<string> roots = new List<string>();
            for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
            {
                if (!File.Exists(Path.Combine(d.FullName, "Assembly-CSharp.csproj"))) continue;
                roots.Add(Path.Combine(d.FullName, "002_Assets"));
                roots.Add(Path.Combine(d.FullName, "001_Scripts"));
                break;
            }
            return roots;
        }
    }
}
