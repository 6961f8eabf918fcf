/*
 * Runs the scene outside the tower's entrance: it drags and flings the scrollable view, routes
 * taps on outdoor buildings to pop-ups behind level and tutorial gates, and animates the doors,
 * pool, trucks and guide car. It also runs a customer stream that trickles visitors in through the
 * entrance. A single instance is published in Awake, and Start subscribes it to the start-up
 * manager, which later calls OnReady to refresh market signs and possibly start customers. The
 * shared isMoved flag, set by OnDrag and cleared shortly after OnEndDrag, makes most tap handlers
 * ignore a tap that ends a drag. Market state comes from user setting items 4805–4808, whose value
 * and finish time separate locked, buildable, constructing and open shops.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DataObject;
using static GameKey;
using AssemblyCSharp;
using TMPro;
using CodeStage.AntiCheat.ObscuredTypes;

public class EntranceScript : MonoBehaviour, IReadyListener
{
	public GameObject Door;
	public EntranceLighting LightGroup;
	public GameObject OutdoorItem;
	public GameObject Items;
	public TextMesh titleBanner1;
	public TextMesh titleBanner2;
	public GameObject EntanceDoor_left;
	public GameObject EntanceDoor_right;
	public RectTransform the_canvas;
	public FloorController floorController;
	public GameObject[] Pool;
	public GameObject[] Fire;
	public GameObject[] Tree;
	public GameObject[] Chair;
	public GameObject[] BeachUmbrella;
	public GameObject[] BeachPad;
	public GameObject[] OtherItem;
	public GameObject[] FrontDoorSign;
	public GameObject[] trucks;
	public GameObject[] trucks_Car;
	public GameObject[] TutorSpecialBlock;
	public GameObject[] ResourcesShops;
	public GameObject[] ResourcesShops_Cons;
	public GameObject[] ResourcesShops_Cons_Ing;
	public GameObject[] TheCarPack;
	public GameObject TheCarParkGrass;
	public GameObject GuideMissionCar;
	public GameObject GuideMissionCar_Car;
	public GameObject GuideMissionCar_Man;
	public GameObject Socal_popBox;
	/// <summary>
	/// Home position of the guide car, captured in Start before the car is hidden, so
	/// GuideMissionCar_Moving can drive it in from a fixed start point back to this spot.
	/// </summary>
	Vector3 GuideMissionCar_Pos;
	/// <summary>
	/// Home local position of each truck, indexed like trucks; TruckGoRefill offsets from it and
	/// TruckComeBack returns to it.
	/// </summary>
	Vector3[] trucks_Pos;
	public GameObject HR_headHuntCounting;
	public GameObject HR_headhuntReady;
	public GameObject HR_countDownBar;
	public TextMeshPro HR_countDownLabel;
	public GameObject Police_Bar;
	public GameObject Police_CountObj;
	public GameObject Police_Complete;
	public TextMeshPro Police_CountLabel;
	/// <summary>
	/// Number of customers still to spawn. InitRandomCustSlowly and Add_Cust both take from it,
	/// AddCustNum adds to it, and ChangeCustLimit overwrites it.
	/// </summary>
	private int CustomerNum = 10;
	private bool pool_Value;
	/// <summary>
	/// The construction prefab built by makeConstruction. GetConst and OutlineConst read it without
	/// a null check, so SetStartGameMode must run before them.
	/// </summary>
	private GameObject Consrtuction;
	private bool firstFrame = true;
	private  static EntranceScript Instance = null;
	public static EntranceScript GetInstance()
	{
		return Instance;
	}

	public GameObject targetStationary;
	public GameObject targetCloth;
	public GameObject targetElectric;
	public GameObject targetSci;

	void Awake()
	{
		// Set before anything else so GetInstance works for other scripts from Awake onward; a
		// second instance would replace the first.
		Instance = this;

		HR_headHuntCounting.gameObject.SetActive(false);
		HR_headhuntReady.gameObject.SetActive(false);

		Police_CountObj.gameObject.SetActive(false);
		Police_Complete.gameObject.SetActive(false);
	}

	// Use this for initialization
	void Start () {

		// Positions are cached before any truck tween runs, so the stored values are the scene's
		// starting layout.
		trucks_Pos=new Vector3[trucks.Length];

		for (int index = 0; index < trucks.Length; index++) {
			Vector3 pos = trucks[index].transform.localPosition;
			trucks_Pos[index]=pos;
		}

		// Starts the pool animation loop, which keeps rescheduling itself for the life of this
		// object.
		movingPool();

		GuideMissionCar_Pos = GuideMissionCar.transform.localPosition;
		Debug.Log("GuideMissionCar_Pos = "+GuideMissionCar_Pos);


		GuideMissionCar.SetActive(false);
		GuideMissionCar_Man.SetActive(false);

		// Checks the social gift box 5 s after start, giving the social manager time to appear and
		// authenticate.
		Invoke ("CallFBBox", 5f);

		// Registers this object as a ready listener; OnReady is the hook that depends on the game
		// having started.
		GameStartUpManager.GetInstance().SubscribeStartGame(this);
	}

	public void OnReady()
	{
		RefreshMarketSign();
		FacilityOpenScript.GetInstance ().StartChecking ();
		// The intro step is cast to int and compared with a starter-step constant, so customers
		// only start arriving once the player has passed that step of the intro.
		if ((int)StaticHelper.GetUserProfile().getUserIntroStep() >= WorldStarterScript.Step0002_AfterCompleteFirst100Quest)
		{
			TriggerCustomer();
		}
	}

	public void RefreshMarketSign()
	{
        // Each marker shows only when ClickMarket reports status 2 (CASE__NeedConstruct): the shop
        // is unlocked by level but not yet built. Passing false only queries status, with no
        // pop-up.
        targetStationary.SetActive(ClickMarket(1, false) == 2); 
        targetCloth.SetActive(ClickMarket(2, false) == 2); 
        targetElectric.SetActive(ClickMarket(3, false) == 2); 
        targetSci.SetActive(ClickMarket(4, false) == 2); 
	}

	/// <summary>
	/// Resets the remaining customer count to the new limit and pushes it to the character manager,
	/// so any running Add_Cust loop continues from this value.
	/// </summary>
	public void ChangeCustLimit(int limit)
	{
		CustomerNum = limit;
		floorController.characterManager.Setup(0,CustomerNum);
		floorController.characterManager.ChangeCustLimit_Entance(CustomerNum);
	}

	public void TriggerCustomer()
	{
		// Runs the setup after a delay of 10 through DispatchAfter. It then starts both spawn
		// paths at once, and they share CustomerNum.
		StaticHelper.DispatchAfter(this, () =>
		{
			floorController.pathManager.Setup();
			floorController.characterManager.Setup(0,CustomerNum);
			floorController.characterManager.ChangeCustLimit_Entance(CustomerNum);
			// The coroutine spawns its first customer right away, before its first yield. Add_Cust
			// then takes another, so with CustomerNum 10 the count is 8 as soon as this block
			// ends.
			StartCoroutine(InitRandomCustSlowly());
			Add_Cust();
		}, 10);
	}

	public IEnumerator InitRandomCustSlowly()
	{
		int i = 0;
		// This adds up to 20 random customers 0.5 s apart, taking each one off CustomerNum, and
		// stops once CustomerNum reaches 0.
		while (i < 20 && CustomerNum > 0) 
		{
			floorController.characterManager.AddCust_Rand ();
			CustomerNum--;
			yield return new WaitForSeconds(0.5f);
			i++;
		}
	}

	bool isMoved = false;
	public void SetNotMoved()
	{
		isMoved = false;
	}

	void Add_Cust()
	{
		// The decrement comes before the spawn and has no floor, so a call made when CustomerNum
		// is already 0 still spawns one customer and leaves the count at -1.
		CustomerNum--;
		floorController.characterManager.AddCust_Entrance ();
		// Add_Cust reschedules itself every 3 to 6 s until CustomerNum reaches 0 or below.
		if (CustomerNum > 0)
			Invoke ("Add_Cust", UnityEngine.Random.Range (3f, 6f));
	}

	public Vector3 GetConst()
	{
		return Consrtuction.transform.position;
	}

	public void SetEnemyGround(bool _b)
	{
		// Iterating a Transform yields only its direct children, so nested buttons are untouched.
		// Each child with a Button is assumed to also carry an Image.
		foreach (Transform childTransform in the_canvas)
		{
			if (childTransform.GetComponent<Button>()!=null)
			{
				childTransform.GetComponent<Image>().raycastTarget=_b;
				childTransform.GetComponent<Button>().interactable = _b; 
			}
		}
	}

	public void onClick()
	{
		if (isMoved)
			return;
	}


	/// <summary>
	/// Start of a touch: clears the drag flag and stops any leftover fling, so the next OnDrag
	/// frame is treated as the first.
	/// </summary>
	public void OnPointerDown()
	{
		isMoved = false;
		firstFrame = true;

		ScrollRect tempScroll = UIDragDetector.GetInstance().scrollRect;
		tempScroll.velocity = Vector3.zero;
	}

	Vector3 lastPos;

	public void OnDrag()
	{

		isMoved = true;
		
		ScrollRect tempScroll = UIDragDetector.GetInstance().scrollRect;

		// On the first drag frame only the start point is recorded. A normalized scroll position
		// pushed past 0 or 1 is pulled just inside the range, so the manual movement below starts
		// from inside the content.
		if (firstFrame) {
			firstFrame = false;
			lastPos = Input.mousePosition;

			if (tempScroll.verticalNormalizedPosition > 1)
			{
				tempScroll.verticalNormalizedPosition = 0.99f;
			}
			if (tempScroll.verticalNormalizedPosition < 0)
			{
				tempScroll.verticalNormalizedPosition = 0.01f;
			}

			if (tempScroll.horizontalNormalizedPosition > 1)
			{
				tempScroll.horizontalNormalizedPosition = 0.99f;
			}
			if (tempScroll.horizontalNormalizedPosition < 0)
			{
				tempScroll.horizontalNormalizedPosition = 0.01f;
			}
		} else {
			Vector3 eventPos = Input.mousePosition;

			// The pixel delta becomes a fraction of the screen, scaled to a view of 1260 by 670
			// units. For example, a 108 px vertical move on a 1080 px tall screen is 0.1 × 670 =
			// 67 units.
			float shiftOffsetY = (eventPos.y - lastPos.y) / Screen.height * 670;
			float shiftOffsetX = (eventPos.x - lastPos.x) / Screen.width * 1260;

			RectTransform tmpRt = UIDragDetector.GetInstance().rect;

			// Moves the content directly by anchored position rather than through ScrollRect
			// velocity, so it tracks the finger exactly while dragging.
			tmpRt.anchoredPosition3D = new Vector3(tmpRt.anchoredPosition3D.x + shiftOffsetX , tmpRt.anchoredPosition3D.y + shiftOffsetY, 0f);

			lastPos = Input.mousePosition;
		}
	}

	public void OnEndDrag()
	{
		Vector3 eventPos = Input.mousePosition;

		ScrollRect tempScroll = UIDragDetector.GetInstance().scrollRect;


		// The fling uses only the movement since the last drag frame, scaled by 1000 on both axes,
		// so a quick final flick gives a faster glide.
		float shiftOffsetY = (eventPos.y - lastPos.y) / Screen.height * 1000;
		float shiftOffsetX = (eventPos.x - lastPos.x) / Screen.width * 1000;

		float factor = 30f;

		// Outside the editor the factor is divided by an aspect term. Screen.width / Screen.height
		// is an int division, so 1920×1080 gives 1, screenAspect ≈ 10 / 1.7778 ≈ 5.625, and factor
		// ≈ 30 / 5.625 ≈ 5.33.
		if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor) {
			float screenAspect = 10f;
			screenAspect = screenAspect * (Screen.width / Screen.height) / 1.777777777777f;
			factor = factor / screenAspect;
		}

		tempScroll.velocity = new Vector2((float)shiftOffsetX * factor, (float)shiftOffsetY * factor);

		lastPos = Input.mousePosition;

		// isMoved stays true for 0.1 s after release, so a tap handler fired by the same release
		// still sees the drag and returns.
		LeanTween.delayedCall (0.1f, ()=>{
			isMoved=false;	
		});
	}

	public void ClickWhiteHouse()
	{

		if (isMoved)
			return;
			
		// The office level must reach 99999; below that the unlock pop-up is shown with id 15 and
		// that level, and the vote campaign is not opened.
		if ((int)StaticHelper.GetUserProfile ().getUserOfficeLv () < 99999) {
			StaticHelper.ShowMainUnlockPopUp (15, 99999);
			return;
		}

		PopUpBoxScript.CallVoteCampaignWhite ();
	}

	public void SetSingleFloorMode()
	{
		Door.SetActive (false);
    }

	public void OutSingleFloorMode()
	{
		Door.SetActive (true);
    }


	/// <summary>
	/// Start-game layout: hides the door and outdoor decoration and shows the construction site in
	/// place of the first floor.
	/// </summary>
	public void SetStartGameMode()
	{
		Door.SetActive (false);

		if(OutdoorItem!=null)
			OutdoorItem.SetActive (false);
		
		if (Items != null) 
		{
			Items.SetActive (false);
		}

		this.makeConstruction();
	}

	void makeConstruction()
	{
		// The prefab is built only once while the cached reference is alive. After Build1f
		// destroys it, Unity's null check is true again, so a later call builds a fresh one.
		if (Consrtuction == null)
		{
			Consrtuction = Instantiate (Resources.Load ("FloorPf/Construction")) as GameObject;
			Consrtuction.transform.parent = transform;
			// Fixed scale and offset place the construction model where the first floor sits under
			// this transform.
			Consrtuction.transform.localScale = new Vector3 (0.465287030f, 0.465287030f, 1f);
			Consrtuction.transform.localPosition = new Vector3 (-2.1f,0,0);

			ConstructionController tmpCont = Consrtuction.GetComponent<ConstructionController> ();
			tmpCont.Setup_1f ();

			MelsatixUtils.AllChildAddSO_3D (Consrtuction.transform,200);
		}

		// The live floor is hidden while the construction model stands in; Build1f turns it back
		// on.
		floorController.gameObject.SetActive (false);
	}

	public void OutlineConst()
	{
		Consrtuction.GetComponent<ConstructionController> ().SetOutflash (true);
		Consrtuction.GetComponent<ConstructionController> ().EnableHammerAnimation ();
	}

	/// <summary>
	/// Ends the construction stage: items come back, the construction model is destroyed after
	/// timeToKill seconds, and the zoom-out is scheduled after the same delay, so it starts as the
	/// model disappears.
	/// </summary>
	public void Build1f(float timeToKill)
	{
		if (Items != null) 
		{
			Items.SetActive (true);
		}

		if (Consrtuction != null)
		{
			Destroy (Consrtuction, timeToKill);
		}

		TowerFloorScript tmpScript = TowerFloorScript.GetInstance ();

		// Starter modes 0 and 1 are set in that order before the floor is restored.
		tmpScript.SetStarterMode (0);
		tmpScript.SetStarterMode (1);

		WorldStarterScript.GetInstance ().RestoreFloor ();

		WorldStarterScript.GetInstance ().TouchButton.gameObject.SetActive (true);
		// Re-enables the floor controller that makeConstruction hid.
		floorController.gameObject.SetActive (true);

		StaticHelper.DispatchAfter (this, () => {
			WorldStarterScript.GetInstance ().ZoomOutBuilding ();						
		}, timeToKill);	

		ParticleManager.GetInstance ().PlayFullWhiteRing(transform.localPosition.x, transform.localPosition.y);
	}

	public void OutStartGameMode()
	{
		Door.SetActive (true);

		if(OutdoorItem!=null)
		OutdoorItem.SetActive (true);
	}
		
	public void NameTheTower(bool ifNew)
	{
		UserProfile tmpInfo = StaticHelper.GetUserProfile();
		// Both banners get the same tower name. Only banner 1 is animated, with an ease-out-back
		// scale up to one, and only for a new name.
		titleBanner1.text = (string)tmpInfo.getUserTowerName(); 
		titleBanner2.text = (string)tmpInfo.getUserTowerName(); 

		if (ifNew)
		{
			LeanTween.scale(titleBanner1.gameObject, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutBack);
		}
	}

	/// <summary>
	/// The gift box stays visible only when the social manager exists and is authenticated; in that
	/// case the gift count is requested, and otherwise the box is hidden.
	/// </summary>
	public void CallFBBox()
	{
		if (FBbookManagerII.GetInstance () != null) {
			if (FBbookManagerII.GetInstance ().GetIsAuntificated ()) {
				FBbookManagerII.GetInstance ().CheckGiftNumber ();
			} else {
				Socal_popBox.SetActive (false);
			}

		} else {
			Socal_popBox.SetActive (false);
		}

	}

	/// <summary>
	/// Shows the count out of 10. For example, 3 gives "3/10", and zero or a negative count hides
	/// the box.
	/// </summary>
	public void SetFBBox(int number)
	{
		if (number > 0) {
			Socal_popBox.SetActive (true);
			TextInputter socalInput = Socal_popBox.GetComponent<TextInputter> ();
			socalInput.PutText (0, number.ToString () + "/10");
		} else
			Socal_popBox.SetActive (false);
	}

	/// <summary>
	/// The car park and its grass cover are mutually exclusive: HideCarPark shows the grass, and
	/// OpenCarPark hides it.
	/// </summary>
	public void HideCarPark()
	{
		foreach(GameObject item in TheCarPack)
		{
			item.SetActive (false);
		}

		TheCarParkGrass.SetActive (true);
	}

	public void OpenCarPark()
	{
		foreach(GameObject item in TheCarPack)
		{
			item.SetActive (true);
		}

		TheCarParkGrass.SetActive (false);
	}

	public void OpenDoor()
	{
		// Cancels running door tweens and any pending close, so repeated calls restart the open
		// motion. The doors take 1 s to open and start closing at 1.8 s, so each new call keeps
		// them open longer.
		LeanTween.cancel (EntanceDoor_left);
		LeanTween.cancel (EntanceDoor_right);
		if (IsInvoking ("CloseDoor"))
			CancelInvoke ("CloseDoor");
		LeanTween.moveLocal (EntanceDoor_left, KeyOf3D.Entance_Door_Left_Open, 1f);
		LeanTween.moveLocal (EntanceDoor_right, KeyOf3D.Entance_Door_Right_Open, 1f);
		Invoke ("CloseDoor", 1.8f);
	}

	public void CloseDoor()
	{
		LeanTween.cancel (EntanceDoor_left);
		LeanTween.cancel (EntanceDoor_right);
		LeanTween.moveLocal (EntanceDoor_left, KeyOf3D.Entance_Door_Left_Close, 1f);
		LeanTween.moveLocal (EntanceDoor_right, KeyOf3D.Entance_Door_Right_Close, 1f);
	}

	public void AddCustNum()
	{
		// Adds back one customer to spawn, for example when one leaves, and restarts the Add_Cust
		// loop if it had stopped.
		CustomerNum++;
		UnityEngine.Debug.Log ("CustomerNum : " + CustomerNum);
		// Add_Cust is scheduled again when CustomerNum is above 0 after the increase and no call is pending.
		if (CustomerNum > 0 && !IsInvoking ("Add_Cust"))
			Invoke ("Add_Cust", UnityEngine.Random.Range (3f, 6f));
	}

	public void movingPool()
	{
		// Pool must hold at least two frames; they alternate every 0.8 s because pool_Value flips
		// on each call.
		Pool [0].gameObject.SetActive (pool_Value);
		Pool [1].gameObject.SetActive (!pool_Value);
		pool_Value = !pool_Value;
		Invoke ("movingPool", 0.8f);
	}

    public void ClickAirjet()
    {
        if (isMoved)
            return;

        // Trips unlock at office level 20. Below that an unlock pop-up is shown with id 4 and
        // level 20.
        if ((int)StaticHelper.GetUserProfile().getUserOfficeLv() < 20)
        {
            StaticHelper.ShowMainUnlockPopUp(4, 20);
            return;
        }

        SmallUIScript.GetInstance().OutButton();
        SmallUIScript.GetInstance().OutLowerMenu();

        // A new full-screen trip panel is created on every tap. Zero offsets stretch it across
        // Canvas_Main before Setup and MoveIn run.
        GameObject tmpCar = StaticHelper.InstantiateGameObject("Melranor/Tripping_Pf");
        tmpCar.transform.SetParent(BigUIScript.GetInstance().Canvas_Main);
        tmpCar.transform.localScale = Vector3.one;
        tmpCar.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        tmpCar.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        tmpCar.transform.localPosition = Vector3.zero;
        tmpCar.GetComponent<TrippingManager>().Setup();
        tmpCar.GetComponent<TrippingManager>().MoveIn();
    }

	private GameObject the_theater;
	public void ClickTheater()
	{

		if (isMoved)
			return;

		if (TowerFloorScript.GetInstance ().GetIsTutor ()) 
		{
			return;
		}

		if ((int)StaticHelper.GetUserProfile().getUserOfficeLv () < 4)
		{
			StaticHelper.ShowMainUnlockPopUp (13, 4);
			return;
		}

		// The theater panel is cached, so repeated taps do not stack copies; RemoveTheater clears
		// the reference so the next tap builds a new one.
		if (the_theater == null)
		{
			the_theater = StaticHelper.InstantiateGameObject ("Melranor/Theater_PF");
			the_theater.transform.SetParent(BigUIScript.GetInstance().Canvas_Main);
			the_theater.transform.localScale = Vector3.one;
			the_theater.GetComponent<RectTransform> ().offsetMax = Vector2.zero; 
			the_theater.GetComponent<RectTransform>().offsetMin = Vector2.zero; 
			the_theater.transform.localPosition = Vector3.zero; 
			the_theater.GetComponent<TheaterManager> ().Setup ();
		}

	}

	/// <summary>
	/// Only drops the cached reference; the panel object itself is not destroyed here.
	/// </summary>
	public void RemoveTheater()
	{
		if (the_theater != null) {
			the_theater = null;
		}
	}


	public void ClickCasino()
	{
		if (isMoved)
			return;

		// The card table unlocks at office level 15, and a fresh panel is created on each tap that
		// passes the checks.
		if ((int)StaticHelper.GetUserProfile().getUserOfficeLv () < 15) {
			StaticHelper.ShowMainUnlockPopUp (18, 15);
			return;
		}			

        GameObject tmpInfoBox = StaticHelper.InstantiateGameObject ("Melranor/PokerTableBox");
		tmpInfoBox.transform.SetParent(BigUIScript.GetInstance().Canvas_Main);
		tmpInfoBox.transform.localScale = Vector3.one;
		tmpInfoBox.GetComponent<RectTransform> ().offsetMax = Vector2.zero; 
		tmpInfoBox.GetComponent<RectTransform>().offsetMin = Vector2.zero; 
		tmpInfoBox.transform.localPosition = Vector3.zero; 
		tmpInfoBox.GetComponent<BlackJackManager> ().Open ();
	}

	public void ClickGuideMission()
	{
		if (isMoved)
			return;

		// The guide mission does not open while the hire page is showing.
		if (PopUpBoxScript.GetIfHirePageExist ())
			return;

        GuideMissionManager.GetInstnace ().Open ();
	}

	/// <summary>
	/// Opens the guide mission with none of the drag or hire-page checks that ClickGuideMission
	/// applies.
	/// </summary>
	public void ClickGuideMissionII()
	{
		GuideMissionManager.GetInstnace ().Open ();
	}

	public void ClickCarPark()
	{
		if (isMoved)
			return;
			
		StaticHelper.ShowMainUnlockPopUp (5, 1);
	}

	public void ClickHrHouse()
	{
		if (isMoved)
			return;

		// The HR house cannot be opened during tutorial 1 before its step 110, or at any point of
		// tutorial 4.
		if (TowerFloorScript.GetInstance ().GetTutorNum () == 1 && LateTutorScript.GetInstance ().GetStep () < 110) 
		{
			return;
		}

		if (TowerFloorScript.GetInstance ().GetTutorNum () == 4) 
		{
			return;
		}

		// Setting 4803 holds a double; it is cast to int, so a value of 1.9 counts as 1 and still
		// shows the unlock pop-up.
		if ((int)(double)StaticHelper.GetUserProfile().getUserSettingMap()[4803].getItemValue() < 2) {
			StaticHelper.ShowMainUnlockPopUp (11, 1);
			return;
		}			

        SmallUIScript.GetInstance ().OpenHR ();
	}

	public void ClickIAP()
	{
		// Store-like taps work only outside the tutorial, where the tutorial number is -999.
		if (!TowerFloorScript.GetInstance ().GetIsTutor () && TowerFloorScript.GetInstance ().GetTutorNum () == -999) {
			SoundFXManager.GetInstance ().PlayMenuClick ();
			TheMenuScript.GetInstance().UiCenter("StoreOnly");
		}
	}

	public void ClickFriendChips()
	{
		if (!TowerFloorScript.GetInstance ().GetIsTutor () && TowerFloorScript.GetInstance ().GetTutorNum () == -999) {
			SoundFXManager.GetInstance ().PlayMenuClick ();

            // On the macOS player, or in iOS char mode, buying chips goes through the parental
            // gate first, and the shop opens only from its callback.
            if (Application.platform == RuntimePlatform.OSXPlayer || GameStartUpManager.GetInstance().isIOSCharMode)
            {
                PopUpBoxScript.CallParentCare(() =>
                {
                    PopUpBoxScript.CallBuyChipsShop();
                });    
            }
            else
            {
                PopUpBoxScript.CallBuyChipsShop();
            }
		}
	}

	public void ClickCinema_Ads()
	{
		if (isMoved)
			return;
	}	

	public void ClickBuildingButton(string _Button)
	{
		if (isMoved)
			return;

        TheMenuScript.GetInstance().UiCenter(_Button);
	}
		
	public void ClickGiftBox()
	{
		if (isMoved)
			return;

		if ((int)StaticHelper.GetUserProfile().getUserOfficeLv () < 5) {
			StaticHelper.ShowMainUnlockPopUp (16, 5);
			return;
		}			


		PopUpBoxScript.CallGiftBoxPop ();
	}

	public void ClickGiftBoxII()
	{
		if (isMoved)
			return;

		if ((int)StaticHelper.GetUserProfile().getUserOfficeLv () < 5) {
			StaticHelper.ShowMainUnlockPopUp (16, 5);
			return;
		}			

		PopUpBoxScript.CallGiftBoxPop ();
	}
		
	/// <summary>
	/// Syncs the four shop slots with settings 4805–4808, using index key − 4805 into the three
	/// arrays. A value of 1 or more shows the built shop. A value below 1 with a finish time above
	/// 0 shows the under-construction object. Anything else shows the empty construction site.
	/// </summary>
	public void SetUpMarketShop()
	{		
		for (int i = 4805; i <= 4808; i++) 
		{
			if ((double)StaticHelper.getUserSettingMapItem (i).getItemValue () < 1) 
			{
				DateTime currentTime = UnbiasedTime.Instance.Now ();
				DateTime dateTimeToCompare = StaticHelper.getTimeFromJavaLong (StaticHelper.getUserSettingMapItem (i).getItemFinishTime ());

				if ((double)StaticHelper.getUserSettingMapItem (i).getItemFinishTime () > 0)
				{
					// These hour values (1, 3, 8 and 16) are what the constructing object receives
					// for each slot; they are separate from the build hours that ClickMarket uses
					// when construction starts.
					double buildingTime = 8;
					switch (i) 
					{
                        case 4805:
							buildingTime = 1;
							break;

                        case 4806:
							buildingTime = 3;
							break;
                        case 4807:
							buildingTime = 8;
							break;
                        case 4808:
							buildingTime = 16;
							break;
					}

					ResourcesShops_Cons_Ing [i - 4805].SetActive (true);
					ResourcesShops [i - 4805].SetActive (true);
					ResourcesShops_Cons [i - 4805].SetActive (false);
						
					ResourcesShops_Cons_Ing [i - 4805].GetComponent<SuperMarket_ConstrucingObj>().Setup(StaticHelper.getUserSettingMapItem (i),buildingTime);
				} 
				else 
				{
					ResourcesShops_Cons_Ing [i - 4805].SetActive (false);
					ResourcesShops [i - 4805].SetActive (false);
					ResourcesShops_Cons [i - 4805].SetActive (true);
				}
			}
			else 
			{
				ResourcesShops_Cons_Ing [i - 4805].SetActive (false);
				ResourcesShops [i - 4805].SetActive (true);
				ResourcesShops_Cons [i - 4805].SetActive (false);
			}
		}
	}

	/// <summary>
	/// During the tutorial only ShopID 0 gets through, and tutorial 4 blocks every shop. Otherwise
	/// this opens the interactive flow with pop-ups.
	/// </summary>
	public void ClickMarket(int ShopID)
	{
		if (TowerFloorScript.GetInstance().GetIsTutor () && ShopID>0) {
			return;
		}
		if (TowerFloorScript.GetInstance ().GetTutorNum () == 4) {
			return;
		}

		ClickMarket (ShopID, true);
	}

    /// <summary>
    /// Status codes returned by ClickMarket(int, bool). RefreshMarketSign relies on
    /// CASE__NeedConstruct being 2.
    /// </summary>
    const int CASE__Building_Not_Open = 0;
    const int CASE__Lock = 1;
    const int CASE__NeedConstruct = 2;
    const int CASE__Constructing= 3;
    const int CASE__Enter= 4;

    /// <summary>
    /// Returns the shop's status and, when accessMarketPage is true, also acts on it: an unlock
    /// pop-up, a purchase to start building, a gem speed-up, finishing the build, or entering the
    /// market. While the view is being dragged outside single-floor mode it returns 0 with no
    /// action.
    /// </summary>
    public int ClickMarket(int ShopID, bool accessMarketPage)
    {
        if (isMoved && !TowerFloorScript.GetInstance().GetIsSingleFloor()) 
        {
            return CASE__Building_Not_Open;
        }	

        double shopHasBeenConstruct=0;
        int shopUnlockLv=0;

        ObscuredInt buildTime=0;
        ObscuredDouble priceToConstruct=0;
        int shopKey = 0;
        int popUpId = 0;
        switch (ShopID) 
        {
            // ShopID 0 has no setting key and counts as already built, so it always goes straight
            // to CASE__Enter.
            case 0:
                shopHasBeenConstruct=1;
                break;
            case 1:
                shopKey = 4805;
                shopHasBeenConstruct=StaticHelper.getUserSettingMapItem (shopKey).getItemValue();
                shopUnlockLv=4;
                priceToConstruct=300;
                buildTime=0;
                popUpId = 7;
                break;
            case 2:
                shopKey = 4806;
                shopHasBeenConstruct=StaticHelper.getUserSettingMapItem (shopKey).getItemValue();
                shopUnlockLv=7;
                priceToConstruct=1000;
                buildTime=1;
                popUpId = 8;
                break;
            case 3:
                shopKey = 4807;
                shopHasBeenConstruct=StaticHelper.getUserSettingMapItem (shopKey).getItemValue();
                shopUnlockLv=10;
                priceToConstruct=3000;
                buildTime=3;
                popUpId = 9;
                break;
            case 4:
                shopKey = 4808;
                shopHasBeenConstruct=StaticHelper.getUserSettingMapItem (shopKey).getItemValue();
                shopUnlockLv=13;
                priceToConstruct=5000;
                buildTime=6;
                popUpId = 10;
                break;
        }

        int StatusCase = CASE__Building_Not_Open;

        // A value below 1 means not yet open. A finish time below 1 then means construction never
        // started, and anything else means it is under way or finished.
        if (shopHasBeenConstruct<1)
        {
            // Market Not Open Yet
            if ((double)StaticHelper.getUserSettingMapItem (shopKey).getItemFinishTime () < 1) 
            {
                // Not Construct yet
                if ((int)StaticHelper.GetUserProfile ().getUserOfficeLv () < shopUnlockLv) 
                {
                    StatusCase = CASE__Lock;

                    if (accessMarketPage) 
                    {
                        StaticHelper.ShowMainUnlockPopUp (popUpId, shopUnlockLv);
                    }
                }
                else
                {
                    StatusCase = CASE__NeedConstruct;
                    if (accessMarketPage) 
                    {
                        StaticHelper.ShowMainUnlockPopUp_Purchase (GameText.getInstance ().langMap [100038] + " " + GameText.getInstance ().langMap [160005 + ShopID], popUpId
                            , (double)priceToConstruct, ResourceType.Coins, delegate ()
                            {
                                    // buildTime 0 means a three-minute build; any other value is
                                    // taken as whole hours. For example, shop 3 gets now + 3 h.
                                    if ((int)buildTime == 0) 
                                    {
                                        DateTime endTime = UnbiasedTime.Instance.Now() + new TimeSpan(0, 3, 0);
                                        StaticHelper.setUserSettingMapItem_FinishTime((ObscuredInt)shopKey, StaticHelper.getTimeInJavaLong(endTime));                                            
                                    }
                                    else
                                    {
                                        DateTime endTime = UnbiasedTime.Instance.Now() + new TimeSpan((int)buildTime, 0, 0);
                                        StaticHelper.setUserSettingMapItem_FinishTime((ObscuredInt)shopKey, StaticHelper.getTimeInJavaLong(endTime));                                            
                                    }
                                    RefreshMarketSign();
                                    SoundFXManager.GetInstance().PlayStartConstruction();   
                                    SetUpMarketShop();
                            }
                            , delegate ()
                            {
                            }
                        );
                    }
                }
            } 
            else 
            {   
                // Constructing
                StatusCase = CASE__Constructing;

                if (accessMarketPage) 
                {
                    DateTime currentTime = UnbiasedTime.Instance.Now(); 
                    DateTime dateTimeToCompare = StaticHelper.getTimeFromJavaLong (StaticHelper.getUserSettingMapItem (shopKey).getItemFinishTime ());
                    if ((dateTimeToCompare - currentTime).TotalSeconds > 0) 
                    {
                        // The speed-up costs one gem per full 120 s remaining, with a minimum of
                        // 1. For example, 1000 s left gives 8 gems, and 60 s left gives 0, which
                        // is raised to 1.
                        StaticHelper.ShowMainUnlockPopUp_Purchase (GameText.getInstance ().langMap [100055] + "?", popUpId, Math.Max(1d, (double)(int)((dateTimeToCompare - currentTime).TotalSeconds / 120d))
                            , ResourceType.Gems, delegate ()
                            {
                                    // Setting the finish time to now, not marking the shop as
                                    // built, leaves it in the constructing state; a later tap then
                                    // takes the finish branch below.
                                    StaticHelper.setUserSettingMapItem_FinishTime ((ObscuredInt)shopKey, StaticHelper.getTimeInJavaLong (currentTime));   
                                    SetUpMarketShop();
                            }
                            , delegate ()
                            {
                            }
                        );
                    } 
                    else 
                    {
                        // Once the time has passed, the shop is marked built and its constructing
                        // object plays the open effect. The slot layout is refreshed 2 s later,
                        // which lets that effect show first.
                        StaticHelper.setUserSettingMapItem ((ObscuredInt)shopKey, (ObscuredDouble)1);   
                        ResourcesShops_Cons_Ing [ShopID-1].GetComponent<SuperMarket_ConstrucingObj> ().PressOpen ();
                        Invoke ("SetUpMarketShop", 2);   
                    }
                }
            }
        }
        else 
        {
            StatusCase=CASE__Enter; 
            // Market is Open
            if (accessMarketPage) 
            {
                SuperMarketScript.GetInstance ().Setup (ShopID);
                SuperMarketScript.GetInstance ().OpenMarket ();  
                SoundFXManager.GetInstance ().PlayPopUpCute ();   
                // In tutorial 2, entering a market also advances the tutorial.
                if (TowerFloorScript.GetInstance ().GetTutorNum () == 2)
                {
                    LateTutorScript.GetInstance().OnClick();
                }
            }
        }

        return StatusCase;
    }
		
	public void CallUpStorage()
	{
		if (isMoved)
			return;
		
		PopUpBoxScript.CallNewStorage ();
	}

	public void CallUpStorageII()
	{
		if (isMoved)
			return;

		PopUpBoxScript.CallNewStorageII ();
	}

	public void ClickLeaderBoard()
	{
		if (isMoved)
			return;

		if (!TowerFloorScript.GetInstance ().GetIsTutor () && TowerFloorScript.GetInstance ().GetTutorNum () == -999) {
			PopUpBoxScript.CallPopRankChange ();
		}
	}
		
	public void CheckUnlockItems()
	{
	}

	public GameObject[] GetTreeArray()
	{
		return Tree;
	}

	public GameObject[] GetChairArray()
	{
		return Chair;
	}

	public GameObject[] GetBeachUmbrellaArray()
	{
		return BeachUmbrella;
	}

	public GameObject[] GetBeachPadArray()
	{
		return BeachPad;
	}
		
	public GameObject[] GetDoorSignArray()
	{
		return FrontDoorSign;
	}

	public GameObject[] GetOtherItemArray()
	{
		return OtherItem;
	}

	public GameObject[] GetTutorSpecialBlock()
	{
		return TutorSpecialBlock;
	}

	public void UnlockBuilding(int id)
	{
		// Hides the tutorial blocker at index id, which must be within the TutorSpecialBlock
		// array.
		TutorSpecialBlock [id].SetActive (false);	
	}

	public void OnClickTruckArea(int truckId)
	{
		if (isMoved) return;
		// Logistics unlock at office level 25; below that the unlock pop-up with id 12 is shown.
		if ((int)StaticHelper.GetUserProfile().getUserOfficeLv() < 25)  
		{
			StaticHelper.ShowMainUnlockPopUp(12, 25);
		} 
		else 
		{
			PopUpBoxScript.CallLogistics();
		}
    }

	public void GuideMissionCar_Moving()
	{
		SoundFXManager.GetInstance().PlayCarHornAndCome();

		// The car starts from a fixed point and drives to its cached home in 4.5 s. Meanwhile the
		// body bobs ±0.1 in six 0.5 s steps and then settles over 1 s, 4 s in all. After a further
		// 0.8 s, at about 4.8 s, the driver appears, once the car has arrived.
		GuideMissionCar.transform.localPosition= new Vector3 (38.96f, -22.1f, 0);
		GuideMissionCar.SetActive (true);

		FacilityOpenScript.GetInstance ().OnOffButton (0, true);

		LeanTween.moveLocal (GuideMissionCar, GuideMissionCar_Pos, 4.5f);
		LeanTween.moveLocalY (GuideMissionCar_Car, 0.1f, 0.5f).setEase(LeanTweenType.linear).setOnComplete(()=>
		{
			LeanTween.moveLocalY (GuideMissionCar_Car, -0.1f, 0.5f).setEase(LeanTweenType.linear).setOnComplete(()=>
			{
				LeanTween.moveLocalY (GuideMissionCar_Car, 0.1f, 0.5f).setEase(LeanTweenType.linear).setOnComplete(()=>
				{
					LeanTween.moveLocalY (GuideMissionCar_Car, -0.1f, 0.5f).setEase(LeanTweenType.linear).setOnComplete(()=>
					{
						LeanTween.moveLocalY (GuideMissionCar_Car, 0.1f, 0.5f).setEase(LeanTweenType.linear).setOnComplete(()=>
						{
							LeanTween.moveLocalY (GuideMissionCar_Car, -0.1f, 0.5f).setEase(LeanTweenType.linear).setOnComplete(()=>
							{
								LeanTween.moveLocalY (GuideMissionCar_Car, 0f, 1f).setEase(LeanTweenType.linear).setOnComplete(()=>
								{
									LeanTween.delayedCall(0.8f, () =>
									{
										// When this runs during tutorial 4, the arrival also
										// advances the tutorial.
										if (TowerFloorScript.GetInstance ().GetTutorNum() == 4)
                                        {
											LateTutorScript.GetInstance().OnClick();
										}
										GuideMissionCar_Man.SetActive (true);	
									});
								});
							});
						});
					});
				});
			});
		});
	}
		
	/// <summary>
	/// Last truck id passed to TruckGoRefill, 1-based; calling TruckGoRefill with no argument
	/// reuses it.
	/// </summary>
	int cacheTruckID;
	public void TruckGoRefill(int _cacheTruckID = -1)
	{
		if (_cacheTruckID != -1) {
			cacheTruckID = _cacheTruckID;
		} 

		// Truck ids are 1-based, so id 1 uses index 0. The truck drives to 16 left and 8 down from
		// its home in 4 s, and the body bounce (six 0.5 s steps plus 1 s) also lasts 4 s.
		LeanTween.moveLocal (trucks [cacheTruckID-1], new Vector3 (trucks_Pos[cacheTruckID-1].x-16f,trucks_Pos[cacheTruckID-1].y-8f, 0), 4f);
		LeanTween.moveLocalY (trucks_Car [cacheTruckID-1], 0.05f, 0.5f).setEase(LeanTweenType.linear).setOnComplete(()=>
		{
			LeanTween.moveLocalY (trucks_Car [cacheTruckID-1], -0.05f, 0.5f).setEase(LeanTweenType.linear).setOnComplete(()=>
			{
				LeanTween.moveLocalY (trucks_Car [cacheTruckID-1], 0.05f, 0.5f).setEase(LeanTweenType.linear).setOnComplete(()=>
				{
					LeanTween.moveLocalY (trucks_Car [cacheTruckID-1], -0.05f, 0.5f).setEase(LeanTweenType.linear).setOnComplete(()=>
					{
						LeanTween.moveLocalY (trucks_Car [cacheTruckID-1], 0.05f, 0.5f).setEase(LeanTweenType.linear).setOnComplete(()=>
						{
							LeanTween.moveLocalY (trucks_Car [cacheTruckID-1], -0.05f, 0.5f).setEase(LeanTweenType.linear).setOnComplete(()=>
							{
								LeanTween.moveLocalY (trucks_Car [cacheTruckID-1], 0f, 1f).setEase(LeanTweenType.linear);
							});
						});
					});
				});
			});
		});
	}

	public void TruckComeBack(int _cacheTruckID)
	{
		// Skipped while the truck body is still tweening, so a return cannot interrupt an outbound
		// trip. The 5 s drive home matches the bounce: nine 0.5 s steps plus a final 0.5 s.
		if (LeanTween.isTweening (trucks [_cacheTruckID-1]))
			return;

		LeanTween.moveLocal (trucks [_cacheTruckID-1], trucks_Pos [_cacheTruckID-1], 5f);
		LeanTween.moveLocalY (trucks_Car [_cacheTruckID-1], 0.02f, 0.5f).setEase(LeanTweenType.linear).setOnComplete(()=>
		{
			LeanTween.moveLocalY (trucks_Car [_cacheTruckID-1], -0.02f, 0.5f).setEase(LeanTweenType.linear).setOnComplete(()=>
			{
				LeanTween.moveLocalY (trucks_Car [_cacheTruckID-1], 0.02f, 0.5f).setEase(LeanTweenType.linear).setOnComplete(()=>
				{
					LeanTween.moveLocalY (trucks_Car [_cacheTruckID-1], -0.02f, 0.5f).setEase(LeanTweenType.linear).setOnComplete(()=>
					{
						LeanTween.moveLocalY (trucks_Car [_cacheTruckID-1], 0.02f, 0.5f).setEase(LeanTweenType.linear).setOnComplete(()=>
						{
							LeanTween.moveLocalY (trucks_Car [_cacheTruckID-1], -0.02f, 0.5f).setEase(LeanTweenType.linear).setOnComplete(()=>
							{
								LeanTween.moveLocalY (trucks_Car [_cacheTruckID-1], 0.02f, 0.5f).setEase(LeanTweenType.linear).setOnComplete(()=>
								{
									LeanTween.moveLocalY (trucks_Car [_cacheTruckID-1], -0.02f, 0.5f).setEase(LeanTweenType.linear).setOnComplete(()=>
									{
										LeanTween.moveLocalY (trucks_Car [_cacheTruckID-1], 0.02f, 0.5f).setEase(LeanTweenType.linear).setOnComplete(()=>
										{
											LeanTween.moveLocalY (trucks_Car [_cacheTruckID-1], 0f, 0.5f).setEase(LeanTweenType.linear);
										});
									});
								});
							});
						});
					});
				});
			});
		});
	}
		
	public void CallPoliceStation()
	{
		// The office level must reach 99999; below that the unlock pop-up with id 14 is shown.
		// This handler has no isMoved check, unlike most taps.
		if ((int)StaticHelper.GetUserProfile().getUserOfficeLv () < 99999) 
		{
			StaticHelper.ShowMainUnlockPopUp (14, 99999);
			return;
		}
		SoundFXManager.GetInstance().PlayPopUpCute();
		PopUpBoxScript.CallSpecialMission(5);	
	}
		
}
