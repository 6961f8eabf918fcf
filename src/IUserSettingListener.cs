/// <summary>
/// Told through GameStartUpManager.SubscribeUserSettingUpdate whenever a user setting is added to.
/// </summary>
public interface IUserSettingListener {
	void UserSettingUpdated();
}
