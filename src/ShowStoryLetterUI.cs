/*
 * Opens the Story_Letter window with id and a Cutscene.Play callback, hides BlackBar, then pauses
 * the cutscene so the callback can resume it.
 */
using UnityEngine;
using CinemaDirector;
using ClientCore;
using System;

[CutsceneItem("Match3_UI", "StoryLetterUI", CutsceneItemGenre.GlobalItem)]
public class ShowStoryLetterUI : CinemaGlobalEvent
{
    public int id;
    public override void Trigger()
    {
        var resume = new Action(Cutscene.Play);
        UIManager.instance.ShowWindow("Story_Letter",new object[] { id, resume}, UILayer.Notice);
        UIManager.instance.HideWindow("BlackBar");
        Cutscene.Pause();
    }
}
