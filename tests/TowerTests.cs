using System;
using System.Linq;
using AssemblyCSharp;
using DataObject;
using UnityEngine;
using Xunit;

// The tower's jobs (selling, collecting, building, upgrading) through the floor, box and timer code the scene runs.
public class TowerTests
{
	static double Setting(UserProfile profile, int key)
	{
		return profile.getUserSettingMap().ContainsKey(key) ? (double)profile.getUserSettingMap()[key].getItemValue() : 0;
	}

	/// <summary>
	/// A floor object here has no building (FloorPf/*, a prefab that is not shipped), so a job that goes on to load or
	/// refresh the floor's view stops there, after its profile change. These check that it stops there and not before.
	/// </summary>
	static void RunUntilTheFloorView(Action job, string floorMethod)
	{
		Exception stop = Assert.ThrowsAny<Exception>(job);
		Assert.Contains("at SingleFloorScript." + floorMethod + "(", stop.StackTrace);
	}

	/// <summary>The same for a timer's job, which fails inside a frame: the engine logs the failure and goes on.</summary>
	static void RunFramesUntilTheFloorView(float seconds, string floorMethod)
	{
		string logged = "";
		Action<LogType, string> keep = (type, text) => { if (type == LogType.Exception) logged += text; };
		Debug.LogWritten += keep;
		try
		{
			EngineLoop.Run(seconds, 0.1f);
		}
		finally
		{
			Debug.LogWritten -= keep;
		}
		Assert.Contains("at SingleFloorScript." + floorMethod + "(", logged);
	}

	[Fact]
	public void CollectingOnceFortyCoinIconsHaveLandedStillEmptiesThePool()
	{
		UserProfile profile = EconomyTests.Profile();
		TowerScene.Emitter();
		SingleFloorScript floor = TowerScene.Make<SingleFloorScript>();
		UserShopRoom room = profile.getUserShopRoomMap()[1];
		for (int i = 0; i < 40; i++)
		{
			room.setUserShopRoomMoneyPool(1);
			floor.GetMoneyFromPool(floor.gameObject);
		}
		EngineLoop.Run(3f, 0.1f); // every icon lands and is put away for reuse
		room.setUserShopRoomMoneyPool(120);
		double coins = profile.getUserCoins();

		floor.GetMoneyFromPool(floor.gameObject);

		Assert.Equal(coins + 120, (double)profile.getUserCoins());
		Assert.Equal(0d, (double)room.getUserShopRoomMoneyPool());
	}

	[Fact]
	public void CollectingAFloorsIncomeMovesItsMoneyPoolIntoTheCoins()
	{
		UserProfile profile = EconomyTests.Profile();
		TowerScene.Emitter();
		// The first floor's object (index 0), as the tower places it.
		SingleFloorScript floor = TowerScene.Make<SingleFloorScript>();
		profile.getUserShopRoomMap()[1].setUserShopRoomMoneyPool(120);
		double coins = profile.getUserCoins(), collects = Setting(profile, 1404);

		floor.GetMoneyFromPool(floor.gameObject);
		floor.GetMoneyFromPool(floor.gameObject);

		Assert.Equal(coins + 120, (double)profile.getUserCoins());
		Assert.Equal(0d, (double)profile.getUserShopRoomMap()[1].getUserShopRoomMoneyPool());
		Assert.Equal(collects + 2, Setting(profile, 1404));
		Assert.Equal(120d, Setting(profile, 1402));
	}

	[Fact]
	public void TheZoomedFloorsCashierMovesItsPoolIntoTheCoinsEachTimeItIsCollected()
	{
		UserProfile profile = EconomyTests.Profile();
		TowerScene.Emitter();
		TowerScene.Tower();
		ZoomUIScript zoom = TowerScene.ZoomView(); // zoomed on the first floor
		UserShopRoom room = profile.getUserShopRoomMap()[1];
		double coins = profile.getUserCoins();
		foreach (double pool in new[] { 120d, 30d })
		{
			room.setUserShopRoomMoneyPool(pool);
			zoom.CollectChashier();
			EngineLoop.Run(1f, 0.1f); // the shown pool counts down
			coins += pool;
			Assert.Equal(coins, (double)profile.getUserCoins());
			Assert.Equal(0d, (double)room.getUserShopRoomMoneyPool());
		}
	}

