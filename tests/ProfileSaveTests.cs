/*
 * Checks that a UserProfile written by its serialize method and read back by deserialize holds the
 * same data. Save writes a profile through a BinaryWriter into a memory stream and returns the
 * bytes, and equal bytes from two saves serve as the test of sameness. MakeEmployee builds one
 * employee with many fields set to distinct values, plus a skill, a queued shop item and a worn
 * item, and AssertEmployee checks those values after a reload. The first test copies the live game
 * profile through StaticHelper's byte-array conversion; the second builds a profile by hand with
 * non-ASCII text, values beyond the int range and fractional doubles.
 */
using System.IO;
using DataObject;
using Xunit;

public class ProfileSaveTests
{
	/// <summary>
	/// Serializes a profile to bytes so that two profiles can be compared as byte arrays, which
	/// takes in every value serialize writes.
	/// </summary>
	static byte[] Save(UserProfile profile)
	{
		MemoryStream stream = new MemoryStream();
		BinaryWriter writer = new BinaryWriter(stream);
		profile.serialize(writer);
		// Flushes before reading the stream's bytes, so that nothing the writer still holds is
		// left out of the array.
		writer.Flush();
		return stream.ToArray();
	}

	/// <summary>
	/// Each field gets its own value, so a swap between two fields of the same type shows up in
	/// AssertEmployee. The fractions, such as 5.5 and 0.05, and the negative floor -1003 test that
	/// sign and fraction survive the round trip.
	/// </summary>
	static UserEmployee MakeEmployee()
	{
		UserEmployee ue = new UserEmployee();
		ue.setEmployeeID(12);
		ue.setEmployeeRarity(3);
		ue.setEmployeeCommonFaceId(4);
		ue.setEmployeeJobType(19);
		ue.setEmployeeOrderId(55);
		ue.setEmployeeUnlockLevel(6);
		ue.setEmployeeLevel(7);
		ue.setEmployeeExp(230);
		ue.setEmployeeIsFound(true);
		ue.setEmployeePositionID(2);
		ue.setEmployeeAbilityProfitability(5.5);
		ue.setEmployeeAbilityFame(6.25);
		ue.setEmployeeAbilityCharisma(3.75);
		ue.setEmployeeAbilitySpeed(4.5);
		ue.setEmployeeAbilityProfitabilityGrowth(0.05);
		ue.setEmployeeAbilityFameGrowth(0.1);
		ue.setEmployeeAbilityCharismaGrowth(0.04);
		ue.setEmployeeAbilitySpeedGrowth(0.08);
		ue.setEmployeeStatus(-1);
		ue.setEmployeeStock(17.5);
		ue.setEmployeeMaxStock(40);
		ue.setEmployeeStockGrowth(3.0);
		ue.setEmployeeStockItemId(8);
		ue.setEmployeeSalesPrice(120.5);
		ue.setEmployeeWorkingFloor(-1003);
		ue.setEmployeeWorkingState(9);
		// At 1500000000123 this end time is larger than a 32-bit int can hold, so only an
		// unchanged double round trip brings it back exactly.
		ue.setEmployeeEndWorkingTime(1500000000123d);
		ue.setEmployeeTotalWorkingTime(90000);
		GameCombo skill = new GameCombo();
		skill.setGameComboId(27);
		skill.setGameComboType(1);
		skill.setGameComboSubType(3);
		skill.setGameComboEffect(40);
		skill.setGameComboConstant(2.5);
		// The name and description carry non-ASCII characters, so the string encoding must carry
		// them back intact.
		skill.setGameComboName("Café Ⅲ");
		skill.setGameComboDesc("+40% ☆");
		// The skill, queue and worn-item maps each get one entry; AssertEmployee reads them back
		// by the same keys: 1, 1 and 2.
		ue.getEmployeeSkillMap().Add(1, skill);
		UserShopItem queued = new UserShopItem();
		queued.setShopItemID(5);
		queued.setShopItemName("Tee");
		queued.setShopItemSalesPrice(33.5);
		ue.getEmployeeWorkingQueue().Add(1, queued);
		GameItem worn = new GameItem();
		worn.setItemId(1007);
		worn.setItemEffect(1.5);
		ue.getEmployeeItem().Add(2, worn);
		return ue;
	}

