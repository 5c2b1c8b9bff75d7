/*
 * Presents the beginner gift offer. On creation it points the GiftItems panel at GoodsID and wires
 * its purchase button. Each show increments a show counter kept in PlayerPrefs, reports it and
 * saves the user. Closing through CloseWindow reopens the main panel; any other close does not.
 */
using System.Collections.Generic;
using UnityEngine;
using ClientCore;
using UnityEngine.UI;

public class UIBeginnerGift : BaseWindow
{
    public GiftItems giftObj;

    int _chooseCount;
    public int GoodsID = 3020;

    protected override void OnCreated()
    {
        base.OnCreated();
        // Wiring happens in OnCreated rather than OnShow, so repeated shows add no extra
        // listeners.
        InitGift();
    }

    void InitGift()
    {
        TableGoods giftGoods = TableDB.Singleton.GoodsTable[GoodsID];
        giftObj.GoodsId = GoodsID;
        giftObj.BuyBeginnerGiftBtn();
    }

    public static int NewUserShowCount
    {
        get
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so the first show stores 1.
            return PlayerPrefs.GetInt("NewUserShowCount");
        }
        set
        {
            PlayerPrefs.SetInt("NewUserShowCount", value);
        }
    }

    protected override void OnShow(object[] param) {
        base.OnShow(param);

        NewUserShowCount ++;

        Dictionary<StatEventParam, string> eventParams = new Dictionary<StatEventParam, string>();
        eventParams.Add(StatEventParam.Item_Id, GoodsID.ToString());
        eventParams.Add(StatEventParam.Package_Count, NewUserShowCount.ToString());
        StatManager.instance.Event(StatEvent.OpenNewUserPackage, eventParams);

        GameRecord.Singleton.SaveUser(true);

        _chooseCount = 0;
    }

    public void CloseWindow()
    {
        _chooseCount = 1;
        Close();
    }

    protected override void OnHide() {
        base.OnHide();
        if (_chooseCount == 1 && MainPanelControl.instance != null)
        {
            MainPanelControl.instance.ShowWindow();
        }
    }
}
