/*
 * After the base trigger, saves the user, releases the map camera's follow target, hides BlackBar
 * and clears isPlayFilm. It then restores the main panel, either by queueing the drama activity or
 * by reopening MainPanel at animator state 0. Next it re-enables MariaAiAction on the ActorID map
 * object when that object has a navMove, and finally runs FilmInvolvedAICtrl's start event.
 */
using UnityEngine;
using CinemaDirector;
using ClientCore;
using EventSystem;

[CutsceneItem("Match3", "StopFilm", CutsceneItemGenre.GlobalItem)]
public class StopFilm : CinemaCamearaEvent
{
    public int ActorID;
    public bool isShowDrama = true;
    public override void Trigger()
    {
        base.Trigger();
        GameRecord.Singleton.SaveUser(true);
        mainCamera.GetComponent<MapCamera>().FollowTarget(null, 10);
        UIManager.instance.HideWindow("BlackBar");
        GoodsManager.Singleton.isPlayFilm = false;
        if (isShowDrama)
        {

            if (MainPanelControl.instance != null)
            {
                MainPanelControl.instance.ShowAllAnimation();
                MainPanelControl.instance.AddShowQueue(ACTIVITY_TYPE.DRAMA);
                MainPanelControl.instance.ShowWindow();
            }
        }
        else
        {
            UIManager.instance.ShowWindow("MainPanel", null, UILayer.Popup);
            if (MainPanelControl.instance != null)
            {
                MainPanelControl.instance.GetComponent<Animator>().SetInteger("state", 0);
            }
        }
        // If GetMapObject does not find ActorID, this line throws and the AI start event below
        // never runs.
        GameObject actor = MapObjectManager.instance.GetMapObject(ActorID).transform.gameObject;
        if (actor.GetComponent<SWS.navMove>() != null)
        {
            actor.GetComponent<MariaAiAction>().enabled = true;
        }
        FilmInvolvedAICtrl.instance.ExecuteStartEvent();
    }
}
