/*
 * Deals three chance-fate cards, reveals them, and turns a dragged card into a result panel.
 * getChanceFateBox gives each card an ID whose thousands digit picks a SpriteChooser and whose
 * remainder picks the sprite, so 4003 gives sc[3], sprite 2. ShowAllCard and CardDraged decode
 * that ID, so dealing must come first. CardDraged, called by a card, opens ChanceFateResultManager
 * and then destroys this box.
 */
using UnityEngine;
using DataObject;

public class ChanceFateBoxManager : MonoBehaviour {
	private static ChanceFateBoxManager Instance;
	public UnityEngine.UI.Button[] cardButton;
	public SpriteChooser[] sc;

	public static ChanceFateBoxManager GetInstance () {
		return Instance;
	}

	void Awake () {
		Instance = this;
	}

	public void ShowAllCard () {
        // The reveal costs 5 gems, and if the charge call returns false no card turns.
        if (StaticHelper.addUserProfileValue_Gem ((double) - 5) == false)
        {
            return;
        }
		for (int i = 0; i < 3; i++) {
			// A per-iteration copy, so each completion callback sees its own card instead of the
			// shared loop variable's final value.
			int index_1 = i;
			LeanTween.moveLocalY (cardButton[index_1].gameObject, cardButton[index_1].transform.localPosition.y + 20f, 0.3f);
			// The sprite is swapped while the card is edge-on at 90°, which hides the change
			// before it turns back.
			LeanTween.rotateY (cardButton[index_1].gameObject, 90f, 0.3f).setOnComplete (delegate () {
				Debug.Log (cardButton[index_1].GetComponent<ChanceFateCard> ().GetCardID ());
				cardButton[index_1].GetComponent<UnityEngine.UI.Image> ().sprite = sc[cardButton[index_1].GetComponent<ChanceFateCard> ().GetCardID () / 1000 - 1].GetSprite (cardButton[index_1].GetComponent<ChanceFateCard> ().GetCardID () % 1000 - 1);
				LeanTween.rotateY (cardButton[index_1].gameObject, 0f, 0.3f);
				LeanTween.moveLocalY (cardButton[index_1].gameObject, cardButton[index_1].transform.localPosition.y - 20f, 0.3f);
			});
		}
	}

	public void getChanceFateBox () {

		UserProfile t_UserProfileData = StaticHelper.GetUserProfile ();
		int CheatFlag_RoundsPerMinute = 0;
		int CheatFlag_OrderAmount = 0;
		int CheatFlag_BuyingAmount = 0;

        for (int i = 0; i < 3; i++) {
			// Rolls 1..999, and the modulo folds that onto 1..Count of the chosen map. For
			// example, 500 with 6 entries gives 500 % 6 + 1 = 3, and then 4003 in the last branch.
			int randomType = UnityEngine.Random.Range (1, 1000);

			if (CheatFlag_RoundsPerMinute > 0) {
				randomType = randomType % ChanceFateCardTypeDataBase.getInstance().GetSellingEventMap().Count + 1;
				randomType = 1000 + randomType;
				CheatFlag_RoundsPerMinute = 0;
			} else if (CheatFlag_OrderAmount > 0) {
				randomType = randomType % ChanceFateCardTypeDataBase.getInstance().GetDoingEventMap().Count + 1;
				randomType = 2000 + randomType;
				CheatFlag_OrderAmount = 0;
			} else if (CheatFlag_BuyingAmount > 0) {
				randomType = randomType % ChanceFateCardTypeDataBase.getInstance().GetQueuingEventMap().Count + 1;
				randomType = 3000 + randomType;
				CheatFlag_BuyingAmount = 0;
			} else {
				randomType = randomType % ChanceFateCardTypeDataBase.getInstance().GetNothingEventMap().Count + 1;
				randomType = 4000 + randomType;
			}

			cardButton[i].GetComponent<ChanceFateCard> ().SetCardID (randomType);
			cardButton[i].GetComponent<ChanceFateCard> ().SetCardIndex (i);
			// Spreads the three cards at x = -230, 0 and 230.
			cardButton[i].transform.localPosition = new Vector3 (230 * (i - 1), 0f, 0f);
		}
	}

	public void CardDraged (int cardIndex, int cardType) {
		cardButton[cardIndex].GetComponent<UnityEngine.UI.Image> ().sprite = sc[cardType / 1000 - 1].GetSprite (cardType % 1000 - 1);
		GameObject temp = StaticHelper.InstantiateGameObject ("Melranor/ChanceFateBoxResult");
		temp.transform.parent = gameObject.transform.parent;
		temp.transform.localPosition = new Vector3 (1f, 1f, 1f);
		// Starts at zero scale so the tween below grows it to full size before this box is
		// destroyed.
		temp.transform.localScale = new Vector3 (0f, 0f, 0f);
		temp.GetComponent<ChanceFateResultManager> ().Setup (cardType, sc[cardType / 1000 - 1].GetSprite (cardType % 1000 - 1));
		LeanTween.scale (temp.GetComponent<RectTransform> (), new Vector3 (1, 1f, 1f), 0.65f).setOnComplete (delegate () {
			Destroy (gameObject);
		});
	}
}
