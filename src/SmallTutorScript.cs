/*
 * Drives a scripted tutorial popup in timed steps: a like card, an unlike card after it, a
 * separate last-collect card, and a sell-again hint shown on a character panel. Each Open method
 * sets one of the three counters to 3 and the other two to -99. It then starts btn_Timer, which
 * relabels the close button once per second and counts that step down. ClosePic ignores presses
 * while any counter is above zero, and it uses whichever counter has reached zero to pick the next
 * step. The sell-again path instead uses canExit, which is set three seconds after its panel
 * appears.
 */
using UnityEngine;
using UnityEngine.UI;
using DataObject;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;

public class SmallTutorScript : MonoBehaviour {
	public RectTransform blackGB;
	public ImageTextLinker2D ITL;
	public RectTransform Movable;
	public RectTransform DeathPic;
	public Text titleText;
	public RectTransform chatBox;
	public Image chatIcon;
	public RectTransform tipsBox;
	public RectTransform reasonBox;
	public RectTransform collectHand;
	public SpeechTyper typeSpeech;
	public Image collectMoney;
	public Image customerHandle;
	public Image happyPicture;

	public ImageTextLinker2D Movable_Donald;
	public SpeechTyper DonaldTyper;
	private bool canExit = false;

	private SmallUIScript instance;

	/// <summary>
	/// Step counters: 3 starts a countdown, 0 marks a finished step, and -99 marks a step not in
	/// play. ClosePic tells the steps apart only by these values.
	/// </summary>
	private int likeTimer = -99;
	private int unlikeTimer = -99;
	private int lastCollTimer = -99;

	// Use this for initialization
	void Start () {
		Movable_Donald.gameObject.SetActive (false);
	}

	public void OpenLikePic()
	{
		LeanTween.alpha (blackGB, 0.6f, 0.7f).setFrom (0.0f);
	
		// Parks the card 1000 units above its rest spot so the moveY below drops it into view.
		DeathPic.anchoredPosition = new Vector2 (0.0f, 1000.0f);

		likeTimer = 3;
		unlikeTimer = -99;
		lastCollTimer = -99;
		// The countdown starts only after the card lands. Any pending Invoke is cancelled first so
		// that only one self-rescheduling chain runs; two chains would count down twice per
		// second.
		LeanTween.moveY(DeathPic, 0.0f, 0.4f).setEase(LeanTweenType.easeOutBack).setOnComplete(()=>{
			if(IsInvoking("btn_Timer")){
				CancelInvoke("btn_Timer");
			}
			btn_Timer();
		});
		happyPicture.gameObject.SetActive (true);
		customerHandle.gameObject.SetActive (false);
		collectMoney.gameObject.SetActive (false);

		titleText.text = GameText.getInstance ().langMap [80009];
		LeanTween.cancel (chatIcon.gameObject);
		typeSpeech.TypeSpeech(80010, 2.0f, null);
		// After this 0.7 s delay the chat box fades in 1 s later and the tip box 2 s later, so
		// they appear in that order.
		LeanTween.delayedCall (0.7f, () => {
			chatBox.gameObject.SetActive (true);
			chatIcon.sprite = SpriteChooserHelper.GetInstance ().emotionSC.item [0];
			LeanTween.scale (chatIcon.rectTransform, new Vector3 (1.2f, 1.2f, 1.2f), 0.6f).setEase (LeanTweenType.easeInOutSine).setLoopPingPong ();

			LeanTween.alphaCanvas (chatBox.GetComponent<CanvasGroup> (), 1.0f, 0.6f).setDelay(1.0f).setFrom (0.0f);
			LeanTween.alphaCanvas (tipsBox.GetComponent<CanvasGroup> (), 1.0f, 0.6f).setDelay (2.0f).setFrom (0.0f);
		});
	}

