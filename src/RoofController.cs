/*
 * Drives the roof section of a building. When a roof floor is assigned, it reads three user
 * settings to pick which CEO room layout is shown, where the roof floor sits, which props appear
 * and which upgrade the upgrade button offers. Button handlers then open popups or press the
 * parent floor, and LeanTween helpers fade the roof, room and construction-machine highlights in
 * and out. AssignRoofFloor must run before OpenCEORoom, because it stores the parent floor that
 * call presses. The CEORoomId it sets decides which room highlight pair the flash methods use.
 */
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.UI;

public class RoofController : MonoBehaviour
{
	/// <summary>
	/// Set by whichever instance last ran Awake; GetInstance returns null until one has.
	/// </summary>
	private static RoofController Instance;

	public GameObject ceoRoomShadow;
	public GameObject ceoButton;
	public GameObject helicopter,wallfall,roofPart,CEORoomPart,CEORoomPart2;
	public GameObject roofFlash,roomFlashL,roomFlashR,roomFlash2L,roomFlash2R;

	public GameObject roofFlash1,roofFlash2,roofFlash3,roofFlash4;

	public GameObject constructionBlock_1,constructionBlock_2,constructionMachine;
	 
	private SpriteRenderer constructionMachineSprite;
	public Button CEORoom_btn;

	/// <summary>
	/// Objects shown only for layout 1 and layout 2 respectively; AssignRoofFloor shows at most one
	/// group and hides the rest.
	/// </summary>
	public GameObject[] CEORoom,CEORoom2;

	public Text AddFloorLabel;
	
	public static RoofController GetInstance()
	{
		return Instance;
	}

	void Awake()
	{
		Instance = this;
		UpgradeBox = null;
		// Cached because the construction flash tweens read and write this renderer's material on
		// every step.
		constructionMachineSprite = constructionMachine.GetComponent<SpriteRenderer>();

	}

	public void OpenCEORoom()
	{
		CloseRoomFlash();
		// Needs AssignRoofFloor to have stored parentFloor first, and OnDestroy clears it again.
		parentFloor.Press(1);
	}
	public void PrepareForSingleFloor()
	{
		ceoButton.SetActive(false);
	}

	public void ExitSingleFloorMode()
	{
		ceoButton.SetActive(true);
	}
	
	public void AssignRoofFloor(RoofFloorScript roofFloor,SingleFloorScript parent)
	{
		parentFloor = parent;
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();

		// The value of setting 1701 chooses the layout. 2 places the roof at y 10.3 with the
		// second room set, and 1 places it at y 6.3 with the first set. Any other value drops the
		// roof to y -0.53 and hides both sets and the room button.
		if ((double) userProfile.getUserSettingMap()[1701].getItemValue() == 2)
		{
			roofFloor.transform.localPosition = new Vector3(0,10.3f,0);

			CEORoomPart.SetActive(false);
			CEORoomPart2.SetActive(true);
			foreach (GameObject item in CEORoom)
			{
				item.gameObject.SetActive(false);
			}
			foreach (GameObject item in CEORoom2)
			{
				item.gameObject.SetActive(true);
			}
			CEORoomId = 2;
		}
		else if ((double) userProfile.getUserSettingMap()[1701].getItemValue() == 1)
		{
			CEORoomPart.SetActive(true);
			CEORoomPart2.SetActive(false);
			roofFloor.transform.localPosition = new Vector3(0,6.3f,0);
			foreach (GameObject item in CEORoom)
			{
				item.gameObject.SetActive(true);
			}
			foreach (GameObject item in CEORoom2)
			{
				item.gameObject.SetActive(false);
			}
			CEORoomId = 1;
		}
		else
		{
			roofFloor.transform.localPosition = new Vector3(0,-0.53f,0);

			CEORoom_btn.gameObject.SetActive(false);
            CEORoomPart2.SetActive(false);
			foreach (GameObject item in CEORoom)
			{
				item.gameObject.SetActive(false);
			}
			foreach (GameObject item in CEORoom2)
			{
				item.gameObject.SetActive(false);
			}
			CEORoomId = 0;
		}
		
		helicopter.SetActive(false);
		constructionBlock_1.SetActive(true);
		wallfall.SetActive(false);
		constructionBlock_2.SetActive(true);
		
		// willUpgradeItem is one plus the number of settings in the chain 1701, 1702, 1703 that
		// are above zero. Each setting is checked only when the one before it is positive, so 1701
		// = 1 and 1702 = 0 gives 2.
		willUpgradeItem = 1;

		if ((double) userProfile.getUserSettingMap()[1701].getItemValue() > 0)
		{
			willUpgradeItem = 2;
			if ((double) userProfile.getUserSettingMap()[1702].getItemValue() > 0)
			{
				// Once 1702 is positive, the helicopter replaces the first construction block.
				helicopter.SetActive(true);
				constructionBlock_1.SetActive(false);
				
				willUpgradeItem = 3;
				
				if ((double) userProfile.getUserSettingMap()[1703].getItemValue() > 0)
				{
					willUpgradeItem = 4;
				}
			}
		}

		AddFloorLabel.text = FormatUtils.FormatDPS((int)FormulaUtils.CalculateAddFloorData());
	}

