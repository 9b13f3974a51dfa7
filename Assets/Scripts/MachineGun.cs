/*
 * Hits the player without a projectile. Once reloadTime seconds have passed since the last shot,
 * Fire applies the accumulated damage to the player's PlayerDamageReceiver. Damage starts at zero
 * and grows only through IncreaseDamage.
 */
using UnityEngine;
using System.Collections;

public class MachineGun : MonoBehaviour
{
    private float damage = 0.0f;
    private float reloadTime = 1.0f;
    /// <summary>
    /// Starting at -10 lets the first Fire through at once when reloadTime is at most 10 seconds.
    /// </summary>
    private float lastShot = -10.0f;

    public void IncreaseDamage(float dmg)
    {
        damage += dmg;
    }

    public void SetROF(float rof)
    {
        reloadTime = rof;
    }

    public void Fire()
    {
        if (Time.time < reloadTime + lastShot)
            return;

        GameObject player = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().GetPlayerObject();
        if (player == null)
            return;

        // The clock restarts only when a player exists, so a shot skipped for lack of a player
        // does not count.
        lastShot = Time.time;

        PlayerDamageReceiver receiver = player.GetComponent<PlayerDamageReceiver>();
        if (receiver != null)
        {
            receiver.ApplyDamage(damage);
        }
    }
}
