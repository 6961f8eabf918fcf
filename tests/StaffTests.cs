/*
 * Drives the staff pages end to end in a rigged scene: each test builds a fresh profile and the
 * tower with the singletons the pages reach (Rig), makes a page through StaffRig as its prefab
 * would hold it, calls the page's handlers as taps would, steps the engine loop where the page
 * waits on delayed calls or tweens, and checks the profile afterwards. Pages that open other pages
 * (the swap page, a confirm box, the coin offer) load prefabs that StaffRig.Ship has put at their
 * paths, and the tests find the copies by type. Dispose closes what was made or opened and runs
 * the loop on, so leftovers finish before the next test.
 */
using System.Linq;
using AssemblyCSharp;
using DataObject;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

/// <summary>Jobs of the staff: hiring, promotion, assigning managers and drivers, trips.</summary>
public class StaffTests : System.IDisposable
{
	/// <summary>
	/// The profile the asserts read; the pages reach it through the game's own calls.
	/// </summary>
	readonly UserProfile profile;

	/// <summary>
	/// xUnit constructs the class for each test, so every test starts from a fresh profile and
	/// scene.
	/// </summary>
	public StaffTests() { profile = Rig(); }

	/// <summary>A fresh test profile in a scene holding the tower and the singletons the staff pages reach.</summary>
	internal static UserProfile Rig()
	{
		UserProfile profile = TestGame.NewProfile();
		TowerScene.Tower();
		// Each Single finds the scene's instance and fills only what the scene left unwired, or
		// makes one; pages made later get these through TestGame.Scene for fields of singleton
		// types, rather than blank copies.
		StaffRig.Single<SoundFXManager>();
		StaffRig.Single<SpriteChooserHelper>();
		StaffRig.Single<MovingCharHelper>();
		StaffRig.Single<BigUIScript>();
		StaffRig.Single<NextBuildingScript>();
		StaffRig.Single<SmallUIScript>();
		// Ship puts a prefab at the path only when nothing usable is shipped there, so the many
		// tests calling Rig reuse the first one.
		StaffRig.Ship<TextInputter>("Ellis/NotificationText");
		return profile;
	}

	public void Dispose()
	{
		// Besides the pages StaffRig made, any swap page or gift box opener the game instantiated
		// itself is found by type, deactivated and destroyed.
		StaffRig.Close(typeof(SwapStaffPageManager), typeof(GiftBoxOpenScript));
		EngineLoop.Run(3f, 1f); // what the pages left queued (delayed calls, tweens) runs out here, not in a later test
	}

	/// <summary>The hire floor, visited before, with three staff of rarity 2 still to hire.</summary>
	internal static HirePageScript HirePage()
	{
		UserProfile profile = StaticHelper.GetUserProfile();
		StaffRig.Single<FloorHRScript>();
		StaffRig.Single<AutoMapMover>();
		StaffRig.Single<EntranceScript>();
		profile.getUserSettingMap()[4500].setItemValue(1);
		foreach (int id in new[] { 5, 6, 7 }) profile.getUserEmployeeMap()[id].setEmployeeLevel(0);
		// The page is made last, so whatever it reads when it wakes already sees the setting and
		// the levels set above.
		return StaffRig.Page<HirePageScript>();
	}

	/// <summary>A fresh pool of candidates: rarities 1, 2, 2 not yet hired, and the next free pool eight hours away.</summary>
	void AssertANewPool()
	{
		// Pool slots 1 to 3 must hold rarities 1, 2, 2 at level 0; the finish time may be a minute
		// either side of now plus eight hours, to allow for the time the test takes.
		int[] rarities = { 1, 2, 2 };
		for (int slot = 1; slot <= 3; slot++)
		{
			Assert.Equal(rarities[slot - 1], (int)profile.getUserHRMap()[slot].getEmployeeRarity());
			Assert.Equal(0, (int)profile.getUserHRMap()[slot].getEmployeeLevel());
		}
		System.DateTime next = StaticHelper.getTimeFromJavaLong(profile.getUserHRFinishTime());
		Assert.InRange(next, System.DateTime.Now.AddHours(8).AddMinutes(-1), System.DateTime.Now.AddHours(8).AddMinutes(1));
	}

