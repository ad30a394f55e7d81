// Stand-in for Unity's AudioSource. plain: holds the values set on it, does nothing else (no sound):
// Play() makes isPlaying true for the clip's length (in unscaled time; always, when looping).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool loop;
        public bool playOnAwake = true;
        bool m_playing;
        float m_startedAt;

        public bool isPlaying
        {
            get
            {
                if (!m_playing || clip == null) return false;
                return loop || Time.realtimeSinceStartup - m_startedAt < clip.length;
            }
        }
        public void Play() { m_playing = true; m_startedAt = Time.realtimeSinceStartup; }
        public void Stop() { m_playing = false; }
        public void PlayOneShot(AudioClip c) { }
    }
}
