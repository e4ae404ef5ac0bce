/*
 * Plays a pickup sound on a separate object that lasts for the clip's length, then destroys this
 * item. The grab message is swapped for its localized text on start.
 */
using UnityEngine;

public class Collectable_Items : MonoBehaviour {

    public string objectName;
    [Multiline]
    public string messageGrab;
    public AudioClip audioToPlay;
    public float messageTime = 2f;

	// Use this for initialization
	void Start () {
        messageGrab = I2.Loc.ScriptLocalization.Get(messageGrab);
	}

    public void Action()
    {
        // The sound object is left unparented at the world origin, so it survives the Destroy of
        // this item below.
        GameObject audioSource = new GameObject();

        AudioSource audio = audioSource.AddComponent<AudioSource>();
        audio.clip = audioToPlay;
        audio.Play();

        Destroy(audioSource, audio.clip.length);

        Destroy(this.gameObject);

    }

}