	[Fact]
	public void HireWithCoinsTakesTheCandidateOnAndEmptiesItsSlot()
	{
		HirePageScript page = HirePage();
		UserEmployee candidate = profile.getUserEmployeeMap()[2];
		// Employee 2 is put into pool slot 1 by hand; after the purchase slot 1 must hold a
		// different object, so the bought employee is not left in the pool.
		profile.getUserHRMap()[1] = candidate;
		page.Setup(candidate, 0); // its slot on the hire floor tapped
		double coins = profile.getUserCoins();
		// The cost is read before buying, since each hire raises the price of the next of that
		// rarity.
		int cost = FormulaUtils.GetEmployeeHireCost_Coin(candidate);

		page.BuyWithCoin();

		Assert.Equal(1, (int)candidate.getEmployeeLevel());
		Assert.True(candidate.getEmployeeIsFound());
		Assert.Equal(coins - cost, (double)profile.getUserCoins());
		Assert.Equal(1, (double)profile.getUserSettingMap()[1502].getItemValue());
		Assert.NotSame(candidate, profile.getUserHRMap()[1]);
		Assert.NotNull(StaticHelper.UserProfileToByteArray()); // the save's copy takes the emptied slot
	}

	[Fact]
	public void PayingToRefreshTheCandidatesDrawsANewPoolAfterTheLoadingBar()
	{
		HirePageScript page = HirePage();
		double coins = profile.getUserCoins();

		// The coins go at once, but the new pool is drawn only after the loading bar, so 2.5 s of
		// 0.1 s frames run before the checks.
		page.PayForRefresh();
		EngineLoop.Run(2.5f, 0.1f);

		Assert.Equal(coins - 45 * 100, (double)profile.getUserCoins()); // office level 45
		AssertANewPool();
	}

	[Fact]
	public void AnOpenHirePageDrawsAFreePoolOnceEightHoursAreUp()
	{
		HirePageScript page = HirePage();
		// Status 0 with a finish time one second past makes the free draw due; Opening and 1.2 s
		// of frames must draw a pool without touching the coins.
		profile.setUserHRStatus(0);
		profile.setUserHRFinishTime(StaticHelper.getTimeInJavaLong(System.DateTime.Now.AddSeconds(-1)));
		double coins = profile.getUserCoins();
		page.Opening();

		EngineLoop.Run(1.2f, 0.1f);

		Assert.Equal(coins, (double)profile.getUserCoins());
		AssertANewPool();
	}

	[Fact]
	public void PromoteOnTheFloorPaysFriendPointsForTheNextLevel()
	{
		UserEmployee ue = profile.getUserEmployeeMap()[12];
		// Employee 12 starts at level 1; Promote must raise him to 2 for 60 friend points and set
		// 4814 to 1.
		StaffPromoteScript page = StaffRig.Page<StaffPromoteScript>();
		page.Setup(ue);
		double points = profile.getUserFriendPts();

		page.Promote();

		Assert.Equal(2, (int)ue.getEmployeeLevel());
		Assert.Equal(points - 60, (double)profile.getUserFriendPts());
		Assert.Equal(1, (double)profile.getUserSettingMap()[4814].getItemValue());
	}

	[Fact]
	public void PromoteOnTheStaffPageSpendsFriendPointsAndExp()
	{
		UserEmployee ue = profile.getUserEmployeeMap()[12];
		// With 12 exp the staff page's upgrade leaves 2, so this route spends 10 exp as well as
		// the 60 points.
		ue.setEmployeeExp(12);
		StaffPageManager page = StaffRig.Page<StaffPageManager>();
		page.Setup();
		page.ShowInfo(ue);
		double points = profile.getUserFriendPts();

		page.popInfo.UpgradeEmployee();

		Assert.Equal(2, (int)ue.getEmployeeLevel());
		Assert.Equal(2, (int)ue.getEmployeeExp());
		Assert.Equal(points - 60, (double)profile.getUserFriendPts());
		Assert.Equal(1, (double)profile.getUserSettingMap()[1401].getItemValue());
	}

