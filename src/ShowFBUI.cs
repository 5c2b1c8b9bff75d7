/*
 * Opens the FBUI popup with id, a Cutscene.Play callback and the AdsAnim, CommentShow and
 * CommentAnim flags in that order, then pauses the cutscene.
 */
using UnityEngine;
using CinemaDirector;
using System;
using ClientCore;
using UnityEngine.Events;

[CutsceneItem("Match3_UI", "FBUI", CutsceneItemGenre.GlobalItem)]
public class ShowFBUI : CinemaGlobalEvent
{
    public int id;
    public bool AdsAnim;
    public bool CommentShow;
    public bool CommentAnim;

    public override void Trigger()
    {
        var resume = new Action(Cutscene.Play);
        UIManager.instance.ShowWindow("FBUI", new object[] { id, resume, AdsAnim, CommentShow, CommentAnim}, UILayer.Popup);
        Cutscene.Pause();
    }
}
