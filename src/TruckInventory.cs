/*
 * Singleton popup that runs the refill trips of trucks 1 to 3. Once the game is ready, it sends
 * away any truck with more than 5 seconds left, then polls every second to bring trucks back as
 * they finish. Open binds the popup to one truck's record (currentTrip). The refresh, refill,
 * driver and speed-up methods all read that record, so Open must run before them. A refill spends
 * coins and sets the truck's finish time to now plus its trip time. Count1s then counts down every
 * second until the trip ends or gems clear the wait.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class TruckInventory : MonoBehaviour, IReadyListener {

	public GameObject ShowObject;

	public RectTransform refillPart,refillButton,waitingPart,driverPart,levelupPart;

	public Text truckLevelText, refillCost,refillQty,speedUpText;

	public Image driverIcon;

	public Text countDownTime, countDownDiamond;

	public RectTransform movable,background;

	public Text noDriver;

	public ParticleSystem refillParticle;

	SwapStaffPageManager swapStaffPageManager;

	public AssemblyCSharp.SpendCashIcon spendIconRef;


	//State
	ObscuredInt truckId = 0;
	/// <summary>
	/// Truck record shown by the popup, set by Open and cleared in OnDestroy.
	/// </summary>
	DataObject.UserShopRoom currentTrip;
	/// <summary>
	/// Gem price of the remaining wait; Count1s recomputes it each second and SpeedUpByGem charges
	/// it.
	/// </summary>
	ObscuredDouble diamondNeed = 0f;
	/// <summary>
	/// While true, OnClickRefill returns silently; it stays true while a trip is running or the
	/// truck is level 0.
	/// </summary>
	ObscuredBool isBlocked = true;

	/// <summary>
	/// Default values; RefreshDriver recomputes both from the truck level.
	/// </summary>
	ObscuredDouble costOfRefill = 20;
	ObscuredDouble fillQty = 10;

	ObscuredBool hasDriver = false;

	//Singleton
	static TruckInventory instance;
	public static TruckInventory GetInstance(){
		return instance;
	}
	
	void Awake(){
		// Replaces any earlier instance, and OnDestroy clears it, so GetInstance returns null
		// after this object is destroyed.
		instance = this;

		ShowObject.SetActive(false);
		gameObject.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
	}

	// Use this for initialization
	void Start () {
		// Registers this object as a ready listener; its OnReady runs the start check and starts
		// the poll.
		GameStartUpManager.GetInstance().SubscribeStartGame(this);
	}

	public void OnReady(){
		CheckInit();
		// Polls every second after a first delay of 1 second.
		InvokeRepeating("KeepCheckAll", 1,1);
	}

	void CheckInit(){
		for (int x = 1; x <= 3; x++) {
			DataObject.UserShopRoom truck = StaticHelper.GetUserProfile().getUserTruckMap()[x];
			System.DateTime now = UnbiasedTime.Instance.Now ();
			System.DateTime pr = StaticHelper.getTimeFromJavaLong (truck.getUserBuildUpradeFinishTime ());
			System.TimeSpan t = pr-now;
			
			// Only trucks with more than 5 seconds left are shown as away at start. A trip ending
			// within 5 seconds is left to KeepCheckAll.
			if(t.TotalSeconds>5){
				EntranceScript.GetInstance().TruckGoRefill(x);
			}

		}
	}

	void KeepCheckAll(){
		for (int x = 1; x <= 3; x++) {
			DataObject.UserShopRoom truck = StaticHelper.GetUserProfile().getUserTruckMap()[x];

			System.DateTime now = UnbiasedTime.Instance.Now ();
			System.DateTime pr = StaticHelper.getTimeFromJavaLong (truck.getUserBuildUpradeFinishTime ());
			System.TimeSpan t = pr-now;

			// The window of 1 to 5 seconds spans several 1-second ticks. For example, 4.9, 3.9,
			// 2.9 and 1.9 seconds left all match, so TruckComeBack can be called on several ticks
			// in a row for one trip.
			if(t.TotalSeconds<5 && t.TotalSeconds >1){
				EntranceScript.GetInstance().TruckComeBack(x);
			}

		}
	}

	public void Open(ObscuredInt _truckId){
		truckId = _truckId;

		DataObject.UserProfile up = StaticHelper.GetUserProfile();
		currentTrip = up.getUserTruckMap () [_truckId];
		SoundFXManager.GetInstance().PlayPopUpCute();
		ShowObject.SetActive(true);
		SmallUIScript.GetInstance().OutButton();
		LeanTween.alpha(background,0.6f,0.5f);
		// Slides the panel from y 2000 down to the centre while the background fades to 0.6 alpha.
		LeanTween.move(movable,Vector3.zero,0.5f).setFrom(new Vector3(0,2000,0));
		RefreshDriver ();
		RefreshRefillTimer();
	}

	public void Exit(){
		Debug.LogError("Here");
		SmallUIScript.GetInstance().InButton();
		// Stops any running open tween so it does not fight the closing tweens. ShowObject is
		// disabled only after the slide-out finishes.
		LeanTween.cancel(movable.gameObject);
		LeanTween.cancel(background.gameObject);
		
		LeanTween.alpha(background,0f,0.5f);
		LeanTween.move(movable,new Vector3(0,2000,0),0.5f).setOnComplete(()=>{
			ShowObject.SetActive(false);
		});
		
	}

	public void RefreshRefillTimer(){
		if (currentTrip.getUserShopRoomLevel () > 0) {
			// Count1s both tests whether a trip is running and updates the countdown text.
			// CancelInvoke runs before InvokeRepeating so only one repeating timer exists.
			if (Count1s ()) {
				isBlocked = true;
				waitingPart.gameObject.SetActive(true);
				Count1s ();
				CancelInvoke("Count1s");
				InvokeRepeating ("Count1s", 1, 1);
			} else {
				isBlocked = false;
				refillButton.gameObject.SetActive(true);
				waitingPart.gameObject.SetActive(false);
			}
		}
	}

	bool Count1s(){
		System.DateTime now = UnbiasedTime.Instance.Now ();
		System.DateTime pr = StaticHelper.getTimeFromJavaLong (currentTrip.getUserBuildUpradeFinishTime ());
		System.TimeSpan t = pr-now;
		// A finish time of 0, or any past time, counts as not waiting.
		bool isWaiting = pr > now;
		
		if(isWaiting){
			diamondNeed =AssemblyCSharp.FormulaUtils.CalculateDiamondNeedForTime(t.TotalSeconds);
			countDownDiamond.text = diamondNeed.ToString();
			countDownTime.text = AssemblyCSharp.FormatUtils.TimeInMin(t.TotalSeconds);
		}else{
			refillPart.gameObject.SetActive(true);
			waitingPart.gameObject.SetActive(false);
			isBlocked = false;
			// Resetting the finish time to 0 marks the truck as idle for later checks.
			currentTrip.setUserBuildUpradeFinishTime(0);
		}
		
		return isWaiting;
	}

	public void RefreshDriver(){
		SoundFXManager.GetInstance().PlayPopUpCute();
		if (currentTrip.getUserShopRoomLevel () > 0) {
			truckLevelText.text = GameText.getInstance().langMap[80005]+ " ("+GameText.getInstance().langMap[1004]+" "+currentTrip.getUserShopRoomLevel()+")";

			// Each level adds 20 to the cost and 5 to the quantity. For example, level 3 gives
			// cost 20 + 20*2 = 60 and quantity 10 + 5*2 = 20.
			costOfRefill = 20 + (20 * ((int)currentTrip.getUserShopRoomLevel() - 1));
			fillQty = 10 + (5 * ((int)currentTrip.getUserShopRoomLevel() - 1));

			refillCost.text = AssemblyCSharp.FormatUtils.FormatDPS(costOfRefill);
			refillQty.text = "x"+AssemblyCSharp.FormatUtils.FormatDPS(fillQty);

			//Employee Part
			if(currentTrip.getUserShopRoomEmployeeMap().ContainsKey(1)){

				hasDriver = true;
				noDriver.gameObject.SetActive(false);
				driverIcon.gameObject.SetActive(true);
				DataObject.UserEmployee driver = currentTrip.getUserShopRoomEmployeeMap()[1];
				speedUpText.gameObject.SetActive(true);
				speedUpText.text = GameText.getInstance().langMap[146003].Replace("<NUM>", driver.getEmployeeAbilitySpeed().ToString());
				// Sprite index is the employee ID minus 1, so employee 1 uses item[0].
				driverIcon.sprite = SpriteChooserHelper.GetInstance().characterStandSC.item[driver.getEmployeeID()-1];
			}else{
				hasDriver = false;
				noDriver.gameObject.SetActive(true);
				driverIcon.gameObject.SetActive(false);
				speedUpText.gameObject.SetActive(false);
			}


		} else {
			// A level 0 truck cannot refill: it is blocked and its countdown is stopped.
			hasDriver = false;
			isBlocked = true;
			CancelInvoke("Count1s");
		}
	}

	public void OnClickRefill(){
		// Checks run in order: missing driver shows a message, a running trip returns silently,
		// full storage closes the popup, and too few coins open the coin popup.
		if (!hasDriver) {
			StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[80006]);
			return;
		}

		if(isBlocked)return;

		DataObject.UserProfile up = StaticHelper.GetUserProfile();

		//storage full check
		if (fillQty + up.getUserCurrentInventory () > up.getUserMaxInventory ()) {
			GameObject t = Instantiate(Resources.Load("Melranor/StorageFullNoti")) as GameObject;
			t.GetComponent<RectTransform>().offsetMax = Vector2.zero;
			t.GetComponent<RectTransform>().offsetMin = Vector2.zero;
			t.transform.parent = BigUIScript.GetInstance().Canvas_Main;
			t.transform.localPosition = Vector3.zero;
			t.transform.localScale = Vector3.one;
			t.GetComponent<StorageFullNoti>().Open();
			SuperMarketScript.GetInstance().Close();
			SoundFXManager.GetInstance().PlayCancelButton();
			Exit();
			return;
		}

		//check money
		if (up.getUserCoins () >= costOfRefill) {

			//spend money
			StaticHelper.addUserProfileValue_Coin(-costOfRefill);

			//ok - send truck
			System.DateTime now = UnbiasedTime.Instance.Now ();
			// The trip length in seconds is truncated to an int. RefreshRefillTimer then sees the
			// future finish time and switches to the countdown.
			System.DateTime goDone = now.AddSeconds((int)currentTrip.getUserShopRoomUpgradeTime());
			currentTrip.setUserBuildUpradeFinishTime(StaticHelper.getTimeInJavaLong(goDone));
			RefreshRefillTimer();
			SoundFXManager.GetInstance().PlaySpendCoinToPurchase();
			refillParticle.Play();

			PlayRefill(up);
		} else {
			PopUpBoxScript.CallAnyToCoind(costOfRefill);
			return;
		}

		System.Action toDo = delegate() {
			EntranceScript.GetInstance().TruckGoRefill(truckId);
		} ;

		// During tutorial step 2, sending the truck waits for the manager dialog's callback. The
		// tutorial is advanced once now and once more in that callback.
		if (TowerFloorScript.GetInstance ().GetTutorNum () == 2) {
			ManagerTutor_Big.GetInstance ().ShowBigManager (
				currentTrip.getUserShopRoomEmployeeMap () [1].getEmployeeID (), 
				GameText.getInstance().langMap[100191], delegate() {
				toDo();
				LateTutorScript.GetInstance().OnClick();
			});
			LateTutorScript.GetInstance().OnClick();
		}else{
			toDo();
		}
		Exit();
		
	}

	public void PlayRefill(DataObject.UserProfile _up){
		// Sets inventory entries 1 and 2 to 5, then shows the spent cost as a floating icon at the
		// refill panel's position.
		_up.getUserProjectInventoryMap()[1].setItemValue(5);
		_up.getUserProjectInventoryMap()[2].setItemValue(5);
		AssemblyCSharp.SpendCashIcon newThing = Instantiate(spendIconRef);
		newThing.transform.parent = movable.transform;
		newThing.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
		newThing.GetComponent<RectTransform>().anchoredPosition3D = refillPart.anchoredPosition3D;
		newThing.ShowSpendInfo((int)costOfRefill);
	}

	//Let's Hired a driver !!
	public void OnClickDriver(){
		SoundFXManager.GetInstance().PlayPopUpCute();
		// The staff page is created once and reused on later clicks. It is set up for the current
		// truck's driver slot in Truck mode.
		if (swapStaffPageManager == null) {
			GameObject t = Instantiate (Resources.Load ("Melranor/SwapStaffPage_Pf")) as GameObject;
			t.transform.parent = this.transform.parent;
			t.transform.localScale = Vector3.one;
			t.GetComponent<RectTransform> ().offsetMax = Vector2.zero;
			t.GetComponent<RectTransform> ().offsetMin = Vector2.zero; 
			t.transform.localPosition = new Vector3 (0f, 0f, 0f);
			swapStaffPageManager = t.GetComponent<SwapStaffPageManager> ();
			SoundFXManager.GetInstance().PlayPopBright();
		}
		DataObject.UserProfile up = StaticHelper.GetUserProfile ();
		DataObject.UserShopRoom truck = up.getUserTruckMap () [truckId];
		swapStaffPageManager.SetUp (truck, null, EmployeeAssignMode.Truck, 1);

		if (TowerFloorScript.GetInstance ().GetTutorNum () == 2) {
			LateTutorScript.GetInstance().OnClick();
		}
	}

	public void UpdateDriver(DataObject.UserEmployee _ue){
		DataObject.UserProfile up = StaticHelper.GetUserProfile ();
		DataObject.UserShopRoom truck = up.getUserTruckMap () [truckId];

		// If the slot is empty, a blank employee is added. Otherwise the current driver, if its ID
		// is nonzero, gets working floor 0 to mark it as unassigned.
		if (!truck.getUserShopRoomEmployeeMap ().ContainsKey (1)) {
			truck.getUserShopRoomEmployeeMap ().Add (1, new DataObject.UserEmployee ());
		} else if (truck.getUserShopRoomEmployeeMap () [1] != null) {
						DataObject.UserEmployee currentEmployee = truck.getUserShopRoomEmployeeMap () [1];
						if (currentEmployee.getEmployeeID () != 0) {
								currentEmployee.setEmployeeWorkingFloor (0);
						}
		}

		int oOldWorkPlace = _ue.getEmployeeWorkingFloor ();

		// Working floor encodes the employee's place: positive is a tower floor, negative is a
		// truck ID. For example, -2 means truck 2. The employee's old slot 1 there is removed.
		if (oOldWorkPlace != 0) {
			//if was enter for tower.
			if(oOldWorkPlace>0){
				StaticHelper.GetUserProfile().getUserShopRoomMap()[oOldWorkPlace].getUserShopRoomEmployeeMap().Remove(1);
				TowerFloorScript.GetInstance().KickManagerAway(oOldWorkPlace);
			}else if(oOldWorkPlace<0){
				StaticHelper.GetUserProfile().getUserTruckMap()[-oOldWorkPlace].getUserShopRoomEmployeeMap().Remove(1);
			}
		}

		// If the employee was already this truck's driver, its slot was just removed above, and
		// the indexer assignment adds it back.
		truck.getUserShopRoomEmployeeMap () [1] = _ue;
		// Stores the place as a negative truck ID, matching the encoding read above.
		_ue.setEmployeeWorkingFloor (-Mathf.Abs(truckId));
	}

	public void SpeedUpByGem(){
		DataObject.UserProfile up = StaticHelper.GetUserProfile ();

		// Uses the price from the last Count1s tick. Resetting the finish time to 0 lets
		// RefreshRefillTimer switch straight back to the refill view.
		if (up.getUserDiamond () >= diamondNeed) {
			StaticHelper.addUserProfileValue_Gem(-System.Math.Abs(diamondNeed));
			isBlocked = false;
			currentTrip.setUserBuildUpradeFinishTime(0);
			RefreshRefillTimer();
			refillParticle.Play ();
			SoundFXManager.GetInstance().PlaySpendDiamondToPurchase();
		} else {
			PopUpBoxScript.CallAnyToDiamond();
		}
	}

	public void LevelupClick(){
		SoundFXManager.GetInstance().PlayPopUpCute();
	}

	void OnDestroy(){
		currentTrip=null;
		instance = null;
	}
}
