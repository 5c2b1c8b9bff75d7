/*
 * Runs the game's main hub panel. It keeps the stamina, line-power, gold and level readouts
 * current, works out on each show which timed offers and events are active, and pops them up one
 * at a time. Each Check routine reads and writes persisted flags and time strings on
 * GameRecord.User or PlayerData. Any popup it wants goes into a sorted, duplicate-free list of
 * activity ids that is stored as JSON in PlayerData.ShowActivity, and ShowWindow later shows only
 * the lowest id. Update reruns the countdowns every tenth frame. Buttons that leave the panel set
 * _chooseCount and call Close, and OnHide opens the matching window.
 */
using ClientCore;
using SharpCore.Messaging;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Facebook.Unity;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using System.Linq;

/// <summary>
/// 主界面UI
/// </summary>
public class MainPanelControl : BaseWindow
{
	/// <summary>
	/// Shows the current stamina count. Timespeed hides it and shows WuxianImage while an
	/// infinite-stamina countdown is running.
	/// </summary>
	public Text PhysicaCount;
    /// <summary>
    /// Shown in place of PhysicaCount while infinite stamina has time left. OnShow hides it again,
    /// and the next tenth-frame Timespeed call decides whether it comes back.
    /// </summary>
    public Image WuxianImage;
    /// <summary>
    /// Set in Awake and cleared in OnDestroy. CheckPiggyGiftTime calls ClosePiggyGift through it.
    /// </summary>
    public static MainPanelControl instance;
    public Text CurrentLevelCout;
    public Text LinepowerCount;
    public Text GoldCount;
    /// <summary>
    /// OnCreated first gives this an empty TableGameConfig, then replaces it with the default
    /// config row when that row exists.
    /// </summary>
    TableGameConfig gameConfigTable;
	public Text textStaminaStatus;
	int time = 0;
    public GameObject GourmetOpen;
    public GameObject DramaRed;
    /// <summary>
    /// Set by CheckDramaRed. OnBeforeHide turns DramaRed off on every hide, so ShowEffect uses this
    /// flag to turn it back on.
    /// </summary>
    public bool whetherShowDramaRed = false;
    public GameObject openLuckButton;
    public GameObject openFree;
    StoryPointManager storyPointManager;
    public Image GoldImage;
    public Image StartImage;
    public Image XinImage;
    public Image LinepowerImage;
    public Button buttonLinepow;
    public Image GoldRed;
    /// <summary>
    /// Indexed by the current level's m_LevelHard in OnInited to choose the start button image.
    /// OnDestroy clears every entry.
    /// </summary>
    public Sprite[] startSpirte;
    public GameObject profitsButton;
    public Text profitsTime;
    public Image profitsRed;
    /// <summary>
    /// Remembers the profits badge state, because OnBeforeHide hides profitsRed; OnShow turns the
    /// badge back on when this is true.
    /// </summary>
    public bool whetherShowProfitsRed = false;
    public GameObject specialButton;
    public Text specialTime;
    public GameObject StartGame;
    /// <summary>
    /// Cached in Awake from the StartGame object. Update drives its "state" parameter and "Normal"
    /// trigger for the idle hint.
    /// </summary>
    Animator startButtonAnimator;
    public GameObject DramaShow;
    Animator dramaButtonAnimator;
    /// <summary>
    /// Seconds since the last press. Once it passes 60 with no touch held, Update plays a hint
    /// animation and restarts the count.
    /// </summary>
    float mainPanelCheckTime = 0;
    /// <summary>
    /// True between a mouse-button press and its release, and the idle timer does not advance while
    /// it is true.
    /// </summary>
    bool isOnTap = false;
    public GameObject openMachine;
    public Text machineTime;
    public GameObject openGoldGift;
    public Text GoldGiftTime;
    public GameObject holidayGiftButton;
    public Text holidayText;
    public GameObject piggyGiftButton;
    public Text piggyGiftText;
    public GameObject BeginnerGiftButton;
    public Text BeginnerGiftText;
    public GameObject facebookButton;
    /// <summary>
    /// Set to true by the matching gold-button spawner methods.
    /// </summary>
    bool hasHotDogBtn;
    bool hasSimpleBtn;
    bool hasFrenchBtn;
        
    /// <summary>
    /// Filled in OnCreated and indexed by the clamped DiminiRank in GetIntervalTimes; lowPlayer,
    /// middlePlayer and highPlayer are one tier each.
    /// </summary>
    public int[] lowPlayer;
    public int[] middlePlayer;
    public int[] highPlayer;
    /// <summary>
    /// Obtained in OnCreated and driven by CheckStamina to count down to the next stamina point.
    /// </summary>
    TimerBehaviour _timer;
    /// <summary>
    /// These four handles come from the message subscriptions in OnCreated and are disposed in
    /// OnDestroy.
    /// </summary>
    IDisposable _goldChangeEvent = null;
    IDisposable _levelChangeEvent = null;
    IDisposable _apChangeEvent = null;
    IDisposable _staminaChangeEvent = null;
    /// <summary>
    /// Decided once in OnCreated by a 50% roll. While it is true, OnShow does not pop the queue,
    /// and Update calls DelayCheckVideo once a second instead.
    /// </summary>
    public bool _isShowRandomAd = false;
    /// <summary>
    /// Scratch values written by ProfitsTimeSpeed when it splits the profit seconds.
    /// </summary>
    int hour;
    int minute;
    int second;

    /// <summary>
    /// Wraps the activity id list so it can go through JsonUtility as one object, stored as text in
    /// PlayerData.ShowActivity.
    /// </summary>
    class ShowQueue
    {
        /// <summary>
        /// Holds (int)ACTIVITY_TYPE values. AddShowQueue keeps them in ascending order with no
        /// duplicates, so index 0 is the next popup.
        /// </summary>
        public List<int> showList = new List<int>();
    }

    /// <summary>
    /// Ends the piggy offer: it clears the collected gold and the two threshold flags, and copies
    /// the old PiggyOpenTime into LastPiggyGiftOpenTime. CheckPiggyGiftTime calls it once
    /// PiggyEndTime has passed.
    /// </summary>
    public void ClosePiggyGift()
    {
        GameRecord.User.OpenPiggyGift = false;
        GameRecord.User.PiggyGoldNum = 0;
        GameRecord.User.LastPiggyGiftOpenTime = GameRecord.User.PiggyOpenTime;
        GameRecord.User.IsTriggerThree = false;
        GameRecord.User.IsTriggerSix = false;
        GameRecord.User.PreviousMoney = 0;
        piggyGiftButton.SetActive(false);
        TSingleton<GameRecord>.Singleton.SaveUser(true);
    }

    /// <summary>
    /// The panel's exits work in two steps: set a choice code, then Close. Once the panel has
    /// hidden, OnHide reads the code, so code 6 opens the Profits window.
    /// </summary>
    public void OpenProfits()
    {
        _chooseCount = 6;
        Close();
    }

    public void OpenPhysicaStrength()
    {
        // Switches the panel animator to state 3, the hidden state, before the stamina window
        // appears on top.
        HideAinmation();
        UIManager.instance.ShowWindow("Physica", Constants.EMPTY_PARAM);
    }

    public void OpenChickGold()
    {
        _chooseCount = 1;
        Close();
    }

    public void OpenStartGame()
    {
        // A level number beyond the row count of LevelGoldTable means there is no level left to
        // play. For example, with 500 rows, level 501 shows NoLevel and the panel stays open.
        if (GameRecord.User.level > TSingleton<TableDB>.Singleton.LevelGoldTable.RowCount())
        {
            UIManager.instance.ShowWindow("NoLevel", Constants.EMPTY_PARAM);
            return;
        }
        // LoadTest is a one-shot override: the level is replaced with LoadTestLevel once, and the
        // flag is cleared so later starts use the real level.
        if (PlayerData.instance.LoadTest)
        {
            PlayerData.instance.LoadTest = false;
            GameRecord.User.level = PlayerData.instance.LoadTestLevel;
        }
        _chooseCount = 5;
        Close();
    }

    public void OpenDiamondShop()
    {
        UIManager.instance.ShowWindow("ClickGold", Constants.EMPTY_PARAM);
    }

    public void OpenSetting()
    {
        _chooseCount = 4;
        Close();
    }

    public void OpenDrama()
    {
        HideAinmation();
        UIManager.instance.ShowWindow("Drama", Constants.EMPTY_PARAM);
    }

    public void TakePhone()
    {
        UIManager.instance.ShowWindow("TakePhoto", Constants.EMPTY_PARAM);
    }

    public void OpenLucky()
    {
        UIManager.instance.ShowWindow("LuckyGuy", Constants.EMPTY_PARAM);
    }

    public void OpenFree()
    {
        UIManager.instance.ShowWindow("GiftBox", Constants.EMPTY_PARAM);
    }

    public void OpenSpecial()
    {
        // Both special offers use the same SpecialOffer window; the activity type passed as the
        // parameter tells it which offer to show.
        UIManager.instance.ShowWindow("SpecialOffer", new object[] { ACTIVITY_TYPE.SPECIAL }, UILayer.Popup, null, true);
    }

    public void OpenGoldSpecial()
    {
        UIManager.instance.ShowWindow("SpecialOffer", new object[] { ACTIVITY_TYPE.SPECIALGOLD }, UILayer.Popup, null, true);
    }

    public void OpenHolidayGift()
    {
        UIManager.instance.ShowWindow("HolidayGift", Constants.EMPTY_PARAM);
    }

    public void OpenPiggyGift()
    {
        UIManager.instance.ShowWindow("PiggyGift", Constants.EMPTY_PARAM);
    }

    public void OpenBeginnerGift()
    {
        UIManager.instance.ShowWindow("BeginnerGift", Constants.EMPTY_PARAM);
    }

    public void OpenGourmetMachine()
    {
        _chooseCount = 2;
        Close();
    }

    public void OpenFaceBook()
    {
        UIManager.instance.ShowWindow("ToFackBook", Constants.EMPTY_PARAM);
    }

    /// <summary>
    /// 体力计时方法
    /// </summary>
    void CheckStamina()
    {

		// With full stamina the countdown stops and the label reads Full. If stamina is neither
		// full nor recovering, or is infinite, the label is left as it is.
		if (Stamina.instance.isFullStamina)
		{
			_timer.StopTimer();
			textStaminaStatus.text = "Full";
        }
        else if (Stamina.instance.isRecovering && !Stamina.instance.staminaIsInfinite)
        {
            // Seconds until the next stamina point: TimerSpacing minus the milliseconds since
            // staminaLastTime, divided by 1000. For example, a 300000 ms spacing with 120000 ms
            // elapsed gives 180 seconds.
            uint remainSec = (uint)((Stamina.instance.TimerSpacing - (SystemTime.instance.ServerTime - GameRecord.User.staminaLastTime)) / 1000);
            textStaminaStatus.text = SystemTime.GetTimeMinFormat(remainSec);

            // The timer starts at the computed seconds, and its callback rewrites the label with
            // each remaining value it reports.
            _timer.StartTimer(remainSec,
                 delegate (uint t)
                 {
                     textStaminaStatus.text = SystemTime.GetTimeMinFormat(t);
                 }, null);
        }



    }
    /// <summary>
    /// Choice code read by OnHide: 1 Shop, 2 GourmetMachine with false, 3 GourmetMachine with true
    /// (from waitForMac), 4 GameSetting, 5 start a level, 6 Profits. OnShow resets it to 0, and 0
    /// opens nothing.
    /// </summary>
    int _chooseCount = 0;
    /// <summary>
    /// 视频次数更新
    /// </summary>
    void CheckWatchVideo()
    {
        // NewDay sets IntWatchVideo to 1. The first call after that moves it to 2, so
        // ActivePlayerDay goes up once per day, not once per show.
        if (PlayerData.instance.IntWatchVideo == 1)
        {
            PlayerData.instance.IntWatchVideo = 2;
            PlayerData.instance.ActivePlayerDay += 1;
        }

        // The weekday is compared by its enum name, which does not depend on culture. On Saturday
        // and Sunday the daily video allowance is doubled.
        if (System.DateTime.Now.DayOfWeek.ToString() == "Saturday" || System.DateTime.Now.DayOfWeek.ToString() == "Sunday")
        {
            // Allowance = (2 × ActivePlayerDay + 8) / ((GoldPayCount / 6)² + 1), doubled here. For
            // example, 3 active days with no purchases gives 14 on weekdays and 28 on weekends; a
            // GoldPayCount of 6 halves those to 7 and 14.
            PlayerData.instance.WatchVideoCount = (int)((2 * PlayerData.instance.ActivePlayerDay + 8) / (Mathf.Pow(GameRecord.User.GoldPayCount / 6, 2) + 1) * 2);

        }
        else
        {
            PlayerData.instance.WatchVideoCount = (int)((2 * PlayerData.instance.ActivePlayerDay + 8) / (Mathf.Pow(GameRecord.User.GoldPayCount / 6, 2) + 1));
        }
        // Rows 3 and 7 take the new allowance as their maxCount. Rows 9 to 13 keep their current
        // maxCount when it is already lower, so they can only go down.
        TableAd tab_3 = TSingleton<TableDB>.Singleton.AdTable[3];
        tab_3.maxCount = PlayerData.instance.WatchVideoCount;
        TableAd tab_7 = TSingleton<TableDB>.Singleton.AdTable[7];
        tab_7.maxCount = PlayerData.instance.WatchVideoCount;
        TableAd tab_9 = TSingleton<TableDB>.Singleton.AdTable[9];
        tab_9.maxCount = Mathf.Min(tab_9.maxCount, PlayerData.instance.WatchVideoCount);
        TableAd tab_10 = TSingleton<TableDB>.Singleton.AdTable[10];
        tab_10.maxCount = Mathf.Min(tab_10.maxCount, PlayerData.instance.WatchVideoCount);
        TableAd tab_11 = TSingleton<TableDB>.Singleton.AdTable[11];
        tab_11.maxCount = Mathf.Min(tab_11.maxCount, PlayerData.instance.WatchVideoCount);
        TableAd tab_12 = TSingleton<TableDB>.Singleton.AdTable[12];
        tab_12.maxCount = Mathf.Min(tab_12.maxCount, PlayerData.instance.WatchVideoCount);
        TableAd tab_13 = TSingleton<TableDB>.Singleton.AdTable[13];
        tab_13.maxCount = Mathf.Min(tab_13.maxCount, PlayerData.instance.WatchVideoCount);
    }

