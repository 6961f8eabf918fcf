/// <summary>
/// User-setting keys of the White House trip page, the same slots as GameKey.UserSettingMapItem
/// (SmallUIScript writes them raw as 6000 to 6004).
/// </summary>
public class SettingName {
	public const int cameraWhiteHouse = GameKey.UserSettingMapItem.WhiteHouse_GoingVote;	// trip page index, -999 for none
	public const int cameraWhiteHouseStart = GameKey.UserSettingMapItem.WhiteHouse_FinishTime;
	public const int cameraWhiteHouseCollect1 = GameKey.UserSettingMapItem.WhiteHouse_Product1Amount;
	public const int cameraWhiteHouseCollect2 = GameKey.UserSettingMapItem.WhiteHouse_Product2Amount;
	public const int cameraWhiteHouseCollect3 = GameKey.UserSettingMapItem.WhiteHouse_Product3Amount;
	public const int cameraWhiteHouseDelay = GameKey.UserSettingMapItem.WhiteHouse_NextTime;
	/// <summary>
	/// Slots a finished trip opens go to the friend sales slot count.
	/// </summary>
	public const int cameraMaxSlot = GameKey.UserSettingMapItem.FriendSalesSlotNum;
}
