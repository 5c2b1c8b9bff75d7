using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A customer of the hot-dog restaurant. It walks to the shop and queues (Order), is received and
/// walks to its seat, orders there and waits for its food (WaitForEat), eats when served and walks
/// away; HotdogAIController moves it on with NextState.
/// </summary>
public class Hotdog_Customer : AbstractCharactor
{
    private enum State
    {
        ToShop,
        Queue,
        ToSeat,
        Eat,
        Leave,
    }

    public float EatTime = 10;
    public float BubbleTime = 3;
    /// <summary>The speech bubble over the customer's head.</summary>
    public Text Bubble;

    [HideInInspector]
    public HotdogAIController.SeatInfo seatInfo;
    /// <summary>True while it stands in the queue waiting to be received.</summary>
    [HideInInspector]
    public bool Order;
    /// <summary>True while it sits and waits for its food.</summary>
    [HideInInspector]
    public bool WaitForEat;
    private State state;

    void Awake()
    {
        anim = GetComponent<Animator>();
        Smove = GetComponent<SWS.splineMove>();
    }

    /// <summary>Starts at the shop path's first point and walks to the queue.</summary>
    public void SetInitState()
    {
        state = State.ToShop;
        Order = false;
        WaitForEat = false;
        transform.position = seatInfo.GoToShopPath.waypoints[0].position;
        CharactorMove.MoveToPath(Smove, seatInfo.GoToShopPath, SetWalk, JoinQueue);
    }

    public void NextState()
    {
        HotdogAIController ctrl = HotdogAIController.instance;
        state++;
        switch (state)
        {
            case State.ToSeat:
                Order = false;
                CharactorMove.MoveToPath(Smove, seatInfo.GoToSeatPath, SetWalk, Sit);
                break;
            case State.Eat:
                ctrl.ShowFoods(seatInfo.SeatNum, true);
                SetAnim(3);
                Speak(ctrl.EatDialogIDs);
                StartCoroutine(wait(EatTime, () => ctrl.HandleCustomer(this)));
                break;
            case State.Leave:
                ctrl.ShowFoods(seatInfo.SeatNum, false);
                CharactorMove.MoveToPath(Smove, seatInfo.GoAwayPath, SetWalk, () => ctrl.RecoveryCustomer(this));
                break;
        }
    }

    void JoinQueue()
    {
        HotdogAIController ctrl = HotdogAIController.instance;
        ctrl.WaitOnLine.Enqueue(this);
        CharactorMove.MoveTo(gameObject, ctrl.QueuePos[ctrl.WaitOnLine.Count - 1], 0.3f, null, () =>
        {
            state = State.Queue;
            Stand((int)AnimSet.Player_Idle1);
            Order = true;
            ctrl.HandleCustomer(this);
        });
    }

    /// <summary>Sits down facing the table, orders and leaves the queue.</summary>
    void Sit()
    {
        HotdogAIController ctrl = HotdogAIController.instance;
        RotateTo(new Vector3(0, seatInfo.SeatRotation, 0), 0.3f, null);
        Stand(2);
        Speak(ctrl.OrderDialogIDs);
        WaitForEat = true;
        ctrl.PlaceOrder();
    }

    void Stand(int pose)
    {
        anim.SetBool("PlayerWalk", false);
        SetAnim(pose);
    }

    /// <summary>Says one of the lines for BubbleTime seconds, unless another customer is speaking.</summary>
    void Speak(int[] ids)
    {
        HotdogAIController ctrl = HotdogAIController.instance;
        if (!ctrl.CanSpeak)
            return;
        ctrl.CanSpeak = false;
        Bubble.text = ctrl.ShowBubble(ids);
        Bubble.gameObject.SetActive(true);
        StartCoroutine(wait(BubbleTime, () =>
        {
            Bubble.gameObject.SetActive(false);
            ctrl.CanSpeak = true;
        }));
    }
}

/// <summary>
/// The hot-dog restaurant's waitress: she waits for customers (WaitForCustomer) and receives them;
/// when every received customer has ordered she cooks for CookTime seconds, serves the dishes and
/// waits again.
/// </summary>
public class Hotdog_Waitress : AbstractCharactor
{
    private enum State
    {
        WaitForCustomer,
        Cook,
        Serve,
    }

    public float CookTime = 8;

    [HideInInspector]
    public bool WaitForCustomer;
    private State state;

    public void SetInitState()
    {
        Enter(State.WaitForCustomer);
    }

    public void NextState()
    {
        Enter(state == State.Serve ? State.WaitForCustomer : state + 1);
    }

    void Enter(State next)
    {
        HotdogAIController ctrl = HotdogAIController.instance;
        state = next;
        WaitForCustomer = next == State.WaitForCustomer;
        switch (next)
        {
            case State.WaitForCustomer:
                ctrl.ReceptionCustomers();
                break;
            case State.Cook:
                StartCoroutine(wait(CookTime, () => ctrl.HandleWaitress(this)));
                break;
            case State.Serve:
                ctrl.ServeDishes();
                ctrl.HandleWaitress(this);
                break;
        }
    }
}
