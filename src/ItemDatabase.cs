/*
 * Holds the game's fixed item catalogue in one shared instance and hands out random or
 * level-filtered picks from it. initDatabase must run first: it creates empty rarity buckets 1 to
 * 4, then initItemList builds 85 hard-coded GameItem entries keyed 1001 to 1085, sorts each into
 * its bucket and finally invokes the stored callback. GetRandomItem_ForTipping samples the whole
 * map by id until an item's rarity fits a cap derived from an employee. GetRandomItem_Ads rolls a
 * rarity tier first and then picks evenly inside that bucket. The map, the buckets and the
 * filtered list are handed out by reference, so callers share the catalogue's live state.
 */
using System.Collections.Generic;
using UnityEngine;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;
public class ItemDatabase
{
    /// <summary>
    /// Signature of the completion hook passed to initDatabase; it takes no arguments, so a
    /// listener must read results back through the getters once it fires.
    /// </summary>
    public delegate void DispatchCallback();
    /// <summary>
    /// Set by initDatabase and invoked once at the end of initItemList; it must be non-null by
    /// then, since invoking a null delegate throws NullReferenceException.
    /// </summary>
    DispatchCallback callBack;
    /// <summary>
    /// Catalogue keyed by item id. GetRandomItem_ForTipping builds keys as 1000 plus a number below
    /// Count, so ids must stay contiguous from 1001 upward; a gap or a different start makes that
    /// lookup throw KeyNotFoundException.
    /// </summary>
    Dictionary<int, GameItem> itemMap = new Dictionary<int, GameItem>();
    /// <summary>
    /// Reused result buffer for GenerateAvailableItem; every call clears and refills this same
    /// list, so a list returned earlier changes its contents after the next call.
    /// </summary>
    List<GameItem> availableItem = new List<GameItem>();
    /// <summary>
    /// Buckets holding the same GameItem objects as itemMap, grouped by rarity. Keys 1 to 4 exist
    /// only after initDatabase; reading before that, or with any other key, throws
    /// KeyNotFoundException.
    /// </summary>
    public Dictionary<int, List<GameItem>> itemByRarity = new Dictionary<int, List<GameItem>>();

    /// <summary>
    /// Created by the static initializer before first use, so getInstance never returns null. The
    /// public constructor can still make separate databases, which stay empty unless initDatabase
    /// runs on them.
    /// </summary>
    private static ItemDatabase instance = new ItemDatabase();

    public ItemDatabase() { }

    /// <summary>
    /// Every caller gets this one shared object, so initDatabase has to run on it once before any
    /// draw or filter.
    /// </summary>
    public static ItemDatabase getInstance()
    {
        return instance;
    }

    /// <summary>
    /// Returns the live dictionary, not a copy: adding or removing entries through it changes what
    /// every draw and filter sees and can break the contiguous-id rule the tipping draw relies on.
    /// </summary>
    public Dictionary<int, GameItem> GetItemMap()
    {
        return itemMap;
    }

    /// <summary>
    /// Draws a random catalogue item whose rarity is capped by a value that grows with the
    /// employee's rarity and level. Worked example: rarity 2 at level 5 gives 10; Random.Range(1,
    /// 10) yields 1 to 9, integer division by 4 gives 0 to 2, and adding 1 gives a cap of 1 to 3. A
    /// product of 20 gives a cap of 1 to 5, which admits every rarity.
    /// </summary>
    public GameItem GetRandomItem_ForTipping(UserEmployee _ue)
    {
        // Both ObscuredInt values are cast to int first, so the product is plain integer
        // arithmetic.
        int targetRarity = (int)_ue.getEmployeeRarity() * (int)_ue.getEmployeeLevel();
        // Unity's integer Random.Range excludes its upper bound, and the +1 keeps the cap at 1 or
        // more whenever the product is at least 1, which the loop's exit condition needs.
        targetRarity = Random.Range(1, targetRarity) / 4 + 1;
        bool rightItem = false;
        // One GameItem is created here and overwritten by copyFrom on each retry, so the caller
        // receives this new object rather than the instance stored in itemMap.
        GameItem itemSelected = new GameItem();
        while (!rightItem)
        {
            // With 85 items, Random.Range(1, 85) yields 1 to 84, so keys 1001 to 1084 are drawn
            // with equal chance; the key arithmetic depends on itemMap holding ids from 1001 in an
            // unbroken run.
            itemSelected.copyFrom(itemMap[Random.Range(1, itemMap.Count) + 1000]);
            // Rejection sampling: draws above the cap are discarded and drawn again. Rarity-1
            // items such as 1014 lie in the drawn range, so any cap of 1 or more can be met, but a
            // cap of 1 accepts only 23 of the 84 reachable ids and needs about 3.7 draws on
            // average.
            if ((int)itemSelected.getItemRarity() <= targetRarity)
            {
                rightItem = true;
            }
        }

        // The loop only exits through an accepted draw, so the returned item always has rarity at
        // or below the computed cap.
        return itemSelected;
    }

    /// <summary>
    /// Picks a random item for the ad reward by first rolling a rarity tier and then choosing
    /// evenly inside that bucket, so a tier's odds do not depend on how many items it holds.
    /// </summary>
    public GameItem GetRandomItem_Ads()
    {

        GameItem itemSelected = new GameItem();
        // Random.Range(1, 100) yields 1 to 99: 94 to 99 (6 of 99) gives rarity 3, 83 to 93 (11 of
        // 99) gives rarity 2, and 1 to 82 (82 of 99) keeps rarity 1. Rarity 4 is never chosen
        // here.
        int rareSelected = Random.Range(1, 100);
        int itemRarity = 1;
        // The higher threshold is tested first, so each roll lands in exactly one tier.
        if (rareSelected > 93)
        {
            itemRarity = 3;
        }
        else if (rareSelected > 82)
        {
            itemRarity = 2;
        }
        // Needs initDatabase to have run; before that the bucket key is missing and
        // GetItemMapByRarity throws.
        List<GameItem> targetItemList = GetItemMapByRarity(itemRarity);
        // Random.Range(0, Count) yields an index from 0 to Count-1; with the built data the
        // buckets for rarities 1, 2 and 3 hold 24, 29 and 18 items. Copying into itemSelected
        // means the caller never holds the bucket's own object.
        itemSelected.copyFrom(targetItemList[Random.Range(0, targetItemList.Count)]);
        // For example, a roll of 90 selects rarity 2, and each of its 29 items then has a 1 in 29
        // chance.
        return itemSelected;
    }


