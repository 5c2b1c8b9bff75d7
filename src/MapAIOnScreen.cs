/*
 * Ties a character's sound to visibility. When its renderer becomes visible to any camera, it
 * tells its PlaySelfSound to start, sets SoundManager's flag and calls VolumeCtrl. Leaving view
 * reverses each of these.
 */
using UnityEngine;

public class MapAIOnScreen : MonoBehaviour
{
    public PlaySelfSound pss;

    void OnBecameVisible()
    {
        SoundManager.instance.MapAIInScreen = true;
        pss.startPlay = true;
        pss.stopPlay = false;
        SoundManager.instance.VolumeCtrl(false);
    }

    void OnBecameInvisible()
    {
        SoundManager.instance.MapAIInScreen = false;
        pss.stopPlay = true;
        pss.startPlay = false;
        SoundManager.instance.VolumeCtrl(true);
    }

}
