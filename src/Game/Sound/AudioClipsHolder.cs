using UnityEngine;

/// <summary>The clips of a sound prefab, found by name.</summary>
public class AudioClipsHolder : MonoBehaviour
{
    public AudioClip[] clips;

    public AudioClip TryGetAudioClip(string clipName)
    {
        if (clips == null)
            return null;
        foreach (AudioClip clip in clips)
            if (clip != null && clip.name == clipName)
                return clip;
        return null;
    }
}

/// <summary>Something a Subject tells to update.</summary>
public abstract class AudioObserver
{
    public abstract void Update();
}
