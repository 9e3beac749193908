/*
 * Base for mission panels that open and close by switching their object on and off, with two flags
 * for dark transitions.
 */
using UnityEngine;

namespace ShopOL
{
    /// <summary>
    /// 关卡面板基类
    /// </summary>
    public class PanelBase : MonoBehaviour
    {
        //打开、关闭时是否黑屏过渡
        public bool[] m_IsDrakOpenClose = new bool[2];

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
