/*
 * Displays the chosen card's combo and applies it. Setup looks the card type up in the total event
 * map and shows its name, signed percent and label. It also hides the ad button when no ad is
 * ready. RunCardEffect then charges gems or plays an ad as the pressed button requires, applies
 * the combo and destroys the panel.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using DataObject;
public class ChanceFateResultManager : MonoBehaviour {
	private static ChanceFateResultManager Instance;
	public UnityEngine.UI.Button adsButton;
	public UnityEngine.UI.Text[] ToChangeWord;
	public UnityEngine.UI.Image ToShowImage;
	public TMPro.TextMeshProUGUI cardEffect;
	private ObscuredInt cacheCardType;

	public static ChanceFateResultManager GetInstnce () {
		return Instance;
	}

	void Awake () {
		Instance = this;
	}

	public void Setup (ObscuredInt CardType, Sprite _toShowSprite) {
		cacheCardType = CardType;
		ToShowImage.sprite = _toShowSprite;

		GameCombo temp = ChanceFateCardTypeDataBase.getInstance ().GetTotalEventMap () [CardType];
		string tail_Effect = string.Empty;
		// A positive effect gets an explicit plus, so 20 shows " +20%", while -10 shows " -10%".
		if ((int) (double) temp.getGameComboEffect () > 0) {
			tail_Effect = " +" + temp.getGameComboEffect () + "%";
		} else {
			tail_Effect = " " + temp.getGameComboEffect () + "%";
		}
		cardEffect.text = temp.getGameComboName () + tail_Effect;

		for (int i = 0; i < ToChangeWord.Length; i++) {

			// An effect of zero with a constant of zero or less matches neither branch and leaves
			// the label unchanged.
			if (temp.getGameComboEffect () > 0 || temp.getGameComboConstant () > 0) {
				//1 = 幸運牌
				ToChangeWord[i].text = "Power Up!";
			} else if (temp.getGameComboEffect () < 0) {
				//2 = 災難牌
				ToChangeWord[i].text = "Skip It!";
			}
		}

		if (AdsManager.GetInstance ().isAdsReady () == false) {
			adsButton.gameObject.SetActive (false);
		} else {
			adsButton.gameObject.SetActive (true);
		}
	}

	public void RunCardEffect (int buttonIndex) {

		GameCombo temp = new GameCombo ();

		temp.copyFrom (ChanceFateCardTypeDataBase.getInstance ().GetTotalEventMap () [cacheCardType]);

		System.Action todoAction = delegate () {
			// Doubling depends only on the button index. For example, effect -10 becomes -20, so
			// case 1 passes 100 - 20 = 80.
			if (buttonIndex == 0 || buttonIndex == 1) {
				temp.setGameComboEffect (temp.getGameComboEffect () * 2);
				temp.setGameComboConstant (temp.getGameComboConstant () * 2);
			}

			// Groups 1 to 3 change every floor's selling price, customer speed or customer flow by
			// the card's percent for 300 s; group 4 changes each employee's profitability by it, and
			// pays its constant in gems or friend points.
			switch (temp.getGameComboId () / 1000) {
				case 1:
					AssemblyCSharp.SpecialEventEffectManager.TriggerSellingPriceChange (100 + temp.getGameComboEffect (), 300, -1);
					break;
				case 2:
					AssemblyCSharp.SpecialEventEffectManager.TriggerCustomerSpeed (100 + temp.getGameComboEffect (), 300, -1);
					break;
				case 3:
					AssemblyCSharp.SpecialEventEffectManager.TriggerCustomerPopularityChange (100 + temp.getGameComboEffect (), 300, -1);
					break;
				// IDs 4001..4999 land here, since 4003 / 1000 = 4.
				case 4:
					foreach (UserEmployee t_employeeData in StaticHelper.GetUserProfile ().getUserEmployeeMap ().Values) {
						// Raises each employee's profitability by the percent, so 50 with effect
						// 10 becomes 50 + 50 × 10 / 100 = 55.
						t_employeeData.setEmployeeAbilityProfitability (t_employeeData.getEmployeeAbilityProfitability () + t_employeeData.getEmployeeAbilityProfitability () * temp.getGameComboEffect () / 100.0);
					}

					// The currency is chosen by the combo name, and a name with neither marker
					// pays nothing.
					if (temp.getGameComboName ().Contains ("GEMS")) {
						StaticHelper.addUserProfileValue_Gem (temp.getGameComboConstant ());
					} else if (temp.getGameComboName ().Contains ("PTS")) {
						StaticHelper.addUserProfileValue_FriendPt (temp.getGameComboConstant ());
					}
					break;
			}

			Destroy (gameObject);
		};

		// Index 1 applies the effect in the ad's callback, or at once through the last branch when
		// no ad is ready. Index 0 pays 5 gems first, and a failed charge leaves the panel open.
		if (buttonIndex == 1 && AdsManager.GetInstance ().isAdsReady () == true) {
			AdsManager.GetInstance ().ShowAds_Reward_Video (delegate () {
				todoAction ();
			});
		} else if (buttonIndex == 0) {
			if (StaticHelper.addUserProfileValue_Gem ((double) - 5) == true) {
				todoAction ();
			} else {
				return;
			}
		} else {
			todoAction ();
		}
	}
}
