/*
 * Plays music and effects through two audio sources on the GameManager object, loading each clip
 * by sound name from the data bundle at play time. Play checks the saved sound switch on every
 * call, while StopSound and StartSound mute the sources directly, so both gates apply.
 */
using UnityEngine;

namespace ShopOL
{
    /// <summary>
    /// 声音管理器：只在开启声音时播放音效和背景音乐
    /// </summary>
    public class SoundManager : MonoBehaviour
    {
        private static SoundManager m_Instance;

        public static SoundManager Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = GameManager.Instance.gameObject.AddComponent<SoundManager>();
                }
                return m_Instance;
            }
        }

        private AudioSource m_BGMSource;

        private AudioSource m_EffectSource;

        private void Awake()
        {
            // Awake runs inside AddComponent, so both sources exist by the time Instance returns.
            m_BGMSource = gameObject.AddComponent<AudioSource>();
            m_BGMSource.loop = true;
            m_EffectSource = gameObject.AddComponent<AudioSource>();
        }

        public void PlayEffect(SoundName Name)
        {
            Play(m_EffectSource, Name);
        }

        public void PlayBGM(SoundName Name)
        {
            Play(m_BGMSource, Name);
        }

        private void Play(AudioSource Source, SoundName Name)
        {
            // With sound off the request is dropped, not queued; turning sound on later does not
            // restart the music.
            if (!GameDataManager.IsOpenSound)
            {
                return;
            }
            // A clip missing from the bundle leaves clip null, and nothing plays.
            Source.clip = AssetBundleManager.Instance.LoadAsset<AudioClip>(AssetBundleNames.shoponlinegamedatas, Name.ToString());
            Source.Play();
        }

        /// <summary>
        /// 背景音乐音量
        /// </summary>
        public void SetBGM(int Volume)
        {
            // Volume is an int, so only 0 (silent) and 1 (full) are useful; Unity clamps the
            // source volume to 0..1.
            m_BGMSource.volume = Volume;
        }

        //关闭所有声音
        public void StopSound()
        {
            m_BGMSource.Stop();
            m_EffectSource.Stop();
            // Stop alone would let a later Play be heard; mute keeps both sources silent until
            // StartSound.
            m_BGMSource.mute = true;
            m_EffectSource.mute = true;
        }

        //重新允许播放声音
        public void StartSound()
        {
            m_BGMSource.mute = false;
            m_EffectSource.mute = false;
        }
    }
}
