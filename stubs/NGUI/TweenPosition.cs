// Stand-in for NGUI's TweenPosition: Play moves the transform's localPosition at once to `to` (forward) or back to `from`.
using UnityEngine;

public class TweenPosition : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;

	// Stand-in's own (not NGUI's): which way it last played.
	public bool playedForward { get; private set; }

	public void Play ()
	{
		Play (true);
	}

	public void Play (bool forward)
	{
		playedForward = forward;
		transform.localPosition = forward ? to : from;
	}
}
