// Stand-in for Unity: SceneManager and the reader of the plain-text view/scene files that replace prefabs and scenes. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public class SceneManager
    {
        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        /// <summary>
        /// This only adds the name and mode to Host.loads. Unity's LoadScene loads the scene
        /// itself, on the next frame.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Host.loads.Add((sceneName, mode));
    }
}

namespace UnityEngine
{
    // One line an object, two spaces of indent a child:
    //   [-]Name [Tag]: Comp Comp(field=value, ...) ...     or     [-]Name: @Prefabs/Path [Comp(...)...]
    internal static class ViewLoader
    {
        sealed class Node
        {
            public int line, depth;
            public string name, tag, nested;
            public bool active = true;
            public readonly List<(string type, List<(string key, string value)> args)> comps = new List<(string, List<(string, string)>)>();
            public readonly List<Component> made = new List<Component>();
            public GameObject go;
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static bool scannedBaseDir;
        const BindingFlags Inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static Exception Error(string file, int line, string msg) => new FormatException(file + ":" + line + ": " + msg);

        internal static GameObject LoadView(string file, string path)
        {
            var roots = Build(file);
            if (roots.Count != 1) throw Error(file, 1, "a view holds exactly one root object");
            return roots[0];
        }

        // Builds the objects of a file (not live, no messages); the caller makes scene roots live.
        internal static List<GameObject> Build(string file)
        {
            var nodes = Parse(file);
            var stack = new List<Node>();
            var roots = new List<GameObject>();
            foreach (var n in nodes)
            {
                if (n.depth > stack.Count) throw Error(file, n.line, "indent jumps more than one level");
                stack.RemoveRange(n.depth, stack.Count - n.depth);
                var compTypes = new List<Type>();
                bool rect = false;
                foreach (var (type, _) in n.comps)
                {
                    Type t = ResolveType(type) ?? throw Error(file, n.line, "unknown component '" + type + "'");
                    compTypes.Add(t);
                    rect |= t == typeof(RectTransform) || typeof(UIBehaviour).IsAssignableFrom(t) || RequiresRect(t);
                }
                GameObject g;
                if (n.nested != null)
                {
                    var asset = Resources.LoadAsset(n.nested, typeof(GameObject)) as GameObject ?? throw Error(file, n.line, "no view '" + n.nested + "'");
                    g = Cloner.CloneTree(asset, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance));
                    g.name = n.name;
                }
                else g = new GameObject(n.name, rect);
                g.activeSelfFlag = n.active;
                if (n.tag != null) g.tag = n.tag;
                n.go = g;
                if (n.depth == 0) roots.Add(g);
                else { var p = stack[n.depth - 1].go.tr; g.tr.parentT = p; p.children.Add(g.tr); }
                stack.Add(n);
                foreach (var t in compTypes)
                    n.made.Add(typeof(Transform).IsAssignableFrom(t) ? g.tr : Host.AddComponent(g, t, false));
                foreach (var t in compTypes) Host.AddRequired(g, t);
            }
            foreach (var n in nodes)
                for (int pass = 0; pass < 2; pass++) // plain values first, then event wiring
                    for (int i = 0; i < n.comps.Count; i++)
                        foreach (var (key, value) in n.comps[i].args)
                            SetMember(n.made[i], key, value, pass, nodes, roots, file, n.line);
            return roots;
        }

