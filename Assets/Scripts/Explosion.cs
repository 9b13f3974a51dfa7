/*
 * Deals area damage once, in Start. Every GameObject with a collider inside radius gets
 * SetExplosionPos and then ApplyDamage. The explosion removes itself after timeOut seconds.
 * Callers set damage and radius right after Instantiate, before Start runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Explosion : MonoBehaviour
{
    public float radius = 5.0f;
    public float timeOut = 3.0f;
    private float damage;

    public void SetDamage(float dmg)
    {
        damage = dmg;
    }

    public void Start()
    {
        Vector3 explosionPos = transform.position;
        Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
        List<GameObject> hitObjects = new List<GameObject>();

        foreach (Collider hit in colliders)
        {
            GameObject hitObject = hit.gameObject;
            // An object with several colliders in the sphere is hit only once.
            if (hitObject == null || hitObjects.Contains(hitObject))
                continue;
            hitObjects.Add(hitObject);

            // The position goes first so a receiver has it when ApplyDamage arrives.
            hitObject.SendMessage("SetExplosionPos", explosionPos, SendMessageOptions.DontRequireReceiver);
            hitObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
        }

        Destroy(gameObject, timeOut);
    }
}
