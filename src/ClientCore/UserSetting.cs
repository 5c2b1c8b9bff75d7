/*
 * Holds a player's saved progress and settings in one serializable record and exposes each value
 * through a property. Saving and loading go through Format and Parse. Format turns the record into
 * JSON with Unity's JsonUtility. Parse replaces the record from that JSON, or falls back to Clear
 * when the text is empty or yields no record. Most properties read and write the record directly.
 * A few do more: they store numbers as StringUtils-encoded strings, clamp booster counts at zero,
 * convert positions to and from "x|y|z" text, or publish a Messenger event only when the value
 * really changes. Clear resets part of the record in place, taking the starting stamina from the
 * game config table when that table has a default row.
 */
using System;
using System.Collections.Generic;
using SharpCore.Messaging;
using UnityEngine;

namespace ClientCore
{
    /// <summary>
    /// Wraps a single UserData instance, and every property reads or writes that instance at the
    /// moment it is called. When Parse swaps the instance, all properties follow it at once.
    /// Nothing in this class calls Format, so a change lives only in memory until Format is called
    /// and its text is stored.
    /// </summary>
    public class UserSetting : ISettingInterface
    {
        /// <summary>
        /// The saved record itself. JsonUtility writes and reads its public fields by field name,
        /// so each value's JSON key is the field's name, not the name of the UserSetting property
        /// that wraps it. Renaming a field here means JSON saved under the old name no longer fills
        /// it, while renaming a wrapper property has no effect on saved data. Some initializers
        /// differ from what Clear writes, and fields Clear leaves alone keep their initializers on
        /// a new record.
        /// </summary>
        [Serializable]
        public class UserData
        {
            /// <summary>
            /// The propsHaveBuy property hands out this same List object, so IDs added through it
            /// land here directly. Clear swaps in a new empty list, so a reference taken before a
            /// reset stops tracking the record.
            /// </summary>
            public List<int> propsHaveBuy = new List<int>();

            /// <summary>
            /// The currency and energy fields below are text because their properties store numbers
            /// encoded with StringUtils.IntToBase64String. The literal "0" initializers are
            /// replaced with encoded values when the constructor runs Clear. diamond has no wrapper
            /// property in this class and is written only by Clear.
            /// </summary>
            public string diamond = "0";
            public int level = 1;
            public string silver = "0";
            public string stamina = "0";
            public string linePower = "0";
            /// <summary>
            /// Clear sets this from the SystemTime singleton's ServerTime, so it starts at the
            /// moment the record is built. Its units are whatever ServerTime reports.
            /// </summary>
            public long staminaLastTime;
            public string unlimitedStamina = "0";
            public int staminaIsInfinite; //是否无限体力
            /// <summary>
            /// Booster counts. The UserSetting properties clamp them at zero on read and write, but
            /// Clear writes the fields directly. Clear resets only the first four, leaving
            /// itemSwitchCount and itemBigHammerCount unchanged.
            /// </summary>
            public int itemZhaDanCount;
            public int itemZhaYaoCount;
            public int itemCaihongCount;
            public int itemChuiziCount;
            public int itemSwitchCount;//切换
            public int itemBigHammerCount;//大锤
            public int progressPlot;
            public int ExtraprogressPlot;
            /// <summary>
            /// These lists start empty. Clear replaces currentPoint and finishPoint with new lists
            /// but does not touch currentPointextra or finishextraPoint.
            /// </summary>
            public List<int> currentPoint = new List<int>();
            public List<int> currentPointextra = new List<int>();
            public int currentProgress;
            public List<int> finishPoint = new List<int>();
            public List<int> finishextraPoint = new List<int>();
            public int OnDay = 1; //玩家签到到第几天
            public List<int> DailyLoginData = new List<int>();
            public int stuckCount; //玩家卡关次数
            /// <summary>
            /// Each string initialized with DateTime.Now.ToString() holds the construction moment,
            /// formatted in the device's current culture. For myTime that text is overwritten with
            /// an empty string by the constructor's Clear call.
            /// </summary>
            public string myTime = DateTime.Now.ToString();
            public int ThroughCount; //本局使用的道具
            public int FoodOverLevel; //吃完食物后退出游戏用于存储剩余的关卡
            public string foodTime = DateTime.Now.ToString();
            public List<int> LargeMapData = new List<int>();
            public List<int> NormalLargeMapData = new List<int>(); //玩家购买了哪几周的题
            public List<int> HaveBuyID = new List<int>(); //记录玩家购买了哪些商品
            public int lastFestivalOpenWeek; //存储节日上次开放的周数
            public bool isFoodOpen;
            public List<int> CloudOfLargeMapDate = new List<int>();
            public List<int> UnlockFoods = new List<int>();
            public int purchaseCount;
            public int buyHeartCount; //玩家购买影响来增加体力的个数
            public int lastDay; //上次购买的日期
            public List<string> fBRequestId = new List<string>(); //收到的邀请的ID
            public List<string> fBSendId = new List<string>(); //发送邀请的ID
            public List<string> fbGetId = new List<string>(); //可以领取的ID
            public int DailyUpdate;
            /// <summary>
            /// Starts at -2 on a new record, and Clear leaves it unchanged.
            /// </summary>
            public int GuideID = -2; //已经触发过的指引
            public int IsFinishGuide;
            public int PlayerAbility;
            public int ContinuousPassLevels;
            public int ContinuousFailLevels;
            /// <summary>
            /// Stored as "x|y|z" text with '|' separators and invariant-culture numbers. This is
            /// the layout FormatVector writes and ParseVector reads.
            /// </summary>
            public string mariaPosition = "-14.39|0|9.65"; //玛丽亚的位置
            /// <summary>
            /// Has no initializer, so it is null on a new record. The mariaPositiontemp property
            /// reads null as Vector3.zero.
            /// </summary>
            public string mariaPositiontemp;
            /// <summary>
            /// Uses the same "x|y|z" layout as mariaPosition, but its property passes the text
            /// through without parsing it.
            /// </summary>
            public string mariaRotation = "0|225|0"; //玛丽亚的旋转值
            public int mariaState; //玛丽亚的状态 0为全未开启  1为开启到密室  2为开启到厨房
            public int IsFinishDrama;
            public int IntFinishDrama;
            public string playerName = string.Empty;
            public bool IsDay;
            public string DogName = "Malamute";
            public int mariaInResNow = 1;
            public int BrunoInstrumentType = 169;
            public bool IsFirstTime = true;


            public int NewLuckly;
            public int NewFirstLuckly;

            public int NewDailyLogin;
            /// <summary>
            /// LastDayTime and the other DateTime.Now strings in this record are fixed when the
            /// UserData is constructed. Clear does not refresh them, so a reset keeps the earlier
            /// text.
            /// </summary>
            public string LastDayTime = DateTime.Now.ToString();
            public bool IsGetReward;

            public int NewFoodActive;
            public bool IsFoodActiveOpen;
            public bool IsFirstFood = true;
            public string FoodActivityTime = DateTime.Now.ToString();
            public float FoodProgress;

            public float FoodLastProgress;

            public bool IsJuiceActiveOpen;
            public string LastJuiceTime = DateTime.Now.ToString();
            public string JusicCheckTime = DateTime.Now.ToString();

            public int JuiceHasCollect;


            public bool ActivityRed;
            public string ShowActivity = string.Empty;

