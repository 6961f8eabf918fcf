/*
 * Shows a slide-in popup that covers a coin shortfall by spending gems, or sends the player to a
 * store instead. Callers run Setup to choose the description from the isCoin and isFriendChips
 * flags, then an Opening overload; the overloads chain down to the one that positions and animates
 * the panel. ExchangeCoin and Press both finish through Exit, which picks the PopUpBoxScript kill
 * call that matches the same flags.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class AnyToDiamondScript : MonoBehaviour {

	public RectTransform Movable;

	private ObscuredDouble gemCost = 100;
	private ObscuredDouble coinToEx = 100;
	public Text des;
	public bool isCoin = false;
	public bool isFriendChips = false;

	public Text gemAmoutLabel;

	public delegate void ActionDispatchCallback();
	ActionDispatchCallback callBack = null;
	static Action ape = null;

	/// <summary>
	/// The destroyed popup stops holding the caller's delegate.
	/// </summary>
	void OnDestroy(){
		callBack = null;
	}

	public void Setup() {

		if (isCoin == false) {
			des.text = GameText.getInstance ().langMap [100222];
		} else {
			des.text = GameText.getInstance ().langMap [100234];
		}

		// This check runs after the coin test, so isFriendChips overrides whichever text was set
		// above.
		if (isFriendChips) {
			des.text = GameText.getInstance ().langMap [100292];
		}

	}

	/// <summary>
	/// The callback is stored before opening so that ExchangeCoin can invoke it after a successful
	/// exchange.
	/// </summary>
	public void Opening(ObscuredDouble requiredCoin, ActionDispatchCallback cb) {
		callBack = cb;
		Opening (requiredCoin);
	}

	public void Opening(ObscuredDouble requiredCoin) {
		ObscuredDouble req = StaticHelper.GetUserProfile().getUserCoins();
		// The coins handed out cover the shortfall plus 20 and are never below 20. Needing 3000
		// with 1000 on hand gives 2020.
		coinToEx = Math.Max (20, requiredCoin - req + 20);
		// The price is one gem per 20 required coins, clamped to 1..5000 and truncated. 3000 coins
		// cost 150 gems, and 30 coins give 1.5, which becomes 1.
		gemCost = (int)Math.Min (Math.Max (1, requiredCoin / 20), 5000);
		gemAmoutLabel.text = gemCost.ToString ();
		Opening ();
	}

	public void Opening() {
		// The panel starts 2000 units above its rest position and eases down to 0 over 0.4 s.
		Movable.anchoredPosition = new Vector2 (0, 2000);
		GetComponent<Canvas> ().worldCamera = BigUIScript.GetInstance ().UICamera;
		GetComponent<Canvas> ().overrideSorting = true;
		LeanTween.moveY (Movable, 0, 0.4f).setEase (LeanTweenType.easeOutCubic);
	}

	public void ExchangeCoin() {

		if (StaticHelper.GetUserProfile().getUserDiamond() >= gemCost) {
			SoundFXManager.GetInstance().PlayCashout();

			// Negating the absolute value makes this always a deduction, whatever sign gemCost
			// holds.
			StaticHelper.addUserProfileValue_Gem((ObscuredDouble)(-Math.Abs ((double)gemCost)));
			IconEmitter.GetInstance ().Edmit_Coin (SmallUIScript.GetInstance ().gameObject, coinToEx
				, 1 , 0.5f, 0, false);

			if (callBack != null) {
				callBack ();
			}

			Exit ();
		}
		else {
			SoundFXManager.GetInstance().PlayPopUpCute();

			StaticHelper.ShowPopUpMessage (GameText.getInstance ().langMap [100134]);
		}
	}

	public void Closing() {
		// The object is destroyed only once the slide-out tween completes.
		LeanTween.moveY (Movable, 2000f, 0.4f).setEase (LeanTweenType.easeOutCubic).setOnComplete (() => {
			Destroy (gameObject);
		});
	}

	public void Exit() {
		if (isFriendChips) {
			SoundFXManager.GetInstance ().PlayMenuExitLoad ();
			PopUpBoxScript.KillAnyToFriendChips ();
		} else {
			if (isCoin == false) {
				SoundFXManager.GetInstance ().PlayMenuExitLoad ();
				PopUpBoxScript.KillAnyToDiamond ();
			} else {
				SoundFXManager.GetInstance ().PlayMenuExitLoad ();
				PopUpBoxScript.KillAnyToCoin ();
			}
		}
	}

	public void Press() {
		if (isFriendChips) {
			SoundFXManager.GetInstance ().PlayMenuClick ();
			// On iPhone, or when isIOSCharMode is set, the chip shop opens only through the
			// CallParentCare step.
			if (Application.platform == RuntimePlatform.IPhonePlayer || GameStartUpManager.GetInstance ().isIOSCharMode == true) {
				PopUpBoxScript.CallParentCare (() => {
					PopUpBoxScript.CallBuyChipsShop ();
				});
			} else {
				PopUpBoxScript.CallBuyChipsShop ();
			}
			Exit ();
		} else {
			if (isCoin == false) {
				SoundFXManager.GetInstance ().PlayMenuClick ();
				TheMenuScript.GetInstance ().UiCenter ("StoreOnly");
				Exit ();
			} else {
				SoundFXManager.GetInstance ().PlayMenuClick ();
				TheMenuScript.GetInstance ().UiCenter ("StoreOnly");
				Exit ();
			}
		}
	}
		
}
