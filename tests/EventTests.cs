using System.Linq;
using System.Text.RegularExpressions;
using AssemblyCSharp;
using DataObject;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The events: the business deal, the surprise question and their result pop-up; the map's visitor, gifts and secret box;
// the spare gift box, the drop box's curtain reward, the bonus box; the rank pop-up.
public class EventTests
{
	static string Label(TextInputter linker, int i) { return linker.TextItems[i].GetComponent<Text>().text; }

	/// <summary>The percentage a label shows (a bonus, or a penalty with its minus), as a factor.</summary>
	static float Percent(string shown) { return float.Parse(Regex.Match(shown, @"-?\d+(?=%)").Value) / 100f; }

	static SpeechTyper Typer(Transform parent, string text = "")
	{
		Text label = TowerScene.With<Text>(parent);
		label.text = text;
		SpeechTyper typer = label.gameObject.AddComponent<SpeechTyper>();
		typer.Target = label;
		return typer;
	}

	/// <summary>The intro banner the event pop-ups open with: its backing image and its title.</summary>
	static void Banner(RectTransform openText)
	{
		ImageTextLinker2D banner = openText.gameObject.AddComponent<ImageTextLinker2D>();
		banner.ImageItem = new[] { TowerScene.With<Image>(openText).gameObject };
		banner.RectItem = new[] { banner.ImageItem[0].GetComponent<RectTransform>(), TowerScene.With<Text>(openText).rectTransform };
	}

	/// <summary>The result pop-up of the floor events, as its prefab is wired.</summary>
	static void ShipResult()
	{
		EventsScene.Prefab<PopEventResultScript>("Melsatix/PopEventResult", r =>
		{
			r.gameObject.AddComponent<Canvas>();
			r.ITL = TowerScene.Linker(10, 5, 0, 0, r.transform);
			r.charRepeatWalking = TowerScene.With<CharRepeatWalking>(r.transform);
			r.charRepeatWalking.Body.sprite = new Sprite();
			r.resultText = Typer(r.transform);
			r.rewardText.AddComponent<Text>();
			r.topTitle.gameObject.AddComponent<Text>();
		});
	}

	internal static PopEventResultScript Result()
	{
		EngineLoop.Run(3.5f, 0.1f); // the loading bar runs, then the result shows
		return Object.FindObjectOfType<PopEventResultScript>();
	}

	/// <summary>A floor with a manager of these abilities (the business chance reads them), the tower and its zoom view.</summary>
	internal static TowerFloorScript StaffedTower(UserProfile profile, int floor, int ability)
	{
		UserEmployee manager = profile.getUserEmployeeMap()[2];
		manager.setEmployeeAbilitySpeed(ability);
		manager.setEmployeeAbilityProfitability(ability);
		profile.getUserShopRoomMap()[floor].getUserShopRoomEmployeeMap().Add(1, manager);
		if (QuestionManager.GetInstance() == null) // the next event is far off: no event starts by itself in the tests
			TowerScene.Make<QuestionManager>(q => q.timeMin = q.timeMax = 1e6f);
		TowerScene.ZoomView();
		return TowerScene.Tower();
	}

	/// <summary>The business deal offered on a floor (QuestionManager's call), open until its buttons show.</summary>
	internal static PopBusinessEvent OpenDeal(int floor)
	{
		ShipResult();
		EventsScene.Prefab<PopBusinessEvent>("Melsatix/PopBusinessEvent", b =>
		{
			b.gameObject.AddComponent<Canvas>();
			b.ITL = TowerScene.Linker(15, 6, 3, 0, b.transform);
			Banner(b.OpenText);
			b.speech = Typer(b.transform, "Boss, a deal!");
			b.mainBonusText = Typer(b.transform);
		});
		PopUpBoxScript.CallPopBusinessEvent(floor, 0);
		EngineLoop.Run(6f, 0.1f);
		return Object.FindObjectOfType<PopBusinessEvent>();
	}

