using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test builds its scene afresh on the stand-in's single world.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.Reset();
        Random.InitState(3);
    }

    protected static AudioClip Clip(float seconds) => AudioClip.Create("clip", (int)(seconds * 1000), 1, 1000, false);

    protected static GameObject Make(Vector3 position, Transform parent = null)
    {
        var go = new GameObject();
        go.transform.parent = parent;
        go.transform.position = position;
        return go;
    }

    protected static AudioSource Playing(AudioClip clip) => Object.FindObjectsOfType<AudioSource>().FirstOrDefault(a => a.clip == clip && a.isPlaying);
}
