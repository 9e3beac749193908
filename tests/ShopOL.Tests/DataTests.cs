/*
 * Checks how GameDataManager, LanguageManager and TipManager store data in the save folder and
 * read it back. Tests change data through the managers or write a save file by hand, then call
 * Boot to restart on the same folder and check what came back, what was reset and what was logged.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace ShopOL.Tests
{
    public class DataTests : GameTest
    {
        [Fact]
        public void SettingsAreSavedAndReadBackAfterANewBoot()
        {
            // Each setter writes the Setting save at once: the quoted 7 is already in the file
            // before any reboot.
            GameDataManager.Gold = 5;
            GameDataManager.IsBuyAd = true;
            GameDataManager.IsOpenSound = false;
            GameDataManager.Language = 6;
            GameDataManager.Mission = 3;
            GameDataManager.HaveMissionStar = 7;
            GameDataManager.TestClick = 1;
            GameDataManager.IsSkipAD = true;
            Assert.Contains("\"7\"", SaveFile("Setting"));

            Boot();

            Assert.Equal(5, GameDataManager.Gold);
            Assert.True(GameDataManager.IsBuyAd);
            Assert.False(GameDataManager.IsOpenSound);
            Assert.Equal(6, GameDataManager.Language);
            Assert.Equal(3, GameDataManager.Mission);
            Assert.Equal(7, GameDataManager.HaveMissionStar);
            Assert.Equal(1, GameDataManager.TestClick);
            Assert.True(GameDataManager.IsSkipAD);
        }

        [Fact]
        public void ACollectableCountsOnceAndSurvivesANewBoot()
        {
            // An untouched ending reads "0" even though "" is passed as the fallback.
            Assert.Equal("0", GameDataManager.GetCollectData("Collect_M29", ""));

            // Adding the same ending twice counts it once: mission 2's entry, Collect_M2, becomes
            // 1 and the star total is 1, not 2.
            GameDataManager.AddCollect("Ending_Cat", 2);
            GameDataManager.AddCollect("Ending_Cat", 2);

            Assert.Equal("1", GameDataManager.GetCollectData("Collect_M2", ""));
            Assert.Equal(1, GameDataManager.HaveMissionStar);
            Boot();
            Assert.Equal("1", GameDataManager.GetCollectData("Ending_Cat", ""));
            Assert.Equal("1", GameDataManager.GetCollectData("Collect_M2", ""));
            Assert.Equal(1, GameDataManager.HaveMissionStar);
        }

        [Theory]
        [InlineData("Setting")]
        [InlineData("Collect")]
        public void ACorruptSaveShowsTheNoticeAndPlayGoesOnWithEmptyData(string file)
        {
            GameDataManager.Mission = 4;
            GameDataManager.AddCollect("Ending_Cat", 0);
            File.WriteAllText(Path.Combine(SaveFolder, file), "{ not json");

            // Started by hand rather than through Boot's reset and 3 s of frames, so the notice is
            // checked 0.5 s in.
            new GameObject("GameManager").AddComponent<GameManager>();
            Engine.RunFor(0.5f);

            // The notice is the same for both files, and only the corrupt file's data is lost: a
            // bad Setting drops Mission to 0 but keeps the ending, a bad Collect does the reverse.
            Assert.Equal("设置存档损坏！", UIRoot.Instance.m_FloatingText.text);
            Assert.True(UIRoot.Instance.m_FloatingText.gameObject.activeInHierarchy);
            Engine.RunFor(2.5f);
            Assert.True(IsOpen(WindowName.Window_Start));
            Assert.Equal(file == "Setting" ? 0 : 4, GameDataManager.Mission);
            Assert.Equal(file == "Setting" ? "1" : "", GameDataManager.GetCollectData("Ending_Cat", ""));
        }

        [Fact]
        public void BagItemsAreCopiedToTheSaveOnceAndReadFromIt()
        {
            // The first boot copies the bag item list into the BagInfos save; Key has a big
            // sprite, and Coin, a Special item, has none.
            Assert.Contains("Item_Coin", SaveFile("BagInfos"));
            ItemInfo key = GameDataManager.GetItemInfo("Key");
            Assert.Equal(ItemType.Normal, key.m_Type);
            Assert.Equal("Item_Key", key.m_Sprite.name);
            Assert.Equal("Item_Key_Big", key.m_BigSprite.name);
            ItemInfo coin = GameDataManager.GetItemInfo("Coin");
            Assert.Equal(ItemType.Special, coin.m_Type);
            Assert.Null(coin.m_BigSprite);

            // Replacing the save with a Coin-only list and rebooting shows items are then read
            // from the save: Key is missing and its lookup logs an error.
            File.WriteAllText(Path.Combine(SaveFolder, "BagInfos"), "{\"bagInfos\":[{\"ID\":\"Coin\",\"Sprite\":\"Item_Coin\",\"Type\":1}]}");
            Boot();

            Assert.NotNull(GameDataManager.GetItemInfo("Coin"));
            Assert.Null(GameDataManager.GetItemInfo("Key"));
            Assert.Contains("[Error] 没有道具:Key的信息", Output.ToString());
        }

        [Fact]
        public void OperationFlagsAreClearedWhenANewMissionOpens()
        {
            Assert.False(GameDataManager.GetOperation("DoorOpen"));
            GameDataManager.SetOperation("DoorOpen");
            Assert.True(GameDataManager.GetOperation("DoorOpen"));

            // Opening a mission through the start button clears the flag set above.
            Send("Window_Start", "Btn_Start");

            Assert.False(GameDataManager.GetOperation("DoorOpen"));
        }

        [Theory]
        [InlineData(SystemLanguage.ChineseTraditional, 1, "中文")]
        [InlineData(SystemLanguage.Japanese, 6, "日本語")]
        [InlineData(SystemLanguage.German, 2, "English")]
        public void TheFirstBootFollowsTheSystemLanguageAndLaterBootsKeepTheSavedOne(SystemLanguage system, int language, string label)
        {
            // A new folder per language, since the constructor's boot already saved a language in
            // SaveFolder and this case needs a first boot.
            Application.persistentDataPath = SaveFolder + "_" + system;
            Application.systemLanguage = system;
            Boot();
            Assert.Equal(language, GameDataManager.Language);
            Assert.Equal(label, LanguageManager.Instance.GetText("10000"));

            // A second boot under English keeps the saved language.
            Application.systemLanguage = SystemLanguage.English;
            Boot();
            Assert.Equal(language, GameDataManager.Language);
            Assert.Equal(label, LanguageManager.Instance.GetText("10000"));
        }

        [Fact]
        public void AnUnknownTextIdIsLoggedAndGivesAnEmptyText()
        {
            Assert.Equal("", LanguageManager.Instance.GetText("99999"));
            Assert.Contains("[Error] ID = 99999 Language Not Found", Output.ToString());
        }

        [Fact]
        public void TipsAreLoadedAndUnlockedTipsAreSavedOnce()
        {
            // Mission 1 lists its tips in order, and a mission without tips gives null, not an
            // empty list.
            Assert.Equal(new[] { "1_1", "1_2" }, TipManager.Instance.GetNowMissionAllTipsInfo(1).ConvertAll(t => t.ID));
            Assert.Null(TipManager.Instance.GetNowMissionAllTipsInfo(9));

            // Unlocking twice still saves 1_2 once, as the one-item list after the reboot shows.
            TipManager.AddUnLockTip("1_2");
            TipManager.AddUnLockTip("1_2");
            Boot();

            Assert.True(TipManager.Instance.IsUnLock("1_2"));
            Assert.False(TipManager.Instance.IsUnLock("1_1"));
            Assert.Equal(new List<string> { "1_2" }, TipManager.Instance.GetMissionAreadyBuyTips(1));
        }

        [Fact]
        public void AnInvalidTipConfigLogsAndKeepsWhatWasLoaded()
        {
            // A bad config logs an error and leaves the tips already loaded in place, so 2_1 is
            // still found.
            TipManager.Instance.Init(new TextAsset("{ not json"));

            Assert.Contains("[Error] 提示配置文件错误!", Output.ToString());
            Assert.NotNull(TipManager.Instance.GetTipInfoByID("2_1"));
        }
    }
}
