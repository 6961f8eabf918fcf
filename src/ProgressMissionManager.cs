/*
 * Runs the progress-mission panel: a button that opens into a board of mission rows, plus a
 * how-to-earn guide. When the game is ready, Setup runs one second later. Setup calls CheckNew,
 * which adds missing table missions to the player's map, then clones one ProgressMissionObject row
 * from the missionObj template per uncollected mission. Row finish states are gathered by
 * CheckFinish, which also runs on user-setting updates. While haveNewMission or anyFinish is true,
 * ShakeMissionButton keeps bobbing the button. Collecting a prize calls Setup again, which
 * rebuilds every row.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DataObject;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;

public class ProgressMissionManager : MonoBehaviour, IReadyListener, IUserSettingListener {
	public GameObject missionObj;

	public GameObject superCancel;
	public GameObject missionBoard;
	public GameObject missionButton;
	public GameObject newMissionIcon;
	public RectTransform guideBG;
	public RectTransform guideBox;
	public SpeechTyper guideTitle;
	public SpeechTyper guideContent;
	public GameObject watchAdsButton;
	public GameObject blackMask;
	public Text newMissionCountText;

	/// <summary>
	/// Counts only missions added by the last CheckNew and is shown on newMissionCountText.
	/// </summary>
	private int newMissionCount = 0;
	private bool haveNewMission = false;
	/// <summary>
	/// Either this or haveNewMission being true keeps the shake loop running.
	/// </summary>
	private bool anyFinish = false;

	/// <summary>
	/// Start replaces this with the button's real local y; shake offsets are measured from it.
	/// </summary>
	private float missionButton_PosY = -272;
	
	
	/// <summary>
	/// Rows keyed by mission ID; Setup rebuilds it and CheckFinish walks it.
	/// </summary>
	private Dictionary<int, ProgressMissionObject> showingMap = new Dictionary<int, ProgressMissionObject>();
	private bool isShowingNow = false;
	private static ProgressMissionManager Instance;
	
	public static ProgressMissionManager GetInstnace() {
		return Instance;
	}
	
	void Awake() {
		Instance = this;
		// The shake loop starts even before any mission is found new.
		newMissionIcon.SetActive(true);
		haveNewMission = true;
	}

	void Start () {
		GameStartUpManager.GetInstance().SubscribeStartGame(this);
		GameStartUpManager.GetInstance().SubscribeUserSettingUpdate(this);
		missionButton_PosY = missionButton.transform.localPosition.y;
	}

	/// <summary>
	/// Waits for a loaded profile; Invoke calls Setup by name after 1s, so the method name must
	/// stay.
	/// </summary>
	public void OnReady() {
		if(StaticHelper.GetUserProfile() != null) {
			SwitchToButton(true);
			Invoke("Setup", 1.0f);
		}
	}

	public void UserSettingUpdated() {
		CheckFinish();
	}

	public void SwitchToBoard() {
		if(isShowingNow == true) {
			SwitchToButton();
			return;
		}

		// Clearing this lets the shake loop stop on its next cycle unless anyFinish holds.
		haveNewMission = false;
		isShowingNow = true;
		missionBoard.SetActive(true);
		LeanTween.moveLocal (missionBoard, new Vector3(0f,70f,0f), 0.285f);
		superCancel.SetActive(true);
		LeanTween.scale(superCancel, Vector3.one, 0.3f);
		LeanTween.scale(missionBoard, Vector3.one, 0.285f);
		newMissionIcon.SetActive(false);
		SoundFXManager.GetInstance().PlayMenuClick();
	}

	public void SwitchToButton() {
		SwitchToButton(false);
	}
	
	/// <summary>
	/// The board shrinks to 0.05 over 0.285s while it travels to the button's world position over
	/// 0.5s. It is deactivated 0.315s after the shrink ends, 0.6s after the call, once the move is
	/// done.
	/// </summary>
	public void SwitchToButton(bool skipSound) {
		isShowingNow = false;
		LeanTween.scale(missionBoard, new Vector3(0.05f,0.05f,0.05f), 0.285f).setOnComplete(()=>{
			StaticHelper.DispatchAfter(this,()=>{
				missionBoard.SetActive(false);
			},0.315f);
		});
		LeanTween.scale(superCancel, Vector3.zero, 0.3f).setOnComplete(()=>{
			superCancel.SetActive(false);
		});
		LeanTween.move(missionBoard, missionButton.transform.position, 0.5f);
		if(skipSound == false) {
			SoundFXManager.GetInstance().PlayMenuClick();
		}
	}

	/// <summary>
	/// Destroys all current rows, takes in the new missions, then builds a row for each of the
	/// player's missions not yet collected (type 0), stacked down from the hidden row template.
	/// </summary>
	public void Setup() {
		// Old rows go first so showingMap gets no duplicate keys when rows are rebuilt.
		foreach(ProgressMissionObject o in showingMap.Values) {
			Destroy(o.gameObject);
		}
		showingMap.Clear();

		// Runs before the loop so missions it adds get rows in the same pass.
		CheckNew ();
		int showCount = 0;
		foreach(UserProgressMission upm in ProgressMissionDatabase.getInstance().GetUserMissionMap().Values) {
			if((int)upm.getUserMissionType() == 0) {
				continue;
			}
			GameObject go = Instantiate(missionObj);
			// Needed because the template is turned off after the first Setup, and clones start in
			// that state.
			go.SetActive(true);
			go.transform.SetParent(missionObj.transform.parent);
			// Rows stack down by the template's height: with height 100, the third row (showCount
			// 2) sits 200 below it.
			go.transform.localPosition = missionObj.transform.localPosition - new Vector3(0f, missionObj.GetComponent<RectTransform>().sizeDelta.y * showCount, 0f);
			go.transform.localScale = Vector3.one;
			go.GetComponent<ProgressMissionObject>().Setup(upm);
			showingMap.Add(upm.getUserMissionID(), go.GetComponent<ProgressMissionObject>());
			showCount++;
		}
		missionObj.SetActive(false);

		// Also starts the shake loop if any row is finished.
		CheckFinish();
	}

	
	
	public void CheckNew () {
		newMissionCount = 0;
		Dictionary<int, UserProgressMission> ProgressMissionMap = ProgressMissionDatabase.getInstance().GetMissionMap();
		UserProfile user = StaticHelper.GetUserProfile();
		
		// A table mission the player does not hold yet is new: the player gets a copy at its full
		// goal.
		foreach(UserProgressMission mission in ProgressMissionMap.Values) {
			if(ProgressMissionDatabase.getInstance().GetUserMissionMap().ContainsKey(mission.getUserMissionID()) == false) {
				UserProgressMission upm = new UserProgressMission();
				upm.copyFrom(mission);
				ProgressMissionDatabase.getInstance().GetUserMissionMap().Add(upm.getUserMissionID(), upm);
				newMissionCount++;
			}
		}
		// When nothing is added, the icon, text and flag are left as they were.
		if(newMissionCount > 0) {
			newMissionCountText.text = "" + newMissionCount;
			newMissionIcon.SetActive(true);
			haveNewMission = true;
			ShakeMissionButton();
		}
	}

	/// <summary>
	/// Lights the icon for finished rows but never hides it here.
	/// </summary>
	public void CheckFinish() {
		anyFinish = false;
		foreach(ProgressMissionObject o in showingMap.Values) {
			if(o.CheckFinish() == true) {
				anyFinish = true;
				newMissionIcon.SetActive(true);
			}
		}
		ShakeMissionButton();
	}

	/// <summary>
	/// One cycle moves to -13, -7, -13 and back at 0.2s each, then waits 0.6s before running again,
	/// 1.4s per cycle. The loop ends when both flags are false at the start of a cycle.
	/// </summary>
	private void ShakeMissionButton() {
		if(haveNewMission == true || anyFinish == true) {
			// Cancelled so a new call does not overlap a running shake on the button.
			if(LeanTween.isTweening(missionButton)) {
				LeanTween.cancel(missionButton);
			}
			LeanTween.moveLocalY(missionButton, missionButton_PosY - 13, 0.2f).setOnComplete(()=>{
				LeanTween.moveLocalY(missionButton, missionButton_PosY-7, 0.2f).setOnComplete(()=>{
					LeanTween.moveLocalY(missionButton, missionButton_PosY-13, 0.2f).setOnComplete(()=>{
						LeanTween.moveLocalY(missionButton, missionButton_PosY, 0.2f).setOnComplete(()=>{
							Invoke("ShakeMissionButton", 0.6f);
						});
					});
				});
			});
		}
	}

	public void WatchAds() {
		AdsManager.GetInstance().ShowAds_Reward_Video(()=>{
			// Diamonds are emitted only from the reward-video callback.
			IconEmitter.GetInstance().Edmit_Diamond_2D(watchAdsButton, 5, 5, 0.4f, 1f, false);
		});
	}

	public void CloseOutGuide() {
		LeanTween.alpha(guideBG, 0, 0.5f);
		// The box slides to x 2000 as the background fades, and both are deactivated when the
		// slide ends.
		LeanTween.move(guideBox, (Vector2)new Vector2(2000, 0), 0.5f).setOnComplete(()=>{
			guideBG.gameObject.SetActive(false);
			guideBox.gameObject.SetActive(false);
		});
	}

	public void Show_HowToEarn() {
		// Both are activated before the tweens; the text is typed only after the box lands, with
		// "<br>" in the content turned into newlines.
		guideBG.gameObject.SetActive(true);
		guideBox.gameObject.SetActive(true);
		LeanTween.alpha(guideBG, 0.5f, 0.5f).setFrom(0);
		LeanTween.move(guideBox, (Vector2)new Vector2(0, 0), 0.5f).setFrom((Vector2)new Vector2(0, 2000)).setOnComplete(()=>{
			guideTitle.TypeSpeech(GameText.getInstance().langMap[800001], 0.5f);
			guideContent.TypeSpeech(GameText.getInstance().langMap[800002].Replace("<br>", System.Environment.NewLine), 0.6f);
		});
	}
}
