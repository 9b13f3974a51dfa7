using UnityEngine;
using System.Collections;

public class EnemyShipLauncher : MonoBehaviour
{
    public Rigidbody projectile;
    public Transform muzzle;
    public float flightTime = 2.0f;
    private float damage;

    private bool hasPreviousHit = false;
    private Vector3 previousHit;

    public void SetDamage(float dmg)
    {
        damage = dmg;
    }

    public void SetPreviousHit(ContactPoint contact)
    {
        previousHit = contact.point;
        hasPreviousHit = true;
    }

    public void Fire(Transform target)
    {
        Vector3 start = (muzzle != null) ? muzzle.position : transform.position;

        // correct the aim by the last miss
        Vector3 aim = target.position;
        if (hasPreviousHit)
        {
            aim = target.position + (target.position - previousHit);
        }

        Rigidbody clone = (Rigidbody)Instantiate(projectile, start, transform.rotation);
        EnemyCannonBallShip ball = clone.GetComponent<EnemyCannonBallShip>();
        ball.SetDamage(damage);
        ball.SetOwner(gameObject);

        clone.velocity = (aim - start) / flightTime - Physics.gravity * (flightTime * 0.5f);

        if (GetComponent<Collider>() != null && clone.GetComponent<Collider>() != null)
        {
            Physics.IgnoreCollision(clone.GetComponent<Collider>(), GetComponent<Collider>());
        }
    }
}
