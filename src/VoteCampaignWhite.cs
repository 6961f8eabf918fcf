/*
 * Drives a popup where the player picks one of three in-memory trips, waits out its countdown and
 * collects its rewards, while trip progress lives in the user profile's settings map rather than
 * in this component. The cameraWhiteHouse setting holds -999 while no trip runs, or else the
 * running trip's page index. cameraWhiteHouseStart holds the trip's end time and
 * cameraWhiteHouseDelay the earliest time another trip may start, both as OLE Automation dates.
 * Setup reads that state, switches between the picker and the trip panels, and restarts a
 * one-second Timer1s loop that keeps countdowns and buttons current. The start, finish-now and
 * CleanVote methods write the settings and then redraw through Setup or the GoToVote/OutFromVote
 * slide animations.
 */
using @CodeStage.AntiCheat.ObscuredTypes;
using @UnityEngine;
using AssemblyCSharp;
using System;
using System.Collections.Generic;
using System.Linq;

public class VoteCampaignWhite : MonoBehaviour 
{
	/// <summary>
	/// Panel root that Opening slides in from y 2000 and Closing slides back out.
	/// </summary>
	public RectTransform	Movable;
	/// <summary>
	/// Header linker: text slots 0, 1 and 4 show diamonds, friend points and coins, slot 2 the wait
	/// countdown and slot 3 a minute count; ImageItem[0] and RectItem[0..1] are the start and end
	/// points of the reward fly animation.
	/// </summary>
	public ImageTextLinker2D	ITL;
	public VoteControlle controller;

	public ImageTextLinker2D ITL_Char;
	public ImageTextLinker2D ITL_Sales;
	public ImageTextLinker2D ITL_Reward;
	public RectTransform NextPhase;
	public RectTransform ChooseTrip;
	public RectTransform ReadyNowButton;
	public RectTransform StartButton;
	public RectTransform ReadyNowButton_Tripping;
	public RectTransform CompleteButton_Tripping;

	/// <summary>
	/// testTrip key of the trip last picked; -999 until PickId runs, and StartProfject expects a
	/// pick to have been made.
	/// </summary>
	int pickedId = -999;

	public GameObject flyExp_pf;
	public RectTransform flyPresent;
	/// <summary>
	/// Fly icons reused across FlyExpToNext calls; the list only grows, up to the largest icon
	/// count requested.
	/// </summary>
	List<RectTransform> flyExp = new List<RectTransform> ();

	/// <summary>
	/// Trip definitions keyed 1 to 3, filled once in Awake; the running trip is looked up here by
	/// the cameraWhiteHouse setting, which must be -999 or one of these keys.
	/// </summary>
	Dictionary<int, DataObject.UserTripping> testTrip = new Dictionary<int, DataObject.UserTripping>();

	/// <summary>
	/// Fills the trip table before any Setup, so dataInput and Timer1s can resolve the stored trip
	/// key.
	/// </summary>
	void Awake()
	{
		MakeFakeData ();
	}

	/// <summary>
	/// Cancelling any pending Timer1s before calling it directly keeps one one-second chain alive,
	/// so repeated Setup calls do not stack timers.
	/// </summary>
	public void Setup()
	{
		SetMoney ();
		dataInput ();

		if(IsInvoking("Timer1s"))
		{
			CancelInvoke("Timer1s");
		}
		Timer1s();
	}

	/// <summary>
	/// The canvas gets the shared UI camera and its own sorting order before the panel eases from y
	/// 2000 to 0 over 0.4 s.
	/// </summary>
	public void Opening () 
	{
		Movable.anchoredPosition = new Vector2(0, 2000);
		GetComponent<Canvas>().worldCamera = BigUIScript.GetInstance().UICamera;
		GetComponent<Canvas>().overrideSorting = true;
		LeanTween.moveY(Movable, 0f, 0.4f).setEase( LeanTweenType.easeOutCubic ).setOnComplete (()=> 
			{

			});
	}

	/// <summary>
	/// The GameObject is destroyed only in the tween's completion callback, so it stays alive for
	/// the 0.4 s slide.
	/// </summary>
	public void Closing () 
	{
		LeanTween.moveY(Movable, 2000f, 0.4f).setEase( LeanTweenType.easeOutCubic ).setOnComplete (()=> 
			{
				Destroy (gameObject);
			});
	}

