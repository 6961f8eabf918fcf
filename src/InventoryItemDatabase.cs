/*
 * Builds a fixed table of shop room upgrade templates keyed 1 to 49. When a floor upgrade
 * finishes, it copies the templates the player has unlocked into the player's per-shop room maps.
 * A single shared instance is reached through getInstance, and initDatabase must be called once to
 * fill itemMap, after which the stored callback is invoked so the caller can continue.
 * FinishUpgradeFloor walks the profile's shop rooms and their items; for each unlocked item's
 * resource IDs it makes sure a project-inventory entry exists and hands the ID to AddMarketGoods.
 * AddMarketGoods uses GetTargetMap to pick one of five shop maps by the ID's range of ten and
 * stores a copy of the matching template under the ID's last digit.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using CodeStage.AntiCheat;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;

/*
 * This class holds the shop room upgrade data list.
 */

public class InventoryItemDatabase
{
	/*********************** Declaration ****************************/
	public delegate void DispatchCallback();  //Declear a delegate, used for call back to InventoryManager
	/// <summary>
	/// Set by initDatabase and invoked once at the end of initItemList; it stays null until
	/// initDatabase has run.
	/// </summary>
	private DispatchCallback callBack;  //Crete an instance for the delegate declared above
    /// <summary>
    /// Template rooms keyed by their own room ID, 1 to 49, in blocks of ten; the block an ID falls
    /// in decides which profile shop map AddMarketGoods writes to. Only initItemList fills it.
    /// </summary>
    private Dictionary<int, UserShopRoom> itemMap = new Dictionary<int, UserShopRoom>(); 

	/// <summary>
	/// Created when the class is first used, so every caller of getInstance shares this object and
	/// its itemMap.
	/// </summary>
	private static InventoryItemDatabase instance = new InventoryItemDatabase();
	public static InventoryItemDatabase getInstance ()
	{
		return instance;
	}

    /// <summary>
    /// Returns the live dictionary rather than a copy, so any change a caller makes is seen later
    /// when AddMarketGoods copies templates out of it.
    /// </summary>
    public Dictionary<int, UserShopRoom> GetItemMap()
    {
        return itemMap;
    }

	/// <summary>
	/// Must run only once: a second call would add keys 1 to 49 again, and Dictionary.Add throws
	/// ArgumentException on a duplicate key. _callBack must be non-null, because initItemList
	/// invokes it without a check.
	/// </summary>
	public void initDatabase(MonoBehaviour mono, DispatchCallback _callBack)
	{
		callBack = _callBack;

		initItemList ();
	}
		
