/*
 * Holds the SpawnPoint and its player. After the player object is replaced, ReGetPlayer fetches
 * the new one and gives its PlayerGun the SpawnPoint's mode and the current explosion damage.
 * Start must run first, because it sets spawnPoint.
 */
using UnityEngine;

public class GameButtonControl : MonoBehaviour {

    private GameObject player;
    private SpawnPoint spawnPoint;

    // Use this for initialization
    public void Start () {
        spawnPoint = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>();
        player = spawnPoint.GetPlayerObject();
    }

    public void ReGetPlayer () {
        player = spawnPoint.GetPlayerObject();

        PlayerGun gun = player.GetComponent<PlayerGun>();
        gun.SetMode(spawnPoint.GetMode());
        gun.SetDamage(Global.player_explosion_damage_current);
    }
}
