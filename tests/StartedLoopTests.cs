using System;
using System.Linq;
using AssemblyCSharp;
using DataObject;
using UnityEngine;
using Xunit;

// What the start sets going: the floor events' countdown, the drop boxes, the menu's reward boxes, the map houses' earning
// and the tower's one-second loop that turns the entrance's free-hire badge on.
public class StartedLoopTests : IDisposable
{
	readonly UserProfile profile;
	readonly ChanceBoxScripts chanceBox = ChanceBoxScripts.instance;
	readonly StandingQuestionManager visitor = StandingQuestionManager.instance;

	public StartedLoopTests()
	{
		profile = EventsScene.Start();
		profile.setUserOfficeLv(6); // below level 7 the start offers no package
	}

	/// <summary>
	/// The start's last step (GameStartUpManager.StartListeners, which its Awake schedules once the profile is ready) in a scene
	/// holding the singletons it calls, unwired (the secret box's and the visitor's counters new ones, removed after the test):
	/// it wakes the given listeners, not those that other tests' objects left waiting, and starts the scene's singletons.
	/// </summary>
	static void StartTheGame(params IReadyListener[] listeners)
	{
		if (EntranceScript.GetInstance() == null) TowerScene.Entrance();
		StaffRig.Single<TowerOpening>();
		StaffRig.Single<MainDoorTitle>();
		StaffRig.Single<SmallUIScript>();
		StaffRig.Single<BackViewScript>();
		TowerScene.Make<ChanceBoxScripts>();
		TowerScene.Make<StandingQuestionManager>();
		if (QuestionManager.GetInstance() == null) TowerScene.Make<QuestionManager>();
		if (RandomDropBoxScript.GetInstance() == null) TowerScene.Make<RandomDropBoxScript>();
		EngineLoop.Frame(0.1f);
		GameStartUpManager start = GameStartUpManager.GetInstance();
		start.startGameListener.Clear();
		foreach (IReadyListener listener in listeners) start.SubscribeStartGame(listener);
		start.StartListeners();
	}

	public void Dispose()
	{
		// What the start set going stops: no later test gets a secret box, a visitor, a floor event or a drop box by itself.
		UnityEngine.Object.Destroy(ChanceBoxScripts.instance.gameObject);
		UnityEngine.Object.Destroy(StandingQuestionManager.instance.gameObject);
		ChanceBoxScripts.instance = chanceBox;
		StandingQuestionManager.instance = visitor;
		QuestionManager questions = QuestionManager.GetInstance();
		questions.timeMin = questions.timeMax = 1e6f; // the next event far off, as the other tests keep it
		questions.TriggerStartCountDown();
		RandomDropBoxScript.GetInstance().CancelInvoke("MakeABox");
		StaffRig.Close(typeof(RewardBoxObject), typeof(GiftBoxOpenScript));
		EngineLoop.Frame(0.1f);
	}

	[Fact]
	public void TheStartArmsTheFloorEventsCountdownAndWhenItRunsOutAnEventTakesThePlayerToTheStaffedFloor()
	{
		profile.getUserShopRoomMap()[2].getUserShopRoomEmployeeMap().Add(1, profile.getUserEmployeeMap()[2]);
		TowerScene.Tower();
		TestGame.Scene<TopHintBar>();
		TowerScene.Make<QuestionManager>(); // the scene's: the next event 20 to 40 s away

		StartTheGame();
		EngineLoop.Run(41f, 1f);

		// The tower's black cover here has no renderer (a scene reference not wired): the event stops there, as the view
		// zooms onto the floor, before its pop-up.
		Assert.Contains(EventsScene.Errors, e => e.Contains("at TowerFloorScript.SetSingleFloorMode(") && e.Contains("at AssemblyCSharp.QuestionManager.Update("));
	}

