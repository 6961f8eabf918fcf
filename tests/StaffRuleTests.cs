/*
 * Checks the staff formulas against fixed numbers on a fresh test profile and on employees built
 * in place: hire and promotion prices, the exp needed per level, manager skill effects, room
 * match, the time a trip budget buys, sorting on the swap page, the goods stocked when a floor is
 * finished, and how project rows build their item and job maps. Each test builds its own profile
 * in the constructor, so what one test hires or changes does not carry into another. The last test
 * swaps the project table for a one-row text and restores it in a finally block, reloading the
 * database both times.
 */
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using DataObject;
using Xunit;

/// <summary>The rules the staff jobs rest on: prices, exp, skills, room match, trip budget, sorting, goods unlocked.</summary>
public class StaffRuleTests
{
	/// <summary>
	/// The profile the tests read and change; xUnit makes a new instance of the class for each
	/// test, so each test gets a new profile.
	/// </summary>
	readonly UserProfile profile;

	public StaffRuleTests()
	{
		profile = TestGame.NewProfile();
		// Every employee of the profile goes to level 0, so the hire prices start with nobody of
		// any rarity hired; Hire then raises chosen ones to level 1.
		foreach (UserEmployee ue in profile.getUserEmployeeMap().Values) ue.setEmployeeLevel(0);
	}

	/// <summary>
	/// An employee of the given rarity, level and job with fixed abilities (profitability 4,
	/// charisma 5, speed 4, fame 3); the charisma and trip tests count on these values. It is not
	/// put into the profile.
	/// </summary>
	static UserEmployee Employee(int rarity, int level, int job = 0)
	{
		UserEmployee ue = new UserEmployee();
		ue.setEmployeeRarity(rarity);
		ue.setEmployeeLevel(level);
		ue.setEmployeeJobType(job);
		ue.setEmployeeAbilityProfitability(4);
		ue.setEmployeeAbilityCharisma(5);
		ue.setEmployeeAbilitySpeed(4);
		ue.setEmployeeAbilityFame(3);
		return ue;
	}

	/// <summary>
	/// A skill of the given type with subtype 1 and the given effect value; the manager test adds
	/// these straight into an employee's skill map.
	/// </summary>
	static GameCombo Skill(int type, double effect)
	{
		GameCombo skill = new GameCombo();
		skill.setGameComboType(type);
		skill.setGameComboSubType(1);
		skill.setGameComboEffect(effect);
		return skill;
	}

	/// <summary>
	/// Raises to level 1 the first count employees of that rarity in the map's order; count-- &gt;
	/// 0 compares before it decrements, so Hire(1, 6) raises exactly six, or fewer if the profile
	/// holds fewer.
	/// </summary>
	void Hire(int rarity, int count)
	{
		foreach (UserEmployee ue in profile.getUserEmployeeMap().Values)
			if ((int)ue.getEmployeeRarity() == rarity && count-- > 0) ue.setEmployeeLevel(1);
	}

	[Fact]
	public void HirePricesRiseWithTheStaffOfThatRarityAlreadyHired()
	{
		// A level 0 candidate of rarity 1 with nobody of that rarity hired costs the base price:
		// 100 coins or 10 gems.
		UserEmployee candidate = Employee(1, 0);
		Assert.Equal(100, (int)FormulaUtils.GetEmployeeHireCost_Coin(candidate));
		Assert.Equal(10, (int)FormulaUtils.GetEmployeeHireCost_Gem(candidate));
		Hire(1, 6);
		// With six of rarity 1 hired the coin price is 250 × (6 + 1) = 1750 and the gem price 10 +
		// 6 × 2 = 22; for rarity 4 with two hired it is 20000 × 3 coins and 60 + 2 × 50 = 160
		// gems.
		Assert.Equal(250 * 7, (int)FormulaUtils.GetEmployeeHireCost_Coin(candidate));
		Assert.Equal(10 + 6 * 2, (int)FormulaUtils.GetEmployeeHireCost_Gem(candidate));
		Hire(4, 2);
		Assert.Equal(20000 * 3, (int)FormulaUtils.GetEmployeeHireCost_Coin(Employee(4, 0)));
		Assert.Equal(60 + 2 * 50, (int)FormulaUtils.GetEmployeeHireCost_Gem(Employee(4, 0)));
	}

	[Fact]
	public void PromotionCostsFollowTheLevelTableTimesRarity()
	{
		// The level table's entry times rarity: level 1 at rarity 3 gives 20 × 3 = 60, level 9 at
		// rarity 2 gives 9 × 50 × 2 = 900, and a level 0 employee costs nothing to promote.
		Assert.Equal(20 * 3, (double)FormulaUtils.GetEmployeePromoteCost(Employee(3, 1)));
		Assert.Equal(200 * 2, (double)FormulaUtils.GetEmployeePromoteCost(Employee(2, 5)));
		Assert.Equal(9 * 50 * 2, (double)FormulaUtils.GetEmployeePromoteCost(Employee(2, 9)));
		Assert.Equal(0, (double)FormulaUtils.GetEmployeePromoteCost(Employee(2, 0)));
	}

