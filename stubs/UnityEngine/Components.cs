// Stand-in for Unity's sprite, audio, animation and 2D physics components (no physics: the host calls OnTriggerEnter2D).
using System.Collections.Generic;

namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public string sortingLayerName = "Default";
    }

    /// <summary>Plays nothing aloud; keeps the clip's time as it plays, in real (unscaled) time.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        float time, delay;
        public bool isPlaying { get; private set; }

        public void Play() { time = 0; delay = 0; isPlaying = clip != null; }
        public void PlayDelayed(float seconds) { Play(); delay = seconds; }
        public void Pause() { isPlaying = false; }
        /// <summary>
        /// Empty here: nothing plays, while Unity plays the clip once alongside the current one.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot, float volumeScale) { }

        void Update()
        {
            if (!isPlaying) return;
            float dt = Time.unscaledDeltaTime;
            if (delay > 0) { delay -= dt; if (delay >= 0) return; dt = -delay; delay = 0; }
            time += dt;
            if (time < clip.length) return;
            if (loop) time %= clip.length; else isPlaying = false;
        }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime { get; internal set; }
    }

    /// <summary>Holds its parameters; the host plays its states (see Host.SetNormalizedTime and StateMachineBehaviour).</summary>
    public class Animator : Behaviour
    {
        /// <summary>
        /// Only stored in this stub; in Unity it scales how fast the animator's states play.
        /// </summary>
        public float speed = 1;
        internal AnimatorStateInfo state;
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>
        /// A trigger here stays set until SetBool clears it; Unity resets a trigger when a
        /// transition consumes it.
        /// </summary>
        public void SetTrigger(string name) { bools[name] = true; }
        public void SetInteger(string name, int value) { ints[name] = value; }
        public int GetInteger(string name) { return ints.TryGetValue(name, out var v) ? v : 0; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        /// <summary>A bool's value, or whether a trigger is set.</summary>
        public bool GetBool(string name) { return bools.TryGetValue(name, out var v) && v; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return state; }
    }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;
    }
}
