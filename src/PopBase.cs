/*
 * Base for pop-ups that open and close by switching their object on and off, with a flag for
 * whether a backdrop should show.
 */
using UnityEngine;

namespace ShopOL
{
    /// <summary>
    /// 弹窗基类
    /// </summary>
    public class PopBase : MonoBehaviour
    {
        //是否显示弹窗背景
        public bool m_ShowBG;

        public virtual void Open()
        {
            gameObject.SetActive(true);
        }

        public virtual void Close()
        {
            gameObject.SetActive(false);
        }
    }
}
