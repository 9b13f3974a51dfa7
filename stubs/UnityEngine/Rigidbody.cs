// Stand-in for Unity's Rigidbody (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    // Moves by its velocity each physics step and falls with Physics.gravity when useGravity and not kinematic.
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;   // radians per second, at most 7 as Unity's default maxAngularVelocity
        public bool useGravity = true;
        public bool isKinematic;
        public float mass = 1f;
        Vector3 acceleration, angularAcceleration;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        public void AddForce(Vector3 force) { acceleration += force / mass; }
        public void AddRelativeForce(Vector3 force) { AddForce(transform.TransformDirection(force)); }

        // The force at a point also turns the body (torque about its position, inertia taken as the mass).
        public void AddForceAtPosition(Vector3 force, Vector3 position)
        {
            AddForce(force);
            angularAcceleration += Vector3.Cross(position - transform.position, force) / mass;
        }

        internal void Integrate(float h)
        {
            if (isKinematic) { acceleration = angularAcceleration = Vector3.zero; return; }
            if (useGravity) velocity += Physics.gravity * h;
            velocity += acceleration * h;
            angularVelocity += angularAcceleration * h;
            acceleration = angularAcceleration = Vector3.zero;
            if (angularVelocity.magnitude > 7f) angularVelocity = angularVelocity.normalized * 7f;
            Transform t = transform;
            t.position += velocity * h;
            float w = angularVelocity.magnitude;
            if (w > 1e-6f) t.rotation = Quaternion.AngleAxis(w * h * Mathf.Rad2Deg, angularVelocity / w) * t.rotation;
        }
    }
}
