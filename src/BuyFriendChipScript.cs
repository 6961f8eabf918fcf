/*
 * A pop-up panel that slides in from above, counts down to a stored time, and offers three cash
 * purchases and a rewarded video. Timer1s reads an OLE Automation date from user setting 4604,
 * shows the time left, and reschedules itself every second until that time has passed. A completed
 * video spawns icons, pushes the stored time to five minutes from now and closes the panel through
 * Exit. Awake publishes the one static instance and OnDestroy clears it.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using UnityEngine;
using UnityEngine.UI;

public class BuyFriendChipScript : MonoBehaviour {
	public RectTransform Movable;

	public ImageTextLinker2D ITL;

	public GameObject GemButton;

	public GameObject GemButton2;

	public GameObject GemButton3;

	public GameObject GemButton4;

	/// <summary>
	/// Holds whichever panel ran Awake last; it is null again once that panel is destroyed.
	/// </summary>
	private static BuyFriendChipScript instance;

	public static BuyFriendChipScript GetInstance() {
		return instance;
	}

	private void Awake() {
		instance = this;
	}

	private void OnDestroy() {
		instance = null;
	}

	public void Setup() {
		dataInput();
	}

	public void Opening() {
		GetComponent<Canvas>().worldCamera = BigUIScript.GetInstance().UICamera;
		GetComponent<Canvas>().overrideSorting = true;
		gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);
		// Starts 2000 units above the resting spot, then tweens down to 0 over 0.4 seconds.
		Movable.anchoredPosition3D = new Vector3(0f, 2000f, 0f);
		LeanTween.moveY(Movable, 0f, 0.4f).setEase(LeanTweenType.easeOutCubic);
		SoundFXManager.GetInstance().PlayPopUpCute();
	}

	public void Closing() {
		// The object is destroyed only after the slide-out tween finishes.
		LeanTween.moveY(Movable, 2000f, 0.4f).setEase(LeanTweenType.easeInCubic).setOnComplete(() => {
			UnityEngine.Object.Destroy(base.gameObject);
		});
	}

	public void Exit() {
		// Exit is required for the core game program
		PopUpBoxScript.KillBuyChipsShop();
		SoundFXManager.GetInstance().PlayPopExit();
	}

	private void dataInput() {
		Timer1s();
	}

	/// <summary>
	/// Example: stored time 12:05:00 and now 12:04:30 give a 30-second span, so the extra element
	/// is shown and another tick follows in one second. Once the stored time is earlier than now,
	/// the span is negative, the element is hidden and no tick is scheduled.
	/// </summary>
	private void Timer1s() {
		UserProfile userProfile = StaticHelper.GetUserProfile();
		DateTime dateTime = UnbiasedTime.Instance.Now();
		DateTime dateTime2 = DateTime.FromOADate(userProfile.getUserSettingMap()[4604].getItemValue());
		TimeSpan value = dateTime2 - dateTime;
		ITL.PutText(4, value, 0);
		if (dateTime2 < dateTime) {
			ITL.ExtraActive(0, false);
			if (IsInvoking("Timer1s")) {
				CancelInvoke("Timer1s");
			}
		}
		else {
			ITL.ExtraActive(0, true);
			// Cancelling first stops a second call to Setup from starting a parallel chain of
			// ticks.
			if (IsInvoking("Timer1s")) {
				CancelInvoke("Timer1s");
			}
			Invoke("Timer1s", 1f);
		}
	}

	public void OnCompletePurchase() {
		Exit();
	}

	public void BuyWithCash300() {
		InAppPurchaseManager.GetInstance().InAppPurchaseRequest(18, GemButton);
	}

	public void BuyWithCash1800() {
		InAppPurchaseManager.GetInstance().InAppPurchaseRequest(19, GemButton3);
	}

	public void BuyWithCash3000() {
		InAppPurchaseManager.GetInstance().InAppPurchaseRequest(20, GemButton4);
	}

	public void SeeMoive() {
		bool flag = AdsManager.GetInstance().ShowAds_Reward_Video(delegate {
			IconEmitter.GetInstance().Edmit_FdPoint_2D(GemButton2.GetComponent<RectTransform>(), 30.0, 3, 0.4f, 1f, false);
			UserProfile userProfile = StaticHelper.GetUserProfile();
			DateTime dateTime = UnbiasedTime.Instance.Now();
			// The next Timer1s run will count down roughly five minutes from this moment.
			userProfile.getUserSettingMap()[4604].setItemValue((dateTime + new TimeSpan(0, 5, 0)).ToOADate());
			Exit();
		});
		// A false result means the video did not start; the message key depends on whether any
		// network is reachable.
		if (!flag) {
			if (Application.internetReachability != NetworkReachability.NotReachable) {
				StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[100306]);
			}
			else {
				StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[100178]);
			}
		}
	}

	public void PressExit() {
		Exit();
	}
}
