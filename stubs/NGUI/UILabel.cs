// Stand-in for NGUI's UILabel: keeps the text; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}
