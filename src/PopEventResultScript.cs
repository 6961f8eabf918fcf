/*
 * Shows the outcome of a business event for one floor. Setup stores the result and reward kind and
 * fills the panel through dataInput. Opening then either goes straight to ToResult or first plays
 * a loading panel whose 2.5-second bar ends in ToResult. While the panel loads, timer and Sweat
 * run through Unity Invoke calls, which StopLoading cancels. The player then picks UseGem,
 * UseMoive or DoNothing, and each closes the popup and may apply a timed floor effect through
 * addBuff, or a penalty after a failed secret event.
 */
using UnityEngine;
using System;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;

public class PopEventResultScript : MonoBehaviour {

    public GameObject bg_black;
    public RectTransform Movable;
    public RectTransform Movable_Load;
    public CharRepeatWalking charRepeatWalking;

    public ImageTextLinker2D ITL;
    public RectTransform topTitle;
    public RectTransform button1;
    public RectTransform button2;
    public RectTransform button3;
    public GameObject moneyReward;
    public GameObject friendPtsReward;
    public GameObject timeReward;
    public GameObject rewardText;

    public SpeechTyper resultText;

    public UnityEngine.UI.Image corePicture;

    public UnityEngine.UI.Text theMiddleButton;

    /// <summary>
    /// Setup fills the outcome and reward fields before dataInput reads them.
    /// </summary>
    ObscuredBool isSucceed;
    int charId;
    ObscuredFloat coinPlus;
    ObscuredFloat fdPointPlus;
    /// <summary>
    /// Reward kind as addBuff applies it: 1 is selling price, 2 completes all stock, 3 is friend
    /// points and 4 is customer popularity. Secret events arrive with 10 added.
    /// </summary>
    ObscuredInt randomLuckId = 0;
    public UnityEngine.UI.Image sweat1;
    public UnityEngine.UI.Image sweat2;

    bool giveBuff;
    int floorNum;

    public ParticleSystem fireworkPE;

    /// <summary>
    /// When true, Opening skips the loading panel.
    /// </summary>
    bool skipLoading;

    /// <summary>
    /// Set when Setup receives a luck id of 10 or more; it switches the titles and makes DoNothing
    /// apply penalties after a failure.
    /// </summary>
    bool isFromSecretEvent;

    /// <summary>
    /// Counts Sweat calls so the two sweat images alternate.
    /// </summary>
    int sweatKey = 0;

    int dotCount = 0;
    /// <summary>
    /// Must precede Opening, because dataInput here picks the texts and corePicture that ToResult
    /// animates.
    /// </summary>
    public void Setup(bool _isSucceed,int _charId, float _coinPlus,float _fdPointPlus,int _luckId,bool _skipLoading,  int _floorNum)
    {
        isSucceed = _isSucceed;
        randomLuckId = _luckId;
        charId = _charId;
        coinPlus = _coinPlus;
        fdPointPlus = _fdPointPlus;
        giveBuff = false;
        skipLoading = _skipLoading;
        floorNum = _floorNum;

        // 13, for example, becomes luck 3 with isFromSecretEvent set.
        if (randomLuckId >= 10)
        {
            isFromSecretEvent = true;
            randomLuckId -= 10;
        }
        
        dataInput();

    }
    /// <summary>
    /// Overwrites floorNum with the floor given here.
    /// </summary>
    public void SetGiveBuff(int _floorNum)
    {
        giveBuff = true;
        floorNum = _floorNum;
    }