            public bool LoadTest;
            public int LoadTestLevel;
            public bool IsMusicOpen = true;


            public bool isSoundOpen = true;


            public bool IsFirstGiftBox;
            public bool IsSecondGiftBox;
            public bool IsThirdGiftBox;
            public bool IsShowGiftBox;

            public int IntFirstGiftBox;
            public int IntSecondGiftBox;
            public int IntThirdGiftBox;


            public bool IsRateUs;
            public bool IsHaveRate;
            public int IntRateUs;
            public int LastCancelRateDay;

            public int IntWatchVideo;
            public int WatchVideoCount;
            public string WatchVideoTime = DateTime.Now.ToString();
            public bool IsWatchVideo;
            public float GoldPayCount;

            public int ActivePlayerDay;
            /// <summary>
            /// Time strings without an initializer, such as this one, start as null on a new
            /// record. The ones seeded with DateTime.Now start with text instead.
            /// </summary>
            public string LastInsertTime;
            public string playGameAdLastOpenTime;
            public bool IsNewPlayer;

            public int IntUpdateProfits;
            public bool IsFirstProfits = true;
            public int IntProfitsCount;
            public bool IsProfitsTime;
            public string SpecialParkTime = DateTime.Now.ToString();
            public bool IsOpenSpecialPark;
            public bool IsShowSpecial;
            public int IntDoubleCount;
            public bool IsFirstTimeOpen = true;
            public bool IsFirstLoginFB = true;

            /// <summary>
            /// These six guide flags start true and Clear leaves them alone, so they stay true
            /// until a property sets them.
            /// </summary>
            public bool IsZDItmesGuide = true;
            public bool HasZDItemsGuide = true;
            public bool IsChItmesGuide = true;
            public bool HasChItemsGuide = true;
            public bool IsZYItmesGuide = true;
            public bool HasZYItemsGuide = true;

            public string MachineCoolingTime = DateTime.Now.ToString();
            public bool IsOpenMachine;
            public bool IsFirstOpenMachine = true;
            public int IntOpenMachineCount;
            public string MachineOpenTime = DateTime.Now.ToString();

            public List<int> BuyGiftInShop = new List<int>();
            public List<int> BuyGoldInShop = new List<int>();
            public bool IsOpenShop;
            public int IntOpenShopTime;

            public string GoldGiftTime = DateTime.Now.ToString();
            public bool IsOpenGoldGift;
            public bool IsFirstProfitsGuide = true;

            public bool IsDayShowSpecialGift;
            public bool IsDayShowGoldGift;

            public List<int> HolidayGift = new List<int>();
            public bool IsHolidayGiftOpen;
            public string HolidayGiftTime = DateTime.Now.ToString();
            public int IntHolidayGiftCount;
            public string HolidayOpenTime;
            public bool IsInitShowHoliday;
            public string HolidayGiftEndTime;

            public bool IsOpenBeginnerGift;
            public string BeginnerGiftOpenTime;
            public string BeginnerGiftEndTime;
            public bool BuyBeginnerGift;
            public bool IsFirstOpenBeginnerGift = true;
            public string BeginnerGiftCountDownTime = DateTime.Now.ToString();

            public bool IsOpenPiggyGiftSecond; //在第14步出现的进度条
            public bool OpenPiggyGift; //开启猪猪钱罐
            public string LastPiggyGiftOpenTime;
            public int PiggyGoldNum;
            public bool IsTriggerThree;
            public bool IsTriggerSix;
            public string PiggyGiftOpenTime;
            public string PiggtGiftEndTime;
            public bool IsDemoMode;

            public int ShowlevelAdCount;
            public bool InsertAd;
            public int ShowRandomAdCount;
            public int ShowAddStepAdCount;
            public int ShowTryDaoju;
            public int ShowFreeStaminAdCount;
            public bool IsShowFreeStaminAd = true;
            public bool IsShowDoubleBonous = true;

            public bool OpenModifyRatio;

            public bool IsJudgeTwelve;
            public bool IsJudgeZero;
            public int ShowDoubleBonousCount;

            public int PreviousMoney;
            public int ContinusFailForOpenPiggy;
            public bool IsFirstOpenPiggy;
            public bool BuyFiveSteps;
            public int previousLevel;

            public int RetryCount;

            public bool LoadAd;
            public string LastAdTime;

            public int DiminiRank;

            public bool IsVictory;
            
            public bool IsFirstDayLoginIn;

            public bool IsFollowToFb;

            public bool IsOpenFaceBook = true;

            public int IntFirstLuck;
            public int IntSecondLuck;
            public bool IsFirstLuck;
            public bool IsSecndLuck;
            public bool IsShowLuck;
            
            public bool Login;
            
            public bool IsOpenStartProp;
            public bool IsGetStartProp;

            /// <summary>
            /// Neither Clear nor Parse's fallback touches this. It holds 0 on a new record,
            /// otherwise whatever the last loaded JSON or setter put in it.
            /// </summary>
            public int versionCode;

            public int UpdateGoldGift;
            public int UpdateSpecialPark;
            public string GoldGiftOpenTime = DateTime.Now.ToString();
            public bool IsFirstGoldGift = true;
            public string GiftIsOpenTime;
            public int GoldGiftPriceCount;
            public int SpecialParkPriceCount;
            public int HolidayPriceCount;
            public bool IsFinishLevelTwoGuide;
            public bool IsFinishLevelThreeGuide;
            public bool IsFinishLevelFourGuide;
            public bool IsFinishLevelFiveGuide;
            public bool IsShowSecondHoliday;
            public int totalFailedCount;
            public bool hasShowBuyStepsOff;

            public int leftAllTargetNum = 5;//关卡剩余靶子数量为5个的时候，出现跳关一步的按钮

            /// <summary>
            /// Runs Clear(5) after the field initializers, so a new record starts with 5 stamina,
            /// encoded zero currencies and a server-time stamp. Because Clear calls the SystemTime
            /// singleton, that singleton must be usable whenever a UserData is created, including
            /// when UserSetting itself is constructed.
            /// </summary>
            public UserData()
            {
                Clear(5);
            }

            /// <summary>
            /// Resets the record in place rather than creating a new one. It writes the starting
            /// stamina and the zero currencies as encoded strings, restores level 1 and day 1, and
            /// replaces the listed lists with new empty ones. Fields not named here keep their
            /// current values, so resetting a loaded record leaves them as loaded. This includes
            /// the extra-point lists, the last two booster counts and every flag and timer further
            /// down. Because it writes fields directly, no Messenger events or StatManager calls
            /// fire.
            /// </summary>
            public void Clear(int stamina)
            {
                // Encoded so the save text never holds the plain number; the stamina property
                // decodes it with Base64StringToInt. Example: Clear(5) stores
                // IntToBase64String(5), and reading stamina afterwards yields 5.
                this.stamina = StringUtils.IntToBase64String(stamina);
                unlimitedStamina = StringUtils.IntToBase64String(0);
                // Stamps staminaLastTime with SystemTime's server time, not the device clock that
                // the DateTime.Now text fields use.
                staminaLastTime = TSingleton<SystemTime>.Singleton.ServerTime;
                level = 1;
                diamond = StringUtils.IntToBase64String(0);
                silver = StringUtils.IntToBase64String(0);
                linePower = StringUtils.IntToBase64String(0);
                propsHaveBuy = new List<int>();
                staminaIsInfinite = 0;
                itemZhaDanCount = 0;
                itemZhaYaoCount = 0;
                itemCaihongCount = 0;
                itemChuiziCount = 0;
                progressPlot = 0;
                currentPoint = new List<int>();
                finishPoint = new List<int>();
                currentProgress = 0;
                OnDay = 1;
                DailyLoginData = new List<int>();
                stuckCount = 0;
                // Because the constructor runs Clear, every new record ends up with an empty
                // myTime, even though the field initializer writes the current time.
                myTime = string.Empty;
                ThroughCount = 0;
                FoodOverLevel = 0;
                foodTime = DateTime.Now.ToString();
                LargeMapData = new List<int>();
                HaveBuyID = new List<int>();
                fBRequestId = new List<string>();
                fBSendId = new List<string>();
                DailyUpdate = 0;
            }
        }

