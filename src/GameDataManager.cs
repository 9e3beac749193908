/*
 * Keeps the game's saved state in static fields: two string-to-string dictionaries for settings
 * and collection progress, plus the item table and some in-memory flags. Each dictionary is loaded
 * from its own file and written back in full on every save. Init must run after the asset bundles
 * are loaded and before any property that reads m_SettingDic is used. It loads the tip config,
 * settings, collection data and item table in that order, then fills in a collection key for every
 * mission. Typed properties such as Gold and Mission store their values as strings through
 * SaveSetting and parse them back on each read.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ShopOL
{

    //全局数据管理
    public static class GameDataManager
    {
        //设置数据
        public static Dictionary<string, string> m_SettingDic { get; private set; }

        //收集数据
        public static Dictionary<string, string> m_CollectDic { get; private set; }

        //全局开关
        private static Dictionary<string, bool> m_OperationDic = new Dictionary<string, bool>();

        //包体渠道
        public static GamePlatform m_Platform = GamePlatform.Vivo;

        //是否在关卡中
        public static bool IsInGame = false;

        //是否白包版本
        public static bool IsWhiteBag = false;

        //物品数据
        public static BagData bagData { get; private set; }

        //---------------------

        #region API
        //金钱
        public static int Gold
        {
            // int.Parse throws if the stored string is not a whole number; a missing key reads as
            // 0.
            get { return int.Parse(GetSetttingData("Gold", "0")); }

            // Each set rewrites the whole settings file, so Gold += 5 means a read, a parse and
            // one full save.
            set { SaveSetting("Gold", value.ToString()); }
        }

        //是否购买广告
        public static bool IsBuyAd
        {
            // Only the exact text "True" reads as true, which is what bool.ToString in the setter
            // writes; a missing key reads as false.
            get { return (GetSetttingData("BuyAd", "False") == "True"); }

            set { SaveSetting("BuyAd", value.ToString()); }
        }

        //是否开启声音
        public static bool IsOpenSound
        {
            // Unlike the other flags, a missing key defaults to on.
            get { return (GetSetttingData("OpenSound", "True") == "True"); }

            set { SaveSetting("OpenSound", value.ToString()); }
        }

        //语言
        public static int Language
        {
            // -1 marks a language not yet chosen; LanguageManager.Init replaces it with a code
            // taken from the system language.
            get { return int.Parse(GetSetttingData("Language", "-1")); }

            set { SaveSetting("Language", value.ToString()); }
        }

        //关卡
        public static int Mission
        {
            get { return int.Parse(GetSetttingData("Mission", "0")); }

            set { SaveSetting("Mission", value.ToString()); }
        }

        //收集的勋章数量
        public static int HaveMissionStar
        {
            get { return int.Parse(GetSetttingData("HaveMissionStar", "0")); }

            set { SaveSetting("HaveMissionStar", value.ToString()); }
        }

        //是否测试点击
        public static int TestClick
        {
            get { return int.Parse(GetSetttingData("TestClick", "0")); }

            set { SaveSetting("TestClick", value.ToString()); }
        }

        //是否跳过广告
        public static bool IsSkipAD
        {
            get { return (GetSetttingData("IsSkipAD", "False") == "True"); }

            set { SaveSetting("IsSkipAD", value.ToString()); }
        }

        //屏幕高宽比
        public static float ScreenAspect
        {
            // Float division of height by width, e.g. a screen 1080 wide and 1920 high gives about
            // 1.78.
            get { return (float)Screen.height / Screen.width; }
        }

        #endregion
        //---------------------

        #region Init

        public static void Init()
        {
            // The tip config comes from the same data bundle as the other tables, so the bundles
            // must finish loading before Init runs.
            TextAsset textAsset = AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.shoponlinegamedatas, "TipConfig");

            TipManager.Instance.Init(textAsset);

            InitSettingData();
            // SetAllCollect at the end of Init relies on m_CollectDic being created here.
            InitCollectData();
            InitBagItemDic();

            //后加的新成就新关默认开启。
            SetAllCollect();
        }

        /// <summary>
        /// 初始化道具字典
        /// </summary>
        public static void InitBagItemDic()
        {
            BagData tempData = null;
            try
            {
                // A save file named BagInfos wins; if reading or parsing throws, the exception is
                // only logged and tempData stays null, so the bundled table is used instead.
                tempData = JsonUtility.FromJson<BagData>(FileManager.ReadFile("BagInfos"));
            }
            catch (System.Exception exce)
            {
                Debug.Log(exce);
            }

            //如果没有存档从配置表创建
            if (tempData == null)
            {
                //背包道具
                TextAsset bagText = AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.shoponlinegamedatas, "BagInfos");
                if (bagText != null)
                {
                    tempData = JsonUtility.FromJson<BagData>(bagText.text);
                }

                if (tempData != null)
                {
                    string bagJson = JsonUtility.ToJson(tempData);
                    // The bundled table is written out as a save so that later launches read the
                    // file instead of the bundle.
                    FileManager.WriteFile("BagInfos", bagJson);
                }
            }

            // Init builds the ID lookup that GetBagInfoByID depends on, so bagData is assigned
            // only after it.
            tempData.Init();
            bagData = tempData;
        }


        #endregion

        #region 道具信息
        /// <summary>
        /// Builds a fresh ItemInfo from the bag entry with the given ID, loading its icon and, when
        /// SpriteBig is set, its large image from the texture bundle; an unknown ID is logged and
        /// gives null.
        /// </summary>
        public static ItemInfo GetItemInfo(string ItemName)
        {
            if (bagData.GetBagInfoByID(ItemName) != null)
            {
                // The Type integer is cast straight to ItemType, so the table's numbers must match
                // the enum's values.
                ItemInfo info = new ItemInfo(bagData.GetBagInfoByID(ItemName).ID, (ItemType)bagData.GetBagInfoByID(ItemName).Type);
                info.m_Sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.shoponlinetextures, bagData.GetBagInfoByID(ItemName).Sprite);
                if (!string.IsNullOrEmpty(bagData.GetBagInfoByID(ItemName).SpriteBig))
                {
                    info.m_BigSprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.shoponlinetextures, bagData.GetBagInfoByID(ItemName).SpriteBig);
                }
                return info;
            }
            else
            {
                Debug.LogError("没有道具:" + ItemName + "的信息");
                return null;
            }
        }
        #endregion

        #region game pause
        /// <summary>
        /// 游戏中的暂停
        /// </summary>
        /// <param name="isPause"></param>
        /// <param name="isSound"></param>
        public static void GamePause(int isPause, bool isSound = true)
        {
            // isPause is used directly as the time scale: 0 freezes scaled time and 1 restores
            // normal speed.
            Time.timeScale = isPause;

            // isSound is written only while sound is on, so once it is off this method leaves it
            // off; the default true keeps the setting as it is.
            if (IsOpenSound)
            {
                IsOpenSound = isSound;
            }

        }
        #endregion

        #region 全局开关

        public static bool GetOperation(string Key)
        {
            bool returnBool = false;
            // A key that was never set leaves returnBool at false.
            m_OperationDic.TryGetValue(Key, out returnBool);
            return returnBool;
        }
        public static void SetOperation(string Key)
        {
            // Flags can only be raised here; ClearOperation is the only way to lower them.
            m_OperationDic[Key] = true;
        }
        public static void ClearOperation()
        {
            m_OperationDic.Clear();
        }


        #endregion

        //---------------------

        #region 游戏设置

        public static void InitSettingData()
        {
            Serialization<string, string> serialization = null;
            try
            {
                // Reads the whole settings save; a read or parse exception is logged and shown as
                // floating text through UIRoot.Instance, so UIRoot must exist before this runs.
                serialization = JsonUtility.FromJson<Serialization<string, string>>(FileManager.ReadFile("Setting"));
            }
            catch (System.Exception ex)
            {
                Debug.LogError("设置存档损坏！" + ex.ToString());
                UIRoot.Instance.ShowFloatingText("设置存档损坏！");
            }

            // Whatever left serialization null, the code starts with an empty dictionary, so every
            // getter falls back to its default.
            if (serialization == null)
            {
                m_SettingDic = new Dictionary<string, string>();
            }
            else
            {
                m_SettingDic = serialization.ToDictionary();
            }
        }

        public static string GetSetttingData(string Key, string defaultValue = "")
        {
            string value;
            if (m_SettingDic.TryGetValue(Key, out value))
            {
                return value;
            }
            return defaultValue;
        }

        /// <summary>
        /// This overload is chosen when the default is a bool; it only tells whether the key holds
        /// a non-empty string, so a stored "0" or "False" still gives true.
        /// </summary>
        public static bool GetSetttingData(string Key, bool defaultValue = false)
        {
            string value;
            if (m_SettingDic.TryGetValue(Key, out value))
            {
                return !string.IsNullOrEmpty(value);
            }
            return defaultValue;
        }

        public static void SaveSetting(string Key, string Value)
        {
            // Adds or replaces the value, then serialises the whole dictionary as parallel key and
            // value lists and rewrites the Setting file on every call.
            if (m_SettingDic.ContainsKey(Key)) m_SettingDic[Key] = Value;
            else m_SettingDic.Add(Key, Value);
            var tempJson = JsonUtility.ToJson(new Serialization<string, string>(m_SettingDic));
            FileManager.WriteFile("Setting", tempJson);
        }

        public static void IsSaveSetting(string Key)
        {
            // Stores "0" only when the key is missing or empty; any existing value, even "0", is
            // kept.
            if (GetSetttingData(Key, false) == false)
            {
                SaveSetting(Key, "0");
            }
        }

        #endregion

        //---------------------

        #region 游戏数据

        public static void InitCollectData()
        {
            Serialization<string, string> serialization = null;
            try
            {
                // The same loading scheme as the settings, but from the Collect file and into
                // m_CollectDic.
                serialization = JsonUtility.FromJson<Serialization<string, string>>(FileManager.ReadFile("Collect"));
            }
            catch (System.Exception ex)
            {
                Debug.LogError("设置存档损坏！" + ex.ToString());
                UIRoot.Instance.ShowFloatingText("设置存档损坏！");
            }

            if (serialization == null)
            {
                m_CollectDic = new Dictionary<string, string>();
                Debug.Log("null");
            }
            else
            {
                m_CollectDic = serialization.ToDictionary();
            }
        }


        public static void SetAllCollect()
        {
            // Ensures a Collect_M key exists for each MissionName value, e.g. with 5 values
            // Collect_M0 to Collect_M4, each seeded with "0" if absent; existing counts stay
            // untouched.
            for (int i = 0; i < System.Enum.GetValues(typeof(MissionName)).Length; i++)
            {
                IsSaveCollect("Collect_M" + i);
            }

        }
        #endregion

        #region 收集数据

        public static string GetCollectData(string Key, string defaultValue = "")
        {
            string value;
            if (m_CollectDic.TryGetValue(Key, out value))
            {
                return value;
            }
            return defaultValue;
        }

        public static bool GetCollectData(string Key, bool defaultValue = false)
        {
            string value;
            if (m_CollectDic.TryGetValue(Key, out value))
            {
                return !string.IsNullOrEmpty(value);
            }
            return defaultValue;
        }

        public static void SaveCollect(string Key, string Value)
        {
            if (m_CollectDic.ContainsKey(Key)) m_CollectDic[Key] = Value;
            else m_CollectDic.Add(Key, Value);
            var tempJson = JsonUtility.ToJson(new Serialization<string, string>(m_CollectDic));
            FileManager.WriteFile("Collect", tempJson);
        }

        public static void IsSaveCollect(string Key)
        {
            if (GetCollectData(Key, false) == false)
            {
                SaveCollect(Key, "0");
            }
        }

        public static void AddCollect(string CollectName, int MissionIndex)
        {
            // A collectible counts only once: if CollectName already holds any non-empty value,
            // nothing changes.
            if (GetCollectData(CollectName, false) == false)
            {
                // Marks the item with "1" and then raises its mission's counter.
                SaveCollect(CollectName, "1");
                IsAddCollect("Collect_M" + MissionIndex);
            }

        }

        //判断是否该增加星星
        public static void IsAddCollect(string Key)
        {
            // A missing mission key is read as "1" and so becomes "2", while one seeded by
            // SetAllCollect as "0" becomes "1"; int.Parse throws on non-numeric text.
            int value = int.Parse(GetCollectData(Key, "1"));
            value++;

            SaveCollect(Key, value.ToString());

            // Each new collectible also adds one to the global HaveMissionStar setting, which
            // causes a second file write.
            HaveMissionStar++;
            Debug.Log("-已经有的星星数-" + HaveMissionStar);
        }
        #endregion

        /// <summary>
        /// 任务道具数据
        /// </summary>
        [System.Serializable]
        public class BagData
        {
            public List<BagInfo> bagInfos;

            /// <summary>
            /// Private and not marked for serialization, so it is null after FromJson until Init
            /// builds it.
            /// </summary>
            private Dictionary<string, BagInfo> m_Dic;

            /// <summary>
            /// 初始化道具字典
            /// </summary>
            public void Init()
            {
                // The lookup is rebuilt on each Init; a duplicate ID in bagInfos makes Add throw.
                m_Dic = new Dictionary<string, BagInfo>();
                for (int i = 0; i < bagInfos.Count; i++)
                {
                    m_Dic.Add(bagInfos[i].ID, bagInfos[i]);
                }
            }

            /// <summary>
            /// 通过ID获取道具信息
            /// </summary>
            public BagInfo GetBagInfoByID(string id)
            {
                BagInfo bagInfo;
                // Returns null for an unknown ID; Init must have run first, because m_Dic is
                // created only there.
                m_Dic.TryGetValue(id, out bagInfo);
                return bagInfo;
            }
        }

        [System.Serializable]
        public class BagInfo
        {
            public string ID;//道具ID
            public string Sprite;//图标
            public int Type;//类型
            public string SpriteBig;//大图
        }

    }

}
