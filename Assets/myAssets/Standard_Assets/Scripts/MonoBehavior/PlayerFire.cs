/*
 * Turns Fire1 presses into a PlayerFire broadcast on the current player object, while the game is
 * not paused.
 */
using UnityEngine;

public class PlayerFire : MonoBehaviour
{
    private bool fireHeld;
    private float lastShot = -10.0f;

    private SpawnPoint spawnComp;

    public void Start()
    {
        spawnComp = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>();
    }

    public void Update()
    {

        if (!Global.gamePause)
        {
            if (Input.GetButton("Fire1"))
            {
                GameObject player = spawnComp.GetPlayerObject();
                // fireHeld makes each press fire once. It also needs SpawnPoint's CheckState to be
                // false and a player object to exist.
                if (!fireHeld && !spawnComp.CheckState() && player != null)
                {
                    player.BroadcastMessage("PlayerFire");
                    lastShot = Time.time;
                }
                fireHeld = true;
            }
            else
            {
                fireHeld = false;
            }
        }
    }
}
