/*
 * Wires a gift panel's buy button to an in-app purchase and, on success, grants the contents of a
 * goods table row and updates the saved user record. GiftOnClick handles a holiday gift and
 * BuyBeginnerGiftBtn a beginner gift; each attaches a listener to BuyButton. GoodsId is read only
 * when the button is pressed, so it may be set before or after the listener is attached. On
 * success, both paths add silver and item counts, extend infinite stamina, save the user, show the
 * feedback notice, send payment statistics and close their window. On failure they only log and
 * send a failure event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ClientCore;
using UnityEngine.Purchasing;
using System;


public class GiftItems : MonoBehaviour
{
    public Image gold;
    public Image goldImage;
    public Text goldCount;
    public Image zhadanImage;
    public Text zhadanCount;
    public Image rainbowImage;
    public Text rainbowCount;
    public Image zhayaoImage;
    public Text zhayaoCount;
    public Image hammerImage;
    public Text hammerCount;
    public Image bigHammarImage;
    public Text bigHammerCount;
    public Image wuxianImage;
    public Text wuxianCount;
    public Button BuyButton;
    public Text goldsPrice;
    public Text sale;

    [HideInInspector]
    public int GoodsId;



    /// <summary>
    /// Adds a listener without removing existing ones, so each call registers one more handler on
    /// BuyButton.
    /// </summary>
    public void GiftOnClick()
    {


        BuyButton.onClick.AddListener(() =>
        {
            // The row is looked up at click time with the current GoodsId.
            TableGoods giftGoods = TableDB.Singleton.GoodsTable[this.GoodsId];

            // The store receives the row's m_IAPId as text. The first lambda handles success and
            // the second handles failure, as their log lines show.
            IAPManager.instance.BuyProductID(giftGoods.m_IAPId.ToString(), (iap) =>
            {
                Debug.Log("购买成功");
                //发钻石，爆炸，火箭，无线体力
                CurrencyManager.instance.AddSilver(giftGoods.m_Count, CurrencyType.HOLIDAYGIFT);
                GameRecord.User.itemZhaDanCount += giftGoods.m_ZhadanItem;
                GameRecord.User.itemZhaYaoCount += giftGoods.m_ZhayaoItem;
                GameRecord.User.itemCaihongCount += giftGoods.m_CaihongItem;
                GameRecord.User.itemChuiziCount += giftGoods.m_ChuiziItem;
				//GIFT金锤子
				GameRecord.User.itemBigHammerCount += giftGoods.m_BigHammerItem;

                // If infinite stamina is already running, m_WuXianItem minutes are added to the
                // end time stored in myTime. Otherwise the end time counts from now and the flag
                // is set. For 60 minutes at 10:00, no active stamina gives 11:00, and an active
                // end of 10:30 gives 11:30.
                if (Stamina.instance.staminaIsInfinite)
                {
                    // myTime goes through DateTime.ToString and DateTime.Parse in the current
                    // culture, so it must hold text that this parse accepts.
                    GameRecord.User.myTime = DateTime.Parse(GameRecord.User.myTime).AddMinutes(giftGoods.m_WuXianItem).ToString();
                }
                else
                {
                    GameRecord.User.myTime = DateTime.Now.AddMinutes(giftGoods.m_WuXianItem).ToString();
                    GameRecord.User.staminaIsInfinite = 1;
                }

                // The bought gift leaves the remaining holiday gifts. If the id is not present,
                // nothing is removed.
                if (GameRecord.User.HolidayGift.Contains(GoodsId))
                {
                    GameRecord.User.HolidayGift.Remove(GoodsId);
                }

                GameRecord.User.HolidayPriceCount = 0;

                // Once the last holiday gift is bought, the offer closes: its time is stamped with
                // now, the open flag is cleared and, if the main panel exists, its button is
                // hidden.
                if (GameRecord.User.HolidayGift.Count == 0)
                {
                    GameRecord.User.GiftIsOpenTime = System.DateTime.Now.ToString();
                    GameRecord.User.IsHolidayGiftOpen = false;
                    if (MainPanelControl.instance != null)
                    {
                        MainPanelControl.instance.holidayGiftButton.SetActive(false);
                    }
                }

                // The price is added before SaveUser, so the saved total includes this purchase.
                // The save comes after every record change above.
                GameRecord.User.GoldPayCount += giftGoods.m_Price;
                GameRecord.Singleton.SaveUser(true);

                GoodsManager.Singleton.TiShiType = 2;
                UIManager.Singleton.ShowWindow("TiShiFanKui", null, UILayer.Notice, null, true);

                StatManager.instance.Pay((double)(giftGoods.m_Price), StatPaySource.GooglePlay, giftGoods.m_ID.ToString(), 1, (double)(giftGoods.m_Price));
                StatManager.instance.Buy(giftGoods.m_StatisticsId.ToString(), giftGoods.m_Count, giftGoods.m_Price);

                // An open holiday window gets chooseCount 1 before it closes. If the window is not
                // open, this step is skipped.
                UIHolidayGift win = (UIHolidayGift)UIManager.Singleton.GetWindow("HolidayGift");
                if (win != null)
                {
                    win.chooseCount = 1;
                    win.Close();
                }

                Dictionary<StatEventParam, string> param = new Dictionary<StatEventParam, string>();
                param.Add(StatEventParam.Item_Id, giftGoods.m_StatisticsId.ToString());
                // Joins two counters with an underscore, e.g. IntHolidayGiftCount 3 and ShowCount
                // 5 give "3_5".
                param.Add(StatEventParam.Package_Count, GameRecord.User.IntHolidayGiftCount + "_" + UIHolidayGift.ShowCount);
                StatManager.instance.Event(StatEvent.BuyHolidayPackage, param);



            },
                     () =>
                     {
                         // A failed purchase changes no record or inventory. It only sends an
                         // event carrying the statistics id.
                         Dictionary<StatEventParam, string> param = new Dictionary<StatEventParam, string>();
                         param.Add(StatEventParam.Item_Id, giftGoods.m_StatisticsId.ToString());
                         StatManager.instance.Event(StatEvent.BuyHolidayPackageFailed, param);

                         Debug.Log("购买失败");
                     });

        });


    }
    /// <summary>
    /// Follows the same grant sequence as GiftOnClick, with these differences: silver is tagged
    /// BEGINNERGIFT, there is no remaining-gift list, and the statistics events use m_ID as the
    /// item id.
    /// </summary>
    public void BuyBeginnerGiftBtn()
    {
        BuyButton.onClick.AddListener(() =>
        {
            TableGoods giftGoods = TableDB.Singleton.GoodsTable[this.GoodsId];

            IAPManager.instance.BuyProductID(giftGoods.m_IAPId.ToString(), (iap) =>
            {
                Debug.Log("购买成功");
                //发钻石，爆炸，火箭，无线体力
                CurrencyManager.instance.AddSilver(giftGoods.m_Count, CurrencyType.BEGINNERGIFT);
                GameRecord.User.itemZhaDanCount += giftGoods.m_ZhadanItem;
                GameRecord.User.itemZhaYaoCount += giftGoods.m_ZhayaoItem;
                GameRecord.User.itemCaihongCount += giftGoods.m_CaihongItem;
                GameRecord.User.itemChuiziCount += giftGoods.m_ChuiziItem;
                //GIFT金锤子
                GameRecord.User.itemBigHammerCount += giftGoods.m_BigHammerItem;

                if (Stamina.instance.staminaIsInfinite)
                {
                    GameRecord.User.myTime = DateTime.Parse(GameRecord.User.myTime).AddMinutes(giftGoods.m_WuXianItem).ToString();
                }
                else
                {
                    GameRecord.User.myTime = DateTime.Now.AddMinutes(giftGoods.m_WuXianItem).ToString();
                    GameRecord.User.staminaIsInfinite = 1;
                }

                // A beginner purchase always closes the offer. It also hides the main-panel button
                // if that panel exists.
                GameRecord.User.IsOpenBeginnerGift = false;

                GameRecord.User.GiftIsOpenTime = System.DateTime.Now.ToString();
                if (MainPanelControl.instance != null)
                {
                    MainPanelControl.instance.BeginnerGiftButton.SetActive(false);
                }

                GameRecord.User.GoldPayCount += giftGoods.m_Price;
                GameRecord.Singleton.SaveUser(true);

                GoodsManager.Singleton.TiShiType = 2;
                UIManager.Singleton.ShowWindow("TiShiFanKui", null, UILayer.Notice, null, true);

                StatManager.instance.Pay((double)(giftGoods.m_Price), StatPaySource.GooglePlay, giftGoods.m_ID.ToString(), 1, (double)(giftGoods.m_Price));
                StatManager.instance.Buy(giftGoods.m_StatisticsId.ToString(), giftGoods.m_Count, giftGoods.m_Price);


                // This close leaves the window's _chooseCount at the 0 set in its OnShow, so its
                // OnHide does not reopen the main panel.
                UIBeginnerGift win = (UIBeginnerGift)UIManager.Singleton.GetWindow("BeginnerGift");
                if (win != null)
                {
                    win.Close();
                }

                Dictionary<StatEventParam, string> param = new Dictionary<StatEventParam, string>();
                param.Add(StatEventParam.Item_Id, giftGoods.m_ID.ToString());
                // Package_Count reports how many times the beginner window has been shown, using
                // the count kept in PlayerPrefs.
                param.Add(StatEventParam.Package_Count, UIBeginnerGift.NewUserShowCount.ToString());
                StatManager.instance.Event(StatEvent.BuyNewUserPackage, param);


            },
                     () =>
                     {
                         // On failure, only a log line and a failure event with m_ID are produced.
                         Debug.Log("购买失败");
                         Dictionary<StatEventParam, string> param = new Dictionary<StatEventParam, string>();
                         param.Add(StatEventParam.Item_Id, giftGoods.m_ID.ToString());
                         StatManager.instance.Event(StatEvent.BuyNewUserPackageFailed, param);
                     });

        });
    }


}
