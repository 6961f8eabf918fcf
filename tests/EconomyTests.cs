/*
 * Tests of the player's coins, gems, friend points and experience as they change through
 * StaticHelper's add helpers, the count settings and guide missions those helpers update, the
 * visitor totals FormulaUtils reports, and the room and product formulas. Each test starts from
 * Profile(), so the profile and its scene singletons exist before any helper runs. Setting reads a
 * count from the profile's setting map as a double. WithSkill builds a bare employee with one
 * skill, so a formula's skill bonus can be checked without real staff data.
 */
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using UnityEngine;
using Xunit;

// The player's resources and the formulas the tower's jobs rest on, through the game's own helpers.
public class EconomyTests
{
	/// <summary>A fresh test profile, with the scene singletons every resource change reaches (the sounds, the next-building box).</summary>
	internal static UserProfile Profile()
	{
		UserProfile profile = TestGame.NewProfile();
		TestGame.Scene<SoundFXManager>();
		TestGame.Scene<NextBuildingScript>();
		return profile;
	}

	/// <summary>
	/// An absent key reads as 0, so a count that was never created compares as zero instead of
	/// being looked up.
	/// </summary>
	static double Setting(UserProfile profile, int key)
	{
		return profile.getUserSettingMap().ContainsKey(key) ? (double)profile.getUserSettingMap()[key].getItemValue() : 0;
	}

	[Fact]
	public void NewGameGivesFiftyCoinsTheFirstFloorAndEveryEmployeeStillToFind()
	{
		Profile();
		// The new-game profile is read back through StaticHelper after MakeRealProfile runs; the
		// profile Profile() returned is not used here, only the scene setup Profile() does.
		fakeProfile.MakeRealProfile();
		UserProfile profile = StaticHelper.GetUserProfile();

		Assert.Equal(50d, (double)profile.getUserCoins());
		Assert.Equal(0d, (double)profile.getUserDiamond());
		Assert.Equal(1, (int)profile.getUserLv());
		Assert.Equal(1, (int)profile.getUserOfficeLv());
		Assert.Equal(40d, (double)profile.getUserMaxInventory());
		Assert.Empty(profile.getUserShopRoomMap());
		Assert.Equal(5, profile.getUserTruckMap().Count);
		Assert.Equal(29, profile.getUserCustomerMap().Count);
		Assert.Equal(100, profile.getUserEmployeeMap().Count);
		Assert.All(profile.getUserEmployeeMap().Values, e => Assert.False(e.getEmployeeIsFound()));
		// The construction slot (1601/1602) and the collect counter (4811) the tower reads at once.
		Assert.True(new[] { 1601, 1602, 4811 }.All(k => profile.getUserSettingMap().ContainsKey(k)));
	}

	[Fact]
	public void CoinsEarnedCountForTheMonthAndAPaymentBeyondTheBalanceIsRefused()
	{
		UserProfile profile = Profile();
		profile.setUserCoins(100);
		double profit = profile.getUserMonthlyProfit(), cost = profile.getUserMonthlyCost();

		Assert.True(StaticHelper.addUserProfileValue_Coin(40));
		Assert.Equal(140d, (double)profile.getUserCoins());
		// The same 40 also lands in count settings 1402 and 1506 and in the month's profit; after
		// the spend below, 1402 is still 40, so spending does not reduce that count.
		Assert.Equal(40d, Setting(profile, 1402));
		Assert.Equal(40d, Setting(profile, 1506));
		Assert.Equal(profit + 40, (double)profile.getUserMonthlyProfit());

		// Spending the whole 140 succeeds and leaves 0; one more coin is then refused, returns
		// false and leaves the balance at 0.
		Assert.True(StaticHelper.addUserProfileValue_Coin(-140));
		Assert.False(StaticHelper.addUserProfileValue_Coin(-1));
		Assert.Equal(0d, (double)profile.getUserCoins());
		// The spend is recorded in the month's cost as a negative amount, so the cost goes from
		// its start value to cost - 140.
		Assert.Equal(cost - 140, (double)profile.getUserMonthlyCost());
		Assert.Equal(40d, Setting(profile, 1402));
	}