	[Fact]
	public void ExpNeededGrowsPerLevelByRarity()
	{
		// At level 2 rarity 3 needs 15 exp and rarity 4 needs 20, so the step per level grows with
		// rarity; the text form is the held exp over the needed exp, 7 of 15.
		Assert.Equal(1, (int)FormulaUtils.GetEmployeeNeedExp(Employee(3, 0)));
		Assert.Equal(5 + 2 * 2, (int)FormulaUtils.GetEmployeeNeedExp(Employee(1, 3)));
		Assert.Equal(10 + 1 * 5, (int)FormulaUtils.GetEmployeeNeedExp(Employee(3, 2)));
		Assert.Equal(10 + 2 * 5, (int)FormulaUtils.GetEmployeeNeedExp(Employee(4, 2)));
		Assert.Equal("7/15", FormulaUtils.ConvertEmployeeExpToText(WithExp(Employee(3, 2), 7)));
	}

	static UserEmployee WithExp(UserEmployee ue, int exp)
	{
		ue.setEmployeeExp(exp);
		return ue;
	}

	[Fact]
	public void ManagerSkillsRaiseTheQueueCapTheStockAndTheAbilities()
	{
		// Room 1 of the test profile; before any skill its queue cap is 3 and a stock of 20 stays
		// 20.
		UserShopRoom room = profile.getUserShopRoomMap()[1];
		UserEmployee manager = Employee(3, 1);
		room.getUserShopRoomEmployeeMap().Add(1, manager);
		UserShopItem item = new UserShopItem();
		item.setShopItemStock(20);
		Assert.Equal(3, (int)FormulaUtils.CalculateMaxCap(room));
		Assert.Equal(20, (double)FormulaUtils.CalculateStock(item, manager));

		// Type 1 with effect 2 raises the cap from 3 to 5; type 9 with effect 50 turns a stock of
		// 20 into 30; the two type 10 skills multiply charisma 5 by 1.2 and by 1.5, so skills of
		// one type stack by multiplying.
		manager.getEmployeeSkillMap().Add(1, Skill(1, 2));
		manager.getEmployeeSkillMap().Add(2, Skill(9, 50));
		manager.getEmployeeSkillMap().Add(3, Skill(10, 20));
		manager.getEmployeeSkillMap().Add(4, Skill(10, 50));

		Assert.Equal(3 + 2, (int)FormulaUtils.CalculateMaxCap(room));
		Assert.Equal(30, (double)FormulaUtils.CalculateStock(item, manager));
		Assert.Equal(9, FormulaUtils.GetEmployeeCharisma(manager)); // 5 * 1.2 * 1.5
		item.setShopItemStock(4);
		// A stock of 4 comes out at 10, not 4 × 1.5 = 6, so small stocks are not simply scaled by
		// the type 9 skill.
		Assert.Equal(10, (double)FormulaUtils.CalculateStock(item, manager));
	}

	[Fact]
	public void AManagerWhoSuitsTheRoomSellsForMore()
	{
		// A restaurant room with a chef scores 2, a singer scores 0, and the same chef in a
		// tourist city room scores 1.
		UserShopRoom room = new UserShopRoom();
		room.setUserShopRoomEventType((int)RoomEventType.Restaurant);
		room.setUserShopRoomLevel(1);
		UserEmployee chef = Employee(2, 1, (int)EmployeeJobType.Chef);
		UserShopItem item = new UserShopItem();
		item.setShopItemSalesPrice(10);
		Assert.Equal(2, FormulaUtils.CheckIfMatchRoom(room, chef));
		Assert.Equal(0, FormulaUtils.CheckIfMatchRoom(room, Employee(2, 1, (int)EmployeeJobType.Singer)));
		room.setUserShopRoomEventType((int)RoomEventType.Touristcity);
		Assert.Equal(1, FormulaUtils.CheckIfMatchRoom(room, chef));

		// The swap page stores the match in the room (StockMax) and the sale price reads it back.
		room.setUserShopRoomStockMax(0);
		// The profit with a stored match of 0; storing 2 must multiply it by exactly 12.5 / 8.5,
		// about 1.47, checked to six decimal places.
		double none = FormulaUtils.CalculateAllProfitAllSellItem(room, item, chef);
		room.setUserShopRoomStockMax(2);
		Assert.Equal(none * 12.5 / 8.5, (double)FormulaUtils.CalculateAllProfitAllSellItem(room, item, chef), 6);
	}

