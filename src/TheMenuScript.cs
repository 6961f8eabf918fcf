using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;

public class TheMenuScript : MonoBehaviour
	,IReadyListener {

	/// <summary>
	/// The canvas main.
	/// </summary>
	public Transform CanvasMain;
	/// <summary>
	/// The bg_particle.
	/// </summary>
	public GameObject bg_particle;	

	/// <summary>
	/// The upper part.
	/// </summary>
	public GameObject UpperPart;
	/// <summary>
	/// The upper background rt.
	/// </summary>
	public RectTransform UpperBg;
	/// <summary>
	/// The middle part.
	/// </summary>
	public GameObject MiddlePart;
	/// <summary>
	/// The Middle background rt.
	/// </summary>
	public RectTransform MiddleBg;
	/// <summary>
	/// The head character rt.
	/// </summary>
	public RectTransform HeadCharacter;
	/// <summary>
	/// The info rt.
	/// </summary>
	public RectTransform Info;
	/// <summary>
	/// All button rt.
	/// </summary>
	public RectTransform[] All_btn;
	/// <summary>
	/// The setting button rt.
	/// </summary>
	public RectTransform Setting_btn;
	/// <summary>
	/// The social board.
	/// </summary>
	public FBbookManager SocialBoard;

	/// <summary>
	/// The reward box prefab.
	/// </summary>
	public GameObject Reward_pf;
	/// <summary>
	/// The reward box list.
	/// </summary>
	List<GameObject> rewardBoxList = new List<GameObject>();

	/// <summary>
	/// The lower part.
	/// </summary>
	public Transform LowerPart;
	/// <summary>
	/// The reward group.
	/// </summary>
	public RectTransform RewardGroup;
	/// <summary>
	/// The lower info.
	/// </summary>
	public RectTransform LowerInfo;
	/// <summary>
	/// The lower info I2D.
	/// </summary>
	public ImageTextLinker2D LowerInfo_ITL;

	/// <summary>
	/// The _rt.
	/// </summary>
	private RectTransform _rt;
	/// <summary>
	/// The current UI.
	/// </summary>
	private string CurrrentUI;
	/// <summary>
	/// The upgrade page.
	/// </summary>
	private GameObject UpgradePage;
	/// <summary>
	/// The i bank.
	/// </summary>
	private GameObject IBank;
	/// <summary>
	/// The build project.
	/// </summary>
	private GameObject BuildProject;
	/// <summary>
	/// The staff page.
	/// </summary>
	private GameObject StaffPage;
	/// <summary>
	/// The trophy.
	/// </summary>
	private GameObject Trophy;
	/// <summary>
	/// The setting menu.
	/// </summary>
	private GameObject SettingMenu;
	/// <summary>
	/// The store.
	/// </summary>
	private GameObject Store;
	/// <summary>
	/// The rich rank.
	/// </summary>
	private GameObject RichRank;
	/// <summary>
	/// The office position.
	/// </summary>
	private GameObject OfficePosition;
	/// <summary>
	/// if isOnly == ture, Only opening ui
	/// </summary>
	private bool isOnly;
	/// <summary>
	/// The instance.
	/// </summary>
	private static TheMenuScript instance = null;

	/// <summary>
	/// The delta time.
	/// </summary>
	private float deltaTime;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake(){
		_rt = gameObject.GetComponent<RectTransform> ();
		// Parked off screen at x=2000 until Opening moves it to the origin; Closing later parks it
		// at 3000.
		_rt.anchoredPosition3D = new Vector3 (2000, 0, 0);
		instance = this;
	}
	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <returns>The instance.</returns>
	public static TheMenuScript GetInstance(){
		return instance;
	}

	/// <summary>
	/// Setup this instance subscribing publisher.
	/// </summary>
	void Start(){
		// Subscribing here means OnReady runs once the startup manager reports every subscriber
		// ready.
		GameStartUpManager.GetInstance().SubscribeStartGame(this);
	}
	/// <summary>
	/// This method will be called when each class done their setup.
	/// </summary>
	public void OnReady(){
		setupReward ();
		PopUpBoxScript.BuildSocialMedia ();
	}

	/// <summary>
	/// Setup this instance.
	/// </summary>
	public void Setup(){
	}

	/// <summary>
	/// Opening this instance.
	/// </summary>
	public void Opening(){
		// initAnime must run before the menu is moved on screen, or the parts would flash at their
		// final positions before sliding in.
		initAnime ();
		_rt.anchoredPosition3D = new Vector3 (0, 0, 0);
		bg_particle.SetActive (true);
		openAnime ();
	}

	/// <summary>
	/// Closing this instance.
	/// </summary>
	public void Closing(){
		_rt.anchoredPosition3D = new Vector3 (3000, 0, 0);
		bg_particle.SetActive (false);
	}

	/// <summary>
	/// Inits the anime.
	/// </summary>
	void initAnime(){
		// Only x is reset, so each panel keeps its layout height and slides in horizontally from
		// opposite sides.
		UpperBg.anchoredPosition3D = new Vector3 (1500, UpperBg.anchoredPosition3D.y, 0);
		MiddleBg.anchoredPosition3D = new Vector3 (-1500, MiddleBg.anchoredPosition3D.y, 0);
		HeadCharacter.anchoredPosition3D = new Vector3 (1000, HeadCharacter.anchoredPosition3D.y, 0);
		Info.anchoredPosition3D = new Vector3 (-1000, Info.anchoredPosition3D.y, 0);

		for (int ii = 0; ii < All_btn.Length; ii++) {
			All_btn [ii].gameObject.SetActive (false);
		}
		Setting_btn.gameObject.SetActive (false);

	}

	/// <summary>
	/// Opens the anime.
	/// </summary>
	void openAnime(){
		float time = 0.4f;
		LeanTween.moveX (UpperBg, 0, time).setEase (LeanTweenType.easeOutCubic);
		LeanTween.moveX (MiddleBg, 0, time).setEase (LeanTweenType.easeOutCubic);

		// The second stage starts 0.05s after the background tweens finish, so the head and info
		// slide in over completed backgrounds.
		Invoke ("openAnime2", time + 0.05f);

	}

	/// <summary>
	/// Opens the anime2.
	/// </summary>
	void openAnime2(){
		float time = 0.4f;
		LeanTween.moveX (HeadCharacter, 0, time).setEase (LeanTweenType.easeOutCubic);
		LeanTween.moveX (Info, 0, time).setEase (LeanTweenType.easeOutCubic);

		time = 0.6f;
		float _mov = 20f;
		int i = 0;
		// This loop variable hides the _rt field inside the loop only.
		foreach (RectTransform _rt in All_btn) {
			_rt.gameObject.SetActive (true);
			_rt.localScale = new Vector3 (0.8f, 0.8f, 1);
			// Each button starts 0.03s after the one before, giving a staggered pop; the fourth
			// button waits 0.09s.
			LeanTween.scale (_rt, Vector3.one, time).setDelay (0.03f * i).setEase(LeanTweenType.easeOutElastic);
			i++;
		}
		Setting_btn.gameObject.SetActive (true);
	}

	/// <summary>
	/// Setups the reward.
	/// </summary>
	void setupReward(){
		DataObject.UserProfile _up = StaticHelper.GetUserProfile ();
		// The prefab is switched on while cloning so the copies start active, then switched off
		// again so the template itself stays hidden.
		Reward_pf.SetActive (true);

		// Four boxes spaced 180 apart starting at -270, so x is -270, -90, 90, 270, symmetric
		// about the centre.
		for (int ii = 0; ii < 4; ii++) {
			GameObject _go = Instantiate (Reward_pf);
			_go.transform.SetParent (RewardGroup.transform);
			_go.transform.localScale = Vector3.one;
			_go.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (-270 + 180 * ii, -560, 0);
			_go.GetComponent<RewardBoxObject> ().Setup (ii);

			rewardBoxList.Add (_go);
		}
		Reward_pf.SetActive (false);
	}

	/// <summary>
	/// Setups the quarter's attribute in 5s.
	/// </summary>
	void timer5s(){
		// Cancels any pending call first so calling this by hand does not stack a second 5-second
		// loop.
		if (IsInvoking ("timer5s"))
			CancelInvoke ("timer5s");
		SetupLowerMenuInfo ();
		Invoke ("timer5s", 5);
	}


	/// <summary>
	/// Setups the lower menu info.
	/// </summary>
	public void SetupLowerMenuInfo(){
		// Skips refreshing while the info panel is hidden; ChangeLowerBoard refreshes it when it
		// is shown again.
		if (!LowerInfo.gameObject.activeSelf)
			return;
		DataObject.UserProfile _up = StaticHelper.GetUserProfile ();
		if (_up == null)
			return;

		//UserLv
		LowerInfo_ITL.PutText(0,_up.getUserLv().ToString());
		// The +1 in the divisor keeps a zero next-level value from causing a division by zero.
		LowerInfo_ITL.PutText(1,(_up.getUserExp() * 100 / (FormulaUtils.GetUserNextLevelExp((int)_up.getUserLv()) + 1)).ToString() + "%");
		// Fill is experience over next-level value plus one, so it stays just under 1 when the two
		// are equal.
		LowerInfo_ITL.Fillamount(0, _up.getUserExp() / (FormulaUtils.GetUserNextLevelExp ((int)_up.getUserLv ()) + 1));

		//Visitors
		int vt = (int)FormulaUtils.GetTotalVisitors ();
		LowerInfo_ITL.PutText (3, vt);
		int tower = FormulaUtils.GetTowerRank ();
		LowerInfo_ITL.PutText (2, tower);

		//Online user day
		string ou = _up.getUserYear () + "Y " + _up.getUserMonth () + "M " + _up.getUserDay () + "D";
		LowerInfo_ITL.PutText(4,ou);

	}

	/// <summary>
	/// Changes the lower board.
	/// </summary>
	/// <param name="_id">Identifier.</param>
	public void ChangeLowerBoard(int _id){
		if (_id == -1) {
			if (!LowerInfo.gameObject.activeSelf)
				LowerInfo.gameObject.SetActive (true);
			SetupLowerMenuInfo ();
			if (RewardGroup.gameObject.activeSelf)
				RewardGroup.gameObject.SetActive (false);
		} else {
			if (!RewardGroup.gameObject.activeSelf)
				RewardGroup.gameObject.SetActive (true);
			if (LowerInfo.gameObject.activeSelf)
				LowerInfo.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Gets the index of current lower menu.
	/// </summary>
	/// <returns>The current lower menu.</returns>
	public int GetCurrentLowerMenu(){
		// Returns 1 when only rewards show, -1 when only info shows, and 0 for both or neither.
		if (LowerInfo.gameObject.activeSelf == false && RewardGroup.gameObject.activeSelf == true)
			return 1;
		else if (LowerInfo.gameObject.activeSelf == true && RewardGroup.gameObject.activeSelf == false)
			return -1;
		else
			return 0;
	}

	/// <summary>
	/// Opens the time box.
	/// </summary>
	public void OpenTimeBox(){
		// Index 0 is the first box built by setupReward, so setupReward must run before any of
		// these open calls.
		rewardBoxList [0].GetComponent<RewardBoxObject> ().OnClick ();
	}

	/// <summary>
	/// Opens the draw box from staff page.
	/// </summary>
	public void OpenDrawBox_FromStaffPage(){
		rewardBoxList [1].GetComponent<RewardBoxObject>().OnClick ();
	}
	/// <summary>
	/// Opens the draw box from staff page.
	/// </summary>
	public void OpenDrawBox_new(int ID){
		// ID must be 0 to 3, the range of boxes setupReward creates.
		rewardBoxList [ID].GetComponent<RewardBoxObject> ().OnClick ();
	}

	/// <summary>
	/// Uis the center.
	/// </summary>
	/// <param name="targetUI">Target user interface.</param>
	public void UiCenter(string targetUI){
		// KillPage returns true when the target is already the open page; that page is then closed
		// and nothing new is built, so the same button toggles it.
		if (!KillPage (targetUI)) {
			// On iPhone or in iOS character mode, entering the store or social page from another
			// page first passes through the parent-care dialog, which builds the page only from
			// its callback.
			if (Application.platform == RuntimePlatform.IPhonePlayer || GameStartUpManager.GetInstance ().isIOSCharMode) {
				
				if (targetUI == "StoreOnly" || targetUI == "Store") {
					// Switching between Store and StoreOnly skips the dialog, since the store was
					// already passed.
					if (CurrrentUI != "StoreOnly" && CurrrentUI != "Store") {
						PopUpBoxScript.CallParentCare (() => {
							BuildPage (targetUI);
						});
						return;
					}
				} else if (targetUI == "SocialPage") {
					if (CurrrentUI != "SocialPage") {
						PopUpBoxScript.CallParentCare (() => {
							BuildPage (targetUI);
						});
						return;
					}
				}
			}
			BuildPage (targetUI);
		}
	}
		

	/// <summary>
	/// Kills the page.
	/// Preventing Re-open, build
	/// </summary>
	/// <returns><c>true</c>, if page was killed, <c>false</c> otherwise.</returns>
	/// <param name="targetUI">Target user interface.</param>
	private bool KillPage(string targetUI){
		bool isNew = false;
		// Whatever page is current is always torn down first, so only one page is open at a time;
		// CurrrentUI is reset to None only when the same page is requested again.
		switch (CurrrentUI) {
		case "None":
			break;
		case "Dummy":
			DestroyDummy ();
			if (targetUI == "Dummy") {
				isNew = true;
				CurrrentUI = "None";
			}
			break;
		case "Upgrade":
			DestroyUpgrade ();
			if (targetUI == "Upgrade") {
				isNew = true;
				CurrrentUI = "None";
			}
			break;
		case "SocialPage":
			DestroySocial ();
			if (targetUI == "SocialPage") {
				isNew = true;
				CurrrentUI = "None";
			}
			break;
		case "IBank":
			DestroyIBank ();
			if (targetUI == "IBank") {
				isNew = true;
				CurrrentUI = "None";
			}
			break;
		case "BuildProject":
			DestroyBuildProject ();
			if (targetUI == "BuildProject") {
				isNew = true;
				CurrrentUI = "None";
			}
			break;
		case "StaffPage":
			DestroyStaffPage ();
			if (targetUI == "StaffPage") {
				isNew = true;
				CurrrentUI = "None";
			}
			break;
		case "Trophy":
			DestroyTrophy ();
			if (targetUI == "Trophy") {
				isNew = true;
				CurrrentUI = "None";
			}
			break;
		case "Store":
			DestroyStore ();
			if (targetUI == "Store") {
				isNew = true;
				CurrrentUI = "None";
			}
			break;
		case "StoreOnly":
			DestroyStore ();
			if (targetUI == "StoreOnly") {
				isNew = true;
				CurrrentUI = "None";
			}
			break;
		case "RichRank":
			DestroyRichRank ();
			if (targetUI == "RichRank") {
				isNew = true;
				CurrrentUI = "None";
			}
			break;
		case "Setting":
			DestroySettingMenu ();
			if (targetUI == "Setting") {
				isNew = true;
				CurrrentUI = "None";
			}
			break;
		case "OfficePos":
			DestroyCompanyPage ();
			if (targetUI == "OfficePos") {
				isNew = true;
				CurrrentUI = "None";
			}
			break;
		}
		//For Cinema, to get into only 1 floor
		if (isOnly && !TowerFloorScript.GetInstance ().GetIsSingleFloor ()) {
			SmallUIScript.GetInstance ().InButton ();
			isOnly = false;
		}
		return isNew;
	}
	/// <summary>
	/// Builds the page.
	/// </summary>
	private void BuildPage(string targetUI){
		// CurrrentUI is set after each builder runs, so a builder that throws leaves the previous
		// state recorded.
		switch (targetUI) {
		case "None":
			CurrrentUI = "None";
			break;
		case "Dummy":
			BuildDummy ();
			CurrrentUI = "Dummy";
			break;
		case "Upgrade":
			BuildUpgrade ();
			CurrrentUI = "Upgrade";
			break;
		case "SocialPage":
			BuildSocial ();
			CurrrentUI = "SocialPage";
			break;
		case "IBank":
			BuildIBank ();
			CurrrentUI = "IBank";
			break;
		case "StaffPage":
			BuildStaffPage ();
			CurrrentUI = "StaffPage";
			break;
		case "Trophy":
			BuildTrophy ();
			CurrrentUI = "Trophy";
			break;
		case "Store":
			BuildStore ();
			CurrrentUI = "Store";
			break;
		case "StoreOnly":
			BuildStore ();
			// Marks the store as opened from the single-floor flow so KillPage can restore the
			// buttons when it closes.
			isOnly = true;
			CurrrentUI = "StoreOnly";
			break;
		case "RichRank":
			BuildRichRank ();
			CurrrentUI = "RichRank";
			break;
		case "Setting":
			BuildSettingMenu ();
			CurrrentUI = "Setting";
			break;
		case "OfficePos":
			BuildCompanyPage ();
			CurrrentUI = "OfficePos";
			break;
		case "GuideMission":
			// GuideMission leaves CurrrentUI unchanged, so it never becomes a page that KillPage
			// tears down.
			EntranceScript.GetInstance().ClickGuideMission();
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Resets the menu.
	/// </summary>
	public void ResetMenu(){
		CurrrentUI = "None";
	}

	/// <summary>
	/// Builds the dummy.
	/// </summary>
	private void BuildDummy(){
	}
	/// <summary>
	/// Destroies the dummy.
	/// </summary>
	private void DestroyDummy(){
	}

	/// <summary>
	/// Builds the upgrade.
	/// </summary>
	private void BuildUpgrade(){
		if (UpgradePage == null) {
			// The page starts at y=2000, above the screen; MoveToCenter is expected to bring it
			// into view.
			UpgradePage = Instantiate (Resources.Load ("Melranor/UpgradeOffice_Pf")) as GameObject;
			UpgradePage.transform.parent = CanvasMain;
			UpgradePage.transform.localScale = Vector3.one;
			UpgradePage.transform.localPosition = new Vector3 (0, 2000, 0);
			// Zero offsets stretch the page to fill the parent canvas, assuming the prefab uses
			// stretch anchors.
			UpgradePage.GetComponent<RectTransform> ().offsetMax = Vector2.zero;
			UpgradePage.GetComponent<RectTransform> ().offsetMin = Vector2.zero;
			UpgradePage.GetComponentInChildren<UpgradeOfficeManager> ().MoveToCenter ();
			UpgradePage.GetComponentInChildren<UpgradeOfficeManager> ().SetupPage ();
		}
	}
	/// <summary>
	/// Destroies the upgrade.
	/// </summary>
	private void DestroyUpgrade(){
		if (UpgradePage != null) {
			Destroy (UpgradePage);
			UpgradePage = null;
		}
	}

	/// <summary>
	/// Builds the I bank.
	/// </summary>
	private void BuildIBank(){
		if (IBank == null) {
			IBank = Instantiate (Resources.Load ("Melsatix/SpinBoard")) as GameObject;
			IBank.transform.parent = CanvasMain;
			IBank.GetComponent<RectTransform> ().offsetMax = Vector2.zero;
			IBank.GetComponent<RectTransform> ().offsetMin = Vector2.zero;
			IBank.transform.localScale = Vector3.one;
			IBank.GetComponent<SpinBoardScript>().Opening();
		}
	}
	/// <summary>
	/// Destroies the I bank.
	/// </summary>
	private void DestroyIBank(){
		if (IBank != null) {
			// The spin board handles its own teardown through Closing; only the reference is
			// cleared here, so the next open builds a fresh one.
			IBank.GetComponent<SpinBoardScript> ().Closing ();
			IBank = null;
		}
	}

	/// <summary>
	/// Builds the social.
	/// </summary>
	private void BuildSocial(){
		PopUpBoxScript.CallSocialMedia ();
	}
	/// <summary>
	/// Destroies the social.
	/// </summary>
	private void DestroySocial(){
		PopUpBoxScript.KillSocialMedia ();
	}

	/// <summary>
	/// Destroies the build project.
	/// </summary>
	private void DestroyBuildProject(){
		if (BuildProject != null) {
			Destroy (BuildProject);
			BuildProject = null;
		}
	}

	/// <summary>
	/// Builds the staff page.
	/// </summary>
	private void BuildStaffPage(){
		//Kick GiftBox Page
		PopUpBoxScript.KickGiftBox();

		SmallUIScript.GetInstance ().OutButton ();

		if (StaffPage == null) {
			// The staff page is a scene singleton that is reused rather than built, and it is set
			// up again on every open.
			StaffPage = StaffPageManager.GetInstance().gameObject;
		}
		StaffPage.GetComponent<StaffPageManager> ().Setup ();
	}
	/// <summary>
	/// Destroies the staff page.
	/// </summary>
	private void DestroyStaffPage(){
		// Restores the in-game buttons hidden by BuildStaffPage; this runs even if the page
		// reference is null.
		SmallUIScript.GetInstance ().InButton ();
		if (StaffPage != null) {
			StaffPage.GetComponent<StaffPageManager> ().MoveOutCenter ();
		}
	}

	/// <summary>
	/// Resets the current user interface.
	/// </summary>
	public void ResetCurrentUI(){
		CurrrentUI = "None";
	}

	/// <summary>
	/// Builds the trophy.
	/// </summary>
	private void BuildTrophy(){
		if (Trophy == null) {
			Trophy = Instantiate (Resources.Load ("Melranor/AchievementManager")) as GameObject;
			Trophy.transform.parent = CanvasMain;
			Trophy.transform.localScale = Vector3.one;
			Trophy.transform.localPosition = Vector3.zero;
			Trophy.GetComponent<RectTransform> ().offsetMax = Vector2.zero;
			Trophy.GetComponent<RectTransform> ().offsetMin = Vector2.zero;
			Trophy.GetComponent<AchievementManager> ().MoveToCenter ();
			Trophy.GetComponent<AchievementManager> ().Setup ();
		}
	}
	/// <summary>
	/// Destroies the trophy.
	/// </summary>
	private void DestroyTrophy(){
		if (Trophy != null) {
			Destroy (Trophy);
			Trophy = null;
		}
	}

	/// <summary>
	/// Builds the store.
	/// </summary>
	private void BuildStore(){
		if (Store == null) {
			Store = Instantiate (Resources.Load ("Melranor/StorePage_Pf")) as GameObject;
			Store.transform.parent = CanvasMain;
			Store.transform.localScale = Vector3.one;
			Store.transform.localPosition = Vector3.zero;
			Store.GetComponent<RectTransform> ().offsetMax = Vector2.zero;
			Store.GetComponent<RectTransform> ().offsetMin = Vector2.zero;
			Store.GetComponent<StorePageManager> ().MoveToCenter ();
		}
	}
	/// <summary>
	/// Destroies the store.
	/// </summary>
	private void DestroyStore(){
		if (Store != null) {
			Destroy (Store);
			Store = null;
		}
	}

	/// <summary>
	/// Builds the rich rank.
	/// </summary>
	private void BuildRichRank(){
	}
	/// <summary>
	/// Destroies the rich rank.
	/// </summary>
	private void DestroyRichRank(){
		if (RichRank != null) {
			Destroy (RichRank);
			RichRank = null;
		}
	}

	/// <summary>
	/// Builds the setting menu.
	/// </summary>
	private void BuildSettingMenu(){
		if (SettingMenu == null) {
			SettingMenu = Instantiate (Resources.Load ("Melsatix/SettingMenu")) as GameObject;
			SettingMenu.transform.parent = CanvasMain;
			SettingMenu.transform.localScale = Vector3.one;
			SettingMenu.GetComponent<RectTransform> ().offsetMax = Vector2.zero;
			SettingMenu.GetComponent<RectTransform> ().offsetMin = Vector2.zero;
			SettingMenu.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			// Override sorting with the UI camera keeps the setting menu drawn above the main
			// canvas.
			SettingMenu.GetComponent<Canvas> ().worldCamera = BigUIScript.GetInstance ().UICamera;
			SettingMenu.GetComponent<Canvas> ().overrideSorting = true;
			SettingMenu.GetComponent<SettingMenuScript> ().Opening ();
		}
	}
	/// <summary>
	/// Destroies the setting menu.
	/// </summary>
	private void DestroySettingMenu(){
		if (SettingMenu != null) {
			SettingMenu.GetComponent<SettingMenuScript> ().Closing ();
			// Destruction is left to the menu's own Closing; clearing the reference lets the next
			// open build a new one.
			SettingMenu = null;
		}
	}

	/// <summary>
	/// Builds the company page.
	/// </summary>
	private void BuildCompanyPage(){
		if (OfficePosition == null) {
			OfficePosition = Instantiate (ResourceManager.GetInstance().LoadGameObjectResource("Melsatix/OfficePosition")) as GameObject;
			OfficePosition.transform.parent = CanvasMain;
			OfficePosition.transform.localScale = Vector3.one;
			OfficePosition.transform.localPosition = Vector3.zero;
			OfficePosition.GetComponent<RectTransform> ().offsetMax = Vector2.zero;
			OfficePosition.GetComponent<RectTransform> ().offsetMin = Vector2.zero;
			OfficePosition.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			OfficePosition.GetComponent<Canvas> ().worldCamera = BigUIScript.GetInstance ().UICamera;
			OfficePosition.GetComponent<Canvas> ().overrideSorting = true;
			OfficePosition.GetComponent<OfficePositionScript>().Setup();
			OfficePosition.GetComponent<OfficePositionScript> ().Opening ();
		}
	}
	/// <summary>
	/// Destroies the company page.
	/// </summary>
	private void DestroyCompanyPage(){
		if (OfficePosition != null) {
			// The reference is kept, so a later BuildCompanyPage does not build again while
			// OfficePosition still refers to a live object.
			OfficePosition.GetComponent<OfficePositionScript> ().Closings ();
		}
	}

	void Update () {
		deltaTime += Time.deltaTime;
		if (deltaTime > 10f){
			deltaTime = 0f;
		}
	}
}
