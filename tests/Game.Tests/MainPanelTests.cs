/*
 * Checks the hall panel. Each test starts it with GameHost.Hall, which resets, marks the guide
 * finished, launches, clicks play and returns MainPanelControl.instance. The tests then change
 * GameRecord.User fields, GoodsManager flags or the show queue, call panel methods, wait, and
 * check windows through Shown. The daily-login test reuses the saved record across several starts
 * with Hall(true).
 */
using System;
using ClientCore;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MainPanelTests
    {
        /// <summary>
        /// A window that was never loaded counts as not shown, the same as a hidden one.
        /// </summary>
        static bool Shown(string window)
        {
            BaseWindow w = UIManager.instance.GetWindow(window);
            return w != null && w.visible;
        }

        [Fact]
        public void HallShowsTheRecordAndTheButtonsOpenTheirWindows()
        {
            MainPanelControl panel = GameHost.Hall();
            // A fresh record shows 5 stamina, 0 gold, level 1, "Full" and the easy start sprite.
            Assert.Equal("5", panel.PhysicaCount.text);
            Assert.Equal("0", panel.GoldCount.text);
            Assert.Equal("1", panel.CurrentLevelCout.text);
            Assert.Equal("Full", panel.textStaminaStatus.text);
            Assert.Equal("start_easy", panel.StartImage.sprite.name);

            // The label changes as soon as silver is set, with no frame in between, so it follows
            // the record directly.
            GameRecord.User.silver = 250;
            Assert.Equal("250", panel.GoldCount.text);

            panel.OpenDiamondShop();
            Assert.True(Shown("ClickGold"));
            // Settings hides the main panel, and closing GameSetting brings it back.
            panel.OpenSetting();
            Assert.False(Shown("MainPanel"));
            Assert.True(Shown("GameSetting"));
            UIManager.instance.GetWindow("GameSetting").Close();
            Assert.True(Shown("MainPanel"));
        }

        [Fact]
        public void APanelLeftForALevelNoLongerFollowsTheRecord()
        {
            MainPanelControl panel = GameHost.Hall();
            // The label is kept because the panel object is gone after the level starts.
            UnityEngine.UI.Text gold = panel.GoldCount;
            // Send calls OpenStartGame the way SendMessage would, by reflection on the panel's
            // components.
            GameHost.Send(panel.gameObject, "OpenStartGame");
            Host.Wait(3f);
            Assert.Null(GameHost.Window("MainPanel"));
            GameRecord.User.silver = 250;
            // The old label still reads "0", so the panel that left no longer updates from the
            // record.
            Assert.Equal("0", gold.text);
        }

        [Fact]
        public void AfterAWinTheOpenMachineShowsOnceAndThePanelComesBack()
        {
            MainPanelControl panel = GameHost.Hall();
            Host.Wait(2f);
            // These fields set up the conditions the panel checks when it opens: a level past the
            // machine's open level, not the first opening, the machine open, a cooling time an
            // hour ahead, a win and one passed level. The panel is closed and shown again so it
            // runs that check.
            GameRecord.User.level = Constants.GourmetMachineOpenLevel + 1;
            GameRecord.User.IsFirstOpenMachine = false;
            GameRecord.User.IsOpenMachine = true;
            GameRecord.User.MachineCoolingTime = DateTime.Now.AddHours(1).ToString();
            GoodsManager.Singleton.isVectory = true;
            PlayerData.instance.ContinuousPassLevels = 1;
            panel.Close();
            UIManager.instance.ShowWindow("MainPanel", null, UILayer.Popup);
            Host.Wait(1f);
            Assert.True(Shown("GourmetMachine"));
            Assert.False(Shown("MainPanel"));
            UIManager.instance.GetWindow("GourmetMachine").Close();
            Host.Wait(1f);
            Assert.False(Shown("GourmetMachine"));
            Assert.True(Shown("MainPanel"));
        }

        [Fact]
        public void QueuedActivitiesShowOneAtATimeInTypeOrder()
        {
            MainPanelControl panel = GameHost.Hall();
            Host.Wait(1f);
            // LUCKLY is queued twice and GIFTBOX once. With isPlayFilm on, ShowWindow shows
            // nothing.
            panel.AddShowQueue(ACTIVITY_TYPE.LUCKLY);
            panel.AddShowQueue(ACTIVITY_TYPE.GIFTBOX);
            panel.AddShowQueue(ACTIVITY_TYPE.LUCKLY);
            GoodsManager.Singleton.isPlayFilm = true;
            panel.ShowWindow();
            Host.Wait(1f);
            Assert.False(Shown("GiftBox"));

            GoodsManager.Singleton.isPlayFilm = false;
            panel.ShowWindow();
            Host.Wait(1f);
            // GiftBox shows first although it was queued second, and LuckyGuy waits until GiftBox
            // closes.
            Assert.True(Shown("GiftBox"));
            Assert.False(Shown("LuckyGuy"));
            UIManager.instance.GetWindow("GiftBox").Close();
            Host.Wait(1f);
            Assert.True(Shown("LuckyGuy"));
            // The list is already empty while LuckyGuy is still up, so the second LUCKLY entry
            // leaves nothing behind.
            Assert.Equal("{\"showList\":[]}", PlayerData.instance.ShowActivity);
        }

        [Fact]
        public void DailyWindowShowsOnceADayAndAMissedDayRestartsTheStreak()
        {
            GameHost.Hall();
            Host.Wait(1f);
            Assert.True(Shown("DailyLogin"));
            Assert.Single(GameRecord.User.DailyLoginData);
            // The record is saved so that Hall(true) reads it back on the next start. A second
            // start on the same day shows no daily window.
            GameRecord.Singleton.SaveUser(true);

            GameHost.Hall(true);
            Host.Wait(1f);
            Assert.False(Shown("DailyLogin"));

            // Moving the last login back one day, with a streak of 2, makes the next start show
            // the window again while OnDay stays 2.
            GameRecord.User.lastDay--;
            GameRecord.User.LastDayTime = DateTime.Now.AddDays(-1).ToString();
            GameRecord.User.OnDay = 2;
            GameRecord.User.DailyLoginData.Add(DateTime.Now.AddDays(-1).Day);
            GameRecord.Singleton.SaveUser(true);
            GameHost.Hall(true);
            Host.Wait(1f);
            Assert.True(Shown("DailyLogin"));
            Assert.Equal(2, GameRecord.User.OnDay);

            // A last login three days back breaks the streak: OnDay goes back to 1 and the list
            // holds one day.
            GameRecord.User.lastDay--;
            GameRecord.User.LastDayTime = DateTime.Now.AddDays(-3).ToString();
            GameRecord.Singleton.SaveUser(true);
            GameHost.Hall(true);
            Assert.Equal(1, GameRecord.User.OnDay);
            Assert.Single(GameRecord.User.DailyLoginData);
        }
    }
}