    /// <summary>
    /// 弹出评论方法
    /// </summary>
    void CheckRateUs()
    {
    }

    /// <summary>
    /// 幸运转盘运营活动
    /// </summary>
    void CheckLuckGuy()
    {
        // Takes the local time of day; going through a string drops the sub-second part. The lucky
        // wheel can be granted once in a morning window and once in an afternoon window.
        TimeSpan time = Convert.ToDateTime(System.DateTime.Now.ToString()).TimeOfDay;
        string first = "00:00";
        string endFrist = "11:59";
        TimeSpan timeFrist = System.DateTime.Parse(first).TimeOfDay;
        TimeSpan endTimeFrist = System.DateTime.Parse(endFrist).TimeOfDay;
        // Both bounds are strict, so the morning window runs from just after 00:00:00 to just
        // before 11:59:00.
        if (time > timeFrist && time < endTimeFrist)
        {
            // NewDay resets IntFirstLuck to 1, and moving it to 2 here makes the morning grant
            // happen at most once per day. It also turns on the start prop and marks it not yet
            // taken.
            if (GameRecord.User.IntFirstLuck == 1)
            {
                GameRecord.User.IntFirstLuck = 2;
                GameRecord.User.IsFirstLuck = true;
                GameRecord.User.IsShowLuck = true;
                GameRecord.User.IsOpenStartProp = true;
                GameRecord.User.IsGetStartProp = false;
                TSingleton<GameRecord>.Singleton.SaveUser(true);
            }
        }

        string second = "12:00";
        string endSecond = "23:59";
        TimeSpan timeSecond = System.DateTime.Parse(second).TimeOfDay;
        TimeSpan endTimeSecond = System.DateTime.Parse(endSecond).TimeOfDay;
        if (time > timeSecond && time < endTimeSecond)
        {
            // Same once-per-day rule for the afternoon window, which is bounded strictly by 12:00
            // and 23:59.
            if (GameRecord.User.IntSecondLuck == 1)
            {
                GameRecord.User.IntSecondLuck = 2;
                GameRecord.User.IsSecndLuck = true;
                GameRecord.User.IsShowLuck = true;
                GameRecord.User.IsOpenStartProp = true;
                GameRecord.User.IsGetStartProp = false;
                TSingleton<GameRecord>.Singleton.SaveUser(true);
            }
        }
        // The button shows while either grant is held, and ad slot 2 is preloaded. The popup is
        // queued only when a LuckyGuy video is ready; otherwise IsShowLuck stays true and the next
        // show tries again.
        if (GameRecord.User.IsFirstLuck || GameRecord.User.IsSecndLuck)
        {
            openLuckButton.SetActive(true);
            AdManager.instance.LoadAd(2);
            if (GameRecord.User.IsShowLuck)
            {
                if (AdManager.instance.HasVideo(RewardVideoSource.LuckyGuy.ToString()))
                {
                    AddShowQueue(ACTIVITY_TYPE.LUCKLY);
                    GameRecord.User.IsShowLuck = false;
                    TSingleton<GameRecord>.Singleton.SaveUser(true);
                }
            }
        }
    }

    /// <summary>
    /// 免费礼包运营活动
    /// </summary>
    void CheckGiftBox()
    {
        // The free gift box follows the same daily pattern as the lucky wheel, with three strict
        // windows: 08:00–11:59, 12:00–18:59 and 19:00–23:59.
        TimeSpan time = Convert.ToDateTime(System.DateTime.Now.ToString()).TimeOfDay;
        string first = "08:00";
        string endFrist = "11:59";
        TimeSpan timeFrist = System.DateTime.Parse(first).TimeOfDay;
        TimeSpan endTimeFrist = System.DateTime.Parse(endFrist).TimeOfDay;
        if (time > timeFrist && time < endTimeFrist)
        {
            // NewDay resets each slot counter to 1. Moving it to 2 grants that slot once per day
            // and requests a popup.
            if (PlayerData.instance.IntFirstGiftBox == 1)
            {
                PlayerData.instance.IntFirstGiftBox = 2;
                PlayerData.instance.IsFirstGiftBox = true;
                PlayerData.instance.IsShowGiftBox = true;
            }
        }

        string second = "12:00";
        string endSecond = "18:59";
        TimeSpan timeSecond = System.DateTime.Parse(second).TimeOfDay;
        TimeSpan endTimeSecond = System.DateTime.Parse(endSecond).TimeOfDay;
        if (time > timeSecond && time < endTimeSecond)
        {
            if (PlayerData.instance.IntSecondGiftBox == 1)
            {
                PlayerData.instance.IntSecondGiftBox = 2;
                PlayerData.instance.IsSecondGiftBox = true;
                PlayerData.instance.IsShowGiftBox = true;
            }
        }

        string thirtd = "19:00";
        string endThirtd = "23:59";
        TimeSpan timeThirtd = System.DateTime.Parse(thirtd).TimeOfDay;
        TimeSpan endTimeThirtd = System.DateTime.Parse(endThirtd).TimeOfDay;
        if (time > timeThirtd && time < endTimeThirtd)
        {
            if (PlayerData.instance.IntThirdGiftBox == 1)
            {
                PlayerData.instance.IntThirdGiftBox = 2;
                PlayerData.instance.IsThirdGiftBox = true;
                PlayerData.instance.IsShowGiftBox = true;
            }
        }
        // The button shows while any of the three slots is held. The popup is queued only when a
        // GiftBox video is ready, so IsShowGiftBox keeps requesting until one is.
        if (PlayerData.instance.IsFirstGiftBox || PlayerData.instance.IsSecondGiftBox || PlayerData.instance.IsThirdGiftBox)
        {
            openFree.SetActive(true);
            AdManager.instance.LoadAd(5);
            if (PlayerData.instance.IsShowGiftBox)
            {
                if (AdManager.instance.HasVideo(RewardVideoSource.GiftBox.ToString()))
                {
                    AddShowQueue(ACTIVITY_TYPE.GIFTBOX);
                    PlayerData.instance.IsShowGiftBox = false;
                }
            }
        }
    }

    /// <summary>
    /// True from OnCreated until the first OnShow pops the queue, so the automatic popup happens
    /// only on the first show, or later through DelayCheckVideo.
    /// </summary>
    bool isShowWindow = false;
    /// <summary>
    /// Set when a guide step opens another window. It blocks ShowWindow so offer popups do not
    /// cover the guide, and OnShow clears it each time.
    /// </summary>
    bool isWindowGuide = false;

    /// <summary>
    /// 引导剧情方法
    /// </summary>
    void CheckGuide()
    {
        // Guide steps run only until IsFinishGuide leaves 0. GuideId -2 is the very first entry:
        // the panel hides and story point 1 plays.
        if (PlayerData.instance.IsFinishGuide == 0)
        {
            if (PlayerData.instance.GuideId == -2)
            {
                UIManager.instance.HideWindow("MainPanel");
                PlayStoryOne(1);
            }
            else
            {
                // GuideId 0 means no step is pending, so the step is chosen from the current
                // level. The level 2–5 steps each fire only once, through their flags. Steps for
                // the other listed levels are picked again on every show at that level, and the
                // unlock-level check below decides whether they run.
                if (PlayerData.instance.GuideId == 0)
                {
                    if (GameRecord.User.level == 2 && !GameRecord.User.IsFinishLevelTwoGuide)
                    {
                        PlayerData.instance.GuideId = 3;
                        GameRecord.User.IsFinishLevelTwoGuide = true;
                    }
                    else if (GameRecord.User.level == 3 && !GameRecord.User.IsFinishLevelThreeGuide)
                    {
                        PlayerData.instance.GuideId = 10;
                        GameRecord.User.IsFinishLevelThreeGuide = true;
                    }
                    else if (GameRecord.User.level == 4 && !GameRecord.User.IsFinishLevelFourGuide)
                    {
                        PlayerData.instance.GuideId = 13;
                        GameRecord.User.IsFinishLevelFourGuide = true;
                    }
                    else if (GameRecord.User.level == 5 && !GameRecord.User.IsFinishLevelFiveGuide)
                    {
                        PlayerData.instance.GuideId = 15;
                        GameRecord.User.IsFinishLevelFiveGuide = true;
                    }
                    else if (GameRecord.User.level == 6)
                    {
                        PlayerData.instance.GuideId = 17;
                    }
                    else if (GameRecord.User.level == 7)
                    {
                        PlayerData.instance.GuideId = 18;
                    }
                    else if (GameRecord.User.level == 9)
                    {
                        PlayerData.instance.GuideId = 20;
                    }
                    else if (GameRecord.User.level == 10 && GameRecord.User.HasZDItemsGuide)
                    {
                        if (GameRecord.User.IsZDItmesGuide)
                        {
                            PlayerData.instance.GuideId = 22;
                        }
                        else
                        {
                            PlayerData.instance.GuideId = 23;
                        }
                    }
                    else if (GameRecord.User.level == 12)
                    {
                        PlayerData.instance.GuideId = 25;
                    }
                    else if (GameRecord.User.level == 14)
                    {
                        PlayerData.instance.GuideId = 27;
                    }
                    else if (GameRecord.User.level == 16 && GameRecord.User.HasChItemsGuide)
                    {
                        if (GameRecord.User.IsChItmesGuide)
                        {
                            PlayerData.instance.GuideId = 29;
                        }
                        else
                        {
                            PlayerData.instance.GuideId = 30;
                        }
                    }
                    else if (GameRecord.User.level == 18 && GameRecord.User.HasZYItemsGuide)
                    {
                        if (GameRecord.User.IsZYItmesGuide)
                        {
                            PlayerData.instance.GuideId = 32;
                        }
                        else
                        {
                            PlayerData.instance.GuideId = 33;
                        }
                    }
                    else if (GameRecord.User.level == 20)
                    {
                        PlayerData.instance.GuideId = 35;
                    }
                    else if (GameRecord.User.level == 22)
                    {
                        PlayerData.instance.GuideId = 36;
                    }
                    else if (GameRecord.User.level == 24)
                    {
                        PlayerData.instance.GuideId = 38;
                    }
                    else if (GameRecord.User.level == 25)
                    {
                        PlayerData.instance.GuideId = 40;
                    }
                    else if (GameRecord.User.level == 41)
                    {
                        PlayerData.instance.GuideId = 41;
                    }
                    else if (GameRecord.User.level == 66)
                    {
                        PlayerData.instance.GuideId = 42;
                    }
                    else if (GameRecord.User.level == 81)
                    {
                        PlayerData.instance.GuideId = 45;
                    }
                    else if (GameRecord.User.level == 116)
                    {
                        PlayerData.instance.GuideId = 46;
                    }
                    else if (GameRecord.User.level == 131)
                    {
                        PlayerData.instance.GuideId = 47;
                    }
                    else if (GameRecord.User.level == 146)
                    {
                        PlayerData.instance.GuideId = 48;
                    }
                    else if (GameRecord.User.level == 161)
                    {
                        PlayerData.instance.GuideId = 50;
                    }
                    else if (GameRecord.User.level == 176)
                    {
                        PlayerData.instance.GuideId = 51;
                    }
                    else if (GameRecord.User.level == 201)
                    {
                        PlayerData.instance.GuideId = 53;
                    }
                    else if (GameRecord.User.level == 251)
                    {
                        PlayerData.instance.GuideId = 54;
                    }
                    else if (GameRecord.User.level == 301)
                    {
                        PlayerData.instance.GuideId = 55;
                    }
                    else if (GameRecord.User.level == 401)
                    {
                        PlayerData.instance.GuideId = 57;
                    }
                }
                else if (PlayerData.instance.GuideId == 19)
                {
                    PlayerData.instance.GuideId = 18;
                }
                else if (PlayerData.instance.GuideId == 24 && GameRecord.User.HasZDItemsGuide)
                {
                    PlayerData.instance.GuideId = 23;
                }
                else if (PlayerData.instance.GuideId == 31 && GameRecord.User.HasChItemsGuide)
                {
                    PlayerData.instance.GuideId = 30;
                }
                else if (PlayerData.instance.GuideId == 34 && GameRecord.User.HasZYItemsGuide)
                {
                    PlayerData.instance.GuideId = 33;
                }
                else if (PlayerData.instance.GuideId == 39)
                {
                    PlayerData.instance.GuideId = 38;
                }
                else if (PlayerData.instance.GuideId == 58)
                {
                    PlayerData.instance.GuideId = 57;
                }

                // A step whose row unlocks at a different level is dropped: GuideId goes back to 0
                // and nothing shows. For example, a row with m_UnlockLevel 6 is skipped when the
                // player is on level 7. If there is no row for the id, nothing shows but the id is
                // kept.
                var newbieTab = TSingleton<TableDB>.Singleton.NewbieGuideTable;
                if (newbieTab.ContainsRow(PlayerData.instance.GuideId))
                {
                    var tab=TSingleton<TableDB>.Singleton.NewbieGuideTable[PlayerData.instance.GuideId];
                    if (tab.m_UnlockLevel != GameRecord.User.level)
                    {
                        PlayerData.instance.GuideId = 0;
                        return;
                    }
                    if (tab != null)
                    {
                        // SetGuide loads the step's config. Only scene 2 steps are acted on here:
                        // a step on another window opens that window (StartLevel through the
                        // start-game helper), and a MainPanel step shows the guide right away.
                        GuideManager.instance.SetGuide(PlayerData.instance.GuideId);

                        if (GuideManager.instance.curGuideCfg.m_Scene == 2)
                        {
                            if (tab.m_WindowName != "MainPanel")
                            {
                                isWindowGuide = true;
                                if(tab.m_WindowName== "StartLevel")
                                {
                                    UIHelper.OpenStartGameWnd(ACTIVITY_TYPE.GOURMET);
                                }                                    
                                else
                                    UIManager.instance.ShowWindow(tab.m_WindowName);
                            }
                            else
                            {
                                GuideManager.instance.ShowGuide();
                            }
                        }
                    }

                }

                // Step 3 disables the line-power button so the guide's intended tap cannot be
                // skipped.
                if (PlayerData.instance.GuideId == 3)
                    buttonLinepow.enabled = false;
            }



        }
    }

