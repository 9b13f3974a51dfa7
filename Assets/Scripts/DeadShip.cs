using UnityEngine;

public class DeadShip : MonoBehaviour {

	public int destroyTime;

	// Use this for initialization
	public void Awake () {

		Destroy(gameObject,destroyTime);
	
	}

}
