/*
 * Moves a cavalry follower behind an officer that runs SeekerLoopingCavLead, then moves it on its
 * own once that officer is gone. SetOfficer, which has to run before Start, stores the officer,
 * and SetWaypointClone gives the follower its own transform and one point to chase. While the
 * officer exists, the follower chases that point and copies the officer's waypoint index. Once the
 * officer is destroyed, it walks the officer's remaining waypoints with jitter, then reports a
 * kill to SpawnPoint and removes itself.
 */
using UnityEngine;
using System;

public class SeekerLoopingCav : MonoBehaviour
{
	private GameObject runAwayPoint;
	private int currentWaypoint;
	Vector3 velocity;

	private GameObject officer;
	private GameObject player;
	/// <summary>
	/// The officer's own waypoint array, shared by reference, so it can still be read after the
	/// officer is destroyed.
	/// </summary>
	private Transform[] runAwayPoints;
	/// <summary>
	/// Index into runAwayPoints; it mirrors the officer's current waypoint until the officer is
	/// gone, then advances on its own.
	/// </summary>
	private int currentOfficeWaypoint;
	private Vector3 nextTarget;

	private int seekState;
	const int NEXTWAYPOINT = 0;
	const int FIRING = 1;
	const int RUNNING = 2;
	const int PLAYERDIED = 3;
	const int OUTOFBULLETS = 4;
	const int RUNAWAY = 5;
	const int RUNATPLAYER = 6;
	const int ENDWAYPOINTREACHED = 7;
	private SeekerLoopingCavLead officerComp;
	private Terrain terrain;
	private Vector3 target = Vector3.zero;
	private Vector3 moveDirection = Vector3.zero;
	private Vector3 distFromPlayer = Vector3.zero;
	private float lastShot = 3.0f;
	private Transform[] waypoint = new Transform[2];
	public bool loop = true;
	private float speed = 6.0f;
	private float range = 25.0f;

	private bool doOnce = true;
	private float waitTime = 1.0f;

	public void SetSpeed(float spd)
	{
		speed = spd;
	}

	public void Awake()
	{
		waypoint[0] = transform;
		GetComponent<Animation>()["gallop"].speed = 12.0f;
		GetComponent<Animation>().CrossFade("gallop");
		seekState = NEXTWAYPOINT;
	}

	// Use this for initialization
	public void Start()
	{
		player = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().GetPlayerObject();

		officerComp = officer.GetComponent<SeekerLoopingCavLead>();
		terrain = (Terrain)FindObjectOfType(typeof(Terrain));
	}

	public int GetState()
	{
		return seekState;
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
					// A destroyed officer compares equal to null in Unity, which is what triggers
					// this switch.
					if (officer == null)  // officer is dead so lets move on our own
					{
						loop = false;
						float rand = UnityEngine.Random.Range(0.0f, 2.0f);
						rand = Mathf.Round(rand);
						seekState = RUNATPLAYER;
						// If the officer had already passed its last point, nextTarget stays unset
						// and RUNATPLAYER goes straight to the end state.
						if (currentOfficeWaypoint < runAwayPoints.Length)
						{
							nextTarget.x = runAwayPoints[currentOfficeWaypoint].position.x + UnityEngine.Random.Range(-10.0f, 10.0f);
							nextTarget.z = runAwayPoints[currentOfficeWaypoint].position.z + UnityEngine.Random.Range(-10.0f, 10.0f);
						}
					}
					if (currentWaypoint < waypoint.Length && officer != null)
					{
						currentOfficeWaypoint = officer.GetComponent<SeekerLoopingCavLead>().GetCurrentWayPoint();
						// Slot 0 is the follower's own transform, so it is always within 1 unit
						// and counts as reached at once; in effect the follower chases waypoint 1
						// and restarts from 0 each time it arrives.
						target.x = waypoint[currentWaypoint].position.x;
						target.z = waypoint[currentWaypoint].position.z;
						moveDirection.x = target.x - this.transform.position.x;
						moveDirection.z = target.z - this.transform.position.z;
						velocity = GetComponent<Rigidbody>().velocity;

						if (moveDirection.magnitude < 1.0f)
						{
							currentWaypoint++;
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
							currentWaypoint = 0;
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
					if (currentOfficeWaypoint < runAwayPoints.Length)
					{
						target.x = nextTarget.x;
						target.z = nextTarget.z;
						moveDirection.x = target.x - this.transform.position.x;
						moveDirection.z = target.z - this.transform.position.z;
						velocity = GetComponent<Rigidbody>().velocity;
						if (moveDirection.magnitude < 1.0f)
						{
							currentOfficeWaypoint++;
							if (currentOfficeWaypoint < runAwayPoints.Length)
							{
								// Run-away targets are jittered up to 10 units on x and z.
								nextTarget.x = runAwayPoints[currentOfficeWaypoint].position.x + UnityEngine.Random.Range(-10.0f, 10.0f);
								nextTarget.z = runAwayPoints[currentOfficeWaypoint].position.z + UnityEngine.Random.Range(-10.0f, 10.0f);
							}
						}
						else
						{
							velocity = moveDirection.normalized * speed;
						}
					}
					else if (loop == true)
					{
						currentOfficeWaypoint = 0;
					}
					else
					{
						// loop is cleared when the officer dies, so a finished run lands here and
						// ends on the next frame.
						velocity = Vector3.zero;
						seekState = ENDWAYPOINTREACHED;
					}
					break;
				case ENDWAYPOINTREACHED:
					Debug.Log("non cav lead endwaypoint");
					// Each follower leaving this way adds to the kill amount, the same as a lead
					// reaching its route end.
					GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().UpKillAmount();
					Destroy(this.gameObject);
					break;
			}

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

	/// <summary>
	/// runAwayPoints is read from the officer here, so off has to carry a SeekerLoopingCavLead.
	/// </summary>
	public void SetOfficer(GameObject off, float ran)
	{
		officer = off;
		range = ran;
		runAwayPoints = officer.GetComponent<SeekerLoopingCavLead>().GetWayPoints();
	}
	public void SetWaypointClone(Transform points)
	{
		waypoint[0] = transform;
		waypoint[1] = points;
	}
}
