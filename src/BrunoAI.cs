/*
 * Drives a character that plays one of three instruments, chosen by an integer stored on
 * PlayerData.instance. Play puts the character at a fixed spot, sets the playing animation and
 * shows or hides the instrument objects held by ItemList. The PlayMusic coroutine, started through
 * StartLoopPlay, repeats a cycle: wait waitTime seconds, switch to other animator values and hide
 * the instrument for idleTime seconds, then resume playing. StopPlay ends that cycle by stopping
 * every coroutine on the component. Awake must have run first, because these methods use the
 * cached Animator and ItemList.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class BrunoAI : AbstractCharactor
{
    /// <summary>
    /// Child objects looked up by name ("Cello", "Accordion") to show or hide the instrument in
    /// hand.
    /// </summary>
    private ItemList list;

    /// <summary>
    /// Seconds of playing before each rest in PlayMusic.
    /// </summary>
    public int waitTime = 30;
    /// <summary>
    /// Seconds each rest lasts before playing resumes.
    /// </summary>
    public int idleTime = 10;
    /// <summary>
    /// When false, StartLoopPlay starts nothing: neither the first Play nor the rest cycle.
    /// </summary>
    public bool HaveRest = true;
    // Use this for initialization
    void Awake()
    {
        // Components are cached here, and every other method assumes they are present.
        anim = GetComponent<Animator>();
        Smove = GetComponent<SWS.splineMove>();
        list = GetComponent<ItemList>();
    }

    /// <summary>
    /// Play runs once; after that, each pass waits waitTime, runs the rest sequence for the current
    /// instrument and goes back to the playing animation. The instrument type is read again at each
    /// rest, and a value that matches no case just starts another wait.
    /// </summary>
    IEnumerator PlayMusic()
    {
        //拉琴
        Play(PlayerData.instance.BrunoInstrumentType);
        while (true)
        {
            yield return new WaitForSeconds(waitTime);
            switch (PlayerData.instance.BrunoInstrumentType)
            {
                //钢琴
                case (int)BrunoType.Piano:
                    SetAnim(9);
                    yield return new WaitForSeconds(0.5f);
                    SetAnim(15);
                    yield return new WaitForSeconds(idleTime);
                    SetAnim(7);
                    yield return new WaitForSeconds(0.5f);
                    SetAnim((int)AnimSet.Math_PlayPiano);
                    break;
                //大提琴
                case (int)BrunoType.Cello:
                    SetAnim(15);
                    // The cello is hidden for the rest and shown again when playing resumes.
                    list.GetObj("Cello").SetActive(false);
                    yield return new WaitForSeconds(idleTime);
                    SetAnim((int)AnimSet.Math_PlayCello);
                    list.GetObj("Cello").SetActive(true);
                    break;
                //手风琴
                case (int)BrunoType.Clarinet:

                    // The case named Clarinet drives the accordion object and the accordion
                    // animation.
                    SetAnim(3);
                    yield return new WaitForSeconds(1);
                    list.GetObj("Accordion").SetActive(false);
                    SetAnim(40);
                    yield return new WaitForSeconds(idleTime);
                    SetAnim(1);
                    yield return new WaitForSeconds(0.5f);
                    SetAnim((int)AnimSet.Math_PlyAccordion);
                    list.GetObj("Accordion").SetActive(true);
                    break;
            }

        }
    }

    public void StartLoopPlay()
    {
        if (HaveRest)
            StartCoroutine(PlayMusic());
    }
    public void StopPlay()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// All animation changes go through the single integer parameter BrunoInt, and walking is one
    /// of its values.
    /// </summary>
    public override void SetAnim(int value)
    {
        anim.SetInteger("BrunoInt", value);
    }

    public override void SetWalk()
    {
        anim.SetInteger("BrunoInt", (int)BrunoAnimEnun.Walk);
    }

    public void ShowPlayCello()
    {
        transform.position = new Vector3(36.929f, 0, 13.27f);
        transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        SetAnim((int)AnimSet.Math_PlayCello);
        list.GetObj("Cello").SetActive(true);
        list.GetObj("Accordion").SetActive(false);
    }

    public void ShowPlayPiano()
    {
        transform.position = new Vector3(38, 0, 12.8f);
        transform.rotation = Quaternion.Euler(Vector3.zero);
        SetAnim((int)AnimSet.Math_PlayPiano);
        // The piano hides every ItemList object, since neither held instrument is shown.
        list.HideAll();
    }
    public void ShowPlayAccordion()
    {
        transform.position = new Vector3(36.929f, 0, 13.27f);
        transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        SetAnim((int)AnimSet.Math_PlyAccordion);
        list.GetObj("Cello").SetActive(false);
        list.GetObj("Accordion").SetActive(true);
    }

    public void Play(int BrunoInstrumentType)
    {
        switch (BrunoInstrumentType)
        {
            case (int)BrunoType.Piano:
                ShowPlayPiano();
                break;
            case (int)BrunoType.Cello:
                ShowPlayCello();
                break;
            case (int)BrunoType.Clarinet:
                ShowPlayAccordion();
                break;
            default:
                // An unknown type only logs and leaves position and animation as they were.
                Debug.Log(BrunoInstrumentType + "不是BrunoInstrumentType中的一个值！");
                break;
        }
    }
}