	/// <summary>
	/// StaticHelper's conversion yields a separate object (NotSame), and saving both the live
	/// profile and the copy gives equal bytes, so no data was lost in the copy.
	/// </summary>
	[Fact]
	public void ProfileCopiedThroughTheCloudByteArrayIsTheSameProfile()
	{
		TestGame.Start();
		UserProfile live = StaticHelper.GetUserProfile();
		UserProfile copy = StaticHelper.ByteArrayToUserProfile(StaticHelper.UserProfileToByteArray());
		Assert.NotNull(copy);
		Assert.NotSame(live, copy);
		Assert.Equal(Save(live), Save(copy));
	}

	[Fact]
	public void ProfileComesBackUnchangedAfterSaveAndReload()
	{
		// The profile starts from new rather than from a running game, so every field not set here
		// keeps its default through the round trip.
		UserProfile profile = new UserProfile();
		// The ID 9876543210, like the experience 123456789012, is larger than an int can hold, so
		// both test 64-bit values.
		profile.setUserGameID(9876543210L);
		profile.setUserDisplayName("Zoë");
		profile.setUserTowerName("Tower Ⅱ");
		profile.setUserLv(14);
		profile.setUserExp(123456789012L);
		profile.setUserCoins(98765.25);
		profile.setUserDiamond(321);

		UserSetting setting = new UserSetting();
		setting.setItemId(1601);
		setting.setItemValue(2);
		setting.setItemFinishTime(1500000009999d);
		profile.getUserSettingMap().Add(1601, setting);

		profile.getUserEmployeeMap().Add(12, MakeEmployee());
		// This HR entry keeps all its defaults; after the reload it must still be there with
		// employee ID 0.
		profile.getUserHRMap().Add(1, new UserEmployee());

		UserShopRoom room = new UserShopRoom();
		room.setUserShopRoomID(21);
		room.setUserShopRoomType(4);
		room.setUserShopRoomLevel(5);
		room.setUserShopRoomExp(60);
		room.setUserShopRoomIndex(3);
		room.setUserShopRoomUnlockLevel(9);
		room.setUserShopRoomUnlockItem(2);
		room.setUserShopRoomUpgradeCost(95);
		room.setUserShopRoomUpgradeCurve(16);
		room.setUserShopRoomUpgradeTime(480);
		room.setUserShopRoomMaxCap(3);
		room.setUserRoomMaxQueueCap(4);
		room.setUserShopRoomStock(6);
		room.setUserShopRoomStockMax(30);
		room.setUserShopRoomVisitor(1200);
		room.setUserShopRoomVisitorLike(20);
		room.setUserShopRoomReq1(2);
		room.setUserShopRoomReq2(7);
		room.setUserShopRoomEventType(13);
		room.setUserShopRoomTrendItem(8);
		room.setUserShopRoomTrendNextItemCount(11);
		room.setUserBuildStatus(-1);
		room.setUserBuildUpradeFinishTime(1500000004567d);
		room.setUserShopRoomUnitProfit(60.5);
		room.setUserShopRoomMoneyPool(5000.75);
		room.setUserShopRoomManagerProfit(1.25);
		// MakeEmployee is reused inside a room, so an employee nested in a room's map must
		// round-trip the same way as one at the top level.
		room.getUserShopRoomEmployeeMap().Add(1, MakeEmployee());
		UserShopItem product = new UserShopItem();
		product.setShopItemID(2);
		product.setShopItemName("Bún");
		product.setShopItemTotalTime(7200000L);
		room.getUserShopRoomItemMap().Add(2, product);
		UserShopItem onSale = new UserShopItem();
		onSale.setShopItemID(3);
		onSale.setShopItemStock(12);
		room.getUserShopRoomSellingMap().Add(1, onSale);
		profile.getUserShopRoomMap().Add(3, room);

		UserCustomer customer = new UserCustomer();
		customer.setUserCustomerId(7);
		customer.setUserCustomerType(23);
		customer.setUserCustomerLevel(2);
		customer.setUserCustomerUnlockId(4);
		customer.setUserCustomerCash(2000.0);
		customer.setUserCustomerGender(2);
		customer.setUserCustomerPicture(1);
		profile.getUserCustomerMap().Add(7, customer);

		UserGuideMission mission = new UserGuideMission();
		mission.setUserMissionIconID(4);
		// For i = 1 and 2 the sub-missions get IDs 101 and 102, types 1 and 2, goals 50 and 100,
		// and finished values 0.5 and 1.5; the checks further down look at the second one.
		for (int i = 1; i <= 2; i++) {
			UserGuideSubMission sub = new UserGuideSubMission();
			sub.setUserSubMissionID(100 + i);
			sub.setUserSubMissionType(i);
			sub.setUserSubMissionGoal(50 * i);
			sub.setUserSubMissionFinished(i - 0.5);
			mission.getUserGuideSubMissionMap().Add(i, sub);
		}
		profile.getUserGuideMissionMap().Add(2, mission);

		byte[] saved = Save(profile);
		UserProfile loaded = new UserProfile();
		// The stream is kept in a variable so that its Position can show whether deserialize read
		// all the bytes.
		MemoryStream input = new MemoryStream(saved);
		loaded.deserialize(new BinaryReader(input));

		// Everything written was read, and writing the reloaded profile gives the same bytes.
		Assert.Equal(saved.Length, input.Position);
		Assert.Equal(saved, Save(loaded));

		// The checks are done field by field, because equal bytes alone would still pass if
		// serialize and deserialize both left out the same field.
		Assert.Equal(9876543210L, loaded.getUserGameID());
		Assert.Equal("Zoë", loaded.getUserDisplayName());
		Assert.Equal("Tower Ⅱ", loaded.getUserTowerName());
		Assert.Equal(14, (int)loaded.getUserLv());
		Assert.Equal(123456789012L, loaded.getUserExp());
		Assert.Equal(98765.25, (double)loaded.getUserCoins());
		Assert.Equal(321, (double)loaded.getUserDiamond());

		UserSetting s = loaded.getUserSettingMap()[1601];
		Assert.Equal(1601, (int)s.getItemId());
		Assert.Equal(2, (double)s.getItemValue());
		Assert.Equal(1500000009999d, (double)s.getItemFinishTime());

		// A default employee comes back with ID 0, so entries that were never filled in still
		// survive the save.
		Assert.Equal(0, (int)loaded.getUserHRMap()[1].getEmployeeID());
		AssertEmployee(loaded.getUserEmployeeMap()[12]);

		UserShopRoom r = loaded.getUserShopRoomMap()[3];
		Assert.Equal(21, (int)r.getUserShopRoomID());
		Assert.Equal(4, (int)r.getUserShopRoomType());
		Assert.Equal(5, (int)r.getUserShopRoomLevel());
		Assert.Equal(60, (int)r.getUserShopRoomExp());
		Assert.Equal(3, (int)r.getUserShopRoomIndex());
		Assert.Equal(9, (int)r.getUserShopRoomUnlockLevel());
		Assert.Equal(2, (int)r.getUserShopRoomUnlockItem());
		Assert.Equal(95, (int)r.getUserShopRoomUpgradeCost());
		Assert.Equal(16, (int)r.getUserShopRoomUpgradeCurve());
		Assert.Equal(480, (int)r.getUserShopRoomUpgradeTime());
		Assert.Equal(3, (int)r.getUserShopRoomMaxCap());
		Assert.Equal(4, (int)r.getUserRoomMaxQueueCap());
		Assert.Equal(6, (int)r.getUserShopRoomStock());
		Assert.Equal(30, (int)r.getUserShopRoomStockMax());
		Assert.Equal(1200, (int)r.getUserShopRoomVisitor());
		Assert.Equal(20, (int)r.getUserShopRoomVisitorLike());
		Assert.Equal(2, (int)r.getUserShopRoomReq1());
		Assert.Equal(7, (int)r.getUserShopRoomReq2());
		Assert.Equal(13, (int)r.getUserShopRoomEventType());
		Assert.Equal(8, (int)r.getUserShopRoomTrendItem());
		Assert.Equal(11, (int)r.getUserShopRoomTrendNextItemCount());
		Assert.Equal(-1, (int)r.getUserBuildStatus());
		Assert.Equal(1500000004567d, (double)r.getUserBuildUpradeFinishTime());
		Assert.Equal(60.5, (double)r.getUserShopRoomUnitProfit());
		Assert.Equal(5000.75, (double)r.getUserShopRoomMoneyPool());
		Assert.Equal(1.25, (double)r.getUserShopRoomManagerProfit());
		AssertEmployee(r.getUserShopRoomEmployeeMap()[1]);
		Assert.Equal("Bún", r.getUserShopRoomItemMap()[2].getShopItemName());
		Assert.Equal(7200000L, r.getUserShopRoomItemMap()[2].getShopItemTotalTime());
		Assert.Equal(12, (double)r.getUserShopRoomSellingMap()[1].getShopItemStock());

		UserCustomer c = loaded.getUserCustomerMap()[7];
		Assert.Equal(7, (int)c.getUserCustomerId());
		Assert.Equal(23, (int)c.getUserCustomerType());
		Assert.Equal(2, (int)c.getUserCustomerLevel());
		Assert.Equal(4, (int)c.getUserCustomerUnlockId());
		Assert.Equal(2000.0, (double)c.getUserCustomerCash());

		UserGuideMission m = loaded.getUserGuideMissionMap()[2];
		Assert.Equal(4, (int)m.getUserMissionIconID());
		Assert.Equal(2, m.getUserGuideSubMissionMap().Count);
		UserGuideSubMission second = m.getUserGuideSubMissionMap()[2];
		Assert.Equal(102, (int)second.getUserSubMissionID());
		Assert.Equal(2, (int)second.getUserSubMissionType());
		Assert.Equal(100, (double)second.getUserSubMissionGoal());
		Assert.Equal(1.5, (double)second.getUserSubMissionFinished());
	}

