/*
 * Fires enemy cannonballs. Launch spawns the projectile at the muzzle, or at this object when
 * there is no muzzle, passes on the damage from SetDamage, and sets the velocity that reaches the
 * aim point after flightTime seconds. Fire aims at the target's current position, and subclasses
 * override it to change the aim.
 */
using UnityEngine;
using System.Collections;

public class EnemyCannonLauncher : MonoBehaviour
{
    public Rigidbody projectile;
    public Transform muzzle;
    public float flightTime = 2.0f;
    private float damage;

    public void SetDamage(float dmg)
    {
        damage = dmg;
    }

    public virtual void Fire(Transform target)
    {
        Launch(target.position);
    }

    protected EnemyCannonBallShip Launch(Vector3 aim)
    {
        Vector3 start = (muzzle != null) ? muzzle.position : transform.position;

        Rigidbody clone = Instantiate(projectile, start, transform.rotation);
        EnemyCannonBallShip ball = clone.GetComponent<EnemyCannonBallShip>();
        ball.SetDamage(damage);

        // v = d / t - g * t / 2 lands the ball on the aim point after flightTime
        clone.velocity = (aim - start) / flightTime - Physics.gravity * (flightTime * 0.5f);

        // Keeps the new ball from striking the launcher's own collider as it leaves.
        if (GetComponent<Collider>() != null && clone.GetComponent<Collider>() != null)
        {
            Physics.IgnoreCollision(clone.GetComponent<Collider>(), GetComponent<Collider>());
        }
        return ball;
    }
}
