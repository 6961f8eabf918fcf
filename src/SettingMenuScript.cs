/*
 * Drives the settings panel. Awake restores the sound and music switches from player preferences
 * into their labels, hides buttons by platform, and parks the overlay boxes offscreen at y 2000.
 * Opening then slides the background, header, buttons and lower group into view in chained steps.
 * Button handlers open the language, save/load and bonus overlays by tweening them to y 0 over a
 * shared dark backdrop, and their close handlers move them back to y 2000. Leaderboards first
 * submit three scores, connecting or authenticating beforehand when needed, and open the board
 * only from the platform's score-submitted callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using DataObject;
using UnityEngine.Advertisements;
using AssemblyCSharp;

public class SettingMenuScript : MonoBehaviour
{
	public RectTransform bg;
	public RectTransform header;
	/// <summary>
	/// Main menu buttons. Indexes listed in remove_List stay hidden through the opening animation.
	/// </summary>
	public RectTransform[] Button;
	public RectTransform[] Button_sub;
	/// <summary>
	/// Shown while setting 1256 reads 0; burstGem sets it to 1, after which init hides this object.
	/// </summary>
	public GameObject Button_sub_des;
	public RectTransform LowerGroup;
	public RectTransform Movable;
	/// <summary>
	/// Label slots used here: 0 for sound state, 2 for music state, 4 for platform-specific text.
	/// </summary>
	public TextInputter TI;

	/// <summary>
	/// Dark backdrop shared by every overlay: moved to y 0 when any overlay opens and back to y
	/// 2000 when one closes.
	/// </summary>
	public RectTransform bg_black_top;
	public RectTransform Lang_Box;
	public RectTransform SaveLoad_Box;
	public RectTransform SaveLoad_ConfirmBox;
	/// <summary>
	/// Activated after a language change or a confirmed load.
	/// </summary>
	public RectTransform QuitBox;

	public Text dataText;

	public ImageTextLinker2D BonusGame_ITL;
	/// <summary>
	/// True while the bonus overlay is open, so regaining focus rechecks the reward state.
	/// </summary>
	bool isOpenBonusGame = false;

	/// <summary>
	/// Single live panel, set in Awake and cleared in OnDestroy; GetInstance returns null once the
	/// panel is destroyed.
	/// </summary>
	static SettingMenuScript instance;

	private bool returnGetGem = false;

	System.Action loadAction = null;

	/// <summary>
	/// Passed to SubmitScoreById on Android; the _ios fields below go to ReportScore instead.
	/// </summary>
	private string NetWorth_id = "YOUR_NET_WORTH_LEADERBOARD_ID";
	private string Floor_id = "YOUR_MAX_FLOORS_LEADERBOARD_ID";
	private string Customer_id = "YOUR_TOTAL_VISITORS_LEADERBOARD_ID";

	string NetWorth_id_ios = "MEGATOWER_TOTAL_NET_WORTH";
	string Floor_id_ios = "MEGATOWER_MAX_FLOORS";
	string Customer_id_ios = "MEGATOWER_TOTAL_VISITORS";

	/// <summary>
	/// Text keys whose strings become the score labels in Android submissions.
	/// </summary>
	private int NETWORTH_TEXT_ID = 1601;
	private int MAXFLOOR_TEXT_ID = 1602;
	private int MAXVISITOR_TEXT_ID = 1603;

	/// <summary>
	/// True means enabled, mirroring a stored preference of 0.
	/// </summary>
	bool haveSound = true;
	bool haveMusic = true;

	/// <summary>
	/// Indexes into Button that Opening3 skips.
	/// </summary>
	List<int> remove_List = new List<int>();

	public static SettingMenuScript GetInstance(){
		return instance;
	}

	private UserProfile theProfile = null;

	/// <summary>
	/// init_ani runs first so every button is inactive before OSchecking hides the
	/// platform-specific ones.
	/// </summary>
	void Awake(){
		instance = this;
		init_ani();
		// A missing preference defaults to 0, which the checks below read as enabled.
		if (!PlayerPrefs.HasKey("SOUND_SWITCH_KEY")) {
			PlayerPrefs.SetInt ("SOUND_SWITCH_KEY", 0);
		}
		if (!PlayerPrefs.HasKey("MUSIC_SWITCH_KEY")) {
			PlayerPrefs.SetInt ("MUSIC_SWITCH_KEY", 0);
		}
		if (PlayerPrefs.GetInt("SOUND_SWITCH_KEY") == 0){
			haveSound = true;
			TI.PutText (0, GameText.getInstance ().langMap [100040]);
		}else{
			haveSound = false;
			TI.PutText (0, GameText.getInstance ().langMap [100041]);
		}

		if (PlayerPrefs.GetInt("MUSIC_SWITCH_KEY") == 0){
			haveMusic = true;
			TI.PutText (2, GameText.getInstance ().langMap [100040]);
		}else{
			haveMusic = false;
			TI.PutText (2, GameText.getInstance ().langMap [100041]);
		}
		// Slot 4 is filled only on iPhone, in iOS char mode, or on Android; on other platforms it
		// keeps its prefab text.
		if (Application.platform == RuntimePlatform.IPhonePlayer || GameStartUpManager.GetInstance().isIOSCharMode) {
			TI.PutText (4, GameText.getInstance ().langMap[100295]);
		}else if (Application.platform == RuntimePlatform.Android){
			TI.PutText (4, GameText.getInstance ().langMap[100296]);
		}
		init();
		OSchecking ();
	}

	void OnApplicationFocus(bool focusStatus){
		if (focusStatus && isOpenBonusGame) {
			OpenCheck_Bonus ();
		}
	}

	/// <summary>
	/// Removes the event handlers OpenLeaderBoard may have added on Android and iPhone, so those
	/// static events stop calling into this destroyed object.
	/// </summary>
	void OnDestroy(){
		instance = null;
		theProfile = null;
		if (Application.platform == RuntimePlatform.Android) {
			GooglePlayConnection.ActionPlayerConnected -= OnConnectGoogleForLeaderboard;
			GooglePlayManager.ActionScoreSubmited -= GooglePlaySubmittedScore;
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			GameCenterManager.OnScoreSubmitted -= OpenBoard_IOS;
			GameCenterManager.OnAuthFinished -= SumbitScore_IOS;
		}
	}

	// Use this for initialization
	void init()
	{
		// Both start in the closed position used by every OutPop method.
		Lang_Box.anchoredPosition3D = new Vector3(0,2000,0);
		bg_black_top.anchoredPosition3D = new Vector3(0, 2000, 0);

		// Setting 1256 at 0 means the gem reward description is still pending.
		ObscuredDouble readValue = StaticHelper.GetUserProfile ().getUserSettingMap () [ 1256 ].getItemValue ();
		if (readValue == 0) {
			Button_sub_des.SetActive (true);
		} else {
			Button_sub_des.SetActive (false);
		}
		BonusGame_ITL.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 2000);
	}

	public void Setup(){

	}
		
	public void Opening(){
		Opening2 ();
		SoundFXManager.GetInstance ().PlayPopBright ();
	}

	/// <summary>
	/// Slides Movable to x 2600 and destroys the whole panel when the 0.6 s tween ends; OnDestroy
	/// then clears the static instance.
	/// </summary>
	public void Closing(){
		LeanTween.moveX (Movable, 2600, 0.6f).setEase (LeanTweenType.easeInCubic).setOnComplete(()=>{
			Destroy(this.gameObject);
		});
		SoundFXManager.GetInstance ().PlayPopExit ();
	}

	public void Exit(){
		TheMenuScript.GetInstance().UiCenter("None");
	}

	/// <summary>
	/// On iPhone or in iOS char mode, buttons 5 and 6 are already inactive from init_ani. Listing
	/// them in remove_List keeps Opening3 from reactivating them. On Android the list is emptied so
	/// every button shows.
	/// </summary>
	public void OSchecking(){
		if (Application.platform == RuntimePlatform.IPhonePlayer || GameStartUpManager.GetInstance().isIOSCharMode) {
			remove_List.Add (5);
			remove_List.Add (6);
			Button [5].gameObject.SetActive (false);
			Button [6].gameObject.SetActive (false);
		}else if (Application.platform == RuntimePlatform.Android) {
			remove_List.Clear ();
		}
	}

	// -----------Animation init -------------//
	private void init_ani(){
		// Start positions are bg at x -1000, header at x 1000 and LowerGroup at y -1000; Opening2
		// to Opening4 tween each of them to 0.
		bg.anchoredPosition3D = new Vector3 (-1000, bg.anchoredPosition3D.y, 0);
		header.anchoredPosition3D = new Vector3 (1000, header.anchoredPosition3D.y, 0);
		foreach (RectTransform child in Button) {
			child.gameObject.SetActive (false);
		}
		LowerGroup.anchoredPosition3D = new Vector3 (LowerGroup.anchoredPosition3D.x, -1000, 0);
	}
	// ----------- animation sliding opening -------------//
	private void Opening2(){
		float delayTime = 0.4f;
		LeanTween.moveX (bg, 0, delayTime).setEase (LeanTweenType.easeOutCubic);
		LeanTween.moveX (header, 0, delayTime).setEase (LeanTweenType.easeOutCubic);
		// Invoked by name once the 0.4 s slide finishes, so renaming Opening3 would silently stop
		// the button animation.
		Invoke ("Opening3", delayTime);
	}
	private void Opening3(){
		float delayTime = 0.4f;
		int i = 0;
		foreach (RectTransform child in Button) {
			if (remove_List.Contains (i)) {
				i++;
				continue;
			}
			child.gameObject.SetActive (true);
			child.localScale = new Vector3 (0.8f, 0.8f, 1);
			// The delay uses the raw index, skipped buttons included. On iOS, for example, button
			// 7 starts at 0.21 s, leaving a gap where 5 and 6 would be. Each button grows from 0.8
			// to 1.1 scale.
			LeanTween.scale (child, new Vector3(1.1f,1.1f,1), delayTime).setEase (LeanTweenType.easeOutElastic).setDelay(0.03f*i);
			i ++;
		}
		// Starts at the same time as the button pop-ins, not after them.
		Opening4 ();
	}
	private void Opening4(){
		float delayTime = 0.4f;
		LeanTween.moveY (LowerGroup, 0, delayTime).setEase (LeanTweenType.easeOutCubic);
	}

	/// <summary>
	/// Names come from UI events as strings; an unrecognised name is ignored.
	/// </summary>
	public void PressButton(string btn_name){
		switch (btn_name) {
		case "Audio":
			pressAudio ();	break;
		case "Music":
			pressMusic ();	break;
		case "Language":
			pressLanguage ();	break;
		case "Handbook":
			pressHandbook ();	break;
		case "Save":
			pressSave ();			break;
		case "Review":
			pressReview ();			break;
		}
	}

	/// <summary>
	/// Stores the chosen language under DISPLAY_LANGUAGE, saves the profile, and shows QuitBox. An
	/// unknown code changes nothing.
	/// </summary>
	public void PressLang(string _lang){
		switch (_lang){
		case "ENG":
			PlayerPrefs.SetString ("DISPLAY_LANGUAGE", "English");
			StaticHelper.SaveUserProfile_Locally ();
			QuitBox.gameObject.SetActive (true);
			break;
		case "CNT":
			PlayerPrefs.SetString ("DISPLAY_LANGUAGE", "Chinese");
			StaticHelper.SaveUserProfile_Locally ();
			QuitBox.gameObject.SetActive (true);
			break;
		case "CNS":
			PlayerPrefs.SetString ("DISPLAY_LANGUAGE", "Chinese_Simp");
			StaticHelper.SaveUserProfile_Locally ();
			QuitBox.gameObject.SetActive (true);
			break;
		case "SPA":
			PlayerPrefs.SetString ("DISPLAY_LANGUAGE", "Spanish");
			StaticHelper.SaveUserProfile_Locally ();
			QuitBox.gameObject.SetActive (true);
			break;
		case "PUT":
			PlayerPrefs.SetString ("DISPLAY_LANGUAGE", "Portuguese");
			StaticHelper.SaveUserProfile_Locally ();
			QuitBox.gameObject.SetActive (true);
			break;
		}

	}
	public void OutPop_Lang(){
		// The backdrop vanishes at once while the box takes 0.4 s to leave.
		bg_black_top.anchoredPosition3D = new Vector3 (0, 2000, 0);
		LeanTween.moveY (Lang_Box, 2000, 0.4f).setEase(LeanTweenType.easeInCubic);
	}
	public void OutPop_SaveLoad(){
		bg_black_top.anchoredPosition3D = new Vector3 (0, 2000, 0);
		LeanTween.moveY (SaveLoad_Box, 2000, 0.4f).setEase(LeanTweenType.easeInCubic);
	}
	public void FacebookFollow(){
		Application.OpenURL ("https://www.facebook.com/MegaTowerGame");
	}
	public void TwitterFollow(){
		Application.OpenURL ("https://twitter.com/caltano");
	}
	public void InstagramFollow(){
		Application.OpenURL ("https://www.instagram.com/caltano_min/");
	}
	public void SaveToCloud(){
		// Writes the profile locally before asking the cloud manager to upload.
		StaticHelper.SaveUserProfile_Locally ();
		CloudSaveManager.GetInstance ().UploadSaveToCloud ();
	}
	public void LoadToCloud(){
		// Only starts the download; the current profile changes only when ConfirmLoad runs.
		CloudSaveManager.GetInstance ().LoadSaveFromCloud ();
	}

	/// <summary>
	/// Requires GameDataLoaded to have stored theProfile first. The loaded profile replaces the
	/// current one and is saved at once, then QuitBox is shown.
	/// </summary>
	public void ConfirmLoad(){
		StaticHelper.UpdateUserProfile (theProfile);
		SaveDataManager.SaveGame_Now ();
		QuitBox.gameObject.SetActive (true);
	}
	public void CancelLoad(){
		bg_black_top.anchoredPosition3D = new Vector3 (0, 2000, 0);
		LeanTween.moveY (SaveLoad_ConfirmBox, 2000, 0.4f).setEase(LeanTweenType.easeInCubic);
	}
	public void OpenBonus(){
		OpenBonusGame ();
	}
	public void QuitGame(){
		Application.Quit ();
	}
	// ----------- Func. Activity ------------//
	private void pressAudio(){
		// Each press flips the flag, the label and the stored preference together; a preference of
		// 1 means off.
		if (haveSound) {
			haveSound = false;
			TI.PutText (0, GameText.getInstance ().langMap [100041]);
			PlayerPrefs.SetInt ("SOUND_SWITCH_KEY", 1);
		} else {
			haveSound = true;
			TI.PutText (0, GameText.getInstance ().langMap [100040]);
			PlayerPrefs.SetInt ("SOUND_SWITCH_KEY", 0);
		}
		// Unlike pressMusic, the sound manager is toggled without being given the new state.
		SoundFXManager.GetInstance ().SwitchOnOffSound ();
	}
	private void pressMusic(){
		if (haveMusic) {
			haveMusic = false;
			TI.PutText (2, GameText.getInstance ().langMap [100041]);
			PlayerPrefs.SetInt ("MUSIC_SWITCH_KEY", 1);
		} else {
			haveMusic = true;
			TI.PutText (2, GameText.getInstance ().langMap [100040]);
			PlayerPrefs.SetInt ("MUSIC_SWITCH_KEY", 0);
		}
		SoundFXManager.GetInstance ().SwitchOnOffMusic (haveMusic);
	}
	private void pressLanguage(){
		bg_black_top.anchoredPosition3D = new Vector3 (0, 0, 0);
		LeanTween.moveY (Lang_Box, 0, 0.4f).setEase(LeanTweenType.easeOutCubic);
		// Open lang box
	}

	/// <summary>
	/// The Handbook button has no effect.
	/// </summary>
	private void pressHandbook(){

	}
	private void pressSave(){
		bg_black_top.anchoredPosition3D = new Vector3 (0, 0, 0);
		LeanTween.moveY (SaveLoad_Box, 0, 0.4f).setEase(LeanTweenType.easeOutCubic);
	}
	private void pressReview(){
		// Platforms other than Android and iPhone do nothing.
		if (Application.platform == RuntimePlatform.Android) {
			Application.OpenURL ("market://details?id=com.caltano.towertycoon");
		}else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			Application.OpenURL ("itms-apps://itunes.apple.com/app/idYOUR_APP_ID");
		}

	}
		
	public void GameDataLoaded(UserProfile up, System.Action ok_action){
		// Summarises the incoming save so the player can compare it before confirming.
		dataText.text = "Floor : " + up.getUserOfficeLv ().ToString () +
		"\nCoin : " + FormatUtils.FormatCoins (up.getUserCoins()) +
		"\nGems : " + up.getUserDiamond ().ToString () +
			"\nFriend Chips : " + up.getUserFriendPts().ToString();
		Debug.Log ("Save Data : \n" + dataText.text);
		// Swaps the save/load box out for the confirm box while keeping the backdrop up.
		LeanTween.moveY (SaveLoad_Box, 2000, 0.4f).setEase(LeanTweenType.easeInCubic);
		bg_black_top.anchoredPosition3D = new Vector3 (0, 0, 0);
		LeanTween.moveY (SaveLoad_ConfirmBox, 0, 0.4f).setEase(LeanTweenType.easeOutCubic);
		// The loaded data is copied into a new profile held until ConfirmLoad or CancelLoad.
		theProfile = new UserProfile();
		theProfile.copyFrom (up);
	}

	private void burstGem(){
		// Emits diamond icons from the first sub-button, then records setting 1256 as 1 so the
		// description stays hidden on later openings.
		IconEmitter.GetInstance().Edmit_Diamond_2D(Button_sub[0],5,5,1.2f,1.0f,false);
		returnGetGem = false;
		Button_sub_des.SetActive (false);
		UserProfile up = StaticHelper.GetUserProfile ();
		up.getUserSettingMap () [ 1256 ].setItemValue ((ObscuredDouble)(int)1);
		StaticHelper.UpdateUserProfile (up);
	}

	/// <summary>
	/// The board opens only after scores are submitted. If the player is not yet connected or
	/// authenticated, the connection or authentication callback performs the submission.
	/// </summary>
	public void OpenLeaderBoard(){
		if (Application.platform == RuntimePlatform.Android) {
			if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
				OnConnectGoogleForLeaderboard ();
			} else {
				// Subscribed only when not yet connected; any earlier subscription is removed
				// first, so repeated presses before a connection completes keep a single handler.
				GooglePlayConnection.ActionPlayerConnected -= OnConnectGoogleForLeaderboard;
				GooglePlayConnection.ActionPlayerConnected += OnConnectGoogleForLeaderboard;
				GooglePlayConnection.instance.connect ();
			}
		//check is authenticated
		} else if (GameCenterManager.IsPlayerAuthenticated == true) {
			// The iOS path removes any earlier subscription before adding its handler, so
			// OnDestroy removes the only subscription per handler.
			GameCenterManager.OnScoreSubmitted -= OpenBoard_IOS;
			GameCenterManager.OnScoreSubmitted += OpenBoard_IOS;
			SubmitScore_iOS ();
		} else {
			GameCenterManager.OnAuthFinished -= SumbitScore_IOS;
			GameCenterManager.OnAuthFinished += SumbitScore_IOS;
			GameCenterManager.Init (); 
		}	
	}

	/// <summary>
	/// Unsubscribes from the connection event so one connection triggers a single submit.
	/// </summary>
	private void OnConnectGoogleForLeaderboard () {
		// Each call replaces the score-submitted handler; the leaderboard UI opens from the submit
		// callback rather than immediately, so it shows the freshly reported values.
		GooglePlayConnection.ActionPlayerConnected -= OnConnectGoogleForLeaderboard;
		GooglePlayManager.ActionScoreSubmited -= GooglePlaySubmittedScore;
		GooglePlayManager.ActionScoreSubmited += GooglePlaySubmittedScore;
		SubmitScore ();
	}
	private void GooglePlaySubmittedScore(GP_LeaderboardResult result) {
		GooglePlayManager.instance.ShowLeaderBoardsUI();
	}

	public void  SubmitScore () {
		// The double is truncated toward zero, so a net worth of 1234.9 is submitted as 1234.
		long NetWorth = (long) (double)StaticHelper.getUserSettingMapItem(1506).getItemValue();
		GooglePlayManager.instance.SubmitScoreById (GameText.getInstance ().langMap[NETWORTH_TEXT_ID], NetWorth_id, NetWorth);
		// Office level is cast to int before being widened to long.
		long MaxFloor = (int) StaticHelper.GetUserProfile ().getUserOfficeLv ();
		GooglePlayManager.instance.SubmitScoreById (GameText.getInstance ().langMap[MAXFLOOR_TEXT_ID], Floor_id, MaxFloor);
		long MaxVisitor = (long) (double)StaticHelper.GetTotalVisitor();
		GooglePlayManager.instance.SubmitScoreById (GameText.getInstance ().langMap[MAXVISITOR_TEXT_ID], Customer_id, MaxVisitor);
	}

	public void SubmitScore_iOS () {
		long NetWorth = (long) (double)StaticHelper.getUserSettingMapItem(1506).getItemValue();
		GameCenterManager.ReportScore(NetWorth, NetWorth_id_ios, 0);
		long MaxFloor = (int) StaticHelper.GetUserProfile ().getUserOfficeLv ();
		GameCenterManager.ReportScore(MaxFloor, Floor_id_ios, 0);
		long MaxVisitor = (long) (double)StaticHelper.GetTotalVisitor();
		GameCenterManager.ReportScore(MaxVisitor, Customer_id_ios, 0);
	}
		
	/// <summary>
	/// Fires once per reported score, so each of the three reports can reopen the board.
	/// </summary>
	private void OpenBoard_IOS(GK_LeaderboardResult result){
		GameCenterManager.ShowLeaderboards();
	}

	/// <summary>
	/// Removes itself so a later authentication does not resubmit scores.
	/// </summary>
	private void SumbitScore_IOS (ISN_Result result) {
		GameCenterManager.OnAuthFinished -= SumbitScore_IOS;
		GameCenterManager.OnScoreSubmitted -= OpenBoard_IOS;
		GameCenterManager.OnScoreSubmitted += OpenBoard_IOS;
		SubmitScore_iOS();
	}

	/// <summary>
	/// Shows the overlay immediately and then sets the reward or prompt state.
	/// </summary>
	public void OpenBonusGame(){
		bg_black_top.anchoredPosition3D = new Vector3 (0, 0, 0);
		LeanTween.moveY (BonusGame_ITL.GetComponent<RectTransform> (), 0, 0.4f).setEase(LeanTweenType.easeOutCubic);
		isOpenBonusGame = true;
		OpenCheck_Bonus ();
	}
	public void CloseBonusGame(){
		bg_black_top.anchoredPosition3D = new Vector3 (0, 2000, 0);
		isOpenBonusGame = false;
		LeanTween.moveY (BonusGame_ITL.GetComponent<RectTransform> (), 2000, 0.4f).setEase(LeanTweenType.easeOutCubic);
	}
	/// <summary>
	/// Setting 10001 equal to 1 marks the reward as claimed: extra 0 is shown and extra 1 hidden.
	/// Otherwise the reverse applies, and CheckGame picks the prompt text.
	/// </summary>
	public void OpenCheck_Bonus(){
		UserProfile up = StaticHelper.GetUserProfile ();
		if (up.getUserSettingMap () [ 10001 ].getItemValue () == (int)1) {
			BonusGame_ITL.ExtraActive (0, true);
			BonusGame_ITL.ExtraActive (1, false);
		} else {
			BonusGame_ITL.ExtraActive (0, false);
			BonusGame_ITL.ExtraActive (1, true);
			CheckGame ();
		}
	}
	/// <summary>
	/// Shows text 100303 when the other app is installed and 100304 when it is not, unless the
	/// reward was already claimed.
	/// </summary>
	public void CheckGame(){
		UserProfile up = StaticHelper.GetUserProfile ();
		if (up.getUserSettingMap () [ 10001 ].getItemValue () == (int)1) {
			BonusGame_ITL.ExtraActive (0, true);
			BonusGame_ITL.ExtraActive (1, false);
			return;
		}
		if (IsAppInstalled ("com.caltano.taphero")) {
			BonusGame_ITL.PutText (0, GameText.getInstance ().langMap [100303]);
		} else {
			BonusGame_ITL.PutText (0, GameText.getInstance ().langMap [100304]);
		}
	}

	/// <summary>
	/// Only id 0 is handled. Setting 10001 limits the reward to one claim; when the app is missing,
	/// the store page opens instead.
	/// </summary>
	public void PressGame(int id){
		UserProfile up = StaticHelper.GetUserProfile ();
		if (id == 0) {
			if (up.getUserSettingMap () [ 10001 ].getItemValue () == (int)1) {
				return;
			}
			if (IsAppInstalled ("com.caltano.taphero")) {
				BonusGame_ITL.ImageItem [1].GetComponent<ParticleSystem> ().Play(); 
				// Adds 20 gems, reports it to the player, and marks setting 10001 as claimed so
				// later presses return early.
				StaticHelper.addUserProfileValue_Gem(20);
				StaticHelper.ShowPopUpMessage ("Reward Acquired : 20 gems");
				up.getUserSettingMap () [ 10001 ].setItemValue ((int)1);
				BonusGame_ITL.ExtraActive (0, true);
				BonusGame_ITL.ExtraActive (1, false);
			}else{
				Application.OpenURL ("market://details?id=com.caltano.taphero");
			}
		}
	}
	/// <summary>
	/// Asks the Android package manager for a launch intent for the given id. A null intent, or an
	/// exception from the lookup, counts as not installed.
	/// </summary>
	public bool IsAppInstalled(string bundleID){
		AndroidJavaClass up = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject ca = up.GetStatic<AndroidJavaObject> ("currentActivity");
		AndroidJavaObject packageManager = ca.Call<AndroidJavaObject> ("getPackageManager");
		Debug.Log (" ********LaunchOtherApp ");
		AndroidJavaObject appIntent=null;
		try {
			appIntent = packageManager.Call<AndroidJavaObject> ("getLaunchIntentForPackage", bundleID);      
		}catch(Exception) {
		}
		if (appIntent != null) {
			return true;
		} else {
			return false;
		}
	}
}
