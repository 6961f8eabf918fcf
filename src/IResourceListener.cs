using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Told through GameStartUpManager.SubscribeResourceUpdate of every new resource amount.
/// </summary>
public interface IResourceListener {
	void UpdateResourcesLabel(ResourceType toUpdateType, ObscuredDouble updateCoins);
}
