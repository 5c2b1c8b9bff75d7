/*
 * Checks the player record: saving to PlayerPrefs and reading it back after GameHost.Reset(true),
 * Parse defaults, messages published by setters through Messenger.Default, the floor on booster
 * counts, and stat events. Listen subscribes to named messages and collects "name:value" strings
 * from the UserSetting each message carries. PrintStatSpy records the event names StatManager
 * passes to it.
 */
using System.Collections.Generic;
using ClientCore;
using SharpCore.Messaging;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RecordTests
    {
        [Fact]
        public void RecordIsSavedEncodedAndLoadedByTheNextStart()
        {
            GameHost.Reset();
            GameRecord.User.silver = 1234;
            GameRecord.User.level = 4;
            GameRecord.Singleton.SaveUser(true);
            string saved = PlayerPrefs.GetString("UserSetting", string.Empty);
            // The saved text does not contain "1234", so the record is not stored as plain
            // numbers.
            Assert.DoesNotContain("1234", saved);

            // Reset(true) keeps the folder and reloads the prefs, and the dropped singletons then
            // load the saved record. PlayerData.instance.level gives the same level as the record.
            GameHost.Reset(true);
            Assert.Equal(1234, GameRecord.User.silver);
            Assert.Equal(4, PlayerData.instance.level);
        }

        [Fact]
        public void ParseOfNothingStartsANewPlayer()
        {
            GameHost.Reset();
            var user = new UserSetting();
            user.stamina = 1;
            user.Parse(null);
            // Before the tables are loaded, a new player gets 5 stamina; after LoadTables, the
            // table's starting stamina is used.
            Assert.Equal(5, user.stamina);
            TSingleton<TableDB>.Singleton.LoadTables();
            user.stamina = 1;
            user.Parse(null);
            Assert.Equal(TSingleton<TableDB>.Singleton.GameCofnigTable[1].m_InitStamina, user.stamina);
            // Text that gives no record starts a new player too.
            user.stamina = 1;
            user.Parse(" ");
            Assert.Equal(TSingleton<TableDB>.Singleton.GameCofnigTable[1].m_InitStamina, user.stamina);
        }

        /// <summary>The messages of these names, each with the amount it is about as the subscriber reads it.</summary>
        static List<string> Listen(params string[] names)
        {
            var heard = new List<string>();
            foreach (string name in names)
                Messenger.Default.Subscribe<UserSetting>(name, u => heard.Add(name + ":" + (name == "ChangeGold" ? u.silver : name == "ChangeAP" ? u.linePower : u.stamina)));
            return heard;
        }

        [Fact]
        public void CurrenciesPublishOncePerRealChange()
        {
            GameHost.Reset();
            List<string> heard = Listen("ChangeGold", "ChangeAP");
            var user = new UserSetting();
            // Each value is set twice, but only the first assignment is a change, so one message
            // is heard for each.
            user.silver = 10;
            user.silver = 10;
            user.linePower = 3;
            user.linePower = 3;
            Assert.Equal(new[] { "ChangeGold:10", "ChangeAP:3" }, heard);
        }

        [Fact]
        public void StaminaMessageCarriesTheNewCount()
        {
            GameHost.Reset();
            List<string> heard = Listen("ChangeStamina");
            var user = new UserSetting();
            user.stamina = 2;
            user.stamina = 2;
            Assert.Equal(new[] { "ChangeStamina:2" }, heard);
        }

        [Fact]
        public void NegativeBoosterCountReadsAsZero()
        {
            GameHost.Reset();
            var user = new UserSetting();
            // A stored -3 reads as 0, while a positive assignment keeps its value.
            user.Parse("{\"itemZhaDanCount\":-3}");
            Assert.Equal(0, user.itemZhaDanCount);
            user.itemZhaDanCount = 2;
            Assert.Equal(2, user.itemZhaDanCount);
        }

        [Fact]
        public void LevelReportsOnlyAChange()
        {
            GameHost.Reset();
            var levels = new List<string>();
            StatManager.instance.Add(new PrintStatSpy(levels));
            List<string> heard = Listen("ChangeLevel");
            var user = new UserSetting();
            // Only one report follows the two assignments, so setting 1 on a new UserSetting does
            // not count as a change.
            user.level = 1;
            user.level = 2;
            Assert.Single(heard);
            Assert.Equal(new[] { "UserLevel" }, levels);
        }

        /// <summary>
        /// Passes "spy" to the base constructor and keeps only each event's name, ignoring its
        /// parameters.
        /// </summary>
        class PrintStatSpy : PrintStat
        {
            readonly List<string> _events;

            public PrintStatSpy(List<string> events) : base("spy") { _events = events; }

            public override void Event(string name, Dictionary<string, string> param) { _events.Add(name); }
        }
    }
}
