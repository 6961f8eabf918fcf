using UnityEngine;
using System.Collections.Generic;
using DataObject;

public partial class ShopItemDatabase : MonoBehaviour
{
	/// <summary>
	/// Fills shopItemMap with five items for each shop 1 to 48, keyed 1 to 5 with no gaps, as
	/// ShopRoomDatabase reads them, then calls callBack. Item ids stay at or below 9 because their
	/// names are text keys 700000 + shop * 10 + item, which GameText must already hold.
	/// </summary>
	private void initShopAllItem()
	{
		// The unlock level of each shop's room in ShopRoomDatabase, by shop id (index 0 unused).
		// Prices and goods follow it, so keep the two tables in step.
		int[] roomUnlockLv = { 0, 11, 12, 4, 24, 17, 18, 26, 48, 5, 9, 30, 7, 38, 40, 41, 10, 42, 3, 15, 37, 16, 14, 32, 29, 13, 31, 39, 25, 33, 1, 19, 43, 8, 22, 27, 44, 28, 45, 34, 35, 36, 2, 6, 20, 46, 47, 21, 23 };
		// The room level that opens items 1 to 5, as MelsatixUtils.CheckShopItemIsUnlocked checks it.
		int[] itemUnlockLv = { 0, 1, 3, 5, 7, 8 };
		for (int shop = 1; shop <= 48; shop++) {
			int lv = roomUnlockLv[shop];
			// Goods come from the newest ground-floor market open when the room can first be built
			// (office level lv - 1): the supermarket (goods 1-9), then stationery (11-19) from office
			// level 4, cloth (21-29) from 7, electronics (31-39) from 10 and science (41-49) from 13.
			// Ids 10, 20, 30 and 40 are never used.
			int market = lv < 5 ? 0 : lv < 8 ? 1 : lv < 11 ? 2 : lv < 14 ? 3 : 4;
			shopItemMap.Add(shop, new Dictionary<int, UserShopItem>());
			for (int id = 1; id <= 5; id++) {
				UserShopItem item = new UserShopItem();
				item.setShopItemID(id);
				item.setShopItemBelongRoomID(shop);
				item.setShopItemName(GameText.getInstance().GetShopItemName(shop, id));
				// Item 1 is on sale from the start; the others open at level 1 when unlocked.
				item.setShopItemLevel(id == 1 ? 1 : 0);
				item.setShopItemUnlockOfficeLevel(itemUnlockLv[id]);
				// The price grows 15% per unlock level: 5 to 9 coins at level 1, about 3,500 to 6,400 at 48.
				item.setShopItemSalesPrice(System.Math.Round((4 + id) * System.Math.Pow(1.15, lv - 1)));
				item.setShopItemUpgradeCost(5 * (lv + id));
				item.setShopItemStock(5 + 5 * id);
				item.setShopItemTotalTime(60 * id);
				item.setShopItemGainXP(id);
				item.setShopItemRes1(market * 10 + (lv + id - 2) % 9 + 1);
				item.setShopItemRes1Value(id);
				// Items 4 and 5 also take one supermarket good.
				if (id >= 4) {
					item.setShopItemRes2((lv + id) % 9 + 1);
					item.setShopItemRes2Value(1);
				}
				shopItemMap[shop].Add(id, item);
			}
		}
		callBack();
	}
}