	[Fact]
	public void TheStartSchedulesTheDropBoxesAndOneFallsOnAFloorAfterFourMinutes()
	{
		TowerFloorScript tower = TowerScene.Tower();
		ImageTextLinker2D[] boxes = Enumerable.Range(0, 6).Select(floor =>
		{
			ImageTextLinker2D box = tower.GetFloorObject(floor).RandomDropBox = TowerScene.Linker(1, 2, 1, 2);
			StaffRig.Add<SpriteAnimator2D>(box.ImageItem[0]);
			box.gameObject.SetActive(false);
			return box;
		}).ToArray();
		TowerScene.Make<RandomDropBoxScript>();

		StartTheGame();
		EngineLoop.Run(239f, 1f);
		Assert.Equal(0, boxes.Count(box => box.gameObject.activeSelf));
		EngineLoop.Run(2f, 1f);

		Assert.Equal(1, boxes.Count(box => box.gameObject.activeSelf));
	}

	[Fact]
	public void TheMenuBuildsItsRewardBoxesWhenTheStartWakesItSoItsTimeBoxOpens()
	{
		RewardBoxObject boxPrefab = StaffRig.Prefab<RewardBoxObject>();
		TheMenuScript menu = TowerScene.Make<TheMenuScript>(m => m.Reward_pf = boxPrefab.gameObject);
		StaffRig.Ship<GiftBoxOpenScript>("Melsatix/GiftBoxOpener");
		int openers = UnityEngine.Object.FindObjectsOfType<GiftBoxOpenScript>().Length;

		StartTheGame(menu);
		menu.OpenTimeBox();

		Assert.Equal(4, menu.RewardGroup.gameObject.GetComponentsInChildren<RewardBoxObject>(true).Length);
		Assert.Equal(openers + 1, UnityEngine.Object.FindObjectsOfType<GiftBoxOpenScript>().Length);
	}

	[Fact]
	public void AnOpenedMapHouseFillsItsMoneyPoolUpToItsCapacityAndItsMarkShowsTheCoins()
	{
		profile.getUserSettingMap()[7201].setItemValue(1); // the first land is bought
		BuildMarkScript mark = StaffRig.Page<BuildMarkScript>();
		EmptyLandManager lands = TowerScene.Make<EmptyLandManager>(m =>
		{
			m.lands = new[] { new GameObject("land") };
			mark.transform.SetParent(m.lands[0].transform, false);
			m.landCovers = new[] { new GameObject("cover") };
			m.landButtons = new[] { TowerScene.With<UnityEngine.UI.Button>() };
		});
		UserShopRoom house = new UserShopRoom();
		house.copyFrom(ShopRoomDatabase.getInstance().GetHotel(1)); // $20 an hour, up to 80
		house.setUserBuildStatus(0); // built and opened
		house.setUserShopRoomLevel(1);
		house.setUserShopRoomMoneyPool(75.999); // just under 95 % full: the mark shows the second largest pile of coins
		profile.getUserBuildingMap().Add(1, house);

		StartTheGame(lands);
		Assert.False(mark.CoinPack[5].gameObject.activeSelf);
		EngineLoop.Run(2f, 0.5f);
		Assert.Equal(75.999 + 2 * 20.0 / 3600, (double)house.getUserShopRoomMoneyPool(), 6);
		Assert.True(mark.CoinPack[5].gameObject.activeSelf); // the full pile
		house.setUserShopRoomMoneyPool(79.999); // nearly full
		EngineLoop.Run(2f, 0.5f);
		lands.CancelInvoke("earnMoney1s");

		Assert.Equal(80d, (double)house.getUserShopRoomMoneyPool());
	}

	[Fact]
	public void TheTowersOneSecondLoopTurnsTheEntrancesFreeHireBadgeOnOnceTheDeadlineHasPassed()
	{
		TowerFloorScript tower = TowerScene.Tower();
		profile.setUserHRStatus(0);
		profile.setUserHRFinishTime(StaticHelper.getTimeInJavaLong(DateTime.Now.AddSeconds(-1)));

		StartTheGame(tower);
		EntranceScript.GetInstance().HR_headhuntReady.SetActive(false); // the entrance counts down
		EngineLoop.Run(1f, 0.5f);
		foreach (string loop in new[] { "loopSelling5s", "loopBuffTime", "loopIn1Second", "MoveToEle" }) tower.CancelInvoke(loop);

		Assert.Equal(1, (int)profile.getUserHRStatus());
		Assert.True(EntranceScript.GetInstance().HR_headhuntReady.activeSelf);
	}
}
