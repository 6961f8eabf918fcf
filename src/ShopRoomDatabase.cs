/*
 * Builds and serves a fixed in-memory catalogue of rooms. It holds shop rooms grouped by type and
 * unlock level, five upgrade curves of ten steps each, and eighteen hotel tiers, all filled from
 * literal values in code. One shared instance holds every table, and initDatabase must run once
 * before the getters are used: until then the maps are empty and the indexing getters throw
 * KeyNotFoundException. initDatabase fills the upgrade table first. It then builds the shop rooms,
 * copying each room's items from ShopItemDatabase and indexing rooms by type and by unlock level,
 * and finally adds the hotels. The caller's callback fires at the end of the shop-room step, so it
 * runs before the hotel map has any entries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DataObject;

/// <summary>
/// Getters return the stored collections themselves, not copies. A caller that adds or removes
/// entries in a returned map or list changes what every other caller of this instance sees.
/// </summary>
public class ShopRoomDatabase {
	/// <summary>
	/// Created during type initialisation, so getInstance never returns null and returns the same
	/// object on every call. Its tables stay empty until initDatabase has run on that object.
	/// </summary>
	private static ShopRoomDatabase instance = new ShopRoomDatabase();
	public static ShopRoomDatabase getInstance() {
		return instance;
	}
	
	/// <summary>
	/// Shop rooms keyed by room id, 1 to 48 once loaded. initRoomDetailList assigns a new
	/// dictionary to this field, so the empty instance created here is only seen by code that
	/// fetched it before initialisation.
	/// </summary>
	private Dictionary<int, UserShopRoom> shopRoomMap = new Dictionary<int, UserShopRoom>();

	/// <summary>
	/// Rooms grouped by room type, keys 1 to 6. Each group is a SortedList keyed by unlock level,
	/// so enumerating a group yields its rooms in ascending unlock order whatever order they were
	/// added in. For example, type 6 yields ids 36, 38, 45, 46, 8 for unlock levels 44 to 48.
	/// </summary>
	private Dictionary<int, SortedList<int, UserShopRoom>> sortedRoomList = new Dictionary<int, SortedList<int, UserShopRoom>>();

	/// <summary>
	/// Upgrade steps. The outer key is the curve number (1 to 5) and the inner key is the level (1
	/// to 10). Each GameRoomUpgrade holds a coin cost, profit, speed and visitor increments, and
	/// three resource id/amount pairs.
	/// </summary>
	private Dictionary<int,Dictionary<int,GameRoomUpgrade>> upgradePlanMap = new Dictionary<int,Dictionary<int, GameRoomUpgrade>>(); 

	/// <summary>
	/// Returns the stored SortedList for that type. A typeId outside 1 to 6, or any call before
	/// initDatabase, throws KeyNotFoundException from the dictionary indexer; it does not return
	/// null.
	/// </summary>
	public SortedList<int, UserShopRoom> GetSortedRoomList(int typeId) {
		return sortedRoomList[typeId];
	}

	/// <summary>
	/// Returns whatever dictionary the field holds at call time. A reference taken before
	/// initDatabase keeps pointing at the replaced empty dictionary, so fetch it after
	/// initialisation.
	/// </summary>
	public Dictionary<int, UserShopRoom> GetShopRoomMap() {
		return shopRoomMap;
	}

	/// <summary>
	/// Holds the same room objects as shopRoomMap, keyed by unlock level (1 to 48) instead of id.
	/// It is also replaced during initRoomDetailList, so the same fetch-after-init rule applies.
	/// </summary>
	private Dictionary<int, UserShopRoom> shopRoomMap_ByUnlockLv = new Dictionary<int, UserShopRoom>();
	public Dictionary<int, UserShopRoom> GetShopRoomMap_ByUnlockLv() {
		return shopRoomMap_ByUnlockLv;
	}

	/// <summary>
	/// Two-step lookup, curve first, then level. For example, (2, 3) returns the step costing 300
	/// coins with speedInc 10, visitorInc 1 and one unit of resource id 2. A curve outside 1 to 5,
	/// or a level outside 1 to 10, throws KeyNotFoundException at whichever indexer misses.
	/// </summary>
	public GameRoomUpgrade GetRoomUpgradeReq(int _curve, int _level) {

		return upgradePlanMap[_curve][_level];
	}

	/// <summary>
	/// Hotel tiers keyed 1 to 18. This key space is separate from shopRoomMap: hotel 1 and shop
	/// room 1 are different UserShopRoom objects in different maps.
	/// </summary>
	private Dictionary<int, UserShopRoom> hotelMap = new Dictionary<int, UserShopRoom>();

	public Dictionary<int, UserShopRoom> GetHotelMap() {
		return hotelMap;
	}

	/// <summary>
	/// Plain indexer lookup. An id outside 1 to 18, or a call before initHotel has run, throws
	/// KeyNotFoundException. initHotel runs after the init callback, so code running inside that
	/// callback finds no hotels here yet.
	/// </summary>
	public UserShopRoom GetHotel(int hotelId) {
		return hotelMap[hotelId];
	}


	/// <summary>
	/// Parameterless notification, invoked once per initDatabase call when the shop-room step
	/// finishes.
	/// </summary>
	public delegate void DispatchCallback();
	/// <summary>
	/// Read only at the end of initRoomDetailList. It must be non-null by then, or the Invoke there
	/// throws NullReferenceException after the room maps are already built.
	/// </summary>
	private DispatchCallback callBack;
	/// <summary>
	/// Runs the three loaders in a fixed order. Every loader adds its keys with Add, so a second
	/// call on the same instance throws ArgumentException at the first step, because keys 1 to 5
	/// already exist in upgradePlanMap.
	/// </summary>
	public void initDatabase( MonoBehaviour mono, DispatchCallback _callBack) {
		// Assigned before any loader runs, because initRoomDetailList invokes it as its last
		// statement.
		this.callBack = _callBack;

		// Fills only upgradePlanMap and reads nothing else, so its place in the order has no
		// effect on the other two loaders.
		initRoomUpradeList();

		// Reads each room's items from ShopItemDatabase at this moment and then fires the
		// callback. Items that ShopItemDatabase gains after this call are not copied into any
		// room.
		initRoomDetailList();



		// Runs after the callback has already returned. hotelMap is empty while the callback runs
		// and is filled only once control comes back here.
		initHotel();

	}

	/// <summary>
	/// Adds 18 hotel tiers with ids 1 to 18. Each tier sets cost, visitor count, unit profit, max
	/// capacity, curve and finish time. Type and unlock level are never set, so hotels appear in
	/// neither sortedRoomList nor shopRoomMap_ByUnlockLv.
	/// </summary>
	private void initHotel() {

		// One local is reused, but a fresh UserShopRoom is allocated before each tier, so each map
		// entry is a distinct object.
		UserShopRoom room = new UserShopRoom ();
		room.setUserShopRoomID (1);
		room.setUserShopRoomUpgradeCost (500);
		room.setUserShopRoomVisitor (50);
		// Unit profit and finish time take double literals (the d suffix); the other setters here
		// take ints.
		room.setUserShopRoomUnitProfit (20d);
		room.setUserShopRoomMaxCap (80);
		room.setUserShopRoomUpgradeCurve (30);
		room.setUserBuildUpradeFinishTime (30d);
		// Keyed by the id just set on the room. A later block that repeats an id throws
		// ArgumentException and stops the remaining tiers from being added.
		hotelMap.Add (room.getUserShopRoomID (), room);

		// Every stat rises from tier 1 to tier 2: cost 500 to 1200, visitors 50 to 120, profit 20
		// to 40, capacity 80 to 150, finish time 30 to 600.
		room = new UserShopRoom ();
		room.setUserShopRoomID (2);
		room.setUserShopRoomUpgradeCost (1200);
		room.setUserShopRoomVisitor (120);
		room.setUserShopRoomUnitProfit (40d);
		room.setUserShopRoomMaxCap (150);
		room.setUserShopRoomUpgradeCurve (50);
		room.setUserBuildUpradeFinishTime (600d);
		hotelMap.Add (room.getUserShopRoomID (), room);

		room = new UserShopRoom ();
		room.setUserShopRoomID (3);
		room.setUserShopRoomUpgradeCost (2000);
		room.setUserShopRoomVisitor (200);
		room.setUserShopRoomUnitProfit (70d);
		room.setUserShopRoomMaxCap (240);
		room.setUserShopRoomUpgradeCurve (70);
		room.setUserBuildUpradeFinishTime (3600d);
		hotelMap.Add (room.getUserShopRoomID (), room);

		room = new UserShopRoom ();
		room.setUserShopRoomID (4);
		room.setUserShopRoomUpgradeCost (3600);
		room.setUserShopRoomVisitor (320);
		room.setUserShopRoomUnitProfit (100d);
		room.setUserShopRoomMaxCap (320);
		room.setUserShopRoomUpgradeCurve (80);
		room.setUserBuildUpradeFinishTime (7200d);
		hotelMap.Add (room.getUserShopRoomID (), room);

		// Tier 5 is the first where max capacity (400) is below the visitor value (500). From here
		// on every tier's visitor value exceeds its capacity.
		room = new UserShopRoom ();
		room.setUserShopRoomID (5);
		room.setUserShopRoomUpgradeCost (6000);
		room.setUserShopRoomVisitor (500);
		room.setUserShopRoomUnitProfit (120d);
		room.setUserShopRoomMaxCap (400);
		room.setUserShopRoomUpgradeCurve (100);
		room.setUserBuildUpradeFinishTime (28800d);
		hotelMap.Add (room.getUserShopRoomID (), room);

		room = new UserShopRoom ();
		room.setUserShopRoomID (6);
		room.setUserShopRoomUpgradeCost (8700);
		room.setUserShopRoomVisitor (1000);
		room.setUserShopRoomUnitProfit (150d);
		room.setUserShopRoomMaxCap (500);
		room.setUserShopRoomUpgradeCurve (120);
		room.setUserBuildUpradeFinishTime (43200d);
		hotelMap.Add (room.getUserShopRoomID (), room);

		room = new UserShopRoom ();
		room.setUserShopRoomID (7);
		room.setUserShopRoomUpgradeCost (10000);
		room.setUserShopRoomVisitor (1200);
		room.setUserShopRoomUnitProfit (200d);
		room.setUserShopRoomMaxCap (800);
		room.setUserShopRoomUpgradeCurve (150);
		room.setUserBuildUpradeFinishTime (86400d);
		hotelMap.Add (room.getUserShopRoomID (), room);

		// From tier 7 to tier 8 the finish time goes from 86400 to 100800 and the cost from 10000
		// to 15000. Each value is a separate literal, not derived from the previous tier.
		room = new UserShopRoom ();
		room.setUserShopRoomID (8);
		room.setUserShopRoomUpgradeCost (15000);
		room.setUserShopRoomVisitor (1500);
		room.setUserShopRoomUnitProfit (250d);
		room.setUserShopRoomMaxCap (1000);
		room.setUserShopRoomUpgradeCurve (180);
		room.setUserBuildUpradeFinishTime (100800d);
		hotelMap.Add (room.getUserShopRoomID (), room);

		room = new UserShopRoom ();
		room.setUserShopRoomID (9);
		room.setUserShopRoomUpgradeCost (28000);
		room.setUserShopRoomVisitor (2000);
		room.setUserShopRoomUnitProfit (360d);
		room.setUserShopRoomMaxCap (1500);
		room.setUserShopRoomUpgradeCurve (200);
		room.setUserBuildUpradeFinishTime (129600d);
		hotelMap.Add (room.getUserShopRoomID (), room);

		room = new UserShopRoom ();
		room.setUserShopRoomID (10);
		room.setUserShopRoomUpgradeCost (36000);
		room.setUserShopRoomVisitor (3200);
		room.setUserShopRoomUnitProfit (420d);
		room.setUserShopRoomMaxCap (2000);
		room.setUserShopRoomUpgradeCurve (250);
		room.setUserBuildUpradeFinishTime (172800d);
		hotelMap.Add (room.getUserShopRoomID (), room);

		room = new UserShopRoom ();
		room.setUserShopRoomID (11);
		room.setUserShopRoomUpgradeCost (50000);
		room.setUserShopRoomVisitor (4000);
		room.setUserShopRoomUnitProfit (560d);
		room.setUserShopRoomMaxCap (2500);
		room.setUserShopRoomUpgradeCurve (280);
		room.setUserBuildUpradeFinishTime (187200d);
		hotelMap.Add (room.getUserShopRoomID (), room);

		room = new UserShopRoom ();
		room.setUserShopRoomID (12);
		room.setUserShopRoomUpgradeCost (80000);
		room.setUserShopRoomVisitor (5000);
		room.setUserShopRoomUnitProfit (700d);
		room.setUserShopRoomMaxCap (3000);
		room.setUserShopRoomUpgradeCurve (300);
		room.setUserBuildUpradeFinishTime (216000d);
		hotelMap.Add (room.getUserShopRoomID (), room);

		room = new UserShopRoom ();
		room.setUserShopRoomID (13);
		room.setUserShopRoomUpgradeCost (100000);
		room.setUserShopRoomVisitor (6000);
		room.setUserShopRoomUnitProfit (1280d);
		room.setUserShopRoomMaxCap (4000);
		room.setUserShopRoomUpgradeCurve (350);
		room.setUserBuildUpradeFinishTime (230400d);
		hotelMap.Add (room.getUserShopRoomID (), room);

		room = new UserShopRoom ();
		room.setUserShopRoomID (14);
		room.setUserShopRoomUpgradeCost (150000);
		room.setUserShopRoomVisitor (7000);
		room.setUserShopRoomUnitProfit (1600d);
		room.setUserShopRoomMaxCap (5000);
		room.setUserShopRoomUpgradeCurve (420);
		room.setUserBuildUpradeFinishTime (300000d);
		hotelMap.Add (room.getUserShopRoomID (), room);

		room = new UserShopRoom ();
		room.setUserShopRoomID (15);
		room.setUserShopRoomUpgradeCost (200000);
		room.setUserShopRoomVisitor (8000);
		room.setUserShopRoomUnitProfit (2000d);
		room.setUserShopRoomMaxCap (6000);
		room.setUserShopRoomUpgradeCurve (500);
		room.setUserBuildUpradeFinishTime (360000d);
		hotelMap.Add (room.getUserShopRoomID (), room);

		// Tiers 16 and 17 share the finish time 480000, while cost, visitors, profit, capacity and
		// curve still rise from 16 to 17.
		room = new UserShopRoom ();
		room.setUserShopRoomID (16);
		room.setUserShopRoomUpgradeCost (280000);
		room.setUserShopRoomVisitor (9000);
		room.setUserShopRoomUnitProfit (2400d);
		room.setUserShopRoomMaxCap (7000);
		room.setUserShopRoomUpgradeCurve (600);
		room.setUserBuildUpradeFinishTime (480000d);
		hotelMap.Add (room.getUserShopRoomID (), room);

		room = new UserShopRoom ();
		room.setUserShopRoomID (17);
		room.setUserShopRoomUpgradeCost (360000);
		room.setUserShopRoomVisitor (10000);
		room.setUserShopRoomUnitProfit (2800d);
		room.setUserShopRoomMaxCap (8000);
		room.setUserShopRoomUpgradeCurve (800);
		room.setUserBuildUpradeFinishTime (480000d);
		hotelMap.Add (room.getUserShopRoomID (), room);

		// Last tier. GetHotel(19) throws KeyNotFoundException unless another block with id 19 and
		// its Add is written after this one.
		room = new UserShopRoom ();
		room.setUserShopRoomID (18);
		room.setUserShopRoomUpgradeCost (500000);
		room.setUserShopRoomVisitor (12000);
		room.setUserShopRoomUnitProfit (3200d);
		room.setUserShopRoomMaxCap (10000);
		room.setUserShopRoomUpgradeCurve (1000);
		room.setUserBuildUpradeFinishTime (520000d);
		hotelMap.Add (room.getUserShopRoomID (), room);

	}

	/// <summary>
	/// Builds five curves of ten levels each. The five inner dictionaries are created first because
	/// every Add below indexes upgradePlanMap by curve, and that indexer throws
	/// KeyNotFoundException for a curve not yet present.
	/// </summary>
	private void initRoomUpradeList() {
		for (int i = 1; i <= 5; ++i) {
			upgradePlanMap.Add (i, new Dictionary<int, GameRoomUpgrade>());
		}
		// Each step is a new object filled field by field. The local is reassigned to a fresh
		// instance before every Add, so no two entries share an object and editing one step never
		// changes another.
		GameRoomUpgrade tmd = new GameRoomUpgrade();
		// On every curve, visitorInc is 1 on odd levels and 0 on even ones, so a room taken from
		// level 1 through 10 on any curve gains 5 in total.
		tmd.setReqCoin(60);tmd.setProfitInc(10); tmd.setSpeedInc(0);tmd.setVisitorInc(1);
		// Resource requirements are three (id, amount) pairs. Levels 1 and 2 of every curve set
		// all six values to 0.
		tmd.setReqRes1(0);tmd.setReqRes1Value(0);tmd.setReqRes2(0);tmd.setReqRes2Value(0);tmd.setReqRes3(0);tmd.setReqRes3Value(0);
		// Level 1 of curve 1 is the only step on any curve costing 60 coins; curves 4 and 5 start
		// at 50 and curves 2 and 3 at 100.
		upgradePlanMap [1].Add (1, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(100);tmd.setProfitInc(20); tmd.setSpeedInc(0);tmd.setVisitorInc(0);
		tmd.setReqRes1(0);tmd.setReqRes1Value(0);tmd.setReqRes2(0);tmd.setReqRes2Value(0);tmd.setReqRes3(0);tmd.setReqRes3Value(0);
		upgradePlanMap [1].Add (2, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(150);tmd.setProfitInc(0); tmd.setSpeedInc(5);tmd.setVisitorInc(1);
		// From level 3 on, curve 1 asks for resource id 1. Ids 2 and 3 join at levels 4 and 6, and
		// each amount climbs to 5 by level 10.
		tmd.setReqRes1(1);tmd.setReqRes1Value(1);tmd.setReqRes2(0);tmd.setReqRes2Value(0);tmd.setReqRes3(0);tmd.setReqRes3Value(0);
		upgradePlanMap [1].Add (3, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(200);tmd.setProfitInc(20); tmd.setSpeedInc(0);tmd.setVisitorInc(0);
		tmd.setReqRes1(1);tmd.setReqRes1Value(1);tmd.setReqRes2(2);tmd.setReqRes2Value(1);tmd.setReqRes3(0);tmd.setReqRes3Value(0);
		upgradePlanMap [1].Add (4, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(300);tmd.setProfitInc(30); tmd.setSpeedInc(0);tmd.setVisitorInc(1);
		tmd.setReqRes1(1);tmd.setReqRes1Value(2);tmd.setReqRes2(2);tmd.setReqRes2Value(1);tmd.setReqRes3(0);tmd.setReqRes3Value(0);
		upgradePlanMap [1].Add (5, tmd);
		tmd = new GameRoomUpgrade();
		// On curve 1 each level raises exactly one of profit or speed, never both. Profit steps
		// 10, 20, 20, 30, 30, 30 add up to 140; speed steps 5, 10, 10, 10 add up to 35.
		tmd.setReqCoin(400);tmd.setProfitInc(0); tmd.setSpeedInc(10);tmd.setVisitorInc(0);
		tmd.setReqRes1(1);tmd.setReqRes1Value(3);tmd.setReqRes2(2);tmd.setReqRes2Value(2);tmd.setReqRes3(3);tmd.setReqRes3Value(1);
		upgradePlanMap [1].Add (6, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(500);tmd.setProfitInc(30); tmd.setSpeedInc(0);tmd.setVisitorInc(1);
		tmd.setReqRes1(1);tmd.setReqRes1Value(4);tmd.setReqRes2(2);tmd.setReqRes2Value(3);tmd.setReqRes3(3);tmd.setReqRes3Value(2);
		upgradePlanMap [1].Add (7, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(600);tmd.setProfitInc(0); tmd.setSpeedInc(10);tmd.setVisitorInc(0);
		tmd.setReqRes1(1);tmd.setReqRes1Value(4);tmd.setReqRes2(2);tmd.setReqRes2Value(4);tmd.setReqRes3(3);tmd.setReqRes3Value(3);
		upgradePlanMap [1].Add (8, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(800);tmd.setProfitInc(30); tmd.setSpeedInc(0);tmd.setVisitorInc(1);
		tmd.setReqRes1(1);tmd.setReqRes1Value(4);tmd.setReqRes2(2);tmd.setReqRes2Value(5);tmd.setReqRes3(3);tmd.setReqRes3Value(4);
		upgradePlanMap [1].Add (9, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(1000);tmd.setProfitInc(0); tmd.setSpeedInc(10);tmd.setVisitorInc(0);
		tmd.setReqRes1(1);tmd.setReqRes1Value(5);tmd.setReqRes2(2);tmd.setReqRes2Value(5);tmd.setReqRes3(3);tmd.setReqRes3Value(5);
		// Last curve-1 step, the most expensive on the curve: 1000 coins plus 5 each of resource
		// ids 1, 2 and 3.
		upgradePlanMap [1].Add (10, tmd);

		// Curve 2 alternates too, starting with speed. Speed adds 5 at level 1 and 10 at levels 3,
		// 5, 7 and 9, for 45 in total. Profit adds 20, 30, 30, 50, 50 at the even levels, for 180
		// in total.
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(100);tmd.setProfitInc(0); tmd.setSpeedInc(5);tmd.setVisitorInc(1);
		tmd.setReqRes1(0);tmd.setReqRes1Value(0);tmd.setReqRes2(0);tmd.setReqRes2Value(0);tmd.setReqRes3(0);tmd.setReqRes3Value(0);
		upgradePlanMap [2].Add (1, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(200);tmd.setProfitInc(20); tmd.setSpeedInc(0);tmd.setVisitorInc(0);
		tmd.setReqRes1(0);tmd.setReqRes1Value(0);tmd.setReqRes2(0);tmd.setReqRes2Value(0);tmd.setReqRes3(0);tmd.setReqRes3Value(0);
		upgradePlanMap [2].Add (2, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(300);tmd.setProfitInc(0); tmd.setSpeedInc(10);tmd.setVisitorInc(1);
		// Curve 2 draws on resource ids 2, 3 and 4 instead of 1, 2 and 3. Id 2 is needed from
		// level 3, id 3 from level 4 and id 4 from level 7.
		tmd.setReqRes1(2);tmd.setReqRes1Value(1);tmd.setReqRes2(0);tmd.setReqRes2Value(0);tmd.setReqRes3(0);tmd.setReqRes3Value(0);
		upgradePlanMap [2].Add (3, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(400);tmd.setProfitInc(30); tmd.setSpeedInc(0);tmd.setVisitorInc(0);
		tmd.setReqRes1(2);tmd.setReqRes1Value(1);tmd.setReqRes2(3);tmd.setReqRes2Value(1);tmd.setReqRes3(0);tmd.setReqRes3Value(0);
		upgradePlanMap [2].Add (4, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(500);tmd.setProfitInc(0); tmd.setSpeedInc(10);tmd.setVisitorInc(1);
		tmd.setReqRes1(2);tmd.setReqRes1Value(2);tmd.setReqRes2(3);tmd.setReqRes2Value(1);tmd.setReqRes3(0);tmd.setReqRes3Value(0);
		upgradePlanMap [2].Add (5, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(600);tmd.setProfitInc(30); tmd.setSpeedInc(0);tmd.setVisitorInc(0);
		tmd.setReqRes1(2);tmd.setReqRes1Value(2);tmd.setReqRes2(3);tmd.setReqRes2Value(2);tmd.setReqRes3(0);tmd.setReqRes3Value(0);
		upgradePlanMap [2].Add (6, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(700);tmd.setProfitInc(0); tmd.setSpeedInc(10);tmd.setVisitorInc(1);
		tmd.setReqRes1(2);tmd.setReqRes1Value(3);tmd.setReqRes2(3);tmd.setReqRes2Value(3);tmd.setReqRes3(4);tmd.setReqRes3Value(1);
		upgradePlanMap [2].Add (7, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(800);tmd.setProfitInc(50); tmd.setSpeedInc(0);tmd.setVisitorInc(0);
		tmd.setReqRes1(2);tmd.setReqRes1Value(4);tmd.setReqRes2(3);tmd.setReqRes2Value(4);tmd.setReqRes3(4);tmd.setReqRes3Value(2);
		upgradePlanMap [2].Add (8, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(1000);tmd.setProfitInc(0); tmd.setSpeedInc(10);tmd.setVisitorInc(1);
		tmd.setReqRes1(2);tmd.setReqRes1Value(5);tmd.setReqRes2(3);tmd.setReqRes2Value(4);tmd.setReqRes3(4);tmd.setReqRes3Value(3);
		upgradePlanMap [2].Add (9, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(1200);tmd.setProfitInc(50); tmd.setSpeedInc(0);tmd.setVisitorInc(0);
		tmd.setReqRes1(2);tmd.setReqRes1Value(5);tmd.setReqRes2(3);tmd.setReqRes2Value(5);tmd.setReqRes3(4);tmd.setReqRes3Value(5);
		// Top of curve 2: 1200 coins, and amounts of 5, 5 and 5 for ids 2, 3 and 4. Coins rise in
		// steps of 100 up to level 8, then jump by 200 twice.
		upgradePlanMap [2].Add (10, tmd);

		// Curve 3 starts with profit and alternates: profit 20, 20, 25, 30, 40 at odd levels (135
		// in total), speed 10 at levels 2 to 8 and 15 at level 10 (55 in total).
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(100);tmd.setProfitInc(20); tmd.setSpeedInc(0);tmd.setVisitorInc(1);
		tmd.setReqRes1(0);tmd.setReqRes1Value(0);tmd.setReqRes2(0);tmd.setReqRes2Value(0);tmd.setReqRes3(0);tmd.setReqRes3Value(0);
		upgradePlanMap [3].Add (1, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(200);tmd.setProfitInc(0); tmd.setSpeedInc(10);tmd.setVisitorInc(0);
		tmd.setReqRes1(0);tmd.setReqRes1Value(0);tmd.setReqRes2(0);tmd.setReqRes2Value(0);tmd.setReqRes3(0);tmd.setReqRes3Value(0);
		upgradePlanMap [3].Add (2, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(300);tmd.setProfitInc(20); tmd.setSpeedInc(0);tmd.setVisitorInc(1);
		// Levels 3 and 4 of curve 3 need only resource id 4 (amounts 1, then 2). From level 5 the
		// first slot switches to id 5, with id 6 beside it and id 7 joining at level 7.
		tmd.setReqRes1(4);tmd.setReqRes1Value(1);tmd.setReqRes2(0);tmd.setReqRes2Value(0);tmd.setReqRes3(0);tmd.setReqRes3Value(0);
		upgradePlanMap [3].Add (3, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(500);tmd.setProfitInc(0); tmd.setSpeedInc(10);tmd.setVisitorInc(0);
		tmd.setReqRes1(4);tmd.setReqRes1Value(2);tmd.setReqRes2(0);tmd.setReqRes2Value(0);tmd.setReqRes3(0);tmd.setReqRes3Value(0);
		upgradePlanMap [3].Add (4, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(600);tmd.setProfitInc(25); tmd.setSpeedInc(0);tmd.setVisitorInc(1);
		tmd.setReqRes1(5);tmd.setReqRes1Value(2);tmd.setReqRes2(6);tmd.setReqRes2Value(1);tmd.setReqRes3(0);tmd.setReqRes3Value(0);
		upgradePlanMap [3].Add (5, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(800);tmd.setProfitInc(0); tmd.setSpeedInc(10);tmd.setVisitorInc(0);
		tmd.setReqRes1(5);tmd.setReqRes1Value(3);tmd.setReqRes2(6);tmd.setReqRes2Value(2);tmd.setReqRes3(0);tmd.setReqRes3Value(0);
		upgradePlanMap [3].Add (6, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(1000);tmd.setProfitInc(30); tmd.setSpeedInc(0);tmd.setVisitorInc(1);
		tmd.setReqRes1(5);tmd.setReqRes1Value(3);tmd.setReqRes2(6);tmd.setReqRes2Value(3);tmd.setReqRes3(7);tmd.setReqRes3Value(1);
		upgradePlanMap [3].Add (7, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(1200);tmd.setProfitInc(0); tmd.setSpeedInc(10);tmd.setVisitorInc(0);
		tmd.setReqRes1(5);tmd.setReqRes1Value(4);tmd.setReqRes2(6);tmd.setReqRes2Value(3);tmd.setReqRes3(7);tmd.setReqRes3Value(2);
		upgradePlanMap [3].Add (8, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(1500);tmd.setProfitInc(40); tmd.setSpeedInc(0);tmd.setVisitorInc(1);
		tmd.setReqRes1(5);tmd.setReqRes1Value(4);tmd.setReqRes2(6);tmd.setReqRes2Value(4);tmd.setReqRes3(7);tmd.setReqRes3Value(3);
		upgradePlanMap [3].Add (9, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(2000);tmd.setProfitInc(0); tmd.setSpeedInc(15);tmd.setVisitorInc(0);
		tmd.setReqRes1(5);tmd.setReqRes1Value(5);tmd.setReqRes2(6);tmd.setReqRes2Value(4);tmd.setReqRes3(7);tmd.setReqRes3Value(4);
		// Curve 3 ends at 2000 coins, the highest coin cost of all five curves.
		upgradePlanMap [3].Add (10, tmd);

		// Curve 4 never raises profit or speed; only the visitor alternation applies. Its resource
		// pairs match curve 1 level by level, and its coins match too except level 1, which is 50
		// instead of 60.
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(50);tmd.setProfitInc(0); tmd.setSpeedInc(0);tmd.setVisitorInc(1);
		tmd.setReqRes1(0);tmd.setReqRes1Value(0);tmd.setReqRes2(0);tmd.setReqRes2Value(0);tmd.setReqRes3(0);tmd.setReqRes3Value(0);
		upgradePlanMap [4].Add (1, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(100);tmd.setProfitInc(0); tmd.setSpeedInc(0);tmd.setVisitorInc(0);
		tmd.setReqRes1(0);tmd.setReqRes1Value(0);tmd.setReqRes2(0);tmd.setReqRes2Value(0);tmd.setReqRes3(0);tmd.setReqRes3Value(0);
		upgradePlanMap [4].Add (2, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(150);tmd.setProfitInc(0); tmd.setSpeedInc(0);tmd.setVisitorInc(1);
		tmd.setReqRes1(1);tmd.setReqRes1Value(1);tmd.setReqRes2(0);tmd.setReqRes2Value(0);tmd.setReqRes3(0);tmd.setReqRes3Value(0);
		upgradePlanMap [4].Add (3, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(200);tmd.setProfitInc(0); tmd.setSpeedInc(0);tmd.setVisitorInc(0);
		tmd.setReqRes1(1);tmd.setReqRes1Value(1);tmd.setReqRes2(2);tmd.setReqRes2Value(1);tmd.setReqRes3(0);tmd.setReqRes3Value(0);
		upgradePlanMap [4].Add (4, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(300);tmd.setProfitInc(0); tmd.setSpeedInc(0);tmd.setVisitorInc(1);
		tmd.setReqRes1(1);tmd.setReqRes1Value(2);tmd.setReqRes2(2);tmd.setReqRes2Value(1);tmd.setReqRes3(0);tmd.setReqRes3Value(0);
		upgradePlanMap [4].Add (5, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(400);tmd.setProfitInc(0); tmd.setSpeedInc(0);tmd.setVisitorInc(0);
		tmd.setReqRes1(1);tmd.setReqRes1Value(3);tmd.setReqRes2(2);tmd.setReqRes2Value(2);tmd.setReqRes3(3);tmd.setReqRes3Value(1);
		upgradePlanMap [4].Add (6, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(500);tmd.setProfitInc(0); tmd.setSpeedInc(0);tmd.setVisitorInc(1);
		tmd.setReqRes1(1);tmd.setReqRes1Value(4);tmd.setReqRes2(2);tmd.setReqRes2Value(3);tmd.setReqRes3(3);tmd.setReqRes3Value(2);
		upgradePlanMap [4].Add (7, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(600);tmd.setProfitInc(0); tmd.setSpeedInc(0);tmd.setVisitorInc(0);
		tmd.setReqRes1(1);tmd.setReqRes1Value(4);tmd.setReqRes2(2);tmd.setReqRes2Value(4);tmd.setReqRes3(3);tmd.setReqRes3Value(3);
		upgradePlanMap [4].Add (8, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(800);tmd.setProfitInc(0); tmd.setSpeedInc(0);tmd.setVisitorInc(1);
		tmd.setReqRes1(1);tmd.setReqRes1Value(4);tmd.setReqRes2(2);tmd.setReqRes2Value(5);tmd.setReqRes3(3);tmd.setReqRes3Value(4);
		upgradePlanMap [4].Add (9, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(1000);tmd.setProfitInc(0); tmd.setSpeedInc(0);tmd.setVisitorInc(0);
		tmd.setReqRes1(1);tmd.setReqRes1Value(5);tmd.setReqRes2(2);tmd.setReqRes2Value(5);tmd.setReqRes3(3);tmd.setReqRes3Value(5);
		// Top of curve 4: 1000 coins and 5 each of ids 1, 2 and 3, the same as curve 1's level 10.
		upgradePlanMap [4].Add (10, tmd);

		// Curve 5 repeats curve 4 value for value, but each step is its own object, so changing a
		// curve-5 step leaves curve 4 untouched.
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(50);tmd.setProfitInc(0); tmd.setSpeedInc(0);tmd.setVisitorInc(1);
		tmd.setReqRes1(0);tmd.setReqRes1Value(0);tmd.setReqRes2(0);tmd.setReqRes2Value(0);tmd.setReqRes3(0);tmd.setReqRes3Value(0);
		upgradePlanMap [5].Add (1, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(100);tmd.setProfitInc(0); tmd.setSpeedInc(0);tmd.setVisitorInc(0);
		tmd.setReqRes1(0);tmd.setReqRes1Value(0);tmd.setReqRes2(0);tmd.setReqRes2Value(0);tmd.setReqRes3(0);tmd.setReqRes3Value(0);
		upgradePlanMap [5].Add (2, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(150);tmd.setProfitInc(0); tmd.setSpeedInc(0);tmd.setVisitorInc(1);
		tmd.setReqRes1(1);tmd.setReqRes1Value(1);tmd.setReqRes2(0);tmd.setReqRes2Value(0);tmd.setReqRes3(0);tmd.setReqRes3Value(0);
		upgradePlanMap [5].Add (3, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(200);tmd.setProfitInc(0); tmd.setSpeedInc(0);tmd.setVisitorInc(0);
		tmd.setReqRes1(1);tmd.setReqRes1Value(1);tmd.setReqRes2(2);tmd.setReqRes2Value(1);tmd.setReqRes3(0);tmd.setReqRes3Value(0);
		upgradePlanMap [5].Add (4, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(300);tmd.setProfitInc(0); tmd.setSpeedInc(0);tmd.setVisitorInc(1);
		tmd.setReqRes1(1);tmd.setReqRes1Value(2);tmd.setReqRes2(2);tmd.setReqRes2Value(1);tmd.setReqRes3(0);tmd.setReqRes3Value(0);
		upgradePlanMap [5].Add (5, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(400);tmd.setProfitInc(0); tmd.setSpeedInc(0);tmd.setVisitorInc(0);
		tmd.setReqRes1(1);tmd.setReqRes1Value(3);tmd.setReqRes2(2);tmd.setReqRes2Value(2);tmd.setReqRes3(3);tmd.setReqRes3Value(1);
		upgradePlanMap [5].Add (6, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(500);tmd.setProfitInc(0); tmd.setSpeedInc(0);tmd.setVisitorInc(1);
		tmd.setReqRes1(1);tmd.setReqRes1Value(4);tmd.setReqRes2(2);tmd.setReqRes2Value(3);tmd.setReqRes3(3);tmd.setReqRes3Value(2);
		upgradePlanMap [5].Add (7, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(600);tmd.setProfitInc(0); tmd.setSpeedInc(0);tmd.setVisitorInc(0);
		tmd.setReqRes1(1);tmd.setReqRes1Value(4);tmd.setReqRes2(2);tmd.setReqRes2Value(4);tmd.setReqRes3(3);tmd.setReqRes3Value(3);
		upgradePlanMap [5].Add (8, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(800);tmd.setProfitInc(0); tmd.setSpeedInc(0);tmd.setVisitorInc(1);
		tmd.setReqRes1(1);tmd.setReqRes1Value(4);tmd.setReqRes2(2);tmd.setReqRes2Value(5);tmd.setReqRes3(3);tmd.setReqRes3Value(4);
		upgradePlanMap [5].Add (9, tmd);
		tmd = new GameRoomUpgrade();
		tmd.setReqCoin(1000);tmd.setProfitInc(0); tmd.setSpeedInc(0);tmd.setVisitorInc(0);
		tmd.setReqRes1(1);tmd.setReqRes1Value(5);tmd.setReqRes2(2);tmd.setReqRes2Value(5);tmd.setReqRes3(3);tmd.setReqRes3Value(5);
		// Level 10 is the highest key on every curve, so any lookup of level 11 throws
		// KeyNotFoundException.
		upgradePlanMap [5].Add (10, tmd);
	}

	/// <summary>
	/// Creates 48 shop rooms, attaches a copy of each room's items, and indexes the rooms by type
	/// plus unlock level and by unlock level alone. It then invokes the stored callback.
	/// </summary>
	private void initRoomDetailList() {
		// A new dictionary is assigned here, not cleared. It is filled below and then read by the
		// item pass and both indexing passes.
		shopRoomMap = new Dictionary<int, UserShopRoom> ();
		// One group per room type, 1 to 6. A room with any other type makes sortedRoomList[type]
		// throw KeyNotFoundException in the loop below, so a new type needs its own group added
		// here.
		sortedRoomList.Add (1, new SortedList<int, UserShopRoom> ());
		sortedRoomList.Add (2, new SortedList<int, UserShopRoom> ());
		sortedRoomList.Add (3, new SortedList<int, UserShopRoom> ());
		sortedRoomList.Add (4, new SortedList<int, UserShopRoom> ());
		sortedRoomList.Add (5, new SortedList<int, UserShopRoom> ());
		sortedRoomList.Add (6, new SortedList<int, UserShopRoom> ());

		// Rows are written in unlock-level order 1 to 48, and every id from 1 to 48 appears
		// exactly once. Every room sets max capacity 3. In every row the curve value equals the
		// event-type value, but the two are set by separate calls.
		UserShopRoom tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(30);tmpRoom.setUserShopRoomType(1);
		tmpRoom.setUserShopRoomVisitor(10);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(5);tmpRoom.setUserShopRoomEventType(1);
		// Req1 and Req2 are stored as given. Nothing in this class reads them back.
		tmpRoom.setUserShopRoomUpgradeCost(50);tmpRoom.setUserShopRoomUnlockLevel(1);tmpRoom.setUserShopRoomUpgradeCurve(1);tmpRoom.setUserShopRoomReq1(2);tmpRoom.setUserShopRoomReq2(1);
		// Keyed by id, so a repeated id in a later row throws ArgumentException and the remaining
		// rooms are never added.
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(42);tmpRoom.setUserShopRoomType(1);
		tmpRoom.setUserShopRoomVisitor(15);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(10);tmpRoom.setUserShopRoomEventType(16);
		tmpRoom.setUserShopRoomUpgradeCost(50);tmpRoom.setUserShopRoomUnlockLevel(2);tmpRoom.setUserShopRoomUpgradeCurve(16);tmpRoom.setUserShopRoomReq1(3);tmpRoom.setUserShopRoomReq2(1);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(18);tmpRoom.setUserShopRoomType(1);
		tmpRoom.setUserShopRoomVisitor(20);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(30);tmpRoom.setUserShopRoomEventType(19);
		tmpRoom.setUserShopRoomUpgradeCost(120);tmpRoom.setUserShopRoomUnlockLevel(3);tmpRoom.setUserShopRoomUpgradeCurve(19);tmpRoom.setUserShopRoomReq1(1);tmpRoom.setUserShopRoomReq2(1);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		// First type-3 room. It becomes the first entry of sortedRoomList[3] because its unlock
		// level, 4, is the lowest among type 3, which runs 4, 6, 24, 25, 26, 27, 28.
		tmpRoom.setUserShopRoomID(3);tmpRoom.setUserShopRoomType(3);
		tmpRoom.setUserShopRoomVisitor(20);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(60);tmpRoom.setUserShopRoomEventType(17);
		tmpRoom.setUserShopRoomUpgradeCost(250);tmpRoom.setUserShopRoomUnlockLevel(4);tmpRoom.setUserShopRoomUpgradeCurve(17);tmpRoom.setUserShopRoomReq1(1);tmpRoom.setUserShopRoomReq2(3);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(9);tmpRoom.setUserShopRoomType(1);
		tmpRoom.setUserShopRoomVisitor(25);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(120);tmpRoom.setUserShopRoomEventType(1);
		tmpRoom.setUserShopRoomUpgradeCost(500);tmpRoom.setUserShopRoomUnlockLevel(5);tmpRoom.setUserShopRoomUpgradeCurve(1);tmpRoom.setUserShopRoomReq1(2);tmpRoom.setUserShopRoomReq2(1);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(43);tmpRoom.setUserShopRoomType(3);
		tmpRoom.setUserShopRoomVisitor(25);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(300);tmpRoom.setUserShopRoomEventType(5);
		tmpRoom.setUserShopRoomUpgradeCost(800);tmpRoom.setUserShopRoomUnlockLevel(6);tmpRoom.setUserShopRoomUpgradeCurve(5);tmpRoom.setUserShopRoomReq1(3);tmpRoom.setUserShopRoomReq2(3);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		// First type-2 room, at unlock level 7. Type 2 then continues at 9, 15 to 21 and 23.
		tmpRoom.setUserShopRoomID(12);tmpRoom.setUserShopRoomType(2);
		tmpRoom.setUserShopRoomVisitor(30);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(600);tmpRoom.setUserShopRoomEventType(15);
		tmpRoom.setUserShopRoomUpgradeCost(1000);tmpRoom.setUserShopRoomUnlockLevel(7);tmpRoom.setUserShopRoomUpgradeCurve(15);tmpRoom.setUserShopRoomReq1(2);tmpRoom.setUserShopRoomReq2(2);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(33);tmpRoom.setUserShopRoomType(1);
		tmpRoom.setUserShopRoomVisitor(30);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(900);tmpRoom.setUserShopRoomEventType(16);
		tmpRoom.setUserShopRoomUpgradeCost(2000);tmpRoom.setUserShopRoomUnlockLevel(8);tmpRoom.setUserShopRoomUpgradeCurve(16);tmpRoom.setUserShopRoomReq1(3);tmpRoom.setUserShopRoomReq2(1);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(10);tmpRoom.setUserShopRoomType(2);
		tmpRoom.setUserShopRoomVisitor(35);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(1200);tmpRoom.setUserShopRoomEventType(4);
		tmpRoom.setUserShopRoomUpgradeCost(3000);tmpRoom.setUserShopRoomUnlockLevel(9);tmpRoom.setUserShopRoomUpgradeCurve(4);tmpRoom.setUserShopRoomReq1(1);tmpRoom.setUserShopRoomReq2(2);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		// Type 4's first room unlocks at level 10, while every other type-4 room unlocks from 29
		// to 36. The SortedList still lists this room first.
		tmpRoom.setUserShopRoomID(16);tmpRoom.setUserShopRoomType(4);
		tmpRoom.setUserShopRoomVisitor(35);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(2400);tmpRoom.setUserShopRoomEventType(20);
		tmpRoom.setUserShopRoomUpgradeCost(5000);tmpRoom.setUserShopRoomUnlockLevel(10);tmpRoom.setUserShopRoomUpgradeCurve(20);tmpRoom.setUserShopRoomReq1(3);tmpRoom.setUserShopRoomReq2(4);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		// Id 1 unlocks only at level 11. Id and unlock order are unrelated, so look rooms up
		// through the map that matches the key you hold.
		tmpRoom.setUserShopRoomID(1);tmpRoom.setUserShopRoomType(1);
		tmpRoom.setUserShopRoomVisitor(40);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(3600);tmpRoom.setUserShopRoomEventType(19);
		tmpRoom.setUserShopRoomUpgradeCost(7000);tmpRoom.setUserShopRoomUnlockLevel(11);tmpRoom.setUserShopRoomUpgradeCurve(19);tmpRoom.setUserShopRoomReq1(1);tmpRoom.setUserShopRoomReq2(1);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(2);tmpRoom.setUserShopRoomType(1);
		tmpRoom.setUserShopRoomVisitor(40);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(7200);tmpRoom.setUserShopRoomEventType(16);
		tmpRoom.setUserShopRoomUpgradeCost(10000);tmpRoom.setUserShopRoomUnlockLevel(12);tmpRoom.setUserShopRoomUpgradeCurve(16);tmpRoom.setUserShopRoomReq1(1);tmpRoom.setUserShopRoomReq2(1);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(25);tmpRoom.setUserShopRoomType(1);
		tmpRoom.setUserShopRoomVisitor(45);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(10800);tmpRoom.setUserShopRoomEventType(8);
		tmpRoom.setUserShopRoomUpgradeCost(13000);tmpRoom.setUserShopRoomUnlockLevel(13);tmpRoom.setUserShopRoomUpgradeCurve(8);tmpRoom.setUserShopRoomReq1(1);tmpRoom.setUserShopRoomReq2(1);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(22);tmpRoom.setUserShopRoomType(1);
		tmpRoom.setUserShopRoomVisitor(45);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(14400);tmpRoom.setUserShopRoomEventType(8);
		tmpRoom.setUserShopRoomUpgradeCost(15000);tmpRoom.setUserShopRoomUnlockLevel(14);tmpRoom.setUserShopRoomUpgradeCurve(8);tmpRoom.setUserShopRoomReq1(2);tmpRoom.setUserShopRoomReq2(1);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(19);tmpRoom.setUserShopRoomType(2);
		tmpRoom.setUserShopRoomVisitor(50);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(18000);tmpRoom.setUserShopRoomEventType(21);
		tmpRoom.setUserShopRoomUpgradeCost(18000);tmpRoom.setUserShopRoomUnlockLevel(15);tmpRoom.setUserShopRoomUpgradeCurve(21);tmpRoom.setUserShopRoomReq1(1);tmpRoom.setUserShopRoomReq2(2);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(21);tmpRoom.setUserShopRoomType(2);
		tmpRoom.setUserShopRoomVisitor(50);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(36000);tmpRoom.setUserShopRoomEventType(15);
		tmpRoom.setUserShopRoomUpgradeCost(22000);tmpRoom.setUserShopRoomUnlockLevel(16);tmpRoom.setUserShopRoomUpgradeCurve(15);tmpRoom.setUserShopRoomReq1(2);tmpRoom.setUserShopRoomReq2(2);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(5);tmpRoom.setUserShopRoomType(2);
		tmpRoom.setUserShopRoomVisitor(60);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(43200);tmpRoom.setUserShopRoomEventType(13);
		tmpRoom.setUserShopRoomUpgradeCost(28000);tmpRoom.setUserShopRoomUnlockLevel(17);tmpRoom.setUserShopRoomUpgradeCurve(13);tmpRoom.setUserShopRoomReq1(2);tmpRoom.setUserShopRoomReq2(2);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(6);tmpRoom.setUserShopRoomType(2);
		tmpRoom.setUserShopRoomVisitor(70);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(57600);tmpRoom.setUserShopRoomEventType(3);
		tmpRoom.setUserShopRoomUpgradeCost(32000);tmpRoom.setUserShopRoomUnlockLevel(18);tmpRoom.setUserShopRoomUpgradeCurve(3);tmpRoom.setUserShopRoomReq1(2);tmpRoom.setUserShopRoomReq2(2);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(31);tmpRoom.setUserShopRoomType(2);
		tmpRoom.setUserShopRoomVisitor(80);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(72000);tmpRoom.setUserShopRoomEventType(15);
		tmpRoom.setUserShopRoomUpgradeCost(38000);tmpRoom.setUserShopRoomUnlockLevel(19);tmpRoom.setUserShopRoomUpgradeCurve(15);tmpRoom.setUserShopRoomReq1(3);tmpRoom.setUserShopRoomReq2(2);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(44);tmpRoom.setUserShopRoomType(2);
		tmpRoom.setUserShopRoomVisitor(85);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(86400);tmpRoom.setUserShopRoomEventType(2);
		tmpRoom.setUserShopRoomUpgradeCost(45000);tmpRoom.setUserShopRoomUnlockLevel(20);tmpRoom.setUserShopRoomUpgradeCurve(2);tmpRoom.setUserShopRoomReq1(3);tmpRoom.setUserShopRoomReq2(2);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(47);tmpRoom.setUserShopRoomType(2);
		tmpRoom.setUserShopRoomVisitor(90);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(100800);tmpRoom.setUserShopRoomEventType(21);
		tmpRoom.setUserShopRoomUpgradeCost(52000);tmpRoom.setUserShopRoomUnlockLevel(21);tmpRoom.setUserShopRoomUpgradeCurve(21);tmpRoom.setUserShopRoomReq1(3);tmpRoom.setUserShopRoomReq2(2);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		// Last type-1 room, at unlock level 22. Type 1 holds ten rooms at levels 1, 2, 3, 5, 8,
		// 11, 12, 13, 14 and 22.
		tmpRoom.setUserShopRoomID(34);tmpRoom.setUserShopRoomType(1);
		tmpRoom.setUserShopRoomVisitor(100);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(115200);tmpRoom.setUserShopRoomEventType(16);
		tmpRoom.setUserShopRoomUpgradeCost(60000);tmpRoom.setUserShopRoomUnlockLevel(22);tmpRoom.setUserShopRoomUpgradeCurve(16);tmpRoom.setUserShopRoomReq1(3);tmpRoom.setUserShopRoomReq2(1);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(48);tmpRoom.setUserShopRoomType(2);
		tmpRoom.setUserShopRoomVisitor(100);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(129600);tmpRoom.setUserShopRoomEventType(21);
		tmpRoom.setUserShopRoomUpgradeCost(70000);tmpRoom.setUserShopRoomUnlockLevel(23);tmpRoom.setUserShopRoomUpgradeCurve(21);tmpRoom.setUserShopRoomReq1(3);tmpRoom.setUserShopRoomReq2(2);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(4);tmpRoom.setUserShopRoomType(3);
		tmpRoom.setUserShopRoomVisitor(110);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(144000);tmpRoom.setUserShopRoomEventType(6);
		tmpRoom.setUserShopRoomUpgradeCost(80000);tmpRoom.setUserShopRoomUnlockLevel(24);tmpRoom.setUserShopRoomUpgradeCurve(6);tmpRoom.setUserShopRoomReq1(2);tmpRoom.setUserShopRoomReq2(3);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(28);tmpRoom.setUserShopRoomType(3);
		tmpRoom.setUserShopRoomVisitor(120);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(158400);tmpRoom.setUserShopRoomEventType(14);
		tmpRoom.setUserShopRoomUpgradeCost(90000);tmpRoom.setUserShopRoomUnlockLevel(25);tmpRoom.setUserShopRoomUpgradeCurve(14);tmpRoom.setUserShopRoomReq1(2);tmpRoom.setUserShopRoomReq2(3);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(7);tmpRoom.setUserShopRoomType(3);
		tmpRoom.setUserShopRoomVisitor(130);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(172800);tmpRoom.setUserShopRoomEventType(10);
		tmpRoom.setUserShopRoomUpgradeCost(100000);tmpRoom.setUserShopRoomUnlockLevel(26);tmpRoom.setUserShopRoomUpgradeCurve(10);tmpRoom.setUserShopRoomReq1(3);tmpRoom.setUserShopRoomReq2(3);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(35);tmpRoom.setUserShopRoomType(3);
		tmpRoom.setUserShopRoomVisitor(140);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(187200);tmpRoom.setUserShopRoomEventType(18);
		tmpRoom.setUserShopRoomUpgradeCost(120000);tmpRoom.setUserShopRoomUnlockLevel(27);tmpRoom.setUserShopRoomUpgradeCurve(18);tmpRoom.setUserShopRoomReq1(3);tmpRoom.setUserShopRoomReq2(3);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(37);tmpRoom.setUserShopRoomType(3);
		tmpRoom.setUserShopRoomVisitor(150);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(201600);tmpRoom.setUserShopRoomEventType(12);
		tmpRoom.setUserShopRoomUpgradeCost(148000);tmpRoom.setUserShopRoomUnlockLevel(28);tmpRoom.setUserShopRoomUpgradeCurve(12);tmpRoom.setUserShopRoomReq1(2);tmpRoom.setUserShopRoomReq2(3);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(24);tmpRoom.setUserShopRoomType(4);
		tmpRoom.setUserShopRoomVisitor(160);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(216000);tmpRoom.setUserShopRoomEventType(9);
		tmpRoom.setUserShopRoomUpgradeCost(168000);tmpRoom.setUserShopRoomUnlockLevel(29);tmpRoom.setUserShopRoomUpgradeCurve(9);tmpRoom.setUserShopRoomReq1(1);tmpRoom.setUserShopRoomReq2(4);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(11);tmpRoom.setUserShopRoomType(4);
		tmpRoom.setUserShopRoomVisitor(160);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(230400);tmpRoom.setUserShopRoomEventType(7);
		tmpRoom.setUserShopRoomUpgradeCost(188000);tmpRoom.setUserShopRoomUnlockLevel(30);tmpRoom.setUserShopRoomUpgradeCurve(7);tmpRoom.setUserShopRoomReq1(1);tmpRoom.setUserShopRoomReq2(4);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(26);tmpRoom.setUserShopRoomType(4);
		tmpRoom.setUserShopRoomVisitor(170);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(244800);tmpRoom.setUserShopRoomEventType(20);
		tmpRoom.setUserShopRoomUpgradeCost(240000);tmpRoom.setUserShopRoomUnlockLevel(31);tmpRoom.setUserShopRoomUpgradeCurve(20);tmpRoom.setUserShopRoomReq1(1);tmpRoom.setUserShopRoomReq2(4);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(23);tmpRoom.setUserShopRoomType(4);
		tmpRoom.setUserShopRoomVisitor(170);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(259200);tmpRoom.setUserShopRoomEventType(9);
		tmpRoom.setUserShopRoomUpgradeCost(275000);tmpRoom.setUserShopRoomUnlockLevel(32);tmpRoom.setUserShopRoomUpgradeCurve(9);tmpRoom.setUserShopRoomReq1(3);tmpRoom.setUserShopRoomReq2(4);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(29);tmpRoom.setUserShopRoomType(4);
		tmpRoom.setUserShopRoomVisitor(180);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(273600);tmpRoom.setUserShopRoomEventType(7);
		tmpRoom.setUserShopRoomUpgradeCost(300000);tmpRoom.setUserShopRoomUnlockLevel(33);tmpRoom.setUserShopRoomUpgradeCurve(7);tmpRoom.setUserShopRoomReq1(2);tmpRoom.setUserShopRoomReq2(4);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(39);tmpRoom.setUserShopRoomType(4);
		tmpRoom.setUserShopRoomVisitor(180);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(288000);tmpRoom.setUserShopRoomEventType(11);
		tmpRoom.setUserShopRoomUpgradeCost(330000);tmpRoom.setUserShopRoomUnlockLevel(34);tmpRoom.setUserShopRoomUpgradeCurve(11);tmpRoom.setUserShopRoomReq1(3);tmpRoom.setUserShopRoomReq2(4);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(40);tmpRoom.setUserShopRoomType(4);
		tmpRoom.setUserShopRoomVisitor(190);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(302400);tmpRoom.setUserShopRoomEventType(8);
		tmpRoom.setUserShopRoomUpgradeCost(350000);tmpRoom.setUserShopRoomUnlockLevel(35);tmpRoom.setUserShopRoomUpgradeCurve(8);tmpRoom.setUserShopRoomReq1(3);tmpRoom.setUserShopRoomReq2(4);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(41);tmpRoom.setUserShopRoomType(4);
		tmpRoom.setUserShopRoomVisitor(190);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(316800);tmpRoom.setUserShopRoomEventType(10);
		tmpRoom.setUserShopRoomUpgradeCost(400000);tmpRoom.setUserShopRoomUnlockLevel(36);tmpRoom.setUserShopRoomUpgradeCurve(10);tmpRoom.setUserShopRoomReq1(3);tmpRoom.setUserShopRoomReq2(4);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		// Types 5 and 6 occupy the top unlock levels: 37 to 43 for type 5, 44 to 48 for type 6.
		tmpRoom.setUserShopRoomID(20);tmpRoom.setUserShopRoomType(5);
		tmpRoom.setUserShopRoomVisitor(200);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(331200);tmpRoom.setUserShopRoomEventType(10);
		tmpRoom.setUserShopRoomUpgradeCost(450000);tmpRoom.setUserShopRoomUnlockLevel(37);tmpRoom.setUserShopRoomUpgradeCurve(10);tmpRoom.setUserShopRoomReq1(1);tmpRoom.setUserShopRoomReq2(3);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(13);tmpRoom.setUserShopRoomType(5);
		tmpRoom.setUserShopRoomVisitor(200);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(345600);tmpRoom.setUserShopRoomEventType(13);
		tmpRoom.setUserShopRoomUpgradeCost(500000);tmpRoom.setUserShopRoomUnlockLevel(38);tmpRoom.setUserShopRoomUpgradeCurve(13);tmpRoom.setUserShopRoomReq1(2);tmpRoom.setUserShopRoomReq2(3);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(27);tmpRoom.setUserShopRoomType(5);
		tmpRoom.setUserShopRoomVisitor(210);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(360000);tmpRoom.setUserShopRoomEventType(7);
		tmpRoom.setUserShopRoomUpgradeCost(550000);tmpRoom.setUserShopRoomUnlockLevel(39);tmpRoom.setUserShopRoomUpgradeCurve(7);tmpRoom.setUserShopRoomReq1(2);tmpRoom.setUserShopRoomReq2(2);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(14);tmpRoom.setUserShopRoomType(5);
		tmpRoom.setUserShopRoomVisitor(210);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(374400);tmpRoom.setUserShopRoomEventType(13);
		tmpRoom.setUserShopRoomUpgradeCost(600000);tmpRoom.setUserShopRoomUnlockLevel(40);tmpRoom.setUserShopRoomUpgradeCurve(13);tmpRoom.setUserShopRoomReq1(2);tmpRoom.setUserShopRoomReq2(2);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(15);tmpRoom.setUserShopRoomType(5);
		tmpRoom.setUserShopRoomVisitor(220);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(388800);tmpRoom.setUserShopRoomEventType(13);
		// Cost reaches 1000000 here. The largest cost in the list, 5000000, still fits in an int.
		tmpRoom.setUserShopRoomUpgradeCost(1000000);tmpRoom.setUserShopRoomUnlockLevel(41);tmpRoom.setUserShopRoomUpgradeCurve(13);tmpRoom.setUserShopRoomReq1(3);tmpRoom.setUserShopRoomReq2(1);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(17);tmpRoom.setUserShopRoomType(5);
		tmpRoom.setUserShopRoomVisitor(220);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(403200);tmpRoom.setUserShopRoomEventType(14);
		tmpRoom.setUserShopRoomUpgradeCost(1200000);tmpRoom.setUserShopRoomUnlockLevel(42);tmpRoom.setUserShopRoomUpgradeCurve(14);tmpRoom.setUserShopRoomReq1(3);tmpRoom.setUserShopRoomReq2(2);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(32);tmpRoom.setUserShopRoomType(5);
		tmpRoom.setUserShopRoomVisitor(230);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(417600);tmpRoom.setUserShopRoomEventType(6);
		tmpRoom.setUserShopRoomUpgradeCost(1400000);tmpRoom.setUserShopRoomUnlockLevel(43);tmpRoom.setUserShopRoomUpgradeCurve(6);tmpRoom.setUserShopRoomReq1(3);tmpRoom.setUserShopRoomReq2(1);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(36);tmpRoom.setUserShopRoomType(6);
		tmpRoom.setUserShopRoomVisitor(230);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(432000);tmpRoom.setUserShopRoomEventType(12);
		tmpRoom.setUserShopRoomUpgradeCost(1800000);tmpRoom.setUserShopRoomUnlockLevel(44);tmpRoom.setUserShopRoomUpgradeCurve(12);tmpRoom.setUserShopRoomReq1(2);tmpRoom.setUserShopRoomReq2(2);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(38);tmpRoom.setUserShopRoomType(6);
		tmpRoom.setUserShopRoomVisitor(240);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(446400);tmpRoom.setUserShopRoomEventType(12);
		tmpRoom.setUserShopRoomUpgradeCost(2560000);tmpRoom.setUserShopRoomUnlockLevel(45);tmpRoom.setUserShopRoomUpgradeCurve(12);tmpRoom.setUserShopRoomReq1(2);tmpRoom.setUserShopRoomReq2(2);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(45);tmpRoom.setUserShopRoomType(6);
		tmpRoom.setUserShopRoomVisitor(240);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(460800);tmpRoom.setUserShopRoomEventType(12);
		tmpRoom.setUserShopRoomUpgradeCost(3280000);tmpRoom.setUserShopRoomUnlockLevel(46);tmpRoom.setUserShopRoomUpgradeCurve(12);tmpRoom.setUserShopRoomReq1(2);tmpRoom.setUserShopRoomReq2(2);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		tmpRoom.setUserShopRoomID(46);tmpRoom.setUserShopRoomType(6);
		tmpRoom.setUserShopRoomVisitor(250);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(475200);tmpRoom.setUserShopRoomEventType(12);
		tmpRoom.setUserShopRoomUpgradeCost(4180000);tmpRoom.setUserShopRoomUnlockLevel(47);tmpRoom.setUserShopRoomUpgradeCurve(12);tmpRoom.setUserShopRoomReq1(2);tmpRoom.setUserShopRoomReq2(2);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);
		tmpRoom = new UserShopRoom ();
		// Last row: id 8, type 6, unlock level 48, with the highest cost (5000000) and the longest
		// upgrade time (489600) of all the rooms.
		tmpRoom.setUserShopRoomID(8);tmpRoom.setUserShopRoomType(6);
		tmpRoom.setUserShopRoomVisitor(280);tmpRoom.setUserShopRoomMaxCap(3);tmpRoom.setUserShopRoomUpgradeTime(489600);tmpRoom.setUserShopRoomEventType(12);
		tmpRoom.setUserShopRoomUpgradeCost(5000000);tmpRoom.setUserShopRoomUnlockLevel(48);tmpRoom.setUserShopRoomUpgradeCurve(12);tmpRoom.setUserShopRoomReq1(2);tmpRoom.setUserShopRoomReq2(2);
		shopRoomMap.Add (tmpRoom.getUserShopRoomID (), tmpRoom);

		// Dictionary enumeration order is not guaranteed. Room ordering therefore comes from the
		// SortedList keys, not from the order of this loop.
		foreach (UserShopRoom room in shopRoomMap.Values) {
			// Fetched per room by id, and only read here. Whatever that call returns now is what
			// the room receives.
			Dictionary<int, UserShopItem> itemMap = ShopItemDatabase.getInstance().GetShopItemMap_ByShopID(room.getUserShopRoomID());
			// Walks keys 1 through Count, so each item map must use consecutive keys starting at
			// 1. A map with keys 1, 2, 4 has Count 3, and itemMap[3] throws KeyNotFoundException.
			// An empty map skips the loop and the room gets no items.
			for(int i=1; i< itemMap.Count+1; i++) {
				// A new UserShopItem for each slot, filled through copyFrom. The room's map holds
				// this new object, not the instance ShopItemDatabase returned.
				UserShopItem item = new UserShopItem();
				item.copyFrom(itemMap[i]);
				// Uses the same key i, so a room's item keys mirror the database's 1..Count.
				room.getUserShopRoomItemMap().Add(i, item);
			}
			// Within a type, unlock level is the SortedList key. With the current rows every
			// unlock level is distinct, so this branch is always taken.
			if(!sortedRoomList[room.getUserShopRoomType()].ContainsKey(room.getUserShopRoomUnlockLevel() )){
				sortedRoomList[room.getUserShopRoomType()].Add(room.getUserShopRoomUnlockLevel(),room);
			}else {
				// On a clash within a type, the room enumerated first keeps the slot in the sorted
				// group. The other room is logged by type and id, left out of the group, and still
				// stays in shopRoomMap. The by-unlock-level pass below then throws
				// ArgumentException on that same level.
				Debug.LogError(" dup "+room.getUserShopRoomType()+" "+ room.getUserShopRoomID());
			}
		}

		// Rebuilt only after every room is in shopRoomMap. Unlock levels must be unique across all
		// types, because Add throws ArgumentException on a repeated level.
		shopRoomMap_ByUnlockLv = new Dictionary<int, UserShopRoom> ();
		foreach (UserShopRoom room in shopRoomMap.Values) {
			// Example: key 5 maps to room id 9 of type 1, and key 48 maps to room id 8 of type 6.
			shopRoomMap_ByUnlockLv.Add(room.getUserShopRoomUnlockLevel(), room);
		}
		
		// Last statement of the shop-room step. Rooms, their items and both unlock indexes are
		// ready here, and upgradePlanMap was filled earlier, but initHotel has not run yet.
		callBack.Invoke();
	}
}
