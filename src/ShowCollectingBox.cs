/*
 * Opens the CollectingBox popup with id, a Cutscene.Play callback and num in that order, then
 * pauses the cutscene so that callback can resume it.
 */
using UnityEngine;
using CinemaDirector;
using ClientCore;
using System;
using EventSystem;

[CutsceneItem("Match3_UI", "CollectingBoxUI", CutsceneItemGenre.GlobalItem)]
public class ShowCollectingBox : CinemaGlobalEvent
{
    public int id;
    public int num;
    public override void Trigger()
	{
		var resume = new Action(Cutscene.Play);
        UIManager.instance.ShowWindow("CollectingBox", new object[] { id, resume, num }, UILayer.Popup);
		Cutscene.Pause();
    }
}
