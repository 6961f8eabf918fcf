/*
 * Shows one randomly chosen quest character at a random stand point and registers it with the map
 * item manager. When it is tapped outside the tutorial, it hands its type and sprite to a pop-up
 * and removes itself.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;

public class QustionCharScript: MonoBehaviour {
	public RectTransform[] standPoint;
	public ImageTextLinker2D QuestGuy;

	private ObscuredInt currentType = -1;
	private static QustionCharScript instance;
	public static QustionCharScript GetInstance ()
	{
		return instance;
	}

	void Awake ()
	{
		instance = this;
		QuestGuy.gameObject.SetActive (false);
	}

	public void SetupAGuy()
	{
		// Integer Range excludes its upper bound, so the type is 1 to 5 and the sprite index is 0
		// to 4.
		currentType = UnityEngine.Random.Range (1,6);
		dataInput ();
	}
	
	public void CancelGuy()
	{
		QuestGuy.gameObject.SetActive (false);
		MapRandomItemManager.GetInstance().RemoveFromSecen(QuestGuy.gameObject);
	}

	private void dataInput()
	{
		QuestGuy.ChangeSpriteWithSize (0, currentType-1);
		QuestGuy.gameObject.SetActive (true);
		// Range(0, 5) picks among the first five stand points, so standPoint needs at least five
		// entries.
		QuestGuy.GetComponent<RectTransform>().anchoredPosition3D = standPoint [UnityEngine.Random.Range (0, 5)].anchoredPosition3D + Vector3.zero;
		MapRandomItemManager.GetInstance().ShowTheIcon(QuestGuy.gameObject);
	}

	public void Press()
	{
		// Acts only when no tutorial is running and the tutorial number is -999.
		if (!TowerFloorScript.GetInstance ().GetIsTutor () && TowerFloorScript.GetInstance().GetTutorNum() == -999)
		{
		   PopUpBoxScript.CallMoiveGetTools ((int)currentType, QuestGuy.ImageItem [0].GetComponent<SpriteChooser> ().GetSprite ((int)currentType - 1));
		   CancelGuy();
		}
	}
}