	[Fact]
	public void ADealShownAtAFullChanceChargesItsCostSucceedsAndBuffsTheFloor()
	{
		UserProfile profile = EventsScene.Start();
		TowerFloorScript tower = StaffedTower(profile, 1, 150); // room 1 weighs speed and profitability: 50% x 2
		PopBusinessEvent deal = OpenDeal(1);
		Assert.Equal("100%", Label(deal.ITL, 8));
		double coins = profile.getUserCoins(), cost = double.Parse(Label(deal.ITL, 9).TrimStart('$'));
		// A price deal raises the floor's prices by its bonus, a friend-point deal its friend points (+100%), for 300 s;
		// the sell-out deal's effect (TriggerAllStockCompleteImmediate) is empty.
		Vector3 buff = deal.profitBonus.activeSelf ? new Vector3(4, 300, Percent(Label(deal.ITL, 4)))
			: deal.friendPitsBonus.activeSelf ? new Vector3(7, 300, 1) : tower.GetFloorBuff(0);

		deal.Confirm();
		PopEventResultScript result = Result();
		result.DoNothing();

		Assert.Equal(coins - cost, (double)profile.getUserCoins());
		Assert.Contains(GameText.getInstance().langMap[100085], Label(result.ITL, 2));
		Assert.Equal(buff, tower.GetFloorBuff(0));
		EngineLoop.Run(2f, 0.1f); // the result closes
		EventsScene.NoErrors();
	}

	[Fact]
	public void ADealOnAFloorWithNoManagerStillShowsItsChance()
	{
		UserProfile profile = EventsScene.Start();
		StaffedTower(profile, 1, 50);
		profile.getUserShopRoomMap()[1].getUserShopRoomEmployeeMap().Remove(1); // dataInput then picks a stand-in employee
		PopBusinessEvent deal = OpenDeal(1);

		EventsScene.NoErrors();
		Assert.Equal(0f, deal.ChanceBox.anchoredPosition3D.x); // the chance box slid in
		deal.Cancel();
		EngineLoop.Run(2f, 0.1f); // the deal closes
	}

	[Fact]
	public void ADealThatFailsKeepsItsCostAndPaysNothing()
	{
		UserProfile profile = EventsScene.Start();
		TowerFloorScript tower = StaffedTower(profile, 1, 0);
		PopBusinessEvent deal = OpenDeal(1);
		Assert.Equal("40%", Label(deal.ITL, 8)); // the lowest chance shown
		double coins = profile.getUserCoins(), cost = double.Parse(Label(deal.ITL, 9).TrimStart('$'));
		Vector3 buff = tower.GetFloorBuff(0);

		UnityEngine.Random.seed = 0; // the deal's roll of 1-100 is then 73
		deal.Confirm();
		PopEventResultScript result = Result();
		result.DoNothing(); // "Give up"

		Assert.Equal(coins - cost, (double)profile.getUserCoins());
		Assert.Contains(GameText.getInstance().langMap[100086], Label(result.ITL, 2));
		Assert.Equal(buff, tower.GetFloorBuff(0));
		EngineLoop.Run(2f, 0.1f); // the result closes
		EventsScene.NoErrors();
	}

	/// <summary>
	/// The surprise question asked on a floor (QuestionManager's call), open until its answers are typed; the question is
	/// the one drawn with the same seed.
	/// </summary>
	internal static PopSecretEventScript AskQuestion(int floor, out GameQuestion asked)
	{
		ShipResult();
		EventsScene.Prefab<PopSecretEventScript>("Melsatix/PopSecretEvent", q =>
		{
			q.gameObject.AddComponent<Canvas>();
			q.ITL = TowerScene.Linker(11, 3, 0, 0, q.transform);
			q.iconChooser = TowerScene.With<SpriteChooser>(q.transform);
			Banner(q.OpenText);
			q.CharSpeech = Typer(q.transform);
			q.Choice = Enumerable.Range(0, 3).Select(i => TowerScene.With<RectTransform>(q.transform)).ToArray();
			q.Choice_ST = new[] { 4, 6, 8 }.Select(i => Typer(q.ITL.TextItems[i].transform)).ToArray();
		});
		TestGame.Scene<TopHintBar>();
		if (ResourceManager.GetInstance() == null) // the loading scene's manager, gone with its scene, still loads the pop-up
			Object.Destroy(TowerScene.Make<ResourceManager>().gameObject);
		UnityEngine.Random.seed = 1;
		asked = QuestionDatabase.getInstance().GetRandomQuestion(1);
		UnityEngine.Random.seed = 1;
		PopUpBoxScript.CallPopSecretEvent(floor, 0);
		EngineLoop.Run(7f, 0.1f);
		return Object.FindObjectOfType<PopSecretEventScript>();
	}

	/// <summary>The choice (1 to 3) showing the question's right answer.</summary>
	internal static int RightChoice(PopSecretEventScript question, GameQuestion asked)
	{
		string answer = GameText.getInstance().langMap[asked.getQuestionTextId() * 10 + asked.getAnswerId()];
		int choice = System.Array.FindIndex(new[] { 4, 6, 8 }, i => Label(question.ITL, i) == answer) + 1;
		Assert.InRange(choice, 1, 3);
		return choice;
	}

