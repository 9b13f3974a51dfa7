// Stand-in for Unity's AnimationState and WrapMode (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

    // One clip of an Animation and how it plays.
    public class AnimationState
    {
        public string name;
        public float speed = 1f;
        public WrapMode wrapMode = WrapMode.Default;

        public AnimationState(string name) { this.name = name; }

        public AnimationState Copy()
        {
            AnimationState s = new AnimationState(name);
            s.speed = speed;
            s.wrapMode = wrapMode;
            return s;
        }
    }
}
