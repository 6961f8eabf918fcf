/*
 * Runs the hire screen, which has a timed headhunt pool, a paid refresh of the candidate pool, and
 * hiring of one chosen candidate with coins or gems. SetupTemp prepares or reuses the
 * FloorHRScript floor and parks the panels offscreen. Opening slides the header in, uses up a
 * ready refresh and shows the refresh fee, and Setup fills the lower panel for one candidate.
 * While the room is open, Update calls the static RefreshTimer about once a second; that method
 * also drives the entrance indicators from an 8-hour finish time stored in the profile. A hire
 * charges the cost, marks the employee found at level 1, plays a staged reveal and removes the
 * candidate from the pool, while tutorial steps 1, 2 and 6 waive costs or block buttons.
 */
using System;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

using DataObject;

using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;

public class HirePageScript : MonoBehaviour {

	public ImageTextLinker2D ITL;

	public RectTransform Header;
	public RectTransform Lower;
	public StaffPagePopUpInfo staffPagePopUpInfo;
	public Button Exit_Btn;

	public ImageTextLinker2D animate_ITL;
	public ChildRedirector The_star;

	public RectTransform RecuritBox_movable;
	public GameObject RecuritBox_black;

	public Text countDownTimeLabel;
	public Text costRefreshLabel;

	public CanvasGroup hintGroup;

	public GameObject FloorHR_pf;

	/// <summary>
	/// Pool id of the candidate now in the lower panel, set by Setup and handed to RemoveOne after
	/// a successful hire.
	/// </summary>
	ObscuredInt pickedId = 0;

	/// <summary>
	/// Candidate passed to Setup; dataInput, BuyWithCoin and BuyWithGem compute costs from it, so
	/// Setup must run before any of them.
	/// </summary>
	DataObject.UserEmployee casheEmployee;


	FloorHRScript floorHRScript;

	/// <summary>
	/// Held false by startAnimate while the reveal tweens play, so outAnimate ignores presses until
	/// the last tween completes.
	/// </summary>
	private bool canOutAni = true;

	private float timePassed;

	/// <summary>
	/// Gates Update's timer ticks; set true by Opening and false by Closing.
	/// </summary>
	private bool startedHireRoom;

	/// <summary>
	/// Set in Awake and cleared in OnDestroy; RefreshTimer checks it before calling back into the
	/// page.
	/// </summary>
	private static HirePageScript instance = null;

	void Awake()
	{
		// The reveal panel stays hidden until preAnimate shows it for a hire.
		animate_ITL.gameObject.SetActive(false);

		startedHireRoom = false;

		instance = this;
	}

	public static HirePageScript GetInstance ()
	{
		return instance;
	}

	void OnDestroy()
	{
		instance = null;
		casheEmployee = null;
		floorHRScript = null;
	}

	public void SetupTemp()
	{
		// With a null label an expired timer only updates the entrance indicators and never
		// triggers Refresh on this page.
		RefreshTimer (null);

		loadingGroup.gameObject.SetActive (false);

		AutoMapMover.GetInstance ().SetCanZoome (false);

		// An existing floor is reused with Setup then AllStart; otherwise the prefab is
		// instantiated and initialised with OnReady before Setup.
		if (FloorHRScript.getInstance () == null)
		{


			GameObject Floor_Current = Instantiate (FloorHR_pf);
			floorHRScript = Floor_Current.GetComponent<FloorHRScript> ();

			floorHRScript.OnReady ();

			floorHRScript.Setup ();
		}
		else
		{

			floorHRScript = FloorHRScript.getInstance ();

			floorHRScript.Setup ();


			floorHRScript.AllStart ();
		}


		RecuritBox_black.SetActive (false);
		// Panels start 2000 units offscreen so the tweens in Opening and Setup can slide them to
		// 0.
		RecuritBox_movable.anchoredPosition3D = new Vector3 (0, 2000, 0);
		Lower.anchoredPosition3D = new Vector3(0,-2000,0);

		hintGroup.gameObject.SetActive (false);

		// In tutorial steps 1 and 2 the tutorial is advanced and the exit button is locked.
		if (TowerFloorScript.GetInstance ().GetTutorNum () == 1 || TowerFloorScript.GetInstance ().GetTutorNum () == 2)
		{
			LateTutorScript.GetInstance ().OnClick ();

			Exit_Btn.interactable = !true;
		}
		else
		{
			DataObject.UserProfile up = StaticHelper.GetUserProfile();
		}

		// The hint is shown only when the floor reports no waiting candidates.
		if (FloorHRScript.getInstance ().GetCurrentWaiting () > 0)
		{
			hintGroup.gameObject.SetActive (false);
		}
		else
		{
			hintGroup.gameObject.SetActive (true);
		}

		if (TowerFloorScript.GetInstance ().GetTutorNum () == -999 && StaticHelper.GetUserProfile().getUserSettingMap()[4809].getItemValue() == 0)
		{
			PopUpBoxScript.CallLateTutor (6);
		}
	}

