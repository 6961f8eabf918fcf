/*
 * Drives the popup for one delivery truck: it shows the truck's level, refill cost and quantity,
 * and its driver. A coin payment starts a timed trip, and diamonds end a running trip early. Open
 * must run first, because it sets currentTrip and truckId, which the refresh, timer, refill,
 * driver and speed-up methods all read. After the game signals ready, the component also polls
 * trucks 1 to 3 every second and asks EntranceScript to play their leave or return animations from
 * each truck's finish time. A static instance set in Awake gives other scripts access.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;
using System;
using DataObject;
using AssemblyCSharp;


public class SuperMarketInventory : MonoBehaviour, IReadyListener
{
	public GameObject ShowObject;

	public RectTransform refillPart;
	public RectTransform refillButton;
	public RectTransform waitingPart;
	public RectTransform driverPart;
	public RectTransform levelupPart;

	public Text truckLevelText;

	public Text refillCost;
	public Text refillQty;
	public Text speedUpText;
	public Image driverIcon;
	public Text countDownTime;
	public Text countDownDiamond;

	public RectTransform movable;
	public RectTransform background;
	public Text noDriver;
	public ParticleSystem refillParticle;

	private static SuperMarketInventory instance;

	/// <summary>
	/// Key into the profile's truck map. UpdateDriver stores it negated as a driver's working
	/// floor, so truck 2 becomes -2.
	/// </summary>
	private ObscuredInt truckId = 0;

	/////refill
	private ObscuredDouble diamondNeed = 0;
	/// <summary>
	/// Starts true, so OnClickRefill does nothing until RefreshRefillTimer or Count1s finds no trip
	/// running.
	/// </summary>
	private ObscuredBool isBlocked = true;

	/// <summary>
	/// Defaults that RefreshDriver overwrites from the truck level.
	/// </summary>
	private ObscuredDouble costOfRefill = 20;
	private ObscuredDouble fillQty = 30;

	/// <summary>
	/// Set only by RefreshDriver, from whether employee slot 1 of the current truck is filled.
	/// </summary>
	private ObscuredBool hasDriver = false;

	private DataObject.UserShopRoom currentTrip;

	private SwapStaffPageManager swapStaffPageManager;
	public SpendCashIcon spendIconRef;

	public static SuperMarketInventory  GetInstance ()
	{
		return instance;
	}


	void Awake ()
	{
		instance = this;
		// Registers this component so OnReady is called when the game start is signalled.
		GameStartUpManager.GetInstance ().SubscribeStartGame (this);

		ShowObject.SetActive (false);
		this.gameObject.GetComponent<RectTransform> ().anchoredPosition3D = Vector3.zero;
	}

	private static Action awx;

	public void OnReady()
	{
		CheckInit ();

		// Polls truck timers once a second, starting one second after ready.
		InvokeRepeating ("KeepCheckAll", 1, 1);
	}


	void CheckInit ()
	{
		// Trucks are looked up by keys 1 through 3, so all three must be present in the truck map.
		for (int i = 1; i <= 3; i++) {
			DataObject.UserShopRoom oPart = StaticHelper.GetUserProfile ().getUserTruckMap () [i];

			DateTime curTime = UnbiasedTime.Instance.Now ();
			DateTime finishTime = StaticHelper.getTimeFromJavaLong (oPart.getUserBuildUpradeFinishTime ());
			TimeSpan span = finishTime - curTime;
			// A truck with more than 5 seconds of trip left at startup is sent away again, so the
			// scene matches the saved trip.
			if (span.TotalSeconds > 5d) {					
				EntranceScript.GetInstance().TruckGoRefill(i);
			}
		}
	}


	void KeepCheckAll ()
	{
		for (int i = 1; i <= 3; i++) {
			DataObject.UserShopRoom oPart = StaticHelper.GetUserProfile ().getUserTruckMap () [i];
		
			DateTime curTime = UnbiasedTime.Instance.Now ();
			DateTime finishTime = StaticHelper.getTimeFromJavaLong (oPart.getUserBuildUpradeFinishTime ());
			TimeSpan span = finishTime - curTime;
			// Fires while between 1 and 5 seconds remain, so with a one-second poll TruckComeBack
			// can be requested on several consecutive ticks before arrival.
			if (span.TotalSeconds < 5d && (span.TotalSeconds > (1d))) {					
				EntranceScript.GetInstance().TruckComeBack(i);
			}
		}
	}

	//open
	public void Open (ObscuredInt _truckId)
	{
		truckId = _truckId;

		DataObject.UserProfile up = StaticHelper.GetUserProfile ();

		currentTrip = up.getUserTruckMap () [_truckId];

		SoundFXManager.GetInstance ().PlayPopUpCute ();
		ShowObject.SetActive (true);

		SmallUIScript.GetInstance ().OutButton ();

		LeanTween.alpha (background, 0.6f, 0.5f);
		// Slides the panel in from 2000 units above while the background fades to 0.6 alpha.
		LeanTween.move (movable, Vector3.zero, 0.5f).setFrom (new Vector3 (0, 2000, 0));

		RefreshDriver ();
		RefreshRefillTimer ();
	}

	public void Exit ()
	{
		SmallUIScript.GetInstance ().InButton ();

		// Cancelling first stops the opening tweens from fighting the closing ones if Exit comes
		// before they finish.
		LeanTween.cancel (movable.gameObject);
		LeanTween.cancel (background.gameObject);
		LeanTween.alpha (background, 0f, 0.5f);
		// The panel is deactivated only once the slide-out completes.
		LeanTween.move (movable, new Vector3 (0, 2000, 0), 0.5f).setOnComplete (delegate() {
			ShowObject.SetActive (false);
		});
	}

	//refill
	public void RefreshRefillTimer ()
	{
		// Level 0 trucks leave the refill and waiting parts untouched.
		if (currentTrip.getUserShopRoomLevel () > 0) {

			// Count1s returns true while the trip is unfinished. Any earlier repeating Count1s is
			// cancelled before a new one starts, so repeated refreshes keep a single countdown.
			if (Count1s ()) {
				
				isBlocked = true;
				waitingPart.gameObject.SetActive (true);
				Count1s();
				CancelInvoke ("Count1s");
				InvokeRepeating ("Count1s", 1, 1);

			} else {
				isBlocked = false;
				refillButton.gameObject.SetActive (true);
				waitingPart.gameObject.SetActive (false);
			}
		}
	}

	bool Count1s ()
	{
		DateTime curTime = UnbiasedTime.Instance.Now ();
		DateTime finishTime = StaticHelper.getTimeFromJavaLong (currentTrip.getUserBuildUpradeFinishTime ());
		TimeSpan span = finishTime - curTime;
		// While the finish time is in the future, the diamond price is recomputed from the
		// remaining seconds each tick.
		bool get = finishTime > curTime;
		if (get) {

			diamondNeed = FormulaUtils.CalculateDiamondNeedForTime ((ObscuredDouble)span.TotalSeconds);

			countDownDiamond.text = diamondNeed.ToString ();

			countDownTime.text = FormatUtils.TimeInMin (span.TotalSeconds);
		} else {
			refillPart.gameObject.SetActive (true);
			waitingPart.gameObject.SetActive (false);
			isBlocked = false;

			// Resetting the finish time to 0 makes later checks treat the trip as over.
			currentTrip.setUserBuildUpradeFinishTime ((ObscuredDouble)0);
		}

		return get;
	}

	public void RefreshDriver ()
	{
		SoundFXManager.GetInstance ().PlayPopUpCute ();

		if (currentTrip.getUserShopRoomLevel () > 0) {
			
			// Title is a localized label plus the level in parentheses.
			truckLevelText.text = GameText.getInstance ().langMap [80005] + " (" + GameText.getInstance ().langMap [1004] + " " + currentTrip.getUserShopRoomLevel () + ")";

			// Both scale linearly with level, e.g. level 3 gives cost 20+20*2 = 60 coins and
			// quantity 30+30*2 = 90.
			costOfRefill = 20 + 20 * ((ObscuredInt)currentTrip.getUserShopRoomLevel()-1);
			fillQty = 30 + 30 * ((ObscuredInt)currentTrip.getUserShopRoomLevel()-1);

			refillCost.text = FormatUtils.FormatDPS ((double)costOfRefill);

			refillQty.text = "x" + FormatUtils.FormatDPS ((double)fillQty);

			// Employee slot 1 is the truck's driver seat.
			if (currentTrip.getUserShopRoomEmployeeMap ().ContainsKey ((ObscuredInt)1)) {

				hasDriver = true;
				noDriver.gameObject.SetActive (false);
				driverIcon.gameObject.SetActive (true);
				DataObject.UserEmployee staff = currentTrip.getUserShopRoomEmployeeMap () [1];

				speedUpText.gameObject.SetActive (true);
				speedUpText.text = GameText.getInstance ().langMap [146003].Replace ("<NUM>", staff.getEmployeeAbilitySpeed ().ToString ());

				// Sprite list is indexed by employee ID minus one, so IDs start at 1.
				driverIcon.sprite = SpriteChooserHelper.GetInstance ().characterStandSC.item [(int)staff.getEmployeeID () - 1];

			} else {

				hasDriver = false;
				noDriver.gameObject.SetActive (true);
				driverIcon.gameObject.SetActive (false);

				speedUpText.gameObject.SetActive (false);
			}


		}
	}

	public void OnClickRefill ()
	{
		// Checks run in order: driver, then a running trip, then coins.
		if (!hasDriver) {
			StaticHelper.ShowPopUpMessage (GameText.getInstance ().langMap [80006]);
			return;
		}

		if (isBlocked) {
			return;
		}

		DataObject.UserProfile up = StaticHelper.GetUserProfile ();
		if (up.getUserCoins () >= costOfRefill) {

			StaticHelper.addUserProfileValue_Coin ((ObscuredDouble)(-costOfRefill));

			DateTime curTime = UnbiasedTime.Instance.Now ();
			// Trip ends after the truck's upgrade time in seconds; RefreshRefillTimer then starts
			// the countdown from it.
			DateTime finishTime = curTime.AddSeconds ((int)currentTrip.getUserShopRoomUpgradeTime ());
			currentTrip.setUserBuildUpradeFinishTime (StaticHelper.getTimeInJavaLong (finishTime));

		
			RefreshRefillTimer ();

			SoundFXManager.GetInstance().PlaySpendCoinToPurchase();

			// The goods are credited as soon as the coins are spent, not when the truck returns.
			PlayRefill(up);
		} else {
			// Without enough coins, a coin popup opens and the return skips the particles, cut
			// scene and Exit.
			PopUpBoxScript.CallAnyToCoind(costOfRefill);
			return;
		}

		// The particles, the departure scene and Exit run only after the refill was paid for.
		refillParticle.Play ();

		Action ax = delegate() {
			EntranceScript.GetInstance ().TruckGoRefill (-1);
		};

		// With cutScene fixed to true, the truck leaves only when the driver's cut scene calls
		// back; Exit below runs right away without waiting.
		bool cutScene = true;
		if (cutScene) {
			ManagerTutor_Big.GetInstance().ShowBigManager((int)currentTrip.getUserShopRoomEmployeeMap ()[(ObscuredInt)1].getEmployeeID(), GameText.getInstance ().langMap [100191], delegate() {

				ax();

			});
		} else {
			ax();
		}





		Exit ();

	}

	public void PlayRefill (DataObject.UserProfile _up)
	{
		// Adds fillQty, the level-based amount set by RefreshDriver, to inventory.
		StaticHelper.addUserProfileValue_Inventory ((ObscuredDouble)fillQty);

		SpendCashIcon sci = Instantiate (spendIconRef) as SpendCashIcon;
		sci.transform.parent = movable.transform;
		sci.transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
		sci.GetComponent<RectTransform> ().anchoredPosition3D = refillPart.anchoredPosition3D;

		// Cost is truncated to a whole number for the spend icon.
		sci.ShowSpendInfo ((ObscuredInt)(int)((double)costOfRefill));
	}


	//driver
	public void OnClickDriver ()
	{
		SoundFXManager.GetInstance ().PlayPopUpCute ();
		// The staff page is loaded from Resources once and reused on later clicks.
		if (swapStaffPageManager == null) {
			GameObject newObject = (GameObject)Instantiate (Resources.Load ("Melranor/SwapStaffPage_Pf")) as GameObject;			
			newObject.transform.parent = this.transform.parent;
			newObject.transform.localScale = Vector3.one;
			newObject.GetComponent<RectTransform> ().offsetMax = Vector2.zero;
			newObject.GetComponent<RectTransform> ().offsetMin = Vector2.zero;
			newObject.transform.localPosition = new Vector3 (0, 0, 0);

			swapStaffPageManager = (SwapStaffPageManager)newObject.GetComponent<SwapStaffPageManager>();

			SoundFXManager.GetInstance().PlayPopBright();

		} 

		DataObject.UserProfile up = StaticHelper.GetUserProfile ();
		DataObject.UserShopRoom _currentUserShopRoom = up.getUserTruckMap () [truckId];
		swapStaffPageManager.SetUp (_currentUserShopRoom ,null, EmployeeAssignMode.Truck, 1);

	}

	public void UpdateDriver (DataObject.UserEmployee _ue) {

		DataObject.UserProfile up = StaticHelper.GetUserProfile ();
		DataObject.UserShopRoom part = up.getUserTruckMap () [truckId];

		// Ensures slot 1 exists; a current driver with a nonzero ID is marked as working nowhere
		// (floor 0) before being replaced.
		if (!part.getUserShopRoomEmployeeMap ().ContainsKey ((ObscuredInt)1)) {
			part.getUserShopRoomEmployeeMap ().Add ((ObscuredInt)1, new DataObject.UserEmployee ());
		} else if (part.getUserShopRoomEmployeeMap () [1] != null) {
			DataObject.UserEmployee updatedStaff = part.getUserShopRoomEmployeeMap () [1];
			if ((int)updatedStaff.getEmployeeID () != 0) {
				updatedStaff.setEmployeeWorkingFloor ((ObscuredInt)0);
			}
		}

	
		// Working floor encoding: positive is a shop floor ID, negative is a truck ID negated, 0
		// is unassigned. The new driver is first removed from that old post.
		ObscuredInt workingFloorId = _ue.getEmployeeWorkingFloor ();
		if ((int)workingFloorId != 0) {
			
			if ((int)workingFloorId > 0) {
				
				StaticHelper.GetUserProfile ().getUserShopRoomMap () [workingFloorId].getUserShopRoomEmployeeMap ().Remove ((ObscuredInt)1);

				TowerFloorScript.GetInstance ().KickManagerAway ((int)workingFloorId);

			} else if ((int)workingFloorId < 0) {

				StaticHelper.GetUserProfile ().getUserTruckMap () [(ObscuredInt)(-(int)workingFloorId)].getUserShopRoomEmployeeMap ().Remove ((ObscuredInt)1);

			}

		}

		part.getUserShopRoomEmployeeMap () [(ObscuredInt)1] = _ue;
		// Marks the driver as assigned to this truck using the negative encoding.
		_ue.setEmployeeWorkingFloor ((ObscuredInt)(-System.Math.Abs((int)truckId)));

	}

	public void SpeedUpByGem ()
	{

		DataObject.UserProfile up = StaticHelper.GetUserProfile ();
		// diamondNeed is the price from the last Count1s tick.
		if (up.getUserDiamond () >= diamondNeed) {
			StaticHelper.addUserProfileValue_Gem ((ObscuredDouble)(-(System.Math.Abs ((double)diamondNeed))));

			isBlocked = false;

			// Zeroing the finish time makes the following RefreshRefillTimer take its no-trip
			// branch and unblock refills.
			currentTrip.setUserBuildUpradeFinishTime ((ObscuredDouble)0);

			RefreshRefillTimer ();

			refillParticle.Play ();
			SoundFXManager.GetInstance().PlaySpendDiamondToPurchase();
		} else {
			PopUpBoxScript.CallAnyToDiamond();
		}

	}

	public void LevelupClick ()
	{
		SoundFXManager.GetInstance().PlayPopUpCute();
	}







	void OnDestroy ()
	{
		// Clears the static instance so GetInstance returns null after destruction.
		currentTrip = null;
		instance = null;
	}



}
