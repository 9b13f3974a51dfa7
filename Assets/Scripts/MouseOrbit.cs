/*
 * Aims the player's PivotPoint from the mouse, the keys and the on-screen pad. x is yaw and y is
 * pitch in degrees, and Restarted seeds both from the pivot's current rotation. Pad moves nudge
 * them by padSpeed per second. Update adds mouse and axis input unless the game is paused, clamps
 * both angles and writes the rotation to the pivot. SetInverse flips the vertical direction of
 * every input.
 */
using UnityEngine;

public class MouseOrbit : MonoBehaviour {

    public float xSpeed = 250.0f;
    public float ySpeed = 120.0f;
    public float keySpeed = 60.0f;
    public float padSpeed = 60.0f;

    public float yMinLimit = -30.0f;
    public float yMaxLimit = 20.0f;
    public float xMinLimit = -90.0f;
    public float xMaxLimit = 90.0f;

    private Transform pivot;

    private float x = 0.0f;
    private float y = 0.0f;
    private float startX = 0.0f;
    private bool inverse = false;

    // Use this for initialization
    public void Start () {
        Restarted();
    }

    public void Restarted () {
        pivot = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().GetPlayerObject().transform.Find("PivotPoint");

        Vector3 angles = pivot.rotation.eulerAngles;
        x = angles.y;
        // Euler angles come back in the range 0..360, so a pitch of 350 becomes -10 to fit the
        // signed limits.
        y = angles.x > 180.0f ? angles.x - 360.0f : angles.x;
        startX = x;
    }

    public void SetInverse (bool inv) {
        inverse = inv;
    }

    public void MoveLeft () {
        x -= padSpeed * Time.deltaTime;
    }

    public void MoveRight () {
        x += padSpeed * Time.deltaTime;
    }

    public void MoveUp () {
        y -= (inverse ? -1.0f : 1.0f) * padSpeed * Time.deltaTime;
    }

    public void MoveDown () {
        y += (inverse ? -1.0f : 1.0f) * padSpeed * Time.deltaTime;
    }

    // Update is called once per frame
    public void Update () {

        if (pivot == null) {
            return;
        }

        if (!Global.gamePause) {
            float invert = inverse ? -1.0f : 1.0f;

            x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
            y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f * invert;

            x += Input.GetAxis("Horizontal") * keySpeed * Time.deltaTime;
            y -= Input.GetAxis("Vertical") * keySpeed * Time.deltaTime * invert;
        }

        // Yaw is limited relative to where it started: with a starting yaw of 30 it stays within
        // -60..120, while pitch uses fixed limits.
        x = Mathf.Clamp(x, startX + xMinLimit, startX + xMaxLimit);
        y = Mathf.Clamp(y, yMinLimit, yMaxLimit);

        // the player turns after the pivot (PlayerPivot), so the pivot is set in world space every frame
        pivot.rotation = Quaternion.Euler(y, x, 0);
    }
}
