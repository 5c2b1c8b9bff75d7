using CinemaDirector;
using UnityEngine;

/// <summary>A cutscene event that works with the map's camera: Trigger finds it as mainCamera.</summary>
public class CinemaCamearaEvent : CinemaGlobalEvent
{
    protected Camera mainCamera;

    public override void Trigger()
    {
        mainCamera = MapCamera.current.GetComponent<Camera>();
    }
}
