/*
 * Builds and controls the item strip of a shop room and its shared info box. Setup replaces all
 * tiles with one ShopItemObject per room item. Tiles call back through the static instance set in
 * Awake to select themselves, flag dragging and request upgrades. The last selected item and tile
 * are remembered, so ItemUpgrade can check coins before asking that tile to upgrade.
 */
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class ShopRoom_ItemPart : MonoBehaviour {

	public ShopItemObject itemObject_Clone;

	public Transform normalItemList;
	public Transform hiddenItemBox;

	public RectTransform ScrollListRect;

	public Text itemNameText;
	public Text BaseProfitText;

	public Text UpgradeText;

	public Text NameAndLevelText;

	public GameObject AssignWarning;

	public GameObject RankBox;
	public GameObject RankBox_Arrow;
	public Image Grade;
	public Image Grade_Plus;
	DataObject.UserEmployee cacheEmployee;
	Dictionary <int, ShopItemObject> itemMap = new Dictionary <int, ShopItemObject> (); 
	Dictionary <int, Sprite> itemSpriteMap = new Dictionary <int, Sprite> ();

	DataObject.UserShopItem SelectingItem;
	ShopItemObject SelectingItemObject;

	static ShopRoom_ItemPart Instance;

	bool dragging = false;

	int lastUnlocked = 0;

	public static ShopRoom_ItemPart GetInstance () {
		return Instance;
	}

	void Awake () {
		Instance = this;
	}

	public void Setup (DataObject.UserShopRoom _usr) {

		Debug.Log ("something");
		MoveOutRankBox ();

		// Old tiles are destroyed before the maps are rebuilt, so calling Setup again does not
		// leave stale tiles in the list.
		foreach (ShopItemObject sio in itemMap.Values) {
			GameObject.Destroy (sio.gameObject);
		}
		itemMap.Clear ();
		itemMap = new Dictionary <int, ShopItemObject> ();

		itemSpriteMap.Clear ();
		itemSpriteMap = new Dictionary<int, Sprite> ();
		if (_usr.getUserShopRoomEmployeeMap ().ContainsKey ((ObscuredInt)1)) {
			cacheEmployee = _usr.getUserShopRoomEmployeeMap () [(ObscuredInt)1];
		}
		int itemCounter = 1;
		// Items are looked up by keys 1 to Count, so the room's item map must hold every key in
		// that range for each lookup to find an item.
		for (int i = 1; i <= _usr.getUserShopRoomItemMap ().Count; i++) {
			ShopItemObject item = GameObject.Instantiate<ShopItemObject> (this.itemObject_Clone);
			DataObject.UserShopItem cacheItem = _usr.getUserShopRoomItemMap () [(ObscuredInt)i];

			item.transform.SetParent (this.normalItemList);
			item.transform.localPosition = new Vector3 (150 * (itemCounter - 1), 0, 0);
			itemCounter ++;
			item.transform.localScale = Vector3.one;

			Sprite sp = ShopItemUtils.LoadItemSprites ((int)_usr.getUserShopRoomID (), (int)cacheItem.getShopItemID ());

			item.Setup (cacheItem, _usr, sp);
			itemMap.Add (i, item);
			itemSpriteMap.Add (i, sp);
		}

		// Width grows by 140 per tile with a 750 minimum: 3 tiles give 420, so 750 is used; 10
		// tiles give 1400.
		ScrollListRect.sizeDelta = new Vector2 ( Mathf.Max (750, 140 * (itemCounter - 1) ) , ScrollListRect.sizeDelta.y);

		if (_usr.getUserShopRoomEmployeeMap ().ContainsKey ((ObscuredInt)1)) {
			AssignWarning.SetActive (false);
		} else {
			AssignWarning.SetActive (true);
		}

		dragging = false;
	}

	public Dictionary<int, Sprite> GetUnlockedItemSprite () {
		return itemSpriteMap;
	}

	public void SelectedItem (DataObject.UserShopItem _usi, float itemPos_X, ShopItemObject _sio) {
		// Selection is ignored while a tile is being dragged.
		if (!dragging) {

			foreach (ShopItemObject sio in itemMap.Values) {
				sio.NonSelected ();
			}

			SelectingItem = _usi;
			SelectingItemObject = _sio;
			// The box is parked at x 2000 and only shifted when the arrow's local x passes ±160,
			// by the overflow times 3.3/440; a local x of 200 moves it to 2000.3.
			RankBox.transform.position = new Vector3(2000, -3.2f, 100);
			RankBox_Arrow.transform.position = new Vector3 (itemPos_X + 0.6f, -3.2f, 100);

			if (RankBox_Arrow.transform.localPosition.x < -160) {
					RankBox.transform.position = new Vector3(2000 - (-160 - RankBox_Arrow.transform.localPosition.x) * 3.3f / 440 , -3.2f, 100);
			}else if ( RankBox_Arrow.transform.localPosition.x > 160 ){
					RankBox.transform.position = new Vector3(2000 + (RankBox_Arrow.transform.localPosition.x - 160) * 3.3f / 440 , -3.2f, 100);
			}

			// Set again after RankBox may have moved, keeping the arrow at the item's x.
			RankBox_Arrow.transform.position = new Vector3 (itemPos_X + 0.6f, -3.2f, 100);
			BaseProfitText.text = FormatUtils.FormatCoins (FormulaUtils.CalculateItemSalesPrice (_usi));

			itemNameText.text = "Lv." + _usi.getShopItemLevel () + _usi.getShopItemName () ;

			UpgradeText.text = FormatUtils.FormatCostNoSign (FormulaUtils.CalculateItemUpgradeCost (_usi));
		}
	}

	public void ItemUpgrade () {
		// A cost equal to the coin balance is allowed; only a higher cost opens the popup and
		// skips the upgrade.
		if (FormulaUtils.CalculateItemUpgradeCost (SelectingItem) > StaticHelper.GetUserProfile ().getUserCoins ()) {
			
			PopUpBoxScript.CallAnyToCoind (FormulaUtils.CalculateItemUpgradeCost (SelectingItem));
			return;
		}
		SelectingItemObject.itemUpgraded ();
	}

	public void ItemDragging () {
		dragging = true;
	}

	public void ItemEndDragging () {
		dragging = false;
	}

	public void OnsuperCancelUnSelectItem () {
		
		foreach (ShopItemObject sio in itemMap.Values) {
			sio.NonSelected ();
		}

		MoveOutRankBox ();

	}

	public void MoveOutRankBox () {
		// A y of -10 sits lower than the -3.2 used when the box is shown.
		RankBox.transform.position = new Vector3(2000, -10, 100);
	}

}
