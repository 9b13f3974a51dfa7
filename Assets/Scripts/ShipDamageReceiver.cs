/*
 * Holds a ship's 1000 hit points and, once they reach zero, destroys the ship after
 * detonationDelay. Destruction adds killScore and ship money through the SpawnPoint object, shows
 * a points effect for five seconds and optionally leaves a deadReplacement wreck.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class ShipDamageReceiver : MonoBehaviour {
	
	public float detonationDelay;
	public Transform explosion;
	public Rigidbody deadReplacement;

	GameObject playerCamera;

	Vector3 explosionPosition;

	private float hitPoints = 1000.0f;
	public int killScore = 1;
	float explosionPower = 50;

	//Effects
	public GameObject pointsCombo;

	public void Start()
	{
		playerCamera =  GameObject.Find("Camera");
	}

	public void SetHitPoints(float hp)
	{
		hitPoints = hp;
	}

	/// <summary>
	/// Damage after hit points reach zero is ignored, so only one delayed detonation is ever
	/// scheduled.
	/// </summary>
	public void ApplyDamage (float damage) 
	{
		// If already dead don't do damage anymore
		if (hitPoints <= 0.0)
			return;
		
		hitPoints -= damage;
		if (hitPoints <= 0.0)
			Invoke("DelayedDetonate", detonationDelay);
	}
	
	public void SetExplosionPos(Vector3 explostionPos)
	{
		explosionPosition = explostionPos;
	}

	public void DelayedDetonate ()
	{
		BroadcastMessage ("Detonate");
		
	}
	
	public void Detonate ()
	{
		// Destroy takes effect at the end of the frame, so the rest of this method still runs with
		// the current transform.
		Destroy (gameObject);
		GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().IncreaseScore(killScore);

		GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().ShipMoney();

		GameObject hold = Instantiate(pointsCombo, transform.position, Quaternion.identity);
		Destroy(hold, 5);

		if(deadReplacement != null)
		{
			Rigidbody clone;
			clone = Instantiate(deadReplacement, transform.position, transform.rotation);
		}
	}
}
