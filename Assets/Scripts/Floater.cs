using UnityEngine;

public class Floater : MonoBehaviour
{

    public float waterLevel;
    //  water surface y coordinate. 

    public float floatHeight;
    // desired floating height. 

    public Vector3 buoyancyCentreOffset;
    // the artificial buoyancy force can be shifted from the boat's center of gravity. 

    public float bounceDamp;
    //  how much should we dampen the bounce velocity when the boat hits the water surface from above 




    void FixedUpdate()
    {


        //  Calculate how submerged the object is and add appropriate
        //  force at the position of the floater empties. 
        Vector3 actionPoint = transform.position + transform.TransformDirection(buoyancyCentreOffset);
        // Equals 1 at waterLevel and 0 at floatHeight above it; floatHeight 2 with the point 1
        // above water gives 0.5.
        float forceFactor = 1f - ((actionPoint.y - waterLevel) / floatHeight);

        if (forceFactor > 0f)
        {
            // Rising velocity lowers the uplift and sinking raises it, damping the bob.
            Vector3 uplift = -Physics.gravity * (forceFactor - GetComponent<Rigidbody>().velocity.y * bounceDamp);

            GetComponent<Rigidbody>().AddForceAtPosition(uplift, actionPoint);
        }
    }
}
