/*
 * A curtain-reveal event pop-up that gives a gem or coin reward for pressing a button or watching
 * a rewarded video. Setup must run first. It chooses the event picture and eventID from the
 * floor's shop room, rolls rewardId and rewardAmount, and shows the current balances. Opening
 * slides the panel in. Opening2 then opens the curtains, plays the particles and types a text
 * keyed by eventID, and the two buttons scale in after that. GetReward uses the rolled fields: it
 * flies icons to the matching counter, credits the reward once, closes the curtains and exits.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class SpecialMoiveEventScript : MonoBehaviour {
	public RectTransform Movable;
	public RectTransform Curtabin_L;
	public RectTransform Curtabin_R;
	public RectTransform Watch_button;
	public RectTransform ExitButton;

	public ImageTextLinker2D ITL;

	public ParticleSystem[] theParticle;

	public SpeechTyper typer;

	public Image EventImage;

	public RectTransform FromObj;

	/// <summary>
	/// Stays 1 until PreSet overwrites it, with 1 to 20 from the room data or 1 to 10 at random.
	/// </summary>
	private ObscuredInt eventID = 1;

	private ObscuredInt rewardId;

	private ObscuredInt rewardAmount;

	/// <summary>
	/// These hold the curtains' closed positions, captured in PreSet before Opening2 moves them, so
	/// CloseCurtabin can return them.
	/// </summary>
	private Vector3 Ori_Pos_CL;

	private Vector3 Ori_Pos_CR;

	public GameObject flyExp_pf;

	public RectTransform flyPresent;

	/// <summary>
	/// A pool of flying icons that later FlyExpToNext calls reuse by index instead of creating new
	/// ones.
	/// </summary>
	private List<RectTransform> flyExp = new List<RectTransform>();

	/// <summary>
	/// The order matters: PreSet sets eventID, RandAGift sets the reward fields, and refreshCoin
	/// fills the balance slots.
	/// </summary>
	public void Setup(ObscuredInt floorNum) {
		PreSet(floorNum);
		RandAGift();
		refreshCoin();
	}

	public void Opening() {
		Movable.anchoredPosition = new Vector2(0f, 2000f);
		GetComponent<Canvas>().worldCamera = BigUIScript.GetInstance().UICamera;
		GetComponent<Canvas>().overrideSorting = true;
		LeanTween.moveY(Movable, 0f, 0.4f).setEase(LeanTweenType.easeOutCubic).setOnComplete(() =>
		{
			Opening2();
		});
		SoundFXManager.GetInstance().PlayKeyboardSound();
	}

	public void Opening2() {
		LeanTween.moveX(Curtabin_L, 0f, 1f).setEase(LeanTweenType.easeInCubic);
		LeanTween.moveX(Curtabin_R, 0f, 1f).setEase(LeanTweenType.easeInCubic).setOnComplete(() => {
			ParticleSystem[] array = theParticle;
			foreach (ParticleSystem particleSystem in array) {
				particleSystem.Play();
			}

			// The integer Range excludes its upper bound, so type is 1 to 3. For example, eventID
			// 7 with type 2 gives key 8810702.
			int type = UnityEngine.Random.Range(1, 4);
			string theText = GetTheText(8810000 + (int)eventID * 100 + type);

			// Start text generation; callback executes after typing completes
			typer.TypeSpeech(theText, 0.5f, delegate {
				LeanTween.scale(Watch_button, new Vector3(1f, 0.8f, 1f), 0.6f).setEase(LeanTweenType.easeOutCubic);
				LeanTween.scale(ExitButton, new Vector3(1f, 0.8f, 1f), 0.6f).setEase(LeanTweenType.easeOutCubic);
			});
		});
	}

	/// <summary>
	/// A missing key falls back to the text at key 8810101.
	/// </summary>
	private string GetTheText(int type) {
		if (GameText.getInstance().langMap.ContainsKey(type)) {
			return GameText.getInstance().langMap[type];
		}
		return GameText.getInstance().langMap[8810101];
	}

	public void CloseCurtabin() {
		LeanTween.moveX(Curtabin_L, Ori_Pos_CL.x, 1f).setEase(LeanTweenType.easeOutCubic).setDelay(0.4f);
		// Both curtains close after a 0.4-second delay, and Exit runs when the right curtain's
		// tween completes.
		LeanTween.moveX(Curtabin_R, Ori_Pos_CR.x, 1f).setEase(LeanTweenType.easeOutCubic).setDelay(0.4f).setOnComplete(() => {
			Exit();
		});
	}

	public void Closing() {
		LeanTween.moveY(Movable, 2000f, 0.4f).setEase(LeanTweenType.easeOutCubic).setOnComplete(() => {
			UnityEngine.Object.Destroy(base.gameObject);
		});
	}

	public void Exit() {
		// Exit is required by the core game program
		PopUpBoxScript.KillSpecialMoiveEvent();
	}

	private void PreSet(ObscuredInt floorNum) {
		Curtabin_L.gameObject.SetActive(true);
		Curtabin_R.gameObject.SetActive(true);
		Ori_Pos_CL = Curtabin_L.anchoredPosition3D + Vector3.zero;
		Ori_Pos_CR = Curtabin_R.anchoredPosition3D + Vector3.zero;
		// At zero scale the buttons stay invisible until the typing callback in Opening2 scales
		// them in.
		Watch_button.localScale = Vector3.zero;
		ExitButton.localScale = Vector3.zero;

		typer.ClearText();
		ParticleSystem[] array = theParticle;
		foreach (ParticleSystem particleSystem in array) {
			particleSystem.Stop();
		}

		if (StaticHelper.GetUserProfile().getUserShopRoomMap().ContainsKey(floorNum)) {
			UserShopRoom userShopRoom = StaticHelper.GetUserProfile().getUserShopRoomMap()[floorNum];
			if (ShopRoomDatabase.getInstance().GetShopRoomMap().ContainsKey((int)userShopRoom.getUserShopRoomID())) {
				int eventType = (int)ShopRoomDatabase.getInstance().GetShopRoomMap()[(int)userShopRoom.getUserShopRoomID()].getUserShopRoomEventType();
				// The room's event type is clamped to 1 to 20 so it matches the picture names. For
				// example, 0 becomes 1 and 25 becomes 20.
				int num = Mathf.Min(20, Mathf.Max(1, eventType));
				Sprite sprite = Resources.Load<Sprite>("Events/EventPicture_" + num);
				EventImage.sprite = sprite;
				eventID = num;
			}
			else {
				// If the room ID is not in the database, or the floor has no room, a random event
				// from 1 to 10 is used.
				int num2 = UnityEngine.Random.Range(1, 11);
				Sprite sprite2 = Resources.Load<Sprite>("Events/EventPicture_" + num2);
				EventImage.sprite = sprite2;
				eventID = num2;
			}
		}
		else {
			int num3 = UnityEngine.Random.Range(1, 11);
			Sprite sprite3 = Resources.Load<Sprite>("Events/EventPicture_" + num3);
			EventImage.sprite = sprite3;
			eventID = num3;
		}
	}

	private void dataInput() {
	}

	private void refreshCoin() {
		UserProfile userProfile = StaticHelper.GetUserProfile();
		ITL.PutText(1, FormatUtils.FormatCostNoSign((double)userProfile.getUserCoins()));
		ITL.PutText(2, (double)userProfile.getUserDiamond());
	}

	private void RandAGift() {
		int num = UnityEngine.Random.Range(1, 101);
		// A roll from 1 to 100 where values 1 to 29 choose diamonds (29 in 100) and 30 to 100
		// choose coins.
		ObscuredInt obscuredInt = UnityEngine.Random.Range(1, 101);
		ObscuredInt obscuredInt2 = 0;
		if (StaticHelper.GetUserProfile().getUserOfficeLv() < 10) {
			if (obscuredInt < 30) {
				obscuredInt2 = 0; // Diamond
			}
			else {
				obscuredInt2 = 1; // Virtual currency
			}
		}
		else if (obscuredInt < 30) {
			obscuredInt2 = 0;
		}
		else {
			obscuredInt2 = 1;
		}

		switch ((int)obscuredInt2) {
		case 0: // Diamond
			rewardId = 1;
			rewardAmount = 5;
			// The sprite index is rewardId minus 1: diamonds use 0 and coins use 1. These match
			// route 1 and route 2 in FlyExpToNext.
			ITL.ChangeSprite(0, (int)rewardId - 1);
			ITL.PutText(0, "x" + rewardAmount.ToString());
			break;
		case 1: // Virtual currency
			rewardId = 2;
			ObscuredInt userOfficeLv = StaticHelper.GetUserProfile().getUserOfficeLv();
			// Coin tiers: level 2 gives 30+20=50, level 4 gives 30+120=150 and level 6 gives
			// 30+270=300. From level 8 the amount is a share of the upgrade cost stored under key
			// level+1, falling from 12% to 2%. For example, a cost of 10000 at level 9 gives 1200.
			rewardAmount = 30 + 10 * (int)userOfficeLv;
			if (userOfficeLv < 3) {
				rewardAmount = 30 + 10 * (int)userOfficeLv;
			}
			else if (userOfficeLv < 5) {
				rewardAmount = 30 + 30 * (int)userOfficeLv;
			}
			else if (userOfficeLv < 8) {
				rewardAmount = 30 + 45 * (int)userOfficeLv;
			}
			else if (userOfficeLv < 11) {
				rewardAmount = (int)((int)ShopRoomDatabase.getInstance().GetShopRoomMap_ByUnlockLv()[(int)userOfficeLv + 1].getUserShopRoomUpgradeCost() * 0.12);
			}
			else if (userOfficeLv < 14) {
				rewardAmount = (int)((int)ShopRoomDatabase.getInstance().GetShopRoomMap_ByUnlockLv()[(int)userOfficeLv + 1].getUserShopRoomUpgradeCost() * 0.1);
			}
			else if (userOfficeLv < 18) {
				rewardAmount = (int)((int)ShopRoomDatabase.getInstance().GetShopRoomMap_ByUnlockLv()[(int)userOfficeLv + 1].getUserShopRoomUpgradeCost() * 0.08);
			}
			else if (userOfficeLv < 24) {
				rewardAmount = (int)((int)ShopRoomDatabase.getInstance().GetShopRoomMap_ByUnlockLv()[(int)userOfficeLv + 1].getUserShopRoomUpgradeCost() * 0.06);
			}
			else if (userOfficeLv < 28) {
				rewardAmount = (int)((int)ShopRoomDatabase.getInstance().GetShopRoomMap_ByUnlockLv()[(int)userOfficeLv + 1].getUserShopRoomUpgradeCost() * 0.05);
			}
			else if (userOfficeLv < 32) {
				rewardAmount = (int)((int)ShopRoomDatabase.getInstance().GetShopRoomMap_ByUnlockLv()[(int)userOfficeLv + 1].getUserShopRoomUpgradeCost() * 0.04);
			}
			else if (userOfficeLv < 36) {
				rewardAmount = (int)((int)ShopRoomDatabase.getInstance().GetShopRoomMap_ByUnlockLv()[(int)userOfficeLv + 1].getUserShopRoomUpgradeCost() * 0.03);
			}
			else if (ShopRoomDatabase.getInstance().GetShopRoomMap_ByUnlockLv().Count < (int)userOfficeLv + 1) {
				rewardAmount = (int)((int)ShopRoomDatabase.getInstance().GetShopRoomMap_ByUnlockLv()[ShopRoomDatabase.getInstance().GetShopRoomMap_ByUnlockLv().Count].getUserShopRoomUpgradeCost() * 0.02);
			}
			else {
				rewardAmount = (int)((int)ShopRoomDatabase.getInstance().GetShopRoomMap_ByUnlockLv()[(int)userOfficeLv + 1].getUserShopRoomUpgradeCost() * 0.02);
			}
			ITL.ChangeSprite(0, (int)rewardId - 1);
			ITL.PutText(0, "x" + rewardAmount.ToString());
			break;
		case 2: // Accessory
			UserProfile userProfile = StaticHelper.GetUserProfile();
			// Draws a random item from the database, copies it, and picks its icon at index itemId
			// minus 1001, with no amount text.
			GameItem gameItem = new GameItem();
			gameItem.copyFrom(ItemDatabase.getInstance().GetRandomItem_Ads());
			rewardId = gameItem.getItemId();
			ITL.ChangeSprite(0, SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.AccessoryIconSC).GetSprite((int)gameItem.getItemId() - 1001));
			ITL.PutText(0, string.Empty);
			break;
		}
	}

	/// <summary>
	/// 0 gives 5. 1 gives three times the office level clamped to 20 to 100, so level 10 gives 30
	/// and level 40 gives 100. 2 gives 1. Any other ID gives 0.
	/// </summary>
	public ObscuredInt GetGiftAmount(int GiftID) {
		ObscuredInt result = 0;
		if (GiftID == 0) {
			result = 5;
		}
		else if (GiftID == 1) {
			result = Mathf.Min(100, Mathf.Max(20, (int)StaticHelper.GetUserProfile().getUserOfficeLv() * 3));
		}
		else if (GiftID == 2) {
			result = 1;
		}
		return result;
	}

	private void GetReward() {
		Debug.Log("rewardId  = " + rewardId);
		SoundFXManager.GetInstance().PlayCollectStar();
		// IDs 1 and 2 are paid out through five flying icons, with rewardId as the route. Any
		// other ID is treated as an item ID: the item is copied from the database and added to the
		// employee item map.
		if ((int)rewardId == 1 || (int)rewardId == 2) {
			FlyExpToNext(5, rewardId);
		}
		else {
			GameItem gameItem = new GameItem();
			gameItem.copyFrom(ItemDatabase.getInstance().GetItemMap()[(int)rewardId]);
			StaticHelper.GetUserProfile().getUserEmployeeItemMap().Add(gameItem.getItemId(), gameItem);
			// Changed to a different message when receiving accessory
			ITL.PutText(0, GameText.getInstance().langMap[100248]);
		}
		// Hiding both buttons stops a second press from claiming the reward again while the
		// curtains close.
		Watch_button.gameObject.SetActive(false);
		ExitButton.gameObject.SetActive(false);
		CloseCurtabin();
		LeanTween.delayedCall(2f, () => {
			Exit();
		});
	}

	/// <summary>
	/// Reuses pooled icons and creates new ones from the prefab only when the pool is short. Each
	/// icon flies from FromObj to a random point within 50 units, delayed by 0.1 seconds per index,
	/// then to the target counter over 0.4 seconds. With 5 icons the delays are 0 to 0.4 seconds.
	/// </summary>
	public void FlyExpToNext(int number, int route) {
		// The closures share this flag, so only the first icon to arrive credits rewardAmount and
		// refreshes the balances.
		bool played = false;
		for (int i = 0; i < number; i++) {
			GameObject gameObject;
			if (flyExp.Count <= i) {
				flyExp_pf.SetActive(true);
				gameObject = UnityEngine.Object.Instantiate<GameObject>(flyExp_pf);
				gameObject.transform.SetParent(flyPresent);
				gameObject.transform.localScale = Vector3.one;
				flyExp.Add(gameObject.GetComponent<RectTransform>());
				flyExp_pf.SetActive(false);
			}
			else {
				gameObject = flyExp[i].gameObject;
			}

			RectTransform component = FromObj;
			RectTransform rectTransform = ITL.RectItem[0];
			switch (route) {
			case 1:
				rectTransform = ITL.RectItem[0];
				gameObject.GetComponent<SpriteChooser>().ChangeSpriteWithSize_2D(0);
				break;
			case 2:
				rectTransform = ITL.RectItem[1];
				gameObject.GetComponent<SpriteChooser>().ChangeSpriteWithSize_2D(1);
				break;
			}

			// Parked far above the view so it stays hidden until its delayed tween starts at
			// FromObj.
			gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 3000f, 0f);
			gameObject.SetActive(true);
			Vector3 to = component.anchoredPosition3D + new Vector3(UnityEngine.Random.Range(-50f, 50f), UnityEngine.Random.Range(-50f, 50f), 0f);
			LeanTween.move(gameObject.GetComponent<RectTransform>(), to, 0.3f).setFrom(component.anchoredPosition3D).setDelay(0.1f * (float)i).setOnComplete(() =>
			{
				LeanTween.move(gameObject.GetComponent<RectTransform>(), rectTransform.anchoredPosition3D, 0.4f).setEase(LeanTweenType.easeInCubic).setOnComplete(() => {
					gameObject.SetActive(false);
					if (!played) {
						played = true;
						if (route == 1) {
							StaticHelper.addUserProfileValue_Gem((double)(int)rewardAmount);
						}
						else if (route == 2) {
							StaticHelper.addUserProfileValue_Coin((double)(int)rewardAmount);
						}
						refreshCoin();
					}
				});
			});
		}
	}

	public void PressCancel() {
		Exit();
		SoundFXManager.GetInstance().PlayCancelButton();
	}

	public void PressGem() {
		GetReward();
		SoundFXManager.GetInstance().PlayCashout();
	}

	public void PressMoive() {
		// With no ad ready, the panel shows message 100178 and closes without a reward.
		if (!AdsManager.GetInstance().isAdsReady()) {
			StaticHelper.ShowPopUpMessage(GameText.getInstance().langMap[100178]);
			SoundFXManager.GetInstance().PlayCancelButton();
			Exit();
		}
		else {
			bool flag = AdsManager.GetInstance().ShowAds_Reward_Video(delegate {
				GetReward();
			});
			// If the video fails to start, the panel closes and the reward callback never runs.
			if (!flag) {
				Exit();
			}
		}
	}
}
