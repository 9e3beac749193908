/*
 * Declares the plain data classes that JsonUtility fills from the language, chat and game text
 * tables. It also declares two wrappers that let JsonUtility store a List or a Dictionary.
 * GameDataManager uses the dictionary wrapper for its settings and collection saves, which are
 * written as two parallel lists of keys and values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace ShopOL
{
    [Serializable]
    public class GameDatas
    {
        public GameData[] Infos;
    }
    [Serializable]
    public class GameData
    {
        public string[] Texts;
    }


    #region 语言模块
    [Serializable]
    public class LanguageData
    {
        public LanguageModel[] languageText;
    }
    [Serializable]
    public class LanguageModel
    {
        public string ID;//编号
        public string Ch;//中文
        public string En;//英文
        public string Ge;//德语
        public string Ru;//俄语
        public string Fr;//法语
        public string Ja;//日语
        public string Rok;//韩语
    }
    [Serializable]
    public class TextsData
    {
        public string text = "";
        /// <summary>
        /// These defaults stay in place when LanguageManager fills only text.
        /// </summary>
        public string faceType = "1";
        public string Shake = "";

    }
    #endregion

    [Serializable]
    public class ChatsData
    {
        public ChatText[] chatsText;
    }

    [Serializable]
    public class ChatText
    {
        public string ID;//编号
        public string Ch;//中文
        public string En;//英文
        public string Ge;//德语
        public string Ru;//俄语
        public string Fr;//法语
        public string Ja;//日语
        public string Rok;//韩语
        public string RoleID;//所属角色ID
        public string Des;// 动作指令
        public string FaceType;//表情类型
        public string Shake = "";//震动
    }

    /// <summary>
    /// JsonUtility不能直接序列化List，包一层
    /// </summary>
    [Serializable]
    public class Serialization<T>
    {
        [SerializeField]
        List<T> target;

        public Serialization(List<T> target)
        {
            this.target = target;
        }

        public List<T> ToList()
        {
            return target;
        }
    }

    /// <summary>
    /// JsonUtility不能直接序列化Dictionary，键和值分成两个List
    /// </summary>
    [Serializable]
    public class Serialization<TKey, TValue>
    {
        [SerializeField]
        List<TKey> keys;
        [SerializeField]
        List<TValue> values;

        public Serialization(Dictionary<TKey, TValue> target)
        {
            // A Dictionary enumerates Keys and Values in the same order, so index i in both lists
            // forms one pair.
            keys = new List<TKey>(target.Keys);
            values = new List<TValue>(target.Values);
        }

        public Dictionary<TKey, TValue> ToDictionary()
        {
            Dictionary<TKey, TValue> target = new Dictionary<TKey, TValue>();
            for (int i = 0; i < keys.Count; i++)
            {
                // Indexer assignment means a repeated key keeps its last value; if values is
                // shorter than keys, the index lookup throws.
                target[keys[i]] = values[i];
            }
            return target;
        }
    }

}
