/*
 * Animates a UI Image by swapping in sprites from m_SpriteList on a timer. Play caches the Image,
 * remembers its current sprite and starts the AnimStart coroutine by name. AnimStart waits m_Delay
 * with the image hidden, then steps through the frames, forward or back and forth, m_RepeatTime
 * times, after which End disables, destroys or hides the object. Stop halts the coroutine by the
 * same name and puts the remembered sprite back, and m_IsPlaying tracks whether a run is live.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

namespace ShopOL
{

    public class PlayFrameBySprites : MonoBehaviour
    {
        private Image m_MyImage;
        /// <summary>
        /// 是否Enable就进行播放
        /// </summary>
        [Header("是否自动播放")]
        public bool m_PlayOnEnable = true;
        /// <summary>
        /// 重复播放的次数
        /// </summary>
        [Header("重复播放次数")]
        public int m_RepeatTime = -1;
        public Sprite[] m_SpriteList;
        public PlayFrameType m_PlayType;
        public PlayFrameEndType m_EndType;
        /// <summary>
        /// 每一帧的间隔时间
        /// </summary>
        [Header("每一帧的间隔时间")]
        [Range(0, 1)]
        public float m_PlaySpd;
        [Header("延迟多久开始播放")]
        public float m_Delay;

        /// <summary>
        /// 初始播放的帧
        /// </summary>
        private Sprite initSprite;

        /// <summary>
        /// 是否正在播放
        /// </summary>
        private bool m_IsPlaying;

        public RectTransform GetRectTransform()
        {
            // Looks up the Image on every call instead of using the cached m_MyImage, so it works
            // before Play has run.
            return this.GetComponent<Image>().rectTransform;
        }

        void OnEnable()
        {
            if (m_PlayOnEnable)
            {
                // Unity stops a disabled object's coroutines but m_IsPlaying stays true, so
                // re-enabling goes through Play's check and Stop before a new run begins.
                this.Play();
            }
        }

        /// <summary>
        /// 播放
        /// </summary>
        public void Play()
        {
            if (m_MyImage == null)
            {
                m_MyImage = this.GetComponent<Image>();
            }

            // A run still going is stopped first, so only one runs and its frame is not remembered
            // as the start sprite.
            if (m_IsPlaying)
            {
                Stop();
            }

            initSprite = m_MyImage.sprite;
            m_IsPlaying = true;

            StartCoroutine("AnimStart");
        }

        public void Stop()
        {
            StopCoroutine("AnimStart");
            // A stop during the start delay shows the image again.
            if (m_IsPlaying)
            {
                m_MyImage.enabled = true;
            }
            m_IsPlaying = false;
            // Restores the sprite Play remembered, so a stopped animation shows its starting frame
            // rather than the frame it had reached.
            m_MyImage.sprite = initSprite;
            m_MyImage.SetNativeSize();

        }

        private void End()
        {
            // Unlike Stop, End keeps the last frame shown instead of restoring the starting
            // sprite.
            m_IsPlaying = false;
            switch (m_EndType)
            {
                case PlayFrameEndType.Disable:
                    this.gameObject.SetActive(false);
                    break;
                case PlayFrameEndType.Destroy:
                    Destroy(this.gameObject);
                    break;
                case PlayFrameEndType.InVisable:
                    m_MyImage.InVisiable();
                    break;
            }
        }
        IEnumerator AnimStart()
        {
            //延迟播放
            if (m_Delay > 0)
            {
                m_MyImage.enabled = false;
                yield return new WaitForSeconds(m_Delay);
                m_MyImage.enabled = true;
            }
            switch (m_PlayType)
            {
                case PlayFrameType.Forward:
                    // The count is decremented until it reaches 0, so 0 plays nothing and a
                    // negative value such as the default -1 keeps looping; e.g. 2 plays the whole
                    // list twice.
                    for (int repeaindex = m_RepeatTime; repeaindex != 0; repeaindex--)
                    {
                        for (int i = 0; i < m_SpriteList.Length; i++)
                        {
                            m_MyImage.sprite = m_SpriteList[i];
                            m_MyImage.SetNativeSize();
                            // Each frame stays on screen for m_PlaySpd seconds.
                            yield return new WaitForSeconds(m_PlaySpd);
                        }
                    }
                    End();
                    break;
                case PlayFrameType.PingPong:
                    int direction = 1;
                    int time = m_RepeatTime;
                    int index = 0;
                    while (time != 0)
                    {
                        m_MyImage.sprite = m_SpriteList[index];
                        m_MyImage.SetNativeSize();
                        index += direction;
                        // At either end the direction flips and the index steps back two, so end
                        // frames are not shown twice; e.g. with 4 frames: 0,1,2,3,2,1,0,1...; a single
                        // frame stays at 0.
                        if (index > m_SpriteList.Length - 1 || index < 0)
                        {
                            direction = -direction;
                            index = Mathf.Clamp(index + 2 * direction, 0, m_SpriteList.Length - 1);
                            // time counts bounces at either end, so m_RepeatTime 2 with four
                            // frames shows 0,1,2,3,2,1,0 before End, and a negative count never
                            // ends.
                            time--;
                        }
                        yield return new WaitForSeconds(m_PlaySpd);
                    }
                    End();
                    break;
                default:
                    End();
                    break;
            }
        }
    }
}
