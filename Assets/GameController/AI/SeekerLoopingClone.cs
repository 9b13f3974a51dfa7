/*
 * Drives a soldier that follows an officer through a per-frame state machine in Update, keyed by
 * the int constants. SetOfficer links the officer, its waypoint array and a sight range, and
 * SetWaypointClone supplies a two-slot route. SetOfficer must run before the first Update, because
 * the NEXTWAYPOINT branch reads runAwayPoints once the officer field is null. While the officer
 * exists, the clone walks its route and fires when the player comes into range or the officer
 * halts. Once the officer is gone, it either retreats backward or charges forward along the
 * officer's waypoints. Each frame ends by snapping the body to terrain height, applying the chosen
 * velocity and turning toward the target.
 */
using UnityEngine;

public class SeekerLoopingClone : MonoBehaviour {


    //angle direction
    Vector3 target = Vector3.zero;
    /// <summary>
    /// target, moveDirection and distFromPlayer are only filled in x and z. target.y is set to the
    /// body's height just before LookAt, so the clone only turns around the vertical axis.
    /// </summary>
    Vector3 moveDirection = Vector3.zero;
    Vector3 distFromPlayer = Vector3.zero;
    /// <summary>
    /// Set by the current state each frame and written to the Rigidbody after the switch. Branches
    /// that start from the Rigidbody's own velocity keep it unchanged unless they override it.
    /// </summary>
    Vector3 velocity;
   

	GameObject runAwayPoint;

    private int currentWaypoint;
    /// <summary>
    /// With reloadTime 0.5, the first shot cannot happen until Time.time passes 3.5 seconds.
    /// </summary>
    private float lastShot = 3.0f;
    public float reloadTime = 0.5f;
    public int ammoCount = 20;
    
    private GameObject officer;
    public bool loop = true;
    private float speed = 1.9f;
    private float runSpeed = 10.0f;

    public void SetSpeed(float spd)
    {
        speed = spd;
    }
    public void SetRunSpeed(float spd)
    {
        runSpeed = spd;
    }

    /// <summary>
    /// Replaced by SetOfficer and used only for the NEXTWAYPOINT sight check. RUNATPLAYER uses a
    /// fixed 25 instead.
    /// </summary>
    float range = 25.0f;

    /// <summary>
    /// Slot 0 is the clone's own Transform and slot 1 comes from SetWaypointClone.
    /// </summary>
    Transform[] waypoint = new Transform[2];

    /// <summary>
    /// Cleared by the first FIRING frame that takes the no-shot branch, so the clone never fires on
    /// its first FIRING frame.
    /// </summary>
    bool doOnce = true;

    //AI state
    private GameObject player;
    private Transform[] runAwayPoints;
    /// <summary>
    /// Index into runAwayPoints. It is copied from the officer each frame while the officer exists,
    /// then counted down in RUNAWAY or up in RUNATPLAYER.
    /// </summary>
    private int currentOfficeWaypoint;
    
    
    /// <summary>
    /// Counts down only while in FIRING, and shots need it below zero. The first shot therefore
    /// comes about one second of FIRING time after entry.
    /// </summary>
    float waitTime = 1.0f;

   

    /// <summary>
    /// The clone compares the officer's GetState result against its own ENDWAYPOINTREACHED, so both
    /// classes must keep the same numbering.
    /// </summary>
    const int NEXTWAYPOINT = 0;
    const int FIRING = 1;
    const int RUNNING = 2;
    const int PLAYERDIED = 3;
    const int OUTOFBULLETS = 4;
    public const int RUNAWAY = 5;
    const int RUNATPLAYER = 6;
    const int ENDWAYPOINTREACHED = 7;

    public GameObject musketFire;
    public Transform musketPos;

    public AudioClip musketFireSnd;

    Vector3 nextTarget;

    bool isCrouch;

    int seekState;

    SeekerLoopingOfficer officerComp;

    Terrain terrain;