	public void Exit () 
	{
		PopUpBoxScript.KillVoteCampaignWhite();
	}

	public int CheckPickedId()
	{
		return pickedId;
	}

	/// <summary>
	/// Also called when a fly reward lands, so the header follows the profile's new totals.
	/// </summary>
	public void SetMoney()
	{
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile ();

		ITL.PutText(0, (double)userProfile.getUserDiamond());
		ITL.PutText(1, (double)userProfile.getUserFriendPts());
		ITL.PutText(4, (double)userProfile.getUserCoins());
	}

	/// <summary>
	/// Idle-state display: once the Delay time has passed, Start shows and the countdown reads "-";
	/// otherwise the skip button shows with the remaining time and a minute count.
	/// </summary>
	public void SetCanGoTimer()
	{
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile ();

		DateTime presentTime = UnbiasedTime.Instance.Now ();
		DateTime finishTime = DateTime.FromOADate ((double)userProfile.getUserSettingMap()[SettingName.cameraWhiteHouseDelay].getItemValue());
		TimeSpan timeDiff = finishTime - presentTime;

		if (presentTime >= finishTime) {
			StartButton.gameObject.SetActive (true);
			ReadyNowButton.gameObject.SetActive (false);
			ITL.PutText (2, "-");
		} else {
			StartButton.gameObject.SetActive (false);
			ReadyNowButton.gameObject.SetActive (true);

			// Remaining minutes plus one, truncated: 29.5 minutes left gives 30.5, shown as 30.
			ObscuredDouble miniPrice = timeDiff.TotalMinutes + 1;
			ITL.PutText (3, (int)miniPrice);
			ITL.PutText (2, timeDiff, 1);
		}
	}

	/// <summary>
	/// With cameraWhiteHouse at -999 the picker and NextPhase show and every trip panel hides;
	/// otherwise the stored key selects a trip, and the character or sales panel plus the reward
	/// panel are filled.
	/// </summary>
	void dataInput()
	{
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile ();
		// The stored value is cast to double and then truncated to int to serve as a testTrip key.
		int currentChoice = (int)(double)userProfile.getUserSettingMap()[SettingName.cameraWhiteHouse].getItemValue();

		if(currentChoice == -999)
		{
			controller.Setup();

			ITL_Reward.gameObject.SetActive (false);
			ITL_Char.gameObject.SetActive (false);
			ITL_Sales.gameObject.SetActive (false);

			NextPhase.gameObject.SetActive (true);
			ChooseTrip.gameObject.SetActive (true);
		}
		else
		{
			NextPhase.gameObject.SetActive (false);
			ChooseTrip.gameObject.SetActive (false);

			DataObject.UserTripping currentTrip = testTrip[currentChoice];
			// Any destination other than CHAR is drawn as a sales trip.
			if((int)currentTrip.getUserTripDestination() == (int)WhiteHouseTripType.CHAR)
			{
				MakeCharVote(currentTrip);
			}
			else
			{
				MakeSalesVote(currentTrip);
			}

			MakeReward(currentTrip);
		}
	}

	void MakeCharVote(DataObject.UserTripping _ut)
	{
		ITL_Char.gameObject.SetActive (true);
		ITL_Sales.gameObject.SetActive (false);

		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile ();
		ITL_Char.PutText (0, GameText.getInstance().GetWhiteHouseName((int)_ut.getUserTripPageIndex()));

		MakeCharTime ();

		// Each walking character is set up from one of the trip's two employee indices before
		// being switched on.
		ITL_Char.ImageItem [0].GetComponent<CharRepeatWalking> ().Setup ((int)_ut.getUserTripEmployeeIndex (), 1f);
		ITL_Char.ImageItem [0].GetComponent<CharRepeatWalking> ().SwitchOn ();

		ITL_Char.ImageItem [1].GetComponent<CharRepeatWalking> ().Setup ((int)_ut.getUserTripEmployeeIndex2 (), 1f);
		ITL_Char.ImageItem [1].GetComponent<CharRepeatWalking> ().SwitchOn ();
	}

