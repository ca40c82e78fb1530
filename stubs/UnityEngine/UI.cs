// Stand-in for Unity's UI (Image, Text, Button), UnityEvent and the video player.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>A call wired in the inspector: the target component's method, with an optional argument.</summary>
    class PersistentCall
    {
        public Object target;
        public string method, arg;
    }

    public class UnityEvent
    {
        internal readonly List<PersistentCall> calls = new List<PersistentCall>();
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (var call in calls.ToArray()) Host.Call(call.target, call.method, call.arg);
            foreach (var listener in listeners.ToArray()) listener();
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
        /// <summary>Layout is not drawn here, so there is no size to fit.</summary>
        public void SetNativeSize() { }
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public VideoClip(double length) { this.length = length; }
        public double length { get; }
    }

    /// <summary>Shows nothing; plays the clip's length in real time and raises loopPointReached at its end.</summary>
    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;
        public VideoClip clip;
        public bool playOnAwake = true;
        double time;
        bool isPlaying;

        public void Play() { time = 0; isPlaying = clip != null; }

        void OnEnable() { if (playOnAwake) Play(); }

        void Update()
        {
            if (!isPlaying || (time += Time.unscaledDeltaTime) < clip.length) return;
            isPlaying = false;
            loopPointReached?.Invoke(this);
        }
    }
}