    /// <summary>
    /// 精品限时运营活动 设定
    /// </summary>
    void CheckSpecialPark()
    {
        // The special offer needs level 20 or above. It also stays out while the gold, piggy,
        // holiday or beginner offer is open; each timed offer checks the others this way.
        if (GameRecord.User.level < 20)
        {
            return;
        }
        if (GameRecord.User.IsOpenGoldGift || GameRecord.User.OpenPiggyGift || GameRecord.User.IsHolidayGiftOpen || GameRecord.User.IsOpenBeginnerGift)
        {
            return;
        }

        DateTime now = System.DateTime.Now;

        DateTime first_dateStart = DateTime.MinValue;
        DateTime first_dateEnd = DateTime.MinValue;

        DateTime second_dateStart = DateTime.MinValue;
        DateTime second_dateEnd = DateTime.MinValue;

        // Two weekly time windows come from GetWeekTime. Inside either one, UpdateSpecialPark is
        // set to 2, which blocks a new special offer until NewDay sets it back to 1.
        PiggyGiftManager.instance.GetWeekTime(now, ref first_dateStart, ref first_dateEnd, 5, 7, 19, 20, 1);
        PiggyGiftManager.instance.GetWeekTime(now, ref second_dateStart, ref second_dateEnd, 5, 7, 19, 20, 3);
        
        if ((now > first_dateStart && now < first_dateEnd) || (now > second_dateStart && now < second_dateEnd))
        {
            GameRecord.User.UpdateSpecialPark = 2;
        }


        // The offer can start once per day (UpdateSpecialPark 1), only for players with purchases,
        // and only when GiftIsOpenTime holds a time. GiftIsOpenTime is the shared reference time
        // that every offer writes when it opens.
        if (GameRecord.User.UpdateSpecialPark == 1 && GameRecord.User.GoldPayCount > 0 && !GameRecord.User.IsOpenGoldGift && !GameRecord.User.IsHolidayGiftOpen && !string.IsNullOrEmpty(GameRecord.User.GiftIsOpenTime))
        {
            var opendTime = DateTime.Parse(GameRecord.User.GiftIsOpenTime);
            TimeSpan timeNow = new TimeSpan(DateTime.Now.Ticks);
            TimeSpan timeOpened = new TimeSpan(opendTime.Ticks);
            // Duration makes the gap absolute, so a GiftIsOpenTime in the future also counts. For
            // example, a reference 61 hours ago or ahead opens a one-hour offer, and it then
            // becomes the new reference.
            TimeSpan specialCd = timeNow.Subtract(timeOpened).Duration();
            if (specialCd.TotalHours > 60)
            {
                GameRecord.User.IsShowSpecial = true;
                GameRecord.User.SpecialParkTime = System.DateTime.Now.AddHours(1).ToString();
                GameRecord.User.IsOpenSpecialPark = true;
                GameRecord.User.UpdateSpecialPark = 2;
                GameRecord.User.GiftIsOpenTime = GameRecord.User.SpecialParkTime;
                GameRecord.User.SpecialParkPriceCount += 1;
                TSingleton<GameRecord>.Singleton.SaveUser(true);
            }
        }
        // IsShowSpecial makes the popup queue once per opening. The button stays visible for as
        // long as the offer is open.
        if (GameRecord.User.IsOpenSpecialPark)
        {
            if (GameRecord.User.IsShowSpecial)
            {
                GameRecord.User.IsDayShowSpecialGift = true;
                GameRecord.User.IsShowSpecial = false;
                AddShowQueue(ACTIVITY_TYPE.SPECIAL);
                TSingleton<GameRecord>.Singleton.SaveUser(true);
            }
            specialButton.SetActive(true);
        }
    }

    /// <summary>
    /// 进阶终身礼包运营活动 设定
    /// </summary>
    void CheckGoldGift()
    {
        if (GameRecord.User.level < 20)
        {
            return;
        }
        if (GameRecord.User.IsHolidayGiftOpen || GameRecord.User.IsOpenSpecialPark || GameRecord.User.IsOpenBeginnerGift || GameRecord.User.OpenPiggyGift)
        {
            return;
        }
        // Besides the daily gate, the gold gift needs the last game to have been lost and Silver
        // under 1000.
        if (GameRecord.User.UpdateGoldGift == 1 && TSingleton<GoodsManager>.Singleton.isGameFail && CurrencyManager.instance.Silver<1000 && !GameRecord.User.IsOpenBeginnerGift && !GameRecord.User.IsOpenSpecialPark && !GameRecord.User.IsHolidayGiftOpen)
        {
            var goldTime = DateTime.Parse(GameRecord.User.GoldGiftOpenTime);
            TimeSpan currtime = new TimeSpan(DateTime.Now.Ticks);
            TimeSpan goldgifttime = new TimeSpan(goldTime.Ticks);
            // goldCD is the time since the last gold gift opened, and giftCD is the time since the
            // shared GiftIsOpenTime. Both are absolute values.
            TimeSpan goldCD = currtime.Subtract(goldgifttime).Duration();

            var opendTime = DateTime.Parse(GameRecord.User.GiftIsOpenTime);
            TimeSpan timeOpened = new TimeSpan(opendTime.Ticks);
            TimeSpan giftCD = currtime.Subtract(timeOpened).Duration();
            // Days > 2 means at least three whole days. For example, a last gold gift 3 days 1
            // hour ago and a shared reference 7 hours ago opens it; the very first gold gift skips
            // both waits. It then runs for one hour and records that end as the shared reference.
            if ((goldCD.Days > 2 && giftCD.TotalHours > 6) || GameRecord.User.IsFirstGoldGift)
            {
                GameRecord.User.IsShowSpecial = true;
                GameRecord.User.IsFirstGoldGift = false;
                GameRecord.User.GoldGiftTime = System.DateTime.Now.AddHours(1).ToString();
                GameRecord.User.IsOpenGoldGift = true;
                GameRecord.User.UpdateGoldGift = 2;
                GameRecord.User.GoldGiftOpenTime = System.DateTime.Now.ToString();
                GameRecord.User.GiftIsOpenTime = GameRecord.User.GoldGiftTime;
                GameRecord.User.GoldGiftPriceCount += 1;
                TSingleton<GameRecord>.Singleton.SaveUser(true);
            }
        }
        if (GameRecord.User.IsOpenGoldGift)
        {
            // Uses the same IsShowSpecial flag as CheckSpecialPark to queue its popup once.
            if (GameRecord.User.IsShowSpecial)
            {
                GameRecord.User.IsDayShowGoldGift = true;
                GameRecord.User.IsShowSpecial = false;
                AddShowQueue(ACTIVITY_TYPE.SPECIALGOLD);
                TSingleton<GameRecord>.Singleton.SaveUser(true);
            }
            openGoldGift.SetActive(true);
        }
    }

    //小猪
    void CheckPiggyGift()
    {
        DateTime now = System.DateTime.Now;
        double time = 0;
        // While the piggy offer is open its button shows, and a popup is queued once when the
        // stored gold reaches 3000 or more, and once when it equals 6000.
        if (GameRecord.User.OpenPiggyGift)
        {
            piggyGiftButton.SetActive(true);
            if (GameRecord.User.PiggyGoldNum >= 3000 && !GameRecord.User.IsTriggerThree)
            {
                AddShowQueue(ACTIVITY_TYPE.PIGGY);
                GameRecord.User.IsTriggerThree = true;
                TSingleton<GameRecord>.Singleton.SaveUser(true);
            }

            if (GameRecord.User.PiggyGoldNum == 6000 && !GameRecord.User.IsTriggerSix)
            {
                AddShowQueue(ACTIVITY_TYPE.PIGGY);
                GameRecord.User.IsTriggerSix = true;
                TSingleton<GameRecord>.Singleton.SaveUser(true);
            }

            // IsPiggyGiftOpenSecond is set when the piggy opens. Once more than 24 hours have
            // passed since PiggyOpenTime, one reminder popup is queued and the flag is cleared.
            if (GameRecord.User.IsPiggyGiftOpenSecond)
            {
                var piggyTime = DateTime.Parse(GameRecord.User.PiggyOpenTime);
                time = (now - piggyTime).TotalHours;
                if (time > 24)
                {
                    GameRecord.User.IsPiggyGiftOpenSecond = false;
                    TSingleton<GameRecord>.Singleton.SaveUser(true);
                    AddShowQueue(ACTIVITY_TYPE.PIGGY);
                }
            }

        }

        // Unlike the other offers, the piggy does not check whether another offer is open. It
        // opens when JudgeTime allows and there have been at least two failures in a row.
        if (!GameRecord.User.OpenPiggyGift)
        {
            if (!PiggyGiftManager.instance.JudgeTime())
            {
                return;
            }
            if (GameRecord.User.ContinusFailForOpenPiggy >= 2)
            {
                AddShowQueue(ACTIVITY_TYPE.PIGGY);
                GameRecord.User.OpenPiggyGift = true;
                GameRecord.User.ContinusFailForOpenPiggy = 0;
                // The piggy lasts 48 hours from now. Its end time also becomes the shared
                // GiftIsOpenTime reference.
                GameRecord.User.PiggyOpenTime = now.ToString();
                GameRecord.User.PiggyEndTime = now.AddHours(48).ToString();
                GameRecord.User.IsPiggyGiftOpenSecond = true;
                GameRecord.User.IsFirstOpenPiggy = true;
                GameRecord.User.GiftIsOpenTime = GameRecord.User.PiggyEndTime;
                piggyGiftButton.SetActive(true);
                TSingleton<GameRecord>.Singleton.SaveUser(true);
            }
        }
    }

