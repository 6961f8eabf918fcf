/*
 * Plays a reusable open-box animation that pays a random coin or diamond reward, and spawns the
 * chance-fate card box under the middle UI canvas. Awake publishes the static instance and starts
 * loading the card database, which the card box and result panel later read.
 */
using UnityEngine;
using DataObject;
using System;

public class BonusBox : MonoBehaviour {
	private static BonusBox Instance;
	private GameObject bonusBoxObj;

	public static BonusBox GetInstance () {
		return Instance;
	}

	void Awake () {
		Instance = this;
		ChanceFateCardTypeDataBase.getInstance ().initDatabase (this, delegate {
		});
	}

	public void GetBounsBox () {
		// The integer Range excludes 100, so rolls are 1 to 99, and the modulo maps them to 1..3.
		// For example, 50 % 3 + 1 = 3, which matches no case and emits nothing.
		int randomBonus = UnityEngine.Random.Range (1, 100);

		randomBonus = randomBonus % 3 + 1;

		// The animation object is created once and kept, so later calls only reactivate it.
		if (bonusBoxObj == null) {
			bonusBoxObj = Instantiate (Resources.Load ("Melranor/OpenBoxAnim")) as GameObject;
			bonusBoxObj.transform.parent = gameObject.transform;
			bonusBoxObj.transform.localPosition = new Vector3 (0, 0, 0);
		}

		bonusBoxObj.SetActive (true);
		bonusBoxObj.GetComponent<SelfMakeSpriteAnim> ().Setup (delegate {
			switch (randomBonus) {
				case 1:
					IconEmitter.GetInstance ().Edmit_Coin (bonusBoxObj.GetComponent<SelfMakeSpriteAnim> ().sp.gameObject, 10, 10, 0.4f, 1.0f, false);
					break;
				case 2:
					IconEmitter.GetInstance ().Edmit_Diamond (bonusBoxObj.GetComponent<SelfMakeSpriteAnim> ().sp.gameObject, 10, 10, 0.4f, 1.0f, false);
					break;
			}

			// Hides the box 0.3 s after the animation callback, whatever the roll.
			StaticHelper.DispatchAfter (this, delegate {
				bonusBoxObj.SetActive (false);
			}, 0.3f);
		});
	}

	/// <summary>
	/// Chances the fate.
	/// </summary>
	public void GetChanceFateBox () {
		GameObject temp = StaticHelper.InstantiateGameObject ("Melranor/ChanceFateBox");
		temp.transform.parent = BigUIScript.GetInstance().MiddleCanvas_Transform;
		temp.transform.localPosition = new Vector3 (1f, 1f, 1f);
		temp.transform.localScale = new Vector3 (1f, 1f, 1f);
		temp.GetComponent<ChanceFateBoxManager> ().getChanceFateBox ();
	}


}
