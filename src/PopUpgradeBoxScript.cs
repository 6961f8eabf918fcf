/*
 * Runs the upgrade popup for either a shop room or one of two storages, chosen by storageNum (1
 * uses the profile's inventory fields, 2 uses setting map keys 7000 and 7001). dataInput or
 * dataInput_storage fills itemType with costs and enhanceType with gains, and makeItem then lays
 * out cost slots, each showing either a ready state or the gems needed to cover the shortfall.
 * RefillSingle spends gems on one slot and rebuilds the layout; Upgrade checks every cost, deducts
 * them, raises the level and closes the box, or else opens the missing-item box with
 * notEnoughCashes. A cost with ID 0 is coins; any other ID n is read from setting map key 1000 + n
 * - 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DataObject;
using System;
using AssemblyCSharp;

public class PopUpgradeBoxScript : MonoBehaviour
{
	public RectTransform Movable;
	public TextInputter TI;
	public GameObject Item_pf;
	public GameObject Enhance_pf;

	public Transform ItemList;
	public Transform NextLevel;
	public Image inventoryBar;
	public Text inventoryText;
	public Text moneyPlusValue;
	public Text ProductSalePricePlus;

	/// <summary>
	/// Cost entries: the ID picks coins or a resource and ShopItemCost holds the amount. Cleared
	/// and refilled by each dataInput call.
	/// </summary>
	private List<UserShopItem> itemType = new List<UserShopItem>();
	/// <summary>
	/// Gain entries: the ID picks the kind of gain and ShopItemSalesPrice holds its amount.
	/// </summary>
	private List<UserShopItem> enhanceType = new List<UserShopItem>();
	/// <summary>
	/// Pooled slot objects; each is named after its index, which RefillSingle parses back to find
	/// its cost entry.
	/// </summary>
	private List<GameObject> item_list = new List<GameObject>();
	private List<GameObject> enhance_list = new List<GameObject>();
	/// <summary>
	/// Filled by checkEnoughItem with every cost the player cannot pay, and handed to the
	/// missing-item box.
	/// </summary>
	private List<UserShopItem> notEnoughCashes = new List<UserShopItem>();
	
	private UserShopRoom userShopRoom;
	/// <summary>
	/// Room map key for this room is dic_id + 1.
	/// </summary>
	private int dic_id;
	private bool isStorage = false;
	private bool hasUnlockNewProduct;
	public GameObject StoragePart;
	
	/// <summary>
	/// 1 selects the inventory storage and 2 the one kept in setting keys 7000/7001; it also picks
	/// the branch in RefreshInventoryBar and Upgrade.
	/// </summary>
	private int storageNum = 1;

	void OnDestroy(){
		userShopRoom = null;
	}

	public void Setup(int _dic_id , UserShopRoom _usr)
	{
	}
	/// <summary>
	/// Also called by Upgrade after a storage level-up to rebuild the slots for the new level.
	/// </summary>
	public void Setup_storage(int num)
	{
		this.storageNum = num;
		isStorage = true;
		dataInput_storage (num);
	}
	/// <summary>
	/// Puts the box at the origin and drops the panel from 2000 units above with an ease-out.
	/// </summary>
	public void Opening()
	{
		GetComponent<Canvas> ().worldCamera = BigUIScript.GetInstance().UICamera;
		GetComponent<Canvas> ().overrideSorting = true;
		this.gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0 , 0);
		Movable.anchoredPosition3D = new Vector3(0, 2000, 0);
		LeanTween.moveY(Movable, 0 , 0.4f).setEase(LeanTweenType.easeOutCubic);

		RefreshInventoryBar ();
	}

	/// <summary>
	/// The bar scale is current/max capped at 1, and the text turns red once current reaches max;
	/// for example 45/40 gives a full bar and red text.
	/// </summary>
	public void RefreshInventoryBar(){
		SmallUIScript.GetInstance ().SetUserExpUI ();
		var up = StaticHelper.GetUserProfile ();
		if (storageNum == 1) {
			inventoryText.text = string.Format ("{0}/{1}",up.getUserCurrentInventory (),up.getUserMaxInventory ());
			inventoryBar.transform.localScale = new Vector3 (Mathf.Min(1f,(float)((double)up.getUserCurrentInventory () / (double)up.getUserMaxInventory ())),1f,1f);
			if ((double)up.getUserCurrentInventory () >= (double)up.getUserMaxInventory ()) {
				inventoryText.color = Color.red;
			} else {
				inventoryText.color = Color.white;
			}
		} else if (storageNum == 2) {
			// Storage 2 counts its contents with calTotal and reads its limit from setting key
			// 7000.
			var tmpCurrentInventory = calTotal ();
			var tmpMaxInventory = (double)up.getUserSettingMap () [7000].getItemValue ();
			inventoryText.text = tmpCurrentInventory + "/" + tmpMaxInventory;
			inventoryBar.transform.localScale = new Vector3 (Mathf.Min(1f,(float)(tmpCurrentInventory/tmpMaxInventory)),1f,1f);
			if (tmpCurrentInventory >= tmpMaxInventory) {
				inventoryText.color = Color.red;
			} else {
				inventoryText.color = Color.white;
			}
		}
	}

	/// <summary>
	/// Sums setting keys 1000 through 1011, twelve keys, each truncated to int, then adds the
	/// number of employee items; for example key values totalling 30 plus 5 employee items give 35.
	/// </summary>
	private int calTotal(){
		var up = StaticHelper.GetUserProfile ();
		var tmp = 0;
		for (int i = 1000; i <= 1011; ++i) {//total ingredient that player holds
			tmp += (int)(double)up.getUserSettingMap () [i].getItemValue ();
		}
		tmp += up.getUserEmployeeItemMap ().Count;
		return tmp;
	}



	/// <summary>
	/// Slides the panel 2000 units up, then destroys the whole box object.
	/// </summary>
	public void Closing(){
		LeanTween.moveY(Movable, 2000 , 0.4f).setEase(LeanTweenType.easeInCubic).setOnComplete(()=>{
			Destroy(this.gameObject);
		});
	}
	
	public void Exit()
	{
		// Closing is ignored while the tutorial is at step 3.
		if (TowerFloorScript.GetInstance().GetTutorNum() == 3) {
			return;
		}
		PopUpBoxScript.KillUpgradeBox();
		
		SoundFXManager.GetInstance().PlayPopExit();
	}
	
	/// <summary>
	/// Checks every cost rather than stopping at the first short one, so notEnoughCashes lists all
	/// shortfalls. At tutorial step 3 it returns true before notEnoughCashes is cleared.
	/// </summary>
	bool checkEnoughItem()
	{
		bool result = true;
		
		if (TowerFloorScript.GetInstance ().GetTutorNum () == 3) {
			return true;
		}
		notEnoughCashes.Clear ();
		UserProfile _usp = StaticHelper.GetUserProfile ();
		for (int i = 0; i < itemType.Count; i++) {
			if (itemType [i].getShopItemID () == 0) {
				if (_usp.getUserCoins () < itemType [i].getShopItemCost ()) {
					notEnoughCashes.Add (itemType [i]);
					result = false;
				}
			} else {
				double num = itemType [i].getShopItemCost ();
				// Resource ID n lives at setting key 1000 + n - 1, so ID 3 reads key 1002.
				double num2 = _usp.getUserSettingMap () [1000 + itemType [i].getShopItemID () - 1].getItemValue ();
				if (num2 < num) {
					notEnoughCashes.Add (itemType [i]);
					result = false;
				}
			}
		}
		
		return result;
	}
	
	/// <summary>
	/// Same test as checkEnoughItem for one slot, without the tutorial bypass and without touching
	/// notEnoughCashes.
	/// </summary>
	bool checkSingleItem(int list_id)
	{
		bool result = true;
		UserProfile _usp = StaticHelper.GetUserProfile ();
		int i = list_id;
		if (itemType [i].getShopItemID () == 0) {
			if (_usp.getUserCoins () < itemType [i].getShopItemCost ()) {
				result = false;
			}
		} else {
			double num = itemType [i].getShopItemCost ();
			double num2 = _usp.getUserSettingMap () [1000 + itemType [i].getShopItemID () - 1].getItemValue ();
			if (num2 < num) {
				result = false;
			}
		}
		
		return result;
	}
	
	/// <summary>
	/// Coin shortfalls convert at 20 coins per gem rounded up: cost 105 with 50 coins leaves 55, 55
	/// / 20 truncates to 2 and the remainder 15 adds one, giving 3. Resource shortfalls cost 20
	/// gems per unit, truncated: a shortfall of 2.5 gives 50. makeItem only calls this for slots
	/// checkSingleItem reports as short.
	/// </summary>
	int checkItemNeedGems(int list_id)
	{
		int result = 999;
		UserProfile _usp = StaticHelper.GetUserProfile ();
		int i = list_id;
		if (itemType [i].getShopItemID () == 0) {
			result = (int)((itemType [i].getShopItemCost () - _usp.getUserCoins ()) / 20d) ;
			if ((itemType [i].getShopItemCost () - _usp.getUserCoins ()) % 20d > 0) {
				result++;
			}
		} else {
			double num = itemType [i].getShopItemCost ();
			double num2 = _usp.getUserSettingMap () [1000 + itemType [i].getShopItemID () - 1].getItemValue ();
			result = (int)((num -num2) * 20);
		}
		
		return result;
	}
	
	/// <summary>
	/// Deducts every cost with no check of its own, so callers must run checkEnoughItem first, as
	/// Upgrade does.
	/// </summary>
	void consumeItem()
	{
		UserProfile _usp = StaticHelper.GetUserProfile ();
		for (int i = 0; i < itemType.Count; i++) {
			if (itemType [i].getShopItemID () == 0) {
				StaticHelper.addUserProfileValue_Coin (0-itemType [i].getShopItemCost ());
			} else {
				StaticHelper.addUserSettingMapValue(1000 + itemType [i].getShopItemID () - 1 , 0 - itemType [i].getShopItemCost ());
			}
		}
		StaticHelper.UpdateUserProfile (_usp);
	}

	/// <summary>
	/// Rechecks all costs after a refill and upgrades only when they are now met.
	/// </summary>
	public void ConsumeAfterRefill(){
		if (checkEnoughItem ()) {
			Upgrade ();
		}
	}

	void dataInput(UserShopRoom _usr)
	{
		// Title is the current level and the localized room name.
		TI.PutText (0 , "Lv." + _usr.getUserShopRoomLevel().ToString()+ " " + GameText.getInstance().GetRoomName((int)_usr.getUserShopRoomID()));
		ProductSalePricePlus.text = GameText.getInstance().langMap[100237];
		itemType.Clear ();
		enhanceType.Clear ();
		Debug.LogError ("_usr.getUserShopRoomUpgradeCurve() : " + _usr.getUserShopRoomUpgradeCurve());
		// Requirements come from the room's upgrade curve at its current level; each non-zero
		// requirement becomes one cost entry, coins first.
		GameRoomUpgrade _gru = ShopRoomDatabase.getInstance().GetRoomUpgradeReq (_usr.getUserShopRoomUpgradeCurve(),_usr.getUserShopRoomLevel());
		if (_gru.getReqCoin () != 0) {
			UserShopItem _usi = new UserShopItem();
			_usi.setShopItemID(0);
			_usi.setShopItemCost(_gru.getReqCoin());
			itemType.Add(_usi);
		}
		
		if (_gru.getReqFdPt () != 0) {
			UserShopItem _usi = new UserShopItem();
			_usi.setShopItemCost(_gru.getReqFdPt());
			itemType.Add(_usi);
		}
		if (_gru.getReqRes1 () != 0) {
			UserShopItem _usi = new UserShopItem();
			_usi.setShopItemID(_gru.getReqRes1());
			_usi.setShopItemCost(_gru.getReqRes1Value());
			itemType.Add(_usi);
		}
		if (_gru.getReqRes2 () != 0) {
			UserShopItem _usi = new UserShopItem();
			_usi.setShopItemID(_gru.getReqRes2());
			_usi.setShopItemCost(_gru.getReqRes2Value());
			itemType.Add(_usi);
		}
		
		if (_gru.getReqRes3 () != 0) {
			UserShopItem _usi = new UserShopItem();
			_usi.setShopItemID(_gru.getReqRes3());
			_usi.setShopItemCost(_gru.getReqRes3Value());
			itemType.Add(_usi);
		}
		
		// Gain IDs: 2 is profit, 1 is speed and 4 is visitors; storage upgrades use ID 3.
		if (_gru.getProfitInc () != 0) {
			UserShopItem _usi = new UserShopItem();
			_usi.setShopItemID(2);
			_usi.setShopItemSalesPrice(_gru.getProfitInc());
			enhanceType.Add(_usi);
		}
		if (_gru.getSpeedInc () != 0) {
			UserShopItem _usi = new UserShopItem();
			_usi.setShopItemID(1);
			_usi.setShopItemSalesPrice(_gru.getSpeedInc());
			enhanceType.Add(_usi);
		}
		
		if (_gru.getVisitorInc () != 0) {
			UserShopItem _usi = new UserShopItem();
			_usi.setShopItemID(4);
			_usi.setShopItemSalesPrice(_gru.getVisitorInc());
			enhanceType.Add(_usi);
		}
		
		
		makeItem ();
	}
	
	/// <summary>
	/// The storage title shows the level from the profile field (storage 1) or setting key 7001
	/// (storage 2). Requirements come from the unlock table for that level.
	/// </summary>
	void dataInput_storage(int num)
	{
		UserProfile _up = StaticHelper.GetUserProfile();
		if (num == 1) {
			TI.PutText (0, "Lv." + _up.getUserProjectInventoryLevel().ToString() + " " + GameText.getInstance ().langMap[100052]);

		} else if(num == 2){
			TI.PutText (0, "Lv."+(int)(double)_up.getUserSettingMap()[7001].getItemValue()+" " + GameText.getInstance().langMap[100052]);
		}

		itemType.Clear ();
		enhanceType.Clear ();
		// Replaced by a database row when num is 1 or 2.
		GameFloor _gf = new GameFloor();
		if (num == 1) {
			_gf = GameUnlockDatabase.getInstance ().GetUnlockStorageByLevel (_up.getUserProjectInventoryLevel ());
		} else if (num == 2){
			_gf = GameUnlockDatabase.getInstance ().GetUnlockTreasureRoomByLevel ((int)_up.getUserSettingMap () [7001].getItemValue ());
		}

		UserShopItem _usi = new UserShopItem ();
		_usi.setShopItemID (0);
		if (num == 1) {
			// The cash cost is never below 100; a table value of 60 becomes 100.
			_usi.setShopItemCost (Mathf.Max (_gf.getReqCash (),100));
		}
		if (num == 2) {
			_usi.setShopItemCost (Mathf.Max (_gf.getReqCash (),100));
		}

		itemType.Add (_usi);
		// An item cost is added only when both its ID and its amount are positive.
		if (_gf.getItem1 () > 0 && _gf.getItem1Value () > 0) {
			_usi = new UserShopItem ();
			_usi.setShopItemID (_gf.getItem1 ());
			_usi.setShopItemCost (_gf.getItem1Value ());
			itemType.Add (_usi);
		}
		
		if (_gf.getItem2 () > 0 && _gf.getItem2Value () > 0) {
			_usi = new UserShopItem ();
			_usi.setShopItemID (_gf.getItem2 ());
			_usi.setShopItemCost (_gf.getItem2Value ());
			itemType.Add (_usi);
		}
		
		if (_gf.getItem3 () > 0  && _gf.getItem3Value () > 0) {
			_usi = new UserShopItem ();
			_usi.setShopItemID (_gf.getItem3 ());
			_usi.setShopItemCost (_gf.getItem3Value ());
			itemType.Add (_usi);
		}

		
		// Storage upgrades always list one gain with ID 3 and amount 5.
		_usi = new UserShopItem ();
		_usi.setShopItemID (3);
		_usi.setShopItemSalesPrice (5);
		enhanceType.Add (_usi);
		
		
		makeItem ();
	}
	
	/// <summary>
	/// Makes sure at least four slots exist, fills slot i from itemType[i] and hides the rest, then
	/// lays out either the storage part or the room's profit and next-level reward.
	/// </summary>
	void makeItem()
	{

		// The template is switched on so its clones start active, then switched off again so the
		// template itself stays hidden.
		Item_pf.SetActive (true);
		for (int i = 0; i < 4; i++) {
			if (i >= item_list.Count) {
				GameObject _go = Instantiate(Item_pf);
				_go.transform.SetParent(ItemList);
				_go.transform.localScale = Vector3.one;
				_go.name = i.ToString();
				_go.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
				item_list.Add(_go);
			}
		}
		Item_pf.SetActive (false);
		
		for (int i = 0;i< item_list.Count;i++) {
			if (i < itemType.Count) {
				item_list[i].SetActive(true);
				var img = item_list[i].GetComponent<ImageTextLinker2D>();
				// Coins show as "$" and resources as "x", with the amount truncated to int.
				if (itemType[i].getShopItemID() == 0){
					img.PutText(0,"$"+((int)itemType[i].getShopItemCost()).ToString());
				}else{
					img.PutText(0,"x"+((int)itemType[i].getShopItemCost()).ToString());
				}
				
				if (itemType[i].getShopItemID() <= 0) {
					img.ChangeSprite (0, itemType [i].getShopItemID ());
				} else {
					img.ChangeSprite (0, itemType [i].getShopItemID ());
				}
				img.ImageItem[0].GetComponent<Image>().SetNativeSize();
				// Child 1 marks a cost that is already met; child 0 shows the gem count needed to
				// cover it.
				if (checkSingleItem(i)){
					img.OnlyOneActive(1);
				}else{
					img.OnlyOneActive(0);
					img.PutText(1,checkItemNeedGems(i).ToString());
				}
				
			} else {
				item_list[i].SetActive(false);
			}
		}
		
		if (isStorage) {
			Enhance_pf.SetActive (false);
			if (StoragePart != null) {
				StoragePart.SetActive (true);
			}
		} else {
			if (StoragePart != null) {
				StoragePart.SetActive(false);
			}
			Enhance_pf.SetActive (true);
			Enhance_pf.GetComponent<ImageTextLinker2D>().OnlyOneActive (0);
			var linker = Enhance_pf.GetComponent<ImageTextLinker2D>();
			linker.ExtraItem[2].SetActive(false);
			linker.ImageItem[0].transform.localScale = new Vector3(1.4f,1.4f,1.4f);
			// Reads userShopRoom directly, so in room mode that field must already be set before
			// makeItem runs.
			moneyPlusValue.text = FormatUtils.FormatDPS (userShopRoom.getUserShopRoomUnitProfit())+ "%";
			// Reset before the switch so only the levels that set it flag a product unlock;
			// Upgrade reads it to pick the level-up sprite.
			hasUnlockNewProduct = false;

			// Levels 2, 4, 6 and 7 unlock a product and show item sprite 2, 3, 4 or 5; levels 1, 3
			// and 5 show text 100199, and level 1 uses the room sign sprite at its normal scale.
			// Any other level keeps the settings made above.
			switch ((int)userShopRoom.getUserShopRoomLevel ()) {//the goods that new level will unlock
			case 1:
				linker.PutText (2,GameText.getInstance().langMap[100199]);
				linker.ChangeSprite(0,SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.roomSignSC).GetSprite((int)userShopRoom.getUserShopRoomID()-1));
				linker.ImageItem[0].transform.localScale = Vector3.one;
				break;
			case 2:
				hasUnlockNewProduct = true;
				linker.ExtraItem[2].SetActive(true);
				linker.PutText (2,GameText.getInstance().langMap[100200]);
				linker.ChangeSprite(0,ShopItemUtils.LoadItemSprites((int)userShopRoom.getUserShopRoomID() , 2));
				break;
			case 3:
			case 5:
				linker.PutText (2,GameText.getInstance().langMap[100199]);
				linker.ChangeSprite(0,2);
				break;
			case 4:
				hasUnlockNewProduct = true;
				linker.ExtraItem[2].SetActive(true);
				linker.PutText (2,GameText.getInstance().langMap[100200]);
				linker.ChangeSprite(0,ShopItemUtils.LoadItemSprites((int)userShopRoom.getUserShopRoomID() , 3));
				break;
			case 6:
				hasUnlockNewProduct = true;
				linker.ExtraItem[2].SetActive(true);
				linker.PutText (2,GameText.getInstance().langMap[100200]);
				linker.ChangeSprite(0,ShopItemUtils.LoadItemSprites((int)userShopRoom.getUserShopRoomID() , 4));
				break;
			case 7:
				hasUnlockNewProduct = true;
				linker.ExtraItem[2].SetActive(true);
				linker.PutText (2,GameText.getInstance().langMap[100200]);
				linker.ChangeSprite(0,ShopItemUtils.LoadItemSprites((int)userShopRoom.getUserShopRoomID() , 5));
				break;
			}
			
			linker.GetImage (0).SetNativeSize ();
		}
	}
	
	/// <summary>
	/// Coins are bought in whole 20-coin units, so a 55-coin shortfall costs 3 gems and grants 60
	/// coins. Resources get exactly the shortfall added, at 20 gems per unit truncated. When gems
	/// are too few, the diamond box opens and nothing changes.
	/// </summary>
	void fillItemWithGem(UserShopItem _usi)
	{
		UserProfile _usp = StaticHelper.GetUserProfile ();
		if (_usi.getShopItemID () == 0) {
			int num = (int) ((_usi.getShopItemCost () - _usp.getUserCoins ()) / 20);
			if ((_usi.getShopItemCost () - _usp.getUserCoins ()) % 20 > 0) {
				num++;
			}
			if (_usp.getUserDiamond () >= num) {
				StaticHelper.addUserProfileValue_Coin (num*20);
				StaticHelper.addUserProfileValue_Gem ( 0-num);
			} else {
				PopUpBoxScript.CallAnyToDiamond();
			}
		} else {
			double num1 = _usi.getShopItemCost ();
			double num2 = _usp.getUserSettingMap () [1000 + _usi.getShopItemID () - 1].getItemValue ();
			int num = (int)((num1 - num2) * 20);
			if (_usp.getUserDiamond () >= num) {
				StaticHelper.addUserSettingMapValue(1000 + _usi.getShopItemID () - 1 , (num1-num2));
				StaticHelper.addUserProfileValue_Gem ( 0-num);
			}else{
				PopUpBoxScript.CallAnyToDiamond();
			}
		}
	}
	
	public void RefillSingle(GameObject _go)
	{
		// The slot's index comes from the name makeItem gave it.
		int cc = Convert.ToInt32 (_go.name);
		if (!checkSingleItem (cc)) {
			fillItemWithGem(itemType[cc]);
			// Rebuilds the slots so each one's ready or gem state reflects the new balance.
			if (!isStorage) {
				dataInput (userShopRoom);
			} else {
				dataInput_storage (storageNum);
			}
		}
	}
	
	public void Upgrade()
	{
		// Order: check all costs, deduct them, raise the level, save the profile, refresh the
		// views, then close the box.
		if (checkEnoughItem ()) {
			consumeItem();
			
			if (isStorage) {
				var _usp = StaticHelper.GetUserProfile ();
				if (storageNum == 1) {
					_usp.setUserProjectInventoryLevel (_usp.getUserProjectInventoryLevel () + 1);
					// Max inventory is 40 + (level - 1) * 10, so level 3 gives 60; storage 2
					// applies the same formula from key 7001 into key 7000.
					_usp.setUserMaxInventory (40 + (_usp.getUserProjectInventoryLevel () - 1) * 10);
				} else if (storageNum == 2){
					_usp.getUserSettingMap()[7001].setItemValue((double)_usp.getUserSettingMap()[7001].getItemValue()+1);
					_usp.getUserSettingMap()[7000].setItemValue(40+((double)_usp.getUserSettingMap()[7001].getItemValue()-1)*10);
				}
				StaticHelper.UpdateUserProfile(_usp);
				
				// Rebuilds the slots for the new level before the refresh calls and KillUpgradeBox
				// run.
				Setup_storage (storageNum);
				if (storageNum == 1) {
					PopUpBoxScript.RefreshStoreage();
				} else if (storageNum == 2) {
					PopUpBoxScript.RefreshStoreageII ();
				}
				PopUpBoxScript.KillUpgradeBox();
				SmallUIScript.GetInstance().SetUserExpUI();
				SoundFXManager.GetInstance().PlaySpendDiamondToPurchase();
			}else{
				UserProfile _usp = StaticHelper.GetUserProfile ();
				UserShopRoom _usr = _usp.getUserShopRoomMap()[dic_id+1];
				_usr.setUserShopRoomLevel(_usp.getUserShopRoomMap()[dic_id+1].getUserShopRoomLevel()+1);
				// Unit profit is recomputed after the level is raised, so it reflects the new
				// level.
				_usr.setUserShopRoomUnitProfit (FormulaUtils.AssignUnitProfitToRoom (_usp.getUserShopRoomMap()[dic_id+1]));
				StaticHelper.UpdateUserProfile(_usp);
				TowerFloorScript.GetInstance().RefreshList();
				TowerFloorScript.GetInstance().GetFloorObject(dic_id).RefreshShop();
				TowerFloorScript.GetInstance().GetFloorObject(dic_id).FlashOutFlash();
				InventoryItemDatabase.getInstance().FinishUpgradeFloor();
				PopUpBoxScript.KillUpgradeBox();
				// hasUnlockNewProduct from the last makeItem picks between the unlocked product's
				// sprite and the room sign sprite.
				if (hasUnlockNewProduct) {
					RoomUpgradeInfo.GetInstance().PlayLevelUp(hasUnlockNewProduct,dic_id,_usr,ShopItemUtils.LoadItemSprites((int)userShopRoom.getUserShopRoomID() , (int)userShopRoom.getUserShopRoomLevel()-1));
				} else {
					RoomUpgradeInfo.GetInstance().PlayLevelUp(hasUnlockNewProduct,dic_id,_usr,SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.roomSignSC).GetSprite((int)userShopRoom.getUserShopRoomID()-1));

				}
				InventoryItemDatabase.getInstance().FinishUpgradeFloor();
				ZoomUIScript.GetInstance().CheckCanUpgradeRoom();
			}
			

			// At tutorial step 3 the tutorial advances after either kind of upgrade.
			if (TowerFloorScript.GetInstance ().GetTutorNum () == 3) {
				LateTutorScript.GetInstance ().OnClick ();
			}
		} else {
			// On failure the missing-item box gets the title text, the shortfall list and this
			// box.
			PopUpBoxScript.CallMissingItemBox(TI.TextItems[0].GetComponent<Text>().text ,notEnoughCashes,this);
		}
	}
	
}
