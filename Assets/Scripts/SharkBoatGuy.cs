/*
 * Moves a crew member on foot from its spawn to a jittered spot near the nearest landing point,
 * then makes it stand and shoot at the player. Start chooses the spot and reads the terrain, and
 * Update runs the state machine. The guy walks until it is within one unit of the spot or within
 * 15 units of the player, then switches to FIRING and stays there. The one exception is when the
 * player object is gone, which forces PLAYERDIED. Each frame snaps the position to the terrain
 * surface and sets the Rigidbody velocity.
 */
using System;
using UnityEngine;

public class SharkBoatGuy : MonoBehaviour {
	float speed = 4.0f;
	Terrain terrain;

	public bool loop = true;

	float terrainHeight;
	// The target marker.
	Vector3 target = Vector3.zero;
	
	Vector3 moveDirection = Vector3.zero;

	public float reloadTime = 0.5f;
	public int ammoCount = 20;

	Vector3 velocity;
	Vector3 distFromPlayer = Vector3.zero;
	
	GameObject player;

	public void SetSpeed(float spd) {
		speed = spd;
	}
	
	int currentWaypoint;
	int seekState;
	
	// FSM states.
	const int NEXTWAYPOINT = 0, FIRING = 1, RUNNING = 2, PLAYERDIED = 3,
		OUTOFBULLETS = 4, RUNAWAY = 5, RUNATPLAYER = 6, 
		ENDWAYPOINTREACHED = 7;
	
	float lastShot = -10f;

	public void Awake()
	{
		waypoint[0] = transform;
		GetComponent<Animation>()["run"].speed = 4.0f;
		seekState = NEXTWAYPOINT;

	}

	Transform[] waypoint = new Transform[6];
	public Transform[] landingPoints;
	private Transform targetLanding;

	public void Start() {

		player = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().GetPlayerObject();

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
		
		// The jitter of up to two units on each axis spreads out crew members that share a landing
		// point.
		target.x = targetLanding.position.x + UnityEngine.Random.Range(-2.0f, 2.0f);
		target.z = targetLanding.position.z + UnityEngine.Random.Range(-2.0f, 2.0f);
		terrain = (Terrain) GameObject.FindObjectOfType(typeof(Terrain));
		terrainHeight = terrain.GetPosition().y;
	}

	// Update from Finite State Machine.
	public void Update () {

		if(player != null)
		{
			distFromPlayer.x =  player.transform.position.x - transform.position.x;
			distFromPlayer.z =  player.transform.position.z - transform.position.z;
		}
		else
		{
			// With no player the state becomes PLAYERDIED before the switch runs, so FIRING, which
			// reads player.transform, is not reached in that frame.
			distFromPlayer.x = 50f;
			distFromPlayer.z = 50f;
			seekState = PLAYERDIED;
			GetComponent<Animation>().CrossFade("stand");
		}

		switch(seekState)
		{
		case NEXTWAYPOINT:

			if (currentWaypoint < waypoint.Length) {
				moveDirection.x =  target.x - transform.position.x;
				moveDirection.z =  target.z - transform.position.z;
				velocity = GetComponent<Rigidbody>().velocity;
				// In both switches to FIRING, velocity keeps the Rigidbody's current value for
				// this frame; FIRING overwrites it on the next frame.
				if (moveDirection.magnitude < 1) {
					seekState = FIRING;
				} else if(distFromPlayer.magnitude < 15)
					{
						seekState = FIRING;
					}
				else {
					velocity = moveDirection.normalized * speed;
					GetComponent<Animation>().CrossFade("run");
				}
			}
			else
			{
				velocity = Vector3.zero;
				seekState = FIRING;
			}
			break;
		case FIRING:
			velocity = Vector3.zero;
			target.x = player.transform.position.x;
			target.z = player.transform.position.z;
			velocity = (player.transform.position - transform.position).normalized * speed;
			// Beyond three units the guy stands still and fires whenever SpawnPoint.CheckPlayer
			// passes, reloadTime has elapsed and ammo remains. Because lastShot starts at -10, the
			// first shot can come at once, and later shots come at most every 0.5 seconds, 20 in
			// all. Within three units the velocity toward the player computed above is kept.
			if(distFromPlayer.magnitude > 3)
			{

				if (GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().CheckPlayer() && Time.time > reloadTime + lastShot && ammoCount > 0)
				{
					SendMessage("Fire");
					GetComponent<Animation>().CrossFade("stand-fire");
					
					lastShot = Time.time;
					ammoCount--;
				}
				velocity = Vector3.zero;
			}
			break;
		case RUNNING:
			break;
		case PLAYERDIED:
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

		// Keep us on the terrain surface.
		Vector3 onPlane = transform.position;
		// SampleHeight gives the height relative to the terrain's own position, so the terrain's y
		// offset stored in Start is added.
		onPlane.y = terrain.SampleHeight(transform.position) + terrainHeight;
		transform.position = onPlane;
		GetComponent<Rigidbody>().velocity = velocity;

		target.y = GetComponent<Rigidbody>().position.y;
		transform.LookAt(target);
	}

}
