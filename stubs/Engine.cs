// Stand-in for Unity's engine (UnityEngine): the player's frame loop and lifecycle, Time, scenes,
// Resources, PlayerPrefs, Debug and Application. Engine is the host surface (shared/design.md):
// Frame runs one frame, Reset clears the world and the stand-in's statics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static float now, fixedClock;
        internal static int frame, created;
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static void Frame(float seconds)
        {
            frame++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            now += Time.deltaTime;
            fixedClock += Time.deltaTime;
            float delta = Time.deltaTime;
            List<MonoBehaviour> starting;
            while ((starting = Behaviours().Where(b => !b.started).ToList()).Count > 0)
                foreach (MonoBehaviour b in starting)
                    if (!b.started && b.live)
                    {
                        b.started = true;
                        Call(b, "Start");
                    }
            while (fixedClock >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedClock -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                Time.deltaTime = delta;
            }
            Broadcast("Update");
            foreach (Invocation i in invokes.Where(i => i.at <= now + 1e-4f).ToList())
            {
                invokes.Remove(i);
                if (i.owner) Call(i.owner, i.method);
            }
            foreach (Coroutine c in coroutines.ToList())
                if (coroutines.Contains(c) && c.lastFrame < frame && now >= c.resumeAt - 1e-4f && !Step(c))
                    coroutines.Remove(c);
            Broadcast("LateUpdate");
            Broadcast("OnGUI");
            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            if (SceneManager.pending != null)
            {
                foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(g);
                SceneManager.active = SceneManager.pending;
                SceneManager.pending = null;
            }
            Input.EndFrame();
        }

        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            Physics.touching.Clear();
            now = fixedClock = 0;
            frame = 0;
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
            Time.deltaTime = Time.unscaledDeltaTime = 0;
            Input.Reset();
            PlayerPrefs.values.Clear();
            Resources.assets.Clear();
            Screen.SetResolution(1280, 720, false);
            SceneManager.active = "";
            SceneManager.pending = null;
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>()
                .Where(b => b.live).OrderBy(b => b.order);
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in Behaviours().ToList())
                if (b.live && b.started && b.gameObject.activeInHierarchy) Call(b, message);
        }

        internal static MethodInfo Method(Type type, string name, int args)
        {
            MethodInfo m;
            if (methods.TryGetValue((type, name, args), out m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methods[(type, name, args)] = m;
        }

        internal static void Call(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = Method(b.GetType(), name, args.Length);
            if (m == null) return;
            object result;
            try { result = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception x)
            {
                Log(x);
                return;
            }
            if (result is IEnumerator e) StartCoroutine(b, e);
        }

        // A script's exception is logged as one line, as Unity's console would; the frame goes on.
        static void Log(Exception x) { Console.WriteLine("exception: " + x.GetType().Name + ": " + x.Message); }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            if (!Step(c)) coroutines.Remove(c);
            return c;
        }

        static bool Step(Coroutine c)
        {
            if (!c.owner || !c.owner.gameObject.activeInHierarchy) return false;
            c.lastFrame = frame;
            try
            {
                if (!c.routine.MoveNext()) return false;
            }
            catch (Exception x)
            {
                Log(x);
                return false;
            }
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.resumeAt = wait == null ? 0 : now + wait.seconds;
            return true;
        }

        internal static void Attach(GameObject g, Component c)
        {
            c.owner = g;
            c.order = ++created;
            g.components.Add(c);
        }

        // Runs Awake and OnEnable for the behaviours of g's hierarchy that have become active, in
        // creation order, and stops the coroutines of those that have become inactive.
        internal static void Refresh(GameObject g)
        {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            Subtree(g, all);
            foreach (MonoBehaviour b in all.OrderBy(b => b.order))
            {
                bool act = !b.destroyed && b.gameObject.activeInHierarchy;
                if (act && !b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                bool live = act && b.isEnabled;
                if (live && !b.live)
                {
                    b.live = true;
                    Call(b, "OnEnable");
                }
                else if (!live && b.live)
                {
                    b.live = false;
                    if (!b.gameObject.activeInHierarchy) coroutines.RemoveAll(c => c.owner == b);
                    Call(b, "OnDisable");
                }
            }
        }

        static void Subtree(GameObject g, List<MonoBehaviour> all)
        {
            all.AddRange(g.components.OfType<MonoBehaviour>());
            foreach (Transform t in g.transform.children) Subtree(t.gameObject, all);
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            Component c = o as Component;
            if (c != null)
            {
                c.destroyed = true;
                c.owner.components.Remove(c);
                coroutines.RemoveAll(x => x.owner == c);
                return;
            }
            GameObject g = o as GameObject;
            if (g == null)
            {
                o.destroyed = true; // an asset, such as a Mesh
                return;
            }
            foreach (Transform t in g.transform.children.ToList()) DestroyNow(t.gameObject);
            g.destroyed = true;
            foreach (Component x in g.components) x.destroyed = true;
            g.transform.SetParent(null, false);
            coroutines.RemoveAll(x => x.owner.owner == g);
            objects.Remove(g);
        }

        // Instantiate: copies the whole hierarchy; references into it point into the copy.
        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            copy.transform.localPosition = source.transform.position;
            copy.transform.localRotation = source.transform.rotation;
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                CopyFields(pair.Key, pair.Value, map);
            Refresh(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform, false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            if (copy.transform is RectTransform rt) rt.anchoredPosition = ((RectTransform)source.transform).anchoredPosition;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                Attach(copy, cc);
                map[c] = cc;
                if (c is Behaviour b) ((Behaviour)cc).isEnabled = b.isEnabled;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
            copy.active = source.active;
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!Attribute.IsDefined(f, typeof(NonSerializedAttribute))) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out Object c) ? c : o;
            if (v is Delegate) return null;
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object x in list) copy.Add(CopyValue(x, map));
                return copy;
            }
            if (!Attribute.IsDefined(v.GetType(), typeof(SerializableAttribute))) return v;
            object made = Activator.CreateInstance(v.GetType(), true);
            CopyFields(v, made, map);
            return made;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset;
            return assets.TryGetValue(path, out asset) && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        // Host surface: registers an asset; a GameObject leaves the scene and becomes a prefab.
        public static void Add(string path, Object asset)
        {
            assets[path] = asset;
            GameObject g = asset as GameObject;
            if (g != null) MakeAsset(g);
        }

        static void MakeAsset(GameObject g)
        {
            g.asset = true;
            Engine.objects.Remove(g);
            foreach (Transform t in g.transform.children) MakeAsset(t.gameObject);
        }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            int v;
            return values.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value) { values[key] = value; }

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static void DeleteAll() { values.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static void OpenURL(string url) { Console.WriteLine("open: " + url); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string active = "", pending;

        public static void LoadScene(string sceneName) { pending = sceneName; }

        public static Scene GetActiveScene() { return new Scene { name = active }; }
    }
}
