/*
 * Base for characters that FilmInvolvedAICtrl switches on and off. Each enabled instance registers
 * its StartAI and StopAI with the controller and removes them when disabled. Subclasses supply
 * Init and the two handlers, and they share a NavMeshAgent and a turning helper for paths with
 * several corners.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// 电影节主线期间
/// </summary>
public abstract class FilmInvolvedAI : AbstractCharactor
{
    public NavMeshAgent nav;

    /// <summary>
    /// Init runs straight away, while registration, on each enable, waits for the controller, which
    /// may wake later.
    /// </summary>
    protected void Awake()
    {
        Init();
    }

    protected virtual void OnEnable()
    {
        //等待事件管理器产生，产生后注册自己的方法;
        StartCoroutine(AddEvent());
    }

    protected virtual void Start ()
    {
	}

    /// <summary>
    /// Checks once per frame until the controller exists, so registration does not depend on which
    /// Awake runs first.
    /// </summary>
    private IEnumerator AddEvent()
    {
        while (FilmInvolvedAICtrl.instance == null)
        {
            yield return null;
        }
        FilmInvolvedAICtrl.instance.AddEvent(StartAI, StopAI);
    }

    protected virtual void OnDisable()
    {
        // The controller may already be null at this point, and the catch turns that into a log
        // line instead of an error.
        try
        {
            FilmInvolvedAICtrl.instance.RemoveEvent(StartAI, StopAI);

        }
        catch
        {
            print("FilmInvolvedAICtrl RemoveEvent方法空指针！");
        }
    }

    protected virtual void Init()
    {
    }

    public abstract void StartAI();

    public abstract void StopAI();

    public override void SetWalk()
    {
        anim.SetBool("PlayerWalk", true);
        SetAnim((int)AnimSet.Player_Run);
        anim.SetInteger("LilyInt", (int)LilyAnimEnun.Run);
    }

    public override void SetAnim(int value)
    {
        anim.SetInteger("PlayerAi", value);
    }

    /// <summary>
    /// 寻路补充转向  解决多段路径的转向问题
    /// </summary>
    protected void extraRotation()
    {
        // Turns only while the next corner is at least 0.1 units away, which avoids a zero look
        // direction. Slerp by 8 × deltaTime eases toward it, about 0.13 of the way per frame at 60
        // frames per second.
        if (Vector3.Distance(nav.steeringTarget, transform.position) >= 0.1f)
        {
            Vector3 v = nav.steeringTarget - transform.position;  //当前点到下一个拐点的单位向量为v
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(v), 8 * Time.deltaTime);  //使角色顺着寻路方向转向到v
        }
    }
}
