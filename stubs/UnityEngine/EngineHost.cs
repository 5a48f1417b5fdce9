// Stand-in for the Unity engine's player loop: the host-side entry that no script calls. A host
// (the example or a test) registers scenes, feeds input and advances frames; the engine calls
// Awake, OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable and OnDestroy, runs coroutines and
// invokes, destroys objects and loads scenes, in Unity's order. A script's exception is logged and
// the loop goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static List<GameObject> objects = new List<GameObject>();
        static List<Behaviour> behaviours = new List<Behaviour>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<Invocation> invocations = new List<Invocation>();
        static List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static string pendingScene;
        internal static string sceneName = string.Empty;
        internal static int frameCount;
        internal static Vector2? click;
        internal static HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>Everything Debug logged, in order.</summary>
        public static readonly List<string> log = new List<string>();
        /// <summary>
        /// Saved data goes to one fixed folder for every game on this machine, where Unity derives
        /// the folder from company and product name; a host may point it elsewhere.
        /// </summary>
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BoxingGame");
        public static string identifier = "com.example.boxing";
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static Vector3 mousePosition;

        internal static int activeSceneIndex { get { return scenes.FindIndex(s => s.Key == sceneName); } }

        /// <summary>Adds a scene to the build, in build order, with the code that creates its objects.</summary>
        public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        /// <summary>Destroys every object and forgets scenes, time, input, the network state, the log and the signed-in user; saved data is kept on disk.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList()) DestroyNow(go);
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invocations.Clear(); pendingDestroys.Clear();
            scenes.Clear(); pendingScene = null; sceneName = string.Empty;
            Time.time = 0f; Time.deltaTime = 0f; Time.timeScale = 1f; frameCount = 0;
            click = null; keysHeld.Clear(); keysDown.Clear(); axes.Clear();
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            log.Clear();
            PlayerPrefs.Reload();
            EasyMobile.GameServices.user = null;
            EasyMobile.Notifications.pending.Clear();
        }

        public static void SetKey(KeyCode key, bool held)
        {
            if (held && keysHeld.Add(key)) keysDown.Add(key);
            if (!held) keysHeld.Remove(key);
        }

        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        /// <summary>A click at a point in GUI coordinates, seen by the next frame's OnGUI.</summary>
        public static void Click(Vector2 point) { click = point; }

        /// <summary>Advances one frame by deltaTime seconds of real time.</summary>
        public static void Frame(float deltaTime = 1f / 60f)
        {
            frameCount++;
            // No cap applies, so a long frame passes its whole length, unlike Unity, which limits
            // deltaTime to Time.maximumDeltaTime.
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;

            List<Behaviour> toStart;
            while ((toStart = behaviours.Where(b => !b.started && b.isActiveAndEnabled).ToList()).Count > 0)
                foreach (Behaviour b in toStart)
                    if (!b.started && b.isActiveAndEnabled)
                    {
                        b.started = true;
                        if (Call(b, "Start") is IEnumerator routine) StartCoroutine((MonoBehaviour)b, routine);
                    }

            // Only Update, LateUpdate and OnGUI are broadcast here: there is no FixedUpdate, and
            // no physics message such as OnCollisionEnter is ever sent.
            Broadcast("Update");
            foreach (Invocation due in invocations.Where(i => i.time <= Time.time).ToList())
            {
                invocations.Remove(due);
                if (!due.owner.destroyed) Call(due.owner, due.method);
            }
            ResumeCoroutines(false);
            Broadcast("LateUpdate");
            // OnGUI runs once a frame here, while Unity calls it once per GUI event, at least once
            // for layout and once for repaint.
            Broadcast("OnGUI");
            click = null;
            ResumeCoroutines(true);

            foreach (var pending in pendingDestroys.Where(p => p.Value <= Time.time).ToList())
            {
                pendingDestroys.Remove(pending);
                DestroyNow(pending.Key);
            }
            keysDown.Clear();
            if (pendingScene != null) LoadPendingScene();
        }

        static void Broadcast(string message)
        {
            foreach (Behaviour b in behaviours.ToList())
                if (b.started && b.isActiveAndEnabled) Call(b, message);
        }

        #region Scenes
        internal static void LoadScene(string name) { pendingScene = name; }

        internal static void LoadScene(int index)
        {
            if (index >= 0 && index < scenes.Count) pendingScene = scenes[index].Key;
            else Debug.LogError("Scene with build index " + index + " is not in the build");
        }

        static void LoadPendingScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.persistent).ToList()) DestroyNow(go);
            sceneName = name;
            int index = activeSceneIndex;
            // A name that was never registered still unloads the old scene and leaves an empty
            // scene under that name, while Unity refuses to load it and logs an error.
            if (index < 0) return;
            try { scenes[index].Value(); }
            catch (Exception e) { LogException(e); }
        }
        #endregion

        #region Life cycle
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                methods[(type, name)] = method;
            }
            return method;
        }

        /// <summary>Calls a message on a script if it has it; an exception is logged, as Unity does.</summary>
        internal static object Call(Object target, string message, object argument = null)
        {
            MethodInfo method = FindMethod(target.GetType(), message);
            if (method == null) return null;
            try { return method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument }); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            return null;
        }

        internal static void LogException(Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }

        internal static void Attach(Behaviour behaviour)
        {
            behaviours.Add(behaviour);
            if (behaviour.gameObject.activeInHierarchy) Wake(behaviour);
        }

        static void Wake(Behaviour b)
        {
            if (b.destroyed || !b.gameObject.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        internal static void ChangeActive(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToList())
            {
                if (!(c is Behaviour b)) continue;
                if (active) Wake(b);
                else if (b.awoken && b.enabled && !b.destroyed)
                {
                    Call(b, "OnDisable");
                    coroutines.RemoveAll(co => co.owner == b);
                }
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) ChangeActive(child.gameObject, active);
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (!ReferenceEquals(obj, null)) pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyNow(c);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Behaviour b)
            {
                if (b.awoken && b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnDisable");
                if (b.awoken) Call(b, "OnDestroy");
                behaviours.Remove(b);
                coroutines.RemoveAll(co => co.owner == b);
                invocations.RemoveAll(i => i.owner == b);
            }
            else if (obj is ScriptableObject)
            {
                Call(obj, "OnDisable");
                Call(obj, "OnDestroy");
            }
            if (obj is Component component && !(obj is Transform)) component.gameObject.components.Remove(component);
            obj.destroyed = true;
        }

        /// <summary>
        /// Unity's serializer never leaves a serialized field null: strings start empty, lists and
        /// serializable classes start as new empty instances.
        /// </summary>
        internal static void InitSerializedFields(object target)
        {
            foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.GetValue(target) != null || field.IsInitOnly) continue;
                // A public field marked NonSerialized is filled here too, though Unity's
                // serializer leaves it alone.
                if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) continue;
                Type type = field.FieldType;
                if (type == typeof(string)) field.SetValue(target, string.Empty);
                else if (type.IsArray) field.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) field.SetValue(target, Activator.CreateInstance(type));
                else if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type))
                    field.SetValue(target, type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : RuntimeHelpers.GetUninitializedObject(type));
            }
        }
        #endregion

        #region Instantiate
        internal static Object Clone(Object original)
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, null, map);
            foreach (Object copy in map.Values.ToList())
                if (copy is Component component)
                    foreach (FieldInfo field in AllFields(component.GetType()))
                        if (field.GetValue(component) is Object value && map.TryGetValue(value, out Object mapped)) field.SetValue(component, mapped);
            clone.SetActive(source.activeSelf);
            return original is Component ? map[original] : clone;
        }

        static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (Type t = type; t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly) yield return f;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
            clone.tag = source.tag;
            clone.SetActive(false);
            map[source] = clone;
            foreach (Component c in source.components)
            {
                Component copy = (Component)c.CloneShallow();
                copy.gameObject = clone;
                if (copy is Behaviour b) { b.awoken = false; b.started = false; behaviours.Add(b); }
                if (copy is Transform t)
                {
                    t.children = new List<Transform>();
                    t.parentTransform = null;
                    clone.components[0] = t;
                    clone.transform = t;
                    if (parent != null) { t.parentTransform = parent; parent.children.Add(t); }
                }
                else clone.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, clone.transform, map);
            if (source.activeSelf && parent != null) clone.SetActive(true);
            return clone;
        }
        #endregion

        #region Coroutines and invokes
        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay)
        {
            invocations.Add(new Invocation { owner = owner, method = method, time = Time.time + delay });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invocations.RemoveAll(i => i.owner == owner && i.method == method);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine { owner = owner };
            coroutine.stack.Push(routine);
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void StopCoroutine(MonoBehaviour owner, string method)
        {
            coroutines.RemoveAll(co => co.owner == owner && co.method == method);
        }

        static void Step(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { LogException(e); more = false; co.stack.Clear(); }
                if (!more)
                {
                    if (co.stack.Count > 0) co.stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested && !(top.Current is CustomYieldInstruction)) { co.stack.Push(nested); continue; }
                co.waitFor = top.Current;
                co.frame = frameCount;
                co.endOfFrame = inEndOfFrame ? frameCount : -1;
                co.resumeAt = top.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
                return;
            }
            co.done = true;
            coroutines.Remove(co);
        }

        static bool inEndOfFrame;

        static void ResumeCoroutines(bool endOfFrame)
        {
            inEndOfFrame = endOfFrame;
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done || !coroutines.Contains(co) || (co.waitFor is WaitForEndOfFrame) != endOfFrame) continue;
                if (endOfFrame ? co.endOfFrame == frameCount : co.frame == frameCount) continue;
                bool ready;
                if (co.waitFor is WaitForSeconds) ready = Time.time >= co.resumeAt;
                else if (co.waitFor is Coroutine inner) ready = inner.done;
                else if (co.waitFor is CustomYieldInstruction custom) ready = !custom.keepWaiting;
                else ready = true;
                if (!ready) continue;
                Step(co);
            }
            inEndOfFrame = false;
        }
        #endregion
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string method;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal int frame;
        internal int endOfFrame = -1;
        internal float resumeAt;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
}
