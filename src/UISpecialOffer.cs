/*
 * Shows a purchasable offer window in one of two variants, special pack or gold pack, chosen by
 * the first show parameter. OnShow picks a goods id and sprite from the player's accumulated
 * spend, steps it down one tier when a per-type counter is high, and looks up the goods row that
 * Buy later uses. Buy runs the in-app purchase; its success callback grants the goods, records
 * stats, resets the variant's state, saves and closes. The optional second show parameter is kept
 * in _chooseCount, and OnHide uses it to decide which window opens next.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISpecialOffer : BaseWindow
{
    public Text textTitle;
    public Image giftImage;
    public Image goldImage;
    public Sprite[] giftSprite;
    public Sprite[] goldSprite;
    /// <summary>
    /// Replaced on every OnShow by the table row for goodsId, so Buy must only run after the window
    /// has been shown.
    /// </summary>
    ClientCore.TableGoods giftGoods = new ClientCore.TableGoods();
    ClientCore.ACTIVITY_TYPE currentType;
    int goodsId;
    /// <summary>
    /// Selects the follow-up window in OnHide: 1 main panel, 2 BuySteps, 3 StartLevel, 4 BuyBomb;
    /// any other value opens nothing.
    /// </summary>
    private int _chooseCount;

    /// <summary>
    /// Persisted in PlayerPrefs, so the count survives restarts; GetInt yields 0 before the key is
    /// first written. OnShow increments it once per special-offer display.
    /// </summary>
    public static int SpecailShowCount
    {
        get
        {
            return PlayerPrefs.GetInt("SpecailShowCount");
        }
        set
        {
            PlayerPrefs.SetInt("SpecailShowCount", value);
        }
    }

    /// <summary>
    /// Same PlayerPrefs-backed counter as SpecailShowCount, but incremented on each gold-pack
    /// display.
    /// </summary>
    public static int GoldShowCount
    {
        get
        {
            return PlayerPrefs.GetInt("GoldShowCount");
        }
        set
        {
            PlayerPrefs.SetInt("GoldShowCount", value);
        }
    }

    protected override void OnShow(params object[] param)
    {
        base.OnShow(param);
        // Reset first so a show without a second parameter opens no follow-up window on hide,
        // unless CloseWindow later sets it.
        _chooseCount = 0;
        if (param.Length>0)
        {
            currentType = (ClientCore.ACTIVITY_TYPE)param[0];
            if(param.Length>1)
            {
                _chooseCount = (int)param[1];
            }
        }
        // Both images start hidden; only the branch matching currentType re-enables its own.
        giftImage.gameObject.SetActive(false);
        goldImage.gameObject.SetActive(false);
        if (currentType== ClientCore.ACTIVITY_TYPE.SPECIAL)
        {
            // Incremented before the stat event below, so the reported Package_Count includes this
            // display.
            SpecailShowCount++;
            textTitle.text = "Special Offer";
            giftImage.gameObject.SetActive(true);
            // Tiers are checked highest first: a spend of 6.5 fails the 9.99 test, passes 4.99,
            // and gives goodsId 3009 with giftSprite[2]. giftSprite needs at least four entries.
            if (ClientCore.GameRecord.User.GoldPayCount > 9.99)
            {
                goodsId = 3010;
                giftImage.sprite = giftSprite[3];
            }
            else if (ClientCore.GameRecord.User.GoldPayCount > 4.99)
            {
                goodsId = 3009;
                giftImage.sprite = giftSprite[2];
            }
            else if (ClientCore.GameRecord.User.GoldPayCount > 1.99)
            {
                goodsId = 3008;
                giftImage.sprite = giftSprite[1];
            }
            else
            {
                goodsId = 3007;
                giftImage.sprite = giftSprite[0];
            }
            // Above 2, the pack drops one tier: 3009 with a counter of 3 becomes 3008 and
            // giftSprite[1]. 3007 is already the lowest and stays unchanged.
            if (ClientCore.GameRecord.User.SpecialParkPriceCount>2)
            {
                if (goodsId == 3010)
                {
                    goodsId = 3009;
                    giftImage.sprite = giftSprite[2];
                }
                else if (goodsId == 3009)
                {
                    goodsId = 3008;
                    giftImage.sprite = giftSprite[1];
                }
                else if (goodsId == 3008)
                {
                    goodsId = 3007;
                    giftImage.sprite = giftSprite[0];
                }
            }

            // The open event fires only while this flag is true; clearing and saving it right away
            // means a second show does not report again until the flag is set elsewhere.
            if (ClientCore.GameRecord.User.IsDayShowSpecialGift)
            {
                Dictionary<StatEventParam, string> eventParams = new Dictionary<StatEventParam, string>();
                eventParams.Add(StatEventParam.Item_Id, goodsId.ToString());
                eventParams.Add(StatEventParam.Package_Count, SpecailShowCount.ToString());
                StatManager.instance.Event(StatEvent.OpenSpecialPackage, eventParams);
                ClientCore.GameRecord.User.IsDayShowSpecialGift = false;
                ClientCore.GameRecord.Singleton.SaveUser(true);
            }
        }
        if (currentType == ClientCore.ACTIVITY_TYPE.SPECIALGOLD)
        {
            GoldShowCount++;
            textTitle.text = "Gold Pack";
            goodsId = 3013;
            goldImage.gameObject.SetActive(true);
            // A spend of 3.5 fails 5.99, passes 2.99, and gives 3014 with goldSprite[1].
            // goldSprite needs at least three entries. The 3013 assignment above is overwritten by
            // every branch here.
            if (ClientCore.GameRecord.User.GoldPayCount > 5.99f)
            {
                goodsId = 3015;
                goldImage.sprite = goldSprite[2];
            }
            else if(ClientCore.GameRecord.User.GoldPayCount > 2.99f)
            {
                goodsId = 3014;
                goldImage.sprite = goldSprite[1];
            }
            else
            {
                goodsId = 3013;
                goldImage.sprite = goldSprite[0];
            }
            // Above 5, the pack steps down one tier: 3015 becomes 3014 and 3014 becomes 3013,
            // which stays put.
            if (ClientCore.GameRecord.User.GoldGiftPriceCount > 5)
            {
                if (goodsId == 3015)
                {
                    goodsId = 3014;
                    goldImage.sprite = goldSprite[1];
                }
                else if (goodsId == 3014)
                {
                    goodsId = 3013;
                    goldImage.sprite = goldSprite[0];
                }
            }

            if (ClientCore.GameRecord.User.IsDayShowGoldGift)
            {
                Dictionary<StatEventParam, string> eventParams = new Dictionary<StatEventParam, string>();
                eventParams.Add(StatEventParam.Item_Id, goodsId.ToString());
                eventParams.Add(StatEventParam.Package_Count, GoldShowCount.ToString());
                StatManager.instance.Event(StatEvent.OpenGoldPackage, eventParams);
                ClientCore.GameRecord.User.IsDayShowGoldGift = false;
                ClientCore.GameRecord.Singleton.SaveUser(true);
            }
        }
        
        // Both images are resized even though at most one is visible, so each keeps its sprite's
        // pixel size.
        giftImage.SetNativeSize();
        goldImage.SetNativeSize();
        // Looked up after all tier adjustments so giftGoods matches the shown sprite and goodsId.
        giftGoods = ClientCore.TableDB.Singleton.GoodsTable[goodsId];
    }

    public void Buy()
    {
        // The first lambda is the success callback and the second the failure callback; both read
        // giftGoods and goodsId as they stand when the callback runs.
        IAPManager.instance.BuyProductID(giftGoods.m_IAPId.ToString(), (iap) => 
        {
            Debug.Log("购买成功");
            CurrencyManager.instance.AddSilver(giftGoods.m_Count, CurrencyType.SPECIALOFFER);
            ClientCore.GameRecord.User.itemZhaDanCount += giftGoods.m_ZhadanItem;
            ClientCore.GameRecord.User.itemZhaYaoCount += giftGoods.m_ZhayaoItem;
            ClientCore.GameRecord.User.itemCaihongCount += giftGoods.m_CaihongItem;
            ClientCore.GameRecord.User.itemChuiziCount += giftGoods.m_ChuiziItem;
            ClientCore.GameRecord.User.itemBigHammerCount += giftGoods.m_BigHammerItem;
            // Set before the TiShiFanKui window is opened, so that window can read it as it
            // appears.
            ClientCore.GoodsManager.Singleton.TiShiType = 2;
            ClientCore.UIManager.Singleton.ShowWindow("TiShiFanKui", null, ClientCore.UILayer.Notice);

            StatManager.instance.Pay(giftGoods.m_Price, StatPaySource.GooglePlay, giftGoods.m_ID.ToString(), 1, giftGoods.m_Price);
            StatManager.instance.Buy(giftGoods.m_StatisticsId.ToString(), giftGoods.m_Count, giftGoods.m_Price);
            // Adding the price raises the player's spend, so the next OnShow can pick a higher
            // tier.
            ClientCore.GameRecord.User.GoldPayCount += giftGoods.m_Price;
            if (currentType == ClientCore.ACTIVITY_TYPE.SPECIAL)
            {
                ClientCore.GameRecord.User.GiftIsOpenTime = DateTime.Now.ToString();
                ClientCore.GameRecord.User.IsOpenSpecialPark = false;
                if (MainPanelControl.instance!=null)
                {
                    MainPanelControl.instance.specialButton.SetActive(false);
                }
                // Zeroing this counter cancels the step-down rule in OnShow until it grows past 2
                // again.
                ClientCore.GameRecord.User.SpecialParkPriceCount = 0;
                ClientCore.GameRecord.User.SpecialParkTime = DateTime.Now.ToString();

                Dictionary<StatEventParam, string> param = new Dictionary<StatEventParam, string>();
                param.Add(StatEventParam.Item_Id, goodsId.ToString());
                param.Add(StatEventParam.Package_Count, SpecailShowCount.ToString());
                StatManager.instance.Event(StatEvent.BuySpecialPackage, param);
            }

            if (currentType == ClientCore.ACTIVITY_TYPE.SPECIALGOLD)
            {
                if (MainPanelControl.instance != null)
                {
                    MainPanelControl.instance.openGoldGift.SetActive(false);
                }
                ClientCore.GameRecord.User.GiftIsOpenTime = DateTime.Now.ToString();
                ClientCore.GameRecord.User.IsOpenGoldGift = false;
                ClientCore.GameRecord.User.GoldGiftTime = DateTime.Now.ToString();
                // Zeroing this counter cancels the gold step-down rule until it grows past 5
                // again.
                ClientCore.GameRecord.User.GoldGiftPriceCount = 0;
                Dictionary<StatEventParam, string> param = new Dictionary<StatEventParam, string>();
                param.Add(StatEventParam.Item_Id, goodsId.ToString());
                param.Add(StatEventParam.Package_Count, GoldShowCount.ToString());
                StatManager.instance.Event(StatEvent.BuyGoldPackage, param);
            }
            // One save covers every change made in this callback, for both variants.
            ClientCore.GameRecord.Singleton.SaveUser(true);
            // Close runs with _chooseCount left as OnShow set it, so a purchase can still open the
            // follow-up window passed at show time.
            Close();
        }, () => 
        {
            // Failure only logs a variant-specific stat event; no player data is changed or saved.
            if (currentType == ClientCore.ACTIVITY_TYPE.SPECIALGOLD)
            {
                Dictionary<StatEventParam, string> param = new Dictionary<StatEventParam, string>();
                param.Add(StatEventParam.Item_Id, goodsId.ToString());
                StatManager.instance.Event(StatEvent.BuyGoldPackageFailed, param);
            }
            else if (currentType == ClientCore.ACTIVITY_TYPE.SPECIAL)
            {
                Dictionary<StatEventParam, string> param = new Dictionary<StatEventParam, string>();
                param.Add(StatEventParam.Item_Id, goodsId.ToString());
                StatManager.instance.Event(StatEvent.BuySpecialPackageFailed, param);
            }
            Debug.Log("购买失败");
        });
    }

    public void CloseWindow()
    {
        // Forces the main-panel follow-up, replacing any value passed to OnShow.
        _chooseCount = 1;
        Close();
    }

    protected override void OnHide()
    {
        base.OnHide();
        // These are separate ifs, but _chooseCount holds a single value, so at most one window
        // opens.
        if (_chooseCount == 1)
        {
            if (MainPanelControl.instance != null)
            {
                MainPanelControl.instance.ShowWindow();
            }
        }
        if (_chooseCount == 2)
        {
            ClientCore.UIManager.Singleton.ShowWindow("BuySteps", null, ClientCore.UILayer.Popup, null, false);
        }
        if(_chooseCount==3)
        {
            ClientCore.UIManager.Singleton.ShowWindow("StartLevel", new UnityEngine.Object[] { });
        }
        if (_chooseCount == 4)
        {
            // BuyBomb receives 1 as its only show parameter.
            ClientCore.UIManager.Singleton.ShowWindow("BuyBomb", new object[] { 1 });
        }
    }
}
