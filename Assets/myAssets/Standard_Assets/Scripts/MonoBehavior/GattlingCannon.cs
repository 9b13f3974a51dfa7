/*
 * Aims a gatling barrel from mouse and axis input, fires spread bullets while Fire1 is held, and
 * spins the barrel animation up and down. Each frame the yaw and pitch targets are built up from
 * input and clamped. The barrel's local rotation is slerped toward them and clamped again in euler
 * form. When the barrel sits at either yaw edge, the whole object turns slowly that way.
 * ClampAngle2 handles angles that wrap at 360.
 */
using UnityEngine;

public class GattlingCannon : MonoBehaviour {
    public AudioClip spinUp;
    public AudioClip spinDown;
    public GameObject gatSound;

    public GameObject bullet;
    public Transform bulletSpawnPos;
    public GameObject camObject;

    public float xSpeed = 250f;
    public float ySpeed = 120f;

    public int yMinLimit = -20;
    public int yMaxLimit = 80;

    public int xMinLimit = -20;
    public int xMaxLimit = 80;

    private float angleTweak = 20f;
    public float heightOffset = 2f;

    public float distance = 5f;
    public float smoothBarrel = 2f;
    public float smoothCannon = 2f;

    public GameObject gattlingBarrel;

    private float x = 0.0f;
    private float y = 0.0f;
    public bool isInvert = false;

    private Animation barrelAnim;
    private AudioSource audSrc;

    /// <summary>
    /// Countdown in seconds until the next shot. It is reduced every frame and reset to 0.1 after
    /// each shot, giving about ten shots a second while the button is held.
    /// </summary>
    float fireRate = 0.1f;

    // Use this for initialization
    void Start() {

        // This frame-rate target applies to the whole application, not just to this object.
        Application.targetFrameRate = 120;
        audSrc = GetComponent<AudioSource>();

        barrelAnim = GetComponentInChildren<Animation>();
        // At speed 0 the barrel clip stays frozen until Fire1 eases it up.
        barrelAnim["GatFire"].speed = 0;
    }

    // Update is called once per frame
    void Update() {

        // The countdown keeps running while the button is up, so the first press after a pause
        // fires at once.
        fireRate -= Time.deltaTime;

        if(Input.GetButton("Fire1") && fireRate < 0){

            GameObject temp = Instantiate(bullet, bulletSpawnPos.position, Quaternion.identity);
            GameObject tempSound = Instantiate(gatSound, transform.position, Quaternion.identity);

            // Each bullet is tilted by a random amount between -3 and 3 degrees in pitch and yaw
            // from the spawn point's rotation.
            Vector3 spreadOne = new Vector3 (bulletSpawnPos.rotation.eulerAngles.x + Random.Range(-3f, 3f), bulletSpawnPos.rotation.eulerAngles.y + Random.Range(-3f, 3f), bulletSpawnPos.rotation.eulerAngles.z);

            temp.transform.rotation = Quaternion.Euler(spreadOne);

            Rigidbody tempRB = temp.GetComponent<Rigidbody>();

            // The force is applied along the bullet's own z axis, so it follows the spread
            // rotation set just above.
            tempRB.AddRelativeForce(new Vector3(0, 0, 4000));
            fireRate = 0.1f;
        }

        if(Input.GetButton("Fire1")){
            // Lerping by deltaTime each frame eases the spin toward 4 while firing, and toward 0
            // below once the button is released.
            barrelAnim["GatFire"].speed = Mathf.Lerp(barrelAnim["GatFire"].speed, 4f, Time.deltaTime);
        }
        else{
            barrelAnim["GatFire"].speed = Mathf.Lerp(barrelAnim["GatFire"].speed, 0f, Time.deltaTime);
        }

        // Mouse input moves the angle at twice the rate of keyboard or stick axes (0.02 against
        // 0.01).
        x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
        x += Input.GetAxis("Horizontal") * xSpeed * 0.01f;


        if (!isInvert)
        {
            y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
            y -= Input.GetAxis("Vertical") * ySpeed * 0.01f;
        }
        else
        {
            y += Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
            y += Input.GetAxis("Vertical") * ySpeed * 0.01f;
        }

        y = ClampAngle(y, yMinLimit, yMaxLimit);
        // ClampAngle2 returns negatives in 0..360 form. For example, -10 is stored as 350, and the
        // next call maps 350 back to -10 before clamping, so x stays within ±25 degrees.
        x = ClampAngle2(x, -25, 25);

        // angleTweak is subtracted so the barrel's rest pitch sits 20 degrees above the input
        // pitch.
        Quaternion rotation = Quaternion.Euler(y - angleTweak, x, 0);
        Quaternion barrelRotation = Quaternion.Slerp(gattlingBarrel.transform.localRotation, rotation, Time.deltaTime * smoothBarrel);

        // eulerAngles come back in the 0..360 range, so a yaw of -25 reads as 335 here and after
        // the clamp.
        Vector3 clamp = barrelRotation.eulerAngles;
        clamp.y = ClampAngle2(clamp.y, -25, 25);
        clamp.x = ClampAngle2(clamp.x, -20, 20);

        gattlingBarrel.transform.localRotation = Quaternion.Euler(clamp);

        // A window of 334 to 336 catches the barrel pinned at -25 yaw (335), and 24 to 26 catches
        // it at +25. The base then turns 10 degrees a second in that direction.
        if(clamp.y > 334 && clamp.y < 336){
            transform.Rotate(new Vector3(0, -10 * Time.deltaTime, 0));
        }
        else if(clamp.y > 24 && clamp.y < 26){
            transform.Rotate(new Vector3(0, 10 * Time.deltaTime, 0));
        }

    }

    static float ClampAngle(float angle, float min, float max)
    {
        return Mathf.Clamp(angle, min, max);
    }

    /// <summary>
    /// Clamps an angle that may be given in 0..360 form. Angles below 90 or above 270 are first
    /// mapped into -180..180, together with any limit above 180. Example with min -25 and max 25:
    /// 350 becomes -10, stays -10 after the clamp, and returns as 350. Angles from 90 to 270 skip
    /// the mapping, so 200 clamps to 25.
    /// </summary>
    static float ClampAngle2(float angle, float min, float max)
    {
        if (angle < 90 || angle > 270) {      // if angle in the critic region...
            if (angle > 180) angle -= 360;  // convert all angles to -180..+180
            if (max > 180) max -= 360;
            if (min > 180) min -= 360;
        }
        angle = Mathf.Clamp(angle, min, max);
        if (angle < 0) angle += 360;  // if angle negative, convert to 0..360

        return angle;
    }
}
