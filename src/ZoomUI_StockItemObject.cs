/*
 * One row of the restock list, showing a shop item's icon, level, name, price and sell time,
 * looked up by item id in the room's item map. A level above 0 shows the Unlocked panel; otherwise
 * the Locked panel shows. ResearchItem sets the level to 1 and redraws. ReStockItem sends the
 * row's id to the shared ZoomUI_ItemList instance.
 */
using UnityEngine;
using UnityEngine.UI;

using AssemblyCSharp;
using DataObject;

public class ZoomUI_StockItemObject : MonoBehaviour {

	public Image itemIcon;

	public Text LevelText;
	public Text NameText;
	public Text profitText;
	public Text sellingTime;

	public GameObject Unlocked;
	public GameObject Locked;

	private UserShopRoom cacheShopRoom;
	private int cacheID;
	
	public void Setup(UserShopRoom _usr,int ItemID){
		cacheShopRoom = _usr;
		cacheID = ItemID;

        itemIcon.sprite = ShopItemUtils.LoadItemSprites((int)cacheShopRoom.getUserShopRoomID() , ItemID);
        
		LevelText.text = "Lv."+_usr.getUserShopRoomItemMap()[ItemID].getShopItemLevel();
		NameText.text = _usr.getUserShopRoomItemMap()[ItemID].getShopItemName();
		profitText.text = "x" + FormatUtils.FormatCoins(_usr.getUserShopRoomItemMap()[ItemID].getShopItemSalesPrice());
		sellingTime.text = FormatUtils.TimeInMinHour(_usr.getUserShopRoomItemMap()[ItemID].getShopItemTotalTime());

		Unlocked.SetActive (_usr.getUserShopRoomItemMap()[ItemID].getShopItemLevel() > 0);
		Locked.SetActive ( _usr.getUserShopRoomItemMap()[ItemID].getShopItemLevel() <= 0);
	}

	public void ResearchItem(){
		// Writes straight to the room's item map, so the following Setup shows the row as
		// unlocked.
		cacheShopRoom.getUserShopRoomItemMap()[cacheID].setShopItemLevel(1);
		Setup(cacheShopRoom,cacheID);
	}

	public void ReStockItem(){
		ZoomUI_ItemList.GetInstance().SelectItemToRestock(cacheID);
	}
}
