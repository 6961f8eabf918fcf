/*
 * Drives the conveyor belt of a shop floor, where up to five boxes move between a queue of empty
 * boxes (linkedChain), a queue of boxes holding an item (waitingQueue), and one selling slot at
 * the right of the belt. SetupPage rebuilds that state from the floor's room and its slot-1
 * employee. OnDragItem fills the next empty box and either starts it selling or queues it.
 * CheckIfHasNextSale recycles the finished box to the back and pulls the next waiting box into the
 * selling slot. UpdateSalesData advances the progress bar and can trigger that swap, and gem
 * purchases either finish the current sale at once or add one more belt slot.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	public class ConveyorManager : MonoBehaviour
	{
		/// <summary>
		/// Boxes that are active, not selling and hold no item, in the order they will be filled;
		/// OnDragItem takes from the front and CheckIfHasNextSale appends a finished box at the
		/// back.
		/// </summary>
		public Queue<ConveyorBox> linkedChain = new Queue<ConveyorBox> ();

		/// <summary>
		/// Boxes holding an item and waiting for the selling slot; CheckIfHasNextSale dequeues the
		/// front one when the employee still has stock.
		/// </summary>
		public Queue<ConveyorBox> waitingQueue = new Queue<ConveyorBox> ();

		public RectTransform movable;

		public Image conveyorBelt;

		public SpriteChooser spc;

		/// <summary>
		/// Five box slots are expected, since SetupPage resets indexes 0 to 4; only the first
		/// totalNumberOfBox of them are active.
		/// </summary>
		public ConveyorBox[] boxes;

		public Sprite testSprite;

		public Sprite testSource;

		public Text sellingTitle;

		public RectTransform finishNowButton;

		public Text sellGemText;

		public ParticleSystem spendGemParticle;

		public Button clickPanelButton;

		public Button superCancelButton;

		public Text progressText;

		public Image imageBar;

		public RectTransform orderNowIndicator;

		public ParticleSystem[] skillPE;

		public RectTransform criticalLabel;

		public ParticleSystem criticalPE;

		public Image middleCoreDoor;

		public RectTransform plusBoxIcon;

		public RectTransform GemButton;

		public Text priceOfGem;

		/// <summary>
		/// One-based floor number: SetupPage stores the page index plus one, matching the keys of
		/// the profile's room map.
		/// </summary>
		private ObscuredInt floorNum = 0;

		/// <summary>
		/// Stock item id of the current sale, read in OnSale and used by OnClickFinishByGem to
		/// price the instant finish.
		/// </summary>
		private ObscuredInt itemId = 0;

		/// <summary>
		/// Count of active belt slots, including the selling slot; loaded from the room's max queue
		/// cap and raised by PlusButtonPress, up to five.
		/// </summary>
		private ObscuredInt totalNumberOfBox = 2;

		/// <summary>
		/// Box standing at the selling position Right_Sell_X, or null when nothing is being sold.
		/// </summary>
		private ConveyorBox onSaleBox;

		private UserEmployee userEmployee;

		private UserShopRoom currentRoom;

		/// <summary>
		/// Skill effects, summed from the employee's combos each time OnSale runs.
		/// </summary>
		private double sellProfit_EmployeeSkill;

		private double sellSpeed_EmployeeSkill;

		private double sellQty_EmployeeSkill;

		private bool isFlashing;

		private int currentPtr;

		/// <summary>
		/// Counts the boxes that hold content while SetupPage rebuilds the belt.
		/// </summary>
		private int currentsalesPtr;

		/// <summary>
		/// Set once the belt has been shown, so ResumePage only slides it back in if it was visible
		/// before ExitPage.
		/// </summary>
		private bool wasShowing;

		/// <summary>
		/// Door heights and the mask fill when open; OpenDoorAndClose animates between the same
		/// values.
		/// </summary>
		private const float OpenDoor_Y = 35.6f;

		private const float CloseDoor_Y = 5.6f;

		private const float Door_MaskOpen = 0.505f;

		/// <summary>
		/// Boxes sit on one row at y -462. Belt slots run leftward from X_FirstBox in steps of
		/// X_MinDistance (305, 55, -195, -445, -695 for five slots), while the selling slot is at x
		/// 690.
		/// </summary>
		private float AllBox_Y = -462f;

		private float Right_Sell_X = 690f;

		private float X_FirstBox = 305f;

		private float X_MinDistance = 250f;

		private float X_LeftDistance = 250f;

		/// <summary>
		/// Horizontal rest position of the belt: -48 on pad-like screens, otherwise 0.
		/// </summary>
		private float defaultX;

		private static ConveyorManager instance;

		public static ConveyorManager GetInstance ()
		{
			return ConveyorManager.instance;
		}

		private void Awake ()
		{
			// Registers the singleton and keeps the belt hidden until SetupPage or ShowUpAndClean
			// shows it.
			ConveyorManager.instance = this;
			movable.gameObject.SetActive (false);
		}

		public void ExitPage ()
		{
			// Parks the belt below the screen at y -500, the start point ResumePage slides from.
			movable.anchoredPosition3D = new Vector3 (defaultX, -500f, 0f);
			movable.gameObject.SetActive (false);
		}

		public void ResumePage ()
		{
			if (wasShowing) {
				movable.gameObject.SetActive (true);
				if (CheckIfItisAPad ()) {
					defaultX = -48f;
				} else {
					defaultX = 0f;
				}
				movable.anchoredPosition3D = new Vector3 (defaultX, -500f, 0f);
				// Slides back up to the rest height y -114 over half a second.
				LeanTween.move (movable, new Vector3 (defaultX, -114f, 0f), 0.5f);
			}
		}

		public static bool CheckIfItisAPad ()
		{
			// Width over height: 4:3 gives about 1.33 and counts as a pad, while 16:9 gives about
			// 1.78 and does not.
			float num = (float)Screen.width / (float)Screen.height;
			return num <= 1.4f;
		}

		public ObscuredInt GetCurrentFloor ()
		{
			return floorNum;
		}

		/// <summary>
		/// Only the employee in slot 1 of the room drives the belt; when there is none,
		/// CleanDataInternal receives null and does nothing.
		/// </summary>
		public void CleanData (UserShopRoom room)
		{
			UserEmployee employee = null;
			if (room.getUserShopRoomEmployeeMap ().ContainsKey (1)) {
				employee = room.getUserShopRoomEmployeeMap () [1];
			}
			CleanDataInternal (employee);
		}

		public void CleanDataInternal (UserEmployee ue)
		{
			// Renumbers the working queue only when no stock item is set and key 1 is missing, so
			// later code can index it from 1. Entries are re-keyed 1..n in enumeration order; keys
			// {2, 3} become {1, 2}.
			if (ue != null && ue.getEmployeeStockItemId () <= 0 && ue.getEmployeeWorkingQueue ().Count >= 0) {
				if (!ue.getEmployeeWorkingQueue ().ContainsKey (1)) {
					List<UserShopItem> list = new List<UserShopItem> ();
					foreach (UserShopItem current in ue.getEmployeeWorkingQueue().Values) {
						list.Add (current);
					}
					// The values were copied to a list first so they survive the clear and can be
					// re-added under new keys.
					ue.getEmployeeWorkingQueue ().Clear ();
					for (int i = 0; i < list.Count; i++) {
						ue.getEmployeeWorkingQueue ().Add (i + 1, list [i]);
					}
				}
			}
		}

		public void SetupPage (int _floorNum)
		{
			orderNowIndicator.gameObject.SetActive (false);
			currentPtr = 0;
			wasShowing = false;
			// The caller passes a zero-based floor index; the room map and floorNum use the
			// one-based number.
			floorNum = _floorNum + 1;
			onSaleBox = null;
			linkedChain.Clear ();
			waitingQueue.Clear ();
			linkedChain.TrimExcess ();
			waitingQueue.TrimExcess ();
			if (CheckIfItisAPad ()) {
				defaultX = -48f;
			} else {
				defaultX = 0f;
			}
			LeanTween.cancel (criticalLabel.gameObject);
			criticalLabel.gameObject.SetActive (false);
			currentRoom = StaticHelper.GetUserProfile ().getUserShopRoomMap () [_floorNum + 1];
			// Normalises the employee queue keys before they are read by key below.
			CleanData (currentRoom);
			totalNumberOfBox = currentRoom.getUserRoomMaxQueueCap ();
			// All five slots are reset and hidden, then the first totalNumberOfBox are shown
			// again, so slots above the room's cap stay off.
			for (int i = 0; i < 5; i++) {
				boxes [i].ResetForReuse ();
				boxes [i].gameObject.SetActive (false);
			}
			for (int i = 0; i < totalNumberOfBox; i++) {
				boxes [i].gameObject.SetActive (true);
			}
			LeanTween.cancel (middleCoreDoor.gameObject);
			// Door closed: full fill at y 5.6.
			middleCoreDoor.fillAmount = 1f;
			middleCoreDoor.rectTransform.anchoredPosition = new Vector2 (35.2f, 5.6f);
			bool flag = false;
			if (currentRoom.getUserShopRoomEmployeeMap ().ContainsKey (1)) {
				userEmployee = currentRoom.getUserShopRoomEmployeeMap () [1];
				if (userEmployee != null && userEmployee.getEmployeeID () != 0) {
					// Remaining stock means a sale is in progress: box 0 is placed at the selling
					// slot and the progress bar is filled from the employee's stock figures.
					if (userEmployee.getEmployeeStock () > 0.0) {
						flag = true;
						Sprite sprite = ShopItemUtils.LoadItemSprites (currentRoom.getUserShopRoomID (), userEmployee.getEmployeeStockItemId ());
						if (sprite != null) {
							onSaleBox = boxes [0];
							onSaleBox.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (Right_Sell_X, AllBox_Y, 0f);
							onSaleBox.UpdateSellingIcon (sprite);
							onSaleBox.SaleNow (true);
							UpdateSalesData (userEmployee.getEmployeeStock (), userEmployee.getEmployeeMaxStock (), false, false);
						}
						currentsalesPtr = 1;
					}
					// Queued items from key 1 up to totalNumberOfBox - 1 go into boxes 1 onward,
					// because slot 0 is reserved for the selling box; with 3 slots, queue keys 1
					// and 2 fill boxes 1 and 2.
					for (int j = 1; j < totalNumberOfBox; j++) {
						if (userEmployee.getEmployeeWorkingQueue ().ContainsKey (j)) {
							UserShopItem shopItem = userEmployee.getEmployeeWorkingQueue () [j];
							Sprite sprite2 = ShopItemUtils.LoadItemSprites (currentRoom.getUserShopRoomID (), shopItem.getShopItemID ());
							if (sprite2 != null) {
								boxes [j].ResetForReuse ();
								boxes [j].UpdateSellingIcon (sprite2);
							}
							currentsalesPtr++;
						}
					}
				}
				// Without a sale the order prompt is shown and the selling title hidden.
				if (!flag) {
					orderNowIndicator.gameObject.SetActive (true);
					HideSelling ();
				} else {
					ShowSelling ();
				}
				ReArrangeBox (flag);
				movable.gameObject.SetActive (true);
				movable.anchoredPosition3D = new Vector3 (defaultX, -114f, 0f);
				wasShowing = true;
			} else {
				movable.gameObject.SetActive (false);
			}
			// Selling boxes join neither queue; the rest are split by whether they hold an item,
			// in index order, which sets the fill and sale order.
			for (int k = 0; k < totalNumberOfBox; k++) {
				if (boxes [k].CheckIsHolding () && !boxes [k].IsSelling ()) {
					waitingQueue.Enqueue (boxes [k]);
				}
				if (!boxes [k].IsSelling () && !boxes [k].CheckIsHolding ()) {
					linkedChain.Enqueue (boxes [k]);
				}
			}
			for (int l = 0; l < skillPE.Length; l++) {
				skillPE [l].Stop ();
				skillPE [l].gameObject.SetActive (false);
			}
		}

		/// <summary>
		/// Places idle boxes on the belt slots by index. With a sale, box 0 is at the selling
		/// position, so box 1 takes the first slot; without one, box 0 takes 305 and box 1 takes
		/// 55. Each later box sits 250 left of the previous one, so box 2 lands at -195 in the
		/// no-sale case.
		/// </summary>
		private void ReArrangeBox (bool hasSelling)
		{
			if (hasSelling) {
				boxes [1].selfRect.anchoredPosition = new Vector2 (X_FirstBox, AllBox_Y);
			} else {
				boxes [0].selfRect.anchoredPosition = new Vector2 (X_FirstBox, AllBox_Y);
				boxes [1].selfRect.anchoredPosition = new Vector2 (X_FirstBox - X_MinDistance, AllBox_Y);
			}
			if (totalNumberOfBox > 2) {
				for (int i = 2; i < totalNumberOfBox; i++) {
					boxes [i].selfRect.anchoredPosition = new Vector2 (boxes [i - 1].selfRect.anchoredPosition.x - X_MinDistance, AllBox_Y);
				}
			}
			SetupPlusButton ();
		}

		/// <summary>
		/// Resets every box's scale and content, then rebuilds both queues from the active boxes,
		/// leaving the belt in the no-sale layout.
		/// </summary>
		private void CleanBoxes ()
		{
			linkedChain.Clear ();
			waitingQueue.Clear ();
			onSaleBox = null;
			for (int i = 0; i < boxes.Length; i++) {
				LeanTween.cancel (boxes [i].box.gameObject);
				boxes [i].box.rectTransform.localScale = Vector3.one;
				boxes [i].ResetForReuse ();
			}
			for (int i = 0; i < totalNumberOfBox; i++) {
				if (!boxes [i].IsSelling ()) {
					if (boxes [i].CheckIsHolding ()) {
						waitingQueue.Enqueue (boxes [i]);
					} else {
						linkedChain.Enqueue (boxes [i]);
					}
				}
			}
			orderNowIndicator.gameObject.SetActive (true);
			HideSelling ();
			ReArrangeBox (false);
		}

		public void ShowUpAndClean ()
		{
			CleanBoxes ();
			movable.gameObject.SetActive (true);
			LeanTween.move (movable, new Vector3 (defaultX, -114f, 0f), 0.5f);
			wasShowing = true;
		}

		public void OnDragItem (Sprite itemSprite, Sprite resourceSprite, UserShopRoom room, UserEmployee ue)
		{
			// With no empty box left, a message from the text table is shown and nothing else
			// changes.
			if (linkedChain.Count == 0) {
				StaticHelper.ShowPopUpMessage (GameText.getInstance ().langMap [80001]);
			} else {
				orderNowIndicator.gameObject.SetActive (false);
				currentRoom = room;
				userEmployee = ue;
				// The front empty box receives the dragged item, and the profile setting 1403 is
				// increased by 1.
				ConveyorBox conveyorBox = linkedChain.Dequeue ();
				StaticHelper.addUserSettingMapValue (1403, 1.0);
				conveyorBox.PutItemInto (itemSprite, resourceSprite);
				// When nothing is selling, the filled box becomes the sale box. After a 1 s pause
				// it travels to the selling slot for 1 s and then OnSale starts, while the door
				// opens and the remaining boxes close ranks at the 1 s mark.
				if (onSaleBox == null) {
					onSaleBox = conveyorBox;
					LeanTween.cancel (conveyorBox.gameObject);
					LeanTween.move (conveyorBox.GetComponent<RectTransform> (), new Vector3 (Right_Sell_X, AllBox_Y, 0f), 1f).setDelay (1f).setOnComplete (delegate {
						OnSale (ue);
					});
					OpenDoorAndClose (1f);
					LeanTween.delayedCall (1f, delegate {
						MoveBelt (true);
					});
				} else {
					waitingQueue.Enqueue (conveyorBox);
				}
				// The sale slot takes one of the room's cap, so once the employee queue holds cap
				// - 1 entries the drag panel closes after 1.4 s; otherwise the next box is
				// offered. Cap 3 with 2 queued entries closes the panel.
				if (currentRoom.getUserShopRoomEmployeeMap () [1].getEmployeeWorkingQueue ().Count >= currentRoom.getUserRoomMaxQueueCap () - 1) {
					Invoke ("OnClickSuperCancel", 1.4f);
				} else {
					Invoke ("NextBoxDrag", 1.4f);
				}
			}
		}

		/// <summary>
		/// Keeps the drag panel open by dropping a pending automatic close and showing the cancel
		/// button.
		/// </summary>
		public void CancelCloseDrag ()
		{
			if (base.IsInvoking ("OnClickSuperCancel")) {
				CancelInvoke ("OnClickSuperCancel");
			}
			superCancelButton.gameObject.SetActive (true);
		}

		/// <summary>
		/// Waiting boxes are placed first, then empty ones, each 250 further left; one waiting and
		/// two empty boxes move to 305, 55 and -195 over one second.
		/// </summary>
		private void MoveAccordingly ()
		{
			int num = 0;
			foreach (ConveyorBox current in waitingQueue) {
				LeanTween.move (current.selfRect, new Vector3 (X_FirstBox - (float)num * X_MinDistance, AllBox_Y, 0f), 1f);
				num++;
			}
			foreach (ConveyorBox current2 in linkedChain) {
				LeanTween.move (current2.selfRect, new Vector3 (X_FirstBox - (float)num * X_MinDistance, AllBox_Y, 0f), 1f);
				num++;
			}
		}

		/// <summary>
		/// After delayTime the door rises 30 units in 0.3 s while its fill drops from 1 to 0.505;
		/// on completion it waits 1 s and reverses both over 0.3 s.
		/// </summary>
		private void OpenDoorAndClose (float delayTime)
		{
			LeanTween.move (middleCoreDoor.rectTransform, new Vector3 (35.2f, 35.6f, 0f), 0.3f).setDelay (delayTime).setOnComplete (delegate {
				LeanTween.move (middleCoreDoor.rectTransform, new Vector3 (35.2f, 5.6f, 0f), 0.3f).setDelay (1f);
				LeanTween.value (middleCoreDoor.gameObject, delegate(float amount) {
					middleCoreDoor.fillAmount = amount;
				}, 0.505f, 1f, 0.3f).setDelay (1f);
			});
			LeanTween.value (middleCoreDoor.gameObject, delegate(float amount) {
				middleCoreDoor.fillAmount = amount;
			}, 1f, 0.505f, 0.3f).setDelay (delayTime);
		}

		public void HideSelling ()
		{
			sellingTitle.gameObject.SetActive (false);
			finishNowButton.gameObject.SetActive (false);
		}

		public void ShowSelling ()
		{
			sellingTitle.gameObject.SetActive (true);
			finishNowButton.gameObject.SetActive (true);
		}

		/// <summary>
		/// Slot count by room level: below 4 gives 2, levels 4 and 5 give 3, and 6 and above give
		/// 4.
		/// </summary>
		public ObscuredInt GetMaxQueueFromRoom (UserShopRoom room)
		{
			if (room.getUserShopRoomLevel () >= 4 && room.getUserShopRoomLevel () < 6) {
				return 3;
			}
			if (room.getUserShopRoomLevel () >= 6) {
				return 4;
			}
			return 2;
		}

		/// <summary>
		/// Starts the sale display: the gem price for finishing now is set for item ids 1 to 5
		/// (other ids keep the previous text), the title pops in after 0.5 s, and the progress bar
		/// is refreshed.
		/// </summary>
		public void OnSale (UserEmployee ue)
		{
			onSaleBox.SaleNow (false);
			itemId = userEmployee.getEmployeeStockItemId ();
			if (itemId == 1) {
				sellGemText.text = "2";
			} else if (itemId == 2) {
				sellGemText.text = "5";
			} else if (itemId == 3) {
				sellGemText.text = "7";
			} else if (itemId == 4) {
				sellGemText.text = "8";
			} else if (itemId == 5) {
				sellGemText.text = "10";
			}
			LeanTween.delayedCall (0.5f, delegate {
				sellingTitle.gameObject.SetActive (true);
				LeanTween.scale (sellingTitle.rectTransform, Vector3.one, 0.6f).setEase (LeanTweenType.punch);
				finishNowButton.gameObject.SetActive (true);
			});
			// This also advances the sale box by one step through OnSaleByOne.
			UpdateSalesData (ue.getEmployeeStock (), ue.getEmployeeMaxStock (), false, false);
			// Skill types 9, 7 and 8 add to quantity, speed and profit and play particle systems
			// 0, 1 and 2 respectively, so skillPE needs at least three entries.
			foreach (GameCombo current in ue.getEmployeeSkillMap().Values) {
				int num = 0;
				if (current.getGameComboType () == 9) {
					sellQty_EmployeeSkill += current.getGameComboEffect ();
					num = 0;
					float num2 = 2f;
					StaticHelper.ActiveEmployeeSkill (skillPE [num], num2, current.getGameComboSubType ());
				}
				if (current.getGameComboType () == 7) {
					sellSpeed_EmployeeSkill += current.getGameComboEffect ();
					num = 1;
					float num2 = 3f;
					StaticHelper.ActiveEmployeeSkill (skillPE [num], num2, current.getGameComboSubType ());
				}
				if (current.getGameComboType () == 8) {
					sellProfit_EmployeeSkill += current.getGameComboEffect ();
					num = 2;
					float num2 = 3f;
					StaticHelper.ActiveEmployeeSkill (skillPE [num], num2, current.getGameComboSubType ());
				}
			}
		}

		/// <summary>
		/// The price table matches the text set in OnSale; ids outside 1 to 5 cost 10.
		/// </summary>
		public void OnClickFinishByGem ()
		{
			ObscuredInt obscuredInt = 10;
			if (itemId == 1) {
				obscuredInt = 2;
			} else if (itemId == 2) {
				obscuredInt = 5;
			} else if (itemId == 3) {
				obscuredInt = 7;
			} else if (itemId == 4) {
				obscuredInt = 8;
			} else if (itemId == 5) {
				obscuredInt = 10;
			}
			UserProfile userProfile = StaticHelper.GetUserProfile ();
			// Gems are deducted before the data update; if the balance is too low, the diamond
			// purchase popup opens instead.
			if (userProfile.getUserDiamond () >= (double)obscuredInt) {
				finishNowButton.gameObject.SetActive (false);
				StaticHelper.addUserProfileValue_Gem (-(double)obscuredInt);
				// Settles the current sale in data and loads the next queued item as the
				// employee's stock, so the stock check in CheckIfHasNextSale sees that item.
				SkipSellAndQueue ();
				spendGemParticle.transform.localPosition = new Vector3 (Right_Sell_X, AllBox_Y, 0f);
				spendGemParticle.Play ();
				// Three extra steps advance the box display before SellFinish; its callback then
				// swaps in the next box.
				onSaleBox.OnSaleByOne ();
				onSaleBox.OnSaleByOne ();
				onSaleBox.OnSaleByOne ();
				SoundFXManager.GetInstance ().PlaySpendDiamondToPurchase ();
				onSaleBox.SellFinish (delegate {
					CheckIfHasNextSale ();
				});
				sellingTitle.gameObject.SetActive (false);
			} else {
				PopUpBoxScript.CallAnyToDiamond ();
			}
		}

		/// <summary>
		/// Credits the full profit of the remaining stock to the working floor's money pool, then
		/// promotes queue entry 1 to be the current stock. The queue must use keys 1..count, as
		/// CleanDataInternal arranges.
		/// </summary>
		private void SkipSellAndQueue ()
		{
			UserEmployee ue = userEmployee;
			UserProfile userProfile = StaticHelper.GetUserProfile ();
			if (ue.getEmployeeWorkingFloor () > 0 && userProfile.getUserShopRoomMap ().ContainsKey (ue.getEmployeeWorkingFloor ())) {
				UserShopItem item = userProfile.getUserShopRoomMap () [ue.getEmployeeWorkingFloor ()].getUserShopRoomItemMap () [ue.getEmployeeStockItemId ()];
				UserShopRoom room = userProfile.getUserShopRoomMap () [ue.getEmployeeWorkingFloor ()];
				room.setUserShopRoomMoneyPool (room.getUserShopRoomMoneyPool () + (double)FormulaUtils.CalculateAllProfitAllSellItem (room, item, ue));
				// Floor objects are indexed from zero, one below the working floor number.
				TowerFloorScript.GetInstance ().GetFloorObject (ue.getEmployeeWorkingFloor () - 1).CheckHaveMoney ();
				ue.setEmployeeWorkingState (0);
				ue.setEmployeeStock (0.0);
			}
			if (ue.getEmployeeWorkingQueue ().Count > 0) {
				ue.setEmployeeStockItemId (ue.getEmployeeWorkingQueue () [1].getShopItemID ());
				// Stock and max stock both start at the computed amount, so the progress bar
				// restarts from 0.
				double num = FormulaUtils.CalculateStock (ue.getEmployeeWorkingQueue () [1], ue);
				ue.setEmployeeStock (num);
				ue.setEmployeeMaxStock (num);
				ue.setEmployeeSalesPrice (ue.getEmployeeWorkingQueue () [1].getShopItemSalesPrice ());
				ue.setEmployeeWorkingState (2);
				// Shifts entries down one key and drops the last: keys 1, 2, 3 holding A, B, C
				// become 1 = B and 2 = C.
				int count = ue.getEmployeeWorkingQueue ().Count;
				if (count > 1) {
					for (int i = 2; i <= count; i++) {
						ue.getEmployeeWorkingQueue () [i - 1] = ue.getEmployeeWorkingQueue () [i];
					}
					if (ue.getEmployeeWorkingQueue ().ContainsKey (count)) {
						ue.getEmployeeWorkingQueue ().Remove (count);
					}
				} else {
					ue.getEmployeeWorkingQueue ().Clear ();
				}
				// The profile is saved only on this branch.
				StaticHelper.UpdateUserProfile (userProfile);
			} else {
				ue.setEmployeeStockItemId (0);
				ue.setEmployeeSalesPrice (0.0);
				ue.setEmployeeWorkingState (0);
			}
		}

		public void CheckIfHasNextSale ()
		{
			for (int i = 0; i < skillPE.Length; i++) {
				skillPE [i].Stop ();
				skillPE [i].gameObject.SetActive (false);
			}
			// The finished box is reset and placed at the last belt slot (x -195 for three slots),
			// then scales in from zero and joins the back of the empty queue.
			ConveyorBox conveyorBox = onSaleBox;
			onSaleBox.ResetForReuse ();
			onSaleBox.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (X_FirstBox - (float)(totalNumberOfBox - 1) * X_MinDistance, AllBox_Y, 0f);
			LeanTween.cancel (onSaleBox.gameObject);
			LeanTween.scale (onSaleBox.box.rectTransform, Vector3.one, 0.5f).setFrom (Vector3.zero);
			linkedChain.Enqueue (conveyorBox);
			// Remaining stock means another item is to be sold, so the front waiting box moves to
			// the selling slot after 0.2 s and starts OnSale, and the door opens at once.
			if (userEmployee.getEmployeeStock () > 0.0) {
				if (waitingQueue.Count > 0) {
					onSaleBox = waitingQueue.Dequeue ();
					LeanTween.cancel (onSaleBox.gameObject);
					LeanTween.move (onSaleBox.GetComponent<RectTransform> (), new Vector3 (Right_Sell_X, AllBox_Y, 0f), 1f).setDelay (0.2f).setOnComplete (delegate {
						OnSale (userEmployee);
					});
					OpenDoorAndClose (0f);
				}
			} else {
				// Otherwise the selling slot is left empty and the order prompt is shown.
				onSaleBox = null;
				HideSelling ();
				orderNowIndicator.gameObject.SetActive (true);
			}
			// Remaining boxes close up toward the first slot.
			MoveAccordingly ();
		}

		/// <summary>
		/// Takes the stock left and the max stock. Each call steps the sale box once; a critical
		/// hit steps it twice and pops the critical label, which then fades out over 0.5 s.
		/// </summary>
		public void UpdateSalesData (ObscuredDouble numberOfStockleft, ObscuredDouble maxStock, bool needSwapAnimation, bool isCritical)
		{
			if (onSaleBox != null) {
				onSaleBox.OnSaleByOne ();
			}
			if (isCritical) {
				if (onSaleBox != null) {
					onSaleBox.OnSaleByOne ();
				}
				LeanTween.cancel (criticalLabel.gameObject);
				criticalLabel.gameObject.SetActive (true);
				criticalLabel.GetComponent<Text> ().color = Color.white;
				LeanTween.scale (criticalLabel, Vector3.one, 0.3f).setFrom (Vector3.zero).setOnComplete (delegate {
					LeanTween.alphaText (criticalLabel, 0f, 0.5f).setOnComplete (delegate {
						criticalLabel.gameObject.SetActive (false);
					});
				});
				criticalPE.Play ();
			}
			// Sold count is max minus left: max 20 with 5 left shows 15/20 and scales the bar to
			// 0.75 in x. A zero max is skipped to avoid dividing by zero.
			if (maxStock != 0.0) {
				progressText.text = FormatUtils.FormatDPS (maxStock - numberOfStockleft) + "/" + FormatUtils.FormatDPS (maxStock);
				imageBar.rectTransform.localScale = new Vector3 ((float)((maxStock - numberOfStockleft) / (double)maxStock), 1f, 1f);
			}
			// A swap needs onSaleBox set; SellFinish ends the sale and its callback brings in the
			// next box.
			if (needSwapAnimation) {
				onSaleBox.SellFinish (delegate {
					CheckIfHasNextSale ();
				});
			}
		}

		private void MoveBelt (bool moveAgain)
		{
			MoveAccordingly ();
		}

		/// <summary>
		/// Opens the drag panel on the front empty box, or on the front waiting box when none is
		/// empty; with neither, it returns after the buttons have already been swapped.
		/// </summary>
		public void OnClickMovingBelt ()
		{
			clickPanelButton.gameObject.SetActive (false);
			superCancelButton.gameObject.SetActive (true);
			ConveyorBox conveyorBox = null;
			if (linkedChain.Count == 0) {
				if (waitingQueue.Count == 0) {
					return;
				}
				conveyorBox = waitingQueue.Peek ();
			} else {
				conveyorBox = linkedChain.Peek ();
			}
			ZoomUIScript.GetInstance ().ShowOutProductDragPanel (conveyorBox.gameObject);
			if (conveyorBox != null && !conveyorBox.IsSelling ()) {
				LeanTween.scale (conveyorBox.gameObject, Vector3.one, 0.6f).setEase (LeanTweenType.punch);
			}
			SoundFXManager.GetInstance ().PlayPopUpCute ();
			// In the starter tutorial the touch is passed on; otherwise the later tutorial is
			// advanced when its number is 1 or 2.
			if (TowerFloorScript.GetInstance ().GetIsTutor ()) {
				WorldStarterScript.GetInstance ().Touch ();
			} else if (TowerFloorScript.GetInstance ().GetTutorNum () == 1 || TowerFloorScript.GetInstance ().GetTutorNum () == 2) {
				LateTutorScript.GetInstance ().OnClick ();
			}
		}

		/// <summary>
		/// Uses the same box choice as OnClickMovingBelt and repositions the open drag panel on it.
		/// </summary>
		public void NextBoxDrag ()
		{
			ConveyorBox conveyorBox = null;
			if (linkedChain.Count == 0) {
				if (waitingQueue.Count == 0) {
					return;
				}
				conveyorBox = waitingQueue.Peek ();
			} else {
				conveyorBox = linkedChain.Peek ();
			}
			ZoomUIScript.GetInstance ().ShowOutProductDragPanel_RePos (conveyorBox.gameObject);
		}

		public void OnClickSuperCancel ()
		{
			// Cancelling is blocked in tutorial 1 at steps 215 and 220.
			if (TowerFloorScript.GetInstance ().GetTutorNum () == 1 && (LateTutorScript.GetInstance ().GetStep () == 215 || LateTutorScript.GetInstance ().GetStep () == 220)) {
				return;
			}
			clickPanelButton.gameObject.SetActive (true);
			superCancelButton.gameObject.SetActive (false);
			RemoveFlash ();
			ZoomUIScript.GetInstance ().HideProductDragPanel ();
		}

		/// <summary>
		/// The isFlashing flag lets only one highlight run; the front empty box pulses its alpha
		/// between 0 and 0.8 every 0.5 s and previews the given sprite.
		/// </summary>
		public void Flashing (Sprite value)
		{
			if (isFlashing) {
				return;
			}
			if (linkedChain.Count <= 0) {
				return;
			}
			isFlashing = true;
			ConveyorBox conveyorBox = linkedChain.Peek ();
			conveyorBox.flashingBox.gameObject.SetActive (true);
			LeanTween.cancel (conveyorBox.flashingBox.gameObject);
			LeanTween.alpha (conveyorBox.flashingBox.gameObject, 0.8f, 0.5f).setFrom (0f).setLoopPingPong ();
			conveyorBox.TryIcon (value);
		}

		public void RemoveFlash ()
		{
			// The flag is cleared even when no empty box is left, so a later Flashing call can
			// start again.
			isFlashing = false;
			if (linkedChain.Count <= 0) {
				return;
			}
			ConveyorBox conveyorBox = linkedChain.Peek ();
			if (conveyorBox != null) {
				LeanTween.cancel (conveyorBox.flashingBox.gameObject);
				conveyorBox.flashingBox.gameObject.SetActive (false);
				conveyorBox.HideIcon ();
			}
		}

		private void OnGUI ()
		{
		}

		/// <summary>
		/// Gem cost grows with the slot count: 5 up to two slots, 8 at three, 12 at four. The label
		/// set in SetupPlusButton shows the same prices.
		/// </summary>
		public void PlusButtonPress ()
		{
			UserProfile userProfile = StaticHelper.GetUserProfile ();
			double num = 5.0;
			if (totalNumberOfBox <= 2) {
				num = 5.0;
			} else if (totalNumberOfBox == 3) {
				num = 8.0;
			} else if (totalNumberOfBox == 4) {
				num = 12.0;
			}
			if (userProfile.getUserDiamond () < num) {
				PopUpBoxScript.CallAnyToDiamond ();
			} else {
				StaticHelper.addUserProfileValue_Gem (0.0 - num);
				float num2 = 1.454142f;
				Vector3 to = new Vector3 (num2, num2, num2);
				// Each branch raises the room cap first, so AppendXInQueue positions the new box
				// for the new cap. The box is then queued as empty and scales in from zero, with
				// the gem particle at its position.
				if (totalNumberOfBox == 2) {
					currentRoom.setUserRoomMaxQueueCap (3);
					boxes [2].gameObject.SetActive (true);
					boxes [2].selfRect.anchoredPosition = new Vector2 (AppendXInQueue (), AllBox_Y);
					linkedChain.Enqueue (boxes [2]);
					LeanTween.scale (boxes [2].selfRect, to, 0.3f).setFrom (Vector3.zero);
					spendGemParticle.transform.localPosition = new Vector3 (boxes [2].selfRect.anchoredPosition.x, AllBox_Y, 0f);
				} else if (totalNumberOfBox == 3) {
					currentRoom.setUserRoomMaxQueueCap (4);
					boxes [3].gameObject.SetActive (true);
					boxes [3].selfRect.anchoredPosition = new Vector2 (AppendXInQueue (), AllBox_Y);
					linkedChain.Enqueue (boxes [3]);
					LeanTween.scale (boxes [3].selfRect, to, 0.3f).setFrom (Vector3.zero);
					spendGemParticle.transform.localPosition = new Vector3 (boxes [3].selfRect.anchoredPosition.x, AllBox_Y, 0f);
				} else if (totalNumberOfBox == 4) {
					currentRoom.setUserRoomMaxQueueCap (5);
					boxes [4].gameObject.SetActive (true);
					boxes [4].selfRect.anchoredPosition = new Vector2 (AppendXInQueue (), AllBox_Y);
					plusBoxIcon.gameObject.SetActive (false);
					linkedChain.Enqueue (boxes [4]);
					LeanTween.scale (boxes [4].selfRect, to, 0.3f).setFrom (Vector3.zero);
					spendGemParticle.transform.localPosition = new Vector3 (boxes [4].selfRect.anchoredPosition.x, AllBox_Y, 0f);
				}
				// Reloads the count from the room so it matches the cap just set.
				totalNumberOfBox = currentRoom.getUserRoomMaxQueueCap ();
				SetupPlusButton ();
				spendGemParticle.Play ();
				SoundFXManager.GetInstance ().PlaySpendDiamondToPurchase ();
			}
		}

		/// <summary>
		/// Returns the x of the newest slot for the room's current cap; with a sale in progress,
		/// one slot fewer lies on the belt. Cap 4 gives 305 - 3 × 250 = -445 with no sale, and -195
		/// with one.
		/// </summary>
		public float AppendXInQueue ()
		{
			float result;
			if (currentRoom.getUserRoomMaxQueueCap () == 3) {
				if (onSaleBox == null) {
					result = X_FirstBox - X_MinDistance * 2f;
				} else {
					result = X_FirstBox - X_MinDistance;
				}
			} else if (currentRoom.getUserRoomMaxQueueCap () == 4) {
				if (onSaleBox == null) {
					result = X_FirstBox - X_MinDistance * 3f;
				} else {
					result = X_FirstBox - X_MinDistance * 2f;
				}
			} else if (currentRoom.getUserRoomMaxQueueCap () == 5) {
				if (onSaleBox == null) {
					result = X_FirstBox - X_MinDistance * 4f;
				} else {
					result = X_FirstBox - X_MinDistance * 3f;
				}
			} else {
				// Other caps fall back to the current slot count.
				result = X_FirstBox - X_MinDistance * (float)totalNumberOfBox;
			}
			return result;
		}

		/// <summary>
		/// Shows the plus icon at the fifth belt position, x 305 - 4 × 250 = -695, with the price
		/// for the next slot, and hides it once five slots exist.
		/// </summary>
		public void SetupPlusButton ()
		{
			plusBoxIcon.gameObject.SetActive (true);
			if (totalNumberOfBox <= 4) {
				if (totalNumberOfBox <= 2) {
					priceOfGem.text = "5";
				} else if (totalNumberOfBox == 3) {
					priceOfGem.text = "8";
				} else if (totalNumberOfBox == 4) {
					priceOfGem.text = "12";
				}
				plusBoxIcon.anchoredPosition = new Vector2 (X_FirstBox - 4f * X_MinDistance, -442f);
				LeanTween.scale (GemButton, Vector3.one, 0.65f).setFrom (Vector3.zero);
			} else if (totalNumberOfBox == 5) {
				plusBoxIcon.gameObject.SetActive (false);
			}
		}
	}
}
