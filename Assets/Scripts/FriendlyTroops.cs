/*
 * Runs four friendly soldiers. Every five seconds of unpaused time they detonate one random enemy
 * from those that entered their trigger, alternating the fire animation between the crouching
 * front pair and the standing rear pair.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FriendlyTroops : MonoBehaviour {
	private float timer = 5.0f;
	private bool frontFire = true;

	private ArrayList enemiesInRange;

	public GameObject trooperOne;
	public GameObject trooperTwo;
	public GameObject trooperThree;
	public GameObject trooperFour;
	// Use this for initialization
	private void Start () {

		trooperOne.GetComponent<Animation>().CrossFade("crouch-aim");
		trooperTwo.GetComponent<Animation>().CrossFade("crouch-aim");
		trooperThree.GetComponent<Animation>().CrossFade("stand");
		trooperFour.GetComponent<Animation>().CrossFade("stand");

		enemiesInRange = new ArrayList();

	}
	
	// Update is called once per frame
	private void Update () {

		  if(!Global.gamePause){

			timer -= Time.deltaTime;

			if (timer <= 0.0f) {

				if(enemiesInRange.Count > 0)
				{
					int index = Random.Range(0,enemiesInRange.Count);

					GameObject tmp = enemiesInRange[index] as GameObject;

					// A destroyed GameObject tests as false in Unity, so dead entries are removed
					// only when picked, and that tick still plays the fire animation without
					// hitting anything.
					if(tmp){
						tmp.BroadcastMessage("Detonate");
					}else{
						enemiesInRange.Remove(tmp);
					}

					if(frontFire){
						trooperOne.GetComponent<Animation>().CrossFade("crouch-fire");
						trooperTwo.GetComponent<Animation>().CrossFade("crouch-fire");
					}else{
						trooperThree.GetComponent<Animation>().CrossFade("stand-fire");
						trooperFour.GetComponent<Animation>().CrossFade("stand-fire");

					}

					frontFire = !frontFire;
				}

				// The timer resets even when no enemy is in range, so a newly arrived enemy can
				// wait up to five seconds.
				timer = 5.0f;
			}
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		// Only objects with this exact clone name are tracked, and an object that enters twice is
		// added twice, which raises its chance of being picked.
		if(other.name == "new_mobile_infantary(Clone)")
		{
			enemiesInRange.Add(other.gameObject);

		}
	}
}
