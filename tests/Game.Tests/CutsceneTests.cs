/*
 * Checks cutscene items by building a "Film" object from placeholder lines with GameHost.Make,
 * playing it, and advancing simulated time with Host.Wait or Host.Frame. After each step it reads
 * windows, the cutscene's state and player data. Every test starts with GameHost.Reset, so
 * singletons, the record and message handlers begin empty. Most tests then launch the game for 30
 * frames so the UI manager and tables exist before the film plays. EnterHall and the last two
 * tests go through the real start: launch, wait for the begin window, then click play. The
 * expected values depend on timing: an item fires once the film's clock passes its Firetime, and a
 * window shown by an item pauses that clock until the window closes.
 */
using System.Linq;
using CinemaDirector;
using ClientCore;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class CutsceneTests
    {
        /// <summary>Starts the game and enters the hall; a finished guide skips the first story.</summary>
        static void EnterHall(bool firstRun)
        {
            // The 1.5 s wait after launching gives the begin window time to appear, so GetWindow
            // returns it for the cast and ClickPlay.
            GameHost.Launch(30);
            Host.Wait(1.5f);
            // The flag has to be set before ClickPlay to take effect;
            // FirstRunPlaysStoryOneToItsEndAndQueuesTheDrama leaves it unset.
            if (!firstRun)
                PlayerData.instance.IsFinishGuide = 1;
            ((UIBeginGame)ClientCore.UIManager.instance.GetWindow("BeginGame")).ClickPlay();
            Host.Wait(1f);
        }

        /// <summary>A cutscene as a scene holds it: global items under Global/Track, actor items under Actor/Track.</summary>
        static Cutscene Play(params string[] lines)
        {
            // The list starts with "Cutscene" so the root object carries the Cutscene component
            // that GetComponent reads. Each other line is "path: Component.Field = value". For
            // example, "Global/Track/Box: ShowBuyTaskUI.Firetime = 0.5" puts a ShowBuyTaskUI item
            // under Global/Track that fires at 0.5 s.
            Cutscene cutscene = GameHost.Make("Film", new[] { "Cutscene" }.Concat(lines).ToArray()).GetComponent<Cutscene>();
            // Play is called before the test waits, so each Firetime counts from this call.
            cutscene.Play();
            return cutscene;
        }

        [Fact]
        public void GlobalEventOpensAWindowAndThePausedCutsceneResumesWhenItCloses()
        {
            GameHost.Reset();
            GameHost.Launch(30);
            Cutscene film = Play("Global/Track/Box: ShowBuyTaskUI.Firetime = 0.5", "Global/Track/Box: ShowBuyTaskUI.ShowTime = 1",
                "Global/Track/Bruno: SetBrunoAI.Firetime = 1", "Global/Track/Bruno: SetBrunoAI.musicalInstrumentType = Cello");
            // At 0.6 s the box has opened at 0.5 s and the film is paused, so SetBrunoAI (due at 1
            // s) has not fired. At 1.6 s the box has closed after its 1 s ShowTime. The film has
            // run only about 0.6 s of its own time, so the value is still 169. By 2.2 s the film
            // has passed 1 s and SetBrunoAI has set 170.
            Host.Wait(0.6f);
            Assert.True(UIManager.instance.GetWindow("BuyTaskBox").visible);
            Assert.Equal(Cutscene.CutsceneState.Paused, film.State);
            Host.Wait(1f);
            Assert.False(UIManager.instance.GetWindow("BuyTaskBox").visible);
            Assert.Equal(169, PlayerData.instance.BrunoInstrumentType);
            Host.Wait(0.6f);
            Assert.Equal(170, PlayerData.instance.BrunoInstrumentType);
        }

        /// <summary>
        /// Each case is an item line and the window it opens. Neither item sets a ShowTime, so the
        /// window stays open until the test closes it.
        /// </summary>
        [Theory]
        [InlineData("ShowCollectingBox.id = 3", "CollectingBox")]
        [InlineData("ShowComeUpName", "ComeUPName")]
        public void CutsceneWindowResumesThePausedCutsceneWhenItCloses(string item, string window)
        {
            GameHost.Reset();
            GameHost.Launch(30);
            Cutscene film = Play("Global/Track/Box: " + item, "Global/Track/Bruno: SetBrunoAI.Firetime = 1",
                "Global/Track/Bruno: SetBrunoAI.musicalInstrumentType = Cello");
            // After 1.5 s the film is still paused on the open window, so SetBrunoAI at 1 s has
            // not fired and the value is unchanged.
            Host.Wait(1.5f);
            Assert.Equal(Cutscene.CutsceneState.Paused, film.State);
            Assert.Equal(169, PlayerData.instance.BrunoInstrumentType);
            // Only closing the window resumes the film. The next 1.5 s covers the rest of the film
            // time up to the item at 1 s.
            UIManager.instance.GetWindow(window).Close();
            Host.Wait(1.5f);
            Assert.Equal(170, PlayerData.instance.BrunoInstrumentType);
        }

        [Fact]
        public void ActorEventShowsTheDialogBubbleOverItsActorThenCloses()
        {
            GameHost.Reset();
            GameHost.Launch(30);
            MapCamera camera = MapCamera.current;
            // The actor group is bound to Maria, with a headTextTarget child for the bubble's
            // position. The Say item shows dialog 104 for 1 s.
            Play("Actor: ActorTrackGroup.Actor = Maria", "Actor/Maria/headTextTarget: Transform",
                "Actor/Track/Say: ShowDialogBubble.DialogID = 104", "Actor/Track/Say: ShowDialogBubble.ShowTime = 1");
            // No Firetime is set, so the item fires on the first frame of play and one frame is
            // enough.
            Host.Frame();
            var bubble = (UIDialogBubble)UIManager.instance.GetWindow("DialogBubble");
            Assert.True(bubble.visible);
            // The expected text comes from the dialog table row, not from a fixed string.
            Assert.Equal(TSingleton<TableDB>.Singleton.CharactersDialogTable[104].m_Content, bubble.content.text);
            Assert.Equal(ContentSizeFitter.FitMode.PreferredSize, bubble.SizeFitter.horizontalFit);
            // The fitter is PreferredSize while the bubble shows. After the 1 s ShowTime it must
            // be back to Unconstrained as well as hidden.
            Host.Wait(1.5f);
            Assert.False(bubble.visible);
            Assert.Equal(ContentSizeFitter.FitMode.Unconstrained, bubble.SizeFitter.horizontalFit);
        }

        /// <summary>
        /// With actor 38, the SwitchBrunoAI item at 0.5 s stops BrunoAI, so BrunoInt stays at the 0
        /// set below. With actor 74, the loop keeps running, and after its 1 s waitTime it has set
        /// BrunoInt to 15.
        /// </summary>
        [Theory]
        [InlineData(38, 0)]
        [InlineData(74, 15)]
        public void SwitchBrunoAIStopsBrunoOnlyForActor38(int actorId, int animAfterWait)
        {
            GameHost.Reset();
            // No Launch here: the film runs on a bare reset, with only the record's instrument
            // type set.
            PlayerData.instance.BrunoInstrumentType = (int)BrunoType.Cello;
            Play("Bruno: ActorTrackGroup.ActorID = " + actorId, "Bruno: ActorTrackGroup.Actor = Bruno",
                "Bruno/Bruno: Animator", "Bruno/Bruno: splineMove", "Bruno/Bruno: ItemList.Items = Cello, Accordion",
                "Bruno/Bruno: BrunoAI.waitTime = 1", "Bruno/Track/Stop: SwitchBrunoAI.On = False", "Bruno/Track/Stop: SwitchBrunoAI.Firetime = 0.5");
            GameObject bruno = GameObject.Find("Film/Bruno/Bruno");
            Animator anim = bruno.GetComponent<Animator>();
            // BrunoInt is set to 0 after starting the loop, so any other value read later was
            // written by the loop after this point.
            bruno.GetComponent<BrunoAI>().StartLoopPlay();
            anim.SetInteger("BrunoInt", 0);
            Host.Wait(1.5f);
            Assert.Equal(animAfterWait, anim.GetInteger("BrunoInt"));
        }

        [Fact]
        public void MariaGoesBackToTheKeptPositionAndItIsSaved()
        {
            GameHost.Reset();
            GameHost.Launch(30);
            // The Keep item, with default fields, fires at the start and records Maria's position.
            // The Back item, with SaveOrReturn = False, fires at 1 s and moves her back.
            Cutscene film = Play("Maria: ActorTrackGroup.Actor = Maria", "Maria/Maria: MapObject.instanceId = 1",
                "Maria/Track/Keep: SetMariaNowPosition", "Maria/Track/Back: SetMariaNowPosition.SaveOrReturn = False",
                "Maria/Track/Back: SetMariaNowPosition.Firetime = 1");
            Transform maria = GameObject.Find("Film/Maria/Maria").transform;
            // The position is set before the first frame so that Keep records (2,0,3). Moving her
            // to (9,0,9) afterwards shows that the return uses the kept value.
            maria.position = new Vector3(2f, 0f, 3f);
            Host.Frame();
            maria.position = new Vector3(9f, 0f, 9f);
            Host.Wait(1f);
            Assert.Equal(new Vector3(2f, 0f, 3f), maria.position);
            // Reset(true) keeps the persistent folder but drops the singletons, so the second
            // launch reads mariaPosition back from the saved record.
            GameHost.Reset(true);
            GameHost.Launch(30);
            Assert.Equal(new Vector3(2f, 0f, 3f), PlayerData.instance.mariaPosition);
        }

        [Fact]
        public void PhotoOfAFoodUnlocksItInTheRecord()
        {
            GameHost.Reset();
            GameHost.Launch(30);
            // BlackBar is shown first so the test can see ShowFoods hide it.
            UIManager.instance.ShowWindow("BlackBar", null, UILayer.Loading);
            Cutscene film = Play("Global/Track/Photo: ShowFoods.id = 5");
            Host.Frame();
            Assert.Contains(5, GameRecord.User.UnlockFoods);
            Assert.True(UIManager.instance.GetWindow("TakePhoto").visible);
            Assert.False(UIManager.instance.GetWindow("BlackBar").visible);
            Assert.Equal(Cutscene.CutsceneState.Paused, film.State);
        }

        [Fact]
        public void FirstRunPlaysStoryOneToItsEndAndQueuesTheDrama()
        {
            GameHost.Reset();
            EnterHall(true);
            Assert.True(GoodsManager.Singleton.isPlayFilm);
            var box = (UIDialogBoxStart)UIManager.instance.GetWindow("DialogBoxStart");
            Assert.True(box.visible);
            Assert.Equal(TSingleton<TableDB>.Singleton.CharactersDialogTable[1].m_Content, box.content.text);
            Host.Wait(4.5f);
            Assert.False(GoodsManager.Singleton.isPlayFilm);
            Assert.False(UIManager.instance.GetWindow("DialogBoxStart").visible);
            // ShowActivity holds a list of activity ids. The pattern needs the DRAMA id to have
            // '[' or ',' before it and ']' or ',' after it. If the id were 2, "[2]" and ",2,"
            // would match but "12" would not.
            Assert.Matches("[[,]" + (int)ACTIVITY_TYPE.DRAMA + "[],]", PlayerData.instance.ShowActivity);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void StopFilmGivesTheHallBack(bool isShowDrama)
        {
            GameHost.Reset();
            EnterHall(false);
            // isPlayFilm is forced on so the test can see StopFilm clear it.
            GoodsManager.Singleton.isPlayFilm = true;
            // In the false case MainPanel is hidden first, so the visible check below shows that
            // StopFilm brings the panel back in both cases.
            if (!isShowDrama)
                UIManager.instance.HideWindow("MainPanel");
            // StopFilm names actor 7, matching the MapObject with instanceId 7. FilmInvolvedAICtrl
            // sits on the film's root.
            Play("Global/Track/Stop: StopFilm.ActorID = 7", "Global/Track/Stop: StopFilm.isShowDrama = " + isShowDrama, "Maria: MapObject.instanceId = 7", "FilmInvolvedAICtrl");
            Host.Frame();
            Assert.False(GoodsManager.Singleton.isPlayFilm);
            Assert.True(UIManager.instance.GetWindow("MainPanel").visible);
            // The panel animator's "state" becomes 4 when the drama is to follow, and 0 otherwise.
            Assert.Equal(isShowDrama ? 4 : 0, MainPanelControl.instance.GetComponent<Animator>().GetInteger("state"));
            Host.Wait(1f);
            // The Drama window may never be loaded, so a null check comes before visible.
            Assert.Equal(isShowDrama, UIManager.instance.GetWindow("Drama") != null && UIManager.instance.GetWindow("Drama").visible);
        }
    }
}
