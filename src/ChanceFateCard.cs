/*
 * Holds one card's type ID and slot index as ObscuredInt values and moves the card vertically with
 * the pointer. OnDrag tracks the mouse, and Update keeps anchored y within 0..185. CardDraged runs
 * on release and either reports the card to ChanceFateBoxManager or snaps it back to y 0.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class ChanceFateCard : MonoBehaviour {
	private ObscuredInt CardType;
	private ObscuredInt CardIndex;

	public void SetCardIndex (ObscuredInt ID) {
		CardIndex = ID;
	}

	public void SetCardID (ObscuredInt ID) {
		CardType = ID;
	}

	public ObscuredInt GetCardID () {
		return CardType;
	}

	public void CardDraged () {
		// A card must be lifted past 50 to count as chosen. OnDrag sets y to the mouse y minus
		// 350, so a mouse at 420 gives 70 and selects the card.
		if (gameObject.transform.localPosition.y > 50f) {
			ChanceFateBoxManager.GetInstance ().CardDraged (CardIndex, CardType);
		} else {
			gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (gameObject.GetComponent<RectTransform> ().anchoredPosition.x, 0, 0);
		}

	}

	void Update () {

		if (gameObject.GetComponent<RectTransform> ().anchoredPosition.y < 0) {
			gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (gameObject.GetComponent<RectTransform> ().anchoredPosition.x, 0, 0);
		}

		if (gameObject.GetComponent<RectTransform> ().anchoredPosition.y > 185) {
			gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (gameObject.GetComponent<RectTransform> ().anchoredPosition.x, 185, 0);
		}

	}

	public void OnDrag () {
		gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (gameObject.GetComponent<RectTransform> ().anchoredPosition.x, Input.mousePosition.y - 350f);


	}
}
