/*
 * Keeps shop items in a two-level map, by shop ID and then by an int key, behind a static
 * instance; initDatabase stores the callback before calling initShopAllItem.
 */
using UnityEngine;
using System.Collections.Generic;
using DataObject;

public partial class ShopItemDatabase : MonoBehaviour
{
    private ShopItemDatabase.DispatchCallback callBack;    
    private static ShopItemDatabase instance = new ShopItemDatabase();
    private Dictionary<int, Dictionary<int, UserShopItem>> shopItemMap = new Dictionary<int, Dictionary<int, UserShopItem>>();
    public static ShopItemDatabase getInstance()
    {
        return instance;
    }
    public Dictionary<int, Dictionary<int, UserShopItem>> GetFullItemMap()
    {
        // Returns the live map, so callers' edits change the stored data.
        return shopItemMap;
    }
    public Dictionary<int, UserShopItem> GetShopItemMap_ByShopID(int ShopID)
    {
        // An unknown shop ID yields null, not an empty map.
        if (shopItemMap.ContainsKey(ShopID))
        {
            return shopItemMap[ShopID];            
        }
        else
        {
            return null;
        }
    }
    public void initDatabase(MonoBehaviour mono, DispatchCallback _callBack)
    {
        // Set first so the callback is already stored while initShopAllItem runs.
        callBack = _callBack;

        initShopAllItem();

    }


}