	/// <summary>
	/// Each expected value matches the one MakeEmployee set. The checks cover the nested skill, the
	/// queued item and the worn item, read back by the keys they were stored under.
	/// </summary>
	static void AssertEmployee(UserEmployee ue)
	{
		Assert.Equal(12, (int)ue.getEmployeeID());
		Assert.Equal(3, (int)ue.getEmployeeRarity());
		Assert.Equal(4, (int)ue.getEmployeeCommonFaceId());
		Assert.Equal(19, (int)ue.getEmployeeJobType());
		Assert.Equal(6, (int)ue.getEmployeeUnlockLevel());
		Assert.Equal(7, (int)ue.getEmployeeLevel());
		Assert.Equal(230, (int)ue.getEmployeeExp());
		Assert.True(ue.getEmployeeIsFound());
		Assert.Equal(2, (int)ue.getEmployeePositionID());
		Assert.Equal(5.5, (double)ue.getEmployeeAbilityProfitability());
		Assert.Equal(6.25, (double)ue.getEmployeeAbilityFame());
		Assert.Equal(3.75, (double)ue.getEmployeeAbilityCharisma());
		Assert.Equal(4.5, (double)ue.getEmployeeAbilitySpeed());
		Assert.Equal(0.05, (double)ue.getEmployeeAbilityProfitabilityGrowth());
		Assert.Equal(0.1, (double)ue.getEmployeeAbilityFameGrowth());
		Assert.Equal(0.04, (double)ue.getEmployeeAbilityCharismaGrowth());
		Assert.Equal(0.08, (double)ue.getEmployeeAbilitySpeedGrowth());
		Assert.Equal(-1, (int)ue.getEmployeeStatus());
		Assert.Equal(17.5, (double)ue.getEmployeeStock());
		Assert.Equal(40, (double)ue.getEmployeeMaxStock());
		Assert.Equal(3.0, (double)ue.getEmployeeStockGrowth());
		Assert.Equal(8, (int)ue.getEmployeeStockItemId());
		Assert.Equal(120.5, (double)ue.getEmployeeSalesPrice());
		Assert.Equal(-1003, (int)ue.getEmployeeWorkingFloor());
		Assert.Equal(9, (int)ue.getEmployeeWorkingState());
		Assert.Equal(1500000000123d, (double)ue.getEmployeeEndWorkingTime());
		Assert.Equal(90000, (double)ue.getEmployeeTotalWorkingTime());
		GameCombo skill = ue.getEmployeeSkillMap()[1];
		Assert.Equal(27, (int)skill.getGameComboId());
		Assert.Equal(1, (int)skill.getGameComboType());
		Assert.Equal(3, (int)skill.getGameComboSubType());
		Assert.Equal(40, (double)skill.getGameComboEffect());
		Assert.Equal(2.5, (double)skill.getGameComboConstant());
		Assert.Equal("Café Ⅲ", skill.getGameComboName());
		Assert.Equal("+40% ☆", skill.getGameComboDesc());
		Assert.Equal("Tee", ue.getEmployeeWorkingQueue()[1].getShopItemName());
		Assert.Equal(33.5, (double)ue.getEmployeeWorkingQueue()[1].getShopItemSalesPrice());
		Assert.Equal(1007, (int)ue.getEmployeeItem()[2].getItemId());
		Assert.Equal(1.5, (double)ue.getEmployeeItem()[2].getItemEffect());
	}
}
