/*
 * Applies damage to the health value shared through Global. When that health reaches zero, the
 * player is destroyed, wreck pieces are thrown around its position and SpawnPoint is told the
 * player died.
 */
using UnityEngine;

[RequireComponent (typeof (Rigidbody))]

public class PlayerDamageReceiver : MonoBehaviour
{
	public Rigidbody deadReplacement;
    public Rigidbody deadReplacementTwo;
    public GameObject cannonReplacement;

    private GameObject playerCamera;

    public void Awake() {

    }

    public void Start(){
        playerCamera = GameObject.Find("Camera");
    }

    public void ApplyDamage (float damage)
	{
        // Damage is scaled by the player's current defence factor before health is checked.
        damage = damage * Global.player_defence_current;

        // With health already at zero or below, the hit is ignored, so Detonate runs only on the
        // hit that crosses zero.
        if(Global.player_total_health_current <= 0){
            return;
        }

        Global.player_total_health_current -= damage;

        if (Global.player_total_health_current <= 0){

            Detonate ();
        }
    }

	public void Detonate ()
	{
		// Destroy is deferred to the end of the frame, so the transform and rigidbody are still
		// used below.
		Destroy (gameObject);
		if (cannonReplacement != null)
		{
            // tempTransform is this object's own Transform, so these edits move the object. It
            // shifts by -1, then +2, then -1, which puts clone1 at x-1, clone2 at x+1, and the
            // pieces and the object back at the original x.
            Transform tempTransform = transform;
            Vector3 tempPos = tempTransform.position;
            tempPos.x -= 1;
            tempTransform.position = tempPos;

			Rigidbody clone1 = Instantiate (deadReplacement, tempTransform.position, transform.rotation),
				
                      clone2;
            tempPos = tempTransform.position;
            tempPos.x += 2;
            tempTransform.position = tempPos;

            clone2 = Instantiate(deadReplacementTwo, tempTransform.position, transform.rotation);
            tempPos = tempTransform.position;
            tempPos.x -= 1;
            tempTransform.position = tempPos;

            GameObject pieces = Instantiate(cannonReplacement, transform.position, transform.rotation);
            Vector3 forceBarrels = Vector3.zero;
            // Each axis gets a random value from 0 to 20.5. clone1 is pushed toward -x and -z, and
            // clone2 toward +x and -z, both upward.
            forceBarrels.x = - Random.Range(0f, 20.5f); 
            forceBarrels.y = Random.Range(0f, 20.5f);
            forceBarrels.z = - Random.Range(0f, 20.5f);


            clone1.GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity + forceBarrels;
            // The same random vector is also added to the angular velocity, on top of the player's
            // own.
            clone1.angularVelocity = GetComponent<Rigidbody>().angularVelocity + forceBarrels;

            forceBarrels.x = Random.Range(0f, 20.5f);
            forceBarrels.y = Random.Range(0f, 20.5f);
            forceBarrels.z = -Random.Range(0f, 20.5f);

            clone2.GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity + forceBarrels;
            clone2.angularVelocity = GetComponent<Rigidbody>().angularVelocity + forceBarrels;
		}

        // The player's death is reported whether or not wreck pieces were spawned.
        GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().PlayerDead();
	}
}
