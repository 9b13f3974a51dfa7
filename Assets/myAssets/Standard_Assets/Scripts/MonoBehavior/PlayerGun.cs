/*
 * Fires cannonballs on PlayerFire. Each shot spawns a projectile with the set damage, adds smoke
 * and sound, and sets its speed from the barrel's pitch. In normal mode shots use up the shared
 * ammo and trigger surrender at zero; in infinite mode only the rate limit applies.
 */
using UnityEngine;

public class PlayerGun : MonoBehaviour
{
    public Rigidbody projectile;
    public float initialSpeed = 20.0f;
    public int trajectory = 4;
    private float reloadTime = 1.0f;
    public int angleTweak = 100;

    private GameObject gun;
    private Transform barrel;
    private Transform playerCamera;

    private bool infiniteAmmo = false;

    public GameObject fireEffect;
    private GameObject player;

    public AudioClip cannonFire;
    public AudioSource audioSrc;

    float damage;

    private float lastShot = -10.0f;

    public void Start()
    {
        // Requires scene objects named "SpawnPoint", "Camera", "mounting" and "gun".
        player = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().GetPlayerObject();
        playerCamera = GameObject.Find("Camera").transform;
        barrel = GameObject.Find("mounting").transform;
        gun = GameObject.Find("gun");
    }

    /// <summary>
    /// Mode 1 turns infinite ammo on and mode 0 turns it off. Any other value leaves it unchanged.
    /// </summary>
    public void SetMode(int mode){

        if(mode == 1){
            infiniteAmmo = true;
        }
        else if(mode == 0){
            infiniteAmmo = false;
        }
    }

    public void SetDamage(float dmg){
        damage = dmg;
    }

    public void ROF(float rof){
        reloadTime = rof;
    }

    public void PlayerFire()
    {
        int vertSpeed = 0;

        Rigidbody clone = null;

        if(!infiniteAmmo){
            {
                // A shot needs more than Global.player_ROF_current seconds since lastShot and ammo
                // left. lastShot starts at -10, so the first shot passes.
                if (Time.time > Global.player_ROF_current + lastShot && Global.player_ammo_amount > 0)
                {
                    Global.ballsFired++;
                    clone = Instantiate(projectile, gun.transform.position, transform.rotation);

                    // Passes on the damage from SetDamage, which is 0 if SetDamage was never
                    // called.
                    clone.GetComponent<CannonBall>().SetDamage(damage);

                    GameObject tempSmoke = Instantiate(fireEffect, gun.transform.position, barrel.rotation);
                    Destroy(tempSmoke, 3);

                    // Uses the quaternion x component, not degrees. A pitch giving x = -0.1 yields
                    // 0.1 × 100 = 10 upward, truncated to an int.
                    vertSpeed = (int)(-barrel.localRotation.x * angleTweak);
                    // The local launch vector is turned into world space with this object's
                    // rotation.
                    clone.velocity = transform.TransformDirection(new Vector3(0, vertSpeed, initialSpeed));

                    audioSrc.PlayOneShot(cannonFire);

                    // Stops the ball from hitting the collider on this object's root.
                    Physics.IgnoreCollision(clone.GetComponent<Collider>(), transform.root.GetComponent<Collider>());

                    lastShot = Time.time;
                    Global.player_ammo_amount -= 1;
                }
                // This check runs on every call in normal mode, including calls the rate limit
                // blocked.
                if (Global.player_ammo_amount <= 0)
                {
                    GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().Surrender();
                }
            }
        }
        else if(infiniteAmmo){
            Debug.Log("using inf ammo");
            if (Time.time > Global.player_ROF_current + lastShot)
            {
                clone = Instantiate(projectile, gun.transform.position, transform.rotation);

                clone.GetComponent<CannonBall>().SetDamage(damage);

                GameObject tempSmoke = Instantiate(fireEffect, gun.transform.position, barrel.rotation);
                Destroy(tempSmoke, 3);


                vertSpeed = (int)(-barrel.localRotation.x * angleTweak);
                clone.velocity = transform.TransformDirection(new Vector3(0, vertSpeed, initialSpeed));

                audioSrc.PlayOneShot(cannonFire);

                Physics.IgnoreCollision(clone.GetComponent<Collider>(), transform.root.GetComponent<Collider>());


                lastShot = Time.time;
            }
        }
    }
}
