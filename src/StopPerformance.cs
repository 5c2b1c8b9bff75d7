/*
 * Ends a performance without saving the user. It releases the camera follow target, hides
 * BlackBar, clears isPlayFilm and reopens MainPanel as a popup, setting its animator state to 0
 * when MainPanelControl exists.
 */
using UnityEngine;
using CinemaDirector;
using ClientCore;

[CutsceneItem("Match3", "StopPerformance", CutsceneItemGenre.GlobalItem)]
public class StopPerformance : CinemaCamearaEvent
{
    public override void Trigger()
    {
        base.Trigger();
        mainCamera.GetComponent<MapCamera>().FollowTarget(null, 10);
        UIManager.instance.HideWindow("BlackBar");
        GoodsManager.Singleton.isPlayFilm = false;
        UIManager.instance.ShowWindow("MainPanel", null, UILayer.Popup);
        if (MainPanelControl.instance != null)
        {
            MainPanelControl.instance.GetComponent<Animator>().SetInteger("state", 0);
        }
    }
}
