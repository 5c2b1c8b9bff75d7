/*
 * Checks small debug components by adding them to new objects, then driving keys with
 * Host.PressKey and frames with Host.Frame. The test then reads the components each one changes:
 * position, sorting order, animator values, windows and PlayerPrefs. Every test resets first. The
 * guide and begin-game tests also launch the game, because they need the UI manager, the guide
 * manager and the tables.
 */
using System;
using System.Reflection;
using ClientCore;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class DebugScriptTests
    {
        [Fact]
        public void AutoMoveStepsAlongXAndWrapsAtEndX()
        {
            GameHost.Reset();
            GameObject mover = GameHost.Make("Mover", "TestAutoMove", "trail: TrailRenderer");
            mover.GetComponent<TestAutoMove>().endX = 0.25f;
            // Two frames leave x at 0.2 and the trail's sortingOrder at 15. The next step would go
            // past endX 0.25, so x wraps back to 0.
            Host.Frames(2);
            Assert.Equal(15, mover.GetComponentInChildren<TrailRenderer>().sortingOrder);
            Assert.Equal(0.2f, mover.transform.localPosition.x, 4);
            Host.Frame();
            Assert.Equal(0f, mover.transform.localPosition.x);
        }

        [Fact]
        public void ChangeAnimationStateKeysSetAndResetTheState()
        {
            GameHost.Reset();
            var test = new GameObject("Anim").AddComponent<TestChangeAnimationState>();
            test.curAnimator = test.gameObject.AddComponent<Animator>();
            test.stateIndex = 3;
            Host.PressKey(KeyCode.C);
            Host.Frame();
            Assert.Equal(3, test.curAnimator.GetInteger("state"));
            // The animator is disabled first so the test can see R turn it back on as well as zero
            // the state.
            test.curAnimator.enabled = false;
            Host.PressKey(KeyCode.R);
            Host.Frame();
            Assert.True(test.curAnimator.enabled);
            Assert.Equal(0, test.curAnimator.GetInteger("state"));
        }

        [Fact]
        public void ChangeRenderOrderSetsTheOrderEachFrame()
        {
            GameHost.Reset();
            var test = new GameObject("Order").AddComponent<TestChangeRenderOrder>();
            test.render = test.gameObject.AddComponent<SpriteRenderer>();
            test.order = 9;
            // The order is applied during a frame, so one frame is needed before it shows on the
            // renderer.
            Host.Frame();
            Assert.Equal(9, test.render.sortingOrder);
        }

        [Fact]
        public void NewbieGuideKeysShowTheGuideAndPlayStories()
        {
            GameHost.Reset();
            GameHost.Launch(30);
            new GameObject("Guide").AddComponent<TestNewbieGuide>();
            // One key per frame, in the order N, S, B, A. The checks afterwards cover the combined
            // result: guide 3 shown, its story point present, and the Profits_3 cutscene playing.
            foreach (KeyCode key in new[] { KeyCode.N, KeyCode.S, KeyCode.B, KeyCode.A })
            {
                Host.PressKey(key);
                Host.Frame();
            }
            Assert.True(UIManager.instance.GetWindow("NewbieGuide").visible);
            Assert.Equal(3, GuideManager.instance.curGuideCfg.m_ID);
            Assert.NotNull(GameObject.Find("StoryPoint_3"));
            Assert.Equal(CinemaDirector.Cutscene.CutsceneState.Playing, GameObject.Find("Profits_3").GetComponent<CinemaDirector.Cutscene>().State);
        }

        [Fact]
        public void PrefKeepsTheTimeAsAFloat()
        {
            GameHost.Reset();
            new GameObject("Pref").AddComponent<TestPref>();
            Host.Frame();
            // The time is Unix milliseconds held in a float. Between 2^40 and 2^41, floats are
            // 131072 apart, so the range allows a wide margin.
            float now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            Assert.InRange(PlayerPrefs.GetFloat("TestPrefFloat"), now - 1e6f, now + 1e6f);
        }

        [Fact]
        public void BeginGameVariantButtonsDestroyTheBeginGameWindow()
        {
            GameHost.Reset();
            GameHost.Launch(30);
            GameObject obj = GameHost.Make("TestBeginGame", "TestUIBegionGame");
            var window = obj.GetComponent<TestUIBegionGame>();
            // Create is non-public on BaseWindow, so it is called through reflection. After the
            // call, BeginGame can be found through the UI manager.
            typeof(BaseWindow).GetMethod("Create", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, null);
            Assert.NotNull(UIManager.instance.GetWindow("BeginGame"));
            window.fbButton.onClick.Invoke();
            Assert.Null(UIManager.instance.GetWindow("BeginGame"));
            // Destroy takes effect at the end of a frame. After one frame, the button must hold no
            // listeners.
            UnityEngine.Object.Destroy(obj);
            Host.Frame();
            Assert.Equal(0, GameHost.ListenerCount(window.fbButton.onClick));
        }
    }
}
