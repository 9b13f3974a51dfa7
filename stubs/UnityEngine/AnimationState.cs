// Stand-in for Unity's AnimationState (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    // One clip of an Animation and how it plays.
    public class AnimationState
    {
        public string name;
        public float speed = 1f;

        public AnimationState(string name) { this.name = name; }

        public AnimationState Copy()
        {
            AnimationState s = new AnimationState(name);
            s.speed = speed;
            return s;
        }
    }
}