	public void OnClickAddFloor()
	{
		SmallUIScript.GetInstance().PressEngine();
		SoundFXManager.GetInstance().PlayPopUpCute();
	}

	public void PressToUpgrade()
	{
		StaticHelper.ShowMainUnlockPopUp(willUpgradeItem,1);
	}
 
	public void OnPressConstruction()
	{
        // Tweens the shader's _FlashAmount from its current value to 0.3 over 0.2 seconds, so a
        // press during a fade continues from where it is instead of jumping.
        LeanTween.value(constructionMachine, FadeImage, constructionMachineSprite.material.GetFloat("_FlashAmount"), 0.3f, 0.2f);
	}
	
	public void UnClickConstruction()
	{
        LeanTween.value(constructionMachine, FadeImage, constructionMachineSprite.material.GetFloat("_FlashAmount"), 0, 0.2f);
    }

    public void ClickConstruction()
    {
        UnClickConstruction();
    }

	void FadeImage(float fadeValue)
	{
		constructionMachineSprite.material.SetFloat("_FlashAmount", fadeValue);
    }

	public void OpenRoofFlash()
	{
		FlashAction(roofFlash1);
		FlashAction(roofFlash2);
		FlashAction(roofFlash3);
		FlashAction(roofFlash4);
	}

	public void CloseRoofFlash()
	{
		UnFlashAction(roofFlash1);
		UnFlashAction(roofFlash2);
		UnFlashAction(roofFlash3);
		UnFlashAction(roofFlash4);
	}

	void FlashAction(GameObject target)
	{
		target.SetActive(true);
		// Cancelling first stops a running fade-out, so its completion callback cannot hide the
		// object after it has been shown again.
		LeanTween.cancel(target);
		LeanTween.alpha(target, 1f, 0.2f);
	}

	void UnFlashAction(GameObject target)
	{
		LeanTween.cancel(target);
		LeanTween.alpha(target, 0f, 0.2f).setOnComplete(() => 
		{
			target.SetActive(false);
		});
	}

	public void OpenRoomFlash()
	{
		// Layouts 0 and 1 use the first highlight pair and layout 2 the second; the highlight
		// stops at 0.4 alpha, not full.
		if (CEORoomId < 2) {
			roomFlashL.SetActive (true);
			roomFlashR.SetActive (true);
			LeanTween.cancel (roomFlashR);
			LeanTween.alpha (roomFlashR, 0.4f, 0.2f);
			LeanTween.cancel (roomFlashL);
			LeanTween.alpha (roomFlashL, 0.4f, 0.2f);
		} else {

			roomFlash2L.SetActive (true);
			roomFlash2R.SetActive (true);
			LeanTween.cancel (roomFlash2R);
			LeanTween.alpha (roomFlash2R, 0.4f, 0.2f);
			LeanTween.cancel (roomFlash2L);
			LeanTween.alpha (roomFlash2L, 0.4f, 0.2f);
		}
	}
	
	public void CloseRoomFlash()
	{
		// Picks its pair the same way as OpenRoomFlash, so closing hides the pair that was opened
		// only if CEORoomId has not changed in between.
		if (CEORoomId < 2) {
			LeanTween.cancel (roomFlashR);
			LeanTween.alpha (roomFlashR, 0f, 0.2f).setOnComplete (() => {
				roomFlashR.SetActive(false);
			});
			LeanTween.cancel (roomFlashL);
			LeanTween.alpha (roomFlashL, 0f, 0.2f).setOnComplete (() => {
				roomFlashL.SetActive(false);
			});
		} else {
			LeanTween.cancel (roomFlash2R);
			LeanTween.alpha (roomFlash2R, 0f, 0.2f).setOnComplete (() => {
				roomFlash2R.SetActive(false);
			});
			LeanTween.cancel (roomFlash2L);
			LeanTween.alpha (roomFlash2L, 0f, 0.2f).setOnComplete (() => {
				roomFlash2L.SetActive(false);
			});
		}
	}

	private void OnDestroy()
	{
        // Drops the reference so the parent floor is no longer held once this object is destroyed.
        parentFloor = null;
	}
	
	private int willUpgradeItem;
	private GameObject UpgradeBox;
	private int CEORoomId;
	private SingleFloorScript parentFloor;
}
