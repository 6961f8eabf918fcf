/// <summary>
/// User-setting keys written by the purchase handler.
/// </summary>
public class SettingID {
	/// <summary>
	/// Running total of bought gems and coins, GameKey's purchase statistic (gems and coins share
	/// that slot there too).
	/// </summary>
	public const int PurchesCount = GameKey.UserSettingMapItem.GameAchiOrStatis_DiamondPurchased;
}