    //节日
    void CheckHolidayGift()
    {
        // The holiday gift stays out while another offer is open, and needs level 21 or above.
        if (GameRecord.User.IsOpenGoldGift || GameRecord.User.OpenPiggyGift || GameRecord.User.IsOpenSpecialPark || GameRecord.User.IsOpenBeginnerGift)
        {
            return;
        }
        if (GameRecord.User.level > 20)
        {
            DateTime now = System.DateTime.Now;
            DateTime first_dateStart = DateTime.MinValue;
            DateTime first_dateEnd = DateTime.MinValue;

            DateTime second_dateStart = DateTime.MinValue;
            DateTime second_dateEnd = DateTime.MinValue;

            // Two weekly windows come from GetWeekTime; the holiday gift can start only inside one
            // of them.
            PiggyGiftManager.instance.GetWeekTime(now, ref first_dateStart, ref first_dateEnd, 5, 7, 20, 20, 1);
            PiggyGiftManager.instance.GetWeekTime(now, ref second_dateStart, ref second_dateEnd, 5, 7, 20, 20, 3);
            if ((now > first_dateStart && now < first_dateEnd) || (now > second_dateStart && now < second_dateEnd))
            {

                if (!GameRecord.User.IsHolidayGiftOpen)
                {

                    // The weekly count resets when the last opening was in a different week as
                    // judged by IsSameWeek.
                    if (GameRecord.User.IntHolidayGiftCount != 0 && !IsSameWeek(DateTime.Parse(GameRecord.User.HolidayOpenTime), System.DateTime.Now))
                    {
                        GameRecord.User.IntHolidayGiftCount = 0;
                        TSingleton<GameRecord>.Singleton.SaveUser(true);
                    }

                    // A count of 0 means the gift has not opened yet this week, so it opens once
                    // per week.
                    if (GameRecord.User.IntHolidayGiftCount == 0)
                    {
                        AddShowQueue(ACTIVITY_TYPE.HOLIDAY);
                        GameRecord.User.IsInitShowHoliday = true;
                        GameRecord.User.IsShowSecondHoliday = true;
                        GameRecord.User.IsHolidayGiftOpen = true;

                        GameRecord.User.HolidayGift.Clear();
                        GameRecord.User.HolidayOpenTime = System.DateTime.Now.ToString();


                        // The gift ends at 19:59:59: today on most days, tomorrow if started on
                        // Saturday, in two days if started on Friday. For example, Friday 21:10:05
                        // plus 2 days, minus 2 hours, plus 49 minutes and 54 seconds gives Sunday
                        // 19:59:59.
                        if (System.DateTime.Now.DayOfWeek.ToString() == "Friday")
                        {
                            GameRecord.User.HolidayGiftTime = System.DateTime.Now.AddDays(2).AddHours(19 - DateTime.Now.Hour).AddMinutes(59 - DateTime.Now.Minute).AddSeconds(59 - DateTime.Now.Second).ToString();
                        }
                        else if (System.DateTime.Now.DayOfWeek.ToString() == "Saturday")
                        {
                            GameRecord.User.HolidayGiftTime = System.DateTime.Now.AddDays(1).AddHours(19 - DateTime.Now.Hour).AddMinutes(59 - DateTime.Now.Minute).AddSeconds(59 - DateTime.Now.Second).ToString();
                        }
                        else
                        {
                            GameRecord.User.HolidayGiftTime = System.DateTime.Now.AddHours(19 - DateTime.Now.Hour).AddMinutes(59 - DateTime.Now.Minute).AddSeconds(59 - DateTime.Now.Second).ToString();
                        }
                        GameRecord.User.GiftIsOpenTime = GameRecord.User.HolidayGiftTime;
                        GameRecord.User.HolidayEndTime = GameRecord.User.HolidayGiftTime;
                        GameRecord.User.HolidayPriceCount += 1;
                        // The gift list always starts with 3016, plus one id chosen by
                        // HolidayPriceCount and GoldPayCount. After three openings, purchases over
                        // 9.99 add 3018 and others add 3017. Earlier openings add 3019 over 9.99,
                        // 3018 over 4.99, and 3017 otherwise. For example, a third opening at 5.99
                        // gives 3016 and 3018.
                        GameRecord.User.HolidayGift.Add(3016);


                        if (GameRecord.User.HolidayPriceCount > 3)
                        {
                            if (GameRecord.User.GoldPayCount > 9.99)
                            {
                                GameRecord.User.HolidayGift.Add(3018);
                            }
                            else
                            {
                                GameRecord.User.HolidayGift.Add(3017);
                            }
                        }
                        else
                        {
                            if (GameRecord.User.GoldPayCount > 9.99)
                            {
                                GameRecord.User.HolidayGift.Add(3019);
                            }
                            else if (GameRecord.User.GoldPayCount > 4.99)
                            {
                                GameRecord.User.HolidayGift.Add(3018);
                            }
                            else
                            {
                                GameRecord.User.HolidayGift.Add(3017);
                            }
                        }
                        UIHolidayGift.ShowCount = 0;
                        GameRecord.User.IntHolidayGiftCount += 1;
                        TSingleton<GameRecord>.Singleton.SaveUser(true);
                    }
                }

                if (GameRecord.User.IsHolidayGiftOpen)
                {
                    holidayGiftButton.SetActive(true);
                }
            }
        }
    }

    //新手大礼
    void CheckBeginnerGift()
    {
        // The beginner gift is only for players with no purchases, and it stays out while another
        // offer is open.
        if (GameRecord.User.GoldPayCount != 0)
        {
            return;
        }
        if (GameRecord.User.IsOpenGoldGift || GameRecord.User.OpenPiggyGift || GameRecord.User.IsOpenSpecialPark || GameRecord.User.IsHolidayGiftOpen)
        {
            return;
        }
        DateTime now = System.DateTime.Now;

        DateTime first_dateStart = DateTime.MinValue;
        DateTime first_dateEnd = DateTime.MinValue;

        DateTime second_dateStart = DateTime.MinValue;
        DateTime second_dateEnd = DateTime.MinValue;

        PiggyGiftManager.instance.GetWeekTime(now, ref first_dateStart, ref first_dateEnd, 5, 7, 12, 20, 1);
        PiggyGiftManager.instance.GetWeekTime(now, ref second_dateStart, ref second_dateEnd, 5, 7, 12, 20, 3);

        // It does not start inside either of these two weekly windows.
        if ((now > first_dateStart && now < first_dateEnd) || (now > second_dateStart && now < second_dateEnd))
        {
            return;
        }

        // It waits 6 hours from the shared GiftIsOpenTime. No absolute value is taken here, so a
        // reference still in the future also blocks it. For example, another offer ending in 2
        // hours gives a gap of -2 hours.
        if (!string.IsNullOrEmpty(GameRecord.User.GiftIsOpenTime) && !GameRecord.User.IsOpenBeginnerGift)
        {
            var opendTime = DateTime.Parse(GameRecord.User.GiftIsOpenTime);
            TimeSpan giftCD = now.Subtract(opendTime);
            if (giftCD.TotalHours < 6)
            {
                return;
            }
        }


        if (GameRecord.User.level > 20)
        {
            // The first opening runs for 8 hours from now, and that end time becomes the shared
            // reference.
            if (GameRecord.User.IsFirstOpenBeginnerGift)
            {
                AddShowQueue(ACTIVITY_TYPE.BEGINNERGIFT);
                GameRecord.User.IsFirstOpenBeginnerGift = false;
                GameRecord.User.IsOpenBeginnerGift = true;
                BeginnerGiftButton.SetActive(true);
                GameRecord.User.BeginnerGiftOpenTime = DateTime.Now.ToString();
                GameRecord.User.BeginnerGiftCountDownTime = DateTime.Now.AddHours(8).ToString();
                GameRecord.User.GiftIsOpenTime = GameRecord.User.BeginnerGiftCountDownTime;
                TSingleton<GameRecord>.Singleton.SaveUser(true);
            }

            if (GameRecord.User.IsOpenBeginnerGift)
            {
                // The gift closes if its end is more than 8 hours ahead, which its 8-hour length
                // should not allow, or once the end has passed. Otherwise the label shows total
                // hours, minutes and seconds, for example "07:05:03".
                var time = DateTime.Parse(GameRecord.User.BeginnerGiftCountDownTime) - DateTime.Now;
                if (time.TotalHours > 8)
                {
                    GameRecord.User.IsOpenBeginnerGift = false;
                    BeginnerGiftButton.SetActive(false);
                    TSingleton<GameRecord>.Singleton.SaveUser(true);
                }
                if (time.TotalSeconds >= 0)
                {
                    BeginnerGiftButton.SetActive(true);
                    BeginnerGiftText.text = ((int)time.TotalHours).ToString().PadLeft(2, '0') + ":" + time.Minutes.ToString().PadLeft(2, '0') + ":" + time.Seconds.ToString().PadLeft(2, '0');
                }
                else
                {
                    GameRecord.User.IsOpenBeginnerGift = false;
                    BeginnerGiftButton.SetActive(false);
                    TSingleton<GameRecord>.Singleton.SaveUser(true);
                }
            }

            // After a gift ends, it opens again 176 hours (7 days 8 hours) after the last opening.
            // For example, one opened Monday 10:00 comes back the next Monday at 18:00.
            if (!GameRecord.User.IsOpenBeginnerGift && !GameRecord.User.IsFirstOpenBeginnerGift)
            {
                var beginTime = DateTime.Parse(GameRecord.User.BeginnerGiftOpenTime);
                var intervalTime = (DateTime.Now - beginTime).TotalHours;
                if (intervalTime >= 176)
                {
                    AddShowQueue(ACTIVITY_TYPE.BEGINNERGIFT);
                    GameRecord.User.IsOpenBeginnerGift = true;
                    GameRecord.User.BeginnerGiftOpenTime = System.DateTime.Now.ToString();
                    BeginnerGiftButton.SetActive(true);
                    GameRecord.User.BeginnerGiftCountDownTime = System.DateTime.Now.AddHours(8).ToString();
                    GameRecord.User.GiftIsOpenTime = GameRecord.User.BeginnerGiftCountDownTime;
                    GameRecord.User.BeginnerGiftEndTime = GameRecord.User.BeginnerGiftCountDownTime;
                    TSingleton<GameRecord>.Singleton.SaveUser(true);
                }

            }


        }
    }

    //美食机
    void CheckGourmetMachine()
    {
        // The gourmet machine starts once the level is above GourmetMachineOpenLevel or the player
        // has more than 3 active days. The machine's settings come from row 1 of its table.
        if (GameRecord.User.level > Constants.GourmetMachineOpenLevel || PlayerData.instance.ActivePlayerDay > 3)
        {
            var tabMachine = TSingleton<TableDB>.Singleton.GourmetMachineTable[1];
            // The first time, the machine opens right away, outside the weekly schedule, and its
            // cooldown end is set from m_CoolingTime hours.
            if (GameRecord.User.IsFirstOpenMachine)
            {
                GameRecord.User.IsFirstOpenMachine = false;
                AddShowQueue(ACTIVITY_TYPE.GOURMETMACHINE);
                GameRecord.User.IsOpenMachine = true;
                GameRecord.User.MachineCoolingTime = System.DateTime.Now.AddHours(tabMachine.m_CoolingTime).ToString();
                GameRecord.User.IntOpenMachineCount += 1;
                GameRecord.User.MachineOpenTime = System.DateTime.Now.ToString();
                PlayerData.instance.ContinuousPassLevels = 0;
                TSingleton<GameRecord>.Singleton.SaveUser(true);
            }
            if (!GameRecord.User.IsOpenMachine)
            {
                // The weekly opening count resets when the last opening was in a different week,
                // as IsSameWeek judges it.
                if (GameRecord.User.IntOpenMachineCount != 0 && !IsSameWeek(DateTime.Parse(GameRecord.User.MachineOpenTime), System.DateTime.Now))
                {
                    GameRecord.User.IntOpenMachineCount = 0;
                    TSingleton<GameRecord>.Singleton.SaveUser(true);
                }


                if (GameRecord.User.IntOpenMachineCount == 0)
                {
                    // Open if it is the configured weekday (matched by its English name) at or
                    // after m_openHours, or any time on Saturday, or on Sunday while the hour is
                    // still at most m_openHours. For example, Friday with hour 20 gives Friday
                    // 20:00 through Sunday 20:59.
                    if ((System.DateTime.Now.DayOfWeek.ToString() == tabMachine.m_activityOpen && System.DateTime.Now.Hour >= tabMachine.m_openHours) || (System.DateTime.Now.DayOfWeek.ToString() == "Saturday" || (System.DateTime.Now.DayOfWeek.ToString() == "Sunday" && System.DateTime.Now.Hour <= tabMachine.m_openHours)))
                    {
                        AddShowQueue(ACTIVITY_TYPE.GOURMETMACHINE);
                        GameRecord.User.IsOpenMachine = true;
                        GameRecord.User.MachineCoolingTime = System.DateTime.Now.AddHours(tabMachine.m_CoolingTime).ToString();
                        GameRecord.User.IntOpenMachineCount += 1;
                        GameRecord.User.MachineOpenTime = System.DateTime.Now.ToString();
                        PlayerData.instance.ContinuousPassLevels = 0;
                        TSingleton<GameRecord>.Singleton.SaveUser(true);
                    }

                }
            }
            if (GameRecord.User.IsOpenMachine)
            {
                openMachine.SetActive(true);
                // After a win with at least one level passed in a row, waitForMac closes the
                // panel, and OnHide opens the machine with true. ShowWindow skips its popup in
                // this same case.
                if (TSingleton<GoodsManager>.Singleton.isVectory && PlayerData.instance.ContinuousPassLevels > 0)
                {
                    StartCoroutine(waitForMac());
                }
            }
        }



    }

    //新手大礼倒计时
    void CheckBeginnerGiftTime()
    {
        // Runs every tenth frame through CheckAllGifts. It follows the same close and label rules
        // as CheckBeginnerGift but does not turn the button on.
        if (GameRecord.User.IsOpenBeginnerGift)
        {
            var time = DateTime.Parse(GameRecord.User.BeginnerGiftCountDownTime) - DateTime.Now;
            if (time.TotalHours > 8)
            {
                GameRecord.User.IsOpenBeginnerGift = false;
                BeginnerGiftButton.SetActive(false);
                TSingleton<GameRecord>.Singleton.SaveUser(true);
            }
            if (time.TotalSeconds >= 0)
            {
                BeginnerGiftText.text = ((int)time.TotalHours).ToString().PadLeft(2, '0') + ":" + time.Minutes.ToString().PadLeft(2, '0') + ":" + time.Seconds.ToString().PadLeft(2, '0');
            }
            else
            {
                GameRecord.User.IsOpenBeginnerGift = false;
                BeginnerGiftButton.SetActive(false);
                TSingleton<GameRecord>.Singleton.SaveUser(true);
            }
        }
    }