	/// <summary>The swap page's cell of the employee is tapped, then the pop-up's confirm button.</summary>
	internal static void PickOnSwapPage(UserEmployee ue)
	{
		// The swap page is fetched first so its own detail pop-up (popDetailRef) can be told apart
		// from the confirm pop-up; both are children of the page. First throws when no cell shows
		// the employee, which fails the test.
		SwapStaffPageManager page = SwapStaffPageManager.GetInstance();
		Object.FindObjectsOfType<SwapEmployeeObject>().First(cell => cell.GetCacheEmployee() == ue).OnClick();
		Object.FindObjectsOfType<StaffPagePopUpInfo>().First(pop => pop.transform.parent == page.transform && pop != page.popDetailRef).ConfirmClick();
	}

	[Fact]
	public void ATruckGetsTheDriverPickedOnTheSwapPage()
	{
		// The truck panel loads the swap page from this path.
		StaffRig.Ship<SwapStaffPageManager>("Melranor/SwapStaffPage_Pf");
		UserEmployee ue = profile.getUserEmployeeMap()[12];
		TruckInventory panel = StaffRig.Single<TruckInventory>();
		panel.Open(1);

		panel.OnClickDriver();
		PickOnSwapPage(ue);

		// The picked driver sits in truck 1's employee map under key 1, and his working floor
		// becomes -1.
		Assert.Same(ue, profile.getUserTruckMap()[1].getUserShopRoomEmployeeMap()[1]);
		Assert.Equal(-1, (int)ue.getEmployeeWorkingFloor());
	}

	[Fact]
	public void TheSupermarketTruckTakesADriverFromAnotherTruck()
	{
		UserEmployee ue = profile.getUserEmployeeMap()[12];
		profile.getUserTruckMap()[2].getUserShopRoomEmployeeMap().Add(1, ue);
		// Floor -2 marks him as truck 2's driver; after the move he must read -1 and be gone from
		// truck 2's map.
		ue.setEmployeeWorkingFloor(-2);
		SuperMarketInventory panel = StaffRig.Single<SuperMarketInventory>();
		panel.Open(1);

		// UpdateDriver takes the employee directly, without going through the swap page.
		panel.UpdateDriver(ue);

		Assert.Same(ue, profile.getUserTruckMap()[1].getUserShopRoomEmployeeMap()[1]);
		Assert.False(profile.getUserTruckMap()[2].getUserShopRoomEmployeeMap().ContainsKey(1));
		Assert.Equal(-1, (int)ue.getEmployeeWorkingFloor());
	}

	[Fact]
	public void ASupermarketRefillWithTooFewCoinsOffersCoinsAndLeavesThePanelOpen()
	{
		StaffRig.Ship<AnyToDiamondScript>("Melsatix/AnyToCoin");
		StaffRig.Single<ManagerTutor_Big>();
		profile.getUserTruckMap()[1].getUserShopRoomEmployeeMap().Add(1, profile.getUserEmployeeMap()[12]);
		// Ten coins are too few for the refill, so the coin offer must open and the coins, the
		// panel and the truck stay as they were.
		profile.setUserCoins(10);
		SuperMarketInventory panel = StaffRig.Single<SuperMarketInventory>();
		panel.Open(1);

		panel.OnClickRefill();
		EngineLoop.Run(1f, 0.1f);

		Assert.NotNull(Object.FindObjectOfType<AnyToDiamondScript>());
		Assert.True(panel.ShowObject.activeSelf); // no departure: nothing was paid
		Assert.Equal(10, (double)profile.getUserCoins());
		PopUpBoxScript.KillAnyToCoin();
	}

