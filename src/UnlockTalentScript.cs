/*
 * Unlock-talent popup showing a character's name, the player's level, two text lines and a
 * portrait sprite. Setup and Setup_OpenBox differ only in their text keys: 100099 and 100100
 * versus 100101 and 100102. Opening and Opening_OpenBox differ only in camera, with the second
 * using the particle UI camera. Both openings recenter the root and slide the panel down from y
 * 2000.
 */
using UnityEngine;
using AssemblyCSharp;

public class UnlockTalentScript : MonoBehaviour {

	public RectTransform Movable;
	public ImageTextLinker2D ITL;

	public UnlockTalentScript (){
	}

	public void Setup(int charId){
		DataObject.UserProfile profile = StaticHelper.GetUserProfile ();
		ITL.PutText(0, GameText.getInstance().GetEmployeeName(charId));
		ITL.PutText (1, (int)profile.getUserLv());
		ITL.PutText (2, GameText.getInstance().langMap[100099]);
		ITL.PutText (3, GameText.getInstance ().langMap [100100]);

		// The sprite index is charId - 1, so character 1 uses sprite 0.
		ITL.ChangeSprite (0, charId - 1);
	}

	public void Setup_OpenBox(int charId){
		DataObject.UserProfile profile = StaticHelper.GetUserProfile ();
		ITL.PutText(0, GameText.getInstance().GetEmployeeName(charId));
		ITL.PutText (1, (int)profile.getUserLv());
		ITL.PutText (2, GameText.getInstance().langMap[100101]);
		ITL.PutText (3, GameText.getInstance ().langMap [100102]);

		ITL.ChangeSprite (0, charId - 1);
	}

	public void Opening(){
		GetComponent<Canvas>().worldCamera = BigUIScript.GetInstance ().UICamera;
		GetComponent<Canvas>().overrideSorting = true;
		gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);
		Movable.anchoredPosition3D = new Vector3(0f, 2000f, 0f);
		LeanTween.moveY(Movable, 0f, 0.4f).setEase(LeanTweenType.easeOutCubic);
	}

	public void Opening_OpenBox(){
		GetComponent<Canvas>().worldCamera = BigUIScript.GetInstance ().UICamera_OnParticle;
		GetComponent<Canvas>().overrideSorting = true;
		gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);
		Movable.anchoredPosition3D = new Vector3(0f, 2000f, 0f);
		LeanTween.moveY(Movable, 0f, 0.4f).setEase(LeanTweenType.easeOutCubic);
	}

	/// <summary>
	/// Closing eases the panel upward and then destroys the object. Exit instead hands removal to
	/// PopUpBoxScript.
	/// </summary>
	public void Closing(){
		LeanTween.moveY(Movable, 2000f, 0.4f).setEase(LeanTweenType.easeInCubic).setOnComplete(
			()=>{
				Destroy(gameObject);
			}
		);
	}

	public void Exit(){
		PopUpBoxScript.KillUnlockTalentBox ();
	}
}
