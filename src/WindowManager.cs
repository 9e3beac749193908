/*
 * Creates each window from its prefab on first use and keeps one instance per window name for
 * later opens. On a miss, OpenWindow instantiates the prefab named after the enum member under the
 * UI root, calls Init once, stores the window and then opens it. GetWindow treats destroyed
 * windows as absent, so a destroyed window is rebuilt on its next open.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ShopOL
{
    /// <summary>
    /// 窗口管理器
    /// </summary>
    public class WindowManager
    {
        private static WindowManager m_Instance;

        public static WindowManager Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new WindowManager();
                }
                return m_Instance;
            }
        }

        private Dictionary<WindowName, WindowBase> m_WindowDic = new Dictionary<WindowName, WindowBase>();

        /// <summary>
        /// 打开窗口，第一次打开时从预制体创建
        /// </summary>
        public T OpenWindow<T>(WindowName Name) where T : WindowBase
        {
            T window = GetWindow<T>(Name);
            if (window == null)
            {
                // The prefab must carry a component of type T.
                window = Object.Instantiate(AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.shoponlineprefabs, Name.ToString())).GetComponent<T>();
                window.transform.SetParent(UIRoot.Instance.transform, false);
                window.Init(Name);
                m_WindowDic[Name] = window;
            }
            window.Open();
            return window;
        }

        public void CloseWindow(WindowName Name)
        {
            WindowBase window = GetWindow<WindowBase>(Name);
            if (window != null)
            {
                window.Close();
            }
        }

        /// <summary>
        /// 获取窗口，没有打开过或已销毁时为null
        /// </summary>
        public T GetWindow<T>(WindowName Name) where T : WindowBase
        {
            WindowBase window;
            // The null check uses Unity's equality, so a destroyed window counts as missing; the
            // as cast gives null when the stored window is not a T.
            if (m_WindowDic.TryGetValue(Name, out window) && window != null)
            {
                return window as T;
            }
            return null;
        }
    }
}
