/*
 * Each frame it eases the player cannon's yaw toward the yaw of the PivotPoint child, and the
 * mounting object's pitch toward that pivot's pitch minus angleTweak.
 */
using UnityEngine;

public class PlayerPivot : MonoBehaviour {

    private Transform cannonPosition;
    private Transform cameraRotation;
    private GameObject barrelPosition;

    public GameObject player_temp;

    private GameObject player;

    private Quaternion target;
    private Quaternion barrelTarget;

    public float angleTweak = 20f;
    public float smooth = 2f;

    public float minYRotate;
    public float maxYRotate;
    public float midYRotate;

    public float minXRotate;
    public float maxXRotate;
    public float midXRotate;

    // Use this for initialization
    void Start() {
        // player_temp must be set in the inspector and must have a child named "PivotPoint".
        player = player_temp;
        cannonPosition = player.transform;
        cameraRotation = player.transform.Find("PivotPoint").transform;
        // Requires a scene object named "mounting".
        barrelPosition = GameObject.Find("mounting");
        Debug.Log(barrelPosition.name);
    }

    // Update is called once per frame
    void Update () {

        var cameraRotationTarget = cameraRotation.rotation.eulerAngles;

        // Only the yaw is taken over, so the cannon body turns flat.
        Quaternion target = Quaternion.Euler(0, cameraRotationTarget.y, 0);

        cannonPosition.localRotation = Quaternion.Slerp(cannonPosition.localRotation, target, Time.deltaTime * smooth);



        //barrel position
        Quaternion newTargetRot = Quaternion.Euler(cameraRotationTarget.x - angleTweak, 0, 0);
        // Slerp by deltaTime × smooth closes a share of the remaining angle each frame, about 3.3%
        // at 60 fps with smooth 2, so the motion eases out.
        barrelPosition.transform.localRotation = Quaternion.Slerp(barrelPosition.transform.localRotation, newTargetRot, Time.deltaTime * smooth);
    }
}