	void Update()
	{
		if (!startedHireRoom)
			return;

		// Frame time accumulates until it passes one second; resetting to 0 drops the extra
		// fraction, so ticks land slightly more than a second apart.
		timePassed += Time.deltaTime;

		if (timePassed > 1f)
		{
			timePassed = 0;

			RefreshTimer (countDownTimeLabel);
		}
	}

	/// <summary>
	/// Status 0 means counting and status 1 means ready. A zero finish time starts a new 8-hour
	/// countdown, and a stored time is compared with now. When the remaining time reaches zero, the
	/// status flips to 1, the time is cleared and the ready indicator is shown. Status 1 only shows
	/// the ready indicator.
	/// </summary>
	public static void RefreshTimer (Text hirePageLabel)
	{
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile ();

		if (userProfile == null)
			return;

		if (userProfile.getUserHRStatus () == 0)
		{
			ObscuredDouble ObscuredfinishTime = userProfile.getUserHRFinishTime ();


			if (ObscuredfinishTime !=0)
			{
                DateTime cNow = UnbiasedTime.Instance.Now();

				DateTime finishTime = StaticHelper.getTimeFromJavaLong(userProfile.getUserHRFinishTime ());

				TimeSpan timeRange = finishTime - cNow;

				double num = timeRange.TotalSeconds;

				if (num <= 0)
				{
					
					userProfile.setUserHRStatus(1);
					userProfile.setUserHRFinishTime(0);


					EntranceScript.GetInstance().HR_headhuntReady.SetActive(true);
					EntranceScript.GetInstance().HR_headHuntCounting.SetActive(false);



					// Refresh is reached only from a tick with a page label and a live page, and
					// it writes a fresh finish time 8 hours ahead.
					if (hirePageLabel != null && GetInstance() != null)
					{

						GetInstance().Refresh (1);
					}

					return;


				}
				else
				{
					EntranceScript.GetInstance().HR_headhuntReady.SetActive(false);
					EntranceScript.GetInstance().HR_headHuntCounting.SetActive(true);

					EntranceScript.GetInstance().HR_countDownLabel.text = "Next: " + FormatUtils.TimeInMinHour(num);

					// Remaining fraction of the 8-hour window, clamped to 0..1; for example 7200
					// seconds left gives 7200/28800 = 0.25, so the bar's x scale is 16*0.25 = 4.
					float ratio = Mathf.Min(Mathf.Max(0,(float)(num/(8*3600))),1);

					EntranceScript.GetInstance().HR_countDownBar.transform.localScale = new Vector3(16*ratio,0.7f,1f);

					if (hirePageLabel != null)
					{
						hirePageLabel.text = EntranceScript.GetInstance().HR_countDownLabel.text;
					}
				}
			}
			else
			{
				DateTime Now = UnbiasedTime.Instance.Now();
				// Now is read twice, so the span is about 28800 seconds and the bar is set to full
				// width, 16.
				DateTime finishTime = UnbiasedTime.Instance.Now() + new System.TimeSpan(8,0,0);

				TimeSpan timeRange = finishTime - Now;
				ObscuredDouble num = timeRange.TotalSeconds;

				// Stored in the same long format that getTimeFromJavaLong reads back on later
				// ticks.
				userProfile.setUserHRFinishTime(StaticHelper.getTimeInJavaLong(finishTime));

				EntranceScript.GetInstance().HR_countDownLabel.text = "Next: " + FormatUtils.TimeInMinHour(num);

				EntranceScript.GetInstance().HR_countDownBar.transform.localScale = new Vector3(16f,0.7f,1f);

				if (hirePageLabel != null)
				{
					hirePageLabel.text = EntranceScript.GetInstance().HR_countDownLabel.text;
				}

				EntranceScript.GetInstance().HR_headhuntReady.SetActive(false);
				EntranceScript.GetInstance().HR_headHuntCounting.SetActive(true);
			}
		}
		else if (userProfile.getUserHRStatus () == 1)
		{
			EntranceScript.GetInstance().HR_headhuntReady.SetActive(true);
			EntranceScript.GetInstance().HR_headHuntCounting.SetActive(false);
		}
	}