	/// <summary>Employee 4 as room 1's manager, selling the last unit of product 1.</summary>
	static UserEmployee LastUnitSeller(UserProfile profile, UserShopRoom room)
	{
		UserEmployee seller = profile.getUserEmployeeMap()[4];
		room.getUserShopRoomEmployeeMap()[1] = seller;
		seller.setEmployeeWorkingFloor(1);
		seller.setEmployeeStockItemId(1);
		seller.setEmployeeStock(1);
		seller.setEmployeeStockGrowth(1);
		seller.setEmployeeWorkingState(2);
		return seller;
	}

	[Fact]
	public void AnEmployeeWhoSellsOutFillsTheRoomsMoneyPoolAndTakesTheNextQueuedProduct()
	{
		UserProfile profile = EconomyTests.Profile();
		TowerFloorScript tower = TowerScene.Tower();
		UserShopRoom room = profile.getUserShopRoomMap()[1];
		// The room's manager sells product 1 (its last unit), product 2 waits in the queue.
		UserEmployee seller = LastUnitSeller(profile, room);
		seller.getEmployeeWorkingQueue().Add(1, room.getUserShopRoomItemMap()[2]);
		double sale = FormulaUtils.CalculateAllProfitAllSellItem(room, room.getUserShopRoomItemMap()[1], seller);

		tower.StartSellingLoop();
		EngineLoop.Frame(0.01f);
		tower.CancelInvoke("loopSelling5s");

		Assert.Equal(sale, (double)room.getUserShopRoomMoneyPool(), 6);
		// The floor's coin bubble shows.
		Assert.True(tower.GetFloorObject(0).GetMoney.gameObject.activeSelf);
		Assert.Equal(2, (int)seller.getEmployeeStockItemId());
		Assert.Equal((double)FormulaUtils.CalculateStock(room.getUserShopRoomItemMap()[2], seller), (double)seller.getEmployeeStock());
		Assert.Empty(seller.getEmployeeWorkingQueue());
	}

	[Fact]
	public void AnEmployeeHoldingStockOnNoFloorDoesNotStopTheLaterSellersSale()
	{
		UserProfile profile = EconomyTests.Profile();
		TowerFloorScript tower = TowerScene.Tower();
		UserShopRoom room = profile.getUserShopRoomMap()[1];
		// Employee 1 (counted before 4) still holds a product but works on no floor.
		UserEmployee idle = profile.getUserEmployeeMap()[1];
		idle.setEmployeeWorkingFloor(0);
		idle.setEmployeeStockItemId(1);
		idle.setEmployeeStock(5);
		idle.setEmployeeStockGrowth(5);
		// The room's manager sells the last unit of product 1.
		UserEmployee seller = LastUnitSeller(profile, room);
		double sale = FormulaUtils.CalculateAllProfitAllSellItem(room, room.getUserShopRoomItemMap()[1], seller);

		tower.StartSellingLoop();
		EngineLoop.Frame(0.01f);
		tower.CancelInvoke("loopSelling5s");

		Assert.Equal(sale, (double)room.getUserShopRoomMoneyPool(), 6);
		Assert.Equal(0, (int)seller.getEmployeeStockItemId());
	}