	[Fact]
	public void RefillingATruckPaysCoinsStocksUpAndSendsThatTruckOut()
	{
		// The entrance holds the truck figures; the last assert checks that truck 1's figure
		// (trucks[0]) is tweening after the refill.
		EntranceScript entrance = StaffRig.Page<EntranceScript>();
		EngineLoop.Frame(0.1f); // it starts: the trucks' home places
		profile.getUserTruckMap()[1].getUserShopRoomEmployeeMap().Add(1, profile.getUserEmployeeMap()[12]);
		// Good 2 starts at 0; the refill must cost 20 coins, bring it to 5 and move truck 1's
		// finish time more than 170 s ahead.
		profile.getUserProjectInventoryMap().Add(2, fakeProfile.CreateInventory(2, 0));
		TruckInventory panel = StaffRig.Single<TruckInventory>();
		panel.Open(1);
		double coins = profile.getUserCoins();

		panel.OnClickRefill();

		Assert.Equal(coins - 20, (double)profile.getUserCoins());
		Assert.True(StaticHelper.getTimeFromJavaLong(profile.getUserTruckMap()[1].getUserBuildUpradeFinishTime()) > System.DateTime.Now.AddSeconds(170));
		Assert.Equal(5, (double)profile.getUserProjectInventoryMap()[2].getItemValue());
		Assert.True(LeanTween.isTweening(entrance.trucks[0]));
	}

	[Fact]
	public void AnUnownedTruckOpenedAfterADrivenOneCannotBeRefilled()
	{
		profile.getUserTruckMap()[1].getUserShopRoomEmployeeMap().Add(1, profile.getUserEmployeeMap()[12]);
		profile.getUserProjectInventoryMap().Add(2, fakeProfile.CreateInventory(2, 0));
		TruckInventory panel = StaffRig.Single<TruckInventory>();
		panel.Open(1); // idle, with a driver
		panel.Open(2); // level 0: not owned
		// After switching to the unowned truck 2 the refill must do nothing: no coins taken and
		// truck 2's finish time still 0, so the panel does not act on truck 1 opened earlier.
		double coins = profile.getUserCoins();

		panel.OnClickRefill();

		Assert.Equal(coins, (double)profile.getUserCoins());
		Assert.Equal(0, (double)profile.getUserTruckMap()[2].getUserBuildUpradeFinishTime());
	}

	/// <summary>The logistics page as PopUpBoxScript.CallLogistics opens it: a driver slot shows the driver walking and the speed counted.</summary>
	static LogisticsScript LogisticsPage()
	{
		StaffRig.Ship<SwapStaffPageManager>("Melranor/SwapStaffPage_Pf");
		StaffRig.Single<LogisticsWalkingScript>(4); // the walkers' paths and their figures
		LogisticsScript page = StaffRig.Page<LogisticsScript>();
		// The counting labels and the walking figure are added to the page's texts and to the slot
		// prefab char_pf before Setup, so the copies the page makes of char_pf carry them.
		foreach (GameObject text in page.ITL.TextItems) text.AddComponent<SelfTextCountingLabel>();
		// StaffRig.Add fills the linker to depth 3, so its TextItems and ImageItem lists hold
		// blank slots to add components to.
		ImageTextLinker2D slot = StaffRig.Add<ImageTextLinker2D>(page.char_pf);
		slot.TextItems[0].AddComponent<SelfTextCountingLabel>();
		StaffRig.Add<CharRepeatWalking>(slot.ImageItem[0]);
		page.Setup();
		page.Opening();
		return page;
	}

	[Fact]
	public void BuyingTheSecondLogisticsSlotCostsFiftyFriendPoints()
	{
		LogisticsScript page = LogisticsPage();
		double points = profile.getUserFriendPts();

		page.BuyNextSlot();

		// Setting 1201 must reach 2 and the friend points drop by 50.
		Assert.Equal(2, (double)profile.getUserSettingMap()[1201].getItemValue());
		Assert.Equal(points - 50, (double)profile.getUserFriendPts());
	}

