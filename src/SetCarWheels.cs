/*
 * Actor cutscene event that switches every Animator under the actor on or off according to rotate,
 * but only when the track group's ActorID is 74.
 */
using UnityEngine;
using CinemaDirector;

[CutsceneItem("Match3", "SetCarWheelsAnim", CutsceneItemGenre.ActorItem)]
public class SetCarWheels : CinemaActorEvent
{
    public bool rotate = true;

    public override void Trigger(UnityEngine.GameObject Actor)
    {
        if (ActorTrackGroup.ActorID == 74)
        {
            var animators = Actor.GetComponentsInChildren<Animator>();

            if (animators != null && animators.Length > 0)
            {
                for (int i = 0; i < animators.Length; i++)
                {
                    // A true rotate enables each Animator and a false one disables it.
                    animators[i].enabled = rotate;
                }
            }
        }
    }
}
