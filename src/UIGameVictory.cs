/*
 * Runs the level-victory window: the first time it is shown after creation it records the win
 * (streak counters, player ability, piggy-bank deposit), then it fills the currency labels and
 * reveals the close button after four seconds. Update polls every four seconds to offer a
 * double-reward video, starts the count-up tween once an ad reward arrives, and ticks the
 * piggy-bank label toward its stored value. GameVictory, called directly or when that tween ends,
 * starts EffectFly. EffectFly plays flying effects, credits silver and line power, saves, sets
 * chooseCount and closes. OnHide then uses chooseCount to re-enter the game scene or show the
 * festival reward.
 */
using ClientCore;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIGameVictory : BaseWindow
{
    public Text AllRewardText;
    public Text XinCount;
    public Text PhysicaCount;
    public Image WuxianImage;
    public Text LinePowerCount;
    public Text GoldCount;
    public Button CloseButton;

    public Image GoldImage;
    public Image LinePowerImage;
    public Image xinImage;
    public Image AllRewardImage;

    public GameObject texiao;
    public GameObject maria;

	public CanvasGroup group;

    private GameObject videoButtonGo;
    public Button videoButton;
    public Text videoCount;
    public GameObject videoTextGameObject;

    public Image texiaoImage;

    private bool _isVideo;

    private TimerBehaviour _timer;

    /// <summary>
    /// Holds the consecutive-fail count read from PlayerData just before OnShow resets that counter
    /// to zero.
    /// </summary>
    int ContinusFailNum;

    public Text cunQianGuanText;
    public GameObject cunQianGuan;
    public Transform targetPos;

    /// <summary>
    /// While true, Update raises currentMoney toward PiggyGoldNum by 10 per frame; EffectFly sets
    /// it and clears it one second later.
    /// </summary>
    bool canFly = false;

    /// <summary>
    /// Piggy amount shown on the label. OnShow reads it before PiggySaveMoney adds this level's
    /// deposit, so the label can count up from the old balance.
    /// </summary>
    int currentMoney;

    /// <summary>
    /// Set only in OnCreated and cleared by OnShow, so the win bookkeeping runs on the first show
    /// of each created window.
    /// </summary>
    bool isGameVin = false;
    /// <summary>
    /// Set by GameVictory to stop Update's double-reward check once the reward is claimed; OnShow
    /// clears it.
    /// </summary>
    bool hasReceived = false;
    #region PublicMethod

    protected override void OnCreated()
    {
        base.OnCreated();
        texiao.SetActive(false);
        maria.SetActive(false);
        videoButtonGo = videoButton.gameObject;
        videoButtonGo.SetActive(false);

        // Timer tied to this object; CheckStamina uses it to drive the stamina countdown label.
        _timer = TimerManagerEx.GetTimer(gameObject);

        isGameVin = true;
    }

    protected override void OnShow(params object[] param)
    {
        // Preloads the double-reward video so it can be ready when Update later offers the button.
        AdManager.instance.LoadAd((int)RewardVideoType.DoubleReward);

        // Hidden until the wait coroutine shows it four seconds later.
        CloseButton.gameObject.SetActive(false);

        UIGamePause pause = (UIGamePause)UIManager.Singleton.GetWindow("GamePause");
        if (pause != null)
            pause.Close();

        // Zero makes OnHide do nothing unless EffectFly later sets 1 or 2.
        chooseCount = 0;
        SoundManager.instance.PlayAudio(67);
        StartCoroutine(wait());
        if (isGameVin)
        {
            isGameVin = false;
            GridManager.Instance().targetManager.GameWin();

            //存钱罐
            if (GameRecord.User.OpenPiggyGift)
            {
                Debug.Log("开始存钱");
                cunQianGuan.SetActive(true);

                if (GameRecord.User.IsFirstOpenPiggy)
                {
                    // The first time the piggy bank opens, the balance is seeded at 1000 before
                    // this level's deposit is added.
                    GameRecord.User.PiggyGoldNum = 1000;
                    currentMoney = GameRecord.User.PiggyGoldNum;
                    cunQianGuanText.text = "$" + currentMoney.ToString();
                    GameRecord.User.IsFirstOpenPiggy = false;
                    GameRecord.Singleton.SaveUser();
                }
                else
                {
                    // Clamps a balance at or above the 6000 cap before it is displayed.
                    if (GameRecord.User.PiggyGoldNum >= 6000)
                    {
                        GameRecord.User.PiggyGoldNum = 6000;
                        GameRecord.Singleton.SaveUser();
                    }

                    currentMoney = GameRecord.User.PiggyGoldNum;
                    cunQianGuanText.text = "$" + currentMoney.ToString();
                }

                PiggySaveMoney();

            }
            //存钱罐



            ContinusFailNum = PlayerData.instance.ContinuousFailLevels;
            PlayerData.instance.ContinuousFailLevels = 0;
            // The piggy-bank fail counter is only reset once the player is past level 20.
            if (GameRecord.User.level > 20)
                GameRecord.User.ContinusFailForOpenPiggy = 0;
            GameRecord.Singleton.SaveUser();
            PlayerData.instance.ContinuousPassLevels++;
            // Five or more wins in a row reset ability to 0. Otherwise ability drops by the
            // level's m_difficult_p1 and is floored at 0, e.g. ability 10 with p1 4 gives 6, and
            // ability 3 with p1 5 gives 0.
            if (PlayerData.instance.ContinuousPassLevels >= 5)
                PlayerData.instance.PlayerAbility = 0;
            else
            {
                PlayerData.instance.PlayerAbility = Mathf.Max(PlayerData.instance.PlayerAbility -
                    TableDB.Singleton.DifficultControl[GridManager.Instance().getLevelConfig().getIntLevelName()].m_difficult_p1, 0);
            }
        }

        XinCount.text = Stamina.instance.stamina.ToString();

        LinePowerCount.text = LinePower.instance.linePower.ToString();
        GoldCount.text = CurrencyManager.instance.Silver.ToString();
        // With infinite stamina the number is replaced by the infinity image.
        if (Stamina.instance.staminaIsInfinite)
        {
            XinCount.gameObject.SetActive(false);
            WuxianImage.gameObject.SetActive(true);
        }
        // This reward count is the value Watch doubles and EffectFly credits as silver.
        AllRewardText.text = GoodsManager.Singleton.levelRewardCount.ToString();
        GoodsManager.Singleton.isVectory = true;

        GoodsManager.Singleton._isVictoryShowRandomAd = true;
        maria.SetActive(true);
        float ran = Random.value;

        // The festival window opens on top of this one; its rewardId later decides how EffectFly
        // closes this window.
        if (PlayerData.instance.IsFoodActiveOpen)
        {
            ItemManager.Singleton.isShowFoodGift = false;
            UIManager.Singleton.ShowWindow("Gourmetfestival");
        }

        CheckStamina();

        
        hasReceived = false;
    }

    private void DelayCheckVideo()
    {

        // Arms the double-bonus offer once the player is at least two levels past PreviousLevel,
        // e.g. PreviousLevel 10 and level 12.
        if (!GameRecord.User.IsShowDoubleBonous)
        {
            if (GameRecord.User.level - GameRecord.User.PreviousLevel >= 2)
            {
                GameRecord.User.IsShowDoubleBonous = true;
                GameRecord.Singleton.SaveUser();
            }
        }

        // maxCount limits how many times the offer can be made. ShowDoubleBonousCount only grows
        // when a video reward succeeds in Watch.
        int max = TableDB.Singleton.AdTable[(int)RewardVideoType.DoubleReward].maxCount;

        if (GameRecord.User.ShowDoubleBonousCount < max)
        {
            // Showing the button uses up the armed flag and records the current level, so the next
            // offer needs two more levels.
            if (GameRecord.User.IsShowDoubleBonous)
            {
                videoTextGameObject.SetActive(false);
                videoButtonGo.SetActive(true);
                GameRecord.User.IsShowDoubleBonous = false;
                GameRecord.User.PreviousLevel = GameRecord.User.level;
                GameRecord.Singleton.SaveUser();
            }
        }
    }

    float _checkDelayTimer;
    private void Update()
    {
        if(!this.visible)
            return;
        // The check runs only above the ad table's adLevel and until the reward is received.
        // Elapsed time accumulates across frames and resets after each check.
        if (GameRecord.User.level > TableDB.Singleton.AdTable[(int)RewardVideoType.DoubleReward].adLevel && !hasReceived)
        {
            //判断是否显示 2倍广告
            _checkDelayTimer += Time.deltaTime;
            if (_checkDelayTimer >= 4.0f)
            {
                DelayCheckVideo();
                _checkDelayTimer = 0;
            }
        }

        // Spins the glow image by 1.5 degrees every frame.
        texiaoImage.transform.Rotate(Vector3.back * 1.5f);

        //广告奖励
        if (_watched)
        {
            _watched = false;
            CloseButton.enabled = false;
            videoButton.enabled = false;
            LeanTween.value(oldGoldCount, GoodsManager.Singleton.levelRewardCount, 2f).setOnUpdate(OnUpdateGoldNumber).setOnComplete(OnComplete);
        }

        if (canFly)
        {
            // Steps of 10 per frame, clamped to the stored balance, e.g. 1000 to 1045 shows 1010
            // through 1040 and then 1045.
            if (currentMoney < GameRecord.User.PiggyGoldNum)
            {
                currentMoney += 10;
                if (currentMoney > GameRecord.User.PiggyGoldNum)
                {
                    currentMoney = GameRecord.User.PiggyGoldNum;
                }

                cunQianGuanText.text = "$" + currentMoney;
            }
        }
    }

    void OnUpdateGoldNumber(float val)
    {
        // Truncates the tweened float for display.
        AllRewardText.text = ((int)val).ToString();
    }

    void OnComplete()
    {
        GameVictory();
    }
    private bool _watched = false;
    private int oldGoldCount;
    private int chooseCount;

    /// <summary>
    /// Does nothing unless a video is available. On reward success it counts the view, remembers
    /// the old reward for the tween, doubles the reward (50 becomes 100) and flags Update.
    /// </summary>
    public void Watch()
    {
        AdShowCallback adCallback = new AdShowCallback();
        adCallback.onRewardSuccess = (str) =>
        {
            
            GameRecord.User.ShowDoubleBonousCount++;
            GameRecord.Singleton.SaveUser();
            
            
            oldGoldCount = GoodsManager.Singleton.levelRewardCount;
            GoodsManager.Singleton.levelRewardCount += GoodsManager.Singleton.levelRewardCount;
            _watched = true;
        };
        if (AdManager.instance.HasVideo(RewardVideoSource.Victory.ToString()))
        {
            AdManager.instance.ShowAd((int)RewardVideoType.DoubleReward, adCallback);
        }
    }

    /// <summary>
    /// Full stamina stops the countdown and shows "Full". While recovering, the seconds left are
    /// (TimerSpacing - (ServerTime - staminaLastTime)) / 1000, e.g. 600000 - 150000 ms gives 450 s,
    /// and the timer updates the label with each remaining value. In any other state the label is
    /// left unchanged.
    /// </summary>
    private void CheckStamina()
    {
        if (Stamina.instance.isFullStamina)
        {
            _timer.StopTimer();
            PhysicaCount.text = "Full";
            return;
        }

        if (Stamina.instance.isRecovering)
        {
            uint count = (uint)((Stamina.instance.TimerSpacing - (SystemTime.Singleton.ServerTime - GameRecord.User.staminaLastTime)) / 1000);
            PhysicaCount.text = SystemTime.GetTimeMinFormat(count);
            _timer.StartTimer(count, ((uint t) =>
            {
                PhysicaCount.text = SystemTime.GetTimeMinFormat(t);
            }));
        }
    }

    /// <summary>
    /// Plays sound 66 after two seconds and shows the close button after four.
    /// </summary>
    IEnumerator wait()
    {
		yield return new WaitForSeconds(2);
        SoundManager.instance.PlayAudio(66);

        yield return new WaitForSeconds(2);
        CloseButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Marks the reward as received, cancels tweens on this object and hides both buttons so
    /// neither can be pressed again while EffectFly runs.
    /// </summary>
    public void GameVictory()
    {
        hasReceived = true;

        LeanTween.cancel(gameObject);
        CloseButton.gameObject.SetActive(false);
        videoButton.gameObject.SetActive(false);
        StartCoroutine(EffectFly());
    }

	private IEnumerator EffectFly()
	{
        GoodsManager.Singleton.isGameFail = false;
        xinImage.enabled = false;

        AllRewardImage.gameObject.SetActive(false);
        AllRewardText.gameObject.SetActive(false);

        // Tweens this object's z to 0 over one second and plays sound 4 when that tween ends.
        LeanTween.moveZ(gameObject, 0f, 1f).setOnComplete(() =>
        {
            SoundManager.instance.PlayAudio(4);
        });

        // One line-power particle per awarded line power, each started 0.05 s after the previous
        // one. The zero-length moveZ serves only as a delayed callback, e.g. three awards spawn at
        // 0, 0.05 and 0.10 s.
        for (int i = 0; i < TableDB.Singleton.LevelGoldTable[GridManager.Instance().getLevelConfig().getIntLevelName()].m_LinePowerAwards; i++)
        {
            float delayLineTime = 0.05f * i;
            LeanTween.moveZ(LinePowerImage.gameObject, 0f, 0)
            .setOnComplete(()=> 
            {
				GameObject effectObj = PrefabPoolManager.Singleton.SpawnObject("E_LinePower_Fly", PREFAB_TYPE.EFFECT);
                effectObj.transform.position = xinImage.transform.position;
                effectObj.transform.SetParent(LinePowerImage.transform.parent);

                Fly(effectObj, effectObj.transform.position, LinePowerImage.transform.position);
            }).delay = delayLineTime;
        }

        // Four gold particles, 0.03 s apart, fly from the total-reward icon to the gold counter.
        for (int i = 0; i < 4; i++)
        {
            float delayGoldTime = 0.03f * i;
            LeanTween.moveZ(GoldImage.gameObject, 0f, 0)
             .setOnComplete(() =>
             {
                 GameObject effectObj = PrefabPoolManager.Singleton.SpawnObject("E_Gold_Fly", PREFAB_TYPE.EFFECT);
                 foreach (Transform item in effectObj.transform)
                 {
                     item.gameObject.SetActive(true);
                 }
                 effectObj.transform.position = AllRewardImage.transform.position;
                 effectObj.transform.SetParent(GoldImage.transform.parent);

                 Fly(effectObj, effectObj.transform.position, GoldImage.transform.position);
             }).delay = delayGoldTime;
        }

        // Piggy particles and the label count-up run only while the piggy bank is shown, the
        // balance is at most 6000 and IsTriggerSix is false.
        if (cunQianGuan.activeSelf)
        {
            if (GameRecord.User.PiggyGoldNum <= 6000 && !GameRecord.User.IsTriggerSix)
            {
                Debug.Log("存钱罐特效开启");
                canFly = true;
                for (int i = 0; i < 4; i++)
                {
                    float delayGoldTime = 0.03f * i;
                    LeanTween.moveZ(GoldImage.gameObject, 0f, 0)
                     .setOnComplete(() =>
                     {
                         GameObject effectObj = PrefabPoolManager.Singleton.SpawnObject("E_Gold_Fly", PREFAB_TYPE.EFFECT);
                         foreach (Transform item in effectObj.transform)
                         {
                             item.gameObject.SetActive(true);
                         }
                         effectObj.transform.position = AllRewardImage.transform.position;
                         effectObj.transform.SetParent(targetPos.parent);

                         Fly(effectObj, effectObj.transform.position, targetPos.position);
                     }).delay = delayGoldTime;
                }

            }
        }

        yield return new WaitForSeconds(1);

        // After one second the count-up stops and the label snaps to the stored balance.
        if (cunQianGuan.activeSelf)
        {
            if (GameRecord.User.PiggyGoldNum <= 6000 && GameRecord.User.IsTriggerSix == false)
            {
                canFly = false;
                cunQianGuanText.text = "$"+GameRecord.User.PiggyGoldNum.ToString();
            }
        }
        

        EffectManager.playEndEffect(GoldImage.transform.position, "E_VictoryGoldReceive", () => { });
        EffectManager.playEndEffect(LinePowerImage.transform.position, "E_LinePower_Recevie", () => { });

        // Rewards are credited only after the effects have started, using the possibly doubled
        // reward count.
        CurrencyManager.instance.AddSilver(GoodsManager.Singleton.levelRewardCount, CurrencyType.GAMEVICTORY);
        StatManager.instance.Bonus(GoodsManager.Singleton.levelRewardCount, StatBonusSource.PassLevel);

        LinePower.instance.AddLinePower(TableDB.Singleton.LevelGoldTable[GridManager.Instance().getLevelConfig().getIntLevelName()].m_LinePowerAwards);

        GameRecord.User.stuckCount = 0;
        GameRecord.Singleton.SaveUser();

        LinePowerCount.text = LinePower.instance.linePower.ToString();
        GoldCount.text = CurrencyManager.instance.Silver.ToString();
        // If the festival is open and its window exists, a negative rewardId ends the food
        // activity and re-enters the game (1), while any other value shows the festival reward on
        // hide (2). In every other case chooseCount is 1. Close then triggers OnHide.
        if (PlayerData.instance.IsFoodActiveOpen)
        {
            if(UIGourmetfestival.instance != null)
            {
                if(UIGourmetfestival.instance.rewardId <0)
                {
                    UIGourmetfestival.instance.DesFoodActive();
                    chooseCount = 1;
                    Close();
                }
                else
                {
                    chooseCount = 2;
                    Close();
                }
            }
            else
            {
                chooseCount = 1;
                Close();
            }
           
        }
        else
        {
            chooseCount = 1;
            Close();
        }
        
    }

    /// <summary>
    /// Deposits the level reward times 10 below 3000 and times 8 from 3000, capped at 6000. For a
    /// reward of 20, 2900 becomes 3100 and 3000 becomes 3160; for a reward of 50, 5900 would reach
    /// 6300 and is capped at 6000.
    /// </summary>
    private void PiggySaveMoney()
    {
        if (GameRecord.User.PiggyGoldNum >= 6000)
        {
            GameRecord.User.PiggyGoldNum = 6000;
            GameRecord.Singleton.SaveUser();
            return;
        }
        int rate = 10;
        if (GameRecord.User.PiggyGoldNum >= 3000)
        {
            rate = 8;
        }

        GameRecord.User.PiggyGoldNum += GoodsManager.Singleton.levelRewardCount * rate;
        if (GameRecord.User.PiggyGoldNum > 6000)
        {
            GameRecord.User.PiggyGoldNum = 6000;
        }
        GameRecord.Singleton.SaveUser();
    }

    /// <summary>
    /// chooseCount 1 reloads the game scene at the user's current level, 2 shows the festival
    /// reward, and 0 does neither.
    /// </summary>
    protected override void OnHide()
    {
        base.OnHide();
        if(chooseCount == 1)
        {
            ClientCore.Scene.Singleton.EnterScene(ClientCore.Scene.SceneType.GAME, GameRecord.User.level);
        }

        if(chooseCount == 2)
        {
            UIGourmetfestival.instance.ShowReward();
        }
    }
    
    /// <summary>
    /// Moves obj along a four-point LTBezierPath whose two inner points sit gapoffest below the
    /// start height, one under the target x and one under the start x, with z set to 0. The move
    /// takes one second with ease-in-out sine, and the object returns to the effect pool at the
    /// end.
    /// </summary>
    private void Fly(GameObject obj, Vector3 from, Vector3 to)
    {
        Vector3 point2 = new Vector3(to.x, from.y - Constants.gapoffest, 0);
        Vector3 point3 = new Vector3(from.x, from.y - Constants.gapoffest, 0);
        Vector3[] points = new Vector3[] { from, point2, point3, to };

        LTBezierPath ltPath = new LTBezierPath(points);

        float t = 1;
        LeanTween.move(obj, ltPath, t).setOnComplete(() => { PrefabPoolManager.Singleton.DespawnObject(obj, PREFAB_TYPE.EFFECT); }).setEase(LeanTweenType.easeInOutSine);
    }
    #endregion
}
