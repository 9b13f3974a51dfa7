/*
 * Drives the cannon push animation and wheel sound from how the object's yaw changes between
 * frames. A falling Y angle plays the clip forward, a rising one plays it backward, and a larger
 * change plays it faster. A change within 0.05 degrees stops the clip and the sound.
 */
using UnityEngine;

public class PlayerAnim : MonoBehaviour
{
    private float previousYRotation;

    public AudioClip wheels;
    public AudioSource audioSrc;

    private bool isSndPlaying;

    /// <summary>
    /// Awake crossfades and plays the clip, and Start stops it, so the clip starts out idle.
    /// </summary>
    public void Awake() {
        GetComponent<Animation>().CrossFade("cannonpush"); //FORWARD ANIM
        GetComponent<Animation>().Play();
    }

    public void Start() {
        GetComponent<Animation>().Stop();

    }

    public void Update()
    {
        Vector3 tempCurrentRot = transform.rotation.eulerAngles;

        if (tempCurrentRot.y < previousYRotation - 0.05f)
        {
            // isSndPlaying makes the wheel clip start only once per spell of movement, until the
            // stationary branch clears it.
            if(!isSndPlaying){
                audioSrc.PlayOneShot(wheels);
                isSndPlaying = true;
            }
            GetComponent<Animation>().CrossFade("cannonpush"); //FORWARD ANIM

            // More than 3 degrees of change in one frame selects speed 6 instead of 2. A wrap from
            // 1 to 359 degrees counts as a 358-degree rise and selects speed -6.
            if (Mathf.Abs(tempCurrentRot.y - previousYRotation) > 3)
            {
                GetComponent<Animation>()["cannonpush"].speed = 6;
            }
            else
            {
                GetComponent<Animation>()["cannonpush"].speed = 2;
            }
        }
        else if (tempCurrentRot.y > previousYRotation + 0.05f)
        {
            if (!isSndPlaying)
            {
                audioSrc.PlayOneShot(wheels);
                isSndPlaying = true;
            }
            GetComponent<Animation>().CrossFade("cannonpush");

            if (Mathf.Abs(tempCurrentRot.y - previousYRotation) > 3)
            {

                GetComponent<Animation>()["cannonpush"].speed = -6;
            }
            else
            {
                GetComponent<Animation>()["cannonpush"].speed = -2;
            }
        }
        else {
            GetComponent<Animation>()["cannonpush"].speed = 0;
            isSndPlaying = false;

            audioSrc.Stop();
        }

        // The current angle is saved for the next frame's comparison.
        previousYRotation = tempCurrentRot.y;
    }
}