	[Fact]
	public void ARightAnswerPaysFiveFriendPointsAndItsBonusBuffsTheFloor()
	{
		UserProfile profile = EventsScene.Start();
		TowerFloorScript tower = StaffedTower(profile, 1, 50); // room 1 asks the questions of category 1, the only one held
		SoundFXManager.GetInstance().haveSound = false; // sound effects turned off: no countdown plays
		PopSecretEventScript question = AskQuestion(1, out GameQuestion asked);
		Assert.False(SoundFXManager.GetInstance().loopSoundSource.isPlaying);
		SoundFXManager.GetInstance().haveSound = true;
		double points = profile.getUserFriendPts();

		question.PickChoice(RightChoice(question, asked));
		PopEventResultScript result = Result();
		// A bonus on prices by the shown percentage, or +100% friend points, for 300 s.
		Vector3 buff = result.moneyReward.activeSelf ? new Vector3(4, 300, Percent(Label(result.ITL, 4))) : new Vector3(7, 300, 1);
		result.DoNothing();

		Assert.Equal(points + 5, (double)profile.getUserFriendPts());
		Assert.Contains(GameText.getInstance().langMap[7009], Label(result.ITL, 2));
		Assert.Equal(buff, tower.GetFloorBuff(0));
		Assert.True(EventsScene.Shown(7006));
		EngineLoop.Run(2f, 0.1f);
		EventsScene.NoErrors();
	}

	[Fact]
	public void DoublingARightAnswersBonusCostsAGemAndDoublesItsFloorBuff()
	{
		UserProfile profile = EventsScene.Start();
		TowerFloorScript tower = StaffedTower(profile, 1, 50);
		PopSecretEventScript question = AskQuestion(1, out GameQuestion asked);
		question.PickChoice(RightChoice(question, asked));
		PopEventResultScript result = Result();
		Vector3 buff = result.moneyReward.activeSelf ? new Vector3(4, 300, 2 * Percent(Label(result.ITL, 4))) : new Vector3(7, 300, 2);
		double gems = profile.getUserDiamond();

		result.UseGem(); // "Double it"

		Assert.Equal(gems - 1, (double)profile.getUserDiamond());
		Assert.Equal(buff, tower.GetFloorBuff(0));
		EngineLoop.Run(2f, 0.1f);
		EventsScene.NoErrors();
	}

	[Fact]
	public void AWrongAnswerStillPaysFiveFriendPointsAndGivingUpSetsItsPenaltyOnTheFloor()
	{
		UserProfile profile = EventsScene.Start();
		TowerFloorScript tower = StaffedTower(profile, 1, 50);
		PopSecretEventScript question = AskQuestion(1, out GameQuestion asked);
		double points = profile.getUserFriendPts();

		question.PickChoice(RightChoice(question, asked) % 3 + 1);
		PopEventResultScript result = Result();
		// The bonus shown becomes a loss: prices, or friend points (-100%), for 300 s.
		Vector3 buff = result.moneyReward.activeSelf ? new Vector3(4, 300, Percent(Label(result.ITL, 4))) : new Vector3(7, 300, -1);
		result.DoNothing(); // "Give up"

		Assert.Equal(points + 5, (double)profile.getUserFriendPts());
		Assert.Contains(GameText.getInstance().langMap[7007], Label(result.ITL, 2));
		Assert.True(buff.z < 0);
		Assert.Equal(buff, tower.GetFloorBuff(0));
		Assert.True(EventsScene.Shown(7011));
		EngineLoop.Run(2f, 0.1f);
		EventsScene.NoErrors();
	}

	[Fact]
	public void AQuestionLeftUnansweredForAMinuteCountsWrongAndPaysNothing()
	{
		UserProfile profile = EventsScene.Start();
		StaffedTower(profile, 1, 50);
		AskQuestion(1, out _);
		double points = profile.getUserFriendPts();

		EngineLoop.Run(66f, 0.1f); // the last answers are typed, then the countdown runs: 60 s shown, then 0 s
		PopEventResultScript result = Object.FindObjectOfType<PopEventResultScript>(); // shown at once, with no loading bar

		Assert.Null(Object.FindObjectOfType<PopSecretEventScript>());
		Assert.Equal(points, (double)profile.getUserFriendPts());
		Assert.Contains(GameText.getInstance().langMap[7007], Label(result.ITL, 2));
		result.Exit();
		EngineLoop.Run(2f, 0.1f);
		EventsScene.NoErrors();
	}