        static bool RequiresRect(Type t)
        {
            foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true)) if (r.Required == typeof(RectTransform)) return true;
            return false;
        }

        // ---- parsing ----
        static List<Node> Parse(string file)
        {
            var nodes = new List<Node>();
            string[] lines = File.ReadAllLines(file);
            for (int i = 0; i < lines.Length; i++)
            {
                string s = StripComment(lines[i]);
                if (s.Trim().Length == 0) continue;
                int sp = 0;
                while (sp < s.Length && s[sp] == ' ') sp++;
                if (sp % 2 != 0) throw Error(file, i + 1, "indent must be a multiple of two spaces");
                var n = new Node { line = i + 1, depth = sp / 2 };
                s = s.Trim();
                if (s.StartsWith("-")) { n.active = false; s = s.Substring(1).TrimStart(); }
                int colon = s.IndexOf(':');
                string head = colon < 0 ? s : s.Substring(0, colon).Trim(), rest = colon < 0 ? "" : s.Substring(colon + 1);
                if (head.EndsWith("]") && head.IndexOf('[') > 0)
                {
                    int b = head.LastIndexOf('[');
                    n.tag = head.Substring(b + 1, head.Length - b - 2).Trim();
                    head = head.Substring(0, b).Trim();
                }
                n.name = head;
                ParseComponents(rest, n, file);
                nodes.Add(n);
            }
            return nodes;
        }

        static string StripComment(string s)
        {
            bool q = false;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && q) { i++; continue; }
                if (s[i] == '"') q = !q;
                else if (s[i] == '#' && !q) return s.Substring(0, i);
            }
            return s;
        }

        static void ParseComponents(string s, Node n, string file)
        {
            int i = 0;
            while (i < s.Length)
            {
                if (char.IsWhiteSpace(s[i])) { i++; continue; }
                int start = i;
                while (i < s.Length && !char.IsWhiteSpace(s[i]) && s[i] != '(') i++;
                string word = s.Substring(start, i - start);
                while (i < s.Length && s[i] == ' ') i++;
                var args = new List<(string, string)>();
                if (i < s.Length && s[i] == '(')
                {
                    int close = Matching(s, i, file, n.line);
                    foreach (var part in Split(s.Substring(i + 1, close - i - 1)))
                    {
                        int eq = part.IndexOf('=');
                        if (eq < 0) throw Error(file, n.line, "expected field=value in '" + part + "'");
                        args.Add((part.Substring(0, eq).Trim(), part.Substring(eq + 1).Trim()));
                    }
                    i = close + 1;
                }
                if (word.StartsWith("@")) n.nested = word.Substring(1);
                else n.comps.Add((word, args));
            }
        }

        static int Matching(string s, int open, string file, int line)
        {
            int depth = 0; bool q = false;
            for (int i = open; i < s.Length; i++)
            {
                char c = s[i];
                if (q) { if (c == '\\') i++; else if (c == '"') q = false; continue; }
                if (c == '"') q = true;
                else if (c == '(' || c == '[') depth++;
                else if ((c == ')' || c == ']') && --depth == 0) return i;
            }
            throw Error(file, line, "unclosed '('");
        }

        // Splits on top-level commas (not inside quotes, brackets or parentheses).
        static List<string> Split(string s)
        {
            var parts = new List<string>();
            int depth = 0, start = 0; bool q = false;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (q) { if (c == '\\') i++; else if (c == '"') q = false; continue; }
                if (c == '"') q = true;
                else if (c == '[' || c == '(') depth++;
                else if (c == ']' || c == ')') depth--;
                else if (c == ',' && depth == 0) { parts.Add(s.Substring(start, i - start).Trim()); start = i + 1; }
            }
            string last = s.Substring(start).Trim();
            if (last.Length > 0 || parts.Count > 0) parts.Add(last);
            return parts;
        }

        static string Unquote(string s)
        {
            if (s.Length < 2 || s[0] != '"' || s[s.Length - 1] != '"') return s;
            var sb = new StringBuilder();
            for (int i = 1; i < s.Length - 1; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length - 1)
                {
                    char c = s[++i];
                    sb.Append(c == 'n' ? '\n' : c == 't' ? '\t' : c);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        // ---- types ----
        internal static Type ResolveType(string name)
        {
            if (types.TryGetValue(name, out var t)) return t;
            t = Search(name);
            if (t == null && !scannedBaseDir)
            {
                scannedBaseDir = true; // assemblies the host references but has not touched yet
                var loaded = new HashSet<string>();
                foreach (var a in AppDomain.CurrentDomain.GetAssemblies()) loaded.Add(a.GetName().Name);
                foreach (var f in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
                {
                    try { var an = AssemblyName.GetAssemblyName(f); if (!loaded.Contains(an.Name)) Assembly.Load(an); }
                    catch (Exception) { }
                }
                t = Search(name);
            }
            if (t != null) types[name] = t;
            return t;
        }

        static Type Search(string name)
        {
            foreach (var prefix in new[] { "", "UnityEngine.", "UnityEngine.UI.", "UnityEngine.EventSystems." })
                foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (a.IsDynamic) continue;
                    Type t = a.GetType(prefix + name, false);
                    if (t != null && typeof(Component).IsAssignableFrom(t) && (t.IsPublic || a == typeof(Object).Assembly)) return t;
                }
            return null;
        }

        // ---- values ----
        static MemberInfo FindMember(Type ct, string key)
        {
            for (var x = ct; x != null && x != typeof(Object); x = x.BaseType)
            {
                var f = x.GetField(key, Inst);
                if (f != null && (f.IsPublic || f.IsDefined(typeof(SerializeField)))) return f;
                if (x.Assembly != typeof(Object).Assembly) continue;
                var p = x.GetProperty(key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (p != null && (p.CanWrite || typeof(UnityEventBase).IsAssignableFrom(p.PropertyType))) return p;
            }
            return null;
        }

        static void SetMember(Component target, string key, string raw, int pass, List<Node> nodes, List<GameObject> roots, string file, int line)
        {
            var m = FindMember(target.GetType(), key);
            if (m == null && (key == "onPointerDown" || key == "onPointerUp"))
            {
                target = target.go.GetComponent<PointerEvents>() ?? Host.AddComponent(target.go, typeof(PointerEvents), false);
                m = FindMember(typeof(PointerEvents), key);
            }
            if (m == null) throw Error(file, line, "no field '" + key + "' on " + target.GetType().Name);
            Type mt = m is FieldInfo fi ? fi.FieldType : ((PropertyInfo)m).PropertyType;
            bool isEvent = typeof(UnityEventBase).IsAssignableFrom(mt);
            if (isEvent != (pass == 1)) return;
            if (!isEvent) { Assign(m, target, Convert(raw, mt, nodes, roots, file, line)); return; }

            var ev = (UnityEventBase)(m is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)m).GetValue(target));
            if (ev == null) { ev = (UnityEventBase)Activator.CreateInstance(mt, true); Assign(m, target, ev); }
            var items = raw.StartsWith("[") ? Split(raw.Substring(1, raw.Length - 2)) : new List<string> { raw };
            foreach (var item in items)
            {
                string s = Unquote(item.Trim());
                int dot = s.LastIndexOf('.');
                if (dot <= 0) throw Error(file, line, "expected Component.Method in '" + s + "'");
                Type ct = ResolveType(s.Substring(0, dot)) ?? throw Error(file, line, "unknown component '" + s.Substring(0, dot) + "'");
                string method = s.Substring(dot + 1);
                if (Array.Find(ct.GetMethods(BindingFlags.Public | BindingFlags.Instance), x => x.Name == method) == null)
                    throw Error(file, line, ct.Name + " has no public method " + method);
                Component holder = null;
                for (var t = target.go.tr; t != null && holder == null; t = t.parentT)
                    foreach (var c in t.go.comps) if (ct.IsInstanceOfType(c)) { holder = c; break; }
                ev.calls.Add((holder ?? throw Error(file, line, "no " + ct.Name + " on this object or above it"), method));
            }
        }

        static void Assign(MemberInfo m, object target, object value)
        {
            if (m is FieldInfo f) f.SetValue(target, value);
            else ((PropertyInfo)m).SetValue(target, value);
        }

        static object Convert(string raw, Type t, List<Node> nodes, List<GameObject> roots, string file, int line)
        {
            raw = raw.Trim();
            if (raw == "null") return null;
            if (raw.StartsWith("["))
            {
                var items = Split(raw.Substring(1, raw.Length - 1 - (raw.EndsWith("]") ? 1 : 0)));
                float F(int i) => i < items.Count ? float.Parse(items[i], CultureInfo.InvariantCulture) : 0;
                if (t == typeof(Vector2)) return new Vector2(F(0), F(1));
                if (t == typeof(Vector3)) return new Vector3(F(0), F(1), F(2));
                if (t == typeof(Color)) return new Color(F(0), F(1), F(2), items.Count > 3 ? F(3) : 1);
                bool isList = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
                Type et = t.IsArray ? t.GetElementType() : isList ? t.GetGenericArguments()[0] : throw Error(file, line, "a list given for a " + t.Name);
                var values = new List<object>();
                foreach (var it in items) values.Add(Convert(it, et, nodes, roots, file, line));
                if (isList) { var l = (IList)Activator.CreateInstance(t); foreach (var v in values) l.Add(v); return l; }
                var arr = Array.CreateInstance(et, values.Count);
                for (int i = 0; i < values.Count; i++) arr.SetValue(values[i], i);
                return arr;
            }
            if (raw.StartsWith("\""))
            {
                raw = Unquote(raw);
                if (t == typeof(string) || t == typeof(object)) return raw;
            }
            else if (t == typeof(string)) return raw;
            try
            {
                if (raw.StartsWith("@") && typeof(Object).IsAssignableFrom(t))
                    return Resources.LoadAsset(raw.Substring(1), t == typeof(Object) ? null : t) ?? throw Error(file, line, "no resource '" + raw + "' of type " + t.Name);
                if (t == typeof(bool)) return bool.Parse(raw);
                if (t.IsEnum) return Enum.Parse(t, raw);
                if (t.IsPrimitive) return System.Convert.ChangeType(double.Parse(raw, CultureInfo.InvariantCulture), t, CultureInfo.InvariantCulture);
            }
            catch (FormatException e) when (!e.Message.StartsWith(file)) { throw Error(file, line, e.Message); }
            catch (ArgumentException e) { throw Error(file, line, e.Message); }
            if (typeof(Object).IsAssignableFrom(t))
            {
                GameObject g = null;
                foreach (var n in nodes) if (n.go.name == raw) { g = n.go; break; }
                if (g == null)
                    foreach (var r in roots) { foreach (var x in r.Tree(true)) if (x.name == raw) { g = x; break; } if (g != null) break; }
                if (g == null) throw Error(file, line, "no object named '" + raw + "' in this file");
                if (t.IsAssignableFrom(typeof(GameObject))) return g;
                foreach (var c in g.comps) if (t.IsInstanceOfType(c)) return c;
                throw Error(file, line, "'" + raw + "' has no " + t.Name);
            }
            throw Error(file, line, "cannot read '" + raw + "' as " + t.Name);
        }
    }
}
