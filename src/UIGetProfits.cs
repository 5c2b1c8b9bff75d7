/*
 * Shows a reward popup for gold plus, optionally, one kind of item. OnShow reads the gold amount,
 * an item flag, the item type and count, and an optional currency type from its parameters.
 * GetReward disables the button and starts waitForGet. waitForGet flies the icons either to the
 * in-game gold counter or to the main panel. After 0.8 s it credits silver and the item count,
 * saves the user, refreshes the gold label and closes the window.
 */
using ClientCore;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIGetProfits : BaseWindow
{
    public GameObject itemsObj;
    public Image itemsImage;
    public Text itemsText;
    public Sprite[] itemSprite;

    public Text goldText;
    public Image goldImage;

    public GameObject personObj;
    public GameObject rewardObj; 

    public GameObject goldFly;
    public GameObject itemFly;

    public Image texiaoImage;

    public GameObject goldObj;
    public Image goldPositionImage;
    public Text goldCountText;

    private int goldCount;
    private int itemsCount;
    private int _chooseCount;

    /// <summary>
    /// Reset to None on every show; None means no item flies and no item is credited.
    /// </summary>
    private RewardType rewardtype = RewardType.None;
    private CurrencyType currencytype = CurrencyType.PROFITS;

    #region PublicMethod

    protected override void OnCreated()
    {
        base.OnCreated();

        personObj.SetActive(false);
        goldImage.gameObject.SetActive(true);
        itemsObj.SetActive(false);

        goldObj.SetActive(false);
    }

    protected override void OnInited()
    {
        base.OnInited();

        InitGold();
    }

    /// <summary>
    /// Uses font size 38 when the silver amount has seven or more characters, e.g. 1234567, and 40
    /// otherwise.
    /// </summary>
    private void InitGold()
    {
        goldCountText.text = CurrencyManager.instance.Silver.ToString();
        if (CurrencyManager.instance.Silver.ToString().Length >= 7)
        {
            goldCountText.fontSize = 38;
        }
        else
        {
            goldCountText.fontSize = 40;
        }
    }

    protected override void OnShow(params object[] param)
    {
        base.OnShow(param);

        // Puts both fly objects back on their icons, since an earlier RewardFly moved them and may
        // have reparented goldFly.
        goldFly.transform.position = goldImage.transform.position;
        itemFly.transform.position = itemsImage.transform.position;
        _chooseCount = 1;

        goldObj.SetActive(false);
        // The in-game gold counter appears only in GameScene, where waitForGet flies gold to
        // goldPositionImage.
        if (SceneManager.GetActiveScene().name == "GameScene")
        {
            goldObj.SetActive(true);
        }
            

        goldImage.gameObject.SetActive(true);
        itemsObj.SetActive(false);
        rewardObj.GetComponent<Button>().enabled = true;
        goldCount = 0;
        itemsCount = 0;
        rewardtype = RewardType.None;
        currencytype = CurrencyType.PROFITS;

        personObj.SetActive(true);
        // Parameters are gold (int), item flag (bool), RewardType, item count (int) and an
        // optional CurrencyType. When the flag is false the type and count are not read, so no
        // item is granted.
        if (param.Length > 0)
        {
            goldCount = (int)param[0];

            goldText.text = goldCount.ToString();
            if ((bool)param[1])
            {
                itemsObj.SetActive(true);
                rewardtype = (RewardType)param[2];
                // The RewardType's integer value indexes itemSprite, so the sprite order must
                // follow the enum.
                itemsImage.sprite = itemSprite[(int)param[2]];

                itemFly.GetComponent<Image>().sprite = itemSprite[(int)param[2]];
                itemFly.GetComponent<Image>().SetNativeSize();

                itemsCount = (int)param[3];
                itemsText.text = itemsCount.ToString();
            }

			if (param.Length > 4)
            {
                currencytype = (CurrencyType)param[4];
            }
        }
    }

    private void Update()
    {
        if (!this.visible)
            return;
        texiaoImage.transform.Rotate(Vector3.back * 1.5f);
    }

    public void GetReward()
    {
        // Disabling the button prevents a second collection while the icons fly.
        rewardObj.GetComponent<Button>().enabled = false;
        goldImage.gameObject.SetActive(false);

        StartCoroutine(waitForGet());
    }

    private System.Collections.IEnumerator waitForGet()
    {
        goldFly.SetActive(true);
        // In GameScene only gold flies, to the in-game counter. Elsewhere gold is reparented under
        // the main panel and flies there, and an item also flies to the panel's StartImage.
        if (SceneManager.GetActiveScene().name == "GameScene")
        {
            RewardFly(goldFly, goldFly.transform.position, goldPositionImage.transform.position);
        }
        else
        {
            goldFly.transform.SetParent(MainPanelControl.instance.GoldImage.transform.parent);
            RewardFly(goldFly, goldFly.transform.position, MainPanelControl.instance.GoldImage.transform.position);
            if (rewardtype != RewardType.None)
            {
                itemFly.SetActive(true);
                RewardFly(itemFly, itemFly.transform.position, MainPanelControl.instance.StartImage.transform.position);
            }
        }

        // Waits as long as RewardFly's 0.8 s flight before crediting.
        yield return new WaitForSeconds(0.8f);

        if (SceneManager.GetActiveScene().name == "MainScene")
        {
            MainPanelControl.instance.GoldImage.GetComponent<Animator>().SetBool("isGet", true);
            if (rewardtype != RewardType.None)
            {
                MainPanelControl.instance.StartImage.GetComponent<Animator>().SetBool("isGet", true);
            }
        }

        // Silver is credited under the currency type given at show time, PROFITS by default.
        CurrencyManager.instance.AddSilver(goldCount, currencytype);

        // Maps each item type to its user counter; any other type adds nothing.
        if (rewardtype == RewardType.BombType)
        {
            GameRecord.User.itemZhaDanCount += itemsCount;
        }

        if (rewardtype == RewardType.RainbowType)
        {
            GameRecord.User.itemCaihongCount += itemsCount;
        }

        if (rewardtype == RewardType.ZhaYaoType)
        {
            GameRecord.User.itemZhaYaoCount += itemsCount;
        }

        if (rewardtype == RewardType.HammerType)
        {
            GameRecord.User.itemChuiziCount += itemsCount;
        }

        GameRecord.Singleton.SaveUser();

        _chooseCount = 1;
        itemsObj.SetActive(false);
        // Refreshes the gold label with the new silver total before closing.
        InitGold();
        Close();
    }

    protected override void OnHide()
    {
        base.OnHide();
        if(_chooseCount ==1)
            personObj.SetActive(false);
    }
    /// <summary>
    /// Uses the same curve as the victory window's Fly, but moves along the path's points for 0.8 s
    /// with ease-in quad and deactivates the object instead of returning it to a pool.
    /// </summary>
    private void RewardFly(GameObject obj,Vector3 from, Vector3 to)
    {
        Vector3 point2 = new Vector3(to.x, from.y - Constants.gapoffest, 0);
        Vector3 point3 = new Vector3(from.x, from.y - Constants.gapoffest, 0);
        Vector3[] points = new Vector3[] { from, point2, point3, to };
        LTBezierPath ltPath = new LTBezierPath(points);

        float t = 0.8f;
        LeanTween.move(obj, ltPath.pts, t).setEase(LeanTweenType.easeInQuad).setOnComplete(() => { obj.SetActive(false); });
    }

    #endregion
}
