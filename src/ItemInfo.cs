/*
 * Holds one item's ID and type; both sprites stay null until they are assigned after construction.
 */
using UnityEngine;

namespace ShopOL
{
    /// <summary>
    /// 道具信息
    /// </summary>
    public class ItemInfo
    {
        public string m_ID;
        public ItemType m_Type;
        public Sprite m_Sprite;
        public Sprite m_BigSprite;

        public ItemInfo(string ID, ItemType Type)
        {
            m_ID = ID;
            m_Type = Type;
        }
    }
}
