/*
 * Leads a cavalry group along six waypoints with a bugle call and then removes itself. Start plays
 * the bugle once and schedules PlayLoop after 5 to 6.5 seconds to loop the AudioSource's own clip.
 * Followers read the live waypoint array and the current index through GetWayPoints and
 * GetCurrentWayPoint. On reaching the last point the lead reports a kill to SpawnPoint and
 * destroys itself, whether or not loop is set.
 */
using UnityEngine;
using System;

public class SeekerLoopingCavLead : MonoBehaviour
{
	Vector3 velocity;
	private GameObject player;

	private int currentWaypoint;
	private int seekState;
	const int NEXTWAYPOINT = 0;
	const int FIRING = 1;
	const int RUNNING = 2;
	const int PLAYERDIED = 3;
	const int OUTOFBULLETS = 4;
	const int RUNAWAY = 5;
	const int RUNATPLAYER = 6;
	const int ENDWAYPOINTREACHED = 7;
	public bool isFlagMan;
	public AudioClip bugleAudio;
	private Terrain terrain;
	/// <summary>
	/// Returned to followers by reference, so changes made by SetWaypoint are visible to them.
	/// </summary>
	private Transform[] waypoint = new Transform[6];
	private float speed = 6.0f;
	public bool loop = true;
	private Vector3 target = Vector3.zero;
	private Vector3 moveDirection = Vector3.zero;
	private Vector3 distFromPlayer = Vector3.zero;
	private float lastShot = -10;
	private float waitTime = 1.0f;

	private bool doOnce = true;

	public void SetSpeed(float spd)
	{
		speed = spd;
	}

	public void Awake()
	{
		waypoint[0] = transform;
		seekState = NEXTWAYPOINT;
		// The lead gallops at half the followers' animation speed of 12.
		GetComponent<Animation>()["gallop"].speed = 6.0f;
		GetComponent<Animation>().CrossFade("gallop");
	}

	// Use this for initialization
	public void Start()
	{
		player = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().GetPlayerObject();
		// Targets have no jitter, unlike the followers' run-away points.
		target.x = waypoint[currentWaypoint].position.x;
		target.z = waypoint[currentWaypoint].position.z;
		terrain = (Terrain)FindObjectOfType(typeof(Terrain));

		GetComponent<AudioSource>().PlayOneShot(bugleAudio);
		// Invoke calls PlayLoop by name, so renaming that method breaks the delayed start.
		Invoke("PlayLoop", UnityEngine.Random.Range(5.0f, 6.5f));
	}

	public void PlayLoop()
	{
		GetComponent<AudioSource>().loop = true;
		GetComponent<AudioSource>().Play();
	}

	// Update is called once per frame
	public void Update()
	{
		if (Global.gamePause == false)
		{
			if (player != null)
			{
				distFromPlayer.x = player.transform.position.x - this.transform.position.x;
				distFromPlayer.z = player.transform.position.z - this.transform.position.z;
			}
			else
			{
				distFromPlayer.x = 50;
				distFromPlayer.z = 50;
				seekState = PLAYERDIED;
			}
			switch (seekState)
			{
				case NEXTWAYPOINT:
					if (currentWaypoint < waypoint.Length)
					{
						moveDirection.x = target.x - this.transform.position.x;
						moveDirection.z = target.z - this.transform.position.z;
						velocity = GetComponent<Rigidbody>().velocity;
						
						if (moveDirection.magnitude < 1.0f)
						{
							currentWaypoint++;
							if (currentWaypoint < waypoint.Length)
							{
								target.x = waypoint[currentWaypoint].position.x;
								target.z = waypoint[currentWaypoint].position.z;
							}
							else
							{
								// A flag man goes through ENDWAYPOINTREACHED instead, which also
								// skips the movement block below on this frame and the next.
								if (isFlagMan)
								{
									//we are on our final march off screen
									seekState = ENDWAYPOINTREACHED;

								}

							}
						}
						else
						{
							velocity = moveDirection.normalized * speed;
							GetComponent<Animation>().CrossFade("gallop");
						}

					}
					else
					{
						// Any lead that is not a flag man ends here one frame after its last
						// point; the loop reset below still runs, but Destroy removes the object
						// at the end of the frame.
						Debug.Log("end waypoint reached");
						GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().UpKillAmount();
						Destroy(this.gameObject);
						if (loop == true)
						{
							currentWaypoint = 0;
						}
						else
						{
							velocity = Vector3.zero;
						}
					}  
					break;
				case FIRING:
					break;
				case RUNNING:
					break;
				case PLAYERDIED:
					Destroy(this.gameObject);
					break;
				case OUTOFBULLETS: 
					break;
				case RUNAWAY:
					break;
				case RUNATPLAYER:
					break;
				case ENDWAYPOINTREACHED:
					GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().UpKillAmount();
					Destroy(this.gameObject);
					break;		
			}
			// Excluding ENDWAYPOINTREACHED leaves a departing flag man's rigidbody on its last
			// velocity.
			if (player != null && seekState != ENDWAYPOINTREACHED)
			{
				Vector3 currentPosition = this.transform.position;
				currentPosition.y = terrain.SampleHeight(this.transform.position);
				this.transform.position = currentPosition;
				this.GetComponent<Rigidbody>().velocity = velocity;
				target.y = GetComponent<Rigidbody>().position.y;
				this.transform.LookAt(target);
			}

		}
		else
		{
			Vector3 currentPosition = this.transform.position; 
			currentPosition.y = terrain.SampleHeight(this.transform.position);
			this.transform.position = currentPosition;
			this.GetComponent<Rigidbody>().velocity = Vector3.zero;
		}

	}
	public int GetState()
	{
		return seekState;
	}

	public Transform[] GetWayPoints()
	{
		return waypoint;
	}

	/// <summary>
	/// Followers copy this each frame so they know where to resume if this lead is destroyed.
	/// </summary>
	public int GetCurrentWayPoint()
	{
		return currentWaypoint;
	}

	/// <summary>
	/// Needs six entries, and overwrites slot 0, which Awake set to the lead's own transform.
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
