/*
 * Schedules Android local notifications through AndroidNotificationManager, with titles and bodies
 * taken from GameText and delays given in seconds. When the game is ready, Setup cancels every
 * pending local notification before scheduling the login reminder, so repeated calls do not stack
 * reminders.
 */
using UnityEngine;



public class NotificationCaller : MonoBehaviour,IReadyListener {

	private static NotificationCaller instance;

	public static NotificationCaller GetInstance(){
		return instance;
	}

	void Awake() {
		instance = this;
	}

	void Start(){
		GameStartUpManager.GetInstance ().SubscribeStartGame (this);
	}

	public void OnReady() {
		Setup ();
	}

	public void Setup() {
		SA_Singleton<AndroidNotificationManager>.instance.CancelAllLocalNotifications ();
		SetNoti_LogIn ();

	}
	public void SetNoti_Test() {
		int _id = SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification (GameText.getInstance ().langMap [106011],GameText.getInstance ().langMap [106011], 60);
	}
	public void SetNoti_LogIn() {
		// 86400 seconds puts the reminder one day after this call.
		int _id = SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification (GameText.getInstance ().langMap [106011],GameText.getInstance ().langMap [106001], 86400 );
	}
	public void SetNoti_WhiteHouse(int second) {
		// The caller supplies the delay in seconds.
		int _id = SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification (GameText.getInstance ().langMap [106012],GameText.getInstance ().langMap [106002], second);
	}
	public void SetNoti_Police(int second) {
		int _id = SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification (GameText.getInstance ().langMap [106013],GameText.getInstance ().langMap [106003], second);
	}
}
