/*
 * Base for windows. Open shows the object above its siblings, Close hides it, and the close button
 * plays the click sound first. Init is empty here; WindowManager calls it once, when it creates
 * the window.
 */
using UnityEngine;

namespace ShopOL
{
    /// <summary>
    /// 窗口基类
    /// </summary>
    public class WindowBase : MonoBehaviour
    {
        public virtual void Init(WindowName Name)
        {
        }

        public virtual void Open()
        {
            gameObject.SetActive(true);
            transform.SetAsLastSibling();
        }

        public virtual void Close()
        {
            gameObject.SetActive(false);
        }

        public virtual void Btn_CloseWindow()
        {
            SoundManager.Instance.PlayEffect(SoundName.common_button);
            Close();
        }
    }
}
