/*
 * Drives a boat in a straight line on the xz plane to the landing point nearest its spawn
 * position, then unloads its crew and removes itself. Start picks the landing point, and Update
 * runs a three-state machine. In the first state the boat moves until it is within one unit of the
 * target. In the second it spawns four crew members through the scene's SpawnPoint object and
 * tells SharkBoatDamageReceiver that no crew is aboard. In the third it counts down three seconds
 * before scoring and destroying itself. Each frame ends by pinning the height to zero, applying
 * the chosen velocity to the Rigidbody and turning the boat toward the target.
 */
using System;
using UnityEngine;

public class SharkBoat : MonoBehaviour {
	float speed = 3.0f;
	public bool loop = true;
	
	// The target marker.
	Vector3 target = Vector3.zero;
	
	Vector3 moveDirection = Vector3.zero;

	public float reloadTime = 0.5f;
	public int ammoCount = 20;

	Vector3 velocity;

	public GameObject manOne;
	public GameObject manTwo;
	public GameObject manThree;
	public GameObject manFour;
	public Rigidbody deadReplacement;

	float spawnTime;
	float elapsedTime;

	Transform[] guyWayPoints = new Transform[6];

	public int numberOfMen = 4;

	GameObject player;
	
	public void SetSpeed(float spd) {
		speed = spd;
	}
	
	int currentWaypoint;
	int seekState;
	
	// FSM states.
	const int NEXTWAYPOINT = 0, FIRING = 1, RUNNING = 2, PLAYERDIED = 3,
		OUTOFBULLETS = 4, RUNAWAY = 5, RUNATPLAYER = 6, 
		ENDWAYPOINTREACHED = 7, DESTROYBOAT = 8;

	float lastShot = -10f;

	public void Awake()
	{
		// Countdown in milliseconds used by the DESTROYBOAT state; ENDWAYPOINTREACHED sets it
		// again to the same 3000 just before that state begins.
		spawnTime = 3000.0f;
		elapsedTime = Time.time;
		seekState = NEXTWAYPOINT;
	}

	Transform[] waypoint = new Transform[6];
	public Transform[] landingPoints;
	private Transform targetLanding;
	public Transform spawnPos;
	
	public void Start() {
		player = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().GetPlayerObject();
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("sharkBoatLayer"), LayerMask.NameToLayer("sharkShipLayer"), true);




		// Nearest-point search where temp holds the best distance so far, truncated to an int.
		// With points at 12.7 and 8.3 units, the first sets temp to 12, and the second, being
		// below 12, wins and sets temp to 8. Only x and z of the winner are copied, because Update
		// sets target.y every frame.
		int temp = 1000;
		foreach(Transform pos in landingPoints)
		{
			float dist = Vector3.Distance(transform.position, pos.position);
			if (dist < temp)
			{
				temp = (int)dist;
				targetLanding = pos;
			}
		}

		target.x = targetLanding.position.x; 
		target.z = targetLanding.position.z;
	}

	public int GetNumOfMen()
	{
		return numberOfMen;
	}

	// Update from Finite State Machine.
	public void Update () {

		switch(seekState)
		{
		case NEXTWAYPOINT:

			moveDirection.x =  target.x - transform.position.x;
			moveDirection.z =  target.z - transform.position.z;
			velocity = GetComponent<Rigidbody>().velocity;
			// moveDirection.y is never written, so this is the horizontal distance; coming within
			// one unit zeroes the velocity and switches to unloading on the next frame.
			if (moveDirection.magnitude < 1) {
				velocity = Vector3.zero;
				seekState = ENDWAYPOINTREACHED;
			} else {
				velocity = moveDirection.normalized * speed;
			}
			break;
		case ENDWAYPOINTREACHED:
			// Marks the boat as empty so that a later Detonate in SharkBoatDamageReceiver skips
			// spawning the halfMan pieces.
			GetComponent<SharkBoatDamageReceiver>().NoGuys();

			// Spawn Shark Boat Guys
			Vector3 boatSpawn;

			// Offsets accumulate: each crew member is placed up to six units on each axis from the
			// previous one, so the fourth can end up as far as 24 units from the target on x and
			// z.
			boatSpawn = target;
			boatSpawn.x += UnityEngine.Random.Range(-6.0f, 6.0f);
			boatSpawn.z += UnityEngine.Random.Range(-6.0f, 6.0f);
			GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().SpawnSharkBoatGuy(boatSpawn);

			boatSpawn.x += UnityEngine.Random.Range(-6.0f, 6.0f);
			boatSpawn.z += UnityEngine.Random.Range(-6.0f, 6.0f);
			GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().SpawnSharkBoatGuy(boatSpawn);

			boatSpawn.x += UnityEngine.Random.Range(-6.0f, 6.0f);
			boatSpawn.z += UnityEngine.Random.Range(-6.0f, 6.0f);
			GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().SpawnSharkBoatGuy(boatSpawn);

			boatSpawn.x += UnityEngine.Random.Range(-6.0f, 6.0f);
			boatSpawn.z += UnityEngine.Random.Range(-6.0f, 6.0f);
			GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().SpawnSharkBoatGuy(boatSpawn);

			Destroy(manOne);
			Destroy(manTwo);
			Destroy(manThree);
			Destroy(manFour);
			spawnTime = 3000f;
			seekState = DESTROYBOAT;
			break;
		case DESTROYBOAT:
			// Frame time converted to milliseconds; at 60 frames per second about 16.7 is
			// subtracted each frame, so 3000 runs out after roughly three seconds.
			elapsedTime = Time.deltaTime * 1000f;
			spawnTime -= elapsedTime;
			if(spawnTime < 0)
			{
				GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().IncreaseScore(1);
				
				if (deadReplacement != null) {
					Rigidbody clone;
					clone = Instantiate(deadReplacement, transform.position, transform.rotation);
				}
				Destroy(gameObject);
			}
			break;
		}

		// Keep us on xz plane.
		Vector3 onPlane = transform.position;
		onPlane.y = 0;
		transform.position = onPlane;
		// DESTROYBOAT never assigns velocity, so the zero set on arrival keeps the boat still
		// during the countdown.
		GetComponent<Rigidbody>().velocity = velocity;

		// Matching target.y to the boat's own height makes LookAt turn it only around the vertical
		// axis.
		target.y = GetComponent<Rigidbody>().position.y;
		transform.LookAt(target);
	}
	
	/// <summary>
	/// Copies the first six entries of each array, so both arrays need at least six elements.
	/// </summary>
	public void SetWaypoint(GameObject[] points, GameObject[] guypoints) {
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