    /// <summary>
    /// Returns the stored bucket list itself, so a caller that adds to or removes from it changes
    /// what GetRandomItem_Ads draws from. Only keys 1 to 4 exist.
    /// </summary>
    public List<GameItem> GetItemMapByRarity(int rare)
    {
        return itemByRarity[rare];
    }

    /// <summary>
    /// Must be called once before any draw: it creates the rarity buckets, fills the catalogue and
    /// fires _callBack before returning. A second call throws ArgumentException from Dictionary.Add
    /// because the bucket keys already exist.
    /// </summary>
    public void initDatabase(MonoBehaviour mono, DispatchCallback _callBack)
    {
        // Stored before the build starts because initItemList reads the field, not the parameter,
        // when it signals completion.
        callBack = _callBack;

        // The buckets must exist before initItemList, whose final loop indexes itemByRarity by
        // each item's rarity; a rarity without a bucket would throw KeyNotFoundException.
        itemByRarity.Add(1, new List<GameItem>());
        itemByRarity.Add(2, new List<GameItem>());
        itemByRarity.Add(3, new List<GameItem>());
        itemByRarity.Add(4, new List<GameItem>());


        // Builds the catalogue and fires the callback within this call, so by the time
        // initDatabase returns the listener has already run.
        initItemList();


    }

    /// <summary>
    /// Collects every catalogue item whose unlock level the current user has reached; the &gt;=
    /// test means an item unlocks at exactly its level. The returned list is the shared
    /// availableItem field.
    /// </summary>
    public List<GameItem> GenerateAvailableItem()
    {
        // Clearing first keeps results from an earlier call, made at another user level, from
        // lingering in the shared list.
        availableItem.Clear();
        // The level is read once per call, so the result reflects the level at call time; after a
        // level change the method has to be called again.
        ObscuredInt currentLv = StaticHelper.GetUserProfile().getUserLv();
        foreach (GameItem gi in itemMap.Values)
        {
            if ((int)currentLv >= (int)gi.getItemUnlockLv())
            {
                // The same GameItem objects stored in itemMap are added, not copies.
                availableItem.Add(gi);
            }
        }
        return availableItem;
    }

