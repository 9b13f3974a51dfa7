/*
 * Moves a spawned crewman along six landing points and then has it shoot at the player.
 * SetWaypoint takes the Transform array a boat hands over, and Start reads the player and the
 * first target. Update switches to the firing state once the man is within 15 units of the player
 * or at the end of the route. Firing sends a Fire message to this object's components while the
 * player is more than 3 units away, and runs at the player when closer.
 */
using UnityEngine;
using System;

public class SeekerLoopingBoatGuy : MonoBehaviour
{
	Vector3 velocity;

	private GameObject player ;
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
	private Terrain terrain;
	private Transform[] waypoint = new Transform[6];
	private float speed = 20.0f;
	public bool loop = true;
	private Vector3 target = Vector3.zero;
	private Vector3 moveDirection = Vector3.zero;
	private Vector3 distFromPlayer = Vector3.zero;

	public float reloadTime = 0.5f;
	public int ammoCount = 20;

	private float lastShot = -10;

	public void SetSpeed(float spd)
	{
		speed = spd;
	}

	public void Awake()
	{
		waypoint[0] = transform;
		GetComponent<Animation>()["walk-armed"].speed = 4.0f;
		seekState = NEXTWAYPOINT;

		terrain = (Terrain)FindObjectOfType(typeof(Terrain));
	}

	public void Start()
	{
		player = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().GetPlayerObject();

		target.x = waypoint[currentWaypoint].position.x;
		target.z = waypoint[currentWaypoint].position.z;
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
				// A missing player leads to PLAYERDIED before the switch, so FIRING, which reads
				// player, only runs with a live player.
				seekState = PLAYERDIED;
				GetComponent<Animation>().CrossFade("stand");
			}
			switch (seekState)
			{
				case NEXTWAYPOINT:
					if (currentWaypoint < waypoint.Length)
					{
						moveDirection.x = target.x - this.transform.position.x;
						moveDirection.z = target.z - this.transform.position.z;
						// Keeping the rigidbody's velocity means the frame that reaches a point
						// keeps moving on the old heading.
						velocity = GetComponent<Rigidbody>().velocity;
						if (moveDirection.magnitude < 1.0f)
						{
							currentWaypoint++;
							if (currentWaypoint < waypoint.Length)
							{
								target.x = waypoint[currentWaypoint].position.x + UnityEngine.Random.Range(-5.0f, 5.0f);
								target.z = waypoint[currentWaypoint].position.z + UnityEngine.Random.Range(-5.0f, 5.0f);
							}
						}
						else if (distFromPlayer.magnitude < 15.0f)
						{
							seekState = FIRING;
						}
						else
						{
							velocity = moveDirection.normalized * speed;
							GetComponent<Animation>().CrossFade("walk-armed");
						}
					}
					else
					{
						// Unlike the boat there is no loop: the route end always leads to firing.
						velocity = Vector3.zero;
						seekState = FIRING;
					}
						break;
				case FIRING:
					velocity = Vector3.zero;
					target.x = player.transform.position.x;
					target.z = player.transform.position.z;
					// This charge toward the player is kept only within 3 units; farther out,
					// velocity is zeroed below and the man stands to shoot.
					velocity = (player.transform.position - this.transform.position).normalized * speed;
					if (distFromPlayer.magnitude > 3.0f)
					{
						
						if (GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().CheckPlayer())
						{
							// lastShot starts at -10, so the first shot is immediate; with a 0.5 s
							// reload, 20 rounds take at least 9.5 seconds.
							if (Time.time > reloadTime + lastShot && ammoCount > 0)
							{
								// SendMessage calls Fire on each component of this GameObject that
								// has that method.
								SendMessage("Fire");
								GetComponent<Animation>().CrossFade("stand-fire");
								lastShot = Time.time;
								ammoCount--;
							}
						}
						velocity = Vector3.zero;
					}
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
					break;		
			}

			Vector3 currentPosition = this.transform.position;
			currentPosition.y = terrain.SampleHeight(this.transform.position);
			this.transform.position = currentPosition;
			this.GetComponent<Rigidbody>().velocity = velocity;
			// Matching heights keeps LookAt to a turn about the vertical axis.
			target.y = GetComponent<Rigidbody>().position.y;
			this.transform.LookAt(target);
		}
		else
		{
			Vector3 currentPosition = this.transform.position;
			currentPosition.y = terrain.SampleHeight(this.transform.position);
			this.transform.position = currentPosition;
			this.GetComponent<Rigidbody>().velocity = Vector3.zero;
		}
	}

	public void SetWaypoint(Transform[] points)
	{
		waypoint[0] = points[0];
		waypoint[1] = points[1];
		waypoint[2] = points[2];
		waypoint[3] = points[3];
		waypoint[4] = points[4];
		waypoint[5] = points[5];
	}
}
