/*
 * Opens the Drama popup and, if a UIDrama came back, calls InitReward with dayId. The cutscene is
 * not paused.
 */
using UnityEngine;
using CinemaDirector;
using ClientCore;
using UnityEngine.Events;

[CutsceneItem("Match3_UI", "DailyRewardUI", CutsceneItemGenre.GlobalItem)]
    public class ShowDailyReward : CinemaCamearaEvent
    {
        public int dayId;
        public override void Trigger()
        {
            var ui=(UIDrama)UIManager.instance.ShowWindow("Drama", null, UILayer.Popup);
            if (ui != null)
            {
                ui.InitReward(dayId);
            }
        }
    }
