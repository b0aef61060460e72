// Stand-ins for audio: AudioSource and AudioListener. Plain components that keep the values set on
// them and play nothing (isPlaying follows Play, Pause and Stop).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool loop;
        public bool playOnAwake = true;
        bool playing;
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = clip != null; }
        public void Pause() { playing = false; }
        public void Stop() { playing = false; }
    }

    public class AudioListener : Behaviour
    {
    }
}
