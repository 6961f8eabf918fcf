namespace AssemblyCSharp
{
	/// <summary>
	/// The main counter of the player's gems: a counting label that counts to the profile's
	/// gems whenever the gems label is updated.
	/// </summary>
	public class MainDiamondManager : SelfTextCountingLabel
	{
		private static MainDiamondManager instance;

		void Awake()
		{
			instance = this;
		}

		public static MainDiamondManager GetInstance()
		{
			return instance;
		}

		public void UpdateDiamond()
		{
			AssignValue(StaticHelper.GetUserProfile().getUserDiamond());
		}
	}
}
