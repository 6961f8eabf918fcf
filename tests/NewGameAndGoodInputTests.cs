using System.Linq;
using AssemblyCSharp;
using DataObject;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// A new game's profile on the pages that read it; the theater's accessory among the gift box's gear, a map house taking
// a driver off his truck, a trip the coins no longer cover, the floor events after a deal, a draw box paid with friend
// points, priced nothing or facing a full storage.
public class NewGameAndGoodInputTests : System.IDisposable
{
	public void Dispose()
	{
		if (TheMenuScript.GetInstance() != null) TheMenuScript.GetInstance().UiCenter("None");
		StaffRig.Close(typeof(SwapStaffPageManager), typeof(GiftBoxOpenScript), typeof(MapHouseInfoScript), typeof(StorageFullNoti));
		EngineLoop.Run(3f, 1f); // what the pages left queued runs out here, not in a later test
	}

	[Fact]
	public void ANewGamesProfileOpensTheOfficePositionsKeepsATripsFindsAndListsTheUpgradeItems()
	{
		StaffTests.Rig();
		fakeProfile.MakeRealProfile();
		UserProfile profile = StaticHelper.GetUserProfile();
		RoomStockAndOfficeTests.ShipOfficePositionsPage();

		TestGame.Scene<TheMenuScript>().UiCenter("OfficePos");
		Assert.Equal(2, RoomStockAndOfficeTests.PositionRows().Length); // position 1 held, position 2 to open
		TestGame.Scene<TheMenuScript>().UiCenter("None");

		StaffTests.TripBackWithAFind(profile).Collect();
		Assert.Single(profile.getUserEmployeeItemMap().Values, item => (int)item.getItemId() == 1001);

		TowerScene.UpgradePageCell(profile.getUserOfficeItemMap()[1]);
		UpgradeOfficeManager.GetInstance().SetupPage(); // the menu's upgrade page opens on its office tab
		EngineLoop.Frame(0.1f);
		Assert.Equal(profile.getUserOfficeItemMap().Count, UpgradeOfficeManager.GetInstance().upgradeObjectController.myScroller.gameObject.GetComponentsInChildren<UpgradeItemObj>(false).Length);
		Assert.NotEmpty(profile.getUserOfficeItemMap());
		Assert.NotEmpty(profile.getUserAvatarItemMap());
	}

	[Fact]
	public void TheTheatersAccessoryIsKeyedAndTabbedByTheItemCounter()
	{
		UserProfile profile = StaffTests.Rig();
		profile.getUserEmployeeItemMap().Remove(5); // one of the 35 items sold: Count + 1 is a key in use
		profile.setUserEmployeeItemMaxInventory(40);
		StaffRig.Single<EntranceScript>();
		TheaterManager theater = StaffRig.Page<TheaterManager>(t =>
		{
			foreach (GameObject box in t.Gift_Box) box.AddComponent<SelfPumpingImage>();
		});
		theater.Setup();
		int next = (int)(double)profile.getUserSettingMap()[7100].getItemValue();

		UnityEngine.Random.seed = 8; // the draw of 1-200 is then 182: the accessory
		theater.grawGift(); // the ad's reward

		Assert.Equal(next, (int)profile.getUserEmployeeItemMap()[next].getItemTabId());
		Assert.Equal(next + 1, (double)profile.getUserSettingMap()[7100].getItemValue());
	}

	[Fact]
	public void ADriverPutIntoAMapHouseLeavesHisTruck()
	{
		UserProfile profile = StaffTests.Rig();
		StaffRig.Ship<SwapStaffPageManager>("Melranor/SwapStaffPage_Pf");
		StaffRig.Ship<SwapStaffPageManager>("StaffPages/SwapStaffPage_Pf"); // the map house's own copy of the swap page
		StaffRig.Ship<MapHouseInfoScript>("Melsatix/MapHouseInfo");
		UserShopRoom house = new UserShopRoom();
		house.copyFrom(ShopRoomDatabase.getInstance().GetHotel(1));
		house.setUserShopRoomLevel(1);
		profile.getUserBuildingMap().Add(3, house);
		UserEmployee driver = profile.getUserEmployeeMap()[15];
		profile.getUserTruckMap()[1].getUserShopRoomEmployeeMap().Add(1, driver);
		driver.setEmployeeWorkingFloor(-1);

		PopUpBoxScript.CallMapHouseInfo(3, house); // the house's mark tapped
		Object.FindObjectsOfType<MapHouseInfoScript>().Single(info => info.gameObject.activeInHierarchy).AssignChar();
		SwapStaffPageManager.GetInstance().SwitchStaffPage(true); // the staff already at work
		StaffTests.PickOnSwapPage(driver);

		Assert.Same(driver, house.getUserShopRoomEmployeeMap()[1]);
		Assert.Equal(-1003, (int)driver.getEmployeeWorkingFloor());
		Assert.False(profile.getUserTruckMap()[1].getUserShopRoomEmployeeMap().ContainsKey(1));
	}

