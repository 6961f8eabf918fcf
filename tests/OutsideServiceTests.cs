using System.Linq;
using DataObject;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The outside services as the stand-ins answer them: the store never sells, no ad is ever ready, the player is
// signed out of the cloud; and the settings kept in PlayerPrefs.
public class OutsideServiceTests
{
	static InAppPurchaseManager Billing()
	{
		InAppPurchaseManager billing = InAppPurchaseManager.GetInstance();
		if (billing == null)
		{
			billing = EventsScene.Make<InAppPurchaseManager>(b => b.iap_An = new GameObject("An").AddComponent<InAppPurchase_An>());
			EngineLoop.Frame(0.1f);
		}
		return billing;
	}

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
		double gems = profile.getUserDiamond(), coins = profile.getUserCoins();
		double bought = StaticHelper.getUserSettingMapItem(SettingID.PurchesCount).getItemValue();

		store.PurchaseGems(0);
		store.PurchaseMoney(12);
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
		PlayerPrefs.SetInt(SoundFXManager.MUSIC_SWITCH_KEY, 0);
		PlayerPrefs.SetString("DISPLAY_LANGUAGE", "English");
	}
}
