// Stand-in for the Heyzap ads SDK's manager: logs what would happen; no ad is shown.
using UnityEngine;

public class HeyzapManager : MonoBehaviour
{
	public void ShowInterstitial ()
	{
		Debug.Log ("Heyzap: interstitial shown (stand-in, nothing shown)");
	}

	public void HideBanner ()
	{
		Debug.Log ("Heyzap: banner hidden (stand-in, nothing shown)");
	}
}
