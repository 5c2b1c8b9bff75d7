/*
 * Builds hall characters with GameHost.Make and drives them through timed steps, asserting on
 * animator integers, positions, active flags and manager lookups. A Make spec names components,
 * field settings such as BrunoAI.waitTime = 2, item lists whose items are then found as children,
 * and child objects such as "Stage2: Animator". Film characters need GameRecord.User.progressPlot
 * set before StartFilmCharacters creates FilmInvolvedAICtrl and fires its start event. Path builds
 * PathManager routes from child points for the customers and the guest. Host.Wait and Host.Frame
 * advance the scene between asserts, so each expected value belongs to the time accumulated since
 * the last start call.
 */
using System.Collections.Generic;
using System.Linq;
using ClientCore;
using SWS;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The hall map's characters, made as the hall scene holds them.</summary>
    public class CharacterTests
    {
        /// <summary>
        /// Each point becomes a child of the path in the order given. SetParent with false,
        /// followed by setting the world position, puts each point exactly at the given position.
        /// </summary>
        static PathManager Path(params Vector3[] points)
        {
            var path = new GameObject("Path").AddComponent<PathManager>();
            foreach (Vector3 p in points)
            {
                var point = new GameObject("Point").transform;
                point.SetParent(path.transform, false);
                point.position = p;
            }
            return path;
        }

        /// <summary>The hall's FilmInvolvedAICtrl; the Play button (UIBeginGame.ClickPlay) starts its characters.</summary>
        static void StartFilmCharacters()
        {
            // The controller gets 0.6 seconds before ExecuteStartEvent, the call the Play button
            // makes. The enable test below splits these same steps to toggle Lily in between.
            new GameObject("FilmInvolvedAICtrl").AddComponent<FilmInvolvedAICtrl>();
            Host.Wait(0.6f);
            FilmInvolvedAICtrl.instance.ExecuteStartEvent();
        }

        [Fact]
        public void BrunoPlaysRestsAndPlaysAgainWithTheChosenInstrument()
        {
            GameHost.Reset();
            PlayerData.instance.BrunoInstrumentType = (int)BrunoType.Cello;
            GameObject bruno = GameHost.Make("Bruno", "Animator", "splineMove", "ItemList.Items = Cello, Accordion", "BrunoAI.waitTime = 2", "BrunoAI.idleTime = 3");
            Animator anim = bruno.GetComponent<Animator>();
            GameObject cello = bruno.transform.Find("Cello").gameObject, accordion = bruno.transform.Find("Accordion").gameObject;
            bruno.GetComponent<BrunoAI>().StartLoopPlay();
            Assert.Equal((int)AnimSet.Math_PlayCello, anim.GetInteger("BrunoInt"));
            Assert.True(cello.activeSelf);
            // Times add up from StartLoopPlay. He plays until waitTime 2, so at 2.1 s he rests
            // (BrunoInt 15) with the cello hidden. After idleTime 3, at 5.1 s, he plays the cello
            // again even though Clarinet was chosen during that rest.
            Host.Wait(2.1f);
            Assert.Equal(15, anim.GetInteger("BrunoInt"));
            Assert.False(cello.activeSelf);
            // A new instrument takes effect at the next rest.
            PlayerData.instance.BrunoInstrumentType = (int)BrunoType.Clarinet;
            Host.Wait(3f);
            Assert.Equal((int)AnimSet.Math_PlayCello, anim.GetInteger("BrunoInt"));
            Assert.True(cello.activeSelf);
            // At 8.2 s the next rest shows 40 instead of 15. At 11.7 s he plays with the Accordion
            // item shown, so the choice made at 2.1 s applies only after a later rest.
            Host.Wait(3.1f);
            Assert.Equal(40, anim.GetInteger("BrunoInt"));
            Host.Wait(3.5f);
            Assert.Equal((int)AnimSet.Math_PlyAccordion, anim.GetInteger("BrunoInt"));
            Assert.True(accordion.activeSelf);
        }

        [Fact]
        public void DogRunsToARestaurantSpotAndSitsOrLiesDown()
        {
            GameHost.Reset();
            GameRecord.User.progressPlot = 125;
            GameObject dog = GameHost.Make("Malamute", "Animator", "NavMeshAgent", "DogAI.FrenchPos = 2 0 2, 4 0 2");
            StartFilmCharacters();
            // progressPlot 125 was set before the start. Twelve seconds later the dog must stand
            // exactly on one of the two FrenchPos spots and be sitting or sleeping.
            Host.Wait(12f);
            Assert.Contains(dog.transform.position, new[] { new Vector3(2, 0, 2), new Vector3(4, 0, 2) });
            Assert.Contains(dog.GetComponent<Animator>().GetInteger("MalamuteInt"), new[] { (int)DogAnimEnun.Sit, (int)DogAnimEnun.Sleep });
        }

        [Fact]
        public void LilyWalksToHerSpotAndCleansWithTheRag()
        {
            GameHost.Reset();
            GameRecord.User.progressPlot = 109;
            GameObject lily = GameHost.Make("Lily", "Animator", "NavMeshAgent", "ItemList.Items = Rag", "LilyAI.time = 2");
            // nav is set by hand to the agent that Make added. The enable test does the same
            // before starting.
            lily.GetComponent<LilyAI>().nav = lily.GetComponent<NavMeshAgent>();
            lily.transform.position = new Vector3(20, 0, 7.2f);
            Animator anim = lily.GetComponent<Animator>();
            StartFilmCharacters();
            // Lily is running 5.1 s after the start event. By 6.6 s she stands within 0.1 of
            // (24.25, 0, 7.2), 4.25 along x from where she began, and idles. By 9.1 s she cleans
            // with the Rag item shown.
            Host.Wait(5.1f);
            Assert.Equal((int)LilyAnimEnun.Run, anim.GetInteger("LilyInt"));
            Host.Wait(1.5f);
            Assert.True(Vector3.Distance(new Vector3(24.25f, 0, 7.2f), lily.transform.position) <= 0.1f);
            Assert.Equal((int)LilyAnimEnun.Idle0, anim.GetInteger("LilyInt"));
            Host.Wait(2.5f);
            Assert.Equal((int)LilyAnimEnun.Clean, anim.GetInteger("LilyInt"));
            Assert.True(lily.transform.Find("Rag").gameObject.activeSelf);
        }

        [Fact]
        public void AFilmCharacterDisabledAndEnabledAgainStillStartsWithTheFilm()
        {
            GameHost.Reset();
            GameRecord.User.progressPlot = 109;
            GameObject lily = GameHost.Make("Lily", "Animator", "NavMeshAgent", "LilyAI.time = 2");
            lily.GetComponent<LilyAI>().nav = lily.GetComponent<NavMeshAgent>();
            new GameObject("FilmInvolvedAICtrl").AddComponent<FilmInvolvedAICtrl>();
            Host.Wait(0.6f);
            // Lily is toggled off and on after the controller exists, with one frame for the
            // enable to run. She must still be part of the film: 5.1 s after the start event she
            // is running.
            lily.SetActive(false);
            lily.SetActive(true);
            Host.Frame();
            FilmInvolvedAICtrl.instance.ExecuteStartEvent();
            Host.Wait(5.1f);
            Assert.Equal((int)LilyAnimEnun.Run, lily.GetComponent<Animator>().GetInteger("LilyInt"));
        }

        [Fact]
        public void HotdogCustomerQueuesSitsIsServedAndLeaves()
        {
            GameHost.Reset();
            TSingleton<TableDB>.Singleton.LoadTables();
            GameRecord.User.progressPlot = 14;
            var ctrl = GameHost.Make("HotDogs_restautant", "HotdogAIController.CustomerIDs = 21", "HotdogAIController.WaitressID = 11",
                "HotdogAIController.OrderDialogIDs = 101", "HotdogAIController.EatDialogIDs = 104", "HotdogAIController.MinTime = 1",
                "HotdogAIController.MaxTime = 2", "HotdogAIController.FoodPrefabs = Food").GetComponent<HotdogAIController>();
            PathManager away = Path(new Vector3(-38, 0, 3), new Vector3(-30, 0, 5));
            // One seat with three paths. The away path ends at (-30, 0, 5), where the customer
            // must stand at the end.
            ctrl.SeatInfos = new[] { new HotdogAIController.SeatInfo { SeatRotation = 90, GoAwayPath = away,
                GoToShopPath = Path(new Vector3(-45, 0, -3), new Vector3(-42, 0, -0.37f)),
                GoToSeatPath = Path(new Vector3(-40, 0, 1), new Vector3(-38, 0, 3)) } };
            StartFilmCharacters();
            Host.Wait(5.1f);
            var customer = MapObjectManager.instance.GetMapObject(21).GetComponent<Hotdog_Customer>();
            // The food comes from the Food prefab as a root object named Food(Clone). Single fails
            // if there is none or more than one.
            GameObject food = Host.Roots.Single(g => g.name == "Food(Clone)");
            var seen = new List<string> { "away" };
            string order = null;
            // The loop stops after at most 60 × 120 = 7200 frames, or once the customer is back to
            // away after some other stage. A stage is added to seen only when it differs from the
            // last one, so a stage lasting many frames appears once.
            for (int i = 0; i < 60 * 120 && !(seen.Count > 1 && seen.Last() == "away"); i++)
            {
                Host.Frame();
                // The checks run in order: inactive, then queued in WaitOnLine, then WaitForEat,
                // then food shown. So a customer who is both queued and waiting counts as queue.
                string stage = !customer.gameObject.activeSelf ? "away" : ctrl.WaitOnLine.Contains(customer) ? "queue"
                    : customer.WaitForEat ? "seat" : food.activeSelf ? "eat" : "walk";
                if (stage == "seat")
                    order = customer.Bubble.text;
                if (stage != seen.Last())
                    seen.Add(stage);
            }
            Assert.Equal(new[] { "away", "walk", "queue", "seat", "eat", "walk", "away" }, seen);
            Assert.Equal("One hot dog, please!", order);
            Assert.Equal(new Vector3(-30, 0, 5), customer.transform.position);
        }

        [Fact]
        public void HotDogGuestEatsAndLeavesAfterThePurchase()
        {
            GameHost.Reset();
            GoodsManager.Singleton.HotDogsCount = 1;
            GoodsManager.Singleton.isInHotDogPlayerActionAi = true;
            GameObject guest = GameHost.Make("Guest", "MapObject.instanceId = 31", "Animator", "splineMove.speed = 5", "HotDogAiAction");
            guest.GetComponent<splineMove>().pathContainer = Path(Enumerable.Range(0, 25).Select(x => new Vector3(x, 0, 0)).ToArray());
            Animator anim = guest.GetComponent<Animator>();
            // At 3 s the guest is at x = 4 with PlayerAi 1. At 14 s it is at x = 12 with PlayerAi
            // 3, and only after AIAction does it go on.
            Host.Wait(3f);
            Assert.Equal(new Vector3(4, 0, 0), guest.transform.position);
            Assert.Equal(1, anim.GetInteger("PlayerAi"));
            Host.Wait(11f);
            Assert.Equal(new Vector3(12, 0, 0), guest.transform.position);
            Assert.Equal(3, anim.GetInteger("PlayerAi"));
            guest.GetComponent<HotDogAiAction>().AIAction();
            // Three seconds after AIAction it reaches x = 22 with the flag still set. Six seconds
            // later the one hot dog is used, the flag is cleared and id 31 is gone from
            // MapObjectManager.
            Host.Wait(3f);
            Assert.Equal(new Vector3(22, 0, 0), guest.transform.position);
            Assert.True(GoodsManager.Singleton.isInHotDogPlayerActionAi);
            Host.Wait(6f);
            Assert.Equal(0, GoodsManager.Singleton.HotDogsCount);
            Assert.False(GoodsManager.Singleton.isInHotDogPlayerActionAi);
            Assert.Null(MapObjectManager.instance.GetMapObject(31));
        }

        [Fact]
        public void ADuplicateInteractiveIdIsLoggedAndTheFirstItemKept()
        {
            GameHost.Reset();
            var door = GameHost.Make("Door", "InteractiveItem.InteractiveID = 5").GetComponent<InteractiveItem>();
            GameHost.Make("Box", "InteractiveItem.InteractiveID = 5");
            var log = new List<string>();
            Application.LogCallback record = (text, stack, type) => log.Add(text);
            // The handler is attached only around the one frame in which both items register, so
            // it catches only that frame's messages.
            Application.logMessageReceived += record;
            Host.Frame();
            Application.logMessageReceived -= record;
            // The first item registered under id 5, the Door, is kept, and the logged message
            // names both Box and Door.
            Assert.Same(door, InteractiveController.Singleton.GetGameObject(5));
            Assert.Contains(log, l => l.Contains("Box") && l.Contains("Door"));
            // Destroying the kept Door frees id 5 without handing it to Box, so after a frame
            // GetGameObject(5) is null.
            Object.Destroy(door.gameObject);
            Host.Frame();
            Assert.Null(InteractiveController.Singleton.GetGameObject(5));
        }

        [Theory]
        [InlineData(0)]
        [InlineData(2)]
        public void PlayAniBreaksTheItemAtZeroAndShowsItsNextStageAbove(int ani)
        {
            GameHost.Reset();
            var item = GameHost.Make("Vase", "InteractiveItem", "Stage2: Animator").GetComponent<InteractiveItem>();
            GameObject stage = item.transform.Find("Stage2").gameObject;
            // Stage2 is hidden first so the asserts show only PlayAni's effect. With 0 the item is
            // deactivated and Stage2 stays hidden. With 2 the item stays active and Stage2 is
            // shown.
            stage.SetActive(false);
            item.PlayAni(ani);
            Assert.Equal(ani > 0, item.gameObject.activeSelf);
            Assert.Equal(ani > 0, stage.activeSelf);
        }
    }
}
