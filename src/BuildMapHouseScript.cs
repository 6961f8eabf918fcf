/*
 * Shows a slide-up popup for choosing a room to construct at the map slot of a BuildMarkScript,
 * and starts that construction. Setup must run first: it stores the mark, fills a three-entry
 * placeholder room list and sets up the controller. BuildIt then either starts a new building or
 * replaces the room already in the slot. In both cases it records a finish time, updates the
 * user's building map and the mark, and closes the popup through PopUpBoxScript. Tutorial step 9
 * shortens a new build to five seconds and skips the coin check and charge.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class BuildMapHouseScript : MonoBehaviour
{
	public MapHouseController controller;

	public RectTransform Movable;
	private BuildMarkScript buildMarkScript;
	private static BuildMapHouseScript instance = null;

	//tutor
	public ImageTextLinker2D ITL = null;

	//new 151201 hotel info pop
	public Text hotelNameLabel = null;
	public Text hotelBaseProfitLabel = null;
	public Text hotelRequireLabel = null;
	public CanvasGroup hintDPSCanvas = null;

	static Action api = null;

	private Dictionary <int, DataObject.UserShopRoom> testList = new Dictionary <int, DataObject.UserShopRoom> ();
	void Start ()
	{
		
	}

	void OnDestroy() {
		buildMarkScript = null;
		// Clearing the static reference keeps GetInstance from handing out a destroyed popup.
		instance = null;
	}

	public static BuildMapHouseScript GetInstance() {
		return instance;
	}

	void Awake() {
		instance = this;
	}

	public void Setup(BuildMarkScript _bms) {
		buildMarkScript = _bms;
		// The placeholder list is filled before controller.Setup runs.
		makeTestData ();
		controller.Setup ();
	}

	public void Opening ()
	{
		Movable.anchoredPosition = new Vector2 (0, -2000);
		GetComponent<Canvas> ().worldCamera = BigUIScript.GetInstance ().UICamera;
		GetComponent<Canvas> ().overrideSorting = true;
		// The panel slides from -2000 up to 725 over 0.4 s.
		LeanTween.moveY (Movable, 725, 0.4f).setEase (LeanTweenType.easeOutCubic).setOnComplete (() => {
			dataInput ();
		});
	}

	public void Closing ()
	{
		LeanTween.moveY (Movable, -2000, 0.4f).setEase (LeanTweenType.easeOutCubic).setOnComplete (() => {
			Destroy (gameObject);
		});
		SoundFXManager.GetInstance ().PlayPopExit ();
	}
	
	public void Exit ()
	{
		PopUpBoxScript.KillBuildMapHouse ();
	}

	private void dataInput() {
	}

	public void BuildIt(DataObject.UserShopRoom targetRoom) {
		// The slot index decides the branch: with no entry in the building map this is a fresh
		// build, and with an existing entry the room is replaced.
		int BuildingIDNum = buildMarkScript.GetDataIndex();

		DataObject.UserProfile theUsers = StaticHelper.GetUserProfile ();

		Debug.Log ("buildMarkScript.GetDataIndex() = " + buildMarkScript.GetDataIndex ());

		if (theUsers.getUserBuildingMap ().ContainsKey (BuildingIDNum) == false) {

			//누른 버튼에 해당하는 항목을 읽어서 건설 시작한다.
			if(TowerFloorScript.GetInstance().GetTutorNum() != 9 && (ObscuredDouble)theUsers.getUserCoins () < (int)targetRoom.getUserShopRoomUpgradeCost()) {
				PopUpBoxScript.CallAnyToCoind((int)targetRoom.getUserShopRoomUpgradeCost());
				return;
			}
			// The chosen room requires enough visitors, as counted by StaticHelper.CheckVisitor.
			if((ObscuredDouble)StaticHelper.CheckVisitor() < (int)targetRoom.getUserShopRoomVisitor()) {
				StaticHelper.ShowPopUpMessage (GameText.getInstance ().langMap [100256]);
				return;
			}

			DataObject.UserShopRoom instanceRoom = new DataObject.UserShopRoom();
			// A new room object is built from the template rather than storing targetRoom itself.
			instanceRoom.copyFrom(targetRoom);

			instanceRoom.setUserBuildStatus(-1);

			System.DateTime endTime = UnbiasedTime.Instance.Now ();

			if(TowerFloorScript.GetInstance().GetTutorNum() == 9) {
				endTime = endTime + new TimeSpan (0,0,5);
			}else {
				// The copied finish-time field is read as a duration in seconds. It is then
				// overwritten below with the absolute end time as a Java-style long, so a value of
				// 60 ends one minute from now.
				endTime = endTime + new TimeSpan (0,0,(int)instanceRoom.getUserBuildUpradeFinishTime());
			}

			instanceRoom.setUserBuildUpradeFinishTime(StaticHelper.getTimeInJavaLong(endTime));

			if(TowerFloorScript.GetInstance().GetTutorNum() != 9) {
				// Coins are charged only after both checks pass, and not during tutorial step 9.
				StaticHelper.addUserProfileValue_Coin (0 - (int)targetRoom.getUserShopRoomUpgradeCost());
			}

			theUsers.getUserBuildingMap ().Add (BuildingIDNum, instanceRoom);
			buildMarkScript.Setup (BuildingIDNum, instanceRoom);

			Exit();

			if(TowerFloorScript.GetInstance().GetTutorNum() == 9) {
				// The tutorial advances only after the popup has been dismissed.
				LateTutorScript.GetInstance ().OnClick ();
			}
			SoundFXManager.GetInstance ().PlayStartConstruction ();
		} 
		else {
			//여기서 만약 건설완료 된 건물이라면,
			//직원 무조건 해제시킴.
			if(theUsers.getUserBuildingMap()[BuildingIDNum].getUserShopRoomEmployeeMap().ContainsKey(1)) {
				// Any employee under key 1 is reset to working state 0 on floor 0 and removed
				// before the room is replaced.
				DataObject.UserShopRoom	theUserData 			= theUsers.getUserBuildingMap()[BuildingIDNum];
				DataObject.UserEmployee theUserEmployeeData 	= theUserData.getUserShopRoomEmployeeMap() [1];
				theUserEmployeeData.setEmployeeWorkingState(0);
				theUserEmployeeData.setEmployeeWorkingFloor(0);
				theUserData.getUserShopRoomEmployeeMap().Remove(1);
			}

			//객체를 만들때의 시간을 기준으로 해당 시간이 만료되는 시기도 부여한다.

			DataObject.UserShopRoom instanceRoom = new DataObject.UserShopRoom();
			instanceRoom.copyFrom(targetRoom);
			instanceRoom.setUserBuildStatus(-1);

			System.DateTime endTime = UnbiasedTime.Instance.Now();
			// This branch uses getUserShopRoomUpgradeTime as the duration and runs no coin or
			// visitor check.
			endTime = endTime + new TimeSpan (0,0,instanceRoom.getUserShopRoomUpgradeTime());

			instanceRoom.setUserBuildUpradeFinishTime(StaticHelper.getTimeInJavaLong(endTime));

			// The old entry is removed first so the same index can be reused by the Add below.
			theUsers.getUserBuildingMap().Remove(BuildingIDNum);

			theUsers.getUserBuildingMap().Add (BuildingIDNum, instanceRoom);
			buildMarkScript.Setup (BuildingIDNum, instanceRoom);

			Exit();

			PopUpBoxScript.KillMapHouseInfo ();
			SoundFXManager.GetInstance ().PlayStartConstruction ();
		}
	}
	public void ShowHotelDetail(DataObject.UserShopRoom room) {
		SoundFXManager.GetInstance ().PlayPopUpCute ();
		hintDPSCanvas.gameObject.SetActive (true);
		hotelNameLabel.text = GameText.getInstance().GetHotelName(room.getUserShopRoomID());
		hotelRequireLabel.text = room.getUserShopRoomVisitor().ToString();
		// The base profit is shown as dollars per hour, for example $50/1h.
		hotelBaseProfitLabel.text = "$"+room.getUserShopRoomUnitProfit()+"/1h";

		LeanTween.alphaCanvas (hintDPSCanvas, 1f, 0.5f);
	}
	public void ExitHotelDetail () {
		SoundFXManager.GetInstance().PlayMenuExitLoad();
		// The canvas is deactivated only when the fade finishes, so the panel stays visible while
		// it fades.
		LeanTween.alphaCanvas (hintDPSCanvas, 0, 0.5f).setOnComplete(()=>{
			hintDPSCanvas.gameObject.SetActive (false);
		});
	}

	private void makeTestData() {
		//1
		testList.Clear ();
		DataObject.UserShopRoom tdata = new DataObject.UserShopRoom ();
		tdata.setUserShopRoomID (1);
		tdata.setUserShopRoomType (0);
		testList.Add (1, tdata);
		//2
		tdata = new DataObject.UserShopRoom ();
		tdata.setUserShopRoomID (2);
		tdata.setUserShopRoomType (0);
		testList.Add (2, tdata);
		//3
		tdata = new DataObject.UserShopRoom ();
		tdata.setUserShopRoomID (3);
		tdata.setUserShopRoomType (0);
		testList.Add (3, tdata);


	}

	public Dictionary <int, DataObject.UserShopRoom> GetFakeData() {
		// The live dictionary is returned, so callers see and can change the same entries.
		return testList;
	}
}
