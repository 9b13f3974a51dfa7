// Stand-in for Unity's Behaviour (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        // A disabled behaviour gets no Start/Update/FixedUpdate/LateUpdate/OnGUI (messages still reach it).
        public bool enabled { get; set; } = true;
    }
}