    //节日礼包倒计时
    void CheckHolidayTime()
    {
        if (GameRecord.User.IsHolidayGiftOpen)
        {
            // An end more than 48 hours ahead closes the gift. At 24 hours or more left the label
            // reads "2 Days". Under 24 hours, a second popup is queued once and the label counts
            // hours, minutes and seconds.
            var time = DateTime.Parse(GameRecord.User.HolidayGiftTime) - DateTime.Now;
            if (time.TotalHours > 48)
            {
                GameRecord.User.IsHolidayGiftOpen = false;
                holidayGiftButton.SetActive(false);
                TSingleton<GameRecord>.Singleton.SaveUser(true);
            }
            if (time.TotalSeconds >= 0)
            {
                if (time.TotalHours >= 24.0f)
                {
                    holidayText.text = "2 Days";
                }
                else
                {
                    if (GameRecord.User.IsShowSecondHoliday)
                    {
                        GameRecord.User.IsShowSecondHoliday = false;
                        AddShowQueue(ACTIVITY_TYPE.HOLIDAY);
                    }
                    holidayText.text = ((int)time.TotalHours).ToString().PadLeft(2, '0') + ":" + time.Minutes.ToString().PadLeft(2, '0') + ":" + time.Seconds.ToString().PadLeft(2, '0');
                }
            }
            else
            {
                // When the gift expires it closes, and CheckHolidayGift runs right away, so a new
                // gift can start if this week's count allows it.
                GameRecord.User.IsShowSecondHoliday = false;
                GameRecord.User.IsHolidayGiftOpen = false;
                holidayGiftButton.SetActive(false);
                TSingleton<GameRecord>.Singleton.SaveUser(true);
                CheckHolidayGift();
            }
        }

    }

    //小猪倒计时
    void CheckPiggyGiftTime()
    {
        if (GameRecord.User.OpenPiggyGift)
        {
            // At zero or less the piggy closes. At one day or more the label reads "2 Days". Below
            // that it counts down, for example 5 h 3 m 9 s shows "05:03:09".
            var time = DateTime.Parse(GameRecord.User.PiggyEndTime) - DateTime.Now;
            if (time.TotalSeconds <= 0)
            {
                instance.ClosePiggyGift();
            }
            else if (time.TotalDays >= 1)
            {
                piggyGiftText.text = "2 Days";
            }
            else
            {
                piggyGiftText.text = ((int)time.TotalHours).ToString().PadLeft(2, '0') + ":" + time.Minutes.ToString().PadLeft(2, '0') + ":" + time.Seconds.ToString().PadLeft(2, '0');
            }
        }
    }

    void CheckMachineTime()
    {
        if (GameRecord.User.IsOpenMachine)
        {
            // The machine closes if its cooldown end is more than 48 hours ahead, or once the end
            // has passed. In both cases MachineCoolingTime is overwritten with the current time.
            var time = DateTime.Parse(GameRecord.User.MachineCoolingTime) - DateTime.Now;
            if (time.TotalHours > 48)
            {
                GameRecord.User.IsOpenMachine = false;
                openMachine.SetActive(false);


                GameRecord.User.MachineCoolingTime = System.DateTime.Now.ToString();
                TSingleton<GameRecord>.Singleton.SaveUser(true);
            }
            if (time.TotalSeconds >= 0)
            {
                machineTime.text = ((int)time.TotalHours).ToString().PadLeft(2, '0') + ":" + time.Minutes.ToString().PadLeft(2, '0') + ":" + time.Seconds.ToString().PadLeft(2, '0');
            }
            else
            {
                GameRecord.User.IsOpenMachine = false;
                openMachine.SetActive(false);

                GameRecord.User.MachineCoolingTime = System.DateTime.Now.ToString();
                TSingleton<GameRecord>.Singleton.SaveUser(true);
            }
        }
    }

    /// <summary>
    /// 观看广告倒计时
    /// </summary>
    void WatchVideoTime()
    {
        // IsWatchVideo turns true once WatchVideoTime has passed, and stays false before that.
        var time = DateTime.Parse(PlayerData.instance.WatchVideoTime) - DateTime.Now;
        if (time.TotalSeconds >= 0)
            PlayerData.instance.IsWatchVideo = false;
        else
            PlayerData.instance.IsWatchVideo = true;
    }

    /// <summary>
    /// 精品限时运营活动倒计时
    /// </summary>
    void SpecialTimeSpeed()
    {
        if (GameRecord.User.IsOpenSpecialPark)
        {
            var time = DateTime.Parse(GameRecord.User.SpecialParkTime) - DateTime.Now;
            if (time.TotalSeconds >= 0)
            {
                // Only the Minutes and Seconds parts are shown, matching the one-hour length. For
                // example, 42 min 7 s shows "42 : 07", and any whole hours are left off.
                specialTime.text = time.Minutes.ToString().PadLeft(2, '0') + " : " + time.Seconds.ToString().PadLeft(2, '0');
            }
            else
            {
                GameRecord.User.IsOpenSpecialPark = false;
                specialButton.SetActive(false);
                TSingleton<GameRecord>.Singleton.SaveUser(true);
            }
        }
    }

    /// <summary>
    /// 进阶终身运营活动倒计时
    /// </summary>
    void GoldGiftTimeSpeed()
    {
        if (GameRecord.User.IsOpenGoldGift)
        {
            var time = DateTime.Parse(GameRecord.User.GoldGiftTime) - DateTime.Now;
            if (time.TotalSeconds >= 0)
            {
                GoldGiftTime.text = time.Minutes.ToString().PadLeft(2, '0') + " : " + time.Seconds.ToString().PadLeft(2, '0');
            }
            else
            {
                GameRecord.User.IsOpenGoldGift = false;
                openGoldGift.SetActive(false);
                TSingleton<GameRecord>.Singleton.SaveUser(true);
            }

        }
    }
    /// <summary>
    /// 离线收益活动倒计时
    /// </summary>
    void ProfitsTimeSpeed()
    {
        if (GameRecord.User.IsProfitsTime)
        {
            // Splits the remaining profit seconds, though only minutes and seconds are shown. For
            // example, 3725 gives hour 1, minute 2, second 5, and the label "02:05".
            hour = (int)ProfitManager.instance.ProfitsTime / 3600;
            minute = ((int)ProfitManager.instance.ProfitsTime - hour * 3600) / 60;
            second = (int)ProfitManager.instance.ProfitsTime - hour * 3600 - minute * 60;
            profitsTime.text = string.Format("{0:D2}:{1:D2}", minute, second);
        }
    }

    /// <summary>
    /// 召唤界面方法
    /// </summary>
    public void ShowWindow()
    {
        // The queue is not popped while a film plays, after a win while the machine is open
        // (waitForMac handles that), at levels 10, 16 and 18 while their item guide is pending, or
        // while a guide window is open.
        if (!TSingleton<GoodsManager>.Singleton.isPlayFilm)
        {
            if (GameRecord.User.IsOpenMachine && TSingleton<GoodsManager>.Singleton.isVectory)
            {
                return;
            }
            if (GameRecord.User.level == 10 && GameRecord.User.HasZDItemsGuide || (GameRecord.User.level == 16 && GameRecord.User.HasChItemsGuide) || (GameRecord.User.level == 18 && GameRecord.User.HasZYItemsGuide))
            {
                return;
            }
            if (isWindowGuide) return;
            StartCoroutine(waitShow());
        }
    }

    IEnumerator waitShow()
    {
        // The half-second wait lets the panel finish showing before the popup opens.
        yield return new WaitForSeconds(0.5f);
        CheckShowQueue();
    }

    /// <summary>
    /// 检测召唤队列
    /// </summary>
    void CheckShowQueue()
    {
        string queueJson = PlayerData.instance.ShowActivity;
        ShowQueue queue;
        // An empty stored string means nothing has been queued yet.
        if (queueJson.Equals(string.Empty))
        {
            queue = new ShowQueue();
        }
        else
        {
            queue = JsonUtility.FromJson<ShowQueue>(queueJson);
        }
        // Only one popup per call: the lowest id is shown and removed, and the rest is saved. For
        // example, [3, 7] shows activity 3 and stores [7].
        if (queue.showList.Count > 0)
        {
            ShowActivityWindow((ACTIVITY_TYPE)queue.showList[0]);
            queue.showList.RemoveAt(0);
            PlayerData.instance.ShowActivity = JsonUtility.ToJson(queue);
        }
    }

    /// <summary>
    /// 召唤运营活动方法
    /// </summary>
    /// <param name="type"></param>
    void ShowActivityWindow(ACTIVITY_TYPE type)
    {
        // Maps each activity to its window. Types with no case here show nothing. Gourmet, gourmet
        // machine and juice share the ActiveHint window, which receives the type.
        switch (type)
        {
            case ACTIVITY_TYPE.GIFTBOX:
                UIManager.instance.ShowWindow("GiftBox", Constants.EMPTY_PARAM);
                break;
            case ACTIVITY_TYPE.LUCKLY:
                UIManager.instance.ShowWindow("LuckyGuy", Constants.EMPTY_PARAM);
                break;
            case ACTIVITY_TYPE.DAILY:
                UIManager.instance.ShowWindow("DailyLogin", Constants.EMPTY_PARAM);
                break;
            case ACTIVITY_TYPE.GOURMET:
            case ACTIVITY_TYPE.GOURMETMACHINE:
            case ACTIVITY_TYPE.JUICE:
                UIManager.instance.ShowWindow("ActiveHint", new object[] { type });
                break;
            case ACTIVITY_TYPE.DRAMA:
                HideAinmation();
                UIManager.instance.ShowWindow("Drama", Constants.EMPTY_PARAM);
                break;
            case ACTIVITY_TYPE.RATEUS:
                UIManager.instance.ShowWindow("RateUs", Constants.EMPTY_PARAM);
                break;
            case ACTIVITY_TYPE.PROFITS:
                UIManager.instance.ShowWindow("Profits", new object[] { true });
                break;
            case ACTIVITY_TYPE.SPECIAL:
            case ACTIVITY_TYPE.SPECIALGOLD:
                UIManager.instance.ShowWindow("SpecialOffer", new object[] { type }, UILayer.Popup, null, true);
                break;
            case ACTIVITY_TYPE.HOLIDAY:
                UIManager.instance.ShowWindow("HolidayGift", Constants.EMPTY_PARAM);
                break;
            case ACTIVITY_TYPE.PIGGY:
                UIManager.instance.ShowWindow("PiggyGift", Constants.EMPTY_PARAM);
                break;
            case ACTIVITY_TYPE.RANDOMGIFT:
                UIManager.instance.ShowWindow("RandomGift", Constants.EMPTY_PARAM);
                break;
            case ACTIVITY_TYPE.BEGINNERGIFT:
                UIManager.instance.ShowWindow("BeginnerGift", Constants.EMPTY_PARAM);
                break;

        }
    }

    /// <summary>
    /// 检测方法，保证活动免费礼包在每天领取后，但其他活动还是弹出
    /// </summary>
    public void AddShowQueue(ACTIVITY_TYPE type)
	{
        // Adds an activity once and keeps the list sorted, so the enum value sets the popup order.
        // For example, stored [5, 9] plus 2 gives [2, 5, 9]; adding 5 again changes nothing.
        Debug.Log(type.ToString());
        string queueJson = PlayerData.instance.ShowActivity;
        ShowQueue queue;
        if (queueJson.Equals(string.Empty))
        {
            queue = new ShowQueue();
        }
        else
        {
            queue = JsonUtility.FromJson<ShowQueue>(queueJson);
        }
        if (!queue.showList.Contains((int)type))
        {
            queue.showList.Add((int)type);
        }
        queue.showList.Sort();
        PlayerData.instance.ShowActivity = JsonUtility.ToJson(queue);
	}

    /// <summary>
    /// 时间方法，周一算新的一周
    /// </summary>
    /// <param name="daytime"></param>
    private int getWeekNumInMonth(DateTime daytime)
    {
        // Counts weeks within the month, starting each week on Monday. For example, in a month
        // beginning on Wednesday, week one is days 1–5. Day 12 gives diffday 7, which divides by
        // 7, so 0 + 1 + 1 = week 2. Day 3 gives diffday 1, so week 1.
        int dayInMonth = daytime.Day;
        //本月第一天  
        DateTime firstDay = daytime.AddDays(1 - daytime.Day);
        //本月第一天是周几  
        int weekOfFirstDay = (int)firstDay.DayOfWeek == 0 ? 7 : (int)firstDay.DayOfWeek;
        //本月第一周有几天  
        int firstWeekEndDay = 7 - (weekOfFirstDay - 1);
        //当前日期和第一周之差  
        int diffday = dayInMonth - firstWeekEndDay;
        // Days inside the first partial week are clamped to 1, so they land in week 1 through the
        // final + 1.
        diffday = diffday > 0 ? diffday : 1;
        //当前是第几周,如果整除7就减一天  
        return ((diffday % 7) == 0 ? (diffday / 7 - 1) : (diffday / 7)) + 1 + ((dayInMonth > firstWeekEndDay) ? 1 : 0);

    }

    /// <summary>
    /// 时间方法，判断是不是同一周
    /// </summary>
    /// <param name="baseTime"></param>
    /// <param name="targetTime"></param>
    private bool IsSameWeek(DateTime baseTime, DateTime targetTime)
    {
        // Week-of-month numbers are compared within the same month of the same year.
        if (baseTime.Year == targetTime.Year && baseTime.Month == targetTime.Month && getWeekNumInMonth(baseTime) == getWeekNumInMonth(targetTime))
        {
            return true;
        }
        return false;
    }

    private bool WhetherInTheFestivalRange(DateTime dateTime)
    {
        // True from Friday 20:00 through all of Saturday to Sunday 20:59, the same span
        // OpenFoodFestival checks against the current time.
        if ((dateTime.DayOfWeek.ToString() == "Friday" && dateTime.Hour >= 20) || (dateTime.DayOfWeek.ToString() == "Saturday" || (dateTime.DayOfWeek.ToString() == "Sunday" && dateTime.Hour <= 20)))
        {
            return true;
        }
        return false;
    }