	[Fact]
	public void ALogisticsSlotGetsTheDriverPickedAndLetsHimGo()
	{
		LogisticsScript page = LogisticsPage();
		// Find returns null when no slot is named "1", so .gameObject would throw and fail the
		// test.
		GameObject slot = page.char_parent.Find("1").gameObject;
		UserEmployee ue = profile.getUserEmployeeMap()[12];

		page.PickChar(slot);
		PickOnSwapPage(ue);

		Assert.Same(ue, profile.getUserTruckMap()[1].getUserShopRoomEmployeeMap()[1]);
		Assert.Equal(-1, (int)ue.getEmployeeWorkingFloor());
		// State 9 while on a truck; RemoveChar must empty key 1 and bring him back to floor 0 and
		// state 0.
		Assert.Equal(9, (int)ue.getEmployeeWorkingState());

		page.RemoveChar(slot);

		Assert.False(profile.getUserTruckMap()[1].getUserShopRoomEmployeeMap().ContainsKey(1));
		Assert.Equal(0, (int)ue.getEmployeeWorkingFloor());
		Assert.Equal(0, (int)ue.getEmployeeWorkingState());
	}

	/// <summary>The trip page as EntranceScript.ClickAirjet opens it, trip slot 1 shown.</summary>
	internal static TrippingPageObject TripPage()
	{
		StaffRig.Ship<SwapStaffPageManager>("Melranor/SwapStaffPage_Pf");
		TrippingManager manager = StaffRig.Page<TrippingManager>();
		// The employee log gets a SpeechTyper before Setup and MoveIn bring the page in.
		StaffRig.Add<SpeechTyper>(manager.PageObject.EmployeeLog.gameObject);
		manager.Setup();
		manager.MoveIn();
		return manager.PageObject;
	}

	/// <summary>A trip back with one find (item 1001), its page open.</summary>
	internal static TrippingPageObject TripBackWithAFind(UserProfile profile)
	{
		// Employee 12 on trip slot 1, started three hours ago and back an hour ago, with item 1001
		// found.
		UserTripping trip = profile.getUserTripMap()[1];
		trip.setUserTripEmployeeIndex(12);
		trip.setUserTripStartTime(StaticHelper.getTimeInJavaLong(System.DateTime.Now.AddHours(-3)));
		trip.setUserTripBackEndTime(StaticHelper.getTimeInJavaLong(System.DateTime.Now.AddHours(-1)));
		trip.getUserTripItemMap().Add(1, ItemDatabase.getInstance().GetItemMap()[1001]);
		profile.getUserEmployeeMap()[12].setEmployeeWorkingState(6); // back with the finds
		profile.getUserEmployeeMap()[12].setEmployeeWorkingFloor(-100);
		// LeftSideButtonManager is made before the page, as the collect test below does too.
		StaffRig.Single<LeftSideButtonManager>();
		return TripPage();
	}

	/// <summary>Employee 12 has been on trip slot 1 with a budget of 2000 coins since the given time.</summary>
	UserTripping OnTrip(System.TimeSpan ago, int state)
	{
		UserTripping trip = profile.getUserTripMap()[1];
		trip.setUserTripEmployeeIndex(12);
		// The budget is kept in the trip's duration field; the send test checks that GoTrip stores
		// 2000 there.
		trip.setUserTripDuration(2000);
		trip.setUserTripStartTime(StaticHelper.getTimeInJavaLong(System.DateTime.Now - ago));
		profile.getUserEmployeeMap()[12].setEmployeeWorkingState(state);
		profile.getUserEmployeeMap()[12].setEmployeeWorkingFloor(-100);
		return trip;
	}

