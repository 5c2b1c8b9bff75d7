/*
 * Static helpers that move a character either along a splineMove waypoint path or straight to a
 * point with LeanTween. Each helper can run an optional action when walking starts and another on
 * arrival. MoveToPath rebuilds the per-waypoint events through InitWayPointEvent before it hooks
 * the last waypoint, so listeners left from an earlier path are dropped.
 */
using System;
using UnityEngine;
using SWS;

public class CharactorMove : MonoBehaviour
{
    public static void MoveToPath(splineMove Smove, PathManager path, Action walkaction = null, Action callback = null)
    {
        // The path has to be set first, because InitWayPointEvent sizes the event list from it.
        Smove.pathContainer = path;
        InitWayPointEvent(Smove);
        // The last waypoint's event runs the arrival callback. A null callback still adds a
        // listener that does nothing.
        Smove.events[Smove.pathContainer.GetWaypointCount() - 1].RemoveAllListeners();
        Smove.events[Smove.pathContainer.GetWaypointCount() - 1].AddListener(() =>
        {
            if (callback != null)
            {
                callback();
            }
        });
        if (walkaction != null)
        {
            walkaction();
        }
        Smove.StartMove();
    }

    /// <summary>
    /// 移动到指定位置 2016/8/18
    /// </summary>
    /// <param name="moveObj">控制移动对象</param>
    /// <param name="moveToPos">移动到指定位置</param>
    /// <param name="rotateTime">转向时间</param>
    /// <param name="walkaction">走路执行的方法</param>
    /// <param name="callback">到达后执行的方法</param>
    public static void MoveTo(GameObject moveObj, Vector3 moveToPos, float rotateTime, Action walkaction = null, Action callback = null)
    {
        // The walk lasts distance divided by 1.2, which is a steady 1.2 units per second; 6 units
        // takes 5 seconds. The turn and the move tweens run at the same time.
        Vector3 dir = moveToPos - moveObj.transform.position;
        Quaternion rotation = Quaternion.LookRotation(dir);
        //转向
        LeanTween.rotate(moveObj, rotation.eulerAngles, rotateTime);

        if (walkaction != null)
        {
            walkaction();
        }
        //移动
        LeanTween.move(moveObj, moveToPos, dir.magnitude / 1.2f).setOnComplete(callback);
    }

    /// <summary>
    /// 转向到指定位置 2016/8/18
    /// </summary>
    /// <param name="obj">控制转向对象</param>
    /// <param name="rotateTo">指定角度欧拉</param>
    /// <param name="rotateTime">转向时间</param>
    /// <param name="callback">转向后执行的方法</param>
    public static void RotateTo(GameObject obj, Vector3 rotateTo, float rotateTime, Action callback = null)
    {
        LeanTween.rotate(obj, rotateTo, rotateTime).setOnComplete(callback);
    }

    /// <summary>
    /// 初始化角色路线
    /// </summary>
    /// <param name="Smove">控制路点角色</param>
    public static void InitWayPointEvent(splineMove Smove)
    {
        // Adds one fresh event per waypoint, so event indices match waypoint indices and old
        // listeners are discarded.
        Smove.events.Clear();
        for (int i = 0; i < Smove.pathContainer.waypoints.Length; i++)
        {
            Smove.events.Add(new UnityEngine.Events.UnityEvent());
        }
    }
}
