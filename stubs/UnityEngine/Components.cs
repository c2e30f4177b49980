// Stand-in for the Unity engine's built-in components that the scripts drive: audio (printed),
// animator triggers, particles, renderers and sprites, and the UI (UnityEngine.UI).
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool playOnAwake;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("[sound] " + (clip == null ? "(no clip)" : clip.name));
        }
        public void Stop() { isPlaying = false; }

        internal override void EngineAwake() { if (playOnAwake) Play(); }
    }

    public class Animator : Behaviour
    {
        internal string trigger;
        public void SetTrigger(string name) { trigger = name; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Sprite : Object { }
    public class Canvas : Behaviour { }
    public class SpriteRenderer : Behaviour { public Sprite sprite; }
    public class MeshRenderer : Behaviour { public int sortingOrder; }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public Color color = Color.white;
    }

    public class Slider : Behaviour
    {
        public float value;
        /// <summary>Called when the player drags the slider (the host's set command).</summary>
        public Action onValueChanged;
    }

    public class Scrollbar : Behaviour
    {
        public float value;
        /// <summary>Called when the player drags the bar (the host's set command).</summary>
        public Action onValueChanged;
    }
}
