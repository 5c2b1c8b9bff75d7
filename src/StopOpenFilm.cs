/*
 * Saves the user and shows the AfterUI window, then loads CgLooding on the Loading layer. Once it
 * has loaded, the callback shows it, closes AfterUI and clears isPlayFilm.
 */
using UnityEngine;
using CinemaDirector;
using ClientCore;
using UnityEngine.Events;

[CutsceneItem("Match3", "StopOpenFilm", CutsceneItemGenre.GlobalItem)]
public class StopOpenFilm : CinemaCamearaEvent
{
    public override void Trigger()
    {
        base.Trigger();
        GameRecord.Singleton.SaveUser(true);
        var ui = (UIAfter)UIManager.instance.ShowWindow("AfterUI", null, UILayer.Notice);
        UIManager.instance.LoadWindow("CgLooding", UILayer.Loading, (wnd) =>
        {
            wnd.Show(null);
            ui.Close();
            GoodsManager.Singleton.isPlayFilm = false;
        });
    }
}
