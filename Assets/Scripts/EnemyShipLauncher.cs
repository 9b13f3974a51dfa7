/*
 * A launcher that walks its aim in. Once SetPreviousHit has recorded where a ball landed, each
 * shot moves the previous aim by the gap between the target and that impact. Each ball is tagged
 * with this ship as its owner.
 */
using UnityEngine;
using System.Collections;

public class EnemyShipLauncher : EnemyCannonLauncher
{
    private bool hasPreviousHit = false;
    private Vector3 previousHit;
    private Vector3 previousAim;

    public void SetPreviousHit(ContactPoint contact)
    {
        previousHit = contact.point;
        hasPreviousHit = true;
    }

    public override void Fire(Transform target)
    {
        // correct the last aim by the last miss
        Vector3 aim = target.position;
        if (hasPreviousHit)
        {
            // Example: the previous aim was (0,0,50), the ball landed at (0,0,45) and the target
            // is at (0,0,50), so the next aim is (0,0,55).
            aim = previousAim + (target.position - previousHit);
        }
        previousAim = aim;

        Launch(aim).SetOwner(gameObject);
    }
}
