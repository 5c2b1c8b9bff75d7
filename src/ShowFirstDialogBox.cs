/*
 * With isShow set, opens the DialogBoxStart window on the Notice layer with DialogId. Otherwise it
 * closes that window if GetWindow finds it. The cutscene is never paused.
 */
using UnityEngine;
using CinemaDirector;
using ClientCore;

[CutsceneItem("Match3_UI", "FirstDialogBoxUI", CutsceneItemGenre.GlobalItem)]
public class ShowFirstDialogBox : CinemaGlobalEvent
{
    public int DialogId;
    public bool isShow = true;

    public override void Trigger()
    {
        if(isShow)
            UIManager.instance.ShowWindow("DialogBoxStart", new object[] { DialogId }, UILayer.Notice, null, true);
        else{
            if(UIManager.instance.GetWindow("DialogBoxStart") != null)
                UIManager.instance.GetWindow("DialogBoxStart").Close();
        }
    }
}
