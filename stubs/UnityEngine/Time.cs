// Stand-in for Unity's Time (UnityEngine): plain engine for running the scripts without Unity.
namespace UnityEngine
{
    public static class Time
    {
        static double s_time;

        public static float time { get { return (float)s_time; } }
        // In FixedUpdate and physics callbacks deltaTime is fixedDeltaTime, as in Unity.
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static double exactTime { get { return s_time; } }
        internal static void Advance(float dt) { deltaTime = dt * timeScale; s_time += deltaTime; }
        internal static void Reset() { s_time = 0; deltaTime = 0f; timeScale = 1f; fixedDeltaTime = 0.02f; }
    }
}
