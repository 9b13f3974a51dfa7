/*
 * Forwards a click to receiver as a SendMessage call named by _function, with message as its
 * argument; nothing happens while receiver is unset.
 */
using UnityEngine;

public class ButtonPress : MonoBehaviour {

    public GameObject receiver;
    public string _function = "PressedButton";
    public string message;

    public void SetReceiver(GameObject go) {
        receiver = go;
    }

    // sent by NGUI when the button is clicked
    public void OnClick() {
        if (receiver != null) {
            receiver.SendMessage(_function, message, SendMessageOptions.DontRequireReceiver);
        }
    }
}
