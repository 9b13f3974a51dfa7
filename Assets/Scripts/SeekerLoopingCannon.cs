/*
 * Pushes a cannon along six waypoints and, on a route that does not loop, parks it at the end and
 * shoots at the player. Unlike the other seekers it never reacts to player distance while moving.
 * Because loop defaults to true, it keeps circling until loop is turned off. At the end it aims at
 * the player. While the player is more than 3 units away and SpawnPoint.CheckPlayer agrees, it
 * sends Fire with the player's transform once per reload period, which SetROF changes.
 */
using UnityEngine;
using System;

public class SeekerLoopingCannon : MonoBehaviour
{
	Vector3 velocity;
	private int currentWaypoint;

	private GameObject player;
	private int seekState;
	const int NEXTWAYPOINT = 0;
	const int FIRING = 1;
	const int PLAYERDIED = 2;
	const int OUTOFBULLETS = 3;
	const int ENDWAYPOINTREACHED = 4;
	private Terrain terrain;
	private float lastShot = -10;
	private Vector3 target = Vector3.zero;
	private Vector3 moveDirection = Vector3.zero;
	private Vector3 distFromPlayer = Vector3.zero;
	private Transform[] waypoint = new Transform[6];
	public bool loop = true;
	private float speed = 1.9f;
	/// <summary>
	/// Seconds between shots; SetROF replaces it.
	/// </summary>
	private float reloadTime = 10.0f;
	public int ammoCount = 20;

	private bool doOnce = true;

	public void SetSpeed(float spd)
	{
		speed = spd;
	}

	public void SetROF(float rof)
	{
		reloadTime = rof;
	}

	public void Awake()
	{
		waypoint[0] = transform;
		GetComponent<Animation>()["cannonpush"].speed = 6.0f;
		seekState = NEXTWAYPOINT;
	}

	// Use this for initialization
	public void Start()
	{
		player = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().GetPlayerObject();
		// The first target gets a 5-unit jitter, later ones only 2.
		target.x = waypoint[currentWaypoint].position.x + UnityEngine.Random.Range(-5.0f, 5.0f);
		target.z = waypoint[currentWaypoint].position.z + UnityEngine.Random.Range(-5.0f, 5.0f);
		// The terrain is found here rather than in Awake, so it stays unset until Start runs.
		terrain = (Terrain)FindObjectOfType(typeof(Terrain));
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
				GetComponent<Animation>().CrossFade("cannonidle");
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
								target.x = waypoint[currentWaypoint].position.x + UnityEngine.Random.Range(-2.0f, 2.0f);
								target.z = waypoint[currentWaypoint].position.z + UnityEngine.Random.Range(-2.0f, 2.0f);
							}
						}
						else
						{
							velocity = moveDirection.normalized * speed;
							GetComponent<Animation>().CrossFade("cannonpush");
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
					break;
				case PLAYERDIED:
					Destroy(this.gameObject);
					break;
				case OUTOFBULLETS:
					break;
				case ENDWAYPOINTREACHED:
					velocity = Vector3.zero;
					target.x = player.transform.position.x;
					target.z = player.transform.position.z;
					// The cannon rolls toward the player only inside 3 units; farther out, the
					// block below zeroes velocity.
					velocity = (player.transform.position - this.transform.position).normalized * speed;
					if (distFromPlayer.magnitude > 3.0f)
					{
						if (GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().CheckPlayer())
						{
							// doOnce holds back the first shot: the first frame that gets this far
							// takes the else branch and clears it, so firing starts on a later
							// frame. With lastShot at -10 and the default 10 s reload, the time
							// test only needs Time.time above 0.
							if (Time.time > reloadTime + lastShot && ammoCount > 0 && doOnce == false)
							{

								SendMessage("Fire", player.transform);

								GetComponent<Animation>().CrossFade("cannonidle");
								lastShot = Time.time;
								ammoCount--;

							}
							else
							{
								doOnce = false;
							}
						}
						velocity = Vector3.zero;
					}
					break;
			}

			// Skipped on the frame in which a missing player has just queued the cannon's
			// destruction.
			if (player != null)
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
