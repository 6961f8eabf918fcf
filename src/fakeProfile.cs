/*
 * Builds new player profiles, fills their maps with starting entries and hands them to
 * StaticHelper.UpdateUserProfile. MakeRealProfile and MakeFakeProfile both start with
 * AddUserSettingMap, which seeds trucks, shop inventories, HR slots, settings and missions. Later
 * steps read setting keys such as 7100, 4501 and 4801 straight from the map, so that seeding has
 * to come first. For the fake path, SetupFakeProfile then raises levels, currency and unlocks,
 * copies catalogue data from the database singletons and adds timed presents. CheckHaveUsersetting
 * works on the profile StaticHelper already returns and adds only the setting entries it lacks.
 */
using UnityEngine;
using DataObject;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

/// <summary>
/// All the work is done by static methods, so callers never need an instance of this MonoBehaviour;
/// Awake is empty.
/// </summary>
public class fakeProfile : MonoBehaviour {
	void Awake () {
	}

	/// <summary>
	/// The order of steps matters. Settings are seeded before SetupFakeProfile because it reads and
	/// writes setting entries by key, and the dictionary indexer throws KeyNotFoundException for
	/// any key not yet added. The three flag adjustments run after the profile is handed to
	/// StaticHelper and customers are initialised, and they act on the local up object.
	/// </summary>
	public static void MakeFakeProfile (bool skipIntro, bool isSecondIntro, bool isNeedUpgrade  , bool isMuchMoney , bool isTrendReady ) {
		UserProfile up = new UserProfile ();
		AddUserSettingMap (up);
		SetupFakeProfile (up, skipIntro, isSecondIntro, isNeedUpgrade);
		StaticHelper.UpdateUserProfile (up);
		CustomerDatabase.InitCustomerToProfile ();
		if (isNeedUpgrade) {
			// Setting 4802 was seeded as 0 by AddUserSettingMap, and this sets it to 1.
			up.getUserSettingMap () [4802].setItemValue (1);
		}
		if (isMuchMoney) {
			// Replaces the 50000000 coins set in SetupFakeProfile with 200000.
			up.setUserCoins( 200000 );
		}
		if (isTrendReady) {
			up.setUserRoomTrendReady(1);
		}
	}
		

	//For build release version.
	public static void MakeRealProfile(){
		// Builds the starting profile for a new player from fixed beginner values, then seeds
		// upgrade items, employees, achievements, one trip entry and the audio switches before
		// handing the profile to StaticHelper.
		UserProfile up = new UserProfile ();
		AddUserSettingMap (up);
		// The game ID is the tick count of UnbiasedTime's current time, so profiles made at
		// different instants get different IDs.
		up.setUserGameID (UnbiasedTime.Instance.Now().Ticks);
		up.setUserLv (1);
		up.setUserProjectInventoryLevel (1);
        up.setUserOfficeLv(1);
        up.setUserMallLv(1);
		up.setUserExp (0);
		up.setUserMallExp (0);
		up.setUserYear (1);
		up.setUserMonth (1);
		up.setUserDay (1);
		up.setUserDiamond (0);
		// A new player starts with 50 coins and no diamonds or friend points, far below the
		// amounts SetupFakeProfile gives.
		up.setUserCoins (50);
		up.setUserFriendPts (0);
		// The current rank and the highest rank both start at 101, the same values the fake
		// profile uses.
		up.setUserLeaderboardRank (101);
		up.setUserLeaderboardHighestRank (101);
		//Set start with max inventory
		up.setUserMaxInventory (40);
		// A new player holds the test profile's first office position, staff-item room and upgrade items.
		up.setUserEmployeeCap(2);
		up.setUserEmployeeItemMaxInventory (30);
		AddUpgradeItems (up);

        // InitProfileList fills the profile's employee data from the employee database;
        // SetupFakeProfile depends on this call before it indexes employee keys.
        EmployeeDatabase.getInstance().InitProfileList(up);

        //Achievement
        foreach (int id in AchievementDatabase.getInstance().GetAchievementMap().Keys){//id achievement
			// For each achievement ID, the inner loop walks that ID's star entries in dictionary
			// order and copies the first one whose open ID is 0, then resets its goal to 0. If no
			// star entry qualifies, the blank newUA is still added, so every achievement ID in the
			// database gets an entry.
			UserAchievement newUA = new UserAchievement();
			foreach (int STAR in AchievementDatabase.getInstance().GetAchievementMap()[id].Keys){//id star
				UserAchievement ua = AchievementDatabase.getInstance().GetAchievementMap()[id][STAR];
				if (ua.getAchievementOpenID () == 0) {
					newUA.copyFrom(ua);
					newUA.setAchievementGoal(0);
					break;
				}
			}
			// Dictionary.Add throws ArgumentException if this ID is already in the profile's
			// achievement map.
			up.getUserAchievementMap().Add(id, newUA);
		}

        //Trip
        UserTripping userTrip = new UserTripping();
        // The trip map gets one entry under key 1 with page index 1, matching the entry
        // SetupFakeProfile adds.
        userTrip.setUserTripPageIndex(1);
        up.getUserTripMap().Add(1, userTrip);

        //Audio Setting
        if (!PlayerPrefs.HasKey("SOUND_SWITCH_KEY"))
        {
            // Each audio switch is written only when its key is absent, so a value already stored
            // on the device survives creating a new profile.
            PlayerPrefs.SetInt("SOUND_SWITCH_KEY", 0);
        }

        if (!PlayerPrefs.HasKey("MUSIC_SWITCH_KEY"))
        {
            PlayerPrefs.SetInt("MUSIC_SWITCH_KEY", 0);
        }


        // The profile is handed to StaticHelper before customers are initialised, the same order
        // MakeFakeProfile uses.
        StaticHelper.UpdateUserProfile (up);
		CustomerDatabase.InitCustomerToProfile ();
	}