	[Fact]
	public void TheIntrosSecondFloorIsBuiltAfterItsFiveSecondCountdown()
	{
		EconomyTests.Profile();
		fakeProfile.MakeRealProfile();
		UserProfile profile = StaticHelper.GetUserProfile();
		TowerFloorScript tower = TowerScene.Tower();
		// The intro builds the second floor by its script, on a tap of the construction site.
		tower.SetIsTutor(true);
		ConstructionController site = TowerScene.Make<ConstructionController>(c => c.ITL = TowerScene.Linker(1, 1));
		site.Setup_2f();

		site.OpenBuildMenu();
		EngineLoop.Run(7.5f, 0.1f);
		tower.SetIsTutor(false);

		Assert.Equal(2, (int)profile.getUserOfficeLv());
		Assert.Equal(-1d, Setting(profile, 1602));
	}

	[Fact]
	public void BuildingARoomRaisesTheTowerAndPutsTheRoomUnderConstructionWithItsFirstProductOnSale()
	{
		// The room goes on the floor above the last room; the floor objects here all stand at floor 1, so the
		// tower has no room yet.
		EconomyTests.Profile();
		fakeProfile.MakeRealProfile();
		UserProfile profile = StaticHelper.GetUserProfile();
		TowerScene.Tower();
		TestGame.Scene<TopHintBar>();
		TestGame.Scene<BigUIScript>();
		BuildRoomBoxScript box = TowerScene.Make<BuildRoomBoxScript>();
		UserShopRoom kind = ShopRoomDatabase.getInstance().GetShopRoomMap_ByUnlockLv()[1];
		DateTime start = UnbiasedTime.Instance.Now();

		RunUntilTheFloorView(() => box.ChangeFloor(kind.getUserShopRoomID()), "Setup_Empty_Build");

		Assert.Equal(2, (int)profile.getUserOfficeLv());
		UserShopRoom room = profile.getUserShopRoomMap()[1];
		Assert.Equal((int)kind.getUserShopRoomID(), (int)room.getUserShopRoomID());
		Assert.Equal(1, (int)room.getUserShopRoomLevel());
		Assert.Equal(-1, (int)room.getUserBuildStatus());
		int buildTime = kind.getUserShopRoomUpgradeTime();
		Assert.InRange(StaticHelper.getTimeFromJavaLong(room.getUserBuildUpradeFinishTime()), start.AddSeconds(buildTime - 1), DateTime.Now.AddSeconds(buildTime + 1));
		Assert.Equal(1, (int)room.getUserShopRoomUnlockItem());
	}

	[Fact]
	public void ARoomWhoseBuildTimeHasPassedIsFinishedByItsFloorsTimer()
	{
		UserProfile profile = EconomyTests.Profile();
		TowerFloorScript tower = TowerScene.Tower();
		UserShopRoom room = profile.getUserShopRoomMap()[1];
		room.setUserBuildStatus(-1);
		room.setUserBuildUpradeFinishTime(StaticHelper.getTimeInJavaLong(UnbiasedTime.Instance.Now().AddSeconds(-1)));
		EmptyFloorScript site = TowerScene.Make<EmptyFloorScript>(e => e.ITL = TowerScene.Linker(3));

		site.Setup_Building(400, tower.GetFloorObject(0), room);
		RunFramesUntilTheFloorView(0.2f, "Setup");

		Assert.Equal(0, (int)room.getUserBuildStatus());
	}

	[Fact]
	public void SkippingABuildWhoseTimerFinishedTheRoomWhileTheGemBoxWasOpenChargesNothing()
	{
		UserProfile profile = EconomyTests.Profile();
		TowerFloorScript tower = TowerScene.Tower();
		TestGame.Scene<BigUIScript>();
		StaffRig.Ship<ConfirmBoxScript>("Melsatix/ConfirmBox");
		UserShopRoom room = profile.getUserShopRoomMap()[1];
		room.setUserBuildStatus(-1);
		// The build time runs out just as the player taps skip: the floor's first tick is still due.
		room.setUserBuildUpradeFinishTime(StaticHelper.getTimeInJavaLong(UnbiasedTime.Instance.Now().AddSeconds(-1)));
		EmptyFloorScript site = TowerScene.Make<EmptyFloorScript>(e => e.ITL = TowerScene.Linker(3));
		site.Setup_Building(400, tower.GetFloorObject(0), room);

		site.SkipBuild();
		RunFramesUntilTheFloorView(0.2f, "Setup"); // the timer finishes the room while the gem box is open
		double gems = profile.getUserDiamond();
		Exception second = Record.Exception(() => UnityEngine.Object.FindObjectOfType<ConfirmBoxScript>().Confirm());
		EngineLoop.Run(0.4f, 0.1f); // the box closes

		Assert.Equal(gems, (double)profile.getUserDiamond());
		Assert.Null(second);
	}

