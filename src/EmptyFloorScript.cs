/*
 * Shows an empty floor slot and, while a shop room is being built on it, counts down the room's
 * build time. Setup_Building stores the room and starts a once-per-second Timer1s and InputTimer
 * loop that reads the room's finish time. When that time passes, or when the player pays gems in
 * SkipBuild, the room's build status goes from -1 to 0 and singleFloorScript.FinishChangeRoom is
 * called. OpenBuildMenu routes a tap to the build box or to SkipBuild depending on that status.
 */
using UnityEngine;
using System;

public class EmptyFloorScript : FloorController {

	public GameObject Banner;
	public GameObject outFlash;
    public GameObject TimerUI;

	public ImageTextLinker2D ITL;

	private SingleFloorScript singleFloorScript;

    /// <summary>
    /// Room under construction; null for a plain empty floor, which makes OpenBuildMenu open the
    /// build box.
    /// </summary>
    private DataObject.UserShopRoom userShopRoom;

    private bool isTutor = false;

    private Vector3 defaultRingSize = Vector3.one;
    void Awake() {
        defaultRingSize = outFlash.transform.localScale;
    }
	public void Setup(int _so, SingleFloorScript _sfs){
		outFlash.SetActive (false);
		singleFloorScript = _sfs;
        OffSingleFloor();
        TimerUI.SetActive(false);
    }
	public void Setup_Building(int _so, SingleFloorScript _sfs, DataObject.UserShopRoom _usr){

		userShopRoom = _usr;

		outFlash.SetActive (false);
		singleFloorScript = _sfs;
        Banner.SetActive(false);
		// First tick comes after 0.1 s; from then on Timer1s repeats every 0.99 s.
		Invoke ("Timer1s", 0.1f);
        TimerUI.SetActive(true);
		ITL.TextItems[2].GetComponent<UnityEngine.UI.Text> ().text = GameText.getInstance ().GetRoomName ((int)_usr.getUserShopRoomID ());
	}

	public void OpenBuildMenu(){
		if (TowerFloorScript.GetInstance ().GetIsSingleFloor ()) {
			
			outFlash.SetActive (true);
			if (userShopRoom == null){
				BigUIScript.GetInstance ().UiCenter("BuildBox");
				BigUIScript.GetInstance ().ConnectBuildRoomBox(singleFloorScript);
				
			}else {
				int _buildStatus = (int)userShopRoom.getUserBuildStatus ();
				// Status -1 marks a room still building, so a tap offers the gem speed-up instead
				// of the build box.
				if (_buildStatus == -1) {
					SkipBuild ();
				}else {
					BigUIScript.GetInstance ().UiCenter("BuildBox");
					BigUIScript.GetInstance ().ConnectBuildRoomBox(singleFloorScript);
				}
			}
		}

        ParticleManager.GetInstance().PlayClickRing(transform.localPosition.x, transform.localPosition.y);

		if (TowerFloorScript.GetInstance().GetIsTutor()) {
			Debug.Log ("GGG2");
			WorldStarterScript.GetInstance().EnableIntroArrow (2);
			WorldStarterScript.GetInstance().Arrow_rePos (6);
		}
	}
	public void OpenBuildMenu_Force(){
		BigUIScript.GetInstance ().UiCenter("BuildBox");
		BigUIScript.GetInstance ().ConnectBuildRoomBox(singleFloorScript);
	}
	public void SetOutflash(bool _b){
		outFlash.SetActive (_b);
		if (_b){
            outFlash.transform.localScale = defaultRingSize;
			LeanTween.alpha (outFlash,0f,0.8f).setFrom (1f);
// Ring expands by one unit per axis while fading out over 0.8 s, leaving it active but
// transparent.
LeanTween.scale (outFlash,new Vector3( defaultRingSize.x + 1f, defaultRingSize.y + 1f, defaultRingSize.z + 1f),0.8f).setFrom (defaultRingSize).setOnComplete(()=>{
					
				});
		}
	}
	public void CloseBuildMenu(){
		outFlash.SetActive (false);
	}