	/// <summary>
	/// Raises a profile to test values: level 9, office level 45, large currency, employees marked
	/// found, 35 storage items and three presents. It needs AddUserSettingMap to have run on _up
	/// first, because it indexes setting keys 4501, 7100, 4801 and 4809 to 4820 directly.
	/// </summary>
	public static void SetupFakeProfile(UserProfile _up, bool skipIntro, bool goToSecondIntro, bool isNeedUpgrade) {
		Debug.Log ("Fake UserProfile is Using");

		_up.setUserGameID (UnbiasedTime.Instance.Now().Ticks);
		_up.setUserDisplayName ("Tester Profile");
		_up.setUserProjectCap(3);
		_up.setUserEmployeeCap(2);
		_up.setUserLv(9);
		_up.setUserExp(30);
		_up.setUserProjectInventoryLevel(1);
        _up.setUserOfficeLv(45);
        _up.setUserMallLv(1);
		_up.setUserMallExp (5);
		_up.setUserLeaderboardRank(101);
		_up.setUserLeaderboardHighestRank(101);
		_up.setUserYear (1);
		_up.setUserMonth (1);
		_up.setUserDay (1);
		_up.setUserFriendPts (0);
		_up.setUserEmployeeItemMaxInventory (30);

		_up.setUserMaxInventory (30);

		_up.setUserTripCap (1);

		// Intro step 20 is the default, and skipIntro replaces it with 999 just below.
		_up.setUserIntroStep (20);

		UserTripping userTrip = new UserTripping();
		userTrip.setUserTripPageIndex(1);
		// Add throws if key 1 is already in the trip map, so running this twice on one profile
		// fails here.
		_up.getUserTripMap().Add(1, userTrip);

		if (skipIntro) {
			_up.setUserIntroStep(999);
		}

		if (goToSecondIntro) {
            // The second-intro case overrides office level 45 with 1 and gives the profile one
            // starting shop room.
            _up.setUserOfficeLv(1);
			UserShopRoom truck = new UserShopRoom ();
			// Fields are copied from catalogue room 1 into a new UserShopRoom, and then the
			// player's level, index, likes and stock are set on that copy.
			truck.copyFrom (ShopRoomDatabase.getInstance ().GetShopRoomMap () [1]);
			truck.setUserShopRoomLevel (1);
			truck.setUserShopRoomIndex (1);
            truck.setUserShopRoomVisitorLike(20);
            truck.setUserShopRoomStock(0);
            truck.setUserShopRoomStockMax(30);
			_up.getUserShopRoomMap ().Add (1, truck);

			// These 120 coins and diamonds are replaced further down, where every fake profile
			// gets 50000000 coins and 50000 diamonds.
			_up.setUserCoins (120);
			_up.setUserDiamond (120);
		}

		Dictionary <int, UserProject> upPMap = ProjectDatabase.getInstance ().GetProjectMap ();

		// InitProfileList must run before the loops below, which index employee keys in the
		// profile's map and throw KeyNotFoundException for any key it did not add.
		EmployeeDatabase.getInstance ().InitProfileList (_up);

		//Set all unlock
		Dictionary <int, UserEmployee> uEMap = EmployeeDatabase.getInstance ().GetEmployeeMap ();
			// Keys 4 to 70 inclusive, 67 employees, are set to level 1 and marked found.
			for(int key = 4; key <= 70; ++key){
				UserEmployee ue = _up.getUserEmployeeMap () [key];
				ue.setEmployeeLevel(1);
				ue.setEmployeeIsFound(true);
			}

		// Keys 1001 to 1025, 25 employees, get the same level and found flag.
		for(int key = 1001 ; key <= 1025 ; ++key){
			UserEmployee ue = _up.getUserEmployeeMap () [key];
			ue.setEmployeeLevel(1);
			ue.setEmployeeIsFound( true );
		}

		//Achievement
		foreach (int id in AchievementDatabase.getInstance().GetAchievementMap().Keys){//id achievement
			// This is the same achievement seeding as in MakeRealProfile: the first star entry
			// with open ID 0 is copied with goal 0, or a blank entry is added if none matches.
			UserAchievement newUA = new UserAchievement();
			foreach (int STAR in AchievementDatabase.getInstance().GetAchievementMap()[id].Keys){//id star
				UserAchievement ua = AchievementDatabase.getInstance().GetAchievementMap()[id][STAR];
				if (ua.getAchievementOpenID () == 0) {
					newUA.copyFrom(ua);
					newUA.setAchievementGoal(0);
					break;
				}
			}
			_up.getUserAchievementMap().Add(id, newUA);
		}

		AddUpgradeItems (_up);

		// These amounts apply to every fake profile, whatever the flags are.
		_up.setUserDiamond (50000);
		_up.setUserCoins (50000000);
		_up.setUserFriendPts (50000);

		// Setting 4501 was seeded as 0, and the fake profile sets it to 20.
		_up.getUserSettingMap () [4501].setItemValue (20);

			// One time reading is shared by both timed presents, so their start times match
			// exactly.
			DateTime dtNow = UnbiasedTime.Instance.Now();
			//Add Present
			UserPresent p = new UserPresent ();

			// Present 0 gets only a total time of 7200, with no start or finish time set.
			p.setUserPresentTotalTime ( 7200 );
			_up.getUserPresentMap().Add(0,p);

			p = new UserPresent ();
			p.setUserPresentTotalTime ((CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble) 3600);
			p.setUserPresentStartTime (StaticHelper.getTimeInJavaLong (dtNow));			//Save start process.
			// Present 1 has its start and finish both set to dtNow.
			p.setUserPresentFinishTime (StaticHelper.getTimeInJavaLong (dtNow));
			_up.getUserPresentMap().Add(1,p);


			p = new UserPresent ();
		p.setUserPresentTotalTime ((CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble) 3600);
			p.setUserPresentStartTime (StaticHelper.getTimeInJavaLong (dtNow));
			// Present 2 finishes 90 minutes after it starts: TimeSpan(0, 90, 0) means 0 hours, 90
			// minutes and 0 seconds, which normalises to 1 hour 30 minutes.
			p.setUserPresentFinishTime (StaticHelper.getTimeInJavaLong (dtNow + new TimeSpan ( 0 , 90 , 0 )));			//Save 90 minutes finish time.
			_up.getUserPresentMap().Add(2,p);

		GameItem gi = new GameItem ();
		// initialize 35 items of storage
		for (int i = 1; i <= 35; i++) {
			gi = new GameItem();
			// Setting 7100 serves as the next free key in the employee item map. It starts at 1
			// from AddUserSettingMap, so catalogue items 1001 to 1035 are stored under keys 1 to
			// 35, and the counter ends at 36.
			gi.copyFrom ((GameItem)ItemDatabase.getInstance ().GetItemMap () [1000 + i]);
            // The stored value is cast to double and then to int, which truncates any fraction;
            // the same number becomes the tab ID here and the map key on the next line.
            gi.setItemTabId((int)(double)_up.getUserSettingMap()[7100].getItemValue());
            _up.getUserEmployeeItemMap ().Add ((int)(double)_up.getUserSettingMap () [7100].getItemValue () ,gi);
			// Incrementing after the Add gives the next item the following key; Add throws if that
			// key is already taken in the map.
			_up.getUserSettingMap () [7100].setItemValue ((double)_up.getUserSettingMap () [7100].getItemValue () + 1);
		}

		//Unlock control.
		if (skipIntro) {
            //Add shopping room 
            for (int i = 1; i <= _up.getUserOfficeLv(); ++i)
            {
                // One shop room is added per office level, under keys 1 up to the office level (45
                // by default), each copied from the catalogue entry for that unlock level.
                // GetShopRoomMap_ByUnlockLv must hold an entry for every one of those levels, or
                // its indexer throws.
                UserShopRoom truck = new UserShopRoom();
                //Copy value.
                truck.copyFrom(ShopRoomDatabase.getInstance().GetShopRoomMap_ByUnlockLv()[i]);
                truck.setUserShopRoomLevel(1);
                truck.setUserShopRoomIndex(i);
                truck.setUserShopRoomUnlockItem(1);
                truck.setUserShopRoomExp(0);
                truck.setUserShopRoomVisitorLike(20);
                truck.setUserShopRoomStock(0);
                truck.setUserShopRoomStockMax(30);
                _up.getUserShopRoomMap().Add(i, truck);
            }

			// Settings 4809 to 4820 are all set to 1, except 4811, which is first set to 1 and
			// then to -1000 in the same pass. AddUserSettingMap seeds every key in this range, so
			// none of the lookups throw.
			for (int i = 4809;
				i <= 4820; ++i) {
				_up.getUserSettingMap () [i].
					setItemValue (1);
				if (i == 4811) {
					_up.getUserSettingMap () [i].
						setItemValue (-1000);
				}

			}
			// Setting 4801 becomes 1 only when the intro is skipped; otherwise it keeps the 0 it
			// was seeded with.
			_up.getUserSettingMap () [4801].
				setItemValue (1);
		}

		Debug.Log ("Fake UserProfile is Using");
	}

