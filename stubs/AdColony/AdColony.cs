// Stand-in for the AdColony video ads plugin: no ad is ever available, so no video is shown and
// OnVideoFinished is never raised.
public static class AdColony
{
	public delegate void VideoFinishedDelegate(bool adShown);

	public static event VideoFinishedDelegate OnVideoFinished;

	public static void Configure(string appVersion, string appId, params string[] zoneIds) { }

	public static bool IsVideoAvailable(string zoneId) { return false; }

	public static bool ShowVideoAd(string zoneId) { return false; }
}
