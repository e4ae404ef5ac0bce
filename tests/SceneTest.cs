/*
 * A shared base that resets Host and seeds Unity's Random with 3 before each test. Tests run one
 * at a time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.Reset();
        Random.InitState(3);
    }

    protected static AudioSource Playing(AudioClip clip) => Object.FindObjectsOfType<AudioSource>().FirstOrDefault(a => a.clip == clip && a.isPlaying);
}
