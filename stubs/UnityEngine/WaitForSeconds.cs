// Stand-in for Unity's WaitForSeconds (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    // A coroutine yielding it goes on after this many seconds of game time (Time.time), at the earliest next frame.
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
