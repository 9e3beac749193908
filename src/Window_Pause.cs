/*
 * Pauses the game while the pause window is open, swaps the banner ad for a platform-dependent
 * full-screen ad, and on close undoes this and dismisses other windows that may be open over play.
 * Resuming is skipped when the store window is still active, leaving the game paused for it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace ShopOL
{
    public class Window_Pause : WindowBase
    {
        public Text title;
        public override void Init(WindowName Name)
        {
            base.Init(Name);
        }

        public override void Open()
        {
            base.Open();
            // GamePause is called with 0 here and with 1 in Btn_CloseWindow, so the two calls
            // bracket the time the window is shown.
            GameDataManager.GamePause(0, true);
            title.text = LanguageManager.Instance.GetText("141");
            AdManager.Instance.HideBannerAd();
            // Oppo and Vivo get an interstitial; every other platform gets the clue ad, which
            // Btn_CloseWindow hides again.
            if (GameDataManager.m_Platform == GamePlatform.Oppo||
                GameDataManager.m_Platform == GamePlatform.Vivo)
            {
                AdManager.Instance.ShowInterstitialAd();
            }
            else
            {
                AdManager.Instance.ShowClueAd();
            }

        }

        public override void Btn_CloseWindow()
        {
            SoundManager.Instance.PlayEffect(SoundName.common_button);
            Close();
            AdManager.Instance.HideClueAd();
            AdManager.Instance.ShowBannerAd();
            // Each lookup is null-checked and tested for being active, so only windows that exist
            // and are showing get closed.
            Window_AlreadyBuyTip reminder = WindowManager.Instance.GetWindow<Window_AlreadyBuyTip>(WindowName.Window_AlreadyBuyTip);
            if (reminder != null && reminder.gameObject.activeInHierarchy == true)
            {
                reminder.Close();
            }

            Window_Bag bag = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
            if (bag != null && bag.gameObject.activeInHierarchy == true)
            {
                bag.Btn_CloseSetting();
            }

            // An active store keeps the game paused; only with the store closed or absent does the
            // game resume.
            Window_Store store = WindowManager.Instance.GetWindow<Window_Store>(WindowName.Window_Store);
            if (store != null && store.gameObject.activeInHierarchy == true)
            {
                Debug.Log("暂停界面商店检测-----" + store.gameObject.activeInHierarchy.ToString());
            }
            else
            {
                GameDataManager.GamePause(1, true);

            }
        }
    }
}
