/*
 * Holds the UI layers and shared overlays, and offers timed text tips, a black cover for
 * transitions and a pop-up backdrop. Init must run first, because it sets the static Instance and
 * hides every overlay. Hiding and callbacks go through CoroutineManager, so they happen after a
 * delay, not at once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ShopOL
{
    /// <summary>
    /// UI根节点：关卡层、窗口、弹窗层、黑屏遮罩、飘字和顶部提示
    /// </summary>
    public class UIRoot : MonoBehaviour
    {
        public static UIRoot Instance { get; private set; }

        public RectTransform m_MissionPanel;
        public RectTransform m_PopBGTrans;
        public RectTransform m_PopPanel;

        //黑屏遮罩
        public Image m_LoadingBg;
        public HighLight m_HighLight;
        public Text m_FloatingText;
        public Text m_TopText;

        //黑屏过渡时间
        public float m_BlackTime = 0.3f;

        //飘字和顶部提示显示时间
        public float m_ShowTextTime = 2f;

        public void Init()
        {
            Instance = this;
            m_LoadingBg.gameObject.SetActive(false);
            m_FloatingText.gameObject.SetActive(false);
            m_TopText.gameObject.SetActive(false);
            m_HighLight.HideHighLight();
            HidePops();
        }

        /// <summary>
        /// 飘字提示
        /// </summary>
        public void ShowFloatingText(string Text)
        {
            ShowText(m_FloatingText, Text);
        }

        /// <summary>
        /// 顶部提示，显示对应语言ID的文本
        /// </summary>
        public void ShowTop(string TextID)
        {
            ShowText(m_TopText, LanguageManager.Instance.GetText(TextID));
        }

        private void ShowText(Text TextUI, string Content)
        {
            TextUI.text = Content;
            TextUI.gameObject.SetActive(true);
            TextUI.transform.SetAsLastSibling();
            // A newer tip changes the text, so this timer leaves it alone. E.g. tip A at 0 s and
            // tip B at 1 s: A's timer at 2 s sees B and skips it, and B hides at 3 s. The same
            // text shown twice is hidden by the first timer.
            CoroutineManager.Instance.DelayStart(m_ShowTextTime, () =>
            {
                if (TextUI.text == Content)
                {
                    TextUI.gameObject.SetActive(false);
                }
            });
        }

        /// <summary>
        /// 显示黑屏，盖住后执行回调
        /// </summary>
        public void ShowBlack(bool IsQuick, Action CallBack)
        {
            // raycastTarget makes the cover block clicks until it is hidden.
            m_LoadingBg.raycastTarget = true;
            m_LoadingBg.gameObject.SetActive(true);
            m_LoadingBg.transform.SetAsLastSibling();
            // With IsQuick false, the callback waits m_BlackTime (0.3 s by default); with true it
            // still runs on a later frame.
            CoroutineManager.Instance.DelayStart(IsQuick ? 0 : m_BlackTime, CallBack);
        }

        /// <summary>
        /// 隐藏黑屏
        /// </summary>
        public void HideBlack(bool IsQuick)
        {
            // There is no fade: after the delay the cover simply disappears.
            CoroutineManager.Instance.DelayStart(IsQuick ? 0 : m_BlackTime, () => { m_LoadingBg.gameObject.SetActive(false); });
        }

        /// <summary>
        /// 弹窗背景，只在需要时打开
        /// </summary>
        public void ShowPops(bool showBG)
        {
            // Without showBG the backdrop is left as it was; only HidePops turns it off.
            if (showBG)
            {
                m_PopBGTrans.GetComponent<Image>().enabled = true;
            }
        }

        public void HidePops()
        {
            m_PopBGTrans.GetComponent<Image>().enabled = false;
        }
    }
}
