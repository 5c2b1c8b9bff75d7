/*
 * Shows the ComeUPDogName window on the Notice layer with Cutscene.Play as its only argument, then
 * pauses the cutscene.
 */
using UnityEngine;
using CinemaDirector;
using System;
using ClientCore;
using UnityEngine.Events;

[CutsceneItem("Match3_UI", "ComeUpDogNameUI", CutsceneItemGenre.GlobalItem)]
public class ShowComeUpDogName : CinemaGlobalEvent
{
	public override void Trigger()
    {
        var resume = new Action(Cutscene.Play);
        UIManager.instance.ShowWindow("ComeUPDogName", new object[] { resume }, UILayer.Notice);
        Cutscene.Pause();
    }
}
