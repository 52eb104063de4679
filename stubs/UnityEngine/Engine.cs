// Stand-in for the Unity player loop (UnityEngine): the scene list, the MonoBehaviour lifecycle
// called by reflection, coroutines, Instantiate and Destroy, and the frame loop that the host
// drives with Engine.Frame(). Unity itself is not here: nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal float resumeAt;
        internal int yieldFrame;
        internal bool done;
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // The host's side of the engine: it builds the scene, runs frames and reads what happened.
    public static class Engine
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Animation> animating = new List<Animation>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static List<MonoBehaviour> loading;

        // Exceptions that the scripts threw in a callback or coroutine: Unity logs them and goes on.
        public static readonly List<Exception> Errors = new List<Exception>();

        internal static IEnumerable<GameObject> Roots { get { return roots.ToArray(); } }
        internal static void AddRoot(GameObject go) { go.inScene = true; if (!roots.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

        // Empties the scene and resets time and input, as a fresh start of the player.
        public static void Reset()
        {
            roots.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            animating.Clear();
            Errors.Clear();
            loading = null;
            Time.time = 0f;
            Time.frameCount = 0;
            Application.targetFrameRate = -1;
            Input.Clear();
            GUILayout.pressed.Clear();
            Resources.cache.Clear();
        }

        // Builds a scene as the engine loads one: every component's Awake and OnEnable run after
        // the whole scene (and its inspector fields) is in place.
        public static void LoadScene(Action build)
        {
            loading = new List<MonoBehaviour>();
            try { build(); }
            finally
            {
                List<MonoBehaviour> added = loading;
                loading = null;
                foreach (MonoBehaviour b in added)
                    if (b.gameObject.activeInHierarchy) Awaken(b);
            }
        }

        public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

        public static void Frame()
        {
            Time.frameCount++;
            // Unity measures deltaTime from real elapsed time. Here every frame has the same fixed
            // step, 1/targetFrameRate, or 1/20 = 0.05 s when no positive rate is set, and
            // Time.time grows by exactly that step.
            Time.deltaTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 20);
            Time.time += Time.deltaTime;
            List<MonoBehaviour> live = LiveBehaviours();
            foreach (MonoBehaviour b in live)
            {
                if (b.started || !b.isActiveAndEnabled || b.destroyed) continue;
                b.started = true;
                object r = Call(b, "Start");
                if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
            }
            // FixedUpdate runs exactly once per frame, just before Update. Unity runs it on its
            // own fixed timestep, which can mean zero, one or several calls in a frame.
            foreach (string message in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour b in live)
                    if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, message);
            foreach (Animation a in animating.ToArray())
                if (a.destroyed || !a.Advance(Time.deltaTime)) animating.Remove(a);
            AdvanceCoroutines();
            // OnGUI is called once per frame here. Unity calls it once per GUI event, which can be
            // several times in a frame.
            foreach (MonoBehaviour b in live)
                if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "OnGUI");
            GUILayout.pressed.Clear();
            Input.EndFrame();
            FlushDestroy();
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToArray())
                foreach (Transform t in root.transform.SelfAndDescendants())
                    if (t.gameObject.activeInHierarchy) live.AddRange(t.gameObject.components.OfType<MonoBehaviour>());
            return live;
        }

        internal static IEnumerable<T> FindAll<T>()
        {
            return roots.ToArray().SelectMany(r => r.GetComponentsInChildren<T>());
        }

        internal static void Awaken(MonoBehaviour b)
        {
            if (loading != null) { if (!loading.Contains(b)) loading.Add(b); return; }
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && !b.destroyed) Call(b, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            foreach (Transform t in go.transform.SelfAndDescendants())
                if (t.gameObject.activeInHierarchy)
                    foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour>().ToArray())
                        if (b.enabled) Awaken(b);
        }

        internal static void Animate(Animation a) { if (!animating.Contains(a)) animating.Add(a); }

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            string key = type.FullName + ":" + name + ":" + parameters;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
            methods[key] = m;
            return m;
        }

        static object Call(MonoBehaviour b, string message)
        {
            MethodInfo m = FindMethod(b.GetType(), message, 0);
            if (m == null) return null;
            try { return m.Invoke(b, null); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutine(Coroutine c) { if (c != null) { c.done = true; coroutines.Remove(c); } }
        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.Where(x => x.owner == owner).ToArray()) StopCoroutine(c);
        }

        static void Step(Coroutine c)
        {
            try
            {
                while (true)
                {
                    IEnumerator top = c.stack.Peek();
                    if (!top.MoveNext())
                    {
                        c.stack.Pop();
                        if (c.stack.Count == 0) { c.done = true; coroutines.Remove(c); return; }
                        continue;
                    }
                    object y = top.Current;
                    if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
                    c.waitFor = y;
                    c.yieldFrame = Time.frameCount;
                    if (y is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
                    return;
                }
            }
            catch (Exception e)
            {
                c.done = true;
                coroutines.Remove(c);
                Report(e);
            }
        }

        static bool Ready(Coroutine c)
        {
            if (c.yieldFrame >= Time.frameCount) return false;
            object w = c.waitFor;
            if (w is WaitForSeconds) return Time.time >= c.resumeAt - 1e-4f;
            if (w is WWW) return ((WWW)w).isDone;
            if (w is Coroutine) return ((Coroutine)w).done;
            return true;
        }

        static void AdvanceCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { StopCoroutine(c); continue; }
                if (Ready(c)) Step(c);
            }
        }

        // ---- Instantiate and Destroy ----

        internal static Object Clone(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                if (pair.Key is MonoBehaviour) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            if (parent != null) copy.transform.SetParent(parent, false);
            else
            {
                AddRoot(copy);
                if (copy.activeInHierarchy) Activate(copy);
            }
            return original is GameObject ? (Object)copy : map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false);
            if (!source.activeSelf) copy.SetActive(false);
            map[source] = copy;
            copy.components.Clear();
            foreach (Component c in source.components)
            {
                Component cc;
                if (c is MonoBehaviour) cc = (Component)Activator.CreateInstance(c.GetType(), true);
                else
                {
                    cc = (Component)MemberwiseCopy(c);
                    cc.Cloned();
                }
                cc.gameObject = copy;
                if (c is Behaviour) ((Behaviour)cc).SetEnabledQuiet(((Behaviour)c).enabled);
                copy.components.Add(cc);
                map[c] = cc;
            }
            Transform t = copy.transform;
            foreach (Transform child in source.transform.children)
            {
                GameObject cg = CopyTree(child.gameObject, map);
                cg.transform.ResetParent(t);
                t.children.Add(cg.transform);
            }
            return copy;
        }

        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static object MemberwiseCopy(object o) { return memberwise.Invoke(o, null); }

        // Public and [SerializeField] fields are copied; references into the copied tree point
        // at their copies.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    // UnityEvent fields are left as the fresh instance's constructor made them,
                    // while Unity's Instantiate copies their serialized listeners.
                    if (typeof(UnityEngine.Events.UnityEvent).IsAssignableFrom(f.FieldType)) continue;
                    object v = f.GetValue(from);
                    Object mapped;
                    if (v is Object && map.TryGetValue((Object)v, out mapped)) v = mapped;
                    f.SetValue(to, v);
                }
        }

        internal static void QueueDestroy(Object obj) { if (!ReferenceEquals(obj, null) && !pendingDestroy.Contains(obj)) pendingDestroy.Add(obj); }

        static void FlushDestroy()
        {
            Object[] queued = pendingDestroy.ToArray();
            pendingDestroy.Clear();
            foreach (Object o in queued) DestroyNow(o);
        }

        /// <summary>
        /// Destroyed behaviours only get their flags set and their coroutines stopped here. Unity
        /// also calls OnDisable and OnDestroy on them.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = obj as Component;
                if (c != null) { c.gameObject.components.Remove(c); StopAllCoroutines(c as MonoBehaviour); }
                obj.destroyed = true;
                return;
            }
            Transform t = go.transform;
            if (t.parent != null) t.parent.children.Remove(t);
            else roots.Remove(go);
            foreach (Transform d in t.SelfAndDescendants().ToArray())
            {
                d.gameObject.destroyed = true;
                foreach (Component c in d.gameObject.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour) StopAllCoroutines((MonoBehaviour)c);
                }
            }
        }
    }
}