	[Fact]
	public void UpgradingAShopRoomSpendsItsChipsAndRaisesItsProfitAndVisitors()
	{
		UserProfile profile = EconomyTests.Profile();
		TowerScene.Tower();
		UserShopRoom room = profile.getUserShopRoomMap()[1];
		int baseVisitors = ShopRoomDatabase.getInstance().GetShopRoomMap()[(int)room.getUserShopRoomID()].getUserShopRoomVisitor();
		double chips = profile.getUserFriendPts(), cost = FormulaUtils.CalculateShopRoomUpgradeChips(room);
		RoomUpgradeBoxScript panel = TowerScene.UpgradePanel(0, room);

		RunUntilTheFloorView(panel.UpgradeRoom, "RefreshShop");

		Assert.Equal(chips - cost, (double)profile.getUserFriendPts());
		Assert.Equal(2, (int)room.getUserShopRoomLevel());
		Assert.Equal(20d, (double)room.getUserShopRoomUnitProfit());
		Assert.Equal((int)(baseVisitors * 1.2), (int)room.getUserShopRoomVisitor());
	}

	[Fact]
	public void TheTutorialsRoomUpgradeIsFreeWhenTheChipsAreShortAndNeverLeavesThemNegative()
	{
		UserProfile profile = EconomyTests.Profile();
		TowerFloorScript tower = TowerScene.Tower();
		profile.setUserFriendPts(10);
		UserShopRoom room = profile.getUserShopRoomMap()[1];
		RoomUpgradeBoxScript panel = TowerScene.UpgradePanel(0, room);
		tower.SetTutorNum(3);
		try
		{
			RunUntilTheFloorView(panel.UpgradeRoom, "RefreshShop");
		}
		finally
		{
			tower.SetTutorNum(-999);
		}
		Assert.Equal(2, (int)room.getUserShopRoomLevel());
		Assert.Equal(10d, (double)profile.getUserFriendPts());
	}

	[Fact]
	public void UpgradingAProductSpendsChipsByItsLevelAndAddsATenthOfItsBasePrice()
	{
		UserProfile profile = EconomyTests.Profile();
		TowerScene.Tower();
		UserShopRoom room = profile.getUserShopRoomMap()[1];
		UserShopItem item = room.getUserShopRoomItemMap()[1];
		item.setShopItemLevel(3);
		double chips = profile.getUserFriendPts(), price = item.getShopItemSalesPrice();
		double basePrice = ShopItemDatabase.getInstance().GetShopItemMap_ByShopID(room.getUserShopRoomID())[1].getShopItemSalesPrice();
		RoomUpgradeBoxScript panel = TowerScene.UpgradePanel(0, room);

		panel.UpgradeItem(1);

		Assert.Equal(chips - 3 * (double)item.getShopItemUpgradeCost(), (double)profile.getUserFriendPts());
		Assert.Equal(4, (int)item.getShopItemLevel());
		Assert.Equal(price + basePrice / 10, (double)item.getShopItemSalesPrice(), 6);
	}

