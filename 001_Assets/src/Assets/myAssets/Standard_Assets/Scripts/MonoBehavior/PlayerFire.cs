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

    public PlayerFire()
    {

    }

    public void Update()
    {

        if (!Global.gamePause)
        {

        }
    }
}
