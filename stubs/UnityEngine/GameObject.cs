// Stand-in for Unity's UnityEngine.GameObject (engine not available here): an object holding a Transform and
// components, active state with OnEnable/OnDisable, lookups by name, path and tag, and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keep, assetRoot;
        Transform _transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            _transform = new Transform { go = this };
            components.Add(_transform);
            EngineHost.objects.Add(this);
        }

        public Transform transform => _transform;
        public GameObject gameObject => this;
        /// <summary>
        /// The setter takes any string, while Unity throws when the tag is not defined.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is kept here, while Unity accepts only layers 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (_transform.parentT is null || _transform.parentT.gameObject.activeInHierarchy);
        internal bool IsAsset => _transform.root.gameObject.assetRoot;
        internal bool Alive => activeInHierarchy && !IsAsset;

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool before = Alive;
            active = value;
            if (before != Alive) EngineHost.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform)) { UseRectTransform(); return _transform; }
            foreach (var req in type.GetCustomAttributes<RequireComponent>(true))
                if (req.m_Type0 != null && GetComponent(req.m_Type0) is null) AddComponent(req.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            EngineHost.comps.Add(c);
            EngineHost.Refresh(c);
        }

        // Unity swaps the Transform for a RectTransform when a UI component needs one.
        internal void UseRectTransform()
        {
            var old = _transform;
            if (old is RectTransform) return;
            var r = new RectTransform { go = this };
            r.CopyFrom(old);
            r.parentT = old.parentT;
            if (!(old.parentT is null)) old.parentT.children[old.parentT.children.IndexOf(old)] = r;
            foreach (var child in old.children) { child.parentT = r; r.children.Add(child); }
            old.children.Clear();
            old.destroyed = true;
            components[0] = _transform = r;
        }

        public T GetComponent<T>() => GetComponent(typeof(T)) is T t ? t : default;
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(_transform, includeInactive, list, true);
            return list.Count > 0 ? list[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(_transform, includeInactive, list, false);
            return list.ToArray();
        }

        static bool Collect<T>(Transform t, bool includeInactive, List<T> list, bool first)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return false;
            foreach (var c in t.gameObject.components)
                if (c is T x && !c.destroyed) { list.Add(x); if (first) return true; }
            foreach (var child in t.children)
                if (Collect(child, includeInactive, list, first) && first) return true;
            return false;
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Alive) return;
            bool any = false;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) any |= EngineHost.SendMessage(c, methodName, value);
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError($"SendMessage {methodName} has no receiver!");
        }

        // By name, or by path "a/b" (a leading "/" starts from the roots); active objects only.
        public static GameObject Find(string name)
        {
            bool rootsOnly = name.StartsWith("/");
            if (rootsOnly) name = name.Substring(1);
            int slash = name.IndexOf('/');
            string first = slash < 0 ? name : name.Substring(0, slash);
            foreach (var go in EngineHost.objects)
            {
                if (go.destroyed || go.name != first || (rootsOnly && !(go._transform.parentT is null)) || !go.Alive) continue;
                var t = slash < 0 ? go._transform : go._transform.Find(name.Substring(slash + 1));
                if (!(t is null) && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        /// <summary>
        /// Any tag just gives null here when nothing matches, while Unity throws for a tag that is
        /// not defined in its tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => EngineHost.objects.Find(go => Tagged(go, tag));

        /// <summary>
        /// Likewise, an undefined tag gives an empty array in this stub, unlike Unity, which
        /// throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => EngineHost.objects.FindAll(go => Tagged(go, tag)).ToArray();

        static bool Tagged(GameObject go, string tag) => !go.destroyed && go.tag == tag && go.Alive;
    }
}