    void Awake()
    {
        // Caches the two button animators, which Update drives for the idle hint.
        instance = this;
        startButtonAnimator = StartGame.GetComponent<Animator>();
        dramaButtonAnimator = DramaShow.GetComponent<Animator>();
    }

    /// <summary>
    /// 用于判断是不是第一天登录
    /// </summary>
    void NewDay()
    {
        // Runs the daily reset when the server day differs from the stored lastDay, or on the very
        // first run. Counters set to 1 here mean "available today"; each check moves them to 2
        // once used.
        if (SystemTime.instance.Day != PlayerData.instance.lastDay || PlayerData.instance.IsFirstTime)
        {
            PlayerData.instance.IsFirstTime = false;
            PlayerData.instance.lastDay = SystemTime.instance.Day;
            GameRecord.User.IsFirstDayLoginIn = true;
            GameRecord.User.hasShowBuyFiveStepOff = false;

            PlayerData.instance.IntFirstGiftBox = 1;
            PlayerData.instance.IntSecondGiftBox = 1;
            PlayerData.instance.IntThirdGiftBox = 1;

            GameRecord.User.IntFirstLuck = 1;
            GameRecord.User.IntSecondLuck = 1;
            GameRecord.User.IsOpenStartProp = false;
            PlayerData.instance.IntWatchVideo = 1;
            GameRecord.User.DailyUpdate = 1;
            GameRecord.User.IntUpdateProfits = 1;
            GameRecord.User.UpdateGoldGift = 1;
            GameRecord.User.UpdateSpecialPark = 1;
            // IntOpenShopTime counts the days on which IsOpenShop was set.
            if (GameRecord.User.IsOpenShop)
            {
                GameRecord.User.IntOpenShopTime += 1;
            }
            GameRecord.User.ShowlevelAdCount = 0;
            GameRecord.User.ShowRandomAdCount = 0;
            GameRecord.User.ShowAddStepAdCount = 0;
            GameRecord.User.ShowFreeStaminAdCount = 0;
            GameRecord.User.ShowDoubleBonousCount = 0;

            GameRecord.User.IsShowDoubleBonous = true;
            GameRecord.User.IsShowFreeStaminAd = true;
            PlayerData.instance.NewDailyLogin = 1;
            // DailyCheck runs after NewDailyLogin is set to 1, so today's login gets recorded, and
            // before the save, so its changes are saved too.
            DailyCheck();
            TSingleton<GameRecord>.Singleton.SaveUser(true);
        }
    }

    protected override void OnCreated()
	{
		base.OnCreated();
		// Starts with an empty config so the field is never null when the default row is missing;
		// in that case the error is only logged.
		gameConfigTable = new TableGameConfig();
		if (!TSingleton<TableDB>.Singleton.GameCofnigTable.ContainsRow(TableGameConfig.GAME_CONFIG_DEFAULT_ID))
		{
			string error_info = "Init Scene Error! GameCofnigTable id error! GameCofnigTable id is[" + 1 + "]";
			ToolsFunctions.LogError(StringUtils.LinkText(error_info));
		}
		else
		{
			gameConfigTable = TSingleton<TableDB>.Singleton.GameCofnigTable[TableGameConfig.GAME_CONFIG_DEFAULT_ID];
		}
		_timer = TimerManagerEx.GetTimer(this.gameObject);
		storyPointManager = new StoryPointManager();
        isShowWindow = true;
        // Each subscription refreshes one readout when the matching message arrives, and its
        // handle is kept so OnDestroy can unsubscribe.
        _goldChangeEvent = Messenger.Default.Subscribe<UserSetting>("ChangeGold", OnGoldChanged);
        _levelChangeEvent = Messenger.Default.Subscribe<UserSetting>("ChangeLevel", OnLevelChanged);
        _apChangeEvent = Messenger.Default.Subscribe<UserSetting>("ChangeAP", OnApChanged);
        _staminaChangeEvent = Messenger.Default.Subscribe<UserSetting>("ChangeStamina", OnStaminaChanged);
        // Interstitial spacing by spend tier, indexed by rank 0 to 3; GetIntervalTimes reads them.
        lowPlayer = new int[] { 6, 1, 1, 1 };
        middlePlayer = new int[] { 6, 5, 4, 3 };
        highPlayer = new int[] { 8, 7, 6, 5 };

        _isShowRandomAd = false;
        // A random reward ad is considered only above row 10's ad level, with fewer than 3 shown
        // today, enough remaining count, and after a win that allows it. Then a 50% roll decides
        // it, and the ad is preloaded.
        if (GameRecord.User.level > TSingleton<TableDB>.Singleton.AdTable[10].adLevel
                                 && GameRecord.User.ShowRandomAdCount < 3
                                  && AdManager.instance.IsEnoughCount(10)
                                   && TSingleton<GoodsManager>.Singleton._isVictoryShowRandomAd)
        {
            float random = UnityEngine.Random.value;
            if (random < .5f)
            {
                _isShowRandomAd = true;
                AdManager.instance.LoadAd(10);
            }
        }
    }

	
    private void OnGoldChanged(UserSetting userSetting)
    {
        GoldCount.text = CurrencyManager.instance.Silver.ToString();
        // Six or more digits get the smaller font. For example, 123456 uses 45 and 99999 uses 56.
        if (CurrencyManager.instance.Silver.ToString().Length >= 6)
        {
            GoldCount.fontSize = 45;
        }
        else
        {
            GoldCount.fontSize = 56;
        }
    }

    private void OnLevelChanged(UserSetting userSetting)
    {
        CurrentLevelCout.text = GameRecord.User.level.ToString();
    }

    private void OnApChanged(UserSetting userSetting)
    {
        LinepowerCount.text = LinePower.instance.linePower.ToString();
    }

    private void OnStaminaChanged(UserSetting userSetting)
    {
        PhysicaCount.text = Stamina.instance.stamina.ToString();
        // CheckStamina is rerun so the timer and label follow the new stamina value.
        CheckStamina();
    }

    protected override void OnInited()
    {
        base.OnInited();
        // NewDay runs first so the daily resets happen before any readout or check that reads
        // them.
        NewDay();
        PhysicaCount.text = Stamina.instance.stamina.ToString();
        LinepowerCount.text = LinePower.instance.linePower.ToString();
        GoldCount.text = CurrencyManager.instance.Silver.ToString();
        if (CurrencyManager.instance.Silver.ToString().Length >= 6)
        {
            GoldCount.fontSize = 45;
        }
        else
        {
            GoldCount.fontSize = 56;
        }
        CurrentLevelCout.text = GameRecord.User.level.ToString();
        // Only levels that have a LevelGoldTable row get their difficulty image.
        if (TSingleton<TableDB>.Singleton.LevelGoldTable.ContainsRow(GameRecord.User.level))
        {
            TableLevelGold tab = TSingleton<TableDB>.Singleton.LevelGoldTable[GameRecord.User.level];
            StartImage.sprite = startSpirte[tab.m_LevelHard];
        }
        CheckDramaRed();
    }

    protected override void ShowEffect()
    {
        if (whetherShowDramaRed)
        {
            DramaRed.SetActive(true);
        }
    }

    protected override void OnShow(params object[] param)
    {
        if (whetherShowProfitsRed)
        {
            profitsRed.gameObject.SetActive(true);
        }
        _chooseCount = 0;
        isWindowGuide = false;
        WuxianImage.gameObject.SetActive(false);
        PhysicaCount.gameObject.SetActive(true);
        // The current user record is uploaded first, before the checks below change it.
        PlayerWatcher.instance.UploadData(GameRecord.User);
        CheckWatchVideo();
        CheckStamina();
        MapCamera.current.operable = true;
        TSingleton<ItemManager>.Singleton._itemId.Clear();

        // DailyUpdate is set to 1 by NewDay, so the three request lists are cleared once per day.
        if (GameRecord.User.DailyUpdate == 1)
        {
            GameRecord.User.FBRequestId.Clear();
            GameRecord.User.FBSendId.Clear();
            GameRecord.User.FBGetId.Clear();
            GameRecord.User.DailyUpdate = 2;
            TSingleton<GameRecord>.Singleton.SaveUser(true);
        }

        // Countdowns run first so expired offers close before the opening checks, which skip
        // whenever another offer is still open. Holiday, beginner and special come in that order,
        // so when more than one could open, the earlier one opens and the later ones see it open.
        CheckAllGifts();
        CheckHolidayGift();
        //新手大礼
        CheckBeginnerGift();
        //精品特价小吃车
        CheckSpecialPark();
        CheckGoldGift();

        CheckPiggyGift();

        // The food festival becomes available above FoodOpenLevel or after more than two active
        // days.
        if (GameRecord.User.level > Constants.FoodOpenLevel || PlayerData.instance.ActivePlayerDay > 2)
        {
            OpenFoodFestival();
        }
        #region 离线收益活动

        // Offline profits start after 11 finished story points. Once per day, through
        // IntUpdateProfits, CheckPlot recomputes the amounts before ProfitManager resets its
        // state. The first time, a Profits popup is queued.
        if (GameRecord.User.finishPoint.Count >= 11)
        {
            if (GameRecord.User.IntUpdateProfits == 1)
            {
                CheckPlot();
                GameRecord.User.IntUpdateProfits = 2;
                ProfitManager.instance.InitState();
            }
            if (GameRecord.User.IsFirstProfits)
            {
                GameRecord.User.IsFirstProfits = false;
                TSingleton<GameRecord>.Singleton.SaveUser(true);
                AddShowQueue(ACTIVITY_TYPE.PROFITS);
            }
            if (!GameRecord.User.IsFirstProfits)
            {
                profitsButton.SetActive(true);
                // While the profit timer runs, the button shows the countdown; otherwise it shows
                // the red badge, which whetherShowProfitsRed remembers across hides.
                if (GameRecord.User.IsProfitsTime)
                {
                    profitsRed.gameObject.SetActive(false);
                    whetherShowProfitsRed = false;
                    profitsTime.gameObject.SetActive(true);
                }
                else
                {
                    profitsRed.gameObject.SetActive(true);
                    whetherShowProfitsRed = true;
                    profitsTime.gameObject.SetActive(false);
                }
            }
            TSingleton<GameRecord>.Singleton.SaveUser(true);
        }
        #endregion
        CheckRateUs();
        CheckGuide();
        // The gift box and the lucky wheel are offered only above the ad level set in their ad
        // rows (5 and 2).
        if (GameRecord.User.level > TSingleton<TableDB>.Singleton.AdTable[5].adLevel)
        {
            CheckGiftBox();
        }
        if (GameRecord.User.level > TSingleton<TableDB>.Singleton.AdTable[2].adLevel)
        {
            CheckLuckGuy();
        }
        CheckGourmetMachine();
        if (GameRecord.User.level > 15 && GameRecord.User.IsOpenFaceBook)
        {
            facebookButton.SetActive(true);
        }

        // The queue pops here only on the first show, and not while a random ad is pending;
        // DelayCheckVideo takes over in that case.
        if (isShowWindow && !_isShowRandomAd)
        {
            ShowWindow();
            isShowWindow = false;
        }
    }

    IEnumerator CheckInterstitial()
    {
        // After 3 seconds, the interstitial flag is skipped if the last one was under 2 minutes
        // ago. Otherwise it is set when the next return to the main scene reaches the interval.
        // For example, an interval of 6 with BackMainSceneCount 5 sets InsertAd.
        yield return new WaitForSeconds(3);
        float payCount = GameRecord.User.GoldPayCount;
        DateTime now = DateTime.Now;
        int interval = GetIntervalTimes();
        if (!string.IsNullOrEmpty(GameRecord.User.LastInsertTime))
        {
            double minutesSinceLast = (now - DateTime.Parse(GameRecord.User.LastInsertTime)).TotalMinutes;
            if ((float)minutesSinceLast < 2 && minutesSinceLast > 0)
            {
                Debug.Log("CD2min");
                yield break;
            }
        }
        if (TSingleton<GoodsManager>.Singleton.BackMainSceneCount + 1 == interval)
        {
            GameRecord.User.InsertAd = true;
            TSingleton<GameRecord>.Singleton.SaveUser(true);
        }
    }

    /// <summary>
    /// 获取插屏广告弹出倍率
    /// </summary>
    public int GetIntervalTimes()
    {
        // Rank is clamped to 0–3, then the tier is chosen by spend: up to 1.99 low, below 9.99
        // middle, otherwise high. For example, 4.99 spent at rank 5 uses middlePlayer[3], which is
        // 3. Exactly 1.99 falls into the low tier.
        int rankIndex = GameRecord.User.DiminiRank;
        rankIndex = Mathf.Clamp(rankIndex, 0, 3);

        float payCount = GameRecord.User.GoldPayCount;
        if (payCount <= 1.99f)
        {
            return lowPlayer[rankIndex];
        }
        else if (payCount < 9.99f && payCount >= 1.99f)
        {
            return middlePlayer[rankIndex];
        }
        else
        {
            return highPlayer[rankIndex];
        }

    }

