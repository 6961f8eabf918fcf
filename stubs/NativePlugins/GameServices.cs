// Stand-in for the native plugin suite's game services: Google Play Games (connection, leaderboards,
// achievements, saved games), Game Center, iCloud and Android local notifications. The player stays
// signed out: connections and sign-ins fail, cloud saves neither list, load nor save, and each
// failure is reported through the event a working service would raise.
using System;
using System.Collections.Generic;
using UnityEngine;

// --- Google Play Games ---

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

public class GooglePlayConnectionResult
{
	public int code;
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	// Google Play services' SIGN_IN_FAILED connection result.
	const int SignInFailed = 17;

	public static event Action ActionPlayerConnected;
	public static event Action ActionPlayerDisconnected;
	public static event Action<GPConnectionState> ActionConnectionStateChanged;
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	public static GPConnectionState state { get { return GPConnectionState.STATE_DISCONNECTED; } }

	/// <summary>Tries to sign in and fails: connecting, then disconnected again.</summary>
	public void connect()
	{
		ActionConnectionStateChanged?.Invoke(GPConnectionState.STATE_CONNECTING);
		ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult { code = SignInFailed });
		ActionConnectionStateChanged?.Invoke(GPConnectionState.STATE_DISCONNECTED);
	}
}

public class GP_LeaderboardResult { }

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	public static event Action<GP_LeaderboardResult> ActionScoreSubmited;

	public void ShowAchievementsUI() { }

	public void IncrementAchievementById(string achievementId, int numsteps) { }

	public void ShowLeaderBoardsUI() { }

	public void SubmitScoreById(string leaderboardName, string leaderboardId, long score) { ActionScoreSubmited?.Invoke(new GP_LeaderboardResult()); }
}

public class GooglePlayResult
{
	public bool isSuccess;
}

public class GP_SnapshotMeta
{
	public string Title;
	public string Description;
	public string CoverImageUrl;
	public long LastModifiedTimestamp;
}

public class GP_Snapshot
{
	public byte[] bytes;
	public GP_SnapshotMeta meta;
}

public class GP_SpanshotLoadResult
{
	public bool isSuccess;
	public string message;
	public GP_Snapshot Snapshot;
}

public class GP_SnapshotConflict
{
	public GP_Snapshot Snapshot;
	public GP_Snapshot ConflictingSnapshot;

	public void Resolve(GP_Snapshot snapshot) { }
}

public class GooglePlaySavedGamesManager : SA_Singleton<GooglePlaySavedGamesManager>
{
	public static event Action ActionNewGameSaveRequest;
	public static event Action<GP_SpanshotLoadResult> ActionGameSaveLoaded;
	public static event Action<GP_SpanshotLoadResult> ActionGameSaveResult;
	public static event Action<GP_SnapshotConflict> ActionConflict;
	public static event Action<GooglePlayResult> ActionAvailableGameSavesLoaded;

	public List<GP_SnapshotMeta> AvailableGameSaves { get; } = new List<GP_SnapshotMeta>();

	public void LoadAvailableSavedGames() { ActionAvailableGameSavesLoaded?.Invoke(new GooglePlayResult { isSuccess = false }); }

	public void LoadSpanshotByName(string name) { ActionGameSaveLoaded?.Invoke(new GP_SpanshotLoadResult { isSuccess = false, message = "Not signed in" }); }

	public void CreateNewSnapshot(string name, string description, Texture2D coverImage, byte[] data, long playedTime)
	{
		ActionGameSaveResult?.Invoke(new GP_SpanshotLoadResult { isSuccess = false, message = "Not signed in" });
	}
}

// --- Game Center and iCloud ---

public class GK_LeaderboardResult { }

public static class GameCenterManager
{
	public static event Action<ISN_Result> OnAuthFinished;
	public static event Action<GK_LeaderboardResult> OnScoreSubmitted;

	public static bool IsPlayerAuthenticated { get { return false; } }

	public static void Init() { OnAuthFinished?.Invoke(ISN_Result.Failed("The player is not signed in to Game Center")); }

	public static void ReportScore(long score, string leaderboardId, long context) { OnScoreSubmitted?.Invoke(new GK_LeaderboardResult()); }

	public static void ShowLeaderboards() { }

	public static void ShowAchievements() { }

	public static void SubmitAchievement(float percent, string achievementId, bool isCompleteNotification) { }
}

public class iCloudData
{
	public byte[] bytesValue;

	public bool IsEmpty { get { return bytesValue == null || bytesValue.Length == 0; } }
}

public class iCloudManager : ISN_Singleton<iCloudManager>
{
	public static event Action<ISN_Result> OnCloudInitAction;
	public static event Action<iCloudData> OnCloudDataReceivedAction;

	public void init() { OnCloudInitAction?.Invoke(ISN_Result.Failed("Not signed in to iCloud")); }

	/// <summary>Not signed in: nothing is stored.</summary>
	public void setData(string key, byte[] data) { }

	/// <summary>Not signed in: the data comes back empty.</summary>
	public void requestDataForKey(string key) { OnCloudDataReceivedAction?.Invoke(new iCloudData()); }
}

// --- Android local notifications ---

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager>
{
	int lastId;

	public void CancelAllLocalNotifications() { }

	/// <summary>Nothing is shown; returns the notification's id.</summary>
	public int ScheduleLocalNotification(string title, string message, int seconds) { return ++lastId; }
}
