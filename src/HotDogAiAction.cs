/*
 * Scripts a customer walking a splineMove path past a hot dog stand. The walk starts on Start, and
 * actions are attached to the events of chosen waypoints. At the waypoint that GetWaypointIndex(4)
 * returns, the customer pauses and plays an animation. SecondMove resumes the walk after 5 seconds
 * and pauses again at the waypoint for 12 for an eating sequence. AIAction, called from outside,
 * resumes the walk to the waypoint for 22, and WalkAction goes on after another 5 seconds. The
 * last waypoint removes the map object and lowers the shared HotDogsCount, clearing the player
 * action flag when the count reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using SWS;
using UnityEngine;
using UnityEngine.Events;
using ClientCore;

public class HotDogAiAction : MonoBehaviour {
    /// <summary>
    /// Holds the most recently awakened instance, since each Awake overwrites it.
    /// </summary>
    public static HotDogAiAction instance;

    void Awake()
    {
        instance = this;
    }

	// Use this for initialization
	void Start () {
        AiMovement();
    }

    /// <summary>
    /// AI角色移动方法。添加点对应的事件，执行动画
    /// </summary>
    void AiMovement()
    {
        //获取角色的Id
        int objID = transform.GetComponent<MapObject>().instanceId;
        //添加点对应事件到本地变量
        List<UnityEvent> events = transform.GetComponent<splineMove>().events;
        //将速度模式设置为速度模式
        GetComponent<splineMove>().timeValue = splineMove.TimeValue.speed;
        //设置角色动画
        transform.GetComponent<Animator>().SetBool("PlayerWalk", true);
        //设置角色行走动画
        transform.GetComponent<splineMove>().StartMove();
        //指定点是第4个点
        int waypointIndex = transform.GetComponent<splineMove>().pathContainer.GetWaypointIndex(4);
        //给第4个生成满足条件后添加事件，停止角色自动转弯后执行吃的动作
        UnityEvent stopEvent = events[waypointIndex];
        // The listener is added alongside any already there. The pause hands control to the 5
        // second timer in SecondMove.
        stopEvent.AddListener(() =>
        {
            transform.GetComponent<splineMove>().Pause();
            transform.GetComponent<Transform>().rotation = Quaternion.Euler(0, 0, 0);
            transform.GetComponent<Animator>().SetBool("PlayerWalk", false);
            transform.GetComponent<Animator>().SetInteger("PlayerAi", 1);
            StartCoroutine(SecondMove());
        });
        //添加最后一个点的方法，点删除添加的事件，移除角色
        int endPoint = transform.GetComponent<splineMove>().pathContainer.GetWaypointCount() - 1;
        UnityEvent endEvent = events[endPoint];
        // Clearing first leaves only this end-of-path action on the last waypoint.
        endEvent.RemoveAllListeners();
        endEvent.AddListener(() =>
        {
            // Once the event has fired, it is removed from the shared event list, and the object
            // is looked up by the id captured when the walk began.
            events.RemoveAt(endPoint);
            //移除角色实例生成信息
            MapObjectManager.instance.RemoveObject(MapObjectManager.instance.GetMapObject(objID), false);
            //购买Hotdog后，实例化数目减一
            TSingleton<GoodsManager>.Singleton.HotDogsCount--;

            //购买的hotdog都被吃完后解锁玩家控制权
            if (TSingleton<GoodsManager>.Singleton.HotDogsCount == 0)
            {
                // Only the decrement that brings the count to exactly zero clears the flag.
                TSingleton<GoodsManager>.Singleton.isInHotDogPlayerActionAi = false;
            }
        });
    }

    /// <summary>
    /// 角色返回流程
    /// </summary>
    /// <returns></returns>
    IEnumerator SecondMove()
    {
        // Waits 5 seconds at the first stop, then walks on facing -90 degrees on Y.
        yield return new WaitForSeconds(5f);
        List<UnityEvent> events = transform.GetComponent<splineMove>().events;
        transform.GetComponent<splineMove>().Resume();
        transform.GetComponent<Transform>().rotation = Quaternion.Euler(0, -90, 0);
        transform.GetComponent<Animator>().SetBool("PlayerWalk", true);
        // PlayerAi is set to 1, 2 or 3 at the stops and back to -1 whenever the character walks
        // again.
        transform.GetComponent<Animator>().SetInteger("PlayerAi", -1);
        int waypointIndex = transform.GetComponent<splineMove>().pathContainer.GetWaypointIndex(12);
        UnityEvent secondEvent = events[waypointIndex];
        // Each call adds one more listener to this waypoint's event.
        secondEvent.AddListener(() =>
        {
            transform.GetComponent<splineMove>().Pause();
            transform.GetComponent<Animator>().SetBool("PlayerWalk", false);
            transform.GetComponent<Animator>().SetInteger("PlayerAi", 2);
            StartCoroutine(EatAction());
        });
    }

    /// <summary>
    /// 玩家购买成功后执行的行为
    /// </summary>
    public void AIAction()
    {
        Debug.LogError(transform.GetComponent<HotDogAiAction>().transform);
        List<UnityEvent> events = transform.GetComponent<splineMove>().events;
        transform.GetComponent<splineMove>().Resume();
        transform.GetComponent<Animator>().SetInteger("PlayerAi", -1);
        transform.GetComponent<Transform>().rotation = Quaternion.Euler(0, 90, 0);
        transform.GetComponent<Animator>().SetBool("PlayerWalk", true);
        int waypointIndex = transform.GetComponent<splineMove>().pathContainer.GetWaypointIndex(22);
        UnityEvent secondEvent = events[waypointIndex];
        // This stop works like the first one: pause, face 0 degrees, set PlayerAi to 1, then
        // WalkAction takes over after 5 seconds.
        secondEvent.AddListener(() =>
        {
            transform.GetComponent<splineMove>().Pause();
            transform.GetComponent<Transform>().rotation = Quaternion.Euler(0, 0, 0);
            transform.GetComponent<Animator>().SetBool("PlayerWalk", false);
            transform.GetComponent<Animator>().SetInteger("PlayerAi", 1);
            StartCoroutine(WalkAction());
        });
    }




    /// <summary>
    /// AI吃的动作
    /// </summary>
    /// <returns></returns>
    IEnumerator EatAction()
    {
        yield return new WaitForSeconds(5f);
        // Setting -1 and then 3 in the same frame leaves the parameter at 3.
        transform.GetComponent<Animator>().SetInteger("PlayerAi", -1);
        transform.GetComponent<Animator>().SetInteger("PlayerAi", 3);
    }

    /// <summary>
    /// AI玩家完成后，通过的行为
    /// </summary>
    /// <returns></returns>
    IEnumerator WalkAction()
    {
        // After 5 seconds the walk resumes facing 90 degrees on Y and continues along the rest of
        // the path.
        yield return new WaitForSeconds(5f);
        transform.GetComponent<Animator>().SetInteger("PlayerAi", -1);
        transform.GetComponent<splineMove>().Resume();
        transform.GetComponent<Transform>().rotation = Quaternion.Euler(0, 90, 0);
        transform.GetComponent<Animator>().SetBool("PlayerWalk", true);
    }
}
