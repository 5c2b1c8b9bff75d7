/*
 * Shows the ComeUPName window with a resume callback and pauses the cutscene. Both the pause and
 * the callback fetch the Cutscene from this object's root transform, and the callback does so when
 * it runs.
 */
using UnityEngine;
using CinemaDirector;
using System;
using ClientCore;
using UnityEngine.Events;

[CutsceneItem("Match3_UI", "ComeUpNameUI", CutsceneItemGenre.GlobalItem)]
public class ShowComeUpName : CinemaGlobalEvent
{
	public override void Trigger()
    {
        var resume = new Action(() => {
            transform.root.GetComponent<Cutscene>().Play();
        });
        UIManager.instance.ShowWindow("ComeUPName", new object[] { resume}, UILayer.Notice);
        transform.root.GetComponent<Cutscene>().Pause();
    }
}
