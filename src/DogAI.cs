/*
 * Moves a dog between randomly chosen points with a NavMeshAgent, but only in certain plot
 * progress ranges. StartAI picks the point set for the current progress and sends the agent to a
 * random point at walk or run speed. Update snaps the dog onto its destination once it is within
 * 0.1 units and calls ArriveEvent. ArriveEvent turns the dog to a random heading, makes it sit or
 * lie down, and after a random wait starts the next leg. isStop keeps Update from firing arrival
 * again between legs, and StopAI halts the agent and any pending wait.
 */
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// 玛拉米特打滚动画
/// </summary>
public class DogAI : FilmInvolvedAI
{
    /// <summary>
    /// Local states that SetDogAnim maps onto values of the MalamuteInt animator parameter.
    /// </summary>
    private enum DogState
    {
        Sit,
        Walk,
        Run,
        Sleep,
        Idle
    }
    private bool isStop;   //检测狗有没有运动到终点
    public Vector3[] FrenchPos;
    public Vector3[] SimplePos;
    /// <summary>
    /// Holds either FrenchPos or SimplePos, chosen by SetNowPositions from plot progress.
    /// </summary>
    private Vector3[] NowPositions;
    public int MaxTime = 30;
    public int MinTime = 60;
    private bool isWorking;  //判断狗是否已经开始工作了

    void Update()
    {
        extraRotation();
        //狗的终点已经改变但是还有路径残留。此时促使终结导航
        if (isStop == false)   ///当狗还在运动
        {
            //狗的位置到达目的地时,或者距离只差0.1单位时. 立即到达到达目的地
            if (Vector3.Distance(transform.position, nav.destination) <= 0.1f)
            {
                nav.isStopped = true;
                transform.position = nav.destination;
                ArriveEvent();
            }
        }
    }


    protected override void Init()
    {
        anim = GetComponent<Animator>();
        nav = GetComponent<NavMeshAgent>();
    }

    public override void StartAI()
    {
        // Starts only when the dog is not already working and progress is above 120 and below 134,
        // or 139 and up. Otherwise the dog is moved to the fixed point (0, 0, 100).
        if (isWorking == false &&
            ((ClientCore.GameRecord.User.progressPlot > 120 && ClientCore.GameRecord.User.progressPlot < 134) ||
            ClientCore.GameRecord.User.progressPlot >= 139))
        {
            isWorking = true;
            SetNowPositions();
            if (nav.enabled == false)
            {
                nav.enabled = true;
            }
            SetDestination();
        }
        else
        {
            transform.position = new Vector3(0, 0, 100);
        }
    }

    public override void StopAI()
    {
        if (isWorking)
        {
            isWorking = false;
            if (nav.enabled)
            {
                nav.isStopped = true;
                nav.enabled = false;
            }
            SetDogAnim(DogState.Idle);
            StopAllCoroutines();
            // From 134 up to 138, the range StartAI rejects, the dog is also moved to (0, 0, 100).
            if (ClientCore.GameRecord.User.progressPlot >= 134 && ClientCore.GameRecord.User.progressPlot < 139)
            {
                transform.position = new Vector3(0, 0, 100);
            }
        }
    }

    void SetDestination()
    {
        nav.isStopped = false;

        //如果两点相同，再选一个
        nav.SetDestination(NowPositions[GetIndex()]);
        //先随机生成一个数字
        int i = Random.Range(0, 2);
        // Random.Range over ints leaves out the upper bound, so the draw is 0 or 1. A 0 gives
        // walking at speed 0.8 and a 1 gives running at speed 2.
        if (i == 0)
        {
            SetDogAnim(DogState.Walk);
            nav.speed = 0.8f;//改变狗的速度
        }
        else
        {
            SetDogAnim(DogState.Run);
            nav.speed = 2f;
        }
        // Cleared last, so Update starts checking arrival for this leg only after the destination
        // and speed are set.
        isStop = false;
    }

    void ArriveEvent()
    {
        int i = Random.Range(0, 2);  //随机生成0或1
        int y = Random.Range(0, 361);    //随机生成0至360度之间的整数
        if (i == 0)  // 0为坐下
        {
            // Sitting and lying down differ only in turn time (0.4 s against 0.3 s) and in the
            // animation set once the turn ends.
            RotateTo(new Vector3(0, y, 0), 0.4f,
            () =>
            {
                SetDogAnim(DogState.Sit);
            });
        }
        else //1为趴下
        {
            RotateTo(new Vector3(0, y, 0), 0.3f,
            () =>
            {
                SetDogAnim(DogState.Sleep);
            });
        }
        isStop = true;  //狗的终点已经改变但是还有路径残留需要到达新地点。此时促使不触发终结导航。
        int waitTime = Random.Range(MinTime, MaxTime);  //狗到达每个地点后在MinTime与MaxTime之间随机选择某一时间作为等待时间
        StartCoroutine(wait(waitTime, () => SetDestination()));  //等待后执行setDestination()方法
    }

    /// <summary>
    /// 随机设置一个点,但是此点不能与狗的位置过近
    /// </summary>
    /// <returns></returns>
    int GetIndex()
    {
        int randomVal = 0;
        do
        {
            // Keeps drawing until it finds a point at least 0.2 units from the dog, so
            // NowPositions needs at least one such point.
            randomVal = Random.Range(0, NowPositions.Length);
        } while (Vector3.Distance(transform.position, NowPositions[randomVal]) < 0.2f);
        return randomVal;
    }

    void SetDogAnim(DogState state)
    {
        // IdleState is the fallback, used for DogState.Idle and for any state the switch does not
        // map.
        int val = (int)DogAnimEnun.IdleState;
        switch (state)
        {
            case DogState.Sit:
                val = (int)DogAnimEnun.Sit;
                break;
            case DogState.Walk:
                val = (int)DogAnimEnun.Walk;
                break;
            case DogState.Run:
                val = (int)DogAnimEnun.Run;
                break;
            case DogState.Sleep:
                val = (int)DogAnimEnun.Sleep;
                break;
        }
        anim.SetInteger("MalamuteInt", val);
    }
    private void SetNowPositions()
    {
        // Progress above 120 and below 139 uses FrenchPos, and 139 or more uses SimplePos. Any
        // other value leaves NowPositions as it was.
        if (ClientCore.GameRecord.User.progressPlot > 120 && ClientCore.GameRecord.User.progressPlot < 139)
            NowPositions = FrenchPos;
        else if (ClientCore.GameRecord.User.progressPlot >= 139)
            NowPositions = SimplePos;
    }
}
