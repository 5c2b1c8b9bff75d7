/*
 * Runs the hot dog shop scene: one waitress plus a pool of customers built from character table
 * ids. It registers with FilmInvolvedAICtrl, and once started at plot progress 14 or more it
 * builds the pool, the free seat list, the queue slots and the hidden food objects. It then keeps
 * waiting a random time and activating a random group of the free customers, each given a random
 * free seat. Customers and the waitress call back in to move each other's states forward, and
 * RecoveryCustomer returns a customer's id and seat for reuse. Disabling stops all coroutines and
 * destroys the component.
 */
using System.Collections.Generic;
using UnityEngine;

public class HotdogAIController : MonoBehaviour
{
    public static HotdogAIController instance;

    public int[] OrderDialogIDs;
    public int[] EatDialogIDs;

    /// <summary>
    /// Character table ids, each given one pooled instance. The ids must be distinct, because the
    /// pool's Dictionary.Add throws on a duplicate key.
    /// </summary>
    public int[] CustomerIDs;
    public int WaitressID;
    /// <summary>
    /// Bounds, in seconds, for the random gap between customer batches.
    /// </summary>
    public float MinTime = 10;
    public float MaxTime = 40;
    public SeatInfo[] SeatInfos;

    public GameObject[] FoodPrefabs;

    [HideInInspector]
    public bool CanSpeak = true;
    [HideInInspector]
    public Vector3[] QueuePos; //当前候餐点的位置

    /// <summary>
    /// Created with capacity 4 in InitQueuePos. PlaceOrder dequeues the customer at the front.
    /// </summary>
    public Queue<Hotdog_Customer> WaitOnLine; //等待点餐队列
    GameObject[] FoodObjs; //所有的食物预制件

    Dictionary<int, Hotdog_Customer> CoustomersPool;//角色池子
    List<int> CanCreateCustomIDs;//可创建角色ID列表
    List<SeatInfo> LeftSeatInfos;//剩余位置列表
    Hotdog_Waitress Waitress; //服务生

    /// <summary>
    /// Keeps StartAI from building everything a second time when the start event fires again.
    /// </summary>
    bool isActive;

    [System.Serializable]
    public struct SeatInfo
    {
        public int SeatNum;
        public int SeatRotation;
        public SWS.PathManager GoToShopPath;
        public SWS.PathManager GoToSeatPath;
        public SWS.PathManager GoAwayPath;
    }

    void Awake()
    {
        instance = this;
    }

    void InitQueuePos()
    {
        WaitOnLine = new Queue<Hotdog_Customer>(4);
        QueuePos = new Vector3[4];
        // The four slots sit 0.9 units apart along X at the same Z.
        QueuePos[0] = new Vector3(-40.3f,0, -0.37f);
        QueuePos[1] = new Vector3(-39.4F, 0, -0.37f);
        QueuePos[2] = new Vector3(-38.5f, 0, -0.37f);
        QueuePos[3] = new Vector3(-37.6f, 0, -0.37f);
    }

    /// <summary>
    /// 初始化角色池
    /// </summary>
    void InitCoustomersPool()
    {
        //初始化池子
        CoustomersPool = new Dictionary<int, Hotdog_Customer>();
        for (int i = 0; i < CustomerIDs.Length; i++)
        {

            // Each customer is instantiated once and kept inactive until CreateCostumers takes it
            // out of the pool.
            GameObject obj = CreateCharactor(CustomerIDs[i]);
            obj.SetActive(false);
            CoustomersPool.Add(CustomerIDs[i], obj.GetComponent<Hotdog_Customer>());
        }
    }
    /// <summary>
    /// 初始化添加角色列表
    /// </summary>
    void InitCanCreateCustomIDs()
    {
        CanCreateCustomIDs = new List<int>();
        for (int i = 0; i < CustomerIDs.Length; i++)
        {
            CanCreateCustomIDs.Add(CustomerIDs[i]);
        }
    }
    /// <summary>
    /// 初始化剩余位置
    /// </summary>
    void InitLeftSeatInfos()
    {
        LeftSeatInfos = new List<SeatInfo>();
        for (int i = 0; i < SeatInfos.Length; i++)
        {
            LeftSeatInfos.Add(SeatInfos[i]);
        }
    }
    /// <summary>
    /// 初始化食物
    /// </summary>
    void InitFoodObjs()
    {
        FoodObjs = new GameObject[FoodPrefabs.Length];
        GameObject gobj;
        for (int i = 0; i < FoodPrefabs.Length; i++)
        {
            gobj = Instantiate(FoodPrefabs[i]);
            gobj.SetActive(false);
            FoodObjs[i] = gobj;
        }
    }

    void Start()
    {
        isActive = false;
        StartCoroutine(wait(0.5F, () =>
        {
            FilmInvolvedAICtrl.instance.AddEvent(StartAI);
        }));
    }

    private void StartAI()
    {
        // isActive is set only after the lists, the pool, the food and the waitress all exist, and
        // later start events are then ignored.
        if (ClientCore.GameRecord.User.progressPlot >= 14 && !isActive)
        {
            InitCanCreateCustomIDs();
            InitCoustomersPool();
            InitLeftSeatInfos();
            InitQueuePos();
            InitFoodObjs();
            CreateWaitress();
            StartCoroutine(ProduceCustomerCoroutine());
            isActive = true;
        }

    }

