/*
 * Shows the room level-up popup: PlayLevelUp slides a panel in from the left over a fading dark
 * backdrop, then reveals the title, counts the room's unit profit up from zero and may show a
 * new-product or income image; OnTouchFinish slides the panel out to the right and hands control
 * back to the floor view. Both calls share currentDicId and hasUnlockNewProduct, so PlayLevelUp
 * must run before OnTouchFinish. While the popup is up, the conveyor page is exited and the zoom
 * UI's lower button is hidden; closing shows the button again and either resumes the conveyor or,
 * when GetTutorNum returns 3, advances the tutorial instead.
 */
using UnityEngine;
using UnityEngine.UI;
using DataObject;

namespace AssemblyCSharp
{
	public class RoomUpgradeInfo : MonoBehaviour
	{

		public GameObject moveable;
		public RectTransform darkBG;
		public RectTransform background;
		public Text roomName;
		public Text title;
		public Text newlevel;
		public SelfTextCountingLabel effect;
		public Image newProduct;
		public RectTransform newProductPart;
		public RectTransform incomeRect;
		public RectTransform newProductText;
		private int currentDicId;
		private bool hasUnlockNewProduct;
		/// <summary>
		/// Set by Awake, so GetInstance returns null until an instance has woken, and the last
		/// instance to wake replaces any earlier one.
		/// </summary>
		private static RoomUpgradeInfo instance;

		public static RoomUpgradeInfo GetInstance ()
		{
			return instance;
		}
	
		void Awake ()
		{
			instance = this;
		}

		/// <summary>
		/// dictId is kept for OnTouchFinish, which looks up floor dictId + 1; newItem may be null,
		/// in which case no product part is shown.
		/// </summary>
		public void PlayLevelUp (bool _hasUnlockNewProduct, int dictId, UserShopRoom room, Sprite newItem)
		{
			currentDicId = dictId;
			hasUnlockNewProduct = _hasUnlockNewProduct;

			roomName.text = GameText.getInstance ().GetRoomName ((int)room.getUserShopRoomID ());
			// Placing the panel 2000 units to the left, off screen, lets the move to zero below
			// slide it into view.
			moveable.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (-2000f, 0, 0);
			moveable.SetActive (true);
			darkBG.gameObject.SetActive (true);
			newProductPart.gameObject.SetActive (false);

			LeanTween.alpha (darkBG, 0.6f, 0.5f).setFrom (0f);
			effect.gameObject.SetActive (false);
			effect.preFix = GameText.getInstance ().langMap [81003];
			newlevel.text = ("Lv." + room.getUserShopRoomLevel ());
			// Title, profit counter and product image are only revealed in this callback, after
			// the 0.6 second slide has finished.
			LeanTween.move (moveable.GetComponent<RectTransform> (), Vector3.zero, 0.6f).setOnComplete (() => {//to the complete position
				LeanTween.alphaText (title.rectTransform, 1, 0.6f);
				LeanTween.scale (title.rectTransform, Vector3.one, 0.5f).setFrom (new Vector3 (2, 2, 2));
				//start showing new effect
				effect.gameObject.SetActive (true);
				effect.AssignValueFromZero (room.getUserShopRoomUnitProfit ());

				if (newItem != null) {
					newProductPart.gameObject.SetActive (true);
					newProduct.sprite = newItem;
					LeanTween.scale (newProductPart, Vector3.one, 1f).setEase (LeanTweenType.punch);
					// When no product is unlocked, the punched part shows the income rect and
					// hides the product image and its text; otherwise the reverse.
					if (!hasUnlockNewProduct) {
						incomeRect.gameObject.SetActive (true);
						newProductText.gameObject.SetActive (false);
						newProduct.gameObject.SetActive (false);
					} else {
						incomeRect.gameObject.SetActive (false);
						newProductText.gameObject.SetActive (true);
						newProduct.gameObject.SetActive (true);
					}
				}
			});
			SoundFXManager.GetInstance ().PlayRoomLevelUp ();
			ConveyorManager.GetInstance ().ExitPage ();
			ZoomUIScript.GetInstance ().LowerButton.gameObject.SetActive (false);
		}

		public void OnTouchFinish ()
		{
			LeanTween.move (moveable.GetComponent<RectTransform> (), new Vector3 (2000f, 0, 0), 0.6f).setOnComplete (() => {
				moveable.SetActive (false);
				darkBG.gameObject.SetActive (false);
				FloorController _fc = null;
				// A null floor skips the banner check and the zoom setup, but the lower button
				// below is still shown again.
				SingleFloorScript _sfs = TowerFloorScript.GetInstance ().GetTargetFloor (currentDicId + 1);
				if (_sfs != null) {
					_fc = _sfs.GetFloorController ();
					_fc.CheckBannerActive ();
					ZoomUIScript.GetInstance ().Setup_lite (currentDicId, _fc);
				}
				ZoomUIScript.GetInstance ().LowerButton.gameObject.SetActive (true);
				// With tutorial step 3 the conveyor stays paused and the tutorial is advanced
				// instead.
				if (TowerFloorScript.GetInstance ().GetTutorNum () != 3) {
					ConveyorManager.GetInstance ().ResumePage ();
				}
				if (TowerFloorScript.GetInstance ().GetTutorNum () == 3) {
					LateTutorScript.GetInstance ().OnClick ();
				}
			});
			// This 0.5 second fade runs alongside the 0.6 second slide, so the backdrop is already
			// clear when the callback deactivates it.
			LeanTween.alpha (darkBG, 0f, 0.5f);
			SoundFXManager.GetInstance ().PlayPopExit ();
		}
	}
}
