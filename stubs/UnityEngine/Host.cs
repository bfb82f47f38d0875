// Stand-in for the Unity player: the frame loop (life cycle, coroutines, Invoke, destroy queue, Time),
// the text screen that stands in for the renderer, and the typed input commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<(MonoBehaviour owner, string method, float due, float repeat)> invokes = new List<(MonoBehaviour, string, float, float)>();
        private static readonly List<(Object obj, float due)> destroyQueue = new List<(Object, float)>();
        private static readonly Dictionary<(Type, string), MethodInfo> lifeMethods = new Dictionary<(Type, string), MethodInfo>();
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        internal static bool quitRequested;
        internal static float levelLoadTime;
        private static bool stickHeld;

        public const float FrameTime = 1f / 30f;
        public static string ResourcesDir { get; private set; }
        public static string PersistentDataPath { get; private set; }
        public static bool QuitRequested { get { return quitRequested; } }
        internal static string DeviceId { get { return "desktop-" + Environment.MachineName; } }

        public static void Init(string resourcesDir, string persistentDataPath)
        {
            ResourcesDir = resourcesDir;
            PersistentDataPath = persistentDataPath;
            System.IO.Directory.CreateDirectory(persistentDataPath);
            PlayerPrefs.Reset();
            // The player logs an exception thrown on a socket or pool thread and goes on; .NET
            // would end the process. The handler can be set once a process (a test boots many times).
            try
            {
                System.Runtime.ExceptionServices.ExceptionHandling.SetUnhandledExceptionHandler(e =>
                {
                    Console.Error.WriteLine("[Exception] " + e);
                    return true;
                });
            }
            catch (InvalidOperationException) { }
        }

        // One call = one frame.
        public static void RunFrame(float deltaSeconds)
        {
            Time.unscaledDeltaTime = deltaSeconds;
            // Time.deltaTime is never capped here; Unity limits it to Time.maximumDeltaTime, so
            // one long frame here can move Time.time further than it would in Unity.
            Time.deltaTime = deltaSeconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += deltaSeconds;
            // Time.realtimeSinceStartup grows only by the frame's delta here, not by the wall
            // clock as in Unity, so it stands still between RunFrame calls.
            Time.realtimeSinceStartup += deltaSeconds;
            Time.frameCount++;
            Phone.Deliver();

            List<MonoBehaviour> live = Behaviours();
            foreach (MonoBehaviour b in live)
            {
                if (b.started || !b.isActiveAndEnabled || b.destroyed) continue;
                b.started = true;
                if (CallLife(b, "Start") is IEnumerator e) b.StartCoroutine(e);
            }
            // FixedUpdate runs exactly once per frame here, with the frame's delta; Unity runs it
            // at Time.fixedDeltaTime steps, which can be zero or several times in one frame.
            RunPhase(live, "FixedUpdate");
            RunPhase(live, "Update");
            RunInvokes();
            ResumeCoroutines(false);
            RunPhase(live, "LateUpdate");
            ResumeCoroutines(true);
            foreach ((Object obj, float due) in destroyQueue.ToArray())
            {
                if (due > Time.time) continue;
                destroyQueue.Remove((obj, due));
                DestroyNow(obj);
            }
            SceneManagement.SceneManager.LoadPending();
        }

        private static void RunPhase(List<MonoBehaviour> live, string method)
        {
            foreach (MonoBehaviour b in live)
                if (b.started && b.isActiveAndEnabled && !b.destroyed) CallLife(b, method);
        }

        private static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in AllObjects(false))
                foreach (Component c in go.components)
                    if (c is MonoBehaviour m) list.Add(m);
            return list;
        }

        // Active (or all) GameObjects of the scene, parents before children.
        internal static IEnumerable<GameObject> AllObjects(bool includeInactive)
        {
            Stack<Transform> stack = new Stack<Transform>();
            for (int i = roots.Count - 1; i >= 0; i--) stack.Push(roots[i].transform);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                GameObject go = t.gameObject;
                if (go.destroyed || (!includeInactive && !go.activeSelf)) continue;
                yield return go;
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
        }

        // The names from the root down; numbered, the n-th (n >= 2) of the active siblings of a name is "name#n".
        internal static string PathOf(GameObject go, bool numbered = false)
        {
            string p = Name(go.transform, numbered);
            for (Transform t = go.transform.parent; t != null; t = t.parent) p = Name(t, numbered) + "/" + p;
            return p;
        }

        private static string Name(Transform t, bool numbered)
        {
            IEnumerable<Transform> siblings = t.parent != null ? t.parent.children : roots.Select(r => r.transform);
            int n = numbered ? siblings.TakeWhile(s => s != t).Count(s => s.name == t.name && s.gameObject.activeSelf) + 1 : 1;
            return n > 1 ? t.name + "#" + n : t.name;
        }

        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type hit)) return hit;
            Type found = null;
            // only the assemblies of this engine's own load context (a test may load the game twice)
            foreach (Assembly a in System.Runtime.Loader.AssemblyLoadContext.GetLoadContext(typeof(Host).Assembly).Assemblies)
            {
                Type[] all;
                try { all = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { all = e.Types.Where(t => t != null).ToArray(); }
                found = all.FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);
                if (found != null) break;
            }
            types[name] = found;
            return found;
        }

        private static object CallLife(Behaviour b, string method)
        {
            Type type = b.GetType();
            if (!lifeMethods.TryGetValue((type, method), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                    m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                lifeMethods[(type, method)] = m;
            }
            if (m == null) return null;
            try
            {
                return m.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        // Brings a behaviour's Awake/OnEnable/OnDisable up to date with its enabled flag and its object's activity.
        internal static void Refresh(Behaviour b)
        {
            if (b.destroyed || b.go == null || !b.go.inScene) return;
            bool active = b.go.activeInHierarchy;
            if (active && !b.awoken)
            {
                b.awoken = true;
                CallLife(b, "Awake");
                if (b.destroyed) return;
                active = b.go.activeInHierarchy;
            }
            bool want = b.awoken && active && b.enabled;
            if (want && !b.onEnabledCalled)
            {
                b.onEnabledCalled = true;
                CallLife(b, "OnEnable");
            }
            else if (!want && b.onEnabledCalled)
            {
                b.onEnabledCalled = false;
                CallLife(b, "OnDisable");
            }
            if (!active && b is MonoBehaviour mb) StopCoroutines(mb, c => true);
        }

        internal static void Refresh(GameObject go)
        {
            if (!go.inScene) return;
            foreach (Component c in go.components.ToArray())
                if (c is Behaviour b) Refresh(b);
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            // A coroutine is started here whatever the owner's activity; Unity logs an error and
            // starts none when the owner's GameObject is inactive.
            Coroutine c = new Coroutine { owner = owner, root = routine, methodName = MethodNameOf(routine) };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        private static string MethodNameOf(IEnumerator routine)
        {
            string n = routine.GetType().Name;
            int a = n.IndexOf('<'), b = n.IndexOf('>');
            return a >= 0 && b > a ? n.Substring(a + 1, b - a - 1) : n;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.owner == (object)owner && match(c)) { c.done = true; coroutines.Remove(c); }
        }

        private static bool Ready(Coroutine c, bool endOfFrame)
        {
            object w = c.waitFor;
            if (endOfFrame) return w is WaitForEndOfFrame;
            if (w is WaitForEndOfFrame || Time.frameCount < c.waitFrame) return false;
            switch (w)
            {
                case float until: return Time.time >= until;
                case double realUntil: return Time.realtimeSinceStartup >= realUntil;
                case WWW www: return www.isDone;
                case AsyncOperation op: return op.isDone;
                case Coroutine other: return other.done;
                default: return true;
            }
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner == null || c.owner.destroyed) { c.done = true; coroutines.Remove(c); continue; }
                if (Ready(c, endOfFrame)) Step(c);
            }
        }

        // Runs a coroutine to its next yield and records what it waits for.
        private static void Step(Coroutine c)
        {
            while (c.stack.Count > 0 && !c.done)
            {
                IEnumerator e = c.stack.Peek();
                bool more;
                try
                {
                    more = e.MoveNext();
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                    break;
                }
                if (!more) { c.stack.Pop(); continue; }
                object y = e.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.waitFrame = Time.frameCount + 1;
                c.waitFor = y is WaitForSeconds s ? Time.time + s.seconds
                    : y is WaitForSecondsRealtime r ? (object)(double)(Time.realtimeSinceStartup + r.seconds)
                    : y;
                return;
            }
            c.done = true;
            coroutines.Remove(c);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invokes.Add((owner, method, Time.time + delay, repeat));
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Any(i => i.owner == (object)owner && i.method == method);
        }
        private static void RunInvokes()
        {
            foreach (var inv in invokes.ToArray())
            {
                if (inv.due > Time.time || !invokes.Remove(inv)) continue;
                if (inv.owner.destroyed) continue;
                if (inv.repeat >= 0f) invokes.Add((inv.owner, inv.method, inv.due + Math.Max(inv.repeat, 0.0001f), inv.repeat));
                Messages.Call(inv.owner, inv.method, null);
            }
        }

        // ---- destruction and scenes ----

        internal static void QueueDestroy(Object obj, float delay) { destroyQueue.Add((obj, Time.time + delay)); }

        /// <summary>
        /// Destroying a Transform here destroys its whole GameObject; Unity refuses to destroy a
        /// Transform component and logs an error instead.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyComponent(c);
                go.destroyed = true;
                Transform p = go.transform.parent;
                if (p != null) p.children.Remove(go.transform);
                roots.Remove(go);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component comp)
            {
                DestroyComponent(comp);
                comp.gameObject?.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            if (c is Behaviour b)
            {
                if (b.onEnabledCalled) { b.onEnabledCalled = false; CallLife(b, "OnDisable"); }
                if (b.awoken) CallLife(b, "OnDestroy");
                if (b is MonoBehaviour m) { StopCoroutines(m, x => true); CancelInvoke(m, null); }
            }
            c.destroyed = true;
        }

        internal static void ClearScene()
        {
            foreach (GameObject go in roots.ToArray())
                if (!go.keepOnLoad) DestroyNow(go);
            levelLoadTime = Time.time;
        }

        // ---- the text screen and typed input ----

        // Every active GameObject with its path (numbered for the typed screen), plus UILabel text, UISprite name and UIInput value.
        public static string[] Screen(bool numbered = false)
        {
            List<string> lines = new List<string>();
            foreach (GameObject go in AllObjects(false))
            {
                if (!Drawn(go)) continue;
                StringBuilder sb = new StringBuilder(PathOf(go, numbered));
                foreach (Component c in go.components)
                {
                    string prop = c.GetType().Name switch { "UILabel" => "text", "UISprite" => "spriteName", "UIInput" => "value", _ => null };
                    if (prop == null) continue;
                    object v = c.GetType().GetProperty(prop)?.GetValue(c);
                    sb.Append("  [").Append(c.GetType().Name).Append(' ').Append(v).Append(']');
                }
                lines.Add(sb.ToString());
            }
            return lines.ToArray();
        }

        // What the UI camera draws: objects in a panel (NGUI's UIPanel) that no panel above faded out, and
        // standing less than a screen from its middle, in pixels of the UI root (as the code parks pooled
        // objects far off; the layouts give no positions, so a list starts at the middle).
        private static bool Drawn(GameObject go)
        {
            Vector3 p = go.transform.root.InverseTransformPoint(go.transform.position);
            if (Mathf.Abs(p.x) >= UnityEngine.Screen.width || Mathf.Abs(p.y) >= UnityEngine.Screen.height) return false;
            return PanelAlpha(go) > 0f;
        }

        // The alpha of the panels above go multiplied, or null when go is in no panel.
        private static float? PanelAlpha(GameObject go)
        {
            float? alpha = null;
            for (Transform t = go.transform; t != null; t = t.parent)
                foreach (Component c in t.gameObject.components)
                    if (c.GetType().Name == "UIPanel")
                        alpha = (alpha ?? 1f) * ((c.GetType().GetProperty("alpha")?.GetValue(c) ?? c.GetType().GetField("alpha")?.GetValue(c)) is float a ? a : 1f);
            return alpha;
        }

        // The object at a path as the typed screen prints it or at a plain one (the first that has it), else ending with it.
        public static GameObject FindPath(string path)
        {
            GameObject suffix = null;
            foreach (GameObject go in AllObjects(false))
                foreach (string p in new[] { PathOf(go, true), PathOf(go) })
                {
                    if (p == path) return go;
                    if (suffix == null && p.EndsWith("/" + path)) suffix = go;
                }
            return suffix;
        }

        // Runs one typed command and returns its output text.
        public static string Command(string line)
        {
            string[] parts = (line ?? "").Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return "";
            string cmd = parts[0], arg = parts.Length > 1 ? parts[1] : "";
            switch (cmd)
            {
                case "click":
                case "press":
                case "release":
                case "type":
                case "submit":
                {
                    GameObject go = FindPath(arg);
                    if (go == null) return "no active object " + arg;
                    if (PanelAlpha(go) == 0f) return "not shown: " + arg;
                    if (cmd == "click") go.SendMessage("OnClick");
                    else if (cmd == "press" || cmd == "release") go.SendMessage("OnPress", cmd == "press");
                    else
                    {
                        // into a UIInput, or an entry of a UIPopupList chosen by its text
                        Component input = go.GetComponent("UIInput") ?? go.GetComponent("UIPopupList");
                        if (input == null) return "no UIInput on " + arg;
                        if (cmd == "submit") input.GetType().GetMethod("Submit").Invoke(input, null);
                        else input.GetType().GetProperty("value").SetValue(input, parts.Length > 2 ? parts[2] : "");
                    }
                    RunFrame(FrameTime);
                    return cmd + " " + arg;
                }
                case "drag":
                {
                    // a finger's drag of a scroll view's content by dy, then the drag's end
                    GameObject go = FindPath(arg);
                    if (go == null) return "no active object " + arg;
                    Component view = go.GetComponent("UIScrollView");
                    if (view == null) return "no UIScrollView on " + arg;
                    if (parts.Length < 3 || !float.TryParse(parts[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float dy)) return "drag <path> <dy>";
                    go.transform.localPosition += new Vector3(0f, dy, 0f);
                    (view.GetType().GetField("onDragFinished").GetValue(view) as Delegate)?.DynamicInvoke();
                    RunFrame(FrameTime);
                    return "drag " + arg;
                }
                case "stick":
                    return Stick(arg);
                case "key":
                {
                    if (!Enum.TryParse(arg, true, out KeyCode key)) return "no key " + arg;
                    Input.keys.Add(key);
                    Input.keysDown.Add(key);
                    RunFrame(FrameTime);
                    Input.keys.Clear();
                    Input.keysDown.Clear();
                    return "key " + key;
                }
                case "screen":
                    return string.Join("\n", Screen(true));
                case "wait":
                {
                    if (!float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float secs)) return "wait <seconds>";
                    Wait(secs);
                    return "";
                }
                case "quit":
                    quitRequested = true;
                    return "quit";
                default:
                    return Phone.Command(parts) ?? "unknown command " + cmd;
            }
        }

        // Runs frames for that long, paced to the wall clock so that network answers can arrive.
        public static void Wait(float seconds)
        {
            // a phone in the background runs no frames; only its clock goes on
            if (Phone.paused) { Time.realtimeSinceStartup += seconds; return; }
            Stopwatch sw = Stopwatch.StartNew();
            for (int n = 1; n * FrameTime <= seconds + 1e-4f && !quitRequested; n++)
            {
                RunFrame(FrameTime);
                int ahead = (int)(n * FrameTime * 1000 - sw.ElapsedMilliseconds);
                if (ahead > 0) Thread.Sleep(ahead);
            }
        }

        // The joystick (src's UIJoyStick) reads Input touches: one finger goes down beside the stick's
        // screen position in the typed direction (0 = right, 90 = up) and moves further that way; it stays
        // held until the next stick command; "stick off" lifts it.
        private static string Stick(string arg)
        {
            if (stickHeld) { SetTouch(TouchPhase.Ended, Input.touches[0].position); RunFrame(FrameTime); stickHeld = false; }
            Input.touches.Clear();
            if (arg == "off" || arg == "release") return "stick off";
            if (!float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float deg)) return "stick <degrees>|off";
            Vector2 dir = new Vector2(Mathf.Cos(deg * Mathf.Deg2Rad), Mathf.Sin(deg * Mathf.Deg2Rad));
            Vector2 start = StickScreenPoint() + dir * 40f;
            SetTouch(TouchPhase.Began, start);
            RunFrame(FrameTime);
            // a long drag, so that what the stick keeps of the last heading weighs little
            SetTouch(TouchPhase.Moved, start + dir * 200f);
            RunFrame(FrameTime);
            SetTouch(TouchPhase.Stationary, start + dir * 200f);
            stickHeld = true;
            return "stick " + deg;
        }

        private static Vector2 StickScreenPoint()
        {
            Vector2 center = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
            GameObject go = AllObjects(false).FirstOrDefault(g => g.GetComponent("UIJoyStick") != null);
            if (go == null) return center;
            Component stick = go.GetComponent("UIJoyStick");
            Camera cam = stick.GetType().GetField("RelatedCamera")?.GetValue(stick) as Camera ?? Camera.main;
            return cam == null ? center : (Vector2)cam.WorldToScreenPoint(go.transform.position);
        }

        private static void SetTouch(TouchPhase phase, Vector2 pos)
        {
            Input.touches.Clear();
            Input.touches.Add(new Touch { fingerId = 0, phase = phase, position = pos });
            Input.mousePosition = pos;
        }
    }
}
