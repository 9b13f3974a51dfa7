// Stand-in for NGUI's UISlider: keeps the value (0..1); nothing is drawn.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public float value = 1.0f;
}
