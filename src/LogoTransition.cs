/*
 * Shows the startup logo prefab under the UI root and waits. It then opens the start window for
 * the saved mission, if asked to, and destroys itself.
 */
using System.Collections;
using ShopOL;
using UnityEngine;

namespace FaceholderTools
{
    /// <summary>
    /// 启动Logo，显示一会儿后打开开始界面
    /// </summary>
    public class LogoTransition : MonoBehaviour
    {
        public float m_ShowTime = 2f;

        //结束后是否打开开始界面
        public bool IsGoStartWindow;

        public static LogoTransition OpenLogoTransition()
        {
            // The prefab bundle must already be loaded: otherwise LoadAsset gives null and
            // Instantiate throws.
            GameObject obj = Object.Instantiate(AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.shoponlineprefabs, "LogoTransition"));
            obj.transform.SetParent(UIRoot.Instance.transform, false);
            return obj.GetComponent<LogoTransition>();
        }

        /// <summary>
        /// Start runs before the object's first frame, so setting IsGoStartWindow right after
        /// OpenLogoTransition still takes effect.
        /// </summary>
        private IEnumerator Start()
        {
            yield return new WaitForSeconds(m_ShowTime);
            if (IsGoStartWindow)
            {
                WindowManager.Instance.OpenWindow<Window_Start>(WindowName.Window_Start).RefreshMissionInfo(GameDataManager.Mission);
            }
            Destroy(gameObject);
        }
    }
}
