// Plain stand-in of the Unity engine API (not Unity): audio clips and sources, with no sound output.
namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>A blank placeholder clip of lengthSamples / frequency seconds.</summary>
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
        public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;

        public void Play() => playedAt = Time.time;
        public bool isPlaying => Time.time >= playedAt && (loop || Time.time < playedAt + clip.length);
    }
}
