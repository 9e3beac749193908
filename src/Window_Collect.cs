/*
 * Shows a collected ending picture: button index 0 loads 收集_1, index 1 loads 收集_2, and so on.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ShopOL
{
    /// <summary>
    /// 失败结局收集界面
    /// </summary>
    public class Window_Collect : WindowBase
    {
        public Image m_CollectImage;

        //显示对应下标的结局
        public void Btn_UnLockClick(int Index)
        {
            m_CollectImage.sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.shoponlinetextures, "收集_" + (Index + 1));
        }
    }
}