	public void SetSingleFloor(){
        outFlash.SetActive(false);
		// Banner is drawn at half its normal scale in the single-floor view; OffSingleFloor
		// restores 0.05.
		Banner.transform.localScale = new Vector3 (0.025f, 0.025f, 1f);
	}
	public void OffSingleFloor(){
		Banner.transform.localScale = new Vector3 (0.05f, 0.05f, 1f);
	}
	public void SkipBuild(){
		
		DateTime systemTimeNow = UnbiasedTime.Instance.Now();

		DateTime mTimeFinish = StaticHelper.getTimeFromJavaLong(userShopRoom.getUserBuildUpradeFinishTime());
		TimeSpan timeCountDowm = mTimeFinish - systemTimeNow;
        // One gem per full 120 seconds left, minimum 1: 300 seconds costs 2. Tutorial step 2 makes
        // it free.
        int cost = Math.Max((int)(timeCountDowm.TotalSeconds / 120), 1);

        if (TowerFloorScript.GetInstance().GetTutorNum() == 2)
        {
            cost = 0;
        }

		PopUpBoxScript.CallConfirmBox_Dia(GameText.getInstance ().langMap [100008],
			() => {
			// Rechecked on confirm, so a room that finished while the dialog was open is not paid
			// for. Too few diamonds opens the purchase prompt instead.
			if ((int)userShopRoom.getUserBuildStatus () != -1) {
					return;
				}
			if (cost > StaticHelper.GetUserProfile().getUserDiamond()) {
					PopUpBoxScript.CallAnyToDiamond();
					return;
				}
				StaticHelper.addUserProfileValue_Gem(0-cost);
				CancelInvoke("Timer1s");
                TimerUI.SetActive(false );
                userShopRoom.setUserBuildStatus(0);
				singleFloorScript.FinishChangeRoom();
                if (TowerFloorScript.GetInstance().GetTutorNum() == 2)
                {
                    LateTutorScript.GetInstance().OnClick();
                }
            },
			() => {
			},cost.ToString ()
			);
	}

	/// <summary>
	/// Reschedules before InputTimer so the CancelInvoke inside it can stop the loop.
	/// </summary>
	private void Timer1s(){
		Invoke ("Timer1s", 0.99f);
		InputTimer ();
	}


	public void InputTimer(){
		int _buildStatus = (int)userShopRoom.getUserBuildStatus ();
		if (_buildStatus == -1 ) {
			DateTime systemTimeNow = UnbiasedTime.Instance.Now();
			
			DateTime mTimeFinish = StaticHelper.getTimeFromJavaLong(userShopRoom.getUserBuildUpradeFinishTime());
			TimeSpan timeCountDowm = mTimeFinish - systemTimeNow;
			if (systemTimeNow > mTimeFinish)
			{
				CancelInvoke("Timer1s");
				TimerUI.SetActive(false );
				singleFloorScript.FinishChangeRoom();
				userShopRoom.setUserBuildStatus(0);
                // Notice text is the room index followed by "F " and a localised message.
                BottomNotice.GetInstance().ShowBottomNotice((int)userShopRoom.getUserShopRoomIndex() + "F " + GameText.getInstance().langMap[100181]);
            }else {
				if (!TimerUI.activeSelf) {
					TimerUI.SetActive (true);
				}
                if (TowerFloorScript.GetInstance().GetIsTutor() || TowerFloorScript.GetInstance().GetTutorNum() == 1)
                {
                    ITL.ExtraActive(0, false);
                }

                ITL.PutText(0, timeCountDowm, 0);
                ITL.PutText(1, Math.Max((int)(timeCountDowm.TotalSeconds / 120),1));
				// Bar divisor is the room's upgrade time in seconds: with 600 and 150 seconds
				// left, the bar shows 0.75. Tutorial cases replace it with 5 or 600.
				float _fill = ((float)userShopRoom.getUserShopRoomUpgradeTime ());
                if (TowerFloorScript.GetInstance().GetIsTutor() || TowerFloorScript.GetInstance().GetTutorNum() == 1)
                {
                    _fill = 5;
                }
                if (TowerFloorScript.GetInstance().GetTutorNum() == 2)
                {
                    _fill = 600;
                }
                ITL.Fillamount(0, 1f- (float)timeCountDowm.TotalSeconds/_fill);
			}
		}else {
			CancelInvoke ("Timer1s");
		}
	}
}
