/*
 * Moves a boat along six waypoints and then unloads its crew one man at a time. SetWaypoint
 * supplies the route and the landing points passed to each spawned man, and Start reads the player
 * and the first target. Update runs an integer state machine: the boat follows the route until it
 * comes within 15 units of the player, or finishes a non-looping route, and then stays in the
 * unloading state. Unloads go through SpawnPoint, and the last one removes the boat and adds one
 * to the score.
 */
using UnityEngine;
using System;

public class SeekerLoopingBoat : MonoBehaviour
{
	Vector3 velocity;
	public GameObject manOne;
	public GameObject manTwo;
	public GameObject manThree;
	public GameObject manFour;
	private float spawnTime;
	private float elapsedTime;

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
	private Terrain terrain;
	private Transform[] waypoint = new Transform[6];
	private float speed = 20.0f;
	public bool loop = true;
	private Vector3 target = Vector3.zero;
	private Vector3 moveDirection = Vector3.zero;
	private Vector3 distFromPlayer = Vector3.zero;

	public float reloadTime = 0.5f;
	public int ammoCount = 20;
	private Transform[] guyWayPoints = new Transform[6];
	public int numberOfMen = 4;

	private float lastShot = -10;

	public void SetSpeed(float spd)
	{
		speed = spd;
	}

	public void Awake()
	{
		spawnTime = 3000f;
		elapsedTime = Time.time;
		waypoint[0] = transform;
		seekState = NEXTWAYPOINT;

		terrain = (Terrain)FindObjectOfType(typeof(Terrain));
	}

	public void Start()
	{
		player = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().GetPlayerObject();

		// If SetWaypoint has not run yet, this is the boat's own position, so the first Update
		// counts it as reached.
		target.x = waypoint[currentWaypoint].position.x;
		target.z = waypoint[currentWaypoint].position.z;
	}

	public int GetNumOfMen()
	{
		return numberOfMen;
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
				// Destroy takes effect at the end of the frame, so the rest of this Update still
				// runs.
				distFromPlayer.x = 50;
				distFromPlayer.z = 50;
				Destroy(this.gameObject);
			}
			switch (seekState)
			{
				case NEXTWAYPOINT:
					if (currentWaypoint < waypoint.Length)
					{
						moveDirection.x = target.x - this.transform.position.x;
						moveDirection.z = target.z - this.transform.position.z;
						velocity = GetComponent<Rigidbody>().velocity;
						
						// Arrival is checked before player distance, so a boat on a waypoint
						// advances even when the player is close.
						if (moveDirection.magnitude < 1.0f)
						{
							currentWaypoint++;
							if (currentWaypoint < waypoint.Length)
							{
								// Targets are jittered up to 5 units on x and z, and the 1-unit
								// arrival test applies to the jittered point.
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
						}
					}
					else
					{
						if (loop == true)
						{
							// Resetting the index does not move target, which still holds the last
							// point until that point is reached again.
							currentWaypoint = 0;
						}
						else
						{
							velocity = Vector3.zero;
							seekState = ENDWAYPOINTREACHED;
						}
					}  
					break;
				case FIRING:
					// Proximity stops the boat and sends it to unloading on the next frame.
					velocity = Vector3.zero;
					seekState = ENDWAYPOINTREACHED;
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
					Animation lastUsedMan;
					if (manOne != null)
					{
						lastUsedMan = manOne.GetComponent<Animation>();
						lastUsedMan.Stop();
					}
					if (manTwo != null)
					{
						lastUsedMan = manTwo.GetComponent<Animation>();
						lastUsedMan.Stop();
					}
					if (manThree != null)
					{
						lastUsedMan = manThree.GetComponent<Animation>();
						lastUsedMan.Stop();
					}
					if (manFour != null)
					{
						lastUsedMan = manFour.GetComponent<Animation>();
						lastUsedMan.Stop();
					}

					// At 60 frames per second about 16.7 ms comes off per frame, so each 3000 ms
					// wait is roughly 180 frames.
					elapsedTime = Time.deltaTime * 1000f;
					spawnTime -= elapsedTime;
					if (spawnTime < 0 && numberOfMen > 0)
					{
						spawnTime = 3000f;
						GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().SpawnBoatGuy(guyWayPoints);

						// Models go from manOne to manFour as the count falls from 4; any other
						// count takes the last branch and ends the boat.
						if (numberOfMen == 4)
						{
							Destroy(manOne);
						}
						else if (numberOfMen == 3)
						{
							Destroy(manTwo);
						}
						else if (numberOfMen == 2)
						{
							Destroy(manThree);
						}
						else
						{
							Destroy(manFour);

							Destroy(this.gameObject);
							GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().IncreaseScore(1);
						}

						numberOfMen -= 1;
					}
					break;		
			}

			Vector3 currentPosition = this.transform.position;
			currentPosition.y = terrain.SampleHeight(this.transform.position);
			this.transform.position = currentPosition;
			this.GetComponent<Rigidbody>().velocity = velocity;
			// Matching the boat's own height makes LookAt turn it only about the vertical axis.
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

	/// <summary>
	/// Needs at least six entries in each array; extra entries are ignored.
	/// </summary>
	public void SetWaypoint(GameObject[] points, GameObject[] guypoints)
	{
		waypoint[0] = points[0].transform;
		waypoint[1] = points[1].transform;
		waypoint[2] = points[2].transform;
		waypoint[3] = points[3].transform;
		waypoint[4] = points[4].transform;
		waypoint[5] = points[5].transform;
		guyWayPoints[0] = guypoints[0].transform;
		guyWayPoints[1] = guypoints[1].transform;
		guyWayPoints[2] = guypoints[2].transform;
		guyWayPoints[3] = guypoints[3].transform;
		guyWayPoints[4] = guypoints[4].transform;
		guyWayPoints[5] = guypoints[5].transform;
	}

}