	/// <summary>
	/// Gives the profile its own copy of the catalogue's office and avatar upgrade items.
	/// </summary>
	static void AddUpgradeItems(UserProfile _up) {
		// Each copy is marked locked, whatever the catalogue entry says, and is keyed by its
		// upgrade ID. Add throws if two catalogue items share an ID or the profile already holds
		// that ID.
		foreach (UserUpgradeItem uui in UpgradeItemDatabase.getInstance().GetOfficeItemMap().Values)
		{
			UserUpgradeItem newUUI = new UserUpgradeItem();
			newUUI.copyFrom(uui);
			newUUI.setUpgradeItemUnlocked(false);
			_up.getUserOfficeItemMap().Add(newUUI.getUpgradeItemID(), newUUI);
		}

		foreach (UserUpgradeItem uui in UpgradeItemDatabase.getInstance().GetAvatarItemMap().Values)
		{
			// Avatar items go through the same copy-and-lock step into the avatar item map.
			UserUpgradeItem newUUI = new UserUpgradeItem();
			newUUI.copyFrom(uui);
			newUUI.setUpgradeItemUnlocked(false);
			_up.getUserAvatarItemMap().Add(newUUI.getUpgradeItemID(), newUUI);
		}
	}

    /// <summary>
    /// Builds a truck with a fixed upgrade cost of 20, a stock of 10 and the given upgrade time;
    /// the int values callers pass convert implicitly to ObscuredInt. It sets no level, so callers
    /// set one where they need it.
    /// </summary>
    private static UserShopRoom CreateTruck(ObscuredInt timeToFinish,int ID)
	{
		UserShopRoom u = new UserShopRoom ();
        u.setUserShopRoomID(ID);
        u.setUserShopRoomUpgradeCost(20);
        u.setUserShopRoomStock(10);
		u.setUserShopRoomUpgradeTime ( timeToFinish );

		return u;
	}

