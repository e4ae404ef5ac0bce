/*
 * A NavMesh zombie that alternates between idling and walking to random pathPoints through a chain
 * of Invoke timers. When the View trigger reports the player, CheckView runs every 0.1 s and casts
 * a ray from the eye toward the main camera. On a hit it starts chasing, updating the destination
 * to the player every 0.04 s. The chase ends through TimerLoose after a random time unless
 * followForever is set. Within 1 unit it attacks and sends Death one second later. Restart and Die
 * cancel every pending timer, so no timer chain survives them.
 */
using UnityEngine.AI;
using UnityEngine;

public class ZombieAI : MonoBehaviour
{

    //ATTENTION: now to detect vision, script View.cs needs to be asigned to trigger area which its scr
    //check scene SampleSceneZombieAI for reference

    public bool stayStationary;
    /// <summary>
    /// When set, no TimerLoose is scheduled, so a chase only ends through Restart or Die.
    /// </summary>
    public bool followForever;
    public Transform eye;
    public GameObject viewArea;		//empty gameobject with trigger collider
    public float multiplySpeed = 2;	//multiplies speed with this value when following
    public Transform[] pathPoints;	//empty GameObjects to pick as its destination
    private new Animation animation;	//legacy animation
    private Transform target;		//destination target
    private NavMeshAgent agente;	//NavMesh
    private Transform cameraPlayer;
    private bool following;
    private float initialSpeed;
    private Transform player;
    private bool killed;
    //settings
    public Vector2 timeFollowing = new Vector2(5, 10);	//aggressive time
    public AudioClip[] unseenSounds;		//audioclips to play when player is out of view
    public AudioClip[] followingSounds;		//audioclips to play when player is spotted
    public AudioClip attackSound;
    private Vector3 myPos;
    private Quaternion myRot;
    /// <summary>
    /// Copies taken in Start so Restart can undo changes, since CheckRaycast clears stayStationary
    /// on a sighting.
    /// </summary>
    private bool initialStayStationary;
    private bool initialFollowForever;
    LayerMask mask;
    public CapsuleCollider[] colliders;

    // Use this for initialization
    void Start()
    {
        initialStayStationary = stayStationary;
        initialFollowForever = followForever;
        myPos = gameObject.transform.position;
        myRot = gameObject.transform.rotation;
        player = GameObject.FindGameObjectWithTag("Player").transform;
        cameraPlayer = Camera.main.transform;
        animation = gameObject.GetComponent<Animation>();
        agente = gameObject.GetComponent<NavMeshAgent>();
        initialSpeed = agente.speed;
        animation.Play("idle");
        // Idle starts the wandering chain, and CreateAudio starts the self-rescheduling sound
        // chain after a random 0.1–1.3 s delay.
        Invoke("Idle", 0);
        Invoke("CreateAudio", Random.Range(0.1F, 1.3F));
    }

    public void Restart()
    {
        CancelInvoke();
        agente.speed = initialSpeed;
        animation["walk"].speed = initialSpeed * 3;
        animation.Play("idle");
        killed = false;
        following = false;
        gameObject.transform.position = myPos;
        gameObject.transform.rotation = myRot;
        // Setting the destination to the current position stops the agent where it was placed.
        target = transform;
        agente.SetDestination(gameObject.transform.position);
        stayStationary = initialStayStationary;
        followForever = initialFollowForever;
        Invoke("CreateAudio", Random.Range(0.1F, 1.3F));
        Invoke("Idle", 0);
    }

    void CreateAudio()
    {
        AudioClip audioToPlay = null;

        if (!following)
        {
            // Both sound arrays must be non-empty, because the index is taken without a length
            // check.
            int random = Random.Range(0, unseenSounds.Length);
            audioToPlay = unseenSounds[random];
            // The next sound is scheduled for after this clip ends. For example, a 2 s clip gives
            // a next call in 2–6 s while wandering, and in 2–3 s while chasing.
            Invoke("CreateAudio", Random.Range(audioToPlay.length, audioToPlay.length + 4));
        }
        else if (following)
        {
            int random = Random.Range(0, followingSounds.Length);
            audioToPlay = followingSounds[random];
            Invoke("CreateAudio", Random.Range(audioToPlay.length, audioToPlay.length + 1));
        }

        GameObject audio = CreateAudioSystem.CreateAudio(this.gameObject, audioToPlay, true, false, true);
        AudioSource audioSource = audio.GetComponent<AudioSource>();
        audioSource.maxDistance = 20;
        // Linear rolloff makes the sound fade to silence at the 20-unit maxDistance.
        audioSource.rolloffMode = AudioRolloffMode.Linear;
    }

    private void Idle()
    {
        animation.CrossFade("idle", 1);

        if (!stayStationary)
        {
            // The int overload excludes the maximum, so the next decision comes after 1, 2 or 3 s.
            // Stationary zombies keep idling and never schedule one.
            Invoke("NewState", Random.Range(1, 4));
        }
    }

