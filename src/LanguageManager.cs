/*
 * Builds a lookup from text ID to the string for the saved language, read from the LanguageText
 * JSON in the data bundle. On first launch Init picks a language code from the system language and
 * stores it in GameDataManager, then fills the lookup. GetLanguageInfo can be called again after
 * the code changes to rebuild the lookup.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ShopOL
{
    /// <summary>
    /// 语言管理器
    /// </summary>
    public class LanguageManager
    {
        private static LanguageManager m_Instance;

        public static LanguageManager Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new LanguageManager();
                }
                return m_Instance;
            }
        }

        private Dictionary<string, TextsData> m_TextDic { get; set; } = new Dictionary<string, TextsData>();


        public void Init()
        {
            // -1 is the setting's default and means no language has been saved yet.
            if (GameDataManager.Language == -1)
            {
                GameDataManager.Language = GetNowLanguage();
            }
            GetLanguageInfo();
        }
        /// <summary>
        /// 设置对应的语言信息
        /// </summary> 
        public void GetLanguageInfo()
        {
            m_TextDic.Clear();

            // The table is parsed again from the bundle on each call.
            LanguageData data = JsonUtility.FromJson<LanguageData>(AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.shoponlinegamedatas, "LanguageText").text);
            for (int i = 0; i < data.languageText.Length; i++)
            {
                string Text = "";

                // Codes 1, 2 and 6 select the Chinese, English and Japanese columns; any other
                // code falls back to English.
                switch (GameDataManager.Language)
                {
                    case 1:
                        Text = data.languageText[i].Ch;
                        break;
                    case 2:
                        Text = data.languageText[i].En;
                        break;
                    case 6:
                        Text = data.languageText[i].Ja;
                        break;
                    default:
                        Text = data.languageText[i].En;
                        break;
                }

                // Only text is filled; faceType and Shake keep their defaults.
                TextsData TD = new TextsData();
                TD.text = Text;

                // Indexer assignment lets a later row with the same ID replace an earlier one.
                m_TextDic[data.languageText[i].ID] = TD;

            }


        }

        //获取指定ID的文本
        public string GetText(string id)
        {
            TextsData datas;
            // For an unknown ID the error is logged and the text is empty.
            if (!m_TextDic.TryGetValue(id, out datas))
            {
                Debug.LogError(string.Format("ID = {0} Language Not Found", id));
                return "";
            }
            return datas.text;
        }

        /// <summary>
        /// 1中文
        /// 2英文
        /// 6日语
        /// </summary>
        public int GetNowLanguage()
        {
            SystemLanguage systemLanguage = Application.systemLanguage;
            // All three Chinese variants map to 1, and any language not listed maps to English, 2.
            switch (systemLanguage)
            {
                case SystemLanguage.Chinese:
                case SystemLanguage.ChineseSimplified:
                case SystemLanguage.ChineseTraditional:
                    return 1;
                case SystemLanguage.English:
                    return 2;
                case SystemLanguage.Japanese:
                    return 6;
                default:
                    return 2;
            }
        }
    }
}
