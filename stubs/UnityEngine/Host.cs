// Stand-in for Unity: the player loop (messages, frames, destroys, scene loads) and the host API that drives it. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        // ---- settings and records ----
        static string resourcesPath;
        public static string ScenesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Scenes");
        public static string ResourcesPath
        {
            get => resourcesPath ?? Path.Combine(AppContext.BaseDirectory, "Resources");
            set { resourcesPath = value; Resources.Clear(); }
        }
        public static bool QuitRequested { get; set; }
        public static readonly List<string> Played = new List<string>(), Opened = new List<string>(), Loaded = new List<string>(), Logs = new List<string>(), Notified = new List<string>();
        static int playedSeen, openedSeen, loadedSeen, logsSeen, notifiedSeen;
        public static void Record(List<string> list, string s) => list.Add(s);

        // ---- state ----
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<(string name, LoadSceneMode mode)> loads = new List<(string, LoadSceneMode)>();
        static readonly List<(Object obj, double due)> pendingDestroys = new List<(Object, double)>();
        internal static int frame, escapeFrame = -1;
        internal static double now;
        static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();

        public static IEnumerable<GameObject> Roots => roots.ToArray();

        public static void Reset()
        {
            foreach (var r in roots.ToArray())
                foreach (var g in r.Tree(true)) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
            roots.Clear(); loads.Clear(); pendingDestroys.Clear(); Coroutines.running.Clear();
            Played.Clear(); Opened.Clear(); Loaded.Clear(); Logs.Clear(); Notified.Clear();
            playedSeen = openedSeen = loadedSeen = logsSeen = notifiedSeen = 0;
            // A fixed seed, so every run gives the same random numbers; Unity seeds with a varying
            // value.
            Random.InitState(0);
            frame = 0; now = 0; escapeFrame = -1; QuitRequested = false;
            Resources.Clear();
        }

        // ---- driving ----
        public static void LoadScene(string name) { SceneManager.LoadScene(name); EndOfFrame(); }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                frame++;
                // Time advances a fixed 1/60 s and FixedUpdate runs exactly once a frame, where
                // Unity runs FixedUpdate zero or more times a frame on its own fixed step.
                now = frame / 60.0;
                StartPass();
                Pass("FixedUpdate");
                Pass("Update");
                Coroutines.Step();
                Pass("LateUpdate");
                EndOfFrame();
            }
        }

        public static void Seconds(float s) => Step((int)Math.Ceiling(s * 60 - 1e-6));

        public static void KeyEscape()
        {
            escapeFrame = frame + 1;
            try { Step(1); } finally { escapeFrame = -1; }
        }

        public static GameObject Find(string name)
        {
            GameObject found = null;
            foreach (var g in ActiveObjects()) if (g.name == name) found = g;
            return found;
        }

        // Button → onClick; Toggle → isOn = true; else pointer down and up. The nearest of them from the object up handles it.
        public static bool Tap(string name) => Deliver(name, x =>
        {
            var b = x.GetComponent<Button>();
            if (b != null) { if (!b.interactable || Blocked(x)) return false; b.onClick.Invoke(b); return true; }
            var t = x.GetComponent<Toggle>();
            if (t != null) { if (!t.interactable || Blocked(x)) return false; t.isOn = true; return true; }
            var p = x.GetComponent<PointerEvents>();
            if (p != null) { if (Blocked(x)) return false; p.Down(); p.Up(); return true; }
            return null;
        });
        public static bool Press(string name) => Deliver(name, x => Pointer(x, true));
        public static bool Release(string name) => Deliver(name, x => Pointer(x, false));

        static bool? Pointer(GameObject x, bool down)
        {
            var p = x.GetComponent<PointerEvents>();
            if (p == null) return null;
            if (Blocked(x)) return false;
            if (down) p.Down(); else p.Up();
            return true;
        }

        static bool Deliver(string name, Func<GameObject, bool?> handle)
        {
            var g = Find(name);
            if (g == null) return false;
            bool done = false;
            try
            {
                for (var t = g.tr; t != null; t = t.parentT)
                {
                    bool? r = handle(t.go);
                    if (r.HasValue) { done = r.Value; break; }
                }
            }
            catch (Exception e) { Report(e, "tap " + name); done = true; }
            // Destroys and scene loads caused by the tap apply at once, without the Update passes
            // Unity would run before the frame ends.
            EndOfFrame();
            return done;
        }

        static bool Blocked(GameObject g)
        {
            for (var t = g.tr; t != null; t = t.parentT)
                foreach (var c in t.go.comps) if (c is CanvasGroup cg && !cg.blocksRaycasts) return true;
            return false;
        }

        public static void Pause(bool on) => Broadcast("OnApplicationPause", 1, on);
        public static void Focus(bool on) => Broadcast("OnApplicationFocus", 1, on);
        public static void Quit() => Broadcast("OnApplicationQuit", 0, null);

        static void Broadcast(string message, int argc, object arg)
        {
            foreach (var mb in LiveBehaviours()) if (Running(mb)) Call(mb, message, argc, arg);
            EndOfFrame();
        }

        // ---- the screen as text ----
        public static string Dump()
        {
            var sb = new StringBuilder();
            foreach (var r in roots.ToArray()) if (r.activeSelfFlag) DumpNode(r, 0, sb);
            void Section(List<string> list, ref int seen, string prefix)
            {
                for (int i = seen; i < list.Count; i++) sb.Append(prefix).Append(list[i]).Append('\n');
                seen = list.Count;
            }
            Section(Played, ref playedSeen, "played: ");
            Section(Opened, ref openedSeen, "opened: ");
            Section(Loaded, ref loadedSeen, "loaded: ");
            Section(Logs, ref logsSeen, "log: ");
            Section(Notified, ref notifiedSeen, "notification ");
            return sb.ToString();
        }

        static void DumpNode(GameObject g, int depth, StringBuilder sb)
        {
            var inv = CultureInfo.InvariantCulture;
            sb.Append(' ', depth * 2).Append(g.name);
            var text = g.GetComponent<Text>();
            if (text != null) sb.Append(" \"").Append((text.text ?? "").Replace("\n", "\\n")).Append('"');
            var toggle = g.GetComponent<Toggle>();
            if (toggle != null) sb.Append(toggle.isOn ? " [on]" : " [off]");
            var image = g.GetComponent<Image>();
            if (image != null && image.fillAmount < 1) sb.Append(" fill=").Append(image.fillAmount.ToString("0.00", inv));
            var slider = g.GetComponent<Slider>();
            if (slider != null) sb.Append(" value=").Append(slider.value.ToString("0.##", inv));
            sb.Append('\n');
            foreach (var ch in g.tr.children.ToArray()) if (ch.go.activeSelfFlag) DumpNode(ch.go, depth + 1, sb);
        }

        // ---- object tree and messages ----
        internal static IEnumerable<GameObject> ActiveObjects()
        {
            var list = new List<GameObject>();
            foreach (var r in roots.ToArray()) list.AddRange(r.Tree(false));
            return list;
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var g in ActiveObjects()) foreach (var c in g.comps) if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        static bool Running(MonoBehaviour mb) => !mb.destroyed && mb.enabledState && mb.go.Live && mb.go.ActiveInHierarchy;

        static void StartPass()
        {
            for (int round = 0; round < 16; round++)
            {
                bool any = false;
                foreach (var mb in LiveBehaviours())
                {
                    if (mb.started || !Running(mb)) continue;
                    any = true;
                    mb.started = true;
                    if (Call(mb, "Start", 0, null) is IEnumerator routine && Running(mb)) Coroutines.Start(mb, routine);
                }
                if (!any) break;
            }
        }

        static void Pass(string message)
        {
            foreach (var mb in LiveBehaviours()) if (mb.started && Running(mb)) Call(mb, message, 0, null);
        }

        // Calls a message by name (private too; the most derived declaration); an exception is logged and the frame goes on.
        internal static object Call(MonoBehaviour mb, string name, int argc, object arg)
        {
            var key = (mb.GetType(), name, argc);
            if (!messages.TryGetValue(key, out var m))
            {
                for (var t = mb.GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var x in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (x.Name == name && !x.IsGenericMethodDefinition && x.GetParameters().Length == argc) { m = x; break; }
                messages[key] = m;
            }
            if (m == null) return null;
            if (argc == 1 && !m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)) return null;
            try { return m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, argc == 0 ? null : new[] { arg }, null); }
            catch (Exception e) { Report(e, mb.GetType().Name + "." + name); return null; }
        }

        internal static void Report(Exception e, string where)
        {
            string s = "exception: " + e.GetType().Name + ": " + e.Message + " at " + where;
            Logs.Add(s);
            Console.Error.WriteLine(s);
            Console.Error.WriteLine(e.StackTrace);
        }

        // Awake then OnEnable for each behaviour of the active part of the tree.
        internal static void Activate(GameObject root)
        {
            foreach (var g in root.Tree(false))
            {
                if (!g.Live || !g.ActiveInHierarchy) continue;
                foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour mb && !mb.destroyed) Wake(mb);
            }
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", 0, null); }
            if (!mb.enabledState && !mb.destroyed && mb.go.ActiveInHierarchy) { mb.enabledState = true; Call(mb, "OnEnable", 0, null); }
        }

        static void Deactivate(GameObject root)
        {
            foreach (var g in root.Tree(true))
                foreach (var c in g.comps.ToArray())
                    if (c is MonoBehaviour mb && mb.enabledState)
                    {
                        mb.enabledState = false;
                        Coroutines.StopFor(mb);
                        Call(mb, "OnDisable", 0, null);
                    }
        }

        internal static void ActivityChanged(GameObject g, bool before)
        {
            if (!g.Live) return;
            bool after = g.ActiveInHierarchy;
            if (!before && after) Activate(g);
            else if (before && !after) Deactivate(g);
        }

        internal static Component AddComponent(GameObject g, Type type, bool require = true)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return g.tr;
            if (require) AddRequired(g, type);
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = g;
            g.comps.Add(c);
            if (c is MonoBehaviour mb && g.Live && g.ActiveInHierarchy) Wake(mb);
            return c;
        }

        internal static void AddRequired(GameObject g, Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                bool has = false;
                foreach (var c in g.comps) has |= r.Required.IsInstanceOfType(c);
                if (!has) AddComponent(g, r.Required);
            }
        }

        // ---- destroys and scene loads at the end of the frame ----
        internal static void ScheduleDestroy(Object obj, float t) => pendingDestroys.Add((obj, now + Math.Max(0, t)));

        static void EndOfFrame()
        {
            RunDestroys();
            while (loads.Count > 0)
            {
                var (name, mode) = loads[0];
                loads.RemoveAt(0);
                ApplyLoad(name, mode);
            }
            RunDestroys();
        }

        static void RunDestroys()
        {
            for (int i = 0; i < pendingDestroys.Count;)
            {
                if (pendingDestroys[i].due <= now + 1e-9) { var o = pendingDestroys[i].obj; pendingDestroys.RemoveAt(i); DestroyNow(o); }
                else i++;
            }
        }

        static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (Resources.assets.Contains(o)) { Logs.Add("Destroying assets is not permitted to avoid data loss."); return; }
            if (o is GameObject g)
            {
                var tree = g.Tree(true);
                foreach (var x in tree)
                    foreach (var c in x.comps.ToArray())
                        if (c is MonoBehaviour mb && mb.enabledState) { mb.enabledState = false; Call(mb, "OnDisable", 0, null); }
                foreach (var x in tree)
                    foreach (var c in x.comps.ToArray())
                        if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy", 0, null);
                if (g.tr.parentT != null) g.tr.parentT.children.Remove(g.tr);
                else roots.Remove(g);
                foreach (var x in tree)
                {
                    x.destroyed = true;
                    foreach (var c in x.comps) { c.destroyed = true; if (c is MonoBehaviour mb) Coroutines.StopFor(mb); }
                }
            }
            else if (o is Component c)
            {
                // A Transform is silently kept; Unity refuses to destroy it and logs an error.
                if (c is Transform) return;
                if (c is MonoBehaviour mb)
                {
                    Coroutines.StopFor(mb);
                    if (mb.enabledState) { mb.enabledState = false; Call(mb, "OnDisable", 0, null); }
                    if (mb.awoken) Call(mb, "OnDestroy", 0, null);
                }
                c.go.comps.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        static void ApplyLoad(string name, LoadSceneMode mode)
        {
            string file = Path.Combine(ScenesPath ?? "", name + ".scene");
            if (!File.Exists(file))
            {
                Logs.Add("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            if (mode == LoadSceneMode.Single)
                foreach (var r in roots.ToArray()) if (!r.keep) DestroyNow(r);
            var built = ViewLoader.Build(file);
            foreach (var r in built) { r.sceneRoot = true; roots.Add(r); }
            Loaded.Add(name);
            foreach (var r in built) if (r.activeSelfFlag && !r.destroyed) Activate(r);
        }
    }
}