    /// <summary>
    /// 关闭界面方法
    /// </summary>
    void GuideCloseWindow()
    {
        // Groups the preloaded UI rows by each scene they list, so the hall's rows can be found.
        var preloadRowsByScene = new Dictionary<int, List<TableRowUIConfig>>();
        for (int i = 0, count = TSingleton<TableDB>.Singleton.UIConfigTable.RowCount(); i < count; ++i)
        {
            var row = TSingleton<TableDB>.Singleton.UIConfigTable.GetRowByIndex(i);
            if (row.m_IsPreLoad == (int)WindowPreLoadType.Preload)
            {
                for (int j = 0; j < row.m_SceneType.Length; ++j)
                {
                    if (!preloadRowsByScene.ContainsKey(row.m_SceneType[j]))
                    {
                        preloadRowsByScene[row.m_SceneType[j]] = new List<TableRowUIConfig>();
                    }
                    preloadRowsByScene[row.m_SceneType[j]].Add(row);
                }
            }
        }
        if (preloadRowsByScene.ContainsKey((int)ClientCore.SceneType.HALL))
        {
            var list = preloadRowsByScene[(int)ClientCore.SceneType.HALL];

            for (int i = 0; i < list.Count; ++i)
            {
                var t = list[i];
                // Closes the hall's preloaded popup windows. Reaching a Profits or GetProfits row
                // stops the whole pass, so rows after it stay open.
                if (t.layer == (int)UILayer.Popup && t.m_SceneType[0] == (int)ClientCore.SceneType.HALL && t.m_IsPreLoad == (int)WindowPreLoadType.Preload)
                {
                    if (t.m_Name == "Profits" || t.m_Name == "GetProfits") return;
                    BaseWindow win = UIManager.instance.GetWindow(t.m_Name);
                    win.Close();
                }
            }
        }
    }

    /// <summary>
    /// 剧情调用方法
    /// </summary>
    /// <param name="id"></param>
    void PlayStoryOne(int id)
    {
        // Spends the point's line power and moves the point from current to finished, without
        // duplicates. Then each point it unlocks becomes current once all of that point's
        // prerequisites are finished.
        if (TSingleton<TableDB>.Singleton.StoryPointTable.ContainsRow(id))
        {
            var tab = TSingleton<TableDB>.Singleton.StoryPointTable[id];
            LinePower.instance.UseLinePower(tab.m_UseLinePower);
            GameRecord.User.progressPlot = tab.m_ID;
            GameRecord.User.currentPoint.Remove(tab.m_ID);
            if (!GameRecord.User.finishPoint.Contains(tab.m_ID))
            {
                GameRecord.User.finishPoint.Add(tab.m_ID);
            }
            bool isUnlockNew = true;
            int[] unlockPoints = tab.m_UnlockId;
            for (int i = 0; i < unlockPoints.Length; i++)
            {
                int[] prePoints = TSingleton<TableDB>.Singleton.StoryPointTable[unlockPoints[i]].m_PremisId;
                for (int j = 0; j < prePoints.Length; j++)
                {
                    if (!GameRecord.User.finishPoint.Contains(prePoints[j]))
                    {
                        isUnlockNew = false;
                    }
                }
                if (isUnlockNew && !GameRecord.User.currentPoint.Contains(unlockPoints[i]))
                {
                    GameRecord.User.currentPoint.Add(unlockPoints[i]);
                }
                // Reset for the next unlocked candidate, so one missing prerequisite does not
                // block the others.
                isUnlockNew = true;
            }
            // The story character is loaded from row 1's animation and dialog, whatever id was
            // passed.
            MapObjectManager.instance.LoadStoryPersonWithStoryID(TSingleton<TableDB>.Singleton.StoryPointTable[1].m_AniName, TSingleton<TableDB>.Singleton.StoryPointTable[1].m_DialogId);
        }
    }

    /// <summary>
    /// 开启美食节运营活动
    /// </summary>
    void OpenFoodFestival()
    {
        // NewFoodActive is recomputed on every call; only a value of 1 set below opens a new
        // festival.
        PlayerData.instance.NewFoodActive = 0;
        if (!string.IsNullOrEmpty(GameRecord.User.foodTime) && PlayerData.instance.IsFoodActiveOpen)
        {
            TimeSpan time = DateTime.Parse(GameRecord.User.foodTime) - DateTime.Now;
            // A running festival closes if its end is more than 48 hours ahead or already past.
            // The close time goes into FoodActivityTime, which decides whether it can reopen this
            // weekend.
            if (time.TotalHours > 48)
            {
                PlayerData.instance.FoodActivityTime = System.DateTime.Now.ToString();
                PlayerData.instance.IsFoodActiveOpen = false;
                GameRecord.User.ThroughCount = 0;
                GameRecord.User.FoodOverLevel = GameRecord.User.level;
                TSingleton<GameRecord>.Singleton.SaveUser(true);
                if (UIGourmetfestival.instance != null)
                {
                    UIGourmetfestival.instance.transform.GetComponent<Animator>().SetInteger("state", 1);
                }
            }
            if (time.TotalSeconds < 0)
            {
                PlayerData.instance.FoodActivityTime = System.DateTime.Now.ToString();
                PlayerData.instance.IsFoodActiveOpen = false;
                GameRecord.User.ThroughCount = 0;
                GameRecord.User.FoodOverLevel = GameRecord.User.level;
                TSingleton<GameRecord>.Singleton.SaveUser(true);
                if (UIGourmetfestival.instance != null)
                {
                    UIGourmetfestival.instance.transform.GetComponent<Animator>().SetInteger("state", 1);
                }
            }
        }

        // Inside the Friday 20:00 to Sunday 20:59 span, a new festival is allowed only if the last
        // one closed outside that span or in a different week of the month. For example, one that
        // closed Saturday does not reopen on Sunday of the same week.
        if ((System.DateTime.Now.DayOfWeek.ToString() == "Friday" && System.DateTime.Now.Hour >= 20) || (System.DateTime.Now.DayOfWeek.ToString() == "Saturday" || (System.DateTime.Now.DayOfWeek.ToString() == "Sunday" && System.DateTime.Now.Hour <= 20)))
        {
            if (!PlayerData.instance.IsFoodActiveOpen)
            {
                if (!WhetherInTheFestivalRange(DateTime.Parse(GameRecord.User.FoodActivityTime)) || getWeekNumInMonth(System.DateTime.Now) != GameRecord.User.LastFestivalOpenWeek)
                {
                    PlayerData.instance.NewFoodActive = 1;
                }
            }
        }

        if (!PlayerData.instance.IsFoodActiveOpen)
        {
            // IsFirstFood opens the very first festival regardless of the weekend rule. Each
            // opening lasts two days and resets progress.
            if (PlayerData.instance.NewFoodActive == 1 || PlayerData.instance.IsFirstFood)
            {
                PlayerData.instance.IsFirstFood = false;
                PlayerData.instance.NewFoodActive = 2;
                AddShowQueue(ACTIVITY_TYPE.GOURMET);
                GameRecord.User.ThroughCount = 0;
                PlayerData.instance.FoodProgress = 0;
                GameRecord.User.LastFestivalOpenWeek = getWeekNumInMonth(System.DateTime.Now);
                PlayerData.instance.FoodLastProgress = 0;
                PlayerData.instance.IsFoodActiveOpen = true;
                PlayerData.instance.ActivityRed = true;

                GameRecord.User.foodTime = System.DateTime.Now.AddDays(2).ToString();
                PlayerData.instance.FoodActivityTime = System.DateTime.Now.ToString();
                GameRecord.User.FoodOverLevel = GameRecord.User.level;
                TSingleton<GameRecord>.Singleton.SaveUser(true);
            }
        }

        GourmetOpen.SetActive(PlayerData.instance.IsFoodActiveOpen);
    }

    void CheckJuiceActivity()
    {
        // Juice opens straight away the first time. After that, once more than one whole day has
        // passed since LastJuiceTime, it opens directly on the day of the last check, and by a
        // random roll on a new day.
        if (GameRecord.User.level >= Constants.JuiceOpenLevel && !PlayerData.instance.IsJuiceActiveOpen)
        {
            if (PlayerData.instance.LastJuiceTime.Equals(string.Empty))
            {
                openJuiceActivity();
            }
            else
            {
                TimeSpan timeSpan = System.DateTime.Now - DateTime.Parse(PlayerData.instance.LastJuiceTime);
                if (timeSpan.Days > 1)
                {
                    if (System.DateTime.Parse(PlayerData.instance.JusicCheckTime).Day != System.DateTime.Now.Day)
                    {
                        PlayerData.instance.JusicCheckTime = System.DateTime.Now.ToString();
                        // timeSpan.Days is at least 2 here, so the rate index is 2 or 3. For
                        // example, 5 days uses index 3.
                        if (timeSpan.Days >= 4)
                        {
                            randomOpenJuice(3);
                        }
                        else
                        {
                            randomOpenJuice(timeSpan.Days);
                        }
                    }
                    else
                    {
                        openJuiceActivity();
                    }
                }
            }
        }
    }

    void openJuiceActivity()
    {
        // LastJuiceTime stores the end time, one hour from now. Update closes the activity once
        // that time passes.
        string time = System.DateTime.Now.AddHours(1).ToString();
        PlayerData.instance.LastJuiceTime = time;
        PlayerData.instance.JusicCheckTime = time;
        PlayerData.instance.JuiceHasCollect = 0;
        PlayerData.instance.IsJuiceActiveOpen = true;
        PlayerData.instance.ActivityRed = true;
        AddShowQueue(ACTIVITY_TYPE.JUICE);
    }

    void randomOpenJuice(int day)
    {
        // Opens when the 0–1 roll is below the configured rate for that day count.
        float roll = UnityEngine.Random.Range(0f, 1f);
        if (roll < Constants.juice_open_rate[day])
        {
            openJuiceActivity();
        }
    }

    void CheckDramaRed()
    {
        // The drama badge lights when any current story point costs no more line power than the
        // player has, but only until IsFinishDrama leaves 0.
        if (PlayerData.instance.IsFinishDrama != 0)
        {
            return;
        }
        for (int i = 0; i < GameRecord.User.currentPoint.Count; i++)
        {
            if (TSingleton<TableDB>.Singleton.StoryPointTable[GameRecord.User.currentPoint[i]].m_UseLinePower <= LinePower.instance.linePower)
            {
                DramaRed.SetActive(true);
                whetherShowDramaRed = true;
            }
        }
    }

    void DailyCheck()
    {
        // The login streak restarts when it has run past 7 days or holds more recorded days than
        // OnDay.
        if (GameRecord.User.OnDay > 7 || GameRecord.User.DailyLoginData.Count > GameRecord.User.OnDay)
        {
            GameRecord.User.DailyLoginData.Clear();
            GameRecord.User.OnDay = 1;
            TSingleton<GameRecord>.Singleton.SaveUser(true);
        }
        if (PlayerData.instance.NewDailyLogin == 1)
        {
            // Today's day of the month is recorded once. This marks a reward as due.
            if (!GameRecord.User.DailyLoginData.Contains(System.DateTime.Now.Day))
            {
                GameRecord.User.DailyLoginData.Add(System.DateTime.Now.Day);
                TSingleton<GameRecord>.Singleton.SaveUser(true);
                PlayerData.instance.NewDailyLogin = 2;
                PlayerData.instance.IsGetReward = true;
            }
        }
        if (PlayerData.instance.IsGetReward)
        {

            // With two or more days recorded, the streak restarts unless today is exactly the day
            // after LastDayTime, compared as yyyy/MM/dd strings. A LastDayTime on a month's last
            // day therefore expects the 1st of the next month.
            if (GameRecord.User.DailyLoginData.Count >= 2)
            {
                DateTime nowT = System.DateTime.Now;
                string nowDay = string.Format("{0:D4}/{1:D2}/{2:D2}", nowT.Year, nowT.Month, nowT.Day);
                string lastDayAdd = string.Format("{0:D4}/{1:D2}/{2:D2}", DateTime.Parse(PlayerData.instance.LastDayTime).AddDays(1).Year, DateTime.Parse(PlayerData.instance.LastDayTime).AddDays(1).Month, DateTime.Parse(PlayerData.instance.LastDayTime).AddDays(1).Day);
                if (!nowDay.Equals(lastDayAdd))
                {
                    GameRecord.User.DailyLoginData.Clear();
                    GameRecord.User.DailyLoginData.Add(System.DateTime.Now.Day);
                    GameRecord.User.OnDay = 1;
                    TSingleton<GameRecord>.Singleton.SaveUser(true);
                }
            }

            // The queue ignores duplicates, so DAILY is added at most once however often this loop
            // matches.
            for (int i = 0; i < GameRecord.User.DailyLoginData.Count; i++)
            {
                if (GameRecord.User.DailyLoginData.Count == GameRecord.User.OnDay)
                {
                    AddShowQueue(ACTIVITY_TYPE.DAILY);
                }
            }

        }
    }


    void CheckAllGifts()
    {
        //倒计时调用
        SpecialTimeSpeed();
        GoldGiftTimeSpeed();
        CheckBeginnerGiftTime();
        CheckHolidayTime();
        CheckPiggyGiftTime();
    }

    void DelayCheckVideo()
    {
        // A random gift popup is queued and shown only while the ad allowance lasts. It waits
        // while the HoldBar window is visible, and Update retries once a second.
        if (AdManager.instance.IsEnoughCount(10))
        {
            var holdBar = UIManager.instance.GetWindow<UIHoldBar>("HoldBar", true);

            if (holdBar != null && holdBar.visible)
                return;
            AddShowQueue(ACTIVITY_TYPE.RANDOMGIFT);
            ShowWindow();
        }
    }
    float _updateRandomAdTime = 0;

