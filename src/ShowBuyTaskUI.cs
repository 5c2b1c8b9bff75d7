/*
 * Opens the BuyTaskBox popup with a callback that resumes the cutscene, then pauses the cutscene.
 * After ShowTime seconds it closes the box if the box's Animator is still enabled.
 */
using UnityEngine;
using CinemaDirector;
using System.Collections.Generic;
using System;
using ClientCore;
using UnityEngine.Events;
using System.Collections;

[CutsceneItem("Match3_UI", "BuyTaskUI", CutsceneItemGenre.GlobalItem)]
public class ShowBuyTaskUI : CinemaCamearaEvent
{
	public float ShowTime = 3;
	public override void Trigger()
    {

        var resume = new Action(Cutscene.Play);
        var ui = (UIBuyTaskBox)UIManager.instance.ShowWindow("BuyTaskBox", new object[] { resume }, UILayer.Popup);
        StartCoroutine(closeit(()=>{ if(ui.GetComponent<Animator>().enabled) ui.Close(); }));
		Cutscene.Pause();
	}

    /// <summary>
    /// Waits ShowTime seconds (3 by default), then runs the given action once.
    /// </summary>
    IEnumerator closeit(Action a)
    {
        yield return new WaitForSeconds(ShowTime);
        a();
    }
}