	[Fact]
	public void ATripsBudgetBuysTimeBySpeedAndRunsDown()
	{
		// Speed 5 with a budget of 600: 600 / (20 − 5) × 20 = 800 seconds. After 400 s half the
		// time is gone and 300 of the budget is left; after 1000 s it is 0, not negative. 1800 s
		// back costs 1800 / 600 + 1 = 4 gems.
		UserEmployee ue = Employee(2, 1);
		ue.setEmployeeAbilitySpeed(5);
		UserTripping trip = new UserTripping();
		trip.setUserTripDuration(600);
		Assert.Equal(800, (double)FormulaUtils.CalTripBudgetToTime_InSecond(ue, trip));
		Assert.Equal(300, (int)FormulaUtils.CalTripNowBudget(ue, 400, trip));
		Assert.Equal(0, (int)FormulaUtils.CalTripNowBudget(ue, 1000, trip));
		Assert.Equal(4, (double)FormulaUtils.CalImmiBackGem(1800));
	}

	[Fact]
	public void TheSwapPageSortsStaffByTheChosenAbilityHighestFirst()
	{
		List<int> byFame = new List<int>();
		List<int> overall = new List<int>();
		// Ids go in one at a time in the order 1, 3, 12, so the fame tie between 1 and 12 shows
		// whether insertion keeps the order of arrival.
		foreach (int id in new[] { 1, 3, 12 })
		{
			EmployeeDatabase.AddToSortList(profile.getUserEmployeeMap()[id], byFame, EmployeeCompare.Fame);
			EmployeeDatabase.AddToSortList(profile.getUserEmployeeMap()[id], overall, EmployeeCompare.Overall);
		}
		Assert.Equal(new[] { 3, 1, 12 }, byFame); // fame 5, 4, 4: a tie keeps the order of arrival
		Assert.Equal(new[] { 12, 1, 3 }, overall); // 17, 16, 15
	}

	[Fact]
	public void AFinishedFloorStocksTheGoodsItsUnlockedProductsNeed()
	{
		// The first resource of room 20's first item is the good watched; the profile holds none
		// of it before the floor is finished.
		int good = profile.getUserShopRoomMap()[20].getUserShopRoomItemMap()[1].getShopItemRes1(); // a science good, 41-49
		Assert.False(profile.getUserProjectInventoryMap().ContainsKey(good));

		InventoryItemDatabase.getInstance().FinishUpgradeFloor();

		Assert.True(profile.getUserProjectInventoryMap().ContainsKey(good));
		// The science mall entry is keyed by the good's last digit (good % 10), so a good of 43
		// would sit under key 3; setting 1406 must also read 1 afterwards.
		Assert.Equal(good, (int)profile.getUserScienceMallMap()[good % 10].getUserShopRoomID());
		Assert.Equal(1, (double)profile.getUserSettingMap()[1406].getItemValue());
	}

	[Fact]
	public void AProjectHoldsCopiesOfItsListedItemsAndItsUnlockJobs()
	{
		// The project's item 3 must match the detail table's entry in name and profit (700) yet be
		// a different object, so changing a project's item leaves the table's entry alone.
		UserProject food = ProjectDatabase.getInstance().GetProjectMap()[1];
		UserProjectItem diner = ProjectItemDetailDatabase.getInstance().GetItemDetailMap()[(IndustryType)1][3];

		Assert.Equal(3, food.getUserItemMap().Count);
		Assert.NotSame(diner, food.getUserItemMap()[3]);
		Assert.Equal("Family Diner", food.getUserItemMap()[3].getProjectItemName());
		Assert.Equal(700, (double)food.getUserItemMap()[3].getProjectItemProfit());
		Assert.Equal(new[] { 1, 2 }, food.getUserUnlockJobMap().Select(job => (int)job.getEmployeeJobType()));
	}

	[Fact]
	public void AProjectRowListingOneItemAndOneJobHoldsThem()
	{
		// The shipped table is kept and replaced by a single row; the finally block ships it back
		// and reloads the database, so later tests see the full table even when an assertion
		// fails.
		UnityEngine.TextAsset table = UnityEngine.Resources.Load<UnityEngine.TextAsset>("TextAsset/ProjectList");
		UnityEngine.Resources.Ship("TextAsset/ProjectList", new UnityEngine.TextAsset("1,Food,3,2\n"));
		try
		{
			ProjectDatabase.getInstance().initDatabase(null, delegate { });
			UserProject food = ProjectDatabase.getInstance().GetProjectMap()[1];

			// The single listed item is held under key 1 and still carries the detail table's
			// name, and job 2 is the only unlocked job.
			Assert.Equal("Family Diner", food.getUserItemMap()[1].getProjectItemName());
			Assert.Equal(new[] { 2 }, food.getUserUnlockJobMap().Select(job => (int)job.getEmployeeJobType()));
		}
		finally
		{
			UnityEngine.Resources.Ship("TextAsset/ProjectList", table);
			ProjectDatabase.getInstance().initDatabase(null, delegate { });
		}
	}
}
