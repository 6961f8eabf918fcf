/*
 * Runs a shop-room panel where the player assigns products to an employee. It fills one slot per
 * product with its sprite, price and lock state, and shows a resource or XP popup when a slot is
 * pressed. Dragging an unlocked product onto a target rectangle adds it to the employee's stock or
 * working queue. That step checks queue capacity and inventory, deducts resources and animates exp
 * icons that raise shop XP and can unlock the next product. `Setup` must run before the pointer
 * handlers because they read the cached shop room. `OnBeginDrag` records the picked item that
 * `Update` and `OnEndDrag` then use.
 */
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharAssignUIScript : MonoBehaviour {

	/// <summary>
	/// Receives the dragged product's sprite in `OnBeginDrag`.
	/// </summary>
	public ImageTextLinker2D Header_ITL;
	public ImageTextLinker2D[] Selling_ITL;
	/// <summary>
	/// One linker per product slot: slot index i-1 shows item-map key i. Text 0 is the unlock-level
	/// label, text 1 the price, and extra item 1 holds a particle system played when exp icons
	/// arrive.
	/// </summary>
	public ImageTextLinker2D[] Product_ITL;

	public RectTransform BoxGroup;
	//-----
	public RectTransform flyItem;
	/// <summary>
	/// Its anchored rectangle is the drop target tested in `flyingItem`.
	/// </summary>
	public RectTransform outFlash;
	public Material The_Mat;
	/// <summary>
	/// Per-slot copies of `The_Mat`, created lazily once and reused across refreshes.
	/// </summary>
	Material[] prodMats;

	public Image[] ProdImage;
	/// <summary>
	/// Its sprite is set to the first resource's sprite in `SetResMenu` and passed on to
	/// `ConveyorManager`.
	/// </summary>
	public RectTransform flyCoin;
	public Image flyProductIcon;
	public ParticleSystem Splash;

	/// <summary>
	/// Resource popup: texts 0 and 1 show "have/need" per resource, text 2 the item name. Extra 0
	/// is only shown during a drag.
	/// </summary>
	public ImageTextLinker2D ResBox_ITL;
	//-----
	public ImageTextLinker2D XPMenu_ITL;
	/// <summary>
	/// Counts exp up toward the next unlock while exp icons fly in; `XPMenu_ITL` shows exp still
	/// missing for a pressed locked item.
	/// </summary>
	public ImageTextLinker2D XPMenuII_ITL;
	public GameObject flyExp_pf;
	public RectTransform flyExp_FromObj;
	/// <summary>
	/// Pool of spawned exp icons, reused by index and grown to the largest count `FlyExpToNext` has
	/// requested.
	/// </summary>
	private List<RectTransform> flyExp = new List<RectTransform>();

	public GameObject[] yellowPrices;

	private UserEmployee casheEmployee;
	private UserShopRoom casheShop;
	/// <summary>
	/// Shop rooms are looked up in the profile map under `floorNum + 1`.
	/// </summary>
	private ObscuredInt floorNum;
	/// <summary>
	/// Horizontal offset added to the pointer mapping in `flyingItem`, set by `SetPosX`.
	/// </summary>
	private float flyAdjust;

	//---
	int pickItemId = -999;
	int lastPumpingId = -1;
	GameObject pickObject;
	/// <summary>
	/// True from `OnBeginDrag` on an unlocked item until `OnEndDrag`; while true `Update` drives
	/// `flyingItem` each frame.
	/// </summary>
	bool isFlying = false;
	/// <summary>
	/// Whether the dragged item is over the drop rectangle. `OnEndDrag` only tries to assign the
	/// product when this is true.
	/// </summary>
	bool inTarget = false;
	int LeanId;
	/// <summary>
	/// Resource ids the player lacks, rebuilt on every `AddFood` call.
	/// </summary>
	List<int> missId = new List<int>();

	void Start() {
		// The panel starts hidden.
		gameObject.SetActive(false);

	}

	void Update() {
		if (isFlying) {
			flyingItem();
		}
	}

	/// <summary>
	/// Hides every popup and parks `flyItem` off-screen. It then caches the employee, floor and
	/// shop room and fills the product slots. For example, floor 0 reads room key 1.
	/// </summary>
	public void Setup(int _floorNum, UserEmployee _ue) {
		
		ResBox_ITL.ExtraActive(0, false);

		outFlash.gameObject.SetActive(false);
		flyCoin.gameObject.SetActive(false);
		XPMenu_ITL.gameObject.SetActive(false);
		ResBox_ITL.gameObject.SetActive(false);
		XPMenuII_ITL.gameObject.SetActive(false);

		flyItem.anchoredPosition3D = new Vector3(0, 2000, 0);

		casheEmployee = _ue;	
		floorNum = _floorNum;
		casheShop = StaticHelper.GetUserProfile().getUserShopRoomMap()[floorNum + 1];
		dataInput(_ue);
		dataInput_storage();

	}

	/// <summary>
	/// Re-reads the shop room for the cached floor so later checks see current profile data. It
	/// does nothing before `Setup` has cached an employee.
	/// </summary>
	public void Setup_lite() {
		if (casheEmployee == null) return;
		casheShop = StaticHelper.GetUserProfile().getUserShopRoomMap()[floorNum + 1];
		dataInput(casheEmployee);
	}

	public void SetPosX(Vector3 _ac3d) {
		Vector3 ac3d = GetComponent<RectTransform>().anchoredPosition3D;
		Debug.Log("_ac3d  =  " + _ac3d);
		GetComponent<RectTransform>().anchoredPosition3D = new Vector3(_ac3d.x, ac3d.y, ac3d.z);
		// Equals 305 minus the new x: x=305 gives 0 and x=0 gives 305. This shifts the pointer
		// mapping by the panel's horizontal offset.
		flyAdjust = (-(_ac3d.x - 305));
	}

	public void ShowYellowPrices(bool _b) {
		foreach (var ypUI in yellowPrices) {
			ypUI.gameObject.SetActive(_b);
		}
	}

	void dataInput(UserEmployee _ue) {

	}

	/// <summary>
	/// Only redraws once a shop room is cached, since `dataInput_storage` indexes into it.
	/// </summary>
	public void RefreshPrice() {
		if(casheShop != null)
		dataInput_storage();
	}

	/// <summary>
	/// Walks item keys 1..`Product_ITL.Length`, drawing key i into slot i-1. Items whose id is at
	/// most the room's unlock count are shown with saturation 0, price text and extra 0. The rest
	/// get saturation -1, hidden price and a "Lv.N" label. With unlock count 3, ids 1–3 show
	/// prices.
	/// </summary>
	void dataInput_storage() {
		for (var i = 1; i <= Product_ITL.Length; i++) {

			// On Android and in the editors each product image gets its own material copy; iPhone
			// materials are handled in the branches below instead.
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)	{
				if (prodMats == null) prodMats = new Material[ProdImage.Length];
				if (prodMats[i - 1] == null) prodMats[i - 1] = UnityEngine.Object.Instantiate(The_Mat);
				ProdImage[i - 1].material = prodMats[i - 1];
			}

			//====================================
			UserShopItem usi = casheShop.getUserShopRoomItemMap()[i];
			ImageTextLinker2D itl = Product_ITL[i - 1];
			itl.PutText(0, string.Empty);
			// The price is rounded to one decimal place, e.g. 12.34 shows "$12.3".
			itl.PutText(1, "$" + Math.Round(usi.getShopItemSalesPrice(), 1));
			itl.ChangeSpriteWithSize(0, ShopItemUtils.LoadItemSprites((int)casheShop.getUserShopRoomID(), (int)usi.getShopItemID()));
			itl.ChangeSpriteWithSize(1, ShopItemUtils.LoadItemSprites((int)casheShop.getUserShopRoomID(), (int)usi.getShopItemID()));

			if (casheShop.getUserShopRoomUnlockItem() >= (int)usi.getShopItemID()) {
				// On iPhone, unlocked slots drop their material, while locked slots get a fresh
				// copy of `The_Mat` on every refresh.
				if (Application.platform == RuntimePlatform.IPhonePlayer)
					ProdImage[i - 1].material = null;
				itl.ImageItem[0].GetComponent<Image>().material.SetFloat("_Saturation", 0);
				itl.ExtraActive(0, true);
				itl.TextActive(1, true);

			} else {
				if (Application.platform == RuntimePlatform.IPhonePlayer)	
					ProdImage[i - 1].material = UnityEngine.Object.Instantiate(The_Mat);
				itl.ImageItem[0].GetComponent<Image>().material.SetFloat("_Saturation", -1);
				itl.ExtraActive(0, false);
				itl.TextActive(1, false);
				// Locked items show the office level needed to unlock them.
				itl.PutText(0, "Lv." + usi.getShopItemUnlockOfficeLevel().ToString());
			}

		}

	}

	public void SkipSell() {
		
	}

	//========
	public void GoOut() {
		SoundFXManager.GetInstance().PlayPopExit();
		ZoomUIScript.GetInstance().SetFollowCharacterMode(false, null);
	}

	/// <summary>
	/// The pressed object's name is parsed as the 1-based item key, so product buttons must be
	/// named "1", "2", and so on; `Convert.ToInt32` throws on other names. Unlocked items bounce
	/// from 1.2 to 1 over 0.4 s and open the resource popup. Locked items open the XP popup
	/// instead.
	/// </summary>
	public void OnPointerDown(GameObject _go) {

		int theItemId = Convert.ToInt32(_go.name);
		if (casheShop.getUserShopRoomUnlockItem() >= casheShop.getUserShopRoomItemMap()[theItemId].getShopItemID()) {
			
			ImageTextLinker2D itl = Product_ITL[theItemId - 1];
			itl.ImageItem[0].transform.localScale = new Vector3(1.2f, 1.2f, 1f);
			LeanTween.scale(itl.ImageItem[0].GetComponent<RectTransform>(), Vector3.one, 0.4f).setEase(LeanTweenType.easeOutElastic);

			SetResMenu(casheShop.getUserShopRoomItemMap()[theItemId]);
			flyItem.transform.position = Product_ITL[theItemId - 1].transform.position + Vector3.zero;
			SoundFXManager.GetInstance().PlayPopBright();
		} else {
			flyItem.transform.position = Product_ITL[theItemId - 1].transform.position + Vector3.zero;
			OpenXpMenu(theItemId);
		}
	}

	/// <summary>
	/// Releasing the press closes whichever popup `OnPointerDown` opened.
	/// </summary>
	public void OnPointerUp(GameObject _go) {
		CloseResMenu();
		CloseXpMenu();
	}

	/// <summary>
	/// Records the pick even for a locked item. In that case `isFlying` stays false, so `inTarget`
	/// stays false and the drop assigns nothing. For unlocked items the slot's images are hidden
	/// while a copy follows the pointer.
	/// </summary>
	public void OnBeginDrag(GameObject _go) {
		int theItemId = Convert.ToInt32(_go.name);

		pickObject = _go;
		pickItemId = theItemId;
		ShowYellowPrices(false);
		inTarget = false;
		if (casheShop.getUserShopRoomUnlockItem() >= casheShop.getUserShopRoomItemMap()[theItemId].getShopItemID()) {
			

			Product_ITL[theItemId - 1].ImageActive(0, false);
			Product_ITL[theItemId - 1].ImageActive(1, false);
			Product_ITL[theItemId - 1].ExtraActive(0, false);

			Header_ITL.ChangeSpriteWithSize(0, ShopItemUtils.LoadItemSprites((int)casheShop.getUserShopRoomID(), (int)casheShop.getUserShopRoomItemMap()[theItemId].getShopItemID()));

			ResBox_ITL.ExtraActive(0, true);
			isFlying = true;
		}
	}

	/// <summary>
	/// Always restores the UI first. It depends on `OnBeginDrag` having set `pickItemId` and
	/// `pickObject`; otherwise the map lookup and scale calls fail.
	/// </summary>
	public void OnEndDrag() {
		SetFlash(false);
		lastPumpingId = -1;

		ShowYellowPrices(true);
		outFlash.gameObject.SetActive(false);
		isFlying = false;
		ResBox_ITL.ExtraActive(0, false);
		flyItem.anchoredPosition3D = new Vector3(0, 2000, 0);
		CloseResMenu();
		CloseXpMenu();

		//---
		if (casheShop.getUserShopRoomUnlockItem() >= casheShop.getUserShopRoomItemMap()[pickItemId].getShopItemID()) {
			

			Product_ITL[pickItemId - 1].ImageActive(0, true);
			Product_ITL[pickItemId - 1].ImageActive(1, true);
			Product_ITL[pickItemId - 1].ExtraActive(0, true);

			// Only unlocked slots get the 1.2 start scale. The 0.4 s elastic tween below then runs
			// for any picked slot.
			pickObject.transform.localScale = new Vector3(1.2f, 1.2f, 1f);

		}
		
		LeanTween.scale(pickObject.GetComponent<RectTransform>(), Vector3.one, 0.4f).setEase(LeanTweenType.easeOutElastic);

		if (inTarget) {
			if (AddFood(casheEmployee)) {
				UserProfile profile = StaticHelper.GetUserProfile();

				// The trend counter only runs once more than one item is unlocked. When it reaches
				// 0, a random item from 1 to the unlock count is picked (the int `Random.Range`
				// max is exclusive) and the counter resets to 2. A counter of 1 triggers a new
				// trend; a counter of 3 stores 2.
				if (casheShop.getUserShopRoomUnlockItem() > 1) {
					int count = casheShop.getUserShopRoomTrendNextItemCount() - 1;

					if (count <= 0) {
						int value = UnityEngine.Random.Range(1, casheShop.getUserShopRoomUnlockItem() + 1);
						casheShop.setUserShopRoomTrendItem(value);
						casheShop.setUserShopRoomTrendNextItemCount(2);
						ZoomUIScript.GetInstance().ShowTrendNow(true);
					} else {
						casheShop.setUserShopRoomTrendNextItemCount(count);
						ZoomUIScript.GetInstance().ShowTrendNow(false);
					}

				}

				SoundFXManager.GetInstance().PlayCoinMachineStart();
				TowerFloorScript.GetInstance().GetFloorObject(floorNum).CheckProduct();
				TowerFloorScript.GetInstance().GetFloorObject(floorNum).OpenShop();
			} else {
				// `AddFood` returns false when the queue is at capacity or no slot was free, and
				// this shows text 80001.
				StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[80001]);
				SoundFXManager.GetInstance().PlayPopUpCute();
			}
		}
	}

	/// <summary>
	/// While the primary button or touch is held, screen pixels are mapped onto a 2372.7412×1334
	/// canvas centered at 0, shifted by -200 on both axes plus `flyAdjust`. A pointer at screen
	/// center with `flyAdjust` 0 lands at (-200, -200). The hit test treats `outFlash`'s anchored
	/// position as its center, and strict comparisons put the edges outside.
	/// </summary>
	void flyingItem() {
		
		if (Input.GetMouseButton(0)) {
			Vector3 _v3 = new Vector3(Input.mousePosition.x / Screen.width * 2372.7412F - 1186.3706F - 200 + flyAdjust, Input.mousePosition.y / Screen.height * 1334 - 667 - 200, 0);
			flyItem.anchoredPosition3D  = _v3;

			// Rectangle 1
			float r1MinX = outFlash.anchoredPosition.x - outFlash.sizeDelta.x / 2;
			float r1MaxX = (outFlash.anchoredPosition.x + outFlash.sizeDelta.x / 2);
			float r1MinY = (outFlash.anchoredPosition.y - outFlash.sizeDelta.y / 2);
			float r1MaxY = (outFlash.anchoredPosition.y + outFlash.sizeDelta.y / 2);

			if (flyItem.anchoredPosition.x > r1MinX)
				if (flyItem.anchoredPosition.x < r1MaxX)
					if (flyItem.anchoredPosition.y > r1MinY)
						if (flyItem.anchoredPosition.y < r1MaxY) {
							// The flash is only started on the frame the item enters, not on every
							// frame it stays inside.
							if (inTarget == false) {
								inTarget = true;
								SetFlash(true);
							}
							return;
						}
			bool _found = false;
			for (int i = 0; i < Selling_ITL.Length; i++) {
			}

			// Outside the rectangle, `inTarget` is cleared and the flash removed only on the frame
			// the item leaves.
			if (_found == false) {
				if (inTarget) {
					inTarget = false;
					SetFlash(false);
				}
			} else {
				if (inTarget == false) {
					inTarget = true;
				}
			}
		}
	}

	void SetFlash(bool _b) {
		if (_b) {
			ConveyorManager.GetInstance().Flashing(flyProductIcon.sprite);
		} else {
			ConveyorManager.GetInstance().RemoveFlash();
		}
		
	}


	/// <summary>
	/// Returns true whenever the drop is handled, including when a missing-stock popup is shown
	/// instead of assigning. It returns false when the queue is full or no slot is free.
	/// </summary>
	bool AddFood(UserEmployee employee) {
		UserProfile profile = StaticHelper.GetUserProfile();
		UserEmployee _ue = employee;
		missId.Clear();
		//**********************
		UserShopItem usi = casheShop.getUserShopRoomItemMap()[pickItemId];

		// Load counts queued items plus one if the employee already holds stock or a stock item
		// id. With a capacity of 3, two queued items plus current stock give 3 and the drop is
		// refused.
		int food = _ue.getEmployeeWorkingQueue().Count;
		if (_ue.getEmployeeStock() > 0 || _ue.getEmployeeStockItemId() != 0) {
			food++;
		}

		if (food >= casheShop.getUserRoomMaxQueueCap()) {
			return false;
		}

		// Early tutorial 2 steps only show res1 as missing and advance the tutorial, without
		// assigning anything.
		if (TowerFloorScript.GetInstance().GetTutorNum() == 2 && LateTutorScript.GetInstance().GetStep() <= 230) {
			missId.Add(usi.getShopItemRes1());
			PopUpBoxScript.CallPopMissStock(missId.ToArray());
			LateTutorScript.GetInstance().OnClick();
			return true;
		}
		//**********************

		int resv1 = (int)usi.getShopItemRes1Value();
		//-------
		if (profile.getUserProjectInventoryMap().ContainsKey(usi.getShopItemRes1())) {

			if (profile.getUserProjectInventoryMap() [usi.getShopItemRes1()].getItemValue() < resv1) {
				missId.Add(usi.getShopItemRes1());
			}
		} else {
			missId.Add(usi.getShopItemRes1());
		}
		//-------
		int resv2 = (int)usi.getShopItemRes2Value();
		// Res2 is only required when both its amount and its id are positive; res1 is always
		// checked.
		if (usi.getShopItemRes2Value() > 0 && usi.getShopItemRes2() > 0) {

			//--------
			if (profile.getUserProjectInventoryMap().ContainsKey(usi.getShopItemRes2())) {

				if (profile.getUserProjectInventoryMap() [usi.getShopItemRes2()].getItemValue() < resv2) {
					missId.Add(usi.getShopItemRes2());
				}
			} else {
				missId.Add(usi.getShopItemRes2());
			}
		}

		//**********************
		if (TowerFloorScript.GetInstance().GetTutorNum() == 1) {
			// The tutorial is advanced before its step is read, so the check below sees the new
			// step. Before step 216 the drop only shows a popup, using id 1 when nothing is
			// actually missing.
			LateTutorScript.GetInstance().OnClick();
			if (LateTutorScript.GetInstance().GetStep() < 216) {
				if (missId.Count <= 0) {
					missId.Add(1);
				}
				PopUpBoxScript.CallPopMissStock(missId.ToArray());
				return true;

			}
		}	
		//**********************

		if (missId.Count > 0) {
			PopUpBoxScript.CallPopMissStock(missId.ToArray());
			// The first time resources run short (setting 4801 still 0), tutorial 2 starts for
			// this floor and the setting is set to 1 so it never repeats.
			if (profile.getUserSettingMap() [4801].getItemValue() == 0) {
				PopUpBoxScript.CallLateTutor(2);
				LateTutorScript.GetInstance().Setup_tutor2(floorNum);
				profile.getUserSettingMap() [4801].setItemValue(1);
			}
			return true;
		} else {
			// With all resources present, one exp icon per unit of the item key flies toward the
			// next locked slot.
			FlyExpToNext(pickItemId, casheShop.getUserShopRoomUnlockItem());
		}

		// Index 0 is the employee's current stock; indices 1–4 are working-queue keys. Only the
		// first free one receives the item. A queue holding keys 1 and 2 puts the item at key 3.
		for (int i = 0; i < 5; i++) {
			if (i == 0) {
				if (_ue.getEmployeeStock() <= 0) {
					_ue.setEmployeeStockItemId(casheShop.getUserShopRoomItemMap()[pickItemId].getShopItemID());
					// Stock and max stock both come from `CalculateStock`. The double-stock
					// wrapper runs between them and can change the current stock alone.
					_ue.setEmployeeStock(FormulaUtils.CalculateStock(casheShop.getUserShopRoomItemMap()[pickItemId], _ue));
					StaticHelper.WrapToDoubleStockGrowth(_ue, _ue.getEmployeeStockItemId());
					_ue.setEmployeeMaxStock(FormulaUtils.CalculateStock(casheShop.getUserShopRoomItemMap()[pickItemId], _ue));
					_ue.setEmployeeSalesPrice(casheShop.getUserShopRoomItemMap()[pickItemId].getShopItemSalesPrice());
					_ue.setEmployeeWorkingState(2);
					Setup_lite();
					flyDownCoin(casheShop, _ue);
					ReduceInventory(profile, usi);
					StaticHelper.UpdateUserProfile(profile);
					if (TowerFloorScript.GetInstance().GetIsTutor()) {
						WorldStarterScript.GetInstance().Step0905();
					}
					if (TowerFloorScript.GetInstance().GetTutorNum() == 1 || TowerFloorScript.GetInstance().GetTutorNum() == 2) {
						LateTutorScript.GetInstance().OnClick();
					}
					return true;
				}
			} else {
				if (!_ue.getEmployeeWorkingQueue().ContainsKey(i)) {
					_ue.getEmployeeWorkingQueue().Add(i, casheShop.getUserShopRoomItemMap()[pickItemId]);

					Setup_lite();
					flyDownCoin(casheShop, _ue);
					ReduceInventory(profile, usi);
					StaticHelper.UpdateUserProfile(profile);
					if (TowerFloorScript.GetInstance().GetIsTutor() && i == 4) {
						WorldStarterScript.GetInstance().Step0907();
					}
					if (TowerFloorScript.GetInstance().GetTutorNum() == 1 || TowerFloorScript.GetInstance().GetTutorNum() == 2) {
						LateTutorScript.GetInstance().OnClick();
					}
					return true;
				}
			}
		}
		return false;

	}

	/// <summary>
	/// Subtracts each resource requirement from inventory, clamping at 0, and then refreshes the
	/// exp UI. Res1 must exist in the inventory map because the indexer is not guarded; `AddFood`
	/// only calls this after finding it present. Having 5 with a need of 3 leaves 2.
	/// </summary>
	void ReduceInventory(UserProfile _up, UserShopItem _usi) {

		//reduce Res1
		UserSetting _us = _up.getUserProjectInventoryMap() [_usi.getShopItemRes1()];
		_us.setItemValue(Mathf.Max(0, (int)(_us.getItemValue() - _usi.getShopItemRes1Value())));

		//reduce Res2
		if (_usi.getShopItemRes2() != 0) {
			UserSetting _us2 = _up.getUserProjectInventoryMap() [_usi.getShopItemRes2()];
			_us2.setItemValue(Mathf.Max(0, (int)(_us2.getItemValue() - _usi.getShopItemRes2Value())));
		}


		SmallUIScript.GetInstance().SetUserExpUI();

	}

	//------------
	void flyDownCoin(UserShopRoom usr, UserEmployee ue) {
		ConveyorManager.GetInstance().OnDragItem(flyProductIcon.sprite, flyCoin.GetComponent<Image>().sprite, usr, ue);
	}

	public UserEmployee GetCacheEmployee() {
		return casheEmployee;
	}


	/// <summary>
	/// Drops references to profile objects when the panel is destroyed.
	/// </summary>
	void OnDestroy() {
		casheEmployee = null;
		casheShop = null;
	}

	//-------------------------------------
	public void SetResMenu(UserShopItem _usi) {
		
		SpriteChooser itemSC = SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.InventorySC);
		ResBox_ITL.gameObject.SetActive(true);

		UserProfile profile = StaticHelper.GetUserProfile();

		ResBox_ITL.PutText(2, GameText.getInstance().GetShopItemName(casheShop.getUserShopRoomID(), _usi.getShopItemID()));
		//1
		int _int_v1 = (int)_usi.getShopItemRes1Value();
		if (_int_v1 > 0) {
			ResBox_ITL.ExtraActive(1, true);
			ResBox_ITL.ChangeSpriteWithSize(0, itemSC.GetSprite(_usi.getShopItemRes1()));
			string _s = string.Empty;
			if (profile.getUserProjectInventoryMap().ContainsKey(_usi.getShopItemRes1())) {
				_s = _s + profile.getUserProjectInventoryMap() [_usi.getShopItemRes1()].getItemValue();
				if (profile.getUserProjectInventoryMap() [_usi.getShopItemRes1()].getItemValue() >= _int_v1) {
					ResBox_ITL.TextColor(0, Color.white);
				} else {
					ResBox_ITL.TextColor(0, Color.red);
				}
			} else {
				_s = _s + 0;
				ResBox_ITL.TextColor(0, Color.red);
			}
			_s = _s + "/";
			_s = _s + _int_v1;

			ResBox_ITL.PutText(0, _s);

			flyCoin.GetComponent<Image>().sprite = ResBox_ITL.ImageItem[0].GetComponent<Image>().sprite;
		} else {
			ResBox_ITL.ExtraActive(1, false);
		}
		//2
		int _int_v2 = (int)_usi.getShopItemRes2Value();
		// The second row is hidden unless both the res2 amount and id are positive, matching the
		// check in `AddFood`.
		if (_int_v2 > 0 && _usi.getShopItemRes2() > 0) {
			ResBox_ITL.ExtraActive(2, true);
			ResBox_ITL.ChangeSpriteWithSize(1, itemSC.GetSprite(_usi.getShopItemRes2()));
			string _s2 = string.Empty;
			if (profile.getUserProjectInventoryMap().ContainsKey(_usi.getShopItemRes2())) {
				_s2 = _s2 + profile.getUserProjectInventoryMap() [_usi.getShopItemRes2()].getItemValue();
				if (profile.getUserProjectInventoryMap() [_usi.getShopItemRes2()].getItemValue() >= _int_v2) {
					ResBox_ITL.TextColor(1, Color.white);
				} else {
					ResBox_ITL.TextColor(1, Color.red);
				}
			} else {
				_s2 = _s2 + 0;
				ResBox_ITL.TextColor(1, Color.red);
			}

			_s2 = _s2 + "/";
			_s2 = _s2 + _int_v2;
			ResBox_ITL.PutText(1, _s2);
		} else {
			ResBox_ITL.ExtraActive(2, false);
		}

	}

	void CloseResMenu() {
		ResBox_ITL.gameObject.SetActive(false);
	}

	/// <summary>
	/// Text shows exp still needed and the fill shows progress: a need of 100 with 40 exp shows 60
	/// and 0.4.
	/// </summary>
	void OpenXpMenu(int id) {
		XPMenu_ITL.gameObject.SetActive(true);
		XPMenu_ITL.PutText(0, FormulaUtils.ShopItemNeedExp(casheShop, id) - casheShop.getUserShopRoomExp());
		XPMenu_ITL.Fillamount(0, (float)casheShop.getUserShopRoomExp() / FormulaUtils.ShopItemNeedExp(casheShop, id));
	}

	/// <summary>
	/// `id` is a 0-based slot index, so the target item key is `id + 1`. Each call re-seeds
	/// `tempAmount` from stored exp and schedules its own hide after 1.2 s.
	/// </summary>
	void OpenXpMenuII(int id) {
		flyItem.transform.position = Product_ITL[id].transform.position + Vector3.zero;
		XPMenuII_ITL.gameObject.SetActive(true);

		tempAmount = casheShop.getUserShopRoomExp();
		XPMenuII_ITL.PutText(0, casheShop.getUserShopRoomExp().ToString() + "/" + FormulaUtils.ShopItemNeedExp(casheShop, id + 1).ToString());
		XPMenuII_ITL.Fillamount(0, casheShop.getUserShopRoomExp() / (float)FormulaUtils.ShopItemNeedExp(casheShop, id + 1));
		XPMenuII_ITL.ChangeSpriteWithSize(1, ShopItemUtils.LoadItemSprites((int)casheShop.getUserShopRoomID(), id + 1));
		LeanTween.delayedCall(1.2f, () => {
			XPMenuII_ITL.gameObject.SetActive(false);
		});
	}


	/// <summary>
	/// Displayed exp, counted up by one per arriving icon independently of the stored exp.
	/// </summary>
	int tempAmount;
	int leantweenId_punch;
	void PunchXpMenuII(int id) {
		tempAmount++;
		// A new punch only starts when the previous one has finished, so rapid arrivals don't
		// stack scale tweens.
		if (!LeanTween.isTweening(leantweenId_punch))
			leantweenId_punch = LeanTween.scale(XPMenuII_ITL.TextItems[0].GetComponent<RectTransform>(), Vector3.one, 0.4f).setEase(LeanTweenType.punch).id;
		XPMenuII_ITL.PutText(0, tempAmount.ToString() + "/" + FormulaUtils.ShopItemNeedExp(casheShop, id + 1).ToString());
		XPMenuII_ITL.Fillamount(0, tempAmount / (float)FormulaUtils.ShopItemNeedExp(casheShop, id + 1));
	}

	void CloseXpMenu() {
		XPMenu_ITL.gameObject.SetActive(false);
	}

	/// <summary>
	/// `number` is both the icon count and the exp granted: dropping item 3 sends 3 icons and adds
	/// 3 exp. `target` is the unlock count, which is also the slot index of the next item. With 2
	/// unlocked, icons fly to slot 2, i.e. item 3. From 5 upward nothing flies.
	/// </summary>
	public void FlyExpToNext(int number, int target) {
		if (target >= 5) {
			return;
		}
		bool played = false;
		for (int i = 0; i < number; i++) {
			GameObject _go;
			if (flyExp.Count <= i) {
				// The template is activated only around `Instantiate` so that clones start active
				// while the template stays hidden.
				flyExp_pf.SetActive(true);
				_go = Instantiate(flyExp_pf);
				_go.transform.SetParent(Product_ITL[0].transform.parent);
				_go.transform.localScale = Vector3.one;
				flyExp.Add(_go.GetComponent<RectTransform>());
				flyExp_pf.SetActive(false);
			} else {
				_go = flyExp[i].gameObject;
			}
			RectTransform targetObj = Product_ITL[target].GetComponent<RectTransform>();
			_go.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 3000, 0);
			_go.SetActive(true);
			OpenXpMenuII(target);

			// Each icon bursts to a random point within ±50 of the source over 0.3 s, staggered
			// 0.1 s per index. It then falls 0.4 s into the target slot.
			Vector3 randomVec3 = flyExp_FromObj.anchoredPosition3D + new Vector3(UnityEngine.Random.Range(-50f, 50f), UnityEngine.Random.Range(-50f, 50f), 0);
			LeanTween.move(_go.GetComponent<RectTransform>(), randomVec3, 0.3f).setFrom(flyExp_FromObj.anchoredPosition3D).setDelay(0.1f * i).setOnComplete(() => {
				LeanTween.move(_go.GetComponent<RectTransform>(), targetObj.anchoredPosition3D, 0.4f).setEase(LeanTweenType.easeInCubic).setOnComplete(() => {
					_go.SetActive(false);
					PunchXpMenuII(target);
					// The shared `played` flag captured by every closure makes the first arrival
					// play the particle and grant all exp at once.
					if (!played) {
						Product_ITL[target].ExtraItem[1].GetComponent<ParticleSystem>().Play();
						played = true;
						addShopExp(number);
					}
				});
			});
		}
	}

	/// <summary>
	/// Adds exp to the profile's room for this floor. If the total reaches the need for the next
	/// item, exactly one more item unlocks, with a popup and level 1 for that item; exp is kept,
	/// not reduced. For example, a need of 10 with 8 + 3 = 11 unlocks item 3 → 4. The updated room
	/// is then re-cached.
	/// </summary>
	void addShopExp(int exp) {
		

		UserProfile profile = StaticHelper.GetUserProfile();
		UserShopRoom usr = profile.getUserShopRoomMap()[floorNum + 1];

		usr.setUserShopRoomExp(usr.getUserShopRoomExp() + exp);

		if (usr.getUserShopRoomExp() >= FormulaUtils.ShopItemNeedExp(casheShop, casheShop.getUserShopRoomUnlockItem() + 1)) {
			usr.setUserShopRoomUnlockItem(usr.getUserShopRoomUnlockItem() + 1);
			
			InventoryItemDatabase.getInstance().FinishUpgradeFloor();

			PopUpBoxScript.CallUnlockShopItem(ShopItemUtils.LoadItemSprites((int)usr.getUserShopRoomID(), (int)usr.getUserShopRoomUnlockItem()), GameText.getInstance().GetShopItemName(usr.getUserShopRoomID(), usr.getUserShopRoomUnlockItem()), usr.getUserShopRoomItemMap()[usr.getUserShopRoomUnlockItem()].getShopItemSalesPrice());
			usr.getUserShopRoomItemMap()[usr.getUserShopRoomUnlockItem()].setShopItemLevel(1);
		}

		casheShop = usr;

	}


}