    public void Awake()
    {
        // Slot 0 is the clone's own position, so the first NEXTWAYPOINT frame finds it within 1
        // unit and advances to slot 1.
        waypoint[0] = transform; //the ecorse's officer waypoints are in the editor
        //setting the walking speed of the sniper
        GetComponent<Animation>()["walk-armed"].speed = 8;
		GetComponent<Animation>().CrossFade ("walk-armed");
        seekState = NEXTWAYPOINT;
    }

    // Use this for initialization
    void Start()
    {
        // Requires an object named SpawnPoint in the scene. A null player later sends the clone
        // into PLAYERDIED.
        player = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().GetPlayerObject();
        terrain = (Terrain)FindObjectOfType(typeof(Terrain));
    }

    public int GetState()
    {
        return seekState;
    }

    void Update()
    {
        if (!Global.gamePause)
        {

            if (officer != null)
            {
                // A halted officer forces the clone into FIRING every frame, overriding whatever
                // state it was in.
                if (officerComp.GetState() == ENDWAYPOINTREACHED)
                {
                    seekState = FIRING;
                }
            }



            if (player != null)
            {
                distFromPlayer.x = player.transform.position.x - transform.position.x;
                distFromPlayer.z = player.transform.position.z - transform.position.z;
            }
            else
            {
                // The distance is set to 50,50 about 70.7 units beyond every sight check while the
                // state switches to PLAYERDIED.
                distFromPlayer.x = 50;
                distFromPlayer.z = 50;
                seekState = PLAYERDIED;
				GetComponent<Animation>().CrossFade("stand");
            }

            //simple FSM
            switch (seekState)
            {
                //move to next waypoint
                case NEXTWAYPOINT:

                    if (officer == null)
                    {
                        // Mathf.Round maps 0 to 0.5 to zero, so about one draw in four retreats
                        // and the rest charge. The retreat also raises the kill count on
                        // SpawnPoint.
                        float rand = Random.Range(0.0f, 2.0f);
                        rand = Mathf.Round(rand);

                        if (rand == 0.0f)
                        {
                            seekState = RUNAWAY;

                            // Stepping back one sends the retreat first to the officer waypoint
                            // before the one the officer was heading for. An officer index of 0
                            // becomes -1, which ends the clone on its first RUNAWAY frame.
                            currentOfficeWaypoint--;

                            GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().UpKillAmount();
                        }
                        else
                        {
                            seekState = RUNATPLAYER;

                            // If the officer had already passed its last point, the index equals
                            // the array length, so the clone fires instead of charging.
                            if (currentOfficeWaypoint < runAwayPoints.Length)
                            {
                                // The charge target is the officer waypoint offset by up to 10
                                // units on each ground axis.
                                nextTarget.x = runAwayPoints[currentOfficeWaypoint].position.x + Random.Range(-10.0f, 10.0f);
                                nextTarget.z = runAwayPoints[currentOfficeWaypoint].position.z + Random.Range(-10.0f, 10.0f);
                            }
                            else
                            {
                                seekState = FIRING;
                            }

                        }
                        // Both outcomes switch to runSpeed and the run animation. Only SetSpeed
                        // writes speed again.
                        speed = runSpeed;
						GetComponent<Animation>().CrossFade("run");
						GetComponent<Animation>()["run"].speed = 4.0f;
                    }
                    

                    // The officer's current index is mirrored every frame so a retreat or charge
                    // can start from where the officer is.
                    if (currentWaypoint < waypoint.Length && officer != null)
                    {
                        currentOfficeWaypoint = officer.GetComponent<SeekerLoopingOfficer>().GetCurrentWayPoint();

                        //get next waypoint position
                        target.x = waypoint[currentWaypoint].position.x;
                        target.z = waypoint[currentWaypoint].position.z;

                        //direction to next waypoint sniper must walk
                        moveDirection.x = target.x - transform.position.x;
                        moveDirection.z = target.z - transform.position.z;
                        velocity = GetComponent<Rigidbody>().velocity;

                        // close to our next waypoint
                        if (moveDirection.magnitude < 1.0f)
                        {
                            currentWaypoint++;
                        }
                        // can we see the player
                        else if (distFromPlayer.magnitude < range)
                        {
                            if (isCrouch)
                            {

                                GetComponent<Animation>().CrossFade("crouch-fire");
                            }
                            else
                            {
                                GetComponent<Animation>().CrossFade("stand-fire");
                            }
                            seekState = FIRING;
                        }
                        else
                        {

                            //move towards next waypoint
                            velocity = moveDirection.normalized * speed;

                            GetComponent<Animation>().CrossFade("walk-armed");

                        }
                    }
                    else if(loop)
                    {
                        currentWaypoint = 0; //man is clone begin from start
                    }
                    else
                    {
                        velocity = Vector3.zero;

                        seekState = ENDWAYPOINTREACHED;
                    }
                    
                    break;
                //fire at the player and chase them
                case FIRING:

                    // The chase velocity set below survives only when the player is within 3
                    // units. Beyond 3 units the clone stops and may shoot, so it never shoots at
                    // closer range.
                    velocity = Vector3.zero;

                    //get player position
                    target.x = player.transform.position.x;
                    target.z = player.transform.position.z;

                    //stop and fire at the player

                    velocity = (player.transform.position - transform.position).normalized * speed;

                    //just in case the player is close into the sniper
                    if (distFromPlayer.magnitude > 3)
                    {

                        //is the player inside the view port of the camera?
                        if (GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().CheckPlayer())
                        {
                            // check if we are ready to fire!
                            if (Time.time > reloadTime + lastShot && ammoCount > 0 && !doOnce && waitTime < 0)
                            {
                                //send a message to fire script to fire at the player
                                SendMessage("Fire");

                                GetComponent<AudioSource>().PlayOneShot(musketFireSnd);


                                GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.1f);

                                if (isCrouch)
                                {

                                    GetComponent<Animation>().CrossFade("crouch-fire");
                                }
                                else
                                {
                                    GetComponent<Animation>().CrossFade("stand-fire");
                                }

                                //we must reload the sniper
                                if (musketFire != null)
                                {
                                    // The muzzle effect spawns at musketPos and is destroyed after
                                    // 5 seconds. musketPos must be assigned whenever musketFire
                                    // is.
                                    GameObject gob = Instantiate(musketFire, musketPos.position, transform.rotation);

                                    Destroy(gob, 5);
                                }


                                lastShot = Time.time;

                                ammoCount -= 1;
                            }
                            else
                            {
                                doOnce = false;

                                // With no ammo the clone only changes to an idle pose and remains
                                // in FIRING.
                                if (ammoCount <= 0)
                                {
                                    if (isCrouch)
                                    {
                                        GetComponent<Animation>().CrossFade("crouch");
                                    }
                                    else
                                    {
                                        GetComponent<Animation>().CrossFade("stand");
                                    }
                                }
                            }
                        }

                        //stop the sniper!
                        velocity = Vector3.zero;
                    }

                    waitTime -= Time.deltaTime;
                    
                    break;
                case RUNNING:
                    break;
                //sniper died due to player death or out of bounds
                case PLAYERDIED:
                    //stop the sniper!
                    Destroy(gameObject);
                    break;
                //out of bullets but keep track of the waypoint
                case OUTOFBULLETS:
                    // Post-decrement gives currentWaypoint the old index and leaves
                    // currentOfficeWaypoint one lower, so 3 becomes currentWaypoint 3 and
                    // currentOfficeWaypoint 2.
                    currentWaypoint = currentOfficeWaypoint--;
                    seekState = RUNAWAY;
                    break;
                //run away to next waypoint (kill self at the end)
                case RUNAWAY:

                    if (currentOfficeWaypoint > -1)
                    {
                        target.x = runAwayPoints[currentOfficeWaypoint].position.x;
                        target.z = runAwayPoints[currentOfficeWaypoint].position.z;

                    }

                    //direction to next waypoint sniper must walk
                    moveDirection.x = target.x - transform.position.x;
                    moveDirection.z = target.z - transform.position.z;
                    velocity = GetComponent<Rigidbody>().velocity;

                    // close to our next waypoint
                    if (moveDirection.magnitude < 1.0f)
                    {
                        currentOfficeWaypoint--;
                    }
                    else
                    {

                        //move towards next waypoint
                        velocity = moveDirection.normalized * speed;

                    }

                    // Reaching index 0 or below ends the clone, so point 0 itself is never walked
                    // to. From index 3 the clone walks to 3, 2 and 1, and arriving at 1 drops the
                    // index to 0.
                    if (currentOfficeWaypoint <= 0)
                    {
                        Destroy(gameObject);
                    }
                    break;
                case RUNATPLAYER:
                    // Walks forward through the officer's points and stops to fire within a fixed
                    // 25 units of the player or after the last point.
                    if (currentOfficeWaypoint < runAwayPoints.Length)
                    {
                        target.x = nextTarget.x;
                        target.z = nextTarget.z;

                        //direction to next waypoint sniper must walk
                        moveDirection.x = target.x - transform.position.x;
                        moveDirection.z = target.z - transform.position.z;
                        velocity = GetComponent<Rigidbody>().velocity;

                        // close to our next waypoint
                        if (moveDirection.magnitude < 1.0f)
                        {
                            // Each arrival picks the next officer point with a fresh offset of up
                            // to 10 units.
                            currentOfficeWaypoint++;
                            if (currentOfficeWaypoint < runAwayPoints.Length)
                            {
                                nextTarget.x = runAwayPoints[currentOfficeWaypoint].position.x + Random.Range(-10.0f, 10.0f);
                                nextTarget.z = runAwayPoints[currentOfficeWaypoint].position.z + Random.Range(-10.0f, 10.0f);
                            }
                            else
                            {
                                seekState = FIRING;
								GetComponent<Animation>().CrossFade("stand-fire");
                            }

                        }
                        else if (distFromPlayer.magnitude < 25.0f)
                        {
                            seekState = FIRING;
							GetComponent<Animation>().CrossFade("stand-fire");
                        }
                        else
                        {
							
                            //move towards next waypoint
                            velocity = moveDirection.normalized * speed;
                        }
                    }
                    else
                    {

                        if (loop)
                        {
                            currentOfficeWaypoint = 0;
                        }
                        else
                        {
                            velocity = Vector3.zero;

                            seekState = ENDWAYPOINTREACHED;
                        }
                    }
                    break;
                case ENDWAYPOINTREACHED:
                    break;
            }

            // Height is forced to the terrain every frame, overriding vertical physics. The
            // velocity chosen above is what moves the clone.
            if (player != null)
            {
                Vector3 p = transform.position;
                p.y = terrain.SampleHeight(transform.position);
                transform.position = p;

                GetComponent<Rigidbody>().velocity = velocity;

                //update the sniper rotation
                target.y = GetComponent<Rigidbody>().position.y;
                transform.LookAt(target);
            }
        }
        else
        {
            // While paused, the clone is grounded and stopped but its state and timers are left as
            // they were.
            Vector3 p = transform.position;
            p.y = terrain.SampleHeight(transform.position);
            transform.position = p;
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }

	/// <summary>
	/// Caches the officer's component and the officer's own waypoint array, so later SetWaypoint
	/// calls on the officer are seen here. range becomes the NEXTWAYPOINT sight distance.
	/// </summary>
	public void SetOfficer(GameObject off,float ran,bool crouch)
    {
        isCrouch = crouch;
        officer = off;
        range = ran;
        officerComp = officer.GetComponent<SeekerLoopingOfficer>();
        runAwayPoints = officer.GetComponent<SeekerLoopingOfficer>().GetWayPoints();
    }

	/// <summary>
	/// Slot 0 stays the clone's own Transform, and slot 1 is the single destination it walks to.
	/// </summary>
	public void SetWaypointClone(Transform points)
	{
		
		waypoint[0] = transform;
		waypoint[1] = points;
	}



}
