/*
 * Checks SoundManager's one-shot effects, delayed effects, per-scene clip holders, missing clips
 * and music volume. InHall resets, launches and waits six simulated seconds for the loading screen
 * to bring in the hall, so most tests start from the hall's sound set. Assertions read the
 * oneShots record of an AudioSource, the AudioClipsHolder objects in the scene, and the log
 * stream.
 */
using System.Collections.Generic;
using System.Linq;
using ClientCore;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SoundTests
    {
        /// <summary>Starts the game and lets the loading screen bring the hall in.</summary>
        static SoundManager InHall()
        {
            GameHost.Reset();
            GameHost.Launch(30);
            Host.Wait(6f);
            return SoundManager.instance;
        }

        [Fact]
        public void HallEffectPlaysOnceOnlyWithSoundOn()
        {
            SoundManager sm = InHall();
            // Effect 1 plays sfx_button_click once; after isSoundOpen is cleared, a second call
            // adds no entry.
            sm.PlayAudio(1);
            Assert.Equal(new[] { "sfx_button_click" }, sm.sound.oneShots.Select(c => c.name));
            PlayerData.instance.isSoundOpen = false;
            sm.PlayAudio(1);
            Assert.Single(sm.sound.oneShots);
        }

        [Fact]
        public void DelayedEffectWaitsItsDelayOnlyWithSoundOn()
        {
            SoundManager sm = InHall();
            // With a 0.5 s delay, no delayedSound object exists at 0.3 s, and at 0.6 s it exists
            // and has played the click.
            sm.PlayAudio(1, 0.5f);
            Host.Wait(0.3f);
            Assert.Null(GameObject.Find("LeanTween delayedSound"));
            Host.Wait(0.3f);
            Assert.Equal("sfx_button_click", GameObject.Find("LeanTween delayedSound").GetComponent<AudioSource>().oneShots.Single().name);
            // The extra second lets the first delayed object go away, so the sound-off check
            // cannot find it.
            Host.Wait(1f);
            PlayerData.instance.isSoundOpen = false;
            sm.PlayAudio(1, 0.5f);
            Host.Wait(1f);
            Assert.Null(GameObject.Find("LeanTween delayedSound"));
        }

        [Fact]
        public void EnteringTheHallAgainLeavesOneMapHolder()
        {
            SoundManager sm = InHall();
            sm.SwitchScene(SceneType.HALL);
            Host.Frame();
            // Switching to the hall again must not add a second Map_Sounds holder.
            Assert.Single(Object.FindObjectsOfType<AudioClipsHolder>(), h => h.name.StartsWith("Map_Sounds"));
        }

        [Fact]
        public void EnteringALevelSwitchesInTheLevelHolder()
        {
            BoardTests.StartLevelFromHall();
            SoundManager sm = SoundManager.instance;
            // Once a level is entered, effect 3 resolves to sfx_level_start.
            Assert.Equal("sfx_level_start", sm.GetAudioClip(3).name);
            sm.PlayAudio(3);
            Assert.Equal("sfx_level_start", sm.sound.oneShots.Last().name);
        }

        [Fact]
        public void MissingClipIsLoggedAndNothingPlays()
        {
            SoundManager sm = InHall();
            var logs = new List<string>();
            Application.LogCallback onLog = (text, trace, type) => logs.Add(type + " " + text);
            Application.logMessageReceived += onLog;
            // In the hall, effect 3 has no clip, so an error naming it is logged and nothing
            // plays. The handler is removed right after so no other logs are collected.
            sm.PlayAudio(3);
            Application.logMessageReceived -= onLog;
            Assert.Contains("Error clip sfx_level_start is null", logs);
            Assert.Empty(sm.sound.oneShots);
        }

        [Fact]
        public void MusicDucksForTheMapAIAndANewTrackFadesIn()
        {
            SoundManager sm = InHall();
            sm.MapAIInScreen = true;
            // While MapAIInScreen is set, VolumeCtrl(false) brings the music to BGMMinVolume
            // within 0.5 s; clearing the flag restores full volume.
            sm.VolumeCtrl(false);
            Host.Wait(0.5f);
            Assert.Equal(sm.BGMMinVolume, sm.music.volume);
            sm.MapAIInScreen = false;
            Host.Wait(0.5f);
            Assert.Equal(1f, sm.music.volume);

            // A new track starts at volume 0, is near 0.5 after 0.5 s and full after 1.1 s, which
            // matches a fade-in of about one second.
            sm.PlayMusic("bgm_level");
            Assert.Equal(0f, sm.music.volume);
            Host.Wait(0.5f);
            Assert.InRange(sm.music.volume, 0.4f, 0.6f);
            Host.Wait(0.6f);
            Assert.Equal(1f, sm.music.volume);
            Assert.Equal("bgm_level", sm.music.clip.name);
        }

        [Fact]
        public void MusicSwitchedOffIsNotPlayed()
        {
            SoundManager sm = InHall();
            PlayerData.instance.IsMusicOpen = false;
            sm.PlayMusic("bgm_level");
            Assert.False(sm.music.isPlaying);
        }
    }
}
