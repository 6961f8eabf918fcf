/*
 * Runs a gift-box popup that shows a box, takes payment in friend points, gems, a free-box counter
 * or a rewarded ad, rolls rewards into RollList, grants them to the user profile and reveals them
 * one card at a time. Setup(int, RewardBoxObject) fills the tiered panel through dataInput and
 * setButton, while the parameterless Setup prepares the box-type 5 variant through dataInputII;
 * both then call Opening. Unlock(bool) is the shared opening path: RollCardII fills RollList,
 * getCard grants it, nowCardNo returns to 0 and the first flyCard is scheduled. Each later tap
 * goes to GetNextCard, which either finishes the current reveal at once or flies the next card,
 * until nowCardNo passes thetotalCard and the popup is removed. The countdown labels are refreshed
 * by Invoke loops on timer and movieTimer.
 */
using UnityEngine;
using UnityEngine.UI;
using DataObject;
using System;
using System.Collections.Generic;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Awake and Setup call GetComponent&lt;Canvas&gt;() on this object, so the prefab must carry a
/// Canvas beside this component.
/// </summary>
public class GiftBoxOpenScript : MonoBehaviour {
	public RectTransform Movable;
	public RectTransform Movable_all;
	public RectTransform Movable_Box;
	public RectTransform Movable_Big;
	public RectTransform Movable_Card;
	public RectTransform card_3d;
	public Animator GiftBox;
	public Animation GiftBoxChrist;
	public GameObject Rare_al;
	public GameObject Epic_al;
	public TextInputter TI;
	public RectTransform tail;
	public Image big_bg;
	public RectTransform Lower;
	public RectTransform TheChar;
	public GameObject Unlock_btn;
	public GameObject Open_btn;
	public GameObject Start_btn;
	public GameObject GiftCap;
	public GameObject ray_03;
	public GameObject ray_light;
	public GameObject Delivery_In;
	public GameObject Contains;
	public GameObject blackMan;
	public Material[] GiftBox_Mat;
	public GameObject nextScreenButton;
	public ScreenAutoScaler screenAutoScaler;
	public ImageTextLinker2D ITL;
	private UserPresent cashePresent;
	private ObscuredInt dic_id = -999;
	/// <summary>
	/// Index of the last card to reveal. GetNextCard closes the popup only once nowCardNo is
	/// greater than this value, so the value 4 set by RollCardII for five entries shows cards 0
	/// through 4.
	/// </summary>
	private ObscuredInt thetotalCard = 3;
	/// <summary>
	/// Index into RollList of the card being revealed. Unlock resets it to 0, and it grows by one
	/// only when a card's fly tween completes in flyCard.
	/// </summary>
	private ObscuredInt nowCardNo = 0;
	/// <summary>
	/// Chooses the box tier. 0 is the timed box whose price comes from a countdown, and the
	/// parameterless Setup uses 4. OnClick's price table has five entries, so only 0 to 4 are valid
	/// there.
	/// </summary>
	private ObscuredInt dataIndex;
	private ObscuredDouble cost = 0;
	private string status = "None";
	/// <summary>
	/// Starts at -1. Values 0 to 3 pick a GameKey.BoxCardAmount tier and a colour set, and any
	/// other value leaves the tier totals at zero. dataInputII sets 5, which sends flyCard,
	/// GetNextCard and OnClick down the box-type 5 branches.
	/// </summary>
	private ObscuredInt boxType = -1;
	/// <summary>
	/// Each entry is (reward code, amount). getCard, flyCard and showNextCardInfoII read the code
	/// as follows: -1 is friend points and 0 is coins. Above 5000 it is a setting key plus 5000.
	/// Above 2000 it is an employee id plus 2000, and above 1000 it is an item id. In the RollCard
	/// path, keys below 1000 are employee ids.
	/// </summary>
	private List<Vector2> RollList = new List<Vector2> ();
	/// <summary>
	/// Filled parallel to RollList by RollCard with each employee's experience before the roll, or
	/// 0 for items. showNextCardInfo uses it to show the gain and to start the bar from it.
	/// </summary>
	private List<ObscuredInt> oldAmount = new List<ObscuredInt>();
	/// <summary>
	/// canFlyCard turns true when a card's fly tween finishes, so taps during the flight take
	/// GetNextCard's skip branch. isSkipCard makes showNextCardInfo and playCardInfo jump to their
	/// final state instead of animating.
	/// </summary>
	private ObscuredBool canFlyCard = false , isSkipCard = false;
	private RewardBoxObject rewardBoxObject;
	/// <summary>
	/// maxValue is the divisor for the experience bar in factorInput and is reset for each employee
	/// card. moveBar_LeanId keeps the id of the running bar tween so the next card can cancel it.
	/// </summary>
	private int maxValue = 50 , moveBar_LeanId;
	/// <summary>
	/// Hides the opened-card visuals and the big background before any opening starts. Lower is
	/// parked at y -1500 so that Unlock can slide it up to y 20.
	/// </summary>
	void Awake(){
		GetComponent<Canvas> ().worldCamera = BigUIScript.GetInstance ().UICamera;
		GiftBoxChrist.Stop ();
		Movable_Big.transform.localScale = Vector3.zero;
		card_3d.gameObject.SetActive (false);
		Movable_Card.gameObject.SetActive (false);
		big_bg.gameObject.SetActive (false);
		// Alpha starts at 0 so that Unlock's colour tween fades the background in to opaque over
		// 0.6 s.
		big_bg.color = new Color (1, 1, 1, 0);

		Lower.gameObject.SetActive (false);
		Lower.anchoredPosition3D = new Vector3 (0, -1500, 0);
		TheChar.gameObject.SetActive(false);
		// TheChar is moved under the particle canvas here, and Closing moves it back under
		// Movable_Card so it is destroyed together with this object.
		TheChar.SetParent(BigUIScript.GetInstance().Canvas_OnParticle);
		// Waits 0.1 s before placing TheChar by screenAutoScaler's scale, and both offsets use the
		// x component. With a scale of (1,1,1) it lands at (-86, -72) with a scale of 1.5.
		LeanTween.delayedCall(0.1f,()=>{
			TheChar.anchoredPosition3D = new Vector3(-86 * screenAutoScaler.GetNewScale().x , -72 * screenAutoScaler.GetNewScale().x  , 0);	
			TheChar.localScale = screenAutoScaler.GetNewScale()*1.5f +  Vector3.zero;
		});
	}
	
	void Start () {
		

	}

