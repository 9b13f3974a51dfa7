// Stand-in for Unity's TouchPhase (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
}
