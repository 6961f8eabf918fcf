/*
 * Picks one tip at random from a fixed list of English strings and writes it into a UI text field
 * once, when the object wakes.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

public class StartTips : MonoBehaviour
{
	public Text TipsText;

	/// <summary>
	/// The pick uses the array length, so entries can be added or removed here without any other
	/// change.
	/// </summary>
	string[] eng_tips = {"Friend Chips are collected from satisfied customers",
		"To start business, you need to drag products to selling queue",
		"When you are out of gems, you can visit cinema for luck!",
		"Rare talents can only be found in gift box.",
		"Talents can equip items to enhance their abilities.",
		"Some chances are randomly shown on the street, huh?",
		"More visitors are come when your mega tower gets higher.",
		"Higher standard hotels need more visitors to unlock.",
		"To unlock new products, you need to drag more products to gain enough XP.",
		"Rare talents can help you to grow business faster and improve the chance of success!",
		"Let's challenge the leaderboard. You can find it nearby head hunting office.",
		"Head hunting office is to attract talents and you can hire them there.",
		"Hotels can generate revenue every minute.",
		"Visit social media tower and you can find free gifts everyday!",
		"Construction items can be found in gift box and random chance.",
		"Construction items are important for upgrading storage.",
		"Visit our instragram and found our latest news!",
		"Your review is valuable for us to improve. We treasure every single comment!",
		"Resources in markets are refilled periodically. You can refill them all freely by seeing a video!",
		"Logistics center is to speed up the market refilling time.",
		"You can find a lot of items and resources from business trip!"
	};
	void Awake(){
		// The integer overload of Random.Range excludes its upper bound, so with the 21 tips here
		// indx runs from 0 to 20 and never overruns the array.
		int indx = UnityEngine.Random.Range (0, eng_tips.Length);
		// TipsText has to be set in the Inspector, since nothing in this class fills it before
		// Awake.
		TipsText.text = eng_tips [indx];
	}
}