	void MakeSalesVote(DataObject.UserTripping _ut)
	{
		ITL_Char.gameObject.SetActive (false);
		ITL_Sales.gameObject.SetActive (true);

		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile ();
		ITL_Sales.PutText (0, GameText.getInstance().GetWhiteHouseName((int)_ut.getUserTripPageIndex()));

		MakeSaleTime (_ut);

		// Item slot i fills sprite slot i-1 and text slot i+1; for the fake sales trip just
		// started, i=2 shows map id 42 and text 3 reads 0/6.
		for (int i = 1; i <= 3; i++)
		{
			DataObject.GameItem gi = _ut.getUserTripItemMap()[i];
			ITL_Sales.ChangeSpriteWithSize (i - 1, ShopItemUtils.LoadItemSprites ((int)gi.getItemMapId(), (int)gi.getItemTabId()));

			if (i == 1) {ITL_Sales.PutText (1 + i, userProfile.getUserSettingMap()[SettingName.cameraWhiteHouseCollect1].getItemValue ().ToString () + "/" + gi.getItemMaxPurchase()); }
			if (i == 2) {ITL_Sales.PutText (1 + i, userProfile.getUserSettingMap()[SettingName.cameraWhiteHouseCollect2].getItemValue ().ToString () + "/" + gi.getItemMaxPurchase()); }
			if (i == 3) {ITL_Sales.PutText (1 + i, userProfile.getUserSettingMap()[SettingName.cameraWhiteHouseCollect3].getItemValue ().ToString () + "/" + gi.getItemMaxPurchase()); }
		}
	}

	/// <summary>
	/// A reward row shows only when its amount is positive: the fake sales trip hides coins, shows
	/// friend points as x20 and slot count 2. Text 3 then gets remaining trip minutes plus one,
	/// truncated.
	/// </summary>
	void MakeReward(DataObject.UserTripping _ut)
	{
		ITL_Reward.gameObject.SetActive (true);

		if((int)_ut.getUserTripCoinReward()>0)
		{ITL_Reward.PutText(0, "x"+_ut.getUserTripCoinReward().ToString()); ITL_Reward.ExtraActive(0, true);}
		else
		{ITL_Reward.ExtraActive(0, false);}
		if((int)_ut.getUserTripFriendPtReward()>0)
		{ITL_Reward.PutText(1, "x"+_ut.getUserTripFriendPtReward().ToString()); ITL_Reward.ExtraActive(1, true);}
		else
		{ITL_Reward.ExtraActive(1, false);}
		if((int)_ut.getUserTripOpenedSlot()>0)
		{ITL_Reward.PutText(2, _ut.getUserTripOpenedSlot().ToString()); ITL_Reward.ExtraActive(2, true);}
		else
		{ITL_Reward.ExtraActive(2, false);}

		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile ();
		DateTime presentTime = UnbiasedTime.Instance.Now ();
		DateTime finishTime = DateTime.FromOADate ((double)userProfile.getUserSettingMap()[SettingName.cameraWhiteHouseStart].getItemValue());
		TimeSpan timeDiff = finishTime - presentTime;			
		// After the trip end the difference is negative, so this can be zero or below.
		ObscuredDouble miniPrice = timeDiff.TotalMinutes + 1;
		ITL_Reward.PutText(3, (int)miniPrice);
	}

	/// <summary>
	/// Idle state refreshes the wait countdown, a running trip its own countdown. Rescheduling
	/// itself at the end keeps the loop going until cancelled or the component is destroyed.
	/// </summary>
	void Timer1s()
	{
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile ();
		int currentChoice = (int)(double)userProfile.getUserSettingMap()[SettingName.cameraWhiteHouse].getItemValue();

		if (currentChoice == -999) {
			SetCanGoTimer ();
		} else {
			DataObject.UserTripping currentTrip = testTrip[currentChoice];
			if((int)currentTrip.getUserTripDestination() == (int)WhiteHouseTripType.CHAR)
			{
				MakeCharTime();
			}
			else
			{
				MakeSaleTime(currentTrip);
			}
		}

		// Cancelling first leaves a single pending call even if another was already queued.
		if(IsInvoking("Timer1s"))
		{
			CancelInvoke("Timer1s");
		}
		Invoke("Timer1s", 1);
	}

