/*
 * Shows the NewDayUI notice window and closes it after ShowTime seconds, 3 by default. The
 * cutscene is not paused, so it keeps running while the window is up.
 */
using UnityEngine;
using CinemaDirector;
using System.Collections.Generic;
using System;
using ClientCore;
using UnityEngine.Events;
using System.Collections;

[CutsceneItem("Match3_UI", "NewDayUI", CutsceneItemGenre.GlobalItem)]
public class ShowNewDayUI : CinemaCamearaEvent
{
	public float ShowTime = 3;
	public override void Trigger()
    {
        var ui = (UINewDay)UIManager.instance.ShowWindow("NewDayUI", null, UILayer.Notice);
        StartCoroutine(closeit(()=>{ ui.Close(); }));
    }

    IEnumerator closeit(Action a)
    {
        yield return new WaitForSeconds(ShowTime);
        a();
    }
}
