/*
 * Checks the shop windows: special offers, the beginner gift, holiday packs, the activity hint and
 * the AI bubble. Each test resets or enters the hall, seeds GameRecord.User fields, and opens a
 * window through UIManager. Before a purchase that should succeed,
 * BillingStore.ApproveNextPurchase is called. Without it the same button press grants nothing and
 * the window stays open. Host.Frames lets the purchase callbacks run before Silver, item counts
 * and window visibility are asserted.
 */
using System;
using ClientCore;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class ShopTests
    {
        /// <summary>
        /// Launches the game with 30 and shows SpecialOffer on the popup layer, passing the
        /// activity type as its only parameter.
        /// </summary>
        static UISpecialOffer OpenOffer(ACTIVITY_TYPE type)
        {
            GameHost.Launch(30);
            return (UISpecialOffer)UIManager.instance.ShowWindow("SpecialOffer", new object[] { type }, UILayer.Popup, null, true);
        }

        /// <summary>
        /// The expected title and sprite follow from the amount paid and the price count set in
        /// each case. Both SPECIAL cases, at 5 and at 20 paid, expect special_gift_3, and the
        /// SPECIALGOLD case at 3 paid expects special_gold_1.
        /// </summary>
        [Theory]
        [InlineData(ACTIVITY_TYPE.SPECIAL, 5f, 0, "Special Offer", "special_gift_3")]
        [InlineData(ACTIVITY_TYPE.SPECIAL, 20f, 3, "Special Offer", "special_gift_3")]
        [InlineData(ACTIVITY_TYPE.SPECIALGOLD, 3f, 6, "Gold Pack", "special_gold_1")]
        public void OfferShowsTheTierOfPastSpending(ACTIVITY_TYPE type, float paid, int priceCount, string title, string sprite)
        {
            GameHost.Reset();
            GameRecord.User.GoldPayCount = paid;
            // Both price counts get the same value, so whichever offer type opens reads it.
            GameRecord.User.SpecialParkPriceCount = priceCount;
            GameRecord.User.GoldGiftPriceCount = priceCount;
            // The day-show flags start true; opening the offer must clear the flag for its own
            // type and raise that type's show count to 1.
            GameRecord.User.IsDayShowSpecialGift = true;
            GameRecord.User.IsDayShowGoldGift = true;
            UISpecialOffer offer = OpenOffer(type);
            Image image = type == ACTIVITY_TYPE.SPECIAL ? offer.giftImage : offer.goldImage;
            Assert.Equal(title, offer.textTitle.text);
            Assert.True(image.gameObject.activeSelf);
            Assert.Equal(sprite, image.sprite.name);
            Assert.False(type == ACTIVITY_TYPE.SPECIAL ? GameRecord.User.IsDayShowSpecialGift : GameRecord.User.IsDayShowGoldGift);
            Assert.Equal(1, type == ACTIVITY_TYPE.SPECIAL ? UISpecialOffer.SpecailShowCount : UISpecialOffer.GoldShowCount);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void OfferPurchaseGrantsThePackOnlyWhenPaid(bool paid)
        {
            GameHost.Reset();
            // The price count starts at 1. A paid purchase sets it to 0 and closes the window, and
            // a refused one leaves it at 1 with the window open.
            GameRecord.User.SpecialParkPriceCount = 1;
            UISpecialOffer offer = OpenOffer(ACTIVITY_TYPE.SPECIAL);
            int silver = CurrencyManager.instance.Silver, bombs = GameRecord.User.itemZhaDanCount;
            if (paid)
                BillingStore.ApproveNextPurchase();
            offer.Buy();
            Host.Frames(3);
            // A paid pack adds 500 silver and one to itemZhaDanCount.
            Assert.Equal(silver + (paid ? 500 : 0), CurrencyManager.instance.Silver);
            Assert.Equal(bombs + (paid ? 1 : 0), GameRecord.User.itemZhaDanCount);
            Assert.Equal(paid ? 0 : 1, GameRecord.User.SpecialParkPriceCount);
            Assert.Equal(!paid, offer.visible);
        }

        [Fact]
        public void BeginnerGiftShowsItsPackAndARefusedPurchaseGrantsNothing()
        {
            GameHost.Reset();
            GameHost.Launch(30);
            // Showing, hiding and showing again brings NewUserShowCount to 2, so every show is
            // counted, not just the first.
            var gift = (UIBeginnerGift)UIManager.instance.ShowWindow("BeginnerGift", Constants.EMPTY_PARAM);
            UIManager.instance.HideWindow("BeginnerGift");
            UIManager.instance.ShowWindow("BeginnerGift", Constants.EMPTY_PARAM);
            Assert.True(gift.visible);
            Assert.Equal(2, UIBeginnerGift.NewUserShowCount);
            Assert.Equal(3020, gift.giftObj.GoodsId);
            Assert.Equal("$0.99", gift.giftObj.goldsPrice.text);
            // No purchase was approved, so the click is refused; Silver stays at the 0 it has
            // after a reset, and the gift stays visible.
            gift.giftObj.BuyButton.onClick.Invoke();
            Host.Frames(3);
            Assert.Equal(0, CurrencyManager.instance.Silver);
            Assert.True(gift.visible);
        }

        [Fact]
        public void PaidBeginnerGiftGrantsItsItemsOnceAndCloses()
        {
            GameHost.Reset();
            GameHost.Launch(30);
            GameRecord.User.IsOpenBeginnerGift = true;
            var gift = (UIBeginnerGift)UIManager.instance.ShowWindow("BeginnerGift", Constants.EMPTY_PARAM);
            int silver = CurrencyManager.instance.Silver, rainbows = GameRecord.User.itemCaihongCount;
            BillingStore.ApproveNextPurchase();
            gift.giftObj.BuyButton.onClick.Invoke();
            // After a paid purchase the gift grants 1000 silver, 2 to itemCaihongCount and
            // staminaIsInfinite 1. It also clears IsOpenBeginnerGift, closes itself and shows
            // TiShiFanKui.
            Host.Frames(5);
            Assert.Equal(silver + 1000, CurrencyManager.instance.Silver);
            Assert.Equal(rainbows + 2, GameRecord.User.itemCaihongCount);
            Assert.Equal(1, GameRecord.User.staminaIsInfinite);
            Assert.False(GameRecord.User.IsOpenBeginnerGift);
            Assert.False(gift.visible);
            Assert.True(UIManager.instance.GetWindow("TiShiFanKui").visible);
        }

        [Fact]
        public void PaidHolidayPackGrantsItsGoodsAndTheLastHidesTheHolidayButton()
        {
            MainPanelControl panel = GameHost.Hall();
            GameRecord.User.IsHolidayGiftOpen = true;
            // Goods 3016 and 3017 are queued. Buying the first removes 3016 and leaves 3017, and
            // the hall button stays while any pack remains.
            GameRecord.User.HolidayGift.AddRange(new[] { 3016, 3017 });
            panel.holidayGiftButton.SetActive(true);
            panel.OpenHolidayGift();
            var gift = (UIHolidayGift)UIManager.instance.GetWindow("HolidayGift");
            Assert.True(gift.giftItems[1].gameObject.activeSelf);
            int silver = CurrencyManager.instance.Silver, bombs = GameRecord.User.itemZhaDanCount;
            BillingStore.ApproveNextPurchase();
            gift.giftItems[0].BuyButton.onClick.Invoke();
            Host.Frames(3);
            Assert.Equal(silver + 300, CurrencyManager.instance.Silver);
            Assert.Equal(bombs + 1, GameRecord.User.itemZhaDanCount);
            Assert.Equal(new[] { 3017 }, GameRecord.User.HolidayGift);
            Assert.True(panel.holidayGiftButton.activeSelf);

            // Reopening shows only one item, 3017 in slot 0. Buying it empties the list, clears
            // IsHolidayGiftOpen and hides the button.
            panel.OpenHolidayGift();
            Assert.False(gift.giftItems[1].gameObject.activeSelf);
            Assert.Equal(3017, gift.giftItems[0].GoodsId);
            BillingStore.ApproveNextPurchase();
            gift.giftItems[0].BuyButton.onClick.Invoke();
            Host.Frames(3);
            Assert.Empty(GameRecord.User.HolidayGift);
            Assert.False(GameRecord.User.IsHolidayGiftOpen);
            Assert.False(panel.holidayGiftButton.activeSelf);
        }

        [Fact]
        public void ActiveHintCountsDownToTheFoodFestivalEnd()
        {
            GameHost.Reset();
            GameHost.Launch(30);
            // An end 26 h 5 min ahead must show as "26:0…", so the hours are counted past 24.
            GameRecord.User.foodTime = DateTime.Now.AddHours(26).AddMinutes(5).ToString();
            var hint = (UIActiveHint)UIManager.instance.ShowWindow("ActiveHint", new object[] { ACTIVITY_TYPE.GOURMET });
            Host.Frame();
            Assert.Equal("activity_meishijiehuodongtu", hint.ActiveImage.sprite.name);
            Assert.StartsWith("26:0", hint.TimeText.text);
            // Changing foodTime after the window is open shows on the next frame, so the text
            // follows the current record rather than a value read on opening.
            GameRecord.User.foodTime = DateTime.Now.AddMinutes(3).ToString();
            Host.Frame();
            Assert.StartsWith("00:0", hint.TimeText.text);
        }

        [Fact]
        public void AIBubbleSitsBesideItsPointAndAfterUIShowsAndHides()
        {
            GameHost.Reset();
            GameHost.Launch(30);
            // With scaleFactor 2, the point (100, 60) becomes an anchored position of (100, 30): x
            // is kept and y is halved.
            UIManager.instance.scaleFactor = 2f;
            var bubble = (UIAIBubble)UIManager.instance.ShowWindow("AIBubble", new object[] { "Hello", new Vector3(100f, 60f, 0f) });
            Vector2 pos = ((RectTransform)bubble.transform).anchoredPosition;
            Assert.Equal(100f, pos.x);
            Assert.Equal(30f, pos.y);
            Assert.Equal("Hello", bubble.showText.text);
            Assert.True(bubble.bgText.gameObject.activeSelf);
            // Showing AfterUI on the Notice layer yields a UIAfter, and Close hides it.
            BaseWindow after = UIManager.instance.ShowWindow("AfterUI", null, UILayer.Notice);
            Assert.IsType<UIAfter>(after);
            after.Close();
            Assert.False(after.visible);
        }
    }
}
