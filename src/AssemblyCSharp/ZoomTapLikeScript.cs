/*
 * Shows and hides a popup with a room's visitor like level. Awake stores the most recently awoken
 * component as the static instance returned by GetInstance. OnTapShowLikeInfo activates and fills
 * the panels and fades them in. OnLeave fades them out and deactivates them when the fade ends.
 */
using UnityEngine;
using UnityEngine.UI;
using DataObject;
using System;

namespace AssemblyCSharp
{
	public class ZoomTapLikeScript : MonoBehaviour
	{

		public Text likePercent;
		public Image barImage;

		public Image favouriteTrend;
		public Image likeIcon;

		public CanvasGroup contentGroup;
		public CanvasGroup mainBox;

		public SpriteChooser likeIconList;

		public RectTransform naItem;
		public RectTransform scaler;

		#region MonoBehaviour
		static ZoomTapLikeScript instance;
		void Awake()
		{
			instance = this;
		}
		public static ZoomTapLikeScript GetInstance()
		{
			return instance;
		} 
		#endregion


		public void OnTapShowLikeInfo(UserShopRoom room)
		{
			// A null room or one with no employees leaves the popup untouched.
			if (room == null)
				return;

			if (room.getUserShopRoomEmployeeMap().Count <= 0)
				return;

			mainBox.gameObject.SetActive (true);
			contentGroup.gameObject.SetActive(true);

			// Running tweens are cancelled first so that a pending fade-out's completion cannot
			// deactivate the panels that are about to be shown.
			LeanTween.cancel(mainBox.gameObject);
			LeanTween.cancel (scaler.gameObject);
			LeanTween.cancel(contentGroup.gameObject);

			LeanTween.scale (scaler, Vector3.one, .3f).setFrom (new Vector3 (1.2f, 1.2f, 1.2f));

			// The bar's x scale is the charisma of the employee stored under key 1 divided by 10,
			// capped at 1. For example, charisma 7 gives 0.7 and charisma 15 gives 1.
			barImage.transform.localScale = new Vector3 ((float)Math.Min(1, (double)room.getUserShopRoomEmployeeMap() [1].getEmployeeAbilityCharisma () / 10), 1, 1);
			likePercent.text = room.getUserShopRoomVisitorLike () + "%";


			// Four icons are chosen by like thresholds: 80 and up gives item 3, 50 to 79 gives
			// item 2, 20 to 49 gives item 1, and anything lower gives item 0. For example, 65
			// picks item 2.
			if (room.getUserShopRoomVisitorLike () >= 80)
				likeIcon.sprite = likeIconList.item [3];
			else if (room.getUserShopRoomVisitorLike () >= 50)
				likeIcon.sprite = likeIconList.item [2];
			else if (room.getUserShopRoomVisitorLike () >= 20)
				likeIcon.sprite = likeIconList.item [1];
			else
				likeIcon.sprite = likeIconList.item [0];


			// A trend item of 0 shows the N/A marker. Other values up to 5 load that item's sprite
			// for this room. Larger values leave both objects as they were.
			if (room.getUserShopRoomTrendItem () == 0) {
				favouriteTrend.gameObject.SetActive (false);
				naItem.gameObject.SetActive (true);
			} else if (room.getUserShopRoomTrendItem () <= 5) {
				favouriteTrend.gameObject.SetActive (true);
				favouriteTrend.sprite = ShopItemUtils.LoadItemSprites ((int)room.getUserShopRoomID (), (int)room.getUserShopRoomTrendItem ());
				naItem.gameObject.SetActive (false);
			}


			LeanTween.alphaCanvas (mainBox, 1, .3f).setFrom (0).setEase (LeanTweenType.easeOutCirc);
			LeanTween.alphaCanvas(contentGroup, 1, .3f).setFrom(0).setEase(LeanTweenType.easeOutCirc);


		}

		public void OnLeave()
		{

			LeanTween.cancel (contentGroup.gameObject);
			LeanTween.cancel (mainBox.gameObject);
			LeanTween.alphaCanvas(contentGroup, 0, .3f).setEase(LeanTweenType.easeOutCirc);
			// The panels are deactivated only in the completion callback, after the fade has
			// finished.
			LeanTween.alphaCanvas (mainBox, 0, .3f).setOnComplete (() => {
				mainBox.gameObject.SetActive (false);
				contentGroup.gameObject.SetActive (false);
			}).setEase (LeanTweenType.easeOutCirc);
		}

	}
}
