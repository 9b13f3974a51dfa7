/*
 * Turns each new touch into an OnMouseDown message sent to whatever object a ray from this
 * object's camera hits.
 */
using UnityEngine;

public class OnTouchDown : MonoBehaviour {

    string ishit = "none";

    public void Update() {

        RaycastHit hit;
        hit = new RaycastHit();

        for (int i = 0; i < Input.touchCount; i++) {

            // Only touches in the Began phase count, so a finger that stays down triggers once.
            if (Input.GetTouch(i).phase == TouchPhase.Began) {

                Ray raycast = GetComponent<Camera>().ScreenPointToRay(Input.GetTouch(i).position);

                if (Physics.Raycast(raycast, out hit)) {
                    hit.transform.gameObject.SendMessage ("OnMouseDown");
                }
            }
        }
    }
}
