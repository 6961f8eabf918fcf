namespace AssemblyCSharp
{
	/// <summary>
	/// The main counter of the player's friend points: a counting label that counts to the profile's
	/// friend points whenever the friend points label is updated.
	/// </summary>
	public class MainFriendPtManager : SelfTextCountingLabel
	{
		private static MainFriendPtManager instance;

		void Awake()
		{
			instance = this;
		}

		public static MainFriendPtManager GetInstance()
		{
			return instance;
		}

		public void UpdateFriendPt()
		{
			AssignValue(StaticHelper.GetUserProfile().getUserFriendPts());
		}
	}
}
