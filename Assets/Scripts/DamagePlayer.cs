/*
 * Hurts the player when cavalry objects enter this object's trigger. Start caches the player's
 * PlayerDamageReceiver through the SpawnPoint object. OnTriggerEnter then checks the entering
 * object's name and applies Global.cavalry_current_damage.
 */
using UnityEngine;

public class DamagePlayer : MonoBehaviour
{
	private PlayerDamageReceiver playerDamageReceiver;

    // Use this for initialization
    public void Start ()
    {
		// Runs only once, so if no player exists yet the receiver stays null and no damage is ever
		// applied.
		GameObject player = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().GetPlayerObject();

		if(player != null){
			playerDamageReceiver = player.GetComponent<PlayerDamageReceiver>();
		}


    }

    // Update is called once per frame
    public void Update ()
    {


    }


    public void OnTriggerEnter(Collider collider)
    {
		string collName = collider.gameObject.name;

		// Unity appends "(Clone)" to instantiated objects, so only spawned copies of these ten
		// prefabs match.
		if(collName == "cavalry_lead_with_rider(Clone)" || collName == "cavalry_with_rider(Clone)"
			|| collName == "union_cavalry_lead_mounted(Clone)"|| collName == "union_cavalry_mounted(Clone)" || collName == "confed_cavalry_lead_mounted(Clone)" || collName == "confed_cavalry_mounted(Clone)"
		   ||collName == "union_cavalry_lead_mounted_mobile(Clone)"|| collName == "union_cavalry_mounted_mobile(Clone)" || collName == "confed_cavalry_lead_mounted_mobile(Clone)" || collName == "confed_cavalry_mounted_mobile(Clone)")

		{
		Debug.Log("CavHit: " + collName);
			if(playerDamageReceiver != null){
			playerDamageReceiver.ApplyDamage(Global.cavalry_current_damage);
			}
		}
    }
}
