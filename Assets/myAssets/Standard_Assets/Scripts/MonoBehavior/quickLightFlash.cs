using UnityEngine;
using System.Collections;

public class quickLightFlash : MonoBehaviour {

    public float timer = 0.1f;

    // Use this for initialization
    public IEnumerator Start () 
    {
       
        yield return new WaitForSeconds(timer);
        // Flips the Light once, timer seconds after start. It never flips back.
        GetComponent<Light>().enabled = (GetComponent<Light>().enabled == false);
       
		
		
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
