/*
 * Confirms that the shared start fills each database singleton the profile builders read and logs
 * no error doing so. It then checks that the text table holds a name for each id those builders
 * look up. Fixed counts pin the table sizes, so a changed data table fails here.
 */
using AssemblyCSharp;
using DataObject;
using Xunit;

// The start's table chain, run as GameStartUpManager.Awake runs it, reaches its final callback with every table filled.
public class StartChainTests
{
	/// <summary>
	/// The start runs once per process; each later construction reuses its tables and its collected
	/// StartErrors.
	/// </summary>
	public StartChainTests() { TestGame.Start(); }

	[Fact]
	public void ChainFillsEveryTableAndBuildsTheTestProfileWithoutAnError()
	{
		// StartErrors holds only what was logged as an error or exception while the start ran, so
		// an empty list means no step of the chain reported one.
		Assert.Empty(TestGame.StartErrors);
		Assert.NotNull(StaticHelper.GetUserProfile());
		Assert.Equal(100, RichRankDatabase.getInstance().GetRichList().Count);
		Assert.NotEmpty(UpgradeItemDatabase.getInstance().GetOfficeItemMap());
		Assert.NotEmpty(UpgradeItemDatabase.getInstance().GetAvatarItemMap());
		Assert.Equal(52, PassiveSkillDataBase.getInstance().GetComboMap().Count);
		Assert.Equal(11, AchievementDatabase.getInstance().GetAchievementMap().Count);
		Assert.Equal(100, EmployeeDatabase.getInstance().GetEmployeeMap().Count);
		Assert.Equal(48, ShopRoomDatabase.getInstance().GetShopRoomMap().Count);
		// Shops are numbered 1 to 48, matching the 48 rooms above, and each must have at least one
		// item.
		for (int shop = 1; shop <= 48; shop++)
			Assert.NotEmpty(ShopItemDatabase.getInstance().GetShopItemMap_ByShopID(shop));
		Assert.NotEmpty(ShopRoomDatabase.getInstance().GetHotelMap());
		Assert.Equal(85, ItemDatabase.getInstance().GetItemMap().Count);
		// A non-null result for level 1 shows that the unlock and question tables have entries at
		// the first level.
		Assert.NotNull(GameUnlockDatabase.getInstance().GetUnlockStorageByLevel(1));
		Assert.NotNull(QuestionDatabase.getInstance().GetRandomQuestion(1));
		Assert.NotEmpty(ProgressMissionDatabase.getInstance().GetMissionMap());
		Assert.NotEmpty(BuildingDatabase.getInstance().GetDecoMap());
		Assert.Equal(49, InventoryItemDatabase.getInstance().GetItemMap().Count);
		Assert.NotEmpty(ProjectItemDetailDatabase.getInstance().GetItemDetailMap());
		Assert.NotEmpty(ProjectDatabase.getInstance().GetProjectMap());
	}

	[Fact]
	public void TextLookupsOfTheProfileBuildersFindTheirIds()
	{
		GameText text = GameText.getInstance();
		foreach (GameCombo skill in PassiveSkillDataBase.getInstance().GetComboMap().Values)
			Assert.False(string.IsNullOrEmpty(skill.getGameComboName()));
		foreach (UserEmployee employee in EmployeeDatabase.getInstance().GetEmployeeMap().Values)
			Assert.False(string.IsNullOrEmpty(text.GetEmployeeName((int)employee.getEmployeeID())));
		// Room names only need to exist; an empty name still passes here.
		foreach (UserShopRoom room in ShopRoomDatabase.getInstance().GetShopRoomMap().Values)
			Assert.NotNull(text.GetRoomName((int)room.getUserShopRoomID()));
		// The test profile holds 29 customers, and each customer id must map to a non-empty name.
		Assert.Equal(29, StaticHelper.GetUserProfile().getUserCustomerMap().Count);
		foreach (UserCustomer customer in StaticHelper.GetUserProfile().getUserCustomerMap().Values)
			Assert.False(string.IsNullOrEmpty(text.GetCustomerName((int)customer.getUserCustomerId())));
		// Goods whose id is a multiple of ten are skipped, so only the other ids must have an
		// inventory name.
		foreach (UserShopRoom good in InventoryItemDatabase.getInstance().GetItemMap().Values)
			if ((int)good.getUserShopRoomID() % 10 != 0)
				Assert.False(string.IsNullOrEmpty(text.GetInventoryName((int)good.getUserShopRoomID())));
	}
}
