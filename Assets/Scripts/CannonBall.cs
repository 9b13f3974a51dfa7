/*
 * The player's cannonball explodes on its first collision. It spawns the explosion at the contact
 * point, aligned to the surface normal, and hands it this ball's damage and the current radius. It
 * then records the impact at the SpawnPoint and destroys itself.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(Rigidbody))]
public class CannonBall : MonoBehaviour
{
    public GameObject explosion;
    private float damage;
    private bool hasHit = false;

    public void SetDamage(float dmg)
    {
        damage = dmg;
    }

    public void OnCollisionEnter(Collision collision)
    {
        // Several contacts can arrive before Destroy takes effect; this flag keeps them to one
        // explosion.
        if (hasHit)
            return;
        hasHit = true;

        ContactPoint contact = collision.contacts[0];
        Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
        GameObject explo = Instantiate(explosion, contact.point, rotation);
        Explosion exploScript = explo.GetComponent<Explosion>();
        exploScript.SetDamage(damage);
        exploScript.radius = Global.player_explosion_radius_current;

        GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().SetLastImpactPoint(contact.point);

        Destroy(gameObject);
    }
}
