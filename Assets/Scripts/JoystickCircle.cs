/*
 * Turns drags on the left half of the screen into MouseOrbit steps, while it is active and the
 * game is not paused. A moved touch whose frame delta passes threshold on an axis calls the
 * matching move. Each touch gives at most one horizontal and one vertical step per frame.
 */
using UnityEngine;

public class JoystickCircle : MonoBehaviour {

    public bool isActive;
    public float threshold = 2.0f;

    MouseOrbit mouseComp;

    // Use this for initialization
    public void Start () {
        mouseComp = GameObject.Find("Camera").GetComponent<MouseOrbit>();
    }

    // Update is called once per frame
    public void Update () {

        if (!isActive || Global.gamePause) {
            return;
        }

        for (int i = 0; i < Input.touchCount; i++) {
            Touch touch = Input.GetTouch(i);

            // the right half of the screen is the fire button's
            if (touch.phase != TouchPhase.Moved || touch.position.x > Screen.width * 0.5f) {
                continue;
            }

            // With threshold 2, a delta of (3,-1) calls only MoveRight, and (-5,4) calls MoveLeft
            // and MoveUp.
            if (touch.deltaPosition.x > threshold) {
                mouseComp.MoveRight();
            } else if (touch.deltaPosition.x < -threshold) {
                mouseComp.MoveLeft();
            }

            if (touch.deltaPosition.y > threshold) {
                mouseComp.MoveUp();
            } else if (touch.deltaPosition.y < -threshold) {
                mouseComp.MoveDown();
            }
        }
    }
}
