using ClientCore;
using UnityEngine;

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

/// <summary>The holiday gift window; ShowCount counts its showings since the gift opened.</summary>
public class UIHolidayGift : BaseWindow
{
    public static int ShowCount;

    /// <summary>Why the window closed: 1 when a purchase closed it.</summary>
    public int chooseCount;

    protected override void OnShow(params object[] param)
    {
        base.OnShow(param);
        ShowCount++;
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
