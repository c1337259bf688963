// Stand-in for Unity: Object, GameObject, Component, Transform, RectTransform, Instantiate and the serialization attributes. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type Required;
        public RequireComponent(Type requiredComponent) { Required = requiredComponent; }
    }

    public class Object
    {
        internal bool destroyed;
        string ownName = "";
        internal virtual string Name { get => ownName; set => ownName = value ?? ""; }
        public string name { get => Name; set => Name = value; }

        // Unity's rule: a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null, bn = b is null;
            if (an && bn) return true;
            if (an) return b.destroyed;
            if (bn) return a.destroyed;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object other) => other is null ? destroyed : other is Object o && this == o;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";
        internal Object ShallowCopy() => (Object)MemberwiseClone();

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) { if (obj) Host.ScheduleDestroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.go;
            if (g == null) return;
            if (g.tr.parentT == null) g.keep = true;
            else Host.Logs.Add("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
        }

        public static T Instantiate<T>(T original) where T : Object => Cloner.Instantiate(original, null, false, default, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Cloner.Instantiate(original, parent, false, default, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Cloner.Instantiate(original, null, true, position, rotation);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal readonly Transform tr;
        internal bool activeSelfFlag = true, sceneRoot, keep;
        internal string tag = "Untagged";

        internal GameObject(string name, bool rect)
        {
            Name = name;
            tr = rect ? new RectTransform() : new Transform();
            tr.go = this;
            comps.Add(tr);
        }

        public Transform transform => tr;
        public bool activeSelf => activeSelfFlag;
        internal bool ActiveInHierarchy
        {
            get { for (var t = tr; t != null; t = t.parentT) if (!t.go.activeSelfFlag) return false; return true; }
        }
        // Live = part of a loaded scene (assets from Resources are not).
        internal bool Live
        {
            get { var t = tr; while (t.parentT != null) t = t.parentT; return t.go.sceneRoot && !destroyed; }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool before = ActiveInHierarchy;
            activeSelfFlag = value;
            Host.ActivityChanged(this, before);
        }

        public T GetComponent<T>()
        {
            foreach (var c in comps) if (c is T t) return t;
            return default;
        }
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (var g in Tree(includeInactive)) foreach (var c in g.comps) if (c is T t) return t;
            return default;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            foreach (var g in Tree(includeInactive)) foreach (var c in g.comps) if (c is T t) list.Add(t);
            return list.ToArray();
        }

        /// <summary>
        /// The name is compared whole, so a name containing '/' finds only an object literally
        /// named that, whereas Unity treats such a name as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (var g in Host.ActiveObjects()) if (g.Name == name) return g;
            return null;
        }
        /// <summary>
        /// A tag that matches no object gives null here even if it was never defined, whereas Unity
        /// throws an exception for an undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var g in Host.ActiveObjects()) if (g.tag == tag) return g;
            return null;
        }

        // Self, then descendants depth first; without includeInactive only objects active in the hierarchy.
        internal List<GameObject> Tree(bool includeInactive)
        {
            var list = new List<GameObject>();
            if (includeInactive || ActiveInHierarchy) Collect(this, list, includeInactive);
            return list;
        }
        static void Collect(GameObject g, List<GameObject> list, bool includeInactive)
        {
            list.Add(g);
            foreach (var ch in g.tr.children.ToArray())
                if (includeInactive || ch.go.activeSelfFlag) Collect(ch.go, list, includeInactive);
        }

        // Calls the named method on every MonoBehaviour of this object (no receiver is not an error).
        internal void SendMessage(string method, object arg)
        {
            foreach (var c in comps.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Host.Call(mb, method, arg == null ? 0 : 1, arg);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal override string Name
        {
            get => go != null ? go.name : base.Name;
            set { if (go != null) go.name = value; else base.Name = value; }
        }
        public GameObject gameObject => go;
        public Transform transform => go?.tr;
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>(false);
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>(false);
        public T GetComponentInParent<T>()
        {
            for (var t = go.tr; t != null; t = t.parentT)
                if (t.go.ActiveInHierarchy) foreach (var c in t.go.comps) if (c is T r) return r;
            return default;
        }
    }

    public class Behaviour : Component { }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 lp;
        internal Quaternion lr = Quaternion.Identity;
        internal Vector3 ls = new Vector3(1, 1, 1);

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Transform parent => parentT;

        internal Vector3 LossyScale => parentT == null ? ls : Vector3.Mul(parentT.LossyScale, ls);
        public Vector3 position
        {
            get => parentT == null ? lp : parentT.position + Quaternion.Rotate(parentT.rotation, Vector3.Mul(parentT.LossyScale, lp));
            set => lp = parentT == null ? value : Vector3.Div(Quaternion.Rotate(Quaternion.Inverse(parentT.rotation), value + parentT.position * -1f), parentT.LossyScale);
        }
        public Quaternion rotation
        {
            get => parentT == null ? lr : Quaternion.Mul(parentT.rotation, lr);
            set => lr = parentT == null ? value : Quaternion.Mul(Quaternion.Inverse(parentT.rotation), value);
        }
        public void Rotate(Vector3 eulers) => lr = Quaternion.Mul(lr, Quaternion.Euler(eulers.x, eulers.y, eulers.z));
        public void Translate(Vector3 translation) => position = position + Quaternion.Rotate(rotation, translation);

        public void SetAsLastSibling()
        {
            var list = parentT != null ? parentT.children : null;
            if (list != null) { list.Remove(this); list.Add(this); }
            else if (go.sceneRoot) { Host.roots.Remove(go); Host.roots.Add(go); }
        }

        public void SetParent(Transform parent) => SetParent(parent, true);
        internal void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT) return;
            for (var a = p; a != null; a = a.parentT) if (a == this) return; // would make a cycle
            Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = LossyScale;
            bool before = go.ActiveInHierarchy, wasLive = go.Live;
            if (parentT != null) parentT.children.Remove(this);
            else if (go.sceneRoot) { go.sceneRoot = false; Host.roots.Remove(go); }
            parentT = p;
            if (p != null) p.children.Add(this);
            else if (wasLive) { go.sceneRoot = true; Host.roots.Add(go); }
            if (worldPositionStays) { position = wp; rotation = wr; ls = p == null ? ws : Vector3.Div(ws, p.LossyScale); }
            Host.ActivityChanged(go, before);
        }

        internal virtual void CopyPose(Transform s) { lp = s.lp; lr = s.lr; ls = s.ls; }
    }

    public sealed class RectTransform : Transform
    {
        internal Vector2 aMin = new Vector2(0.5f, 0.5f), aMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f), size = new Vector2(100, 100);

        // Simplification: the anchored position is the local position's x and y.
        public Vector2 anchoredPosition { get => new Vector2(lp.x, lp.y); set => lp = new Vector3(value.x, value.y, lp.z); }
        public Vector2 anchorMin { get => aMin; set => aMin = value; }
        public Vector2 anchorMax { get => aMax; set => aMax = value; }
        public Vector2 sizeDelta { get => size; set => size = value; }
        public Vector2 offsetMin
        {
            get => new Vector2(lp.x - size.x * pivot.x, lp.y - size.y * pivot.y);
            set
            {
                Vector2 o = offsetMin, d = new Vector2(value.x - o.x, value.y - o.y);
                size = new Vector2(size.x - d.x, size.y - d.y);
                anchoredPosition = new Vector2(lp.x + d.x * (1 - pivot.x), lp.y + d.y * (1 - pivot.y));
            }
        }
        public Vector2 offsetMax
        {
            get => new Vector2(lp.x + size.x * (1 - pivot.x), lp.y + size.y * (1 - pivot.y));
            set
            {
                Vector2 o = offsetMax, d = new Vector2(value.x - o.x, value.y - o.y);
                size = new Vector2(size.x + d.x, size.y + d.y);
                anchoredPosition = new Vector2(lp.x + d.x * pivot.x, lp.y + d.y * pivot.y);
            }
        }
        public Rect rect
        {
            get
            {
                Vector2 ps = parentT is RectTransform r ? new Vector2(r.rect.width, r.rect.height) : new Vector2(Screen.width, Screen.height);
                float w = size.x + (aMax.x - aMin.x) * ps.x, h = size.y + (aMax.y - aMin.y) * ps.y;
                return new Rect(-pivot.x * w, -pivot.y * h, w, h);
            }
        }
        internal override void CopyPose(Transform s)
        {
            base.CopyPose(s);
            if (s is RectTransform r) { aMin = r.aMin; aMax = r.aMax; pivot = r.pivot; size = r.size; }
        }
    }

    // Instantiate: deep copy of a hierarchy with references inside it pointing to the copies.
    internal static class Cloner
    {
        internal static T Instantiate<T>(T original, Transform parent, bool hasPose, Vector3 pos, Quaternion rot) where T : Object
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (src == null)
            {
                // Objects that are neither GameObjects nor components are copied member by member,
                // so reference-type fields such as arrays and lists are shared between original
                // and copy, whereas Unity's Instantiate gives the copy its own serialized data.
                var copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return (T)copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(src, map);
            clone.name = src.name + "(Clone)";
            if (hasPose) { clone.tr.lp = pos; clone.tr.lr = rot; }
            else if (parent == null) { clone.tr.lp = src.tr.position; clone.tr.lr = src.tr.rotation; }
            if (parent != null) { clone.tr.parentT = parent; parent.children.Add(clone.tr); }
            else { clone.sceneRoot = true; Host.roots.Add(clone); }
            if (clone.Live && clone.ActiveInHierarchy) Host.Activate(clone);
            return original is GameObject ? (T)(Object)clone : (T)map[original];
        }

        internal static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var pairs = new List<(Component, Component)>();
            var root = Make(src, null, map, pairs);
            foreach (var (s, d) in pairs) CopyFields(s, d, map, 0);
            return root;
        }

        static GameObject Make(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var g = new GameObject(src.name, src.tr is RectTransform) { activeSelfFlag = src.activeSelfFlag, tag = src.tag };
            map[src] = g; map[src.tr] = g.tr;
            g.tr.CopyPose(src.tr);
            if (parent != null) { g.tr.parentT = parent; parent.children.Add(g.tr); }
            foreach (var c in src.comps)
            {
                if (c is Transform || c.destroyed) continue;
                var d = (Component)Activator.CreateInstance(c.GetType(), true);
                d.go = g; g.comps.Add(d); map[c] = d; pairs.Add((c, d));
            }
            foreach (var ch in src.tr.children) if (!ch.go.destroyed) Make(ch.go, g.tr, map, pairs);
            return g;
        }

        // Script types: public and [SerializeField] fields. Stand-in types: all their own fields.
        static void CopyFields(object s, object d, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = s.GetType(); t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool mine = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (!mine && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    if (TryCopy(f.GetValue(s), map, depth, out object v)) f.SetValue(d, v);
                }
            }
        }

        static bool TryCopy(object value, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = value;
            // A null field stays null in the clone, whereas Unity's serializer gives a null array,
            // list or serializable class field an empty instance.
            if (value == null || value is string) return true;
            if (value is Object o) { if (map.TryGetValue(o, out var m)) result = m; return true; }
            Type vt = value.GetType();
            if (vt.IsValueType) return true;
            if (value is UnityEventBase e) { result = e.CloneRemapped(map); return true; }
            if (value is Array a)
            {
                var n = Array.CreateInstance(vt.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { TryCopy(a.GetValue(i), map, depth, out var x); n.SetValue(x, i); }
                result = n; return true;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(vt);
                foreach (var item in (IList)value) { TryCopy(item, map, depth, out var x); n.Add(x); }
                result = n; return true;
            }
            bool framework = vt.Assembly == typeof(object).Assembly || (vt.Namespace ?? "").StartsWith("System");
            // Nested serializable objects are copied only to seven levels, fewer than Unity's
            // limit of ten; a deeper field returns false, so the clone keeps whatever its own
            // construction put there.
            if (depth < 7 && vt.IsDefined(typeof(SerializableAttribute), false) && !framework && !(value is Delegate))
            {
                var n = vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(vt, true) : RuntimeHelpers.GetUninitializedObject(vt);
                CopyFields(value, n, map, depth + 1);
                result = n; return true;
            }
            return false;
        }
    }
}