        /// <summary>
        /// Parse replaces this object wholesale when it loads successfully, while Clear resets it
        /// in place. Code that kept a reference to the old record, or to one of its lists, still
        /// holds the stale object after a successful Parse.
        /// </summary>
        public UserData userData = new UserData();


        /// <summary>
        /// Leaves userData as its field initializer built it, and that initializer already ran
        /// UserData's own Clear(5). The config-based starting stamina applies only once Clear is
        /// called, or Parse is given empty or unreadable text.
        /// </summary>
        public UserSetting()
        {
        }

        /// <summary>
        /// Chooses the starting stamina, then resets the existing record with it. The value comes
        /// from m_InitStamina on the default game config row when the table has that row, and is 5
        /// otherwise. Example: with a default row whose m_InitStamina is 30, stamina reads 30 after
        /// the call; with no such row it reads 5.
        /// </summary>
        public void Clear()
        {
            // Checks ContainsRow first so Clear never indexes a missing row, which lets it run
            // even when the config table lacks its default entry.
            if (TSingleton<TableDB>.Singleton.GameCofnigTable.ContainsRow(TableGameConfig.GAME_CONFIG_DEFAULT_ID))
            {
                userData.Clear(TSingleton<TableDB>.Singleton.GameCofnigTable[TableGameConfig.GAME_CONFIG_DEFAULT_ID].m_InitStamina);
            }
            else
                userData.Clear(5);
        }

        /// <summary>
        /// Serializes only the record's public fields. The encoded strings are written exactly as
        /// stored, and values computed by properties, such as the decoded stamina, are not written
        /// separately. Passing this text back to Parse restores the same field values.
        /// </summary>
        public string Format()
        {
            return JsonUtility.ToJson(userData);
        }

        /// <summary>
        /// A null or empty string is treated as a new player and resets to defaults instead of
        /// parsing; so is text that gives no record, after logging an error.
        /// </summary>
        public void Parse(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                Clear();
            }
            else
            {
                // JsonUtility fills the new record's fields from JSON keys that match field names.
                // Keys with no matching field are ignored.
                var data = JsonUtility.FromJson<UserData>(s);
                // Only a successful parse replaces userData. When no record comes back, the
                // current object is reset in place and stays in use.
                if (data == null)
                {
                    ToolsFunctions.LogError("load user data error!");
                    Clear();
                }
                else
                    userData = data;
            }
        }

        /// <summary>
        /// List properties hand out the record's own list, so Add or Remove on the returned list
        /// changes the saved data without calling the setter. The setter swaps the whole list
        /// reference.
        /// </summary>
        public List<int> propsHaveBuy
        {
            get { return userData.propsHaveBuy; }

            set { userData.propsHaveBuy = value; }
        }

        public int versionCode
        {
            get { return userData.versionCode; }

            set { userData.versionCode = value; }
        }

        /// <summary>
        /// Clear empties currentPoint and finishPoint.
        /// </summary>
        public List<int> currentPoint
        {
            set { userData.currentPoint = value; }
            get { return userData.currentPoint; }
        }

        /// <summary>
        /// Maps to the field currentPointextra, which is the key in the saved JSON. Clear does not
        /// empty it, and the same holds for finishExtraPoint below.
        /// </summary>
        public List<int> currentPointExtra
        {
            set { userData.currentPointextra = value; }
            get { return userData.currentPointextra; }
        }


        public List<int> finishPoint
        {
            set { userData.finishPoint = value; }
            get { return userData.finishPoint; }
        }

        public List<int> finishExtraPoint
        {
            set { userData.finishextraPoint = value; }
            get { return userData.finishextraPoint; }
        }

        public int stuckCount
        {
            set { userData.stuckCount = value; }
            get { return userData.stuckCount; }
        }

        public int purchaseCount
        {
            get { return userData.purchaseCount; }
            set { userData.purchaseCount = value; }
        }


        /// <summary>
        /// The setter writes the new value first, then compares it with the old one, so StatManager
        /// and "ChangeLevel" subscribers both see the updated level. Example: going from 3 to 4
        /// calls SetUserLevel(4) and then publishes; setting 4 again does nothing. Clear and Parse
        /// change userData.level directly and trigger neither.
        /// </summary>
        public int level
        {
            get { return userData.level; }
            set
            {
                // Reads through the getter before overwriting, so oldValue is the level that was
                // stored.
                var oldValue = level;
                userData.level = value;
                if (oldValue != level)
                {
                    // StatManager.instance is called before the message goes out, and it must
                    // exist whenever the level actually changes.
                    StatManager.instance.SetUserLevel(level);
                    Messenger.Default.Publish("ChangeLevel", this);
                }
            }
        }


        public int progressPlot
        {
            get { return userData.progressPlot; }
            set { userData.progressPlot = value; }
        }

        public int currentProgress
        {
            set { userData.currentProgress = value; }
            get { return userData.currentProgress; }
        }

        public int ExtraprogressPlot
        {
            set { userData.ExtraprogressPlot = value; }
            get { return userData.ExtraprogressPlot; }
        }

