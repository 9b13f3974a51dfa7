/*
 * Tracks a boat's hit points and, once they reach zero, destroys the boat after a delay and awards
 * score and money through the SpawnPoint object. While the crew is still aboard, destruction also
 * throws one halfMan piece per crew member. After SharkBoat calls NoGuys on landing, only the
 * points effect appears.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class SharkBoatDamageReceiver : MonoBehaviour {
	
	public float detonationDelay;
	public Rigidbody deadReplacement;

	public GameObject halfMan;

	Vector3 explosionPosition;

	private float hitPoints = 100.0f;
	public int killScore = 1;
	float explosionPower = 50;

	//Effects
	public GameObject pointsCombo;

	bool isGuys = true;
	
	public void SetHitPoints(float hp)
	{
		hitPoints = hp;
	}

	/// <summary>
	/// Damage is ignored once hit points are at or below zero, so the delayed detonation is
	/// scheduled only once even if more hits arrive during detonationDelay.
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

	public void NoGuys()
	{
		isGuys = false;
	}
	
	public void DelayedDetonate ()
	{
		// Sends Detonate to this object and its children, which runs this class's Detonate along
		// with any other Detonate handler in the hierarchy.
		BroadcastMessage ("Detonate");
	}
	
	public void Detonate ()
	{
		Destroy (gameObject);
		GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().IncreaseScore(killScore);
		
		GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().BoatMoney();
		
		GameObject hold = Instantiate(pointsCombo, transform.position, Quaternion.identity);
		Destroy(hold, 5);
		
		if (isGuys) {
			
			if(deadReplacement != null)
			{
				Rigidbody clone;
				clone = Instantiate(deadReplacement, transform.position, transform.rotation);
			}
			
			GameObject clone2 = null;
			Vector3 hitPosition = explosionPosition;
			
			for(int i = 0; i < GetComponent<SharkBoat>().GetNumOfMen(); i++)
			{
				// Restoring explosionPosition from hitPosition on each pass gives every piece the
				// same velocity. On each axis, values in [0, 1) become +50, values in (-1, 0)
				// become -50, and all others become 50 divided by the value. Example: with the
				// boat at the origin and a hit at (4, 0, -0.5), x becomes 12.5. The distance to
				// (12.5, 0, -0.5) is about 12.51, which divided by 20 is about 0.626, so y becomes
				// about 79.9. Then z becomes -50.
				explosionPosition = hitPosition;
				clone2 = Instantiate(halfMan, transform.position, transform.rotation);
				
				if (explosionPosition.x < 1 && explosionPosition.x >= 0) {
					explosionPosition.x = explosionPower;
				} else if (explosionPosition.x > -1 && explosionPosition.x <= 0) {
					explosionPosition.x = -explosionPower;
				} else {
					explosionPosition.x = explosionPower / explosionPosition.x;
				}
				
				float dist = (Vector3.Distance (transform.position, explosionPosition) + 0.0001f) / 20;
				explosionPosition.y = explosionPower / dist;
				
				if (explosionPosition.z < 1 && explosionPosition.z >= 0) {
					explosionPosition.z = explosionPower;
				} else if (explosionPosition.z > -1 && explosionPosition.z <= 0) {
					explosionPosition.z = -explosionPower;
				} else {
					explosionPosition.z = explosionPower / explosionPosition.z;
				}
				
				clone2.GetComponent<Rigidbody>().velocity = explosionPosition;
			}
			

		}
	}
}
