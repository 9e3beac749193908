/*
 * These tests drive the game through the GameTest harness. Send presses a named button on a named
 * window, and Engine simulates the app going to the background, returning, and running frames. The
 * asserts then read Time.timeScale, which windows are open, the AudioSource states, saved
 * settings, and the platform calls logged to Output. The mission, result, settings, photo album
 * and more-games flows are each covered from a button press to the state they leave behind.
 */
using UnityEngine;
using Xunit;

namespace ShopOL.Tests
{
    public class PauseSettingsTests : GameTest
    {
        /// <summary>
        /// Reads every AudioSource on the GameManager object. The tests expect index 0 to carry the
        /// background music clip and index 1 the effect clip.
        /// </summary>
        private static AudioSource[] Sources { get { return GameManager.Instance.gameObject.GetComponents<AudioSource>(); } }

        [Fact]
        public void LeavingAMissionPausesItAndClosingThePauseWindowGoesOn()
        {
            Send("Window_Start", "Btn_Start");
            Send("Window_Bag", "Btn_Setting");
            // The time scale drops to 0 as soon as the app goes to the background, but the pause
            // window appears only when it returns.
            Engine.SendApplicationPause(true);
            Assert.Equal(0f, Time.timeScale);
            Assert.False(IsOpen(WindowName.Window_Pause));

            Engine.SendApplicationPause(false);
            Assert.True(IsOpen(WindowName.Window_Pause));
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal("Paused", Window<Window_Pause>(WindowName.Window_Pause).title.text);
            // On return the banner is hidden and an interstitial is shown. Both calls must appear
            // as adjacent log lines in this order.
            Assert.Contains("AdManager HideBannerAd\nAdManager ShowInterstitialAd", Output.ToString());

            // One close press leaves neither the pause window nor the settings window open and
            // restores the time scale to 1. The ad calls then run the other way: the clue ad is
            // hidden and the banner is shown.
            Send("Window_Pause", "Btn_CloseWindow");
            Assert.False(IsOpen(WindowName.Window_Pause) || IsOpen(WindowName.Window_Setting));
            Assert.Equal(1f, Time.timeScale);
            Assert.Contains("AdManager HideClueAd\nAdManager ShowBannerAd", Output.ToString());
        }

        [Theory]
        [InlineData(GamePlatform.Vivo, false, false)]
        [InlineData(GamePlatform.Google, true, false)]
        [InlineData(GamePlatform.Google, true, true)]
        public void LeavingTheAppPausesOnlyDuringPlay(GamePlatform platform, bool inMission, bool inResult)
        {
            GameDataManager.m_Platform = platform;
            if (inMission) Send("Window_Start", "Btn_Start");
            if (inResult) Window_Result.Fail();
            Engine.SendApplicationPause(true);
            Engine.SendApplicationPause(false);

            // A pause happens only while a mission runs and no result is shown. For example,
            // Google with true and true gives false, so the time scale stays 1 and no pause window
            // opens.
            bool pauses = inMission && !inResult;
            Assert.Equal(pauses ? 0f : 1f, Time.timeScale);
            Assert.Equal(pauses, IsOpen(WindowName.Window_Pause));
        }

        [Fact]
        public void TheSettingsFromTheBagTurnSoundOffAndOn()
        {
            Send("Window_Start", "Btn_Start");
            Send("Window_Bag", "Btn_Setting");
            Window_Setting setting = Window<Window_Setting>(WindowName.Window_Setting);
            Assert.Equal("English", setting.m_LanguageText.text);
            Assert.Equal("Sound_On", setting.m_Sound.sprite.name);

            // The first press turns sound off. It saves "False" into the Setting save file, swaps
            // the sprite, and mutes and stops every source.
            Send("Window_Setting", "Btn_SoundClick");
            Assert.False(GameDataManager.IsOpenSound);
            Assert.Contains("\"False\"", SaveFile("Setting"));
            Assert.Equal("Sound_Off", setting.m_Sound.sprite.name);
            Assert.All(Sources, s => Assert.True(s.mute && !s.isPlaying));

            Send("Window_Setting", "Btn_SoundClick");
            Assert.True(GameDataManager.IsOpenSound);
            Assert.Equal("Sound_On", setting.m_Sound.sprite.name);
            // Turning sound back on restarts the normal background music on the first source and
            // unmutes all of them.
            Assert.Equal("Bgm_Normal", Sources[0].clip.name);
            Assert.All(Sources, s => Assert.True(!s.mute && s.isPlaying));

            // The settings window is closed by a button on the bag window, not by one of its own.
            Send("Window_Bag", "Btn_CloseSetting");
            Assert.False(IsOpen(WindowName.Window_Setting));
        }