    public void Opening()
    {

        // Skips the loading panel and shows the result panel at once.
        if (skipLoading)
        {
            StopLoading();
            ToResult();
        }
        else
        {
            SoundFXManager.GetInstance().PlayStartConstruction();
            GetComponent<Canvas>().worldCamera = BigUIScript.GetInstance().UICamera;
            GetComponent<Canvas>().overrideSorting = true;
            gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);

            // Both panels start 2000 units above the view; the loading panel drops in first, and
            // the result panel only comes in with ToResult.
            Movable.anchoredPosition3D = new Vector3(0, 2000, 0);
            Movable_Load.anchoredPosition3D = new Vector3(0, 2000, 0);

            LeanTween.moveY(Movable_Load, 0, 0.4f).setEase(LeanTweenType.easeOutCubic)
                .setOnComplete(
                delegate() {
                    // Loading starts only once the loading panel has landed.
                    PlayLoading();
                });

        }

    }

    /// <summary>
    /// Slides the result panel off, hides the black backdrop and destroys the popup 1.2 seconds
    /// later.
    /// </summary>
    public void Closings()
    {
        LeanTween.moveY(Movable, 2000, 0.4f).setEase(LeanTweenType.easeInCubic).setOnComplete(
            delegate()
            {
                bg_black.SetActive(false);
                Destroy(gameObject , 1.2f);
            });
    }

    public void Exit()
    {
        PopUpBoxScript.KillPopEventResult();
    }

    public void PlayLoading()
    {
        // Starts the self-rescheduling text animation, which StopLoading cancels.
        timer();

        charRepeatWalking.SwitchOn(); // start to walk
        // The bar runs from 0 to 1 over 2.5 seconds, and its completion is what moves the popup on
        // to the result.
        LeanTween.value(gameObject, barAmount,0,1,2.5f).setOnComplete(
            delegate() {
                StopLoading();
                ToResult();
            }
        );

        // Sweat runs every 0.3 seconds, starting after 0.3 seconds, until StopLoading cancels it.
        InvokeRepeating("Sweat", 0.3f, 0.3f);
    }

    public void Sweat()
    {
        sweatKey++;
        // Odd counts show the first sweat image and even counts show the second.
        if (sweatKey % 2 == 1)
        {
            sweat1.gameObject.SetActive(true);
            sweat2.gameObject.SetActive(false);
        }
        else
        {
            sweat1.gameObject.SetActive(false);
            sweat2.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Cancels the timer and Sweat invokes by name, so no callback keeps changing the loading panel
    /// after it leaves.
    /// </summary>
    public void StopLoading()
    {
        if (IsInvoking("timer")) { CancelInvoke("timer"); }

        charRepeatWalking.SwitchOff(); // stop walking
        CancelInvoke("Sweat");
    }

    void barAmount(float _f)
    {
        // A value of 0.42 shows 42% and fills the bar to 0.42.
        ITL.PutText(1, ((int)(100f *_f)).ToString() + "%"); 
        ITL.Fillamount(0, _f);
    }
    void timer()
    {
        // Cancels any pending call first, so only one timer chain stays scheduled.
        if (IsInvoking("timer"))
        {
            CancelInvoke("timer");
        }
    

        string _s = GameText.getInstance().langMap[100013];
        for (int i = 0; i < dotCount; i++)
        {
            _s += ".";
        }
        ITL.PutText(0, _s);
        dotCount++;
        dotCount = dotCount >= 0 ? 0 : dotCount;
        // Reschedules itself every 0.3 seconds instead of using InvokeRepeating.
        Invoke("timer", 0.3f);
    }

    void ToResult()
    {
        // The loading panel leaves upward while the result panel drops in; the title and core
        // picture animate only once the result panel lands.
        LeanTween.moveY(Movable_Load, 2000, 0.4f).setEase(LeanTweenType.easeInCubic);
        LeanTween.moveY(Movable, 0, 0.4f).setEase(LeanTweenType.easeOutCubic).setOnComplete(delegate { 
            
            // top title animation
            LeanTween.scale(topTitle, Vector3.one, 0.5f).setFrom(new Vector3(2,2,2));
            // The title shrinks from double size while fading in over half a second.
            LeanTween.alphaText(topTitle, 1, 0.5f).setFrom(0);

            // core picture animation
            corePicture.gameObject.SetActive(true);
            // Fades in whichever success or failure image dataInput picked for corePicture.
            LeanTween.alpha(corePicture.rectTransform, 1, 0.5f).setFrom(0);

            });


        // Errors from the text lookups, sounds or particles are logged, so the panel animation
        // started above still runs.
        try
        {
            if (isSucceed)
            {
                SoundFXManager.GetInstance().PlaySuccessEvent();
                fireworkPE.Play();
                if (randomLuckId != 2)
                {
                    // Range(1, 7) yields 1 to 6, so success lines use keys 7201 to 7206; luck 2
                    // uses the coloured string 7004 instead.
                    resultText.TypeSpeech(GameText.getInstance().langMap[7200 + UnityEngine.Random.Range(1, 7)], 0.8f);
                }
                else
                {
                    resultText.TypeSpeech(GameText.getInstance().GetColorizeString(7004), 0.2f);
                }
            }
            else
            {
                SoundFXManager.GetInstance().PlayFailedEvent();
                // Failure lines use keys 7101 to 7108.
                resultText.TypeSpeech(GameText.getInstance().langMap[7100 + UnityEngine.Random.Range(1, 9)], 0.8f);
            }
        }
        catch (Exception _err)
        {
            Debug.LogError(_err.ToString());
        }
    }

    // ======
    //  business logic
    public void dataInput()
    {
        // Fills every label and picks the reward icons and core picture before the panel is shown;
        // the same luck id decides which icons appear after a success or a failure.
        charRepeatWalking.Setup(charId, 1.0f);
        if (isSucceed)
        {
            if (isFromSecretEvent) {
                ITL.PutText(2, GameText.getInstance().langMap[7009].colorWord(Color.green));
            }else{
                ITL.PutText(2, GameText.getInstance().langMap[100085].colorWord(Color.green));
            }
            ITL.PutText(3, GameText.getInstance().langMap[100087]);
            ITL.PutText(4, (coinPlus.ToString()+"%").colorWord(Color.green));
            ITL.PutText(5, (fdPointPlus.ToString()+"%").colorWord(Color.green));
            ITL.PutText(8, GameText.getInstance().langMap[100019]);
            // Image item 3 is the success picture and item 4 the failure one; corePicture is
            // replaced here so that ToResult fades the right one.
            corePicture = ITL.ImageItem[3].GetComponent<UnityEngine.UI.Image>();
            ITL.PutText(9, 1);
            ITL.Fillamount(0,0);

            ITL.PutText(6, GameText.getInstance().langMap[100091]);
            ITL.PutText(7, GameText.getInstance().langMap[100091]);

            if (randomLuckId == 1)
            {
                moneyReward.SetActive(true);
                timeReward.SetActive(true);
            }else if (randomLuckId == 2)
            {
                // Luck 2 has no bonus value, so it shows a text reward and relabels the middle
                // button.
                rewardText.SetActive(true);
                rewardText.GetComponent<UnityEngine.UI.Text>().text = GameText.getInstance().langMap[7001];
                theMiddleButton.text = GameText.getInstance().langMap[7003];
                ITL.PutText(6, GameText.getInstance().langMap[100089]);
                ITL.PutText(7, GameText.getInstance().langMap[100089]);
            }
            else if (randomLuckId == 3)
            {
                friendPtsReward.SetActive(true);
                timeReward.SetActive(true);
            }

        }
        else
        {
			if (randomLuckId == 1)
			{
				moneyReward.SetActive(true);
				timeReward.SetActive(true);
			}
			else if (randomLuckId == 2)
			{
				rewardText.SetActive(true);
				rewardText.GetComponent<UnityEngine.UI.Text>().text = GameText.getInstance().langMap[7001];
			}
			else if (randomLuckId == 3)
			{
				friendPtsReward.SetActive(true);
				timeReward.SetActive(true);
			}



            if (isFromSecretEvent)
            {
                ITL.PutText(2, GameText.getInstance().langMap[7007].colorWord(Color.red));
            }else{
                ITL.PutText(2, GameText.getInstance().langMap[100086].colorWord(Color.red));
            }

            if (isFromSecretEvent)
            {
                ITL.PutText(3, GameText.getInstance().langMap[7010]);
            }else{
                ITL.PutText(3, GameText.getInstance().langMap[7002]);
            }

            // A failed secret event shows the bonuses as red losses because DoNothing applies them
            // as negative effects; a regular failure keeps the green values.
            if (isFromSecretEvent)
            {
                ITL.PutText(4, ("-" + coinPlus.ToString() + "%").colorWord(Color.red));
                ITL.PutText(5, ("-" + fdPointPlus.ToString() + "%").colorWord(Color.red));
            }
            else
            {
                ITL.PutText(4, (coinPlus.ToString() + "%").colorWord(Color.green));
                ITL.PutText(5, (fdPointPlus.ToString() + "%").colorWord(Color.green));
            }

            ITL.PutText(6, GameText.getInstance().langMap[100092]);
            ITL.PutText(7, GameText.getInstance().langMap[100092]);
            ITL.PutText(8, GameText.getInstance().langMap[100093]);
            corePicture = ITL.ImageItem[4].GetComponent<UnityEngine.UI.Image>();
            ITL.PutText(9, 1);
            ITL.Fillamount(0, 0);
        }
    }

    /// <summary>
    /// The button number is not used; every path just closes the popup.
    /// </summary>
    void showResult(int ButtonNo)
    {
        Exit();
    }
    /// <summary>
    /// Emits coin icons, a fixed 1000, and friend point icons from the pressed button's extra item,
    /// each only when its bonus is positive.
    /// </summary>
    void FlyCoin(int ButtonNo)
    {
        if (coinPlus > 0)
        {
            IconEmitter.GetInstance().Edmit_Coin_2D(ITL.ExtraItem[ButtonNo].GetComponent<RectTransform>(), 1000, 5, 1.2f);
        }
        if (fdPointPlus > 0)
        {
            IconEmitter.GetInstance().Edmit_FdPoint_2D(ITL.ExtraItem[ButtonNo].GetComponent<RectTransform>(), (float)fdPointPlus, 5, 1.2f);
        }
    }
    /// <summary>
    /// Applies a timed effect with a duration of 300 for the luck id on floorNum; luck 2 instead
    /// completes all stock on the floor, and only when isDouble is set.
    /// </summary>
    void addBuff(bool isDouble)
    {
        Debug.Log("floorNum = " + floorNum);
        if (randomLuckId == 2)
        {
            Debug.Log("AA");
            if (isDouble)
            {
                SpecialEventEffectManager.TriggerAllStockCompleteImmediate(floorNum);
                StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[7006]);
                SoundFXManager.GetInstance().PlayBizStart();
            }
        }
        else
        {
            Debug.Log("BB");
            ObscuredFloat _multi = 1;
            // The multiplier doubles only for a paid choice after a success, so a gem spent after
            // a failure still applies the single effect; coinPlus 150 with a gem after a success
            // gives 300.
            if (isDouble && isSucceed)
            {
                _multi = 2;
            }
            if (randomLuckId == 1)
            {
                SpecialEventEffectManager.TriggerSellingPriceChange(coinPlus * _multi, 300, floorNum);
            }
            else if (randomLuckId == 3)
            {
                SpecialEventEffectManager.TriggerFriendPointChange(fdPointPlus * _multi, 300, floorNum);
            }
            else if (randomLuckId == 4)
            {
                // Popularity uses a fixed 100 rather than a stored bonus.
                SpecialEventEffectManager.TriggerCustomerPopularityChange(100 * _multi, 300, floorNum);
            }
            // The message and sound play even when the luck id matches none of the branches.
            StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[7006]);
            SoundFXManager.GetInstance().PlayBizStart();
        }


    }
    /// <summary>
    /// Needs at least one diamond, and spends one to close the popup and apply the paid effect;
    /// without one it opens the diamond popup and leaves this popup open.
    /// </summary>
    public void UseGem()
    {
        DataObject.UserProfile tUP = StaticHelper.GetUserProfile();
        if (tUP.getUserDiamond() >= 1)
        {
            StaticHelper.addUserProfileValue_Gem(-1);
            showResult(0);
            addBuff(true);
        }
        else
        {
            PopUpBoxScript.CallAnyToDiamond();
        }
        
    }
    public void UseMoive()
    {

        if (AdsManager.GetInstance().isAdsReady())
        {
            // The result closes and the paid effect applies only inside the ad's reward callback.
            AdsManager.GetInstance().ShowAds_Reward_Video(
                delegate
                {
                    showResult(1);
                    addBuff(true);
                }
            );
		}else
		{
			// Without a ready ad, only a message appears and the popup stays open.
			StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[100178]);
		}
    }
    public void DoNothing()
    {
        // A success closes the popup with the unpaid effect, which does nothing for luck 2.
        if (isSucceed)
        {
            showResult(2);
            addBuff(false);
        }
        else
        {
            // Only failed secret events carry a penalty; a regular failure just closes.
            if (isSucceed == false && isFromSecretEvent == true)
            {
                if (randomLuckId == 1)
                {
                    SpecialEventEffectManager.TriggerSellingPriceChange(0-coinPlus, 300, floorNum);
                }
                else if (randomLuckId == 3)
                {
                    SpecialEventEffectManager.TriggerFriendPointChange(0-fdPointPlus, 300, floorNum);
                }
                else if (randomLuckId == 4)
                {
                    // Penalties mirror the bonuses with negative amounts over the same 300
                    // duration.
                    SpecialEventEffectManager.TriggerCustomerPopularityChange(-100, 300, floorNum);
                }
                StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[7011]);
                SoundFXManager.GetInstance().PlayBadNewsNotice();
            }
            // Closes after every failure, whether or not a penalty applied.
            Exit();
        }

    }

}
