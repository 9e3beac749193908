/*
 * Owns the mission shown in the mission panel and two layers of UI above it. Panels are kept on a
 * stack and opened or closed one at a time. Pops are kept in an ordered list so several can
 * overlap, with the last one on top. Mission prefabs are loaded once from the prefab bundle and
 * cached by name, while each opened mission is a fresh instance that is destroyed when it closes.
 * Init must run after UIRoot exists, since it takes both parent panels from it.
 */
using DG.Tweening;

using System.Collections.Generic;


using UnityEngine;
using UnityEngine.UI;

namespace ShopOL
{
    public class MissionManager : MonoBehaviour
    {
        private static MissionManager m_Instance;

        public static MissionManager Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    // Created on first use as a component on GameManager's GameObject.
                    m_Instance = GameManager.Instance.gameObject.AddComponent<MissionManager>();
                }
                return m_Instance;
            }
        }


        private Dictionary<string, BagPopBase> m_BagPopDic = new Dictionary<string, BagPopBase>();

        private Dictionary<string, PopBase> m_PopDic = new Dictionary<string, PopBase>();

        private Dictionary<MissionName, MissionBase> m_MissionDic = new Dictionary<MissionName, MissionBase>();

        /// <summary>
        /// Kept across missions, so reopening a mission creates a new instance without loading the
        /// asset again.
        /// </summary>
        private Dictionary<string, GameObject> m_MissionPrefabDic = new Dictionary<string, GameObject>();

        private Stack<PanelBase> m_PanelCloseStacks = new Stack<PanelBase>();

        private List<PopBase> m_OpenedPops = new List<PopBase>();

        public RectTransform m_MissionPanel { get; private set; }

        public RectTransform m_PopPanel { get; private set; }

        public MissionBase m_MissionNow { get; private set; }//当前关卡

        public void Init()
        {
            m_MissionPanel = UIRoot.Instance.m_MissionPanel;
            m_PopPanel = UIRoot.Instance.m_PopPanel;
        }

        public void ClearAll()
        {
            foreach (var tempMission in m_MissionDic)
            {
                Destroy(tempMission.Value.gameObject);
            }
            m_MissionDic.Clear();
            DestroyAllPop();
        }

        public void OpenMission(MissionName Name)
        {
            // Any current mission is closed and destroyed before the requested one is looked up.
            if (m_MissionNow != null)
            {
                CloseMissionNow();
            }
            MissionBase missionBase;
            if (!m_MissionDic.TryGetValue(Name, out missionBase))
            {
                GameObject obj;
                if (!m_MissionPrefabDic.TryGetValue(Name.ToString(), out obj))
                {
                    obj = AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.shoponlineprefabs, Name.ToString());
                    m_MissionPrefabDic.Add(Name.ToString(), obj);
                }
                missionBase = Instantiate(obj).GetComponent<MissionBase>();
                missionBase.transform.SetParent(m_MissionPanel, false);
                missionBase.Init(Name);
                m_MissionDic.Add(Name, missionBase);
                // A newly built mission starts with all GameDataManager operation flags lowered.
                GameDataManager.ClearOperation();
            }
            m_MissionNow = missionBase;
            missionBase.Open();
        }

        public void CloseMissionNow()
        {
            // Throws if no mission is open; the instance is removed from the cache and destroyed,
            // so the next OpenMission of the same name builds a new one.
            m_MissionNow.Close();
            m_MissionDic.Remove(m_MissionNow.m_MissionName);
            Destroy(m_MissionNow.gameObject);
            m_MissionNow = null;
        }


        #region Panel --->不支持互相重叠显示

        public void OpenPanel(PanelBase PanelBase)
        {
            m_PanelCloseStacks.Push(PanelBase);
            // Flag 0 asks for a black-screen transition on open: the panel opens inside the
            // callback, and the black is hidden afterwards.
            if (PanelBase.m_IsDrakOpenClose[0])
            {
                UIRoot.Instance.ShowBlack(false, () =>
                  {
                      PanelBase.Open();
                      UIRoot.Instance.HideBlack(false);
                  }
                  );
            }
            else
            {
                PanelBase.Open();
            }
        }

        public void ClosePanel()
        {
            // Closes the most recently opened panel; on an empty stack Pop throws. Flag 1 controls
            // the black transition on close.
            var PanelBase = m_PanelCloseStacks.Pop();
            if (PanelBase.m_IsDrakOpenClose[1])
            {
                UIRoot.Instance.ShowBlack(false, () =>
                {
                    PanelBase.Close();
                    UIRoot.Instance.HideBlack(false);
                }
                  );
            }
            else
            {
                PanelBase.Close();
            }

        }

        public void CloseAllPanel()
        {
            while (m_PanelCloseStacks.Count > 0)
            {
                // Closes every stacked panel, newest first, without a black transition.
                m_PanelCloseStacks.Pop().Close();
            }
        }
        #endregion

        #region Pop --->支持互相重叠显示
        public void OpenPop(PopBase PopBase)
        {
            // A pop is registered, parented under the pop panel and placed at (0, 118) only the
            // first time its name is seen.
            if (!m_PopDic.ContainsKey(PopBase.name))
            {
                m_PopDic.Add(PopBase.name, PopBase);
                PopBase.transform.SetParent(m_PopPanel, false);
                PopBase.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 118f);
            }
            // Remove followed by Add moves an already open pop to the end of the list, which is
            // the top.
            m_OpenedPops.Remove(PopBase);
            m_OpenedPops.Add(PopBase);

            UIRoot.Instance.ShowPops(PopBase.m_ShowBG);
            PopBase.transform.SetAsLastSibling();
            PopBase.Open();
        }

        public void OpenBagPop(string BagPopName)
        {
            BagPopBase bagPopBase;
            if (!m_BagPopDic.TryGetValue(BagPopName, out bagPopBase))
            {
                // Bag pops are instantiated from the prefab bundle by name and initialised once,
                // then reused.
                bagPopBase = Instantiate(AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.shoponlineprefabs, BagPopName)).GetComponent<BagPopBase>();
                bagPopBase.Init(BagPopName);
                m_BagPopDic.Add(BagPopName, bagPopBase);
                bagPopBase.transform.SetParent(m_PopPanel, false);
                bagPopBase.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 118f);
            }
            m_OpenedPops.Remove(bagPopBase);
            m_OpenedPops.Add(bagPopBase);

            UIRoot.Instance.ShowPops(bagPopBase.m_ShowBG);
            bagPopBase.transform.SetAsLastSibling();
            bagPopBase.Open();
        }

        public void ClosePop()
        {
            if (m_OpenedPops.Count <= 0)
                return;

            // Only the topmost pop is closed.
            m_OpenedPops[m_OpenedPops.Count - 1].Close();
            m_OpenedPops.RemoveAt(m_OpenedPops.Count - 1);


            if (m_OpenedPops.Count <= 0)
            {
                UIRoot.Instance.HidePops();
            }
            else
            {
                // The shared background stays on if any remaining pop wants it; e.g. with A
                // (m_ShowBG true) under B (false), closing B keeps the background for A.
                bool showBG = false;
                for (int i = 0; i < m_OpenedPops.Count; ++i)
                {
                    showBG |= m_OpenedPops[i].m_ShowBG;
                }
                UIRoot.Instance.m_PopBGTrans.GetComponent<Image>().enabled = showBG;
                m_OpenedPops[m_OpenedPops.Count - 1].transform.SetAsLastSibling();
            }
        }

        public void CloseAllPop()
        {
            for (int i = 0; i < m_OpenedPops.Count; ++i)
            {
                m_OpenedPops[i].Close();
            }
            m_OpenedPops.Clear();
            UIRoot.Instance.HidePops();
        }

        public void DestroyAllPop()
        {
            // Only pops registered through OpenPop are destroyed here; bag pops stay in their own
            // dictionary.
            foreach (var pop in m_PopDic.Values)
            {
                Destroy(pop.gameObject);
            }
            m_OpenedPops.Clear();
            m_PopDic.Clear();
            UIRoot.Instance.HidePops();
        }
        public void DestroyBagPop(string Name)
        {
            // Unknown names are ignored.
            if (m_BagPopDic.ContainsKey(Name))
            {
                Destroy(m_BagPopDic[Name].gameObject);
                m_BagPopDic.Remove(Name);
            }

        }
        #endregion
    }
}
