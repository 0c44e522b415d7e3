// Stand-in for DOTween (DG.Tweening), the tweening library: tweens and sequences advanced each engine frame
// by Time.deltaTime (EngineHost.Updating), really moving transforms, materials and FairyGUI objects.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only four of DOTween's eases exist in this stub; the real enum has many more.
    /// </summary>
    public enum Ease { Linear, OutQuad, InCubic, OutCirc }

    public enum RotateMode { LocalAxisAdd }

    public abstract class Tween
    {
        internal object target;
        internal bool killed;
        internal float elapsed;
        internal TweenCallback onComplete;
        internal abstract float Duration { get; }
        // Sets the tween to local time `time` (0..Duration); false when its target was destroyed.
        internal abstract bool Goto(float time);
        internal abstract bool Uses(object obj);
    }

    public class Tweener : Tween
    {
        readonly float duration;
        readonly Func<Action<float>> startup; // reads the start value when first reached, gives the setter for eased 0..1
        Action<float> apply;
        internal Ease ease = Ease.OutQuad; // DOTween's default ease

        internal Tweener(object target, float duration, Func<Action<float>> startup)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
        }

        internal override float Duration => duration;

        internal override bool Uses(object obj) => target == obj;

        internal override bool Goto(float time)
        {
            if (target is UnityEngine.Object o && o == null) return false;
            if (apply == null) apply = startup();
            float t = duration > 0 ? Math.Clamp(time / duration, 0f, 1f) : 1f;
            apply(Evaluate(ease, t));
            return true;
        }

        static float Evaluate(Ease ease, float t) => ease switch
        {
            Ease.Linear => t,
            Ease.InCubic => t * t * t,
            Ease.OutCirc => (float)Math.Sqrt(1 - (t - 1) * (t - 1)),
            _ => -t * (t - 2),
        };
    }

    public class Sequence : Tween
    {
        class Item { public float at; public Tween tween; public TweenCallback call; public bool done; }

        readonly List<Item> items = new List<Item>(); // kept in time order
        float duration;

        internal override float Duration => duration;

        public Sequence Append(Tween t) => Insert(duration, t);

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.Adopt(t);
            Add(new Item { at = atPosition, tween = t });
            duration = Math.Max(duration, atPosition + t.Duration);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            Add(new Item { at = duration, call = callback });
            return this;
        }

        void Add(Item item)
        {
            int i = items.Count;
            while (i > 0 && items[i - 1].at > item.at) i--;
            items.Insert(i, item);
        }

        internal override bool Uses(object obj) => items.Exists(i => i.tween != null && i.tween.Uses(obj));

        internal override bool Goto(float time)
        {
            foreach (Item item in items)
            {
                if (killed) return true;
                if (item.done || time < item.at) continue;
                if (item.call != null)
                {
                    item.done = true;
                    item.call();
                    continue;
                }
                float local = time - item.at;
                if (!item.tween.Goto(Math.Min(local, item.tween.Duration))) return false;
                if (local >= item.tween.Duration)
                {
                    item.done = true;
                    item.tween.onComplete?.Invoke();
                }
            }
            return true;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> playing = new List<Tween>(); // root tweens (not inside a sequence)

        static DOTween()
        {
            EngineHost.Updating += () => Update(Time.deltaTime);
            EngineHost.Resetting += () => Clear();
        }

        /// <summary>
        /// Does nothing in this stub, which needs no set-up. DOTween's Init sets the library up and
        /// returns settings to chain, though DOTween also starts itself with defaults on the first
        /// tween.
        /// </summary>
        public static void Init() { }

        public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity)
        {
            // Only grows the list of playing tweens here; DOTween sets the sizes of its tweener
            // and sequence pools.
            playing.Capacity = Math.Max(playing.Capacity, tweenersCapacity + sequencesCapacity);
        }

        public static Sequence Sequence() => Play(new Sequence());

        // Kills every tween.
        public static void Clear(bool destroy = false)
        {
            // The destroy flag is ignored in this stub. DOTween's Clear also empties its pooled
            // tweens and, with destroy true, removes its own engine object.
            foreach (Tween t in playing) t.killed = true;
            playing.Clear();
        }

        internal static Tweener Make(object target, float duration, Func<Action<float>> startup) => Play(new Tweener(target, duration, startup));

        // Kills the tweens that move `target` (and the sequences holding them), e.g. when a FairyGUI object is disposed.
        internal static void KillTarget(object target)
        {
            foreach (Tween t in playing.ToArray())
                if (t.Uses(target)) Kill(t);
        }

        internal static void Adopt(Tween nested) => playing.Remove(nested);

        static T Play<T>(T t) where T : Tween
        {
            playing.Add(t);
            return t;
        }

        static void Kill(Tween t)
        {
            t.killed = true;
            playing.Remove(t);
        }

        static void Update(float dt)
        {
            foreach (Tween t in playing.ToArray())
            {
                if (t.killed) continue;
                t.elapsed += dt;
                if (!t.Goto(Math.Min(t.elapsed, t.Duration))) { Kill(t); continue; }
                if (t.killed || t.elapsed < t.Duration) continue;
                Kill(t);
                t.onComplete?.Invoke();
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            // On a Sequence the ease is ignored in this stub, unlike DOTween, which eases the
            // whole sequence's timeline.
            if (t is Tweener tweener) tweener.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            DOTween.Make(target, duration, () =>
            {
                float s = target.localPosition.y;
                return k => { Vector3 p = target.localPosition; p.y = s + (endValue - s) * k; target.localPosition = p; };
            });

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration) =>
            DOTween.Make(target, duration, () =>
            {
                float s = target.localPosition.z;
                return k => { Vector3 p = target.localPosition; p.z = s + (endValue - s) * k; target.localPosition = p; };
            });

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Make(target, duration, () =>
            {
                Vector3 s = target.position;
                return k => target.position = s + (endValue - s) * k;
            });

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Make(target, duration, () =>
            {
                Vector3 s = target.localScale;
                return k => target.localScale = s + (endValue - s) * k;
            });

        public static Tweener DOScaleY(this Transform target, float endValue, float duration) =>
            DOTween.Make(target, duration, () =>
            {
                float s = target.localScale.y;
                return k => { Vector3 v = target.localScale; v.y = s + (endValue - s) * k; target.localScale = v; };
            });

        // LocalAxisAdd: endValue (euler degrees) is added to the local rotation over the tween.
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode) =>
            DOTween.Make(target, duration, () =>
            {
                Vector3 s = target.localEulerAngles;
                return k => target.localEulerAngles = s + endValue * k;
            });

        public static Tweener DOColor(this Material target, Color endValue, float duration) =>
            DOTween.Make(target, duration, () =>
            {
                Color s = target.color;
                return k => target.color = Color.Lerp(s, endValue, k);
            });
    }
}
