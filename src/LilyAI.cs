/*
 * Sends a character with the NavMeshAgent to a fixed point once plot progress passes 108. On
 * arrival the character turns to -35 degrees and loops a cleaning routine: wait `time` seconds,
 * show the rag and play the clean animation for 10 seconds, then go back to idle. StopAI disables
 * the agent, hides the rag and resets the animator values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LilyAI : FilmInvolvedAI
{
    GameObject rag;
    public float time = 10;

    public override void StartAI()
    {
        if (ClientCore.GameRecord.User.progressPlot > 108)
        {
            // Any exception while starting the walk is only logged.
            try
            {
                nav.enabled = true;
                nav.SetDestination(new Vector3(24.25f, 0, 7.2f));
                SetWalk();
            }
            catch
            {
                print("Lily已被Destory");
            }
        }
    }

    protected override void Init()
    {
        anim = GetComponent<Animator>();
    }

    public override void StopAI()
    {
        if (nav.enabled)
        {
            nav.enabled = false;
        }
        if (rag != null)
        {
            rag.SetActive(false);
        }
        StopAllCoroutines();
        anim.SetInteger("LilyInt", (int)LilyAnimEnun.Idle1);
        SetAnim(-1);
        anim.SetBool("PlayerWalk", false);
    }

    void StopNav()
    {
        nav.isStopped = true;
        nav.enabled = false;
        SetAnim((int)AnimSet.Player_Idle1);
        anim.SetBool("PlayerWalk", false);
        anim.SetInteger("LilyInt", (int)LilyAnimEnun.Idle0);
    }

    void Update()
    {
        extraRotation();
        // Arrival is checked only while the agent is enabled, and StopNav disables it, so the turn
        // and the clean loop start once per trip.
        if (nav.enabled)
        {
            if (Vector3.Distance(transform.position, nav.destination) <= 0.1f)
            {
                StopNav();
                RotateTo(new Vector3(0, -35, 0), 0.3f, () =>
                {
                    StartCoroutine(StartClean());
                });
            }
        }
    }

    IEnumerator StartClean()
    {
        while (true)
        {
            // `time` sets the idle gap before each clean, while the clean itself always lasts 10
            // seconds.
            yield return new WaitForSeconds(time);
            Clean();
            yield return new WaitForSeconds(10);
            SetAnim((int)AnimSet.Player_Idle1);
            anim.SetInteger("LilyInt", (int)LilyAnimEnun.Idle0);
            if (rag != null)
            {
                rag.SetActive(false);
            }
        }
    }

    void Clean()
    {
        SetAnim(-1);
        anim.SetInteger("LilyInt", (int)LilyAnimEnun.Clean);
        if (rag == null)
        {
            // The rag is looked up by name once and cached. If ItemList returns none, cleaning
            // goes ahead without it.
            rag = GetComponent<ItemList>().GetObj("Rag");
        }
        if (rag != null)
        {
            rag.SetActive(true);
        }
    }
}