    void Update()
    {
        // The juice activity closes once its stored end time has passed.
        if (PlayerData.instance.IsJuiceActiveOpen && System.DateTime.Compare(DateTime.Parse(PlayerData.instance.LastJuiceTime), System.DateTime.Now) < 0)
        {
            PlayerData.instance.IsJuiceActiveOpen = false;
        }
        if (_isShowRandomAd)
        {
            _updateRandomAdTime += Time.deltaTime;
            if (_updateRandomAdTime >= 1.0f)
            {
                DelayCheckVideo();
                _updateRandomAdTime = 0;
            }
        }

        // Countdowns and labels are refreshed every tenth frame.
        if (Time.frameCount % 10 == 0)
        {
            if (Stamina.instance.staminaIsInfinite)
            {
                Timespeed();
            }
            CheckAllGifts();
            ProfitsTimeSpeed();
            CheckMachineTime();
        }



        // Any press cancels the hint animations and restarts the idle count.
        if (Input.GetMouseButtonDown(0))
        {
            isOnTap = true;
            mainPanelCheckTime = 0;
            dramaButtonAnimator.SetInteger("state", 0);
            dramaButtonAnimator.SetTrigger("Normal");
            startButtonAnimator.SetInteger("state", 0);
            startButtonAnimator.SetTrigger("Normal");
        }
        if (Input.GetMouseButtonUp(0))
        {
            isOnTap = false;
        }
        if (!isOnTap)
        {
            mainPanelCheckTime += Time.deltaTime;
            // After 60 idle seconds, line power above 1 pulses the drama button and zero line
            // power pulses the start button; exactly 1 triggers neither.
            if (mainPanelCheckTime > 60)
            {
                mainPanelCheckTime = 0;
                if (LinePower.instance.linePower > 1 )
                {
                    dramaButtonAnimator.SetInteger("state", 1);
                }
                else if (LinePower.instance.linePower == 0 )
                {
                    startButtonAnimator.SetInteger("state", 1);
                }
            }
        }
        ResetWatchAdTimes();
    }

    private void ResetWatchAdTimes()
    {
        // Runs every frame. During hour 12, and again during hour 0, the ad counters reset once,
        // guarded by IsJudgeTwelve and IsJudgeZero.
        DateTime now = DateTime.Now;
        if (now.Hour == 12)
        {
            if (GameRecord.User.IsJudgeTwelve)
                return;
            GameRecord.User.ShowTryDaoju = 0;
            GameRecord.User.ShowFreeStaminAdCount = 0;
            GameRecord.User.IsJudgeTwelve = true;
            TSingleton<GameRecord>.Singleton.SaveUser(true);
        }
        if (now.Hour == 0)
        {
            if (GameRecord.User.IsJudgeZero)
                return;
            GameRecord.User.ShowTryDaoju = 0;
            GameRecord.User.IsJudgeZero = true;
            TSingleton<GameRecord>.Singleton.SaveUser(true);
        }
    }

    void HotDogGoldBtn()
    {
        // Creates a gold-click prefab under a scene object found by path. Its world position is
        // set before parenting, and SetParent keeps world position by default, so the position
        // holds.
        Transform parent = GameObject.Find("Enviorments/HotDogs_restautant/HotDogs_Cart").transform;

        GameObject goldClick = TSingleton<RPrefab>.Singleton.Instantiate("Prefabs/Models", "HotDogGoldClick", null);
        goldClick.transform.GetComponent<Animator>().SetInteger("state", 1);
        goldClick.GetComponent<Transform>().position = new Vector3(-38.91f, 5.59f, 1.39f);
        goldClick.transform.SetParent(parent);
        hasHotDogBtn = true;
    }

    void SimpleKitchenGoldBtn()
    {

        Transform parent = GameObject.Find("Enviorments/2D/Simple restaurant OLD").transform;

        GameObject goldClick = TSingleton<RPrefab>.Singleton.Instantiate("Prefabs/Models", "SimpleGoldClick", null);
        goldClick.transform.GetComponent<Animator>().SetInteger("state", 1);
        goldClick.GetComponent<Transform>().position = new Vector3(-12.2f, 2.56f, 11.74f);
        goldClick.transform.SetParent(parent);
        hasSimpleBtn = true;
        Debug.Log("something got here: " + hasSimpleBtn);
    }

    void FrechKitchenGoldBtn()
    {

        Transform parent = GameObject.Find("Enviorments/2D/French restautant/French_Bar").transform;

        GameObject goldClick = TSingleton<RPrefab>.Singleton.Instantiate("Prefabs/Models", "FrechGoldClick", null);
        goldClick.transform.GetComponent<Animator>().SetInteger("state", 1);
        goldClick.GetComponent<Transform>().position = new Vector3(24.54f, 2.95f, 7.76f);
        goldClick.transform.SetParent(parent);
        hasFrenchBtn = true;
    }

    protected override void OnHide()
    {
        base.OnHide();
        // Acts on the choice code set before Close; only one branch can match.
        if (_chooseCount == 1)
        {
            UIManager.instance.ShowWindow("Shop", new object[] { 1, false, 0 }, UILayer.Popup, null, true);
        }

        if (_chooseCount == 2)
        {
            UIManager.instance.ShowWindow("GourmetMachine", new object[] { false });
        }
        if (_chooseCount == 3)
        {
            UIManager.instance.ShowWindow("GourmetMachine", new object[] { true });
        }
        if (_chooseCount == 4)
        {
            UIManager.instance.ShowWindow("GameSetting", new object[0]);
        }
        if (_chooseCount == 5)
        {
            // An interstitial may show before the start-game window opens. If the food festival is
            // running, the level start is marked to show the food gift.
            InsertAd();
            UIHelper.OpenStartGameWnd(ACTIVITY_TYPE.GOURMET);
            if (PlayerData.instance.IsFoodActiveOpen)
            {
                TSingleton<ItemManager>.Singleton.isShowFoodGift = true;
            }
        }
        if (_chooseCount == 6)
        {
            UIManager.instance.ShowWindow("Profits", new object[0]);
        }
    }
    protected override void OnBeforeHide()
    {
        // Both badges are hidden on every hide; ShowEffect and OnShow restore them from their
        // flags.
        DramaRed.SetActive(false);
        profitsRed.gameObject.SetActive(false);
    }
    void InsertAd()
    {
        float payCount = GameRecord.User.GoldPayCount;
        DateTime now = DateTime.Now;
        // No interstitial for new players, players with 9.99 or more spent, or levels below 6, and
        // none within 2 minutes of the last one.
        if (GameRecord.User.IsNewPlayer || payCount >= 9.99f || GameRecord.User.level < 6)
        {
            Debug.Log("不弹");
            return;
        }
        if (!string.IsNullOrEmpty(GameRecord.User.PlayGameAdLastOpenTime))
        {
            DateTime trueLastTime = DateTime.Parse(GameRecord.User.PlayGameAdLastOpenTime);
            double minutesSinceLast = (now - trueLastTime).TotalMinutes;
            if ((float)minutesSinceLast < 2 && minutesSinceLast > 0)
            {
                return;
            }

        }
        // Players under 1.99 see one interstitial per login (the Login flag). Those between 1.99
        // and 9.99 see one on the first level start each day, through IsFirstDayLoginIn, and this
        // path does not record the time used for the 2-minute gap.
        if (payCount < 1.99f)   //non-payer
        {
            if (GameRecord.User.Login)   //判断是否是登录一次弹出
            {
                GameRecord.User.PlayGameAdLastOpenTime = now.ToString();
                AdManager.instance.ShowInterstitial(14, new AdShowCallback());
                Debug.LogFormat("dorbezo{0}", "弹出");
                GameRecord.User.Login = false;
                TSingleton<GameRecord>.Singleton.SaveUser(true);
            }
        }
        else if (payCount < 9.99f && payCount >= 1.99f && GameRecord.User.IsFirstDayLoginIn)   //small payer
        {
            AdManager.instance.ShowInterstitial(14, new AdShowCallback());
            Debug.LogFormat("dorbezo{0}", "每天首次登录弹出");
            GameRecord.User.IsFirstDayLoginIn = false;
            TSingleton<GameRecord>.Singleton.SaveUser(true);
        }
    }


    void Timespeed()
    {

        // Counts down to myTime. With hours left it shows H : M : S at font 40, otherwise M : S at
        // 58. Only the Hours part is used, so whole days are left off.
        TimeSpan remaining = DateTime.Parse(GameRecord.User.myTime) - DateTime.Now;
        if (remaining.TotalSeconds >= 0)
        {
            if (remaining.Hours > 0)
            {
                textStaminaStatus.text = remaining.Hours.ToString().PadLeft(2, '0') + " : " + remaining.Minutes.ToString().PadLeft(2, '0') + " : " + remaining.Seconds.ToString().PadLeft(2, '0');
                textStaminaStatus.fontSize = 40;
            }
            else
            {
                textStaminaStatus.text = remaining.Minutes.ToString().PadLeft(2, '0') + " : " + remaining.Seconds.ToString().PadLeft(2, '0');
                textStaminaStatus.fontSize = 58;
            }



            WuxianImage.gameObject.SetActive(true);
            PhysicaCount.gameObject.SetActive(false);
        }
        else
        {
            // When the time runs out, the normal stamina count returns, the infinite flag is
            // cleared, and CheckStamina restarts regeneration.
            WuxianImage.gameObject.SetActive(false);
            PhysicaCount.gameObject.SetActive(true);
            GameRecord.User.staminaIsInfinite = 0;
            CheckStamina();
            TSingleton<GameRecord>.Singleton.SaveUser(true);
        }

    }

    /// <summary>
    /// 计算离线收益
    /// </summary>
    public void CheckPlot()
    {
        // Each restaurant's profit starts once progressPlot reaches its node in rows 1–3. Its
        // random award range comes from rows 4–6. The total adds up the unlocked restaurants'
        // amounts, and profitsId becomes the highest one reached.
        ProfitManager.instance.profitsCount = 0;
        ProfitManager.instance.profitsId = 0;

        if (GameRecord.User.progressPlot >= TSingleton<TableDB>.Singleton.RestaurantProfitTable[1].m_PlotNode)
        {
            TableRestaurantProfit tab = TSingleton<TableDB>.Singleton.RestaurantProfitTable[4];

            ProfitManager.instance.HotDogsProfitsCount = UnityEngine.Random.Range(tab.m_GoldAward[0], tab.m_GoldAward[tab.m_GoldAward.Length - 1]);
            ProfitManager.instance.profitsCount = ProfitManager.instance.HotDogsProfitsCount;
            ProfitManager.instance.profitsId = 1;
        }
        if (GameRecord.User.progressPlot >= TSingleton<TableDB>.Singleton.RestaurantProfitTable[2].m_PlotNode)
        {
            TableRestaurantProfit tab = TSingleton<TableDB>.Singleton.RestaurantProfitTable[5];
            ProfitManager.instance.SimpleRestuarantProfitsCount = UnityEngine.Random.Range(tab.m_GoldAward[0], tab.m_GoldAward[tab.m_GoldAward.Length - 1]);
            ProfitManager.instance.profitsCount = ProfitManager.instance.HotDogsProfitsCount + ProfitManager.instance.SimpleRestuarantProfitsCount;
            ProfitManager.instance.profitsId = 2;
        }
        if (GameRecord.User.progressPlot >= TSingleton<TableDB>.Singleton.RestaurantProfitTable[3].m_PlotNode)
        {
            TableRestaurantProfit tab = TSingleton<TableDB>.Singleton.RestaurantProfitTable[6];
            ProfitManager.instance.FrenchProfitsCount = UnityEngine.Random.Range(tab.m_GoldAward[0], tab.m_GoldAward[tab.m_GoldAward.Length - 1]);
            ProfitManager.instance.profitsCount = ProfitManager.instance.HotDogsProfitsCount + ProfitManager.instance.SimpleRestuarantProfitsCount + ProfitManager.instance.FrenchProfitsCount;
            ProfitManager.instance.profitsId = 3;
        }
    }

    IEnumerator waitForMac()
    {
        // Waits 0.7 s, then closes with code 3, so OnHide opens the gourmet machine with true.
        yield return new WaitForSeconds(0.7f);
        _chooseCount = 3;
        Close();
    }

    public void HideAinmation()
    {
        // Animator states used on this panel: 3 hides, 5 hides everything, 2 shows and 4 shows
        // everything.
        GetComponent<Animator>().SetInteger("state", 3);
    }

    public void HideAllAnimation()
    {
        GetComponent<Animator>().SetInteger("state", 5);
    }

    public void ShowAnimation()
    {
        GetComponent<Animator>().SetInteger("state", 2);
    }

    public void ShowAllAnimation()
    {
        GetComponent<Animator>().SetInteger("state", 4);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Unsubscribes the four message handlers and drops the static instance so later messages
        // and calls do not reach this destroyed panel.
        _goldChangeEvent.Dispose();
        _levelChangeEvent.Dispose();
        _apChangeEvent.Dispose();
        _staminaChangeEvent.Dispose();
        instance = null;
        XinImage = null;
        for (int i = 0; i < startSpirte.Length; i++)
        {
            startSpirte[i] = null;
        }

        StartImage = null;
    }


}