	[Fact]
	public void UpgradingTheStorageFromLevelSeventyRaisesItAndClosesThePopUp()
	{
		UserProfile profile = EconomyTests.Profile();
		TowerScene.Tower();
		TestGame.Scene<BigUIScript>();
		StaffRig.Single<SmallUIScript>();
		// A requirement row: its amount and gem price, its icon, and its two states (short, enough).
		StaffRig.Ship<PopUpgradeBoxScript>("Melsatix/PopUpgradeBox").Item_pf = TowerScene.Linker(2, 1, 2).gameObject;
		// Level 70's price: 100000 coins and 17 each of materials 4, 5 and 6 (settings 1003 to 1005).
		profile.setUserProjectInventoryLevel(70);
		profile.setUserCoins(100000);
		foreach (int material in new[] { 1003, 1004, 1005 }) profile.getUserSettingMap()[material].setItemValue(17);
		PopUpBoxScript.CallUpgradeBox_storage(1);

		UnityEngine.Object.FindObjectOfType<PopUpgradeBoxScript>().Upgrade();
		EngineLoop.Run(0.5f, 0.1f); // the box slides out

		Assert.Equal(71, (int)profile.getUserProjectInventoryLevel());
		Assert.Equal(0d, (double)profile.getUserCoins());
		Assert.Null(UnityEngine.Object.FindObjectOfType<PopUpgradeBoxScript>());
	}

	[Fact]
	public void AMarketShopIsLockedBelowItsFloorThenBuiltAndOpensOnATapOnceItsBuildTimeHasPassed()
	{
		UserProfile profile = EconomyTests.Profile();
		TowerScene.Tower();
		EntranceScript entrance = TowerScene.Entrance();
		// ClickMarket(shop, false) is the sign's state: 1 locked, 2 to build, 3 building, 4 open.
		profile.setUserOfficeLv(3);
		Assert.Equal(1, entrance.ClickMarket(1, false));
		profile.setUserOfficeLv(4);
		Assert.Equal(2, entrance.ClickMarket(1, false));
		// The purchase (a pop-up, not shipped) sets the build's finish time; here it has passed.
		StaticHelper.setUserSettingMapItem_FinishTime(4805, StaticHelper.getTimeInJavaLong(UnbiasedTime.Instance.Now().AddSeconds(-1)));
		Assert.Equal(3, entrance.ClickMarket(1, false));

		entrance.ClickMarket(1);

		Assert.Equal(1d, Setting(profile, 4805));
		Assert.Equal(4, entrance.ClickMarket(1, false));
	}

	[Fact]
	public void UnlockingAnOfficeUpgradeMarksItUnlockedAndItsStarsRaiseTheLevel()
	{
		UserProfile profile = EconomyTests.Profile();
		TowerScene.Emitter();
		UserUpgradeItem desk = profile.getUserOfficeItemMap()[1];
		UpgradeItemObj cell = TowerScene.UpgradePageCell(desk);
		profile.setUserLv(9);
		profile.setUserExp(88);

		cell.UnlockItem();

		Assert.True(desk.getUpgradeItemUnlocked());
		Assert.Equal(10, (int)profile.getUserLv());
		Assert.Equal(88L + (long)(double)desk.getUpgradeItemXP() - 90, (long)profile.getUserExp());
	}

	[Fact]
	public void TheMainTapPlaysTheManagersFramesInTurnAndHoldsTheLast()
	{
		EconomyTests.Profile();
		TowerScene.Emitter();
		Sprite[] frames = Enumerable.Range(0, 4).Select(i => new Sprite()).ToArray();
		ManagerNPC manager = TowerScene.Make<ManagerNPC>(m => { m.sprites = frames; m.render = TowerScene.With<SpriteRenderer>(m.transform); });
		Sprite[] shown = new Sprite[6];

		TowerScene.Make<BusinessManager>().OnMainTap();
		for (int i = 0; i < shown.Length; i++)
		{
			shown[i] = manager.render.sprite;
			EngineLoop.Frame(0.15f); // a frame every 0.1 s or more advances the picture
		}

		Assert.Equal(new[] { frames[0], frames[1], frames[2], frames[3], frames[3], frames[3] }, shown);
	}
}
