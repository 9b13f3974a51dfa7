/*
 * Grows and shrinks the object's X and Y scale while pulsing is on. Pulse starts the effect, and
 * StopPulse ends it and resets the scale to 1.
 */
using UnityEngine;

public class PulseAnim : MonoBehaviour {

    private float temp;
    private bool isPulsing;

    // Use this for initialization
    void Start () {
	
	}
	
    public void Pulse(){
        isPulsing = true;
    }

    public void StopPulse(){
        isPulsing = false;
        transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }

	// Update is called once per frame
	void Update () {
        if(isPulsing){

            // PingPong of Time.time / 6 swings between 0 and 0.15, so the scale runs from 1 to
            // 1.15; at Time.time 0.6 it gives 0.1 and a scale of 1.1.
            temp = Mathf.PingPong(Time.time / 6, 0.15f) + 1;
            transform.localScale = new Vector3(temp, temp, 1);
        }
	}
}
