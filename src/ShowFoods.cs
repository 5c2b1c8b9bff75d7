/*
 * Adds id to the user's UnlockFoods, shows the TakePhoto window with a resume callback, hides
 * BlackBar and pauses the cutscene.
 */
using UnityEngine;
using CinemaDirector;
using ClientCore;
using System;
//拍照奖励
[CutsceneItem("Match3_UI", "TakePhotoUI", CutsceneItemGenre.GlobalItem)]
public class ShowFoods : CinemaGlobalEvent
{
    public int id;
    public override void Trigger()
    {
        // Resuming also shows BlackBar again, undoing the hide done below.
        var resume = new Action(()=> {
            Cutscene.Play();
            UIManager.instance.ShowWindow("BlackBar", null, UILayer.Loading);
        });
        GameRecord.User.UnlockFoods.Add(id);
        UIManager.instance.ShowWindow("TakePhoto", new object[] { id, resume }, UILayer.Notice);
        UIManager.instance.HideWindow("BlackBar");
        Cutscene.Pause();
    }
}