	/// <summary>The map's event icon (MapRandomItemManager) with the one map gift it drops, the tower (no tutorial) and the HUD.</summary>
	static MapRandomItemManager MapEvents()
	{
		TowerScene.Tower();
		TestGame.Scene<SmallUIScript>();
		if (MapRandomItemManager.GetInstance() != null) return MapRandomItemManager.GetInstance();
		MapRandomItem gift = TowerScene.Make<MapRandomItem>();
		return TowerScene.Make<MapRandomItemManager>(m => m.randomItem = new[] { gift });
	}

	static ImageTextLinker2D Pictured(ImageTextLinker2D linker)
	{
		foreach (GameObject image in linker.ImageItem) image.GetComponent<Image>().sprite = new Sprite();
		return linker;
	}

	static int Tools(UserProfile profile) { return Enumerable.Range(1000, 12).Sum(t => (int)(double)profile.getUserSettingMap()[t].getItemValue()); }

	[Fact]
	public void AMapGiftTappedPaysFriendPointsOrCoinsOnceItsRingFills()
	{
		UserProfile profile = EventsScene.Start();
		MapRandomItemManager map = MapEvents();
		map.ActivateImmediate(); // what the manager does once a gift has been away 120 s
		double points = profile.getUserFriendPts(), coins = profile.getUserCoins();

		map.randomItem[0].ClickOnDo();
		EngineLoop.Run(5.2f, 0.1f);

		double level = profile.getUserOfficeLv();
		if (profile.getUserFriendPts() > points) Assert.InRange((double)profile.getUserFriendPts() - points, 5, 11);
		else Assert.InRange((double)profile.getUserCoins() - coins, 4 * level, 10 * level - 1);
		Assert.False(map.randomItem[0].movable.activeSelf);
		EventsScene.NoErrors();
	}

	/// <summary>The map's standing visitor, the manager that brings him and the supplies pop-up he opens, as the scene wires them.</summary>
	internal static QustionCharScript Visitor()
	{
		MapEvents();
		EventsScene.Prefab<MoiveGetToolScript>("Melsatix/MoiveGetTools", m =>
		{
			m.gameObject.AddComponent<Canvas>();
			m.ITL = Pictured(TowerScene.Linker(4, 3, 0, 0, m.transform));
			m.storyLabel = Typer(m.transform);
		});
		if (StandingQuestionManager.GetInstance() == null) TowerScene.Make<StandingQuestionManager>();
		return QustionCharScript.GetInstance() ?? TowerScene.Make<QustionCharScript>(v =>
		{
			v.standPoint = Enumerable.Range(0, 5).Select(i => TowerScene.With<RectTransform>(v.transform)).ToArray();
			v.QuestGuy = TowerScene.Linker(0, 1, 0, 0, v.transform);
			v.QuestGuy.ImageItem[0].AddComponent<SpriteChooser>().item = Enumerable.Repeat(new Sprite(), 5).ToArray();
		});
	}

	[Fact]
	public void AStandingVisitorsSuppliesBoughtWithGemsCostFiveAndAddOneConstructionTool()
	{
		UserProfile profile = EventsScene.Start();
		QustionCharScript visitor = Visitor();
		StandingQuestionManager standing = StandingQuestionManager.GetInstance();
		double gems = profile.getUserDiamond();
		int tools = Tools(profile);

		standing.ShowTheGuy(); // its 240 s are up
		visitor.Press();
		MoiveGetToolScript supplies = Object.FindObjectOfType<MoiveGetToolScript>();
		supplies.PressGem();

		Assert.Equal(gems - 5, (double)profile.getUserDiamond());
		Assert.Equal(tools + 1, Tools(profile));
		Assert.False(visitor.QuestGuy.gameObject.activeSelf);
		supplies.PressExit();
		EngineLoop.Run(0.5f, 0.1f); // the pop-up closes; the next visitor comes in 240 s
		EventsScene.NoErrors();
	}

