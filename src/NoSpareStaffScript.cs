/*
 * A slide-in dialog that names a staff member and offers to leave the current screen. Opening
 * drops Movable from y 2000 to 0 over 0.4 s and, only once that tween ends, types text 100223 and
 * plays the speech sound. Closing slides the panel back up and destroys it when done. Setup shows
 * the speaker read from user setting 4501, and Confirm closes the dialog and other open views
 * before opening HR.
 */
using UnityEngine;

public class NoSpareStaffScript : MonoBehaviour
{
	public RectTransform Movable;
	public UnityEngine.UI.Text SpeakerName;
	public SpriteChooser Speaker;
	public SpeechTyper speech;

	// Use this for initialization
	public void Setup ()
	{
		this.ChangeSpeaker();
	}

	public void Opening ()
	{
		Movable.anchoredPosition = new Vector2(0, 2000);
		this.GetComponent<Canvas>().worldCamera = BigUIScript.GetInstance().UICamera;
		this.GetComponent<Canvas>().overrideSorting = true;
		// Typing waits for the completion callback so the text starts only after the panel has
		// settled in place.
		LeanTween.moveY( Movable,  0f,  0.4f).setEase( LeanTweenType.easeOutCubic).setOnComplete(() => 
		                                                                          {
			speech.TypeSpeech(100223, 0.3f);
			SoundFXManager.GetInstance().PlaySpeechDialog();
		});
	}

	public void Closing ()
	{
		LeanTween.moveY( Movable,  2000f,  0.4f).setEase( LeanTweenType.easeOutCubic).setOnComplete(() => 
		                                                                           {
			GameObject.Destroy(gameObject);
		});
		
		// The exit sound plays at once, not when the slide finishes.
		SoundFXManager.GetInstance().PlayPopExit();
	}

	public void Exit ()
	{
		SwapStaffPageManager.GetInstance().KillNoSpareStaff();
	}

    public void ChangeSpeaker()
    {
		// The setting is cast through double before int and holds a zero-based index, while names
		// and the employee map use index + 1, so index 0 reads employee 1.
		int empId = (int)(double)StaticHelper.GetUserProfile().getUserSettingMap()[4501].getItemValue();
		
		SpeakerName.text = GameText.getInstance().GetEmployeeName(empId + 1);
		DataObject.UserEmployee userEmployee = StaticHelper.GetUserProfile().getUserEmployeeMap()[empId + 1];
		
		//change sprite
		if((int)userEmployee.getEmployeeRarity() > 1)
		{	//legend/UR stand
			Speaker.ChangeSpriteWithSize_2D(SpriteChooserHelper.GetInstance().characterStandSC.item[empId]);
		}
		else
		{	//Normal and SR stand						
			Speaker.ChangeSpriteWithSize_2D(SpriteChooserHelper.GetInstance().minionStandSC.item[userEmployee.getEmployeeCommonFaceId () - 1]);
		}
        
        //Change default staff: dome - > girl
		if(Application.platform == RuntimePlatform.IPhonePlayer || GameStartUpManager.GetInstance().isIOSCharMode)
		{
            if (empId == 0)
            {
				Speaker.ChangeSpriteWithSize_2D(SpriteChooserHelper.GetInstance().minionStandSC.item[13]);
            }

		}
    }

	public void Confirm ()
	{
		this.Exit();
		
		SwapStaffPageManager.GetInstance().MoveOut();
		
		if(TowerFloorScript.GetInstance().GetIsSingleFloor())
		{
			ZoomUIScript.GetInstance().GoOut();
		}
		PopUpBoxScript.KillBuildMapHouse();
		if(TrippingManager.GetInstance() != null)
		{
			TrippingManager.GetInstance().Exit();
		}
		PopUpBoxScript.KillMapHouseInfo();
		// OpenHR runs 0.3 s after the other views are told to close, not immediately.
		LeanTween.delayedCall(0.3f, delegate() {
			SmallUIScript.GetInstance().OpenHR();
		});
	}
}
