// Stand-ins for particles and animation: ParticleSystem and Animation. Plain components that keep the
// values set on them and draw nothing (isPlaying follows Play, Pause and Stop).
namespace UnityEngine
{
    public enum WrapMode { Once = 1, Loop = 2 }

    public class ParticleSystem : Component
    {
        public float duration = 5f;
        public float emissionRate = 10f;
        public bool loop = true;
        public float startDelay;
        public float startLifetime = 5f;
        public float startRotation;
        public float startSize = 1f;
        public float startSpeed = 5f;
        bool playing;
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; }
        public void Pause() { playing = false; }
        public void Stop() { playing = false; }
    }

    public class Animation : Behaviour
    {
        public WrapMode wrapMode;
        public bool Play() { return true; }
    }
}
