/*
 * Drives a floor under construction. A once-per-second loop (Timer1s then InputTimer) reads a
 * finish time from user setting 1601 and a state value from setting 1602. It shows the remaining
 * time, gem cost and progress through ITL, and calls AddFloor once the time has passed.
 * StartBuilding writes a finish time ten seconds ahead and sets 1602 to 0, which lets the loop
 * count down; AddFloor writes -1, after which the loop stops itself. Setup_1f and Setup_2f switch
 * to a scripted path where OpenBuildMenu runs a five-second build1f countdown ending in restore1f
 * or restore2f.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class ConstructionController : FloorController {


	public ImageTextLinker2D ITL;
    public GameObject TimerUI;
    public GameObject Upgrade;
    public GameObject Construction_workers;
	public GameObject Button;
	public GameObject outFlash;
    public GameObject hammer;
    public ParticleSystem smokeParticle;

    /// <summary>
    /// Scale the ring returns to after its grow-and-fade tweens; filled in Awake from the scene
    /// object.
    /// </summary>
    private Vector3 defaultRingSize = Vector3.one;
    
	/// <summary>
	/// is1f and is2f pick the scripted build path; the three Setup methods leave at most one of
	/// them true.
	/// </summary>
	private bool is1f = false;
    private bool is2f = false;
    /// <summary>
    /// Seconds left in the build1f countdown; set to 5 when a scripted build starts and decremented
    /// once per tick.
    /// </summary>
    private int shortTime;
	/// <summary>
	/// Guards OpenBuildMenu so a second press during a scripted build does not restart the
	/// countdown.
	/// </summary>
	private bool isBuilding = false;
    /// <summary>
    /// Read in Awake so the captured scale is the authored one, before SetOutflash or
    /// StartBuilding_Starter begin scaling the ring.
    /// </summary>
    void Awake() {
        defaultRingSize = outFlash.transform.localScale;
    }
	public void Setup(int _so){
		is1f = false;
        is2f = false;

		outFlash.SetActive(false);
		TimerUI.SetActive (false);
		Button.SetActive (false);

		Timer1s ();
	}
	public void Setup_1f(){
		isBuilding = false;
		is1f = true;
        is2f = false;
		outFlash.SetActive(false);
        TimerUI.SetActive(false);
        Timer1s ();
	}
    public void Setup_2f()
    {
        isBuilding = false;
        is1f = false;
        is2f = true;
        outFlash.SetActive(false);
        TimerUI.SetActive(false);
        Timer1s();
    }
    public void EnableHammerAnimation() {
        hammer.gameObject.SetActive(true);
        // Swings the hammer to 45 degrees on Z over half a second and back, repeating until
        // DisableHammer cancels the tweens on it.
        LeanTween.rotate(hammer ,new Vector3(0, 0 , 45), 0.5f).setLoopPingPong();
    }
    public void DisableHammer()
    {
        LeanTween.cancel(hammer);
        hammer.SetActive(false);
    }
	public void OpenBuildMenu(){
        OpenBuildMenu(false);
        DisableHammer();
	}
    public void OnPressUpgradeImmediate()
    {
        OpenBuildMenu(true);
    }
    /// <summary>
    /// With skipcheck true, the multi-floor view may open the speed-up dialog even while the timer
    /// panel is hidden.
    /// </summary>
    public void OpenBuildMenu(bool skipcheck) {
        // Both scripted branches start the same five-second build1f countdown; build1f tells them
        // apart by the flags when it finishes.
        if (is1f && !isBuilding)
        {
            SoundFXManager.GetInstance().PlayStartConstruction();
            shortTime = 5;
            isBuilding = true;
            build1f();

        }
        else if (is2f && !isBuilding)
        {
            SoundFXManager.GetInstance().PlayStartConstruction();
            shortTime = 5;
            isBuilding = true;
            build1f();

        }
        else
        {
            // Outside the single-floor view, a press does nothing unless it is forced or the timer
            // panel is showing.
            if (!TowerFloorScript.GetInstance().GetIsSingleFloor() && !skipcheck && !TimerUI.activeSelf) {
                return;
            }

            outFlash.SetActive(false);
            DataObject.UserProfile mUP;
            mUP = StaticHelper.GetUserProfile();

            DateTime systemTimeNow = UnbiasedTime.Instance.Now();

			DateTime mTimeFinish = DateTime.FromOADate((double)mUP.getUserSettingMap()[1601].getItemValue());
			TimeSpan timeCountDowm = mTimeFinish - systemTimeNow;
            // Price is one gem per full 120 seconds left, never below 1: 600 seconds costs 5, and
            // 90 seconds gives 0, raised to 1. It is captured here, so the dialog charges the
            // price shown when it opened.
            int _cost = Math.Max((int)(timeCountDowm.TotalSeconds / 120), 1);
            // A hidden timer means no build is running, so the new-floor box is shown instead of
            // the speed-up prompt.
            if (!TimerUI.activeSelf)
            {
                PopUpBoxScript.CallNewFloorBox();
            }else if (!is1f)
            {
                PopUpBoxScript.CallConfirmBox_Dia(GameText.getInstance().langMap[100008],
                    () =>
                    {
                        // Rechecked on confirm: if the floor finished while the dialog was open
                        // (1602 no longer 0), nothing is charged.
                        if ((int)(double)StaticHelper.GetUserProfile().getUserSettingMap()[1602].getItemValue() != 0) {
                            return;
                        }
                        StaticHelper.addUserProfileValue_Gem(0 - _cost);
                        // Stops the tick loop before AddFloor so InputTimer cannot add the same
                        // floor a second time.
                        CancelInvoke("Timer1s");
                        TimerUI.SetActive(false);
                        AddFloor();
                        TowerFloorScript.GetInstance().ResetOutlook();
                    },
                    () =>
                    {

                    }, _cost.ToString()
                    );
            }
        }
    }

    public void CloseBuildMenu()
    {
        outFlash.SetActive(false);
    }

    public void StartBuilding(){
		DataObject.UserProfile mUP;
		mUP = StaticHelper.GetUserProfile ();

		DateTime systemTimeNow = UnbiasedTime.Instance.Now();
		// Finish time is ten seconds ahead, stored as an OLE Automation date; 1602 set to 0 is the
		// state InputTimer and AddFloor treat as building.
		DateTime mTimeFinish = systemTimeNow + new TimeSpan(0,0,10);
		mUP.getUserSettingMap () [1601].setItemValue( mTimeFinish.ToOADate ());
		mUP.getUserSettingMap () [1602].setItemValue ((double)0);

		StaticHelper.UpdateUserProfile (mUP);
		outFlash.SetActive(false);
        TimerUI.SetActive(true);
		Timer1s ();
	}
    public void StartBuilding_Starter()
    {
        DataObject.UserProfile mUP;
        mUP = StaticHelper.GetUserProfile();

        DateTime systemTimeNow = UnbiasedTime.Instance.Now();
        DateTime mTimeFinish = systemTimeNow + new TimeSpan(0, 0, 10);
        mUP.getUserSettingMap()[1601].setItemValue(mTimeFinish.ToOADate());
        mUP.getUserSettingMap()[1602].setItemValue((double)0);

        StaticHelper.UpdateUserProfile(mUP);
        TimerUI.SetActive(true);
        // Ring grows by one unit on each axis while fading from opaque to clear over 0.4 s, then
        // is hidden when the scale tween ends.
        LeanTween.alpha(outFlash, 0f, 0.4f).setFrom(1);
        LeanTween.scale(outFlash ,new Vector3(defaultRingSize.x+1f, defaultRingSize.y + 1f, defaultRingSize.z + 1f), 0.4f).setFrom(defaultRingSize).setOnComplete(()=> {
            outFlash.SetActive(false);
        });

        Timer1s();
    }

    public void InputTimer(){
        DataObject.UserProfile mUP = StaticHelper.GetUserProfile();
        int upgradingFloorNo = (int)(double)mUP.getUserSettingMap()[1602].getItemValue();

		// Any other value, including the -1 that AddFloor writes, ends the loop through the
		// CancelInvoke below.
		if (upgradingFloorNo == 0) {
			DateTime systemTimeNow = UnbiasedTime.Instance.Now ();
            var time_temp = mUP.getUserSettingMap()[1601].getItemValue();
			DateTime mTimeFinish = DateTime.FromOADate ((double)time_temp);
			TimeSpan timeCountDowm = mTimeFinish - systemTimeNow;
            Debug.Log(systemTimeNow + "  " + mTimeFinish);
            if (systemTimeNow >= mTimeFinish)
            {
                AddFloor();
                CancelInvoke("Timer1s");
                TimerUI.SetActive(false );
                TowerFloorScript.GetInstance().ResetOutlook();
                
			}else {
				if (!TimerUI.activeSelf) {
					TimerUI.SetActive (true);
				}

                ITL.PutText(0, timeCountDowm, 0);
                // Same cost formula as OpenBuildMenu, so the price shown matches the price
                // charged.
                ITL.PutText(1, Math.Max((int)(timeCountDowm.TotalSeconds / 120),1));
                // Progress assumes a 10800-second build: with 5400 seconds left the bar is at 0.5.
                // The tutorial override below uses a 5-second scale instead.
                ITL.Fillamount(0, 1f- (float)timeCountDowm.TotalSeconds/10800f);
                if (TowerFloorScript.GetInstance().GetIsTutor() || TowerFloorScript.GetInstance ().GetTutorNum () > 0) {
                    ITL.Fillamount(0, 1 - ((float)timeCountDowm.TotalSeconds / 5f));
                    if (Upgrade.activeSelf) {
                        Upgrade.SetActive(false);
                    }
                }
            }
		}else {
			CancelInvoke ("Timer1s");
		}
	}

	/// <summary>
	/// Raises the office level by one when 1602 is 0, or on the is2f path regardless of 1602. It
	/// then writes -1 to 1602, so the timer loop stops and a repeated call without is2f does
	/// nothing. The tower list refresh is skipped for is2f; restore2f calls ResetOutlook after
	/// this.
	/// </summary>
	public void AddFloor(){
        DataObject.UserProfile mUP = StaticHelper.GetUserProfile();
        int upgradingFloorNo = (int)(double)mUP.getUserSettingMap()[1602].getItemValue();
        
        if (upgradingFloorNo == 0 || is2f)
        {
            mUP.setUserOfficeLv(mUP.getUserOfficeLv()+1);
			AnalyticsManager.Analytic_NewBuilding ();
			mUP.getUserSettingMap () [1602].setItemValue ((double)-1);
			StaticHelper.UpdateUserProfile (mUP);


            if (!is2f) {
                // If the single-floor view is open, zooms out before the tower list is rebuilt.
                if (TowerFloorScript.GetInstance()
                        .GetIsSingleFloor()) {
                    ZoomUIScript.GetInstance()
                        .GoOut();
                }
                
				TowerFloorScript.GetInstance ().RefreshList ();
				TowerFloorScript.GetInstance().ResetOutlook ();
			}
		}
	}

	public void SetOutflash(bool _b){
		outFlash.SetActive (_b);
		if (_b) {
			// Ring shrinks from one unit oversize back to its default scale at full opacity. Its
			// alpha then pulses between 0 and 1 every half second.
			LeanTween.alpha (outFlash, 1f, 0.4f).setFrom (1);
            LeanTween.scale(outFlash, defaultRingSize, 0.4f).setFrom(new Vector3(defaultRingSize.x + 1f, defaultRingSize.y + 1f, defaultRingSize.z + 1f)).setOnComplete(() => {
            LeanTween.alpha(outFlash, 0f, 0.5f).setFrom(1).setLoopPingPong();
            });
		}
	}

	/// <summary>
	/// Runs once per second through Invoke while a scripted build counts down. Each tick shows
	/// shortTime as the remaining time and fills the bar by (5 - shortTime) / 5, so 5 gives 0 and 2
	/// gives 0.6, then decrements. When shortTime reaches 0 during the tutorial, the timer is
	/// hidden, the ring is shown and restore1f or restore2f finishes the build; no further Invoke
	/// is scheduled, which ends the chain.
	/// </summary>
	private void build1f(){
		if (shortTime <= 0 && TowerFloorScript.GetInstance().GetIsTutor()) {
			if (TimerUI.activeSelf) {
				TimerUI.SetActive (false);
			}
			outFlash.SetActive (true);

			if (is1f) {
				restore1f();
                Construction_workers.SetActive(false);
                flashOutFlash();
            }
            else if
                (is2f)
            {
                restore2f();
            }
        }
        else
        {
            if (outFlash.activeSelf)
            {
                FadeOutAndDisableRing();
            }

            if (!TimerUI.activeSelf) {
                TimerUI.SetActive(true);
                // Recentres the panel each time it is shown for the countdown.
                TimerUI.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            }

            if (Upgrade.activeSelf) {
                Upgrade.SetActive(false);
            }

            ITL.PutText(0, new TimeSpan(0, 0, shortTime), 0);
            ITL.Fillamount(0, ((5 - shortTime) / 5f));
            shortTime--;
            Invoke("build1f", 1);
        }
	}

    private void flashOutFlash() {
        // Two fade-in and fade-out cycles of the ring's alpha, 0.5 s per leg, about 2 s in all;
        // each leg starts when the previous one completes.
        LeanTween.value(gameObject, setFlashColor, 0f, 1f, 0.5f).setEase(LeanTweenType.easeOutCubic).setOnComplete(() => {
            LeanTween.value(gameObject, setFlashColor, 1f, 0f, 0.5f).setEase(LeanTweenType.easeInCubic).setOnComplete(() => {
                LeanTween.value(gameObject, setFlashColor, 0f, 1f, 0.5f).setEase(LeanTweenType.easeOutCubic).setOnComplete(() => {
                    LeanTween.value(gameObject, setFlashColor, 1f, 0f, 0.5f).setEase(LeanTweenType.easeInCubic).setOnComplete(() => {
                        
                    });
                });
            });
        });
    }
    
    /// <summary>
    /// Hides the ring at once and plays a ring particle at its position in its place.
    /// </summary>
    private void FadeOutAndDisableRing() {
        outFlash.SetActive(false);
        ParticleManager.GetInstance().PlayFullWhiteRing(outFlash.transform.localPosition.x, outFlash.transform.localPosition.y);
    }

    /// <summary>
    /// Sets the ring sprite to white with the given alpha; used as the callback for flashOutFlash's
    /// value tweens.
    /// </summary>
    private void setFlashColor(float alpha) {
        outFlash.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
    }

    private void restore1f() {
        smokeParticle.gameObject.SetActive(true);

        smokeParticle.Play();
        
       
		EntranceScript.GetInstance ().Build1f (2.1f);
        ParticleManager.GetInstance().PlayFirework(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y);
        SoundFXManager.GetInstance().PlayLevelUp();
    }

    /// <summary>
    /// Staged finish for the is2f path: the zoom-out runs after 0.6 s. After 1.2 s starter mode is
    /// left and AddFloor runs; with is2f still set, it raises the level regardless of 1602.
    /// </summary>
    private void restore2f()
    {
        DisableHammer();

       
        smokeParticle.gameObject.SetActive(true);
        smokeParticle.Play();
        TimerUI.SetActive(false);

        flashOutFlash();
        StaticHelper.DispatchAfter(this, () => {
            WorldStarterScript.GetInstance().ZoomOutBuilding2();
        }, 0.6f);

        StaticHelper.DispatchAfter(this, () => {
            TowerFloorScript.GetInstance().OutStarterMode();
            AddFloor();


            TowerFloorScript.GetInstance().ResetOutlook();
        }, 1.2f);
    }

	/// <summary>
	/// Schedules the next tick before calling InputTimer, so a CancelInvoke inside InputTimer
	/// removes that pending tick and the loop stops. In the other order the cancel would run first
	/// and the loop would keep going.
	/// </summary>
	private void Timer1s(){
		Invoke ("Timer1s", 0.99f);
		InputTimer ();
	}
}