	public static UserSetting CreateInventory(int key, int value)
	{
		// Wraps an ID and a value in a new UserSetting; AddUserSettingMap uses it for the project
		// inventory entry, with ID 1 and value 3.
		UserSetting us = new UserSetting ();
		us.setItemId (key);
		us.setItemValue (value);
		return us;
	}

	/// <summary>
	/// Seeds the starting collections of a blank profile: five trucks, one item in each of four
	/// shop maps, three empty HR slots, one project inventory entry, the setting entries and five
	/// missions. Every insert uses Add, so calling this on a profile that already holds any of
	/// these keys throws ArgumentException; CheckHaveUsersetting is the path that tolerates
	/// existing entries.
	/// </summary>
	private static void AddUserSettingMap(UserProfile _up){
		//-- Staring Truck Inventory 
		_up.getUserTruckMap().Add(1,CreateTruck(180,1));
		_up.getUserTruckMap().Add(2,CreateTruck(180,2));
		_up.getUserTruckMap().Add(3,CreateTruck(180,3));
		_up.getUserTruckMap().Add(4,CreateTruck(180,4));
		_up.getUserTruckMap().Add(5,CreateTruck(180,5));
        _up.getUserTruckMap()[1].setUserShopRoomLevel(1);

        //-- Staring Shopping Inventory
        _up.getUserSuperMarketMap().Add(1, InventoryItemDatabase.getInstance().GetItemMap()[1]);
        // Each shop map gets one catalogue item under key 1: item 1, 11, 21 or 31, taken from
        // InventoryItemDatabase without going through copyFrom.
        _up.getUserStationeryShopMap().Add(1, InventoryItemDatabase.getInstance().GetItemMap()[11]);
        _up.getUserClothShopMap().Add(1, InventoryItemDatabase.getInstance().GetItemMap()[21]);
        _up.getUserElectronicMallMap().Add(1, InventoryItemDatabase.getInstance().GetItemMap()[31]);

        //-- Staring HR Inventory
        _up.getUserHRMap().Add(1,new UserEmployee ());
		// Three blank employees fill HR slots 1 to 3.
		_up.getUserHRMap().Add(2,new UserEmployee ());
		_up.getUserHRMap().Add(3,new UserEmployee ());

		//-- Staring Project Inventory
		_up.getUserProjectInventoryMap().Add(1, CreateInventory(1,3));

		//-- Staring Settings
		UserSetting us = new UserSetting();
		// Each block assigns a fresh UserSetting to us before calling Add, so reusing the variable
		// never makes two keys share one object.
		us.setItemId (1200);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1200, us);

