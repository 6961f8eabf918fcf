/*
 * Routes achievement calls to the Android or iOS plugin component by runtime platform. Calls on
 * any other platform do nothing. GetInstance returns the instance that Awake stored.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NativePluginManager : MonoBehaviour {
	public NativePlugin_An nat_An;
	public NativePlugin_iOS nat_iOS;

	private static NativePluginManager instance;
	public static NativePluginManager GetInstance() {
		return instance;
	}

	void Awake() {
		instance = this;
	}

	public void ShowAchievementUI() {
		if(Application.platform == RuntimePlatform.Android) {
			nat_An.ShowAchievementUI();
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer) {
			nat_iOS.ShowAchievementUI();
		}
	}

	public void SubmitAchievement() {
		if(Application.platform == RuntimePlatform.Android) {
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer) {
		}
	}
}
