/*
 * Drives Google Play saved-game upload, download and conflict handling for Android. init
 * subscribes handlers to the connection and saved-games events, and the results of each request
 * arrive later through those handlers rather than as return values. Loading lists the available
 * saves, loads the first one by title and hands the decoded profile to SettingMenuScript.
 * Uploading captures a screenshot and sends the serialized profile as a snapshot. Both paths
 * toggle the loading text on CloudSaveManager, and when the player is not connected both only
 * start a connection without retrying the request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using System.IO;
using DataObject;



public class CloudSave_An : MonoBehaviour {

	public void init(Texture2D img){
		GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
		GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;
		GooglePlayConnection.ActionConnectionStateChanged += OnChangeState;
		GooglePlayConnection.ActionConnectionResultReceived += OnConnectionResult;


		GooglePlaySavedGamesManager.ActionNewGameSaveRequest += ActionNewGameSaveRequest;
		GooglePlaySavedGamesManager.ActionGameSaveLoaded += ActionGameSaveLoaded;
		GooglePlaySavedGamesManager.ActionGameSaveResult  += ActionGameSaveResult;
		GooglePlaySavedGamesManager.ActionConflict += ActionConflict;
	}


	/// <summary>
	/// When already connected, the connected handler, which only logs, runs at once; otherwise a
	/// connection attempt is started.
	/// </summary>
	public void RequestConnect() {
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			OnPlayerConnected();
		} else {
			SA_Singleton<GooglePlayConnection>.instance.connect();
		}

	}

	void OnDestroy() {
		GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
		GooglePlayConnection.ActionPlayerDisconnected -= OnPlayerDisconnected;
		GooglePlayConnection.ActionConnectionResultReceived -= OnConnectionResult;

		GooglePlaySavedGamesManager.ActionNewGameSaveRequest -= ActionNewGameSaveRequest;
		GooglePlaySavedGamesManager.ActionGameSaveLoaded -= ActionGameSaveLoaded;
		GooglePlaySavedGamesManager.ActionConflict -= ActionConflict;
	}

	/// <summary>
	/// Set when a load starts and cleared when the save list arrives. The 8-second check uses it to
	/// tell whether a response came in time.
	/// </summary>
	bool ifCheckLoadTimeout = false;

	public void LoadSavedGames() {
		ifCheckLoadTimeout = true;
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			CloudSaveManager.GetInstance().loadingText.gameObject.SetActive(true);
			// Subscribed per request and removed again in the handler, so each load gets one
			// callback.
			GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded += ActionAvailableGameSavesLoaded;
			SA_Singleton<GooglePlaySavedGamesManager>.instance.LoadAvailableSavedGames();
		} else {
			SA_Singleton<GooglePlayConnection>.instance.connect();
		}
		// If no list arrives within 8 seconds, including when only a connect was started, a
		// failure message is shown and the flag is cleared so the message shows once.
		StaticHelper.DispatchAfter(this, () => {
			if (ifCheckLoadTimeout) {
				ifCheckLoadTimeout = false;
				AndroidMessage.Create("Fail", "Available Game Saves Load failed of Time");
				StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[100267]);
			}
		}, 8f);
	}

	void ActionAvailableGameSavesLoaded(GooglePlayResult res) {
		ifCheckLoadTimeout = false;
		GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded -= ActionAvailableGameSavesLoaded;
		if(res.isSuccess) {

			foreach(GP_SnapshotMeta meta in SA_Singleton<GooglePlaySavedGamesManager>.instance.AvailableGameSaves) {
				Debug.Log("Meta.Title: " + meta.Title);
				Debug.Log("Meta.Description: " + meta.Description);
				Debug.Log("Meta.CoverImageUrl): " + meta.CoverImageUrl);
				Debug.Log("Meta.LastModifiedTimestamp: " + meta.LastModifiedTimestamp);
			}

			// Only the first listed save is loaded, by title. With no saves nothing further is
			// requested and the loading text is hidden.
			if(SA_Singleton<GooglePlaySavedGamesManager>.instance.AvailableGameSaves.Count > 0) {
				GP_SnapshotMeta gm = SA_Singleton<GooglePlaySavedGamesManager>.instance.AvailableGameSaves[0];
				SA_Singleton<GooglePlaySavedGamesManager>.instance.LoadSpanshotByName(gm.Title);
			} else {
				CloudSaveManager.GetInstance().CloseLoading();
			}
		}
		else {
			AndroidMessage.Create("Fail", "Available Game Saves Load failed In Middle");
			StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[100267]);
		}
	}

	/// <summary>
	/// The loading text is hidden for any result, and a failed result only logs. On success the
	/// bytes are decoded, and a null profile shows a failure popup.
	/// </summary>
	void ActionGameSaveLoaded(GP_SpanshotLoadResult result) {

		CloudSaveManager.GetInstance ().loadingText.gameObject.SetActive (false);
		Debug.Log ("ActionGameSaveLoaded: " + result.message);
		if (result.isSuccess) {
			UserProfile loadedProfile = StaticHelper.ByteArrayToUserProfile(result.Snapshot.bytes);
			if (loadedProfile == null) {
				AndroidMessage.Create("Notification", "Load save fail.");
				StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[100267]);

			} else {
				// The replacement runs only when the callback is invoked: it swaps in the loaded
				// profile, saves it locally and then quits the application.
				SettingMenuScript.GetInstance().GameDataLoaded(loadedProfile, ()=>{
					StaticHelper.UpdateUserProfile(loadedProfile);
					SaveDataManager.SaveGame_Now();
					Application.Quit();
				});
			}
		}
	}

	public void UploadSaveToCloud() {
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			CloudSaveManager.GetInstance().loadingText.gameObject.SetActive(true);
			StartCoroutine(MakeScreenshotAndSaveGameData());

		} else {
			SA_Singleton<GooglePlayConnection>.instance.connect();
		}

	}

	bool ifTimeOutCheck = false;

	IEnumerator MakeScreenshotAndSaveGameData() {
		// Waiting for the end of the frame lets ReadPixels read the finished frame from the
		// screen.
		yield return new WaitForEndOfFrame();
		ifTimeOutCheck = true;
		long TotalPlayedTime = 0;
		string currentSaveName = "MyUserProfile_MegaTower";
		string description = "Modified data at: " + System.DateTime.Now.ToString ("MM/dd/yyyy H:mm:ss");

		byte[] UserProfilebyte =  StaticHelper.UserProfileToByteArray();

		Debug.Log ("UserProfile byte : "+UserProfilebyte.Length);

		// The texture is half the screen in each dimension and is read from the origin, so it
		// holds the lower-left quarter of the screen at full resolution.
		int width = Screen.width / 2;
		int height = Screen.height / 2;
		Texture2D Screenshot = new Texture2D(width, height, TextureFormat.RGB24, false);

		Screenshot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		Screenshot.Apply();
		// The save name matches the iOS key, and played time is sent as 0.
		SA_Singleton<GooglePlaySavedGamesManager>.instance.CreateNewSnapshot (currentSaveName, description, Screenshot, StaticHelper.UserProfileToByteArray(), TotalPlayedTime);
		yield return new WaitForSeconds (8f);
		if (ifTimeOutCheck) {
			ifTimeOutCheck = false;
		}


	}



	/// <summary>
	/// Whether the save succeeded or failed, a popup is shown and the loading text is hidden.
	/// </summary>
	void ActionGameSaveResult(GP_SpanshotLoadResult result) {
		Debug.Log ("ActionGameSaveResult: " + result.message);
		ifTimeOutCheck = false;
		if(result.isSuccess) {
			Debug.Log ("Games Saved: " + result.Snapshot.meta.Title);
			AndroidMessage.Create("Game Save Result", "Game Saves Successfully.");
			StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[100265]);

		} else {
			Debug.Log ("Games Save Failed");
			AndroidMessage.Create("Game Save Result", "Fail");
			StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[100266]);

		}
		CloudSaveManager.GetInstance ().loadingText.gameObject.SetActive (false);
	}

	void ActionConflict(GP_SnapshotConflict result) {
		Debug.Log ("Conflict Detected: ");

		GP_Snapshot server = result.Snapshot;
		GP_Snapshot local  = result.ConflictingSnapshot;

		// The more recently modified snapshot wins, and on equal timestamps the server copy is
		// kept. Example: server 1000 and local 2000 resolves to local.
		GP_Snapshot selectedSnaphot = server;
		if (server.meta.LastModifiedTimestamp < local.meta.LastModifiedTimestamp) {
			selectedSnaphot = local;
		}

		result.Resolve (selectedSnaphot);
	}

	void OnPlayerDisconnected() {
	}

	void OnPlayerConnected() {
		Debug.Log ("Player Connected");
	}

	void OnConnectionResult(GooglePlayConnectionResult result) {
		Debug.Log (result.code.ToString());
	}

	void OnChangeState(GPConnectionState connectionState) {
		Debug.Log (connectionState.ToString());
	}

	void ActionNewGameSaveRequest() {

	}

}
