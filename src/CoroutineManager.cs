/*
 * Runs callbacks after a delay by starting coroutines on a component that is added lazily to the
 * GameManager object.
 */
using System;
using System.Collections;
using UnityEngine;

namespace ShopOL
{
    /// <summary>
    /// 协程管理器
    /// </summary>
    public class CoroutineManager : MonoBehaviour
    {
        private static CoroutineManager m_Instance;

        public static CoroutineManager Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = GameManager.Instance.gameObject.AddComponent<CoroutineManager>();
                }
                return m_Instance;
            }
        }

        /// <summary>
        /// 延迟执行
        /// </summary>
        public void DelayStart(float DelayTime, Action CallBack)
        {
            StartCoroutine(Delay(DelayTime, CallBack));
        }

        private IEnumerator Delay(float DelayTime, Action CallBack)
        {
            // WaitForSeconds uses scaled time, so a time scale of zero holds the callback; even a
            // zero delay resumes on a later frame, not during this call.
            yield return new WaitForSeconds(DelayTime);
            CallBack();
        }
    }
}
