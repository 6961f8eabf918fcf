/*
 * Checks guide missions, their skip cost and trophy claims against a fresh test profile: each
 * guide test replaces the profile's missions with one holding a single sub-task, while trophy
 * tests raise a setting, then the panel behaviours are driven and coins, gems and mission state
 * compared. Mission builds that one-task mission, Panel wires and wakes the guide panel, and
 * ShownTask finds the active task row after Setup. A refused claim is checked by finding its
 * message text on an active label.
 */
using System.Linq;
using DataObject;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Guide missions (settings 1401-1408 feed their tasks), the progress-mission board and the trophies.
public class MissionAndAchievementTests
{
	/// <summary>
	/// The sub-task sits under key 1 with type 1; the tests expect type 0 once its goal is met.
	/// </summary>
	static UserGuideMission Mission(int task, double goal, double done)
	{
		UserGuideSubMission sub = new UserGuideSubMission();
		sub.setUserSubMissionID(task);
		sub.setUserSubMissionType(1);
		sub.setUserSubMissionGoal(goal);
		sub.setUserSubMissionFinished(done);
		UserGuideMission mission = new UserGuideMission();
		mission.getUserGuideSubMissionMap().Add(1, sub);
		return mission;
	}

	/// <summary>The guide-mission panel as the scene holds it: four tabs, the task row template, the labels.</summary>
	static GuideMissionManager Panel()
	{
		GuideMissionManager panel = EventsScene.Make<GuideMissionManager>(p =>
		{
			p.missionObj.AddComponent<GuideMissionObject>();
			p.Tabs = Enumerable.Range(0, 4).Select(i => new GameObject("Tab" + i).AddComponent<GuideMissionTab>()).ToArray();
			p.noticeIcon = Enumerable.Range(0, 4).Select(i => new GameObject("Notice" + i).AddComponent<Image>()).ToArray();
			p.cashLabel = TestGame.Object("Cash", typeof(Text)).AddComponent<AssemblyCSharp.SelfTextCountingLabel>();
			p.diamondLabel = TestGame.Object("Gems", typeof(Text)).AddComponent<AssemblyCSharp.SelfTextCountingLabel>();
			p.currentSpeech = new GameObject("Speech").AddComponent<SpeechTyper>();
		});
		// One frame lets the panel start before a test calls Setup.
		EngineLoop.Frame(0.1f);
		return panel;
	}

	static GuideMissionObject ShownTask(GuideMissionManager panel)
	{
		// Single throws unless exactly one active task row exists, which holds for a one-task
		// mission.
		return panel.gameObject.GetComponentsInChildren<GuideMissionObject>(false).Single();
	}

	[Fact]
	public void CoinsEarnedAdvanceTheGuideTaskAndTheClaimPaysAndDealsANewMission()
	{
		UserProfile profile = EventsScene.Start();
		UserGuideMission mission = Mission(1402, 500, 0);
		profile.getUserGuideMissionMap().Clear();
		profile.getUserGuideMissionMap().Add(1, mission);
		GuideMissionManager panel = Panel();

		StaticHelper.addUserProfileValue_Coin(600);
		// Earning 600 coins moves task 1402's progress straight to 600, past its 500 goal, with no
		// panel set up yet.
		Assert.Equal(600, (double)mission.getUserGuideSubMissionMap()[1].getUserSubMissionFinished());

		panel.Setup();
		Assert.Equal(0, (int)mission.getUserGuideSubMissionMap()[1].getUserSubMissionType());
		double coins = profile.getUserCoins();
		panel.GetGiftAndGetNew();

		Assert.Equal(coins + 20, (double)profile.getUserCoins());
		// The claim pays 20 coins and swaps the finished mission out, leaving four missions.
		Assert.Equal(4, profile.getUserGuideMissionMap().Count);
		Assert.DoesNotContain(mission, profile.getUserGuideMissionMap().Values);
		EventsScene.NoErrors();
	}

