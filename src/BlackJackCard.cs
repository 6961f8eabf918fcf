/*
 * Shows one playing card, starting face down with its rank text and suit sprite already set, and
 * reveals it when ShowCard is called. GetPoint reports the card's blackjack value, with face cards
 * counted as 10.
 */
using UnityEngine;   
using UnityEngine.UI;

public class BlackJackCard : MonoBehaviour
{
	public Text Text_1, Text_2;
	public Image colorImg;
	public GameObject Back_part,Face_part;

	int point;

	Color red = new Color( (float)(164d/255d), (float)(0/255d), (float)(40d/255d));
	/// <summary>
	/// _point is the rank 1..13, from A to K, and any other value leaves both texts unchanged.
	/// color is the suit index 0..3; suits 1 and 3 print in red.
	/// </summary>
	public void Setup(int _point,Sprite colorSP,int color){
		point = _point;

		Back_part.SetActive(true);
		Face_part.SetActive(false);
		colorImg.sprite = colorSP;
		colorImg.SetNativeSize ();

		switch (_point) {
		case 1:
			Text_1.text = "A";
			Text_2.text = "A";
			break;
		case 11:
			Text_1.text = "J";
			Text_2.text = "J";
			break;
		case 12:
			Text_1.text = "Q";
			Text_2.text = "Q";
			break;
		case 13:
			Text_1.text = "K";
			Text_2.text = "K";
			break;
		case 2:
		case 3:
		case 4:
		case 5:
		case 6:
		case 7:
		case 8:
		case 9:
		case 10:
			Text_1.text = string.Empty + _point;
			Text_2.text = string.Empty + _point;
			break;
		}

		if (color == 1 || color == 3) {
			Text_1.color = red;
			Text_2.color = red;
		} else {
			Text_1.color = Color.black;
			Text_2.color = Color.black;
		}
		point = _point;
	}

	public int GetPoint(){
		// An ace returns 1 here; the hand totals in BlackJackManager add the extra 10.
		return Mathf.Min(point, 10);
	}

	public void ShowCard(){
		Back_part.SetActive(false);
		Face_part.SetActive(true);
	}
}