	/// <summary>
	/// dataIndex is stored before dataInput because setButton, and the timer loop it may start,
	/// read it. setTail(50) puts the tail at x = -270 + 180 * 50 = 8730. overrideSorting lets this
	/// canvas use its own sort order.
	/// </summary>
	public void Setup (int _dataIndex , RewardBoxObject _rbo) {
		dataIndex = _dataIndex;
		dataInput(_dataIndex);
		setTail (50);
		rewardBoxObject = _rbo;
		SetMovieBtn();
		GetComponent<Canvas> ().overrideSorting = true;
		Opening ();
	}
	/// <summary>
	/// Prepares the box-type 5 popup. dataIndex 4 maps to price 0 in OnClick's table, so payment is
	/// settled inside Unlock(). SetMovieBtn runs last and starts the movieTimer loop.
	/// </summary>
	public void Setup() {
		dataIndex = 4;
		dataInputII ();
		GetComponent<Canvas>().overrideSorting = true;
		Opening ();
		SetMovieBtn();
	}
	public void StopBox(){
		GiftBoxChrist.Stop ();
	}
	public void Opening(){
		// Grows the panel from the zero scale set in Awake to full size over 0.6 s.
		LeanTween.scale (Movable_Big, Vector3.one, 0.6f).setEase(LeanTweenType.easeOutCubic);
		GiftBoxChrist.Play ("RotatingGift");
		SoundFXManager.GetInstance().PlayPopUpCute();
	}
	/// <summary>
	/// Clears the selection on the box's RewardBoxObject when one was given, then shrinks the whole
	/// panel over 0.6 s and destroys this GameObject once the tween completes.
	/// </summary>
	public void Closing(){
		if (rewardBoxObject != null) {
			rewardBoxObject.setIsSelected(false);
		}
		ray_light.gameObject.SetActive(false);
		// TheChar was moved to another canvas in Awake. Putting it back under Movable_Card makes
		// the Destroy in the tween callback remove it too.
		TheChar.SetParent (Movable_Card);
		TheChar.anchoredPosition3D = new Vector3 (-52, -52, 0);
		TheChar.localScale = new Vector3 (0.7f, 0.7f, 1);
		LeanTween.scale (Movable_all, Vector3.zero, 0.6f).setEase(LeanTweenType.easeInCubic).setOnComplete(()=> {
			Destroy(this.gameObject);
		});
		SoundFXManager.GetInstance().PlayPopExit();
	}
	public void Exit(){
		// At tutorial step 10 the popup cannot be left, so the tutorial keeps control.
		if(TowerFloorScript.GetInstance().GetTutorNum() == 10){
			return;
		}
		PopUpBoxScript.KillGiftBoxOpener ();
	}
	public void SwtichBox(bool onOff){
		Movable_Box.gameObject.SetActive(onOff);
	}
	/// <summary>
	/// Opens the timed box (dataIndex 0). It moves the countdown in setting 1282 to four hours from
	/// now, and setButton, timer and OnClick read that same value. It opens as an intro draw at
	/// tutorial steps 1 and 2 and calls Setup(0) on rewardBoxObject. That field is only filled by
	/// Setup(int, RewardBoxObject).
	/// </summary>
	void openFree(){
		if(TowerFloorScript.GetInstance().GetTutorNum() == 10){
			LateTutorScript.GetInstance().OnClick ();
		}
		UserProfile up = StaticHelper.GetUserProfile();
		// The stored value is an OLE Automation date, read back with DateTime.FromOADate elsewhere
		// in this class.
		double unixTime = (UnbiasedTime.Instance.Now() + new System.TimeSpan(4,0,0)).ToOADate ();
		up.getUserSettingMap () [(ObscuredInt)1282].setItemValue (unixTime);
		Unlock (TowerFloorScript.GetInstance().GetTutorNum() == 1 || TowerFloorScript.GetInstance().GetTutorNum() == 2);
		rewardBoxObject.Setup (0);
		SoundFXManager.GetInstance().PlayMenuClick();
	}
	/// <summary>
	/// Pays with friend points when they are enough. Otherwise the player is asked to pay the same
	/// number in gems. A box priced 0 is paid through Unlock(); a paid box checks the storage before
	/// the payment. In the gem path, getCard runs here and then again inside Unlock.
	/// </summary>
	void openWithFdPoint(int cost){
		UserProfile up = StaticHelper.GetUserProfile();
		if (cost <= up.getUserFriendPts()) {
			if (dataIndex == 0) {
				StaticHelper.addUserProfileValue_FriendPt (0 - cost);
				openFree ();
			}else if (cost == 0) {
				Unlock ();
			}else if (checkTotal ()) {
				StaticHelper.addUserProfileValue_FriendPt (0 - cost);
				Unlock (false);
			}
		} else {
			PopUpBoxScript.CallConfirmBox_Dia (GameText.getInstance().langMap [100033],  () => {
				if(cost <= up.getUserDiamond() && (dataIndex == 0 || checkTotal ())){
					getCard();
					StaticHelper.addUserProfileValue_Gem(0 - cost);
					if (dataIndex == 0) {
						openFree ();
					}else{
						Unlock (false);
					}

				}
			},  () => {
				
			}, cost.ToString());
		}
	}
	/// <summary>
	/// Grants every RollList entry to the profile. Checks run from the highest code down, so 6003
	/// lands in the setting branch and never in the staff or item branches. Examples: (6005,1) adds
	/// 1 to setting 1005, (2003,1) marks employee 3 found at level 1, and (-1,15) adds 15 friend
	/// points. No branch handles codes from 1 to 1000.
	/// </summary>
	void getCard(){
		UserProfile up = StaticHelper.GetUserProfile();
		for (int i = 0; i < RollList.Count; i++) {
			if(RollList[i].x == -1){
				// y is a float, so a friend-point or coin amount such as 22.5 from RollCardII
				// passes through unrounded.
				StaticHelper.addUserProfileValue_FriendPt((double)RollList[i].y);
			}else if(RollList[i].x == 0){
				StaticHelper.addUserProfileValue_Coin((double)RollList[i].y);
			}else if(RollList[i].x > 5000){
				// The cast and the subtraction give the setting key, so 6000 to 6011 map back to
				// settings 1000 to 1011, the same keys that calTotal counts toward storage.
				StaticHelper.addUserSettingMapValue((ObscuredInt)(int)RollList[i].x - 5000 , 1);
			}else if(RollList [i].x > 2000) {
				// The employee is set to found at level 1 directly, whatever state it had before.
				UserEmployee ue = up.getUserEmployeeMap () [(ObscuredInt)(int)RollList [i].x - 2000];
				ue.setEmployeeIsFound (true);
				ue.setEmployeeLevel (1);
			} else if (RollList [i].x > 1000) {
				// Adds a copy of the database item to the employee item map under the current
				// value of setting 7100, then raises 7100 by one. Each granted item therefore gets
				// the next key, and its tab id equals that key.
				GameItem gi = new GameItem ();
				Debug.Log((int)RollList[(int)nowCardNo].x);
				gi.copyFrom (ItemDatabase.getInstance().GetItemMap () [(int)RollList [i].x]);
				gi.setItemTabId ((int)(double)up.getUserSettingMap () [(ObscuredInt)7100].getItemValue());
				up.getUserEmployeeItemMap ().Add((ObscuredInt)(int)(double)up.getUserSettingMap () [(ObscuredInt)7100].getItemValue(),gi);
				StaticHelper.addUserSettingMapValue ((ObscuredInt)7100, 1);
			}
		}
	}
	/// <summary>
	/// Reloads the free-box counter and its labels through dataInputII.
	/// </summary>
	public void RefreshBoxAmount(){
		dataInputII ();
	}
	/// <summary>
	/// Hides the box while the buy popup is open and passes this instance to that popup.
	/// CloseBuyBox shows the box again.
	/// </summary>
	public void OpenBuyBox(){
		Movable_Box.gameObject.SetActive (false);
		PopUpBoxScript.CallPopBuyGiftBox (this);
	}
	public void CloseBuyBox(){
		Movable_Box.gameObject.SetActive (true);
		GiftBoxChrist.Stop ();
	}
	/// <summary>
	/// Reads the tier numbers from GameKey.BoxCardAmount by boxType. Only 0 to 3 match, and any
	/// other value leaves every total at 0. The method colours the box, writes the tier name, card,
	/// item, rare and epic counts into TI, and hides the rare or epic line when its minimum is 0.
	/// Text 9 shows the remaining cards, thetotalCard - nowCardNo, which is 3 - 0 = 3 at setup.
	/// </summary>
	void dataInput(int _dataIndex){
		ObscuredInt totalCard = 0;
		ObscuredInt MinRare = 0;
		ObscuredInt MinEpic = 0;
		ObscuredFloat chanceRare = 0;
		ObscuredFloat chanceEpic = 0;
		ObscuredInt MinItem = 0;
		Dictionary<int, int> tempList = new Dictionary<int, int> ();
		if (boxType == (ObscuredInt)0) {
			totalCard = GameKey.BoxCardAmount.FreeBox_TotalCard;
			MinRare = GameKey.BoxCardAmount.FreeBox_MinRare;
			MinEpic = GameKey.BoxCardAmount.FreeBox_MinEpic;
			chanceRare = GameKey.BoxCardAmount.FreeBox_ChanceRare;
			chanceEpic = GameKey.BoxCardAmount.FreeBox_ChanceEpic;
			MinItem = GameKey.BoxCardAmount.FreeBox_MinItem;
		} else if (boxType == (ObscuredInt)1) {
			totalCard = GameKey.BoxCardAmount.Brozen_TotalCard;
			MinRare = GameKey.BoxCardAmount.Brozen_MinRare;
			MinEpic = GameKey.BoxCardAmount.Brozen_MinEpic;
			chanceRare = GameKey.BoxCardAmount.Brozen_ChanceRare;
			chanceEpic = GameKey.BoxCardAmount.Brozen_ChanceEpic;
			MinItem = GameKey.BoxCardAmount.Brozen_MinItem;
		} else if (boxType == (ObscuredInt)2) {
			totalCard = GameKey.BoxCardAmount.Golden_TotalCard;
			MinRare = GameKey.BoxCardAmount.Golden_MinRare;
			MinEpic = GameKey.BoxCardAmount.Golden_MinEpic;
			chanceRare = GameKey.BoxCardAmount.Golden_ChanceRare;
			chanceEpic = GameKey.BoxCardAmount.Golden_ChanceEpic;
			MinItem = GameKey.BoxCardAmount.Golden_MinItem;
		} else if (boxType == (ObscuredInt)3) {
			totalCard = GameKey.BoxCardAmount.Myth_TotalCard;
			MinRare = GameKey.BoxCardAmount.Myth_MinRare;
			MinEpic = GameKey.BoxCardAmount.Myth_MinEpic;
			chanceRare = GameKey.BoxCardAmount.Myth_ChanceRare;
			chanceEpic = GameKey.BoxCardAmount.Myth_ChanceEpic;
			MinItem = GameKey.BoxCardAmount.Myth_MinItem;
		}
		// The name colour is picked by _dataIndex from these four entries, so this path supports
		// dataIndex 0 to 3.
		Color[] colorList = new Color[4];
		colorList [0] = Color.white;
		colorList [1] = Color.cyan;
		colorList [2] = Color.yellow;
		colorList [3] = Color.magenta;
		Box3DColor ((int)boxType);
		// GetBoxRarity is called with the index plus one, so index 0 asks for rarity 1.
		TI.PutText (0 ,MelsatixUtils.colorWord (GameText.getInstance().GetBoxRarity(_dataIndex+1) , colorList[_dataIndex]));
		TI.PutText (1 , (int)totalCard);
		TI.PutText (2 , (int)MinItem);
		TI.PutText (4 , (int)MinRare);
		if (MinRare == (ObscuredInt)0) {
			Rare_al.gameObject.SetActive(false);
		}
		TI.PutText (6 , (int)MinEpic);
		if (MinEpic == (ObscuredInt)0) {
			Epic_al.gameObject.SetActive(false);
		}
		// setButton runs last because it may start the timer loop, which rewrites texts 7 and 8
		// that this panel shares.
		TI.PutText (9 , (int)(thetotalCard - nowCardNo));
		setButton (_dataIndex);
	}
	/// <summary>
	/// Setting 4601 holds a count of free boxes. When the count is positive, text 0 shows it and
	/// rect 4 and text 2 are hidden. Otherwise text 0 is cleared and those two are shown. boxType
	/// becomes 5 here, and the box always uses the colour set for id 2.
	/// </summary>
	void dataInputII(){
		UserProfile up = StaticHelper.GetUserProfile ();
		ObscuredInt freeMovieBox = (ObscuredInt)(int)(double)up.getUserSettingMap() [(ObscuredInt)4601].getItemValue();
		if(freeMovieBox > (ObscuredInt)0){
			ITL.PutText(0 , GameText.getInstance().langMap[100218] + " " + freeMovieBox.ToString());
			ITL.RectActive(4 , false);
			ITL.TextActive(2 , false);
		}else{
			ITL.PutText(0 , string.Empty);
			ITL.RectActive(4 , true);
			ITL.TextActive(2 , true);
		}
		boxType = (ObscuredInt)5;
		ITL.RectActive (1, false);
		ITL.RectActive (0, true);
		Box3DColor (2);
		// At tutorial step 10, text slot 2 is replaced with tutorial wording, after the branch
		// above has set its visibility.
		if(TowerFloorScript.GetInstance().GetTutorNum() == 10){
			ITL.PutText(2 , GameText.getInstance().langMap[410001]);
		}
	}
	/// <summary>
	/// Builds a list of every reward code: -1, 0, each item id, each employee that is rarity 3 or
	/// higher, not found and level 0 (as id + 2000), and tool codes 6000 to 6011.
	/// </summary>
	List<int> makePool(){
		List<int> tempList = new List<int>();

		tempList.Add (-1);
		tempList.Add (0);
		// Item map keys are read as 1001 through 1000 + Count, so the map is expected to use
		// consecutive keys from 1001. A gap raises KeyNotFoundException.
		for (int i = 1; i <= ItemDatabase.getInstance().GetItemMap().Count; i++) {
			tempList.Add((int)ItemDatabase.getInstance().GetItemMap()[1000 + i].getItemId());
		}
		UserProfile up = StaticHelper.GetUserProfile();
		foreach( KeyValuePair<ObscuredInt, UserEmployee> ue in up.getUserEmployeeMap()){
			if((int)up.getUserEmployeeMap()[ue.Key].getEmployeeRarity() >= 3 && !up.getUserEmployeeMap()[ue.Key].getEmployeeIsFound() && (int)up.getUserEmployeeMap()[ue.Key].getEmployeeLevel() == 0){
				tempList.Add((int)up.getUserEmployeeMap()[ue.Key].getEmployeeID() + 2000);
			}
		}
		// 5000 + 1000 to 5000 + 1011 gives 6000 to 6011, the same range RollCardII draws for its
		// tool slot.
		for(int i = 1000 ; i <= 1011 ; i ++){
			tempList.Add(5000 + i);
		}
		return tempList;
	}
	/// <summary>
	/// Item ids with rarity 2 or higher, used for RollCardII's guaranteed slot.
	/// </summary>
	List<int> makeRareGearPool(){
		List<int> tempList = new List<int>();
		for (int i = 1; i <= ItemDatabase.getInstance().GetItemMap().Count; i++) {
			if((int)ItemDatabase.getInstance().GetItemMap()[1000 + i].getItemRarity() >= 2){
				tempList.Add((int)ItemDatabase.getInstance().GetItemMap()[1000 + i].getItemId());
			}
		}
		return tempList;
	}
	/// <summary>
	/// Item ids whose rarity equals rare exactly, using the same consecutive-key walk as makePool.
	/// </summary>
	List<int> makeGearPool(int rare){
		List<int> tempList = new List<int>();
		for (int i = 1; i <= ItemDatabase.getInstance().GetItemMap().Count; i++) {
			if((int)ItemDatabase.getInstance().GetItemMap()[1000 + i].getItemRarity() == rare){
				tempList.Add((int)ItemDatabase.getInstance().GetItemMap()[1000 + i].getItemId());
			}
		}
		return tempList;
	}
	List<int> makeGearPool(){
		List<int> tempList = new List<int>();
		for (int i = 1; i <= ItemDatabase.getInstance().GetItemMap().Count; i++) {
			tempList.Add((int)ItemDatabase.getInstance().GetItemMap()[1000 + i].getItemId());
		}
		return tempList;
	}
	/// <summary>
	/// Employees of rarity 3 or higher that are neither found nor levelled, encoded as id + 2000.
	/// The list is empty once all of them are owned, and RollCardII checks for that.
	/// </summary>
	List<int> makeRareStaffPool(){
		List<int> tempList = new List<int>();
		UserProfile up = StaticHelper.GetUserProfile();
		foreach( KeyValuePair<ObscuredInt, UserEmployee> ue in up.getUserEmployeeMap()){
			if((int)up.getUserEmployeeMap()[ue.Key].getEmployeeRarity() >= 3 && !up.getUserEmployeeMap()[ue.Key].getEmployeeIsFound() && (int)up.getUserEmployeeMap()[ue.Key].getEmployeeLevel() == 0){
				tempList.Add((int)up.getUserEmployeeMap()[ue.Key].getEmployeeID() + 2000);
			}
		}
		return tempList;
	}
	/// <summary>
	/// Same filter as makeRareStaffPool, but the rarity must equal rare exactly.
	/// </summary>
	List<int> makeStaffPool(int rare){
		List<int> tempList = new List<int>();
		UserProfile up = StaticHelper.GetUserProfile();
		foreach( KeyValuePair<ObscuredInt, UserEmployee> ue in up.getUserEmployeeMap()){
			if((int)up.getUserEmployeeMap()[ue.Key].getEmployeeRarity() == rare && !up.getUserEmployeeMap()[ue.Key].getEmployeeIsFound() && (int)up.getUserEmployeeMap()[ue.Key].getEmployeeLevel() == 0){
				tempList.Add((int)up.getUserEmployeeMap()[ue.Key].getEmployeeID() + 2000);
			}
		}
		return tempList;
	}
	/// <summary>
	/// Same filter with rarity 2 or higher.
	/// </summary>
	List<int> makeStaffPool(){
		List<int> tempList = new List<int>();
		UserProfile up = StaticHelper.GetUserProfile();
		foreach( KeyValuePair<ObscuredInt, UserEmployee> ue in up.getUserEmployeeMap()){
			if((int)up.getUserEmployeeMap()[ue.Key].getEmployeeRarity() >= 2 && !up.getUserEmployeeMap()[ue.Key].getEmployeeIsFound() && (int)up.getUserEmployeeMap()[ue.Key].getEmployeeLevel() == 0){
				tempList.Add((int)up.getUserEmployeeMap()[ue.Key].getEmployeeID() + 2000);
			}
		}
		return tempList;
	}
	/// <summary>
	/// Cancels any pending timer call first, so only one countdown loop runs at a time. For the
	/// timed box, setting 1282 is compared with now. A past date shows the Open button, and a
	/// future one shows the Unlock button with the remaining time and a price of one point per 10
	/// s, so 125 s left shows 12. Other tiers show the Unlock button with a fixed price.
	/// </summary>
	void setButton(int _dataIndex){
		if (IsInvoking ("timer")) {
			CancelInvoke("timer");	
		}
		Start_btn.SetActive (false);
		if (_dataIndex == 0) {
			
			UserProfile up = StaticHelper.GetUserProfile();
			DateTime targetDate = DateTime.FromOADate(up.getUserSettingMap() [(ObscuredInt)1282].getItemValue());
			DateTime date2 = UnbiasedTime.Instance.Now();
			TimeSpan TS = targetDate - date2;
			Delivery_In.SetActive(true);
			Contains.SetActive(false);
			if(date2 > targetDate){
				Unlock_btn.SetActive(false);
				Open_btn.SetActive(true);
				TI.PutText(7 ,GameText.getInstance().langMap[100116]);
			}else{
				Unlock_btn.SetActive(true);
				Unlock_btn.GetComponent<ImageTextLinker2D>().ChangeSprite(0,1);
				Open_btn.SetActive(false);
				TI.PutText(7 , TS ,0);
				TI.PutText(8 , (int)((TS.TotalSeconds)/10));
				timer();
			}
		}else{
			Unlock_btn.SetActive(true);
			Unlock_btn.GetComponent<ImageTextLinker2D>().ChangeSprite(0,0);
			Open_btn.SetActive(false);
			Delivery_In.SetActive(false);
			Contains.SetActive(true);
			// Four entries, so this branch needs _dataIndex 1 to 3. For example, index 2 shows 30.
			// The parameterless Setup never reaches this branch because it does not call
			// dataInput.
			ObscuredInt[] cost = new ObscuredInt[]{0,10,30 , 80}; 
			TI.PutText(8 , (int)(cost[_dataIndex]));
		}
	}
	/// <summary>
	/// Refreshes the countdown and its price every 9.8 s. The next call is scheduled before the
	/// expiry check, so when time runs out setButton's CancelInvoke removes that call and the loop
	/// ends, with the Open button shown.
	/// </summary>
	public void timer(){
		UserProfile up = StaticHelper.GetUserProfile();
		DateTime targetDate = DateTime.FromOADate (up.getUserSettingMap () [(ObscuredInt)1282].getItemValue ());
		DateTime date2 = UnbiasedTime.Instance.Now ();
		TimeSpan TS = targetDate - date2;
		TI.PutText (7, TS, 1);
		// TotalSeconds * 0.1 gives the same one-point-per-10-seconds price as setButton's division
		// by 10.
		TI.PutText (8, (int)((TS.TotalSeconds * 0.1)));
		Invoke ("timer", 9.8f);
		if (TS.TotalSeconds < 0) {
			setButton(dataIndex);
		}
	}
	/// <summary>
	/// Moves the tail 180 units per index from x -270: index 0 gives -270 and index 3 gives 270.
	/// </summary>
	void setTail(int dataIndex){
		tail.anchoredPosition3D = new Vector3(-270  + 180 * dataIndex , tail.anchoredPosition3D.y , tail.anchoredPosition3D.z);
	}
	void RollForIntro(){
		
	}
	void RollCard(){
		RollCard (false);
	}
	/// <summary>
	/// Tiered draw. It adds MinRare rarity-2 and MinEpic rarity-3 employees, draws the remaining
	/// cards by chance, then adds MinItem items. Picks are merged into per-id counts. The counts
	/// are copied into RollList and oldAmount in the dictionary's order and applied to the profile
	/// through realAddCard.
	/// </summary>
	void RollCard(bool isIntroDraw){
		ObscuredInt totalCard = 0;
		ObscuredInt MinRare = 0;
		ObscuredInt MinEpic = 0;
		ObscuredFloat chanceRare = 0;
		ObscuredFloat chanceEpic = 0;
		ObscuredInt MinItem = 0;
		Dictionary<ObscuredInt, ObscuredInt> tempList = new Dictionary<ObscuredInt,ObscuredInt> ();
		if (boxType == (ObscuredInt)0) {
			totalCard = GameKey.BoxCardAmount.FreeBox_TotalCard;
			MinRare = GameKey.BoxCardAmount.FreeBox_MinRare;
			MinEpic = GameKey.BoxCardAmount.FreeBox_MinEpic;
			chanceRare = GameKey.BoxCardAmount.FreeBox_ChanceRare;
			chanceEpic = GameKey.BoxCardAmount.FreeBox_ChanceEpic;
			MinItem = GameKey.BoxCardAmount.FreeBox_MinItem;
		} else if (boxType == (ObscuredInt)1) {
			totalCard = GameKey.BoxCardAmount.Brozen_TotalCard;
			MinRare = GameKey.BoxCardAmount.Brozen_MinRare;
			MinEpic = GameKey.BoxCardAmount.Brozen_MinEpic;
			chanceRare = GameKey.BoxCardAmount.Brozen_ChanceRare;
			chanceEpic = GameKey.BoxCardAmount.Brozen_ChanceEpic;
			MinItem = GameKey.BoxCardAmount.Brozen_MinItem;
		} else if (boxType == (ObscuredInt)2) {
			totalCard = GameKey.BoxCardAmount.Golden_TotalCard;
			MinRare = GameKey.BoxCardAmount.Golden_MinRare;
			MinEpic = GameKey.BoxCardAmount.Golden_MinEpic;
			chanceRare = GameKey.BoxCardAmount.Golden_ChanceRare;
			chanceEpic = GameKey.BoxCardAmount.Golden_ChanceEpic;
			MinItem = GameKey.BoxCardAmount.Golden_MinItem;
		} else if (boxType == (ObscuredInt)3) {
			totalCard = GameKey.BoxCardAmount.Myth_TotalCard;
			MinRare = GameKey.BoxCardAmount.Myth_MinRare;
			MinEpic = GameKey.BoxCardAmount.Myth_MinEpic;
			chanceRare = GameKey.BoxCardAmount.Myth_ChanceRare;
			chanceEpic = GameKey.BoxCardAmount.Myth_ChanceEpic;
			MinItem = GameKey.BoxCardAmount.Myth_MinItem;
		}
		// Caps a tier at 40 cards and 10 items, whatever GameKey holds.
		totalCard = (ObscuredInt)Mathf.Min (totalCard, 40);
		MinItem = (ObscuredInt)Mathf.Min (MinItem, 10);
		int remainCard = (int)totalCard;
		// The returned lists are indexed by rarity keys 1, 2 and 3 below, and each needs at least
		// one entry for the Random.Range pick to index into.
		Dictionary<int , List<UserEmployee>> tempEmployeeList = EmployeeDatabase.getInstance().GenerateAvailableCards(isIntroDraw);
		for (int i = 0; i < (int)MinRare; i ++) {
			ObscuredInt random = UnityEngine.Random.Range (0, tempEmployeeList [2].Count);
			ObscuredInt key = tempEmployeeList [2] [random].getEmployeeID ();
			if (tempList.ContainsKey (key)) {
				Dictionary<ObscuredInt , ObscuredInt> tempDic = tempList;
				ObscuredInt tempVal = tempDic[key];
				tempDic[key] = (ObscuredInt)((int)(tempVal) + 1);
			} else {
				tempList.Add(key , 1);
			}
			// Each guaranteed pick uses up one of the total card slots, so only totalCard -
			// MinRare - MinEpic cards are drawn by chance.
			remainCard --;
		}
		for (int i = 0; i < (int)MinEpic; i ++) {
			ObscuredInt random = UnityEngine.Random.Range (0, tempEmployeeList [3].Count);
			ObscuredInt key = tempEmployeeList [3] [random].getEmployeeID ();
			if (tempList.ContainsKey (key)) {
				Dictionary<ObscuredInt , ObscuredInt> tempDic = tempList;
				ObscuredInt tempVal = tempDic[key];
				tempDic[key] = (ObscuredInt)((int)(tempVal) + 1);
			} else {
				tempList.Add(key , 1);
			}
			remainCard --;
		}
		bool noPity = true;
		ObscuredInt tempRare = 0;
		for (int i = 0; i < remainCard; i++) {
			ObscuredInt _ObscuredInt = 0;
			// A float between 1 and 101. chanceEpic is tested first and chanceRare works as a
			// running limit. With epic 5 and rare 25, a draw of 3.5 is epic, 20 is rare and 60 is
			// common.
			ObscuredFloat drawRare = UnityEngine.Random.Range(1f , 101f);
			if(drawRare <= chanceEpic){
				ObscuredInt random = UnityEngine.Random.Range (0, tempEmployeeList[3].Count);
				_ObscuredInt = tempEmployeeList[3] [random].getEmployeeID ();
				tempRare = 3;
			}else if(drawRare <= chanceRare){
				ObscuredInt random = UnityEngine.Random.Range (0, tempEmployeeList[2].Count);
				_ObscuredInt = tempEmployeeList[2] [random].getEmployeeID ();
				tempRare = 2;
			}else{
				ObscuredInt random = UnityEngine.Random.Range (0, tempEmployeeList[1].Count);
				_ObscuredInt = tempEmployeeList[1] [random].getEmployeeID ();
				tempRare = 1;
			}
			// In an intro draw, the first chance pick is stored with tempRare * 5 copies, so a
			// rarity-3 pick counts 15. noPity then drops, and every later pick adds one.
			if(isIntroDraw && noPity){
				tempList.Add(_ObscuredInt,(ObscuredInt)(tempRare*5));
			}else if(tempList.ContainsKey(_ObscuredInt)){
				Dictionary<ObscuredInt , ObscuredInt> tempDic = tempList;
				ObscuredInt tempVal = tempDic[_ObscuredInt];
				tempDic[_ObscuredInt] = (ObscuredInt)((int)(tempVal) + 1);
			}else{
				tempList.Add(_ObscuredInt , 1);
			}
			noPity = false;
		}
		List<GameItem> tempItemList = ItemDatabase.getInstance().GenerateAvailableItem ();
		for (int q = 0; q < (int)MinItem; q ++) {
			ObscuredInt tempRarity = 0;
			int random = UnityEngine.Random.Range (0, tempItemList.Count);
			GameItem gi = tempItemList[random];
			ObscuredInt itemId = gi.getItemId();
			// Despite its name, tempRarity holds the item id, which becomes the key of that item's
			// count.
			tempRarity = (ObscuredInt)(int)itemId;
			if (tempList.ContainsKey (tempRarity)) {
				Dictionary<ObscuredInt , ObscuredInt> tempDic = tempList;
				ObscuredInt tempVal = tempDic[tempRarity];
				tempDic[tempRarity] = (ObscuredInt)((int)(tempVal) + 1);
			} else {
				tempList.Add(tempRarity , 1);
			}
		}
		// For employee keys below 1000, the experience is saved before realAddCard changes it, so
		// showNextCardInfo can show the gain. Items record 0.
		UserProfile up = StaticHelper.GetUserProfile ();
		oldAmount.Clear();
		RollList.Clear ();
		foreach (KeyValuePair<ObscuredInt, ObscuredInt> item in tempList) {
			Vector2 temp = new Vector2 ((int)item.Key, (int)item.Value);
			RollList.Add (temp);
			if ((int)item.Key < 1000) {
				Debug.Log("item.Key = " + item.Key);
				if(!up.getUserEmployeeMap().ContainsKey(item.Key)){
					oldAmount.Add(0);
				}else{
					oldAmount.Add(up.getUserEmployeeMap()[item.Key].getEmployeeExp());
				}

			} else {
				oldAmount.Add(0);
			}
		}
		// Sets the last index to two less than the number of distinct rewards.
		thetotalCard = RollList.Count - 2;
		TI.PutText (9, (int)thetotalCard);
		realAddCard (tempList);
	}
	/// <summary>
	/// Fills RollList with exactly five entries. Slot 0 is coins or friend points, slot 1 is a tool
	/// code, slot 2 is rare gear or rare staff, and slots 3 and 4 are gear or staff. The list is
	/// then shuffled, and thetotalCard becomes 4.
	/// </summary>
	void RollCardII(bool isIntro){
		RollList.Clear ();
		List<int> pool = makePool ();
		ObscuredFloat random = 100;
		// Amounts grow with office level. At level 3 the base is 60 coins or 15 friend points, and
		// the ×1.5 and ×2 results are 90 and 120, or 22.5 and 30.
		ObscuredInt debuffCoin = (ObscuredInt)((int)StaticHelper.GetUserProfile ().getUserOfficeLv () * 20);
		ObscuredInt debuffDiamond = (ObscuredInt)((int)StaticHelper.GetUserProfile ().getUserOfficeLv () * 5);
		for (int i =0 ; i < 5 ; i ++) {
			if(i == 0){
				// Values 51 to 100 give coins and 1 to 50 give friend points, an even split.
				// Inside each, 1 to 59 takes the base amount, 60 to 74 takes ×1.5 and 75 to 100
				// takes ×2.
				ObscuredInt temp = (ObscuredInt)(UnityEngine.Random.Range(1, 101));
				if(temp > 50){
					random = (ObscuredFloat)(float)(UnityEngine.Random.Range(1, 101));
					if(random < 60){
						RollList.Add(new Vector2(0, (int)debuffCoin));
					}else if(random < 75){
						RollList.Add(new Vector2(0, (int)debuffCoin * 1.5f));
					}else{
						RollList.Add(new Vector2(0, (int)debuffCoin * 2));
					}
				}else{
					random = (ObscuredFloat)(float)(UnityEngine.Random.Range(1, 101));
					if(random < 60){
						RollList.Add(new Vector2(-1, (int)debuffDiamond));
					}else if(random < 75){
						RollList.Add(new Vector2(-1, (int)debuffDiamond * 1.5f));
					}else{
						RollList.Add(new Vector2(-1, (int)debuffDiamond * 2));
					}
				}
			}else if(i == 1){
				// The integer upper bound is exclusive, so rand runs from 1000 to 1011 and the
				// code from 6000 to 6011.
				int rand = UnityEngine.Random.Range(1000, 1012);
				RollList.Add(new Vector2(5000 + rand, 1));
			} else if(i == 2){
				random = (ObscuredFloat)(float)(UnityEngine.Random.Range(1, 101));
				List<int> tempRareGear = makeRareGearPool();
				List<int> tempRareStaff = makeRareStaffPool();
				// Values 1 to 79 take rare gear, and the rest take rare staff unless that pool is
				// empty, in which case gear is drawn again.
				if(random < 80 || tempRareStaff.Count <= 0){
					int rand = UnityEngine.Random.Range(0, tempRareGear.Count);
					RollList.Add(new Vector2(tempRareGear[rand], 1));
				}else{
					int rand = UnityEngine.Random.Range(0, tempRareStaff.Count);
					RollList.Add(new Vector2(tempRareStaff[rand], 1));
				}
			}else{
				random = (ObscuredFloat)(float)(UnityEngine.Random.Range(1, 101));
				List<int> tempGear_C = makeGearPool(1);
				List<int> tempGear_B = makeGearPool(2);
				List<int> tempGear_R = makeGearPool(3);
				List<int> tempGear_L = makeGearPool(4);
				List<int> tempStaff_B = makeStaffPool(2);
				List<int> tempStaff_R = makeStaffPool(3);
				List<int> tempStaff_L = makeStaffPool(4);
				int countStaff = tempStaff_B.Count + tempStaff_R.Count + tempStaff_L.Count;
				// When any staff pool has entries, only values below 80 reach this branch, so only
				// rarity 1 gear (1 to 49) and rarity 2 gear (50 to 79) come out. Rarity 3 and 4
				// gear are drawn only when no staff is left, where 80 to 94 give rarity 3 and 95
				// to 100 give rarity 4.
				if(random < 80 || countStaff <= 0){
					if(random < 50){
						int rand = UnityEngine.Random.Range(0, tempGear_C.Count);
						RollList.Add(new Vector2(tempGear_C[rand], 1));
					}else if(random < 80){
						int rand = UnityEngine.Random.Range(0, tempGear_B.Count);
						RollList.Add(new Vector2(tempGear_B[rand], 1));
					}else if(random < 95){
						int rand = UnityEngine.Random.Range(0, tempGear_R.Count);
						RollList.Add(new Vector2(tempGear_R[rand], 1));
					}else if(random < 101){
						int rand = UnityEngine.Random.Range(0, tempGear_L.Count);
						RollList.Add(new Vector2(tempGear_L[rand], 1));
					}
				}else{
					int rand = UnityEngine.Random.Range(1, 101);
					// Each staff tier falls back to a lower one when the higher pools are empty, and
					// to a higher one when its own pool is empty. Rarity 2 covers values under 60,
					// rarity 3 covers 60 to 89, and rarity 4 covers the rest.
					if((rand < 60 && tempStaff_B.Count > 0) || tempStaff_R.Count + tempStaff_L.Count <= 0){
						int rand2 = UnityEngine.Random.Range(0, tempStaff_B.Count);
						RollList.Add(new Vector2(tempStaff_B[rand2], 1));
					}else if((rand < 90 && tempStaff_R.Count > 0) || tempStaff_L.Count <= 0){
						int rand2 = UnityEngine.Random.Range(0, tempStaff_R.Count);
						RollList.Add(new Vector2(tempStaff_R[rand2], 1));
					}else if(rand < 101){
						// An intro draw never hands out a rarity-4 employee here and takes a
						// rarity-3 one instead.
						if(!isIntro){
							int rand2 = UnityEngine.Random.Range(0, tempStaff_L.Count);
							RollList.Add(new Vector2(tempStaff_L[rand2], 1));
						}else{
							int rand2 = UnityEngine.Random.Range(0, tempStaff_R.Count);
							RollList.Add(new Vector2(tempStaff_R[rand2], 1));
						}
					}
				}
			}
			
		}
		// For an intro draw, the result must hold at least one employee code (2000 to 4999). When
		// none of the five entries qualifies, the last one is replaced by a staff pick using the
		// same 60 / 90 split, so the list keeps five entries.
		if(isIntro){
			bool hasStaff = false;
			for(int i = 0 ; i < 5 ; i ++){
				if(RollList[i].x >= 2000 && RollList[i].x < 5000)
					hasStaff = true;
			}
			if(!hasStaff){
				RollList.RemoveAt(4);
				random = (ObscuredFloat)(float)(UnityEngine.Random.Range(1, 101));
				List<int> tempStaff_B = makeStaffPool(2);
				List<int> tempStaff_R = makeStaffPool(3);
				List<int> tempStaff_L = makeStaffPool(4);
				int rand = UnityEngine.Random.Range(1, 101);
				if(rand < 60 || tempStaff_R.Count + tempStaff_L.Count <= 0){
					int rand2 = UnityEngine.Random.Range(0, tempStaff_B.Count);
					RollList.Add(new Vector2(tempStaff_B[rand2], 1));
				}else if(rand < 90 || tempStaff_L.Count <= 0){
					int rand2 = UnityEngine.Random.Range(0, tempStaff_R.Count);
					RollList.Add(new Vector2(tempStaff_R[rand2], 1));
				}else if(rand < 101){
					int rand2 = UnityEngine.Random.Range(0, tempStaff_L.Count);
					RollList.Add(new Vector2(tempStaff_L[rand2], 1));
				}
			}
		}
		// Five times, a random entry moves to the end, which changes the reveal order while
		// keeping all five entries.
		for (int i = 0; i < 5; i++) {
			int rand1 = UnityEngine.Random.Range(0, 5);
			Vector2 temp = RollList[rand1];
			RollList.RemoveAt(rand1);
			RollList.Add(temp);
		}
		// With five entries this is 4, so GetNextCard closes after the fifth card, when nowCardNo
		// reaches 5.
		thetotalCard = RollList.Count - 1;
		TI.PutText (9, (int)thetotalCard);
	}
	/// <summary>
	/// Applies the RollCard counts. A new or level-0 employee is set found at level 1, and in that
	/// case its count is not added. An owned employee gains the count as experience. Item keys add
	/// the count to the setting with the same key. The profile is then saved, and the staff page is
	/// rebuilt when it exists.
	/// </summary>
	void realAddCard(Dictionary<ObscuredInt, ObscuredInt> tempList){
		UserProfile up = StaticHelper.GetUserProfile();
		foreach (KeyValuePair<ObscuredInt, ObscuredInt> pair in tempList) {
			if((int)pair.Key < 1000){
				if(!up.getUserEmployeeMap()[pair.Key].getEmployeeIsFound() || (int)up.getUserEmployeeMap()[pair.Key].getEmployeeLevel() == 0){
					up.getUserEmployeeMap()[pair.Key].setEmployeeLevel(1);
					up.getUserEmployeeMap()[pair.Key].setEmployeeIsFound(true);
				}else{
					int amount = (int)(up.getUserEmployeeMap()[pair.Key].getEmployeeExp()) + (int)(pair.Value);
					up.getUserEmployeeMap()[pair.Key].setEmployeeExp(amount);
				}
			}else{
				int amount = (int)(double)up.getUserSettingMap()[pair.Key].getItemValue() + (int)(pair.Value);
				up.getUserSettingMap()[pair.Key].setItemValue(amount);
			}
		}
		StaticHelper.UpdateUserProfile (up);
		if (StaffPageManager.GetInstance() != null) {
			StaffPageManager.GetInstance ().Setup ();
		}
	}
	/// <summary>
	/// Recolours the five box materials through _Color, so GiftBox_Mat needs at least five entries.
	/// Ids 0 to 3 each have a set, and any other id leaves the colours as they were.
	/// </summary>
	void Box3DColor(int id){
		Color orange = new Color (1, 0.7254902f, 0);
		Color blue = new Color (0.4039216f, 0.6117647f, 0.8431373f);
		Color purple = new Color (0.5294118f, 0.4392157f, 0.7921569f);
		if (id == 0) {
			GiftBox_Mat [0].SetColor("_Color", Color.white);
			GiftBox_Mat [1].SetColor("_Color", Color.white);
			GiftBox_Mat [2].SetColor("_Color", Color.red);
			GiftBox_Mat [3].SetColor("_Color", Color.red);
			GiftBox_Mat [4].SetColor("_Color", Color.red);
		} else if (id == 1) {
			GiftBox_Mat [0].SetColor("_Color", blue);
			GiftBox_Mat [1].SetColor("_Color", blue);
			GiftBox_Mat [2].SetColor("_Color", orange);
			GiftBox_Mat [3].SetColor("_Color", orange);
			GiftBox_Mat [4].SetColor("_Color", orange);
		} else if (id == 2) {
			GiftBox_Mat [0].SetColor("_Color", Color.yellow);
			GiftBox_Mat [1].SetColor("_Color", Color.yellow);
			GiftBox_Mat [2].SetColor("_Color", Color.red);
			GiftBox_Mat [3].SetColor("_Color", Color.red);
			GiftBox_Mat [4].SetColor("_Color", Color.red);
		} else if (id == 3) {
			GiftBox_Mat [0].SetColor("_Color", purple);
			GiftBox_Mat [1].SetColor("_Color", purple);
			GiftBox_Mat [2].SetColor("_Color", Color.magenta);
			GiftBox_Mat [3].SetColor("_Color", Color.magenta);
			GiftBox_Mat [4].SetColor("_Color", Color.magenta);
		}
	}

