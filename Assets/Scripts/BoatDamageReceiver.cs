/*
 * Keeps a boat's hit points and, when an ApplyDamage message takes them to zero or below,
 * schedules DelayedDetonate after detonationDelay. DelayedDetonate broadcasts Detonate to the boat
 * and its children. Detonate destroys the boat, credits score and boat money at the SpawnPoint,
 * and spawns the points effect and the wreck.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class BoatDamageReceiver : MonoBehaviour {

	public float detonationDelay;
	public Rigidbody deadReplacement;

	Vector3 explosionPosition;

	private float hitPoints = 100.0f;
	public int killScore = 1;

	//Effects
	public GameObject pointsCombo;

	public void SetHitPoints(float hp)
	{
		hitPoints = hp;
	}

	public void ApplyDamage (float damage)
	{
		// If already dead don't do damage anymore
		if (hitPoints <= 0.0)
			return;

		hitPoints -= damage;
		// Later hits return early above, so only the hit that crosses zero schedules a detonation.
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
		// Destroy takes effect at the end of the frame, so the lines below can still read this
		// object's transform.
		Destroy (gameObject);
		GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().IncreaseScore(killScore);

		GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().BoatMoney();

		if (pointsCombo != null)
		{
			GameObject hold = Instantiate(pointsCombo, transform.position, Quaternion.identity);
			// The points effect removes itself five seconds after it appears.
			Destroy(hold, 5);
		}

		if(deadReplacement != null)
		{
			Rigidbody clone;
			clone = Instantiate(deadReplacement, transform.position, transform.rotation);
		}
	}
}
