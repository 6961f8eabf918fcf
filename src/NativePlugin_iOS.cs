/*
 * iOS achievement calls through GameCenterManager. SubmitAchievement passes the score cast to
 * float.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NativePlugin_iOS : MonoBehaviour {
	public void ShowAchievementUI() {
		GameCenterManager.ShowAchievements();
	}

	public void SubmitAchievement(string ID, ObscuredDouble score) {
		GameCenterManager.SubmitAchievement((float)score, ID, true);
	}
}