	/// <summary>
	/// The employee and id are cached before dataInput, which reads casheEmployee for both costs.
	/// </summary>
	public void Setup (UserEmployee _ue, int _id)
	{
		LeanTween.moveY(Lower, 0,0.4f).setEase(LeanTweenType.easeOutCubic);



		HideRefreshMenu();

		pickedId = _id;
		casheEmployee = _ue;

		dataInput( _ue );


	}


	public void Opening ()
	{
		Header.anchoredPosition3D = new Vector3 (0, 2000, 0);
		Lower.anchoredPosition3D = new Vector3(0,-2000,0);

		this.GetComponent  < Canvas > ().worldCamera = BigUIScript.GetInstance ().UICamera;
		this.GetComponent  < Canvas > ().overrideSorting = true;

		if (TowerFloorScript.GetInstance().GetTutorNum() != 1)
		{
			LeanTween.moveY(Header, 0,0.4f).setEase(LeanTweenType.easeOutCubic);
		}

		SmallUIScript.GetInstance().OutLowerMenu();



		SoundFXManager.GetInstance().PlayPopUpCute();


		startedHireRoom = true;

		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();

		// A ready refresh is consumed. Resetting the status to 0 while the finish time is still 0
		// makes RefreshTimer start a new countdown, and Refresh(1) then rebuilds the pool and
		// writes the finish time again.
		if (userProfile.getUserHRStatus () == 1)
		{
			userProfile.setUserHRStatus (0);

			RefreshTimer (countDownTimeLabel);

			Refresh (1);

			EntranceScript.GetInstance ().HR_headhuntReady.SetActive (false);
		}

		// Refresh fee shown on the label: 50 up to office level 3, then level*50, e.g. level 8
		// gives 400. The tiers above level 10 follow the same ones PayForRefresh charges.
		ObscuredDouble fee = 50;

		if (userProfile.getUserOfficeLv () > 15)
		{
			fee = (userProfile.getUserOfficeLv ())*100;
		}
		else if (userProfile.getUserOfficeLv () > 10)
		{
			fee = (userProfile.getUserOfficeLv ())*80;
		}
		else if (userProfile.getUserOfficeLv () > 3)
		{
			fee =  ( (int)userProfile.getUserOfficeLv() )*50;
		}

		costRefreshLabel.text = FormatUtils.FormatDPS (fee);

		// In tutorial step 6 the fee text is replaced by a localised string; PayForRefresh charges
		// nothing in that step.
		if (TowerFloorScript.GetInstance ().GetTutorNum () == 6)
		{
			costRefreshLabel.text = GameText.getInstance().langMap[410001];
		}
		
	}

	/// <summary>
	/// The page destroys itself only after the lower panel's tween finishes, but timer ticks stop
	/// at once.
	/// </summary>
	public void Closing ()
	{
		LeanTween.moveY(Header, 2000f, 0.4f).setEase(LeanTweenType.easeInCubic);
		LeanTween.moveY(Lower, -2000f, 0.4f).setEase(LeanTweenType.easeInCubic).setOnComplete(() =>
			{

				Destroy (this.gameObject);
			}
		);

		startedHireRoom = false;
	}

