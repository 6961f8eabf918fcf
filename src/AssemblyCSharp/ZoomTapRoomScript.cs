/*
 * Shows and hides a popup with a room's name and unit profit. It uses a static instance set in
 * Awake. OnTapShowInfo activates the panels, fills them and fades them in. OnLeave fades them out
 * and deactivates them when the fade ends.
 */
using UnityEngine;
using UnityEngine.UI;
using DataObject;

namespace AssemblyCSharp
{
	public class ZoomTapRoomScript : MonoBehaviour
	{

		public Text profitValue;
		public Text roomName;

		public CanvasGroup contentGroup;
		public CanvasGroup mainBox;

		public RectTransform scaler;

		#region MonoBehaviour
		static ZoomTapRoomScript instance;
		void Awake()
		{
			instance = this;
		}
		public static ZoomTapRoomScript GetInstance()
		{
			return instance;
		} 
		#endregion


		/// <summary>
		/// The room is used without a null check, so callers must pass a non-null room.
		/// </summary>
		public void OnTapShowInfo(UserShopRoom room)
		{

			mainBox.gameObject.SetActive (true);
			contentGroup.gameObject.SetActive(true);

			// Cancelling running tweens first stops an unfinished fade-out's callback from hiding
			// the panels that are being shown.
			LeanTween.cancel (mainBox.gameObject);
			LeanTween.cancel (scaler.gameObject);
			LeanTween.cancel (contentGroup.gameObject);

			LeanTween.scale (scaler, Vector3.one, .3f).setFrom (new Vector3 (0.8f, 0.8f, 0.8f));

			roomName.text = GameText.getInstance().GetRoomName((int)room.getUserShopRoomID());
			// The unit profit is shown with a percent sign appended.
			profitValue.text = room.getUserShopRoomUnitProfit () + "%";


			LeanTween.alphaCanvas (mainBox, 1, .3f).setFrom (0).setEase (LeanTweenType.easeOutCirc);
			LeanTween.alphaCanvas(contentGroup, 1, .3f).setFrom(0).setEase(LeanTweenType.easeOutCirc);


		}

		public void OnLeave()
		{

			LeanTween.cancel (contentGroup.gameObject);
			LeanTween.cancel (mainBox.gameObject);
			LeanTween.alphaCanvas(contentGroup, 0, .3f).setEase(LeanTweenType.easeOutCirc);
			// Deactivation happens in the completion callback, after the fade has finished.
			LeanTween.alphaCanvas (mainBox, 0, .3f).setOnComplete (() => {
				mainBox.gameObject.SetActive (false);
				contentGroup.gameObject.SetActive (false);
			}).setEase (LeanTweenType.easeOutCirc);
		}

	}
}
