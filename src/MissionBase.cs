/*
 * Base for missions. Init stores the mission's name, and Open and Close toggle the object and the
 * game-wide IsInGame flag; Open also calls TalkingDataBegin.
 */
using UnityEngine;

namespace ShopOL
{
    /// <summary>
    /// 关卡基类
    /// </summary>
    public class MissionBase : MonoBehaviour
    {
        public MissionName m_MissionName { get; private set; }

        public virtual void Init(MissionName Name)
        {
            m_MissionName = Name;
        }

        public virtual void Open()
        {
            gameObject.SetActive(true);
            GameDataManager.IsInGame = true;
            StartTalkingData.TalkingDataBegin();
        }

        public virtual void Close()
        {
            gameObject.SetActive(false);
            GameDataManager.IsInGame = false;
        }
    }
}
