/*
 * Drives the panel for one trip slot. In that slot an assigned employee is sent out with a coin
 * budget, gathers random items over time, is recalled, and the items are then collected into the
 * player's inventory or sold. Setup reads the cached UserTripping and the employee's working state
 * (7 choosing a budget, 4 out, 5 returning, 6 items ready) and rebuilds the page, buttons and item
 * row from them. Button handlers change that state or the trip times, then call Setup again to
 * redraw. While the employee is out or returning, the one-second Loop1S timer advances nowSecond,
 * adds items and moves to state 6 when the return ends.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Xml.Serialization;
using System;
using DataObject;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using SmoothMoves;

public class TrippingPageObject : MonoBehaviour
{
	public GameObject Page_WaitForAssign;
	public GameObject Page_SelectBudget;
	public GameObject Page_Tripping;

	public Text[] budget_Text;
	public GameObject[] SelectedBudget_Tick;
	public GameObject Gotrip_Button;
	public GameObject Gotrip_No_Button;
	/// <summary>
	/// Coin amount picked in ChooseBudget and spent by GoTrip, held as an anti-cheat obscured int.
	/// </summary>
	ObscuredInt ChooseCoin;

	public Text  EmployeeLog;
	public Text  RemainBudget;
	public Text  ReturnImmi_Gem_Text;
	public Text  Time_Text;

	public GameObject BackButton;
	public GameObject ImmiButton;
	public GameObject ResumeButton;
	public GameObject Sellbutton;
	public GameObject CollectButton;
	public GameObject CollectButton_Full;

	public GameObject Returning_Label;
	public GameObject SpentTime_Label;


	/// <summary>
	/// Seconds counter whose meaning depends on state: time spent out in state 4, seconds left on
	/// the return in state 5.
	/// </summary>
	ObscuredDouble nowSecond = 0;

	public Image EmployeeIcon;
	/// <summary>
	/// Walk-cycle frames for the icon, stepped through by KeepWalking using iconPointer.
	/// </summary>
	Sprite[] bodyAction;
	int iconPointer;

	public Text Employee_Name;
	public Text Employee_CP;
	public Text Employee_State;
	public Text Employee_Level;

	public GameObject EmptyPart;
	public GameObject AssignedPart;

	public GameObject Assign_Button;
	public GameObject itemBar;
	public RectTransform itemListRect;

	public TrippingItemObject itemList_Obj;
	/// <summary>
	/// Row widgets keyed 1..n to mirror the trip's item map keys, so the same key finds both an
	/// item and its widget.
	/// </summary>
	Dictionary<int , TrippingItemObject> gotItemMap = new Dictionary<int , TrippingItemObject>();

	UserTripping cacheUT;
	UserEmployee cacheUE;


	SwapStaffPageManager swapStaffPageManager;

	void OnDestroy(){

		swapStaffPageManager = null;
		cacheUE = null;
		cacheUT = null;
	}

	public void Setup(UserTripping _ut)
	{
		// Both timers are cancelled first, so repeated Setup calls, including those made from
		// Loop1S itself, leave at most one of each running.
		CancelInvoke("KeepWalking");
		if(IsInvoking("Loop1S"))
		{
			CancelInvoke("Loop1S");
		}

		UserProfile _up = StaticHelper.GetUserProfile();
		cacheUT = _ut;

		// An employee index of 0 marks an empty slot.
		if(_ut.getUserTripEmployeeIndex() == 0)
		{
			// Empty
			AssignedPart.SetActive (false);
			EmptyPart.SetActive (true);
			Page_WaitForAssign.SetActive(true);
			Page_SelectBudget.SetActive(false);
			Page_Tripping.SetActive(false);
			itemBar.SetActive (false);
		}
		else
		{
			// Assigned
			AssignedPart.SetActive (true);
			EmptyPart.SetActive (false);
			itemBar.SetActive (true);

			cacheUE = _up.getUserEmployeeMap()[_ut.getUserTripEmployeeIndex()];
			Employee_Level.text = "Lv. " + cacheUE.getEmployeeLevel();
			// Rarity above 1 picks the character sheet by employee ID minus one, and lower rarity
			// picks the common sheet by face ID minus one, so both IDs are 1-based.
			if(cacheUE.getEmployeeRarity() > 1)
			{
				EmployeeIcon.sprite = SpriteChooserHelper.GetInstance ().getSC(SpriteChooserID.characterStandSC).GetSprite(cacheUE.getEmployeeID() - 1);
			}
			else
			{
				EmployeeIcon.sprite = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.minionStand).GetSprite(cacheUE.getEmployeeCommonFaceId() - 1);
			}

			// On iPhone, or when the iOS character mode flag is set, employee ID 1 shows frame 13
			// of the minion sheet instead.
			if (Application.platform == RuntimePlatform.IPhonePlayer || GameStartUpManager.GetInstance().isIOSCharMode) {
				if (cacheUE.getEmployeeID() == 1) {
					EmployeeIcon.sprite = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.minionStand).GetSprite (13);
				}
			} 


			EmployeeIcon.SetNativeSize();

			Employee_State.text = string.Empty;
			Employee_Name.text = GameText.getInstance().GetEmployeeName(cacheUE.getEmployeeID());

			// CP is shown against a fresh room at level 1, so the figure does not depend on the
			// employee's real room.
			UserShopRoom _usr = new UserShopRoom();
			_usr.setUserShopRoomLevel(1);

			Employee_CP.text = string.Empty + (int)(double)AssemblyCSharp.FormulaUtils.CalculateCPValue(_usr,cacheUE);

			DateTime _dt = UnbiasedTime.Instance.Now();
			if(cacheUE.getEmployeeWorkingState() == 7 )
			{ //  choose Budget
				itemBar.SetActive (false);
				Page_WaitForAssign.SetActive(false);
				Page_SelectBudget.SetActive(true);
				Page_Tripping.SetActive(false);


				// Each budget button shows CalBudget for its index, e.g. 1000, 2000 and 4000 for
				// the first three.
				for(int a = 0 ; a < budget_Text.Length ; a ++)
				{
					budget_Text[a].text = AssemblyCSharp.FormatUtils.FormatCoins(CalBudget(a));
				}

				// Passing -1 clears every tick and shows the disabled trip button until a budget
				// is picked.
				ChooseBudget(-1);

				Gotrip_Button.SetActive(false);
				Gotrip_No_Button.SetActive(true);
			}
			else if (cacheUE.getEmployeeWorkingState() == 4)
			{
				//  In the trip
				Page_WaitForAssign.SetActive(false);
				Page_SelectBudget.SetActive(false);
				Page_Tripping.SetActive(true);

				Returning_Label.SetActive(false);
				SpentTime_Label.SetActive(true);

				Assign_Button.SetActive(false);
				BackButton.SetActive(true);
				ImmiButton.SetActive(true);
				ResumeButton.SetActive(false);
				Sellbutton.SetActive(false);
				CollectButton.SetActive(false);
				CollectButton_Full.SetActive(false);


				DateTime _dtStart = StaticHelper.getTimeFromJavaLong(cacheUT.getUserTripStartTime());
				// Time elapsed since departure, so the counter resumes at the right value when the
				// panel is reopened.
				nowSecond = (_dt - _dtStart).TotalSeconds;

				// A negative x scale mirrors the icon while the employee is out, and state 5
				// restores a positive scale.
				LeanTween.scaleX(EmployeeIcon.gameObject , Mathf.Abs(EmployeeIcon.transform.localScale.x) * - 1.0f , 0.0f);

				SetCharacter();
				ReturnImmi_Gem_Text.text = string.Empty + (int)(double)AssemblyCSharp.FormulaUtils.CalImmiBackGem((double)nowSecond);

				EmployeeLog.GetComponent<SpeechTyper> ().TypeSpeech (100208 , 0.5f);

				InvokeRepeating("Loop1S" , 1.0f , 1.0f);
			}
			else if (cacheUE.getEmployeeWorkingState() == 5)
			{
				//  COming back
				Page_WaitForAssign.SetActive(false);
				Page_SelectBudget.SetActive(false);
				Page_Tripping.SetActive(true);

				Returning_Label.SetActive(true);
				SpentTime_Label.SetActive(false);

				Assign_Button.SetActive(false);
				BackButton.SetActive(false);
				ImmiButton.SetActive(true);
				ResumeButton.SetActive(true);
				Sellbutton.SetActive(false);
				CollectButton.SetActive(false);
				CollectButton_Full.SetActive(false);

				DateTime _dtStart = StaticHelper.getTimeFromJavaLong(cacheUT.getUserTripBackEndTime());
				// Here nowSecond is the time left until the return ends, which also prices the
				// instant return.
				nowSecond = (_dtStart - _dt).TotalSeconds;

				LeanTween.scaleX(EmployeeIcon.gameObject , Mathf.Abs(EmployeeIcon.transform.localScale.x) , 0.0f);

				SetCharacter();
				ReturnImmi_Gem_Text.text = string.Empty + (int)(double)AssemblyCSharp.FormulaUtils.CalImmiBackGem((double)nowSecond);
				RemainBudget.text = string.Empty;

				EmployeeLog.GetComponent<SpeechTyper> ().TypeSpeech (100208 , 0.5f);
				// This timer starts with no delay so the countdown fills in at once, while the
				// state 4 timer first ticks after one second.
				InvokeRepeating("Loop1S" , 0.0f , 1.0f);
			}
			else if (cacheUE.getEmployeeWorkingState() == 6)
			{
				//  Got the item
				Page_WaitForAssign.SetActive(false);
				Page_SelectBudget.SetActive(false);
				Page_Tripping.SetActive(true);

				Returning_Label.SetActive(false);
				SpentTime_Label.SetActive(false);

				Assign_Button.SetActive(false);
				BackButton.SetActive(false);
				ImmiButton.SetActive(false);
				ResumeButton.SetActive(false);
				Sellbutton.SetActive(true);
				CollectButton.SetActive(true);
				CollectButton_Full.SetActive(true);

				Time_Text.text = string.Empty;

				// Only one of the two collect buttons turned on above stays visible after this
				// check.
				CheckInventoryFull();
			}


			// Widgets are created only for keys beyond those already built; e.g. with 2 widgets
			// and 5 items it adds keys 3 to 5 at x = 660, 990 and 1320.
			for(int a = gotItemMap.Count + 1 ; a <= cacheUT.getUserTripItemMap().Count ; a ++)
			{
				TrippingItemObject _obj = (TrippingItemObject)GameObject.Instantiate(itemList_Obj);
				_obj.gameObject.SetActive(true);
				_obj.transform.SetParent(itemList_Obj.transform.parent);
				_obj.transform.localScale = Vector3.one;
				_obj.GetComponent<RectTransform>().offsetMax = itemList_Obj.GetComponent<RectTransform>().offsetMax;
				_obj.GetComponent<RectTransform>().offsetMin = itemList_Obj.GetComponent<RectTransform>().offsetMin;
				_obj.GetComponent<RectTransform>().pivot = itemList_Obj.GetComponent<RectTransform>().pivot;
				_obj.transform.localPosition = new Vector3(0.0f + ((a-1) * 330.0f) , 115.0f , 0.0f);

				gotItemMap.Add(a , _obj);
			}

			// Widgets for keys past the item count are destroyed, as after a sale.
			if(gotItemMap.Count > cacheUT.getUserTripItemMap().Count)
			{
				int _gotMapCount = gotItemMap.Count;
				for(int a = cacheUT.getUserTripItemMap().Count + 1 ; a <= _gotMapCount; a ++)
				{
					GameObject.Destroy(gotItemMap[a].gameObject);
					gotItemMap.Remove(a);
				}

			}


			// Every widget is rebound to its item on each call, since selling shifts items to
			// lower keys.
			for(int a = 1 ; a <= cacheUT.getUserTripItemMap().Count ; a ++)
			{
				TrippingItemObject _obj =  gotItemMap[a];
				_obj.setup(cacheUT.getUserTripItemMap()[a], this , cacheUE);
			}

			// The row is 330 wide per item, matching the spacing above, so the scroll area fits
			// every item.
			itemListRect.sizeDelta = new Vector2( (330.0f *  cacheUT.getUserTripItemMap().Count ) , itemListRect.sizeDelta.y);
		}
	}








	void CheckInventoryFull()
	{
		UserProfile _up = StaticHelper.GetUserProfile();

		CollectButton.SetActive(false);
		CollectButton_Full.SetActive(false);
		// The slot counts as full when held items plus trip items exceed the cap; e.g. 48 held and
		// 3 found with a cap of 50 gives 51 > 50, so the full button shows.
		if((_up.getUserEmployeeItemMap().Count + cacheUT.getUserTripItemMap().Count) > (int)(double)_up.getUserEmployeeItemMaxInventory())
		{
			CollectButton_Full.SetActive(true);
		}
		else
		{
			CollectButton.SetActive(true);
		}
	}




	void Loop1S()
	{
		Time_Text.text = GameText.getInstance().langMap[100212] + " : ";
		// In state 4 the counter grows by one per tick, capped at the trip length the formula
		// derives from the budget, so nothing more accrues once that time is used.
		if (cacheUE.getEmployeeWorkingState() == 4)
		{
			//  In the trip
			nowSecond = Mathf.Min((float)(double)nowSecond + 1 , (float)(double)AssemblyCSharp.FormulaUtils.CalTripBudgetToTime_InSecond(cacheUE , cacheUT));



			// When the formula's item count for the time so far exceeds the items held, the
			// missing ones are added as random picks at keys count+1 onward, and Setup rebuilds
			// the row; Setup also restarts this timer and resets nowSecond from the start time.
			int _oldItemCap = cacheUT.getUserTripItemMap().Count;
			int _newItemCap = (int)(double)AssemblyCSharp.FormulaUtils.CalTripItemsGet(cacheUE,nowSecond);
			if(_oldItemCap < _newItemCap)
			{
				for(int a = cacheUT.getUserTripItemMap().Count , b = 1 ; b <= (_newItemCap - _oldItemCap) ; b ++)
				{
					GameItem _gi = new GameItem();
					_gi.copyFrom( ItemDatabase.getInstance().GetRandomItem_ForTipping(cacheUE) );
					cacheUT.getUserTripItemMap().Add(cacheUT.getUserTripItemMap().Count + 1 , _gi);
				}
				Setup(cacheUT);
			}


			RemainBudget.text = string.Empty + (int)AssemblyCSharp.FormulaUtils.CalTripNowBudget(cacheUE , nowSecond , cacheUT);

		}
		else if (cacheUE.getEmployeeWorkingState() == 5)
		{
			//  COming back
			DateTime _dtStart = StaticHelper.getTimeFromJavaLong(cacheUT.getUserTripStartTime());
			DateTime _dtNow = UnbiasedTime.Instance.Now();
			DateTime _dtEnd = StaticHelper.getTimeFromJavaLong(cacheUT.getUserTripBackEndTime());


			// In state 5 the counter is the time left until the return ends.
			nowSecond = (_dtEnd - _dtNow).TotalSeconds;
			// When the return is over, the employee moves to state 6 and Setup shows the items;
			// returning here leaves the labels Setup just set untouched.
			if((_dtEnd - _dtNow).TotalSeconds <= 0)
			{
				if(IsInvoking("Loop1S"))
				{
					CancelInvoke("Loop1S");
				}
				cacheUE.setEmployeeWorkingState(6);
				Setup(cacheUT);
				return;
			}

			// Time spent out is recovered as two thirds of start-to-return-end, since Comeback
			// sets the return to half the time out; e.g. 600 s out gives a 300 s return, 900 s in
			// all, and 900 × 2 / 3 = 600.
			RemainBudget.text = string.Empty + (int)AssemblyCSharp.FormulaUtils.CalTripNowBudget(cacheUE , (_dtEnd - _dtStart).TotalSeconds * 2.0f / 3.0f  , cacheUT);
			ReturnImmi_Gem_Text.text = string.Empty + (int)(double)AssemblyCSharp.FormulaUtils.CalImmiBackGem((double)nowSecond);
			Time_Text.text = GameText.getInstance().langMap[100213] +" : ";
		}

		// Range(1,100) yields 1 to 99, so values 93 to 99 give about a 7% chance per tick of a new
		// line, chosen from three text IDs starting at 100208.
		if(UnityEngine.Random.Range(1,100) > 92)
		{
			EmployeeLog.GetComponent<SpeechTyper> ().TypeSpeech (100208 + UnityEngine.Random.Range(0,3) , 0.5f);
		}


		AssemblyCSharp.FormulaUtils.CalTripState(cacheUE, cacheUT, (double)nowSecond, Employee_State);

		Time_Text.text = AssemblyCSharp.FormatUtils.TimeInMinHour(nowSecond);
	}






	public void AssignEmployee()
	{
		SoundFXManager.GetInstance ().PlayPopUpCute ();
		// The swap page prefab is created once and reused on later calls.
		if(swapStaffPageManager == null)
		{
			GameObject cell_obj = (GameObject)Instantiate(Resources.Load("Melranor/SwapStaffPage_Pf"));
			cell_obj.transform.parent = BigUIScript.GetInstance().Canvas_Main;
			cell_obj.transform.localScale = Vector3.one;
			cell_obj.GetComponent<RectTransform>().offsetMax = Vector2.zero;
			cell_obj.GetComponent<RectTransform>().offsetMin = Vector2.zero;
			cell_obj.transform.localPosition = Vector3.zero;
			swapStaffPageManager =  cell_obj.GetComponent<SwapStaffPageManager>();
			SoundFXManager.GetInstance ().PlayPopBright ();
		}

		swapStaffPageManager.SetUp(new UserShopRoom() , null , EmployeeAssignMode.Trip , 1);

		// During tutorial step 2 this click also advances the tutorial.
		if(TowerFloorScript.GetInstance().GetTutorNum() == 2)
		{
			LateTutorScript.GetInstance().OnClick();
		}
	}

	void SetCharacter()
	{
		// Loads the walk frames of the slot's employee and restarts from frame 0; cancelling first
		// keeps a single KeepWalking chain.
		bodyAction = MovingCharHelper.GetInstance ().GetChacterMove_BodyFront (StaticHelper.GetUserProfile().getUserEmployeeMap()[cacheUT.getUserTripEmployeeIndex()]);
		iconPointer = 0;

		CancelInvoke("KeepWalking");
		KeepWalking();
	}

	void KeepWalking()
	{
		EmployeeIcon.sprite = bodyAction[iconPointer];
		EmployeeIcon.SetNativeSize ();

		iconPointer ++;
		// After the last frame the pointer wraps to 1, so frame 0 shows only once at the start;
		// with 4 frames the order is 0, 1, 2, 3, 1, 2, 3.
		iconPointer = (iconPointer >= bodyAction.Length) ? 1 : iconPointer;

		// Each call schedules the next, giving one frame every 0.15 s until cancelled.
		Invoke ("KeepWalking", 0.15f);
	}

	//  BackButton
	public void Comeback()
	{
		if(IsInvoking("Loop1S"))
		{
			CancelInvoke("Loop1S");
		}
		// A recall sets the return to take half the time already spent out; e.g. 600 s out gives a
		// return ending 300 s from now.
		cacheUE.setEmployeeWorkingState(5);
		DateTime _dt = UnbiasedTime.Instance.Now();
		DateTime _dtNew = _dt.AddSeconds((double)nowSecond/2.0f);
		cacheUT.setUserTripBackEndTime(StaticHelper.getTimeInJavaLong(_dtNew));
		Setup(cacheUT);
	}
	//  ResumeButton
	public void ResumeTrip()
	{
		if(IsInvoking("Loop1S"))
		{
			CancelInvoke("Loop1S");
		}
		// Back in state 4, Setup recounts nowSecond from the original start time.
		cacheUE.setEmployeeWorkingState(4);	
		Setup(cacheUT);
	}
	//  ImmiButton
	public void ComBack_Immi()
	{
		if(IsInvoking("Loop1S"))
		{
			CancelInvoke("Loop1S");
		}
		UserProfile _up = StaticHelper.GetUserProfile();

		DateTime _dtNow = UnbiasedTime.Instance.Now();
		DateTime _dtEnd = StaticHelper.getTimeFromJavaLong(cacheUT.getUserTripBackEndTime());
		if(cacheUE.getEmployeeWorkingState() == 5)
		{
			nowSecond = (_dtEnd - _dtNow).TotalSeconds;
		}

		// Uses the time left on the return, or the time spent out while still out, as the basis
		// for the gem cost. The cost is deducted
		// only when the player has enough gems; otherwise the diamond shop prompt opens.
		if(_up.getUserDiamond() < AssemblyCSharp.FormulaUtils.CalImmiBackGem((double)nowSecond) )
		{
			PopUpBoxScript.CallAnyToDiamond();
			return;
		}

		StaticHelper.addUserProfileValue_Gem(-1.0f * (double)AssemblyCSharp.FormulaUtils.CalImmiBackGem((double)nowSecond) );
		// After paying, the profile's trip cap value goes up by one and the items show as ready in
		// state 6.
		_up.setUserTripCap(_up.getUserTripCap() + 1.0f);

		cacheUE.setEmployeeWorkingState(6);
		Setup(cacheUT);
	}
	//  CollectButton
	public void Collect()
	{
		UserProfile _up = StaticHelper.GetUserProfile();
		int _upItemCap = (int)(double)_up.getUserEmployeeItemMaxInventory();

		// This is the same fullness test as CheckInventoryFull; when the inventory is full, a
		// message is shown and nothing moves.
		if((_up.getUserEmployeeItemMap().Count+cacheUT.getUserTripItemMap().Count) > _upItemCap )
		{
			StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[100197]);
			return;
		}

		// c is fixed before the loop, so removing entries inside it does not shorten the loop;
		// each item's icon clone flies to the inventory button, staggered by 0.1 s per item.
		for(int b = 1 , c = cacheUT.getUserTripItemMap().Count; b <= c ; b ++)
		{
			GameObject _itemIconCloneObj = gotItemMap[b].GetItemIcon_CloneObj();
			_itemIconCloneObj.transform.SetParent(itemListRect.transform);
			LeanTween.moveLocal(_itemIconCloneObj ,new Vector3(275 + UnityEngine.Random.Range(-3,3) * 11.0f , 0 + UnityEngine.Random.Range(-3,3) * 11.0f   , 0) , 0.0f);
			LeftSideButtonManager.GetInstance().ShowInventory(_up.getUserEmployeeItemMap().Count , (float)(double)_up.getUserEmployeeItemMaxInventory() , _up.getUserEmployeeItemMap().Count+1 , b * 0.1f , _itemIconCloneObj , LeftSideButtonManager.LeftSideBarIcon.ItemInventory,false );

			GameItem _gi = new GameItem();
			_gi.copyFrom(cacheUT.getUserTripItemMap()[b]);

			// Keyed and tabbed by the running counter in setting 7100, as the gift box's gear is.
			_gi.setItemTabId((int)(double)_up.getUserSettingMap()[7100].getItemValue());
			_up.getUserEmployeeItemMap().Add((int)(double)_up.getUserSettingMap()[7100].getItemValue() , _gi);
			// The counter is incremented after each item, so the next item gets a new key.
			StaticHelper.addUserSettingMapValue(7100 , 1);
			cacheUT.getUserTripItemMap().Remove(b);
			GameObject.Destroy(gotItemMap[b].gameObject);
			gotItemMap.Remove(b);
		}

		DateTime _dtStart = StaticHelper.getTimeFromJavaLong(cacheUT.getUserTripStartTime());
		DateTime _dtEnd = StaticHelper.getTimeFromJavaLong(cacheUT.getUserTripBackEndTime());
		// Two thirds of start-to-return-end again stands for the time spent out, and is used to
		// pay back any unspent budget as coins.
		nowSecond = (_dtEnd - _dtStart).TotalSeconds * 2.0f / 3.0f;
		if((int)AssemblyCSharp.FormulaUtils.CalTripNowBudget(cacheUE , nowSecond , cacheUT) > 0)
		{
			IconEmitter.GetInstance().Edmit_Coin_2D(CollectButton,(int)AssemblyCSharp.FormulaUtils.CalTripNowBudget(cacheUE , nowSecond , cacheUT) , 1);
		}

		// The trip and employee are reset to an empty slot and idle state 0, and the redraw runs
		// after 0.5 s.
		cacheUT.setUserTripStartTime(0.0f);
		cacheUT.setUserTripBackEndTime(0.0f);
		cacheUT.getUserTripItemMap().Clear();
		cacheUT.setUserTripEmployeeIndex(0);

		cacheUE.setEmployeeWorkingFloor(0);
		cacheUE.setEmployeeWorkingState(0);
		LeanTween.delayedCall(0.5f , delegate() {
			Setup(cacheUT);
		});
	}


	public void SellItem_button()
	{
		// Puts every item widget into its sell mode.
		foreach(TrippingItemObject _ti in gotItemMap.Values)
		{
			_ti.OpenSell();
		}

	}
	public void SellItem(GameItem _gi)
	{
		for(int a = 1 , b = cacheUT.getUserTripItemMap().Count ; a <= b ; a ++)
		{
			// Items are matched by reference, so only the exact GameItem instance held in the map
			// is sold.
			if( cacheUT.getUserTripItemMap()[a] == _gi )
			{
				IconEmitter.GetInstance().Edmit_Coin_2D(gotItemMap[a].GetComponent<RectTransform>(),AssemblyCSharp.FormulaUtils.CalGetEmployeeItemSellPrice(_gi) , 1);
				// Later items shift down one key and the last key is removed, keeping keys
				// contiguous; e.g. selling key 2 of 4 moves 3 to 2 and 4 to 3, then removes 4.
				for(int c = a ; c <= (cacheUT.getUserTripItemMap().Count - 1) ; c ++)
				{
					GameItem _gi_cache = new GameItem();
					_gi_cache.copyFrom(cacheUT.getUserTripItemMap()[c + 1]);

					cacheUT.getUserTripItemMap().Remove(c);
					cacheUT.getUserTripItemMap().Add(c , _gi_cache);
				}
				cacheUT.getUserTripItemMap().Remove(cacheUT.getUserTripItemMap().Count);

				break;
			}
		}
		// Setup then destroys the extra widget and rebinds the rest.
		Setup(cacheUT);
	}



	//  choosing time
	public void ChooseBudget(int budgetID)
	{
		

		// -1 clears the choice without checking coins and leaves ChooseCoin at its last value.
		if(budgetID != -1)
		{
			// A budget the player cannot afford opens the coin shop prompt and leaves the
			// selection unchanged.
			if(CalBudget(budgetID) > StaticHelper.GetUserProfile().getUserCoins())
			{
				PopUpBoxScript.CallAnyToCoind(CalBudget(budgetID));
				return;
			}
			ChooseCoin = (int)CalBudget(budgetID);
		}

		for(int a = 0 ; a < SelectedBudget_Tick.Length ; a ++)
		{
			SelectedBudget_Tick[a].SetActive(a == budgetID);
		}

		Gotrip_Button.SetActive(budgetID == -1 ? false : true);
		Gotrip_No_Button.SetActive(budgetID == -1 ? true : false);
	}

	public void GoTrip()
	{
		if(ChooseCoin > StaticHelper.GetUserProfile().getUserCoins())
		{
			StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[80004]);
			return;
		}
		// Departure deducts the coins, stamps the start time and stores the coin amount as the
		// trip duration value, then Setup shows state 4.
		StaticHelper.addUserProfileValue_Coin(0 - (int)ChooseCoin);
		cacheUT.setUserTripStartTime(StaticHelper.getTimeNowInJavaLong());
		cacheUT.setUserTripDuration(ChooseCoin);
		cacheUE.setEmployeeWorkingState(4);		
		Setup(cacheUT);
	}

	public void GoTrip_NoBudget()
	{
		StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[80067]);
	}








	public void OnDrag()
	{
	}

	public void EndDrag()
	{
	}






	double CalBudget(int ID)
	{
		// Budgets double with each index: ID 0 gives 1000, and ID 2 gives 4000.
		return 1000 * Mathf.Pow(2 , ID);
	}

	void OnApplicationQuit()
	{
		CheckAssigedEmployee();
	}

	public void CheckAssigedEmployee()
	{
		// On quit, an employee still idle or choosing a budget is released and the slot emptied,
		// so no one stays assigned without having left.
		if(cacheUE != null && (cacheUE.getEmployeeWorkingState() == 0 || cacheUE.getEmployeeWorkingState() == 7) )
		{
			cacheUE.setEmployeeWorkingState(0);
			cacheUE.setEmployeeWorkingFloor(0);
			cacheUT.setUserTripEmployeeIndex(0);
		}
	}




}
