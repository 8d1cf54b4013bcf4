// Plain stand-in for the Unity engine (UnityEngine): AudioSource. No sound is made; the source keeps its
// settings. A looping clip plays from Play() until Stop(); the clips are blank placeholders with no length, so a
// one-shot is over as soon as the game clock moves on from the frame it was started in.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [System.NonSerialized] bool playing;
        [System.NonSerialized] float startedAt;

        public AudioClip clip { get; set; }
        public float volume { get => _volume; set => _volume = Mathf.Clamp01(value); }
        float _volume = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;

        public bool isPlaying
        {
            get
            {
                if (!playing || clip == null) return false;
                return loop || Time.time <= startedAt;
            }
        }

        public void Play()
        {
            playing = true;
            startedAt = Time.time;
        }

        public void Stop() { playing = false; }
    }
}