    /// <summary>
    /// Builds the fixed catalogue of 85 items, ids 1001 to 1085, then sorts them into rarity
    /// buckets and notifies the caller. Each entry sets id, rarity, type, effect and the four stat
    /// values, then adds it to itemMap under a key equal to its id.
    /// </summary>
    void initItemList()
    {
        // menjam_ group, ids 1001 to 1020, all type 1 with effect 0; its rarities split 6 at 4, 6
        // at 3, 6 at 2 and 2 at 1.
        GameItem menjam_01 = new GameItem();
        // The id passed to setItemId must match the key used in itemMap.Add, because lookups go by
        // key while the item reports its own id; keep both in step when adding items.
        menjam_01.setItemId(1001);
        menjam_01.setItemRarity(4);
        menjam_01.setItemType(1);
        menjam_01.setItemEffect(0);
        menjam_01.setItemCharismaValue(4);
        menjam_01.setItemProfitValue(4);
        menjam_01.setItemFameValue(4);
        menjam_01.setItemSpeedValue(0);
        // Dictionary.Add throws ArgumentException on a repeated key, so a duplicated id stops the
        // build before the buckets are filled or the callback fires.
        itemMap.Add(1001, menjam_01);

        GameItem menjam_02 = new GameItem();
        menjam_02.setItemId(1002);
        menjam_02.setItemRarity(4);
        menjam_02.setItemType(1);
        menjam_02.setItemEffect(0);
        menjam_02.setItemCharismaValue(8);
        menjam_02.setItemProfitValue(4);
        menjam_02.setItemFameValue(0);
        menjam_02.setItemSpeedValue(0);
        itemMap.Add(1002, menjam_02);

        GameItem menjam_03 = new GameItem();
        menjam_03.setItemId(1003);
        menjam_03.setItemRarity(4);
        menjam_03.setItemType(1);
        menjam_03.setItemEffect(0);
        menjam_03.setItemCharismaValue(4);
        menjam_03.setItemProfitValue(8);
        menjam_03.setItemFameValue(0);
        menjam_03.setItemSpeedValue(0);
        itemMap.Add(1003, menjam_03);

        GameItem menjam_04 = new GameItem();
        menjam_04.setItemId(1004);
        menjam_04.setItemRarity(4);
        menjam_04.setItemType(1);
        menjam_04.setItemEffect(0);
        menjam_04.setItemCharismaValue(6);
        menjam_04.setItemProfitValue(6);
        menjam_04.setItemFameValue(0);
        menjam_04.setItemSpeedValue(0);
        itemMap.Add(1004, menjam_04);

        GameItem menjam_05 = new GameItem();
        menjam_05.setItemId(1005);
        menjam_05.setItemRarity(3);
        menjam_05.setItemType(1);
        menjam_05.setItemEffect(0);
        menjam_05.setItemCharismaValue(4);
        menjam_05.setItemProfitValue(0);
        menjam_05.setItemFameValue(4);
        menjam_05.setItemSpeedValue(0);
        itemMap.Add(1005, menjam_05);

        GameItem menjam_06 = new GameItem();
        menjam_06.setItemId(1006);
        menjam_06.setItemRarity(3);
        menjam_06.setItemType(1);
        menjam_06.setItemEffect(0);
        menjam_06.setItemCharismaValue(3);
        menjam_06.setItemProfitValue(3);
        menjam_06.setItemFameValue(2);
        menjam_06.setItemSpeedValue(0);
        itemMap.Add(1006, menjam_06);

        GameItem menjam_07 = new GameItem();
        menjam_07.setItemId(1007);
        menjam_07.setItemRarity(3);
        menjam_07.setItemType(1);
        menjam_07.setItemEffect(0);
        menjam_07.setItemCharismaValue(2);
        menjam_07.setItemProfitValue(3);
        menjam_07.setItemFameValue(2);
        menjam_07.setItemSpeedValue(0);
        itemMap.Add(1007, menjam_07);

        GameItem menjam_08 = new GameItem();
        menjam_08.setItemId(1008);
        menjam_08.setItemRarity(3);
        menjam_08.setItemType(1);
        menjam_08.setItemEffect(0);
        menjam_08.setItemCharismaValue(3);
        menjam_08.setItemProfitValue(3);
        menjam_08.setItemFameValue(2);
        menjam_08.setItemSpeedValue(0);
        itemMap.Add(1008, menjam_08);

        GameItem menjam_09 = new GameItem();
        menjam_09.setItemId(1009);
        menjam_09.setItemRarity(2);
        menjam_09.setItemType(1);
        menjam_09.setItemEffect(0);
        menjam_09.setItemCharismaValue(2);
        menjam_09.setItemProfitValue(2);
        menjam_09.setItemFameValue(1);
        menjam_09.setItemSpeedValue(0);
        itemMap.Add(1009, menjam_09);

        GameItem menjam_10 = new GameItem();
        menjam_10.setItemId(1010);
        menjam_10.setItemRarity(2);
        menjam_10.setItemType(1);
        menjam_10.setItemEffect(0);
        menjam_10.setItemCharismaValue(3);
        menjam_10.setItemProfitValue(3);
        menjam_10.setItemFameValue(0);
        menjam_10.setItemSpeedValue(0);
        itemMap.Add(1010, menjam_10);

        GameItem menjam_11 = new GameItem();
        menjam_11.setItemId(1011);
        menjam_11.setItemRarity(2);
        menjam_11.setItemType(1);
        menjam_11.setItemEffect(0);
        menjam_11.setItemCharismaValue(2);
        menjam_11.setItemProfitValue(2);
        menjam_11.setItemFameValue(2);
        menjam_11.setItemSpeedValue(0);
        itemMap.Add(1011, menjam_11);

        GameItem menjam_12 = new GameItem();
        menjam_12.setItemId(1012);
        menjam_12.setItemRarity(2);
        menjam_12.setItemType(1);
        menjam_12.setItemEffect(0);
        menjam_12.setItemCharismaValue(3);
        menjam_12.setItemProfitValue(2);
        menjam_12.setItemFameValue(1);
        menjam_12.setItemSpeedValue(0);
        itemMap.Add(1012, menjam_12);

        GameItem menjam_13 = new GameItem();
        menjam_13.setItemId(1013);
        menjam_13.setItemRarity(2);
        menjam_13.setItemType(1);
        menjam_13.setItemEffect(0);
        menjam_13.setItemCharismaValue(3);
        menjam_13.setItemProfitValue(2);
        menjam_13.setItemFameValue(2);
        menjam_13.setItemSpeedValue(0);
        itemMap.Add(1013, menjam_13);

        GameItem menjam_14 = new GameItem();
        menjam_14.setItemId(1014);
        menjam_14.setItemRarity(1);
        menjam_14.setItemType(1);
        menjam_14.setItemEffect(0);
        menjam_14.setItemCharismaValue(0);
        menjam_14.setItemProfitValue(2);
        menjam_14.setItemFameValue(1);
        menjam_14.setItemSpeedValue(0);
        itemMap.Add(1014, menjam_14);

        GameItem menjam_15 = new GameItem();
        menjam_15.setItemId(1015);
        menjam_15.setItemRarity(1);
        menjam_15.setItemType(1);
        menjam_15.setItemEffect(0);
        menjam_15.setItemCharismaValue(0);
        menjam_15.setItemProfitValue(2);
        menjam_15.setItemFameValue(1);
        menjam_15.setItemSpeedValue(0);
        itemMap.Add(1015, menjam_15);

        GameItem menjam_16 = new GameItem();
        menjam_16.setItemId(1016);
        menjam_16.setItemRarity(4);
        menjam_16.setItemType(1);
        menjam_16.setItemEffect(0);
        menjam_16.setItemCharismaValue(4);
        menjam_16.setItemProfitValue(4);
        menjam_16.setItemFameValue(2);
        menjam_16.setItemSpeedValue(0);
        itemMap.Add(1016, menjam_16);

        GameItem menjam_17 = new GameItem();
        menjam_17.setItemId(1017);
        menjam_17.setItemRarity(4);
        menjam_17.setItemType(1);
        menjam_17.setItemEffect(0);
        menjam_17.setItemCharismaValue(3);
        menjam_17.setItemProfitValue(4);
        menjam_17.setItemFameValue(2);
        menjam_17.setItemSpeedValue(0);
        itemMap.Add(1017, menjam_17);

        // menjam_18 carries the highest fame value in the catalogue, 8.
        GameItem menjam_18 = new GameItem();
        menjam_18.setItemId(1018);
        menjam_18.setItemRarity(3);
        menjam_18.setItemType(1);
        menjam_18.setItemEffect(0);
        menjam_18.setItemCharismaValue(2);
        menjam_18.setItemProfitValue(1);
        menjam_18.setItemFameValue(8);
        menjam_18.setItemSpeedValue(0);
        itemMap.Add(1018, menjam_18);

        GameItem menjam_19 = new GameItem();
        menjam_19.setItemId(1019);
        menjam_19.setItemRarity(3);
        menjam_19.setItemType(1);
        menjam_19.setItemEffect(0);
        menjam_19.setItemCharismaValue(3);
        menjam_19.setItemProfitValue(3);
        menjam_19.setItemFameValue(3);
        menjam_19.setItemSpeedValue(0);
        itemMap.Add(1019, menjam_19);

        GameItem menjam_20 = new GameItem();
        menjam_20.setItemId(1020);
        menjam_20.setItemRarity(2);
        menjam_20.setItemType(1);
        menjam_20.setItemEffect(0);
        menjam_20.setItemCharismaValue(2);
        menjam_20.setItemProfitValue(2);
        menjam_20.setItemFameValue(1);
        // Unlike the rest of this group, menjam_20 carries a speed value (5) alongside its other
        // stats.
        menjam_20.setItemSpeedValue(5);
        itemMap.Add(1020, menjam_20);

        // jalan_ group, ids 1021 to 1035, the first items of type 2; their stats lean on the speed
        // value, and jalan_05 (1025) has the highest speed in the catalogue, 10.
        GameItem jalan_01 = new GameItem();
        jalan_01.setItemId(1021);
        jalan_01.setItemRarity(3);
        jalan_01.setItemType(2);
        jalan_01.setItemEffect(0);
        jalan_01.setItemCharismaValue(0);
        jalan_01.setItemProfitValue(0);
        jalan_01.setItemFameValue(0);
        jalan_01.setItemSpeedValue(8);
        itemMap.Add(1021, jalan_01);

        GameItem jalan_02 = new GameItem();
        jalan_02.setItemId(1022);
        jalan_02.setItemRarity(4);
        jalan_02.setItemType(2);
        jalan_02.setItemEffect(0);
        jalan_02.setItemCharismaValue(0);
        jalan_02.setItemProfitValue(2);
        jalan_02.setItemFameValue(0);
        jalan_02.setItemSpeedValue(6);
        itemMap.Add(1022, jalan_02);

        GameItem jalan_03 = new GameItem();
        jalan_03.setItemId(1023);
        jalan_03.setItemRarity(4);
        jalan_03.setItemType(2);
        jalan_03.setItemEffect(0);
        jalan_03.setItemCharismaValue(0);
        jalan_03.setItemProfitValue(0);
        jalan_03.setItemFameValue(3);
        jalan_03.setItemSpeedValue(3);
        itemMap.Add(1023, jalan_03);

        GameItem jalan_04 = new GameItem();
        jalan_04.setItemId(1024);
        jalan_04.setItemRarity(3);
        jalan_04.setItemType(2);
        jalan_04.setItemEffect(0);
        jalan_04.setItemCharismaValue(0);
        jalan_04.setItemProfitValue(1);
        jalan_04.setItemFameValue(1);
        jalan_04.setItemSpeedValue(8);
        itemMap.Add(1024, jalan_04);

        GameItem jalan_05 = new GameItem();
        jalan_05.setItemId(1025);
        jalan_05.setItemRarity(3);
        jalan_05.setItemType(2);
        jalan_05.setItemEffect(0);
        jalan_05.setItemCharismaValue(0);
        jalan_05.setItemProfitValue(0);
        jalan_05.setItemFameValue(0);
        jalan_05.setItemSpeedValue(10);
        itemMap.Add(1025, jalan_05);

        GameItem jalan_06 = new GameItem();
        jalan_06.setItemId(1026);
        jalan_06.setItemRarity(1);
        jalan_06.setItemType(2);
        jalan_06.setItemEffect(0);
        jalan_06.setItemCharismaValue(0);
        jalan_06.setItemProfitValue(0);
        jalan_06.setItemFameValue(0);
        jalan_06.setItemSpeedValue(6);
        itemMap.Add(1026, jalan_06);

        GameItem jalan_07 = new GameItem();
        jalan_07.setItemId(1027);
        jalan_07.setItemRarity(1);
        jalan_07.setItemType(2);
        jalan_07.setItemEffect(0);
        jalan_07.setItemCharismaValue(0);
        jalan_07.setItemProfitValue(1);
        jalan_07.setItemFameValue(0);
        jalan_07.setItemSpeedValue(4);
        itemMap.Add(1027, jalan_07);

        GameItem jalan_08 = new GameItem();
        jalan_08.setItemId(1028);
        jalan_08.setItemRarity(2);
        jalan_08.setItemType(2);
        jalan_08.setItemEffect(0);
        jalan_08.setItemCharismaValue(0);
        jalan_08.setItemProfitValue(0);
        jalan_08.setItemFameValue(1);
        jalan_08.setItemSpeedValue(5);
        itemMap.Add(1028, jalan_08);

        GameItem jalan_09 = new GameItem();
        jalan_09.setItemId(1029);
        jalan_09.setItemRarity(3);
        jalan_09.setItemType(2);
        jalan_09.setItemEffect(0);
        jalan_09.setItemCharismaValue(0);
        jalan_09.setItemProfitValue(2);
        jalan_09.setItemFameValue(1);
        jalan_09.setItemSpeedValue(7);
        itemMap.Add(1029, jalan_09);

        GameItem jalan_10 = new GameItem();
        jalan_10.setItemId(1030);
        jalan_10.setItemRarity(2);
        jalan_10.setItemType(2);
        jalan_10.setItemEffect(0);
        jalan_10.setItemCharismaValue(1);
        jalan_10.setItemProfitValue(0);
        jalan_10.setItemFameValue(0);
        jalan_10.setItemSpeedValue(5);
        itemMap.Add(1030, jalan_10);

        GameItem jalan_11 = new GameItem();
        jalan_11.setItemId(1031);
        jalan_11.setItemRarity(1);
        jalan_11.setItemType(2);
        jalan_11.setItemEffect(0);
        jalan_11.setItemCharismaValue(0);
        jalan_11.setItemProfitValue(0);
        jalan_11.setItemFameValue(0);
        jalan_11.setItemSpeedValue(3);
        itemMap.Add(1031, jalan_11);

        GameItem jalan_12 = new GameItem();
        jalan_12.setItemId(1032);
        jalan_12.setItemRarity(2);
        jalan_12.setItemType(2);
        jalan_12.setItemEffect(0);
        jalan_12.setItemCharismaValue(0);
        jalan_12.setItemProfitValue(0);
        jalan_12.setItemFameValue(0);
        jalan_12.setItemSpeedValue(4);
        itemMap.Add(1032, jalan_12);

        GameItem jalan_13 = new GameItem();
        jalan_13.setItemId(1033);
        jalan_13.setItemRarity(1);
        jalan_13.setItemType(2);
        jalan_13.setItemEffect(0);
        jalan_13.setItemCharismaValue(0);
        jalan_13.setItemProfitValue(0);
        jalan_13.setItemFameValue(0);
        jalan_13.setItemSpeedValue(2);
        itemMap.Add(1033, jalan_13);

        GameItem jalan_14 = new GameItem();
        jalan_14.setItemId(1034);
        jalan_14.setItemRarity(1);
        jalan_14.setItemType(2);
        jalan_14.setItemEffect(0);
        jalan_14.setItemCharismaValue(0);
        jalan_14.setItemProfitValue(0);
        jalan_14.setItemFameValue(0);
        jalan_14.setItemSpeedValue(2);
        itemMap.Add(1034, jalan_14);

        GameItem jalan_15 = new GameItem();
        jalan_15.setItemId(1035);
        jalan_15.setItemRarity(1);
        jalan_15.setItemType(2);
        jalan_15.setItemEffect(0);
        jalan_15.setItemCharismaValue(0);
        jalan_15.setItemProfitValue(0);
        jalan_15.setItemFameValue(0);
        jalan_15.setItemSpeedValue(1);
        itemMap.Add(1035, jalan_15);

        // pulau_ group, ids 1036 to 1070, type 1 again; at 35 entries it is the largest group and
        // holds no rarity-4 items: 17 at rarity 2, 13 at rarity 1 and 5 at rarity 3.
        GameItem pulau_01 = new GameItem();
        pulau_01.setItemId(1036);
        pulau_01.setItemRarity(2);
        pulau_01.setItemType(1);
        pulau_01.setItemEffect(0);
        pulau_01.setItemCharismaValue(2);
        pulau_01.setItemProfitValue(3);
        pulau_01.setItemFameValue(0);
        pulau_01.setItemSpeedValue(0);
        itemMap.Add(1036, pulau_01);

        GameItem pulau_02 = new GameItem();
        pulau_02.setItemId(1037);
        pulau_02.setItemRarity(2);
        pulau_02.setItemType(1);
        pulau_02.setItemEffect(0);
        pulau_02.setItemCharismaValue(3);
        pulau_02.setItemProfitValue(2);
        pulau_02.setItemFameValue(0);
        pulau_02.setItemSpeedValue(0);
        itemMap.Add(1037, pulau_02);

        GameItem pulau_03 = new GameItem();
        pulau_03.setItemId(1038);
        pulau_03.setItemRarity(3);
        pulau_03.setItemType(1);
        pulau_03.setItemEffect(0);
        pulau_03.setItemCharismaValue(0);
        pulau_03.setItemProfitValue(5);
        pulau_03.setItemFameValue(3);
        pulau_03.setItemSpeedValue(0);
        itemMap.Add(1038, pulau_03);

        GameItem pulau_04 = new GameItem();
        pulau_04.setItemId(1039);
        pulau_04.setItemRarity(2);
        pulau_04.setItemType(1);
        pulau_04.setItemEffect(0);
        pulau_04.setItemCharismaValue(3);
        pulau_04.setItemProfitValue(3);
        pulau_04.setItemFameValue(0);
        pulau_04.setItemSpeedValue(0);
        itemMap.Add(1039, pulau_04);

        GameItem pulau_05 = new GameItem();
        pulau_05.setItemId(1040);
        pulau_05.setItemRarity(1);
        pulau_05.setItemType(1);
        pulau_05.setItemEffect(0);
        pulau_05.setItemCharismaValue(2);
        pulau_05.setItemProfitValue(1);
        pulau_05.setItemFameValue(0);
        pulau_05.setItemSpeedValue(0);
        itemMap.Add(1040, pulau_05);

        GameItem pulau_06 = new GameItem();
        pulau_06.setItemId(1041);
        pulau_06.setItemRarity(2);
        pulau_06.setItemType(1);
        pulau_06.setItemEffect(0);
        pulau_06.setItemCharismaValue(3);
        pulau_06.setItemProfitValue(2);
        pulau_06.setItemFameValue(1);
        pulau_06.setItemSpeedValue(0);
        itemMap.Add(1041, pulau_06);

        GameItem pulau_07 = new GameItem();
        pulau_07.setItemId(1042);
        pulau_07.setItemRarity(1);
        pulau_07.setItemType(1);
        pulau_07.setItemEffect(0);
        pulau_07.setItemCharismaValue(1);
        pulau_07.setItemProfitValue(1);
        pulau_07.setItemFameValue(2);
        pulau_07.setItemSpeedValue(0);
        itemMap.Add(1042, pulau_07);

        GameItem pulau_08 = new GameItem();
        pulau_08.setItemId(1043);
        pulau_08.setItemRarity(2);
        pulau_08.setItemType(1);
        pulau_08.setItemEffect(0);
        pulau_08.setItemCharismaValue(2);
        pulau_08.setItemProfitValue(1);
        pulau_08.setItemFameValue(3);
        pulau_08.setItemSpeedValue(0);
        itemMap.Add(1043, pulau_08);

        GameItem pulau_09 = new GameItem();
        pulau_09.setItemId(1044);
        pulau_09.setItemRarity(2);
        pulau_09.setItemType(1);
        pulau_09.setItemEffect(0);
        pulau_09.setItemCharismaValue(4);
        pulau_09.setItemProfitValue(1);
        pulau_09.setItemFameValue(0);
        pulau_09.setItemSpeedValue(0);
        itemMap.Add(1044, pulau_09);

        GameItem pulau_10 = new GameItem();
        pulau_10.setItemId(1045);
        pulau_10.setItemRarity(2);
        pulau_10.setItemType(1);
        pulau_10.setItemEffect(0);
        pulau_10.setItemCharismaValue(0);
        pulau_10.setItemProfitValue(4);
        pulau_10.setItemFameValue(1);
        pulau_10.setItemSpeedValue(0);
        itemMap.Add(1045, pulau_10);

        GameItem pulau_11 = new GameItem();
        pulau_11.setItemId(1046);
        pulau_11.setItemRarity(2);
        pulau_11.setItemType(1);
        pulau_11.setItemEffect(0);
        pulau_11.setItemCharismaValue(1);
        pulau_11.setItemProfitValue(0);
        pulau_11.setItemFameValue(4);
        pulau_11.setItemSpeedValue(0);
        itemMap.Add(1046, pulau_11);

        GameItem pulau_12 = new GameItem();
        pulau_12.setItemId(1047);
        pulau_12.setItemRarity(1);
        pulau_12.setItemType(1);
        pulau_12.setItemEffect(0);
        pulau_12.setItemCharismaValue(0);
        pulau_12.setItemProfitValue(3);
        pulau_12.setItemFameValue(0);
        pulau_12.setItemSpeedValue(0);
        itemMap.Add(1047, pulau_12);

        GameItem pulau_13 = new GameItem();
        pulau_13.setItemId(1048);
        pulau_13.setItemRarity(2);
        pulau_13.setItemType(1);
        pulau_13.setItemEffect(0);
        pulau_13.setItemCharismaValue(0);
        pulau_13.setItemProfitValue(0);
        pulau_13.setItemFameValue(3);
        pulau_13.setItemSpeedValue(0);
        itemMap.Add(1048, pulau_13);

        GameItem pulau_14 = new GameItem();
        pulau_14.setItemId(1049);
        pulau_14.setItemRarity(1);
        pulau_14.setItemType(1);
        pulau_14.setItemEffect(0);
        pulau_14.setItemCharismaValue(1);
        pulau_14.setItemProfitValue(0);
        pulau_14.setItemFameValue(2);
        pulau_14.setItemSpeedValue(0);
        itemMap.Add(1049, pulau_14);

        GameItem pulau_15 = new GameItem();
        pulau_15.setItemId(1050);
        pulau_15.setItemRarity(2);
        pulau_15.setItemType(1);
        pulau_15.setItemEffect(0);
        pulau_15.setItemCharismaValue(2);
        pulau_15.setItemProfitValue(1);
        pulau_15.setItemFameValue(0);
        pulau_15.setItemSpeedValue(0);
        itemMap.Add(1050, pulau_15);

        GameItem pulau_16 = new GameItem();
        pulau_16.setItemId(1051);
        pulau_16.setItemRarity(1);
        pulau_16.setItemType(1);
        pulau_16.setItemEffect(0);
        pulau_16.setItemCharismaValue(0);
        pulau_16.setItemProfitValue(2);
        pulau_16.setItemFameValue(1);
        pulau_16.setItemSpeedValue(0);
        itemMap.Add(1051, pulau_16);

        GameItem pulau_17 = new GameItem();
        pulau_17.setItemId(1052);
        pulau_17.setItemRarity(1);
        pulau_17.setItemType(1);
        pulau_17.setItemEffect(0);
        pulau_17.setItemCharismaValue(1);
        pulau_17.setItemProfitValue(1);
        pulau_17.setItemFameValue(1);
        pulau_17.setItemSpeedValue(0);
        itemMap.Add(1052, pulau_17);

        GameItem pulau_18 = new GameItem();
        pulau_18.setItemId(1053);
        pulau_18.setItemRarity(1);
        pulau_18.setItemType(1);
        pulau_18.setItemEffect(0);
        pulau_18.setItemCharismaValue(2);
        pulau_18.setItemProfitValue(0);
        pulau_18.setItemFameValue(1);
        pulau_18.setItemSpeedValue(0);
        itemMap.Add(1053, pulau_18);

        GameItem pulau_19 = new GameItem();
        pulau_19.setItemId(1054);
        pulau_19.setItemRarity(1);
        pulau_19.setItemType(1);
        pulau_19.setItemEffect(0);
        pulau_19.setItemCharismaValue(1);
        pulau_19.setItemProfitValue(2);
        pulau_19.setItemFameValue(1);
        pulau_19.setItemSpeedValue(0);
        itemMap.Add(1054, pulau_19);

        GameItem pulau_20 = new GameItem();
        pulau_20.setItemId(1055);
        pulau_20.setItemRarity(1);
        pulau_20.setItemType(1);
        pulau_20.setItemEffect(0);
        pulau_20.setItemCharismaValue(1);
        pulau_20.setItemProfitValue(0);
        pulau_20.setItemFameValue(2);
        pulau_20.setItemSpeedValue(0);
        itemMap.Add(1055, pulau_20);

        GameItem pulau_21 = new GameItem();
        pulau_21.setItemId(1056);
        pulau_21.setItemRarity(1);
        pulau_21.setItemType(1);
        pulau_21.setItemEffect(0);
        pulau_21.setItemCharismaValue(0);
        pulau_21.setItemProfitValue(3);
        pulau_21.setItemFameValue(0);
        pulau_21.setItemSpeedValue(0);
        itemMap.Add(1056, pulau_21);

        GameItem pulau_22 = new GameItem();
        pulau_22.setItemId(1057);
        pulau_22.setItemRarity(2);
        pulau_22.setItemType(1);
        pulau_22.setItemEffect(0);
        pulau_22.setItemCharismaValue(1);
        pulau_22.setItemProfitValue(0);
        pulau_22.setItemFameValue(2);
        pulau_22.setItemSpeedValue(0);
        itemMap.Add(1057, pulau_22);

        GameItem pulau_23 = new GameItem();
        pulau_23.setItemId(1058);
        pulau_23.setItemRarity(2);
        pulau_23.setItemType(1);
        pulau_23.setItemEffect(0);
        pulau_23.setItemCharismaValue(0);
        pulau_23.setItemProfitValue(0);
        pulau_23.setItemFameValue(2);
        // From pulau_23 onward, several entries in this group pair a small speed value with their
        // other stats.
        pulau_23.setItemSpeedValue(3);
        itemMap.Add(1058, pulau_23);

        GameItem pulau_24 = new GameItem();
        pulau_24.setItemId(1059);
        pulau_24.setItemRarity(2);
        pulau_24.setItemType(1);
        pulau_24.setItemEffect(0);
        pulau_24.setItemCharismaValue(0);
        pulau_24.setItemProfitValue(0);
        pulau_24.setItemFameValue(1);
        pulau_24.setItemSpeedValue(4);
        itemMap.Add(1059, pulau_24);

        GameItem pulau_25 = new GameItem();
        pulau_25.setItemId(1060);
        pulau_25.setItemRarity(2);
        pulau_25.setItemType(1);
        pulau_25.setItemEffect(0);
        pulau_25.setItemCharismaValue(1);
        pulau_25.setItemProfitValue(0);
        pulau_25.setItemFameValue(2);
        pulau_25.setItemSpeedValue(3);
        itemMap.Add(1060, pulau_25);

        GameItem pulau_26 = new GameItem();
        pulau_26.setItemId(1061);
        pulau_26.setItemRarity(3);
        pulau_26.setItemType(1);
        pulau_26.setItemEffect(0);
        pulau_26.setItemCharismaValue(3);
        pulau_26.setItemProfitValue(1);
        pulau_26.setItemFameValue(3);
        pulau_26.setItemSpeedValue(0);
        itemMap.Add(1061, pulau_26);

        GameItem pulau_27 = new GameItem();
        pulau_27.setItemId(1062);
        pulau_27.setItemRarity(1);
        pulau_27.setItemType(1);
        pulau_27.setItemEffect(0);
        pulau_27.setItemCharismaValue(0);
        pulau_27.setItemProfitValue(1);
        pulau_27.setItemFameValue(0);
        pulau_27.setItemSpeedValue(3);
        itemMap.Add(1062, pulau_27);

        GameItem pulau_28 = new GameItem();
        pulau_28.setItemId(1063);
        pulau_28.setItemRarity(2);
        pulau_28.setItemType(1);
        pulau_28.setItemEffect(0);
        pulau_28.setItemCharismaValue(2);
        pulau_28.setItemProfitValue(1);
        pulau_28.setItemFameValue(1);
        pulau_28.setItemSpeedValue(2);
        itemMap.Add(1063, pulau_28);

        GameItem pulau_29 = new GameItem();
        pulau_29.setItemId(1064);
        pulau_29.setItemRarity(3);
        pulau_29.setItemType(1);
        pulau_29.setItemEffect(0);
        pulau_29.setItemCharismaValue(3);
        pulau_29.setItemProfitValue(0);
        pulau_29.setItemFameValue(1);
        pulau_29.setItemSpeedValue(1);
        itemMap.Add(1064, pulau_29);

        GameItem pulau_30 = new GameItem();
        pulau_30.setItemId(1065);
        pulau_30.setItemRarity(2);
        pulau_30.setItemType(1);
        pulau_30.setItemEffect(0);
        pulau_30.setItemCharismaValue(0);
        pulau_30.setItemProfitValue(1);
        pulau_30.setItemFameValue(2);
        pulau_30.setItemSpeedValue(2);
        itemMap.Add(1065, pulau_30);

        GameItem pulau_31 = new GameItem();
        pulau_31.setItemId(1066);
        pulau_31.setItemRarity(3);
        pulau_31.setItemType(1);
        pulau_31.setItemEffect(0);
        pulau_31.setItemCharismaValue(4);
        pulau_31.setItemProfitValue(1);
        pulau_31.setItemFameValue(1);
        pulau_31.setItemSpeedValue(0);
        itemMap.Add(1066, pulau_31);

        GameItem pulau_32 = new GameItem();
        pulau_32.setItemId(1067);
        pulau_32.setItemRarity(3);
        pulau_32.setItemType(1);
        pulau_32.setItemEffect(0);
        pulau_32.setItemCharismaValue(3);
        pulau_32.setItemProfitValue(0);
        pulau_32.setItemFameValue(3);
        pulau_32.setItemSpeedValue(1);
        itemMap.Add(1067, pulau_32);

        GameItem pulau_33 = new GameItem();
        pulau_33.setItemId(1068);
        pulau_33.setItemRarity(1);
        pulau_33.setItemType(1);
        pulau_33.setItemEffect(0);
        pulau_33.setItemCharismaValue(2);
        pulau_33.setItemProfitValue(0);
        pulau_33.setItemFameValue(1);
        pulau_33.setItemSpeedValue(1);
        itemMap.Add(1068, pulau_33);

        GameItem pulau_34 = new GameItem();
        pulau_34.setItemId(1069);
        pulau_34.setItemRarity(2);
        pulau_34.setItemType(1);
        pulau_34.setItemEffect(0);
        pulau_34.setItemCharismaValue(0);
        pulau_34.setItemProfitValue(2);
        pulau_34.setItemFameValue(1);
        pulau_34.setItemSpeedValue(0);
        itemMap.Add(1069, pulau_34);

        GameItem pulau_35 = new GameItem();
        pulau_35.setItemId(1070);
        pulau_35.setItemRarity(1);
        pulau_35.setItemType(1);
        pulau_35.setItemEffect(0);
        pulau_35.setItemCharismaValue(1);
        pulau_35.setItemProfitValue(1);
        pulau_35.setItemFameValue(0);
        pulau_35.setItemSpeedValue(0);
        itemMap.Add(1070, pulau_35);

        // jalan_16 to jalan_20 continue type 2 at ids 1071 to 1075; numbering straight on from
        // pulau_35 keeps the key run unbroken, which GetRandomItem_ForTipping relies on.
        GameItem jalan_16 = new GameItem();
        jalan_16.setItemId(1071);
        jalan_16.setItemRarity(4);
        jalan_16.setItemType(2);
        jalan_16.setItemEffect(0);
        jalan_16.setItemCharismaValue(3);
        jalan_16.setItemProfitValue(1);
        jalan_16.setItemFameValue(1);
        jalan_16.setItemSpeedValue(8);
        itemMap.Add(1071, jalan_16);

        GameItem jalan_17 = new GameItem();
        jalan_17.setItemId(1072);
        jalan_17.setItemRarity(4);
        jalan_17.setItemType(2);
        jalan_17.setItemEffect(0);
        jalan_17.setItemCharismaValue(0);
        jalan_17.setItemProfitValue(1);
        jalan_17.setItemFameValue(0);
        jalan_17.setItemSpeedValue(9);
        itemMap.Add(1072, jalan_17);

        GameItem jalan_18 = new GameItem();
        jalan_18.setItemId(1073);
        jalan_18.setItemRarity(4);
        jalan_18.setItemType(2);
        jalan_18.setItemEffect(0);
        jalan_18.setItemCharismaValue(0);
        jalan_18.setItemProfitValue(0);
        jalan_18.setItemFameValue(1);
        jalan_18.setItemSpeedValue(9);
        itemMap.Add(1073, jalan_18);

        GameItem jalan_19 = new GameItem();
        jalan_19.setItemId(1074);
        jalan_19.setItemRarity(2);
        jalan_19.setItemType(2);
        jalan_19.setItemEffect(0);
        jalan_19.setItemCharismaValue(0);
        jalan_19.setItemProfitValue(0);
        jalan_19.setItemFameValue(0);
        jalan_19.setItemSpeedValue(6);
        itemMap.Add(1074, jalan_19);

        GameItem jalan_20 = new GameItem();
        jalan_20.setItemId(1075);
        jalan_20.setItemRarity(1);
        jalan_20.setItemType(2);
        jalan_20.setItemEffect(0);
        jalan_20.setItemCharismaValue(0);
        jalan_20.setItemProfitValue(0);
        jalan_20.setItemFameValue(0);
        jalan_20.setItemSpeedValue(1);
        itemMap.Add(1075, jalan_20);

        // menyanyi_ group, ids 1076 to 1085, type 1 with only charisma and profit values set above
        // zero.
        GameItem menyanyi_01 = new GameItem();
        menyanyi_01.setItemId(1076);
        menyanyi_01.setItemRarity(4);
        menyanyi_01.setItemType(1);
        menyanyi_01.setItemEffect(0);
        menyanyi_01.setItemCharismaValue(7);
        menyanyi_01.setItemProfitValue(5);
        menyanyi_01.setItemFameValue(0);
        menyanyi_01.setItemSpeedValue(0);
        itemMap.Add(1076, menyanyi_01);

        // menyanyi_02 carries the highest charisma value in the catalogue, 9.
        GameItem menyanyi_02 = new GameItem();
        menyanyi_02.setItemId(1077);
        menyanyi_02.setItemRarity(4);
        menyanyi_02.setItemType(1);
        menyanyi_02.setItemEffect(0);
        menyanyi_02.setItemCharismaValue(9);
        menyanyi_02.setItemProfitValue(6);
        menyanyi_02.setItemFameValue(0);
        menyanyi_02.setItemSpeedValue(0);
        itemMap.Add(1077, menyanyi_02);

        GameItem menyanyi_03 = new GameItem();
        menyanyi_03.setItemId(1078);
        menyanyi_03.setItemRarity(4);
        menyanyi_03.setItemType(1);
        menyanyi_03.setItemEffect(0);
        menyanyi_03.setItemCharismaValue(3);
        menyanyi_03.setItemProfitValue(6);
        menyanyi_03.setItemFameValue(0);
        menyanyi_03.setItemSpeedValue(0);
        itemMap.Add(1078, menyanyi_03);

        GameItem menyanyi_04 = new GameItem();
        menyanyi_04.setItemId(1079);
        menyanyi_04.setItemRarity(3);
        menyanyi_04.setItemType(1);
        menyanyi_04.setItemEffect(0);
        menyanyi_04.setItemCharismaValue(7);
        menyanyi_04.setItemProfitValue(5);
        menyanyi_04.setItemFameValue(0);
        menyanyi_04.setItemSpeedValue(0);
        itemMap.Add(1079, menyanyi_04);

        GameItem menyanyi_05 = new GameItem();
        menyanyi_05.setItemId(1080);
        menyanyi_05.setItemRarity(3);
        menyanyi_05.setItemType(1);
        menyanyi_05.setItemEffect(0);
        menyanyi_05.setItemCharismaValue(4);
        menyanyi_05.setItemProfitValue(5);
        menyanyi_05.setItemFameValue(0);
        menyanyi_05.setItemSpeedValue(0);
        itemMap.Add(1080, menyanyi_05);

        GameItem menyanyi_06 = new GameItem();
        menyanyi_06.setItemId(1081);
        menyanyi_06.setItemRarity(3);
        menyanyi_06.setItemType(1);
        menyanyi_06.setItemEffect(0);
        menyanyi_06.setItemCharismaValue(5);
        menyanyi_06.setItemProfitValue(7);
        menyanyi_06.setItemFameValue(0);
        menyanyi_06.setItemSpeedValue(0);
        itemMap.Add(1081, menyanyi_06);

        GameItem menyanyi_07 = new GameItem();
        menyanyi_07.setItemId(1082);
        menyanyi_07.setItemRarity(2);
        menyanyi_07.setItemType(1);
        menyanyi_07.setItemEffect(0);
        menyanyi_07.setItemCharismaValue(5);
        menyanyi_07.setItemProfitValue(4);
        menyanyi_07.setItemFameValue(0);
        menyanyi_07.setItemSpeedValue(0);
        itemMap.Add(1082, menyanyi_07);

        GameItem menyanyi_08 = new GameItem();
        menyanyi_08.setItemId(1083);
        menyanyi_08.setItemRarity(2);
        menyanyi_08.setItemType(1);
        menyanyi_08.setItemEffect(0);
        menyanyi_08.setItemCharismaValue(3);
        menyanyi_08.setItemProfitValue(4);
        menyanyi_08.setItemFameValue(0);
        menyanyi_08.setItemSpeedValue(0);
        itemMap.Add(1083, menyanyi_08);

        GameItem menyanyi_09 = new GameItem();
        menyanyi_09.setItemId(1084);
        menyanyi_09.setItemRarity(1);
        menyanyi_09.setItemType(1);
        menyanyi_09.setItemEffect(0);
        menyanyi_09.setItemCharismaValue(3);
        menyanyi_09.setItemProfitValue(3);
        menyanyi_09.setItemFameValue(0);
        menyanyi_09.setItemSpeedValue(0);
        itemMap.Add(1084, menyanyi_09);

        GameItem menyanyi_10 = new GameItem();
        menyanyi_10.setItemId(1085);
        menyanyi_10.setItemRarity(1);
        menyanyi_10.setItemType(1);
        menyanyi_10.setItemEffect(0);
        menyanyi_10.setItemCharismaValue(2);
        menyanyi_10.setItemProfitValue(3);
        menyanyi_10.setItemFameValue(0);
        menyanyi_10.setItemSpeedValue(0);
        itemMap.Add(1085, menyanyi_10);

        // Runs only after every item is in itemMap, so each bucket gets all items of its rarity:
        // 24 at rarity 1, 29 at 2, 18 at 3 and 14 at 4. The buckets hold references to the same
        // objects, so a change made to an item through itemMap also shows in its bucket.
        foreach (GameItem gItem in itemMap.Values)
        {
            // A rarity outside 1 to 4 would throw KeyNotFoundException here, because initDatabase
            // creates only those four buckets.
            itemByRarity[(int)gItem.getItemRarity()].Add(gItem);
        }

        // Fires last, after both the map and the buckets are complete, so the listener can draw
        // items right away; if _callBack was null this throws NullReferenceException after the
        // data is already built.
        callBack.Invoke();
    }
}
