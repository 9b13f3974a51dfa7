/*
 * Tracks hit points for a physics object. Once they reach zero it schedules a detonation, which
 * broadcasts Detonate, removes the object and spawns the optional replacement in its place.
 */
using UnityEngine;

[RequireComponent (typeof (Rigidbody))]
public class ObjectMeshDamageReceiver : MonoBehaviour
{
    public float detonationDelay = 0.0f;
    public Transform explosion;
    public GameObject deadReplacement;

	public float hitPoints = 100.0f;

    private Vector3 explosionPosition;

	private float explosionPower = 20.0f;

	public void ApplyDamage (float damage)
	{
		// After the points are used up, further damage is ignored, so the detonation is scheduled
		// only once.
		if (hitPoints <= 0.0)
		{
			return;
		}

		hitPoints -= damage;
		if (hitPoints <= 0.0)
		{
            Invoke("DelayedDetonate", detonationDelay);
		}
	}

    public void DelayedDetonate()
    {
            // BroadcastMessage calls Detonate on every component of this object and its children
            // that defines it.
            BroadcastMessage("Detonate");
    }

    public void SetExplosionPos(Vector3 explostionPos){
        explosionPosition = explostionPos;
    }

	public void Detonate ()
	{
		// Destroy takes effect at the end of the frame, so transform is still readable for the
		// replacement below.
		Destroy (gameObject);
        if (deadReplacement != null)
        {
            var clone = Instantiate(deadReplacement, transform.position, transform.rotation);
        }
	}
}
