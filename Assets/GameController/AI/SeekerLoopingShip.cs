/*
 * Sails a ship along a five-point route, then holds position while SpawnPoint launches boats on a
 * timer and the ship fires. Afterwards it sails off along a leave route looked up by name and
 * removes itself. A state machine in Update drives this: NEXTWAYPOINT walks the route,
 * ENDWAYPOINTREACHED counts the spawn timer and shoots, and MOVEOFF follows the leave route.
 * SetWaypoint must fill the five slots before Start, which aims at slot 0. Every frame the hull is
 * snapped to terrain height and turned toward the target at a rate set by smooth.
 */
using UnityEngine;

public class SeekerLoopingShip : MonoBehaviour {

    //angle direction
    Vector3 target = Vector3.zero;
    Vector3 moveDirection = Vector3.zero;
    Vector3 distFromPlayer = Vector3.zero;
    Vector3 velocity;

    /// <summary>
    /// Boats still to launch. A value of 0 sends the ship into MOVEOFF on its first
    /// ENDWAYPOINTREACHED frame.
    /// </summary>
    public int numberOfBoats = 3;
    private int currentWaypoint;
    private float lastShot = -10.0f;
    public float reloadTime = 0.5f;
    public int ammoCount = 20;
    bool doOnce = true;

    Transform[] waypoint = new Transform[5];
    float speed = 20.0f;
    public bool loop = true;
    /// <summary>
    /// Used as the Slerp rate per second. At 0 the turn factor is zero, so the ship keeps the
    /// heading Start gave it. At 2 and 60 fps it turns about 3 percent of the remaining angle per
    /// frame.
    /// </summary>
    public float smooth = 0.0f;

    /// <summary>
    /// spawnTime is in milliseconds, and elapsedTime becomes the length of one frame in
    /// milliseconds.
    /// </summary>
    private float spawnTime, elapsedTime;

    //AI state
    private GameObject player;

    const int NEXTWAYPOINT = 0;
    const int FIRING = 1;
    const int RUNNING = 2;
    const int PLAYERDIED = 3;
    const int OUTOFBULLETS = 4;
    const int RUNAWAY = 5;
    const int RUNATPLAYER = 6;
    const int ENDWAYPOINTREACHED = 7;

    /// <summary>
    /// The leave phase, entered after the last boat launches.
    /// </summary>
    const int MOVEOFF = 8;

    Terrain terrain;

    public void SetSpeed(float spd)
    {
        speed = spd;
    }

    int seekState;

    public void Awake()
    {
        // 8000 milliseconds is 8 seconds until the first boat.
        spawnTime = 8000.0f;
        elapsedTime = Time.time;
        
        seekState = NEXTWAYPOINT;

        terrain = (Terrain) FindObjectOfType(typeof(Terrain));
    }

    // Use this for initialization
    void Start()
    {
        player = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().GetPlayerObject();

        // Start faces the ship straight at slot 0, which only matters if smooth is zero.
        target.x = waypoint[currentWaypoint].position.x;
        target.z = waypoint[currentWaypoint].position.z;

        target.y = GetComponent<Rigidbody>().position.y;
        transform.LookAt(target);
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
                // Destroy takes effect at the end of the frame, so the rest of this Update still
                // runs.
                Destroy(gameObject);
            }

            //simple FSM
            switch (seekState)
            {
                //move to next waypoint
                case NEXTWAYPOINT:

                    if (currentWaypoint < waypoint.Length)
                    {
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
                        else if (distFromPlayer.magnitude < 15.0f)
                        {
                            seekState = FIRING;
                        }
                        else
                        {

                            //move towards next waypoint
                            velocity = moveDirection.normalized * speed;

                        }
                    }
                    else if(loop)
                    {
                        currentWaypoint = 0;
                    }
                    else
                    {
                        // Velocity stays zero throughout ENDWAYPOINTREACHED, since that case never
                        // changes it.
                        velocity = Vector3.zero;

                        seekState = ENDWAYPOINTREACHED;
                    }
                    break;
                case FIRING:
                    break;
                //fire at the player and chase them
                case RUNNING:
                    break;
                //sniper died due to player death or out of bounds
                case PLAYERDIED:                  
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

                    //spawn boat
                    elapsedTime = Time.deltaTime * 1000f;

                    spawnTime -= elapsedTime;

                    // The timer resets after each launch, and the count stops further launches at
                    // zero.
                    if (spawnTime < 0.0f && numberOfBoats > 0)
                    {
                        spawnTime = 8000.0f;
                        GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().SpawnBoat();

                        numberOfBoats--;
                    }

                    if (GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().CheckPlayer())
                    {
                        // check if we are ready to fire!
                        if (Time.time > reloadTime + lastShot && ammoCount > 0 && !doOnce)
                        {
                            //send a message to fire script to fire at the player
                            SendMessage("Fire", player.transform);

                            lastShot = Time.time;
                            ammoCount -= 1;
                        }
                        else
                        {
                            doOnce = false;
                        }
                    }

                    //last boat?
                    if (numberOfBoats == 0)
                    {
                        //up killed so next mission will spawn
                        GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().UpKillAmount();

                        //move off
                        seekState = MOVEOFF;

                        // Replaces the route with six named scene objects, each of which must
                        // exist.
                        waypoint = new Transform[6];

                        waypoint[0] = GameObject.Find("shipleavewaypoint1").transform;

                        // Slot 1 repeats slot 0, so arriving at slot 0 also advances past slot 1
                        // on the next frame.
                        waypoint[1] = waypoint[0];

                        waypoint[2] = GameObject.Find("shipleavewaypoint11").transform;
                        waypoint[3] = GameObject.Find("shipleavewaypoint12").transform;
                        waypoint[4] = GameObject.Find("shipleavewaypoint13").transform;
                        waypoint[5] = GameObject.Find("shipleavewaypoint14").transform;

                        currentWaypoint = 0;
                    }


                    break;

                case MOVEOFF:

                    if (currentWaypoint < waypoint.Length)
                    {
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
                        else if (distFromPlayer.magnitude < 15.0f)
                        {
                            seekState = FIRING;
                        }
                        else
                        {

                            //move towards next waypoint
                            velocity = moveDirection.normalized * speed;

                        }
                    }
                    else if (loop)
                    {
                        currentWaypoint = 0;
                    }
                    else
                    {
                        // With loop off, finishing the leave route removes the ship and adds one
                        // point to the score.
                        velocity = Vector3.zero;

                        Destroy(gameObject);
                        GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().IncreaseScore(1);
                    }


                    break;

            }



            Vector3 p = transform.position;
            p.y = terrain.SampleHeight(transform.position);
            transform.position = p;
            GetComponent<Rigidbody>().velocity = velocity;


            // Zeroing the height difference keeps the turn to yaw only.
            Vector3 targetDir = target - transform.position;
            targetDir.y = 0.0f;

            Quaternion rotation = Quaternion.LookRotation(targetDir);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, smooth * Time.deltaTime);
        }else{
            Vector3 p = transform.position;
            p.y = terrain.SampleHeight(transform.position);
            transform.position = p;
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }
    
    public void SetWaypoint(GameObject[] points)
    {  
     
        waypoint[0] = points[0].transform;
        waypoint[1] = points[1].transform;
        waypoint[2] = points[2].transform;
        waypoint[3] = points[3].transform;
        waypoint[4] = points[4].transform;
    }
}
