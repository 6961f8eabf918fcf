/*
 * Runs a set of scripted tutorials, each written as a step machine: tutorId chooses one of the
 * GoStep methods and StepId chooses the case inside it. Setup or ChangeTutor sets StepId to 0 and
 * runs the first step. Each later OnClick runs the case for the current StepId, which updates the
 * speech text, arrow, speaker panel, bgButton and map camera, moves StepId to the next case, and
 * saves that value to user setting 4819. Update drives two per-frame follow modes: the map follows
 * a car in tutorial 4, and the arrow follows a character in tutorial 5. Every sequence except 7
 * and 9 ends by calling SetTutorNum(-999) and destroying this GameObject; those two hand over to
 * tutorials 11 and 10 through ChangeTutor.
 */
using System;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Awake registers one instance, and outside code reaches it through GetInstance. All fifteen
/// sequences share the Inspector-assigned UI references below, so a step that hides, moves or flips
/// one of them leaves it in that state for the steps that follow.
/// </summary>
public class LateTutorScript : MonoBehaviour
{
	/// <summary>
	/// Pointer image that most steps show, hide or reposition. EnableIntroArrow starts the
	/// punch-scale and looping bounce tweens on this image's GameObject.
	/// </summary>
	public Image arrow;

	/// <summary>
	/// Steps write arrow positions here through anchoredPosition3D. Arrow_Move and FollowChar also
	/// move it. Tutorial 4 at step 100 and tutorial 6 at step 25 flip it vertically by setting
	/// localScale y to -1.
	/// </summary>
	public RectTransform arrow_rt;

	/// <summary>
	/// Panel whose height steps change with LeanTween.moveY (0.4 s, easeOutCubic). Step 0 snaps it
	/// to -560 in tutorials 1 to 5 and to -473 in tutorials 6 to 15, and some steps turn it off
	/// entirely while a popup is in front.
	/// </summary>
	public RectTransform Movable_Donald;

	/// <summary>
	/// Types the dialogue. Steps pass strings looked up by integer key in GameText.langMap, and one
	/// step passes a literal "...".
	/// </summary>
	public SpeechTyper speechTyper;

	/// <summary>
	/// Background button. Steps set its active state and its interactable flag separately. While a
	/// step leaves it hidden or non-interactable, the next OnClick has to come from some other
	/// caller.
	/// </summary>
	public Button bgButton;

	/// <summary>
	/// Setup deactivates every element. Step 130 of tutorials 1 and 2 reactivates only element 0,
	/// so the array must hold at least one button for those sequences.
	/// </summary>
	public Button[] btn_group;

	/// <summary>
	/// Shown together with the Arrow_Move loop in tutorial 1 and hidden when the loop stops. Step 0
	/// of the other sequences hides it.
	/// </summary>
	public RectTransform Finger;

	/// <summary>
	/// Stand sprite of the current speaker. ChangeSpeaker sets it from the player's chosen
	/// employee, and ChangeEnemy replaces it with sprite 3.
	/// </summary>
	public SpriteChooser Speaker;

	public Text SpeakerName;

	/// <summary>
	/// Case value that the next OnClick runs. Values are sparse (0, 10, 20, 25 …). A value with no
	/// matching case makes OnClick do nothing except save it again.
	/// </summary>
	private int StepId;

	/// <summary>
	/// Floor index that tutorial 2 opens in single-floor view at step 240. It is set only by
	/// Setup_tutor2 and stays 0 if that is never called.
	/// </summary>
	private int lastFloorNum;

	/// <summary>
	/// While this is true and tutorId is 4, Update re-centres the map on followObject every frame.
	/// Step 5 of tutorial 4 sets it; steps 10 and 140 clear it.
	/// </summary>
	private bool isFollowCar;

	/// <summary>
	/// While this is true and tutorId is 5, Update keeps the arrow over followChar. Steps 30 and 40
	/// of tutorial 5 set and clear it.
	/// </summary>
	private bool isFollowChar;

	/// <summary>
	/// Cached from AutoMapMover at step 0 of tutorial 5. FollowChar does nothing while it is null.
	/// </summary>
	private Camera theCamera;

	/// <summary>
	/// Car transform that FollowCar tracks. It is assigned at step 5 of tutorial 4 in the same step
	/// that turns isFollowCar on.
	/// </summary>
	private Transform followObject;

	/// <summary>
	/// Staff object on floor 0 that FollowChar tracks. It is assigned at step 30 of tutorial 5.
	/// </summary>
	private Transform followChar;

	/// <summary>
	/// Screen width/height divided by 1.77866673, computed in Setup. It is 1.0 when the screen has
	/// exactly that ratio; on a 2000×1000 screen it is 2 / 1.77866673 ≈ 1.124. Many arrow
	/// coordinates are multiplied by it, so they scale with the screen's width.
	/// </summary>
	private float ratio_W;

	/// <summary>
	/// Reciprocal of ratio_W; about 0.889 for the 2000×1000 example.
	/// </summary>
	private float ratio_W2;

	/// <summary>
	/// Shared reference set in Awake and cleared in OnDestroy.
	/// </summary>
	private static LateTutorScript instance;

	/// <summary>
	/// -999 matches no case in OnClick or Update. Until Setup or ChangeTutor assigns a real id,
	/// OnClick only saves StepId and Update does nothing.
	/// </summary>
	private int tutorId = -999;

	/// <summary>
	/// Id of the tween most recently started by Arrow_Move. Steps use it with LeanTween.isTweening
	/// and LeanTween.cancel to stop the arrow mid-slide.
	/// </summary>
	private int tween_key;

	/// <summary>
	/// A later LateTutorScript's Awake would replace this reference, because the assignment is
	/// unconditional.
	/// </summary>
	private void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Returns null before any Awake has run and after OnDestroy.
	/// </summary>
	public static LateTutorScript GetInstance()
	{
		return instance;
	}

	/// <summary>
	/// Clears the shared reference when the GameObject goes away; final steps trigger this through
	/// Object.Destroy.
	/// </summary>
	private void OnDestroy()
	{
		instance = null;
	}

	/// <summary>
	/// Each follow mode checks both its flag and tutorId. A flag left true after ChangeTutor moves
	/// to another tutorial therefore has no effect.
	/// </summary>
	private void Update()
	{
		if (tutorId == 4 && isFollowCar)
		{
			FollowCar();
		}
		if (tutorId == 5 && isFollowChar)
		{
			FollowChar();
		}
	}

	/// <summary>
	/// Starts a sequence from step 0. Unlike ChangeTutor, it also measures the screen, starts the
	/// arrow bounce, clears the text and hides the lower menu, the side button, every btn_group
	/// button and the top hint bar.
	/// </summary>
	public void Setup(int _tutorId)
	{
		// Worked example: a 1920×1080 screen gives 1.7778 / 1.77866673 ≈ 0.9995, which lands
		// inside the 0.95 to 1.05 band tested at tutorial 1 step 70.
		ratio_W = (float)Screen.width / (float)Screen.height / 1.77866673f;
		ratio_W2 = 1.77866673f / ((float)Screen.width / (float)Screen.height);
		tutorId = _tutorId;
		StepId = 0;
		// Starts the arrow bounce before any step has positioned or shown the arrow.
		EnableIntroArrow();
		// Clears leftover dialogue so step 0 types into an empty box.
		speechTyper.ClearText();
		// Runs step 0 right away. Step 0 moves StepId to the following case, and OnClick saves
		// that value to setting 4819.
		OnClick();
		// These menu calls and the btn_group loop run after step 0. Anything step 0 showed among
		// them is hidden again, and none of the step-0 cases shown here touch btn_group.
		SmallUIScript.GetInstance().OutLowerMenu();
		SmallUIScript.GetInstance().OutButton();
		Button[] array = btn_group;
		// Deactivates every extra button. Tutorials 1 and 2 turn element 0 back on at their step
		// 130.
		foreach (Button button in array)
		{
			button.gameObject.SetActive(false);
		}
		TopHintBar.GetInstance().FadeOut();
	}

	/// <summary>
	/// Switches to another sequence at its step 0 and runs it. It skips Setup's screen-ratio,
	/// arrow-bounce and menu work and leaves the follow flags alone. GoStep7 and GoStep9 call it to
	/// chain into tutorials 11 and 10.
	/// </summary>
	public void ChangeTutor(int _tutorId)
	{
		tutorId = _tutorId;
		StepId = 0;
		// This nested OnClick saves StepId. When the caller is itself inside OnClick, the outer
		// call saves StepId once more after this returns.
		OnClick();
	}

	/// <summary>
	/// Stores the floor that tutorial 2 zooms into at step 240. It must be called before that step,
	/// or floor 0 is used.
	/// </summary>
	public void Setup_tutor2(int _lastFloorNum)
	{
		lastFloorNum = _lastFloorNum;
	}

	/// <summary>
	/// Sets the speaker name and stand sprite from the employee chosen in user setting 4501.
	/// </summary>
	public void ChangeSpeaker()
	{
		// The setting holds a double, and the cast truncates it, so 2.0 or 2.9 both give index 2.
		// The index is 0-based for the sprite arrays, while employee ids used below are index + 1.
		int speakerIndex = (int)(double)StaticHelper.GetUserProfile().getUserSettingMap()[4501].getItemValue();
		SpeakerName.text = GameText.getInstance().GetEmployeeName(speakerIndex + 1);
		// The employee map is keyed by the 1-based id, so index 2 reads employee 3.
		UserEmployee userEmployee = StaticHelper.GetUserProfile().getUserEmployeeMap()[speakerIndex + 1];
		// Employees with rarity above 1 use their own stand sprite, picked by speakerIndex. The
		// rest use a shared minion sprite chosen by their common face id.
		if (userEmployee.getEmployeeRarity() > 1)
		{
            Speaker.ChangeSpriteWithSize_2D(SpriteChooserHelper.GetInstance().characterStandSC.item[speakerIndex]);
        }
		else
		{
            // Face ids start at 1, so face id 1 picks item 0.
            Speaker.ChangeSpriteWithSize_2D(SpriteChooserHelper.GetInstance().minionStandSC.item[userEmployee.getEmployeeCommonFaceId() - 1]);
        }
		// On an iPhone player, or when isIOSCharMode is set, speaker index 0 is switched to minion
		// sprite 13. This overrides whichever sprite was chosen above.
		if (Application.platform == RuntimePlatform.IPhonePlayer || GameStartUpManager.GetInstance().isIOSCharMode)
		{
			if (speakerIndex == 0)
			{
                Speaker.ChangeSpriteWithSize_2D(SpriteChooserHelper.GetInstance().minionStandSC.item[13]);
            }
		}
	}

	/// <summary>
	/// Shows the fixed placeholder name and sprite index 3. A later ChangeSpeaker call restores the
	/// player's speaker, as tutorial 4 does at step 140.
	/// </summary>
	public void ChangeEnemy()
	{
		SpeakerName.text = "??????";
		Speaker.ChangeSpriteWithSize_2D(3);
	}

