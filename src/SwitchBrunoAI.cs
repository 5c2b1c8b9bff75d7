/*
 * Actor cutscene event that, only for ActorID 38, starts the actor's BrunoAI looping play when On
 * is true and stops it when On is false.
 */
using UnityEngine;
using CinemaDirector;

[CutsceneItem("Match3", "SwitchBrunoAI", CutsceneItemGenre.ActorItem)]
public class SwitchBrunoAI : CinemaActorEvent
{
	public bool On = true;

    public override void Trigger(UnityEngine.GameObject Actor)
    {
        if (ActorTrackGroup.ActorID == 38)
        {
            BrunoAI bruno = Actor.GetComponent<BrunoAI>();

            if (On)
            {
                bruno.StartLoopPlay();
            }
            else
            {
                bruno.StopPlay();
            }
        }
    }
}
