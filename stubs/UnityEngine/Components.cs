// Plain stand-in of the Unity engine API (not Unity): audio, animation and rendering state, with nothing heard or drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic, Linear }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>
        /// Only the name and length are kept: channels and stream are ignored, whereas Unity's clip
        /// also reports its samples, channels and frequency.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public sealed class AudioSource : Behaviour
    {
        float playedAt = float.NaN;
        public AudioClip clip;
        public bool loop;
        public float spatialBlend;
        public float maxDistance = 500f;
        public AudioRolloffMode rolloffMode;

        public void Play() => playedAt = Time.time;
        public bool isPlaying => Time.time >= playedAt && (loop || Time.time < playedAt + clip.length);
    }

    public sealed class AnimationState
    {
        public float speed = 1f;
    }

    // Cross-fades switch at once; a state plays until another is played.
    public sealed class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;

        /// <summary>
        /// An unknown name creates a new state in this stub, whereas Unity returns null for a clip
        /// the Animation does not hold.
        /// </summary>
        public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState();
        public bool Play(string animation) { playing = animation; return true; }
        public void CrossFade(string animation, float fadeLength) => playing = animation;
        public bool IsPlaying(string name) => playing == name;
    }

    public struct Keyframe
    {
        public float time, value;

        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    // Linear between keys (no tangents), clamped at the ends.
    public sealed class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public float Evaluate(float time)
        {
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    var a = keys[i - 1];
                    return a.value + (keys[i].value - a.value) * (time - a.time) / (keys[i].time - a.time);
                }
            }
            return keys[keys.Length - 1].value;
        }
    }

    public sealed class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public sealed class Shader : Object
    {
        /// <summary>
        /// Always gives a shader here, whereas Unity returns null for a name it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public sealed class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Shader shader;

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; colors = new Dictionary<string, Color>(source.colors); }

        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : default;
    }

    public sealed class Renderer : Component
    {
        bool ownMaterial;
        public Material sharedMaterial;

        // The renderer's own copy, made on first use.
        public Material material
        {
            get
            {
                if (!ownMaterial) { sharedMaterial = new Material(sharedMaterial); ownMaterial = true; }
                return sharedMaterial;
            }
        }
    }
}