	[Fact]
	public void SendingAnEmployeeOnATripStoresTheChosenBudget()
	{
		TrippingPageObject page = TripPage();
		UserEmployee ue = profile.getUserEmployeeMap()[12];

		// Assign, pick employee 12, budget option 1, go: option 1 must store 2000, and the
		// employee gets state 4 on floor -100, the same values OnTrip sets by hand.
		page.AssignEmployee();
		PickOnSwapPage(ue);
		page.ChooseBudget(1);
		page.GoTrip();

		UserTripping trip = profile.getUserTripMap()[1];
		Assert.Equal(12, (int)trip.getUserTripEmployeeIndex());
		Assert.Equal(2000, (double)trip.getUserTripDuration());
		Assert.Equal(4, (int)ue.getEmployeeWorkingState());
		Assert.Equal(-100, (int)ue.getEmployeeWorkingFloor());
	}

	[Fact]
	public void ATripFindsItemsByTheTimeItsBudgetBuys()
	{
		UserTripping trip = OnTrip(System.TimeSpan.FromHours(2), 4);
		TripPage();

		// Only the 2500 s the budget buys count, not the two hours out: 2500 × 6 / 7200 ≈ 2.08, so
		// two finds.
		EngineLoop.Run(1.2f, 0.1f);

		// 2000 coins buy 2000 / (20 - speed 4) * 20 = 2500 s; charisma 5 finds (5 + 1) per 7200 s.
		Assert.Equal(2, trip.getUserTripItemMap().Count);
	}

	[Fact]
	public void CallingATripBackAtOnceCostsGemsForTheWayHome()
	{
		OnTrip(System.TimeSpan.FromMinutes(30), 4);
		TrippingPageObject page = TripPage();
		double gems = profile.getUserDiamond();

		page.Comeback(); // the way home takes half the time out: 15 minutes
		page.ComBack_Immi();

		// After the paid return he is at state 6, the state the collect test starts from.
		Assert.Equal(6, (int)profile.getUserEmployeeMap()[12].getEmployeeWorkingState());
		Assert.Equal(gems - 2, (double)profile.getUserDiamond()); // 900 s / 600 + 1, in whole gems
	}

	[Fact]
	public void CallingATripBackAtOnceWhileStillOutCostsTheGemsShown()
	{
		OnTrip(System.TimeSpan.FromMinutes(30), 4); // still out: no way home set yet
		TrippingPageObject page = TripPage();
		double gems = profile.getUserDiamond();
		// Reading the shown text first ties the price on the page to what ComBack_Immi takes.
		int shown = int.Parse(page.ReturnImmi_Gem_Text.text);

		page.ComBack_Immi();

		Assert.Equal(4, shown); // 1800 s / 600 + 1, in whole gems
		Assert.Equal(6, (int)profile.getUserEmployeeMap()[12].getEmployeeWorkingState());
		Assert.Equal(gems - shown, (double)profile.getUserDiamond());
	}

	[Fact]
	public void CollectingATripsFindsStoresThemAndFreesTheEmployee()
	{
		UserTripping trip = OnTrip(System.TimeSpan.FromHours(3), 6);
		trip.setUserTripBackEndTime(StaticHelper.getTimeInJavaLong(System.DateTime.Now.AddHours(-1)));
		trip.getUserTripItemMap().Add(1, ItemDatabase.getInstance().GetItemMap()[1001]);
		int stored = profile.getUserEmployeeItemMap().Count;
		// The employee item store gets room for exactly one more, so Collect has space for the
		// single find.
		profile.setUserEmployeeItemMaxInventory(stored + 1);
		StaffRig.Single<LeftSideButtonManager>();
		TrippingPageObject page = TripPage();

		page.Collect();

		Assert.Equal(stored + 1, profile.getUserEmployeeItemMap().Count);
		// Collecting must clear the trip's employee index and finds and put employee 12 back on
		// floor 0.
		Assert.Equal(0, (int)trip.getUserTripEmployeeIndex());
		Assert.Empty(trip.getUserTripItemMap());
		Assert.Equal(0, (int)profile.getUserEmployeeMap()[12].getEmployeeWorkingFloor());
	}

	int Tools()
	{
		int tools = 0;
		// Sums settings 1000 to 1011, twelve entries; the gift box tests compare sums to see one
		// tool added, whichever entry it lands in.
		for (int id = 1000; id <= 1011; id++) tools += (int)(double)profile.getUserSettingMap()[id].getItemValue();
		return tools;
	}

