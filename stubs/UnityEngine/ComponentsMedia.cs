// Stand-in for Unity's AudioSource, AudioClip and Animator (engine not available here): no sound
// and no clips; an AudioSource plays from Play until Stop, an Animator state runs for the seconds
// since its last trigger (normalizedTime 1 = one clip-second), advanced each frame while active.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        [field: System.NonSerialized] public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public struct AnimatorStateInfo
    {
        internal AnimatorStateInfo(float normalizedTime) { this.normalizedTime = normalizedTime; }
        public float normalizedTime { get; }
    }

    public class Animator : Behaviour
    {
        static readonly List<Animator> running = new List<Animator>();
        [System.NonSerialized] float seconds;

        static Animator()
        {
            EngineHost.Updating += Advance;
            EngineHost.Resetting += () => running.Clear();
        }

        public void SetTrigger(string name)
        {
            seconds = 0f;
            if (!running.Contains(this)) running.Add(this);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(seconds); }

        // Deactivating an animator sends it back to its default state, as in Unity.
        static void Advance()
        {
            foreach (var a in running.ToArray())
            {
                if (a != null && a.enabled && a.gameObject.activeInHierarchy) { a.seconds += Time.deltaTime; continue; }
                if (!ReferenceEquals(a, null)) a.seconds = 0f;
                running.Remove(a);
            }
        }
    }
}
