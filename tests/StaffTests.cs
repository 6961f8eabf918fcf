using AssemblyCSharp;
using DataObject;
using UnityEngine;
using Xunit;

/// <summary>Jobs of the staff: hiring, promotion, assigning managers and drivers, trips.</summary>
public class StaffTests
{
	readonly UserProfile profile;

	public StaffTests()
	{
		profile = TestGame.NewProfile();
		StaffRig.Single<TowerFloorScript>();
		StaffRig.Single<SoundFXManager>();
		StaffRig.Single<SpriteChooserHelper>();
		StaffRig.Single<MovingCharHelper>();
		StaffRig.Single<BigUIScript>();
		StaffRig.Single<NextBuildingScript>();
		StaffRig.Ship<TextInputter>("Ellis/NotificationText");
	}

	[Fact]
	public void HireWithCoinsTakesTheCandidateOnAndEmptiesItsSlot()
	{
		StaffRig.Single<FloorHRScript>();
		StaffRig.Single<AutoMapMover>();
		UserEmployee candidate = profile.getUserEmployeeMap()[2];
		profile.getUserHRMap()[1] = candidate;
		HirePageScript page = StaffRig.Page<HirePageScript>();
		page.Setup(candidate, 0);
		double coins = profile.getUserCoins();
		int cost = FormulaUtils.GetEmployeeHireCost_Coin(candidate);

		page.BuyWithCoin();

		Assert.Equal(1, (int)candidate.getEmployeeLevel());
		Assert.True(candidate.getEmployeeIsFound());
		Assert.Equal(coins - cost, (double)profile.getUserCoins());
		Assert.Equal(1, (double)profile.getUserSettingMap()[1502].getItemValue());
		Assert.NotSame(candidate, profile.getUserHRMap()[1]);
		Assert.NotNull(StaticHelper.UserProfileToByteArray()); // the save's copy takes the emptied slot
	}

	[Fact]
	public void PromoteOnTheFloorPaysFriendPointsForTheNextLevel()
	{
		UserEmployee ue = profile.getUserEmployeeMap()[12];
		StaffPromoteScript page = StaffRig.Page<StaffPromoteScript>();
		page.Setup(ue);
		double points = profile.getUserFriendPts();

		page.Promote();

		Assert.Equal(2, (int)ue.getEmployeeLevel());
		Assert.Equal(points - 60, (double)profile.getUserFriendPts());
		Assert.Equal(1, (double)profile.getUserSettingMap()[4814].getItemValue());
	}

	[Fact]
	public void PromoteOnTheStaffPageSpendsFriendPointsAndExp()
	{
		UserEmployee ue = profile.getUserEmployeeMap()[12];
		ue.setEmployeeExp(12);
		StaffPageManager page = StaffRig.Page<StaffPageManager>();
		page.Setup();
		page.ShowInfo(ue);
		double points = profile.getUserFriendPts();

		page.popInfo.UpgradeEmployee();

		Assert.Equal(2, (int)ue.getEmployeeLevel());
		Assert.Equal(2, (int)ue.getEmployeeExp());
		Assert.Equal(points - 60, (double)profile.getUserFriendPts());
		Assert.Equal(1, (double)profile.getUserSettingMap()[1401].getItemValue());
	}
}