	[Fact]
	public void OpeningASpareGiftBoxUsesAFreeBoxAndGrantsItsFiveCards()
	{
		foreach (UserEmployee ue in profile.getUserEmployeeMap().Values) ue.setEmployeeIsFound(true); // no staff left to draw
		// Setting 4601 at 1 before opening; it must be 0 afterwards.
		profile.getUserSettingMap()[4601].setItemValue(1);
		double money = profile.getUserCoins() + profile.getUserFriendPts();
		int tools = Tools(), items = profile.getUserEmployeeItemMap().Count;
		GiftBoxOpenScript box = StaffRig.Page<GiftBoxOpenScript>();
		box.Setup();

		box.Unlock();

		Assert.Equal(0, (double)profile.getUserSettingMap()[4601].getItemValue());
		Assert.True(profile.getUserCoins() + profile.getUserFriendPts() > money);
		Assert.Equal(tools + 1, Tools());
		// Coins plus friend points must rise, the tool sum grow by one and three employee items be
		// added.
		Assert.Equal(items + 3, profile.getUserEmployeeItemMap().Count);
	}

	/// <summary>A row of the sales queue page (eight rows) past the project cap, so locked.</summary>
	static SellingQueueObject LockedSalesSlot()
	{
		StaffRig.Ship<ConfirmBoxScript>("Melsatix/ConfirmBox");
		// The row prefab Queue_pf is wired before the page wakes: its SellingQueueObject points
		// back at the page, so rows copied from it know their page.
		SellingQueueScript page = StaffRig.Page<SellingQueueScript>(queue =>
			StaffRig.Add<SellingQueueObject>(queue.Queue_pf, row => row.sellingQueueScript = queue));
		page.Opening();
		// The last row under QueueParent lies past the cap of 3 and is locked.
		return Object.FindObjectsOfType<SellingQueueObject>().Last(row => row.transform.parent == page.QueueParent);
	}

	static void ConfirmTheBox()
	{
		Object.FindObjectOfType<ConfirmBoxScript>().Confirm();
		EngineLoop.Run(0.4f, 0.1f); // the box closes
	}

	[Fact]
	public void UnlockingASalesSlotWithFriendPointsRaisesTheProjectCap()
	{
		SellingQueueObject locked = LockedSalesSlot();

		locked.PressUnlock_fdpoint();
		ConfirmTheBox();

		// Confirming raises the project cap from 3 to 4 and the friend point unlock count to 1.
		Assert.Equal(4, (double)profile.getUserProjectCap());
		Assert.Equal(1, (double)profile.getUserSettingMap()[(int)UserSetting.UserSettingNameType.UnlockingThroughFDpoints].getItemValue());
	}

	[Fact]
	public void SalesSlotsUnlockWithFriendPointsOnlyTwice()
	{
		// With the count at 2 already, no confirm box may open and the cap must stay 3.
		profile.getUserSettingMap()[(int)UserSetting.UserSettingNameType.UnlockingThroughFDpoints].setItemValue(2);
		SellingQueueObject locked = LockedSalesSlot();

		locked.PressUnlock_fdpoint();

		Assert.Null(Object.FindObjectOfType<ConfirmBoxScript>());
		Assert.Equal(3, (double)profile.getUserProjectCap());
	}

