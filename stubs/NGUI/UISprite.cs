// Stand-in for NGUI's UISprite: keeps the sprite name; nothing is drawn.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public string spriteName = "";
}
