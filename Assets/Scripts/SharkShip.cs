/*
 * Moves a ship on the xz plane through a list of waypoints. After it reaches the second waypoint,
 * it starts firing at the player and periodically asks SpawnPoint to spawn a SharkBoat at
 * boatSpawnPoint. Update counts down the boat-spawn timer in milliseconds every frame, steers
 * toward the current waypoint and turns toward it gradually with a slerp. When loop is off,
 * reaching the last waypoint stops the ship in a state that does nothing.
 */
using UnityEngine;

public class SharkShip : MonoBehaviour {
	float speed = 6.0f;
	public bool loop = true;

	// The target marker.
	Vector3 target = Vector3.zero;
	
	Vector3 moveDirection = Vector3.zero;

	float reloadTime = 10f;
	public int ammoCount = 20;

	Vector3 velocity;
	Vector3 distFromPlayer = Vector3.zero;
	
	float spawnBoatCountdown;
	float lastShot = -10f;
	float elapsedTime;
	bool inRange;
	bool doOnce = true;
	GameObject player;
	float spawnBoatInterval = 6000f;



	public void SetSpeed(float spd) {
		speed = spd;
	}

	public void SetInterval(float interval) {
		spawnBoatInterval = interval;
	}

	public Transform boatSpawnPoint;
	
	int currentWaypoint;
	int seekState;
	
	// FSM states.
	const int NEXTWAYPOINT = 0, FIRING = 1, RUNNING = 2, PLAYERDIED = 3,
		OUTOFBULLETS = 4, RUNAWAY = 5, RUNATPLAYER = 6, 
		ENDWAYPOINTREACHED = 7, MOVEOFF = 8;
	
	public Transform[] waypoint;

	public void Awake()
	{
		// The countdown takes the interval at Awake; calling SetInterval afterwards changes only
		// the value used on later resets.
		spawnBoatCountdown = spawnBoatInterval;
		elapsedTime = Time.time;
		seekState = NEXTWAYPOINT;

	}

	public void Start() {

		player = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().GetPlayerObject();
	}

	public float smooth = 2.0f;

	// Update from Finite State Machine.
	public void Update () {
		elapsedTime = Time.deltaTime * 1000f;
		spawnBoatCountdown -= elapsedTime;
		switch(seekState)
		{
		case NEXTWAYPOINT:

			if (currentWaypoint < waypoint.Length) {

				target.x = waypoint[currentWaypoint].position.x;
				target.z = waypoint[currentWaypoint].position.z;

				moveDirection.x =  target.x - transform.position.x;
				moveDirection.z =  target.z - transform.position.z;
				velocity = GetComponent<Rigidbody>().velocity;
				if(inRange)
				{
					if (GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().CheckPlayer())
					{
						// doOnce starts true, so the first in-range check only clears it and
						// firing begins on the following frame; after that, shots follow every 10
						// seconds while ammo lasts.
						if (Time.time > reloadTime + lastShot && ammoCount > 0 && doOnce == false)
						{
							SendMessage("Fire", player.transform);
							
							lastShot = Time.time;
							ammoCount--;
						}
						else
							doOnce = false;
					}
					// The countdown keeps falling before the ship is in range, so if the interval
					// has already passed, the first boat spawns as soon as inRange turns true.
					if(spawnBoatCountdown < 0)
					{
						spawnBoatCountdown = spawnBoatInterval;
						GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().SpawnSharkBoat(boatSpawnPoint);
					}
				}
				if (moveDirection.magnitude < 1) {
					currentWaypoint++;
					// Arriving at the waypoint with index 1 moves the index to 2 and sets inRange,
					// which then stays true through later loops.
					if(currentWaypoint > 1)
						inRange = true;
				}
				else
					velocity = moveDirection.normalized * speed;

			}
			else if(loop)
			{
				currentWaypoint = 0;
			}
			else
			{
				velocity = Vector3.zero;
				seekState = ENDWAYPOINTREACHED;
			}
		
			break;
		default:
			break;
		}

		// Keep us on xz plane.
		Vector3 onPlane = transform.position;
		onPlane.y = 0;
		transform.position = onPlane;
		GetComponent<Rigidbody>().velocity = velocity;



		Vector3 targetDir = target - transform.position;

		targetDir.y = 0;
		Quaternion targetRotation = Quaternion.LookRotation(targetDir);
		// smooth * Time.deltaTime is the slerp fraction per frame; with smooth at 2 and 60 frames
		// per second, each frame turns the ship about 3% of the remaining angle.
		transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, smooth * Time.deltaTime);
		
	}
	
	public void SetWaypoint(GameObject[] points) {
		waypoint[0] = points[0].transform;
		waypoint[1] = points[1].transform;
		waypoint[2] = points[2].transform;
		waypoint[3] = points[3].transform;
		waypoint[4] = points[4].transform;
		waypoint[5] = points[5].transform;
	}
}
