/*
 * Drives the casino table, the prize wheel and its button, the chance cards and the monthly report
 * through a fresh test profile in the shared scene from EventsScene.Start, with EngineLoop
 * advancing time so delayed calls and tweens run. Each test wires a behaviour's scene references
 * before it wakes, or ships a prefab for the code to load, records the profile's balances, acts,
 * then checks that balances and settings moved by exactly the traced amounts. Most tests end with
 * EventsScene.NoErrors, since a behaviour's exception is logged rather than thrown.
 */
using System;
using System.Linq;
using System.Reflection;
using DataObject;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The casino table, the prize wheel and its button's timer, the chance/fate cards, the monthly report.
public class MiniGameTests
{
	/// <summary>
	/// Parents the new object under the given one, so a prefab built this way carries it in its own
	/// hierarchy.
	/// </summary>
	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject child = TestGame.Object(name, components);
		child.transform.SetParent(parent.transform);
		return child;
	}

	/// <summary>
	/// Fills texts labels; only when the linker is an ImageTextLinker2D does it also get images
	/// image objects, each with a blank sprite, so Linker&lt;ImageTextLinker2D&gt;(9, 9) gives nine
	/// of each.
	/// </summary>
	static T Linker<T>(int images, int texts) where T : TextInputter
	{
		T linker = new GameObject(typeof(T).Name).AddComponent<T>();
		linker.TextItems = Enumerable.Range(0, texts).Select(i => TestGame.Object("Text" + i, typeof(Text))).ToArray();
		if (linker is ImageTextLinker2D itl)
			itl.ImageItem = Enumerable.Range(0, images).Select(i => { GameObject go = new GameObject("Image" + i); go.AddComponent<Image>().sprite = new Sprite(); return go; }).ToArray();
		return linker;
	}

	/// <summary>The blackjack table as its scene holds it: chips, result banners, the suits, a card to deal and the dealer.</summary>
	static BlackJackManager Table()
	{
		return EventsScene.Make<BlackJackManager>(t =>
		{
			t.chipOnTabel = EventsScene.Objects(5);
			t.chipOnTabel_Win = EventsScene.Objects(5);
			t.resultText = EventsScene.Objects(3);
			t.colorSC = EventsScene.Chooser("Suits");
			t.Card_Clone = new GameObject("Card").AddComponent<BlackJackCard>();
			t.characterSprites = new Sprite[1];
			t.characterIDArray = new[] { 1 };
			// FdPt_Label and Npc_Speeh_Label are reached through the behaviour itself; the
			// counting label and speech typer go onto the objects they sit on.
			t.FdPt_Label.gameObject.AddComponent<AssemblyCSharp.SelfTextCountingLabel>();
			t.Npc_Speeh_Label.gameObject.AddComponent<SpeechTyper>();
		});
	}

	[Fact]
	public void ABlackjackRoundTakesTheBetAndPaysByItsResult()
	{
		UserProfile profile = EventsScene.Start();
		BlackJackManager table = Table();
		double points = profile.getUserFriendPts(), chips = StaticHelper.getUserSettingMapItem(1550).getItemValue();
		table.Open();

		table.Bet(100);
		// The stake leaves the points at once, before any card is dealt.
		Assert.Equal(points - 100, (double)profile.getUserFriendPts());
		EngineLoop.Run(3f, 0.1f);
		// The player's turn ends by standing only if the action panel came up after the deal.
		if (table.Action_Part.activeSelf) table.Stand();
		int result = -1;
		// Steps in 0.1 s frames, at most 15 s, until a result banner activates, then 4 s more so
		// the payout settles; if none shows, result stays -1 and the range check fails.
		for (float waited = 0, left = 15f; waited < 4f && left > 0; left -= 0.1f, EngineLoop.Frame(0.1f))
		{
			if (result < 0) result = Array.FindIndex(table.resultText, r => r.activeSelf);
			else waited += 0.1f;
		}
		Assert.InRange(result, 0, 2);

		// Payout scales with the banner's index: 0 ends at points - 100, 1 returns the stake, 2
		// ends at points + 100, and only index 2 raises setting 1550 by the stake.
		Assert.Equal(points - 100 + 100 * result, (double)profile.getUserFriendPts());
		Assert.Equal(chips + (result == 2 ? 100 : 0), (double)StaticHelper.getUserSettingMapItem(1550).getItemValue());
		EventsScene.NoErrors();
	}

	[Fact]
	public void DoublingTakesTheStakeAgainSoADoubledWinPaysOnlyWhatWasStaked()
	{
		UserProfile profile = EventsScene.Start();
		BlackJackManager table = Table();
		// The table's own deck: the player gets 4 and 7, the dealer 2, the double a jack (21), the dealer then 9 and 6 (17).
		typeof(BlackJackManager).GetField("rand", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(table, new System.Random(1));
		double points = profile.getUserFriendPts(), chips = StaticHelper.getUserSettingMapItem(1550).getItemValue();
		table.Open();

		table.Bet(100);
		EngineLoop.Run(3f, 0.1f);
		// Double is called only once the action panel is up, as on the table.
		Assert.True(table.Action_Part.activeSelf);
		table.Double();
		// Doubling takes a second 100, so 200 is staked.
		Assert.Equal(points - 200, (double)profile.getUserFriendPts());
		EngineLoop.Run(8f, 0.1f);

		// With the seeded deck the doubled hand wins: 200 out, 400 back, a net gain of 200, and
		// setting 1550 rises by the 200 staked.
		Assert.Equal(points - 200 + 400, (double)profile.getUserFriendPts());
		Assert.Equal(chips + 200, (double)StaticHelper.getUserSettingMapItem(1550).getItemValue());
		EventsScene.NoErrors();
	}

	[Fact]
	public void AFreeSpinPaysOneWheelPrizeAndStartsTheCooldown()
	{
		UserProfile profile = EventsScene.Start();
		SpinBoardScript wheel = EventsScene.Make<SpinBoardScript>(w =>
		{
			w.gameObject.AddComponent<Canvas>();
			w.TI = Linker<TextInputter>(0, 12);
			w.ITL = Linker<ImageTextLinker2D>(9, 9);
			w.reward_item.AddComponent<Image>();
			w.reward_item.AddComponent<SpriteChooser>();
		});
		wheel.Setup();
		double points = profile.getUserFriendPts(), gems = profile.getUserDiamond(), coins = profile.getUserCoins();
		// Snapshots settings 1000 to 1011 so a one-unit rise in any of them counts as the prize.
		double[] tools = Enumerable.Range(1000, 12).Select(t => (double)profile.getUserSettingMap()[t].getItemValue()).ToArray();

		wheel.MakeARoll(true, 2f);
		// 13 s lets the wheel run out and pay.
		EngineLoop.Run(13f, 0.1f);

		// Counts which prize landed: 20 points, 10 gems, 5000 coins, or one more of a setting
		// 1000-1011; exactly one may match.
		int prizes = (profile.getUserFriendPts() - points == 20 ? 1 : 0) + (profile.getUserDiamond() - gems == 10 ? 1 : 0)
			+ (profile.getUserCoins() - coins == 5000 ? 1 : 0)
			+ Enumerable.Range(0, 12).Count(t => profile.getUserSettingMap()[1000 + t].getItemValue() - tools[t] == 1);
		Assert.Equal(1, prizes);
		UserSetting next = profile.getUserSettingMap()[1280];
		Assert.Equal(0, (int)next.getItemId());
		// The setting's value is an OLE Automation date, checked to lie 9 to 10 minutes ahead.
		Assert.InRange(DateTime.FromOADate(next.getItemValue()) - DateTime.Now, TimeSpan.FromMinutes(9), TimeSpan.FromMinutes(10));
		EventsScene.NoErrors();
	}

	[Fact]
	public void TheSpinButtonsCountdownMarksTheSpinReadyInTheProfile()
	{
		UserProfile profile = EventsScene.Start();
		// The ready time is 6 s away, so the notice must still be hidden at the 4 s check and
		// shown by the 8 s one.
		profile.getUserSettingMap()[1280].setItemValue(DateTime.Now.AddSeconds(6).ToOADate());
		SpinBoardButton button = TestGame.Scene<SpinBoardButton>();
		// One frame lets the scene's button start before OnReady.
		EngineLoop.Frame(0.1f);

		button.OnReady();
		Assert.False(button.CanSpinNoti.activeSelf);
		EngineLoop.Run(4f, 0.1f);
		Assert.False(button.CanSpinNoti.activeSelf);
		EngineLoop.Run(4f, 0.1f);

		Assert.True(button.CanSpinNoti.activeSelf);
		// Readiness is recorded by setting 1280's item id turning to 1.
		Assert.Equal(1, (int)profile.getUserSettingMap()[1280].getItemId());
	}

	[Fact]
	public void ChanceCardsCostGemsToRevealOrDouble()
	{
		UserProfile profile = EventsScene.Start();
		// The box and its result are shipped at the paths the code loads them from, with three
		// draggable cards and four sprite groups.
		EventsScene.Prefab<ChanceFateBoxManager>("Melranor/ChanceFateBox", m =>
		{
			m.cardButton = Enumerable.Range(0, 3).Select(i => Child(m.gameObject, "Card" + i, typeof(Image), typeof(ChanceFateCard), typeof(Button)).GetComponent<Button>()).ToArray();
			m.sc = Enumerable.Range(0, 4).Select(i => EventsScene.Chooser("Group" + i)).ToArray();
		});
		EventsScene.Prefab("Melranor/ChanceFateBoxResult").AddComponent<ChanceFateResultManager>();
		TestGame.Scene<BonusBox>();
		TestGame.Scene<AdsManager>();
		EngineLoop.Frame(0.1f);
		double gems = profile.getUserDiamond(), coins = profile.getUserCoins(), points = profile.getUserFriendPts();

		BonusBox.GetInstance().GetChanceFateBox();
		ChanceFateBoxManager box = ChanceFateBoxManager.GetInstance();
		// Every card dealt comes from the nothing-event map.
		Assert.All(box.cardButton, c => Assert.Contains((int)c.GetComponent<ChanceFateCard>().GetCardID(), ChanceFateCardTypeDataBase.getInstance().GetNothingEventMap().Keys));
		box.ShowAllCard();
		Assert.Equal(gems - 5, (double)profile.getUserDiamond());
		box.cardButton[1].GetComponent<ChanceFateCard>().SetCardID(4004); // Bad Luck, which pays nothing
		// Card 1 is moved to y = 120 before CardDraged, where a drag would have left it.
		box.cardButton[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 120);
		box.cardButton[1].GetComponent<ChanceFateCard>().CardDraged();
		ChanceFateResultManager.GetInstnce().RunCardEffect(0);
		EngineLoop.Run(1f, 0.1f);

		// Both steps cost 5 gems each, 10 in all, while coins and points stay put.
		Assert.Equal(gems - 10, (double)profile.getUserDiamond());
		Assert.Equal(coins, (double)profile.getUserCoins());
		Assert.Equal(points, (double)profile.getUserFriendPts());
		EventsScene.NoErrors();
	}

	[Fact]
	public void TheMonthlyReportCountsEveryFloorsVisitorsAndClosesTheMonth()
	{
		UserProfile profile = EventsScene.Start();
		// Every room gets 10 visitors, so the first row must read 10 times the room count, e.g. 8
		// rooms give "80".
		foreach (UserShopRoom room in profile.getUserShopRoomMap().Values) room.setUserShopRoomVisitor(10);
		profile.setUserMonthlyProfit(5000);
		profile.setUserMonthlyCost(-1200);
		EventsScene.Prefab<PopMonthlyReportScript>("Melsatix/PopMonthlyReport", r =>
		{
			r.gameObject.AddComponent<Canvas>();
			r.TextLabel = Enumerable.Range(0, 4).Select(i => Child(r.gameObject, "Row" + i, typeof(Text), typeof(CountText)).GetComponent<CountText>()).ToArray();
			r.Grade = Enumerable.Range(0, 2).Select(i => Child(r.gameObject, "Grade" + i, typeof(Image), typeof(SpriteChooser)).GetComponent<SpriteChooser>()).ToArray();
			foreach (SpriteChooser grade in r.Grade) grade.item = Enumerable.Repeat(new Sprite(), 12).ToArray();
			r.ITL = Child(r.gameObject, "ITL").AddComponent<ImageTextLinker2D>();
			r.ITL.ImageItem = new[] { Child(r.gameObject, "Boss", typeof(Image), typeof(SpriteChooser)) };
			r.ITL.RectItem = Enumerable.Range(0, 6).Select(i => Child(r.gameObject, "Rect" + i).GetComponent<RectTransform>()).ToArray();
			r.speech = Child(r.gameObject, "Speech").AddComponent<SpeechTyper>();
		});

		PopUpBoxScript.CallPopMonthlyReport();
		EngineLoop.Run(3f, 0.1f);

		// The copy shown is found this way because the prefab itself sits under an inactive
		// holder, which FindObjectOfType skips.
		PopMonthlyReportScript report = UnityEngine.Object.FindObjectOfType<PopMonthlyReportScript>();
		Assert.Equal((10 * profile.getUserShopRoomMap().Count).ToString(), report.TextLabel[0].GetComponent<Text>().text);
		// Closing the month resets every room's visitors and the profit and cost to 0.
		Assert.All(profile.getUserShopRoomMap().Values, room => Assert.Equal(0, (int)room.getUserShopRoomVisitor()));
		Assert.Equal(0, (double)profile.getUserMonthlyProfit());
		Assert.Equal(0, (double)profile.getUserMonthlyCost());
		// The report is closed so its copy is not left in the shared scene.
		PopUpBoxScript.KillPopMonthlyReport();
		EventsScene.NoErrors();
	}
}