	[Fact]
	public void GemsAndFriendPointsAreNeverSpentBelowZero()
	{
		UserProfile profile = Profile();
		profile.setUserDiamond(5);
		profile.setUserFriendPts(5);

		// With 5 gems, spending 6 is refused, spending exactly 5 is allowed and reaches 0, and
		// adding 3 then gives 3.
		Assert.False(StaticHelper.addUserProfileValue_Gem(-6));
		Assert.True(StaticHelper.addUserProfileValue_Gem(-5));
		Assert.True(StaticHelper.addUserProfileValue_Gem(3));
		Assert.Equal(3d, (double)profile.getUserDiamond());

		// Friend points keep the same rule: taking 6 from 5 is refused and changes nothing, so
		// adding 10 gives 15.
		Assert.False(StaticHelper.addUserProfileValue_FriendPt(-6));
		Assert.True(StaticHelper.addUserProfileValue_FriendPt(10));
		Assert.Equal(15d, (double)profile.getUserFriendPts());
	}

	[Fact]
	public void ExperienceRaisesTheLevelAtTenPerLevelAndALossIsIgnored()
	{
		UserProfile profile = Profile();
		profile.setUserLv(3);
		profile.setUserExp(25);

		// A negative gain is dropped and experience stays at 25; then 25 + 7 = 32, and rising from
		// level 3 to 4 takes 30 of it, leaving 2.
		StaticHelper.addUserProfileValue_Exp(-10);
		Assert.Equal(25L, (long)profile.getUserExp());
		StaticHelper.addUserProfileValue_Exp(7);
		Assert.Equal(4, (int)profile.getUserLv());
		Assert.Equal(2L, (long)profile.getUserExp());
	}

	[Fact]
	public void ACountSettingIsCreatedOnFirstUseAndAGuideMissionFollowsItsKey()
	{
		UserProfile profile = Profile();
		UserGuideMission mission = new UserGuideMission();
		UserGuideSubMission collect = new UserGuideSubMission();
		collect.setUserSubMissionID(1404);
		collect.setUserSubMissionGoal(5);
		mission.getUserGuideSubMissionMap().Add(1, collect);
		profile.getUserGuideMissionMap().Add(1, mission);
		// The setting is removed first so the call below has to create it; the sub-mission with
		// the same id 1404 (goal 5) must then show the same count, 2.
		profile.getUserSettingMap().Remove(1404);

		StaticHelper.addUserSettingMapValue(1404, 2);

		Assert.Equal(2d, Setting(profile, 1404));
		Assert.Equal(2d, (double)collect.getUserSubMissionFinished());
	}

	/// <summary>
	/// Keeps the last amount reported for each resource type, in place of a HUD label subscribed to
	/// GameStartUpManager.
	/// </summary>
	sealed class HudLabel : IResourceListener
	{
		public readonly Dictionary<ResourceType, double> Shown = new Dictionary<ResourceType, double>();
		public void UpdateResourcesLabel(ResourceType type, ObscuredDouble amount) { Shown[type] = amount; }
	}

	[Fact]
	public void TheVisitorTotalShownInTheHudCountsEveryRoom()
	{
		UserProfile profile = Profile();
		HudLabel hud = new HudLabel();
		GameStartUpManager.GetInstance().SubscribeResourceUpdate(hud);
		// The listener is removed in finally so the shared GameStartUpManager stops reporting to
		// it after this test, even if the refresh throws.
		try
		{
			FormulaUtils.RefreshTotalVisitorToProfile();
		}
		finally
		{
			GameStartUpManager.GetInstance().resourcesListener.Remove(hud);
		}
		// The expected total casts each room's visitors to int before adding them up.
		Assert.Equal(profile.getUserShopRoomMap().Values.Sum(r => (int)r.getUserShopRoomVisitor()), hud.Shown[ResourceType.VisitorAmount]);
	}