	public void Exit ()
	{
		// Exiting is blocked during tutorial step 6.
		if (TowerFloorScript.GetInstance ().GetTutorNum () == 6)
		{
			return;
		}

		FloorHRScript.getInstance ().Exit ();

		AutoMapMover.GetInstance ().SetCanZoome (true);


		if (TowerFloorScript.GetInstance().GetTutorNum() != 1 && TowerFloorScript.GetInstance().GetTutorNum() != 2)
		{
			SmallUIScript.GetInstance().HideLowerMenu();
		}

		SoundFXManager.GetInstance().PlayPopExit();

		PopUpBoxScript.KillHirePage();

	}

	public void HideRefreshMenu()
	{
		LeanTween.moveY(Header, 2000f , 0.4f).setEase(LeanTweenType.easeOutCubic);

	}

	public void ShowRefreshMenu()
	{
		LeanTween.moveY(Header, 0, 0.4f).setEase(LeanTweenType.easeOutCubic);

	}

	public void dataInput (UserEmployee _ue)
	{
		ITL.PutText (0, "1");

		// In tutorial steps 1 and 2 the coin price reads "Free", matching BuyWithCoin, which
		// charges nothing in those steps.
		if (TowerFloorScript.GetInstance().GetTutorNum() == 1 || TowerFloorScript.GetInstance().GetTutorNum() == 2)
        {
			ITL.PutText(5,"Free");
		}
        else
        {
			ITL.PutText(5, FormatUtils.FormatCostNoSign((int)FormulaUtils.GetEmployeeHireCost_Coin(casheEmployee)));
		}

		ITL.PutText(6, (int)FormulaUtils.GetEmployeeHireCost_Gem(casheEmployee));
		staffPagePopUpInfo.Setup (_ue);

		The_star.SetNumActive ( (int)_ue.getEmployeeRarity () );
	}

	/// <summary>
	/// Recomputes the same tiered fee as Opening; for example office level 12 gives 12*80 = 960,
	/// and level 20 gives 20*100 = 2000.
	/// </summary>
	public void ResetCost()
	{
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		ObscuredDouble fee = 50;

		if (userProfile.getUserOfficeLv () > 15)
		{
			fee = (userProfile.getUserOfficeLv ())*100;
		}
		else if (userProfile.getUserOfficeLv () > 10)
		{
			fee = (userProfile.getUserOfficeLv ())*80;
		}
		else if (userProfile.getUserOfficeLv() > 3)
		{
			fee =  ( (int)userProfile.getUserOfficeLv() )*50;
		}

		costRefreshLabel.text = FormatUtils.FormatDPS (fee);



	}

	public void OpenRefreshMenu()
	{
		// The refresh menu can't be opened in tutorial steps 1 and 2.
		if (TowerFloorScript.GetInstance().GetTutorNum() == 1 || TowerFloorScript.GetInstance().GetTutorNum() == 2)
		{
            return;
        }

		RecuritBox_black.SetActive (true);

		LeanTween.moveY (RecuritBox_movable, 0, 0.4f).setEase(LeanTweenType.easeOutCubic);
	}

	public void CloseRefreshMenu()
	{
		RecuritBox_black.SetActive (false);

		LeanTween.moveY (RecuritBox_movable, 2000f, 0.4f).setEase(LeanTweenType.easeInCubic);
	}

	public Button payForRefreshButton;

