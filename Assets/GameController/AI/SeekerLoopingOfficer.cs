/*
 * Moves an officer along a six-point route through a state machine run from Update. At the end it
 * becomes either a shooter or, when isFlagMan is set, a stationary flag bearer. Awake puts the
 * officer's own transform in slot 0 and Start aims at slot 0, so SetWaypoint must run between the
 * two for the first target to be an external point. The officer walks until it is within 15 units
 * of the player, or until the route runs out with loop off. It then fires under reload, ammo and
 * delay limits, or as a flag man halts in ENDWAYPOINTREACHED. Clones read its state, current index
 * and waypoint array through the three getters.
 */
using UnityEngine;

public class SeekerLoopingOfficer : MonoBehaviour {

    //angle direction
    Vector3 target = Vector3.zero;
    Vector3 moveDirection = Vector3.zero;
    Vector3 distFromPlayer = Vector3.zero;
    Vector3 velocity;

    /// <summary>
    /// Only flag men ever enter ENDWAYPOINTREACHED; every other stopping case leads to FIRING.
    /// </summary>
    public bool isFlagMan;
    private int currentWaypoint;
    float speed = 1.9f;
    public bool loop = true;
    /// <summary>
    /// A start of -10 means the reload check never delays the first shot, so only doOnce and
    /// waitTime gate it.
    /// </summary>
    private float lastShot = -10.0f;
    public float reloadTime = 0.5f;
    public int ammoCount = 20;
    bool doOnce = true;
    public GameObject musketFire;

    public Transform musketPos;

    /// <summary>
    /// SetWaypoint fills slots 0 to 5, and each slot must be set before the officer walks to it.
    /// </summary>
    Transform[] waypoint = new Transform[6];

    //AI state
    private GameObject player;
    /// <summary>
    /// Counts down only in FIRING, and shots need it below zero.
    /// </summary>
    float waitTime = 1.0f;




    /// <summary>
    /// Clones compare this state against their own ENDWAYPOINTREACHED, so the numbering must stay
    /// aligned.
    /// </summary>
    const int NEXTWAYPOINT = 0;
    const int FIRING = 1;
    const int RUNNING = 2;
    const int PLAYERDIED = 3;
    const int OUTOFBULLETS = 4;
    const int RUNAWAY = 5;
    const int RUNATPLAYER = 6;
    const int ENDWAYPOINTREACHED = 7;

    public AudioClip gunFire;
    public void SetSpeed(float spd)
    {
        speed = spd;
    }

    int seekState;

    Terrain terrain;

    public void Awake()
    {
        waypoint[0] = transform; //the ecorse's officer waypoints are in the editor
        seekState = NEXTWAYPOINT;
        //setting the walking speed of the sniper
        GetComponent<Animation>()["walk-armed"].speed = 8;
		GetComponent<Animation>().CrossFade("walk-armed");
    }

    // Use this for initialization
    void Start()
    {
        player = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().GetPlayerObject();
        // The first target is used exactly as given; later targets get a random offset of up to 5
        // units on each ground axis.
        target.x = waypoint[currentWaypoint].position.x;
        target.z = waypoint[currentWaypoint].position.z;

        terrain = (Terrain) FindObjectOfType(typeof(Terrain));
    }

