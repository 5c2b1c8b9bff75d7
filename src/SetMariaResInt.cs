/*
 * Actor cutscene event that ignores its actor and writes the chosen Restaurant value (1 to 4) to
 * PlayerData.instance.MariaInRestaurantNow.
 */
using UnityEngine;
using CinemaDirector;

[CutsceneItem("Match3", "SetMariaResInt", CutsceneItemGenre.ActorItem)]
public class SetMariaResInt : CinemaActorEvent
{
    public enum Restaurant
    {
        Hotdog = 1,
        Simple = 2,
        French = 3,
        Japan = 4
    }

    public SetMariaResInt.Restaurant restaurant = Restaurant.Simple;

    public override void Trigger(UnityEngine.GameObject Actor)
    {
        PlayerData.instance.MariaInRestaurantNow = (int)restaurant;
    }
}
