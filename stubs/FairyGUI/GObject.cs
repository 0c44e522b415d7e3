// Stand-in for the FairyGUI UI library's display objects (GObject, GComponent, GButton, GTextField),
// controllers, transitions and click events. Nothing is drawn: objects keep their state, transitions
// run on engine frames (EngineHost.Updating).
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace FairyGUI
{
    public delegate void EventCallback0();
    public delegate void PlayCompleteCallback();

    public class EventListener
    {
        readonly List<EventCallback0> callbacks = new List<EventCallback0>();

        internal EventListener() { }

        /// <summary>
        /// The same callback added twice is kept twice and runs twice on Call here. FairyGUI
        /// removes a callback before adding it, so each one runs once.
        /// </summary>
        public void Add(EventCallback0 callback) => callbacks.Add(callback);

        // Fires the event (a click, for onClick).
        public void Call()
        {
            foreach (EventCallback0 c in callbacks.ToArray()) c();
        }
    }

    public class GObject
    {
        EventListener _onClick;

        public string name = string.Empty;
        public float x { get; set; }
        public float y { get; set; }
        public float z { get; set; }
        public float width { get; set; }
        public float height { get; set; }
        public float pivotX { get; private set; }
        public float pivotY { get; private set; }
        public float scaleX { get; set; } = 1;
        public float scaleY { get; set; } = 1;
        public bool visible { get; set; } = true;
        public bool isDisposed { get; private set; }

        public Vector2 scale
        {
            get => new Vector2(scaleX, scaleY);
            set => SetScale(value.x, value.y);
        }

        public EventListener onClick => _onClick ?? (_onClick = new EventListener());

        public GComponent asCom => this as GComponent;
        public GButton asButton => this as GButton;
        public GTextField asTextField => this as GTextField;

        public void SetSize(float wv, float hv) { width = wv; height = hv; }
        public void SetPivot(float xv, float yv) { pivotX = xv; pivotY = yv; }
        public void SetScale(float wv, float hv) { scaleX = wv; scaleY = hv; }
        public void SetPosition(float xv, float yv, float zv) { x = xv; y = yv; z = zv; }
        public void MakeFullScreen() => SetSize(GRoot.inst.width, GRoot.inst.height);

        // A DOTween tweener that changes this object's scale over the engine frames.
        public Tweener TweenScale(Vector2 endValue, float duration) =>
            DOTween.Make(this, duration, () =>
            {
                Vector2 s = scale;
                return k => scale = s + (endValue - s) * k;
            });

        public virtual void Dispose()
        {
            // Only marks the object disposed and kills its tweens here. FairyGUI also removes it
            // from its parent and releases its display object, and this stub leaves a disposed
            // child in its parent's list.
            if (isDisposed) return;
            isDisposed = true;
            DOTween.KillTarget(this);
        }
    }

    public class GComponent : GObject
    {
        internal readonly List<GObject> children = new List<GObject>();
        internal readonly List<Transition> transitions = new List<Transition>();
        internal readonly List<Controller> controllers = new List<Controller>();

        // The same child object each time; null when the component has no child of that name.
        public GObject GetChild(string name) => children.Find(c => c.name == name);
        public int numChildren => children.Count;
        public GObject GetChildAt(int index) => children[index];
        public Transition GetTransition(string name) => transitions.Find(t => t.name == name);
        public Controller GetController(string name) => controllers.Find(c => c.name == name);

        public override void Dispose()
        {
            if (isDisposed) return;
            base.Dispose();
            foreach (Transition t in transitions) t.Stop();
            foreach (GObject c in children) c.Dispose();
        }
    }

    public class GButton : GComponent
    {
        public string title { get; set; } = string.Empty;
        public bool selected { get; set; }
    }

    public class GTextField : GObject
    {
        public string text { get; set; } = string.Empty;
    }

    public class Controller
    {
        readonly List<string> pages;
        int _selectedIndex;

        public string name { get; }

        internal Controller(string name, IEnumerable<string> pages)
        {
            this.name = name;
            this.pages = new List<string>(pages);
        }

        public int selectedIndex
        {
            get => _selectedIndex;
            set
            {
                if (value < 0 || value >= pages.Count) throw new IndexOutOfRangeException("" + value);
                _selectedIndex = value;
            }
        }

        // An unknown page name selects the first page.
        public string selectedPage
        {
            get => pages[_selectedIndex];
            set => selectedIndex = Math.Max(0, pages.IndexOf(value));
        }

        public void SetSelectedPage(string value) => selectedPage = value;
    }

    public class Transition
    {
        static readonly List<Transition> running = new List<Transition>();

        readonly float duration;
        float time;
        PlayCompleteCallback onComplete;

        static Transition() { FairyHooks.Ensure(); }

        internal Transition(string name, float duration)
        {
            this.name = name;
            this.duration = duration;
        }

        public string name { get; }
        public bool playing { get; private set; }

        // Plays from the start; onComplete runs when the transition's duration has passed.
        public void Play(PlayCompleteCallback onComplete)
        {
            Stop();
            this.onComplete = onComplete;
            time = 0;
            playing = true;
            running.Add(this);
        }

        // Stops without calling the completion callback.
        public void Stop()
        {
            playing = false;
            onComplete = null;
            running.Remove(this);
        }

        internal static void Tick(float dt)
        {
            foreach (Transition t in running.ToArray())
            {
                if (!t.playing) continue;
                t.time += dt;
                if (t.time < t.duration) continue;
                PlayCompleteCallback callback = t.onComplete;
                t.Stop();
                callback?.Invoke();
            }
        }

        internal static void StopAll()
        {
            foreach (Transition t in running.ToArray()) t.Stop();
        }
    }
}
