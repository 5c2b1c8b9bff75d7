/*
 * Actor cutscene event that shows a speech bubble with the dialog table text above the actor's
 * headTextTarget child, positioned through the camera tagged SceneCamera. A coroutine then waits
 * ShowTime seconds, closes the bubble, waits 0.4 seconds more and resets it.
 */
using UnityEngine;
using CinemaDirector;
using ClientCore;
using System.Collections;

[CutsceneItem("Match3", "DialogBubble", CutsceneItemGenre.ActorItem)]
    public class ShowDialogBubble : CinemaActorEvent
    {
        public int DialogID;
        public float ShowTime = 0f;
        UIDialogBubble ui;
        Camera mainCamera;
        Transform DialogBubblePos;

        WaitForSeconds showtimeWF;
        WaitForSeconds ResettimeWF;

        public override void Trigger(GameObject Actor)
        {
            mainCamera = GameObject.FindGameObjectWithTag("SceneCamera").GetComponent<Camera>();
            DialogBubblePos = Actor.transform.Find("headTextTarget").transform;

            ui = (UIDialogBubble)UIManager.instance.ShowWindow("DialogBubble", new object[] { 1, TableDB.Singleton.CharactersDialogTable[DialogID].m_Content, DialogBubblePos, mainCamera }, UILayer.Effect);
            // Text of 30 characters or fewer makes the bubble width fit the text. Longer text
            // leaves the fitter's horizontal mode as it was.
            if (TableDB.Singleton.CharactersDialogTable[DialogID].m_Content.Length <= 30) ui.SizeFitter.horizontalFit = UnityEngine.UI.ContentSizeFitter.FitMode.PreferredSize;

            showtimeWF = new WaitForSeconds(ShowTime);
            ResettimeWF = new WaitForSeconds(0.4f);

            StartCoroutine(hideBubbleMess());

            Invoke("hideBubbleMess", ShowTime);
        }

        IEnumerator hideBubbleMess()
        {
            // When ShowWindow returned no bubble, the coroutine ends at once.
            if (ui != null)
            {
                yield return showtimeWF;
                ui.Close();
                yield return ResettimeWF;
                ui.ResetBubble();
            }
        }
    }
