// Stands in for MobileMovieTexture (the movie-to-texture player). Written from the project's calls: Path, Play,
// Stop, pause, isPlaying, onFinished. No video is decoded here: a movie that is played ends on the next frame
// that it is not paused (or after `length` seconds when a test sets it) and then calls onFinished.
using UnityEngine;

public class MobileMovieTexture : MonoBehaviour
{
    public delegate void OnFinished(MobileMovieTexture sender);

    public event OnFinished onFinished;

    public string m_path;
    public bool m_loop;
    /// <summary>Seconds a play lasts here (0: ends on the next frame).</summary>
    public float length;

    bool mPlaying;
    bool mPaused;
    float mPlayed;

    public string Path { get { return m_path; } set { m_path = value; } }
    public bool isPlaying { get { return mPlaying; } }
    public bool pause { get { return mPaused; } set { mPaused = value; } }

    public void Play()
    {
        mPlaying = true;
        mPaused = false;
        mPlayed = 0f;
    }

    public void Stop()
    {
        mPlaying = false;
        mPaused = false;
    }

    void Update()
    {
        if (!mPlaying || mPaused) return;
        mPlayed += Time.deltaTime;
        if (mPlayed < length) return;
        if (m_loop) { mPlayed = 0f; return; }
        mPlaying = false;
        if (onFinished != null) onFinished(this);
    }
}