	[Fact]
	public void AnUnfinishedMissionPaysNothing()
	{
		UserProfile profile = EventsScene.Start();
		profile.getUserGuideMissionMap().Clear();
		profile.getUserGuideMissionMap().Add(1, Mission(1403, 100, 10));
		GuideMissionManager panel = Panel();
		panel.Setup();
		double coins = profile.getUserCoins(), gems = profile.getUserDiamond();

		panel.GetGiftAndGetNew();

		Assert.Equal(coins, (double)profile.getUserCoins());
		Assert.Equal(gems, (double)profile.getUserDiamond());
		// With 10 of 100 done nothing is paid and message 100220 shows instead.
		Assert.True(EventsScene.Shown(100220));
	}

	[Fact]
	public void SkippingAGuideTaskCostsGemsByItsProgressAndFinishesIt()
	{
		UserProfile profile = EventsScene.Start();
		UserGuideMission mission = Mission(1403, 100, 60);
		profile.getUserGuideMissionMap().Clear();
		profile.getUserGuideMissionMap().Add(1, mission);
		GuideMissionManager panel = Panel();
		panel.Setup();
		double gems = profile.getUserDiamond();

		ShownTask(panel).SkipSubMission();

		// With 40 of 100 left, the skip costs 3 gems and fills the progress to the goal.
		Assert.Equal(gems - 3, (double)profile.getUserDiamond());
		Assert.Equal(100, (double)mission.getUserGuideSubMissionMap()[1].getUserSubMissionFinished());
		Assert.Equal(0, (int)mission.getUserGuideSubMissionMap()[1].getUserSubMissionType());
	}

	[Fact]
	public void AdsWatchedRaiseTheTrophyAndItsClaimPaysThenOpensTheNextTier()
	{
		UserProfile profile = EventsScene.Start();
		StaticHelper.addUserSettingMapValue(1505, 7);
		UserAchievement trophy = profile.getUserAchievementMap()[1505];
		// Raising setting 1505 by 7 sets trophy 1505's goal to 7 and lights the new-trophy notice.
		Assert.Equal(7, (double)trophy.getAchievementGoal());
		Assert.True(AchievementCheckManager.GetInstance().newNotiIcon.activeSelf);

		AchievementManager page = EventsScene.Make<AchievementManager>(p =>
			p.achievementItemObject.AddComponent<AchievementObj>().sc = EventsScene.Chooser("Gifts"));
		page.Setup();
		// The row index follows the map's key order, as the page lays rows out.
		int row = profile.getUserAchievementMap().Keys.ToList().IndexOf(1505);
		double gems = profile.getUserDiamond();
		page.gameObject.GetComponentsInChildren<AchievementObj>(false)[row].GetGift();

		Assert.Equal(gems + 10, (double)profile.getUserDiamond());
		UserAchievement next = profile.getUserAchievementMap()[1505];
		// The claim pays 10 gems and moves the trophy to id 2, its goal still 7.
		Assert.Equal(2, (int)next.getAchievementID());
		Assert.Equal(7, (double)next.getAchievementGoal());
		EventsScene.NoErrors();
	}

	[Fact]
	public void AnUnreachedTrophyCannotBeClaimed()
	{
		UserProfile profile = EventsScene.Start();
		AchievementManager page = EventsScene.Make<AchievementManager>(p =>
			p.achievementItemObject.AddComponent<AchievementObj>().sc = EventsScene.Chooser("Gifts"));
		page.Setup();
		double gems = profile.getUserDiamond();

		// On a fresh profile trophy 1505 is unreached, so the claim pays nothing, keeps id 1 and
		// shows message 100117.
		page.gameObject.GetComponentsInChildren<AchievementObj>(false)[profile.getUserAchievementMap().Keys.ToList().IndexOf(1505)].GetGift();

		Assert.Equal(gems, (double)profile.getUserDiamond());
		Assert.Equal(1, (int)profile.getUserAchievementMap()[1505].getAchievementID());
		Assert.True(EventsScene.Shown(100117));
	}
}
