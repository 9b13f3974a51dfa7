/*
 * Sizes an on-screen fire button to the screen width. When a touch begins on it, the button
 * broadcasts "PlayerFire" to the player object. Firing also needs fireHeld to be false and
 * SpawnPoint.CheckState to return false.
 */
using UnityEngine;

public class FireButton : MonoBehaviour
{
	GUITexture gui;
	private SpawnPoint spawnPoint;

	private bool fireHeld = false;

	// Use this for initialization
	public void Start ()
	{
		gui = GetComponent<GUITexture> ();

		// Width bands: below 400 gives a 60 pixel button, 400 to 480 gives 75, up to 900 gives
		// 100, up to 1500 gives 120, and wider gives 180. The two smallest bands keep the existing
		// x offset.
		if (Screen.width < 400) {
			Rect fireSize = gui.pixelInset;
			fireSize.width = 60;			
			fireSize.height = 60;
			fireSize.y = -25;
			gui.pixelInset = fireSize;
		}
		else if(Screen.width >= 400 && Screen.width <= 480){
			Rect fireSize = gui.pixelInset;
			fireSize.width = 75;			
			fireSize.height = 75;
			fireSize.y = -30;
			gui.pixelInset = fireSize;
		}else if(Screen.width > 480 && Screen.width <= 900){
			Rect fireSize = gui.pixelInset;
			fireSize.width = 100;			
			fireSize.height = 100;
			fireSize.x = -50;
			fireSize.y = -50;
			gui.pixelInset = fireSize;
		}
		else if(Screen.width > 900 && Screen.width <= 1500){
			Rect fireSize = gui.pixelInset;
			fireSize.width = 120;			
			fireSize.height = 120;
			fireSize.x =- 60;
			fireSize.y = -70;
			gui.pixelInset = fireSize;
		}else{
			Rect fireSize = gui.pixelInset;
			fireSize.width = 180;			
			fireSize.height = 180;
			fireSize.x =- 60;
			fireSize.y = -70;
			gui.pixelInset = fireSize;
		}

		spawnPoint = GameObject.Find ("SpawnPoint").GetComponent<SpawnPoint> ();
	}

	// Update is called once per frame
	public void Update ()
	{

		if (Input.touchCount > 0) {

			for (int i = 0; i < Input.touchCount; i++) {
				Touch touch = Input.GetTouch (i);

				// Check if finger is over a button
				if (touch.phase == TouchPhase.Began && gui.HitTest (touch.position)) {
					// A new press on the button fires at most once and ends this frame's scan. Any
					// other touch checked before it clears fireHeld, and with no touches the flag
					// keeps its value.
					if (!fireHeld && !spawnPoint.CheckState ()) {
						spawnPoint.GetPlayerObject ().BroadcastMessage ("PlayerFire");
						fireHeld = true;
					}



					return;
				}
				fireHeld = false;
			}
		}
	}
}