    private void NewState()
    {
        CancelInvoke("Idle");
        int random = Random.Range(0, 100);
        // A roll of 0–39 (a 40% chance) keeps idling in place. A roll of 40–99 walks to a random
        // path point and picks a new state after 1–14 s, whether or not the point was reached.
        if (random < 40)
        {
            Invoke("Idle", 0);
            agente.SetDestination(gameObject.transform.position);
        }
        else if (random >= 40)
        {
            target = pathPoints[Random.Range(0, pathPoints.Length)];
            agente.speed = initialSpeed;
            animation["walk"].speed = initialSpeed * 3;
            animation.CrossFade("walk", 1);
            agente.SetDestination(target.position);
            Invoke("NewState", Random.Range(1, 15));
        }
    }

    //when AI's vision touches character, it saves character's position in his NavMesh, so he tries to follow thos position
    private bool CheckRaycast()
    {
        bool visible = false;

        // The ray reaches only 10 units, and the first collider hit decides the result, so walls
        // block sight.
        if (Physics.Raycast(eye.position, (cameraPlayer.transform.position - eye.transform.position).normalized, out RaycastHit hit, 10))
        {
            if (hit.transform.gameObject.layer == LayerMask.NameToLayer("LocalPlayer"))
            {
                // Clearing stayStationary means the zombie wanders through NewState after a chase
                // instead of staying idle.
                stayStationary = false;
                agente.SetDestination(hit.transform.position);
                visible = true;
            }
        }
        return visible;
    }

    //aggressive timer
    private void TimerLoose()
    {
        following = false;
        // Vision polling stops here and only restarts on the next DetectVision call.
        CancelInvoke("CheckView");
        CancelInvoke("UpdateFollow");
        Invoke("NewState", 0);
    }

    private void UpdateFollow()
    {
        agente.SetDestination(player.position);
    }

    //check if AI should spot or continue following character
    private void CheckView()
    {
        if (CheckRaycast() && !killed)
        {
            // The first sighting cancels the wander timers, starts tracking the player, and
            // restarts the sound chain at once with following sounds.
            if (!following)
            {
                CancelInvoke("Idle");
                CancelInvoke("NewState");
                InvokeRepeating("UpdateFollow", 0, 0.04F);
                following = true;
                CancelInvoke("CreateAudio");
                CreateAudio();
            }

            // Each sighting resets the chase timer, so the chase lasts timeFollowing seconds after
            // the last time the player was seen.
            CancelInvoke("TimerLoose");
            agente.speed = (initialSpeed * multiplySpeed);
            animation["walk"].speed = multiplySpeed;
            animation.CrossFade("walk", 1);
            if (!followForever)
            {
                Invoke("TimerLoose", Random.Range(timeFollowing.x, timeFollowing.y));
            }

            if (Vector3.Distance(eye.transform.position, cameraPlayer.position) <= 1)
            {
                CancelInvoke("CreateAudio");
                CreateAudioSystem.CreateAudio(this.gameObject, attackSound, true, false, true);
                // killed stops later CheckView calls from acting, so the attack starts only once.
                killed = true;
                animation.Play("attack");
                Invoke("Kill", 1);
            }

        }
    }

    void Kill()
    {
        // DontRequireReceiver keeps SendMessage from reporting an error when the object has no
        // Death method.
        GameObject.FindGameObjectWithTag("TurnOnOffPlayer").SendMessage("Death", SendMessageOptions.DontRequireReceiver);
    }

    public void DetectVision()
    {
        if (viewArea != null)
        {
            // Vision only works when a view area is assigned.
            InvokeRepeating("CheckView", 0, 0.1F);
        }
    }

    public void StopDetectVision()
    {
        // While chasing, polling keeps running after the player leaves the view area, so the chase
        // continues until TimerLoose.
        if (!following) { CancelInvoke("CheckView"); }
    }

    public void OnTriggerEnter(Collider col)
    {
        // Only closed doors are handled, and Action then opens them whatever the key flag. Any
        // Interactable collider touched must carry Subtag, and Door_Script when tagged as a door.
        if (col.transform.tag == "Interactable" && col.GetComponent<Subtag>().subtag == SubTag.Door && col.GetComponent<Door_Script>().doorState == Door_Script.DoorState.closed)
        {
            col.GetComponent<Door_Script>().Action(false);
        }
    }

    public void OnCollisionEnter(Collision col)
    {
        if (col.transform.tag == "Interactable" && col.transform.GetComponent<Subtag>().subtag == SubTag.Door && col.transform.GetComponent<Door_Script>().doorState == Door_Script.DoorState.closed)
        {
            col.transform.GetComponent<Door_Script>().Action(false);
        }
    }

    public void Die()
    {
        CancelInvoke();
        // Disabling the agent and destroying the listed colliders leaves the body where it fell.
        agente.enabled = false;
        for (int i = 0; i < colliders.Length; i++)
        {
            Destroy(colliders[i]);
        }
        animation.Play("death02");
        // Destroying the view area stops View from sending any more vision events, and removing
        // this component ends all AI behaviour while the GameObject remains.
        Destroy(viewArea.gameObject);   //destroys AI's 'eyes'
        Destroy(gameObject.GetComponent<ZombieAI>());
    }
}
