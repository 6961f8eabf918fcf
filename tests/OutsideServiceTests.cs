/*
 * Drives the game's store, billing, ads, cloud save, settings and leaderboard pages on the
 * EventsScene scene, then checks the profile, the PlayerPrefs and the labels shown. Billing reuses
 * the purchase manager if one exists; Settings builds a new settings menu on each call. Each test
 * reads the values it checks before acting, so the asserts compare against the profile's starting
 * numbers. The tests that change PlayerPrefs or the environment set them back before ending, so
 * later tests start with English text.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using DataObject;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The outside services as the stand-ins answer them: the store never sells, no ad is ever ready, the player is
// signed out of the cloud, the leaderboards come from the stand-in server; and the settings kept in PlayerPrefs.
public class OutsideServiceTests
{
	/// <summary>
	/// Make keeps the object inactive until iap_An is set, so the manager wakes with its Android
	/// part already wired.
	/// </summary>
	static InAppPurchaseManager Billing()
	{
		InAppPurchaseManager billing = InAppPurchaseManager.GetInstance();
		if (billing == null)
		{
			billing = EventsScene.Make<InAppPurchaseManager>(b => b.iap_An = new GameObject("An").AddComponent<InAppPurchase_An>());
			// One frame lets the new manager start before any purchase call reaches it.
			EngineLoop.Frame(0.1f);
		}
		return billing;
	}

	/// <summary>
	/// The TextInputter gets five objects, each holding a Text, so indexes 0 to 4 of TextItems all
	/// resolve to a label.
	/// </summary>
	static SettingMenuScript Settings()
	{
		return EventsScene.Make<SettingMenuScript>(s =>
		{
			s.TI = new GameObject("TI").AddComponent<TextInputter>();
			s.TI.TextItems = EventsScene.Objects(5).Select(go => { go.AddComponent<Text>(); return go; }).ToArray();
			s.BonusGame_ITL = new GameObject("Bonus").AddComponent<ImageTextLinker2D>();
		});
	}

	[Fact]
	public void BuyingGemsOrCoinsAtTheStoreGrantsNothingWhileTheStoreAnswersUnpaid()
	{
		UserProfile profile = EventsScene.Start();
		Billing();
		StorePageManager store = EventsScene.Make<StorePageManager>(s =>
		{
			s.GemsButtons = EventsScene.Objects(6);
			s.CashButtons = EventsScene.Objects(6);
			s.coinLabel = TestGame.Object("Coins", typeof(Text)).AddComponent<AssemblyCSharp.SelfTextCountingLabel>();
			s.gemLabel = TestGame.Object("Gems", typeof(Text)).AddComponent<AssemblyCSharp.SelfTextCountingLabel>();
		});
		// Read before the purchases, so the asserts hold whatever gems, coins and count the new
		// profile starts with.
		double gems = profile.getUserDiamond(), coins = profile.getUserCoins();
		double bought = StaticHelper.getUserSettingMapItem(SettingID.PurchesCount).getItemValue();

		store.PurchaseGems(0);
		store.PurchaseMoney(12);
		// Six seconds of frames let any delayed answer from the store arrive before the checks.
		EngineLoop.Run(6f, 0.1f);

		Assert.Equal(gems, (double)profile.getUserDiamond());
		Assert.Equal(coins, (double)profile.getUserCoins());
		Assert.Equal(bought, (double)StaticHelper.getUserSettingMapItem(SettingID.PurchesCount).getItemValue());
		EventsScene.NoErrors();
	}

	[Fact]
	public void APaidGemPackGrantsItsGemsAndCountsThePurchase()
	{
		UserProfile profile = EventsScene.Start();
		double gems = profile.getUserDiamond();
		double bought = StaticHelper.getUserSettingMapItem(SettingID.PurchesCount).getItemValue();

		// What the store's consumed-purchase callback calls once a purchase is paid.
		Billing().PurchaseFinish(InAppPurchaseManager.gems_800);

		// With g gems before, the gems_800 pack leaves g + 130, and the purchase count grows by
		// the same 130.
		Assert.Equal(gems + 130, (double)profile.getUserDiamond());
		Assert.Equal(bought + 130, (double)StaticHelper.getUserSettingMapItem(SettingID.PurchesCount).getItemValue());
		EventsScene.NoErrors();
	}

	[Fact]
	public void ARewardedAdThatIsNeverReadyGrantsNothing()
	{
		UserProfile profile = EventsScene.Start();
		TestGame.Scene<AdsManager>();
		ProgressMissionManager board = TestGame.Scene<ProgressMissionManager>();
		EngineLoop.Frame(0.1f);
		double gems = profile.getUserDiamond();
		// The three setting items are read before the ad and again after; the values must match in
		// this order.
		double[] counted = new[] { 801, 1505, 1407 }.Select(k => (double)StaticHelper.getUserSettingMapItem(k).getItemValue()).ToArray();

		board.WatchAds();
		EngineLoop.Run(2f, 0.1f);

		Assert.Equal(gems, (double)profile.getUserDiamond());
		Assert.Equal(counted, new[] { 801, 1505, 1407 }.Select(k => (double)StaticHelper.getUserSettingMapItem(k).getItemValue()));
	}

	[Fact]
	public void CloudSaveAndLoadWhileSignedOutKeepTheProfileAndReportTheFailedLoad()
	{
		UserProfile profile = EventsScene.Start();
		EventsScene.Make<CloudSaveManager>(c => c.save_AN = new GameObject("An").AddComponent<CloudSave_An>());
		SettingMenuScript settings = Settings();
		EngineLoop.Frame(0.1f);
		double coins = profile.getUserCoins();

		settings.SaveToCloud();
		settings.LoadToCloud();
		// The 8.5 seconds let both cloud calls finish and show their pop-up messages before the
		// checks.
		EngineLoop.Run(8.5f, 0.1f);

		Assert.Same(profile, StaticHelper.GetUserProfile());
		Assert.Equal(coins, (double)profile.getUserCoins());
		Assert.False(EventsScene.Shown(100265));
		Assert.True(EventsScene.Shown(100267));
		EventsScene.NoErrors();
	}

	[Fact]
	public void SoundMusicAndLanguageChoicesAreSavedAsTheNextStartReadsThem()
	{
		EventsScene.Start();
		// Both switches start at 0. One press of Audio turns the key to 1 and haveSound to false;
		// a second press turns them back to 0 and true.
		PlayerPrefs.SetInt(SoundFXManager.SOUND_SWITCH_KEY, 0);
		PlayerPrefs.SetInt(SoundFXManager.MUSIC_SWITCH_KEY, 0);
		SettingMenuScript settings = Settings();

		settings.PressButton("Audio");
		settings.PressButton("Music");
		settings.PressLang("SPA");

		Assert.False(SoundFXManager.GetInstance().haveSound);
		Assert.Equal(1, PlayerPrefs.GetInt(SoundFXManager.SOUND_SWITCH_KEY));
		Assert.Equal(1, PlayerPrefs.GetInt(SoundFXManager.MUSIC_SWITCH_KEY));
		Assert.Equal("Spanish", GameText.CountryDetect());
		Assert.True(settings.QuitBox.gameObject.activeSelf);
		settings.PressButton("Audio");
		Assert.True(SoundFXManager.GetInstance().haveSound);
		Assert.Equal(0, PlayerPrefs.GetInt(SoundFXManager.SOUND_SWITCH_KEY));
		// Music and language are reset so later tests start with music key 0 and English text.
		PlayerPrefs.SetInt(SoundFXManager.MUSIC_SWITCH_KEY, 0);
		PlayerPrefs.SetString("DISPLAY_LANGUAGE", "English");
	}

	[Fact]
	public void ALanguageChosenInTheSettingsLoadsItsTableOnTheNextStartAndEveryTableHoldsTheEnglishIds()
	{
		EventsScene.Start();
		Settings().PressLang("CNS");
		// A second GameText reads the saved language as a fresh start would. The finally block
		// restores English even if initDatabase throws.
		GameText nextStart = new GameObject("GameText").AddComponent<GameText>();
		try
		{
			nextStart.initDatabase(null, () => { });
		}
		finally
		{
			PlayerPrefs.SetString("DISPLAY_LANGUAGE", "English");
		}

		Assert.Equal("招聘员工", nextStart.langMap[1000]);
		Assert.NotEqual(GameText.getInstance().langMap[1000], nextStart.langMap[1000]);
		// A row that holds '#' but does not start with it is an entry, and its id is the text
		// before the first '#'. For example, "1000#..." gives "1000". Every table must list the
		// English ids in the same order.
		Func<string, string[]> ids = table => Resources.Load<TextAsset>("TextAsset/" + table).text.Split('\n')
			.Where(row => row.Contains("#") && !row.StartsWith("#")).Select(row => row.Split('#')[0]).ToArray();
		foreach (string table in new[] { "TextDatabase", "TextDatabase_SC", "TextDatabase_SP", "TextDatabase_PG" })
			Assert.Equal(ids("TextDatabase_EN"), ids(table));
	}

	[Fact]
	public void TheLeaderboardListsTheScoresSubmittedToTheServerBestFirstWithThePlayersRank()
	{
		UserProfile profile = EventsScene.Start();
		// Port 0 lets the OS pick a free port. The listener stops before GameServer starts, so the
		// server can bind that port.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		GameServer server = new GameServer(port);
		server.Start();
		// GAME_SERVER points the leaderboard calls at the local server. The finally block clears
		// it.
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port);
		try
		{
			AssemblyCSharp.TopChartManager prefab = StaffRig.Ship<AssemblyCSharp.TopChartManager>("Melsatix/PopRankChange");
			prefab.controller.topChartManager = prefab;
			new GameObject("Container").transform.SetParent(prefab.transform, false);
			profile.setUserGameID(101);
			profile.setUserDisplayName("Ann");
			profile.getUserSettingMap()[1550].setItemValue(300);
			// Ann sends as game id 101 with 300 in setting 1550; Bob later sends as 202 with 500.
			PopUpBoxScript.CallPopRankChange(); // sends Ann's three scores
			AssemblyCSharp.TopChartManager board = UnityEngine.Object.FindObjectOfType<AssemblyCSharp.TopChartManager>();
			profile.setUserGameID(202);
			profile.setUserDisplayName("Bob");
			profile.getUserSettingMap()[1550].setItemValue(500);
			board.SendScore_BlackJack();
			// Polls the server's list until it holds two ';', one per stored score, or until ten
			// seconds pass. This way the page loads only after both scores are stored.
			using (var client = new System.Net.Http.HttpClient())
				for (DateTime end = DateTime.Now.AddSeconds(10); client.GetStringAsync("http://127.0.0.1:" + port + "/tower/blackjack_get.php").Result.Count(c => c == ';') < 2 && DateTime.Now < end; ) { }

			board.ChangePage(3);
			// Frames run until the rank label leaves "-" or ten seconds pass.
			for (DateTime end = DateTime.Now.AddSeconds(10); board.playerRank.text == "-" && DateTime.Now < end; ) EngineLoop.Frame(0.1f);

			string[] rows = board.controller.myScroller.transform.Find("Container").Cast<Transform>().Select(cell => cell.GetComponent<LeaderObject>().ITL)
				.Select(row => row.TextItems[1].GetComponent<Text>().text + " " + row.TextItems[2].GetComponent<Text>().text).ToArray();
			EventsScene.NoErrors();
			// Best first puts Bob's 500 above Ann's 300. Bob is the current player, so his rank is
			// 1.
			Assert.Equal(new[] { "Bob 500", "Ann 300" }, rows);
			Assert.Equal(MelsatixUtils.rankNumber(1), board.playerRank.text);

			board.ChangePage(3); // the tab of the page shown keeps its list
			Assert.True(board.transform.Find("Container").gameObject.activeSelf);
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_SERVER", null);
			server.Stop();
			PopUpBoxScript.KillPopRankChange();
		}
	}
}
