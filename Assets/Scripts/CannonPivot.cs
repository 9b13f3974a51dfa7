/*
 * Keeps this object behind the player's PivotPoint. Each LateUpdate places it at the pivot plus
 * offset, turned by the pivot's rotation, and copies that rotation. With the default offset and an
 * unrotated pivot, it sits 2 up and 6 back. Restarted finds the pivot again after the player
 * changes.
 */
using UnityEngine;

public class CannonPivot : MonoBehaviour {

    public Vector3 offset = new Vector3(0.0f, 2.0f, -6.0f);

    private Transform pivot;

    // Use this for initialization
    public void Start () {
        Restarted();
    }

    public void Restarted () {
        pivot = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().GetPlayerObject().transform.Find("PivotPoint");
    }

    public void LateUpdate () {

        if (pivot == null) {
            return;
        }

        transform.position = pivot.position + pivot.rotation * offset;
        transform.rotation = pivot.rotation;
    }
}
