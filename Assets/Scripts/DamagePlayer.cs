using UnityEngine;

public class DamagePlayer : MonoBehaviour
{
	private PlayerDamageReceiver MPC;

    // Use this for initialization
    public void Start ()
    {
		GameObject box = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().GetPlayerObject();

		if(box != null){
			MPC = box.GetComponent<PlayerDamageReceiver>();
		}


    }

    // Update is called once per frame
    public void Update ()
    {


    }


    public void OnTriggerEnter(Collider collider)
    {
		string collName = collider.gameObject.name;

		if(collName == "cavalry_lead_with_rider(Clone)" || collName == "cavalry_with_rider(Clone)"
			|| collName == "union_cavalry_lead_mounted(Clone)"|| collName == "union_cavalry_mounted(Clone)" || collName == "confed_cavalry_lead_mounted(Clone)" || collName == "confed_cavalry_mounted(Clone)"
		   ||collName == "union_cavalry_lead_mounted_mobile(Clone)"|| collName == "union_cavalry_mounted_mobile(Clone)" || collName == "confed_cavalry_lead_mounted_mobile(Clone)" || collName == "confed_cavalry_mounted_mobile(Clone)")

		{
		Debug.Log("CavHit: " + collName);
			if(MPC != null){
			MPC.ApplyDamage(Global.cavalry_current_damage);
			}
		}
    }
}
