using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NativePlugin_An : MonoBehaviour {
	public void ShowAchievementUI() {
		GooglePlayManager.Instance.ShowAchievementsUI();
	}

	/// <summary>
	/// The score is ignored; each call adds exactly one step to the achievement.
	/// </summary>
	public void SubmitAchievement(string ID, ObscuredDouble score) {
		GooglePlayManager.Instance.IncrementAchievementById(ID, 1);
	}
}
