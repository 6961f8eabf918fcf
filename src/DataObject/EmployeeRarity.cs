namespace DataObject
{
	/// <summary>
	/// Employee rarity values as stored in UserEmployee's rarity field, an ObscuredInt: 1 is the
	/// common minion, whose art comes from the minion folder by face id. Callers compare the
	/// field with these values directly (SingleWalkingScript), which an enum would not allow, so
	/// they are int constants.
	/// </summary>
	public static class EmployeeRarity
	{
		public const int NORMAL = 1;
	}
}