	/************************** Load Item List ********************************/
	private void initItemList()
	{
        // Fills itemMap with hard-coded templates in five blocks split by dashed comments: 1-10,
        // 11-20, 21-30, 31-40 and 41-49. The key passed to each Add matches the ID set on the
        // room, which AddMarketGoods relies on when it looks a template up by ID.
        UserShopRoom temp = null;
        temp = new UserShopRoom();
        temp.setUserShopRoomID(1);
        temp.setUserShopRoomUpgradeCost(9);
        temp.setUserShopRoomStock(5);
        // Upgrade times are written as a value halved with integer division, so 180/2 stores 90
        // and 1800/2 stores 900; every value listed is even, so no remainder is dropped.
        temp.setUserShopRoomUpgradeTime(180/2);
        itemMap.Add(1, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(2);
        temp.setUserShopRoomUpgradeCost(23);
        temp.setUserShopRoomStock(6);
        temp.setUserShopRoomUpgradeTime(240/2);
        itemMap.Add(2, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(3);
        temp.setUserShopRoomUpgradeCost(22);
        temp.setUserShopRoomStock(5);
        temp.setUserShopRoomUpgradeTime(240/2);
        itemMap.Add(3, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(4);
        temp.setUserShopRoomUpgradeCost(20);
        temp.setUserShopRoomStock(5);
        temp.setUserShopRoomUpgradeTime(240/2);
        itemMap.Add(4, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(5);
        temp.setUserShopRoomUpgradeCost(35);
        temp.setUserShopRoomStock(6);
        temp.setUserShopRoomUpgradeTime(720/2);
        itemMap.Add(5, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(6);
        temp.setUserShopRoomUpgradeCost(25);
        temp.setUserShopRoomStock(6);
        temp.setUserShopRoomUpgradeTime(960/2);
        itemMap.Add(6, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(7);
        temp.setUserShopRoomUpgradeCost(23);
        temp.setUserShopRoomStock(6);
        temp.setUserShopRoomUpgradeTime(1200/2);
        itemMap.Add(7, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(8);
        temp.setUserShopRoomUpgradeCost(26);
        temp.setUserShopRoomStock(5);
        temp.setUserShopRoomUpgradeTime(1280/2);
        itemMap.Add(8, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(9);
        temp.setUserShopRoomUpgradeCost(30);
        temp.setUserShopRoomStock(5);
        temp.setUserShopRoomUpgradeTime(1440/2);
        itemMap.Add(9, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(10);
        // Entries 10, 20, 30 and 40 close their blocks with zero cost, stock and time.
        // AddMarketGoods would store such an entry under key 0 of its shop map, since 10 % 10 = 0.
        temp.setUserShopRoomUpgradeCost(0);
        temp.setUserShopRoomStock(0);
        temp.setUserShopRoomUpgradeTime(0);
        itemMap.Add(10, temp);
        //-------------------------------------
        temp = new UserShopRoom();
        temp.setUserShopRoomID(11);
        temp.setUserShopRoomUpgradeCost(12);
        temp.setUserShopRoomStock(6);
        temp.setUserShopRoomUpgradeTime(240/2);
        itemMap.Add(11, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(12);
        temp.setUserShopRoomUpgradeCost(20);
        temp.setUserShopRoomStock(5);
        temp.setUserShopRoomUpgradeTime(600/2);
        itemMap.Add(12, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(13);
        temp.setUserShopRoomUpgradeCost(22);
        temp.setUserShopRoomStock(5);
        temp.setUserShopRoomUpgradeTime(720/2);
        itemMap.Add(13, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(14);
        temp.setUserShopRoomUpgradeCost(24);
        temp.setUserShopRoomStock(6);
        temp.setUserShopRoomUpgradeTime(840/2);
        itemMap.Add(14, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(15);
        temp.setUserShopRoomUpgradeCost(26);
        temp.setUserShopRoomStock(5);
        temp.setUserShopRoomUpgradeTime(960/2);
        itemMap.Add(15, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(16);
        temp.setUserShopRoomUpgradeCost(30);
        temp.setUserShopRoomStock(6);
        temp.setUserShopRoomUpgradeTime(1200/2);
        itemMap.Add(16, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(17);
        temp.setUserShopRoomUpgradeCost(40);
        temp.setUserShopRoomStock(8);
        temp.setUserShopRoomUpgradeTime(1280/2);
        itemMap.Add(17, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(18);
        temp.setUserShopRoomUpgradeCost(45);
        temp.setUserShopRoomStock(8);
        temp.setUserShopRoomUpgradeTime(1440/2);
        itemMap.Add(18, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(19);
        temp.setUserShopRoomUpgradeCost(50);
        temp.setUserShopRoomStock(6);
        temp.setUserShopRoomUpgradeTime(1800/2);
        itemMap.Add(19, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(20);
        temp.setUserShopRoomUpgradeCost(0);
        temp.setUserShopRoomStock(0);
        temp.setUserShopRoomUpgradeTime(0);
        itemMap.Add(20, temp);
        //-------------------------------------
        temp = new UserShopRoom();
        temp.setUserShopRoomID(21);
        temp.setUserShopRoomUpgradeCost(28);
        temp.setUserShopRoomStock(5);
        temp.setUserShopRoomUpgradeTime(360/2);
        itemMap.Add(21, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(22);
        temp.setUserShopRoomUpgradeCost(32);
        temp.setUserShopRoomStock(5);
        temp.setUserShopRoomUpgradeTime(600/2);
        itemMap.Add(22, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(23);
        temp.setUserShopRoomUpgradeCost(40);
        temp.setUserShopRoomStock(6);
        temp.setUserShopRoomUpgradeTime(720/2);
        itemMap.Add(23, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(24);
        temp.setUserShopRoomUpgradeCost(48);
        temp.setUserShopRoomStock(8);
        temp.setUserShopRoomUpgradeTime(720/2);
        itemMap.Add(24, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(25);
        temp.setUserShopRoomUpgradeCost(45);
        temp.setUserShopRoomStock(6);
        temp.setUserShopRoomUpgradeTime(720/2);
        itemMap.Add(25, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(26);
        temp.setUserShopRoomUpgradeCost(55);
        temp.setUserShopRoomStock(6);
        temp.setUserShopRoomUpgradeTime(960/2);
        itemMap.Add(26, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(27);
        temp.setUserShopRoomUpgradeCost(60);
        temp.setUserShopRoomStock(6);
        temp.setUserShopRoomUpgradeTime(1280/2);
        itemMap.Add(27, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(28);
        temp.setUserShopRoomUpgradeCost(70);
        temp.setUserShopRoomStock(6);
        temp.setUserShopRoomUpgradeTime(1800/2);
        itemMap.Add(28, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(29);
        temp.setUserShopRoomUpgradeCost(90);
        temp.setUserShopRoomStock(6);
        temp.setUserShopRoomUpgradeTime(2160/2);
        itemMap.Add(29, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(30);
        temp.setUserShopRoomUpgradeCost(0);
        temp.setUserShopRoomStock(0);
        temp.setUserShopRoomUpgradeTime(0);
        itemMap.Add(30, temp);
        //-------------------
        temp = new UserShopRoom();
        temp.setUserShopRoomID(31);
        temp.setUserShopRoomUpgradeCost(35);
        temp.setUserShopRoomStock(8);
        temp.setUserShopRoomUpgradeTime(480/2);
        itemMap.Add(31, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(32);
        temp.setUserShopRoomUpgradeCost(42);
        temp.setUserShopRoomStock(7);
        temp.setUserShopRoomUpgradeTime(600/2);
        itemMap.Add(32, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(33);
        temp.setUserShopRoomUpgradeCost(46);
        temp.setUserShopRoomStock(8);
        temp.setUserShopRoomUpgradeTime(720/2);
        itemMap.Add(33, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(34);
        temp.setUserShopRoomUpgradeCost(50);
        temp.setUserShopRoomStock(8);
        temp.setUserShopRoomUpgradeTime(960/2);
        itemMap.Add(34, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(35);
        temp.setUserShopRoomUpgradeCost(54);
        temp.setUserShopRoomStock(8);
        temp.setUserShopRoomUpgradeTime(1080/2);
        itemMap.Add(35, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(36);
        temp.setUserShopRoomUpgradeCost(58);
        temp.setUserShopRoomStock(6);
        temp.setUserShopRoomUpgradeTime(1280/2);
        itemMap.Add(36, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(37);
        temp.setUserShopRoomUpgradeCost(64);
        temp.setUserShopRoomStock(5);
        temp.setUserShopRoomUpgradeTime(1800/2);
        itemMap.Add(37, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(38);
        temp.setUserShopRoomUpgradeCost(82);
        temp.setUserShopRoomStock(6);
        temp.setUserShopRoomUpgradeTime(2160/2);
        itemMap.Add(38, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(39);
        temp.setUserShopRoomUpgradeCost(95);
        temp.setUserShopRoomStock(8);
        temp.setUserShopRoomUpgradeTime(2400/2);
        itemMap.Add(39, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(40);
        temp.setUserShopRoomUpgradeCost(0);
        temp.setUserShopRoomStock(0);
        temp.setUserShopRoomUpgradeTime(0);
        itemMap.Add(40, temp);
        //----------------------------------
        temp = new UserShopRoom();
        // The last block stops at 49 and there is no entry 50, although GetTargetMap sends IDs 41
        // to 50 to the science mall map.
        temp.setUserShopRoomID(41);
        temp.setUserShopRoomUpgradeCost(36);
        temp.setUserShopRoomStock(3);
        temp.setUserShopRoomUpgradeTime(480/2);
        itemMap.Add(41, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(42);
        temp.setUserShopRoomUpgradeCost(42);
        temp.setUserShopRoomStock(3);
        temp.setUserShopRoomUpgradeTime(600/2);
        itemMap.Add(42, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(43);
        temp.setUserShopRoomUpgradeCost(46);
        temp.setUserShopRoomStock(4);
        temp.setUserShopRoomUpgradeTime(600/2);
        itemMap.Add(43, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(44);
        temp.setUserShopRoomUpgradeCost(48);
        temp.setUserShopRoomStock(4);
        temp.setUserShopRoomUpgradeTime(720/2);
        itemMap.Add(44, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(45);
        temp.setUserShopRoomUpgradeCost(56);
        temp.setUserShopRoomStock(3);
        temp.setUserShopRoomUpgradeTime(960/2);
        itemMap.Add(45, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(46);
        temp.setUserShopRoomUpgradeCost(64);
        temp.setUserShopRoomStock(3);
        temp.setUserShopRoomUpgradeTime(1280/2);
        itemMap.Add(46, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(47);
        temp.setUserShopRoomUpgradeCost(82);
        temp.setUserShopRoomStock(4);
        temp.setUserShopRoomUpgradeTime(1800/2);
        itemMap.Add(47, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(48);
        temp.setUserShopRoomUpgradeCost(95);
        temp.setUserShopRoomStock(4);
        temp.setUserShopRoomUpgradeTime(2400/2);
        itemMap.Add(48, temp);
        temp = new UserShopRoom();
        temp.setUserShopRoomID(49);
        temp.setUserShopRoomUpgradeCost(120);
        temp.setUserShopRoomStock(3);
        temp.setUserShopRoomUpgradeTime(3600/2);
        itemMap.Add(49, temp);

		// Invoked synchronously after all 49 entries are added, so the callback always sees a
		// complete itemMap.
		callBack.Invoke ();
	}

    /// <summary>
    /// Runs after a floor upgrade: it records setting 1406 as 1.0, then for each unlocked item in
    /// each of the profile's shop rooms, makes sure both resource IDs have a project-inventory
    /// entry and a room copy in the matching shop map.
    /// </summary>
    public void FinishUpgradeFloor()
    {
        UserProfile myUserProfile = StaticHelper.GetUserProfile();
        StaticHelper.addUserSettingMapValue(1406, 1.0);
        // Rooms are read by indexer with keys 1 through Count, so room keys must run without gaps
        // from 1; a missing key makes the indexer throw KeyNotFoundException. The inner loop over
        // items has the same requirement.
        for(int i = 1; i <= myUserProfile.getUserShopRoomMap().Count; i++)
        {
            UserShopRoom temp = myUserProfile.getUserShopRoomMap()[i];
            for(int j = 1; j <= temp.getUserShopRoomItemMap().Count; j++)
            {
                UserShopItem item = temp.getUserShopRoomItemMap()[j];
                // An item counts as unlocked when its ShopItemID is at most the room's unlock
                // value; with an unlock value of 3, items 1, 2 and 3 are processed and later items
                // are skipped.
                if (temp.getUserShopRoomUnlockItem() >= item.getShopItemID())
                {
                    // A resource ID of zero or below means the item has no such resource, so it is
                    // skipped entirely.
                    if (item.getShopItemRes1() > 0)
                    {
                        // Adds a blank UserSetting that carries only the item ID, so the inventory
                        // has an entry for this resource; an existing entry is left as it is.
                        if (!myUserProfile.getUserProjectInventoryMap().ContainsKey(item.getShopItemRes1()))
                        {
                            UserSetting us = new UserSetting();
                            us.setItemId(item.getShopItemRes1());
                            myUserProfile.getUserProjectInventoryMap().Add(item.getShopItemRes1(), us);
                            Debug.LogError("temp.getShopItemRes1() : " + item.getShopItemRes1());
                        }
                        // Called whether or not the inventory entry was just created;
                        // AddMarketGoods ignores IDs whose slot is already filled, so repeating
                        // this on later upgrades adds nothing new.
                        AddMarketGoods(item.getShopItemRes1());
                        
                    }
                    // Same handling as the first resource, applied to the item's second resource
                    // ID.
                    if (item.getShopItemRes2() > 0)
                    {
                        if (!myUserProfile.getUserProjectInventoryMap().ContainsKey(item.getShopItemRes2()))
                        {
                            UserSetting us = new UserSetting();
                            us.setItemId(item.getShopItemRes2());
                            myUserProfile.getUserProjectInventoryMap().Add(item.getShopItemRes2(), us);
                            Debug.LogError("temp.getShopItemRes2() : " + item.getShopItemRes2());
                        }
                        AddMarketGoods(item.getShopItemRes2());
                    }

                }
            }
        }
    }
    /// <summary>
    /// Selects the profile map by ranges of ten: up to 10 the supermarket map, 11-20 stationery,
    /// 21-30 cloth, 31-40 electronic mall and 41-50 science mall. For example, 23 selects the cloth
    /// shop map. IDs of 0 or below fall into the first branch, and IDs above 50 leave temp null.
    /// </summary>
    private Dictionary<ObscuredInt, UserShopRoom> GetTargetMap(int toAddID)
    {
        Dictionary<ObscuredInt, UserShopRoom> temp = null;
        if (toAddID <= 10)
        {
            temp = StaticHelper.GetUserProfile().getUserSuperMarketMap();
        }
        else if (toAddID <= 20)
        {
            temp = StaticHelper.GetUserProfile().getUserStationeryShopMap();
        }
        else if (toAddID <= 30)
        {
            temp = StaticHelper.GetUserProfile().getUserClothShopMap();
        }
        else if (toAddID <= 40)
        {
            temp = StaticHelper.GetUserProfile().getUserElectronicMallMap();
        }
        else if (toAddID <= 50)
        {
            temp = StaticHelper.GetUserProfile().getUserScienceMallMap();
        }
        // The caller gets null for IDs above 50, and AddMarketGoods uses the result without
        // checking it.
        return temp;
    }
    /// <summary>
    /// Copies template toAddID into its shop map under key toAddID % 10, and only when that key is
    /// still absent. For example, 23 goes into the cloth map under key 3, and 30 goes into the same
    /// map under key 0. toAddID must be 50 or below, or target is null and ContainsKey throws
    /// NullReferenceException.
    /// </summary>
    private void AddMarketGoods(int toAddID)
    {
        Dictionary<ObscuredInt, UserShopRoom> target = GetTargetMap(toAddID);
        // An existing slot is never overwritten, so the profile's room, and any progress stored in
        // it, stays as it is.
        if (!target.ContainsKey(toAddID%10))
        {
            UserShopRoom shopRoom = new UserShopRoom();
            // Looks the template up by the full ID, which must be a key of itemMap (1 to 49)
            // whenever the slot is empty, or the indexer throws KeyNotFoundException. The map
            // receives a new room object filled from the template, not the template instance
            // itself.
            shopRoom.copyFrom(GetItemMap()[toAddID]);
            target.Add((toAddID % 10), shopRoom);
        }
       
    }
}