	/// <summary>
	/// Overwrites StepId without running a step or saving it. The next OnClick runs the case for
	/// this value and then saves the result.
	/// </summary>
	public void SetStep(int _step)
	{
		StepId = _step;
	}

	/// <summary>
	/// Makes the arrow pop in and then bob continuously.
	/// </summary>
	public void EnableIntroArrow()
	{
		// Cancelling first stops a second call from stacking another endless bounce on top of the
		// running one.
		LeanTween.cancel(arrow.gameObject);
		// The punch ease overshoots and settles back to scale one over 0.4 s.
		LeanTween.scale(arrow.rectTransform, Vector2.one, 0.4f).setEase(LeanTweenType.punch);
		// Bounces 30 units up from wherever the arrow sits at this moment, back and forth every
		// 0.3 s, until cancelled.
		LeanTween.move(arrow.rectTransform, new Vector2(arrow.rectTransform.anchoredPosition.x, arrow.rectTransform.anchoredPosition.y + 30f), 0.3f).setLoopPingPong();
	}

	/// <summary>
	/// Returns the case value the next OnClick will run, which is the same value last saved to
	/// setting 4819 unless SetStep changed it since.
	/// </summary>
	public int GetStep()
	{
		return StepId;
	}

	/// <summary>
	/// Pins the map mover's x and y to followObject each frame. z stays at -10, the depth used by
	/// every map-mover position in this class.
	/// </summary>
	public void FollowCar()
	{
		AutoMapMover.GetInstance().gameObject.transform.position = new Vector3(followObject.position.x, followObject.position.y, -10f);
	}

	/// <summary>
	/// Keeps the arrow positioned over followChar, converting the character's world position into
	/// canvas coordinates.
	/// </summary>
	public void FollowChar()
	{
		// Guards the call because theCamera is only cached at step 0 of tutorial 5.
		if (!(theCamera == null))
		{
			// Gives the character's position in screen pixels, with the origin at the bottom-left
			// corner.
			Vector3 screenPoint = theCamera.WorldToScreenPoint(followChar.position);
			// The fraction across the screen is stretched to 2300 × 1334 units centred on 0, then
			// offset by (150, 220). A character at screen centre puts the arrow at (150, 220); at
			// the left edge, x becomes -1150 + 150 = -1000, and at the right edge it becomes 1300.
			arrow_rt.anchoredPosition3D = new Vector3(screenPoint.x / (float)Screen.width * 2300f - 1150f + 150f, screenPoint.y / (float)Screen.height * 1334f - 667f + 220f, 0f);
		}
	}

	/// <summary>
	/// Advances the active sequence by one step and saves where it got to. An unknown tutorId falls
	/// through the switch, so only the save happens.
	/// </summary>
	public void OnClick()
	{
		switch (tutorId)
		{
		case 1:
			GoStep1();
			break;
		case 2:
			GoStep2();
			break;
		case 3:
			GoStep3();
			break;
		case 4:
			GoStep4();
			break;
		case 5:
			GoStep5();
			break;
		case 6:
			GoStep6();
			break;
		case 7:
			GoStep7();
			break;
		case 8:
			GoStep8();
			break;
		case 9:
			GoStep9();
			break;
		case 10:
			GoStep10();
			break;
		case 11:
			GoStep11();
			break;
		case 12:
			GoStep12();
			break;
		case 13:
			GoStep13();
			break;
		case 14:
			GoStep14();
			break;
		case 15:
			GoStep15();
			break;
		}
		// Runs after the step, so setting 4819 holds the next step to run. For example, Setup(1)
		// runs case 0, which sets StepId to 10, and 10 is stored. A final step that leaves StepId
		// unchanged stores its own value.
		StaticHelper.setUserSettingMapItem((ObscuredInt)4819, (ObscuredDouble)StepId);
	}