	[Fact]
	public void ATripTheCoinsNoLongerCoverDoesNotStart()
	{
		UserProfile profile = StaffTests.Rig();
		TrippingPageObject page = StaffTests.TripPage();
		page.AssignEmployee();
		StaffTests.PickOnSwapPage(profile.getUserEmployeeMap()[12]);
		page.ChooseBudget(0); // 1000
		profile.setUserCoins(300);

		page.GoTrip();

		Assert.Equal(300d, (double)profile.getUserCoins());
		Assert.NotEqual(4, (int)profile.getUserEmployeeMap()[12].getEmployeeWorkingState());
		Assert.Equal(0L, (long)profile.getUserTripMap()[1].getUserTripStartTime());
	}

	[Fact]
	public void AfterADealIsClosedTheNextFloorEventComes()
	{
		UserProfile profile = EventsScene.Start();
		EventTests.StaffedTower(profile, 1, 50);
		TestGame.Scene<TopHintBar>();
		PopBusinessEvent deal = EventTests.OpenDeal(1);
		QuestionManager events = QuestionManager.GetInstance();
		events.SetHasEvent(); // the slot the deal was offered in
		events.timeMin = events.timeMax = 5f;

		deal.Cancel();
		EngineLoop.Run(7f, 0.1f);
		events.timeMin = events.timeMax = 1e6f; // the next event far off, as the other tests keep it

		// The next event takes the view to the staffed floor; it stops there, as the tower's black cover has no renderer
		// here (a scene reference not wired), before its pop-up.
		Assert.Contains(EventsScene.Errors, e => e.Contains("at TowerFloorScript.SetSingleFloorMode(") && e.Contains("at AssemblyCSharp.QuestionManager.Update("));
		events.SetOffEvent(); // the event that stopped half way lets its slot go, for the later tests
		events.TriggerStartCountDown();
	}

	/// <summary>Draw box i of the menu's rewards on its box screen, as the reward's button opens it (RewardBoxObject.OnClick).</summary>
	static GiftBoxOpenScript DrawBox(int index)
	{
		GiftBoxOpenScript opener = StaffRig.Ship<GiftBoxOpenScript>("Melsatix/GiftBoxOpener");
		if (opener.Unlock_btn.GetComponent<ImageTextLinker2D>() == null) StaffRig.Add<ImageTextLinker2D>(opener.Unlock_btn); // a paid box's button
		RewardBoxObject reward = StaffRig.Page<RewardBoxObject>();
		reward.Setup(index);
		reward.OnClick();
		return Object.FindObjectsOfType<GiftBoxOpenScript>().Single(b => b.gameObject.activeInHierarchy);
	}

	[Fact]
	public void ADrawBoxPaidWithFriendPointsOpensWithoutTakingGems()
	{
		UserProfile profile = StaffTests.Rig();
		profile.setUserFriendPts(80);
		profile.setUserDiamond(7);
		profile.getUserSettingMap()[4601].setItemValue(0); // no spare box
		GiftBoxOpenScript box = DrawBox(3);

		box.OnClick();

		Assert.Equal(7d, (double)profile.getUserDiamond());
		Assert.True(box.big_bg.gameObject.activeSelf); // the box opens
	}

	[Fact]
	public void ADrawBoxPricedNothingTakesASpareBox()
	{
		UserProfile profile = StaffTests.Rig();
		profile.setUserFriendPts(15);
		profile.getUserSettingMap()[4601].setItemValue(2);
		GiftBoxOpenScript box = DrawBox(1);

		box.OnClick();

		Assert.Equal(1d, (double)profile.getUserSettingMap()[4601].getItemValue());
		Assert.True(box.big_bg.gameObject.activeSelf);
	}

	[Fact]
	public void APaidDrawBoxWithAFullStorageTakesNothingAndDoesNotOpen()
	{
		UserProfile profile = StaffTests.Rig();
		StaffRig.Single<SuperMarketScript>();
		StaffRig.Ship<StorageFullNoti>("Melranor/StorageFullNoti");
		profile.setUserFriendPts(70);
		profile.getUserSettingMap()[7000].setItemValue(0); // a storage of 0 is full
		GiftBoxOpenScript box = DrawBox(2);

		box.OnClick();

		Assert.Equal(70d, (double)profile.getUserFriendPts());
		Assert.False(box.big_bg.gameObject.activeSelf);
		Assert.NotNull(Object.FindObjectOfType<StorageFullNoti>()); // the storage-full notice
	}
}
