/*
 * Runs the base camera-event trigger, then shows the SkipCutScene window on the Notice layer.
 */
using UnityEngine;
using CinemaDirector;
using ClientCore;

[CutsceneItem("Match3_UI", "SkipBtnUI", CutsceneItemGenre.GlobalItem)]
public class ShowSkipBtn : CinemaCamearaEvent
{
    public override void Trigger()
    {
        base.Trigger();
        UIManager.instance.ShowWindow("SkipCutScene", null, UILayer.Notice,null,true);
    }
}