	public void PayForRefresh()
	{

		if (TowerFloorScript.GetInstance().GetTutorNum() == 1)
		{
			return;
		}

		// The button stays disabled until Refresh re-enables it at the end of the loading
		// animation, so a refresh can't be paid for twice; if coins fall short it is re-enabled at
		// once.
		payForRefreshButton.interactable = false;

		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();

		ObscuredDouble fee = 50;

		if (userProfile.getUserOfficeLv () > 15)
		{
			fee = (userProfile.getUserOfficeLv ())*100;
		}
		else if (userProfile.getUserOfficeLv () > 10)
		{
			fee = (userProfile.getUserOfficeLv ())*80;
		}
		else if (userProfile.getUserOfficeLv () > 3)
		{
			fee =  ( (int)userProfile.getUserOfficeLv() )*50;
		}

		// Tutorial step 6 skips both the coin check and the charge.
		if (userProfile.getUserCoins() >= fee || TowerFloorScript.GetInstance().GetTutorNum() == 6)
		{

			SoundFXManager.GetInstance().PlaySpendCoinToPurchase();

			Refresh_LoadingAnimation();

			if (TowerFloorScript.GetInstance().GetTutorNum() != 6)
				StaticHelper.addUserProfileValue_Coin(-fee);

			hintGroup.gameObject.SetActive(false);

			// The tutorial is advanced here, and Refresh advances it again once the loading
			// animation ends.
			if (TowerFloorScript.GetInstance().GetTutorNum() == 6)
			{
				LateTutorScript.GetInstance().OnClick();
			}
		}
		else
		{
			SoundFXManager.GetInstance().PlayPopUpCute();

			PopUpBoxScript.CallAnyToCoind(fee);

			payForRefreshButton.interactable = true;
		}

	}

	public CanvasGroup loadingGroup;
	public RectTransform loadingBar;

	/// <summary>
	/// Chained tweens: a 0.5 s fade in, a 1.5 s bar fill from zero width, then a 0.3 s fade out, so
	/// Refresh(1) runs about 2.3 s after payment.
	/// </summary>
	void Refresh_LoadingAnimation()
	{
		loadingGroup.gameObject.SetActive (true);

		LeanTween.alphaCanvas (loadingGroup, 1,0.5f).setFrom(0).setOnComplete(() =>
			{
				LeanTween.scale(loadingBar, Vector3.one, 1.5f).setFrom(new Vector3(0,1,1)).setOnComplete(() =>
					{
						LeanTween.alphaCanvas (loadingGroup, 0,0.3f).setOnComplete(() =>
						{
							loadingGroup.gameObject.SetActive(false);

							hintGroup.gameObject.SetActive(false);

							Refresh(1);
						});
					});
			});
		
	}

	/// <summary>
	/// Clears empty slots, selects pool id (1 from every caller here), regenerates and redraws the
	/// candidates, then restarts the 8-hour finish time. The HR status is not changed here.
	/// </summary>
	public void Refresh (int id)
	{
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();

		FloorHRScript.getInstance().RemoveNone ();

		FloorHRScript.getInstance().SetPool (id);

		FloorHRScript.getInstance().RefreshAll (true);

		FloorHRScript.getInstance().SetupChar();

		StaticHelper.ShowPopUpMessage (GameText.getInstance().langMap[100198]);

		userProfile.setUserHRFinishTime(StaticHelper.getTimeInJavaLong ( UnbiasedTime.Instance.Now() + new System.TimeSpan(8,0,0) ) );

		RefreshTimer(countDownTimeLabel);

		payForRefreshButton.interactable = true;

		if (TowerFloorScript.GetInstance().GetTutorNum() == 6)
		{
			LateTutorScript.GetInstance().OnClick();
		}
	}