	/// <summary>
	/// Setting 4602 holds when the next ad box becomes available, as an OA date. Rect 2 shows when
	/// that time has come and rect 3 shows while it has not, and then the movieTimer loop is
	/// restarted.
	/// </summary>
	public void SetMovieBtn(){
		DateTime date2 = UnbiasedTime.Instance.Now();
		DateTime targetDate = DateTime.FromOADate(StaticHelper.GetUserProfile().getUserSettingMap()[(ObscuredInt)4602].getItemValue());
		if(date2 >= targetDate){
			ITL.RectActive(2 , true);
			ITL.RectActive(3 , false);
		}else{
			ITL.RectActive(3 , true);
			ITL.RectActive(2 , false);
		}
		if (IsInvoking ("movieTimer")) {
			CancelInvoke("movieTimer");	
		}
		movieTimer ();
	}

	/// <summary>
	/// Updates the countdown text every second. When the remaining time is negative it shows rect 2
	/// and stops scheduling itself, and before each rescheduling any pending call is cancelled so
	/// the loop never doubles.
	/// </summary>
	void movieTimer(){
		DateTime date2 = UnbiasedTime.Instance.Now();
		DateTime targetDate = DateTime.FromOADate(StaticHelper.GetUserProfile().getUserSettingMap()[(ObscuredInt)4602].getItemValue());
		TimeSpan TS = targetDate - date2;
		ITL.PutText (1 , TS , 0);
		if (TS.TotalSeconds < 0) {
			ITL.RectActive(2 , true);
			ITL.RectActive(3 , false);
		}else{
			if(IsInvoking ("movieTimer")){
				CancelInvoke("movieTimer");
			}
			Invoke("movieTimer",1);
		}
	}
	/// <summary>
	/// Invoke can only call a method without parameters, so Unlock schedules this one. It also
	/// shows the button that advances the cards.
	/// </summary>
	void flyCardWithoutParameter(){
		nextScreenButton.SetActive (true);
		flyCard (false);
	}
	/// <summary>
	/// Sets up the spinning 3D card for RollList[nowCardNo], flies it over 0.6 s, then shows the
	/// card info. Code checks follow getCard's order. For box type 5, a tool code of 6003 picks
	/// sprite 3 and an accessory of 1004 also picks sprite 3. Friend points use currency sprite 3
	/// and coins use currency sprite 1.
	/// </summary>
	void flyCard(bool isFromClick){
		Movable_Card.GetComponent<ChildRedirector> ().GetObject (5).GetComponent<ParticleSystem> ().Play ();
		SoundFXManager.GetInstance ().PlayDrawCardBonusSound ();
		Movable_Card.gameObject.SetActive (false);
		TheChar.gameObject.SetActive(false);
		if (boxType == (ObscuredInt)5) {
            blackMan.SetActive(false);
            ITL.ExtraActive(0, false);
            ITL.ExtraActive(1,false);
            ITL.ExtraActive(2,false);
			if(RollList [(int)nowCardNo].x == -1){
                ITL.ExtraActive(0, true);
                SpriteChooser sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.CurrencySC);
                ITL.ExtraItem[0].GetComponent<SpriteChooser>().ChangeSpriteWithSize_3D(sc.GetSprite(3));
			}else if(RollList [(int)nowCardNo].x == 0){
                ITL.ExtraActive(0, true);
                SpriteChooser sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.CurrencySC);
                ITL.ExtraItem[0].GetComponent<SpriteChooser>().ChangeSpriteWithSize_3D(sc.GetSprite(1));
			}else if(RollList [(int)nowCardNo].x > 5000){
                ITL.ExtraActive(1, true);
                SpriteChooser sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.ConstructionTools);
                ITL.ExtraItem[1].GetComponent<SpriteChooser>().ChangeSpriteWithSize_3D(sc.GetSprite((int)RollList[(int)nowCardNo].x - 5000 - 1000));
			}else if (RollList [(int)nowCardNo].x > 2000) {
                ITL.ExtraActive(2, true);
                blackMan.GetComponent<BlackManScript>().SetImage_char((int)RollList[(int)nowCardNo].x - 2000);
                blackMan.SetActive(true);
			} else if (RollList [(int)nowCardNo].x > 1000) {
                ITL.ExtraActive(1, true);
                SpriteChooser sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.AccessoryIconSC);
				Debug.Log("Log = " + ((int)RollList [(int)nowCardNo].x-1 - 1000));
                ITL.ExtraItem[1].GetComponent<SpriteChooser>().ChangeSpriteWithSize_3D(sc.GetSprite((int)RollList[(int)nowCardNo].x - 1 - 1000));
			}
		} else {
            ITL.ExtraActive(0, false);
            ITL.ExtraActive(1, false);
            if (RollList [(int)nowCardNo].x < 1000) {
                blackMan.GetComponent<BlackManScript>().SetImage_char((int)RollList[(int)nowCardNo + 1].x);
                blackMan.SetActive(true);
			} else {/* item*/
				// Item ids from 1100 upward use image id - 1100 + 12, and lower ids use id - 1000.
				// For example, 1102 gives 14 and 1005 gives 5.
				int id = (int)RollList[(int)nowCardNo].x;
				if(id >= 1100){/* is Gear*/
                    blackMan.GetComponent<BlackManScript>().SetImage_item(id - 1100 + 12);
				}else{
                    blackMan.GetComponent<BlackManScript>().SetImage_item(id - 1000);
				}
                blackMan.SetActive(true);
			}
		}
		card_3d.gameObject.SetActive (true);
		card_3d.anchoredPosition3D = new Vector3 (0, 333, -454);
		// Box type 5 starts the card at (-97, 61) and moves it to (-319, 439). Other types go from
		// (0, 333) to (-160, 700).
		if (boxType == (ObscuredInt)5) {
			card_3d.anchoredPosition3D = new Vector3 (-97, 61, -454);
		}
		card_3d.localEulerAngles = new Vector3(0,0,20);
		card_3d.localScale = Vector3.one;
		if (boxType == (ObscuredInt)5) {
			LeanTween.move(card_3d, new Vector3(-319,439 , -454) , 0.6f).setEase(LeanTweenType.easeOutCubic);
		}else{
			LeanTween.move(card_3d, new Vector3(-160,700 , -454) , 0.6f).setEase(LeanTweenType.easeOutCubic);
		}
		LeanTween.scale(card_3d, new Vector3(1.92f,1.92f,1), 0.6f).setEase(LeanTweenType.easeOutCubic);
		// Three full spins in 0.6 s. Only on completion does canFlyCard become true and nowCardNo
		// advance, so a tap during the flight reaches GetNextCard's skip branch and still sees the
		// same card.
		LeanTween.rotate (card_3d.gameObject , new Vector3 (0, 360 * 3 ,0) , 0.6f).setEase (LeanTweenType.easeOutCubic).setOnComplete(()=>{
			canFlyCard = true;
			if (boxType == (ObscuredInt)5) {
				showNextCardInfoII(false);
			}else{
				showNextCardInfo(false);
			}
			playCardInfo();
			card_3d.gameObject.SetActive (false);
			nowCardNo ++;
		});
	}

	void KillCap(){
		GiftCap.SetActive (false);
	}
	void OpenLight(){
	}
	/// <summary>
	/// Unless the card was skipped, slides text items 0 to 2 and child 3 in from x 1000 to x 20,
	/// 120, 20 and 319 over 0.3 s, and fades child 0 to white.
	/// </summary>
	void playCardInfo(){
		if (!isSkipCard) {
			TextInputter ti = Movable_Card.GetComponent<TextInputter> ();
			ChildRedirector cr = Movable_Card.GetComponent<ChildRedirector> ();
			RectTransform rect = ti.TextItems [0].GetComponent<RectTransform> ();
			rect.anchoredPosition3D = new Vector3 (1000, rect.anchoredPosition3D.y, 0);
			LeanTween.moveX (rect, 20, 0.3f).setEase (LeanTweenType.easeOutCubic);
			rect = ti.TextItems [1].GetComponent<RectTransform> ();
			rect.anchoredPosition3D = new Vector3 (1000, rect.anchoredPosition3D.y, 0);
			LeanTween.moveX (rect, 120, 0.3f).setEase (LeanTweenType.easeOutCubic);
			rect = ti.TextItems [2].GetComponent<RectTransform> ();
			rect.anchoredPosition3D = new Vector3 (1000, rect.anchoredPosition3D.y, 0);
			LeanTween.moveX (rect, 20, 0.3f).setEase (LeanTweenType.easeOutCubic);
			rect = cr.GetObject (3).GetComponent<RectTransform> ();
			rect.anchoredPosition3D = new Vector3 (1000, rect.anchoredPosition3D.y, 0);
			LeanTween.moveX (rect, 319, 0.3f).setEase (LeanTweenType.easeOutCubic);
			LeanTween.color (cr.GetObject (0).GetComponent<RectTransform> (), new Color (1, 1, 1, 1), 0.3f);
		}
	}
	/// <summary>
	/// Clears the card texts and hides every image, then fills the name in text 1, the amount in
	/// text 2 for currencies, and one image by the card's code. Staff and accessory sprites sit one
	/// below the id, so employee 3 (code 2003) uses sprite 2. isFromClick is not read.
	/// </summary>
	void showNextCardInfoII(bool isFromClick){
		TextInputter ti = Movable_Card.GetComponent<TextInputter> ();
		ChildRedirector cr = Movable_Card.GetComponent<ChildRedirector> ();
		ti.PutText (0, string.Empty);
		ti.PutText (2, string.Empty);
		ti.PutText (5, string.Empty);
		cr.GetObject (3).SetActive (false);
		cr.GetObject (0).SetActive (false);
		cr.GetObject (1).SetActive (false);
        ITL.ImageActive(0, false);
        ITL.ImageActive(1, false);
        ITL.ImageActive(2, false);
		if(RollList[(int)nowCardNo].x == -1){
			ti.PutText (1, GameText.getInstance ().langMap [100154]);
			ti.PutText (2, "x " + RollList[(int)nowCardNo].y);
            ITL.ImageActive(0, true);
            SpriteChooser sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.CurrencySC);
            ITL.ChangeSpriteWithSize(0, sc.GetSprite(3));
		}else if(RollList[(int)nowCardNo].x == 0){
			ti.PutText (1, GameText.getInstance ().langMap [100131]);
			ti.PutText (2, "x " + RollList[(int)nowCardNo].y);
            ITL.ImageActive(0, true);
            SpriteChooser sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.CurrencySC);
            ITL.ChangeSpriteWithSize(0, sc.GetSprite(1));
		}else if(RollList[(int)nowCardNo].x > 5000){
			ti.PutText (1, GameText.getInstance ().GetConstructionToolName ((int)RollList[(int)nowCardNo].x - 5000));
            ITL.ImageActive(1, true);
            SpriteChooser sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.ConstructionTools);
            ITL.ChangeSpriteWithSize(1, sc.GetSprite((int)RollList[(int)nowCardNo].x - 5000 - 1000));
		}else if(RollList[(int)nowCardNo].x > 2000){
			ti.PutText(1, GameText.getInstance ().GetEmployeeName ((int)RollList[(int)nowCardNo].x - 2000));
            ITL.ImageActive(2, true);
            SpriteChooser sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.characterStandSC);
            ITL.ChangeSpriteWithSize(2, sc.GetSprite((int)RollList[(int)nowCardNo].x - 1 - 2000));
			// On iPhone, or when isIOSCharMode is set, employee 1 is shown with sprite 13 from the
			// minionStand chooser.
			if(Application.platform == RuntimePlatform.IPhonePlayer || GameStartUpManager.GetInstance().isIOSCharMode){
				if((int)RollList[(int)nowCardNo].x - 2000 == 1){
					sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.minionStand);
	                ITL.ChangeSpriteWithSize(2, sc.GetSprite(13));
				}
			}
		}else if(RollList[(int)nowCardNo].x > 1000){
			ti.PutText (1, GameText.getInstance ().GetAccessoryName((int)RollList[(int)nowCardNo].x));
            ITL.ImageActive(1, true);
            SpriteChooser sc = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.AccessoryIconSC);
            ITL.ChangeSpriteWithSize(1, sc.GetSprite((int)RollList[(int)nowCardNo].x - 1 - 1000));
		}
		Movable_Card.gameObject.SetActive(true);
		TheChar.gameObject.SetActive(true);
	}
	/// <summary>
	/// The callers shown pass isFromClick false, or true with isSkipCard already set, so the first
	/// branch is taken exactly when the code is below 1000, which is an employee. That branch shows
	/// name, rarity, level and experience gain, and animates the bar. Any other code takes the item
	/// branch.
	/// </summary>
	void showNextCardInfo(bool isFromClick){
		if (((!isFromClick) || (isFromClick && isSkipCard)) && (int)RollList [(int)nowCardNo].x < 1000) {
			UserProfile up = StaticHelper.GetUserProfile();
			UserEmployee temp = EmployeeDatabase.getInstance().GetEmployeeMap()[(int)RollList [(int)nowCardNo].x];
			UserEmployee ue = up.getUserEmployeeMap()[(int)RollList [(int)nowCardNo].x];
			int tempID = (int)RollList [(int)nowCardNo].x;
			int rare = (int)temp.getEmployeeRarity() - 1;
			int tempLevel = (int)ue.getEmployeeLevel();
			maxValue = (int)FormulaUtils.GetEmployeeNeedExp(ue);
			TextInputter ti = Movable_Card.GetComponent<TextInputter> ();
			ChildRedirector cr = Movable_Card.GetComponent<ChildRedirector> ();
			ti.PutText(0 , GameText.getInstance().GetEmployeeName(tempID));
			ti.PutText(1 , MelsatixUtils.RarityColor (GameText.getInstance ().GetRarity (rare) + " " + GameText.getInstance().langMap[400000],rare));
			ti.PutText(2 , MelsatixUtils.RarityColor (GameText.getInstance().langMap[1004] + " " + tempLevel , rare));
			// Shows the experience gained in this roll. With an old value of 3 and a current value
			// of 8 it prints "x5".
			ti.PutText (5, "x" + ((int)ue.getEmployeeExp () - (int)oldAmount[(int)nowCardNo]).ToString());
			if (!cr.GetObject (3).activeSelf) {
				cr.GetObject (3).SetActive (true);
			}
			if(LeanTween.isTweening(moveBar_LeanId)){
				LeanTween.cancel(moveBar_LeanId);
			}
			factorInput((int)oldAmount[(int)nowCardNo]);
			if (!isSkipCard) {
				// The bar starts at the old experience and moves to the new value after a 0.6 s
				// delay over 0.4 s. When skipped, it jumps straight to the new value.
				moveBar_LeanId = LeanTween.value(this.gameObject , factorInput , (float)(int)oldAmount[(int)nowCardNo] , (float)(int)ue.getEmployeeExp() , 0.4f).setDelay(0.6f).id;
			}else{
				factorInput((float)(int)ue.getEmployeeExp());
			}
			cr.GetObject (0).GetComponent<SpriteChooser>().ChangeSprite(tempID - 1);
			if(!isSkipCard){
				// The portrait starts black. playCardInfo fades it to white, or the skip branch of
				// GetNextCard sets it white at once.
				cr.GetObject(0).GetComponent<Image>().color = new Color(0 , 0 , 0 , 1);
			}
			Movable_Card.gameObject.SetActive(true);
			TheChar.gameObject.SetActive(true);
			if (!cr.GetObject (0).activeSelf) {
				cr.GetObject (0).SetActive (true);
			}
			if (cr.GetObject (1).activeSelf) {
				cr.GetObject (1).SetActive (false);
			}
			// An employee not yet found unlocks once its experience reaches the need. The talent
			// popup opens, the need is subtracted and the level becomes 1, so with a need of 10 an
			// experience of 12 leaves 2. The profile is saved at once.
			if(!ue.getEmployeeIsFound() && (int)ue.getEmployeeExp() >= (int)FormulaUtils.GetEmployeeNeedExp(ue)){
				PopUpBoxScript.CallUnlockTalentBox_II(tempID);
				ue.setEmployeeIsFound(true);
				ue.setEmployeeExp((int)ue.getEmployeeExp() - (int)FormulaUtils.GetEmployeeNeedExp(ue));
				ue.setEmployeeLevel(1);
				StaticHelper.UpdateUserProfile(up);
			}
			cr.GetObject(0).GetComponent<Image>().SetNativeSize();
			cr.GetObject(0).transform.localScale = new Vector3(2,2,2);
		} else {
			TextInputter ti = Movable_Card.GetComponent<TextInputter> ();
			ChildRedirector cr = Movable_Card.GetComponent<ChildRedirector> ();
			int id = (int)RollList [(int)nowCardNo].x;
			ti.PutText(0 , string.Empty);
			ti.PutText (2, "x" + (int)RollList [(int)nowCardNo].y);
			ti.PutText(5 , string.Empty);
			// Item names use text key 200001 + id - 1100 for ids from 1100, so 1102 reads key
			// 200003. Lower ids use 210001 + id - 1000, so 1005 reads key 210006.
			if (id >= 1100) {
				ti.PutText(1 , GameText.getInstance().langMap[200001 + id - 1100]);
				cr.GetObject(1).GetComponent<SpriteChooser>().ChangeSpriteWithSize_2D(id - 1100 + 12);
			} else {
				ti.PutText(1 , GameText.getInstance().langMap[210001 + id - 1000]);
				cr.GetObject(1).GetComponent<SpriteChooser>().ChangeSpriteWithSize_2D(id - 1000);

			} 
			if (cr.GetObject (3).activeSelf) {
				cr.GetObject (3).SetActive (false);
			}
			Movable_Card.gameObject.SetActive (true);
			TheChar.gameObject.SetActive(true);
			if (!cr.GetObject (1).activeSelf) {
				cr.GetObject (1).SetActive (true);
			}
			if (cr.GetObject (0).activeSelf) {
				cr.GetObject (0).SetActive (false);
			}
		}
		SoundFXManager.GetInstance().PlayCoinMachineStart();
	}
	/// <summary>
	/// The fill is capped at 1 and the label uses the value cut to an integer. With maxValue 10 and
	/// a tween value of 7.6, the fill is 0.76 and the label reads "7/10".
	/// </summary>
	void factorInput(float value){
		TextInputter ti = Movable_Card.GetComponent<TextInputter> ();
		ChildRedirector cr = Movable_Card.GetComponent<ChildRedirector> ();
		cr.GetObject(2).GetComponent<Image>().fillAmount = Mathf.Min(1 , value/maxValue);
		value = (int)value;
		ti.PutText (3, value.ToString () + "/" + maxValue.ToString());
	}

	/// <summary>
	/// Payment path for the box-type 5 popup, run only after checkTotal allows another item. At
	/// tutorial step 10 the box opens free as an intro draw. Otherwise one free box from setting
	/// 4601 is used, then 20 gems, and failing both the diamond shop opens instead.
	/// </summary>
	public void Unlock(){
		UserProfile up = StaticHelper.GetUserProfile();
		ObscuredInt freeMovieBox = (ObscuredInt)(int)(double)up.getUserSettingMap() [(ObscuredInt)4601].getItemValue();
		if(!checkTotal()){
			return;
		}
		if(TowerFloorScript.GetInstance().GetTutorNum() == 10){
            SoundFXManager.GetInstance().PlayMenuClick();
			LateTutorScript.GetInstance().OnClick ();
			Unlock (true);
		}else if(freeMovieBox > (ObscuredInt)0){
            SoundFXManager.GetInstance().PlayMenuClick();
			StaticHelper.addUserSettingMapValue((ObscuredInt)4601 , -1);
			Unlock(false);
		}else if(up.getUserDiamond() >= 20){
            SoundFXManager.GetInstance().PlayMenuClick();
			StaticHelper.addUserProfileValue_Gem(-20);
			Unlock (false);
		}else{
			PopUpBoxScript.CallAnyToDiamond();
		}
	}
	/// <summary>
	/// Works only once the ad cooldown in setting 4602 has passed. The next availability, 24 hours
	/// from now, is written before the ad is shown, while the box itself opens only in the ad's
	/// completion callback.
	/// </summary>
	public void Unlock_moive(){
		DateTime date2 = UnbiasedTime.Instance.Now();
		DateTime targetDate = DateTime.FromOADate(StaticHelper.GetUserProfile().getUserSettingMap()[(ObscuredInt)4602].getItemValue());
		if(date2 > targetDate){
			DateTime newTargetDate = date2 + new System.TimeSpan (24 , 0 , 0);
			StaticHelper.GetUserProfile().getUserSettingMap()[(ObscuredInt)4602].setItemValue(newTargetDate.ToOADate());
			AdsManager.GetInstance().ShowAds_Reward_Video (() =>{
				Unlock(false);
			});
		}
	}
	/// <summary>
	/// Shared opening sequence. RollCardII must fill RollList before getCard grants it, and
	/// nowCardNo is reset last. Everything here runs before the scheduled calls fire: the cap is
	/// removed at 2.4 s, the first card flies at 2.45 s, and Lower slides up after a 2.3 s delay.
	/// Rewards are therefore stored before any card is shown.
	/// </summary>
	public void Unlock(bool isIntro){
		RollCardII (isIntro);
		card_3d.gameObject.SetActive (false);
		LeanTween.scale (Movable, Vector3.zero, 0.6f).setEase (LeanTweenType.easeOutCubic).setOnComplete (()=>{
			Movable.gameObject.SetActive(false);
		});
		LeanTween.move ((Movable_Box), new Vector3 (155, -328, 0), 0.6f).setEase(LeanTweenType.linear);
		LeanTween.delayedCall(0.01f , ()=>{
			GiftBoxChrist.Play("RotatingGift_OpenOnly");
			Invoke("KillCap" , 2.4f);
			Invoke("flyCardWithoutParameter" , 2.45f);
			Lower.gameObject.SetActive(true);
			LeanTween.move(Lower, new Vector3(0,20,0) , 0.6f).setEase(LeanTweenType.easeOutCubic).setDelay(2.3f);
		});
		SoundFXManager.GetInstance().PlayDrawCardRoll();
		big_bg.gameObject.SetActive(true);
		LeanTween.color (big_bg.rectTransform, new Color (1, 1, 1, 1), 0.6f);
		getCard ();
		nowCardNo = 0;
	}

	/// <summary>
	/// Handler for a tap during the reveal. Once a card has landed, it either closes the popup
	/// after the last card or updates the remaining count and flies the next one. After the first
	/// card, nowCardNo is 1 and 4 - 1 = 3 shows.
	/// </summary>
	public void GetNextCard(){
		if (canFlyCard) {
			// With thetotalCard at 4, this is true only after the fifth card lands and nowCardNo
			// reaches 5. Box type 5 closes through KillGiftBoxPop and the other types through
			// KillGiftBoxOpener.
			if(nowCardNo > thetotalCard){
				if (boxType == (ObscuredInt)5) {
					PopUpBoxScript.KillGiftBoxPop ();
				} else {
					PopUpBoxScript.KillGiftBoxOpener ();
				}
				if(TowerFloorScript.GetInstance().GetTutorNum() == 10){
					LateTutorScript.GetInstance().OnClick();
				}
			}else{
				TI.PutText (9, (int)(thetotalCard - nowCardNo));
				LeanTween.scale(TI.TextItems[9].GetComponent<RectTransform>(), Vector3.one, 0.3f).setEase(LeanTweenType.easeShake);
				flyCard(true);
				// isSkipCard is cleared after flyCard starts, but it is read only in the tween's
				// completion, so the new card animates normally.
				isSkipCard = false;
				canFlyCard = false;
			}
		} else {
			ChildRedirector cr = Movable_Card.GetComponent<ChildRedirector> ();
			cr.GetObject(0).GetComponent<Image>().color = Color.white;
			blackMan.GetComponent<SpriteRenderer>().color = Color.white;
			isSkipCard = true;
			if (boxType == (ObscuredInt)5) {
				showNextCardInfoII(true);
			}else{
				showNextCardInfo(true);
			}
			TextInputter ti = Movable_Card.GetComponent<TextInputter> ();
			RectTransform rect = ti.TextItems [0].GetComponent<RectTransform> ();
			rect.anchoredPosition3D = new Vector3 (110, rect.anchoredPosition3D.y, 0);
			rect = ti.TextItems [1].GetComponent<RectTransform> ();
			rect.anchoredPosition3D = new Vector3 (110, rect.anchoredPosition3D.y, 0);
			rect = ti.TextItems [2].GetComponent<RectTransform> ();
			rect.anchoredPosition3D = new Vector3 (110, rect.anchoredPosition3D.y, 0);
			rect = cr.GetObject (3).GetComponent<RectTransform> ();
			rect.anchoredPosition3D = new Vector3 (319, rect.anchoredPosition3D.y, 0);
		}
	}

	/// <summary>
	/// For box type 5 with no free boxes left, the tap opens the buy popup instead of paying.
	/// Otherwise it works out a price and passes it to openWithFdPoint.
	/// </summary>
	public void OnClick(){
		if (boxType == (ObscuredInt)5) {
			UserProfile up = StaticHelper.GetUserProfile();
			ObscuredInt freeMovieBox = (ObscuredInt)(int)(double)up.getUserSettingMap() [(ObscuredInt)4601].getItemValue();
			if (freeMovieBox <= 0) {
				OpenBuyBox ();
				return;
			}
		}
		if (dataIndex == 0) {
			UserProfile up = StaticHelper.GetUserProfile();
			DateTime targetDate = DateTime.FromOADate(up.getUserSettingMap() [(ObscuredInt)1282].getItemValue());
			DateTime date2 = UnbiasedTime.Instance.Now();
			TimeSpan TS = targetDate - date2;
			// Opening before the countdown ends costs one point per 10 s left; once it has ended, nothing.
			int cost = date2 > targetDate ? 0 : (int)(TS.TotalSeconds/10);
			openWithFdPoint(cost);
		} else{
			// Fixed prices by index. Index 2 costs 30 and index 3 costs 80. Indexes 1 and 4 cost
			// 0, which sends openWithFdPoint to Unlock(), where the box-type 5 payment happens.
			ObscuredInt[] cost = new ObscuredInt[]{0,0,30 , 80 , 0}; 	
			openWithFdPoint((int)cost[dataIndex]);
		}
	}
	/// <summary>
	/// Refuses to open another box when the item count from calTotal has reached the limit in
	/// setting 7000. In that case it loads the storage-full notice from Resources, stretches it
	/// over the main canvas and opens it, closes the supermarket and calls Exit. It returns false
	/// only then.
	/// </summary>
	bool checkTotal(){
		Debug.Log (calTotal () + "  /  " + StaticHelper.getUserSettingMapItem (7000).getItemValue ());
		if (calTotal () >= StaticHelper.getUserSettingMapItem (7000).getItemValue ()) {
			GameObject go = Instantiate (Resources.Load ("Melranor/StorageFullNoti")) as GameObject;
			// Both offsets are set to zero so the notice's RectTransform has no inset from its
			// stretch anchors.
			go.GetComponent<RectTransform> ().offsetMax = Vector2.zero;
			go.GetComponent<RectTransform> ().offsetMin = Vector2.zero;
			go.transform.SetParent (BigUIScript.GetInstance ().Canvas_Main);
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			go.GetComponent<StorageFullNoti>().Open();
			go.GetComponent<StorageFullNoti>().SetGoII();
			SuperMarketScript.GetInstance().Close();
			SoundFXManager.GetInstance().PlayCancelButton();
			Exit();
			return false;
		}
		return true;
	}
	/// <summary>
	/// Adds settings 1000 to 1011, the stacks RollCardII fills through tool codes 6000 to 6011, to
	/// the number of entries in the employee item map. For example, stacks totalling 7 plus 5 items
	/// give 12, which blocks opening when setting 7000 is 12.
	/// </summary>
	int calTotal () {
		UserProfile up = StaticHelper.GetUserProfile ();
		int tempTotal = 0;
		for(int i = 1000 ; i <= 1011 ; i ++){
			tempTotal += (int)(double)up.getUserSettingMap ()[i].getItemValue ();
		}
		tempTotal += up.getUserEmployeeItemMap ().Count;
		return tempTotal;
	}
}
