/*
 * A tip window whose one method fills its text with language entry 1002.
 */
using UnityEngine.UI;

namespace ShopOL
{
    /// <summary>
    /// 提示窗口
    /// </summary>
    public class Window_CW : WindowBase
    {
        public Text m_Text;

        //星星不足，不能进入下一关
        public void ResultStarNotEnough()
        {
            m_Text.text = LanguageManager.Instance.GetText("1002");
        }
    }
}