	public void BuyWithCoin()
	{
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();

		// In tutorial steps 1 and 2 the coin check passes regardless, and the charge below is
		// skipped.
		if (userProfile.getUserCoins() >= (int)FormulaUtils.GetEmployeeHireCost_Coin(casheEmployee) || TowerFloorScript.GetInstance().GetTutorNum() == 1 || TowerFloorScript.GetInstance().GetTutorNum() == 2)
		{

			if (TowerFloorScript.GetInstance ().GetTutorNum () == 1|| TowerFloorScript.GetInstance ().GetTutorNum () == 2)
			{
				LateTutorScript.GetInstance ().OnClick ();
			}



			if (TowerFloorScript.GetInstance ().GetTutorNum () != 1 && TowerFloorScript.GetInstance ().GetTutorNum () != 2)
			{
				StaticHelper.addUserProfileValue_Coin(0 - (int)FormulaUtils.GetEmployeeHireCost_Coin(casheEmployee));
			}




			// Only the coin path sets setting 4820.
			StaticHelper.setUserSettingMapItem(4820,1);

			SetAnimate (casheEmployee);
			preAnimate ();
			startAnimate ();

			// The employee map is keyed by employee ID; a hire sets level 1 and found, and
			// UpdateUserProfile saves the change.
			userProfile.getUserEmployeeMap()[casheEmployee.getEmployeeID()].setEmployeeLevel(1);
			userProfile.getUserEmployeeMap()[casheEmployee.getEmployeeID()].setEmployeeIsFound(true);
			StaticHelper.UpdateUserProfile(userProfile);
			StaticHelper.addUserSettingMapValue(1502,1); //use HR 1 time

			AnalyticsManager.Analytic_HireTalents();

			freshPoolAfterHire();

			SoundFXManager.GetInstance().PlaySpendCoinToPurchase();
		}
		else
		{
			StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[100012]);
		
			SoundFXManager.GetInstance().PlaySmallClick();
		}
	}

	public void BuyWithGem()
	{
		// Gem hiring is refused in tutorial steps 6 and 1. In step 2 the check below returns after
		// the balance test, so no hire happens.
		if (TowerFloorScript.GetInstance().GetTutorNum() == 6)
		{
			return;
		}

		if (TowerFloorScript.GetInstance().GetTutorNum() == 1)
		{
			return;
		}

        DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();

		if (userProfile.getUserDiamond() >= (int)FormulaUtils.GetEmployeeHireCost_Gem(casheEmployee))
		{
			if (TowerFloorScript.GetInstance().GetTutorNum() == 1 || TowerFloorScript.GetInstance().GetTutorNum() == 2)
			{
				return;
			}

			SetAnimate (casheEmployee);
			preAnimate ();
			startAnimate();

			StaticHelper.addUserProfileValue_Gem(0 - (int)FormulaUtils.GetEmployeeHireCost_Gem(casheEmployee));
			userProfile.getUserEmployeeMap()[casheEmployee.getEmployeeID()].setEmployeeLevel(1);
			userProfile.getUserEmployeeMap()[casheEmployee.getEmployeeID()].setEmployeeIsFound(true);
			StaticHelper.UpdateUserProfile(userProfile);
			StaticHelper.addUserSettingMapValue(1502,1);//use HR 1 time

			AnalyticsManager.Analytic_HireTalents();

			freshPoolAfterHire();

			SoundFXManager.GetInstance().PlaySpendDiamondToPurchase();
		}
		else
		{
			PopUpBoxScript.CallAnyToDiamond();

		}
	}

	/// <summary>
	/// Removes the hired candidate by its pool id, leaves lower mode, redraws the floor and slides
	/// the lower panel away.
	/// </summary>
	void freshPoolAfterHire()
	{
		FloorHRScript.getInstance().RemoveOne (pickedId);


		FloorHRScript.getInstance ().OutLowerMode ();

		FloorHRScript.getInstance().SetupChar();

		LeanTween.moveY(Lower, -2000f, 0.4f).setEase(LeanTweenType.easeInCubic);
	}

	public void outAnimate ()
	{
		// Presses during the reveal are ignored until startAnimate's final tween sets canOutAni
		// back to true.
		if (!canOutAni)
		{
			return;
		}

		if (TowerFloorScript.GetInstance ().GetTutorNum () == 1 || TowerFloorScript.GetInstance ().GetTutorNum () == 2)
		{
			LateTutorScript.GetInstance ().OnClick ();
		}

		LeanTween.scale(animate_ITL.RectItem[0], Vector3.zero, 0.5f).setEase(LeanTweenType.easeOutCubic).setOnComplete(() => 
			{
				animate_ITL.gameObject.SetActive(false);

			}
		);

		// As in SetupTemp, the hint appears only when no candidates are waiting.
		if (FloorHRScript.getInstance().GetCurrentWaiting() > 0)
		{
			hintGroup.gameObject.SetActive(false);
		}
		else
		{
			hintGroup.gameObject.SetActive(true);
		}
		
		


		backToNoChoose ();
	}

	public void Press4Bar()
	{
		PopUpBoxScript.CallAbilityHint ();
	}

	public void backToNoChoose()
	{
		// In tutorial step 1 the lower panel stays open and the floor selection is kept.
		if (TowerFloorScript.GetInstance ().GetTutorNum () == 1)
		{
			return;
		}

		LeanTween.moveY(Lower, -2000f, 0.4f).setEase(LeanTweenType.easeOutCubic);
		ShowRefreshMenu();

		FloorHRScript.getInstance().ToUnclickStaff();


	}


	public void SetAnimate(DataObject.UserEmployee _ue)
	{
		animate_ITL.PutText(0,GameText.getInstance().GetEmployeeName( (int)_ue.getEmployeeID()));

		// Rarity above 1 picks a character sprite by employee ID, and lower rarity picks a minion
		// sprite by common face id; both subtract 1 to turn a 1-based id into a 0-based index.
		if ((int)_ue.getEmployeeRarity() > 1 )
		{
			animate_ITL.ChangeSpriteWithSize(0, SpriteChooserHelper.GetInstance().characterStandSC.GetSprite(
				                                 (int)_ue.getEmployeeID() - 1));
		}
		else
		{
			animate_ITL.ChangeSpriteWithSize(0, SpriteChooserHelper.GetInstance().minionStandSC.GetSprite(
				                                 (int)_ue.getEmployeeCommonFaceId() -1));
		}

		animate_ITL.ExtraItem[0].GetComponent<ChildRedirector>().SetNumActive((int)_ue.getEmployeeRarity());

	}

	/// <summary>
	/// Item 0 starts at full size and items 1 to 7 start collapsed, so startAnimate can grow them
	/// in stages.
	/// </summary>
	private void preAnimate()
	{
		animate_ITL.gameObject.SetActive(true);

		animate_ITL.RectItem[0].transform.localScale = new Vector3(1,1,1);
		animate_ITL.RectItem[1].transform.localScale = new Vector3(0,0,1);
		animate_ITL.RectItem[2].transform.localScale = new Vector3(0,0,1);
		animate_ITL.RectItem[3].transform.localScale = new Vector3(0,0,1);
		animate_ITL.RectItem[4].transform.localScale = new Vector3(0,0,1);
		animate_ITL.RectItem[5].transform.localScale = new Vector3(0,0,1);
		animate_ITL.RectItem[6].transform.localScale = new Vector3(0,0,1);
		animate_ITL.RectItem[7].transform.localScale = new Vector3(0,0,1);
	}

	/// <summary>
	/// Timeline: item 1 grows at 0 s, items 2 and 3 at 0.5 s, the speech starts when item 3
	/// finishes at 1 s, items 4 and 5 grow at 1 s, and items 6 and 7 at 1.5 s. canOutAni turns true
	/// again at about 2 s.
	/// </summary>
	private void startAnimate()
	{
		canOutAni = false;

		SoundFXManager.GetInstance().PlayCollectItemOrMenu();

		LeanTween.scale(animate_ITL.RectItem[1], Vector3.one, 0.5f).setEase(LeanTweenType.easeOutCubic);
		LeanTween.scale(animate_ITL.RectItem[2], Vector3.one, 0.5f).setEase(LeanTweenType.easeOutCubic).setDelay(0.5f);
		LeanTween.scale(animate_ITL.RectItem[3], Vector3.one, 0.5f).setEase(LeanTweenType.easeOutCubic).setDelay(0.5f).setOnComplete(() => 
			{
				
				animate_ITL.ExtraItem[1].GetComponent<SpeechTyper>().TypeSpeech(
					100196, 1f);
			}

		);


		LeanTween.scale(animate_ITL.RectItem[4], Vector3.one, 0.5f).setEase(LeanTweenType.easeOutCubic).setDelay(1);
		LeanTween.scale(animate_ITL.RectItem[5], Vector3.one, 0.5f).setEase(LeanTweenType.easeOutCubic).setDelay(1);
		LeanTween.scale(animate_ITL.RectItem[6], Vector3.one, 0.5f).setEase(LeanTweenType.easeOutCubic).setDelay(1.5f);
		LeanTween.scale(animate_ITL.RectItem[7], Vector3.one, 0.5f).setEase(LeanTweenType.easeOutCubic).setDelay(1.5f).setOnComplete(() => 
			{
				canOutAni = true;

			}
		);
	}
}
