using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using DataObject;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs whose result must agree with what their own code shows: a hire's gem price, a trip's budget, a decoration's
// price, a cancelled gem trade, the standing visitor's return, the vote requests' box, the 20th floor's tutorial and the
// new-floor analytics event.
public class WrongResultTests : System.IDisposable
{
	public void Dispose()
	{
		StaffRig.Close(typeof(SwapStaffPageManager));
		EngineLoop.Run(3f, 1f); // what the pages left queued runs out here, not in a later test
	}

	[Fact]
	public void HiringWithGemsTakesThePriceShown()
	{
		UserProfile profile = StaffTests.Rig();
		HirePageScript page = StaffTests.HirePage();
		UserEmployee candidate = profile.getUserEmployeeMap()[21];
		candidate.setEmployeeLevel(0);
		profile.getUserHRMap()[1] = candidate;
		page.Setup(candidate, 0); // its slot on the hire floor tapped
		int shown = int.Parse(page.ITL.TextItems[6].GetComponent<Text>().text);
		double gems = profile.getUserDiamond();

		page.BuyWithGem();

		Assert.Equal(1, (int)candidate.getEmployeeLevel());
		Assert.Equal(gems - shown, (double)profile.getUserDiamond());
	}

	[Fact]
	public void ATripTakesItsBudgetWhenItStarts()
	{
		UserProfile profile = StaffTests.Rig();
		TrippingPageObject page = StaffTests.TripPage();
		page.AssignEmployee();
		StaffTests.PickOnSwapPage(profile.getUserEmployeeMap()[12]);
		page.ChooseBudget(0);
		double coins = profile.getUserCoins();

		page.GoTrip();

		Assert.Equal(coins - 1000, (double)profile.getUserCoins());
	}

	/// <summary>
	/// The entrance's decorations (sprites on the map, one of OtherItem for each decoration, all where the tower's camera
	/// looks, above the floors) and the decoration shop, opened from the menu, its rows loaded.
	/// </summary>
	static UnlockDecorationObject[] DecorationShop()
	{
		StaffRig.Page<EntranceScript>(e =>
		{
			e.OtherItem = EventsScene.Objects(BuildingDatabase.getInstance().GetDecoMap().Count);
			foreach (GameObject[] set in new[] { e.Tree, e.Chair, e.BeachUmbrella, e.BeachPad, e.OtherItem, e.FrontDoorSign })
				foreach (GameObject deco in set)
				{
					deco.AddComponent<SpriteRenderer>();
					deco.transform.position = AutoMapMover.GetInstance().transform.position;
				}
		});
		StaffRig.Ship<UnlockDecorationManager>("Melranor/UnlockDecorationManager");
		TestGame.Scene<UniversialLoadingScript>();
		TestGame.Scene<TopHintBar>();
		BigUIScript.GetInstance().UiCenter("DecorateList");
		EngineLoop.Run(0.5f, 0.01f); // its 29 rows load, one a frame
		return Object.FindObjectsOfType<UnlockDecorationObject>();
	}

	[Fact]
	public void BuyingADecorationTakesItsPrice()
	{
		UserProfile profile = StaffTests.Rig();
		UnlockDecorationObject row = DecorationShop().First(r => r.CostText.text == "50");
		double coins = profile.getUserCoins();

		row.PressIcon();
		UnlockDecorationManager.GetInstance().BuyDeco();

		Assert.Equal(coins - 50, (double)profile.getUserCoins());
		Assert.Single(profile.getUserDecorationMap());
		BigUIScript.GetInstance().UiCenter("None");
	}

	/// <summary>The store page over the tower, with its trade buttons, its counters and the confirm box it opens.</summary>
	static StorePageManager Store()
	{
		TowerScene.Tower();
		StaffRig.Ship<ConfirmBoxScript>("Melsatix/ConfirmBox");
		return EventsScene.Make<StorePageManager>(s =>
		{
			s.GemsButtons = EventsScene.Objects(6);
			s.CashButtons = EventsScene.Objects(6);
			s.coinLabel = TestGame.Object("Coins", typeof(Text)).AddComponent<SelfTextCountingLabel>();
			s.gemLabel = TestGame.Object("Gems", typeof(Text)).AddComponent<SelfTextCountingLabel>();
		});
	}

	[Fact]
	public void ACancelledGemsToCoinsTradeCostsNothingAndAConfirmedOnePays()
	{
		UserProfile profile = EventsScene.Start();
		StorePageManager store = Store();
		double gems = profile.getUserDiamond(), coins = profile.getUserCoins();

		store.GemsToMoney(0);
		Object.FindObjectOfType<ConfirmBoxScript>().Cancel();
		EngineLoop.Run(0.4f, 0.1f); // the box closes

		Assert.Equal(gems, (double)profile.getUserDiamond());
		Assert.Equal(coins, (double)profile.getUserCoins());
		store.GemsToMoney(0);
		Object.FindObjectOfType<ConfirmBoxScript>().Confirm();
		EngineLoop.Run(3f, 0.1f); // the coins fly to the counter
		Assert.Equal(gems - 50, (double)profile.getUserDiamond());
		Assert.Equal(coins + 10000, (double)profile.getUserCoins());
		EventsScene.NoErrors();
	}

