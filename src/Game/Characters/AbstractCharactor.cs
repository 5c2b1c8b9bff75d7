using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A map character: its animator and path mover, the animation it shows, turning and waiting.
/// By default the animation is the animator's "PlayerAi" state (-1 none) and "PlayerWalk" flag.
/// </summary>
public abstract class AbstractCharactor : MonoBehaviour
{
    protected Animator anim;
    protected SWS.splineMove Smove;

    public virtual void SetAnim(int value)
    {
        anim.SetInteger("PlayerAi", value);
    }

    public virtual void SetWalk()
    {
        anim.SetBool("PlayerWalk", true);
        SetAnim(-1);
    }

    /// <summary>Turns to the euler angles in time seconds, then calls back.</summary>
    protected void RotateTo(Vector3 rotateTo, float time, Action callback)
    {
        CharactorMove.RotateTo(gameObject, rotateTo, time, callback);
    }

    /// <summary>Waits time seconds, then calls a.</summary>
    protected IEnumerator wait(float time, Action a)
    {
        yield return new WaitForSeconds(time);
        a();
    }
}

/// <summary>Animator state numbers of the "PlayerAi" and "BrunoInt" parameters.</summary>
public enum AnimSet
{
    Math_PlyAccordion = 2,
    Math_PlayCello = 5,
    Math_PlayPiano = 8,
    Player_Idle1 = 15,
    Player_Run = 16,
}

/// <summary>Bruno's "BrunoInt" states besides his instruments'.</summary>
public enum BrunoAnimEnun
{
    Walk = 6,
}

/// <summary>Bruno's instruments, as the record's BrunoInstrumentType holds them (SetBrunoAI's values).</summary>
public enum BrunoType
{
    Piano = 169,
    Cello = 170,
    Clarinet = 171,
}

/// <summary>The dog's "MalamuteInt" states.</summary>
public enum DogAnimEnun
{
    IdleState,
    Walk,
    Run,
    Sit,
    Sleep,
}

/// <summary>Lily's "LilyInt" states.</summary>
public enum LilyAnimEnun
{
    Idle0,
    Idle1,
    Run,
    Clean,
}

/// <summary>The objects a character holds (instruments, a rag), shown and hidden by name.</summary>
public class ItemList : MonoBehaviour
{
    public GameObject[] Items;

    /// <summary>The held object of this name, or null.</summary>
    public GameObject GetObj(string name)
    {
        foreach (GameObject item in Items)
        {
            if (item.name == name)
                return item;
        }
        return null;
    }

    public void HideAll()
    {
        foreach (GameObject item in Items)
            item.SetActive(false);
    }
}

/// <summary>Plays the object's own AudioSource while startPlay is set, and stops it while stopPlay is set.</summary>
public class PlaySelfSound : MonoBehaviour
{
    [HideInInspector]
    public bool startPlay;
    [HideInInspector]
    public bool stopPlay;
    private AudioSource source;

    void Awake()
    {
        source = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (startPlay && !source.isPlaying)
            source.Play();
        else if (stopPlay && source.isPlaying)
            source.Stop();
    }
}
