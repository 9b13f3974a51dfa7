// Stand-in for Unity's Camera (UnityEngine): plain engine for running the scripts without Unity. Nothing is drawn.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // Vertical, in degrees.
        public float fieldOfView = 60f;

        // From the camera's position through a screen point (pixels, origin bottom left) of a perspective view.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            float aspect = Screen.height > 0 ? (float)Screen.width / Screen.height : 1f;
            float sx = Screen.width > 0 ? 2f * position.x / Screen.width - 1f : 0f;
            float sy = Screen.height > 0 ? 2f * position.y / Screen.height - 1f : 0f;
            Vector3 local = new Vector3(sx * tan * aspect, sy * tan, 1f);
            // Starts at the camera, not on the near clip plane as in Unity.
            return new Ray(transform.position, (transform.rotation * local).normalized);
        }
    }
}
