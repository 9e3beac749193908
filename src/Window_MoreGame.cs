/*
 * Shows a list of other games with localized captions and opens a store page for the game the
 * player taps. Init hides OtherGame4 on the Ios and Google platforms, Open fills the seven
 * captions each time the window is shown, and Btn_OtherGame picks a link table by
 * GameDataManager.m_Platform and then by the button's index. Only the branch for the current
 * platform runs, and an index with no case in that branch opens nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace ShopOL
{
    public class Window_MoreGame : WindowBase
    {
        /// <summary>
        /// Heading caption, refilled from the language table on every Open.
        /// </summary>
        public Text MoreGameText;
        /// <summary>
        /// Captions for the game buttons; Open writes indices 0 to 6, so the array must hold at
        /// least seven entries or Open throws.
        /// </summary>
        public Text[] OtherGameText;
        /// <summary>
        /// Hidden once in Init on the Ios and Google platforms; nothing in this window shows it
        /// again.
        /// </summary>
        public Image OtherGame4;

        public override void Init(WindowName Name)
        {
            base.Init(Name);
            // Runs once at setup, so the image stays hidden for every later Open on these
            // platforms.
            if (GameDataManager.m_Platform == GamePlatform.Ios ||
                GameDataManager.m_Platform == GamePlatform.Google)
            {
                OtherGame4.SetActive(false);
            }
        }

        public override void Open()
        {
            base.Open();

            // Captions are reassigned on every Open, so a language change made while the window
            // was closed shows up the next time it opens.
            MoreGameText.text = LanguageManager.Instance.GetText("144");
            OtherGameText[0].text = LanguageManager.Instance.GetText("183");
            OtherGameText[1].text = LanguageManager.Instance.GetText("184");
            OtherGameText[2].text = LanguageManager.Instance.GetText("185");
            OtherGameText[3].text = LanguageManager.Instance.GetText("186");
            OtherGameText[4].text = LanguageManager.Instance.GetText("187");
            OtherGameText[5].text = LanguageManager.Instance.GetText("178");
            // The last caption is a fixed literal and does not follow the language setting.
            OtherGameText[6].text = "中国式班主任";
        }

        /// <summary>
        /// index is the button number passed in from the UI, starting at 1; each platform branch
        /// handles its own subset: Ios 1 to 4, 6 and 7, Google 1 to 4, TapTap and P3839 1 to 7.
        /// </summary>
        public void Btn_OtherGame(int index)
        {
            // The click sound plays for every index, including ones that open nothing.
            SoundManager.Instance.PlayEffect(SoundName.common_button);
            // Platforms other than Ios, Google, TapTap and P3839 fall through every branch and get
            // only the click sound.
            if (GameDataManager.m_Platform == GamePlatform.Ios)
            {
                switch (index)
                {
                    case 1:
                        Application.OpenURL("https://itunes.apple.com/app/idYOUR_IOS_APP_ID_1");
                        break;
                    case 2:
                        Application.OpenURL("https://itunes.apple.com/app/idYOUR_IOS_APP_ID_2");
                        break;
                    case 3:
                        Application.OpenURL("https://itunes.apple.com/app/idYOUR_IOS_APP_ID_3");
                        break;
                    case 4:
                        Application.OpenURL("https://itunes.apple.com/app/idYOUR_IOS_APP_ID_4");
                        break;
                    case 6:
                        Application.OpenURL("https://itunes.apple.com/app/idYOUR_IOS_APP_ID_6");
                        break;
                    case 7:
                        Application.OpenURL("");
                        break;
                }

            }
            else if (GameDataManager.m_Platform == GamePlatform.Google)
            {
                switch (index)
                {
                    case 1:
                        Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_GOOGLE_PACKAGE_ID_1");
                        break;
                    case 2:
                        Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_GOOGLE_PACKAGE_ID_2");
                        break;
                    case 3:
                        Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_GOOGLE_PACKAGE_ID_3");
                        break;
                    case 4:
                        Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_GOOGLE_PACKAGE_ID_4");
                        break;
                }
            }
            else if (GameDataManager.m_Platform ==  GamePlatform.TapTap)
            {
                switch (index)
                {
                    case 1:
                        Application.OpenURL("https://www.taptap.com/app/YOUR_TAPTAP_APP_ID_1");
                        break;
                    case 2:
                        Application.OpenURL("https://www.taptap.com/app/YOUR_TAPTAP_APP_ID_2");
                        break;
                    case 3:
                        Application.OpenURL("https://www.taptap.com/app/YOUR_TAPTAP_APP_ID_3");
                        break;
                    case 4:
                        Application.OpenURL("https://www.taptap.com/app/YOUR_TAPTAP_APP_ID_4");
                        break;
                    case 5:
                        Application.OpenURL("https://www.taptap.com/app/YOUR_TAPTAP_APP_ID_5");
                        break;
                    case 6:
                        Application.OpenURL("https://www.taptap.com/app/YOUR_TAPTAP_APP_ID_6");
                        break;
                    case 7:
                        Application.OpenURL("https://www.taptap.com/app/YOUR_TAPTAP_APP_ID_7");
                        break;
                }
            }
            else if (GameDataManager.m_Platform == GamePlatform.P3839)
            {
                switch (index) {
                    case 1:
                        Application.OpenURL("https://www.3839.com/a/YOUR_3839_APP_ID_1.htm");
                        break;
                    case 2:
                        Application.OpenURL("https://www.3839.com/a/YOUR_3839_APP_ID_2.htm");
                        break;
                    case 3:
                        Application.OpenURL("https://www.3839.com/a/YOUR_3839_APP_ID_3.htm");
                        break;
                    case 4:
                        Application.OpenURL("https://www.3839.com/a/YOUR_3839_APP_ID_4.htm");
                        break;
                    case 5:
                        Application.OpenURL("https://www.3839.com/a/YOUR_3839_APP_ID_5.htm");
                        break;
                    case 6:
                        Application.OpenURL("https://www.3839.com/a/YOUR_3839_APP_ID_6.htm");
                        break;
                    case 7:
                        Application.OpenURL("https://www.3839.com/a/YOUR_3839_APP_ID_7.htm");
                        break;
                }
            }

        }
    }
}
