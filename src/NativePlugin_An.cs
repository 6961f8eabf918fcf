/*
 * Android achievement calls through GooglePlayManager. SubmitAchievement ignores the score and
 * adds one step per call.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NativePlugin_An : MonoBehaviour {
	public void ShowAchievementUI() {
		GooglePlayManager.instance.ShowAchievementsUI();
	}

	public void SubmitAchievement(string ID, ObscuredDouble score) {
		GooglePlayManager.instance.IncrementAchievementById(ID, 1);
	}
}
