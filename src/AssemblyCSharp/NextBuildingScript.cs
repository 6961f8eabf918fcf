/*
 * Shows a progress box toward the next shop room unlock while the office level is 5 or lower. It
 * registers with GameStartUpManager in Start and does its setup in OnReady. OnUpdateCoins then
 * refreshes the cost label, the progress bar and isReadyNow from the user profile, and
 * CallBuildReady acts only while isReadyNow is set. ShowUI does nothing until Activate has run.
 */
using UnityEngine;
using System;
using System.Linq;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

using AssemblyCSharp;

namespace AssemblyCSharp {
public class NextBuildingScript : MonoBehaviour,  IReadyListener {

	public RectTransform nextBuildingBox;
	public Image progressBar;
	public SelfTextCountingLabel countingValue;

	int cacheLevel = 0;

	private static NextBuildingScript instance;

	ObscuredDouble requiredCost = 0;

	bool isShowing = false;
	bool isActivated = false;
	bool isReadyNow = false;

	float defaultX = -883f, defaultY = 376;

	void Awake() {
		instance = this;
	}

	void Start(){
		GameStartUpManager.GetInstance ().SubscribeStartGame (this);
	}
	public void OnReady() {
		if (GameStartUpManager.GetInstance ().GetIsNewGame () == false) {
			Activate ();
		}
		if ((int)StaticHelper.GetUserProfile().getUserOfficeLv()<=5) {
			if ((int)StaticHelper.GetUserProfile ().getUserIntroStep () >= WorldStarterScript.Step0002_AfterCompleteFirst100Quest) {
				// ShowUI runs before OnUpdateCoins here, so on the first call cacheLevel is still
				// 0 and passes the cacheLevel <= 3 test.
				Activate ();
				ShowUI ();
				OnUpdateCoins (StaticHelper.GetUserProfile ());
			}
		}
	}


	public static NextBuildingScript GetInstance() {
		return instance;
	}

	public void CallBuildReady() {
		if (isReadyNow) {
			SmallUIScript.GetInstance ().PressEngine ();
		}
	}

	public void OnUpdateCoins(DataObject.UserProfile profile){
		if ((int)profile.getUserOfficeLv()<=5) {
			ObscuredDouble userCoins = profile.getUserCoins ();

			// cacheLevel is the room count plus one, so the cost lookup and label rebuild happen
			// only when a room has been added; with 2 rooms the cost comes from the entry for
			// unlock level 3.
			if (cacheLevel!=profile.getUserShopRoomMap().Count+1) {
				cacheLevel = profile.getUserShopRoomMap().Count+1;
				requiredCost = (ObscuredDouble)(double)(int)ShopRoomDatabase.getInstance ().GetShopRoomMap_ByUnlockLv () [cacheLevel].getUserShopRoomUpgradeCost ();

				countingValue.postFix = "/" + FormatUtils.FormatLongCostNoSign ((double)requiredCost);
			}

			if ((double)userCoins >= (double)requiredCost) {
				countingValue.AssignFullText (GameText.getInstance ().langMap [80058]);
				isReadyNow = true;
			} else {
				isReadyNow = false;
				countingValue.AssignValue(userCoins);
			}

			// Capped at 1 so a surplus still shows a full bar; 500 coins against a cost of 2000
			// gives 0.25.
			double fillAmount = System.Math.Min(1,(double)userCoins/(double)requiredCost);

			progressBar.fillAmount = (float)(double)fillAmount;
		} else {
			nextBuildingBox.gameObject.SetActive (false);
		}
		
	}

	public void Activate(){
		isActivated = true;
	}
	public void ShowUI( bool mustShow  = false ) {
		if (!isActivated) {
			return;
		}
		if (cacheLevel<=3||mustShow) {
			// Nothing in this class clears isShowing, so the slide to (defaultX, defaultY) plays
			// once and later calls only toggle visibility.
			if (!isShowing) {
				isShowing = true;
				LeanTween.move(nextBuildingBox, (Vector2)new Vector2( defaultX,defaultY), 0.4f);	
			}

			nextBuildingBox.gameObject.SetActive (true);
		} else {
			nextBuildingBox.gameObject.SetActive (false);
		}
	}
}

}