	[Fact]
	public void ASecondConfirmTapDuringTheFadeOutTakesNoMoreGems()
	{
		UserProfile profile = EventsScene.Start();
		StorePageManager store = Store();
		double gems = profile.getUserDiamond(), coins = profile.getUserCoins();

		store.GemsToMoney(0);
		ConfirmBoxScript box = Object.FindObjectOfType<ConfirmBoxScript>();
		box.Confirm();
		EngineLoop.Run(0.1f, 0.1f); // the box is still fading out, and still takes taps
		box.Confirm();
		EngineLoop.Run(3f, 0.1f);

		Assert.Equal(gems - 50, (double)profile.getUserDiamond());
		Assert.Equal(coins + 10000, (double)profile.getUserCoins());
		EventsScene.NoErrors();
	}

	[Fact]
	public void TheStandingVisitorComesAgainOnceHisCounterRunsOut()
	{
		EventsScene.Start();
		QustionCharScript visitor = EventTests.Visitor();
		StandingQuestionManager.GetInstance().ShowTheGuy(); // his 240 s are up
		visitor.Press();
		Object.FindObjectOfType<MoiveGetToolScript>().PressExit();

		EngineLoop.Run(241f, 1f);

		Assert.True(visitor.QuestGuy.gameObject.activeSelf);
		EventsScene.NoErrors();
	}

	/// <summary>Friend requests that arrived, as FBbookManager hands them to the vote-request box.</summary>
	static List<FB_AppRequest> Requests(params string[] from)
	{
		return from.Select(name => new FB_AppRequest { FromId = name, FromName = name }).ToList();
	}

	[Fact]
	public void TheVoteRequestBoxClosesOnceEachRequestIsAnsweredAndShowsLaterOnes()
	{
		EventsScene.Start();
		EventsScene.Prefab<PopVoteRequestBoxScript>("Melsatix/PopVoteRequestBox", box =>
		{
			box.gameObject.AddComponent<Canvas>();
			box.Page_pf = EventsScene.Labelled(new GameObject("Page"));
			box.Empty_pf = new GameObject("Empty");
			box.empty_parent = box.transform;
		});
		PopUpBoxScript.CallPopVoteRequestBox(Requests("Ann", "Bob"));
		PopVoteRequestBoxScript shown = Object.FindObjectOfType<PopVoteRequestBoxScript>();

		shown.Cancel();
		EngineLoop.Run(0.7f, 0.1f); // the first page flies out
		shown.Cancel();
		EngineLoop.Run(0.7f, 0.1f);

		Assert.Null(Object.FindObjectOfType<PopVoteRequestBoxScript>());
		PopUpBoxScript.CallPopVoteRequestBox(Requests("Cat"));
		Assert.NotNull(Object.FindObjectOfType<PopVoteRequestBoxScript>());
		PopUpBoxScript.KillPopVoteRequestBox();
		EventsScene.NoErrors();
	}

	[Fact]
	public void TheTwentiethFloorOpensTheTripTutorialOnItsOwnFlag()
	{
		UserProfile profile = StaffTests.Rig();
		StaffRig.Single<TheMenuScript>();
		StaffRig.Single<FacilityOpenScript>();
		StaffRig.Single<TopHintBar>();
		StaticHelper.setUserSettingMapItem(4817, 0); // the earlier floors' tutorials are seen (the skipped intro sets them), not this one
		StaffRig.Ship<LevelUpUnlockBoxScriptII>("Melsatix/LevelUpUnlockBox3");
		StaffRig.Ship<LateTutorScript>("Melsatix/LateTutor");
		// The 20th floor's room is built. The box's pictures of the room's goods (Melsatix/Image/ShopItem/*) are art that
		// is not shipped: its Setup stops at them, the floor number taken, and it does not slide in.
		System.Exception unshipped = Record.Exception(() => PopUpBoxScript.CallLevelUpUnlockBoxII(20, profile.getUserShopRoomMap()[20]));
		Assert.Contains("datainput", unshipped.StackTrace);

		Object.FindObjectOfType<LevelUpUnlockBoxScriptII>().Confirm();
		EngineLoop.Run(0.6f, 0.1f); // the box slides out, then the tutorial opens

		Assert.Equal(1, (double)profile.getUserSettingMap()[4817].getItemValue());
		Assert.NotNull(LateTutorScript.GetInstance());
		Assert.Equal(14, TowerFloorScript.GetInstance().GetTutorNum());
		Object.Destroy(LateTutorScript.GetInstance().gameObject); // as its last step does
		TowerFloorScript.GetInstance().SetTutorNum(-999);
	}

	[Fact]
	public void TheNewFloorEventSendsTheTowersNewLevel()
	{
		UserProfile profile = StaffTests.Rig();
		List<string> sent = new List<string>();
		System.Action<LogType, string> log = (type, text) => { if (text.StartsWith("Analytics: New_Floor")) sent.Add(text); };
		Debug.LogWritten += log;
		profile.getUserSettingMap()[1601].setItemValue(System.DateTime.Now.ToOADate()); // the floor being built is due
		profile.getUserSettingMap()[1602].setItemValue(0);
		ConstructionController site = StaffRig.Page<ConstructionController>();

		site.Setup(0); // the construction floor's building is set up and polls its timer
		EngineLoop.Run(1.5f, 0.1f);
		Debug.LogWritten -= log;

		Assert.Equal(46, (int)profile.getUserOfficeLv());
		Assert.Equal(new[] { "Analytics: New_Floor Floor_Lv.=46" }, sent);
	}
}
