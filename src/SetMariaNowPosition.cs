/*
 * Actor cutscene event for the map object whose instanceId is 1. It either saves its current
 * position to a temporary slot or restores the position from that slot and then saves the user
 * record.
 */
using UnityEngine;
using CinemaDirector;

[CutsceneItem("Match3", "SetMariaNowPosition", CutsceneItemGenre.ActorItem)]
public class SetMariaNowPosition : CinemaActorEvent
{
    /// <summary>
    /// True stores the current position, false moves the actor back to the stored one.
    /// </summary>
    public bool SaveOrReturn = true;

    public override void Trigger(UnityEngine.GameObject actor)
    {
        if (actor != null && actor.GetComponent<MapObject>().instanceId == 1)
        {
            if (SaveOrReturn)
            {
                PlayerData.instance.mariaPositiontemp = actor.transform.position;
            }
            else
            {
                // The temp value is copied into mariaPosition before the actor moves, so
                // mariaPosition already matches the actor when SaveUser runs.
                PlayerData.instance.mariaPosition = PlayerData.instance.mariaPositiontemp;
                actor.transform.position = PlayerData.instance.mariaPosition;
                ClientCore.GameRecord.Singleton.SaveUser(true);
            }
        }
    }
}