	/// <summary>
	/// The map's secret box tapped (ChanceBoxScripts, once its 300 s are up) with the scene's box pop-up, whose four cards
	/// are (lucky id 1 to 4) coins won, friend points won, coins lost, friend points lost; box 0 opened.
	/// </summary>
	static int OpenSecretBox()
	{
		MapEvents();
		EventOpenBoxScript box = EventOpenBoxScript.GetInstance() ?? TowerScene.Make<EventOpenBoxScript>(b =>
		{
			b.cardPool = Enumerable.Range(1, 4).Select(id =>
			{
				LuckyBoxResult card = TowerScene.With<LuckyBoxResult>(b.transform);
				card.luckyId = id;
				return card.gameObject;
			}).ToArray();
			b.coreBox = Enumerable.Range(0, 3).Select(i => TowerScene.With<Image>(b.transform)).ToArray();
			b.clickBoxArrow = Enumerable.Range(0, 3).Select(i => TowerScene.With<Image>(b.transform)).ToArray();
			b.titleText = Typer(b.transform);
		});
		ChanceBoxScripts chance = ChanceBoxScripts.GetInstance() ?? TowerScene.Make<ChanceBoxScripts>();
		chance.ShowBox();
		chance.OnClickBox();
		EngineLoop.Run(0.8f, 0.1f); // the panel slides in and deals
		box.OnClickItemBox(0);
		EngineLoop.Run(1.2f, 0.1f); // the card rises and the choices show
		return box.cardPool.Single(c => c.transform.localScale.x > 1.5f).GetComponent<LuckyBoxResult>().luckyId;
	}

	[Fact]
	public void TheSecretBoxPaysOrTakesByTheCardOpened()
	{
		UserProfile profile = EventsScene.Start();
		int card = OpenSecretBox();
		double level = profile.getUserOfficeLv(), coins = profile.getUserCoins(), points = profile.getUserFriendPts();

		EventOpenBoxScript.GetInstance().AcceptIt();

		double[] change = { 28 * level, 20, -0.2 * coins, -10 * level }; // coins, friend points, coins, friend points
		Assert.Equal(card % 2 == 1 ? coins + change[card - 1] : coins, (double)profile.getUserCoins(), 6);
		Assert.Equal(card % 2 == 0 ? points + change[card - 1] : points, (double)profile.getUserFriendPts(), 6);
		EngineLoop.Run(1.2f, 0.1f); // the box closes; the next comes in 300 s
		EventsScene.NoErrors();
	}

	[Fact]
	public void RetryingTheSecretBoxForFiveGemsPaysAGainTwoAndAHalfTimesOrDealsALossAgain()
	{
		UserProfile profile = EventsScene.Start();
		int card = OpenSecretBox();
		EventOpenBoxScript box = EventOpenBoxScript.GetInstance();
		double level = profile.getUserOfficeLv(), gems = profile.getUserDiamond(), coins = profile.getUserCoins(), points = profile.getUserFriendPts();

		box.RetryByDiamond();

		Assert.Equal(gems - 5, (double)profile.getUserDiamond());
		Assert.Equal(card == 1 ? coins + 2.5 * 28 * level : coins, (double)profile.getUserCoins());
		Assert.Equal(card == 2 ? points + 2.5 * 20 : points, (double)profile.getUserFriendPts());
		Assert.Equal(card > 2, box.clickBoxArrow[0].gameObject.activeSelf); // a loss: the boxes wait for another pick
		if (card > 2) box.ForceRemove();
		EngineLoop.Run(1.2f, 0.1f);
		EventsScene.NoErrors();
	}

	/// <summary>The spare gift box the map's gift shop opens (EntranceScript.ClickGiftBox), as its prefab is wired.</summary>
	static GiftBoxOpenScript OpenGiftBox()
	{
		EventsScene.Prefab<GiftBoxOpenScript>("Melsatix/GiftBoxPop", g =>
		{
			g.gameObject.AddComponent<Canvas>();
			g.ITL = TowerScene.Linker(3, 0, 0, 5, g.transform);
			g.TI = TowerScene.Linker(10, 0, 0, 0, g.transform);
			g.GiftBox_Mat = Enumerable.Range(0, 5).Select(i => new Material()).ToArray();
			g.screenAutoScaler = TowerScene.With<ScreenAutoScaler>(g.transform);
		});
		PopUpBoxScript.CallGiftBoxPop();
		return Object.FindObjectOfType<GiftBoxOpenScript>();
	}

