/*
 * Checks the gold paid for winning a level, daily profits and booster profits. Each test drives
 * the game through a simulated host that advances frames or simulated seconds, then reads the
 * currency and the saved user record. Victory tests make a level object, press C, and compare
 * Silver with the m_LevelBaseAward of that level's LevelGoldTable row. The profit tests shift the
 * saved user's day fields back so the next hall start counts as a new day. All state lives in
 * singletons such as CurrencyManager, GameRecord.User and UIManager, so each test reads Silver
 * first and asserts only the change.
 */
using ClientCore;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RewardTests
    {
        /// <summary>
        /// With a video fill, times is 2 and Silver must grow by twice the award. Without one,
        /// times is 1: pressing Watch leaves Silver unchanged, and the GameVictory message closes
        /// the window and pays once.
        /// </summary>
        [Theory]
        [InlineData(true, 2)]
        [InlineData(false, 1)]
        public void VictoryPaysTheLevelGoldDoubledOnlyByAWatchedVideo(bool videoFills, int times)
        {
            BoardTests.StartLevelFromHall();
            // HasFill is set before the level is built, so the victory window sees the chosen ad
            // state.
            Ads.AdNetwork.HasFill = videoFills;
            GameHost.Make("TestLevel", "SpriteRenderer", "TestLevel");
            Host.Frame();
            int silver = CurrencyManager.instance.Silver;
            Host.PressKey(KeyCode.C);
            Host.Frame();
            GameObject window = GameHost.Window("GameVictory");
            Assert.True(window.activeSelf);
            // The level counter already reads 2 once the victory window shows, before any reward
            // is taken.
            Assert.Equal(2, GameRecord.User.level);

            // A watched video doubles the reward, counts it up and pays; without one the player closes the window.
            GameHost.Send(window, "Watch");
            // 3.5 simulated seconds cover the video and the count-up before Silver is read.
            Host.Wait(3.5f);
            if (!videoFills)
            {
                Assert.Equal(silver, CurrencyManager.instance.Silver);
                GameHost.Send(window, "GameVictory");
                Host.Wait(1.5f);
            }
            // Row 1 is the level just won; an award of 50 would give silver + 100 with a video and
            // silver + 50 without.
            int reward = TSingleton<TableDB>.Singleton.LevelGoldTable[1].m_LevelBaseAward;
            Assert.Equal(silver + reward * times, CurrencyManager.instance.Silver);
            Assert.False(window.activeSelf);
            // The next level is entered.
            Host.Wait(3f);
            Assert.Equal(2, GridManager.Instance().getLevelConfig().getIntLevelName());
        }

        [Fact]
        public void EachLevelsVictoryPaysThatLevelsRewardAndEntersTheNext()
        {
            BoardTests.StartLevelFromHall();
            // With no fill, each victory is closed through its GameVictory message and pays the
            // base award once.
            Ads.AdNetwork.HasFill = false;
            // The second pass needs the first to have entered level 2, since it compares Silver
            // against row 2 and expects level 3 to load.
            for (int level = 1; level <= 2; level++)
            {
                GameHost.Make("TestLevel", "SpriteRenderer", "TestLevel");
                Host.Frame();
                int silver = CurrencyManager.instance.Silver;
                Host.PressKey(KeyCode.C);
                Host.Frame();
                GameHost.Send(GameHost.Window("GameVictory"), "GameVictory");
                Host.Wait(1.5f);
                Assert.Equal(silver + TSingleton<TableDB>.Singleton.LevelGoldTable[level].m_LevelBaseAward, CurrencyManager.instance.Silver);
                Host.Wait(3f);
                Assert.Equal(level + 1, GridManager.Instance().getLevelConfig().getIntLevelName());
            }
        }

        [Fact]
        public void ProfitsOfANewDayShowAfterTheDailyWindowSurviveARestartAndArePaidOnce()
        {
            GameHost.Hall();
            for (int point = 1; point <= 11; point++)
                GameRecord.User.finishPoint.Add(point);
            GameRecord.User.progressPlot = 1;
            // Moving lastDay back by one and LastDayTime back a day, then saving and restarting
            // with Hall(true), makes the start count as a new day. DailyLogin then opens first,
            // and Profits shows once it is closed.
            GameRecord.User.lastDay--;
            GameRecord.User.LastDayTime = System.DateTime.Now.AddDays(-1).ToString();
            GameRecord.Singleton.SaveUser(true);
            GameHost.Hall(true);
            Host.Wait(1f);
            UIManager.instance.GetWindow("DailyLogin").Close();
            Host.Wait(1f);
            var profits = (UIProfits)UIManager.instance.GetWindow("Profits");
            Assert.True(profits.visible);
            int sum = ProfitManager.instance.profitsCount;
            Assert.InRange(sum, 100, 299);
            Assert.Equal(sum.ToString(), profits.profitsText.text);

            // A second restart still shows the same sum, so the amount is kept across restarts
            // rather than rolled again.
            GameHost.Hall(true).OpenProfits();
            Host.Wait(1f);
            profits = (UIProfits)UIManager.instance.GetWindow("Profits");
            Assert.Equal(sum.ToString(), profits.profitsText.text);
            int silver = CurrencyManager.instance.Silver;
            // TakeProfits opens GetProfits, and its GetReward pays the sum, sets IsProfitsTime and
            // shows the profitsTime timer on the main panel.
            profits.TakeProfits();
            GameHost.Send(GameHost.Window("GetProfits"), "GetReward");
            Host.Wait(1f);
            Assert.Equal(silver + sum, CurrencyManager.instance.Silver);
            Assert.True(GameRecord.User.IsProfitsTime);
            Assert.True(MainPanelControl.instance.visible && MainPanelControl.instance.profitsTime.gameObject.activeSelf);
            // Reopening and taking again does not show GetProfits, so the same day's profits are
            // paid only once.
            UIManager.instance.ShowWindow("Profits", Constants.EMPTY_PARAM);
            profits.TakeProfits();
            Assert.False(UIManager.instance.GetWindow("GetProfits").visible);
        }

        [Theory]
        [InlineData(RewardType.BombType)]
        [InlineData(RewardType.RainbowType)]
        [InlineData(RewardType.ZhaYaoType)]
        [InlineData(RewardType.HammerType)]
        public void ProfitsPayGoldAndTheirBoosterIntoTheSavedRecord(RewardType booster)
        {
            GameHost.Hall();
            int silver = CurrencyManager.instance.Silver;
            // The test expects these arguments to pay 300 gold and 2 of the given booster.
            UIManager.instance.ShowWindow("GetProfits", new object[] { 300, true, booster, 2 });
            GameHost.Send(GameHost.Window("GetProfits"), "GetReward");
            Host.Wait(1f);

            // The player quits and starts again: the record is read back.
            Host.Quit();
            GameHost.Reset(true);
            UserSetting user = GameRecord.User;
            Assert.Equal(silver + 300, user.silver);
            // Slot 0 is padding so index i lines up with (int)booster; only the chosen booster's
            // count must be 2, and every other count must be 0.
            int[] counts = { 0, user.itemZhaDanCount, user.itemCaihongCount, user.itemZhaYaoCount, user.itemChuiziCount };
            for (int i = 1; i < counts.Length; i++)
                Assert.Equal(i == (int)booster ? 2 : 0, counts[i]);
        }
    }
}
