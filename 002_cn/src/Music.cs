/*
 * Plays sound effects and background music through two AudioSources. They are created lazily on
 * the AudioListener's GameObject and kept in a hashtable by name. FadeInBGMusic records the new
 * track name, increments a play id and fades the current track out with iTween. A coroutine then
 * waits out that fade before starting the new clip and fading its volume up from zero. After a
 * fade-out, the old clip is released through PrefabMgr, and the source is stopped only if a stop
 * was requested and no newer track has been requested since.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Music : MonoBehaviour {
        public Music()
        {
        }

        //Audio名字常量  非业务数据分离
        private const string SourcesName_Sound = "SoundSourcesName";
        /// <summary>
        /// Both constants are only keys into _audioSources, each selecting its own AudioSource.
        /// </summary>
        private const string SourcesName_Music = "MusicSourcesName";

        //背景音乐淡入淡出时间
        private const float _bgMusicFadeDefaultTime = 2.5f;

        //音乐
        private static Music _music = null;

        //AudioSource
        private Hashtable _audioSources = new Hashtable();

        //AudioListener
        private AudioListener _mListener;

        //当前背景音乐
        private string _bgMusicName = string.Empty;

        //机器音量 init之后才有值
        private float _machineVolume;

        //最近一次淡出所用时间
        private float _bgMusicFadeOutTime = _bgMusicFadeDefaultTime;

        //背景音乐播放序号 每次请求淡入新背景音乐时递增
        private int _bgMusicPlayId = 0;

        //父物体挂载该脚本的名称 必须有预设的背景脚本名字
        public static Music getInit()
        {
            // The first call caches the Music component of GameTools.GetMain(); later calls return
            // that cached reference.
            if (_music == null)
            {
                _music = GameTools.GetMain().GetComponent<Music>();
            }
            return _music;
        }


        void Start()
        {
            // _machineVolume stays 0 until Start runs, so a fade-in before then would play at zero
            // volume.
            _machineVolume = getAudioSource(SourcesName_Music).volume;
        }


        //静音状态
        public void Mute()
        {
            // A missing key makes PlayerPrefs.GetInt return 0, which unmutes; any non-zero value
            // mutes both sources.
            int mutestatus = PlayerPrefs.GetInt(LocalData.Instance().Status);
            if (mutestatus == 0)
            {
                getAudioSource(SourcesName_Sound).mute = false;
                getAudioSource(SourcesName_Music).mute = false;
            }
            else
            {
                getAudioSource(SourcesName_Sound).mute = true;
                getAudioSource(SourcesName_Music).mute = true;
            }
        }


        /// <summary>
        /// 当退出该场景的时候停止音乐
        /// </summary>
        public void StopAudio()
        {
            //使其能够再次播放背景音乐
            _bgMusicName = string.Empty;
            // Clearing the name first keeps IsPlayBGMusic from skipping a later FadeInBGMusic with
            // the same track.
            FadeOutBGMusic(_bgMusicFadeDefaultTime);
        }

        /// <summary>
        /// 音乐暂停
        /// </summary>
        public void PauseAudio()
        {
            getAudioSource(SourcesName_Music).Pause();
        }

        /// <summary>
        /// 重新进入音乐
        /// </summary>
        public void PlayAudio()
        {
            getAudioSource(SourcesName_Music).Play();
        }


        /// <summary>
        /// 播放某个音效
        /// </summary>
        /// <param name="name">音乐名字</param>
        public AudioSource PlaySound(string name)
        {
            // All effects share one source, so a new effect replaces the clip of one still
            // playing.
            AudioSource aus = getAudioSource(SourcesName_Sound);

            //这样能提高效率
            AudioClip ac = PrefabMgr.Instance().GetAudioClip(name);
            // Returns null when the clip cannot be found, so callers must check the result before
            // using it.
            if (ac == null)
            {
                GDebug.Log4(string.Format("音效{0} 未找到",name));
                return null;
            }
            aus.clip = ac;
            aus.Play();
            return aus;
        }

        /// <summary>
        /// 背景音乐是否播放了
        /// </summary>
        /// <returns><c>true</c>, if BG music was ised, <c>false</c> otherwise.</returns>
        public bool IsPlayBGMusic(string name)
        {
            return (_bgMusicName == name);
        }

        /// <summary>
        /// 淡入背景音乐
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="time">Time.</param>
        /// <param name="outTime">Out time.</param>
        /// <param name="isLoop">If set to <c>true</c> is loop.</param>
        public AudioSource FadeInBGMusic(string name, float time = _bgMusicFadeDefaultTime,
            float outTime = _bgMusicFadeDefaultTime, bool isLoop = true)
        {
            Debug.Log(string.Format("音乐淡入:{0}",name));
            AudioSource aus = getAudioSource(SourcesName_Music);
            // Requesting the track already recorded does nothing and just returns the music
            // source.
            if (!IsPlayBGMusic(name))
            {
                _bgMusicName = name;
                // The new id makes any pending onStop_fadeOutBGMusic from an earlier stop skip its
                // Stop. For example, StopAudio followed by a fade-in within 2.5 s keeps the new
                // track playing.
                _bgMusicPlayId++;
                //淡出
                if (aus.isPlaying)
                {
                    fadeOutBGMusic(aus, outTime, false);
                }
                else
                {
                    // With nothing playing, the new track starts without waiting for a fade-out.
                    outTime = 0;
                }
                //淡入
                StartCoroutine(fadeInBGMusic(name, outTime, time, isLoop));
            }
            return aus;
        }

        /// <summary>
        /// 淡出背景音乐
        /// </summary>
        /// <param name="time">Time.</param>
        public void FadeOutBGMusic(float time = _bgMusicFadeDefaultTime)
        {
            Debug.Log("音乐淡出");
            AudioSource aus = getAudioSource(SourcesName_Music);
            fadeOutBGMusic(aus, time);
        }

        //淡入
        IEnumerator fadeInBGMusic(string name, float waitSeconds, float time, bool isLoop)
        {
            yield return new WaitForSeconds(waitSeconds);

            AudioSource aus = getAudioSource(SourcesName_Music);
            AudioClip newClip = PrefabMgr.Instance().GetAudioClip(name);

            aus.clip = newClip;
            // The volume is reset here because the preceding fade-out left it at 0. AudioFrom then
            // animates it from 0 back up to this value over time.
            aus.volume = _machineVolume;
            aus.loop = isLoop;
            aus.Play();
            iTween.AudioFrom(_mListener.gameObject,
                             iTween.Hash("audiosource", aus,
                                         "volume", 0,
                                         "time", time));
        }

        //淡出
        private void fadeOutBGMusic(AudioSource aus, float time, bool isStop = true)
        {
            // Without a clip there is nothing to fade, and no release or stop coroutine is
            // started.
            if (aus.clip != null)
            {
                iTween.AudioTo(_mListener.gameObject,
                   iTween.Hash("audiosource", aus,
                               "volume", 0,
                               "time", time)
                               );

                // Must be set before StartCoroutine, because the coroutine reads this field during
                // its first synchronous step.
                _bgMusicFadeOutTime = time;
                StartCoroutine(onStop_fadeOutBGMusic(aus, isStop));
            }
        }
        //淡出完毕
        IEnumerator onStop_fadeOutBGMusic(AudioSource aus, bool isStop)
        {
            // The name, wait and play id are captured before yielding, because a fade-in during
            // the wait replaces the clip and increments the id.
            string name = aus.clip.name;
            float waitTime = _bgMusicFadeOutTime;
            int playId = _bgMusicPlayId;

            yield return new WaitForSeconds(waitTime);

            // The faded-out clip is released whether or not the source is stopped.
            PrefabMgr.Instance().DelAudioPrefab(name);
            if (isStop && playId == _bgMusicPlayId)
            {
                aus.Stop();
                aus.clip = null;
            }
        }

        //创建音频
        private AudioSource getAudioSource(string audioSourceName)
        {
            // Listener lookup order: any existing AudioListener, then one added to the main
            // camera, then one added to any camera found.
            if (_mListener == null)
            {
                _mListener = FindObjectOfType(typeof(AudioListener)) as AudioListener;
                if (_mListener == null)
                {
                    Camera ca = Camera.main;
                    if (ca == null)
                    {
                        ca = FindObjectOfType(typeof(Camera)) as Camera;
                    }
                    if (ca != null)
                    {
                        _mListener = ca.gameObject.AddComponent<AudioListener>();
                    }
                }
            }

            AudioSource aus = null;
            // Each key gets one AudioSource, created once with playOnAwake off and then reused.
            if (_audioSources.ContainsKey(audioSourceName))
            {
                aus = _audioSources[audioSourceName] as AudioSource;
            }
            else
            {
                aus = _mListener.gameObject.AddComponent<AudioSource>();
                aus.playOnAwake = false;
                _audioSources.Add(audioSourceName, aus);
            }

            return aus;
        }
}
