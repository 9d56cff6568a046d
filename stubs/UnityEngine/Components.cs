// Stand-in for Unity's engine, not Unity: the built-in components that the game's scripts use, with no
// art, no physics and no renderer; what would be seen or heard is printed. See README.md.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float value) ? value : 0f; }
    }

    public class Renderer : Component
    {
        private Material instance;
        public bool enabled = true;

        public Material material { get { return instance ?? (instance = new Material()); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public int sortingOrder;
    }

    public class Collider2D : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public class Camera : Behaviour
    {
        public static Camera main { get { return FindObjectOfType<Camera>(); } }

        /// <summary>Stand-in: screen units are world units.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        public void Play() { Engine.Print($"[audio] {clip?.name} {volume:0.##}{(loop ? " loop" : "")}"); }
        public void Stop() { if (clip != null) Engine.Print($"[audio] stop {clip.name}"); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { Engine.Print($"[audio] {clip?.name} {volume * volumeScale:0.##}"); }
    }

    /// <summary>Stand-in: one of the blank clip's animation events, sent to the animator's GameObject.</summary>
    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public object parameter;
    }

    public class Animator : Behaviour
    {
        /// <summary>Stand-in: the blank clip that each trigger plays, as its animation events in time order.</summary>
        public Dictionary<string, AnimationEvent[]> clips = new Dictionary<string, AnimationEvent[]>();
        public float speed = 1f;

        private AnimationEvent[] playing;
        private float clipTime;
        private int nextEvent;

        public void SetTrigger(string name)
        {
            Engine.Print($"[animator] {this.name}: {name}");
            if (!clips.TryGetValue(name, out AnimationEvent[] clip)) return;
            playing = clip;
            clipTime = 0f;
            nextEvent = 0;
        }

        /// <summary>Stand-in: triggers are used at once, so none is left to clear.</summary>
        public void ResetTrigger(string name) { }

        internal void Tick(float deltaTime)
        {
            if (playing == null) return;
            clipTime += deltaTime * speed;
            AnimationEvent[] clip = playing;
            while (playing == clip && nextEvent < clip.Length && clip[nextEvent].time <= clipTime)
            {
                AnimationEvent e = clip[nextEvent++];
                Engine.SendMessage(gameObject, e.functionName, e.parameter);
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();

        /// <summary>Stand-in for a click: runs onClick only while interactable, active and under interactable canvas groups.</summary>
        public void Press()
        {
            if (Engine.Clickable(this)) onClick.Invoke();
        }
    }
}

namespace UnityEngine.Rendering.PostProcessing
{
    /// <summary>Stand-in for the post-processing stack's depth of field: it only holds its three values.</summary>
    public class DepthOfField : Component
    {
        public float focusDistance = 10f;
        public float aperture = 10f;
        public float focalLength = 50f;
    }
}
