/*
 * Loads tip definitions from a JSON TextAsset and keeps the list of unlocked tip IDs, which is
 * saved to the GameTips file through FileManager. The static constructor creates a persistent
 * TipManager object the first time the type is used. Init must run before the other methods, since
 * it fills m_TipData and m_GameTips, which they read. Tip IDs carry their mission number before
 * the first underscore, and both the lookups by mission and TipsInfo.GetMissionId rely on that.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace ShopOL
{
    public class TipManager : MonoBehaviour
    {
        public TipData m_TipData;
        private static TipManager m_Instance;
        static TipManager()
        {
            try
            {
                var gameObject = new GameObject("TipManager");
                m_Instance = gameObject.AddComponent<TipManager>();
                GameObject.DontDestroyOnLoad(gameObject);
            }
            catch (UnityException)
            {
                // If creating the object throws, m_Instance stays null and Instance logs a warning
                // on each access.
                Debug.LogWarning("It looks like you have the TipManager on a GameObject in your scene. Please remove the script from your scene.");
            }
        }
        public static TipManager Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    Debug.LogWarning(" TipManager is NUll");
                }
                return m_Instance;
            }
        }

        public void Init(TextAsset textAsset)
        {
            TipData tipData = null;
            // A null TextAsset leaves m_TipData null; bad JSON logs an error and returns before
            // the unlocked list is loaded.
            if (textAsset != null)
            {
                try
                {
                    tipData = JsonUtility.FromJson<TipData>(textAsset.text);
                }
                catch (System.Exception)
                {
                    Debug.LogError("提示配置文件错误!");
                    return;
                }
            }
            m_TipData = tipData;
            string readText = FileManager.ReadFile("GameTips");
            try
            {
                // A missing file reads as an empty string; when that or the file's content yields
                // no list, the catch or the null check below leaves an empty list.
                m_GameTips = JsonUtility.FromJson<Serialization<string>>(readText).ToList();
            }
            catch (Exception e)
            {
                Debug.LogWarning(e);
            }

            if (m_GameTips == null)
            {
                m_GameTips = new List<string>();
            }
        }

        /// <summary>
        /// 取得所有提示信息
        /// </summary>
        public List<TipsInfo> GetAllTipsInfo()
        {
            return m_TipData.TipConfig;
        }

        public List<TipsInfo> GetNowMissionAllTipsInfo(int mission)
        {
            List<TipsInfo> tiplist = new List<TipsInfo>();
            for (int i = 0; i < m_TipData.TipConfig.Count; i++)
            {
                if (m_TipData.TipConfig[i].GetMissionId() == mission)
                {
                    tiplist.Add(m_TipData.TipConfig[i]);
                }
            }
            if (tiplist.Count > 0)
                return tiplist;
            // Returns null rather than an empty list when the mission has no tips, unlike
            // GetMissionAreadyBuyTips.
            return null;
        }

        public List<string> GetMissionAreadyBuyTips(int mission)
        {
            List<string> tiplist = new List<string>();
            for (int i = 0; i < m_GameTips.Count; i++)
            {
                string missioString = m_GameTips[i];
                string[] missstr = missioString.Split('_');
                int missnumber = 0;

                // A prefix that is not a number parses as 0, so such IDs count as mission 0; e.g.
                // 3_2 belongs to mission 3.
                int.TryParse(missstr[0], out missnumber);
                if (missnumber == mission)
                {
                    tiplist.Add(missioString);
                }
            }
            return tiplist;
        }

        //记录一下已经解锁提示
        List<string> m_GameTips;

        public bool IsUnLock(string ID)
        {
            for (int i = 0; i < m_GameTips.Count; i++)
            {
                if (m_GameTips[i] == ID)
                {
                    return true;
                }
            }
            return false;
        }

        private bool AddUnLock(string ID)
        {
            bool isAdd = false;
            for (int i = 0; i < m_GameTips.Count; i++)
            {
                if (m_GameTips[i] == ID)
                {
                    isAdd = true;
                    break;
                }
            }
            // Only a new ID is appended and the whole list rewritten to GameTips; a duplicate
            // changes nothing, and true is returned either way, even if the write fails.
            if (isAdd == false)
            {
                m_GameTips.Add(ID);
                string content = JsonUtility.ToJson(new Serialization<string>(m_GameTips));
                FileManager.WriteFile("GameTips", content);
            }
            return true;
        }

        public static void AddUnLockTip(string ID)
        {
            // Goes through Instance, so Init must have filled m_GameTips first.
            Instance.AddUnLock(ID);
        }

        public TipsInfo GetTipInfoByID(string id)
        {
            return m_TipData.GetTipInfoByID(id);
        }
    }

    [Serializable]
    public class TipData
    {
        public List<TipsInfo> TipConfig;
        public TipsInfo GetTipInfoByID(string id)
        {
            for (int i = 0; i < TipConfig.Count; i++)
            {
                // Returns the first entry with a matching ID, or null when none matches.
                if (TipConfig[i].ID == id)
                {
                    return TipConfig[i];
                }
            }
            return null;
        }

        public void RemoveTipInfoByID(string id)
        {
            for (int i = 0; i < TipConfig.Count; i++)
            {
                if (TipConfig[i].ID == id)
                {
                    // Only the first matching entry is removed.
                    TipConfig.RemoveAt(i);
                    return;
                }
            }
        }
    }

    [Serializable]
    public class TipsInfo
    {
        /// <summary>
        /// JsonUtility fills these public fields from the tip config JSON, matching them by name.
        /// </summary>
        public string ID;
        public string PicName;
        public int UseGold;
        public string Condition;
        public string InScene;

        public string TipLanguage;

        public int GetMissionId()
        {
            // Split returns the whole ID when it has no underscore, so 7 gives 7, 12_1 gives 12
            // and a non-numeric ID gives 0.
            string[] missstr = ID.Split('_');
            int missnumber = 0;
            int.TryParse(missstr[0], out missnumber);
            return missnumber;
        }

    }
}
