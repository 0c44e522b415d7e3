// Stand-in for Unity's UnityEngine.Object (engine not available here): names, Unity's "fake null" after
// destruction, Destroy (end of frame, or after a delay), DontDestroyOnLoad and Instantiate, which copies a
// hierarchy with its components and their serialized fields, pointing references inside it at the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool destroyed;

        public Object() { }

        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => _name;
        internal virtual void SetName(string value) => _name = value;

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => $"{name} ({GetType().FullName})";

        public static void Destroy(Object obj, float t = 0f)
        {
            if (!(obj is null)) EngineHost.ScheduleDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (!(go is null)) go.transform.root.gameObject.keep = true;
        }

        public static T Instantiate<T>(T original) where T : Object => Clone(original, false, default, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => Clone(original, true, position, rotation);

        static T Clone<T>(T original, bool place, Vector3 pos, Quaternion rot) where T : Object
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.gameObject;
            if (src is null)
            {
                // A plain Object such as a ScriptableObject gets a shallow memberwise copy here,
                // so reference fields like lists stay shared, whereas Unity copies it through
                // serialization.
                var copy = (Object)original.MemberwiseClone();
                copy._name = original.name + "(Clone)";
                return (T)copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root;
            EngineHost.suspend++;
            try
            {
                root = CloneTree(src, map);
                root.name = src.name + "(Clone)";
                foreach (var pair in map)
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
                var t = root.transform;
                if (place) { t.position = pos; t.rotation = rot; }
                else { t.position = src.transform.position; t.rotation = src.transform.rotation; }
            }
            finally { EngineHost.suspend--; }
            EngineHost.Flush();
            return original is GameObject ? (T)(Object)root : (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.active = src.activeSelf;
            if (src.transform is RectTransform) go.UseRectTransform();
            go.transform.CopyFrom(src.transform);
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (var c in src.components.ToArray())
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)nc).on = b.on;
                map[c] = nc;
                go.Attach(nc);
            }
            foreach (var child in src.transform.children.ToArray())
                CloneTree(child.gameObject, map).transform.Adopt(go.transform);
            return go;
        }

        // Unity serializes public and [SerializeField] fields of scripts; the engine's own components keep all their state.
        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
        {
            bool builtin = from.GetType().Assembly == typeof(Object).Assembly;
            for (var t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (!builtin && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    var v = CloneValue(f.GetValue(from), map, depth, out bool ok);
                    if (ok) f.SetValue(to, v);
                }
        }

        static object CloneValue(object v, Dictionary<Object, Object> map, int depth, out bool ok)
        {
            ok = true;
            // Null stays null here, while Unity's serializer turns a null field of a plain
            // serializable class into a new empty instance.
            if (v is null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is Array a && a.Rank == 1)
            {
                var r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length && ok; i++) r.SetValue(CloneValue(a.GetValue(i), map, depth + 1, out ok), i);
                return ok ? r : null;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) { l.Add(CloneValue(e, map, depth + 1, out ok)); if (!ok) return null; }
                return l;
            }
            // Nesting stops after 8 levels of serializable classes here. Deeper values are left as
            // the new instance built them, while Unity's serializer goes ten levels deep.
            if (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
                && !(t.Namespace ?? "").StartsWith("System") && depth < 8)
            {
                var copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(v, copy, map, depth + 1);
                return copy;
            }
            ok = false;
            return null;
        }
    }
}
