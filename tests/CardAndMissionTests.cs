using System.Linq;
using DataObject;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A chance card's effect once drawn and applied; the progress-mission board's rows, their progress and a claim.
public class CardAndMissionTests
{
	/// <summary>
	/// Opens the chance box as BonusBox does, deals this card to the second slot, drags it up and applies it with the
	/// result panel's button (0 pays 5 gems to double, 2 applies it as is).
	/// </summary>
	static void PlayCard(int cardId, int button)
	{
		EventsScene.Prefab<ChanceFateBoxManager>("Melranor/ChanceFateBox", m =>
		{
			m.cardButton = Enumerable.Range(0, 3).Select(i => { GameObject card = TestGame.Object("Card" + i, typeof(Image), typeof(ChanceFateCard), typeof(Button)); card.transform.SetParent(m.transform); return card.GetComponent<Button>(); }).ToArray();
			m.sc = Enumerable.Range(0, 4).Select(i => EventsScene.Chooser("Group" + i)).ToArray();
		});
		EventsScene.Prefab("Melranor/ChanceFateBoxResult").AddComponent<ChanceFateResultManager>();
		TestGame.Scene<BonusBox>();
		TestGame.Scene<AdsManager>();
		EngineLoop.Frame(0.1f);
		BonusBox.GetInstance().GetChanceFateBox();
		ChanceFateCard card = ChanceFateBoxManager.GetInstance().cardButton[1].GetComponent<ChanceFateCard>();
		card.SetCardID(cardId);
		card.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 120);
		card.CardDraged();
		ChanceFateResultManager.GetInstnce().RunCardEffect(button);
		EngineLoop.Run(1f, 0.1f);
	}

	[Fact]
	public void AChanceCardPaysItsGemsOrPointsBuffsTheStaffOrTheFloorsAndDoublesWhenPaid()
	{
		UserProfile profile = EventsScene.Start();
		TowerFloorScript tower = TowerScene.Tower();
		TowerScene.ZoomView();
		double gems = profile.getUserDiamond(), points = profile.getUserFriendPts();
		UserEmployee staff = profile.getUserEmployeeMap().Values.First();
		double profit = staff.getEmployeeAbilityProfitability();

		PlayCard(4002, 0); // Extra GEMS, 5 doubled for 5 gems
		Assert.Equal(gems - 5 + 10, (double)profile.getUserDiamond());
		PlayCard(4003, 2); // Bonus PTS, 20
		Assert.Equal(points + 20, (double)profile.getUserFriendPts());
		PlayCard(4001, 2); // Lucky Sales, +10% profitability
		Assert.Equal(profit * 1.1, (double)staff.getEmployeeAbilityProfitability(), 6);
		PlayCard(1001, 2); // Sales Rush, +10% selling price on every floor
		Assert.Equal(new Vector3(4, 300, 1.1f), tower.GetFloorBuff(0));
		EventsScene.NoErrors();
	}

	[Fact]
	public void TheMissionBoardListsEveryMissionWithItsProgressAndAFinishedOneIsClaimedOffIt()
	{
		UserProfile profile = EventsScene.Start();
		ProgressMissionManager board = EventsScene.Make<ProgressMissionManager>(b =>
		{
			b.missionObj = TestGame.Object("Row", typeof(RectTransform));
			b.missionObj.transform.SetParent(b.missionBoard.transform);
			ProgressMissionObject row = b.missionObj.AddComponent<ProgressMissionObject>();
			row.GetButton = TowerScene.With<Button>(row.transform);
			row.MissionGoalText = TowerScene.With<Text>(row.transform);
		});
		board.OnReady();
		EngineLoop.Run(1.2f, 0.1f);
		ProgressMissionObject[] rows = board.missionBoard.GetComponentsInChildren<ProgressMissionObject>(true).Where(r => r.gameObject != board.missionObj).ToArray();
		Assert.Equal(ProgressMissionDatabase.getInstance().GetMissionMap().Count, rows.Length);
		Assert.Equal(rows.Length.ToString(), board.newMissionCountText.text);

		StaticHelper.addUserProfileValue_Coin(200);
		Assert.Equal("50%", rows[4].MissionGoalText.text); // mission 5: 200 of 400 coins
		Assert.True(rows[0].GetButton.gameObject.activeSelf);
		double gems = profile.getUserDiamond();
		rows[0].GetPrize();
		EngineLoop.Run(0.5f, 0.1f);

		Assert.Equal(gems + 5, (double)profile.getUserDiamond());
		ProgressMissionObject[] left = board.missionBoard.GetComponentsInChildren<ProgressMissionObject>(true).Where(r => r.gameObject != board.missionObj).ToArray();
		Assert.Equal(rows.Length - 1, left.Length);
		Assert.True(left[1].GetButton.gameObject.activeSelf); // mission 3, also 100 coins, is the next to claim
		EventsScene.NoErrors();
	}
}
