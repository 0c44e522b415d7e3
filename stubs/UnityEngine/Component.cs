// Stand-in for Unity's Component, Behaviour and MonoBehaviour (engine not available here): components on a
// GameObject, enabled with OnEnable/OnDisable, coroutines and Invoke; the messages are sent by EngineHost.
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, live, started, queued;

        /// <summary>
        /// Public here, so a component can be made with new; in Unity, components come from
        /// AddComponent, and new on a MonoBehaviour only gives a warning.
        /// </summary>
        public Component() { }
        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        internal override string GetName() => go?.name;
        internal override void SetName(string value) { if (!(go is null)) go.name = value; }

        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        internal bool on = true;
        public bool enabled
        {
            get => on;
            set { if (on == value) return; on = value; EngineHost.Refresh(this); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);

        public Coroutine StartCoroutine(string methodName)
        {
            var m = EngineHost.FindMethod(GetType(), methodName, 0);
            if (m == null) { Debug.LogError($"Coroutine '{methodName}' couldn't be started!"); return null; }
            return EngineHost.StartCoroutine(this, m.Invoke(this, null) as IEnumerator);
        }

        public void StopCoroutine(Coroutine routine) => EngineHost.StopCoroutines(c => c == routine && c.owner == this);
        public void StopAllCoroutines() => EngineHost.StopCoroutines(c => c.owner == this);

        public void Invoke(string methodName, float time) => EngineHost.AddInvoke(this, methodName, time);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal float resumeAt;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