	[Fact]
	public void TheMonthlyReportCountsAndClearsTheVisitorsOfEveryRoomUpToTheTopFloor()
	{
		UserProfile profile = Profile();
		int all = profile.getUserShopRoomMap().Values.Sum(r => (int)r.getUserShopRoomVisitor());
		// The room whose key equals the map's count must hold visitors, so the clearing checked
		// below is seen to reach the top floor.
		Assert.True(profile.getUserShopRoomMap()[profile.getUserShopRoomMap().Count].getUserShopRoomVisitor() > 0);

		Assert.Equal(all, (int)FormulaUtils.GetTotalVisitors());
		// The first call only reads, because this second one still returns the full sum; this one
		// then zeroes every room.
		Assert.Equal(all, FormulaUtils.GetMonthlyVisitorAndCleanData());
		Assert.All(profile.getUserShopRoomMap().Values, r => Assert.Equal(0, (int)r.getUserShopRoomVisitor()));
	}

	/// <summary>
	/// The skill goes under key 1, with the type and effect the formula looks for.
	/// </summary>
	static UserEmployee WithSkill(int type, double effect)
	{
		UserEmployee employee = new UserEmployee();
		GameCombo skill = new GameCombo();
		skill.setGameComboType(type);
		skill.setGameComboEffect(effect);
		employee.getEmployeeSkillMap().Add(1, skill);
		return employee;
	}

	[Fact]
	public void ARoomsLevelSetsItsUpgradeCostProfitVisitorsStockAndCustomerCap()
	{
		Profile();
		UserShopRoom room = new UserShopRoom();
		// The room is copied from entry 3 of the unlock-level map and set to level 4; the expected
		// costs, profit, stock and caps follow from that room's data.
		room.copyFrom(ShopRoomDatabase.getInstance().GetShopRoomMap_ByUnlockLv()[3]);
		room.setUserShopRoomLevel(4);

		Assert.Equal(210d, (double)FormulaUtils.CalculateShopRoomUpgradeChips(room));
		Assert.Equal(40d, (double)FormulaUtils.AssignUnitProfitToRoom(room));
		// 1.728 is 1.2 × 1.2 × 1.2, applied to the room's visitors cast to int; it is compared to
		// 6 decimals.
		Assert.Equal((int)room.getUserShopRoomVisitor() * 1.728, (double)FormulaUtils.ShopVisitorGrowth(room), 6);
		Assert.Equal(40, FormulaUtils.CalculateUserStockMax(room));
		Assert.Equal(6, (int)FormulaUtils.CalculateMaxCap(room));
		// Raising the same room to level 7 lifts its cap from 6 to 8.
		room.setUserShopRoomLevel(7);
		Assert.Equal(8, (int)FormulaUtils.CalculateMaxCap(room));
		// The manager's customer-cap skills (type 1) go on top of the cap of 8.
		room.getUserShopRoomEmployeeMap().Add(1, WithSkill(1, 2));
		Assert.Equal(10, (int)FormulaUtils.CalculateMaxCap(room));
	}

	[Fact]
	public void AProductsStockIsAtLeastTenAndItsPriceGrowsByATenthOfItsBasePricePerUpgrade()
	{
		UserProfile profile = Profile();
		UserShopRoom room = profile.getUserShopRoomMap()[1];
		UserShopItem item = new UserShopItem();
		item.copyFrom(room.getUserShopRoomItemMap()[1]);
		double basePrice = item.getShopItemSalesPrice();

		// A stock of 4 is raised to the floor of 10 when the seller has no skills.
		item.setShopItemStock(4);
		Assert.Equal(10d, (double)FormulaUtils.CalculateStock(item, new UserEmployee()));
		// From a stock of 40, a stock skill of effect 25 gives 40 × 1.25 = 50.
		item.setShopItemStock(40);
		// The seller's stock skills (type 9) add their effect in percent.
		Assert.Equal(50d, (double)FormulaUtils.CalculateStock(item, WithSkill(9, 25)));

		// Each growth step adds a tenth of the base price, not of the current price: two steps
		// give base × 1.2, where growth on the current price would give base × 1.21.
		item.setShopItemSalesPrice(FormulaUtils.ShopitemSalesGrowth(room, item));
		item.setShopItemSalesPrice(FormulaUtils.ShopitemSalesGrowth(room, item));
		Assert.Equal(basePrice * 1.2, (double)item.getShopItemSalesPrice(), 6);
	}
}
