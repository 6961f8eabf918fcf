/// <summary>
/// Constants of the new-game flow.
/// </summary>
public class AppConst {
	/// <summary>
	/// User-setting keys, cast to int. Both must be keys fakeProfile.AddUserSettingMap creates.
	/// </summary>
	public enum GameSettingKey {
		/// <summary>
		/// The chosen CEO as a 0-based sprite index; the same slot other scripts read raw as 4501.
		/// </summary>
		CharIdReallyInUse = GameKey.UserSettingMapItem.PickedCEO_ID,
		/// <summary>
		/// Set to 1 when the first small tutorial is reached: stage 1 of the tutorial stage key,
		/// which the later lessons raise to 2 and 3.
		/// </summary>
		Is1stSmallTutorUclick = GameKey.UserSettingMapItem.CurrentTutorStage
	}
}
