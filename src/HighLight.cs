/*
 * Drives a tutorial highlight overlay. It shows itself above its siblings, places a guide text
 * box, and holds one callback that the highlight button fires once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ShopOL
{
    /// <summary>
    /// 新手引导高亮：在指定位置显示引导文字，点击高亮按钮后执行回调
    /// </summary>
    public class HighLight : MonoBehaviour
    {
        public Image m_GuideBg;
        public Text m_GuideText;
        public GameObject m_LightBtn;
        public Canvas m_LightBtnCanvas;

        private Action m_CallBack;

        public void ShowHighLight()
        {
            gameObject.SetActive(true);
            transform.SetAsLastSibling();
        }

        public void HideHighLight()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// 设置引导文字的位置和内容，文字为空时隐藏
        /// </summary>
        public void SetLightGuide(Vector2 Pos, string Text)
        {
            m_GuideBg.rectTransform.anchoredPosition = Pos;
            // A null text hides the guide box, but an empty string still shows it.
            m_GuideBg.SetActive(Text != null);
            m_GuideText.text = Text;
        }

        public void HighLightCall(Action CallBack)
        {
            m_CallBack = CallBack;
        }

        /// <summary>
        /// 点击高亮按钮
        /// </summary>
        public void Btn_Light()
        {
            // The callback is cleared before it runs, so a second tap does nothing and the
            // callback itself can register the next step.
            Action callBack = m_CallBack;
            m_CallBack = null;
            if (callBack != null)
            {
                callBack();
            }
        }
    }
}