		us = new UserSetting();
		us.setItemId (1250);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1250, us);

		us = new UserSetting();
		us.setItemId (1251);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1251, us);

		us = new UserSetting();
		us.setItemId (1252);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1252, us);

		us = new UserSetting();
		us.setItemId (1253);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1253, us);

		us = new UserSetting();
		us.setItemId (1254);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1254, us);

		us = new UserSetting();
		us.setItemId (1255);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1255, us);

		us = new UserSetting();
		us.setItemId (1256);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1256, us);

		us = new UserSetting();
		us.setItemId (1281);
		us.setItemValue (1);
		_up.getUserSettingMap ().Add (1281, us);

		us = new UserSetting();
		us.setItemId (1282);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1282, us);

		us = new UserSetting();
		us.setItemId (1100);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1100, us);

		us = new UserSetting();
		us.setItemId (1101);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1101, us);

		us = new UserSetting();
		us.setItemId (1102);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1102, us);

		us = new UserSetting();
		us.setItemId (1103);
		us.setItemValue (1);
		_up.getUserSettingMap ().Add (1103, us);

		us = new UserSetting();
		us.setItemId (1104);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1104, us);

		us = new UserSetting();
		us.setItemId (1105);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1105, us);

		us = new UserSetting();
		us.setItemId (1106);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1106, us);

		us = new UserSetting();
		us.setItemId (1107);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1107, us);

		//Achievement
		us = new UserSetting();
		us.setItemId (1000);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1000, us);

		us = new UserSetting();
		us.setItemId (1006);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1006, us);

		us = new UserSetting();
		us.setItemId (1003);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1003, us);

		us = new UserSetting();
		us.setItemId (1002);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1002, us);

		us = new UserSetting();
		us.setItemId (1009);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1009, us);

		us = new UserSetting();
		us.setItemId (1007);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1007, us);

		us = new UserSetting();
		us.setItemId (1010);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1010, us);

		us = new UserSetting();
		us.setItemId (1011);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1011, us);

		us = new UserSetting();
		us.setItemId (1004);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1004, us);

		us = new UserSetting();
		us.setItemId (1001);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1001, us);

		us = new UserSetting();
		us.setItemId (1005);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1005, us);

		us = new UserSetting();
		us.setItemId (1008);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1008, us);

		us = new UserSetting();
		us.setItemId (1601);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1601, us);

		us = new UserSetting();
		us.setItemId (1602);
		us.setItemValue (-1);
		_up.getUserSettingMap ().Add (1602, us);

		us = new UserSetting();
		us.setItemId (4802);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (4802, us);

		us = new UserSetting();
		us.setItemId (1603);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1603, us);

		us = new UserSetting();
		us.setItemId (4801);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (4801, us);

		us = new UserSetting();
		us.setItemId (4814);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (4814, us);

		us = new UserSetting();
		us.setItemId (1701);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1701, us);

		us = new UserSetting();
		us.setItemId (1702);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1702, us);

		us = new UserSetting();
		us.setItemId (1704);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1704, us);

		us = new UserSetting();
		us.setItemId (4500);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (4500, us);

		//-- Staring Max Tutorial
		us = new UserSetting();
		us.setItemId (4501);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (4501, us);

		us = new UserSetting();
		us.setItemId (4502);
		us.setItemValue (10);
		_up.getUserSettingMap ().Add (4502, us);

		us = new UserSetting();
		us.setItemId (4803);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (4803, us);

		us = new UserSetting();
		us.setItemId (4601);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (4601, us);

		us = new UserSetting();
		us.setItemId (4603);
		us.setItemValue (9);
		_up.getUserSettingMap ().Add (4603, us);

		us = new UserSetting();
		us.setItemId (4604);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (4604, us);

		us = new UserSetting();
		us.setItemId (4605);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (4605, us);

		us = new UserSetting();
		us.setItemId (4809);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (4809, us);

		us = new UserSetting();
		us.setItemId (4810);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (4810, us);

		us = new UserSetting();
		us.setItemId (4812);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (4812, us);

		us = new UserSetting();
		us.setItemId (4813);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (4813, us);

		us = new UserSetting();
		us.setItemId (4815);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (4815, us);

		us = new UserSetting();
		us.setItemId (4816);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (4816, us);

		us = new UserSetting();
		us.setItemId (4817);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (4817, us);

		us = new UserSetting();
		us.setItemId (4818);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (4818, us);

		us = new UserSetting();
		us.setItemId (4602);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (4602, us);

		us = new UserSetting();
		us.setItemId (0);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1280, us);

		us = new UserSetting();
		us.setItemId (5001);
		// Some settings start at -999 rather than 0: 5001, 5004, 5005, 5006 and, further down,
		// 6000.
		us.setItemValue (-999);
		_up.getUserSettingMap ().Add (5001, us);

		us = new UserSetting();
		us.setItemId (5002);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (5002, us);

		us = new UserSetting();
		us.setItemId (5003);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (5003, us);

		us = new UserSetting();
		us.setItemId (5004);
		us.setItemValue (-999);
		_up.getUserSettingMap ().Add (5004, us);

		us = new UserSetting();
		us.setItemId (5005);
		us.setItemValue (-999);
		_up.getUserSettingMap ().Add (5005, us);

		us = new UserSetting();
		us.setItemId (5006);
		us.setItemValue (-999);
		_up.getUserSettingMap ().Add (5006, us);

		us = new UserSetting();
		us.setItemId (5007);
		us.setItemValue (10);
		_up.getUserSettingMap ().Add (5007, us);

		us = new UserSetting();
		us.setItemId (5008);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (5008, us);

		us = new UserSetting();
		us.setItemId (1257);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1257, us);

		us = new UserSetting();
		us.setItemId (1258);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1258, us);

		us = new UserSetting();
		us.setItemId (1259);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1259, us);

		us = new UserSetting();
		us.setItemId (1260);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1260, us);

		us = new UserSetting();
		us.setItemId (1261);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (1261, us);

		us = new UserSetting();
		us.setItemId (4811);
		us.setItemValue (0);
		_up.getUserSettingMap ().Add (4811, us);

		us = new UserSetting();
		us.setItemId (1201);
		us.setItemValue (1);
		_up.getUserSettingMap ().Add (1201, us);

        //-- Staring Max level can be upgrade employee
        for (int i = 1; i <= 3; ++i)
        {
            // The loop for i from 1 to 3 adds keys 5101 to 5103 and the matching keys up to 5601
            // to 5603, six families of three keys, all starting at 0.
            us = new UserSetting();
            us.setItemId(5100 + i);
            us.setItemValue(0);
            _up.getUserSettingMap().Add(5100 + i, us);

            us = new UserSetting();
            us.setItemId(5200 + i);
            us.setItemValue(0);
            _up.getUserSettingMap().Add(5200 + i, us);

            us = new UserSetting();
            us.setItemId(5300 + i);
            us.setItemValue(0);
            _up.getUserSettingMap().Add(5300 + i, us);

            us = new UserSetting();
            us.setItemId(5400 + i);
            us.setItemValue(0);
            _up.getUserSettingMap().Add(5400 + i, us);

            us = new UserSetting();
            us.setItemId(5500 + i);
            us.setItemValue(0);
            _up.getUserSettingMap().Add(5500 + i, us);

            us = new UserSetting();
            us.setItemId(5600 + i);
            us.setItemValue(0);
            _up.getUserSettingMap().Add(5600 + i, us);
        }

        for (int j = 11; j <= 12; ++j)
        {
            // The values 11 and 12 for j add 5111 and 5112 up to 5611 and 5612, so each family
            // ends with five keys: suffixes 1, 2, 3, 11 and 12.
            us = new UserSetting();
            us.setItemId(5100 + j);
            us.setItemValue(0);
            _up.getUserSettingMap().Add(5100 + j, us);

            us = new UserSetting();
            us.setItemId(5200 + j);
            us.setItemValue(0);
            _up.getUserSettingMap().Add(5200 + j, us);

            us = new UserSetting();
            us.setItemId(5300 + j);
            us.setItemValue(0);
            _up.getUserSettingMap().Add(5300 + j, us);

            us = new UserSetting();
            us.setItemId(5400 + j);
            us.setItemValue(0);
            _up.getUserSettingMap().Add(5400 + j, us);

            us = new UserSetting();
            us.setItemId(5500 + j);
            us.setItemValue(0);
            _up.getUserSettingMap().Add(5500 + j, us);

            us = new UserSetting();
            us.setItemId(5600 + j);
            us.setItemValue(0);
            _up.getUserSettingMap().Add(5600 + j, us);
        }

        us = new UserSetting();
        us.setItemId(6000);
        us.setItemValue(-999);
        _up.getUserSettingMap().Add(6000, us);

        us = new UserSetting();
        us.setItemId(6001);
        us.setItemValue(0);
        _up.getUserSettingMap().Add(6001, us);

        us = new UserSetting();
        us.setItemId(6005);
        us.setItemValue(0);
        _up.getUserSettingMap().Add(6005, us);

        us = new UserSetting();
        us.setItemId(6002);
        us.setItemValue(0);
        _up.getUserSettingMap().Add(6002, us);

        us = new UserSetting();
        us.setItemId(6003);
        us.setItemValue(0);
        _up.getUserSettingMap().Add(6003, us);

        us = new UserSetting();
        us.setItemId(6004);
        us.setItemValue(0);
        _up.getUserSettingMap().Add(6004, us);

        us = new UserSetting();
        us.setItemId(7000);
        us.setItemValue(40);
        _up.getUserSettingMap().Add(7000, us);

        us = new UserSetting();
        us.setItemId(7001);
        us.setItemValue(1);
        _up.getUserSettingMap().Add(7001, us);

        us = new UserSetting();
        us.setItemId(7100);
        us.setItemValue(1);
        // Setting 7100 starts at 1, and SetupFakeProfile uses it as the running key counter when
        // it stores employee items.
        _up.getUserSettingMap().Add(7100, us);

        us = new UserSetting();
        us.setItemId(805);
        us.setItemValue(0);
        _up.getUserSettingMap().Add(805, us);

        us = new UserSetting();
        us.setItemId(9002);
        us.setItemValue(0);
        _up.getUserSettingMap().Add(9002, us);

        us = new UserSetting();
        us.setItemId(9001);
        us.setItemValue(0);
        _up.getUserSettingMap().Add(9001, us);

        us = new UserSetting();
        us.setItemId(9003);
        us.setItemValue(0);
        _up.getUserSettingMap().Add(9003, us);

        us = new UserSetting();
        us.setItemId(4819);
        us.setItemValue(0);
        _up.getUserSettingMap().Add(4819, us);

        us = new UserSetting();
        us.setItemId(4820);
        us.setItemValue(0);
        _up.getUserSettingMap().Add(4820, us);

        us = new UserSetting();
        us.setItemId(1550);
        us.setItemValue(0);
        _up.getUserSettingMap().Add(1550, us);

        us = new UserSetting();
        us.setItemId(10001);
        us.setItemValue(0);
        _up.getUserSettingMap().Add(10001, us);

        us = new UserSetting();
        us.setItemId(4606);
        us.setItemValue(0);
        _up.getUserSettingMap().Add(4606, us);

        us = new UserSetting();
        us.setItemId(4607);
        us.setItemValue(0);
        _up.getUserSettingMap().Add(4607, us);

        us = new UserSetting();
        us.setItemId(9004);
        us.setItemValue(0);
        _up.getUserSettingMap().Add(9004, us);

        for (int i = 0; i <= 11; ++i)
        {
            // Values of i from 0 to 11 give twelve keys, 7201 to 7212, all starting at 0.
            us = new UserSetting();
            us.setItemId(7201 + i);
            us.setItemValue(0);
            _up.getUserSettingMap().Add(7201 + i, us);
        }

        DataObject.UserTripping userTrip = new DataObject.UserTripping();
        // The mission map gets five fixed entries under keys 1 to 5, each with a required CP,
        // duration, coin reward and friend point reward. The fifth has a duration of 300 and the
        // others 100.
        userTrip.setUserTripRequiredCP(10);
        userTrip.setUserTripDuration(100);
        userTrip.setUserTripCoinReward(10);
        userTrip.setUserTripFriendPtReward(3);
        _up.getUserMissionMap().Add(1, userTrip);

        userTrip = new DataObject.UserTripping();
        userTrip.setUserTripRequiredCP(20);
        userTrip.setUserTripDuration(100);
        userTrip.setUserTripCoinReward(20);
        userTrip.setUserTripFriendPtReward(2);
        _up.getUserMissionMap().Add(2, userTrip);

        userTrip = new DataObject.UserTripping();
        userTrip.setUserTripRequiredCP(22);
        userTrip.setUserTripDuration(100);
        userTrip.setUserTripCoinReward(30);
        userTrip.setUserTripFriendPtReward(4);
        _up.getUserMissionMap().Add(3, userTrip);

        userTrip = new DataObject.UserTripping();
        userTrip.setUserTripRequiredCP(33);
        userTrip.setUserTripDuration(100);
        userTrip.setUserTripCoinReward(40);
        userTrip.setUserTripFriendPtReward(3);
        _up.getUserMissionMap().Add(4, userTrip);

        userTrip = new DataObject.UserTripping();
        userTrip.setUserTripRequiredCP(30);
        userTrip.setUserTripDuration(300);
        userTrip.setUserTripCoinReward(50);
        userTrip.setUserTripFriendPtReward(5);
        _up.getUserMissionMap().Add(5, userTrip);
    }

	/// <summary>
	/// Adds default entries for a fixed set of setting keys to the profile StaticHelper returns,
	/// skipping any key already present. Because of that check it can run on every load without
	/// throwing or overwriting stored values. Most defaults match the starting values in
	/// AddUserSettingMap: 1 for 7100 and 7001, 10 for 4502, 40 for 7000 and 0 for the rest of the
	/// single keys.
	/// </summary>
	public static void CheckHaveUsersetting(){
		UserProfile _up = StaticHelper.GetUserProfile ();
		// If 7100 is missing it is backfilled as 1, the counter's starting value, so employee item
		// keys for that profile begin at 1.
		if (!_up.getUserSettingMap ().ContainsKey (7100)) {
			UserSetting us = new UserSetting ();
            us.setItemId(7100);
            us.setItemValue(1);
			_up.getUserSettingMap ().Add (7100, us);
		}

        if (!_up.getUserSettingMap().ContainsKey(4605))
        {
            UserSetting us = new UserSetting();
            us.setItemId(4605);
            us.setItemValue(0);
            _up.getUserSettingMap().Add(4605, us);
        }

        if (!_up.getUserSettingMap().ContainsKey(4502))
        {
            UserSetting us = new UserSetting();
            us.setItemId(4502);
            us.setItemValue(10);
            _up.getUserSettingMap().Add(4502, us);
        }

        if (!_up.getUserSettingMap().ContainsKey(7000))
        {
            UserSetting us = new UserSetting();
            us.setItemId(7000);
            us.setItemValue(40);
            _up.getUserSettingMap().Add(7000, us);
        }

        if (!_up.getUserSettingMap().ContainsKey(7001))
        {
            UserSetting us = new UserSetting();
            us.setItemId(7001);
            us.setItemValue(1);
            _up.getUserSettingMap().Add(7001, us);
        }

        if (!_up.getUserSettingMap().ContainsKey(4813))
        {
            UserSetting us = new UserSetting();
            us.setItemId(4813);
            us.setItemValue(0);
            _up.getUserSettingMap().Add(4813, us);
        }

        if (!_up.getUserSettingMap().ContainsKey(1550))
        {
            UserSetting us = new UserSetting();
            us.setItemId(1550);
            us.setItemValue(0);
            _up.getUserSettingMap().Add(1550, us);
        }

        if (!_up.getUserSettingMap().ContainsKey(10001))
        {
            UserSetting us = new UserSetting();
            us.setItemId(10001);
            us.setItemValue(0);
            _up.getUserSettingMap().Add(10001, us);
        }

        if (!_up.getUserSettingMap().ContainsKey(4606))
        {
            UserSetting us = new UserSetting();
            us.setItemId(4606);
            us.setItemValue(0);
            _up.getUserSettingMap().Add(4606, us);
        }

        if (!_up.getUserSettingMap().ContainsKey(4607))
        {
            UserSetting us = new UserSetting();
            us.setItemId(4607);
            us.setItemValue(0);
            _up.getUserSettingMap().Add(4607, us);
        }

        if (!_up.getUserSettingMap().ContainsKey(9004))
        {
            UserSetting us = new UserSetting();
            us.setItemId(9004);
            us.setItemValue(0);
            _up.getUserSettingMap().Add(9004, us);
        }

        for (int i = 0; i <= 11; ++i)
        {
            // Missing keys 7201 to 7212 are backfilled with 1, whereas AddUserSettingMap gives a
            // new profile 0 for the same keys.
            if (!_up.getUserSettingMap().ContainsKey(7201 + i))
            {
                UserSetting us = new UserSetting();
                us.setItemId(7201 + i);
                us.setItemValue(1);
                _up.getUserSettingMap().Add(7201 + i, us);
            }
        }
    }
}
