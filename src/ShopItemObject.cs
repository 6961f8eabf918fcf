/*
 * Drives one item tile in a shop room list. Setup shows the level, picks locked or unlocked
 * visuals and keeps copies of the item and room. Selecting reports the item to the
 * ShopRoom_ItemPart singleton, which positions the info box and can call itemUpgraded back. That
 * method pays the cost, raises the level and reruns Setup and Selected so the tile and box show
 * the new level. Drag handling only acts on instances that Setup was never called on.
 */
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;


public class ShopItemObject : MonoBehaviour {

	public GameObject SelectedFrame;
	public Image itemIcon;

	public GameObject LockedItem;
	public GameObject UnlockedItem;

	public GameObject hiddenUnlockIcon;
	public GameObject normalUnlockIcon;

	public Text unlockLevelText;

	public Text LevelText;



	public ParticleSystem UpgradeParticle;

    private bool isShopItem = false;

	DataObject.UserShopItem cacheItem = new DataObject.UserShopItem ();
	DataObject.UserShopRoom cacheRoom = new DataObject.UserShopRoom ();

	bool isLocked = true;

    //Setup for shop
	public void Setup (DataObject.UserShopItem _usi, DataObject.UserShopRoom _usr, Sprite sp) {
		LevelText.text = "Lv." + _usi.getShopItemLevel ();
		if (_usi.getShopItemLevel () > 0) {

           // Type 12 items stay hidden unless user setting 508 is above zero; a worth of 0 picks
           // the hidden icon, any other worth picks the normal one, and the worth is shown as the
           // unlock level.
           if(_usi.getShopItemType() != (ObscuredInt)12){
               ItemUnlocked ();
           }else{
               if((int)StaticHelper.getUserSettingMapItem(508).getItemValue() > 0){
                   if((int)_usi.getShopItemWorth() == 0){
                       hiddenUnlockIcon.SetActive (true);
                       normalUnlockIcon.SetActive (false);
                   }else{
                       normalUnlockIcon.SetActive (true);
                       hiddenUnlockIcon.SetActive (false);
                   }
                   unlockLevelText.text = "Lv." + _usi.getShopItemWorth();
                   ItemUnlocked ();
               }else{
                   this.gameObject.SetActive(false);
               }
           }

		} else {
			ItemLocked ();
		}

		cacheItem.copyFrom (_usi);
		cacheRoom.copyFrom (_usr);
		itemIcon.sprite = sp;
        isShopItem = true;

	}


	void ItemUnlocked () {
		UnlockedItem.SetActive (true);
		LockedItem.SetActive (false);
		isLocked = false;
	}

	void ItemLocked () {
		LockedItem.SetActive (true);
		isLocked = true;
	}

	public void NonSelected () {
		SelectedFrame.SetActive (false);
	}

	public void Selected () {
		ShopRoom_ItemPart.GetInstance ().SelectedItem (cacheItem, this.gameObject.transform.position.x, this);

		SelectedFrame.SetActive (true);
	}

	public void itemUpgraded () {
		// The cost is computed from cacheItem before the level rises, so the coins paid match the
		// price shown for the current level.
		StaticHelper.addUserProfileValue_Coin (-1.0 * FormulaUtils.CalculateItemUpgradeCost (cacheItem));

		cacheItem.setShopItemLevel (cacheItem.getShopItemLevel () + 1);

		UpgradeParticle.Stop ();
		UpgradeParticle.Play ();

		// The room is passed as a separate copy, so Setup's copyFrom into cacheRoom reads from a
		// different object.
		DataObject.UserShopRoom tempRoomCache = new DataObject.UserShopRoom ();
		tempRoomCache.copyFrom (cacheRoom);

		this.Setup (cacheItem, tempRoomCache, itemIcon.sprite);

		Selected ();
	}

	public bool ItemIsLocked () {
		return isLocked;
	}

	public void ItemNotClick () {
		Debug.Log ("1");
	}
    //function when drag in shop room
	public void OnDrag () {
        if(!isShopItem){
    		if (isLocked) {
                StaticHelper.ShowPopUpMessage("This item is locked.");
    		} else {
                
    			ShopRoom_ItemPart.GetInstance ().ItemDragging ();
    			ZoomUIScript.GetInstance ().BeginDrag (itemIcon.sprite, this);

    			itemIcon.gameObject.SetActive (false);

    		}

        }
    
	}

	public void EndDrag () {
		ShopRoom_ItemPart.GetInstance ().ItemEndDragging ();

		itemIcon.gameObject.SetActive (true);

		ZoomUIScript.GetInstance ().EndDrag (cacheItem);
	}

}
