using System.Linq;
using AssemblyCSharp;
using DataObject;
using UnityEngine;
using Object = UnityEngine.Object;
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
		StaffRig.Single<SmallUIScript>();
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

	/// <summary>The swap page's cell of the employee is tapped, then the pop-up's confirm button.</summary>
	static void PickOnSwapPage(UserEmployee ue)
	{
		SwapStaffPageManager page = SwapStaffPageManager.GetInstance();
		Object.FindObjectsOfType<SwapEmployeeObject>().First(cell => cell.GetCacheEmployee() == ue).OnClick();
		page.GetComponentsInChildren<StaffPagePopUpInfo>().First(pop => pop != page.popDetailRef).ConfirmClick();
	}

	[Fact]
	public void ATruckGetsTheDriverPickedOnTheSwapPage()
	{
		StaffRig.Ship<SwapStaffPageManager>("Melranor/SwapStaffPage_Pf");
		UserEmployee ue = profile.getUserEmployeeMap()[12];
		TruckInventory panel = StaffRig.Single<TruckInventory>();
		panel.Open(1);

		panel.OnClickDriver();
		PickOnSwapPage(ue);

		Assert.Same(ue, profile.getUserTruckMap()[1].getUserShopRoomEmployeeMap()[1]);
		Assert.Equal(-1, (int)ue.getEmployeeWorkingFloor());
	}

	[Fact]
	public void RefillingATruckPaysCoinsStocksUpAndSendsThatTruckOut()
	{
		EntranceScript entrance = StaffRig.Single<EntranceScript>();
		EngineLoop.Frame(0.1f);
		profile.getUserTruckMap()[1].getUserShopRoomEmployeeMap().Add(1, profile.getUserEmployeeMap()[12]);
		profile.getUserProjectInventoryMap().Add(2, fakeProfile.CreateInventory(2, 0));
		TruckInventory panel = StaffRig.Single<TruckInventory>();
		panel.Open(1);
		double coins = profile.getUserCoins();

		panel.OnClickRefill();

		Assert.Equal(coins - 20, (double)profile.getUserCoins());
		Assert.True(StaticHelper.getTimeFromJavaLong(profile.getUserTruckMap()[1].getUserBuildUpradeFinishTime()) > System.DateTime.Now.AddSeconds(170));
		Assert.Equal(5, (double)profile.getUserProjectInventoryMap()[2].getItemValue());
		Assert.True(LeanTween.isTweening(entrance.trucks[0]));
	}
}
