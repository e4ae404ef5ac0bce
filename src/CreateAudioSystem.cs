/*
 * Builds a temporary GameObject with an AudioSource at another object's position and plays a clip
 * on it. Options choose parenting, looping or self-destruction, and 2D or 3D playback. The object
 * is returned so callers can adjust the AudioSource further.
 */
using UnityEngine;

public class CreateAudioSystem : MonoBehaviour {

	public static GameObject CreateAudio(GameObject go, AudioClip clip, bool makeChild, bool makeLoop, bool is3D)
    {
        GameObject audioSource = new GameObject();
        audioSource.transform.position = go.transform.position;
        
        if (makeChild)
        {
            // Parenting makes the sound follow the object and be destroyed along with it.
            audioSource.transform.parent = go.transform;
        }

        AudioSource a = audioSource.AddComponent<AudioSource>();

        a.clip = clip;

        if (makeLoop)
        {
            a.loop = true;
        }
        else
        {
            // One-shot sounds remove themselves after the clip ends, while looping ones stay until
            // the parent or the caller destroys them.
            Destroy(audioSource.gameObject, a.clip.length);
        }

        if (is3D)
        {
            a.spatialBlend = 1;
        } else
        {
            a.spatialBlend = 0;
        }

        a.Play();

        return audioSource;
    }
}
