/// <summary>
/// Told once through GameStartUpManager.SubscribeStartGame when the start-up data is ready.
/// </summary>
public interface IReadyListener {
	void OnReady();
}
