/*
 * Models an enemy shot that lives at most timeOut seconds. On its first collision it spawns an
 * explosion aligned to the contact normal, carrying the damage from SetDamage, and reports the
 * contact to its owner's EnemyShipLauncher when SetOwner was called. It then plays its sound and
 * destroys itself.
 */
using UnityEngine;

[RequireComponent (typeof(Rigidbody))]
public class EnemyCannonBallShip : MonoBehaviour
{
    public GameObject explosion;
    private GameObject owner;
    public AudioClip fireSound;
    private float damage;

	public float timeOut = 3.0f;

    public void Start()
    {
        Invoke("Kill", timeOut);
    }



    public void SetDamage(float dmg)
	{
		damage  = dmg;
	}

    public void OnCollisionEnter(Collision collision)
    {

        ContactPoint contact = collision.contacts[0];
		Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
		GameObject explo = Instantiate (explosion, contact.point, rotation);
		explo.GetComponent<Explosion>().SetDamage(damage);

        if (owner != null)
        {
            owner.GetComponent<EnemyShipLauncher>().SetPreviousHit(contact);
        }
        
		GetComponent<AudioSource>().PlayOneShot(fireSound);
        Kill();
    }

    public void Kill()
    {
        // Detaching lets child objects outlive the ball.
        transform.DetachChildren();
        Destroy(gameObject);
    }

    public void SetOwner(GameObject ownerCannon)
    {
        owner = ownerCannon;
    }

}