        [Fact]
        public void TheLanguageButtonCyclesAndReloadsTheTexts()
        {
            Send("Window_Start", "Btn_Start");
            Send("Window_Bag", "Btn_Setting");
            // Starting from English, three presses step through 日本語 and 中文 and back to English.
            // This leaves Language at 2, so English is index 2.
            string[] labels = { "日本語", "中文", "English" };
            foreach (string label in labels)
            {
                Send("Window_Setting", "Btn_LanguageClick");
                Assert.Equal(label, Window<Window_Setting>(WindowName.Window_Setting).m_LanguageText.text);
            }
            Assert.Equal(2, GameDataManager.Language);
            GameDataManager.Language = 1;
            // From index 1 a press moves to English again. Key 141 then yields "Paused", the same
            // title the pause window shows.
            Send("Window_Setting", "Btn_LanguageClick");
            Assert.Equal("Paused", LanguageManager.Instance.GetText("141"));
        }

        [Fact]
        public void NothingPlaysWhileSoundIsOff()
        {
            // With sound off, StopSound followed by play requests leaves every source silent.
            GameDataManager.IsOpenSound = false;
            SoundManager.Instance.StopSound();
            SoundManager.Instance.PlayEffect(SoundName.common_button);
            SoundManager.Instance.PlayBGM(SoundName.Bgm_Normal);
            Assert.All(Sources, s => Assert.False(s.isPlaying));

            GameDataManager.IsOpenSound = true;
            // After StartSound, an effect plays on the second source, unmuted.
            SoundManager.Instance.StartSound();
            SoundManager.Instance.PlayEffect(SoundName.common_success);
            Assert.Equal("common_success", Sources[1].clip.name);
            Assert.True(Sources[1].isPlaying && !Sources[1].mute);
        }

        [Fact]
        public void ThePhotoAlbumGuidesOnceAndShowsTheSavedFragments()
        {
            // The saved keys HaveDebris1 and HaveDebris4 turn on fragments 1 and 4 of the six,
            // counting from 0, as the array below expects.
            GameDataManager.SaveSetting("HaveDebris1", "1");
            GameDataManager.SaveSetting("HaveDebris4", "1");
            Send("Window_Start", "Btn_PhotoAlbum");
            HighLight highLight = UIRoot.Instance.m_HighLight;
            Assert.True(highLight.gameObject.activeInHierarchy);
            Assert.Equal("This is the album: collect the photo's fragments to make it whole.", highLight.m_GuideText.text);
            // Each Btn_Light press advances the guide one step. The second press closes it and
            // saves PhotoGuide as "1", so a later visit skips the guide.
            Send("m_HighLight", "Btn_Light");
            Assert.Equal("Clear missions to earn photo fragments.", highLight.m_GuideText.text);
            Send("m_HighLight", "Btn_Light");
            Assert.False(highLight.gameObject.activeInHierarchy);
            Assert.Equal("1", GameDataManager.GetSetttingData("PhotoGuide", ""));

            Window_PhotoAlbum album = Window<Window_PhotoAlbum>(WindowName.Window_PhotoAlbum);
            Assert.Equal(new[] { false, true, false, false, true, false }, System.Array.ConvertAll(album.PhotoDebris, d => d.gameObject.activeSelf));
            Assert.False(album.Complete.enabled);

            Send("Window_PhotoAlbum", "Btn_Close");
            // Once PhotoComplete is saved, reopening shows the complete image and hides every
            // fragment, and the guide stays hidden.
            GameDataManager.SaveSetting("PhotoComplete", "1");
            Send("Window_Start", "Btn_PhotoAlbum");
            Assert.False(highLight.gameObject.activeInHierarchy);
            Assert.True(album.Complete.enabled);
            Assert.DoesNotContain(album.PhotoDebris, d => d.gameObject.activeSelf);
        }

        [Fact]
        public void MoreGamesShowsTheTitlesAndOpensThePlatformsLinks()
        {
            // The iOS platform picks the link set. Seven titles are shown and OtherGame4 is
            // hidden.
            GameDataManager.m_Platform = GamePlatform.Ios;
            GameManager.Instance.BtnMoreGame();
            Window_MoreGame moreGame = Window<Window_MoreGame>(WindowName.Window_MoreGame);
            Assert.Equal("More Games", moreGame.MoreGameText.text);
            Assert.Equal(new[] { "Other Game 1", "Other Game 2", "Other Game 3", "Other Game 4", "Other Game 5", "Other Game 6", "中国式班主任" },
                System.Array.ConvertAll(moreGame.OtherGameText, t => t.text));
            Assert.False(moreGame.OtherGame4.gameObject.activeSelf);

            // Two presses, on items 2 and 5, produce only one OpenURL line, and that line carries
            // the link for item 2.
            Send("Window_MoreGame", "Btn_OtherGame", 2);
            Send("Window_MoreGame", "Btn_OtherGame", 5);
            Assert.Single(System.Array.FindAll(Output.ToString().Split('\n'), l => l.StartsWith("OpenURL")));
            Assert.Contains("OpenURL https://itunes.apple.com/app/idYOUR_IOS_APP_ID_2", Output.ToString());
        }
    }
}
