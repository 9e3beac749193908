/*
 * Loads asset bundles from the streaming-assets folder in the background and hands out assets from
 * the bundles that have finished loading. Init must run first so the root path is set. LoadAsset
 * returns null, with an error log, for a bundle that has not finished loading, so callers should
 * wait until IsLoadAseetBundle is false.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace ShopOL
{
    /// <summary>
    /// AB包管理器
    /// </summary>
    public class AssetBundleManager : MonoBehaviour
    {
        private static AssetBundleManager m_Instance;

        public static AssetBundleManager Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    // The manager adds itself lazily to the GameManager object, so
                    // GameManager.Instance must exist before the first use.
                    m_Instance = GameManager.Instance.gameObject.AddComponent<AssetBundleManager>();
                }
                return m_Instance;
            }
        }

        private Dictionary<AssetBundleNames, AssetBundle> m_AssetBundleDic = new Dictionary<AssetBundleNames, AssetBundle>();

        //正在加载的AB包数量
        private int m_LoadingCount;

        private string m_RootPath;

        public bool IsLoadAseetBundle
        {
            get { return m_LoadingCount > 0; }
        }

        public void Init()
        {
            m_RootPath = Application.streamingAssetsPath;
        }

        public void LoadAssetBundleAsync(AssetBundleNames Name)
        {
            // A bundle already stored is not loaded again; the call just returns.
            if (m_AssetBundleDic.ContainsKey(Name))
            {
                return;
            }
            m_LoadingCount++;
            // The file name is the enum member's name, e.g. streamingAssets/shoponlineprefabs.
            AssetBundleCreateRequest request = AssetBundle.LoadFromFileAsync(Path.Combine(m_RootPath, Name.ToString()));
            request.completed += (operation) =>
            {
                // The count drops on failure too, so a missing file does not keep the loading flag
                // true.
                m_LoadingCount--;
                if (request.assetBundle == null)
                {
                    Debug.LogError("AB包加载失败:" + Name);
                    return;
                }
                m_AssetBundleDic[Name] = request.assetBundle;
            };
        }

        public T LoadAsset<T>(AssetBundleNames Name, string AssetName) where T : Object
        {
            AssetBundle assetBundle;
            if (!m_AssetBundleDic.TryGetValue(Name, out assetBundle))
            {
                Debug.LogError("AB包未加载:" + Name);
                return null;
            }
            // An asset name not found in the bundle gives null.
            return assetBundle.LoadAsset<T>(AssetName);
        }
    }
}
