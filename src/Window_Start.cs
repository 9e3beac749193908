/*
 * The start window shows the next mission's number, and its buttons start that mission or open the
 * photo album.
 */
using UnityEngine.UI;

namespace ShopOL
{
    /// <summary>
    /// 开始界面：显示下一关，开始关卡，打开相册
    /// </summary>
    public class Window_Start : WindowBase
    {
        public Text m_MissionText;

        private int m_MissionIndex;

        public void RefreshMissionInfo(int MissionIndex)
        {
            m_MissionIndex = MissionIndex;
            // The index is zero-based but shown one-based: index 4 fills entry 1001's placeholder
            // with 5.
            m_MissionText.text = string.Format(LanguageManager.Instance.GetText("1001"), MissionIndex + 1);
        }

        public void Btn_Start()
        {
            SoundManager.Instance.PlayEffect(SoundName.common_button);
            // The index becomes the mission enum, so 0 starts Mission1; it stays 0 until
            // RefreshMissionInfo is called.
            GameManager.Instance.StartMission((MissionName)m_MissionIndex);
        }

        public void Btn_PhotoAlbum()
        {
            SoundManager.Instance.PlayEffect(SoundName.common_button);
            WindowManager.Instance.OpenWindow<Window_PhotoAlbum>(WindowName.Window_PhotoAlbum);
        }
    }
}
