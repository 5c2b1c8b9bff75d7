using System.Collections.Generic;
using ClientCore;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The food festival window; it is the current one while it exists.</summary>
public class UIGourmetfestival : BaseWindow
{
    public static UIGourmetfestival instance;

    /// <summary>The festival reward to hand out, negative when there is none.</summary>
    public int rewardId = -1;

    void Awake()
    {
        instance = this;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        instance = null;
    }

    /// <summary>Ends the food festival.</summary>
    public void DesFoodActive()
    {
        PlayerData.instance.IsFoodActiveOpen = false;
        GameRecord.Singleton.SaveUser(true);
        UIManager.instance.DestroyWindow(windowName);
    }

    /// <summary>Shows the festival with its reward.</summary>
    public void ShowReward()
    {
        Show(new object[] { rewardId });
    }
}

/// <summary>
/// A window of the hall's pop-up queue, or one the main panel closes itself to open (Profits, Shop,
/// GourmetMachine, GameSetting): when it hides, the panel shows the next queued window, or, hidden
/// while no film plays, comes back.
/// </summary>
public class UIQueuedWindow : BaseWindow
{
    protected override void OnHide()
    {
        base.OnHide();
        MainPanelControl panel = MainPanelControl.instance;
        if (panel == null)
            return;
        if (!panel.visible && !GoodsManager.Singleton.isPlayFilm)
            UIManager.instance.ShowWindow("MainPanel", null, UILayer.Popup);
        else
            panel.ShowWindow();
    }
}

/// <summary>
/// The gourmet machine (its contents are not in the project). The panel opens it after a won level
/// (GoodsManager.isVectory) and holds its queue for it; once it hides, that win has been shown.
/// </summary>
public class UIGourmetMachine : UIQueuedWindow
{
    protected override void OnHide()
    {
        GoodsManager.Singleton.isVectory = false;
        base.OnHide();
    }
}

/// <summary>The holiday gift window: one pack of GameRecord.User.HolidayGift a GiftItems; ShowCount counts its showings since the gift opened.</summary>
public class UIHolidayGift : UIQueuedWindow
{
    public static int ShowCount;

    public GiftItems[] giftItems;

    /// <summary>Why the window closed: 1 when a purchase closed it.</summary>
    public int chooseCount;

    protected override void OnCreated()
    {
        base.OnCreated();
        // Each pack's buy button is bound once; the pack it sells is its GoodsId at the tap.
        foreach (GiftItems item in giftItems)
            item.GiftOnClick();
    }

    protected override void OnShow(params object[] param)
    {
        base.OnShow(param);
        ShowCount++;
        chooseCount = 0;
        List<int> packs = GameRecord.User.HolidayGift;
        for (int i = 0; i < giftItems.Length; i++)
        {
            giftItems[i].gameObject.SetActive(i < packs.Count);
            if (i < packs.Count)
            {
                giftItems[i].GoodsId = packs[i];
                giftItems[i].goldCount.text = TableDB.Singleton.GoodsTable[packs[i]].m_Count.ToString();
            }
        }
    }
}

/// <summary>The restaurants' profits of the day; taking them pays them through GetProfits, once a day.</summary>
public class UIProfits : UIQueuedWindow
{
    public Text profitsText;

    protected override void OnShow(params object[] param)
    {
        base.OnShow(param);
        profitsText.text = ProfitManager.instance.profitsCount.ToString();
    }

    /// <summary>Takes the day's profits, unless they were taken today.</summary>
    public void TakeProfits()
    {
        if (!GameRecord.User.IsProfitsTime)
        {
            GameRecord.User.IsProfitsTime = true;
            GameRecord.Singleton.SaveUser(true);
            UIManager.instance.ShowWindow("GetProfits", new object[] { ProfitManager.instance.profitsCount, false, 0, 0, CurrencyType.PROFITS });
        }
        Close();
    }
}

/// <summary>The pause window of a level.</summary>
public class UIGamePause : BaseWindow
{
}

/// <summary>The bar shown while the player holds a button.</summary>
public class UIHoldBar : BaseWindow
{
}
