/*
 * Gift box purchase popup. Setup labels four buttons and keeps the opener. PressBuy adds boxes to
 * user setting 4601 and refreshes the opener's count. Exit then tells the opener to close and
 * kills the popup.
 */
using UnityEngine;

public class PopBuyGiftBoxScript : MonoBehaviour {

	public RectTransform Movable;
	public ImageTextLinker2D ITL;
	private GiftBoxOpenScript giftBoxOpenScript;


	public PopBuyGiftBoxScript(){
	}

	/// <summary>
	/// Setup must come before PressBuy or Exit, which both use the stored opener.
	/// </summary>
	public void Setup(GiftBoxOpenScript _giftBoxOpenScript){

		ITL.PutText(0, "x 1");
		ITL.PutText(1, "x 5");
		ITL.PutText(2, "x 10");
		ITL.PutText(3, "x 20");

		giftBoxOpenScript = _giftBoxOpenScript;
	}

	public void Opening(){
		Movable.anchoredPosition = new Vector2(0f, 2000f);

		LeanTween.moveY(Movable, 0f, 0.4f).setEase(LeanTweenType.easeOutCubic);
	}

	public void Closing(){

		LeanTween.moveY(Movable, 2000f, 0.4f).setEase(LeanTweenType.easeInCubic).setOnComplete(
			()=>{
				Destroy(gameObject);
			}

		);
	}

	public void Exit(){
		giftBoxOpenScript.CloseBuyBox();
		PopUpBoxScript.KillPopBuyGiftBox();
	}


	public void PressBuy(int id){

		// Button ids 1 to 4 add 1, 5, 10 or 20 boxes. Any other id adds nothing but still
		// refreshes and exits.
		if (id == 1) {
			StaticHelper.addUserSettingMapValue(4601, 1);
			
		}else if (id == 2) {
			
			StaticHelper.addUserSettingMapValue(4601, 5);
			
		}else if (id == 3) {
			
			StaticHelper.addUserSettingMapValue(4601, 10);
			
		}else if (id == 4) {
			
			StaticHelper.addUserSettingMapValue(4601, 20);			
		}
		giftBoxOpenScript.RefreshBoxAmount();
		Exit ();
	}

}
