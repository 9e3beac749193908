/*
 * Drives the end-of-level screen: the static Succ and Fail helpers open this window and call
 * Success or Failed, which show the matching panel, play a sound and, when IsWhiteBag is false,
 * trade the banner ad for a full-screen one. Success also advances saved progress or, after the
 * last mission, switches to the all-levels-passed panel. The buttons then restart, go to the next
 * mission, return to the start screen or open other windows. Missions from index 15 on are gated
 * by star totals in m_MissUnlockNeed, checked in Btn_Next.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

namespace ShopOL
{
    public class Window_Result : WindowBase
    {
        /// <summary>
        /// Index 0 is the panel shown by Success and index 1 the one shown by Failed; each method
        /// shows one and hides the other.
        /// </summary>
        public GameObject[] m_ResultGos;

        public RectTransform SuccessImage;
        public RectTransform FailImage;

        /// <summary>
        /// Number of MissionName values, read once in Init; a next index equal to it means the last
        /// mission was just won.
        /// </summary>
        private int m_MaxMissionIndex;

        public GameObject PassLevelPanel;
        public GameObject[] WhiteBagHide;
        public GameObject m_FailAnim;
        /// <summary>
        /// Names matched against the argument of WhichFail; the matching position picks the
        /// collected sprite and the Collect flag.
        /// </summary>
        public string[] m_FailOperationName;
        public GameObject m_BackHome;

        public RectTransform Gold;
        public Image NewImage;
        public RectTransform BackButton;

        public Image BtnPlatform;
        public Sprite[] PlatformSprite;

        public GameObject m_NextGo;
        public Image m_NextBlackMask;
        public Image m_NextLevelText;
        public Sprite[] NextLevelSprites;

        public Text ProgressText;
        public Text MoreText;
        public Image MoreGameImage;
        public Sprite[] MoreGameSprites;

        //各个关卡通关星数解锁限制
        int[] m_MissUnlockNeed = new int[] { 15, 17, 19, 21, 23, 25, 27, 29, 31, 32, 34, 36, 38, 40, 42 };
        /// <summary>
        /// Built once in Init and kept alive with autokill off, so Success can replay it with
        /// Restart each time.
        /// </summary>
        private Sequence m_GoldSequence;
        public override void Init(WindowName Name)
        {
            base.Init(Name);
            m_MaxMissionIndex = Enum.GetValues(typeof(MissionName)).Length;
            //检测页面自适应，要等比例缩放
            if (GameDataManager.ScreenAspect >= 2f)
            {
                // Zero-duration tweens set position and scale at once; screens with aspect at
                // least 2 keep full scale, narrower ones shrink to 0.8 and sit at different
                // offsets.
                SuccessImage.DOAnchorPos(new Vector2(0, -100), 0, false);
                FailImage.DOAnchorPos(new Vector2(0, -100), 0, false);
                SuccessImage.DOScale(new Vector3(1, 1, 1), 0);
                FailImage.DOScale(new Vector3(1, 1, 1), 0);
            }
            else
            {
                SuccessImage.DOAnchorPos(new Vector2(0, -50), 0, false);
                FailImage.DOAnchorPos(new Vector2(0, 0), 0, false);
                SuccessImage.DOScale(new Vector3(0.8f, 0.8f, 1f), 0);
                FailImage.DOScale(new Vector3(0.8f, 0.8f, 1f), 0);
            }
            m_GoldSequence = DOTween.Sequence();

            // The gold moves to y = 20 over 0.5 s after a 0.5 s delay, so the whole sequence lasts
            // one second.
            m_GoldSequence.Insert(0.5f, Gold.DOAnchorPosY(20, 0.5f));
            m_GoldSequence.SetAutoKill(false).Pause();
        }

        public override void Open()
        {
            base.Open();
            UIRoot.Instance.m_LoadingBg.raycastTarget = false;
            ProgressText.text = LanguageManager.Instance.GetText("168");
            MoreText.text = LanguageManager.Instance.GetText("169");

            // Language starts at 1, so language 1 uses sprite 0; with the values 1, 2 and 6 cycled
            // by Window_Setting, NextLevelSprites needs at least six entries.
            m_NextLevelText.sprite = NextLevelSprites[GameDataManager.Language - 1];
            m_NextLevelText.SetNativeSize();
        }

        public override void Close()
        {
            base.Close();
            AdManager.Instance.HideClueAd();
            // Clears the new-item marker that WhichFail may have set, so it does not carry over to
            // the next result.
            NewImage.enabled = false;
        }
        public void Success()
        {
            m_GoldSequence.Restart();
            if (!GameDataManager.IsWhiteBag)
            {
                AdManager.Instance.HideBannerAd();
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
            StartTalkingData.TalkingDataSuccess();
            if (GameDataManager.IsOpenSound) { SoundManager.Instance.SetBGM(1); }
            // 取出当前关卡下标加1，避免关卡消息延迟
            int nextMissionIndex = (int)MissionManager.Instance.m_MissionNow.m_MissionName + 1;
            //当index等于下标时表示已通关所有关卡
            if (nextMissionIndex == m_MaxMissionIndex)
            {
                // PassAllLevel replaces the normal success panel; the return skips the panel setup
                // and success sound below, since PassAllLevel plays its own.
                PassAllLevel();
                return;
            }
            else
            {
                // Only missions below 15 are unlocked by winning, and Mission never goes down
                // here; for example, finishing mission 3 with saved Mission 3 raises it to 4,
                // while later missions are unlocked by stars in Btn_Next.
                if ((nextMissionIndex < 15) && nextMissionIndex > GameDataManager.Mission)
                {
                    GameDataManager.Mission = nextMissionIndex;
                }
            }

            // PassLevelPanel is hidden so a panel shown by an earlier PassAllLevel does not stay
            // over this result.
            PassLevelPanel.SetActive(false);
            m_ResultGos[0].SetActive(true);
            m_ResultGos[1].SetActive(false);
            m_NextGo.SetActive(true);
            SoundManager.Instance.PlayEffect(SoundName.common_success);
        }
        public void Failed()
        {
            if (!GameDataManager.IsWhiteBag)
            {
                AdManager.Instance.HideBannerAd();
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

            m_ResultGos[1].SetActive(true);
            m_ResultGos[0].SetActive(false);
            PassLevelPanel.SetActive(false);
            SoundManager.Instance.PlayEffect(SoundName.common_failed);
        }

        public void Btn_Next()
        {
            SoundManager.Instance.PlayEffect(SoundName.common_button);
            int nextMissionIndex = (int)MissionManager.Instance.m_MissionNow.m_MissionName + 1;
            // For next index 15 and above, an already unlocked mission starts directly; otherwise
            // the star total must reach m_MissUnlockNeed[next - 15]. Example: next index 16 needs
            // 17 stars; with 16 stars the clue ad is hidden and the not-enough-stars window opens
            // instead, leaving this window open.
            if (nextMissionIndex >= 15)
            {
                if (GameDataManager.Mission >= nextMissionIndex)
                {
                    Close();
                    GameManager.Instance.StartMission((MissionName)nextMissionIndex);
                }
                else
                {
                    // The table has 15 entries, covering next indices 15 through 29.
                    if (GameDataManager.HaveMissionStar >= m_MissUnlockNeed[nextMissionIndex - 15])
                    {
                        // Saving Mission before StartMission records the unlock, so later visits
                        // take the first branch without checking stars again.
                        GameDataManager.Mission = nextMissionIndex;
                        Close();
                        GameManager.Instance.StartMission((MissionName)nextMissionIndex);
                    }
                    else
                    {
                        AdManager.Instance.HideClueAd();
                        WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ResultStarNotEnough();
                    }
                }
            }
            else
            {
                Close();
                GameManager.Instance.StartMission((MissionName)nextMissionIndex);
            }
        }

        public void Btn_Restart()
        {
            SoundManager.Instance.PlayEffect(SoundName.common_button);
            Close();
            GameManager.Instance.StartMission(MissionManager.Instance.m_MissionNow.m_MissionName);
            // Called after StartMission with the same arguments Window_Pause uses when resuming,
            // so the restarted mission is not left paused.
            GameDataManager.GamePause(1, true);
        }
        public void Btn_Other()
        {
            SoundManager.Instance.PlayEffect(SoundName.common_button);
            GameManager.Instance.BackToStart();
            Close();
        }

        public void PassAllLevel()
        {
            AdManager.Instance.HideBannerAd();
            AdManager.Instance.HideClueAd();
            // Ios and Google hide the platform button and use the first more-games sprite; P3839
            // and TapTap show the button with their own sprite and use the second; other platforms
            // leave both images unchanged.
            if (GameDataManager.m_Platform == GamePlatform.Google || GameDataManager.m_Platform == GamePlatform.Ios)
            {
                BtnPlatform.SetActive(false);
                MoreGameImage.sprite = MoreGameSprites[0];
                MoreGameImage.SetNativeSize();
            }
            else if (GameDataManager.m_Platform == GamePlatform.P3839)
            {
                BtnPlatform.sprite = PlatformSprite[1];
                BtnPlatform.SetNativeSize();

                MoreGameImage.sprite = MoreGameSprites[1];
                MoreGameImage.SetNativeSize();
            }
            else if (GameDataManager.m_Platform == GamePlatform.TapTap)
            {
                BtnPlatform.sprite = PlatformSprite[0];
                BtnPlatform.SetNativeSize();
                MoreGameImage.sprite = MoreGameSprites[1];
                MoreGameImage.SetNativeSize();
            }
            // Oppo and Vivo also hide every WhiteBagHide object.
            if (GameDataManager.m_Platform == GamePlatform.Oppo ||
                GameDataManager.m_Platform == GamePlatform.Vivo)
            {
                for (int i = 0; i < WhiteBagHide.Length; i++)
                {
                    WhiteBagHide[i].SetActive(false);
                }
            }

            SetBackButtonScale();

            PassLevelPanel.SetActive(true);
            SoundManager.Instance.PlayEffect(SoundName.common_success);

            GameDataManager.SaveSetting("PassAllLevel", "1");
        }
        /// <summary>
        /// Same aspect split as Init: full scale on screens with aspect at least 2, 0.8 on narrower
        /// ones, with the anchor moved to match.
        /// </summary>
        void SetBackButtonScale()
        {
            if (GameDataManager.ScreenAspect >= 2f)
            {
                BackButton.DOScale(new Vector3(1, 1, 1), 0);
                BackButton.DOAnchorPos(new Vector2(30, -30), 0, false);
            }
            else
            {
                BackButton.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0);
                BackButton.DOAnchorPos(new Vector2(30, -5), 0, false);
            }
        }
        public void Btn_Collect()
        {
            AdManager.Instance.HideClueAd();
            NewImage.enabled = false;
            // ClickFail is the index from the last WhichFail call, or 0 if it never ran.
            WindowManager.Instance.OpenWindow<Window_Collect>(WindowName.Window_Collect).Btn_UnLockClick(ClickFail);
        }
        #region 静态方法
        public static void Fail()
        {
            WindowManager.Instance.OpenWindow<Window_Result>(WindowName.Window_Result).Failed();
        }
        public static void Fail(string OperationName)
        {
            // Failed runs before WhichFail, so the failure panel is shown before the fail sprite
            // and marker are set.
            WindowManager.Instance.OpenWindow<Window_Result>(WindowName.Window_Result).Failed();
            WindowManager.Instance.GetWindow<Window_Result>(WindowName.Window_Result).WhichFail(OperationName);
        }

        public static void Succ()
        {
            WindowManager.Instance.OpenWindow<Window_Result>(WindowName.Window_Result).Success();
        }
        #endregion
        private int ClickFail;
        private int FailIndex;
        public void WhichFail(string OperationName)
        {

            // An unmatched name and a match on the first entry both give FailIndex 0. Example: a
            // match at position 2 loads the sprite with suffix 3 and uses the flag Collect2.
            FailIndex = 0;
            for (int i = 0; i < m_FailOperationName.Length; i++)
            {
                if (m_FailOperationName[i] == OperationName)
                {
                    FailIndex = i;
                    break;
                }
            }
            ClickFail = FailIndex;
            m_FailAnim.SetActive(true);
            m_FailAnim.GetComponent<Image>().sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.shoponlinetextures, "收集_" + (FailIndex + 1));
            // NewImage is shown only the first time a given fail index is collected; the flag is
            // saved at once so repeats do not show it again.
            if (GameDataManager.GetSetttingData("Collect" + FailIndex, false) == false)
            {
                GameDataManager.SaveSetting("Collect" + FailIndex, "1");
                NewImage.enabled = true;
            }
            StartTalkingData.TalkingDataFailed(FailIndex);
        }

        /// <summary>
        /// 点赞按钮
        /// </summary>
        public void Btn_Like()
        {
            SoundManager.Instance.PlayEffect(SoundName.common_button);
            GameManager.Instance.BtnLike();
        }

        /// <summary>
        /// 更多游戏按钮
        /// </summary>
        public void Btn_MoreGame()
        {
            SoundManager.Instance.PlayEffect(SoundName.common_button);
            GameManager.Instance.BtnMoreGame();
        }

        /// <summary>
        /// taptap点赞按钮
        /// </summary>
        public void Btn_Taptap()
        {
            SoundManager.Instance.PlayEffect(SoundName.common_button);
            GameManager.Instance.BtnTapTap();
        }
        public void Btn_Weibo()
        {
            SoundManager.Instance.PlayEffect(SoundName.common_button);
            GameManager.Instance.BtnWeiBo();
        }
    }
}
