/*
 * Game formulas for a Unity game's shop rooms, employees, items, trips and monthly report, all as
 * static methods. Many are plain calculations: they cast ObscuredInt and ObscuredDouble values
 * read from UserShopRoom, UserEmployee, UserShopItem and GameItem to plain numbers, do the
 * arithmetic, and cast the result back. Some read shared state from StaticHelper.GetUserProfile or
 * the ShopRoomDatabase and ShopItemDatabase singletons. A few write back: AssignUnitProfitToRoom,
 * GetTotalVisitors(true), GetMonthlyIncome, GetMonthlyCost and RecalculateVisitorForShop change
 * stored values, and the monthly readers zero what they return. Helpers feed one another, e.g.
 * GetEmployeeProfit and GetManagerItemEffect_Profit into CalculateAllProfitAllSellItem, and
 * CheckIfMatchRoom into CalculateCPValue.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace AssemblyCSharp
{
/// <summary>
/// Every method here is static and the class keeps no fields, so the public constructor builds an
/// instance with no state of its own.
/// </summary>
public class FormulaUtils
{
	public FormulaUtils ()
	{
	}

	public static void AddAbilityForHero(int heroId, GameCombo skill)
	{
	}

	/// <summary>
	/// Linear in the level with no rounding: a level of 7 gives 70.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetCoinsValueForAdsBonusBox(CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble userLevel)
	{
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)((double)userLevel * 10.0);
	}

	/// <summary>
	/// Uses the player's office level directly as the key into the map returned by
	/// GetShopRoomMap_ByUnlockLv, so that map must hold an entry for every office level a player
	/// can reach, and the cost read is that entry's own upgrade cost.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt CalculateAddFloorData()
	{
		UserProfile userProfile = StaticHelper.GetUserProfile();
		return ShopRoomDatabase.getInstance().GetShopRoomMap_ByUnlockLv()[(int)userProfile.getUserOfficeLv()].getUserShopRoomUpgradeCost();
	}

	/// <summary>
	/// Divides the seconds by 180, rounds with Math.Round's default midpoint-to-even rule, and
	/// never returns less than 1. For 450 seconds, 2.5 rounds to 2; for 30 seconds, 0.17 rounds to
	/// 0 and the floor lifts it to 1.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CalculateDiamondNeedForTime(CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble secondNeed)
	{
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)Math.Max(1.0, Math.Round(((double)secondNeed / 180.0)));
	}

	/// <summary>
	/// Same shape with a divisor of 100: 250 gives 2.5, which rounds to even 2; 351 gives 3.51,
	/// which rounds to 4; anything below 150 ends at the floor of 1.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CalculateDiaomondNeedForCash(CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble secondNeed)
	{
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)Math.Max(1.0, Math.Round(((double)secondNeed / 100.0)));
	}

	/// <summary>
	/// Same shape with a divisor of 5: 12 gives 2.4, which rounds to 2; 0 is lifted to 1.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CalculateDiamondNeedForFriendPoint(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt fp)
	{
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)Math.Max(1.0, Math.Round(((double)fp / 5.0)));
	}

	/// <summary>
	/// Writes the unit profit for the room's level into the room and also returns it: levels 2 and
	/// 3 give 20, 4 and 5 give 40, 6 and 7 give 60, and 8 or more give 80. Level 1 writes and
	/// returns 0. A level below 1 matches no branch, so it returns 0 and leaves the stored value as
	/// it was.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble AssignUnitProfitToRoom(UserShopRoom room)
	{
		if ((int)room.getUserShopRoomLevel() == 1)
		{
			room.setUserShopRoomUnitProfit((CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)0.0);
			return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)0.0;
		}
		if ((int)room.getUserShopRoomLevel() == 2)
		{
			room.setUserShopRoomUnitProfit((CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)20.0);
			return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)20.0;
		}
		if ((int)room.getUserShopRoomLevel() == 3)
		{
			room.setUserShopRoomUnitProfit((CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)20.0);
			return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)20.0;
		}
		if ((int)room.getUserShopRoomLevel() == 4)
		{
			room.setUserShopRoomUnitProfit((CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)40.0);
			return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)40.0;
		}
		if ((int)room.getUserShopRoomLevel() == 5)
		{
			room.setUserShopRoomUnitProfit((CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)40.0);
			return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)40.0;
		}
		if ((int)room.getUserShopRoomLevel() == 6)
		{
			room.setUserShopRoomUnitProfit((CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)60.0);
			return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)60.0;
		}
		if ((int)room.getUserShopRoomLevel() == 7)
		{
			room.setUserShopRoomUnitProfit((CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)60.0);
			return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)60.0;
		}
		if ((int)room.getUserShopRoomLevel() >= 8)
		{
			room.setUserShopRoomUnitProfit((CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)80.0);
			return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)80.0;
		}
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)0.0;
	}

	/// <summary>
	/// Maps a requirement code to one raw ability: 1 is profitability, 2 speed, 3 fame and 4
	/// charisma. Any other code, 0 included, scores 0. The value is the raw stat, without the item
	/// and skill bonuses that GetEmployeeProfit and its siblings add.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble ReturnRateScore(int req, UserEmployee ue)
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble score = (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)0.0;
		if (req == 1)
		{
			score = ue.getEmployeeAbilityProfitability();
		}
		else if (req == 2)
		{
			score = ue.getEmployeeAbilitySpeed();
		}
		else if (req == 3)
		{
			score = ue.getEmployeeAbilityFame();
		}
		else if (req == 4)
		{
			score = ue.getEmployeeAbilityCharisma();
		}
		return score;
	}

	/// <summary>
	/// Sets a status label's text and colour from the employee's work state. Only the three listed
	/// states touch the label; any other state leaves its text and colour unchanged.
	/// </summary>
	public static void CalTripState(UserEmployee ue, UserTripping ut, double PassTime, Text toChangeText)
	{
		switch ((EmployeeWorkState)(int)ue.getEmployeeWorkingState())
		{
		case EmployeeWorkState.GoingTrip:
			// CalTripNowBudget clamps at 0, so this red branch is taken exactly when the remaining
			// budget has reached 0.
			if ((int)CalTripNowBudget(ue, PassTime, ut) <= 0.0)
			{
				toChangeText.text = "Tried";
				toChangeText.color = Color.red;
			}
			else
			{
				toChangeText.text = "Working";
				toChangeText.color = Color.green;
			}
			break;
		case EmployeeWorkState.BackingHome:
			toChangeText.text = "Returning";
			toChangeText.color = Color.magenta;
			break;
		case EmployeeWorkState.WaitForTripCollect:
			toChangeText.text = "Waiting";
			toChangeText.color = Color.grey;
			break;
		}
	}

	/// <summary>
	/// Stretches the trip duration by 20 / (20 - speed): a duration of 600 with speed 5 gives 600 /
	/// 15 * 20 = 800. With a speed of 20 the double division by zero yields infinity, and a speed
	/// above 20 gives a negative time.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CalTripBudgetToTime_InSecond(UserEmployee ue, UserTripping ut)
	{
		double needTime = (int)ut.getUserTripDuration();
		needTime = needTime / (20.0 - (double)ue.getEmployeeAbilitySpeed()) * 20.0;
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)needTime;
	}

	/// <summary>
	/// The elapsed time is scaled by (20 - speed) / 20, truncated to int, subtracted from the
	/// duration and clamped at 0. Duration 600, speed 5 and 400 seconds passed give 400 * 15 / 20 =
	/// 300 used, so 300 remains. After 800 seconds the budget reaches 0, which is the time
	/// CalTripBudgetToTime_InSecond returns for the same inputs.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt CalTripNowBudget(UserEmployee ue, double PassTime, UserTripping ut)
	{
		int needTime = (int)ut.getUserTripDuration();
		needTime = Mathf.Max(0, needTime - (int)(PassTime * (20.0 - (double)ue.getEmployeeAbilitySpeed()) / 20.0));
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)needTime;
	}

	/// <summary>
	/// One plus one per 600 of PassTime, not rounded: 900 gives 2.5.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CalImmiBackGem(double PassTime)
	{
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)(PassTime / 600.0 + 1.0);
	}

	/// <summary>
	/// Squares the profile's trip cap and multiplies it by 100: a cap of 3 costs 900. The profile
	/// is fetched once for each factor.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CalUnlockTripSlotPrice()
	{
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)((double)StaticHelper.GetUserProfile().getUserTripCap() * (double)StaticHelper.GetUserProfile().getUserTripCap() * 100.0);
	}

	/// <summary>
	/// Rarity times 100 plus 50: rarity 2 sells for 250.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CalGetEmployeeItemSellPrice(GameItem _gi)
	{
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)((int)_gi.getItemRarity() * 100 + 50);
	}

	/// <summary>
	/// Grows with (charisma + 1) at half that amount per 3600 of PassTime, without rounding:
	/// charisma 3 over 7200 seconds gives 4 * 2 / 2 = 4.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CalTripItemsGet(UserEmployee ue, CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble PassTime)
	{
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)(((double)ue.getEmployeeAbilityCharisma() + 1.0) * (double)PassTime / 3600.0 / 2.0);
	}

	/// <summary>
	/// The buff is added to 1 as it stands, while the manager profit is divided by 100 first. A
	/// unit profit of 20 with buff 0.5 and manager profit 10 gives 20 * 1.5 * 1.1 = 33.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CalPeriodProfit(UserShopRoom room)
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble period = (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)((double)room.getUserShopRoomUnitProfit() * (1.0 + (double)room.getUserShopRoomBuff()) * (1.0 + (double)room.getUserShopRoomManagerProfit() / 100.0));
		return period;
	}

	/// <summary>
	/// latestMealId must be a key of the room's item map. The item's price is raised by
	/// profitability squared as a percent, then by (1 + buff): price 10, profitability 5 and buff
	/// 0.2 give 10 * 1.25 * 1.2 = 15.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CalTipsSalesPrice(UserShopRoom room, int latestMealId, UserEmployee ue)
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble toReturn = room.getUserShopRoomItemMap()[latestMealId].getShopItemSalesPrice();
		toReturn = (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)((double)toReturn * (1.0 + Math.Pow((double)ue.getEmployeeAbilityProfitability(), 2.0) / 100.0));
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)((double)toReturn * ((double)room.getUserShopRoomBuff() + 1.0));
	}

	/// <summary>
	/// Builds one multiplier from the manager and the room, then scales the item's sales price by a
	/// factor chosen by the room's maximum stock.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CalculateAllProfitAllSellItem(UserShopRoom room, UserShopItem item, UserEmployee manager)
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble ability = GetEmployeeProfit(manager);
		// 1.08 ^ (profit - 1) uses the boosted profit from GetEmployeeProfit, so items and skills
		// count here. It is multiplied by 10% per manager level above 1: profit 1 at manager level
		// 3 gives 1 * 1.2 = 1.2.
		CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble abilityMultiplyer = (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)(Math.Pow(1.08, ability - 1) * (1 + (((int)manager.getEmployeeLevel() - 1) * 0.1)));

		CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble effectMulti = GetManagerItemEffect_Profit(manager);

		// Adds the manager's hat and tie sale prices as (1 + sum / 15) and 20% per room level
		// above 1. With a multiplier of 1.2, a sum of 15 and room level 2, the result is 1.2 * 2 *
		// 1.2 = 2.88.
		abilityMultiplyer = (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)(abilityMultiplyer * (1 + (effectMulti / 15.0)) * (1 + (((int)room.getUserShopRoomLevel() - 1) * 0.2)));
	
		GameItem hatItem = null;
		
		if (manager.getEmployeeItem().ContainsKey ((CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)1)) {
			hatItem = manager.getEmployeeItem()[(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)1];
		}

		// A maximum stock of 0, 1 or 2 selects 8.5, 10.5 or 12.5. Any other value, 3 and up or
		// negative, selects 9.0. A price of 100 with multiplier 2.88 and stock max 1 gives 100 *
		// 10.5 * 2.88 = 3024.
		if ((int)room.getUserShopRoomStockMax () == 0) {
			return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)((double)item.getShopItemSalesPrice () * 8.5 * (double)abilityMultiplyer);
		} else if ((int)room.getUserShopRoomStockMax () == 1) {
			return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)((double)item.getShopItemSalesPrice () * 10.5 * (double)abilityMultiplyer);
		} else if ((int)room.getUserShopRoomStockMax () == 2) {
			return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)((double)item.getShopItemSalesPrice () * 12.5 * (double)abilityMultiplyer);
		} else {
			return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)((double)item.getShopItemSalesPrice () * 9.0 * (double)abilityMultiplyer);
		}
	}

	/// <summary>
	/// Sums the sale prices of the items in slots 1 and 2 of the manager's item map. An empty slot
	/// adds nothing, so a manager with no items gives 0, and items under any other key are not
	/// read.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetManagerItemEffect_Profit(UserEmployee manager)
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble baseValue = 0;
		GameItem hatItem = null;
		
		if (manager.getEmployeeItem().ContainsKey ((CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)1)) {
			hatItem = manager.getEmployeeItem()[(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)1];
			baseValue += hatItem.getItemSalePrice();
		}

		GameItem tieItem = null;

		if (manager.getEmployeeItem().ContainsKey ((CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)2)) {
			tieItem = manager.getEmployeeItem()[(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)2];
			baseValue += tieItem.getItemSalePrice();
		}
		return baseValue;
	}

	/// <summary>
	/// Same slot lookup as the profit version, but it sums each item's fame value truncated to int.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetManagerItemEffect_Fame(UserEmployee manager)
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble baseValue = 0;
		GameItem hatItem = null;
		
		if (manager.getEmployeeItem().ContainsKey ((CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)1)) {
			hatItem = manager.getEmployeeItem()[(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)1];
			baseValue += (int)hatItem.getItemFameValue();
		}
		
		GameItem tieItem = null;
		
		if (manager.getEmployeeItem().ContainsKey ((CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)2)) {
			tieItem = manager.getEmployeeItem()[(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)2];
			baseValue += (int)tieItem.getItemFameValue();
		}
		return baseValue;
	}

	/// <summary>
	/// Unity's int Random.Range(0, 100) draws 0 to 99, and success means the draw is below the
	/// ratio. With chance 20, charisma 1 and no skill bonus, the ratio is 40, so 40 of the 100
	/// draws succeed. A ratio of 100 or more always succeeds and one of 0 or less never does.
	/// </summary>
	public static bool CalculateEventSuccess(UserEmployee ue, CodeStage.AntiCheat.ObscuredTypes.ObscuredInt currentChance)
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble ratio = (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)((int)currentChance * (1.0 + (double)ue.getEmployeeAbilityCharisma()) * (1.0 + GetIfHasSuccessSkill(ue)));
		return (UnityEngine.Random.Range(0, 100) < ratio);
	}

	/// <summary>
	/// Starts from currentChance raised by the success-skill percent, then shifts it by how far the
	/// room's required abilities sit above or below 50.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CalculateBusinessSuccessRate(UserShopRoom room, UserEmployee ue, CodeStage.AntiCheat.ObscuredTypes.ObscuredInt currentChance)
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble baseSuccess = (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)((int)currentChance * (1.0 + GetIfHasSuccessSkill(ue) / 100.0));
		CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble req1 = 0;
		CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble req2 = 0;
		int hasReq = 0;
		
		// A requirement code of 0 or less means the room has no such requirement; hasReq counts
		// how many of the two are set.
		if ((int)room.getUserShopRoomReq1 () > 0) {
			hasReq++;
			req1 = ReturnRateScore ((int)room.getUserShopRoomReq1 (), ue);
		}

		if ((int)room.getUserShopRoomReq2 () > 0) {
			hasReq++;
			req2 = ReturnRateScore ((int)room.getUserShopRoomReq2 (), ue);
		}

		// One requirement scoring 70 scales the rate by 1 + 20 / 100 = 1.2, so a chance of 50
		// becomes 60.
		if (hasReq == 1) {
			baseSuccess *= (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)((1 + ((req1 - 50) / 100)));
		}
		// Two requirements weigh the first at 60% and the second at 40%: scores 70 and 40 blend to
		// 58, giving a factor of 1.08. A blend below 50 lowers the rate, and a blend of 0 halves
		// it.
		if (hasReq == 2) {
			baseSuccess *= (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)((1 + ((req1 * 0.6 + req2 * 0.4 - 50) / 100)));
		}
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)(baseSuccess);
	}

	/// <summary>
	/// Sums the four raw abilities each raised to the power 1.5, adds 3 plus subtype ^ 1.5 for each
	/// skill, then multiplies by 1 + match / 2. A match score of 1 therefore adds 50% and a score
	/// of 2 doubles the value.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CalculateCPValue(UserShopRoom room, UserEmployee ue)
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble cpValue = (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)0.0;

		// Abilities of 4, 9, 0 and 1 contribute 8 + 27 + 0 + 1 = 36 before skills.
		cpValue += (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)(Math.Pow((double)ue.getEmployeeAbilityProfitability (), 1.5));
		cpValue += (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)(Math.Pow((double)ue.getEmployeeAbilityFame (), 1.5));
		cpValue += (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)(Math.Pow((double)ue.getEmployeeAbilityCharisma (), 1.5));
		cpValue += (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)(Math.Pow((double)ue.getEmployeeAbilitySpeed (), 1.5));
		 
		// Reads skill keys 1 through Count in turn, so it relies on skills being stored under
		// consecutive keys starting at 1.
		for (int i = 1; i <= ue.getEmployeeSkillMap ().Count; i++) {
			GameCombo comb = ue.getEmployeeSkillMap()[(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)i];
			cpValue += (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)(3 + Math.Pow ((double)comb.getGameComboSubType (), 1.5));
		}
		
		// matching / 2.0 is double division, so a score of 1 gives a factor of 1.5 rather than 1.
		int matching = CheckIfMatchRoom (room, ue);
		
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)(cpValue*(1+matching/2.0));
	}

	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetIfHasSuccessSkill(UserEmployee ue)
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble toReturn = 0.0;
		return toReturn;
	}

	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetHasInvestmentSavingCostSkill(UserEmployee ue)
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble toReturn = 0.0;
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)toReturn;
	}

	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetIfHasProfitSkill(UserEmployee ue, UserShopRoom room)
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble toReturn = 0.0;
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)toReturn;
	}

	/// <summary>
	/// k is the room level and t the unlock level. The cost is 50 + max(5(t - 1), (t - 1)k) + 50(k
	/// - 1), so the middle term grows 5 per unlock step until the level passes 5 and the level
	/// takes over. With t = 3 and k = 4: 50 + max(10, 8) + 150 = 210.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CalculateShopRoomUpgradeChips(UserShopRoom room)
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredInt k = room.getUserShopRoomLevel();
		CodeStage.AntiCheat.ObscuredTypes.ObscuredInt t = room.getUserShopRoomUnlockLevel();
		CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble cost = (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)(50 + Math.Max(5 * ((int)t - 1), ((int)t - 1) * (int)k) + (((int)k - 1) * 50));
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)cost;
	}

	/// <summary>
	/// Each type-9 skill adds its effect as a percent to a 1.0 multiplier; the percents are summed,
	/// not compounded. The product is rounded to even and never falls below 10. Stock 40 with two
	/// 25% skills gives 40 * 1.5 = 60; stock 5 with no skills gives 10.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CalculateStock(UserShopItem item, UserEmployee ue)
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble value = item.getShopItemStock();
		double toMulti = (1.0);

		foreach (GameCombo skill in ue.getEmployeeSkillMap().Values)
		{
			if ((int)skill.getGameComboType() == 9)
			{
				toMulti += ((double)skill.getGameComboEffect() / 100.0);
			}
		}

		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)Math.Max(10.0, Math.Round((double)value * toMulti));
	}

	/// <summary>
	/// Level 0 returns the base cost unchanged and later levels return base * level, so levels 0
	/// and 1 cost the same and level 3 costs three times the base.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CalculateItemUpgradeCost(UserShopItem _usi)
	{
		if ((int)_usi.getShopItemLevel() == 0)
		{
			return _usi.getShopItemUpgradeCost();
		}
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)((double)_usi.getShopItemUpgradeCost() * (int)_usi.getShopItemLevel());
	}

	/// <summary>
	/// Same rule as the upgrade cost, applied to the sales price.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CalculateItemSalesPrice(UserShopItem _usi)
	{
		if ((int)_usi.getShopItemLevel() == 0)
		{
			return _usi.getShopItemSalesPrice();
		}
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)((double)_usi.getShopItemSalesPrice() * (int)_usi.getShopItemLevel());
	}

	/// <summary>
	/// Room level plus 2, capped at 8 before skills. Every type-1 skill of the employee in slot 1
	/// then adds its effect, which can take the total past 8: level 7 with one skill of effect 2
	/// gives 10.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt CalculateMaxCap(UserShopRoom room)
	{
		int toReturn = Math.Min(8, (int)room.getUserShopRoomLevel() + 2);
		if (room.getUserShopRoomEmployeeMap().ContainsKey((CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)1))
		{
			UserEmployee manager = room.getUserShopRoomEmployeeMap()[(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)1];
			foreach (GameCombo skill in manager.getEmployeeSkillMap().Values)
			{
				if ((int)skill.getGameComboType() == 1)
				{
					toReturn += (int)skill.getGameComboEffect();
				}
			}
		}
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)toReturn;
	}

	/// <summary>
	/// Only items above level 0 count. A tenth of each one's sales price is summed and multiplied
	/// by the missing stock: items priced 50 and 30 with stock 4 of 10 give 8 * 6 = 48. When stock
	/// is above its maximum the result is negative.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetRefillCost(UserShopRoom room)
	{
		double total = 0.0;
		foreach (UserShopItem item in room.getUserShopRoomItemMap().Values)
		{
			if ((int)item.getShopItemLevel() > 0)
			{
				total += (double)item.getShopItemSalesPrice() / 10.0;
			}
		}
		double finalResult = total * ((int)room.getUserShopRoomStockMax() - (int)room.getUserShopRoomStock());
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)finalResult;
	}

	/// <summary>
	/// The database room with the same ID supplies the base visitors, which grow 20% compounded per
	/// level above 1: a base of 100 at level 3 gives 100 * 1.44 = 144.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble ShopVisitorGrowth(UserShopRoom room)
	{
		UserShopRoom origin = ShopRoomDatabase.getInstance().GetShopRoomMap()[(int)room.getUserShopRoomID()];
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)((int)origin.getUserShopRoomVisitor() * System.Math.Pow(1.2, (int)room.getUserShopRoomLevel() - 1));
	}

	/// <summary>
	/// Adds 10% of the database's price for this item to its current price, so each use steps it up
	/// by the same fixed amount instead of compounding: base 50 and current 70 give 75.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble ShopitemSalesGrowth(UserShopRoom room, UserShopItem item)
	{
		UserShopItem origin = ShopItemDatabase.getInstance().GetShopItemMap_ByShopID((int)room.getUserShopRoomID())[(int)item.getShopItemID()];
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)((double)item.getShopItemSalesPrice() + ((double)origin.getShopItemSalesPrice() * 0.1d));
	}

	/// <summary>
	/// The result is only the profile's coin balance; nothing else is added.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CalculateTotalNetWorth_ChangeCashOnly()
	{
		UserProfile userProfile = StaticHelper.GetUserProfile();
		CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble finalCash = userProfile.getUserCoins();
		return finalCash;
	}

	/// <summary>
	/// Needed experience is ten times the level, computed in int and widened to long: level 5 needs
	/// 50.
	/// </summary>
	public static long GetUserNextLevelExp(int currentLevel)
	{
		return currentLevel * 10;
	}

	/// <summary>
	/// Shows current and needed experience, e.g. "35/50" for a level-5 player with 35 experience.
	/// </summary>
	public static string ConvertUserExpToText(UserProfile up)
	{
		return up.getUserExp() + "/" + GetUserNextLevelExp((int)up.getUserLv());
	}

	/// <summary>
	/// Same ten-per-level rule as the player level, kept as int.
	/// </summary>
	public static int GetMallNextLevelExp(int currentLevel)
	{
		int need = currentLevel * 10;
		return need;
	}

	public static string ConvertMallExpToText(UserProfile up)
	{
		return up.getUserMallExp() + "/" + GetMallNextLevelExp((int)up.getUserMallLv());
	}

	/// <summary>
	/// Twenty plus ten per level: level 3 holds 50.
	/// </summary>
	public static int GetInventoryCapByLevel(int currentLevel)
	{
		return 20 + currentLevel * 10;
	}

	/// <summary>
	/// Twenty plus five per room level: level 4 gives 40.
	/// </summary>
	public static int CalculateUserStockMax(UserShopRoom room)
	{
		return 20 + (int)room.getUserShopRoomLevel() * 5;
	}

	/// <summary>
	/// floorNum must be a key of the profile's room map. Unity's int Random.Range(1, 5) returns 1
	/// to 4, and the summed type-2 skill percents of the slot-1 employee cut that value. A draw of
	/// 3 with 20% in total gives 3 * 0.8 = 2.4; totals above 100% make the factor negative.
	/// </summary>
	public static float CalculateShopRoomVisitorFactor(int floorNum)
	{
		UserShopRoom room = StaticHelper.GetUserProfile().getUserShopRoomMap()[(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)floorNum];
		float toMulti = 0f;
		if (room.getUserShopRoomEmployeeMap().ContainsKey ((CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)1) ) {
			UserEmployee manager = room.getUserShopRoomEmployeeMap()[(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)1];
			foreach (GameCombo skill in manager.getEmployeeSkillMap().Values)
			{
				if ((int)skill.getGameComboType() == 2)
				{
					toMulti += (float)(double)skill.getGameComboEffect();
				}
			}
		}
		return UnityEngine.Random.Range(1, 5) * (1f - (toMulti / 100f));
	}

	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GenerateSalary(CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble level, int type, bool isCelerbity = false)
	{
		// Per-level growth rate: 10%, or 20% when isCelerbity is set.
		double baseMulti = 0.1;

		if (isCelerbity)
		{
			baseMulti = 0.2;
		}

		double baseValue = 10.0;
		switch ((EmployeeJobType)type)
		{
		case EmployeeJobType.Clerk:
			baseValue = 10.0;
			break;
		case EmployeeJobType.Designer:
			baseValue = 18.0;
			break;
		case EmployeeJobType.Accountant:
			baseValue = 22.0;
			break;
		case EmployeeJobType.Programmer:
			baseValue = 28.0;
			break;
		case EmployeeJobType.Architect:
			baseValue = 32.0;
			break;
		case EmployeeJobType.Marketer:
			baseValue = 26.0;
			break;
		case EmployeeJobType.Engineer:
			baseValue = 32.0;
			break;
		case EmployeeJobType.Singer:
			baseValue = 40.0;
			break;
		case EmployeeJobType.Actor:
			baseValue = 45.0;
			break;
		case EmployeeJobType.Tycoon:
			baseValue = 120.0;
			break;
		case EmployeeJobType.MovieDirector:
			baseValue = 100.0;
			break;
		case EmployeeJobType.Athlete:
			baseValue = 135.0;
			break;
		case EmployeeJobType.SportManager:
			baseValue = 100.0;
			break;
		case EmployeeJobType.Scientist:
			baseValue = 50.0;
			break;
		case EmployeeJobType.Politician:
			baseValue = 65.0;
			break;
		}
		// The result compounds the rate over the level: a non-celebrity at level 10 gets 1.1 ^ 10,
		// about 2.59, and a celebrity about 6.19.
		double toReturn = Math.Pow((1.0 + baseMulti), level);
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)toReturn;
	}

	/// <summary>
	/// At level 0 or below, rarities 1 to 3 need 1. Above that, rarity 1 needs 5 plus 2 per level
	/// past 1, rarity 2 needs 8 plus 4, and rarity 3 needs 10 plus 5, so rarity 2 at level 3 needs
	/// 16. Any other rarity reaches the final formula: level 3 gives 25.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GetEmployeeNeedExp(UserEmployee ue)
	{
		if ((int)ue.getEmployeeLevel() <= 0)
		{
			switch ((int)ue.getEmployeeRarity())
			{
				case 1:
					return (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)1;
				case 2:
					return (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)1;
				case 3:
					return (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)1;
			}
		}
		else
		{
			switch ((int)ue.getEmployeeRarity())
			{
				case 1:
					return (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(5 + (((int)ue.getEmployeeLevel()-1) * 2));
				case 2:
					return (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(8 + (((int)ue.getEmployeeLevel()-1) * 4));
				case 3:
					return (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(10 + (((int)ue.getEmployeeLevel()-1) * 5));
			}
		}

		//default type
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)(10 + (((int)ue.getEmployeeLevel()) * 5));
	}

	/// <summary>
	/// Current experience over the amount GetEmployeeNeedExp returns, e.g. "7/16".
	/// </summary>
	public static string ConvertEmployeeExpToText(UserEmployee ue)
	{
		return ue.getEmployeeExp() + "/" + GetEmployeeNeedExp(ue);
	}

	/// <summary>
	/// Adds every equipped item's charisma to the raw stat, then applies the type-10 skills one
	/// after another. Each raises the running total by its percent, so they compound, and the float
	/// result is truncated. Base 10 plus an item worth 2 with two 10% skills gives 12 * 1.1 * 1.1 =
	/// 14.52, returned as 14.
	/// </summary>
	public static int GetEmployeeCharisma(UserEmployee ue)
	{
		float baseStat2 = (int)ue.getEmployeeAbilityCharisma();
		foreach (GameItem item in ue.getEmployeeItem().Values)
		{
			baseStat2 += (int)item.getItemCharismaValue();
		}
		foreach (GameCombo skill in ue.getEmployeeSkillMap().Values)
		{
			if ((int)skill.getGameComboType() == 10)
			{
				baseStat2 += baseStat2 * (float)(double)skill.getGameComboEffect() / 100f;
			}
		}
		return (int)baseStat2;
	}

	/// <summary>
	/// Same pattern as charisma, using item profit values and type-11 skills, but in double and
	/// without truncation, so 14.52 stays 14.52.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetEmployeeProfit(UserEmployee ue)
	{
		double baseStat2 = ue.getEmployeeAbilityProfitability();
		foreach (GameItem item in ue.getEmployeeItem().Values)
		{
			baseStat2 += (int)item.getItemProfitValue();
		}
		foreach (GameCombo skill in ue.getEmployeeSkillMap().Values)
		{
			if ((int)skill.getGameComboType() == 11)
			{
				baseStat2 += baseStat2 * ((double)skill.getGameComboEffect() / 100.0);
			}
		}
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)baseStat2;
	}

	/// <summary>
	/// Same pattern using item speed values and type-13 skills, truncated to int at the end.
	/// </summary>
	public static int GetEmployeeSpeed(UserEmployee ue)
	{
		float baseStat2 = (int)ue.getEmployeeAbilitySpeed();
		foreach (GameItem item in ue.getEmployeeItem().Values)
		{
			baseStat2 += (int)item.getItemSpeedValue();
		}
		foreach (GameCombo skill in ue.getEmployeeSkillMap().Values)
		{
			if ((int)skill.getGameComboType() == 13)
			{
				baseStat2 += baseStat2 * (((float)(double)skill.getGameComboEffect()) / 100f);
			}
		}
		return (int)baseStat2;
	}

	/// <summary>
	/// Same pattern using item fame values and type-12 skills, truncated to int.
	/// </summary>
	public static int GetEmployeeFame(UserEmployee ue)
	{
		float baseStat2 = (int)ue.getEmployeeAbilityFame();
		foreach (GameItem item in ue.getEmployeeItem().Values)
		{
			baseStat2 += (int)item.getItemFameValue();
		}
		foreach (GameCombo skill in ue.getEmployeeSkillMap().Values)
		{
			if ((int)skill.getGameComboType() == 12)
			{
				baseStat2 += baseStat2 * (((float)(double)skill.getGameComboEffect()) / 100f);

			}
		}
		return (int)baseStat2;
	}

	/// <summary>
	/// The count starts at 1 and adds every employee in the profile with the same rarity and a
	/// level above 0, so it is the number of the hire being priced. The price is that count times a
	/// rate that steps up at fixed counts.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GetEmployeeHireCost_Coin(UserEmployee ue)
	{
		int rarity = (int)ue.getEmployeeRarity();
		UserProfile up = StaticHelper.GetUserProfile();
		int unlockedCount = 1;
		int toReturn = 0;
		foreach (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt currentKey in up.getUserEmployeeMap().Keys)
		{
			if ((int)up.getUserEmployeeMap()[currentKey].getEmployeeRarity() == rarity && (int)up.getUserEmployeeMap()[currentKey].getEmployeeLevel() > 0)
			{
				unlockedCount++;
			}
		}
		// For rarity 1 with 7 already unlocked, the count is 8, which falls in the 7 to 11 band at
		// 250, so the hire costs 2000. A rarity outside 1 to 4 matches no case and costs 0.
		switch ((int)ue.getEmployeeRarity())
		{
		case 1:
			if (unlockedCount < 7)
			{
				toReturn = 100 * unlockedCount;
			}
			else if (unlockedCount >= 7 && unlockedCount < 12)
			{
				toReturn = 250 * unlockedCount;
			}
			else if (unlockedCount >= 12 && unlockedCount < 16)
			{
				toReturn = 400 * unlockedCount;
			}
			else if (unlockedCount >= 16 && unlockedCount < 20)
			{
				toReturn = 600 * unlockedCount;
			}
			else
			{
				toReturn = 800 * unlockedCount;
			}
			break;
		case 2:
			if (unlockedCount < 3)
			{
				toReturn = 300 * unlockedCount;
			}
			else if (unlockedCount >= 3 && unlockedCount < 6)
			{
				toReturn = 500 * unlockedCount;
			}
			else if (unlockedCount >= 6 && unlockedCount < 9)
			{
				toReturn = 800 * unlockedCount;
			}
			else if (unlockedCount >= 9 && unlockedCount < 12)
			{
				toReturn = 1000 * unlockedCount;
			}
			else if (unlockedCount >= 12 && unlockedCount < 16)
			{
				toReturn = 1500 * unlockedCount;
			}
			else
			{
				toReturn = 2000 * unlockedCount;
			}
			break;
		case 3:
			if (unlockedCount < 5)
			{
				toReturn = 3000 * unlockedCount;
			}
			else if (unlockedCount >= 5 && unlockedCount < 12)
			{
				toReturn = 5000 * unlockedCount;
			}
			else
			{
				toReturn = 8000 * unlockedCount;
			}
			break;
		case 4:
			toReturn = 20000 * unlockedCount;
			break;
		}
		return toReturn;
	}

	/// <summary>
	/// The base is rarity * 10, replaced by 30, 40 or 60 for rarities 2, 3 and 4. Each unlocked
	/// employee of the same rarity then adds 2, 5, 10 or 50. Unlike the coin price, this count
	/// starts at 0: rarity 3 with 2 unlocked costs 40 + 20 = 60.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GetEmployeeHireCost_Gem(UserEmployee ue)
	{
		ObscuredInt toReturn = ((int)ue.getEmployeeRarity() * 10);
		ObscuredInt rarity = ue.getEmployeeRarity();

		if (rarity == 2)
		{
			toReturn = (ObscuredInt)30;
		}
		else if (rarity == 3)
		{
			toReturn = (ObscuredInt)40;
		}
		else if (rarity == 4)
		{
			toReturn = (ObscuredInt)60;
		}
		UserProfile up = StaticHelper.GetUserProfile();
		ObscuredInt unlockedNumber = (ObscuredInt)0;
		foreach (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt currentKey in up.getUserEmployeeMap().Keys)
		{
			if ((int)up.getUserEmployeeMap()[currentKey].getEmployeeRarity() == (int)rarity && (int)up.getUserEmployeeMap()[currentKey].getEmployeeLevel() > 0)
			{
				unlockedNumber++;
			}
		}
		if (rarity == (ObscuredInt)1)
		{
			toReturn = (ObscuredInt)((int)toReturn + (int)unlockedNumber * 2);
		}
		else if (rarity == (ObscuredInt)2)
		{
			toReturn = (ObscuredInt)((int)toReturn + (int)unlockedNumber * 5);
		}
		else if (rarity == (ObscuredInt)3)
		{
			toReturn = (ObscuredInt)((int)toReturn + (int)unlockedNumber * 10);
		}
		else if (rarity == (ObscuredInt)4)
		{
			toReturn = (ObscuredInt)((int)toReturn + (int)unlockedNumber * 50);
		}
		return toReturn;
	}

	/// <summary>
	/// Levels 1 to 5 read the table 20, 50, 100, 150 and 200. Any other level uses level * 50, so
	/// level 6 gives 300 and level 0 gives 0. Rarity then multiplies the result: level 3 at rarity
	/// 2 costs 200.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetEmployeePromoteCost(UserEmployee ue)
	{
		double toReturn = 200.0;
		switch ((int)ue.getEmployeeLevel())
		{
		case 1:
			toReturn = 20.0;
			break;
		case 2:
			toReturn = 50.0;
			break;
		case 3:
			toReturn = 100.0;
			break;
		case 4:
			toReturn = 150.0;
			break;
		case 5:
			toReturn = 200.0;
			break;
		default:
			toReturn = (int)ue.getEmployeeLevel()*50;
			break;
		}
		toReturn *= (int)ue.getEmployeeRarity ();
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)toReturn;
	}

	public static bool CheckIfSkillFitRoom(UserShopRoom _usr, GameCombo _gc)
	{
		return true;
	}

	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ConvertItemExpToLevel(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt IndustryType, CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ItemID, CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Exp)
	{
		return (ObscuredInt)2;
	}

	public static string ConvertItemExpToText(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt IndustryType, CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ItemID, CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Exp)
	{
        return "10/20";
	}

	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ConvertItemScoreToStar(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt IndustryType, CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ItemID, CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Score)
	{
		return (ObscuredInt)1;
	}

	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble ConvertShopRoomExpectedLike(UserShopRoom _usr)
	{
		double a = (double)80;
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)a;
	}

	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble ConvertRestockItemTime(UserShopRoom _usr, int itemID)
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble realResult = (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)(double)120000;
		return realResult;
	}

	/// <summary>
	/// Room ID 30 uses its own lower table for item IDs 2 to 5, and every other room uses 30, 150,
	/// 420 and 900. In both cases an item ID outside 2 to 5 falls through to 999.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ShopItemNeedExp(UserShopRoom _usr, int itemID)
	{
		if ((int)_usr.getUserShopRoomID () == 30) {
			switch (itemID) {
			case 2:
				return 8;
			case 3:
				return 50;
				
			case 4:
				return 200;
			case 5:
				return 450;
			default:
				break;
			}
		} else {
			switch (itemID) {
			case 2:
				return (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)30;
			case 3:
				return (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)150;
				
			case 4:
				return (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)420;
				
			case 5:
				return (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)900;
				
			default:
				break;
			}
		}
		
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)999;
	}

	/// <summary>
	/// The rank number is cast straight to RankGradeEnum, so the enum's values must line up with
	/// ranks 0 to 13.
	/// </summary>
	public static RankGradeEnum ConvertShopRoomItemDifficulty(UserShopItem _usi)
	{
		return (RankGradeEnum)GetRewardRank(_usi);
	}

	/// <summary>
	/// Same direct cast, from the rank GetAbilityRank returns.
	/// </summary>
	public static RankGradeEnum ManagerAbilityToShopGrade(int abilityId, double shopReq, UserEmployee _ue)
	{
		return (RankGradeEnum)GetAbilityRank(abilityId, shopReq, _ue);
	}


	public static int GetRoomLvScore(UserShopItem _usi, UserShopRoom _usr)
	{
		int toReturn = 500;

		return toReturn;
	}

	public static int GetJobTypeScore(UserShopItem _usi, UserShopRoom _usr)
	{
		int toReturn = 500;
		
		return toReturn;
	}

	public static int GetAbilityScore(UserShopItem _usi, UserEmployee _ue)
	{
		int toReturn = 500;
		
		return toReturn;
	}

	public static int GetVisitorScore(UserShopItem _usi, UserShopRoom _usr)
	{
		int toReturn = 500;
		
		return toReturn;
	}

	public static int GetIssueScore(UserShopItem _usi)
	{
		int toReturn = 500;

		return toReturn;
	}

	public static int GetInvestmentScore(UserShopItem _usi)
	{
		int toReturn = 500;
		
		return toReturn;
	}

	public static int GetRewardRank(UserShopItem _usi)
	{
		ObscuredDouble baseData = 0;
		if (baseData <= 10)
		{
			return 0;
		}
		if (baseData <= 15)
		{
			return 1;
		}
		if (baseData <= 20)
		{
			return 2;
		}
		if (baseData <= 25)
		{
			return 3;
		}
		if (baseData <= 30)
		{
			return 4;
		}
		if (baseData <= 35)
		{
			return 5;
		}
		if (baseData <= 40)
		{
			return 6;
		}
		if (baseData <= 45)
		{
			return 7;
		}
		if (baseData <= 50)
		{
			return 8;
		}
		if (baseData <= 55)
		{
			return 9;
		}
		if (baseData <= 60)
		{
			return 10;
		}
		if (baseData <= 65)
		{
			return 11;
		}
		if (baseData <= 70)
		{
			return 12;
		}
		return 13;
	}

	/// <summary>
	/// Picks a raw ability by the codes ReturnRateScore uses, with unknown codes reading 0. The
	/// value is then bucketed in steps of 5 above 10: up to 10 is rank 0, up to 15 rank 1, and so
	/// on to 70 at rank 12, with anything above 70 at rank 13. Fame 33 gives rank 5.
	/// </summary>
	public static int GetAbilityRank(int abilityId, double shopReq, UserEmployee _ue)
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble baseData = 0;
		if (abilityId == 1)
		{
			baseData = _ue.getEmployeeAbilityProfitability();
		}
		else if (abilityId == 2)
		{
			baseData = _ue.getEmployeeAbilitySpeed();
		}
		else if (abilityId == 3)
		{
			baseData = _ue.getEmployeeAbilityFame();
		}
		else if (abilityId == 4)
		{
			baseData = _ue.getEmployeeAbilityCharisma();
		}
		if (baseData <= 10)
		{
			return 0;
		}
		if (baseData <= 15)
		{
			return 1;
		}
		if (baseData <= 20)
		{
			return 2;
		}
		if (baseData <= 25)
		{
			return 3;
		}
		if (baseData <= 30)
		{
			return 4;
		}
		if (baseData <= 35)
		{
			return 5;
		}
		if (baseData <= 40)
		{
			return 6;
		}
		if (baseData <= 45)
		{
			return 7;
		}
		if (baseData <= 50)
		{
			return 8;
		}
		if (baseData <= 55)
		{
			return 9;
		}
		if (baseData <= 60)
		{
			return 10;
		}
		if (baseData <= 65)
		{
			return 11;
		}
		if (baseData <= 70)
		{
			return 12;
		}
		return 13;
	}

	public static int GetRewardMoney(UserShopItem _usi)
	{
		int toReturn = 500;
		
		return toReturn;
	}

	public static int GetRewardFdPoint(UserShopItem _usi)
	{
		int toReturn = 500;
		
		return toReturn;
	}

	public static int GetRewardXP(UserShopItem _usi)
	{
		int toReturn = 500;
		
		return toReturn;
	}
	// Monthly Report
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GetTotalVisitors()
	{
		// Sums the visitor counts without resetting them.
		return GetTotalVisitors(false);
	}
	/// <summary>
	/// When cleanData is true, each counted room's visitor count is reset to zero after it is
	/// added, so a second call returns zero. The loop runs from key 1 up to Count, so a room keyed
	/// above Count is not counted.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GetTotalVisitors(bool cleanData)
	{
		ObscuredInt visitor = 0;
		UserProfile user = StaticHelper.GetUserProfile();
		for (int i = 1; i <= user.getUserShopRoomMap().Count; i++)
		{
			if (user.getUserShopRoomMap().ContainsKey(i))
			{
				visitor += (ObscuredInt)(int)user.getUserShopRoomMap()[i].getUserShopRoomVisitor();
				if (cleanData)
				{
					user.getUserShopRoomMap()[i].setUserShopRoomVisitor((ObscuredInt)0);
				}
			}
		}
		return visitor;
	}
	/// <summary>
	/// Sums the levels of every room in the profile's map, whatever their keys: levels 3, 2 and 5
	/// give 10.
	/// </summary>
	public static int GetTowerRank()
	{
		int towerLevel = 0;
		foreach (UserShopRoom area in StaticHelper.GetUserProfile().getUserShopRoomMap().Values)
		{
			towerLevel += (int)area.getUserShopRoomLevel();
		}
		return towerLevel;
	}
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetMonthlyHappiness()
	{
		UserProfile user = StaticHelper.GetUserProfile();
		ObscuredDouble total = 0;
		ObscuredDouble floorCount = 0;
		// Keys 1 to Count minus one, with gaps skipped. The average divides only by the rooms
		// found, so with no rooms it returns 0 instead of dividing by zero.
		for (int i = 1; i < user.getUserShopRoomMap().Count; i++)
		{
			if (user.getUserShopRoomMap().ContainsKey(i))
			{
				total += user.getUserShopRoomMap()[i].getUserShopRoomVisitorLike();
				floorCount++;
			}
		}
		if ((double)floorCount > 0.0)
		{
			// The average goes through float before it widens back to double, so it keeps only
			// float precision.
			return (double)((float)((double)total / (double)floorCount));
		}
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)0.0;
	}

	/// <summary>
	/// Goes through GetTotalVisitors(true), so every counted room's visitors are zeroed and a
	/// second call returns 0.
	/// </summary>
	public static float GetMonthlyVisitorAndCleanData()
	{
		ObscuredInt visitor = GetTotalVisitors(true);
		return (int)visitor;
	}

	/// <summary>
	/// Reads the monthly profit and then zeroes it, so only the first call after profit accrues
	/// returns it; a second call returns 0.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetMonthlyIncome()
	{
		UserProfile user = StaticHelper.GetUserProfile();
		ObscuredDouble profit = user.getUserMonthlyProfit();
		user.setUserMonthlyProfit((CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)0.0);
		return profit;
	}
	/// <summary>
	/// Same read-then-zero step for the monthly cost.
	/// </summary>
	public static double GetMonthlyCost()
	{
		UserProfile user = StaticHelper.GetUserProfile();
		ObscuredDouble cost = user.getUserMonthlyCost();
		user.setUserMonthlyCost((CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)0.0);
		return (double)cost;
	}
	/// <summary>
	/// The grade is random: Unity's int Range draws 0 to 79, bucketed like GetAbilityRank. Grade 0
	/// covers 11 draws (0 to 10), grades 1 to 12 cover 5 draws each, and grade 13 covers the 9
	/// draws from 71 to 79.
	/// </summary>
	public static int GetMonthlyGrade()
	{
		ObscuredDouble result = UnityEngine.Random.Range(0, 80);
		if (result <= 10)
		{
			return 0;
		}
		if (result <= 15)
		{
			return 1;
		}
		if (result <= 20)
		{
			return 2;
		}
		if (result <= 25)
		{
			return 3;
		}
		if (result <= 30)
		{
			return 4;
		}
		if (result <= 35)
		{
			return 5;
		}
		if (result <= 40)
		{
			return 6;
		}
		if (result <= 45)
		{
			return 7;
		}
		if (result <= 50)
		{
			return 8;
		}
		if (result <= 55)
		{
			return 9;
		}
		if (result <= 60)
		{
			return 10;
		}
		if (result <= 65)
		{
			return 11;
		}
		if (result <= 70)
		{
			return 12;
		}
		return 13;
	}

    

	/// <summary>
	/// Scores how well the employee's job fits the room's event type: 2 for the best fit, 1 for a
	/// partial fit, and 0 for no fit or an unlisted room type. Only the branch of the matching room
	/// type is checked. A Lab gives 2 for a Scientist and 1 for an Engineer, which CalculateCPValue
	/// turns into factors of 2 and 1.5.
	/// </summary>
	public static int CheckIfMatchRoom(UserShopRoom room, UserEmployee ue)
	{
		int roomId = (int)room.getUserShopRoomEventType ();
		EmployeeJobType managerId = (EmployeeJobType)(int)ue.getEmployeeJobType ();
		if (roomId == (int)RoomEventType.Restaurant) {
			if (managerId == EmployeeJobType.Chef ) {
				return 2;
			}
		} 
		else if (roomId == (int)RoomEventType.Art) {
			if (managerId == EmployeeJobType.Actor || managerId == EmployeeJobType.Singer || managerId == EmployeeJobType.Designer) {
				return 1;
			}
			if (managerId == EmployeeJobType.Artist) {
				return 2;
			}	
		}
		else if (roomId == (int)RoomEventType.IT) {
			if (managerId == EmployeeJobType.Engineer || managerId == EmployeeJobType.Programmer ) {
				return 1;
			}
			if (managerId == EmployeeJobType.ITGenius) {
				return 2;
			}
		}
		else if (roomId == (int)RoomEventType.Banking) {
			if (managerId == EmployeeJobType.Marketer ) {
				return 1;
			}
			if (managerId == EmployeeJobType.Tycoon) {
				return 2;
			}
		}	
		else if (roomId == (int)RoomEventType.City) {
			if (managerId == EmployeeJobType.Politician ) {
				return 1;
			}
			if (managerId == EmployeeJobType.Tycoon) {
				return 2;
			}
		}
		else if (roomId == (int)RoomEventType.Theatre || roomId == (int)RoomEventType.Tvshow) {
			if (managerId == EmployeeJobType.Actor) {
				return 1;
			}
			if (managerId == EmployeeJobType.MovieDirector) {
				return 2;
			}
		}
		else if (roomId == (int)RoomEventType.Touristcity) {
			if (managerId == EmployeeJobType.Chef ) {
				return 1;
			}
		}
		else if (roomId == (int)RoomEventType.Socialmedia) {
			if (managerId == EmployeeJobType.Engineer || managerId == EmployeeJobType.ITGenius ) {
				return 1;
			}
		}
		else if (roomId == (int)RoomEventType.Stadium) {
			if (managerId == EmployeeJobType.Chef || managerId == EmployeeJobType.SportManager ) {
				return 1;
			}
		}
		else if (roomId == (int)RoomEventType.Worldbank) {
			if (managerId == EmployeeJobType.Tycoon || managerId == EmployeeJobType.Politician ) {
				return 1;
			}
		}	
		else if (roomId == (int)RoomEventType.Lab) {
			if (managerId == EmployeeJobType.Engineer || managerId == EmployeeJobType.ITGenius ) {
				return 1;
			}
			if (managerId == EmployeeJobType.Scientist) {
				return 2;
			}
		}
		else if (roomId == (int)RoomEventType.Building) {
			if (managerId == EmployeeJobType.Engineer || managerId == EmployeeJobType.Architect ) {
				return 1;
			}
		}	
		else if (roomId == (int)RoomEventType.Customerservice) {
			if (managerId == EmployeeJobType.Tycoon ) {
				return 1;
			}
			if (managerId == EmployeeJobType.Politician) {
				return 2;
			}
		}
		else if (roomId == (int)RoomEventType.Karaoke) {
			if (managerId == EmployeeJobType.Tycoon) {
				return 2;
			}
			if (managerId == EmployeeJobType.Singer) {
				return 2;
			}
		}
		else if (roomId == (int)RoomEventType.Pastbakery) 
		{
			if (managerId == EmployeeJobType.Chef) {
				return 2;
			}
		}
		else if (roomId == (int)RoomEventType.Advertisement)
		{
			if (managerId == EmployeeJobType.Accountant)
			{
				return 1;
			}
			if (managerId == EmployeeJobType.Politician)
			{
				return 2;
			}
			if (managerId == EmployeeJobType.Tycoon)
			{
				return 2;
			}
		}
		else if (roomId == (int)RoomEventType.Museum) 
		{
			if (managerId == EmployeeJobType.Scientist) {
				return 2;
			}
		}
		else if (roomId == 19) 
		{
			if (managerId == EmployeeJobType.Chef) {
				return 2;
			}
		}
		else if (roomId == (int)RoomEventType.PopStar) 
		{
			if (managerId == EmployeeJobType.Athlete || managerId == EmployeeJobType.SportManager) {
				return 2;
			}
		}
		else if (roomId == (int)RoomEventType.Loveholic) 
		{
			if (managerId == EmployeeJobType.Designer || managerId == EmployeeJobType.Athlete || managerId == EmployeeJobType.SportManager) {
				return 1;
			}
		}
		else if (roomId == (int)RoomEventType.Stockmarket) 
		{
			if ( managerId == EmployeeJobType.Actor||managerId == EmployeeJobType.MovieDirector) {
				return 1;
			}
			if (managerId == EmployeeJobType.Tycoon) {
				return 2;
			}
		}
		return 0;
	}

	/// <summary>
	/// Starts at 10 and, for each filled slot 1 to 3, adds twice the rarity plus the raw charisma;
	/// other keys are not read. It then raises the total by 2% per budgetId point, caps it at 100
	/// and truncates. One rarity-2 employee with charisma 6 and budgetId 10 gives (10 + 4 + 6) *
	/// 1.2 = 24.
	/// </summary>
	public static int CalSucceed(int campaign_id, Dictionary<int, UserEmployee> _pickedUe, int budgetId)
	{
		float result = 10.0f;
		if (_pickedUe.ContainsKey (1)) {
			result += 2*(int)_pickedUe[1].getEmployeeRarity();
			result += (float)_pickedUe[1].getEmployeeAbilityCharisma();
		}
		if (_pickedUe.ContainsKey (2)) {
			result += 2*(int)_pickedUe[2].getEmployeeRarity();
			result += (float)_pickedUe[2].getEmployeeAbilityCharisma();
		}
		if (_pickedUe.ContainsKey (3)) {
			result += 2*(int)_pickedUe[3].getEmployeeRarity();
			result += (float)_pickedUe[3].getEmployeeAbilityCharisma();
		}
		result *= (1f+ (budgetId / 100f)*2);
		if (result >= 100f) {
			result = 100f;
		}
		return (int)result;
	}

	/// <summary>
	/// The curve plus half a curve per level above 1: a curve of 100 at level 3 gives 100 + 100 * 2
	/// / 2 = 200.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetMapHouseUpgradeCost(UserShopRoom curentRoom)
	{
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)(curentRoom.getUserShopRoomUpgradeCurve() + curentRoom.getUserShopRoomUpgradeCurve() * ((int)curentRoom.getUserShopRoomLevel() - 1) / 2);

	}
	
	/// <summary>
	/// Unit profit grows 10% compounded per level above 1, using 1.1f widened to double, so the
	/// base is not exactly 1.1. The manager profit is added only when slot 1 holds an employee. A
	/// unit profit of 20 at level 3 gives about 24.2 before the manager.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetMapHouseTotalProfit(UserShopRoom _usr)
	{
		ObscuredDouble toReturn = (ObscuredDouble)0;
		toReturn = (ObscuredDouble)(toReturn +
		                            _usr.getUserShopRoomUnitProfit() * Math.Pow(1.1f, (int)_usr.getUserShopRoomLevel() - 1));

		if (_usr.getUserShopRoomEmployeeMap().ContainsKey((CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)1))
		{
			toReturn = (ObscuredDouble)(toReturn + _usr.getUserShopRoomManagerProfit());
		}

		return toReturn;
	}

	/// <summary>
	/// Same level growth as the total profit, without the manager's share.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetMapHouseUnitProfit(UserShopRoom _usr)
	{
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)(_usr.getUserShopRoomUnitProfit() * Math.Pow(1.1f, (int)_usr.getUserShopRoomLevel() - 1));
	}

	/// <summary>
	/// Applies the same 10%-per-level growth to the stored maximum capacity, returned as a double
	/// without rounding.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetMapHouseMaxCap(UserShopRoom _usr)
	{
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)((int)_usr.getUserShopRoomMaxCap() * Math.Pow(1.1f, (int)_usr.getUserShopRoomLevel() - 1));
	}
	/// <summary>
	/// Turns the CP value into a multiplier: a CP of 36 gives 1.36.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetMapHouseManagerProfit(UserShopRoom _usr, UserEmployee _ue)
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble value = CalculateCPValue(_usr, _ue);
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)(value / 100 + 1);
	}
	
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetMapHouseCP(UserShopRoom _usr, UserEmployee _ue)
	{
		return CalculateCPValue(_usr, _ue);
	}


	/// <summary>
	/// Unit profit plus a quarter of it per level: 20 at level 2 gives 20 + 20 * 2 / 4 = 30.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetMapHouseGrowth(UserShopRoom _usr)
	{
		return (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)(_usr.getUserShopRoomUnitProfit() + _usr.getUserShopRoomUnitProfit() * (int)_usr.getUserShopRoomLevel() / 4);
	}
		
	/// <summary>
	/// The visitor total is read now, and the captured value is written to the UI by a LeanTween
	/// callback 0.1 seconds later, so changes within that delay are not shown.
	/// </summary>
	public static void RefreshTotalVisitorToProfile()
	{
		ObscuredDouble totalVisitor = StaticHelper.CheckVisitor();

		LeanTween.delayedCall (0.1f,delegate {
			SmallUIScript.GetInstance().visitorRatio.AssignValue (totalVisitor);
		});	
	}

	/// <summary>
	/// Rebuilds the room's visitor count from the database room with the same ID, scales it by the
	/// slot-1 employee's type-1 skills as summed percents, truncates it, stores it in the room and
	/// refreshes the zoom view's visitor display.
	/// </summary>
	public static void RecalculateVisitorForShop(UserShopRoom room)
	{
		UserShopRoom origin = ShopRoomDatabase.getInstance().GetShopRoomMap()[(int)room.getUserShopRoomID()];
		// base / 5 is integer division. A base of 100 at level 3 gives 100 + 20 * 2 * 2 = 180, and
		// with one 10% skill it becomes 198. A base of 12 adds only 4 per level, since 12 / 5 is
		// 2.
		ObscuredInt visitor = (int)((int)origin.getUserShopRoomVisitor() + ((int)origin.getUserShopRoomVisitor() / 5) * 2 * ((int)room.getUserShopRoomLevel() - 1));
		if (room.getUserShopRoomEmployeeMap().ContainsKey((CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)1))
		{
			UserEmployee manager = room.getUserShopRoomEmployeeMap()[(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)1];
			ObscuredDouble toMulti = 1.0;
			foreach (GameCombo skill in manager.getEmployeeSkillMap().Values)
			{
				if ((int)skill.getGameComboType() == 1)
				{
					toMulti += (double)skill.getGameComboEffect() / 100.0;
				}
			}
			visitor = (ObscuredInt)(int)((int)visitor * (double)toMulti);
		}
		room.setUserShopRoomVisitor((CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)visitor);
		ZoomUIScript.GetInstance().UpdateVisitor();
	}
}
}
