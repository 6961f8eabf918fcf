using System.Linq;
using DataObject;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Jobs that threw on good input: leaving the town view, a surprise question on a floor of any room kind, picking staff
// who are away and sending a manager on a trip, a trip's finds among the gift box's gear, a gift box with no rare staff left.
public class ThrowOnGoodInputTests : System.IDisposable
{
	public void Dispose()
	{
		StaffRig.Close(typeof(SwapStaffPageManager), typeof(GiftBoxOpenScript));
		EngineLoop.Run(3f, 1f); // what the pages left queued (delayed calls, tweens) runs out here, not in a later test
	}

	[Fact]
	public void LeavingTheTownViewClosesItOnceByItsButtonOrTheUiCenter()
	{
		EventsScene.Start();
		TowerFloorScript tower = TowerScene.Tower();
		SmallUIScript hud = StaffRig.Single<SmallUIScript>();
		TestGame.Scene<TopHintBar>();
		StaffRig.Page<BackViewScript>();
		StaffRig.Page<EntranceScript>();
		TownViewScript town = StaffRig.Page<TownViewScript>();
		foreach (GameObject cover in new[] { tower.BlackCover, AutoMapMover.GetInstance().BlackCover }) // the black overlay's sprite
			if (cover.GetComponent<SpriteRenderer>() == null) cover.AddComponent<SpriteRenderer>();
		hud.InButton(); // the side buttons at rest, wherever an earlier job left them
		EngineLoop.Run(0.5f, 0.1f);
		Vector3 buttons = hud.SideButtonGroup.anchoredPosition3D;
		BigUIScript ui = BigUIScript.GetInstance();

		ui.UiCenter("TownView"); // the map's town button
		town.ExitTown(); // the town view's exit button
		EngineLoop.Run(0.5f, 0.1f);

		Assert.False(town.ShowObj.activeSelf);
		Assert.True(tower.gameObject.activeSelf);
		Assert.Equal(buttons, hud.SideButtonGroup.anchoredPosition3D);
		Assert.Equal(-80f, AutoMapMover.GetInstance().BlackCover.transform.localPosition.x);
		ui.UiCenter("TownView"); // nothing is open: the town view opens again, and the same call closes it
		Assert.True(town.ShowObj.activeSelf);
		ui.UiCenter("TownView");
		Assert.False(town.ShowObj.activeSelf);
		Assert.True(tower.gameObject.activeSelf);
	}

	[Fact]
	public void ASurpriseQuestionOnAFloorOfAnyRoomKindAsksAQuestionThatHasItsAnswers()
	{
		UserProfile profile = EventsScene.Start();
		foreach (int floor in new[] { 2, 9 }) // room kinds 16 and 4: no question pool of their own
		{
			EventTests.StaffedTower(profile, floor, 50);
			PopSecretEventScript question = EventTests.AskQuestion(floor, out GameQuestion asked);

			question.PickChoice(EventTests.RightChoice(question, asked)); // the question of category 1 shows its right answer among the three
			EventTests.Result().DoNothing();
			EngineLoop.Run(2f, 0.1f); // the result closes
		}
		EventsScene.NoErrors();
	}

	[Fact]
	public void StaffWhoAreAwayAreNotOfferedAndAManagerSentOnATripLeavesHisRoom()
	{
		UserProfile profile = StaffTests.Rig();
		StaffRig.Ship<SwapStaffPageManager>("Melranor/SwapStaffPage_Pf");
		UserShopRoom room = profile.getUserShopRoomMap()[1];
		UserEmployee manager = profile.getUserEmployeeMap()[5];
		room.getUserShopRoomEmployeeMap().Add(1, manager);
		manager.setEmployeeWorkingFloor(1);
		UserEmployee[] away = { profile.getUserEmployeeMap()[12], profile.getUserEmployeeMap()[13], profile.getUserEmployeeMap()[14] };
		away[0].setEmployeeWorkingFloor(-100); // on a trip
		away[1].setEmployeeWorkingFloor(-1003); // in map house 3
		away[2].setEmployeeWorkingFloor(-200); // picked for a mission
		TruckInventory truck = StaffRig.Single<TruckInventory>();
		truck.Open(1);
		truck.OnClickDriver();
		SwapStaffPageManager.GetInstance().SwitchStaffPage(true); // the staff already at work

		SwapEmployeeObject[] offered = Object.FindObjectsOfType<SwapEmployeeObject>();
		Assert.Contains(offered, cell => cell.GetCacheEmployee() == manager);
		Assert.DoesNotContain(offered, cell => away.Contains(cell.GetCacheEmployee()));
		SwapStaffPageManager.GetInstance().MoveOut();
		EngineLoop.Run(1f, 0.1f);

		TrippingPageObject trip = StaffTests.TripPage();
		trip.AssignEmployee();
		SwapStaffPageManager.GetInstance().SwitchStaffPage(true);
		StaffTests.PickOnSwapPage(manager);
		trip.ChooseBudget(1);
		trip.GoTrip();

		Assert.False(room.getUserShopRoomEmployeeMap().ContainsKey(1));
		Assert.Equal(-100, (int)manager.getEmployeeWorkingFloor());
		Assert.Equal(4, (int)manager.getEmployeeWorkingState());
	}

	[Fact]
	public void ATripsFindsAreKeyedAndTabbedByTheItemCounter()
	{
		UserProfile profile = StaffTests.Rig();
		profile.getUserEmployeeItemMap().Remove(5); // one of the 35 items sold: Count + 1 is a key in use
		profile.setUserEmployeeItemMaxInventory(35);
		TrippingPageObject page = StaffTests.TripBackWithAFind(profile);
		int next = (int)(double)profile.getUserSettingMap()[7100].getItemValue();

		page.Collect();

		Assert.Equal(1001, (int)profile.getUserEmployeeItemMap()[next].getItemId());
		Assert.Equal(next, (int)profile.getUserEmployeeItemMap()[next].getItemTabId());
		Assert.Equal(next + 1, (double)profile.getUserSettingMap()[7100].getItemValue());
	}

	[Fact]
	public void ASpareGiftBoxWithNoRareStaffLeftDrawsAnotherTier()
	{
		UserProfile profile = StaffTests.Rig(); // every staff member of rarity 2 is found; three of rarity 3 are not
		profile.getUserSettingMap()[4601].setItemValue(1);
		int found = profile.getUserEmployeeMap().Values.Count(e => e.getEmployeeIsFound());
		GiftBoxOpenScript box = StaffRig.Page<GiftBoxOpenScript>();
		box.Setup();

		UnityEngine.Random.seed = 1; // a draw whose staff card rolls the rarity-2 tier
		box.Unlock();

		Assert.Equal(0, (double)profile.getUserSettingMap()[4601].getItemValue());
		Assert.True(profile.getUserEmployeeMap().Values.Count(e => e.getEmployeeIsFound()) > found);
	}
}
