/*
 * Handles damage and death for an enemy with 100 hit points. When the points reach zero, Detonate
 * runs after detonationDelay through a broadcast. Gib and Detonate both destroy the object, add
 * killScore through the scene's SpawnPoint and can show a points popup. Detonate swaps in a
 * ragdoll, and optionally a weapon, and throws them using the position stored by SetExplosionPos.
 */
using UnityEngine;

[RequireComponent (typeof (Rigidbody))]

public class OfficerDamageReceiver : MonoBehaviour
{
    public float detonationDelay = 0.0f;
	public Rigidbody deadReplacement;
    public GameObject pointsCombo;
    public GameObject weaponReplace;

    /// <summary>
    /// Starts at 100 unless SetHitPoints overrides it.
    /// </summary>
    private float hitPoints = 100.0f;

    private Vector3 explosionPosition;
    public int killScore = 1;

    public GameObject torsoGib;
    public GameObject headGib;
    public GameObject legGib;
    public GameObject armGib;

    private float explosionPower = 50.0f;

    public void ApplyDamage (float damage)
	{
		// Once the points are at or below zero, later damage returns early, so Invoke is scheduled
		// only once.
		if (hitPoints <= 0.0f)
		{
			return;
		}


            
        hitPoints -= damage;
		if (hitPoints <= 0.0f)
		{
            Invoke("DelayedDetonate", detonationDelay);
		}
	}

    /// <summary>
    /// Stores the explosion point that Detonate later turns into a launch velocity. If it is never
    /// set it stays at zero.
    /// </summary>
    public void SetExplosionPos(Vector3 explostionPos){
        explosionPosition = explostionPos;
    }

    public void SetHitPoints(float points){
        hitPoints = points;
    }

    public void DelayedDetonate()
    {
        BroadcastMessage("Detonate");
    }

    /// <summary>
    /// Another way to die: the body is replaced by four pieces, each thrown with a random velocity
    /// between 5 and 10 on every axis.
    /// </summary>
    public void Gib(){



        Destroy (gameObject);
        // Requires an object named "SpawnPoint" that has a SpawnPoint component.
        GameObject tempSpawn = GameObject.Find("SpawnPoint");
        tempSpawn.GetComponent<SpawnPoint>().IncreaseScore(killScore);

        if (pointsCombo != null)
        {
            GameObject tempCombo = Instantiate(pointsCombo, transform.position, Quaternion.identity);
            Destroy(tempCombo, 5);
        }

        // Only torsoGib is checked; when it is set, the head, leg and arm prefabs are all
        // instantiated as well.
        if (torsoGib != null){

            GameObject tempClone = Instantiate(torsoGib, transform.position, transform.rotation);
            tempClone.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(5f, 10f), Random.Range(5f, 10f), Random.Range(5f, 10f));

            var headClone = Instantiate(headGib, transform.position, transform.rotation);
            headClone.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(5f, 10f), Random.Range(5f, 10f), Random.Range(5f, 10f));

            var legClone = Instantiate(legGib, transform.position, transform.rotation);
            legClone.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(5f, 10f), Random.Range(5f, 10f), Random.Range(5f, 10f));

            var armClone = Instantiate(armGib, transform.position, transform.rotation);
            armClone.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(5f, 10f), Random.Range(5f, 10f), Random.Range(5f, 10f));
        }
    }

	public void Detonate ()
	{


		// Destroy is deferred to the end of the frame, so transform is still used below for spawn
		// positions.
		Destroy (gameObject);
            
            GameObject tempSpawn = GameObject.Find("SpawnPoint");
            tempSpawn.GetComponent<SpawnPoint>().IncreaseScore(killScore);

        if (pointsCombo != null)
        {

            GameObject tempCombo = Instantiate(pointsCombo, transform.position, Quaternion.identity);
            Destroy(tempCombo, 5);
        }
        if (deadReplacement != null)
        {
            var clone = Instantiate(deadReplacement, transform.position, transform.rotation);
            GameObject weaponClone = null;
            if (weaponReplace != null){
                weaponClone = Instantiate(weaponReplace, transform.position, transform.rotation);
            }

            // The x offset becomes a push that grows as the offset shrinks. An offset from 0 to
            // just under 1 gives +50, one from just over -1 to -0 gives -50, and otherwise the
            // result is 50/x: 2 gives 25 and -5 gives -10.
            if (explosionPosition.x < 1 && explosionPosition.x >= 0)
            {
                explosionPosition.x = explosionPower;
            }
            else if (explosionPosition.x > -1 && explosionPosition.x <= 0)
            {
                explosionPosition.x = -explosionPower;
            }
            else
            {
                explosionPosition.x = (explosionPower * 1 / explosionPosition.x);
            }


            // The distance uses the x just rewritten together with the original y and z. The
            // 0.0001 avoids division by zero. For a distance of 40, this gives 2.00005, so y is
            // about 25 upward.
            float distance = (Vector3.Distance(transform.position, explosionPosition) + 0.0001f) / 20;
            explosionPosition.y = explosionPower / distance;

            // z goes through the same mapping as x.
            if (explosionPosition.z < 1 && explosionPosition.z >= 0)
            {
                explosionPosition.z = explosionPower;
            }
            else if (explosionPosition.z > -1 && explosionPosition.z <= 0)
            {
                explosionPosition.z = -explosionPower;
            }
            else
            {
                explosionPosition.z = (explosionPower * 1 / explosionPosition.z);
            }

            if (weaponReplace != null)
            {
                // The weapon flies off at a fifth of the body's velocity.
                weaponClone.GetComponent<Rigidbody>().velocity = explosionPosition * 0.2f;
            }

			clone.GetComponent<Rigidbody>().velocity = explosionPosition;
        }
	}
}