	[Fact]
	public void ASpareGiftBoxPaidWithGemsDrawsFiveCardsAndFindsTheStaffDrawn()
	{
		UserProfile profile = EventsScene.Start();
		TowerScene.Tower();
		GiftBoxOpenScript box = OpenGiftBox();
		double gems = profile.getUserDiamond(), money = profile.getUserCoins() + profile.getUserFriendPts();
		int tools = Tools(profile), items = profile.getUserEmployeeItemMap().Count;
		UserEmployee[] unfound = profile.getUserEmployeeMap().Values.Where(e => !e.getEmployeeIsFound()).ToArray();

		UnityEngine.Random.seed = 6; // a draw holding two staff cards (rarity 3: none of rarity 2 is left to find)
		box.Unlock(); // no free box left: 20 gems

		UserEmployee[] found = unfound.Where(e => e.getEmployeeIsFound()).ToArray();
		Assert.Equal(gems - 20, (double)profile.getUserDiamond());
		Assert.True(profile.getUserCoins() + profile.getUserFriendPts() > money); // a card of coins or friend points
		Assert.Equal(tools + 1, Tools(profile)); // a construction tool
		Assert.NotEmpty(found); // three cards of rare gear or staff
		Assert.All(found, e => Assert.Equal(1, (int)e.getEmployeeLevel()));
		Assert.Equal(items + 3 - found.Length, profile.getUserEmployeeItemMap().Count);
		box.Exit();
		EngineLoop.Run(1f, 0.1f); // the box closes before its cards fly
		EventsScene.NoErrors();
	}

	[Fact]
	public void TheCurtainRewardIsGrantedOnceThoughBothItsButtonsAreTapped()
	{
		UserProfile profile = EventsScene.Start();
		StaffRig.Add<SpriteChooser>(StaffRig.Ship<SpecialFirmCenterScript>("Melsatix/SpecialFirmCenter").flyExp_pf); // its flying icons
		double points = profile.getUserFriendPts();

		UnityEngine.Random.seed = 1; // the gift drawn is 30 friend points
		PopUpBoxScript.CallSpecialFirmCenter(); // the floor's drop box held the curtain reward
		EngineLoop.Run(2f, 0.1f); // the pop-up slides in and its curtains open
		SpecialFirmCenterScript curtain = Object.FindObjectOfType<SpecialFirmCenterScript>();
		curtain.PressGem();
		curtain.PressMoive(); // before the curtains close
		EngineLoop.Run(3f, 0.1f);

		Assert.Equal(points + 30, (double)profile.getUserFriendPts());
		Assert.Null(Object.FindObjectOfType<SpecialFirmCenterScript>());
		EventsScene.NoErrors();
	}

	[Fact]
	public void ABonusBoxHeldUntilItOpensPaysItsCoinsOnceWhenLetGo()
	{
		UserProfile profile = EventsScene.Start();
		StaffRig.Ship<SelfMakeSpriteAnim>("Melranor/OpenBoxAnim").sc.item = new[] { new Sprite(), new Sprite() }; // two frames
		double coins = profile.getUserCoins();

		UnityEngine.Random.seed = 0; // the box holds coins
		TestGame.Scene<BonusBox>().GetBounsBox();
		SelfMakeSpriteAnim box = Object.FindObjectOfType<SelfMakeSpriteAnim>();
		box.OnTouchTP();
		EngineLoop.Run(0.5f, 0.1f); // held through its frames: the box opens and pays
		Assert.Equal(coins + 10, (double)profile.getUserCoins());
		box.OnReleaseTP();
		EngineLoop.Run(0.5f, 0.1f); // the box hides

		Assert.Equal(coins + 10, (double)profile.getUserCoins());
		EventsScene.NoErrors();
	}

	[Fact]
	public void ShowingTheRankPopUpLeavesTheProfilesRankNamesAndStaffPositionsAsTheyWere()
	{
		UserProfile profile = EventsScene.Start();
		profile.setUserLeaderboardHighestRank(50);
		profile.setUserDisplayName("Ann");
		profile.setUserTowerName("AnnTower");
		profile.getUserEmployeeMap()[2].setEmployeePositionID(1); // the intern, whose face the pop-up shows
		int position = (int)profile.getUserEmployeeMap()[4].getEmployeePositionID();

		StaffRig.Page<PopRankChange>();
		EngineLoop.Frame(0.1f); // it starts: its opening shows the profile
		StaffRig.Close();

		Assert.Equal(50, (int)profile.getUserLeaderboardHighestRank());
		Assert.Equal("Ann", profile.getUserDisplayName());
		Assert.Equal("AnnTower", profile.getUserTowerName());
		Assert.Equal(position, (int)profile.getUserEmployeeMap()[4].getEmployeePositionID());
		EventsScene.NoErrors();
	}
}
