using UnityEngine;
using System.Collections;

public class EnemyShipLauncher : EnemyCannonLauncher
{
    private bool hasPreviousHit = false;
    private Vector3 previousHit;

    public void SetPreviousHit(ContactPoint contact)
    {
        previousHit = contact.point;
        hasPreviousHit = true;
    }

    public override void Fire(Transform target)
    {
        // correct the aim by the last miss
        Vector3 aim = target.position;
        if (hasPreviousHit)
        {
            aim = target.position + (target.position - previousHit);
        }

        Launch(aim).SetOwner(gameObject);
    }
}