	[Fact]
	public void ARoomsSwapPageTakesItsNewManagerOffHisTruck()
	{
		StaffRig.Ship<SwapStaffPageManager>("Melranor/SwapStaffPage_Pf");
		StaffRig.Single<ZoomUIScript>().SetPPSInfo(); // the zoom view shows room 1
		UserShopRoom room = profile.getUserShopRoomMap()[1];
		// Employee 5 manages room 1 and employee 12 drives truck 2 on floor -2.
		room.getUserShopRoomEmployeeMap().Add(1, profile.getUserEmployeeMap()[5]);
		UserEmployee driver = profile.getUserEmployeeMap()[12];
		driver.setEmployeeWorkingFloor(-2);
		profile.getUserTruckMap()[2].getUserShopRoomEmployeeMap().Add(1, driver);
		// The page is copied from the shipped prefab and set up for room mode.
		SwapStaffPageManager page = Object.Instantiate(Resources.Load("Melranor/SwapStaffPage_Pf") as GameObject).GetComponent<SwapStaffPageManager>();
		page.SetUp(room, null, EmployeeAssignMode.Room, 1); // as ZoomUIScript.SwapManager opens it
		page.SwitchStaffPage(true); // the staff already at work

		// The zoom view's redraw after the swap (ZoomUIScript.FinishSwapManager) needs the zoomed floor's building,
		// a prefab (FloorPf/*) that is not shipped; the swap itself is done before it.
		System.Exception redraw = Record.Exception(() => PickOnSwapPage(driver));

		// Record.Exception gives null when nothing throws, so redraw.StackTrace would then throw
		// and fail the test; finding FinishSwapManager in the trace shows the failure came in the
		// redraw, and the asserts after it check that the swap held: the driver manages floor 1,
		// truck 2 is empty and employee 5 is back on floor 0.
		Assert.Contains("FinishSwapManager", redraw.StackTrace);
		Assert.Same(driver, room.getUserShopRoomEmployeeMap()[1]);
		Assert.Equal(1, (int)driver.getEmployeeWorkingFloor());
		Assert.False(profile.getUserTruckMap()[2].getUserShopRoomEmployeeMap().ContainsKey(1));
		Assert.Equal(0, (int)profile.getUserEmployeeMap()[5].getEmployeeWorkingFloor());
	}

	[Fact]
	public void TheFreeGiftBoxOpensEveryFourHours()
	{
		// Ship returns an earlier prefab when one is shipped, so its unlock button gets a linker
		// only if it has none yet.
		GiftBoxOpenScript opener = StaffRig.Ship<GiftBoxOpenScript>("Melsatix/GiftBoxOpener");
		if (opener.Unlock_btn.GetComponent<ImageTextLinker2D>() == null) StaffRig.Add<ImageTextLinker2D>(opener.Unlock_btn); // the button showing the cost while the countdown runs
		foreach (UserEmployee ue in profile.getUserEmployeeMap().Values) ue.setEmployeeIsFound(true); // no staff left to draw
		int tools = Tools();
		StaffRig.Page<RewardBoxObject>().OnClick();
		// FindObjectOfType skips inactive objects, so it finds the opened copy and not the prefab
		// waiting under StaffRig's inactive holder.
		GiftBoxOpenScript box = Object.FindObjectOfType<GiftBoxOpenScript>();

		box.OnClick();

		// Setting 1282 holds the next free time as an OLE Automation date, which must be four
		// hours ahead within a minute.
		System.DateTime next = System.DateTime.FromOADate(profile.getUserSettingMap()[1282].getItemValue());
		Assert.InRange(next, System.DateTime.Now.AddHours(4).AddMinutes(-1), System.DateTime.Now.AddHours(4).AddMinutes(1));
		Assert.Equal(tools + 1, Tools());
		box.Exit();
		EngineLoop.Run(0.7f, 0.1f); // the opener closes, and PopUpBoxScript lets it go

		// An hour before the next free box, opening it costs one point per 10 s left.
		profile.getUserSettingMap()[1282].setItemValue(System.DateTime.Now.AddHours(1).ToOADate());
		profile.setUserFriendPts(1000);
		StaffRig.Page<RewardBoxObject>().OnClick();
		box = Object.FindObjectOfType<GiftBoxOpenScript>();
		box.OnClick();
		// One hour left is 3600 s, at one point per 10 s 360 points, so 1000 − 360 = 640; the
		// range leaves room for a second passing.
		Assert.InRange((double)profile.getUserFriendPts(), 640, 641);
		Assert.Equal(tools + 2, Tools());
		box.Exit();
		EngineLoop.Run(0.7f, 0.1f);
	}
}
