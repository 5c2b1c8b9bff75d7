/*
 * Adds id to the user's UnlockFoods, opens the ShowFoods window with id and a Cutscene.Play
 * callback, hides BlackBar and pauses the cutscene. BlackBar is not restored on resume.
 */
using UnityEngine;
using CinemaDirector;
using System;
using ClientCore;
using UnityEngine.Events;

[CutsceneItem("Match3_UI", "ShowFoodsUI", CutsceneItemGenre.GlobalItem)]
public class ShowFoodsUI : CinemaGlobalEvent
{
    public int id;
    public override void Trigger()
    {
        var resume = new Action(Cutscene.Play);
        GameRecord.User.UnlockFoods.Add(id);
        UIManager.instance.ShowWindow("ShowFoods",new object[] { id, resume}, UILayer.Notice);
        UIManager.instance.HideWindow("BlackBar");
        Cutscene.Pause();
    }
}
