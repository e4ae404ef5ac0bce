/*
 * Runs a one-time scripted event when Action is called. It starts a looping 3D sound on this
 * object, shifts the key, shows two localized messages one after the other, and removes the zombie
 * while playing its sound. The second message comes from a coroutine that reuses the same
 * MessageSystem, and the key sound is delayed one second through Invoke.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AcScript : MonoBehaviour {

    public AudioClip audioLoop;
    public AudioClip keyMove;
    public GameObject zombie;
    public AudioClip zombieSound;
    public Transform key;

	public void Action(MessageSystem message)
    {
        GameObject audioSource = CreateAudioSystem.CreateAudio(this.gameObject, audioLoop, true, true, true);
        audioSource.GetComponent<AudioSource>().maxDistance = 20;

        Invoke("MoveKey",1);


        this.gameObject.tag = "Untagged";
        Vector3 keyPos = key.transform.position;
        keyPos.z -= 2;
        key.transform.position = keyPos;

        message.PlayMessage(I2.Loc.ScriptLocalization.Get("AC1"), 2);

        StartCoroutine(otherRoomMessage(message));

        // The zombie sound object is not parented to the zombie, so it keeps playing after the
        // zombie is destroyed on the next line.
        CreateAudioSystem.CreateAudio(zombie, zombieSound, false, false, true);
        Destroy(zombie);
    }

    void MoveKey()
    {
        CreateAudioSystem.CreateAudio(this.gameObject, keyMove, false, false, false);
    }

    IEnumerator otherRoomMessage(MessageSystem message)
    {
        yield return new WaitForSeconds(2.1f);

        message.PlayMessage(I2.Loc.ScriptLocalization.Get("AC2"), 2);
    }

    
}