        /// <summary>
        /// Decodes the stored text on every read. The setter compares against the decoded current
        /// value, and only encodes, stores and publishes "ChangeGold" when the number differs, so
        /// setting the same amount raises no event. The published payload is this UserSetting, so
        /// subscribers read the new amount back through the property.
        /// </summary>
        public int silver
        {
            get { return StringUtils.Base64StringToInt(userData.silver); }
            set
            {
                if (value != silver)
                {
                    userData.silver = StringUtils.IntToBase64String(value);
                    Messenger.Default.Publish("ChangeGold", this);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as silver but publishes "ChangeAP". Example: going from 0 to 3
        /// stores IntToBase64String(3) and publishes once; setting 3 a second time does nothing.
        /// </summary>
        public int linePower
        {
            get { return StringUtils.Base64StringToInt(userData.linePower); }
            set
            {
                if (value != linePower)
                {
                    userData.linePower = StringUtils.IntToBase64String(value);
                    Messenger.Default.Publish("ChangeAP", this);
                }
            }
        }

        /// <summary>
        /// Stamina is stored encoded. The setter publishes "ChangeStamina" after storing a different
        /// value, so subscribers read the new amount.
        /// </summary>
        public int stamina
        {
            // Decoding happens on each read, so the setter's comparison costs one decode. Clear
            // and Parse change the text directly and raise no ChangeStamina event.
            get { return StringUtils.Base64StringToInt(userData.stamina); }
            set
            {
                if (value != stamina)
                {
                    userData.stamina = StringUtils.IntToBase64String(value);
                    Messenger.Default.Publish("ChangeStamina", this);
                }
            }
        }

        /// <summary>
        /// Stored as a plain long, unlike the encoded stamina amount. Clear sets it from
        /// SystemTime's ServerTime.
        /// </summary>
        public long staminaLastTime
        {
            get { return userData.staminaLastTime; }
            set { userData.staminaLastTime = value; }
        }

        /// <summary>
        /// Encoded like stamina, but the setter stores every value without comparing and never
        /// publishes, so no subscriber hears about a change.
        /// </summary>
        public int unlimitedStamina
        {
            get { return StringUtils.Base64StringToInt(userData.unlimitedStamina); }
            set { userData.unlimitedStamina = StringUtils.IntToBase64String(value); }
        }

        /// <summary>
        /// A plain int, separate from the encoded unlimitedStamina. Clear sets it to 0.
        /// </summary>
        public int staminaIsInfinite
        {
            set { userData.staminaIsInfinite = value; }
            get { return userData.staminaIsInfinite; }
        }

        /// <summary>
        /// The getter rewrites a stored negative count to 0 before returning, so readers never see
        /// a negative booster count. The setter stores a negative count as 0.
        /// </summary>
        public int itemZhaDanCount
        {
            get
            {
                if (userData.itemZhaDanCount < 0)
                {
                    // Because of this write-back, the next Format saves 0 instead of the negative
                    // number that was loaded from JSON.
                    userData.itemZhaDanCount = 0;
                }

                return userData.itemZhaDanCount;
            }
            set
            {
                if (value < 0)
                {
                    userData.itemZhaDanCount = 0;
                }
                else
                    userData.itemZhaDanCount = value;
            }
        }

        /// <summary>
        /// Uses the same zero clamp as itemZhaDanCount. Example: a loaded value of -2 reads as 0
        /// and is stored back as 0; setting -1 stores 0; setting 3 stores 3.
        /// </summary>
        public int itemZhaYaoCount
        {
            get
            {
                if (userData.itemZhaYaoCount < 0)
                {
                    userData.itemZhaYaoCount = 0;
                }

                return userData.itemZhaYaoCount;
            }
            set
            {
                if (value < 0)
                {
                    userData.itemZhaYaoCount = 0;
                }
                else
                    userData.itemZhaYaoCount = value;
            }
        }

        public int itemCaihongCount
        {
            get
            {
                if (userData.itemCaihongCount < 0)
                {
                    userData.itemCaihongCount = 0;
                }

                return userData.itemCaihongCount;
            }
            set
            {
                if (value < 0)
                {
                    userData.itemCaihongCount = 0;
                }
                else
                    userData.itemCaihongCount = value;
            }
        }

        /// <summary>
        /// Clear resets this count to 0 directly; the clamping exists only in these accessors.
        /// </summary>
        public int itemChuiziCount
        {
            get
            {
                if (userData.itemChuiziCount < 0)
                {
                    userData.itemChuiziCount = 0;
                }

                return userData.itemChuiziCount;
            }
            set
            {
                if (value < 0)
                {
                    userData.itemChuiziCount = 0;
                }
                else
                    userData.itemChuiziCount = value;
            }
        }

        /// <summary>
        /// Clear does not reset this count or itemBigHammerCount, so both carry over through a
        /// reset from a loaded record. They still clamp at zero when read or written.
        /// </summary>
        public int itemSwitchCount
        {
            get
            {
                if (userData.itemSwitchCount < 0)
                {
                    userData.itemSwitchCount = 0;
                }

                return userData.itemSwitchCount;
            }
            set
            {
                if (value < 0)
                {
                    userData.itemSwitchCount = 0;
                }
                else
                    userData.itemSwitchCount = value;
            }
        }

        /// <summary>
        /// Clamped like the other boosters, and 0 on a new record.
        /// </summary>
        public int itemBigHammerCount
        {
            get
            {
                if (userData.itemBigHammerCount < 0)
                {
                    userData.itemBigHammerCount = 0;
                }

                return userData.itemBigHammerCount;
            }
            set
            {
                if (value < 0)
                {
                    userData.itemBigHammerCount = 0;
                }
                else
                    userData.itemBigHammerCount = value;
            }
        }

        /// <summary>
        /// Starts at 1, and Clear sets it back to 1 rather than 0.
        /// </summary>
        public int OnDay
        {
            get { return userData.OnDay; }
            set { userData.OnDay = value; }
        }

        /// <summary>
        /// Clear swaps in a new empty list, so a list fetched before a reset no longer belongs to
        /// the record.
        /// </summary>
        public List<int> DailyLoginData

        {
            get { return userData.DailyLoginData; }
            set { userData.DailyLoginData = value; }
        }

        /// <summary>
        /// Returned as plain text with no parsing. A new or reset record holds the empty string.
        /// </summary>
        public string myTime
        {
            set { userData.myTime = value; }
            get { return userData.myTime; }
        }

        public int ThroughCount
        {
            set { userData.ThroughCount = value; }
            get { return userData.ThroughCount; }
        }

        public int FoodOverLevel
        {
            set { userData.FoodOverLevel = value; }
            get { return userData.FoodOverLevel; }
        }

        /// <summary>
        /// Clear rewrites this with DateTime.Now text, so after a reset it shows the moment of the
        /// reset.
        /// </summary>
        public string foodTime
        {
            set { userData.foodTime = value; }
            get { return userData.foodTime; }
        }

        /// <summary>
        /// Maps to the field lastFestivalOpenWeek, which is the saved JSON key. It is a plain int
        /// starting at 0.
        /// </summary>
        public int LastFestivalOpenWeek
        {
            get { return userData.lastFestivalOpenWeek; }
            set { userData.lastFestivalOpenWeek = value; }
        }


        /// <summary>
        /// Clear empties LargeMapData but leaves NormalLargeMapData, UnlockFoods and
        /// CloudOfLargeMapData unchanged.
        /// </summary>
        public List<int> LargeMapData
        {
            get { return userData.LargeMapData; }
            set { userData.LargeMapData = value; }
        }

        public List<int> NormalLargeMapData
        {
            get { return userData.NormalLargeMapData; }
            set { userData.NormalLargeMapData = value; }
        }

        public List<int> UnlockFoods
        {
            get { return userData.UnlockFoods; }
            set { userData.UnlockFoods = value; }
        }

        /// <summary>
        /// Maps to the field CloudOfLargeMapDate; that spelling is the JSON key and has to stay for
        /// existing saves to load into it.
        /// </summary>
        public List<int> CloudOfLargeMapData
        {
            get { return userData.CloudOfLargeMapDate; }
            set { userData.CloudOfLargeMapDate = value; }
        }


        /// <summary>
        /// Clear empties this list along with the request and send ID lists.
        /// </summary>
        public List<int> HaveBuyID
        {
            get { return userData.HaveBuyID; }
            set { userData.HaveBuyID = value; }
        }

        public int buyHeartCount
        {
            get { return userData.buyHeartCount; }
            set { userData.buyHeartCount = value; }
        }

        public int lastDay
        {
            set { userData.lastDay = value; }
            get { return userData.lastDay; }
        }

        /// <summary>
        /// The three ID lists map to fBRequestId, fBSendId and fbGetId. Clear empties the first two
        /// but leaves fbGetId.
        /// </summary>
        public List<string> FBRequestId
        {
            get { return userData.fBRequestId; }
            set { userData.fBRequestId = value; }
        }

        public List<string> FBSendId
        {
            get { return userData.fBSendId; }
            set { userData.fBSendId = value; }
        }

        public List<string> FBGetId
        {
            set { userData.fbGetId = value; }
            get { return userData.fbGetId; }
        }

        /// <summary>
        /// Reset to 0 by Clear.
        /// </summary>
        public int DailyUpdate
        {
            get { return userData.DailyUpdate; }
            set { userData.DailyUpdate = value; }
        }

        /// <summary>
        /// Maps to the field GuideID, which starts at -2 on a new record and is left unchanged by
        /// Clear.
        /// </summary>
        public int GuideId
        {
            set { userData.GuideID = value; }
            get { return userData.GuideID; }
        }

        public int IsFinishGuide
        {
            set { userData.IsFinishGuide = value; }
            get { return userData.IsFinishGuide; }
        }

        public int PlayerAbility
        {
            set { userData.PlayerAbility = value; }
            get { return userData.PlayerAbility; }
        }

        public int ContinuousPassLevels
        {
            set { userData.ContinuousPassLevels = value; }
            get { return userData.ContinuousPassLevels; }
        }

        public int ContinuousFailLevels
        {
            set { userData.ContinuousFailLevels = value; }
            get { return userData.ContinuousFailLevels; }
        }

        /// <summary>Maria's saved map position (stored as "x|y|z").</summary>
        public Vector3 mariaPosition
        {
            // Formats the vector into text on set and parses it on every get, so each read builds
            // a new Vector3. Changing that vector's components does not touch the record; assign
            // the whole vector back to save it.
            set { userData.mariaPosition = FormatVector(value); }
            get { return ParseVector(userData.mariaPosition); }
        }

        /// <summary>Maria's position kept while a film moves her; zero when none is kept.</summary>
        public Vector3 mariaPositiontemp
        {
            // Assigning Vector3.zero stores "0|0|0", which reads back the same as the null
            // default. The getter therefore cannot tell a stored zero from no stored value.
            set { userData.mariaPositiontemp = FormatVector(value); }
            get { return ParseVector(userData.mariaPositiontemp); }
        }

        /// <summary>
        /// Uses the invariant culture so the decimal separator is always '.', whatever the device
        /// locale, which keeps the text readable by ParseVector. Example: (1.5, 0, -2) becomes
        /// "1.5|0|-2".
        /// </summary>
        private static string FormatVector(Vector3 v)
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}|{1}|{2}", v.x, v.y, v.z);
        }

        /// <summary>
        /// Returns Vector3.zero for null or empty text. Otherwise it splits on '|' and parses the
        /// first three parts with the invariant culture, ignoring any extra parts. Text with fewer
        /// than three parts makes the parts lookup throw IndexOutOfRangeException, and a part that
        /// is not a number makes float.Parse throw FormatException.
        /// </summary>
        private static Vector3 ParseVector(string s)
        {
            if (string.IsNullOrEmpty(s))
                return Vector3.zero;
            string[] parts = s.Split('|');
            // Each component is parsed only when at(i) is called, in x, y, z order. Example: the
            // default "-14.39|0|9.65" gives (-14.39, 0, 9.65).
            Func<int, float> at = i => float.Parse(parts[i], System.Globalization.CultureInfo.InvariantCulture);
            return new Vector3(at(0), at(1), at(2));
        }

        /// <summary>
        /// Returned as the stored text with no conversion, unlike mariaPosition; its default is
        /// "0|225|0".
        /// </summary>
        public string mariaRotation
        {
            set { userData.mariaRotation = value; }
            get { return userData.mariaRotation; }
        }

        public int mariaState
        {
            set { userData.mariaState = value; }
            get { return userData.mariaState; }
        }

        public string playerName
        {
            set { userData.playerName = value; }
            get { return userData.playerName; }
        }

        public string DogName
        {
            set { userData.DogName = value; }
            get { return userData.DogName; }
        }

        /// <summary>
        /// Maps to the field mariaInResNow, which starts at 1 on a new record.
        /// </summary>
        public int MariaInRestaurantNow
        {
            set { userData.mariaInResNow = value; }
            get { return userData.mariaInResNow; }
        }

        /// <summary>
        /// Starts at 169 on a new record, and Clear does not reset it.
        /// </summary>
        public int BrunoInstrumentType
        {
            set { userData.BrunoInstrumentType = value; }
            get { return userData.BrunoInstrumentType; }
        }

        public int IsFinishDrama
        {
            set { userData.IsFinishDrama = value; }
            get { return userData.IsFinishDrama; }
        }


        public int IntFinishDrama
        {
            set { userData.IntFinishDrama = value; }
            get { return userData.IntFinishDrama; }
        }

        public bool IsDay
        {
            set { userData.IsDay = value; }
            get { return userData.IsDay; }
        }

        /// <summary>
        /// True on a new record and untouched by Clear.
        /// </summary>
        public bool IsFirstTime
        {
            set { userData.IsFirstTime = value; }
            get { return userData.IsFirstTime; }
        }

        public int NewLuckly
        {
            get { return userData.NewLuckly; }
            set { userData.NewLuckly = value; }
        }

        public int NewFirstLuckly
        {
            get { return userData.NewFirstLuckly; }
            set { userData.NewFirstLuckly = value; }
        }
        


        public int NewDailyLogin
        {
            get { return userData.NewDailyLogin; }
            set { userData.NewDailyLogin = value; }
        }

        /// <summary>
        /// Holds the construction moment as text until a setter changes it; Clear does not refresh
        /// it.
        /// </summary>
        public string LastDayTime
        {
            get { return userData.LastDayTime; }
            set { userData.LastDayTime = value; }
        }

        public bool IsGetReward
        {
            get { return userData.IsGetReward; }
            set { userData.IsGetReward = value; }
        }


        public int NewFoodActive
        {
            get { return userData.NewFoodActive; }
            set { userData.NewFoodActive = value; }
        }

        public bool IsFoodActiveOpen
        {
            get { return userData.IsFoodActiveOpen; }
            set { userData.IsFoodActiveOpen = value; }
        }

        public bool IsFirstFood
        {
            get { return userData.IsFirstFood; }
            set { userData.IsFirstFood = value; }
        }

        public string FoodActivityTime
        {
            get { return userData.FoodActivityTime; }
            set { userData.FoodActivityTime = value; }
        }

        /// <summary>
        /// FoodProgress and FoodLastProgress are floats saved as plain JSON numbers without
        /// encoding, and both start at 0.
        /// </summary>
        public float FoodProgress
        {
            get { return userData.FoodProgress; }
            set { userData.FoodProgress = value; }
        }

        public float FoodLastProgress
        {
            get { return userData.FoodLastProgress; }
            set { userData.FoodLastProgress = value; }
        }

        //果汁活动
        
        public bool IsJuiceActiveOpen
        {
            get { return userData.IsJuiceActiveOpen; }
            set { userData.IsJuiceActiveOpen = value; }

        }

        public string LastJuiceTime
        {
            get { return userData.LastJuiceTime; }
            set { userData.LastJuiceTime = value; }
        }


        /// <summary>
        /// Maps to the field JusicCheckTime; that spelling is the JSON key.
        /// </summary>
        public string JusicCheckTime
        {
            get { return userData.JusicCheckTime; }
            set { userData.JusicCheckTime = value; }
        }
        public int JuiceHasCollect
        {
            set { userData.JuiceHasCollect = value; }
            get { return userData.JuiceHasCollect; }
        }


        public bool ActivityRed
        {
            get { return userData.ActivityRed; }
            set { userData.ActivityRed = value; }
        }


        /// <summary>
        /// Starts as empty text rather than null.
        /// </summary>
        public string ShowActivity
        {
            get { return userData.ShowActivity; }
            set { userData.ShowActivity = value; }
        }

        public bool LoadTest
        {
            get { return userData.LoadTest; }
            set { userData.LoadTest = value; }
        }

        public int LoadTestLevel
        {
            get { return userData.LoadTestLevel; }
            set { userData.LoadTestLevel = value; }
        }

        /// <summary>
        /// IsMusicOpen and isSoundOpen both default to true. Clear does not touch them, so a reset
        /// keeps the player's audio choices.
        /// </summary>
        public bool IsMusicOpen
        {
            get { return userData.IsMusicOpen; }
            set { userData.IsMusicOpen = value; }
        }

        

        public bool isSoundOpen
        {
            set { userData.isSoundOpen = value; }
            get { return userData.isSoundOpen; }
        }

        public bool IsFirstGiftBox
        {
            get { return userData.IsFirstGiftBox; }
            set { userData.IsFirstGiftBox = value; }
        }

        public bool IsSecondGiftBox
        {
            get { return userData.IsSecondGiftBox; }
            set { userData.IsSecondGiftBox = value; }
        }

        public bool IsThirdGiftBox
        {
            get { return userData.IsThirdGiftBox; }
            set { userData.IsThirdGiftBox = value; }
        }

        public bool IsShowGiftBox
        {
            set { userData.IsShowGiftBox = value; }
            get { return userData.IsShowGiftBox; }
        }


        public int IntFirstGiftBox
        {
            get { return userData.IntFirstGiftBox; }
            set { userData.IntFirstGiftBox = value; }
        }

        public int IntSecondGiftBox
        {
            get { return userData.IntSecondGiftBox; }
            set { userData.IntSecondGiftBox = value; }
        }

        public int IntThirdGiftBox
        {
            get { return userData.IntThirdGiftBox; }
            set { userData.IntThirdGiftBox = value; }
        }

        public bool IsRateUs
        {
            get { return userData.IsRateUs; }
            set { userData.IsRateUs = value; }
        }

        public bool IsHaveRate
        {
            get { return userData.IsHaveRate; }
            set { userData.IsHaveRate = value; }
        }

        public int IntRateUs
        {
            set { userData.IntRateUs = value; }
            get { return userData.IntRateUs; }
        }


        public int IntWatchVideo
        {
            get { return userData.IntWatchVideo; }
            set { userData.IntWatchVideo = value; }
        }

        public int WatchVideoCount
        {
            set { userData.WatchVideoCount = value; }
            get { return userData.WatchVideoCount; }
        }

        public string WatchVideoTime
        {
            set { userData.WatchVideoTime = value; }
            get { return userData.WatchVideoTime; }
        }


        public bool IsWatchVideo
        {
            get { return userData.IsWatchVideo; }
            set { userData.IsWatchVideo = value; }
        }

        /// <summary>
        /// A float saved as a plain JSON number, starting at 0.
        /// </summary>
        public float GoldPayCount
        {
            set { userData.GoldPayCount = value; }
            get { return userData.GoldPayCount; }
        }

        /// <summary>
        /// Maps to the field playGameAdLastOpenTime, which starts null because it has no
        /// initializer.
        /// </summary>
        public string PlayGameAdLastOpenTime
        {
            set { userData.playGameAdLastOpenTime = value; }
            get { return userData.playGameAdLastOpenTime; }
        }

        public bool IsNewPlayer
        {
            get { return userData.IsNewPlayer; }
            set { userData.IsNewPlayer = value; }
        }

        public string LastInsertTime
        {
            get { return userData.LastInsertTime; }
            set { userData.LastInsertTime = value; }
        }

        public int ActivePlayerDay
        {
            get { return userData.ActivePlayerDay; }
            set { userData.ActivePlayerDay = value; }
        }

        public bool isFoodOpen
        {
            get { return userData.isFoodOpen; }
            set { userData.isFoodOpen = value; }
        }
        
        public int IntUpdateProfits
        {
            get { return userData.IntUpdateProfits; }
            set { userData.IntUpdateProfits = value; }
        }

        public bool IsFirstProfits
        {
            get { return userData.IsFirstProfits; }
            set { userData.IsFirstProfits = value; }
        }
        
        public int IntProfitsCount
        {
            set { userData.IntProfitsCount = value; }
            get { return userData.IntProfitsCount; }
        }

        public bool IsProfitsTime
        {
            get { return userData.IsProfitsTime; }
            set { userData.IsProfitsTime = value; }
        }

        public bool IsOpenSpecialPark
        {
            get { return userData.IsOpenSpecialPark; }
            set { userData.IsOpenSpecialPark = value; }
        }

        public bool IsVictory
        {
            get { return userData.IsVictory; }
            set { userData.IsVictory = value; }
        }

        public string SpecialParkTime
        {
            get { return userData.SpecialParkTime; }
            set { userData.SpecialParkTime = value; }
        }
        
        public bool IsShowSpecial
        {
            get { return userData.IsShowSpecial; }
            set { userData.IsShowSpecial = value; }
        }


        public int IntDoubleCount
        {
            get { return userData.IntDoubleCount; }
            set { userData.IntDoubleCount = value; }
        }

        public bool IsFirstTimeOpen
        {
            get { return userData.IsFirstTimeOpen; }
            set { userData.IsFirstTimeOpen = value; }
        }

        public bool IsFirstLoginFB
        {
            set { userData.IsFirstLoginFB = value; }
            get { return userData.IsFirstLoginFB; }
        }
        
        /// <summary>
        /// The three Is...ItmesGuide and three Has...ItemsGuide flags all start true. Each property
        /// name repeats its field's spelling, which is the JSON key.
        /// </summary>
        public bool IsZDItmesGuide
        {
            set { userData.IsZDItmesGuide = value; }
            get { return userData.IsZDItmesGuide; }
        }
        public bool IsChItmesGuide
        {
            set { userData.IsChItmesGuide = value; }
            get { return userData.IsChItmesGuide; }
        }

        public bool IsZYItmesGuide
        {
            set { userData.IsZYItmesGuide = value; }
            get { return userData.IsZYItmesGuide; }
        }

        public bool HasZDItemsGuide
        {
            get { return userData.HasZDItemsGuide; }
            set { userData.HasZDItemsGuide = value; }
        }

        public bool HasChItemsGuide
        {
            get { return userData.HasChItemsGuide; }
            set { userData.HasChItemsGuide = value; }
        }
        

        public bool HasZYItemsGuide
        {
            get { return userData.HasZYItemsGuide; }
            set { userData.HasZYItemsGuide = value; }
        }

       


        /// <summary>
        /// The machine timer strings start as construction-time text. IntOpenMachineCount starts at
        /// 0 and IsFirstOpenMachine at true.
        /// </summary>
        public string MachineCoolingTime
        {
            get { return userData.MachineCoolingTime; }
            set { userData.MachineCoolingTime = value; }
        }

        public bool IsOpenMachine
        {
            set { userData.IsOpenMachine = value; }
            get { return userData.IsOpenMachine; }
        }


        public bool IsFirstOpenMachine
        {
            set { userData.IsFirstOpenMachine = value; }
            get { return userData.IsFirstOpenMachine; }
        }
        
        
        public int IntOpenMachineCount
        {
            set { userData.IntOpenMachineCount = value; }
            get { return userData.IntOpenMachineCount; }
        }
      

        public string MachineOpenTime
        {
            get { return userData.MachineOpenTime; }
            set { userData.MachineOpenTime = value; }
        }

        

        /// <summary>
        /// Both shop purchase lists are handed out live, and Clear leaves both unchanged.
        /// </summary>
        public List<int> BuyGiftInShop
        {
            get { return userData.BuyGiftInShop; }
            set { userData.BuyGiftInShop = value; }
        }

        public List<int> BuyGoldInShop
        {
            get { return userData.BuyGoldInShop; }
            set { userData.BuyGoldInShop = value; }
        }

        public bool IsOpenShop
        {
            set { userData.IsOpenShop = value; }
            get { return userData.IsOpenShop; }
        }

        public int IntOpenShopTime
        {
            get { return userData.IntOpenShopTime; }
            set { userData.IntOpenShopTime = value; }
        }

        
        public bool IsOpenGoldGift
        {
            set { userData.IsOpenGoldGift = value; }
            get { return userData.IsOpenGoldGift; }
        }

        public string GoldGiftTime
        {
            get { return userData.GoldGiftTime; }
            set { userData.GoldGiftTime = value; }
        }
        
        public bool IsFirstProfitsGuide
        {
            get { return userData.IsFirstProfitsGuide; }
            set { userData.IsFirstProfitsGuide = value; }
        }


        public bool IsDayShowSpecialGift
        {
            get { return userData.IsDayShowSpecialGift; }
            set { userData.IsDayShowSpecialGift = value; }
        }

        public bool IsDayShowGoldGift
        {
            get { return userData.IsDayShowGoldGift; }
            set { userData.IsDayShowGoldGift = value; }
        }


        /// <summary>
        /// A live list that starts empty and is not reset by Clear.
        /// </summary>
        public List<int> HolidayGift
        {
            get { return userData.HolidayGift; }
            set { userData.HolidayGift = value; }
        }

        public bool IsHolidayGiftOpen
        {
            set { userData.IsHolidayGiftOpen = value; }
            get { return userData.IsHolidayGiftOpen; }
        }

        public string HolidayGiftTime
        {
            set { userData.HolidayGiftTime = value; }
            get { return userData.HolidayGiftTime; }
        }

        public int IntHolidayGiftCount
        {
            set { userData.IntHolidayGiftCount = value; }
            get { return userData.IntHolidayGiftCount; }
        }

        public string HolidayOpenTime
        {
            set { userData.HolidayOpenTime = value; }
            get { return userData.HolidayOpenTime; }
        }


        public bool IsInitShowHoliday
        {
            set { userData.IsInitShowHoliday = value; }
            get { return userData.IsInitShowHoliday; }
        }

        /// <summary>
        /// Maps to the field HolidayGiftEndTime, which starts null.
        /// </summary>
        public string HolidayEndTime
        {
            set { userData.HolidayGiftEndTime = value; }
            get { return userData.HolidayGiftEndTime; }
        }
        
        /// <summary>
        /// Maps to the field IsOpenPiggyGiftSecond, so the property name differs from the saved
        /// key.
        /// </summary>
        public bool IsPiggyGiftOpenSecond
        {
            set { userData.IsOpenPiggyGiftSecond = value; }
            get { return userData.IsOpenPiggyGiftSecond; }
        }


        /// <summary>
        /// Maps to the field PiggyGiftOpenTime, which stays null until first set.
        /// </summary>
        public string PiggyOpenTime
        {
            get { return userData.PiggyGiftOpenTime; }
            set { userData.PiggyGiftOpenTime = value; }
        }

        /// <summary>
        /// Maps to the field PiggtGiftEndTime; keep that field spelling so existing saves still
        /// fill it.
        /// </summary>
        public string PiggyEndTime
        {
            get { return userData.PiggtGiftEndTime; }
            set { userData.PiggtGiftEndTime = value; }
        }


        public bool IsDemoMode
        {
            get { return userData.IsDemoMode; }
            set { userData.IsDemoMode = value; }
        }



        public bool IsFirstDayLoginIn
        {
            get { return userData.IsFirstDayLoginIn; }
            set { userData.IsFirstDayLoginIn = value; }
        }
        
        public bool Login
        {
            get { return userData.Login; }
            set { userData.Login = value; }
        }
        
        public bool OpenPiggyGift
        {
            set { userData.OpenPiggyGift = value; }
            get { return userData.OpenPiggyGift; }
        }

        public int ContinusFailForOpenPiggy
        {
            set { userData.ContinusFailForOpenPiggy = value; }
            get { return userData.ContinusFailForOpenPiggy; }
        }


        public bool BuyFiveSteps
        {
            get { return userData.BuyFiveSteps; }

            set { userData.BuyFiveSteps = value; }
        }

        public string LastPiggyGiftOpenTime
        {
            set { userData.LastPiggyGiftOpenTime = value; }
            get { return userData.LastPiggyGiftOpenTime; }
        }


        public bool IsFirstOpenPiggy
        {
            set { userData.IsFirstOpenPiggy = value; }
            get { return userData.IsFirstOpenPiggy; }
        }

        public int PiggyGoldNum
        {
            set { userData.PiggyGoldNum = value; }
            get { return userData.PiggyGoldNum; }
        }


        public int RetryCount
        {
            set { userData.RetryCount = value; }
            get { return userData.RetryCount; }
        }

        public string LastAdTime
        {
            set { userData.LastAdTime = value; }
            get { return userData.LastAdTime; }
        }

        public bool LoadAd
        {
            set { userData.LoadAd = value; }
            get { return userData.LoadAd; }
        }


        public int PreviousMoney
        {
            set { userData.PreviousMoney = value; }
            get { return userData.PreviousMoney; }
        }

        public bool IsTriggerThree
        {
            get { return userData.IsTriggerThree; }
            set { userData.IsTriggerThree = value; }
        }

        public bool IsTriggerSix
        {
            get { return userData.IsTriggerSix; }
            set { userData.IsTriggerSix = value; }
        }


        public int DiminiRank
        {
            get { return userData.DiminiRank; }
            set { userData.DiminiRank = value; }
        }

        public bool IsFirstOpenBeginnerGift
        {
            get { return userData.IsFirstOpenBeginnerGift; }
            set { userData.IsFirstOpenBeginnerGift = value; }
        }

        public bool IsOpenBeginnerGift
        {
            set { userData.IsOpenBeginnerGift = value; }
            get { return userData.IsOpenBeginnerGift; }
        }

        /// <summary>
        /// Starts with construction-time text, while BeginnerGiftOpenTime and BeginnerGiftEndTime
        /// start null.
        /// </summary>
        public string BeginnerGiftCountDownTime
        {
            get { return userData.BeginnerGiftCountDownTime; }
            set { userData.BeginnerGiftCountDownTime = value; }
        }

        public string BeginnerGiftOpenTime
        {
            get { return userData.BeginnerGiftOpenTime; }
            set { userData.BeginnerGiftOpenTime = value; }
        }

        public string BeginnerGiftEndTime
        {
            set { userData.BeginnerGiftEndTime = value; }
            get { return userData.BeginnerGiftEndTime; }
        }
        

        /// <summary>
        /// The ad counters start at 0, and Clear resets none of them.
        /// </summary>
        public int ShowlevelAdCount
        {
            set { userData.ShowlevelAdCount = value; }
            get { return userData.ShowlevelAdCount; }
        }

        public bool InsertAd
        {
            set { userData.InsertAd = value; }
            get { return userData.InsertAd; }
        }

        public int ShowRandomAdCount
        {
            set { userData.ShowRandomAdCount = value; }
            get { return userData.ShowRandomAdCount; }
        }

        public int ShowAddStepAdCount
        {
            set { userData.ShowAddStepAdCount = value; }
            get { return userData.ShowAddStepAdCount; }
        }

        public int ShowTryDaoju
        {
            set { userData.ShowTryDaoju = value; }
            get { return userData.ShowTryDaoju; }
        }

        public int ShowFreeStaminAdCount
        {
            set { userData.ShowFreeStaminAdCount = value; }
            get { return userData.ShowFreeStaminAdCount; }
        }

        public int ShowDoubleBonousCount
        {
            set { userData.ShowDoubleBonousCount = value; }
            get { return userData.ShowDoubleBonousCount; }
        }

        /// <summary>
        /// IsShowFreeStaminAd and IsShowDoubleBonous start true, unlike the other ad flags, which
        /// start false.
        /// </summary>
        public bool IsShowFreeStaminAd
        {
            set { userData.IsShowFreeStaminAd = value; }
            get { return userData.IsShowFreeStaminAd; }
        }

        public bool IsShowDoubleBonous
        {
            set { userData.IsShowDoubleBonous = value; }
            get { return userData.IsShowDoubleBonous; }
        }

        /// <summary>
        /// Maps to the lower-case field previousLevel. It is a plain int kept separate from level,
        /// so setting it raises no ChangeLevel event and no StatManager call.
        /// </summary>
        public int PreviousLevel
        {
            get { return userData.previousLevel; }
            set { userData.previousLevel = value; }
        }

        public bool IsJudgeTwelve
        {
            get { return userData.IsJudgeTwelve; }
            set { userData.IsJudgeTwelve = value; }
        }

        public bool IsJudgeZero
        {
            get { return userData.IsJudgeZero; }
            set { userData.IsJudgeZero = value; }
        }

        /// <summary>
        /// Starts true on a new record, while IsFollowToFb below starts false.
        /// </summary>
        public bool IsOpenFaceBook
        {
            get { return userData.IsOpenFaceBook; }
            set { userData.IsOpenFaceBook = value; }
        }
        
        public bool IsFollowToFb
        {
            get { return userData.IsFollowToFb; }
            set { userData.IsFollowToFb = value; }
        }

        public int IntFirstLuck
        {
            get { return userData.IntFirstLuck; }
            set { userData.IntFirstLuck = value; }
        }

        public int IntSecondLuck
        {
            get { return userData.IntSecondLuck; }
            set { userData.IntSecondLuck = value; }
        }

        public bool IsFirstLuck
        {
            get { return userData.IsFirstLuck; }
            set { userData.IsFirstLuck = value; }
        }

        public bool IsSecndLuck
        {
            get { return userData.IsSecndLuck; }
            set { userData.IsSecndLuck = value; }
        }

        public bool IsShowLuck
        {
            get { return userData.IsShowLuck; }
            set { userData.IsShowLuck = value; }
        }

        public bool IsGetStartProp
        {
            set { userData.IsGetStartProp = value; }
            get { return userData.IsGetStartProp; }
        }


        public bool IsOpenStartProp
        {
            set { userData.IsOpenStartProp = value; }
            get { return userData.IsOpenStartProp; }
        }

        /// <summary>
        /// Plain counters starting at 0. GoldGiftOpenTime next to them holds construction-time
        /// text.
        /// </summary>
        public int UpdateGoldGift
        {
            get { return userData.UpdateGoldGift; }
            set { userData.UpdateGoldGift = value; }
        }

        public int UpdateSpecialPark
        {
            get { return userData.UpdateSpecialPark; }
            set { userData.UpdateSpecialPark = value; }
        }

        public string GoldGiftOpenTime
        {
            get { return userData.GoldGiftOpenTime; }
            set { userData.GoldGiftOpenTime = value; }
        }

        /// <summary>
        /// Starts true, and Clear does not reset it.
        /// </summary>
        public bool IsFirstGoldGift
        {
            get { return userData.IsFirstGoldGift; }
            set { userData.IsFirstGoldGift = value; }
        }

        public string GiftIsOpenTime
        {
            set { userData.GiftIsOpenTime = value; }
            get { return userData.GiftIsOpenTime; }
        }

        public int GoldGiftPriceCount
        {
            get { return userData.GoldGiftPriceCount; }
            set { userData.GoldGiftPriceCount = value; }
        }

        public int SpecialParkPriceCount
        {
            get { return userData.SpecialParkPriceCount; }
            set { userData.SpecialParkPriceCount = value; }
        }

        public int HolidayPriceCount
        {
            get { return userData.HolidayPriceCount; }
            set { userData.HolidayPriceCount = value; }
        }

        public bool IsFinishLevelTwoGuide
        {
            set { userData.IsFinishLevelTwoGuide = value; }
            get { return userData.IsFinishLevelTwoGuide; }
        }

        public bool IsFinishLevelThreeGuide
        {
            set { userData.IsFinishLevelThreeGuide = value; }
            get { return userData.IsFinishLevelThreeGuide; }
        }

        public bool IsFinishLevelFourGuide
        {
            set { userData.IsFinishLevelFourGuide = value; }
            get { return userData.IsFinishLevelFourGuide; }
        }

        public bool IsFinishLevelFiveGuide
        {
            set { userData.IsFinishLevelFiveGuide = value; }
            get { return userData.IsFinishLevelFiveGuide; }
        }
        
        public bool IsShowSecondHoliday
        {
            set { userData.IsShowSecondHoliday = value; }
            get { return userData.IsShowSecondHoliday; }
        }
        
        /// <summary>
        /// A plain counter that starts at 0 and is kept across Clear.
        /// </summary>
        public int totalFailedCount
        {
            get { return userData.totalFailedCount; }
            set { userData.totalFailedCount = value; }
        }

        /// <summary>
        /// 剩余的所有靶子数量
        /// </summary>
        public int leftAllTargetNum
        {
            // Starts at 5 on a new record, and Clear does not restore it.
            get { return userData.leftAllTargetNum; }
            set { userData.leftAllTargetNum = value; }
        }

        /// <summary>
        /// 是否已经尝试过跳关一步
        /// </summary>
        public bool hasShowBuyFiveStepOff
        {
            // Maps to the field hasShowBuyStepsOff, so the saved JSON key differs from this
            // property's name.
            get { return userData.hasShowBuyStepsOff; }
            set { userData.hasShowBuyStepsOff = value; }
        }
    }
}