    /// <summary>
    /// 随机产生不重复的角色
    /// </summary>
    List<int> RandomCustomersIDs(List<int> CanCreate)
    {
        List<int> normalCustomerIDs = new List<int>();
        if (CanCreate.Count > 0)
        {
            // The batch size runs from 0 to Count inclusive, so 3 free ids give 0, 1, 2 or 3.
            // Chosen ids are removed from the list passed in, which is the shared
            // CanCreateCustomIDs, so a customer can't be picked again until RecoveryCustomer adds
            // it back.
            int produceNum = UnityEngine.Random.Range(0, CanCreate.Count + 1);
            for (int i = 0; i < produceNum; i++)
            {
                int ranIndex = UnityEngine.Random.Range(0, CanCreate.Count);
                normalCustomerIDs.Add(CanCreate[ranIndex]);
                CanCreate.Remove(CanCreate[ranIndex]);
            }
        }
        return normalCustomerIDs;
    }

    /// <summary>
    /// 创建角色
    /// </summary>
    void CreateCostumers(List<int> ids)
    {
        if (ids.Count == 0)
            return;
        // Customers in a batch appear one second apart: the first after 1 s, the second after 2 s,
        // and so on.
        int delaySeconds = 1;
        foreach (var id in ids)
        {
            StartCoroutine(wait(delaySeconds, () =>
            {
                //角色从池中拿出，初始化位置信息;
                CoustomersPool[id].gameObject.SetActive(true);
                // The seat is assigned before SetInitState, so it is already in place when that
                // call runs.
                SetSeatInfo(CoustomersPool[id]);
                CoustomersPool[id].SetInitState();
            }));
            delaySeconds++;
        }
    }

    void CreateWaitress()
    {
        GameObject gobj = CreateCharactor(WaitressID);
        Waitress = gobj.GetComponent<Hotdog_Waitress>();
        Waitress.SetInitState();

    }

    GameObject CreateCharactor(int id)
    {
        // Loads the prefab under "Prefabs/Person" named by the character table entry for this id.
        return ClientCore.RPrefab.instance.Instantiate("Prefabs/Person", ClientCore.TSingleton<ClientCore.TableDB>.Singleton.Characters[id].m_CharacterName);
    }

    void SetSeatInfo(Hotdog_Customer customer)
    {
        // Any free seat can be drawn. It stays off the free list until RecoveryCustomer returns
        // it.
        int rand = Random.Range(0, LeftSeatInfos.Count);
        customer.seatInfo = LeftSeatInfos[rand];
        LeftSeatInfos.Remove(LeftSeatInfos[rand]);
    }

    /// <summary>
    /// 语音等动作完成后;
    /// </summary>
    public void HandleCustomer(Hotdog_Customer customer)
    {
        // A customer that is neither waiting for food nor ordering moves on at once. One that is
        // ordering moves on only while the waitress waits for a customer. Any other case leaves
        // the customer as it is.
        if (!customer.WaitForEat && !customer.Order)
        {
            customer.NextState();
        }
        else if (customer.Order && Waitress.WaitForCustomer)
        {
            customer.NextState();
        }
    }

    public void HandleWaitress(Hotdog_Waitress waitress)
    {
        waitress.NextState();
    }

    /// <summary>
    /// 上菜
    /// </summary>
    public void ServeDishes()
    {
        // Every active customer waiting for food is served in one pass, and the flag is cleared
        // before NextState.
        foreach (var pair in CoustomersPool)
        {
            if (pair.Value.gameObject.activeSelf && pair.Value.WaitForEat)
            {
                pair.Value.WaitForEat = false;
                pair.Value.NextState();
            }
        }
    }

    /// <summary>
    /// 接待客人
    /// </summary>
    public void ReceptionCustomers()
    {
        foreach (var pair in CoustomersPool)
        {
            if (pair.Value.gameObject.activeSelf && pair.Value.Order)
            {
                pair.Value.Order = false;
                pair.Value.NextState();
            }
        }
    }

    /// <summary>
    /// 从顾客队列移除;
    /// </summary>
    public void PlaceOrder()
    {
        // Dequeue throws on an empty queue. The waitress moves on only after the last queued
        // customer has ordered.
        WaitOnLine.Dequeue();
        if (WaitOnLine.Count == 0)
        {
            Waitress.NextState();
        }
    }

    /// <summary>
    /// 回收ID和位置;
    /// </summary>
    /// <param name="customer"></param>
    public void RecoveryCustomer(Hotdog_Customer customer)
    {
        // The MapObject instanceId goes back on the free id list together with the customer's
        // seat.
        int id = customer.gameObject.GetComponent<MapObject>().instanceId;
        CanCreateCustomIDs.Add(id);
        LeftSeatInfos.Add(customer.seatInfo);
        customer.gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示或隐藏指定的食物
    /// </summary>
    /// <param name="index"></param>
    /// <param name="isShow"></param>
    public void ShowFoods(int index, bool isShow)
    {
        FoodObjs[index].SetActive(isShow);
    }

    /// <summary>
    /// 随机选择一句说话内容
    /// </summary>
    /// <returns></returns>
    public string ShowBubble(int[] ids)
    {
        // Picks an index from 0 to Length - 1 and returns the content of that dialog row.
        int rand = Random.Range(0, ids.Length);
        return ClientCore.TSingleton<ClientCore.TableDB>.Singleton.CharactersDialogTable[ids[rand]].m_Content;
    }

    System.Collections.IEnumerator wait(float time, System.Action a)
    {
        yield return new WaitForSeconds(time);
        a();
    }

    System.Collections.IEnumerator ProduceCustomerCoroutine()
    {
        while (true)
        {
            //生成角色
            float time = UnityEngine.Random.RandomRange(MinTime, MaxTime);
            // The gap is a float between MinTime and MaxTime, 10 to 40 seconds with the defaults,
            // and a batch can be empty.
            yield return new WaitForSeconds(time);
            CreateCostumers(RandomCustomersIDs(CanCreateCustomIDs));
        }
    }

    public void OnDisable()
    {
        StopAllCoroutines();
        Destroy(this); ;
    }

}
