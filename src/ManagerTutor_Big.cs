/*
 * Shows a large character dialog with typed text and then runs an action when the player confirms.
 * There are two entry points. The int overload takes a hint mode from ManagerTutor and reads its
 * text from langMap. The three-argument overload takes the text and a callback from the caller and
 * stores cacheID 4. Both pick a standing sprite, grow the background, slide the figure in and type
 * the text only after the slide ends. GoCheck then runs the action chosen by cacheID, and Quit
 * hides the dialog. GetInstance relies on Awake having stored the single instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManagerTutor_Big : MonoBehaviour {
	public SpeechTyper donaldText;
	public RectTransform background;
	public GameObject ShowObject;
	public GameObject DonaldStand;
	public GameObject DonaldChatBox;

	/// <summary>
	/// Chooses the GoCheck branch: 1 to 3 come from hint modes, 4 marks a caller callback.
	/// </summary>
	private int cacheID;
	private System.Action toDoAction;

	private static ManagerTutor_Big Instance;

	public static ManagerTutor_Big GetInstance() {
		return Instance;
	}

	void Awake() {
		Instance = this;
		ShowObject.SetActive(false);
	}

	public void ShowBigManager(int ShowID) {
		cacheID = ShowID;
		DonaldChatBox.SetActive(false);
		ShowObject.SetActive(true);
		// The background grows horizontally from zero while its y and z scale stay fixed.
		LeanTween.scale(background, new Vector3(1,0.5672578f,1), 0.4f).setFrom(new Vector3(0,0.5672578f,1));

		// Get common face from Employee
		if (ShowID < 1000) {
			// IDs below 1000 index the character sprites from zero, so ID 3 uses sprite 2. IDs of
			// 1000 or more must be keys in the player's employee map, and their face ID minus one
			// picks the sprite.
			DonaldStand.GetComponent<Image>().sprite = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.characterStandSC).GetSprite(ShowID - 1);
		}
		else {
			DonaldStand.GetComponent<Image>().sprite = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.minionStand).GetSprite(StaticHelper.GetUserProfile().getUserEmployeeMap()[ShowID].getEmployeeCommonFaceId() - 1);
		}

		// On iPhone, or when isIOSCharMode is set, ID 1 always uses minionStand sprite 13 instead.
		if (Application.platform == RuntimePlatform.IPhonePlayer || GameStartUpManager.GetInstance().isIOSCharMode) {
			if (ShowID == 1) {
				DonaldStand.GetComponent<Image>().sprite = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.minionStand).GetSprite(13);
			}
		}

		// Resizes the Image to the sprite just assigned.
		DonaldStand.GetComponent<Image>().SetNativeSize();
		// The figure slides from x -2000 to -213 over 0.5s, and the chat box opens and typing
		// starts only when the slide completes.
		LeanTween.moveLocalX(DonaldStand, -213, 0.5f).setFrom(-2000).setEase(LeanTweenType.easeOutCubic).setOnComplete(()=>{
			DonaldChatBox.SetActive(true);
			// The text key is 100182 plus the ID, so mode 2 reads key 100184.
			donaldText.TypeSpeech(GameText.getInstance().langMap[100182+ShowID],0.5f);
		});

		SoundFXManager.GetInstance().PlaySpeechDialog();
	}

	public void ShowBigManager(int employeeImageID, string toShowString, System.Action _toDoAction) {
		// Fixed at 4 so GoCheck runs the stored callback rather than a hint action.
		cacheID = 4;
		toDoAction = _toDoAction;

		// Get common face from Employee
		if (employeeImageID < 1000) {
			DonaldStand.GetComponent<Image>().sprite = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.characterStandSC).GetSprite(employeeImageID - 1);
		}
		else {
			DonaldStand.GetComponent<Image>().sprite = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.minionStand).GetSprite(StaticHelper.GetUserProfile().getUserEmployeeMap()[employeeImageID].getEmployeeCommonFaceId() - 1);
		}

		if (Application.platform == RuntimePlatform.IPhonePlayer || GameStartUpManager.GetInstance().isIOSCharMode) {
			if (employeeImageID == 1) {
				DonaldStand.GetComponent<Image>().sprite = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.minionStand).GetSprite(13);
			}
		}

		DonaldStand.GetComponent<Image>().SetNativeSize();
		LeanTween.scale(background, new Vector3(1,0.5672578f,1), 0.4f).setFrom(new Vector3(0,0.5672578f,1));
		DonaldChatBox.SetActive(false);
		ShowObject.SetActive(true);
		LeanTween.moveLocalX(DonaldStand, -213, 0.5f).setFrom(-2000).setEase(LeanTweenType.easeOutCubic).setOnComplete(()=>{
			DonaldChatBox.SetActive(true);
			donaldText.TypeSpeech(toShowString,0.5f);
		});

		SoundFXManager.GetInstance().PlaySpeechDialog();
	}

	/// <summary>
	/// Runs the action for cacheID and then always calls Quit, even for case 0.
	/// </summary>
	public void GoCheck() {
		switch( cacheID ) {
		case 0:
			// Normal Tutorial, Do nothing.
			break;
		case 1: {
			// toBuildNewFloor
			Debug.Log("build new Floor");
			BigUIScript.GetInstance().UiCenter("BuildBox");
			break;
		}
		case 2: {
			int towerFloor = 0;
			// The break leaves only the inner loop, so the last room with a working-state-0
			// employee wins. The room number is passed minus one, so room 3 moves the camera to
			// floor 2.
			for( int i = 1; i <= StaticHelper.GetUserProfile().getUserShopRoomMap().Count; i ++ ) {
				for( int j = 1; j <= 3; j ++ ) {
					if( StaticHelper.GetUserProfile().getUserShopRoomMap()[i].getUserShopRoomEmployeeMap().ContainsKey(j) &&
					   StaticHelper.GetUserProfile().getUserShopRoomMap()[i].getUserShopRoomEmployeeMap()[j].getEmployeeWorkingState() == 0 ) {
						towerFloor = i;
						break;
					}
				}
			}
			TowerFloorScript.GetInstance().MoveCameraToTargetFloor(towerFloor - 1);
			break;
		}
		case 3: {
			// Open Tid Bit
			TheMenuScript.GetInstance().OpenDrawBox_FromStaffPage();
			break;
		}
		case 4: {
			// Common Tutorial cb dispatch.
			toDoAction.Invoke();
			break;
		}
		}
		Quit();
	}

	public void Quit() {
		// Drops the callback so it cannot run again from a later GoCheck.
		toDoAction = null;
		ShowObject.SetActive(false);
	}
}
