// Plain stand-in of the Unity engine/player, written for this project from the game's calls; not Unity's code.
// The engine's inner work: life-cycle messages by reflection, coroutines, SendMessage, adding,
// copying (Instantiate) and destroying objects, and filling blank placeholder content.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityHost;

namespace UnityEngine
{
    internal static class Life
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        const int MaxFillDepth = 3;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<Type, FieldInfo[]> copyFields = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, FieldInfo[]> inspectorFields = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, bool> singletons = new Dictionary<Type, bool>();
        static readonly Dictionary<string, Type> classes = new Dictionary<string, Type>();
        internal static int suspend;   // > 0 while Instantiate builds a copy: no messages yet

        // ---- messages -------------------------------------------------------------------------

        // A method of that name declared on the type or a base class below MonoBehaviour, private too; cached.
        internal static MethodInfo Method(Type type, string name)
        {
            var key = (type, name);
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(Declared))
                    if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition) { m = mi; break; }
                if (m != null) break;
            }
            methods[key] = m;
            return m;
        }

        // Life-cycle message: no arguments; an exception is reported and the frame goes on.
        internal static object Call(MonoBehaviour b, string name)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m == null || m.GetParameters().Length != 0) return null;
            return Invoke(b, m, null);
        }

        // A message with one value to one script (OnApplicationPause).
        internal static void Send(MonoBehaviour b, string name, object value)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m != null) Invoke(b, m, Args(m, value, true));
        }

        static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Engine.Report(e.InnerException ?? e); }
            catch (Exception e) { Engine.Report(e); }
            return null;
        }

        static object[] Args(MethodInfo m, object value, bool hasValue)
        {
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 0) return null;
            Type pt = ps[0].ParameterType;
            if (!hasValue || value == null) return new object[] { pt.IsValueType ? Activator.CreateInstance(pt) : null };
            return new object[] { value };
        }

        // SendMessage: every script on an active object that has the method gets it.
        internal static void Send(GameObject go, string name, object value, bool hasValue)
        {
            if (go == null || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c.destroyed || !(c is MonoBehaviour)) continue;
                MethodInfo m = Method(c.GetType(), name);
                if (m == null) continue;
                if (hasValue && value != null && m.GetParameters().Length == 1 && !m.GetParameters()[0].ParameterType.IsInstanceOfType(value)) continue;
                Invoke(c, m, Args(m, value, hasValue));
            }
        }

        // ---- enable / disable -----------------------------------------------------------------

        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            List<GameObject> list = new List<GameObject>();
            Stack<Transform> stack = new Stack<Transform>();
            stack.Push(root.m_transform);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                if (t.destroyed) continue;
                list.Add(t.m_gameObject);
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
            return list;
        }

        internal static void RefreshTree(GameObject root)
        {
            foreach (GameObject go in Tree(root))
                foreach (Component c in go.components.ToArray()) Refresh(c);
        }

        // Brings a script's state in line with its object: Awake once when first active, OnEnable /
        // OnDisable as it becomes live or not; deactivating the object stops its coroutines.
        internal static void Refresh(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || b.destroyed || suspend > 0 || b.m_gameObject == null || b.m_gameObject.isAsset) return;
            bool active = b.m_gameObject.activeInHierarchy;
            if (active && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
                if (b.destroyed) return;
                active = b.m_gameObject.activeInHierarchy;
            }
            if (!active) StopCoroutines(b, null);
            bool live = active && b.m_enabled;
            if (live && !b.live) { b.live = true; Call(b, "OnEnable"); }
            else if (!live && b.live) { b.live = false; Call(b, "OnDisable"); }
        }

        // ---- adding -----------------------------------------------------------------------------

        internal static Type FindClass(string name)
        {
            Type found;
            if (classes.TryGetValue(name, out found)) return found;
            List<Assembly> assemblies = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            assemblies.Sort((a, b) => (b.GetName().Name == "Assembly-CSharp").CompareTo(a.GetName().Name == "Assembly-CSharp"));
            foreach (Assembly a in assemblies)
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                    if (t != null && (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t)) { found = t; break; }
                if (found != null) break;
            }
            classes[name] = found;
            return found;
        }

        internal static Component Add(GameObject go, Type type, bool fill = true)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
            {
                Engine.Log.WriteLine("AddComponent: cannot add '" + type + "' to " + go.name);
                return null;
            }
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (r.m_Type0 != null && !Has(go, r.m_Type0)) Add(go, r.m_Type0);
            Component c;
            try { c = (Component)Activator.CreateInstance(type, true); }
            catch (TargetInvocationException e) { Engine.Report(e.InnerException ?? e); return null; }
            go.Attach(c);
            if (go.isPlaceholder && fill) Fill(c);
            Refresh(c);
            return c;
        }

        static bool Has(GameObject go, Type type)
        {
            foreach (Component c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) return true;
            return false;
        }

        // What a placeholder answers to GetComponent: a blank component of that type, added on the spot; not an add-on
        // that requires another ([RequireComponent], as a label's localizer), which the game adds itself when it finds none.
        internal static Component Blank(GameObject go, Type type)
        {
            if (type.IsAbstract || type.IsInterface || type == typeof(Component) || type == typeof(Behaviour)
                || type == typeof(MonoBehaviour) || !typeof(Component).IsAssignableFrom(type) || type.IsDefined(typeof(RequireComponent), true)) return null;
            // Unity's GetComponent gives null when the object holds no such component; this stub
            // adds a new one through Add instead. On a placeholder, Add fills the new component's
            // inspector fields and sends Awake and OnEnable at once if the object is active.
            return Add(go, type);
        }

        internal static GameObject NewPlaceholder(string name, GameObject parent, int depth)
        {
            GameObject go = new GameObject(name, parent != null && parent.isAsset);
            go.isPlaceholder = true;
            go.fillDepth = depth;
            if (parent != null) go.m_transform.AttachTo(parent.m_transform);
            return go;
        }

        // ---- placeholder fields -------------------------------------------------------------------

        // The fields Unity's inspector shows: public or [SerializeField], not static, readonly or [NonSerialized].
        static FieldInfo[] InspectorFields(Type type)
        {
            FieldInfo[] fields;
            if (inspectorFields.TryGetValue(type, out fields)) return fields;
            List<FieldInfo> list = new List<FieldInfo>();
            foreach (FieldInfo f in OwnFields(type))
                if (Serialized(f)) list.Add(f);
            return inspectorFields[type] = list.ToArray();
        }

        static IEnumerable<FieldInfo> OwnFields(Type type)
        {
            for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Declared)) yield return f;
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                if (t.Assembly == typeof(Object).Assembly && t != typeof(MonoBehaviour) && t != typeof(Behaviour))
                    foreach (FieldInfo f in t.GetFields(Declared)) yield return f;
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
            return SerializableType(f.FieldType, 0);
        }

        static bool SerializableType(Type t, int depth)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Here every value type in this engine assembly counts as serializable. Unity's
            // serializer takes only certain built-in structs, such as Vector3, Color and Rect, and
            // skips others such as RaycastHit.
            if (t.Assembly == typeof(Object).Assembly && t.IsValueType) return true;
            if (t.IsArray) return depth == 0 && SerializableType(t.GetElementType(), 1);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return depth == 0 && SerializableType(t.GetGenericArguments()[0], 1);
            if (t.IsGenericType || t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t)) return false;
            string asm = t.Assembly.GetName().Name;
            return t.IsDefined(typeof(SerializableAttribute), false) && asm != "System.Private.CoreLib" && !asm.StartsWith("System", StringComparison.Ordinal);
        }

        // Gives each inspector field still null the blank content the missing scene or prefab would have had.
        internal static void Fill(Component c)
        {
            GameObject go = c.m_gameObject;
            foreach (FieldInfo f in InspectorFields(c.GetType()))
            {
                if (!ReferenceEquals(f.GetValue(c), null)) continue;
                Type t = f.FieldType;
                object v = null;
                if (t == typeof(string)) v = "";
                else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(t);
                else if (t == typeof(Texture) || t == typeof(Texture2D)) v = new Texture2D(1, 1) { name = f.Name };
                else if (t == typeof(Material)) v = new Material((Shader)null) { name = f.Name };
                else if (t == typeof(AudioClip)) v = new AudioClip { name = f.Name };
                else if (go.fillDepth < MaxFillDepth && (t == typeof(GameObject) || t == typeof(Transform)))
                {
                    GameObject child = NewPlaceholder(f.Name, go, go.fillDepth + 1);
                    v = t == typeof(GameObject) ? (object)child : child.m_transform;
                }
                else if (typeof(Component).IsAssignableFrom(t) && Singleton(t) && Object.FindObjectOfType(t) != null)
                    v = Object.FindObjectOfType(t);   // the scene's one instance, as the inspector would have pointed at it
                else if (go.fillDepth < MaxFillDepth && typeof(Component).IsAssignableFrom(t) && Blankable(t))
                    v = Add(NewPlaceholder(f.Name, go, go.fillDepth + 1), t);
                if (v != null) f.SetValue(c, v);
            }
        }

        // A class that keeps its own instance in a static field or property (the game's "instance" singletons;
        // not an engine type such as Camera, whose static Camera.main is no "instance").
        static bool Singleton(Type type)
        {
            bool yes;
            if (singletons.TryGetValue(type, out yes)) return yes;
            if (type.Assembly == typeof(Object).Assembly) return singletons[type] = false;
            const BindingFlags statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
            foreach (FieldInfo f in type.GetFields(statics)) if (f.FieldType == type) yes = true;
            foreach (PropertyInfo p in type.GetProperties(statics)) if (p.PropertyType == type) yes = true;
            return singletons[type] = yes;
        }

        static bool Blankable(Type t)
        {
            return !t.IsAbstract && !t.IsInterface && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour);
        }

        // ---- Instantiate -----------------------------------------------------------------------------

        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject;
            if (src == null && original is Component) src = ((Component)original).m_gameObject;
            if (src == null)
            {
                Object copy = (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(original.GetType());
                CopyFields(original, copy, new Dictionary<object, object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject root;
            suspend++;
            try
            {
                root = CopyTree(src, null, map);
                foreach (KeyValuePair<object, object> kv in map)
                    if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map);
            }
            finally { suspend--; }
            root.name = src.name + "(Clone)";
            root.m_transform.m_localPosition = position;
            root.m_transform.m_localRotation = rotation;
            foreach (KeyValuePair<object, object> kv in map)
            {
                Component from = kv.Key as Component;
                if (from != null && !(from is Transform) && from.m_gameObject.isPlaceholder) Fill((Component)kv.Value);
            }
            RefreshTree(root);
            object result;
            return map.TryGetValue(original, out result) ? (Object)result : root;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            GameObject dst = new GameObject(src.name, false);
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.m_activeSelf = src.m_activeSelf;
            dst.isPlaceholder = src.isPlaceholder;
            dst.fillDepth = src.fillDepth;
            map[src] = dst;
            map[src.m_transform] = dst.m_transform;
            dst.m_transform.m_localPosition = src.m_transform.m_localPosition;
            dst.m_transform.m_localRotation = src.m_transform.m_localRotation;
            dst.m_transform.m_localScale = src.m_transform.m_localScale;
            dst.m_transform.AttachTo(parent);
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy;
                try { copy = (Component)Activator.CreateInstance(c.GetType(), true); }
                catch (TargetInvocationException e) { Engine.Report(e.InnerException ?? e); continue; }
                if (c is Behaviour) ((Behaviour)copy).m_enabled = ((Behaviour)c).m_enabled;
                dst.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.m_transform.children.ToArray())
                if (!child.destroyed) CopyTree(child.m_gameObject, dst.m_transform, map);
            return dst;
        }

        // Unity copies what it serializes (NGUI's state too: its fields carry [SerializeField]);
        // this engine's own components hold their state in private fields, copied whole.
        static FieldInfo[] CopyFieldsOf(Type type)
        {
            FieldInfo[] fields;
            if (copyFields.TryGetValue(type, out fields)) return fields;
            List<FieldInfo> list = new List<FieldInfo>();
            foreach (FieldInfo f in OwnFields(type))
            {
                if (f.IsStatic || f.IsLiteral) continue;
                if (f.DeclaringType.Assembly == typeof(Object).Assembly || Serialized(f)) list.Add(f);
            }
            return copyFields[type] = list.ToArray();
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in CopyFieldsOf(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        // A reference into the copied hierarchy points at the copy; arrays, lists and dictionaries are new.
        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            object mapped;
            if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
            Type t = v.GetType();
            if (t.IsArray)
            {
                Array a = (Array)v, b = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) b.SetValue(CopyValue(a.GetValue(i), map), i);
                return b;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object o in (IList)v) list.Add(CopyValue(o, map));
                return list;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
                return Activator.CreateInstance(t, v);
            // Any other value goes to the copy as the same reference, so the original and the copy
            // share it. That includes an instance of a [Serializable] class. Unity's Instantiate
            // gives the copy its own new instance of such a class.
            return v;
        }

        // ---- destroying ---------------------------------------------------------------------------

        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            GameObject go = o as GameObject;
            Component comp = o as Component;
            GameObject owner = !ReferenceEquals(go, null) ? go : (comp != null ? comp.m_gameObject : null);
            if (comp is Transform || (!ReferenceEquals(owner, null) && owner.isAsset))
            {
                Engine.Log.WriteLine("Can't destroy " + (comp is Transform ? "the Transform of " : "the asset ") + o.name + "; nothing was destroyed.");
                return;
            }
            if (comp != null)
            {
                MonoBehaviour b = comp as MonoBehaviour;
                if (b != null && b.live) { b.live = false; Call(b, "OnDisable"); }
                if (b != null && b.awoken) Call(b, "OnDestroy");
                Gone(comp);
                if (comp.m_gameObject != null) comp.m_gameObject.components.Remove(comp);
                return;
            }
            if (go == null) { o.destroyed = true; return; }

            List<GameObject> all = new List<GameObject>(Tree(go));
            foreach (GameObject g in all)
                foreach (Component c in g.components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null && b.live && !b.destroyed) { b.live = false; Call(b, "OnDisable"); }
                }
            foreach (GameObject g in all)
                foreach (Component c in g.components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null && b.awoken && !b.destroyed) Call(b, "OnDestroy");
                }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.components) Gone(c);
                g.destroyed = true;
            }
            if (go.m_transform.m_parent != null) go.m_transform.m_parent.children.Remove(go.m_transform);
        }

        static void Gone(Component c)
        {
            c.destroyed = true;
            MonoBehaviour b = c as MonoBehaviour;
            if (!ReferenceEquals(b, null)) { b.live = false; StopCoroutines(b, null); }     // b compares equal to null now
        }

        // ---- coroutines -----------------------------------------------------------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour b, string methodName, object value, bool hasValue)
        {
            MethodInfo m = Method(b.GetType(), methodName);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Engine.Log.WriteLine("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            if (!CanRun(b)) return null;
            IEnumerator routine = Invoke(b, m, Args(m, value, hasValue)) as IEnumerator;
            return StartCoroutine(b, routine, methodName);
        }

        static bool CanRun(MonoBehaviour b)
        {
            if (!b.destroyed && b.m_gameObject != null && !b.m_gameObject.isAsset && b.m_gameObject.activeInHierarchy) return true;
            Engine.Log.WriteLine("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
            return false;
        }

        // Runs at once to the first yield, as Unity does.
        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine, string methodName)
        {
            if (routine == null || !CanRun(b)) return null;
            Coroutine co = new Coroutine { owner = b, routine = routine, methodName = methodName };
            Engine.coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour b, string methodName)
        {
            foreach (Coroutine co in Engine.coroutines)
                if (ReferenceEquals(co.owner, b) && (methodName == null || co.methodName == methodName)) co.done = true;
        }

        internal static void Step(Coroutine co)
        {
            if (co.done) return;
            try
            {
                if (!co.routine.MoveNext()) { co.done = true; return; }
            }
            catch (Exception e)
            {
                co.done = true;
                Engine.Report(e);
                return;
            }
            object y = co.routine.Current;
            co.yieldFrame = Engine.frameCount;
            if (y is WaitForSeconds) co.waitUntil = Engine.time + ((WaitForSeconds)y).seconds;
            else if (y is IEnumerator && !co.done) y = StartCoroutine(co.owner, (IEnumerator)y, null);
            co.waitOn = y;
        }

        internal static bool Ready(Coroutine co)
        {
            object y = co.waitOn;
            if (y is WWW) return ((WWW)y).isDone;
            if (y is Coroutine) return ((Coroutine)y).done;
            if (Engine.frameCount <= co.yieldFrame) return false;
            if (y is WaitForSeconds) return Engine.time >= co.waitUntil - 1e-6;
            return true;
        }
    }
}