	/// <summary>
	/// Before the trip end time it shows the countdown and the pay-to-finish button; afterwards the
	/// completed text and the complete button.
	/// </summary>
	void MakeCharTime()
	{
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile ();

		DateTime presentTime = UnbiasedTime.Instance.Now ();
		DateTime finishTime = DateTime.FromOADate ((double)userProfile.getUserSettingMap()[SettingName.cameraWhiteHouseStart].getItemValue());
		TimeSpan timeDiff = finishTime - presentTime;

		if(finishTime > presentTime)
		{
			ITL_Char.PutText(1, timeDiff, 0);
			ReadyNowButton_Tripping.gameObject.SetActive (true);
			CompleteButton_Tripping.gameObject.SetActive (false);
		}
		else
		{
			ITL_Char.PutText(1, GameText.getInstance().langMap[GT_ID.CAM_TRIP_COMPLETED]);
			ReadyNowButton_Tripping.gameObject.SetActive (false);
			CompleteButton_Tripping.gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Same countdown as MakeCharTime, but an ended sales trip counts as completed only if all
	/// three collected counts reached their item's purchase limit.
	/// </summary>
	void MakeSaleTime(DataObject.UserTripping _ut)
	{
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile ();

		DateTime presentTime = UnbiasedTime.Instance.Now ();
		DateTime finishTime = DateTime.FromOADate ((double)userProfile.getUserSettingMap()[SettingName.cameraWhiteHouseStart].getItemValue());
		TimeSpan timeDiff = finishTime - presentTime;

		if(finishTime > presentTime)
		{
			ITL_Sales.PutText(1, timeDiff, 0);
			ReadyNowButton_Tripping.gameObject.SetActive (true);
			CompleteButton_Tripping.gameObject.SetActive (false);
		}
		else
		{
			bool completed = true;
			// Fake sales trip example: collected 5, 6 and 6 against limits 5, 6 and 7 fails on the
			// third item, so the red failed text shows.
			if ((int)_ut.getUserTripItemMap () [Itemtype.ONE].getItemMaxPurchase () > (double)userProfile.getUserSettingMap () [SettingName.cameraWhiteHouseCollect1].getItemValue ()) {
				completed = false;
			}
			if ((int)_ut.getUserTripItemMap () [Itemtype.TWO].getItemMaxPurchase () > (double)userProfile.getUserSettingMap () [SettingName.cameraWhiteHouseCollect2].getItemValue ()) {
				completed = false;
			}
			if ((int)_ut.getUserTripItemMap () [Itemtype.THREE].getItemMaxPurchase () > (double)userProfile.getUserSettingMap () [SettingName.cameraWhiteHouseCollect3].getItemValue ()) {
				completed = false;
			}

			if (completed) {
				ITL_Sales.PutText (1, GameText.getInstance ().langMap [GT_ID.CAM_TRIP_COMPLETED]);
				ITL_Sales.TextColor (1, Color.white);
			} else {
				ITL_Sales.PutText (1, GameText.getInstance ().langMap [GT_ID.CAM_TRIP_FAILED]);
				ITL_Sales.TextColor (1, Color.red);
			}
			// The complete button shows for success and failure alike; rewardPlayer decides
			// whether anything is paid.
			ReadyNowButton_Tripping.gameObject.SetActive (false);
			CompleteButton_Tripping.gameObject.SetActive (true);
		}
	}

	public void PickId(int dataIndex)
	{
		// Picker rows are zero-based and testTrip keys start at 1, so row 0 becomes key 1.
		pickedId = dataIndex + 1;
		controller.CheckPick ();
	}

	/// <summary>
	/// Stores the page index as the current choice, the end time as now plus the duration in
	/// seconds and an eight-hour start lock, zeroes the collect counters, then schedules a
	/// notification for the same duration.
	/// </summary>
	public void StartProject(DataObject.UserTripping _ut)
	{
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile ();

		DateTime presentTime = UnbiasedTime.Instance.Now ();
		DateTime finishTime = presentTime + new TimeSpan (0, 0, (int)_ut.getUserTripDuration ());
		DateTime unlockTime = presentTime + new TimeSpan (8, 0, 0);
		// Later lookups use this page index as the testTrip key; in MakeFakeData each page index
		// equals its key.
		userProfile.getUserSettingMap () [SettingName.cameraWhiteHouse].setItemValue ((int)_ut.getUserTripPageIndex());
		userProfile.getUserSettingMap () [SettingName.cameraWhiteHouseStart].setItemValue (finishTime.ToOADate());
		userProfile.getUserSettingMap () [SettingName.cameraWhiteHouseDelay].setItemValue (unlockTime.ToOADate());
		userProfile.getUserSettingMap () [SettingName.cameraWhiteHouseCollect1].setItemValue (0);
		userProfile.getUserSettingMap () [SettingName.cameraWhiteHouseCollect2].setItemValue (0);
		userProfile.getUserSettingMap () [SettingName.cameraWhiteHouseCollect3].setItemValue (0);

		NotificationCaller.GetInstance ().SetNoti_WhiteHouse ((int)_ut.getUserTripDuration ());
		GoToVote ();
	}

	/// <summary>
	/// Setting the end one second into the past makes every countdown check see the trip as ended
	/// before the redraw.
	/// </summary>
	void finishCurrentTrip()
	{
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile ();

		DateTime presentTime = UnbiasedTime.Instance.Now ();
		DateTime finishTime = presentTime - new TimeSpan(0, 0,1);
		userProfile.getUserSettingMap () [SettingName.cameraWhiteHouseStart].setItemValue (finishTime.ToOADate());

		Setup ();

		if(IsInvoking("Timer1s"))
		{
			CancelInvoke("Timer1s");
		}
		Timer1s();
	}

	/// <summary>
	/// A sales trip pays only if all three collected counts reached their limits; a character trip
	/// always pays. Coins and friend points arrive when FlyExpToNext's first icon lands, slots are
	/// added at once.
	/// </summary>
	void rewardPlayer()
	{
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile ();
		int currentChoice = (int)(double)userProfile.getUserSettingMap()[SettingName.cameraWhiteHouse].getItemValue();
		DataObject.UserTripping currentTrip = testTrip[currentChoice];

		if((int)currentTrip.getUserTripDestination() == (int)WhiteHouseTripType.SALE)
		{
			bool completed = true;
			if ((int)currentTrip.getUserTripItemMap () [Itemtype.ONE].getItemMaxPurchase () > (double)userProfile.getUserSettingMap () [SettingName.cameraWhiteHouseCollect1].getItemValue ()) {
				completed = false;
			}
			if ((int)currentTrip.getUserTripItemMap () [Itemtype.TWO].getItemMaxPurchase () > (double)userProfile.getUserSettingMap () [SettingName.cameraWhiteHouseCollect2].getItemValue ()) {
				completed = false;
			}
			if ((int)currentTrip.getUserTripItemMap () [Itemtype.THREE].getItemMaxPurchase () > (double)userProfile.getUserSettingMap () [SettingName.cameraWhiteHouseCollect3].getItemValue ()) {
				completed = false;
			}

			if (completed) {
				if ((int)currentTrip.getUserTripCoinReward () > 0) {FlyExpToNext (5, 1, (int)currentTrip.getUserTripCoinReward ());}
				if ((int)currentTrip.getUserTripFriendPtReward () > 0) {FlyExpToNext (5, 2, (int)currentTrip.getUserTripFriendPtReward ());}
				if ((int)currentTrip.getUserTripOpenedSlot () > 0) {StaticHelper.addUserSettingMapValue (SettingName.cameraMaxSlot, (int)currentTrip.getUserTripOpenedSlot ());}

				// The 0.5 s delay lets the fly icons start before the panels slide away; a failed
				// sales trip leaves at once.
				Invoke("OutFromVote", 0.5f);
			} 
			else
			{
				OutFromVote ();
			}
		}
		else
		{
			if ((int)currentTrip.getUserTripCoinReward () > 0) {FlyExpToNext (5, 1, (int)currentTrip.getUserTripCoinReward ());}
			if ((int)currentTrip.getUserTripFriendPtReward () > 0) {FlyExpToNext (5, 2, (int)currentTrip.getUserTripFriendPtReward ());}
			if ((int)currentTrip.getUserTripOpenedSlot () > 0) {StaticHelper.addUserSettingMapValue (SettingName.cameraMaxSlot, (int)currentTrip.getUserTripOpenedSlot ());}

			Invoke("OutFromVote", 0.5f);
		}
	}

	/// <summary>
	/// Picker slides up, then both trip panels are parked at y 2000, Setup activates the right one
	/// and both ease in. Meanwhile NextPhase slides down and the reward panel eases to 0.
	/// </summary>
	public void GoToVote()
	{
		LeanTween.moveY (ChooseTrip, 2000, 0.4f).setEase (LeanTweenType.easeInCubic).setOnComplete (() => 
			{
				RectTransform IC = ITL_Char.GetComponent<RectTransform>();
				IC.anchoredPosition3D = new Vector3(0, 2000, 0);
				RectTransform IS = ITL_Sales.GetComponent<RectTransform>();
				IS.anchoredPosition3D = new Vector3(0, 2000, 0);

				// Setup must run after StartProject wrote the settings so dataInput sees the new
				// trip.
				Setup ();

				LeanTween.moveY (IC, 0f, 0.4f).setEase (LeanTweenType.easeOutCubic);
				LeanTween.moveY (IS, 0f, 0.4f).setEase (LeanTweenType.easeOutCubic);
			});

		LeanTween.moveY (NextPhase, -2000, 0.4f).setEase (LeanTweenType.easeInCubic).setOnComplete (() => 
			{
				RectTransform IR = ITL_Reward.GetComponent<RectTransform>();
				LeanTween.moveY (IR, 0, 0.4f).setEase (LeanTweenType.easeOutCubic);
			});
	}

	/// <summary>
	/// Reverse of GoToVote; Setup runs only once the character panel has left, so settings reset
	/// right after this call are already seen.
	/// </summary>
	public void OutFromVote()
	{
		RectTransform IC = ITL_Char.GetComponent<RectTransform>();
		RectTransform IS = ITL_Sales.GetComponent<RectTransform>();
		LeanTween.moveY (IC, 2000, 0.4f).setEase (LeanTweenType.easeInCubic).setOnComplete (() => 
			{
				Setup ();
				LeanTween.moveY (ChooseTrip, 0, 0.4f).setEase (LeanTweenType.easeOutCubic);
			});
		LeanTween.moveY (IS, 2000, 0.4f).setEase (LeanTweenType.easeInCubic);

		RectTransform IR = ITL_Reward.GetComponent<RectTransform>();
		LeanTween.moveY (IR, -2000, 0.4f).setEase (LeanTweenType.easeInCubic).setOnComplete (() => 
			{
				LeanTween.moveY (NextPhase, 0, 0.4f).setEase (LeanTweenType.easeOutCubic);
			});
	}

	/// <summary>
	/// rewardPlayer must read cameraWhiteHouse and the collect counts before they are reset here.
	/// Its redraw comes later, through Invoke or a tween callback, so it sees the reset values and
	/// shows the picker.
	/// </summary>
	public void CleanVote()
	{
		rewardPlayer ();

		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile ();

		userProfile.getUserSettingMap () [SettingName.cameraWhiteHouse].setItemValue (-999);
		userProfile.getUserSettingMap () [SettingName.cameraWhiteHouseCollect1].setItemValue (0);
		userProfile.getUserSettingMap () [SettingName.cameraWhiteHouseCollect2].setItemValue (0);
		userProfile.getUserSettingMap () [SettingName.cameraWhiteHouseCollect3].setItemValue (0);
	}

	/// <summary>
	/// Price is half the remaining lock minutes, at least 1, truncated: 30 minutes left costs 15
	/// diamonds, 90 seconds costs 1. On success the lock moves one second into the past and the
	/// panel redraws; otherwise PopUpBoxScript.CallAnyToDiamond is called.
	/// </summary>
	public void FinishWaitTime()
	{
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile ();

		DateTime presentTime = UnbiasedTime.Instance.Now ();
		DateTime finishTime = DateTime.FromOADate ((double)userProfile.getUserSettingMap()[SettingName.cameraWhiteHouseDelay].getItemValue());
		TimeSpan timeDiff = finishTime - presentTime;

		// An elapsed or tiny remainder still costs 1 through Math.Max.
		ObscuredDouble miniPrice = (int)Math.Max(timeDiff.TotalMinutes/2, 1);

		if(userProfile.getUserDiamond() >= miniPrice)
		{
			StaticHelper.addUserProfileValue_Gem(0-miniPrice);
			userProfile.getUserSettingMap () [SettingName.cameraWhiteHouseDelay].setItemValue ((presentTime - new TimeSpan (0, 0,1)).ToOADate());

			Setup();
			if(IsInvoking("Timer1s"))
			{
				CancelInvoke("Timer1s");
			}
			Timer1s ();
		}
		else
		{
			PopUpBoxScript.CallAnyToDiamond();
		}
	}

	/// <summary>
	/// Uses FinishWaitTime's half-the-minutes price against the trip end time; a trip that has
	/// already ended is finished without charge.
	/// </summary>
	public void FinishNow_Tripping()
	{
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile ();

		DateTime presentTime = UnbiasedTime.Instance.Now ();
		DateTime finishTime = DateTime.FromOADate ((double)userProfile.getUserSettingMap()[SettingName.cameraWhiteHouseStart].getItemValue());
		TimeSpan timeDiff = finishTime - presentTime;

		ObscuredDouble miniPrice = (int)Math.Max(timeDiff.TotalMinutes/2, 1);

		if(finishTime > presentTime)
		{
			if(userProfile.getUserDiamond() >= miniPrice)
			{
				StaticHelper.addUserProfileValue_Gem(0-miniPrice);
				finishCurrentTrip ();
			}
			else
			{
				PopUpBoxScript.CallAnyToDiamond();
			}
		}
		else
		{
			finishCurrentTrip();
		}
	}

	/// <summary>
	/// For a character trip both employees must have a level above 0 and be found, and for any trip
	/// the eight-hour lock must have passed; any failure leaves the trip unstarted.
	/// </summary>
	public void StartProfject()
	{
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile ();

		bool goForNext = true;
		DataObject.UserTripping currentTrip = testTrip[pickedId];
		if((int)currentTrip.getUserTripDestination() == (int)WhiteHouseTripType.CHAR)
		{//判断trip目的有没有满足	
			// Both employee indices must be keys in the profile's employee map.
			DataObject.UserEmployee selectC1 = userProfile.getUserEmployeeMap () [currentTrip.getUserTripEmployeeIndex()];
			DataObject.UserEmployee selectC2 = userProfile.getUserEmployeeMap () [currentTrip.getUserTripEmployeeIndex2()];
			if (((int)selectC1.getEmployeeLevel ()) <= 0 || (!selectC1.getEmployeeIsFound ()))
			{//非法操作
				goForNext = false;
				StaticHelper.ShowPopUpMessage("You do not have the Character");
			}
			else if (((int)selectC2.getEmployeeLevel ()) <= 0 || (!selectC2.getEmployeeIsFound ()))
			{
				// A missing second character blocks the start without a message.
				goForNext = false;
			}
		}

		// StartProject set this eight hours ahead, so a new trip waits that long unless
		// FinishWaitTime clears it.
		DateTime presentTime = UnbiasedTime.Instance.Now ();
		DateTime finishTime = DateTime.FromOADate ((double)userProfile.getUserSettingMap () [SettingName.cameraWhiteHouseDelay].getItemValue ());
		if (presentTime < finishTime) 
		{
			Debug.Log ("finishTime = " + finishTime);
			goForNext = false;
			StaticHelper.ShowPopUpMessage("Time not pass");
		}

		if(goForNext)
		{
			StartProject (currentTrip);
		}
	}

	/// <summary>
	/// Route 1 flies coins to RectItem[0], route 2 friend points to RectItem[1]; any other route
	/// keeps the coin target and grants nothing. The played flag is shared by every icon's
	/// callbacks, so the reward is added once, when the first icon lands.
	/// </summary>
	public void FlyExpToNext(int number, int route, int rewardAmount)
	{
		bool played = false;
		for (int i = 0; i < number; i++) 
		{
			GameObject _go;
			if (flyExp.Count <= i) {
				// The prefab is active only during Instantiate so the copy starts active, then
				// turned off again.
				flyExp_pf.SetActive (true);
				_go = Instantiate (flyExp_pf);
				_go.transform.SetParent (flyPresent);
				_go.transform.localScale = Vector3.one;
				flyExp.Add (_go.GetComponent<RectTransform> ());
				flyExp_pf.SetActive (false);
			} else {
				_go = flyExp [i].gameObject;
			}

			RectTransform from = ITL.ImageItem [0].GetComponent<RectTransform> ();
			RectTransform targetObj = ITL.RectItem[0];
			switch(route)
			{
			case 1: targetObj = ITL.RectItem[0]; _go.GetComponent<SpriteChooser>().ChangeSpriteWithSize_2D(0); break;
			case 2: targetObj = ITL.RectItem[1]; _go.GetComponent<SpriteChooser>().ChangeSpriteWithSize_2D(0); break;
			}
			// Parked off-screen because the tween start is delayed.
			_go.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (0, 3000, 0);
			_go.SetActive (true);

			// Each icon bursts to a random point within 50 units of the source, staggered by 0.1
			// s: with 5 icons the last starts 0.4 s after the first.
			Vector3 temp = from.anchoredPosition3D + new Vector3 (UnityEngine.Random.Range (-50f, 50f), UnityEngine.Random.Range (-50f, 50f), 0);
			LeanTween.move (_go.GetComponent<RectTransform> (), temp, 0.3f).setFrom(from.anchoredPosition3D).setDelay (0.1f*i).setOnComplete (() => 
				{
					LeanTween.move (_go.GetComponent<RectTransform> (), targetObj.anchoredPosition3D, 0.4f).setEase(LeanTweenType.easeInCubic).setOnComplete (() => 
						{
							_go.SetActive (false);
							if(!played)
							{
								played = true;
								if (route == 1) {StaticHelper.addUserProfileValue_Coin (rewardAmount);} else if (route == 2) {StaticHelper.addUserProfileValue_FriendPt (rewardAmount);}
								SetMoney ();
							}
						});
				});
		}
	}

	/// <summary>
	/// Returns the table itself, not a copy.
	/// </summary>
	public Dictionary<int, DataObject.UserTripping> GetTestList()
	{
		return testTrip;
	}

	/// <summary>
	/// Keys 1 and 3 are 60-second character trips, key 2 a 600-second sales trip with three items
	/// limited to 5, 6 and 7 purchases.
	/// </summary>
	void MakeFakeData()
	{
		DataObject.UserTripping testTrip_0 = new DataObject.UserTripping ();
		testTrip_0.setUserTripPageIndex(1);
		testTrip_0.setUserTripDestination((int)WhiteHouseTripType.CHAR);
		testTrip_0.setUserTripEmployeeIndex(1);
		testTrip_0.setUserTripEmployeeIndex2(2);
		testTrip_0.setUserTripCoinReward(20);
		testTrip_0.setUserTripFriendPtReward(20);
		testTrip_0.setUserTripDuration(60);
		testTrip.Add (1, testTrip_0);

		testTrip_0 = new DataObject.UserTripping ();
		testTrip_0.setUserTripPageIndex(2);
		testTrip_0.setUserTripDestination((int)WhiteHouseTripType.SALE);
		testTrip_0.setUserTripOpenedSlot(2);
		testTrip_0.setUserTripFriendPtReward(20);
		testTrip_0.setUserTripDuration(600);

		DataObject.GameItem gi_S = new DataObject.GameItem ();	//這是DataObject.GameItem，不是DataObject.UserItem
		gi_S.setItemMapId(30);
		gi_S.setItemTabId(1);
		gi_S.setItemMaxPurchase(5);
		testTrip_0.getUserTripItemMap ().Add (Itemtype.ONE, gi_S);

		gi_S = new DataObject.GameItem ();	//這是DataObject.GameItem，不是DataObject.UserItem
		gi_S.setItemMapId(42);
		gi_S.setItemTabId(1);
		gi_S.setItemMaxPurchase(6);
		testTrip_0.getUserTripItemMap ().Add (Itemtype.TWO, gi_S);

		gi_S = new DataObject.GameItem ();	//這是DataObject.GameItem，不是DataObject.UserItem
		gi_S.setItemMapId(18);
		gi_S.setItemTabId(1);
		gi_S.setItemMaxPurchase(7);
		testTrip_0.getUserTripItemMap ().Add (Itemtype.THREE, gi_S);
		testTrip.Add (2, testTrip_0);

		testTrip_0 = new DataObject.UserTripping ();
		testTrip_0.setUserTripPageIndex(3);
		testTrip_0.setUserTripDestination((int)WhiteHouseTripType.CHAR);
		testTrip_0.setUserTripEmployeeIndex(4);
		testTrip_0.setUserTripEmployeeIndex2(5);
		testTrip_0.setUserTripCoinReward(20);
		testTrip_0.setUserTripOpenedSlot(1);
		testTrip_0.setUserTripDuration(60);
		testTrip.Add (3, testTrip_0);
	}
}
