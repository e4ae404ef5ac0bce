// Plain stand-in of the Unity engine API (not Unity): legacy Animation states by name, and AnimationCurve.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationState
    {
        public float speed = 1f;
    }

    // Cross-fades switch at once; a state plays until another is played.
    public sealed class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;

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
}
