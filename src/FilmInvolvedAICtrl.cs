/*
 * Scene-wide switch that passes start and stop signals on to the registered AI handlers.
 * ExecuteStartEvent runs every start handler after a 5 second delay. ExecuteStopEvent cancels a
 * start that is still pending and calls each stop handler. isStop makes both methods act only when
 * the state actually changes.
 */
using UnityEngine;
using System.Collections;
public class FilmInvolvedAICtrl : MonoBehaviour {
    /// <summary>
    /// 生成与销毁事件,ai跟随人物时候，应该立即开始，前面会有判断和细节处理
    /// </summary>
    private event System.Action StartAI;
    private event System.Action StopAI;

    /// <summary>
    /// Set in Awake. FilmInvolvedAI waits for it to be non-null before registering.
    /// </summary>
    public static FilmInvolvedAICtrl instance;

    bool isStop = true;

    void Awake()
    {
        instance = this;
    }

    void Start () {
	}

    public void AddEvent(System.Action start, System.Action stop = null)
    {
        StartAI += start;
        // Adding a null stop leaves the event unchanged.
        StopAI += stop;
    }

    //当角色产生的时候，角色跟随在左边
    public void ExecuteStartEvent()
    {
        if (isStop)
        {
            isStop = false;
            if (StartAI != null)
            {
                StartCoroutine(StartAIAfterDelay());
            }
        }
    }

    //当角色移动时候，移除角色
    public void ExecuteStopEvent()
    {
        if (!isStop)
        {
            isStop = true;
            StopAllCoroutines();
            // Each listener is called on its own, so one that throws does not keep the rest from
            // running. A listener that throws is unsubscribed.
            if (StopAI != null && StopAI.GetInvocationList().Length > 0)
            {
                foreach (System.Action listener in StopAI.GetInvocationList())
                {
                    try
                    {
                        listener.Invoke();
                        //第二个角色还没有被创建出来，会有空指针，异常，将异常角色移除
                    }
                    catch
                    {
                        StopAI -= listener;
                    }
                }
            }
        }
    }

    public void RemoveEvent(System.Action start = null, System.Action stop = null)
    {
        if (start != null)
        {
            StartAI -= start;
        }
        if (stop != null)
        {
            StopAI -= stop;
        }
    }

    IEnumerator StartAIAfterDelay()
    {
        // A stop within these 5 seconds cancels the start, because ExecuteStopEvent calls
        // StopAllCoroutines.
        yield return new WaitForSeconds(5f);
        if (StartAI != null)
            StartAI();
    }

    void OnDisable()
    {
        Destroy(this);
    }
}
