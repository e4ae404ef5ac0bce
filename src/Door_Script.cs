/*
 * Drives a door as a small state machine: locked, closed, opened, or Load (a door that switches
 * scenes). Action picks the sound and the next state from the current state and whether the key is
 * held. Opening and closing are animated by OpenDoorAnimation, which runs through InvokeRepeating
 * every 0.03 s. It moves animTimer between 0 and 1 and maps it through animCurve scaled by
 * doorRotation. A slide door moves its local z position instead of rotating around y.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// ZombieAI reads the Subtag on a door to recognise it before calling Action.
/// </summary>
[RequireComponent(typeof(Subtag))]
public class Door_Script : MonoBehaviour {

    public enum DoorState
    {
        locked,
        opened,
        closed,
        /// <summary>
        /// Load doors never open; with the key they load a scene instead.
        /// </summary>
        Load
    }
    public AudioClip lockedDoor;
    public AudioClip unlockDoor;
    public AudioClip openDoor;
    public AudioClip closeDoor;

    public DoorState doorState;
    public string itemToUnlock;

    public float doorRotation = 100f;
    /// <summary>
    /// Animation progress, where 0 means fully closed and 1 means fully open. Every animation step
    /// continues from this value.
    /// </summary>
    private float animTimer;
    public float doorSpeed = 2f;
    public AnimationCurve animCurve;
    public Transform doorTransform;

    public string levelToLoad;

    public bool slide;
    // Use this for initialization
    void Start()
    {
        Vector3 newRotation;
        if (doorState == DoorState.opened)
        {
            // Starting at 1 makes the first animation step clamp right away and place the door at
            // its fully open pose.
            animTimer = 1;

            OpenDoorAnimation();
        }
        else if (doorState == DoorState.closed)
        {
            animTimer = 0;

            newRotation = doorTransform.localEulerAngles;
            newRotation.y = animCurve.Evaluate(animTimer);
            doorTransform.localEulerAngles = newRotation;

        }
    }

    public void Action(bool hasKey)
    {
        GameObject audioSource = new GameObject();

        audioSource.transform.position = this.gameObject.transform.position;

        AudioSource audio = audioSource.AddComponent<AudioSource>();

        audio.spatialBlend = 1;


        // A single audio object is made per call, and every branch below destroys it once its clip
        // ends.
        if (doorState == DoorState.locked && hasKey)
        {
            audio.clip = unlockDoor;
            audio.Play();
            Destroy(audioSource, audio.clip.length);

            // Unlocking only moves the door to closed, so a second Action is needed to open it.
            doorState = DoorState.closed;
        }
        else if (doorState == DoorState.locked && !hasKey)
        {
            audio.clip = lockedDoor;
            audio.Play();
            Destroy(audioSource, audio.clip.length);
        }
        else if (doorState == DoorState.opened)
        {
            audio.clip = closeDoor;
            audio.Play();
            Destroy(audioSource, audio.clip.length);

            // Cancelling first stops two repeaters from stacking when the door is reversed
            // mid-swing. Because animTimer is kept, the door turns back from its current position.
            CancelInvoke("OpenDoorAnimation");
            doorState = DoorState.closed;
            InvokeRepeating("OpenDoorAnimation", 0f, 0.03f);
        }
        else if (doorState == DoorState.closed)
        {
            audio.clip = openDoor;
            audio.Play();
            Destroy(audioSource, audio.clip.length);

            CancelInvoke("OpenDoorAnimation");
            doorState = DoorState.opened;
            InvokeRepeating("OpenDoorAnimation", 0f, 0.03f);
        }
        else if (doorState == DoorState.Load && hasKey)
        {
            // The target scene name is handed over through a static field, and the intermediate
            // "LoadLevel" scene is loaded.
            LoadLevelScript.levelName = levelToLoad;
            audio.clip = unlockDoor;
            audio.Play();
            Destroy(audioSource, audio.clip.length);

            SceneManager.LoadScene("LoadLevel");
        }
        else if (doorState == DoorState.Load && !hasKey){
            audio.clip = lockedDoor;
            audio.Play();
            Destroy(audioSource, audio.clip.length);
        }
    }

    private void OpenDoorAnimation()
    {
        Vector3 newRotation;


        // The same Vector3 holds Euler angles for a hinged door or a local position for a sliding
        // one.
        if (!slide)
        {
            newRotation = doorTransform.localEulerAngles;
        }
        else
        {
            newRotation = doorTransform.localPosition;
        }


        if (doorState == DoorState.opened)
        {
            // Each step adds 0.03 × doorSpeed. With doorSpeed 2 that is 0.06 per step, so a full
            // open takes 17 steps, about 0.51 s.
            animTimer += 0.03f * doorSpeed;
            if (animTimer >= 1f)
            {
                animTimer = 1f;
                // Clamping and cancelling here end the repeating animation once the door reaches
                // its end pose.
                CancelInvoke("OpenDoorAnimation");
            }
            if (!slide)
            {
                newRotation.y = animCurve.Evaluate(animTimer) * doorRotation;
            }
            else
            {
                newRotation.z = animCurve.Evaluate(animTimer) * doorRotation;
            }

        }

        else if (doorState == DoorState.closed)
        {
            animTimer -= 0.03f * doorSpeed;
            if (animTimer <= 0f)
            {
                animTimer = 0f;
                CancelInvoke("OpenDoorAnimation");
            }
            if (!slide)
            {
                newRotation.y = animCurve.Evaluate(animTimer) * doorRotation;
            }
            else
            {
                newRotation.z = animCurve.Evaluate(animTimer) * doorRotation;
            }
        }


        if (!slide)
        {
            doorTransform.localEulerAngles = newRotation;
        }
        else
        {
            doorTransform.localPosition = newRotation;
        }
    }
}
