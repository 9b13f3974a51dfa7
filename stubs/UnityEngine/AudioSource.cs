// Stand-in for Unity's AudioSource (UnityEngine): plain engine for running the scripts without Unity.
// State only: nothing is heard.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float pitch = 1f;
        public bool loop;

        // From Play or PlayOneShot until Stop (clips have no length here).
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// Ignores the clip, unlike Unity, which plays it once.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { isPlaying = true; }
    }
}
