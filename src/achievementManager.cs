/*
 * Builds the scrollable list of achievement rows and slides the panel in and out. Setup destroys
 * the previous rows, creates one AchievementObj per user achievement from a hidden template, and
 * lays them out two per row. It also totals completed stages against all stages. getGift, called
 * by a row, finishes the current stage in AchievementDatabase and then runs Setup again so each
 * row shows its next stage.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DataObject;

public class AchievementManager: MonoBehaviour {
	public GameObject achievementItemObject;
	public RectTransform Movable;
	public RectTransform SrollectPart;
	public Text completedText;
	
	Dictionary<int,Dictionary<int, UserAchievement>> achievementMap = new Dictionary<int,Dictionary<int, UserAchievement>>();
	Dictionary<int,GameObject> achievementObjList = new Dictionary<int, GameObject>();
	
	//For Singleton
	static AchievementManager instance = null;
	
	public static AchievementManager GetInstance()
	{
		return instance;
	}


	
	
	/// <summary>
	/// Slides the panel 2000 units down, then has the menu re-center on "Trophy".
	/// </summary>
	public void ClosePage(){
		LeanTween.moveY( Movable, -2000, 0.6f).setOnComplete( () =>
		                                                     TheMenuScript.GetInstance().UiCenter("Trophy") ).setEase(LeanTweenType.easeInCubic);
		SoundFXManager.GetInstance().PlayPopExit();
	}
	
	
	void Awake()
	{
		instance = this;
		
	}

	public void MoveToCenter(){
		SoundFXManager.GetInstance().PlayPopUpCute();

		// Starts 2000 units below so the panel slides up into view.
		Movable.anchoredPosition = new Vector2 (0, -2000);
		LeanTween.moveY( Movable,0, 0.6f).setEase(LeanTweenType.easeOutCubic);
	}
	
	public void Setup(){
		//Clean all
		for (int i = 1; i <= achievementObjList.Count; i++) {
			GameObject go = achievementObjList[i];
			Destroy(go);
		}
		achievementObjList.Clear ();
		achievementObjList = new Dictionary<int, GameObject> ();

		achievementMap = AchievementDatabase.getInstance().GetAchievementMap();
		UserProfile userProfile = StaticHelper.GetUserProfile ();
		
		achievementItemObject.SetActive(false);

		int finishedNum = 0;
		int totalNum = 0;

		int count = 1;
		
		foreach (UserAchievement ua in userProfile.getUserAchievementMap().Values)
		{
			GameObject tempObject = (GameObject)Instantiate(achievementItemObject);
			tempObject.SetActive(true);
			tempObject.transform.SetParent(achievementItemObject.transform.parent);
			tempObject.transform.localScale = new Vector3(1,1,1);
			tempObject.GetComponent<RectTransform> ().offsetMin = achievementItemObject.GetComponent<RectTransform> ().offsetMin;
			tempObject.GetComponent<RectTransform> ().offsetMax = achievementItemObject.GetComponent<RectTransform> ().offsetMax;
			// Rows form two columns: odd counts sit at x -565 and even counts at 565, and each
			// pair moves 345 lower. For example, count 3 lands at (-565, -530).
			tempObject.transform.localPosition = new Vector3(-565 + ((count-1) % 2 )*1130, -185 -345*((count-1)/2),0);
			
			// The icon is picked by row position, so the sprite order must match the iteration
			// order of the user's achievement map.
			tempObject.GetComponent<AchievementObj>().Setup(SpriteChooserHelper.GetInstance().getSC(SpriteChooserID.AchieveIconSC).GetSprite(count- 1),ua);

			totalNum += AchievementDatabase.getInstance().GetAchievementMap_ByType((int)ua.getAchievementType()).Count;
			// Stages below the current ID count as done. For example, an achievement on ID 3 adds
			// 2 to finished and its type's full stage count to the total.
			finishedNum += ((int)ua.getAchievementID() - 1);

			achievementObjList.Add(count, tempObject);
			count++;
		}
		completedText.text = finishedNum + "/" + totalNum;

		// Content height grows by 345 for every two rows. With 5 rows, count ends at 6, giving 200
		// + 345 × 5 / 2 = 1062.5.
		SrollectPart.sizeDelta = new Vector2 (SrollectPart.sizeDelta.x, 200 + 345f * (count-1) /2f );
		LeanTween.moveLocalY( gameObject, 0,0.6f).setEase(LeanTweenType.easeOutCubic);
	}

	public void getGift(UserAchievement ua, GameObject getButton){

		// Hands the stage, and the claim button, to the database to complete it. The Setup call
		// below then redraws every row from the updated profile.
		AchievementDatabase.getInstance ().FinishAchievementAndCheckNext ((int)ua.getAchievementType (), (int)ua.getAchievementID (), getButton);

		Setup ();
	}
}
