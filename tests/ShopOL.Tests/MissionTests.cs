/*
 * Plays missions through the start and result windows and checks MissionManager's stacks of panels
 * and pops. Tests press buttons with Send, which also runs a second of frames, or call
 * Window_Result.Succ and Fail directly. They then read window state, the current mission,
 * GameDataManager progress and the lines logged by ad, analytics and URL calls. StartAt jumps to a
 * mission by pointing the start window at it before pressing start.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ShopOL.Tests
{
    public class MissionTests : GameTest
    {
        private static MissionManager Missions { get { return MissionManager.Instance; } }

        private static Window_Result Result { get { return Window<Window_Result>(WindowName.Window_Result); } }

        /// <summary>
        /// The pop background counts as shown while its Image is enabled.
        /// </summary>
        private static bool BackgroundShown { get { return UIRoot.Instance.m_PopBGTrans.GetComponent<Image>().enabled; } }

        /// <summary>
        /// Refreshing the start window to a mission makes Btn_Start open that mission instead of
        /// the one saved as progress.
        /// </summary>
        private void StartAt(MissionName mission)
        {
            Window<Window_Start>(WindowName.Window_Start).RefreshMissionInfo((int)mission);
            Send("Window_Start", "Btn_Start");
        }

        [Fact]
        public void StartButtonOpensTheBagAndTheShownMission()
        {
            Send("Window_Start", "Btn_Start");

            Assert.False(IsOpen(WindowName.Window_Start));
            Assert.True(IsOpen(WindowName.Window_Bag));
            Assert.Equal(MissionName.Mission1, Missions.m_MissionNow.m_MissionName);
            Assert.Same(UIRoot.Instance.m_MissionPanel, Missions.m_MissionNow.transform.parent);
            Assert.True(GameDataManager.IsInGame);
            // Mission 1 logs an analytics begin but no network check; starting Mission3 later does
            // log one, reporting True since GameTest sets a LAN connection.
            Assert.Contains("TalkingData Mission OnBegin 关卡1", Output.ToString());
            Assert.DoesNotContain("PSDK StartNetWorkCheck", Output.ToString());

            // GoNext replaces the current mission, so the mission panel still has one child.
            GameManager.Instance.GoNext();

            Assert.Equal(MissionName.Mission2, Missions.m_MissionNow.m_MissionName);
            Assert.Equal(1, UIRoot.Instance.m_MissionPanel.childCount);
            GameManager.Instance.StartMission(MissionName.Mission3);
            Assert.Contains("PSDK StartNetWorkCheck True", Output.ToString());
        }

        [Fact]
        public void PanelsCloseLastInFirstOutBehindTheBlackCoverWhenAsked()
        {
            PanelBase plain = new GameObject("Plain").AddComponent<PanelBase>();
            PanelBase dark = new GameObject("Dark").AddComponent<PanelBase>();
            // Both flags set make opening and closing run behind the black loading cover.
            dark.m_IsDrakOpenClose = new[] { true, true };

            Missions.OpenPanel(plain);
            Missions.OpenPanel(dark);
            // Deactivating it right after OpenPanel shows the panel is activated later, about 0.35
            // s in under the cover, which is gone by 0.7 s.
            dark.gameObject.SetActive(false);
            Assert.True(UIRoot.Instance.m_LoadingBg.gameObject.activeSelf);
            Engine.RunFor(0.35f);
            Assert.True(dark.gameObject.activeSelf);
            Engine.RunFor(0.35f);
            Assert.False(UIRoot.Instance.m_LoadingBg.gameObject.activeSelf);

            // ClosePanel takes the last panel opened and hides it only after the 0.35 s cover;
            // CloseAllPanel then hides the plain one without delay.
            Missions.ClosePanel();
            Assert.True(dark.gameObject.activeSelf);
            Engine.RunFor(0.35f);
            Assert.False(dark.gameObject.activeSelf);
            Assert.True(plain.gameObject.activeSelf);
            Missions.CloseAllPanel();
            Assert.False(plain.gameObject.activeSelf);
        }

        [Fact]
        public void PopsStackAndTheBackgroundShowsWhileAnOpenPopAsksForIt()
        {
            PopBase withBG = new GameObject("WithBG").AddComponent<PopBase>();
            withBG.m_ShowBG = true;
            PopBase plain = new GameObject("Plain").AddComponent<PopBase>();

            // The background stays while any open pop asked for it: closing the plain pop keeps
            // it, and closing withBG while only plain remains hides it.
            Missions.OpenPop(withBG);
            Missions.OpenPop(plain);
            Assert.True(BackgroundShown);
            // Pops are stacked as children of m_PopPanel in opening order.
            Assert.Same(plain.transform, Missions.m_PopPanel.GetChild(1));
            Missions.ClosePop();
            Assert.False(plain.gameObject.activeSelf);
            Assert.True(BackgroundShown);

            Missions.OpenPop(plain);
            Missions.OpenPop(withBG);
            Missions.ClosePop();
            Assert.False(BackgroundShown);
            Assert.True(plain.gameObject.activeSelf);

            Missions.OpenPop(withBG);
            Missions.CloseAllPop();
            Assert.False(withBG.gameObject.activeSelf || plain.gameObject.activeSelf || BackgroundShown);
            // DestroyAllPop destroys the pop objects rather than only hiding them.
            Missions.DestroyAllPop();
            Assert.True(withBG == null && plain == null);
        }

        [Fact]
        public void BagPopsLoadOnceAndAreReusedUntilDestroyed()
        {
            Send("Window_Start", "Btn_Start");
            // A bag pop is loaded by name into the pop panel and shows the background.
            Missions.OpenBagPop("TestBagPop");
            BagPopBase first = Missions.m_PopPanel.GetChild(0).GetComponent<BagPopBase>();
            Assert.Equal("TestBagPop", first.m_BagPopName);
            Assert.True(BackgroundShown);

            Missions.ClosePop();
            // Opening it again after ClosePop reuses the same instance instead of loading a second
            // copy.
            Missions.OpenBagPop("TestBagPop");
            Assert.Equal(1, Missions.m_PopPanel.childCount);
            Assert.True(first.gameObject.activeSelf);

            Missions.DestroyBagPop("TestBagPop");
            Assert.True(first == null);
            // ClearAll empties the mission panel, the current mission included.
            Missions.ClearAll();
            Assert.Equal(0, UIRoot.Instance.m_MissionPanel.childCount);
        }

        [Fact]
        public void SuccessShowsTheResultMovesTheProgressAndReportsIt()
        {
            Send("Window_Start", "Btn_Start");
            // Succ shows the first result object and the Next button, raises progress from 0 to 1,
            // and logs an interstitial ad and a completed mission.
            Window_Result.Succ();

            Assert.True(IsOpen(WindowName.Window_Result));
            Assert.True(Result.m_ResultGos[0].activeSelf);
            Assert.False(Result.m_ResultGos[1].activeSelf);
            Assert.True(Result.m_NextGo.activeSelf);
            Assert.Equal(1, GameDataManager.Mission);
            Assert.Contains("AdManager ShowInterstitialAd", Output.ToString());
            Assert.Contains("TalkingData Mission OnCompleted 关卡1", Output.ToString());
        }

        [Fact]
        public void SuccessFromMissionFifteenOnLeavesTheProgressToTheStarGate()
        {
            GameDataManager.m_Platform = GamePlatform.Google;
            StartAt(MissionName.Mission15);
            // From mission 15 on, Succ leaves progress at 0 and the log shows a clue ad call.
            Window_Result.Succ();

            Assert.Equal(0, GameDataManager.Mission);
            Assert.Contains("AdManager ShowClueAd", Output.ToString());
        }

        [Theory]
        [InlineData(GamePlatform.Google, null, "MoreGame_Google")]
        [InlineData(GamePlatform.TapTap, "Btn_TapTap", "MoreGame_Store")]
        [InlineData(GamePlatform.Vivo, "Btn_Like", "MoreGame")]
        public void TheLastMissionShowsTheEndPanelForThePlatform(GamePlatform platform, string button, string moreGame)
        {
            GameDataManager.m_Platform = platform;
            // Passing mission 30 shows the pass-all panel, stores PassAllLevel and picks button
            // and more-game art by platform: none on Google, Btn_TapTap on TapTap, Btn_Like on
            // Vivo.
            StartAt(MissionName.Mission30);
            Window_Result.Succ();

            Assert.True(Result.PassLevelPanel.activeSelf);
            Assert.Equal("1", GameDataManager.GetSetttingData("PassAllLevel", ""));
            Assert.Equal(button != null, Result.BtnPlatform.gameObject.activeSelf);
            if (button != null) Assert.Equal(button, Result.BtnPlatform.sprite.name);
            Assert.Equal(moreGame, Result.MoreGameImage.sprite.name);
            // The first WhiteBagHide object is shown on each platform here except Vivo.
            Assert.Equal(platform != GamePlatform.Vivo, Result.WhiteBagHide[0].activeSelf);
        }

        [Fact]
        public void FailureShowsTheEndingCollectsItAndMarksItNewOnlyOnce()
        {
            Send("Window_Start", "Btn_Start");
            // Fail with no id shows the second result object, the failure one.
            Window_Result.Fail();
            Assert.True(Result.m_ResultGos[1].activeSelf);
            Assert.False(Result.m_ResultGos[0].activeSelf);
            Result.Close();

            // Fail_3 maps to index 2: its art is 收集_3, it sets Collect2 and logs failure id 2, and
            // NewImage marks only the first time.
            Window_Result.Fail("Fail_3");
            Assert.Equal("收集_3", Result.m_FailAnim.GetComponent<Image>().sprite.name);
            Assert.Equal("1", GameDataManager.GetSetttingData("Collect2", ""));
            Assert.True(Result.NewImage.enabled);
            Assert.Contains("TalkingData Mission OnFailed 关卡1 失败ID 2", Output.ToString());

            // The collect window opens on the same ending art.
            Send("Window_Result", "Btn_Collect");
            Assert.Equal("收集_3", Window<Window_Collect>(WindowName.Window_Collect).m_CollectImage.sprite.name);
            Result.Close();
            Window_Result.Fail("Fail_3");
            Assert.False(Result.NewImage.enabled);
        }

        [Fact]
        public void NextBelowFifteenOpensTheNextMissionAtOnce()
        {
            Send("Window_Start", "Btn_Start");
            Window_Result.Succ();
            Send("Window_Result", "Btn_Next");

            Assert.False(IsOpen(WindowName.Window_Result));
            Assert.Equal(MissionName.Mission2, Missions.m_MissionNow.m_MissionName);
        }

        [Theory]
        [InlineData(14, 0, false)]
        [InlineData(14, 15, true)]
        [InlineData(15, 0, true)]
        public void NextFromFifteenOnNeedsTheMissionUnlockedOrEnoughStars(int mission, int stars, bool opens)
        {
            // Progress 14 with 0 stars refuses mission 16 and opens Window_CW with the star
            // message; 15 stars, or progress already at 15, opens it and progress becomes 15.
            GameDataManager.Mission = mission;
            GameDataManager.HaveMissionStar = stars;
            StartAt(MissionName.Mission15);
            Window_Result.Succ();
            Send("Window_Result", "Btn_Next");

            Assert.Equal(opens ? MissionName.Mission16 : MissionName.Mission15, Missions.m_MissionNow.m_MissionName);
            Assert.Equal(opens ? 15 : 14, GameDataManager.Mission);
            Assert.Equal(!opens, IsOpen(WindowName.Window_Result));
            Assert.Equal(!opens, IsOpen(WindowName.Window_CW));
            if (!opens) Assert.Equal("Not enough stars: collect more endings to unlock the next mission!", Window<Window_CW>(WindowName.Window_CW).m_Text.text);
        }

        [Fact]
        public void RestartOpensTheSameMissionAndOtherGoesBackToTheStartWindow()
        {
            StartAt(MissionName.Mission4);
            MissionBase first = Missions.m_MissionNow;
            Window_Result.Fail();
            // Restart destroys the old mission object and builds a new Mission4, with time running
            // at normal speed.
            Send("Window_Result", "Btn_Restart");

            Assert.True(first == null);
            Assert.Equal(MissionName.Mission4, Missions.m_MissionNow.m_MissionName);
            Assert.Equal(1f, Time.timeScale);

            Window_Result.Fail();
            // Other returns to the start window, which still names mission 4 though progress never
            // rose from 0.
            Send("Window_Result", "Btn_Other");
            Assert.True(IsOpen(WindowName.Window_Start));
            Assert.False(IsOpen(WindowName.Window_Bag) || IsOpen(WindowName.Window_Result) || GameDataManager.IsInGame);
            Assert.Equal("Mission 4", Window<Window_Start>(WindowName.Window_Start).m_MissionText.text);
        }

        [Fact]
        public void LinkButtonsOpenEachPlatformsPage()
        {
            Send("Window_Start", "Btn_Start");
            Window_Result.Succ();
            Send("Window_Result", "Btn_Like");
            Send("Window_Result", "Btn_Weibo");
            Send("Window_Result", "Btn_MoreGame");
            Assert.True(IsOpen(WindowName.Window_MoreGame));
            // Like opens different pages on Vivo and TapTap; Btn_MoreGame on Vivo opens the
            // MoreGame window and logs no URL, but on MaoZhua it opens a page.
            GameDataManager.m_Platform = GamePlatform.TapTap;
            Send("Window_Result", "Btn_Like");
            Send("Window_Result", "Btn_Taptap");
            GameDataManager.m_Platform = GamePlatform.MaoZhua;
            Send("Window_Result", "Btn_MoreGame");

            // Exactly five OpenURL lines, in the order the buttons were pressed.
            Assert.Equal(string.Join("\n", "OpenURL " + AppConst.LikeUrl, "OpenURL https://weibo.com/0000000000/", "OpenURL " + AppConst.LikeTapUrl,
                "OpenURL https://www.taptap.com/developer/00000", "OpenURL http://www.norvario.example"),
                string.Join("\n", System.Array.FindAll(Output.ToString().Split('\n'), l => l.StartsWith("OpenURL"))));
        }
    }
}