	/// <summary>
	/// Tutorial 1. Starting from 0, StepId runs through 10, 60, 70, 90, 100, 110, 120, 130, 138,
	/// 140, 148, 150, then every ten to 210, then 215, 216, 217, 220, 230 and 240. It covers
	/// building, hiring, the construct screen and the arrow-drag demonstration, then restores the
	/// normal UI.
	/// </summary>
	public void GoStep1()
	{
		switch (StepId)
		{
		case 0:
		{
			ChangeSpeaker();
			// Called with "None" before anything else in this step; the meaning of that argument
			// lies in TheMenuScript.
			TheMenuScript.GetInstance().UiCenter("None");
			PopUpBoxScript.KillBuyChipsShop();
			SmallUIScript.GetInstance().LockTutorButton2nd();
			// Leaves single-floor view first, so the camera reset below applies to the whole
			// tower.
			if (TowerFloorScript.GetInstance().GetIsSingleFloor())
			{
				ZoomUIScript.GetInstance().GoOut();
			}
			// Tells TowerFloorScript which tutorial is running. Step 240 resets it to -999.
			TowerFloorScript.GetInstance().SetTutorNum(1);
			Movable_Donald.anchoredPosition3D = new Vector3(0f, -560f, 0f);
			// Snaps the map mover to the origin so the later fixed map positions line up.
			AutoMapMover.GetInstance().transform.position = new Vector3(0f, 0f, -10f);
			// Scrolling stays off for the whole sequence and is turned back on at step 240.
			TowerFloorScript.GetInstance().SetScrollController(false);
			arrow.gameObject.SetActive(false);
			Finger.gameObject.SetActive(false);
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900101]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			UserProfile userProfile = StaticHelper.GetUserProfile();
			// Writes 2.0 into user setting 4803. Tutorial 4 writes 3.0 into the same setting at
			// its step 0.
			userProfile.getUserSettingMap()[4803].setItemValue(2.0);
			StepId = 10;
			break;
		}
		case 10:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900102]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 60;
			break;
		case 20:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900103]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			ZoomToRoof();
			arrow_rt.anchoredPosition3D = new Vector3(116f, 307f, 0f);
			arrow.gameObject.SetActive(true);
			StepId = 30;
			break;
		case 30:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900104]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			arrow_rt.anchoredPosition3D = new Vector3(116f, -6f, 0f);
			PopUpBoxScript.CallNewFloorBox();
			bgButton.gameObject.SetActive(false);
			StepId = 40;
			break;
		case 40:
			arrow.gameObject.SetActive(false);
			bgButton.gameObject.SetActive(true);
			bgButton.interactable = false;
			StepId = 50;
			break;
		case 50:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900105]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			bgButton.interactable = true;
			StepId = 60;
			break;
		case 60:
			SmallUIScript.GetInstance().HideLowerMenu();
			SmallUIScript.GetInstance().LockStorageManager();
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900106]);
			ZoomTo2F();
			SoundFXManager.GetInstance().PlaySpeechDialog();
			// The x offset scales with screen width: 1143 at ratio_W 1.0, and about 1285 when
			// ratio_W is 1.124.
			arrow_rt.anchoredPosition3D = new Vector3(1143f * ratio_W, -373f, 0f);
			bgButton.gameObject.SetActive(false);
			arrow.gameObject.SetActive(true);
			StepId = 70;
			break;
		case 70:
			// Inside the 0.95 to 1.05 band the x is fixed at -731. Outside it, x is -731 × ratio_W
			// × 0.6, which is about -493 for ratio_W 1.124 and about -465 just above the band at
			// 1.06.
			if (ratio_W >= 0.95f && ratio_W <= 1.05f)
			{
				arrow_rt.anchoredPosition3D = new Vector3(-731f, 225f, 0f);
			}
			else
			{
				arrow_rt.anchoredPosition3D = new Vector3(-731f * ratio_W * 0.6f, 225f, 0f);
			}
			bgButton.gameObject.SetActive(false);
			StepId = 90;
			break;
		case 80:
			arrow_rt.anchoredPosition3D = new Vector3(-106f, 148f, 0f);
			StepId = 90;
			break;
		case 90:
			arrow.gameObject.SetActive(false);
			// bgButton is visible but cannot be pressed while StepId is 100. Case 100 turns
			// interactable back on once the next OnClick arrives from elsewhere.
			bgButton.gameObject.SetActive(true);
			bgButton.interactable = false;
			StepId = 100;
			break;
		case 100:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900107]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			bgButton.interactable = true;
			StepId = 110;
			break;
		case 110:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900108]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 120;
			break;
		case 120:
			SmallUIScript.GetInstance().HideLowerMenu();
			SmallUIScript.GetInstance().LockStorageManager();
			StepId = 130;
			break;
		case 130:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900109]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			// Pans the map to a fixed spot over 0.4 s for the hiring step.
			LeanTween.move(AutoMapMover.GetInstance().gameObject, new Vector3(26.1f, -12.3f, -10f), 0.4f);
			arrow_rt.anchoredPosition3D = new Vector3(188f, 290f, 0f);
			arrow.gameObject.SetActive(true);
			bgButton.interactable = true;
			// Turns element 0 back on after Setup deactivated all btn_group buttons.
			btn_group[0].gameObject.SetActive(true);
			StepId = 138;
			break;
		case 135:
			SoundFXManager.GetInstance().PlaySpeechDialog();
			arrow_rt.anchoredPosition3D = new Vector3(297f, 15f, 0f);
			arrow.gameObject.SetActive(true);
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			StepId = 138;
			break;
		case 138:
			// Opens the hire page and points at it. bgButton is hidden, so the next OnClick has to
			// come from the hire page side.
			PopUpBoxScript.CallHirePage_temp();
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900120]);
			arrow_rt.anchoredPosition3D = new Vector3(202f, -15f, 0f);
			arrow.gameObject.SetActive(true);
			bgButton.interactable = false;
			bgButton.gameObject.SetActive(false);
			StepId = 140;
			break;
		case 140:
			// Hides the speaker panel while the hire page is in front. Step 150 turns it back on.
			Movable_Donald.gameObject.SetActive(false);
			arrow_rt.anchoredPosition3D = new Vector3(-4f, -62f, 0f);
			arrow.gameObject.SetActive(true);
			bgButton.interactable = false;
			bgButton.gameObject.SetActive(false);
			StepId = 148;
			break;
		case 145:
			Movable_Donald.gameObject.SetActive(false);
			bgButton.interactable = false;
			bgButton.gameObject.SetActive(false);
			StepId = 148;
			break;
		case 148:
			Movable_Donald.gameObject.SetActive(false);
			bgButton.interactable = false;
			bgButton.gameObject.SetActive(false);
			arrow.gameObject.SetActive(false);
			StepId = 150;
			break;
		case 150:
			// Leaves the hire page before the panel and background come back.
			PopUpBoxScript.ChangeHirePageExit();
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900110]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			Movable_Donald.gameObject.SetActive(true);
			arrow.gameObject.SetActive(false);
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			StepId = 160;
			// Scrolling is disabled from here until step 170 re-enables it.
			UIDragDetector.GetInstance().SetCanScroll(false);
			// The construct screen opens 0.5 s later through DispatchAfter on this component,
			// after the hire page has started to exit.
			StaticHelper.DispatchAfter(this, delegate
			{
				TowerFloorScript.GetInstance().GotoConstruct();
			}, 0.5f);
			break;
		case 160:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900111]);
			arrow_rt.anchoredPosition3D = new Vector3(18f, 132f, 0f);
			arrow.gameObject.SetActive(true);
			bgButton.gameObject.SetActive(false);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 170;
			break;
		case 170:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900112]);
			UIDragDetector.GetInstance().SetCanScroll(true);
			arrow_rt.anchoredPosition3D = new Vector3(628f, -476f, 0f);
			LeanTween.moveY(Movable_Donald, -367f, 0.4f).setEase(LeanTweenType.easeOutCubic);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 180;
			break;
		case 180:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900113]);
			// The arrow target depends on how many staff the swap page is showing. Exactly 2 uses
			// the left position; any other count uses the centre one.
			if (SwapStaffPageManager.GetInstance().GetShowingStaffNumber() == 2)
			{
				arrow_rt.anchoredPosition3D = new Vector3(-549f, 448f, 0f);
			}
			else
			{
				arrow_rt.anchoredPosition3D = new Vector3(-68f, 458f, 0f);
			}
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 190;
			break;
		case 190:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900114]);
			LeanTween.moveY(Movable_Donald, -639f, 0.4f).setEase(LeanTweenType.easeOutCubic);
			arrow_rt.anchoredPosition3D = new Vector3(430f, -228f, 0f);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 200;
			break;
		case 200:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900115]);
			LeanTween.moveY(Movable_Donald, -367f, 0.4f).setEase(LeanTweenType.easeOutCubic);
			arrow.gameObject.SetActive(true);
			bgButton.gameObject.SetActive(false);
			arrow_rt.anchoredPosition3D = new Vector3(455f, -370f, 0f);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 210;
			break;
		case 210:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900116]);
			// Raises the panel to 31 so the drag path from (261, -191) to (416, -470) stays
			// visible.
			LeanTween.moveY(Movable_Donald, 31f, 0.4f).setEase(LeanTweenType.easeOutCubic);
			Finger.gameObject.SetActive(true);
			arrow.gameObject.SetActive(false);
			// Starts the self-repeating arrow slide. It keeps rescheduling itself until a later
			// step calls CancelInvoke, which steps 215 and 220 do.
			Arrow_Move();
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 215;
			break;
		case 215:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900222]);
			// Both stops are needed: CancelInvoke prevents the next restart, and cancelling
			// tween_key halts the slide already in motion.
			if (IsInvoking("Arrow_Move"))
			{
				CancelInvoke("Arrow_Move");
			}
			if (LeanTween.isTweening(tween_key))
			{
				LeanTween.cancel(tween_key);
			}
			LeanTween.moveY(Movable_Donald, -504f, 0.4f).setEase(LeanTweenType.easeOutCubic);
			arrow.gameObject.SetActive(true);
			arrow_rt.anchoredPosition3D = new Vector3(15f, -88f, 0f);
			bgButton.interactable = false;
			bgButton.gameObject.SetActive(false);
			Finger.gameObject.SetActive(false);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 216;
			break;
		case 216:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900227]);
			LeanTween.moveY(Movable_Donald, -649f, 0.4f).setEase(LeanTweenType.easeOutCubic);
			arrow.gameObject.SetActive(true);
			// The x offset scales with screen width, giving -262 at ratio_W 1.0.
			arrow_rt.anchoredPosition3D = new Vector3(-262f * ratio_W, 101f, 0f);
			bgButton.interactable = false;
			bgButton.gameObject.SetActive(false);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 217;
			break;
		case 217:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900116]);
			LeanTween.moveY(Movable_Donald, 25f, 0.4f).setEase(LeanTweenType.easeOutCubic);
			Finger.gameObject.SetActive(true);
			arrow.gameObject.SetActive(false);
			// Restarts the slide loop that step 215 stopped. Step 220 stops it again.
			Arrow_Move();
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 220;
			break;
		case 220:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900117]);
			LeanTween.moveY(Movable_Donald, 217f, 0.4f).setEase(LeanTweenType.easeOutCubic);
			if (IsInvoking("Arrow_Move"))
			{
				CancelInvoke("Arrow_Move");
			}
			if (LeanTween.isTweening(tween_key))
			{
				LeanTween.cancel(tween_key);
			}
			arrow.gameObject.SetActive(false);
			Finger.gameObject.SetActive(false);
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 230;
			break;
		case 230:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900118]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 240;
			break;
		case 240:
			// Records in the user profile that the intro has reached Step0004_AfterDrawCharacter.
			StaticHelper.GetUserProfile().setUserIntroStep(WorldStarterScript.Step0004_AfterDrawCharacter);
			TowerFloorScript.GetInstance().SetScrollController(true);
			// Clears the running-tutorial number set at step 0.
			TowerFloorScript.GetInstance().SetTutorNum(-999);
			SmallUIScript.GetInstance().InLowerMenu();
			SmallUIScript.GetInstance().InButton();
			SmallUIScript.GetInstance().ReleaseTutorButton1st();
			SmallUIScript.GetInstance().LockTutorButton2nd();
			// Turns off follow-character mode before zooming out.
			ZoomUIScript.GetInstance().SetFollowCharacterMode(false);
			ZoomUIScript.GetInstance().GoOut();
			// Unity destroys the object after the current frame. The surrounding OnClick still
			// runs its save, storing 240 because this case leaves StepId unchanged.
			UnityEngine.Object.Destroy(base.gameObject);
			break;
		}
	}

	/// <summary>
	/// Tweens only the map mover's y to the roof's world y over 0.4 s; x and z stay as they were.
	/// </summary>
	private void ZoomToRoof()
	{
		GameObject gameObject = TowerFloorScript.GetInstance().GetRoof().gameObject;
		LeanTween.moveY(AutoMapMover.GetInstance().gameObject, gameObject.transform.position.y, 0.4f);
	}

	/// <summary>
	/// Floor index 1 is used as the second floor here. As with ZoomToRoof, only y is tweened.
	/// </summary>
	private void ZoomTo2F()
	{
		GameObject gameObject = TowerFloorScript.GetInstance().GetFloorObject(1).gameObject;
		LeanTween.moveY(AutoMapMover.GetInstance().gameObject, gameObject.transform.position.y, 0.4f);
	}

	/// <summary>
	/// One pass of the drag demonstration. The arrow jumps to (261, -191) and slides linearly to
	/// (416, -470) over 1 s. It then calls itself again 1.05 s later, so the slide has ended 0.05 s
	/// before each restart.
	/// </summary>
	public void Arrow_Move()
	{
		arrow_rt.anchoredPosition = new Vector2(261f, -191f);
		// Keeps the id so steps can test and cancel the running slide.
		tween_key = LeanTween.move(arrow_rt, new Vector2(416f, -470f), 1f).setEase(LeanTweenType.linear).id;
		// The loop only ends when CancelInvoke("Arrow_Move") is called.
		Invoke("Arrow_Move", 1.05f);
	}

	/// <summary>
	/// Tutorial 2. From 0 it jumps straight to 222, then goes to 224, 238 and 240. Step 240 zooms
	/// into lastFloorNum and runs 250 itself after 0.5 s; the sequence then continues through 270,
	/// 275, 280 and 290.
	/// </summary>
	public void GoStep2()
	{
		switch (StepId)
		{
		case 0:
			ChangeSpeaker();
			// Step 0 does not reset the map mover or leave single-floor view the way tutorial 1
			// does; it only locks scrolling and points the arrow.
			TowerFloorScript.GetInstance().SetTutorNum(2);
			Movable_Donald.anchoredPosition3D = new Vector3(0f, -560f, 0f);
			TowerFloorScript.GetInstance().SetScrollController(false);
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900222]);
			arrow.gameObject.SetActive(true);
			arrow_rt.anchoredPosition3D = new Vector3(17f, -120f, 0f);
			bgButton.interactable = false;
			// bgButton starts hidden here, so the first advance has to come from the element the
			// arrow points at.
			bgButton.gameObject.SetActive(false);
			Finger.gameObject.SetActive(false);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 222;
			break;
		case 10:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900102]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 60;
			break;
		case 20:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900103]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			ZoomToRoof();
			arrow_rt.anchoredPosition3D = new Vector3(116f, 307f, 0f);
			arrow.gameObject.SetActive(true);
			StepId = 30;
			break;
		case 30:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900104]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			arrow_rt.anchoredPosition3D = new Vector3(116f, -6f, 0f);
			PopUpBoxScript.CallNewFloorBox();
			bgButton.gameObject.SetActive(false);
			StepId = 40;
			break;
		case 40:
			arrow.gameObject.SetActive(false);
			bgButton.gameObject.SetActive(true);
			bgButton.interactable = false;
			StepId = 50;
			break;
		case 50:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900105]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			bgButton.interactable = true;
			StepId = 60;
			break;
		case 60:
			SmallUIScript.GetInstance().HideLowerMenu();
			SmallUIScript.GetInstance().LockStorageManager();
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900106]);
			ZoomTo2F();
			SoundFXManager.GetInstance().PlaySpeechDialog();
			arrow_rt.anchoredPosition3D = new Vector3(357f, -515f, 0f);
			bgButton.gameObject.SetActive(false);
			arrow.gameObject.SetActive(true);
			StepId = 70;
			break;
		case 70:
			arrow_rt.anchoredPosition3D = new Vector3(116f, 234f, 0f);
			bgButton.gameObject.SetActive(false);
			StepId = 90;
			break;
		case 80:
			arrow_rt.anchoredPosition3D = new Vector3(-106f, 148f, 0f);
			StepId = 90;
			break;
		case 90:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900220]);
			arrow_rt.anchoredPosition3D = new Vector3(160f, -120f, 0f);
			arrow.gameObject.SetActive(true);
			bgButton.gameObject.SetActive(false);
			bgButton.interactable = false;
			StepId = 92;
			break;
		case 92:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900221]);
			arrow_rt.anchoredPosition3D = new Vector3(-33f, -45f, 0f);
			arrow.gameObject.SetActive(true);
			bgButton.gameObject.SetActive(false);
			bgButton.interactable = false;
			StepId = 100;
			break;
		case 100:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900107]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			arrow.gameObject.SetActive(false);
			StepId = 110;
			break;
		case 110:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900108]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 120;
			break;
		case 120:
			SmallUIScript.GetInstance().HideLowerMenu();
			SmallUIScript.GetInstance().LockStorageManager();
			StepId = 130;
			break;
		case 130:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900109]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			LeanTween.move(AutoMapMover.GetInstance().gameObject, new Vector3(26.1f, -12.3f, -10f), 0.4f);
			arrow_rt.anchoredPosition3D = new Vector3(147f, 194f, 0f);
			arrow.gameObject.SetActive(true);
			bgButton.interactable = true;
			btn_group[0].gameObject.SetActive(true);
			StepId = 140;
			break;
		case 135:
			SoundFXManager.GetInstance().PlaySpeechDialog();
			arrow_rt.anchoredPosition3D = new Vector3(147f, 194f, 0f);
			arrow.gameObject.SetActive(true);
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			StepId = 140;
			break;
		case 140:
			PopUpBoxScript.CallHirePage_temp();
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900119]);
			LeanTween.moveY(Movable_Donald, -670f, 0.4f).setEase(LeanTweenType.easeOutCubic);
			arrow_rt.anchoredPosition3D = new Vector3(18f, 16f, 0f);
			arrow.gameObject.SetActive(true);
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			StepId = 145;
			break;
		case 145:
			Movable_Donald.gameObject.SetActive(false);
			bgButton.interactable = false;
			bgButton.gameObject.SetActive(false);
			StepId = 148;
			break;
		case 148:
			Movable_Donald.gameObject.SetActive(false);
			bgButton.interactable = false;
			bgButton.gameObject.SetActive(false);
			arrow.gameObject.SetActive(false);
			StepId = 150;
			break;
		case 150:
			PopUpBoxScript.ChangeHirePageExit();
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900110]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			Movable_Donald.gameObject.SetActive(true);
			arrow.gameObject.SetActive(false);
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			StepId = 160;
			StaticHelper.DispatchAfter(this, delegate
			{
				TowerFloorScript.GetInstance().GotoConstruct();
			}, 0.5f);
			break;
		case 160:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900111]);
			arrow_rt.anchoredPosition3D = new Vector3(18f, -102f, 0f);
			arrow.gameObject.SetActive(true);
			bgButton.gameObject.SetActive(false);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 170;
			break;
		case 170:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900112]);
			arrow_rt.anchoredPosition3D = new Vector3(705f, -454f, 0f);
			LeanTween.moveY(Movable_Donald, -367f, 0.4f).setEase(LeanTweenType.easeOutCubic);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 180;
			break;
		case 180:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900113]);
			arrow_rt.anchoredPosition3D = new Vector3(165f, 532f, 0f);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 190;
			break;
		case 190:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900114]);
			LeanTween.moveY(Movable_Donald, -536f, 0.4f).setEase(LeanTweenType.easeOutCubic);
			arrow_rt.anchoredPosition3D = new Vector3(305f, -225f, 0f);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 200;
			break;
		case 200:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900115]);
			LeanTween.moveY(Movable_Donald, -367f, 0.4f).setEase(LeanTweenType.easeOutCubic);
			arrow_rt.anchoredPosition3D = new Vector3(152f, -451f, 0f);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 210;
			break;
		case 210:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900116]);
			LeanTween.moveY(Movable_Donald, -109f, 0.4f).setEase(LeanTweenType.easeOutCubic);
			Arrow_Move();
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 220;
			break;
		case 220:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900222]);
			if (IsInvoking("Arrow_Move"))
			{
				CancelInvoke("Arrow_Move");
			}
			if (LeanTween.isTweening(tween_key))
			{
				LeanTween.cancel(tween_key);
			}
			arrow.gameObject.SetActive(true);
			arrow_rt.anchoredPosition3D = new Vector3(-35f, -112f, 0f);
			bgButton.interactable = false;
			bgButton.gameObject.SetActive(false);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 222;
			break;
		case 222:
			// Runs the conveyor manager's super-cancel action before the explanation text.
			AssemblyCSharp.ConveyorManager.GetInstance().OnClickSuperCancel();
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900223]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			arrow_rt.anchoredPosition3D = new Vector3(190f, 17f, 0f);
			arrow.gameObject.SetActive(true);
			StepId = 224;
			break;
		case 224:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900224]);
			arrow_rt.anchoredPosition3D = new Vector3(-653f, 114f, 0f);
			arrow.gameObject.SetActive(true);
			// Goes from 224 directly to 238.
			StepId = 238;
			break;
		case 226:
			SoundFXManager.GetInstance().PlaySpeechDialog();
			arrow_rt.anchoredPosition3D = new Vector3(326f, 457f, 0f);
			arrow.gameObject.SetActive(true);
			StepId = 228;
			break;
		case 228:
			arrow_rt.anchoredPosition3D = new Vector3(346f, 513f, 0f);
			arrow.gameObject.SetActive(true);
			StepId = 229;
			break;
		case 229:
			arrow_rt.anchoredPosition3D = new Vector3(263f, -206f, 0f);
			arrow.gameObject.SetActive(true);
			StepId = 235;
			break;
		case 235:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900225]);
			arrow_rt.anchoredPosition3D = new Vector3(-32f, 87f, 0f);
			arrow.gameObject.SetActive(true);
			StepId = 238;
			break;
		case 238:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900226]);
			arrow.gameObject.SetActive(false);
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			StepId = 240;
			break;
		case 240:
			// Closes the supermarket before opening the single-floor view.
			SuperMarketScript.GetInstance().Close();
			// Uses the floor stored by Setup_tutor2, which is floor 0 if that was never called.
			FloorController floorController = TowerFloorScript.GetInstance().GetFloorObject(lastFloorNum).GetFloorController();
			TowerFloorScript.GetInstance().SetSingleFloorMode(true, lastFloorNum, floorController);
			// Applies the zoom-in view adjustment for the floor that just entered single-floor
			// mode.
			floorController.ZoomInViewAdjustment(true);
			// Runs the next step without a click once the zoom has had 0.5 s.
			LeanTween.delayedCall(0.5f, (Action)delegate
			{
				GoStep2();
			});
			arrow.gameObject.SetActive(false);
			bgButton.interactable = false;
			// bgButton is shown but not pressable during that 0.5 s, so a tap cannot advance the
			// step twice.
			bgButton.gameObject.SetActive(true);
			// Set before the delay ends, so the delayed call runs case 250. That call bypasses
			// OnClick, so the 270 it sets is not saved to setting 4819 until the next OnClick.
			StepId = 250;
			break;
		case 250:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900115]);
			LeanTween.moveY(Movable_Donald, -322f, 0.4f).setEase(LeanTweenType.easeOutCubic);
			arrow.gameObject.SetActive(true);
			arrow_rt.anchoredPosition3D = new Vector3(453f, -334f, 0f);
			bgButton.gameObject.SetActive(false);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 270;
			break;
		case 270:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900116]);
			arrow.gameObject.SetActive(true);
			LeanTween.moveY(Movable_Donald, 61f, 0.4f).setEase(LeanTweenType.easeOutCubic);
			// Starts the slide loop again. Step 275 cancels its rescheduling.
			Arrow_Move();
			SoundFXManager.GetInstance().PlaySpeechDialog();
			bgButton.interactable = false;
			bgButton.gameObject.SetActive(false);
			StepId = 275;
			break;
		case 275:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900117]);
			if (IsInvoking("Arrow_Move"))
			{
				CancelInvoke("Arrow_Move");
			}
			arrow.gameObject.SetActive(false);
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 280;
			break;
		case 280:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900118]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 290;
			break;
		case 290:
			TowerFloorScript.GetInstance().SetScrollController(true);
			TowerFloorScript.GetInstance().SetTutorNum(-999);
			// The lower menu and button come back only if the tower is no longer in single-floor
			// view. Step 240 turned single-floor view on.
			if (!TowerFloorScript.GetInstance().GetIsSingleFloor())
			{
				SmallUIScript.GetInstance().InLowerMenu();
				SmallUIScript.GetInstance().InButton();
			}
			SmallUIScript.GetInstance().ReleaseTutorButton1st();
			UnityEngine.Object.Destroy(base.gameObject);
			break;
		}
	}

	/// <summary>
	/// Tutorial 3. From 0, StepId goes up in tens with no jumps until 130. It runs in single-floor
	/// view of floor 0 until step 90 zooms back out, and the final step also releases the
	/// decoration and gift-reply buttons.
	/// </summary>
	public void GoStep3()
	{
		switch (StepId)
		{
		case 0:
		{
			ChangeSpeaker();
			UserProfile userProfile = StaticHelper.GetUserProfile();
			// Writes 1.0 into user setting 4802. Tutorial 5 writes the same value at its step 0.
			userProfile.getUserSettingMap()[4802].setItemValue(1.0);
			// Both branches put floor 0 into single-floor mode. Only the branch that starts out in
			// single-floor view also calls CallLowerButton(true).
			if (!TowerFloorScript.GetInstance().GetIsSingleFloor())
			{
               FloorController floorController = TowerFloorScript.GetInstance().GetFloorObject(0).GetFloorController();
                TowerFloorScript.GetInstance().SetSingleFloorMode(true, 0, floorController);
			}
			else
			{
    				FloorController floorController = TowerFloorScript.GetInstance().GetFloorObject(0).GetFloorController();
				TowerFloorScript.GetInstance().SetSingleFloorMode(true, 0, floorController);
				ZoomUIScript.GetInstance().CallLowerButton(true);
			}
			TowerFloorScript.GetInstance().SetTutorNum(3);
			Movable_Donald.anchoredPosition3D = new Vector3(0f, -560f, 0f);
			AutoMapMover.GetInstance().transform.position = new Vector3(0f, 0f, -10f);
			TowerFloorScript.GetInstance().SetScrollController(false);
			arrow.gameObject.SetActive(false);
			Finger.gameObject.SetActive(false);
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900401]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			StepId = 10;
			break;
		}
		case 10:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900402]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 20;
			break;
		case 20:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900403]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 30;
			break;
		case 30:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900404]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			// The x scales with screen width: -765 at ratio_W 1.0, about -860 at 1.124.
			arrow_rt.anchoredPosition3D = new Vector3(-765f * ratio_W, 239f, 0f);
			arrow.gameObject.SetActive(true);
			bgButton.interactable = false;
			bgButton.gameObject.SetActive(false);
			StepId = 40;
			break;
		case 40:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900405]);
			LeanTween.moveY(Movable_Donald, -644f, 0.4f).setEase(LeanTweenType.easeOutCubic);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			arrow.gameObject.SetActive(false);
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			StepId = 50;
			break;
		case 50:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900406]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			// Here ratio_W scales the y offset instead, moving the arrow from 538 at ratio 1.0 to
			// about 605 at 1.124.
			arrow_rt.anchoredPosition3D = new Vector3(49f, 538f * ratio_W, 0f);
			arrow.gameObject.SetActive(true);
			StepId = 60;
			break;
		case 60:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900407]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			arrow_rt.anchoredPosition3D = new Vector3(-419f, 78f * ratio_W, 0f);
			arrow.gameObject.SetActive(true);
			StepId = 70;
			break;
		case 70:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900408]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			// Both offsets scale. At ratio_W 1.124 this gives about (1253, 636).
			arrow_rt.anchoredPosition3D = new Vector3(1115f * ratio_W, 566f * ratio_W, 0f);
			arrow.gameObject.SetActive(true);
			bgButton.interactable = false;
			bgButton.gameObject.SetActive(false);
			StepId = 80;
			break;
		case 80:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900409]);
			LeanTween.moveY(Movable_Donald, -571f, 0.4f).setEase(LeanTweenType.easeOutCubic);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			arrow.gameObject.SetActive(false);
			bgButton.interactable = false;
			bgButton.gameObject.SetActive(false);
			StepId = 90;
			break;
		case 90:
			// Leaves single-floor view, then flashes floor 0 after 0.5 s so the flash happens once
			// the zoom-out has had time to run.
			ZoomUIScript.GetInstance().GoOut();
			LeanTween.delayedCall(0.5f, (Action)delegate
			{
				TowerFloorScript.GetInstance().GetFloorObject(0).FlashOutFlash();
			});
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900410]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			arrow.gameObject.SetActive(false);
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			StepId = 100;
			break;
		case 100:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900411]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 110;
			break;
		case 110:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900412]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 120;
			break;
		case 120:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900413]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 130;
			break;
		case 130:
			// Restores the UI and unlocks the decoration and gift-reply buttons before destroying
			// this object.
			TowerFloorScript.GetInstance().SetTutorNum(-999);
			SmallUIScript.GetInstance().InLowerMenu();
			SmallUIScript.GetInstance().InButton();
			SmallUIScript.GetInstance().ReleaseTutorButton1st();
			SmallUIScript.GetInstance().ReleaseDeco();
			SmallUIScript.GetInstance().ReleaseGiftReply();
			TowerFloorScript.GetInstance().SetScrollController(true);
			UnityEngine.Object.Destroy(base.gameObject);
			break;
		}
	}

	/// <summary>
	/// Tutorial 4. From 0 it goes to 5, then jumps to 140 and continues through 150, 160, 170 and
	/// 180 before ending at 200. Step 5 starts a moving car that the map follows through Update
	/// until step 140.
	/// </summary>
	public void GoStep4()
	{
		switch (StepId)
		{
		case 0:
			ChangeSpeaker();
			TowerFloorScript.GetInstance().SetTutorNum(4);
			Movable_Donald.anchoredPosition3D = new Vector3(0f, -560f, 0f);
			TowerFloorScript.GetInstance().SetScrollController(false);
			if (TowerFloorScript.GetInstance().GetIsSingleFloor())
			{
				ZoomUIScript.GetInstance().GoOut();
			}
			// Moves the main camera itself and sets its orthographic size to 18, rather than
			// tweening the map mover as other steps do.
			AutoMapMover.GetInstance().mainCamera.transform.position = new Vector3(0f, 0f, -10f);
			AutoMapMover.GetInstance().mainCamera.orthographicSize = 18f;
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900500]);
			arrow.gameObject.SetActive(false);
			arrow_rt.anchoredPosition3D = new Vector3(17f, -120f, 0f);
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			Finger.gameObject.SetActive(false);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			UserProfile userProfile = StaticHelper.GetUserProfile();
			// Writes 3.0 into user setting 4803, the same setting tutorial 1 sets to 2.0.
			userProfile.getUserSettingMap()[4803].setItemValue(3.0);
			StepId = 5;
			break;
		case 5:
			// The car section is voiced by the placeholder speaker. Step 140 switches back with
			// ChangeSpeaker.
			ChangeEnemy();
			EntranceScript.GetInstance().GuideMissionCar_Moving();
			// followObject must be set before isFollowCar is turned on, because Update calls
			// FollowCar on the next frame.
			followObject = EntranceScript.GetInstance().GuideMissionCar.transform;
			isFollowCar = true;
			// The speaker panel is hidden and bgButton cannot be pressed while the car drives. The
			// next OnClick has to come from elsewhere.
			Movable_Donald.gameObject.SetActive(false);
			bgButton.interactable = false;
			// Jumps from 5 to 140.
			StepId = 140;
			break;
		case 10:
			isFollowCar = false;
			LeanTween.move(AutoMapMover.GetInstance().gameObject, new Vector3(0f, 0f, -10f), 0.4f);
			Movable_Donald.gameObject.SetActive(true);
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900501]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 20;
			break;
		case 20:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900502]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 30;
			break;
		case 30:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900503]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 40;
			break;
		case 40:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900504]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 45;
			break;
		case 45:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900505]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			arrow_rt.anchoredPosition3D = new Vector3(22f, 22f, 0f);
			arrow.gameObject.SetActive(true);
			bgButton.interactable = false;
			bgButton.gameObject.SetActive(false);
			LeanTween.move(AutoMapMover.GetInstance().gameObject, new Vector3(17.5f, -19.6f, -10f), 0.4f);
			StepId = 60;
			break;
		case 50:
			arrow_rt.anchoredPosition3D = new Vector3(99f, 154f, 0f);
			arrow.gameObject.SetActive(true);
			StepId = 60;
			break;
		case 60:
            GuideMissionManager.GetInstnace().OpenNpcLict();
                speechTyper.TypeSpeech(GameText.getInstance().langMap[900506]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			arrow_rt.anchoredPosition3D = new Vector3(104f, 164f, 0f);
			arrow.gameObject.SetActive(true);
			StepId = 70;
			break;
		case 70:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900507]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			arrow.gameObject.SetActive(false);
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			StepId = 80;
			break;
		case 80:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900508]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 90;
			break;
		case 90:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900509]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 100;
			break;
		case 100:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900511]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			arrow_rt.anchoredPosition3D = new Vector3(1012f, 462f, 0f);
			// Mirrors the arrow vertically for this target. Step 110 sets the scale back to 1.
			arrow_rt.localScale = new Vector3(1f, -1f, 1f);
			arrow.gameObject.SetActive(true);
			StepId = 110;
			break;
		case 110:
			TowerFloorScript.GetInstance().SetScrollController(true);
			arrow_rt.localScale = new Vector3(1f, 1f, 1f);
			arrow.gameObject.SetActive(false);
			bgButton.interactable = false;
			bgButton.gameObject.SetActive(false);
			Movable_Donald.gameObject.SetActive(false);
			StepId = 120;
			break;
		case 120:
			ChangeSpeaker();
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900512]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			TowerFloorScript.GetInstance().SetScrollController(false);
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			Movable_Donald.gameObject.SetActive(true);
			StepId = 140;
			break;
		case 130:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900512]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 140;
			break;
		case 140:
			// Ends the car follow. The map stays where FollowCar last put it until step 150 pans
			// it.
			isFollowCar = false;
			ChangeSpeaker();
			Movable_Donald.gameObject.SetActive(true);
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900518]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 150;
			break;
		case 150:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900514]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			arrow_rt.anchoredPosition3D = new Vector3(105f, 105f, 0f);
			arrow.gameObject.SetActive(true);
			bgButton.interactable = false;
			bgButton.gameObject.SetActive(false);
			// Pans the map to the same fixed spot that step 45 uses.
			LeanTween.move(AutoMapMover.GetInstance().gameObject, new Vector3(17.5f, -19.6f, -10f), 0.4f);
			StepId = 160;
			break;
		case 160:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900515]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			arrow.gameObject.SetActive(false);
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			StepId = 170;
			break;
		case 170:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900516]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 180;
			break;
		case 180:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900517]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 200;
			break;
		case 200:
			// Closes the guide-mission UI, then opens the unlock popup just before this object is
			// destroyed.
			GuideMissionManager.GetInstnace().Exit();
			TowerFloorScript.GetInstance().SetScrollController(true);
			TowerFloorScript.GetInstance().SetTutorNum(-999);
			SmallUIScript.GetInstance().InLowerMenu();
			SmallUIScript.GetInstance().InButton();
			SmallUIScript.GetInstance().ReleaseTutorButton1st();
			PopUpBoxScript.CallUnlockManagerTeam();
			UnityEngine.Object.Destroy(base.gameObject);
			break;
		}
	}

	/// <summary>
	/// Tutorial 5. From 0, StepId goes through 10, 20, 25 and then every ten to 80 before ending at
	/// 130. Steps 30 to 40 keep the arrow over the floor-0 staff character through Update and
	/// FollowChar.
	/// </summary>
	public void GoStep5()
	{
		switch (StepId)
		{
		case 0:
		{
			ChangeSpeaker();
			// FollowChar needs this camera to project the character, and returns early while it is
			// null.
			theCamera = AutoMapMover.GetInstance().getCamera();
			UserProfile userProfile = StaticHelper.GetUserProfile();
			userProfile.getUserSettingMap()[4802].setItemValue(1.0);
			if (!TowerFloorScript.GetInstance().GetIsSingleFloor())
			{
               FloorController floorController = TowerFloorScript.GetInstance().GetFloorObject(0).GetFloorController();
                TowerFloorScript.GetInstance().SetSingleFloorMode(true, 0, floorController);
			}
			else
			{
                FloorController floorController = TowerFloorScript.GetInstance().GetFloorObject(0).GetFloorController();
                TowerFloorScript.GetInstance().SetSingleFloorMode(true, 0, floorController);
				ZoomUIScript.GetInstance().CallLowerButton(true);
			}
			TowerFloorScript.GetInstance().SetTutorNum(5);
			Movable_Donald.anchoredPosition3D = new Vector3(0f, -560f, 0f);
			AutoMapMover.GetInstance().transform.position = new Vector3(0f, 0f, -10f);
			TowerFloorScript.GetInstance().SetScrollController(false);
			arrow.gameObject.SetActive(false);
			Finger.gameObject.SetActive(false);
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900601]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			StepId = 10;
			break;
		}
		case 10:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900602]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 20;
			break;
		case 20:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900603]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 25;
			break;
		case 25:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900604]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 30;
			break;
		case 30:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900605]);
			// Picks the staff object on floor 0 as the arrow's target, then turns following on.
			followChar = TowerFloorScript.GetInstance().GetFloorObject(0).GetCharacterMan().GetStaffObject().transform;
			isFollowChar = true;
			SoundFXManager.GetInstance().PlaySpeechDialog();
			// This starting position lasts at most one frame, because FollowChar overwrites it on
			// the next Update.
			arrow_rt.anchoredPosition3D = new Vector3(-121f, 60f, 0f);
			arrow.gameObject.SetActive(true);
			bgButton.interactable = false;
			bgButton.gameObject.SetActive(false);
			StepId = 40;
			break;
		case 40:
			// Stops following. The arrow keeps its last tracked position but is hidden below.
			isFollowChar = false;
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900606]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			LeanTween.moveY(Movable_Donald, -33f, 0.4f).setEase(LeanTweenType.easeOutCubic);
			arrow.gameObject.SetActive(false);
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			StepId = 50;
			break;
		case 50:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900607]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			arrow_rt.anchoredPosition3D = new Vector3(558f, -438f, 0f);
			arrow.gameObject.SetActive(true);
			bgButton.interactable = false;
			bgButton.gameObject.SetActive(false);
			StepId = 60;
			break;
		case 60:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900608]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			arrow.gameObject.SetActive(false);
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			StepId = 70;
			break;
		case 70:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900609]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 80;
			break;
		case 80:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900610]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 130;
			break;
		case 130:
			// Unlike tutorial 3, this ending does not bring the lower menu back. It only unlocks
			// the tutorial and decoration buttons.
			TowerFloorScript.GetInstance().SetScrollController(true);
			TowerFloorScript.GetInstance().SetTutorNum(-999);
			SmallUIScript.GetInstance().ReleaseTutorButton1st();
			SmallUIScript.GetInstance().ReleaseDeco();
			UnityEngine.Object.Destroy(base.gameObject);
			break;
		}
	}

	/// <summary>
	/// Tutorial 6. From 0, StepId goes through 10, 20, 25, 30, 31, 40, 50 and 60 before ending at
	/// 130. It writes user setting 4809, points at two targets with a flipped arrow, and resets the
	/// hire cost.
	/// </summary>
	public void GoStep6()
	{
		switch (StepId)
		{
		case 0:
		{
			ChangeSpeaker();
			UserProfile userProfile = StaticHelper.GetUserProfile();
			userProfile.getUserSettingMap()[4809].setItemValue(1.0);
			TowerFloorScript.GetInstance().SetTutorNum(6);
			Movable_Donald.anchoredPosition3D = new Vector3(0f, -473f, 0f);
			TowerFloorScript.GetInstance().SetScrollController(false);
			arrow.gameObject.SetActive(false);
			Finger.gameObject.SetActive(false);
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900701]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			StepId = 10;
			break;
		}
		case 10:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900702]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 20;
			break;
		case 20:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900703]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 25;
			break;
		case 25:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900704]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			arrow_rt.anchoredPosition3D = new Vector3(-98f, 356f, 0f);
			// Mirrors the arrow vertically, as tutorial 4 does at step 100.
			arrow_rt.localScale = new Vector3(1f, -1f, 1f);
			arrow.gameObject.SetActive(true);
			StepId = 30;
			break;
		case 30:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900705]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			arrow_rt.anchoredPosition3D = new Vector3(46f, 413f, 0f);
			arrow.gameObject.SetActive(true);
			// bgButton is hidden from step 30 until step 40, so steps 30 and 31 both advance
			// through other callers.
			bgButton.interactable = false;
			bgButton.gameObject.SetActive(false);
			StepId = 31;
			break;
		case 31:
			arrow.gameObject.SetActive(false);
			StepId = 40;
			break;
		case 40:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900706]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			arrow.gameObject.SetActive(false);
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			// Calls ResetCost on the hire page while the sequence is on its explanation lines.
			HirePageScript.GetInstance().ResetCost();
			StepId = 50;
			break;
		case 50:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900707]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 60;
			break;
		case 60:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900708]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 130;
			break;
		// Only clears the tutorial number and destroys the object; scrolling and menus are left as
		// they are.
		case 130:
			TowerFloorScript.GetInstance().SetTutorNum(-999);
			UnityEngine.Object.Destroy(base.gameObject);
			break;
		}
	}

	/// <summary>
	/// Tutorial 8. From 0, StepId goes through 10, 20, 25, 30, 31, 40, 50 and 60 before ending at
	/// 130. It pans to a fixed map spot, opens the police station and points at several spots
	/// scaled by ratio_W.
	/// </summary>
	public void GoStep8()
	{
		switch (StepId)
		{
		case 0:
		{
			ChangeSpeaker();
			UserProfile userProfile = StaticHelper.GetUserProfile();
			// Writes 1.0 into user setting 4810, as tutorials 7 and 10 to 15 do at their step 0.
			userProfile.getUserSettingMap()[4810].setItemValue(1.0);
			TowerFloorScript.GetInstance().SetTutorNum(8);
			Movable_Donald.anchoredPosition3D = new Vector3(0f, -473f, 0f);
			if (TowerFloorScript.GetInstance().GetIsSingleFloor())
			{
				ZoomUIScript.GetInstance().GoOut();
			}
			TowerFloorScript.GetInstance().SetScrollController(false);
			arrow.gameObject.SetActive(false);
			Finger.gameObject.SetActive(false);
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901001]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			StepId = 10;
			break;
		}
		case 10:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901002]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 20;
			break;
		case 20:
			// The pan waits 0.4 s, then takes 0.5 s. ResetDragPos runs only when the pan
			// completes, so drag tracking starts from the new map position.
			LeanTween.move(AutoMapMover.GetInstance().gameObject, new Vector3(118f, -56.7f, -10f), 0.5f).setDelay(0.4f).setOnComplete((Action)delegate
			{
				UIDragDetector.GetInstance().ResetDragPos();
			});
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901003]);
			LeanTween.moveY(Movable_Donald, -578f, 0.4f).setEase(LeanTweenType.easeOutCubic);
			arrow.gameObject.SetActive(true);
			arrow_rt.anchoredPosition3D = new Vector3(261f, 201f, 0f);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 25;
			break;
		case 25:
			// Opens the police station before its explanation is typed.
			EntranceScript.GetInstance().CallPoliceStation();
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901004]);
			arrow_rt.anchoredPosition3D = new Vector3(-139f, 295f, 0f);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 30;
			break;
		case 30:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901005]);
			arrow_rt.anchoredPosition3D = new Vector3(331f, 342f, 0f);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 31;
			break;
		case 31:
			LeanTween.moveY(Movable_Donald, 139f, 0.4f).setEase(LeanTweenType.easeOutCubic);
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901006]);
			// Both offsets scale. At ratio_W 1.124 this is about (-495, -489).
			arrow_rt.anchoredPosition3D = new Vector3(-440f * ratio_W, -435f * ratio_W, 0f);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 40;
			break;
		case 40:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901007]);
			arrow_rt.anchoredPosition3D = new Vector3(417f * ratio_W, -429f * ratio_W, 0f);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 50;
			break;
		case 50:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901009]);
			arrow_rt.anchoredPosition3D = new Vector3(981f * ratio_W, -371f * ratio_W, 0f);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 60;
			break;
		case 60:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901009]);
			arrow.gameObject.SetActive(false);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 130;
			break;
		case 130:
			TowerFloorScript.GetInstance().SetScrollController(true);
			TowerFloorScript.GetInstance().SetTutorNum(-999);
			UnityEngine.Object.Destroy(base.gameObject);
			break;
		}
	}

	/// <summary>
	/// Tutorial 7. From 0, StepId goes through 10, 20, 25, 30, 31, 40 and 50 to 130. Step 130 hands
	/// over to tutorial 11 instead of destroying this object.
	/// </summary>
	public void GoStep7()
	{
		switch (StepId)
		{
		case 0:
		{
			ChangeSpeaker();
			UserProfile userProfile = StaticHelper.GetUserProfile();
			userProfile.getUserSettingMap()[4810].setItemValue(1.0);
			if (TowerFloorScript.GetInstance().GetIsSingleFloor())
			{
				ZoomUIScript.GetInstance().GoOut();
			}
			TowerFloorScript.GetInstance().SetTutorNum(7);
			Movable_Donald.anchoredPosition3D = new Vector3(0f, -473f, 0f);
			TowerFloorScript.GetInstance().SetScrollController(false);
			arrow.gameObject.SetActive(false);
			Finger.gameObject.SetActive(false);
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900801]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			StepId = 10;
			break;
		}
		case 10:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900802]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 20;
			break;
		case 20:
			// Turns off follow-character mode and leaves single-floor view before panning the map.
			if (TowerFloorScript.GetInstance().GetIsSingleFloor())
			{
				ZoomUIScript.GetInstance().SetFollowCharacterMode(false);
				ZoomUIScript.GetInstance().GoOut();
			}
			// bgButton stays unpressable until the pan's completion callback, about 0.9 s later
			// (0.4 s delay plus 0.5 s), re-enables it.
			bgButton.interactable = false;
			bgButton.gameObject.SetActive(true);
			// Closes the level-up unlock popup before the pan starts.
			PopUpBoxScript.KillLevelUpUnlockBoxII();
			LeanTween.move(AutoMapMover.GetInstance().gameObject, new Vector3(-19.4f, -15f, -10f), 0.5f).setDelay(0.4f).setOnComplete((Action)delegate
			{
				bgButton.interactable = true;
				bgButton.gameObject.SetActive(true);
				// SetNotMoved is called right before ClickMarket(1), the same order tutorials 11
				// to 15 use before their own Click calls.
				EntranceScript.GetInstance().SetNotMoved();
				EntranceScript.GetInstance().ClickMarket(1);
				UIDragDetector.GetInstance().ResetDragPos();
			});
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900803]);
			LeanTween.moveY(Movable_Donald, -578f, 0.4f).setEase(LeanTweenType.easeOutCubic);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 25;
			break;
		case 25:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900804]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 30;
			break;
		case 30:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900805]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 31;
			break;
		case 31:
			arrow.gameObject.SetActive(false);
			StepId = 40;
			break;
		case 40:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900806]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			arrow_rt.anchoredPosition3D = new Vector3(-25f, -64f, 0f);
			// Restores normal arrow scale in case an earlier sequence left it flipped.
			arrow_rt.localScale = new Vector3(1f, 1f, 1f);
			arrow.gameObject.SetActive(false);
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			StepId = 50;
			break;
		case 50:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[900807]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 130;
			break;
		case 130:
			// Closes the main unlock popup before switching sequences.
			StaticHelper.CloseShowMainUNlockPopUp();
			// Starts tutorial 11 at step 0 inside this same OnClick. That step moves StepId to 10,
			// so the outer OnClick saves 10 to setting 4819.
			ChangeTutor(11);
			break;
		}
	}

	/// <summary>
	/// Tutorial 9. From 0, StepId goes through 10, 20, 25, 30, 31, 40, 50, 60, 70, 90, 95, 100,
	/// 120, 130, 140 and 150 to 160. It works with area and land 1 of EmptyLandManager, and step
	/// 160 hands over to tutorial 10.
	/// </summary>
	public void GoStep9()
	{
		switch (StepId)
		{
		case 0:
		{
			ChangeSpeaker();
			UserProfile userProfile = StaticHelper.GetUserProfile();
			// Writes 1.0 into user setting 4813, a key no other sequence here writes.
			userProfile.getUserSettingMap()[4813].setItemValue(1.0);
			TowerFloorScript.GetInstance().SetTutorNum(9);
			Movable_Donald.anchoredPosition3D = new Vector3(0f, -473f, 0f);
			if (TowerFloorScript.GetInstance().GetIsSingleFloor())
			{
				ZoomUIScript.GetInstance().GoOut();
			}
			TowerFloorScript.GetInstance().SetScrollController(false);
			arrow.gameObject.SetActive(false);
			Finger.gameObject.SetActive(false);
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901101]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			StepId = 10;
			break;
		}
		case 10:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901102]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 20;
			break;
		case 20:
			// The pan waits 0.4 s, then takes 0.5 s. ResetDragPos runs only when the pan
			// completes.
			LeanTween.move(AutoMapMover.GetInstance().gameObject, new Vector3(27.4f, -36.3f, -10f), 0.5f).setDelay(0.4f).setOnComplete((Action)delegate
			{
				UIDragDetector.GetInstance().ResetDragPos();
			});
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901103]);
			LeanTween.moveY(Movable_Donald, -578f, 0.4f).setEase(LeanTweenType.easeOutCubic);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 25;
			break;
		case 25:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901104]);
			arrow_rt.anchoredPosition3D = new Vector3(-139f, 295f, 0f);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 30;
			break;
		case 30:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901105]);
			arrow.gameObject.SetActive(true);
			arrow_rt.anchoredPosition3D = new Vector3(158f, 168f, 0f);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 31;
			break;
		case 31:
			// Presses area 1 for the player. No new text is typed, so the previous line stays on
			// screen.
			EmptyLandManager.GetInstance().PressArea(1);
			LeanTween.moveY(Movable_Donald, -654f, 0.4f).setEase(LeanTweenType.easeOutCubic);
			// Both offsets scale. At ratio_W 1.124 this is about (287, -175).
			arrow_rt.anchoredPosition3D = new Vector3(255f * ratio_W, -156f * ratio_W, 0f);
			bgButton.interactable = false;
			bgButton.gameObject.SetActive(false);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 40;
			break;
		case 40:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901106]);
			arrow.gameObject.SetActive(false);
			LeanTween.moveY(Movable_Donald, -578f, 0.4f).setEase(LeanTweenType.easeOutCubic);
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 50;
			break;
		case 50:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901107]);
			arrow.gameObject.SetActive(true);
			arrow_rt.anchoredPosition3D = new Vector3(-367f * ratio_W, 541f * ratio_W, 0f);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 60;
			break;
		case 60:
			// Presses land 1 here. Steps 100 and 130 press it again.
			EmptyLandManager.GetInstance().PressLand(1);
			LeanTween.moveY(Movable_Donald, 197f, 0.4f).setEase(LeanTweenType.easeOutCubic);
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901108]);
			arrow.gameObject.SetActive(false);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 70;
			break;
		case 70:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901109]);
			bgButton.interactable = false;
			bgButton.gameObject.SetActive(false);
			arrow.gameObject.SetActive(true);
			arrow_rt.anchoredPosition3D = new Vector3(-670f * ratio_W, 66f * ratio_W, 0f);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 90;
			break;
		case 90:
			// Types a literal "..." instead of a langMap entry. bgButton is shown but unpressable
			// until step 95, so this advance comes from elsewhere.
			speechTyper.TypeSpeech("...");
			bgButton.interactable = false;
			bgButton.gameObject.SetActive(true);
			arrow.gameObject.SetActive(false);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 95;
			break;
		case 95:
			bgButton.interactable = true;
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901110]);
			bgButton.gameObject.SetActive(true);
			arrow.gameObject.SetActive(true);
			arrow_rt.anchoredPosition3D = new Vector3(-367f * ratio_W, 541f * ratio_W, 0f);
			LeanTween.moveY(Movable_Donald, -578f, 0.4f).setEase(LeanTweenType.easeOutCubic);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 100;
			break;
		case 100:
			EmptyLandManager.GetInstance().PressLand(1);
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901111]);
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			arrow.gameObject.SetActive(false);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 120;
			break;
		case 120:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901112]);
			arrow.gameObject.SetActive(true);
			arrow_rt.anchoredPosition3D = new Vector3(-367f * ratio_W, 541f * ratio_W, 0f);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 130;
			break;
		case 130:
			arrow.gameObject.SetActive(false);
			EmptyLandManager.GetInstance().PressLand(1);
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901113]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 140;
			break;
		case 140:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901114]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 150;
			break;
		case 150:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901115]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 160;
			break;
		case 160:
			PopUpBoxScript.KillMapHouseInfo();
			// Closes the map house info popup, then starts tutorial 10 at step 0 inside this same
			// OnClick.
			ChangeTutor(10);
			break;
		}
	}

	/// <summary>
	/// Tutorial 10. From 0, StepId goes through 10, 20, 25, 30, 31, 35, 40 and then every ten to 80
	/// before ending at 130. It opens the gift box popup and restores the lower menu at the end.
	/// </summary>
	public void GoStep10()
	{
		switch (StepId)
		{
		case 0:
		{
			ChangeSpeaker();
			UserProfile userProfile = StaticHelper.GetUserProfile();
			userProfile.getUserSettingMap()[4810].setItemValue(1.0);
			TowerFloorScript.GetInstance().SetTutorNum(10);
			Movable_Donald.anchoredPosition3D = new Vector3(0f, -473f, 0f);
			if (TowerFloorScript.GetInstance().GetIsSingleFloor())
			{
				ZoomUIScript.GetInstance().GoOut();
			}
			TowerFloorScript.GetInstance().SetScrollController(false);
			arrow.gameObject.SetActive(false);
			Finger.gameObject.SetActive(false);
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901201]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			StepId = 10;
			break;
		}
		case 10:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901202]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 20;
			break;
		case 20:
			// The pan waits 0.1 s, then takes 0.5 s. No text is typed in this step, so the
			// previous line stays while the arrow is shown.
			LeanTween.move(AutoMapMover.GetInstance().gameObject, new Vector3(-43.7f, -39.1f, -10f), 0.5f).setDelay(0.1f).setOnComplete((Action)delegate
			{
				UIDragDetector.GetInstance().ResetDragPos();
			});
			arrow.gameObject.SetActive(true);
			arrow_rt.anchoredPosition3D = new Vector3(328f, 276f, 0f);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 25;
			break;
		case 25:
			// Opens the gift box popup, then lowers the panel to -679 so it stays out of the
			// popup's way.
			PopUpBoxScript.CallGiftBoxPop();
			LeanTween.moveY(Movable_Donald, -679f, 0.4f).setEase(LeanTweenType.easeOutCubic);
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901203]);
			arrow.gameObject.SetActive(false);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 30;
			break;
		case 30:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901204]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 31;
			break;
		case 31:
			// bgButton is hidden from here until step 40 restores it, so steps 31 and 35 advance
			// through other callers.
			bgButton.interactable = false;
			bgButton.gameObject.SetActive(false);
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901205]);
			arrow.gameObject.SetActive(true);
			// Both offsets scale equally, giving about (-248, -248) at ratio_W 1.124.
			arrow_rt.anchoredPosition3D = new Vector3(-221f * ratio_W, -221f * ratio_W, 0f);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 35;
			break;
		case 35:
			// Hides the panel and arrow together. Step 40 brings the panel back at -473.
			Movable_Donald.gameObject.SetActive(false);
			arrow.gameObject.SetActive(false);
			StepId = 40;
			break;
		case 40:
			Movable_Donald.gameObject.SetActive(true);
			arrow.gameObject.SetActive(false);
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			LeanTween.moveY(Movable_Donald, -473f, 0.4f).setEase(LeanTweenType.easeOutCubic);
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901206]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 50;
			break;
		case 50:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901207]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 60;
			break;
		case 60:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901208]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 70;
			break;
		case 70:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901209]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 80;
			break;
		case 80:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901210]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 130;
			break;
		case 130:
			TowerFloorScript.GetInstance().SetScrollController(true);
			TowerFloorScript.GetInstance().SetTutorNum(-999);
			SmallUIScript.GetInstance().InLowerMenu();
			SmallUIScript.GetInstance().InButton();
			UnityEngine.Object.Destroy(base.gameObject);
			break;
		}
	}

	/// <summary>
	/// Tutorial 11, which tutorial 7 chains into. From 0, StepId goes through 10, 20, 25, 30, 31,
	/// 40, 50 and 60 before ending at 130. It pans to the theatre spot and opens the theatre.
	/// </summary>
	public void GoStep11()
	{
		switch (StepId)
		{
		case 0:
		{
			ChangeSpeaker();
			UserProfile userProfile = StaticHelper.GetUserProfile();
			userProfile.getUserSettingMap()[4810].setItemValue(1.0);
			TowerFloorScript.GetInstance().SetTutorNum(11);
			Movable_Donald.anchoredPosition3D = new Vector3(0f, -473f, 0f);
			if (TowerFloorScript.GetInstance().GetIsSingleFloor())
			{
				ZoomUIScript.GetInstance().GoOut();
			}
			TowerFloorScript.GetInstance().SetScrollController(false);
			arrow.gameObject.SetActive(false);
			Finger.gameObject.SetActive(false);
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901301]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			StepId = 10;
			break;
		}
		case 10:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901302]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 20;
			break;
		case 20:
			// The pan waits 0.1 s, then takes 0.5 s. ResetDragPos runs only when the pan
			// completes.
			LeanTween.move(AutoMapMover.GetInstance().gameObject, new Vector3(17.8f, 6f, -10f), 0.5f).setDelay(0.1f).setOnComplete((Action)delegate
			{
				UIDragDetector.GetInstance().ResetDragPos();
			});
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901303]);
			LeanTween.moveY(Movable_Donald, -670f, 0.4f).setEase(LeanTweenType.easeOutCubic);
			arrow.gameObject.SetActive(true);
			arrow_rt.anchoredPosition3D = new Vector3(261f, 201f, 0f);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 25;
			break;
		case 25:
			EntranceScript.GetInstance().SetNotMoved();
			// SetNotMoved is called before ClickTheater, the same pairing used with the other
			// EntranceScript clicks in this class.
			EntranceScript.GetInstance().ClickTheater();
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901304]);
			arrow.gameObject.SetActive(false);
			arrow_rt.anchoredPosition3D = new Vector3(-139f, 295f, 0f);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 30;
			break;
		case 30:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901305]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 31;
			break;
		case 31:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901306]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 40;
			break;
		case 40:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901307]);
			// Both offsets scale. At ratio_W 1.124 this is about (469, -482).
			arrow_rt.anchoredPosition3D = new Vector3(417f * ratio_W, -429f * ratio_W, 0f);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 50;
			break;
		case 50:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901308]);
			arrow_rt.anchoredPosition3D = new Vector3(981f * ratio_W, -371f * ratio_W, 0f);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 60;
			break;
		case 60:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901309]);
			arrow.gameObject.SetActive(false);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 130;
			break;
		case 130:
			TowerFloorScript.GetInstance().SetScrollController(true);
			TowerFloorScript.GetInstance().SetTutorNum(-999);
			UnityEngine.Object.Destroy(base.gameObject);
			break;
		}
	}

	/// <summary>
	/// Tutorial 12. From 0, StepId goes through 10, 20, 25, 30, 31, 40 and 50 before ending at 130.
	/// It pans to the casino spot and opens the casino, and restores the lower menu at the end.
	/// </summary>
	public void GoStep12()
	{
		switch (StepId)
		{
		case 0:
		{
			ChangeSpeaker();
			UserProfile userProfile = StaticHelper.GetUserProfile();
			userProfile.getUserSettingMap()[4810].setItemValue(1.0);
			TowerFloorScript.GetInstance().SetTutorNum(12);
			Movable_Donald.anchoredPosition3D = new Vector3(0f, -473f, 0f);
			if (TowerFloorScript.GetInstance().GetIsSingleFloor())
			{
				ZoomUIScript.GetInstance().GoOut();
			}
			TowerFloorScript.GetInstance().SetScrollController(false);
			arrow.gameObject.SetActive(false);
			Finger.gameObject.SetActive(false);
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901401]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			StepId = 10;
			break;
		}
		case 10:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901402]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 20;
			break;
		case 20:
			// The arrow appears only in the pan's completion callback, about 0.6 s after this step
			// runs, so it is never shown at the old map position.
			LeanTween.move(AutoMapMover.GetInstance().gameObject, new Vector3(106.8f, -47.7f, -10f), 0.5f).setDelay(0.1f).setOnComplete((Action)delegate
			{
				UIDragDetector.GetInstance().ResetDragPos();
				arrow.gameObject.SetActive(true);
				arrow_rt.anchoredPosition3D = new Vector3(261f, 201f, 0f);
			});
			// No text is typed in this step, so the previous line stays during the pan.
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 25;
			break;
		case 25:
			EntranceScript.GetInstance().SetNotMoved();
			// SetNotMoved is called before ClickCasino, the same pairing used with the other
			// EntranceScript clicks.
			EntranceScript.GetInstance().ClickCasino();
			LeanTween.moveY(Movable_Donald, -365.8f, 0.4f).setEase(LeanTweenType.easeOutCubic);
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901403]);
			arrow.gameObject.SetActive(false);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 30;
			break;
		case 30:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901404]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 31;
			break;
		case 31:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901405]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 40;
			break;
		case 40:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901406]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 50;
			break;
		case 50:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901407]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 130;
			break;
		case 130:
			TowerFloorScript.GetInstance().SetScrollController(true);
			TowerFloorScript.GetInstance().SetTutorNum(-999);
			SmallUIScript.GetInstance().InLowerMenu();
			SmallUIScript.GetInstance().InButton();
			UnityEngine.Object.Destroy(base.gameObject);
			break;
		}
	}

	/// <summary>
	/// Tutorial 13. From 0, StepId goes through 10, 15, 20, 25, 30, 31 and then every ten to 70
	/// before ending at 130. It pans to a fixed spot and opens the white house through
	/// EntranceScript.
	/// </summary>
	public void GoStep13()
	{
		switch (StepId)
		{
		case 0:
		{
			ChangeSpeaker();
			UserProfile userProfile = StaticHelper.GetUserProfile();
			userProfile.getUserSettingMap()[4810].setItemValue(1.0);
			TowerFloorScript.GetInstance().SetTutorNum(13);
			Movable_Donald.anchoredPosition3D = new Vector3(0f, -473f, 0f);
			if (TowerFloorScript.GetInstance().GetIsSingleFloor())
			{
				ZoomUIScript.GetInstance().GoOut();
			}
			TowerFloorScript.GetInstance().SetScrollController(false);
			arrow.gameObject.SetActive(false);
			Finger.gameObject.SetActive(false);
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901501]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			StepId = 10;
			break;
		}
		case 10:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901502]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 15;
			break;
		case 15:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901503]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 20;
			break;
		case 20:
			// As in tutorial 12, the arrow is shown only when the 0.1 s delay and 0.5 s pan have
			// completed.
			LeanTween.move(AutoMapMover.GetInstance().gameObject, new Vector3(-33.8f, -76.9f, -10f), 0.5f).setDelay(0.1f).setOnComplete((Action)delegate
			{
				UIDragDetector.GetInstance().ResetDragPos();
				arrow.gameObject.SetActive(true);
				arrow_rt.anchoredPosition3D = new Vector3(261f, 201f, 0f);
			});
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 25;
			break;
		case 25:
			EntranceScript.GetInstance().SetNotMoved();
			// SetNotMoved is called before ClickWhiteHouse, the same pairing used with the other
			// EntranceScript clicks.
			EntranceScript.GetInstance().ClickWhiteHouse();
			LeanTween.moveY(Movable_Donald, -677.1f, 0.4f).setEase(LeanTweenType.easeOutCubic);
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901504]);
			arrow.gameObject.SetActive(false);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 30;
			break;
		case 30:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901505]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 31;
			break;
		case 31:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901506]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 40;
			break;
		case 40:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901507]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 50;
			break;
		case 50:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901508]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 60;
			break;
		case 60:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901509]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 70;
			break;
		case 70:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901510]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 130;
			break;
		case 130:
			TowerFloorScript.GetInstance().SetScrollController(true);
			TowerFloorScript.GetInstance().SetTutorNum(-999);
			UnityEngine.Object.Destroy(base.gameObject);
			break;
		}
	}

	/// <summary>
	/// Tutorial 14. From 0, StepId goes through 10, 15, 18, 20, 25, 30, 31 and then every ten to 70
	/// before ending at 130. It pans to a fixed spot and opens the air jet through EntranceScript.
	/// </summary>
	public void GoStep14()
	{
		switch (StepId)
		{
		case 0:
		{
			ChangeSpeaker();
			UserProfile userProfile = StaticHelper.GetUserProfile();
			userProfile.getUserSettingMap()[4810].setItemValue(1.0);
			TowerFloorScript.GetInstance().SetTutorNum(14);
			Movable_Donald.anchoredPosition3D = new Vector3(0f, -473f, 0f);
			if (TowerFloorScript.GetInstance().GetIsSingleFloor())
			{
				ZoomUIScript.GetInstance().GoOut();
			}
			TowerFloorScript.GetInstance().SetScrollController(false);
			arrow.gameObject.SetActive(false);
			Finger.gameObject.SetActive(false);
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901601]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			StepId = 10;
			break;
		}
		case 10:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901602]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 15;
			break;
		case 15:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901603]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 18;
			break;
		case 18:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901604]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 20;
			break;
		case 20:
			// As in tutorials 12 and 13, the arrow is shown only when the 0.1 s delay and 0.5 s
			// pan have completed.
			LeanTween.move(AutoMapMover.GetInstance().gameObject, new Vector3(114.6f, -86.1f, -10f), 0.5f).setDelay(0.1f).setOnComplete((Action)delegate
			{
				UIDragDetector.GetInstance().ResetDragPos();
				arrow.gameObject.SetActive(true);
				arrow_rt.anchoredPosition3D = new Vector3(261f, 201f, 0f);
			});
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 25;
			break;
		case 25:
			EntranceScript.GetInstance().SetNotMoved();
			// SetNotMoved is called before ClickAirjet, the same pairing used with the other
			// EntranceScript clicks.
			EntranceScript.GetInstance().ClickAirjet();
			LeanTween.moveY(Movable_Donald, -677.1f, 0.4f).setEase(LeanTweenType.easeOutCubic);
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901605]);
			arrow.gameObject.SetActive(false);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 30;
			break;
		case 30:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901606]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 31;
			break;
		case 31:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901607]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 40;
			break;
		case 40:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901608]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 50;
			break;
		case 50:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901609]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 60;
			break;
		case 60:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901610]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 70;
			break;
		case 70:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901611]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 130;
			break;
		case 130:
			TowerFloorScript.GetInstance().SetScrollController(true);
			TowerFloorScript.GetInstance().SetTutorNum(-999);
			UnityEngine.Object.Destroy(base.gameObject);
			break;
		}
	}

	/// <summary>
	/// Tutorial 15. From 0, StepId goes through 10, 15, 18, 19, 20, 25, 30, 31 and 40 before ending
	/// at 130. It pans to a fixed spot and opens truck area 2 through EntranceScript.
	/// </summary>
	public void GoStep15()
	{
		switch (StepId)
		{
		case 0:
		{
			ChangeSpeaker();
			UserProfile userProfile = StaticHelper.GetUserProfile();
			userProfile.getUserSettingMap()[4810].setItemValue(1.0);
			TowerFloorScript.GetInstance().SetTutorNum(15);
			Movable_Donald.anchoredPosition3D = new Vector3(0f, -473f, 0f);
			if (TowerFloorScript.GetInstance().GetIsSingleFloor())
			{
				ZoomUIScript.GetInstance().GoOut();
			}
			TowerFloorScript.GetInstance().SetScrollController(false);
			arrow.gameObject.SetActive(false);
			Finger.gameObject.SetActive(false);
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901701]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			bgButton.interactable = true;
			bgButton.gameObject.SetActive(true);
			StepId = 10;
			break;
		}
		case 10:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901702]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 15;
			break;
		case 15:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901703]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 18;
			break;
		case 18:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901704]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 19;
			break;
		case 19:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901705]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 20;
			break;
		case 20:
			// As in tutorials 12 to 14, the arrow is shown only when the 0.1 s delay and 0.5 s pan
			// have completed.
			LeanTween.move(AutoMapMover.GetInstance().gameObject, new Vector3(54.9f, -15.3f, -10f), 0.5f).setDelay(0.1f).setOnComplete((Action)delegate
			{
				UIDragDetector.GetInstance().ResetDragPos();
				arrow.gameObject.SetActive(true);
				arrow_rt.anchoredPosition3D = new Vector3(261f, 201f, 0f);
			});
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 25;
			break;
		case 25:
			EntranceScript.GetInstance().SetNotMoved();
			// SetNotMoved is called before OnClickTruckArea(2), the same pairing used with the
			// other EntranceScript clicks.
			EntranceScript.GetInstance().OnClickTruckArea(2);
			LeanTween.moveY(Movable_Donald, -677.1f, 0.4f).setEase(LeanTweenType.easeOutCubic);
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901706]);
			arrow.gameObject.SetActive(false);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 30;
			break;
		case 30:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901707]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 31;
			break;
		case 31:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901708]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 40;
			break;
		case 40:
			speechTyper.TypeSpeech(GameText.getInstance().langMap[901709]);
			SoundFXManager.GetInstance().PlaySpeechDialog();
			StepId = 130;
			break;
		// Ends like tutorials 8, 11, 13 and 14: scrolling back on, tutorial number cleared and the
		// object destroyed, with the menus left as they are.
		case 130:
			TowerFloorScript.GetInstance().SetScrollController(true);
			TowerFloorScript.GetInstance().SetTutorNum(-999);
			UnityEngine.Object.Destroy(base.gameObject);
			break;
		}
	}
}