    void Update()
    {
        if (!Global.gamePause)
        {
            //check if the player was destroyed
            if (player != null)
            {
                distFromPlayer.x = player.transform.position.x - transform.position.x;
                distFromPlayer.z = player.transform.position.z - transform.position.z;
            }
            else
            {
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

                    if (currentWaypoint < waypoint.Length)
                    {
                        //direction to next waypoint sniper must walk
                        moveDirection.x = target.x - transform.position.x;
                        moveDirection.z = target.z - transform.position.z;
                        velocity = GetComponent<Rigidbody>().velocity;

                        // close to our next waypoint
                        if (moveDirection.magnitude < 1.0f)
                        {

                            currentWaypoint++;


                            // With loop on, neither branch below runs. The next frame resets the
                            // index to 0 without refreshing the target, so the officer, still
                            // within 1 unit of the last point, advances to slot 1 and slot 0 is
                            // skipped on every later lap.
                            if(currentWaypoint < waypoint.Length)
                            {
                                target.x = waypoint[currentWaypoint].position.x + Random.Range(-5.0f,5.0f);
                                target.z = waypoint[currentWaypoint].position.z + Random.Range(-5.0f, 5.0f);
                            }
                            else if(!loop && isFlagMan)
                            {
                                seekState = ENDWAYPOINTREACHED;
								GetComponent<Animation>().CrossFade("stand");
                            }
                            else if(!loop)
                            {
                                seekState = FIRING;
								GetComponent<Animation>().CrossFade("stand-fire");
                            }
                            
                        }
                        // can we see the player
                        else if (distFromPlayer.magnitude < 15.0f)
                        {
                            if (isFlagMan)
                            {
                                seekState = ENDWAYPOINTREACHED;
								GetComponent<Animation>().CrossFade("stand");
                            }
                            else
                            {
                                seekState = FIRING;
								GetComponent<Animation>().CrossFade("stand-fire");
                            }
                        }
                        else
                        {

                            //move towards next waypoint
                            velocity = moveDirection.normalized * speed;

							GetComponent<Animation>().CrossFade ("walk-armed");

                        }
                    }
                    else
                    {
                        Debug.Log("end waypoint reached");

                        if (loop)
                        {
                            currentWaypoint = 0;
                        }
                        else
                        {
                            velocity = Vector3.zero;

                            if (isFlagMan)
                            {
                                seekState = ENDWAYPOINTREACHED;
								GetComponent<Animation>().CrossFade("stand");
                            }
                            else
                            {
                                seekState = FIRING;
								GetComponent<Animation>().CrossFade("stand-fire");
                            }
                        }
                    }
                    break;
                //fire at the player and chase them
                case FIRING:



                    //stop and fire at the player
                    velocity = Vector3.zero;

                    //get player position
                    target.x = player.transform.position.x;
                    target.z = player.transform.position.z;

                    
                    velocity = (player.transform.position - transform.position).normalized * speed;

                    //is the player inside the view port of the camera?
                    if (GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().CheckPlayer())
                    {



                        // check if we are ready to fire!
                        if (Time.time > reloadTime + lastShot && ammoCount > 0 && !doOnce && waitTime < 0)
                        {
                            //send a message to fire script to fire at the player
                            SendMessage("Fire");

							GetComponent<Animation>().CrossFade("stand-fire");

                            //we must reload the sniper
                            if (musketFire != null)
                            {

                                GetComponent<AudioSource>().PlayOneShot(gunFire);

								
								GetComponent<AudioSource>().pitch = Random.Range (0.9f,1.1f);

                                GameObject gob = Instantiate(musketFire, musketPos.position, transform.rotation);

                                Destroy(gob, 5);
                            }

                            lastShot = Time.time;
                            ammoCount -= 1;
                        }
                        else
                        {
                            doOnce = false;

                            // With no ammo the officer stays in FIRING in an idle pose.
                            if (ammoCount <= 0)
                            {
								GetComponent<Animation>().CrossFade("stand");
                            }

                        }
                    }

                    velocity = Vector3.zero;

                    waitTime -= Time.deltaTime;

                    break;

                //sniper died due to player death or out of bounds
                case PLAYERDIED:
                    //stop the sniper!
                    Destroy(gameObject);
                    break;
                //out of bullets but keep track of the waypoint
                case OUTOFBULLETS:
                    break;
                //run away to next waypoint (kill self at the end)
                case RUNAWAY:
                    break;
                case RUNATPLAYER:
                    break;
                case ENDWAYPOINTREACHED:
                    // The shared movement block below skips this state, so the flag man grounds
                    // and stops himself here.
                    if (isFlagMan)
                    {
						GetComponent<Animation>().CrossFade("stand");

                        Vector3 p = transform.position;
                        p.y = terrain.SampleHeight(transform.position);
                        transform.position = p;


                        GetComponent<Rigidbody>().velocity = Vector3.zero;
                    }

                    break;
            }


            // Flag men at rest are excluded here, so their zero velocity from above is not
            // replaced.
            if (player != null && seekState != ENDWAYPOINTREACHED)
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
            Vector3 p = transform.position;
            p.y = terrain.SampleHeight(transform.position);
            transform.position = p;
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }

    public int GetState()
    {
        return seekState;
    }

    /// <summary>
    /// for the clones
    /// </summary>
    /// <returns></returns>
    public Transform[] GetWayPoints()
    {
        return waypoint;
    }

    /// <summary>
    /// Clones mirror this index every frame to know where along the route the officer is.
    /// </summary>
    public int GetCurrentWayPoint()
    {
        return currentWaypoint;
    }

    /// <summary>
    /// points must hold at least six entries, and slot 0 replaces the officer's own transform set
    /// in Awake.
    /// </summary>
    public void SetWaypoint(GameObject[] points)
    {  
     
        waypoint[0] = points[0].transform;
        waypoint[1] = points[1].transform;
        waypoint[2] = points[2].transform;
        waypoint[3] = points[3].transform;
        waypoint[4] = points[4].transform;
        waypoint[5] = points[5].transform;
    }

}