	public void OpenUnLikePic()
	{
		unlikeTimer = 3;
		likeTimer = -99;
		lastCollTimer = -99;

		// This step does not drop DeathPic, so the countdown starts right away.
		if(IsInvoking("btn_Timer")){
			CancelInvoke("btn_Timer");
		}
		btn_Timer();
		customerHandle.gameObject.SetActive (true);
		LeanTween.alpha (customerHandle.rectTransform, 1.0f, 0.7f).setFrom (0.0f);
		customerHandle.gameObject.SetActive (true);
		collectMoney.gameObject.SetActive (false);


		// Both canvas groups start from zero so the delayed fades below begin hidden; the reason
		// box is shown in place of the tip box.
		chatBox.GetComponent<CanvasGroup> ().alpha = 0.0f;
		tipsBox.GetComponent<CanvasGroup> ().alpha = 0.0f;
		tipsBox.gameObject.SetActive (false);
		reasonBox.gameObject.SetActive (true);

		chatIcon.sprite = SpriteChooserHelper.GetInstance ().emotionSC.item [3];
		LeanTween.cancel (chatIcon.gameObject);
		typeSpeech.TypeSpeech(80012, 2.0f, null);

		titleText.text = GameText.getInstance ().langMap [80013];
		LeanTween.delayedCall (0.7f, () => {
			chatBox.gameObject.SetActive (true);
			LeanTween.scale (chatIcon.rectTransform, new Vector3 (1.2f, 1.2f, 1.2f), 0.6f).setEase (LeanTweenType.easeInOutSine).setLoopPingPong ();
			LeanTween.alphaCanvas (chatBox.GetComponent<CanvasGroup> (), 1.0f, 0.6f).setDelay(1.0f).setFrom (0.0f);
			LeanTween.alphaCanvas (reasonBox.GetComponent<CanvasGroup> (), 1.0f, 0.6f).setDelay (2.0f).setFrom (0.0f);
		});
	}

	public void OpenLastCollectPic()
	{
		LeanTween.alpha (blackGB, 0.6f, 0.7f).setFrom (0.0f);

		DeathPic.anchoredPosition = new Vector2 (0.0f, 1000.0f);
		customerHandle.gameObject.SetActive (false);
		collectMoney.gameObject.SetActive (true);
		customerHandle.gameObject.SetActive (false);
		happyPicture.gameObject.SetActive (false);
		Movable.gameObject.SetActive (true);
		unlikeTimer = -99;
		likeTimer = -99;
		// Only this counter is live, so ClosePic later takes the last-collect branch.
		lastCollTimer = 3;
		LeanTween.moveY(DeathPic, 0.0f, 0.4f).setEase(LeanTweenType.easeOutBack).setOnComplete(()=>{
			if(IsInvoking("btn_Timer")){
				CancelInvoke("btn_Timer");
			}
			btn_Timer();
		});

		tipsBox.gameObject.SetActive (false);
		reasonBox.gameObject.SetActive (false);
		chatBox.gameObject.SetActive (false);
		collectHand.gameObject.SetActive (true);
		LeanTween.alpha (collectHand, 1.0f, 0.7f).setFrom (0.0f);
		LeanTween.scale (collectHand.gameObject, new Vector3 (1.2f, 1.2f, 1.2f), 0.6f).setEase (LeanTweenType.easeInOutSine).setLoopPingPong ();
		typeSpeech.TypeSpeech(80014, 2.0f, null);

		titleText.text = GameText.getInstance ().langMap [80015];
	}

