/*
 * Runs a prize panel that pays out after a rewarded video. Setup lays out three gift boxes with
 * their amounts, slides the panel in, and checks the cooldown held in setting 4605 as an OLE
 * Automation date. When the video reward fires, grawGift rolls and pays a prize, sets a
 * five-minute cooldown, and schedules the curtains to close. While the cooldown runs, Timer
 * re-invokes itself every second to refresh the countdown, then restores the watch and exit
 * controls. Exit slides the panel away and destroys it.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using AssemblyCSharp;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;

public class TheaterManager : MonoBehaviour
{

    /// <summary>
    /// Set to the latest instance in Awake, so GetInstance returns null until an instance has
    /// woken.
    /// </summary>
    private	static	TheaterManager	Instance;

	public	static	TheaterManager	GetInstance()
	{
		return Instance;
	}

	//Awake is always called before any Start functions
	void Awake()
	{
		Instance = this;  //Initialize Instance
	}

	public GameObject Movable;
	public GameObject Curtabin_L;
	public GameObject Curtabin_R;
	public GameObject Watch_button;
	public GameObject ExitButton;
	public GameObject ClosePageButton;
	public GameObject[] Gift_Box;
	public Text[] Gift_Amount_Text;
	public Image Accessory_Img;
	public ParticleSystem Gift_PE;
	public RectTransform CEO_talk;
	/// <summary>
	/// Captured in Setup so that AfterDrawGift can tween the curtains from the centre back to these
	/// resting spots.
	/// </summary>
	Vector3 Ori_Pos_CL = new Vector3();
	Vector3 Ori_Pos_CR = new Vector3();

	/// <summary>
	/// The resting scale of the first box, used as the target scale for whichever box wins in
	/// grawGift.
	/// </summary>
	Vector3 Gift_Scale = new Vector3();

	public Text FriendChip;
	public Text Gems;
	public Text titleOfRandom;

	public RectTransform MiddleBox;
	public RectTransform TimerBox;
	public TextInputter TI;
	public void Setup()
	{

		// Starts 3000 units below, so the tween in Open slides the panel up to 0.
		Movable.transform.localPosition = new Vector3 (0, -3000, 0);

		Ori_Pos_CL = new Vector3 (Curtabin_L.transform.localPosition.x, Curtabin_L.transform.localPosition.y, Curtabin_L.transform.localPosition.z);
		Ori_Pos_CR = new Vector3 (Curtabin_R.transform.localPosition.x, Curtabin_R.transform.localPosition.y, Curtabin_R.transform.localPosition.z);

		Curtabin_L.SetActive (false);
		Curtabin_R.SetActive (false);

		// Needs at least one gift box; an empty Gift_Box array throws here.
		Gift_Scale = new Vector3 (Gift_Box [0].transform.localScale.x, Gift_Box [0].transform.localScale.y, Gift_Box [0].transform.localScale.z);

		for (int i = 0; i < Gift_Box.Length; i++) {
			Gift_Box [i].SetActive (true);
			// Lays the boxes right to left, 309 apart: index 0 at x=309, 1 at 0, 2 at -309.
			// Gift_Amount_Text needs at least as many entries as Gift_Box.
			Gift_Box [i].GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (309 - 309 * i, -195, 0);

			Gift_Amount_Text[i].text = "x" + GetGiftAmount (i);
		}

		
		ClosePageButton.SetActive (false);
		Gift_PE.gameObject.SetActive (false);
		Gift_PE.Stop ();

		Open ();

		// Runs after Open, so a cooldown still in progress hides the watch controls and starts the
		// countdown while the panel slides in.
		CheckPreparation ();

		if (TowerFloorScript.GetInstance ().GetTutorNum () == 11) {
			CEO_talk.gameObject.SetActive (false);
		}

		FriendChip.text = StaticHelper.GetUserProfile ().getUserFriendPts ().ToString ();
		Gems.text = StaticHelper.GetUserProfile ().getUserDiamond ().ToString ();

		Accessory_Img.gameObject.SetActive (false);
		titleOfRandom.gameObject.SetActive (true);
	}
		

	public void Open()
	{
		SmallUIScript.GetInstance ().OutButton ();
		SmallUIScript.GetInstance ().OutLowerMenu ();
		LeanTween.moveLocalY (Movable, 0, 0.8f).setEase (LeanTweenType.easeOutCubic);
		SoundFXManager.GetInstance ().PlayPopUpCute ();
	}

	public void Watch_ad()
	{
		// The lambda handed to the ads manager draws the gift and calls TheaterIcon5min. The
		// returned flag says whether an ad could be shown.
		bool showAds = AdsManager.GetInstance().ShowAds_Reward_Video(()=>{
			grawGift ();
			SmallUIScript.GetInstance().TheaterIcon5min();
		});
		SoundFXManager.GetInstance ().PlayPopUpCute ();

		// If no ad was shown, the message id depends on network reachability: 100306 when a
		// network is reachable, 100178 when none is.
		if(!showAds)
		{
			if(Application.internetReachability != NetworkReachability.NotReachable)
			{
				StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[100306]);
			}
			else
			{
				StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[100178]);
			}
		}
    }

	public void Exit()
	{
		// SmallUIScript restore, RemoveTheater and Destroy wait for the 0.8 s slide-out to
		// complete, so the panel stays visible while it moves.
		LeanTween.moveLocalY (Movable, -3000, 0.8f).setEase (LeanTweenType.easeInCubic).setOnComplete (
			() => {
			SmallUIScript.GetInstance ().InButton ();
			SmallUIScript.GetInstance ().InLowerMenu ();
			EntranceScript.GetInstance ().RemoveTheater ();
			Destroy (this.gameObject);
		});
		SoundFXManager.GetInstance ().PlayPopExit ();
	}

	/// <summary>
	/// Example for box 1: office level 10 gives max(20, 30) = 30, and level 4 gives max(20, 12) =
	/// 20. Any id other than 0, 1 or 2 gets 0.
	/// </summary>
	public ObscuredInt GetGiftAmount(int GiftID)
	{
		int amount = 0;

		if (GiftID == 0) {
			amount = 5;
		} else if (GiftID == 1) {
			amount = Mathf.Max(20, (int)StaticHelper.GetUserProfile().getUserOfficeLv() * 3);
		} else if (GiftID == 2) {
			amount = 1;
		}

		return amount;
	}
		
	public void grawGift()
	{
		Watch_button.SetActive (false);
		ExitButton.SetActive (false);

		// The upper bound of Random.Range is exclusive, so drawNo is 1 to 200. Below level 10 the
		// split is 49/200 for box 0, 130 for box 1 and 21 for box 2. From level 10 it is 49, 110
		// and 41.
		int drawNo = UnityEngine.Random.Range (1, 201);

		for (int i = 0; i < Gift_Box.Length; i++) 
		{
			Gift_Box [i].SetActive (false);
		}

		int giftIndex = 0;

		if ((int)StaticHelper.GetUserProfile ().getUserOfficeLv () < 10) {
			if (drawNo < 50) {
				giftIndex = 0;
			} else if (drawNo < 180) {
				giftIndex = 1;
			} else {
				giftIndex = 2;
			}
		} else {
			if (drawNo < 50) {
				giftIndex = 0;
			} else if (drawNo < 160) {
				giftIndex = 1;
			} else {
				giftIndex = 2;
			}
		}

		if (giftIndex == 2) 
		{
			// When the employee item count has reached the max inventory, an item prize becomes
			// box 1's amount instead.
			if (StaticHelper.GetUserProfile ().getUserEmployeeItemMap ().Count >= (int)(double)StaticHelper.GetUserProfile ().getUserEmployeeItemMaxInventory ()) {
				giftIndex = 1;
			}
		}

		SoundFXManager.GetInstance ().PlaySuccessEvent ();

		switch (giftIndex) {
		case 0:
			IconEmitter.GetInstance ().Edmit_Diamond (Gift_Box [giftIndex], (int)GetGiftAmount (giftIndex), 1, 0.4f, 1);
			break;

		case 1:
			IconEmitter.GetInstance ().Edmit_FdPoint (Gift_Box [giftIndex], (int)GetGiftAmount (giftIndex), 1, 0.4f, 1);
			break;

		case 2:
			UserProfile Mule = StaticHelper.GetUserProfile ();
			GameItem GetMule = new GameItem ();
			// A new GameItem is filled from a random ad item via copyFrom.
			GetMule.copyFrom (ItemDatabase.getInstance ().GetRandomItem_Ads());
			// Keyed and tabbed by the running counter in setting 7100, as the gift box's gear is.
			GetMule.setItemTabId ((int)(double)Mule.getUserSettingMap () [7100].getItemValue ());
			Mule.getUserEmployeeItemMap ().Add ((int)(double)Mule.getUserSettingMap () [7100].getItemValue (), GetMule);
			// Bumped after the Add, so the next item gets the next key and tab id.
			StaticHelper.addUserSettingMapValue (7100, 1);
		    titleOfRandom.gameObject.SetActive (false);
		    Accessory_Img.gameObject.SetActive (true);
		    // The sprite index is the item id minus 1001, so id 1005 picks sprite 4.
		    Accessory_Img.sprite = SpriteChooserHelper.GetInstance ().getSC (SpriteChooserID.AccessoryIconSC).GetSprite ((int)GetMule.getItemId () - 1001);
		    Accessory_Img.SetNativeSize ();

			break;
		}

		Gift_Box [giftIndex].SetActive (true);
		Gift_Box [giftIndex].GetComponent<SelfPumpingImage> ().Stop ();
		// The box grows from zero to 1.15 times Gift_Scale over 0.6 s, then settles back in 0.2 s.
		// ClosePageButton appears only after the overshoot.
		Gift_Box [giftIndex].transform.localScale = Vector3.zero;
		// Centred anchors with x=0 move the winning box to the middle rather than its row slot.
		Gift_Box [giftIndex].GetComponent<RectTransform> ().anchorMax = new Vector2 (0.5f, 0.5f);
		Gift_Box [giftIndex].GetComponent<RectTransform> ().anchorMin = new Vector2 (0.5f, 0.5f);
		Gift_Box [giftIndex].transform.localPosition = new Vector3 (0, -195, 0);

		Gift_PE.gameObject.SetActive (true);
		Gift_PE.Stop ();
		Gift_PE.Play ();

		LeanTween.scale (Gift_Box [giftIndex], new Vector3 (Gift_Scale.x * 1.15f, Gift_Scale.y * 1.15f, Gift_Scale.z * 1.15f), 0.6f).setEase (LeanTweenType.easeOutCubic).setOnComplete (

			()=>{
			LeanTween.scale(Gift_Box [giftIndex] , Gift_Scale , 0.2f).setEase (LeanTweenType.linear);
			ClosePageButton.SetActive(true);
		});

		DateTime cacheDT = UnbiasedTime.Instance.Now();
		UserProfile userProfile = StaticHelper.GetUserProfile();
		// The cooldown ends five minutes from now. It is stored as an OADate, which
		// CheckPreparation and Timer read back.
		userProfile.getUserSettingMap()[4605].setItemValue((cacheDT + new TimeSpan(0, 5, 0)).ToOADate());
		
		// The curtains start 3.5 s later, after the grow-and-settle tween (0.8 s) has finished.
		Invoke ("AfterDrawGift", 3.5f);
	}

	public void AfterDrawGift()
	{
		// The curtains snap to the centre, then tween out to their captured positions over 1.3 s.
		Curtabin_L.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (0, 0, 0);
		Curtabin_R.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (0, 0, 0);
		Curtabin_L.SetActive (true);
		Curtabin_R.SetActive (true);

		LeanTween.moveLocal (Curtabin_L, Ori_Pos_CL, 1.3f).setEase (LeanTweenType.easeOutCubic);
		LeanTween.moveLocal (Curtabin_R, Ori_Pos_CR, 1.3f).setEase (LeanTweenType.easeOutCubic);
	}

	public void CheckPreparation()
	{
		DateTime cacheDT = UnbiasedTime.Instance.Now();
		DateTime theaterCoolTime = DateTime.FromOADate(StaticHelper.getUserSettingMapItem(4605).getItemValue());

		TimerBox.gameObject.SetActive (false);
		ClosePageButton.gameObject.SetActive (false);

		// Only while the cooldown is in the future: hide the draw controls, show the countdown,
		// and allow the page to close.
		if (theaterCoolTime > cacheDT) 
		{
			MiddleBox.gameObject.SetActive (false);
			Watch_button.gameObject.SetActive (false);
			ExitButton.gameObject.SetActive (false);

			TimerBox.gameObject.SetActive (true);
			ClosePageButton.gameObject.SetActive (true);

			// Cancelling a pending Timer keeps only one once-a-second chain running.
			if (IsInvoking ("Timer")) {
				CancelInvoke ("Timer");
			}


			Timer ();
		}

	}

	void Timer()
	{
		DateTime cacheDT = UnbiasedTime.Instance.Now();
		DateTime theaterCoolTime = DateTime.FromOADate(StaticHelper.getUserSettingMapItem(4605).getItemValue());

		TimeSpan interval = theaterCoolTime - cacheDT;

		if (theaterCoolTime > cacheDT) 
		{
			// Shows the remaining span; for example, a cooldown 150 s away passes a 2 min 30 s
			// interval.
			TI.PutText (0, interval, 0);

			if (IsInvoking ("Timer")) {
				CancelInvoke ("Timer");
			}

			// Re-arms every second until the cooldown passes and the else branch runs.
			Invoke ("Timer", 1);
		} else 
		{
			// Restores exactly the controls that CheckPreparation hid.
			MiddleBox.gameObject.SetActive (true);
			Watch_button.gameObject.SetActive (true);
			ExitButton.gameObject.SetActive (true);

			TimerBox.gameObject.SetActive (false);
			ClosePageButton.gameObject.SetActive (false);

			if (IsInvoking ("Timer")) 
			{
				CancelInvoke ("Timer");
			}

		}

	}
}
