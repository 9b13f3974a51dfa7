/*
 * An on-screen arrow pad button. While a touch is over its GUITexture it shows the highlight
 * texture and calls the MouseOrbit move that matches type. Otherwise it shows the normal texture.
 */
using UnityEngine;

public class PadArrow : MonoBehaviour {

    private GUITexture guiTex;
    public Texture2D guiTexNorm, guiTexHighlight;
    public string type;
    MouseOrbit mouseComp;

    // Use this for initialization
    public void Start () {

        // Requires an object named "Camera" that carries a MouseOrbit component.
        mouseComp = GameObject.Find ("Camera").GetComponent<MouseOrbit>();
        guiTex = GetComponent<GUITexture>();
    }
	
	// Update is called once per frame
	public void Update () {

        // The texture is set for each touch in turn, so when there are several touches the last
        // one checked decides the highlight.
        foreach (Touch touch in Input.touches) {

            if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled) {

                if (guiTex.HitTest(touch.position)) {

                    guiTex.texture = guiTexHighlight;

                    // A type other than these four strings still highlights but moves nothing.
                    switch (type) {

                        case "left":
                            mouseComp.MoveLeft();
                            break;

                        case "right":
                            mouseComp.MoveRight();
                            break;

                        case "up":
                            mouseComp.MoveUp();
                            break;

                        case "down":
                           mouseComp.MoveDown();
                            break;
                    }
                }
                else {
                    guiTex.texture = guiTexNorm;
                }

            } else {
                // An ended or cancelled touch resets the button to its normal look.
                guiTex.texture = guiTexNorm;
            }
        }
	}
}