	public void ClosePic()
	{
		SoundFXManager.GetInstance ().PlayPopUpCute ();
		// The popup sound plays even when the press is ignored, because the sound comes before
		// this check.
		if (likeTimer > 0 || unlikeTimer > 0 || lastCollTimer > 0) {
			return;
		}
		// Like step finished, or nothing opened yet since all counters start at -99: the unlike
		// card opens and DeathPic stays in place.
		if (likeTimer <= 0 && unlikeTimer == -99 && lastCollTimer == -99) 
		{
			OpenUnLikePic ();

		}
		else 
		{
			// The counters are checked again after the slide-out, and that is where the unlike and
			// last-collect endings are told apart.
			LeanTween.moveY (DeathPic, 2000.0f, 0.4f).setEase (LeanTweenType.easeInBack).setOnComplete (() => {
				// Unlike step done: hides the panel, activates the next building and shows popup
				// text 80057.
				if (likeTimer == -99 && unlikeTimer <= 0 && lastCollTimer == -99) {
					Movable.gameObject.SetActive (false);
					NextBuildingScript.GetInstance ().Activate ();
					NextBuildingScript.GetInstance ().ShowUI (false);
					StaticHelper.ShowPopUpMessage (GameText.getInstance ().langMap [80057]); 
				} else if (likeTimer == -99 && unlikeTimer == -99 && lastCollTimer <= 0) {
					LeanTween.cancel (collectHand.gameObject);
					Movable.gameObject.SetActive (false);
				}
			});
		}
	}
	public void OpenSellAgainTips()
	{
		UserProfile userProfile = StaticHelper.GetUserProfile ();

		// Checks employee 1 of shop room 1; queued work or any stock left closes the tutor at once
		// instead of showing the hint.
		UserShopRoom current = userProfile.getUserShopRoomMap () [1];
			if (current.getUserShopRoomEmployeeMap()[1].getEmployeeWorkingQueue().Count > 0 || current.getUserShopRoomEmployeeMap()[1].getEmployeeStock() > 0.0){
			PopUpBoxScript.KillSmallTutor ();
		}
		else
		{
			Movable.gameObject.SetActive (true);
			DeathPic.gameObject.SetActive (false);
			blackGB.gameObject.SetActive (false);
			ChangeSpeaker();

			// Switches to single-floor view on floor 0 when it is not already active, then calls
			// the conveyor manager's super-cancel.
			if (!TowerFloorScript.GetInstance ().GetIsSingleFloor ()) {
				TowerFloorScript.GetInstance ().SetSingleFloorMode (0, TowerFloorScript.GetInstance ().GetFloorObject (0).GetFloorController ());
				ConveyorManager.GetInstance ().OnClickSuperCancel ();
			}

			EnableIntroArrow ();

			Movable_Donald.gameObject.SetActive (true);
			Movable_Donald.ExtraActive (0, false);

			// Drops the character panel from 1000 to -350; extra item 0 and the speech appear only
			// after it lands.
			Movable_Donald.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0.0f, 1000.0f);
			LeanTween.moveY (Movable_Donald.GetComponent<RectTransform> (), -350.0f, 0.4f).setEase (LeanTweenType.easeOutBack).setOnComplete (() => {

				Movable_Donald.ExtraActive (0, true);
				DonaldTyper.TypeSpeech (900301, 0.4f,null);
			});

			// ExitSellAgainTips ignores taps until this 3 s delay has passed.
			LeanTween.delayedCall (3.0f, () => {
				canExit = true;
			});
		}
	}

	public void ChangeSpeaker()
	{
		UserProfile userProfile = StaticHelper.GetUserProfile ();
		// Setting 4501 holds the chosen character as a zero-based index. Names and employees are
		// looked up at index + 1, so choice 2 reads employee 3 and characterStandSC item 2.
		int characterChoose = (int)(double)userProfile.getUserSettingMap () [4501].getItemValue ();
		Movable_Donald.PutText (0, GameText.getInstance ().GetEmployeeName (characterChoose + 1));

		UserEmployee employeeData = userProfile.getUserEmployeeMap () [characterChoose + 1];
		// Rarity above 1 uses the character's own standing sprite. Otherwise the minion sprite is
		// picked by the employee's one-based face id.
		if (employeeData.getEmployeeRarity () > 1) {
			Movable_Donald.ChangeSpriteWithSize (0, SpriteChooserHelper.GetInstance ().characterStandSC.item [characterChoose]);
		} else {
			Movable_Donald.ChangeSpriteWithSize (0, SpriteChooserHelper.GetInstance ().minionStandSC.item [employeeData.getEmployeeCommonFaceId () - 1]);
		}

		// On iPhone or in iOS character mode, choice 0 is given minion sprite 13, replacing the
		// sprite chosen above.
		if (Application.platform == RuntimePlatform.IPhonePlayer || GameStartUpManager.GetInstance ().isIOSCharMode) {
			if (characterChoose == 0)
				Movable_Donald.ChangeSpriteWithSize (0, SpriteChooserHelper.GetInstance ().minionStandSC.item [13]);
		}
	}

	public void EnableIntroArrow()
	{
		LeanTween.cancel (Movable_Donald.gameObject);
		// Pops item 0 to full size and bobs it 30 units up and back, looping until cancelled.
		LeanTween.scale (Movable_Donald.RectItem[0], Vector2.one, 0.4f).setEase(LeanTweenType.easeOutElastic);
		LeanTween.move (Movable_Donald.RectItem[0], new Vector2(Movable_Donald.RectItem[0].anchoredPosition.x, Movable_Donald.RectItem[0].anchoredPosition.y+30.0f), 0.3f).setLoopPingPong();

	}

	public void ExitSellAgainTips()
	{
		if (canExit) {
			PopUpBoxScript.KillSmallTutor ();
		}
	}

	/// <summary>
	/// Reschedules itself first, then shows one counter, checking like, then unlike, then
	/// last-collect. A counter at 3 shows (3s), (2s), (1s) on successive calls and reaches 0 on the
	/// (1s) call, so ClosePic accepts presses from then on.
	/// </summary>
	private void btn_Timer(){
		Invoke ("btn_Timer", 1.0f);
		if (likeTimer > 0) {
			ITL.PutText (0, GameText.getInstance ().langMap [100019] + "(" + likeTimer.ToString () + "s)");
			likeTimer--;
		} 
		else if (unlikeTimer > 0) {
			ITL.PutText (0, GameText.getInstance ().langMap [100019] + "(" + unlikeTimer.ToString () + "s)");
			unlikeTimer--;
		} 
		else if (lastCollTimer > 0) {
			ITL.PutText (0, GameText.getInstance ().langMap [100019] + "(" + lastCollTimer.ToString () + "s)");
			lastCollTimer--;
		}
		else {
			ITL.PutText (0, GameText.getInstance ().langMap [100019]);
			CancelInvoke ("btn_Timer");
		}
	}
}
