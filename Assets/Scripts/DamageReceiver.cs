/*
 * Tracks an enemy's hit points, which start at 100. ApplyDamage subtracts each hit, and the hit
 * that takes the total to zero or below schedules DelayedDetonate after detonationDelay seconds.
 * DelayedDetonate broadcasts Detonate, which scores the kill through SpawnPoint and spawns a
 * points popup. It also launches a dead replacement and musket with a velocity built from the
 * position given to SetExplosionPos. Gib is a second way to die that scores the same way but
 * scatters body-part pieces instead.
 */
using UnityEngine;

[RequireComponent (typeof(Rigidbody))]
public class DamageReceiver : MonoBehaviour
{
    public float detonationDelay;
    public Rigidbody deadReplacement;
    public GameObject musketReplace;
	public GameObject pointsCombo;
	private float hitPoints = 100.0F;
	public int killScore =1;
	private float explosionPower = 50.0f;
	private Vector3 explosionPosition;
	private SpawnPoint spawnPoint;

	public GameObject torsoGib;
	public GameObject headGib;
	public GameObject legGib;
	public GameObject armGib;


    public void ApplyDamage (float damage)
    {
        // Once hit points are at or below zero, later hits return here, so the detonation is
        // scheduled only once unless SetHitPoints raises them again. Example: 100 minus 60 then 50
        // gives -10, and a third hit is ignored.
        if (hitPoints <= 0.0f)
            return;

        hitPoints -= damage;

        if (hitPoints <= 0.0f)
        {
            Invoke("DelayedDetonate", detonationDelay);
        }
    }


    public void Start()
    {
		spawnPoint = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>();

    }

    public void SetHitPoints(float points)
    {
        hitPoints = points;
    }

	public void SetExplosionPos(Vector3 explostionPos)
	{
		explosionPosition = explostionPos;
	}

    public void DelayedDetonate()
    {
        // BroadcastMessage calls Detonate on every component of this object and its children,
        // which includes this class's own Detonate.
        BroadcastMessage("Detonate");
    }

	public void Gib()
	{
		// Destroy takes effect at the end of the frame, so the scoring and spawning below still
		// run and can read transform; a SeekerLoopingClone must sit on this same object.
		Destroy(gameObject);

		// A target in the RUNAWAY state is scored through JustScore instead of IncreaseScore.
		if (this.GetComponent<SeekerLoopingClone>().GetState() != SeekerLoopingClone.RUNAWAY) {
			spawnPoint.IncreaseScore(killScore);
		}else{
			spawnPoint.JustScore(killScore);
		}



		GameObject b = Instantiate (pointsCombo, transform.position, Quaternion.identity);
		Destroy (b, 5.0f);

		// A set torsoGib gates all four pieces, so the head, leg and arm prefabs must then be set
		// too and each must carry a Rigidbody.
		if(torsoGib != null)
		{
			GameObject a = Instantiate(torsoGib,transform.position,transform.rotation);
			a.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(5f,10f), Random.Range(5f,10f), Random.Range(5f,10f));
			a = Instantiate(headGib,transform.position,transform.rotation);
			a.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(5f,10f), Random.Range(5f,10f), Random.Range(5f,10f));
			a = Instantiate(legGib,transform.position,transform.rotation);
			a.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(5f,10f), Random.Range(5f,10f), Random.Range(5f,10f));
			a = Instantiate(armGib,transform.position,transform.rotation);
			a.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(5f,10f), Random.Range(5f,10f), Random.Range(5f,10f));

		}
	}

    public void Detonate()
    {
        Destroy(gameObject);

		if (this.GetComponent<SeekerLoopingClone>().GetState() != SeekerLoopingClone.RUNAWAY) {
			spawnPoint.IncreaseScore(killScore);
		}else{
			spawnPoint.JustScore(killScore);
		}


		GameObject b = Instantiate (pointsCombo, transform.position, Quaternion.identity);
		Destroy (b, 5.0f);

        if (deadReplacement != null)
        {
            Rigidbody clone;
            clone = Instantiate(deadReplacement, transform.position, transform.rotation);

            GameObject clone2 = null;
            if (musketReplace != null)
            {
                clone2 = Instantiate(musketReplace, transform.position, transform.rotation);
            }


			// Turns the stored hit position into a launch velocity: an x within one unit of zero
			// becomes plus or minus 50, and a larger x becomes 50/x, so x=5 gives 10 and x=-0.5
			// gives -50.
			if (explosionPosition.x < 1.0f && explosionPosition.x >= 0.0f)
			{
				explosionPosition.x = explosionPower;
			}
			else if (explosionPosition.x > -1.0f && explosionPosition.x <= 0.0)
			{
				explosionPosition.x = -explosionPower;
			}
			else
			{
				explosionPosition.x = explosionPower / explosionPosition.x;
			}

			// Distance is measured after x is rewritten but before y and z are, so the order of
			// these steps changes the result; the small addend keeps the divisor above zero.
			// Example: distance 40 gives a factor of 2 and an upward speed of 25.
			float distance = Vector3.Distance(transform.position, explosionPosition) + 0.0001f;
			float distanceFactor = distance / 20.0f;


			explosionPosition.y = explosionPower / distanceFactor;

			if (explosionPosition.z < 1.0f && explosionPosition.z >= 0.0f)
			{
				explosionPosition.z = explosionPower;
			}
			else if (explosionPosition.z > -1.0f && explosionPosition.z <= 0.0f)
			{
				explosionPosition.z = -explosionPower;
			}
			else
			{
				explosionPosition.z = explosionPower / explosionPosition.z;
			}

            if (clone2 != null)
            {
                // The musket flies at a fifth of the body's velocity.
                clone2.GetComponent<Rigidbody>().velocity = (explosionPosition * 0.2f);
            }

            clone.GetComponent<Rigidbody>().velocity = (explosionPosition);
        }
    }
    
}
