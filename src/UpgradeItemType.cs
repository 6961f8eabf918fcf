/// <summary>
/// Which upgrade list UpgradeItemDatabase loads.
/// </summary>
public enum UpgradeItemType {
	office,
	avatar
}
