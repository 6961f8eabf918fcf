namespace AssemblyCSharp
{
	/// <summary>
	/// The main counter of the player's coins: a counting label that counts to the profile's
	/// coins whenever the coins label is updated.
	/// </summary>
	public class MainCoinManager : SelfTextCountingLabel
	{
		private static MainCoinManager instance;

		void Awake()
		{
			instance = this;
		}

		public static MainCoinManager GetInstance()
		{
			return instance;
		}

		public void UpdatCoin()
		{
			AssignValue(StaticHelper.GetUserProfile().getUserCoins());
		}
	}
}
