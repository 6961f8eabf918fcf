/*
 * Shows the level-up popup for a shop room. Setup stores the new floor number and room, then fills
 * the sign, the level banner, the room name and five item icons. Opening slides the panel down
 * from y 2000; once it lands, it starts facility checking and plays fireworks. Exit and Confirm
 * both run Closing, which slides the panel back up. When that finishes, Closing clears other menus
 * and queues tutorials by floor threshold, each guarded by a user setting so it fires once, and
 * then destroys the popup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;


public class LevelUpUnlockBoxScriptII : MonoBehaviour {

	public RectTransform Movable;
	public ImageTextLinker2D ITL;
	public GameObject item_pf;
	public Transform listParent;
	public ParticleSystem fireWork;

	private int floornum;
	/// <summary>
	/// Holds the room that datainput's item loop reads. OnDestroy clears it.
	/// </summary>
	private DataObject.UserShopRoom casheShoproom;

	/// <summary>
	/// Item icon instances are reused across repeated datainput calls, so no more than five are
	/// ever created.
	/// </summary>
	private List<GameObject> itemList = new List<GameObject>();

	private static Action asb;

	void OnDestroy(){
		casheShoproom = null;
	}


	/// <summary>
	/// Both fields must be assigned before datainput runs, because it reads floornum for the banner
	/// and casheShoproom for the item sprites.
	/// </summary>
	public void Setup(ObscuredInt _floorNum, DataObject.UserShopRoom _usr){
		floornum = _floorNum;
		casheShoproom = _usr;
		datainput (_usr);

	}
	public void Opening(){
		Movable.anchoredPosition = new Vector2(0f, 2000f);
		GetComponent<Canvas>().worldCamera = BigUIScript.GetInstance ().UICamera;
		GetComponent<Canvas>().overrideSorting = true;
		LeanTween.moveY(Movable, 0f, 0.4f).setEase(LeanTweenType.easeOutCubic).setOnComplete(
			()=>{
				FacilityOpenScript.GetInstance().StartChecking();
				fireWork.Play();
			}	
		);
		// The floor number refresh runs at once, not after the tween completes.
		SmallUIScript.GetInstance().RefreshFloorNumber();

	}

	/// <summary>
	/// Clears the screen before a tutorial. It leaves the hire page if it is open, sets both UI
	/// centers to "None", kills a fixed set of popups, and force-removes the event open box when
	/// one exists.
	/// </summary>
	public void KillOtherMenu(){

		if (PopUpBoxScript.GetIfHirePageExist ()) {
			PopUpBoxScript.ChangeHirePageExit();
		}
		TheMenuScript.GetInstance ().UiCenter ("None");
		BigUIScript.GetInstance().UiCenter("None");

		PopUpBoxScript.KillPickStaffPage ();
		PopUpBoxScript.KillBuyChipsShop ();
		PopUpBoxScript.KillMoiveGetTools ();
		PopUpBoxScript.KillPopRankChange ();
		PopUpBoxScript.KillSpecialCharPackage ();
		PopUpBoxScript.KillSpecialPackage ();

		PopUpBoxScript.KillUnlockMapArea ();
		PopUpBoxScript.KillMapHouseInfo ();
		PopUpBoxScript.KillBuildMapHouse ();
		PopUpBoxScript.KillVoteCampaignWhite ();
		PopUpBoxScript.KillSpecialFirmCenter ();
		PopUpBoxScript.KillFriendGiftReply ();
		PopUpBoxScript.KillSocialMedia ();
		PopUpBoxScript.KillAnyToCoin ();
		PopUpBoxScript.KillAnyToDiamond();
		PopUpBoxScript.KillLogistics ();
		PopUpBoxScript.KillGiftBoxPop ();
		PopUpBoxScript.KillNewStorage ();
		PopUpBoxScript.KillNewStorageII ();
		PopUpBoxScript.KillPopMissStock ();
		PopUpBoxScript.KillUpgradeBox ();
		PopUpBoxScript.KillSpecialMoiveEvent ();
		PopUpBoxScript.KillSpecialCharPackage_Gem ();

		if (AssemblyCSharp.EventOpenBoxScript.GetInstance () != null) {
			AssemblyCSharp.EventOpenBoxScript.GetInstance().ForceRemove();
		}
	}

	public void Closing(){

		LeanTween.moveY(Movable, 2000f, 0.4f).setEase(LeanTweenType.easeOutCubic).setOnComplete(
			()=>{

				// The floor 4 tutorial checks setting 4810 but does not write it here.
				if(floornum == 4 && (double)StaticHelper.GetUserProfile().getUserSettingMap()[4810].getItemValue() == 0 ){
					KillOtherMenu();
					PopUpBoxScript.CallLateTutor(7);
				}

				// Thresholds are cumulative. Reaching floor 20 runs the floor 3, 5, 6, 15 and 20
				// blocks in order, so KillOtherMenu can run several times in one close.
				if(floornum >= 3){
					//添加第一次進入打招呼時 會引發升級的BUG
					KillOtherMenu(); // 防止 直接送現金大禮 UPMAX的問題

					DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
					// The intro step is advanced one second later, after the tutorial has been
					// queued.
					if ((int)userProfile.getUserIntroStep() < WorldStarterScript.Step0003_AfterUpgradeRoom){
						PopUpBoxScript.CallLateTutor(3);
						LeanTween.delayedCall(1f, delegate() {
							userProfile.setUserIntroStep(WorldStarterScript.Step0003_AfterUpgradeRoom);
						});
					} 

				}

				if(floornum >= 5){
					KillOtherMenu(); // 防止 直接送現金大禮 UPMAX的問題
					DataObject.UserProfile profile = StaticHelper.GetUserProfile();
					// Settings 4813, 4815, 4816, 4817 and 4818 are indexed directly, unlike 4814
					// below, so those keys are expected to already be in the map. A value of zero
					// means the tutorial has not yet been shown.
					if ((double)profile.getUserSettingMap()[4813].getItemValue() == 0){ 
						PopUpBoxScript.CallLateTutor(9);
						// Tutorial 9 is called at once; only the flag write waits 0.1 seconds.
						LeanTween.delayedCall(0.1f, delegate() {
							profile.getUserSettingMap()[4813].setItemValue(1);
						});
					}
				}

				if(floornum >= 6){  //VIP功能第一次開啟
					KillOtherMenu(); // 防止 直接送現金大禮 UPMAX的問題
					DataObject.UserProfile profile = StaticHelper.GetUserProfile();
					// Setting 4814 may be absent. If so, it is created with value 1 right away and
					// the tutorial is queued. Otherwise a stored 0 is flipped to 1 inside the
					// delayed call.
					if (profile.getUserSettingMap().ContainsKey( 4814 ) == false ) {
						DataObject.UserSetting newUserS = new DataObject.UserSetting();
						newUserS.setItemId(4814);
						newUserS.setItemValue(1);
						profile.getUserSettingMap().Add(4814, newUserS);


						LeanTween.delayedCall(0.1f, delegate() {
							PopUpBoxScript.CallLateTutor(5);
						});

					}else if((double)profile.getUserSettingMap()[4814].getItemValue() == 0){ 

						LeanTween.delayedCall(0.1f, delegate() {
							profile.getUserSettingMap()[4814].setItemValue(1);
							PopUpBoxScript.CallLateTutor(5);
						});

					}
				}


				if(floornum >= 15){
					KillOtherMenu(); // 防止 直接送現金大禮 UPMAX的問題
					DataObject.UserProfile profile = StaticHelper.GetUserProfile();
					if ((double)profile.getUserSettingMap()[4815].getItemValue() == 0){ 
						// For floors 15, 20 and 25, both the flag write and the tutorial call sit
						// inside the delayed call.
						LeanTween.delayedCall(0.1f, delegate() {
							profile.getUserSettingMap()[4815].setItemValue(1);
							PopUpBoxScript.CallLateTutor(12);
						});
					}
				}

				if(floornum >= 99999){
					KillOtherMenu(); // 防止 直接送現金大禮 UPMAX的問題
					DataObject.UserProfile profile = StaticHelper.GetUserProfile();
					if ((double)profile.getUserSettingMap()[4816].getItemValue() == 0){ 
						LeanTween.delayedCall(0.1f, delegate() {
							profile.getUserSettingMap()[4816].setItemValue(1);
							PopUpBoxScript.CallLateTutor(13);
						});
					}
				}

				if(floornum >= 20){
					KillOtherMenu(); // 防止 直接送現金大禮 UPMAX的問題
					DataObject.UserProfile profile = StaticHelper.GetUserProfile();
					if ((double)profile.getUserSettingMap()[4817].getItemValue() == 0){ 
						LeanTween.delayedCall(0.1f, delegate() {
							profile.getUserSettingMap()[4817].setItemValue(1);
							PopUpBoxScript.CallLateTutor(14);
						});
					}
				}

				if(floornum >= 25){
					KillOtherMenu(); // 防止 直接送現金大禮 UPMAX的問題
					DataObject.UserProfile profile = StaticHelper.GetUserProfile();
					if ((double)profile.getUserSettingMap()[4818].getItemValue() == 0){ 
						LeanTween.delayedCall(0.1f, delegate() {
							profile.getUserSettingMap()[4818].setItemValue(1);
							PopUpBoxScript.CallLateTutor(15);
						});
					}
				}

				// The exact-floor popups run after all threshold checks: floor 8 gives the review
				// request, floor 10 the special character package, and floor 7 the special package
				// with argument 1.
				if (floornum == 8) {
					PopUpBoxScript.CallOutReviewRequest ();
				}

				if (floornum == 10) {
					PopUpBoxScript.CallSpecialCharPackage ();
				}

				if (floornum == 7) {
					PopUpBoxScript.CallSpecialPackage (1);
				}

				// The popup is destroyed last. The delayed callbacks above capture only the
				// profile, not this component.
				Destroy(gameObject);
			}

		);
	}



	public void Exit(){
		Closing ();
	}


	private void datainput(DataObject.UserShopRoom _usr){

		SpriteChooser roomSignSC = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.roomSignSC);
		// Room IDs are one-based while sign sprites are zero-based, so room 1 uses sprite 0.
		ITL.ChangeSpriteWithSize(0, roomSignSC.GetSprite((int)_usr.getUserShopRoomID()-1));
		CorrectPicScale();

		// Text 120003 has "<LEVEL>" replaced by the floor number; for floor 6, the banner shows
		// "6" in that place.
		ITL.PutText(0, GameText.getInstance().langMap[120003].Replace("<LEVEL>", floornum.ToString()));

		ITL.PutText(1, GameText.getInstance().GetRoomName((int)_usr.getUserShopRoomID()));


		// The template is switched on only while cloning, so the copies start active. It is
		// switched off again afterwards so the template itself stays hidden.
		item_pf.gameObject.SetActive (true);

		for( int i = 0; i < 5; i++){
			// A new instance is created only when the list is shorter than the slot index. Later
			// calls just refresh the existing five.
			if(itemList.Count <= i){
				GameObject item = Instantiate(item_pf) as GameObject;
				item.transform.SetParent (listParent);
				item.transform.localScale = Vector3.one;
				item.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
				itemList.Add(item);
			}

            // Item sprites are loaded by room ID and one-based slot number, 1 to 5.
            itemList[i].GetComponent<SpriteChooser>().ChangeSpriteWithSize_2D( 
                ShopItemUtils.LoadItemSprites(casheShoproom.getUserShopRoomID(), i + 1));
		}	
			


		item_pf.gameObject.SetActive (false);
	
	}

	/// <summary>
	/// Scales the sign so its longer side renders at 305 units (610 × 0.5). For a 200×400 image,
	/// the height branch gives 610/400×0.5 = 0.7625, and 400×0.7625 = 305. Square sizes take the
	/// height branch and give the same result.
	/// </summary>
	private void CorrectPicScale(){
		bool tall = false;
		var length = ITL.ImageItem [0].GetComponent<RectTransform>();
		if(length.sizeDelta.x > length.sizeDelta.y){
			tall = false;
		}else{
			tall = true;
		}
		float pixP = 1f;
		if (tall) {
			pixP = 610f / length.sizeDelta.y * 0.5f;
		} else {
			pixP = 610f / length.sizeDelta.x * 0.5f;
		}

		length.transform.localScale = new Vector3(pixP, pixP, 1f);

	}



	public void Confirm(){
		Closing ();
	}



}
